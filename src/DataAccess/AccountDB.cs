using System.Data;

namespace DataAccess
{
    /// Writes to the accounts under a ledger account.
    public class AccountDB
    {
        /// Gives the live sub-accounts of the ledger account the NPA classification.
        public void updateNpaLnCode(string acParentId, string npaLnCode)
        {
            DataBase.Query(null, null, "UPDATE AcMast SET NpaLnCode = @p0 WHERE AcParentId = @p1 AND R = 0", npaLnCode, acParentId);
        }
    }
}
