/*
 * Builds a DataSet holding five Common.Schema tables in a fixed order: billMast, voMast,
 * narration, billExtra, then logmast.
 */
using System.Data;
using Common;

namespace Mid.DS
{
    public class AcCloseMastDS : DataSet
    {
        public AcCloseMastDS()
        {
            Common.Schema schema = new Common.Schema();
            this.Tables.Add(schema.billMast());
            this.Tables.Add(schema.voMast());
            this.Tables.Add(schema.narration());
            this.Tables.Add(schema.billExtra());
            this.Tables.Add(schema.logmast());
        }
    }
}
