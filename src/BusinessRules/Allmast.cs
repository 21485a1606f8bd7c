using System.Data;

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
            return getNOID(allMastId, null);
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
            return DataBase.Query(connection, null, "SELECT NoMastId, SecId FROM AllMast WHERE AllMastId = @p0", allMastId);
        }
    }
}
