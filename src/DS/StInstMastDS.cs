/*
 * Creates a DataSet that, when constructed, holds three tables built by this namespace's Schema
 * and a LogMast table built by Common.Schema, added in that order.
 */
using System.Data;

namespace Mid.DS
{
    public class StInstMastDS : DataSet
    {
        public StInstMastDS()
        {
            Schema schema = new Schema();

            #region StInstMast
            this.Tables.Add(schema.stInstMast());
            #endregion
            #region StIRefMast
            this.Tables.Add(schema.stIRefMast());
            #endregion
            #region StIRefTrack
            this.Tables.Add(schema.stIRefTrack());
            #endregion
            Common.Schema cschema = new Common.Schema();
            #region LogMast
            this.Tables.Add(cschema.logmast());
            #endregion   
        }
    }
}
