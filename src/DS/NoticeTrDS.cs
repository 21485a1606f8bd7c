/*
 * DataSet combining five tables from Common.Schema with two notice tables from Mid.DS.Schema, all
 * rebuilt on each construction.
 */
using System.Data;
using Common;
namespace Mid.DS
{   
    public class NoticeTrDS : DataSet
    {        
        public NoticeTrDS()
        {   
            Common.Schema schema = new Common.Schema();
            Tables.Add(schema.billMast());
            Tables.Add(schema.voMast());
            Tables.Add(schema.voLoanDet());
            Tables.Add(schema.billExtra());
            Tables.Add(schema.logmast());

            // Unqualified Schema resolves to Mid.DS.Schema here, because the enclosing namespace
            // is searched before the using Common directive.
            Mid.DS.Schema mschema = new Schema();
            Tables.Add(mschema.noticeTrMast());
            Tables.Add(mschema.noticeTrDet());
            
        }   
    }
}
