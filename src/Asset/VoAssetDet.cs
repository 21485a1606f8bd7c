using System;
using System.Data;

using DataAccess;

namespace Asset
{
    /// The asset lines of the vouchers (VoAssetDet rows).
    public class VoAssetDet
    {
        /// The voucher number of another live voucher of the location, dated the day given,
        /// that already has asset lines on the account (its opening entry); empty where there is
        /// none.
        public string GetAllreadyPostedVoAssetDet(string acMastId, string date, string billMastId, string locId)
        {
            DataTable table = DataBase.Query(null, null, "SELECT TOP 1 BillMast.VcNo FROM VoAssetDet INNER JOIN BillMast ON BillMast.BillMastId = VoAssetDet.BillmastID"
                + " WHERE VoAssetDet.R = 0 AND BillMast.R = 0 AND VoAssetDet.AcMastID = @p0 AND BillMast.Dt = @p1 AND BillMast.BillMastId <> @p2 AND BillMast.LocID = @p3",
                acMastId, DateTime.Parse(date), billMastId, locId).Tables[0];
            return table.Rows.Count == 0 ? string.Empty : table.Rows[0][0].ToString();
        }
    }
}
