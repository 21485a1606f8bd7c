using System.Data;

using DataAccess;

namespace Common
{
    /// Reads of the customers (PartyMast).
    public class PartyDB
    {
        /// The PAN of the customer, empty where it has none; on the caller's transaction or
        /// connection where it gives one.
        public string getPanNO(string partyMastId, IDbConnection connection, IDbTransaction transaction)
        {
            DataSet ds = DataBase.Query(connection, transaction, "SELECT PanNo FROM PartyMast WHERE PartyMastId = @p0", partyMastId);
            return ds.Tables[0].Rows.Count == 0 ? string.Empty : ds.Tables[0].Rows[0][0].ToString();
        }
    }
}
