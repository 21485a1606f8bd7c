using System;
using System.Data;

using DataAccess;

namespace Common
{
    /// Counts of the entries that a second user has not yet authenticated (UCID not set), each
    /// for a condition on its table.
    public class AuthenticationLstDB
    {
        /// Vouchers (BillMast) waiting for authentication.
        public int getTotAcAuthenMast(string condiString)
        {
            return countPending("BillMast", condiString);
        }

        /// Accounts (AcMast) waiting for authentication.
        public int getTotAcAuthenAcMast(string condiString)
        {
            return countPending("AcMast", condiString);
        }

        /// Customers (PartyMast) waiting for authentication.
        public int getTotAcAuthenPartyMast(string condiString)
        {
            return countPending("PartyMast", condiString);
        }

        internal static int countPending(string tableName, string condiString)
        {
            return count(tableName, "(" + tableName + ".UCID IS NULL OR " + tableName + ".UCID = '') AND " + condiString);
        }

        internal static int count(string tableName, string condiString)
        {
            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                return Convert.ToInt32(dataBase.ExecuteScalar(connection, CommandType.Text,
                    "SELECT count(*) FROM " + tableName + Settings.dbNoLockString + " WHERE " + tableName + ".R = 0 AND " + condiString));
            }
        }
    }
}
