/*
 * Builds a DataSet from budgetMast and budgetDet of the unqualified Schema, then adds logmast from
 * a separate Common.Schema.
 */
using System.Data;

using Common;

namespace Mid.DS
{
    public class BudgetMastDS : DataSet
    {
        public BudgetMastDS()
        {
            Schema schema = new Schema();

            Tables.Add(schema.budgetMast());
            Tables.Add(schema.budgetDet());

            Common.Schema comSchema = new Common.Schema();

            Tables.Add(comSchema.logmast());
        }
    }
}
