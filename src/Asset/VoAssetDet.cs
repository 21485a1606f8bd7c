using System;
using System.Data;
using System.Data.Common;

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
            DataBase dataBase = new DataBase();
            DbCommand command = dataBase.getSqlStringCommand("SELECT TOP 1 BillMast.VcNo FROM VoAssetDet INNER JOIN BillMast ON BillMast.BillMastId = VoAssetDet.BillmastID"
                + " WHERE VoAssetDet.R = 0 AND BillMast.R = 0 AND VoAssetDet.AcMastID = @ac AND BillMast.Dt = @dt AND BillMast.BillMastId <> @bill AND BillMast.LocID = @loc");
            dataBase.addInParameter(command, "@ac", DbType.String, acMastId);
            dataBase.addInParameter(command, "@dt", DbType.DateTime, DateTime.Parse(date));
            dataBase.addInParameter(command, "@bill", DbType.String, billMastId);
            dataBase.addInParameter(command, "@loc", DbType.String, locId);
            using (IDbConnection connection = dataBase.GetConnection())
            {
                DataTable table = dataBase.ExecuteDataset(connection, command).Tables[0];
                return table.Rows.Count == 0 ? string.Empty : table.Rows[0][0].ToString();
            }
        }
    }
}
