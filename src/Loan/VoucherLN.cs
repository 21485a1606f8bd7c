/*
 * Checks each principal loan line of a voucher before posting. For every line it reads the loan
 * from LoanViewAll and its ledger totals from Voucher inside the caller's transaction, adds the
 * voucher's own principal lines on that loan, and tests the rules. A failed rule is logged to
 * errorData and the loop goes on, so one call reports every failure. The result turns false once
 * any logerror call returns false.
 */
using System;
using System.Data;

using Common;
using Loan.DAL;

namespace Loan
{
    /// Checks of the loan lines (VoLoanDet) of a voucher against the loan master and ledger.
    public class VoucherLN
    {
        /// A loan line must be on a loan that is open; an issue not before the sanction date nor
        /// beyond the sanctioned amount; a principal receipt not beyond what is outstanding. The
        /// voucher's own earlier lines (when it is being changed) are left out of the ledger.
        public bool voucherLoanTranValidate(DataSet voucherMidDS, IDbTransaction transaction, EntryEnum entry, ErrorData errorData, string yrStartDt)
        {
            // With no loan table or no Billmast row there is nothing to check; Billmast must exist
            // whenever VoLoanDet does.
            if (!voucherMidDS.Tables.Contains("VoLoanDet") || voucherMidDS.Tables["Billmast"].Rows.Count == 0)
                return true;
            DataRow billMast = voucherMidDS.Tables["Billmast"].Rows[0];
            DateTime tranDate = Convert.ToDateTime(billMast["Dt"]);
            bool success = true;
            // Only principal lines are checked, and CurrentRows leaves out lines deleted from the
            // dataset.
            foreach (DataRow line in voucherMidDS.Tables["VoLoanDet"].Select("ElementId = '" + LnStatus.Principal + "'", null, DataViewRowState.CurrentRows))
            {
                string acSubId = line["AcSubId"].ToString();
                DataTable loan = ModuleDB.table(transaction, "SELECT Account, AcParentId, IsClosed, SancAmt, SancDt FROM LoanViewAll WHERE AcMastId = @p0", acSubId);
                if (loan.Rows.Count == 0)
                {
                    success &= BusinessRules.BusinessHelper.logerror(string.Empty, "No loan is sanctioned on the A/c of this loan line, verify", errorData);
                    continue;
                }
                DataRow loanRow = loan.Rows[0];
                string account = loanRow["Account"].ToString();
                if (Convert.ToInt32(loanRow["IsClosed"]) == 1)
                {
                    success &= BusinessRules.BusinessHelper.logerror(string.Empty, "Loan A/c No.: " + account + " is closed, no transaction is allowed", errorData);
                    continue;
                }
                // Totals run up to and including the voucher date.
                DataTable ledger = ModuleDB.table(transaction, "SELECT SUM(ISNULL(Dr, 0)) AS Dr, SUM(ISNULL(Cr, 0)) AS Cr FROM Voucher"
                    + " WHERE AcSubId = @p0 AND AcMastId = @p1 AND R = 0 AND T = 0 AND Dt <= @p2 AND BillMastId <> @p3", acSubId, loanRow["AcParentId"].ToString(), tranDate, billMast["BillMastId"].ToString());
                decimal issued = ModuleDB.dec(ledger.Rows[0]["Dr"]);
                // Example: ledger Dr 10000 and Cr 4000 give issued 10000 and balance 6000.
                decimal balance = issued - ModuleDB.dec(ledger.Rows[0]["Cr"]);
                string filter = "ElementId = '" + LnStatus.Principal + "' AND AcSubId = '" + acSubId.Replace("'", "''") + "'";
                // These sum every principal line of this voucher on the same loan, so two lines on
                // one loan are judged together and each repeats the check.
                decimal voucherDr = ModuleDB.dec(voucherMidDS.Tables["VoLoanDet"].Compute("SUM(Dr)", filter));
                decimal voucherCr = ModuleDB.dec(voucherMidDS.Tables["VoLoanDet"].Compute("SUM(Cr)", filter));
                if (ModuleDB.dec(line["Dr"]) > 0)
                {
                    if (loanRow["SancDt"] != DBNull.Value && tranDate < Convert.ToDateTime(loanRow["SancDt"]))
                        success &= BusinessRules.BusinessHelper.logerror(string.Empty, "Loan A/c No.: " + account + " is issued before its sanction date, verify", errorData);
                    // Example: sanctioned 50000, issued 40000 and this voucher issuing 15000 gives
                    // 55000, which is logged; exactly 50000 passes.
                    if (issued + voucherDr > ModuleDB.dec(loanRow["SancAmt"]))
                        success &= BusinessRules.BusinessHelper.logerror(string.Empty, "Loan A/c No.: " + account + " total issue " + (issued + voucherDr)
                            + " exceeds the sanctioned amount " + ModuleDB.dec(loanRow["SancAmt"]) + ", verify", errorData);
                }
                // Receipts may reach the ledger balance plus this voucher's issues: balance 6000,
                // no issue and receipts 7000 is logged; 6000 passes.
                if (ModuleDB.dec(line["Cr"]) > 0 && voucherCr > balance + voucherDr)
                    success &= BusinessRules.BusinessHelper.logerror(string.Empty, "Loan A/c No.: " + account + " principal received " + voucherCr
                        + " exceeds the balance " + (balance + voucherDr) + ", verify", errorData);
            }
            return success;
        }
    }
}
