/*
 * DataSet preloaded with the single table returned by Schema's noticeMast method.
 */
using System.Data;

namespace Mid.DS
{   
    public class NoticeMastDS : DataSet
    {        
        public NoticeMastDS()
        {   
            Schema schema = new Schema();
            Tables.Add(schema.noticeMast());     
        }   
    }
}
