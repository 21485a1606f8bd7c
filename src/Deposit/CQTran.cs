using System.Data;

using Loan.DAL;

namespace Deposit
{
    /// Cheque leaves used on a voucher line (CQTrack) and their cheque books (CqMast: CqType 1 of
    /// a deposit, 2 of a cash-credit loan).
    public class CQTran
    {
        public DataSet getCqLeafTrackListByVoMastId(string voMastId)
        {
            return leaves(voMastId, 1);
        }

        public DataSet getCCLCqLeafTrackListByVoMastId(string voMastId)
        {
            return leaves(voMastId, 2);
        }

        private DataSet leaves(string voMastId, int cqType)
        {
            return ModuleDB.query(null, "SELECT CQTrack.CQTrackId, CQTrack.CqMastId, CqMast.CqDocNo, CqMast.CqType, CqMast.AcMastId FROM CQTrack"
                + " INNER JOIN CqMast ON CqMast.CqMastId = CQTrack.CqMastId WHERE CQTrack.VoMastId = @p0 AND CQTrack.R = 0 AND CqMast.CqType = @p1",
                voMastId, cqType);
        }
    }
}
