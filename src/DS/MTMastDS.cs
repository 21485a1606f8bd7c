/*
 * DataSet preloaded with the tables from Schema's mTMast and mTDet, added in that order.
 */
using System.Data;

namespace Mid.DS
{   
    public class MTMastDS : DataSet
    {        
        public MTMastDS()
        {   
            Schema schema = new Schema();
            Tables.Add(schema.mTMast());
            Tables.Add(schema.mTDet());   
        }   
    }
}
