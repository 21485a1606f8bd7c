using System;
using System.Data;

namespace DataAccess
{
    /// Configuration values of one user: the user's own value (ConfigDet.UserId) where there is
    /// one, else the value of the configuration (ConfigMast.NumValue); 0 where neither is set.
    public class ConfigMastDB
    {
        public double getConfigNByID(string configMastId, string userId)
        {
            object value = numValue(DataBase.Query(null, null, "SELECT NumValue FROM ConfigDet WHERE R = 0 AND ConfigMastId = @p0 AND UserId = @p1", configMastId, userId));
            if (value == null)
                value = numValue(DataBase.Query(null, null, "SELECT NumValue FROM ConfigMast WHERE R = 0 AND ConfigMastId = @p0", configMastId));
            return value == null ? 0 : Convert.ToDouble(value);
        }

        private static object numValue(DataSet ds)
        {
            return ds.Tables[0].Rows.Count == 0 || ds.Tables[0].Rows[0][0] == DBNull.Value ? null : ds.Tables[0].Rows[0][0];
        }
    }
}
