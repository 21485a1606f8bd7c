using System;
using System.Data;

using Common;
using Loan.DAL;

namespace Loan
{
    /// The loan master (LoanMast, seen through LoanViewAll): sanction, rate, pay-demand amounts,
    /// and lists of loans with their ledger balance on a date (LEDGBALANCE.BAL: debits less
    /// credits of the loan's Voucher lines on its head).
    public class LoanMast
    {
        private const string defaultOrder = "LoanViewAll.AcParentId, LoanViewAll.Pfix, LoanViewAll.Vcno, LoanViewAll.Sfix";

        /// Loans of the condition (on LoanViewAll) whose balance meets balCondiString ("#ALL":
        /// any), with LEDGBALANCE's BAL.
        public DataSet getLoanMastStatusByCondi(string condiString, string balCondiString, string statusDate, string orderString, string yrStartDt)
        {
            return statusByCondi(condiString, balCondiString, statusDate, orderString);
        }

        /// As above; the values of the condition go in as parameters @p1, @p2, ...
        internal DataSet statusByCondi(string condiString, string balCondiString, string statusDate, string orderString, params object[] values)
        {
            object[] parameters = new object[values.Length + 1];
            parameters[0] = ModuleDB.date(statusDate);
            values.CopyTo(parameters, 1);
            return ModuleDB.query(null, "SELECT LoanViewAll.*, ISNULL(LEDGBALANCE.BAL, 0) AS LedgBal FROM LoanViewAll"
                + " LEFT OUTER JOIN " + ledgerBalance + " ON LEDGBALANCE.AcSubId = LoanViewAll.AcMastId AND LEDGBALANCE.AcMastId = LoanViewAll.AcParentId"
                + " WHERE " + condiString + balanceCondition(balCondiString)
                + " ORDER BY " + (string.IsNullOrEmpty(orderString) ? defaultOrder : orderString), parameters);
        }

        /// As above; where the configuration asks for it the loan's last action code is added.
        public DataSet getLoanMastStatusByCondi(string condiString, string balCondiString, string statusDate, string orderString, LnStatusConfig config, string yrStartDt)
        {
            DataSet ds = getLoanMastStatusByCondi(condiString, balCondiString, statusDate, orderString, yrStartDt);
            if (config != null && config.showLnAction)
            {
                ds.Tables[0].Columns.Add("LnActionCode", typeof(string));
                DataSet actions = new LnStatus().getLastLoanActionCodeList("1=1", statusDate);
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    DataRow[] found = actions.Tables[0].Select("AcMastId = '" + row["AcMastId"].ToString().Replace("'", "''") + "'");
                    row["LnActionCode"] = found.Length > 0 ? found[0]["LnActionCode"] : string.Empty;
                }
            }
            return ds;
        }

        /// The loans of the members that the share condition (on ShareViewAll) selects.
        public DataSet getLoanMastStatusByShareCondi(string shareCondiString, string balCondiString, string condiString, string statusDate, string orderString, string yrStartDt)
        {
            return getLoanMastStatusByCondi("LoanViewAll.PartyMastId IN (SELECT ShareViewAll.PartyMastId FROM ShareViewAll WHERE " + shareCondiString + ") AND " + condiString,
                balCondiString, statusDate, orderString, yrStartDt);
        }

        /// Loans of the condition still open: not closed, or with a balance left.
        public DataSet getLoanMastClosePendingList(string condiString)
        {
            return ModuleDB.query(null, "SELECT LoanViewAll.*, ISNULL(LEDGBALANCE.BAL, 0) AS Bal FROM LoanViewAll"
                + " LEFT OUTER JOIN " + ledgerBalance + " ON LEDGBALANCE.AcSubId = LoanViewAll.AcMastId AND LEDGBALANCE.AcMastId = LoanViewAll.AcParentId"
                + " WHERE " + condiString + " AND (LoanViewAll.IsClosed = 0 OR ISNULL(LEDGBALANCE.BAL, 0) <> 0) ORDER BY " + defaultOrder, DateTime.MaxValue.Date);
        }

        public decimal getLoanSancAmt(string acSubId)
        {
            return ModuleDB.dec(loanValue("SancAmt", acSubId));
        }

        /// The sanction date as yyyy-MM-dd; empty where none.
        public string getLoanSancDate(string acSubId)
        {
            object value = loanValue("SancDt", acSubId);
            return value == null ? string.Empty : Convert.ToDateTime(value).ToString("yyyy-MM-dd");
        }

        /// The fixed principal the pay demand recovers each time.
        public decimal getLoanPayDmdFixedPrincipalAmt(string acSubId)
        {
            return ModuleDB.dec(loanValue("PayDmdPrincipalAmt", acSubId));
        }

        /// The fixed interest the pay demand recovers each time.
        public decimal getLoanPayDmdFixedIntAmt(string acSubId)
        {
            return ModuleDB.dec(loanValue("PayDmdIntAmt", acSubId));
        }

        /// Readies the salary pledges of a sub-account for saving: drops the blank rows (neither a
        /// pay demand nor a remark) and links the others to the account.
        public void setDataToPledgeSalary(DataSet subAccountDS)
        {
            DataTable pledges = subAccountDS.Tables["PledgeSalary"];
            if (pledges == null)
                return;
            DataRow acMastRow = subAccountDS.Tables["AcMast"].Rows[0];
            foreach (DataRow row in pledges.Select(null, null, DataViewRowState.CurrentRows))
            {
                if (row["PaySalDmdMastId"].ToString() == string.Empty && row["Remark"].ToString() == string.Empty)
                {
                    row.Delete();
                    continue;
                }
                if (row["PledgeSalaryId"].ToString() == string.Empty)
                    row["PledgeSalaryId"] = BusinessRules.BusinessHelper.NewPrimaryID("PledgeSalary");
                BusinessRules.BusinessHelper.FillLink(row, acMastRow, "AcMastId", acMastRow["AcMastId"].ToString(), 0);
            }
        }

        /// The ledger balance of each sub-account on its account up to @p0.
        internal const string ledgerBalance = "(SELECT Voucher.AcMastId, Voucher.AcSubId, SUM(ISNULL(Voucher.Dr, 0) - ISNULL(Voucher.Cr, 0)) AS BAL"
            + " FROM Voucher WHERE Voucher.R = 0 AND Voucher.T = 0 AND Voucher.Dt <= @p0 GROUP BY Voucher.AcMastId, Voucher.AcSubId) LEDGBALANCE";

        internal static string balanceCondition(string balCondiString)
        {
            if (string.IsNullOrEmpty(balCondiString) || balCondiString == "#ALL")
                return string.Empty;
            return " AND " + balCondiString;
        }

        private static object loanValue(string column, string acSubId)
        {
            return ModuleDB.scalar(null, "SELECT " + column + " FROM LoanMast WHERE AcMastId = @p0 AND R = 0", acSubId);
        }
    }
}
