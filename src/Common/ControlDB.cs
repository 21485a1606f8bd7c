using System;
using System.Data;

using DataAccess;

namespace Common
{
    /// The counters of the Control table: one row per series (ControlId), LastNo the last
    /// number given.
    public class ControlDB
    {
        /// A short id for a new row of the table: the next number of the table's counter, which
        /// starts at 1.
        public string newPrimaryIDSmall(string tableName)
        {
            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                IDbTransaction transaction = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                DataTable last = DataBase.Query(null, transaction, "SELECT LastNo FROM Control WHERE ControlId = @p0", tableName).Tables[0];
                decimal next = last.Rows.Count == 0 || last.Rows[0][0] == DBNull.Value ? 1 : Convert.ToDecimal(last.Rows[0][0]) + 1;
                if (last.Rows.Count == 0)
                    DataBase.Query(null, transaction, "INSERT INTO Control (ControlId, LastNo) VALUES (@p0, @p1)", tableName, next);
                else
                    DataBase.Query(null, transaction, "UPDATE Control SET LastNo = @p1 WHERE ControlId = @p0", tableName, next);
                transaction.Commit();
                return next.ToString("0");
            }
        }
    }
}
