using System;
using System.Data;
using System.Data.Common;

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
                DataTable last = query(dataBase, transaction, "SELECT LastNo FROM Control WHERE ControlId = @p0", tableName).Tables[0];
                decimal next = last.Rows.Count == 0 || last.Rows[0][0] == DBNull.Value ? 1 : Convert.ToDecimal(last.Rows[0][0]) + 1;
                if (last.Rows.Count == 0)
                    query(dataBase, transaction, "INSERT INTO Control (ControlId, LastNo) VALUES (@p0, @p1)", tableName, next);
                else
                    query(dataBase, transaction, "UPDATE Control SET LastNo = @p1 WHERE ControlId = @p0", tableName, next);
                transaction.Commit();
                return next.ToString("0");
            }
        }

        private static DataSet query(DataBase dataBase, IDbTransaction transaction, string sql, params object[] values)
        {
            return query(dataBase, transaction.Connection, transaction, sql, values);
        }

        internal static DataSet query(DataBase dataBase, IDbConnection connection, IDbTransaction transaction, string sql, params object[] values)
        {
            return DataBase.Query(connection, transaction, sql, values);
        }
    }
}
