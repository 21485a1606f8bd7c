using System;
using System.Data;
using System.Data.Common;

using DataAccess;

namespace Loan.DAL
{
    /// Queries of the loan, deposit and share modules: values go in as parameters @p0, @p1, ...;
    /// on the caller's connection where one is given, else on a connection of its own.
    internal static class ModuleDB
    {
        internal static DataSet query(IDbConnection connection, string sql, params object[] values)
        {
            DataBase dataBase = new DataBase();
            DbCommand command = command_(dataBase, sql, values);
            if (connection != null)
                return dataBase.ExecuteDataset(connection, command);
            using (IDbConnection own = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(own, command);
            }
        }

        /// Inside the caller's transaction, where one is given.
        internal static DataTable table(IDbTransaction transaction, string sql, params object[] values)
        {
            if (transaction == null)
                return table((IDbConnection)null, sql, values);
            DataBase dataBase = new DataBase();
            DbCommand command = command_(dataBase, sql, values);
            command.Transaction = (DbTransaction)transaction;
            return dataBase.ExecuteDataset(transaction.Connection, command).Tables[0];
        }

        internal static DataTable table(IDbConnection connection, string sql, params object[] values)
        {
            return query(connection, sql, values).Tables[0];
        }

        /// The first value of the first row; null where there is no row or the value is NULL.
        internal static object scalar(IDbConnection connection, string sql, params object[] values)
        {
            DataTable result = table(connection, sql, values);
            if (result.Rows.Count == 0 || result.Rows[0][0] == DBNull.Value)
                return null;
            return result.Rows[0][0];
        }

        internal static decimal dec(object value)
        {
            return value == null || value == DBNull.Value || value.ToString() == string.Empty ? 0 : Convert.ToDecimal(value);
        }

        /// A date text (or today for an empty one) as a date.
        internal static DateTime date(string value)
        {
            return string.IsNullOrEmpty(value) ? Common.Settings.userInfo.today : DateTime.Parse(Common.Utility.CleanDate(value));
        }

        private static DbCommand command_(DataBase dataBase, string sql, object[] values)
        {
            DbCommand command = dataBase.getSqlStringCommand(sql);
            for (int i = 0; i < values.Length; i++)
            {
                object value = values[i];
                DbType type = value is DateTime ? DbType.DateTime : value is decimal ? DbType.Decimal : value is int ? DbType.Int32 : DbType.String;
                dataBase.addInParameter(command, "@p" + i, type, value);
            }
            return command;
        }
    }
}
