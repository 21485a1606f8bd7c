/*
 * Builds a DataSet holding the bkReconcileM and bkReconcileDet tables from the unqualified Schema,
 * plus logmast taken from Common.Schema.
 */
using System.Data;

using Common;

namespace Mid.DS
{
    public class BkReconcileDS : DataSet
    {
        public BkReconcileDS()
        {
            Schema schema = new Schema();

            Tables.Add(schema.bkReconcileM());
            Tables.Add(schema.bkReconcileDet());

            Common.Schema comSchema = new Common.Schema();

            Tables.Add(comSchema.logmast());
        }
    }
}
