/*
 * DataSet of four Common.Schema tables plus the PaySalTrDet table from Mid.DS.Schema, added here
 * without the columns PaySalAdjTables can append.
 */
using System.Data;
using Common;
namespace Mid.DS
{   
    public class PaySalTrDS : DataSet
    {        
        public PaySalTrDS()
        {   
            Common.Schema schema = new Common.Schema();
            Tables.Add(schema.billMast());
            Tables.Add(schema.narration());
            Tables.Add(schema.billExtra());
            Tables.Add(schema.logmast());

            Mid.DS.Schema mschema = new Schema();
            Tables.Add(mschema.paySalTrDet());             
        }   
    }
}
