using System.Data;

using Loan.DAL;

namespace Loan
{
    /// The purposes (LnUsedMast) and tools (LnToolMast) that a loan's use is tracked by.
    public class LnUsedMast
    {
        /// The usage lines (VoLnUsedDet) of a voucher line with their names.
        public DataSet getLnUsedTrackListByVoMastId(string voMastId)
        {
            return ModuleDB.query(null, "SELECT VoLnUsedDet.*, LnUsedMast.Name AS LnUsedMastName, LnToolMast.Name AS LnToolName,"
                + " VoLnUsedDet.LnSourceId AS LnSource FROM VoLnUsedDet"
                + " LEFT OUTER JOIN LnUsedMast ON LnUsedMast.LnUsedMastId = VoLnUsedDet.LnUsedMastId"
                + " LEFT OUTER JOIN LnToolMast ON LnToolMast.LnToolMastId = VoLnUsedDet.LnToolMastId"
                + " WHERE VoLnUsedDet.VoMastId = @p0 AND VoLnUsedDet.R = 0 ORDER BY VoLnUsedDet.SlNo", voMastId);
        }
    }
}
