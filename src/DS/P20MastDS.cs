/*
 * DataSet preloaded with sixteen tables: fifteen p20 tables from Mid.DS.Schema, ten of them
 * numbered loan tables, then logmast from Common.Schema.
 */
using System.Data;

namespace Mid.DS
{
    public class P20MastDS:DataSet
    {
        public P20MastDS() {
            Schema schema = new Schema();
            // Table names must differ, because adding a table whose name the DataSet already holds
            // throws DuplicateNameException.
            Tables.Add(schema.p20Mast());
            Tables.Add(schema.p20Share());
            Tables.Add(schema.p20Deposit());
            Tables.Add(schema.p20Cbl());
            Tables.Add(schema.p20Loan1());
            Tables.Add(schema.p20Loan2());
            Tables.Add(schema.p20Loan3());
            Tables.Add(schema.p20Loan4());
            Tables.Add(schema.p20Loan5());
            Tables.Add(schema.p20Loan6());
            Tables.Add(schema.p20Loan7());            
            Tables.Add(schema.p20Loan8());
            Tables.Add(schema.p20Loan9());
            Tables.Add(schema.p20Loan10());
            Tables.Add(schema.p20Trade());

            Common.Schema schemaCommon = new Common.Schema();
            Tables.Add(schemaCommon.logmast());                     
        }
    }
}
