/*
 * DataSet preloaded with the repMast and repDet tables, in that order, from Schema.
 */
using System.Data;

namespace Mid.DS
{   
    public class RepMastDS : DataSet
    {        
        public RepMastDS()
        {   
            Schema schema = new Schema();
            Tables.Add(schema.repMast());
            Tables.Add(schema.repDet());
        }   
    }
}
