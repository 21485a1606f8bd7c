using System;
using System.Data;

using Common;
using DataAccess;

namespace BusinessRules
{
    /// Configuration values by id (ConfigMast): NumValue holds a number, AnyValue a text or a
    /// date. ConfigDet holds the values set for one account (AcMastId) or one user (UserId) in
    /// place of the general one. A value that is not set reads 0, empty or DateTime.MinValue.
    public class ConfigMast
    {
        #region Numbers

        /// The number in force for the user logged in: the user's own value, else the general one.
        public double getConfigNByID(string configMastId)
        {
            return getConfigNByID(configMastId, null, null);
        }

        public double getConfigNByID(string configMastId, IDbConnection connection)
        {
            return getConfigNByID(configMastId, connection, null);
        }

        public double getConfigNByID(string configMastId, IDbTransaction transaction)
        {
            return getConfigNByID(configMastId, null, transaction);
        }

        private double getConfigNByID(string configMastId, IDbConnection connection, IDbTransaction transaction)
        {
            object value = detValue(configMastId, "UserId", Settings.userInfo.userId, connection, transaction);
            return value == null ? getConfigMastNByID(configMastId, connection, transaction) : Convert.ToDouble(value);
        }

        /// The general number of the configuration, whatever a user has set.
        public double getConfigMastNByID(string configMastId)
        {
            return getConfigMastNByID(configMastId, null, null);
        }

        public double getConfigMastNByID(string configMastId, IDbTransaction transaction)
        {
            return getConfigMastNByID(configMastId, null, transaction);
        }

        private double getConfigMastNByID(string configMastId, IDbConnection connection, IDbTransaction transaction)
        {
            object value = mastValue(configMastId, "NumValue", connection, transaction);
            return value == null ? 0 : Convert.ToDouble(value);
        }

        /// The number set for the account (a ledger account or a sub-account), else the general one.
        public double getAcConfigNByAcMastID(string configMastId, string acMastId)
        {
            return getAcConfigNByAcMastID(configMastId, acMastId, null, null);
        }

        public double getAcConfigNByAcMastID(string configMastId, string acMastId, IDbConnection connection)
        {
            return getAcConfigNByAcMastID(configMastId, acMastId, connection, null);
        }

        public double getAcConfigNByAcMastID(string configMastId, string acMastId, IDbTransaction transaction)
        {
            return getAcConfigNByAcMastID(configMastId, acMastId, null, transaction);
        }

        private double getAcConfigNByAcMastID(string configMastId, string acMastId, IDbConnection connection, IDbTransaction transaction)
        {
            object value = detValue(configMastId, "AcMastId", acMastId, connection, transaction);
            return value == null ? getConfigMastNByID(configMastId, connection, transaction) : Convert.ToDouble(value);
        }

        #endregion

        #region Texts and dates

        public string getConfigSByID(string configMastId)
        {
            object value = mastValue(configMastId, "AnyValue", null, null);
            return value == null ? string.Empty : value.ToString();
        }

        public DateTime getConfigDByID(string configMastId)
        {
            string value = getConfigSByID(configMastId);
            return value == string.Empty ? DateTime.MinValue : DateTime.Parse(Utility.CleanDate(value));
        }

        #endregion

        private static object mastValue(string configMastId, string column, IDbConnection connection, IDbTransaction transaction)
        {
            return value(DataBase.Query(connection, transaction, "SELECT " + column + " FROM ConfigMast WHERE R = 0 AND ConfigMastId = @p0", configMastId));
        }

        private static object detValue(string configMastId, string column, string key, IDbConnection connection, IDbTransaction transaction)
        {
            if (key == null)
                return null;
            return value(DataBase.Query(connection, transaction, "SELECT NumValue FROM ConfigDet WHERE R = 0 AND ConfigMastId = @p0 AND " + column + " = @p1", configMastId, key));
        }

        /// The first value that the query found, or null.
        private static object value(DataSet ds)
        {
            return ds.Tables[0].Rows.Count == 0 || ds.Tables[0].Rows[0][0] == DBNull.Value ? null : ds.Tables[0].Rows[0][0];
        }
    }
}
