using System;
using System.Data;

using Loan.DAL;

namespace Share
{
    /// Share accounts of members (ShareMast: the share value to be paid and its instalment).
    public class ShareMast
    {
        /// The instalments fallen due from the opening date (one a month, the first at opening)
        /// up to the date, not beyond the share value, less what has been paid in.
        public decimal getShareInstlDueAmount(string acParentId, string acSubId, string locId, string acOpenDt, decimal payInstAmt, string tillDate)
        {
            DateTime open = ModuleDB.date(acOpenDt), till = ModuleDB.date(tillDate);
            if (payInstAmt <= 0 || till < open)
                return 0;
            int months = (till.Year - open.Year) * 12 + till.Month - open.Month + (till.Day >= open.Day ? 1 : 0);
            decimal due = months * payInstAmt;
            decimal faceValue = ModuleDB.dec(ModuleDB.scalar(null, "SELECT FaceValue FROM ShareMast WHERE AcMastId = @p0 AND R = 0", acSubId));
            if (faceValue > 0 && due > faceValue)
                due = faceValue;
            decimal paid = ModuleDB.dec(ModuleDB.scalar(null, "SELECT SUM(ISNULL(Cr, 0) - ISNULL(Dr, 0)) FROM Voucher WHERE AcSubId = @p0 AND AcMastId = @p1"
                + " AND R = 0 AND Dt <= @p2", acSubId, acParentId, till));
            return Math.Max(0, due - paid);
        }
    }
}
