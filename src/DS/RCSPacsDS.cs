/*
 * DataSet preloaded with the rcsMast and rcsDet1 tables from Mid.DS.Schema and logmast from
 * Common.Schema.
 */
using System.Data;

namespace Mid.DS
{
    public class RCSPacsDS:DataSet
    {
        public RCSPacsDS()
        {
            Schema schema = new Schema();
            Tables.Add(schema.rcsMast());
            Tables.Add(schema.rcsDet1());

            Common.Schema ap = new Common.Schema();
            Tables.Add(ap.logmast());
        }
    }
}
