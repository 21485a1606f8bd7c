/*
 * DataSet preloaded with the repItemMast and repItemDet tables, in that order, from Schema.
 */
using System.Data;

namespace Mid.DS
{   
    public class RepItemDS : DataSet
    {        
        public RepItemDS()
        {   
            Schema schema = new Schema();
            Tables.Add(schema.repItemMast());
            Tables.Add(schema.repItemDet());
        }   
    }
}
