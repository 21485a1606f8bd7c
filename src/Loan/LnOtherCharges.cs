using System.Data;

using Loan.DAL;

namespace Loan
{
    /// Charges other than principal and interest debited to a loan (VoLoanDet lines of other
    /// elements) and what has been received of them.
    public class LnOtherCharges
    {
        /// One row per charge account and element: Dr charged, Cr received, Bal due, up to the date.
        public DataSet getLnOthrChargeStatusByID(string acParentId, string acSubId, string statusDt, IDbConnection connection)
        {
            return ModuleDB.query(connection, "SELECT VoLoanDet.AcMastId, VoLoanDet.ElementId, SUM(ISNULL(VoLoanDet.Dr, 0)) AS Dr,"
                + " SUM(ISNULL(VoLoanDet.Cr, 0)) AS Cr, SUM(ISNULL(VoLoanDet.Dr, 0) - ISNULL(VoLoanDet.Cr, 0)) AS Bal"
                + " FROM VoLoanDet INNER JOIN BillMast ON BillMast.BillMastId = VoLoanDet.BillMastId"
                + " WHERE VoLoanDet.AcHeadId = @p0 AND VoLoanDet.AcSubId = @p1 AND VoLoanDet.R = 0 AND BillMast.R = 0 AND BillMast.T = 0 AND BillMast.Dt <= @p2"
                + " AND VoLoanDet.ElementId <> '" + LnStatus.Principal + "' AND VoLoanDet.ElementId NOT LIKE '#INT-%'"
                + " GROUP BY VoLoanDet.AcMastId, VoLoanDet.ElementId HAVING SUM(ISNULL(VoLoanDet.Dr, 0) - ISNULL(VoLoanDet.Cr, 0)) <> 0",
                acParentId, acSubId, ModuleDB.date(statusDt));
        }
    }
}
