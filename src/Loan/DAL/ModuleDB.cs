using System;
using System.Data;

using DataAccess;

namespace Loan.DAL
{
    /// Queries of the loan, deposit and share modules: values go in as parameters @p0, @p1, ...;
    /// on the caller's connection where one is given, else on a connection of its own.
    internal static class ModuleDB
    {
        internal static DataSet query(IDbConnection connection, string sql, params object[] values)
        {
            return DataBase.Query(connection, null, sql, values);
        }

        /// Inside the caller's transaction, where one is given.
        internal static DataTable table(IDbTransaction transaction, string sql, params object[] values)
        {
            return DataBase.Query(null, transaction, sql, values).Tables[0];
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
    }
}
