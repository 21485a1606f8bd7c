using System;
using System.Data;

using Common;
using Loan.DAL;

namespace Deposit
{
    /// Checks of the deposit lines (VoDepoDet) of a voucher against the deposit ledger.
    public class VoucherDeposit
    {
        /// A deposit line must be on an open deposit, and the deposit's debits in the voucher may
        /// not take out more than its balance on the date plus the voucher's credits to it. The
        /// voucher's own earlier lines (when it is being changed) are left out of the ledger.
        public bool voucherdepoInvTranValidate(DataSet voucherMidDS, IDbTransaction transaction, EntryEnum entry, ErrorData errorData, string yrStartDt, string yrEndDt, IDbConnection connection)
        {
            if (!voucherMidDS.Tables.Contains("VoDepoDet") || voucherMidDS.Tables["Billmast"].Rows.Count == 0)
                return true;
            DataRow billMast = voucherMidDS.Tables["Billmast"].Rows[0];
            DateTime tranDate = Convert.ToDateTime(billMast["Dt"]);
            bool success = true;
            DataTable lines = voucherMidDS.Tables["VoDepoDet"];
            foreach (DataRow line in lines.Select("Dr > 0", null, DataViewRowState.CurrentRows))
            {
                string acSubId = line["AcSubId"].ToString();
                DataTable deposit = ModuleDB.table(transaction, "SELECT Account, AcParentId, IsClosed FROM DepositViewAll WHERE AcMastId = @p0", acSubId);
                if (deposit.Rows.Count == 0)
                    continue;
                DataRow depositRow = deposit.Rows[0];
                string account = depositRow["Account"].ToString();
                if (Convert.ToInt32(depositRow["IsClosed"]) == 1)
                {
                    success &= BusinessRules.BusinessHelper.logerror(string.Empty, "Deposit A/c No.: " + account + " is closed, no transaction is allowed", errorData);
                    continue;
                }
                decimal balance = ModuleDB.dec(ModuleDB.table(transaction, "SELECT SUM(ISNULL(Cr, 0) - ISNULL(Dr, 0)) FROM Voucher WHERE AcSubId = @p0"
                    + " AND AcMastId = @p1 AND R = 0 AND T = 0 AND Dt <= @p2 AND BillMastId <> @p3", acSubId, depositRow["AcParentId"].ToString(), tranDate,
                    billMast["BillMastId"].ToString()).Rows[0][0]);
                string filter = "AcSubId = '" + acSubId.Replace("'", "''") + "' AND AcHeadId = '" + depositRow["AcParentId"].ToString().Replace("'", "''") + "'";
                decimal debits = ModuleDB.dec(lines.Compute("SUM(Dr)", filter));
                decimal credits = ModuleDB.dec(lines.Compute("SUM(Cr)", filter));
                if (debits > balance + credits)
                {
                    success &= BusinessRules.BusinessHelper.logerror(string.Empty, "Deposit A/c No.: " + account + " withdrawal " + debits
                        + " exceeds the balance " + (balance + credits) + ", verify", errorData);
                    break;
                }
            }
            return success;
        }
    }
}
