using System.Data;

using Loan.DAL;

namespace Loan
{
    /// Disbursement of a loan in stages (DispMast) and the issues that fulfil them (DispTrack).
    public class LoanBase
    {
        /// The stages that a voucher line fulfilled, with the amounts.
        public DataSet getDispTrackListByVoMastId(string voMastId)
        {
            return ModuleDB.query(null, "SELECT DispTrack.DispMastId, DispMast.DispName, DispTrack.FulfillAmount, DispMast.SlNo"
                + " FROM DispTrack INNER JOIN DispMast ON DispMast.DispMastId = DispTrack.DispMastId"
                + " WHERE DispTrack.VoMastId = @p0 AND DispTrack.R = 0 ORDER BY DispMast.SlNo", voMastId);
        }

        /// The loan's stages with what is left to disburse of each (BALANCE) by the date.
        public DataSet getPendingDispTrackList(string acSubId, string date)
        {
            return ModuleDB.query(null, "SELECT DispMast.DispMastId, DispMast.DispName, DispMast.SlNo,"
                + " DispMast.Amount - ISNULL((SELECT SUM(DispTrack.FulfillAmount) FROM DispTrack WHERE DispTrack.DispMastId = DispMast.DispMastId"
                + " AND DispTrack.R = 0 AND DispTrack.Dt <= @p1), 0) AS BALANCE"
                + " FROM DispMast WHERE DispMast.AcMastId = @p0 AND DispMast.R = 0 ORDER BY DispMast.SlNo", acSubId, ModuleDB.date(date));
        }
    }
}
