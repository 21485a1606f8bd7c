using System;
using System.Data;

using Common;
using Loan.DAL;

namespace Share
{
    /// Checks of the share lines (VoShareDet) of a voucher against the share ledger.
    public class VoucherShare
    {
        /// A share account's debits in the voucher (shares paid back) may not exceed its balance
        /// on the date plus the voucher's credits to it, the voucher's own earlier lines left out.
        public bool voucherShareTranValidate(DataSet voucherMidDS, IDbTransaction transaction, EntryEnum entry, ErrorData errorData)
        {
            if (!voucherMidDS.Tables.Contains("VoShareDet") || voucherMidDS.Tables["Billmast"].Rows.Count == 0)
                return true;
            DataRow billMast = voucherMidDS.Tables["Billmast"].Rows[0];
            DataTable lines = voucherMidDS.Tables["VoShareDet"];
            bool success = true;
            foreach (DataRow line in lines.Select("Dr > 0", null, DataViewRowState.CurrentRows))
            {
                string acSubId = line["AcSubId"].ToString(), head = line["AcHeadId"].ToString();
                decimal balance = ModuleDB.dec(ModuleDB.table(transaction, "SELECT SUM(ISNULL(Cr, 0) - ISNULL(Dr, 0)) FROM Voucher WHERE AcSubId = @p0"
                    + " AND AcMastId = @p1 AND R = 0 AND T = 0 AND Dt <= @p2 AND BillMastId <> @p3", acSubId, head, Convert.ToDateTime(billMast["Dt"]),
                    billMast["BillMastId"].ToString()).Rows[0][0]);
                string filter = "AcSubId = '" + acSubId.Replace("'", "''") + "' AND AcHeadId = '" + head.Replace("'", "''") + "'";
                decimal debits = ModuleDB.dec(lines.Compute("SUM(Dr)", filter));
                decimal credits = ModuleDB.dec(lines.Compute("SUM(Cr)", filter));
                if (debits > balance + credits)
                {
                    DataTable account = ModuleDB.table(transaction, "SELECT Account FROM AcMast WHERE AcMastId = @p0", acSubId);
                    success &= BusinessRules.BusinessHelper.logerror(string.Empty, "Share A/c No.: " + (account.Rows.Count == 0 ? acSubId : account.Rows[0][0].ToString()) + " refund " + debits
                        + " exceeds the share balance " + (balance + credits) + ", verify", errorData);
                    break;
                }
            }
            return success;
        }
    }
}
