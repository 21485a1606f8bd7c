using System;
using System.Data;

namespace BusinessRules
{
    /// Running balances of ledger rows: each row's balance is the one before it plus its Cr less
    /// its Dr, with "Dr" or "Cr" as the side the balance stands on.
    public class UDF
    {
        /// Fills the balance and side columns of the rows, in their order, from the opening
        /// balance.
        public void fillRunningBalance(DataRow[] rows, string drColumn, string crColumn, string balanceColumn, string drCrColumn, decimal opening)
        {
            decimal balance = opening;
            foreach (DataRow row in rows)
            {
                balance += amount(row[crColumn]) - amount(row[drColumn]);
                row[balanceColumn] = balance;
                row[drCrColumn] = balance < 0 ? "Dr" : "Cr";
            }
        }

        /// The same for the rows of the first table of the DataSet, from their Dr and Cr columns.
        public void runningBal(DataSet dataSet, string balanceColumn, string drCrColumn, decimal opening)
        {
            DataRow[] rows = new DataRow[dataSet.Tables[0].Rows.Count];
            dataSet.Tables[0].Rows.CopyTo(rows, 0);
            fillRunningBalance(rows, "Dr", "Cr", balanceColumn, drCrColumn, opening);
        }

        private static decimal amount(object value)
        {
            return value == DBNull.Value ? 0 : Convert.ToDecimal(value);
        }
    }
}
