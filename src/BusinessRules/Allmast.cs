using System.Data;
using System.Data.Common;

using DataAccess;

namespace BusinessRules
{
    /// The general masters (AllMast): types and sub-types (AllParentId), each with the number
    /// series (NoMastId) and the section (SecId) of the entries made under it.
    public class Allmast
    {
        /// The number series of the sub-type; empty where it has none.
        public string getNOID(string allMastId)
        {
            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                return getNOID(allMastId, connection);
            }
        }

        public string getNOID(string allMastId, IDbConnection connection)
        {
            DataSet ds = getNoIDSecID(allMastId, connection);
            return ds.Tables[0].Rows.Count == 0 ? string.Empty : ds.Tables[0].Rows[0]["NoMastId"].ToString();
        }

        /// The number series and the section of the sub-type (columns NoMastId, SecId); on a
        /// connection of its own where the caller gives none.
        public DataSet getNoIDSecID(string allMastId, IDbConnection connection)
        {
            DataBase dataBase = new DataBase();
            if (connection == null)
            {
                using (IDbConnection ownConnection = dataBase.GetConnection())
                {
                    return getNoIDSecID(allMastId, ownConnection);
                }
            }
            DbCommand command = dataBase.getSqlStringCommand("SELECT NoMastId, SecId FROM AllMast WHERE AllMastId = @id");
            dataBase.addInParameter(command, "@id", DbType.String, allMastId);
            return dataBase.ExecuteDataset(connection, command);
        }
    }
}
