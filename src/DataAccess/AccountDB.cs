using System.Data;
using System.Data.Common;

namespace DataAccess
{
    /// Writes to the accounts under a ledger account.
    public class AccountDB
    {
        /// Gives the live sub-accounts of the ledger account the NPA classification.
        public void updateNpaLnCode(string acParentId, string npaLnCode)
        {
            DataBase dataBase = new DataBase();
            DbCommand command = dataBase.getSqlStringCommand("UPDATE AcMast SET NpaLnCode = @code WHERE AcParentId = @parent AND R = 0");
            dataBase.addInParameter(command, "@code", DbType.String, npaLnCode);
            dataBase.addInParameter(command, "@parent", DbType.String, acParentId);
            using (IDbConnection connection = dataBase.GetConnection())
            {
                command.Connection = (DbConnection)connection;
                command.ExecuteNonQuery();
            }
        }
    }
}
