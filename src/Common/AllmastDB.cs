using System.Data;
using System.Data.Common;

using DataAccess;

namespace Common
{
    /// Reads of the general masters (AllMast).
    public class AllmastDB
    {
        /// The parent (the type) of a general master row; empty where there is no such row.
        public string getParentById(string allMastId)
        {
            DataBase dataBase = new DataBase();
            DbCommand command = dataBase.getSqlStringCommand("SELECT AllParentId FROM AllMast WHERE AllMastId = @id");
            dataBase.addInParameter(command, "@id", DbType.String, allMastId);
            using (IDbConnection connection = dataBase.GetConnection())
            {
                DataSet ds = dataBase.ExecuteDataset(connection, command);
                return ds.Tables[0].Rows.Count == 0 ? string.Empty : ds.Tables[0].Rows[0]["AllParentId"].ToString();
            }
        }
    }
}
