using System.Data;
using System.Data.Common;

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
            DataBase dataBase = new DataBase();
            DbCommand command = dataBase.getSqlStringCommand("SELECT PanNo FROM PartyMast WHERE PartyMastId = @id");
            dataBase.addInParameter(command, "@id", DbType.String, partyMastId);
            DataSet ds;
            if (transaction != null || connection != null)
            {
                command.Transaction = (DbTransaction)transaction;
                ds = dataBase.ExecuteDataset(transaction != null ? transaction.Connection : connection, command);
            }
            else
            {
                using (IDbConnection ownConnection = dataBase.GetConnection())
                {
                    ds = dataBase.ExecuteDataset(ownConnection, command);
                }
            }
            return ds.Tables[0].Rows.Count == 0 ? string.Empty : ds.Tables[0].Rows[0][0].ToString();
        }
    }
}
