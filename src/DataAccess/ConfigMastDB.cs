using System;
using System.Data;
using System.Data.Common;

namespace DataAccess
{
    /// Configuration values of one user: the user's own value (ConfigDet.UserId) where there is
    /// one, else the value of the configuration (ConfigMast.NumValue); 0 where neither is set.
    public class ConfigMastDB
    {
        public double getConfigNByID(string configMastId, string userId)
        {
            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                object value = numValue(dataBase, connection, "SELECT NumValue FROM ConfigDet WHERE R = 0 AND ConfigMastId = @id AND UserId = @user", configMastId, userId);
                if (value == null)
                    value = numValue(dataBase, connection, "SELECT NumValue FROM ConfigMast WHERE R = 0 AND ConfigMastId = @id", configMastId, null);
                return value == null ? 0 : Convert.ToDouble(value);
            }
        }

        private static object numValue(DataBase dataBase, IDbConnection connection, string sql, string configMastId, string userId)
        {
            DbCommand command = dataBase.getSqlStringCommand(sql);
            dataBase.addInParameter(command, "@id", DbType.String, configMastId);
            if (userId != null)
                dataBase.addInParameter(command, "@user", DbType.String, userId);
            DataSet ds = dataBase.ExecuteDataset(connection, command);
            return ds.Tables[0].Rows.Count == 0 || ds.Tables[0].Rows[0][0] == DBNull.Value ? null : ds.Tables[0].Rows[0][0];
        }
    }
}
