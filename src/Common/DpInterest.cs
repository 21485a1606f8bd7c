using System.Data;

using Loan.DAL;

namespace Common
{
    /// Interest paid on deposits: the debits of the interest lines of VoDepoDet, with their voucher's date
    /// (VoDt) and the depositor (PartyMastId).
    public class DpInterest
    {
        /// The interest paid on the lines that the condition selects (on ElementId, PartyMastId,
        /// VoDt, BillMastId, AcSubId, ...).
        public decimal getTotalPaidInterest(string filterString)
        {
            return ModuleDB.dec(ModuleDB.scalar(null, "SELECT SUM(ISNULL(DpInt.Dr, 0)) FROM (SELECT VoDepoDet.*, BillMast.Dt AS VoDt,"
                + " AcMast.PartyMastId FROM VoDepoDet INNER JOIN BillMast ON BillMast.BillMastId = VoDepoDet.BillMastId"
                + " INNER JOIN AcMast ON AcMast.AcMastId = VoDepoDet.AcSubId WHERE VoDepoDet.R = 0 AND BillMast.R = 0 AND BillMast.T = 0) DpInt WHERE " + filterString));
        }
    }
}
