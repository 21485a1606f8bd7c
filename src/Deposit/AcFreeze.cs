using System.Data;

using Loan.DAL;

namespace Deposit
{
    /// Freezes of an account (AcFreezeMast) and the amount ranges they still allow (AcFreezeDet).
    public class AcFreeze
    {
        /// The account's latest freeze meeting the condition (on AcFreezeMast): EffectDt, IsMinBal, FreezeStatus.
        public DataSet getAcFreezeLastStatus(string acSubId, string condiString, IDbConnection connection)
        {
            return ModuleDB.query(connection, "SELECT TOP 1 * FROM AcFreezeMast WHERE AcMastId = @p0 AND R = 0 AND " + condiString
                + " ORDER BY EffectDt DESC", acSubId);
        }

        /// The id of the account's latest freeze; empty where it has none.
        public string getLastAcFreezeMastId(string acSubId, IDbConnection connection)
        {
            object id = ModuleDB.scalar(connection, "SELECT TOP 1 AcFreezeMastId FROM AcFreezeMast WHERE AcMastId = @p0 AND R = 0 ORDER BY EffectDt DESC", acSubId);
            return id == null ? string.Empty : id.ToString();
        }

        /// The ranges of a freeze: FreezeActionType (1 debit, 2 credit), FAmount, TAmount.
        public DataSet getAcFreezeDetByAcFreezeMastId(string acFreezeMastId, IDbConnection connection)
        {
            return ModuleDB.query(connection, "SELECT * FROM AcFreezeDet WHERE AcFreezeMastId = @p0 AND R = 0", acFreezeMastId);
        }
    }
}
