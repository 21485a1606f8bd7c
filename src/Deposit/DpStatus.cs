using System;
using System.Data;

using Common;
using Loan.DAL;

namespace Deposit
{
    /// The status of deposit accounts on a date: the balance (credits less debits of the
    /// account's Voucher lines on its head), the interest accrued on the daily balance at the
    /// deposit's rate from IntFromDt less the interest paid (debits of the #INT-NORMAL lines of
    /// VoDepoDet), the slab its period or amount falls in, and the loans that hold a lien on it.
    public class DpStatus
    {
        private const string defaultOrder = "DepositViewAll.AcParentId, DepositViewAll.Pfix, DepositViewAll.Vcno, DepositViewAll.Sfix";

        /// The ledger balance of each sub-account on its account up to @p0 (credit balance positive).
        internal const string ledgerBalance = "(SELECT Voucher.AcMastId, Voucher.AcSubId, SUM(ISNULL(Voucher.Cr, 0) - ISNULL(Voucher.Dr, 0)) AS BAL"
            + " FROM Voucher WHERE Voucher.R = 0 AND Voucher.T = 0 AND Voucher.Dt <= @p0 GROUP BY Voucher.AcMastId, Voucher.AcSubId) LEDGBALANCE";

        /// Deposits of the condition (on DepositViewAll) whose balance meets balCondiString
        /// ("#ALL": any), with their BAL; withInterest adds the interest due (BALINT).
        public DataSet getDepositMastStatusByCondi(string condiString, string balCondiString, string statusDate, string orderString, bool withInterest, string yrStartDt)
        {
            DataSet ds = ModuleDB.query(null, "SELECT DepositViewAll.*, ISNULL(LEDGBALANCE.BAL, 0) AS BAL FROM DepositViewAll"
                + " LEFT OUTER JOIN " + ledgerBalance + " ON LEDGBALANCE.AcSubId = DepositViewAll.AcMastId AND LEDGBALANCE.AcMastId = DepositViewAll.AcParentId"
                + " WHERE " + condiString + (string.IsNullOrEmpty(balCondiString) || balCondiString == "#ALL" ? string.Empty : " AND " + balCondiString)
                + " ORDER BY " + (string.IsNullOrEmpty(orderString) ? defaultOrder : orderString), ModuleDB.date(statusDate));
            if (withInterest)
            {
                ds.Tables[0].Columns.Add("BALINT", typeof(decimal));
                foreach (DataRow row in ds.Tables[0].Rows)
                    row["BALINT"] = status(row["AcParentId"].ToString(), row["AcMastId"].ToString(), ModuleDB.date(statusDate), null).Rows[0]["_BALINT"];
            }
            return ds;
        }

        /// The deposits of the members that the share condition (on ShareViewAll) selects.
        public DataSet getDepositMastStatusByShareCondi(string shareCondiString, string balCondiString, string condiString, string statusDate, string orderString, string yrStartDt)
        {
            return getDepositMastStatusByCondi("DepositViewAll.PartyMastId IN (SELECT ShareViewAll.PartyMastId FROM ShareViewAll WHERE " + shareCondiString + ") AND " + condiString,
                balCondiString, statusDate, orderString, false, yrStartDt);
        }

        /// The status of one deposit up to toDt: _BAL, _TOTINT (accrued), _INTPAID, _BALINT,
        /// _TotBonusInt (bonus interest paid, #INT-BONUS).
        public DataSet getDpStatusByID(string acParentId, string acSubId, string locId, string fromDt, string toDt, int statusType, bool processInterest,
            string strLocID, string aisCustomerID, string yrStartDt)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(status(acParentId, acSubId, ModuleDB.date(toDt), null));
            if (!processInterest)
                ds.Tables[0].Rows[0]["_BALINT"] = 0;
            return ds;
        }

        /// Deposits with their BAL and the slab (PRDSLABID ...) of the set that the days left to
        /// their maturity fall in.
        public DataSet getPeriodWiseDpStatusByCondi(string condiString, string balCondiString, string statusDate, string orderString, string prdSlabTrId, string yrStartDt)
        {
            DataSet ds = getDepositMastStatusByCondi(condiString, balCondiString, statusDate, orderString, false, yrStartDt);
            addPeriodSlabColumns(ds);
            DateTime date = ModuleDB.date(statusDate);
            using (IDbConnection connection = new DataAccess.DataBase().GetConnection())
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    int days = row["MatDt"] == DBNull.Value ? 0 : Math.Max(0, (Convert.ToDateTime(row["MatDt"]) - date).Days);
                    Loan.LnStatus.setPeriodSlab(row, prdSlabTrId, days, connection);
                }
            }
            return ds;
        }

        /// The slab columns that fillAmountSlab and the period lists fill.
        public void addPeriodSlabColumns(DataSet ds)
        {
            foreach (string column in new string[] { "PRDSLABID", "PRDSLABNAME", "PRDSLABSUBID", "PRDSLABSUBNAME" })
            {
                if (!ds.Tables[0].Columns.Contains(column))
                    ds.Tables[0].Columns.Add(column, typeof(string));
            }
            if (!ds.Tables[0].Columns.Contains("PRDSLABSLNO"))
                ds.Tables[0].Columns.Add("PRDSLABSLNO", typeof(int)).DefaultValue = 0;
        }

        /// Places the amount in the slab of the amount slab set whose range holds it.
        public void fillAmountSlab(DataRow row, string amtSlabTrId, decimal amount)
        {
            Loan.LnStatus.setSlab(row, amtSlabTrId, "Amt", amount, null);
        }

        public DataSet getLeanedLoanAcListWithBal(string dpAcSubId, string date, string yrStartDt)
        {
            return getLeanedLoanAcListWithBal(dpAcSubId, date, yrStartDt, null);
        }

        /// The loans that hold a lien on the deposit (DepoMast.LnAcMastId) with the loan's
        /// balance (Bal, debit positive) on the date and the lien's ReleaseDt.
        public DataSet getLeanedLoanAcListWithBal(string dpAcSubId, string date, string yrStartDt, IDbConnection connection)
        {
            return ModuleDB.query(connection, "SELECT LoanViewAll.AcMastId, LoanViewAll.AcParentId AS LnAcParentId, LoanViewAll.AcParentName AS LnAcParentName,"
                + " LoanViewAll.Account AS LnAccount, DepoMast.ReleaseDt, ISNULL((SELECT SUM(ISNULL(Voucher.Dr, 0) - ISNULL(Voucher.Cr, 0)) FROM Voucher"
                + " WHERE Voucher.AcSubId = LoanViewAll.AcMastId AND Voucher.AcMastId = LoanViewAll.AcParentId AND Voucher.R = 0 AND Voucher.T = 0 AND Voucher.Dt <= @p1), 0) AS Bal"
                + " FROM DepoMast INNER JOIN LoanViewAll ON LoanViewAll.AcMastId = DepoMast.LnAcMastId"
                + " WHERE DepoMast.AcMastId = @p0 AND DepoMast.R = 0", dpAcSubId, ModuleDB.date(date));
        }

        /// The interest of the deposit turned into principal (VoDepoDet lines with TrIntPrince = 1)
        /// up to the date.
        public decimal getTrIntPrinceAmt(string acParentId, string acSubId, string fromDt, string toDt, IDbConnection connection)
        {
            return ModuleDB.dec(ModuleDB.scalar(connection, "SELECT SUM(ISNULL(VoDepoDet.Cr, 0) - ISNULL(VoDepoDet.Dr, 0)) FROM VoDepoDet"
                + " INNER JOIN BillMast ON BillMast.BillMastId = VoDepoDet.BillMastId WHERE VoDepoDet.AcSubId = @p0 AND VoDepoDet.R = 0"
                + " AND BillMast.R = 0 AND BillMast.T = 0 AND VoDepoDet.TrIntPrince = 1 AND BillMast.Dt <= @p1", acSubId, ModuleDB.date(toDt)));
        }

        /// One row: the deposit's balance and interest up to the date.
        internal static DataTable status(string acParentId, string acSubId, DateTime upTo, IDbConnection connection)
        {
            DataTable table = new DataTable("DpStatus");
            table.Columns.Add("AcMastId", typeof(string));
            foreach (string name in new string[] { "_BAL", "_TOTINT", "_INTPAID", "_BALINT", "_TotBonusInt", "IntRate" })
                table.Columns.Add(name, typeof(decimal));
            DataTable deposit = ModuleDB.table(connection, "SELECT IntRate, IntFromDt FROM DepoMast WHERE AcMastId = @p0 AND R = 0", acSubId);
            decimal rate = deposit.Rows.Count == 0 ? 0 : ModuleDB.dec(deposit.Rows[0]["IntRate"]);
            DateTime from = deposit.Rows.Count == 0 || deposit.Rows[0]["IntFromDt"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(deposit.Rows[0]["IntFromDt"]);

            DataTable lines = ModuleDB.table(connection, "SELECT Dt, ISNULL(Dr, 0) AS Dr, ISNULL(Cr, 0) AS Cr FROM Voucher"
                + " WHERE AcSubId = @p0 AND AcMastId = @p1 AND R = 0 AND T = 0 AND Dt <= @p2 ORDER BY Dt", acSubId, acParentId, upTo);
            decimal balance = 0, product = 0;
            DateTime last = DateTime.MinValue;
            foreach (DataRow line in lines.Rows)
            {
                DateTime dt = Convert.ToDateTime(line["Dt"]).Date;
                DateTime start = last > from ? last : from;
                if (last != DateTime.MinValue && balance > 0 && dt > start)
                    product += balance * (dt - start).Days;
                last = dt;
                balance += ModuleDB.dec(line["Cr"]) - ModuleDB.dec(line["Dr"]);
            }
            DateTime tail = last > from ? last : from;
            if (last != DateTime.MinValue && balance > 0 && upTo > tail)
                product += balance * (upTo - tail).Days;
            DataTable paid = ModuleDB.table(connection, "SELECT VoDepoDet.ElementId, SUM(ISNULL(VoDepoDet.Dr, 0)) AS Dr FROM VoDepoDet"
                + " INNER JOIN BillMast ON BillMast.BillMastId = VoDepoDet.BillMastId WHERE VoDepoDet.AcSubId = @p0 AND VoDepoDet.R = 0"
                + " AND BillMast.R = 0 AND BillMast.T = 0 AND BillMast.Dt <= @p1 GROUP BY VoDepoDet.ElementId", acSubId, upTo);
            decimal accrued = Math.Round(product * rate / 36500, 2);
            decimal intPaid = ModuleDB.dec(paid.Compute("SUM(Dr)", "ElementId = '" + ElementTypeVar.InterestNormal + "'"));
            DataRow row = table.NewRow();
            row["AcMastId"] = acSubId;
            row["_BAL"] = balance;
            row["_TOTINT"] = accrued;
            row["_INTPAID"] = intPaid;
            row["_BALINT"] = accrued - intPaid;
            row["_TotBonusInt"] = ModuleDB.dec(paid.Compute("SUM(Dr)", "ElementId = '#INT-BONUS'"));
            row["IntRate"] = rate;
            table.Rows.Add(row);
            return table;
        }
    }
}
