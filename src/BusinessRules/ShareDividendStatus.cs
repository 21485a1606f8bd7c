using System.Data;

using Loan.DAL;

namespace BusinessRules
{
    /// The dividend position of share accounts: the share balance (BAL) and the dividend declared
    /// to the account and not yet paid (DivBal: credits less debits of the dividend payable
    /// account's Voucher lines for the share account).
    public class ShareDividendStatus
    {
        /// Share accounts of the condition (on ShareViewAll) whose balance meets balCondiString
        /// ("#ALL": any), on the date.
        public DataSet getShareDividendStatusByCondi(string filterCondiString, string balCondiString, string statusDate, string divAcMastId, string orderString, string yrStartDt)
        {
            return ModuleDB.query(null, "SELECT ShareViewAll.*, ISNULL(LEDGBALANCE.BAL, 0) AS BAL, ISNULL((SELECT SUM(ISNULL(Voucher.Cr, 0) - ISNULL(Voucher.Dr, 0))"
                + " FROM Voucher WHERE Voucher.AcMastId = @p1 AND Voucher.AcSubId = ShareViewAll.AcMastId AND Voucher.R = 0 AND Voucher.T = 0 AND Voucher.Dt <= @p0), 0) AS DivBal"
                + " FROM ShareViewAll LEFT OUTER JOIN " + Deposit.DpStatus.ledgerBalance
                + " ON LEDGBALANCE.AcSubId = ShareViewAll.AcMastId AND LEDGBALANCE.AcMastId = ShareViewAll.AcParentId"
                + " WHERE " + filterCondiString + (string.IsNullOrEmpty(balCondiString) || balCondiString == "#ALL" ? string.Empty : " AND " + balCondiString)
                + " ORDER BY " + (string.IsNullOrEmpty(orderString) ? "ShareViewAll.AcParentId, ShareViewAll.Vcno" : orderString),
                Loan.DAL.ModuleDB.date(statusDate), divAcMastId ?? string.Empty);
        }
    }
}
