using System.Data;

namespace Common
{
    /// A sub-account with the rows that go with it: AcMast (the account), AcmastK (its name and
    /// address in the local language), AcExtra (its extra attributes), AcOp (its opening figures),
    /// PledgeSalary (the salary pledged to it) and LogMast (the log of the change).
    public class SubAccountDS : DataSet
    {
        /// The tables that hold one row per account besides AcMast.
        private static readonly string[] accountTables = { "AcmastK", "AcExtra", "AcOp" };

        public SubAccountDS()
        {
            Schema schema = new Schema();
            Tables.Add(schema.acmast());
            Tables.Add(acmastK());
            Tables.Add(schema.acExtra());
            Tables.Add(acOp());
            Tables.Add(pledgeSalary());
            Tables.Add(schema.logmast());
        }

        /// Empties the tables and leaves a blank row with a new id in each table that holds one
        /// row per account besides AcMast, ready for a new account (whose AcMast row the caller
        /// adds).
        public new void Clear()
        {
            base.Clear();
            foreach (string tableName in accountTables)
            {
                DataRow row = Tables[tableName].NewRow();
                row[tableName + "Id"] = BusinessRules.BusinessHelper.NewPrimaryID(tableName);
                Tables[tableName].Rows.Add(row);
            }
        }

        private static DataTable acmastK()
        {
            DataTable table = Schema.newTable("AcmastK", "AcMastKId");
            Schema.addStamps(table);
            Schema.addColumns(table, "System.String", "BID", "AcMastId", "PartyMastId", "SaluteK", "NameK", "PNameK", "DoorNoK",
                "Add1K", "Add2K", "Add3K", "PostK", "Lang");
            return table;
        }

        private static DataTable acOp()
        {
            DataTable table = Schema.newTable("AcOp", "AcOpId");
            Schema.addStamps(table);
            Schema.addColumns(table, "System.String", "AcMastId");
            Schema.addColumns(table, "System.DateTime", "BookBeginDT", "OpIntDt", "LastTranDt");
            Schema.addColumns(table, "System.Decimal", "OpAmt", "OpCr", "OpDr", "OpInt", "OpProduct", "OpActualInt", "OpPaidInt",
                "OpIntDiff", "OpTDSInt", "DivDue");
            return table;
        }

        private static DataTable pledgeSalary()
        {
            DataTable table = Schema.newTable("PledgeSalary", "PledgeSalaryId");
            Schema.addStamps(table);
            Schema.addColumns(table, "System.String", "AcMastId", "PaySalDmdMastId", "Remark");
            return table;
        }
    }
}
