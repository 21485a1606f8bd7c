using System;
using System.Data;

using Loan.DAL;

namespace Deposit
{
    /// The deposit master (DepoMast, seen through DepositViewAll): amount, instalment, rate,
    /// interest and maturity dates, renewals and freezes.
    public class DepositMast
    {
        /// 1 where the account's latest freeze (AcFreezeMast) is in force, else 0.
        public int getAcFreezeType(string acSubId, IDbConnection connection)
        {
            object status = ModuleDB.scalar(connection, "SELECT TOP 1 FreezeStatus FROM AcFreezeMast WHERE AcMastId = @p0 AND R = 0 ORDER BY EffectDt DESC", acSubId);
            return status == null ? 0 : Convert.ToInt32(status);
        }

        /// The deposit's master row (DepositViewAll) with its opening date (Dt), its cheque facility and
        /// unit rate.
        public DataSet getDepositMastFeature(string acSubId, IDbConnection connection)
        {
            return ModuleDB.query(connection, "SELECT DepositViewAll.*, DepositViewAll.AcOpenDt AS Dt, DepoMast.IsCqFacilty, DepoMast.DpUnitRate"
                + " FROM DepositViewAll INNER JOIN DepoMast ON DepoMast.DepoMastId = DepositViewAll.DepoMastId WHERE DepositViewAll.AcMastId = @p0", acSubId);
        }

        public decimal getDpInstallmentAmount(string acSubId, IDbConnection connection)
        {
            return ModuleDB.dec(ModuleDB.scalar(connection, "SELECT InstAmt FROM DepoMast WHERE AcMastId = @p0 AND R = 0", acSubId));
        }

        /// The whole of the instalments: instalment times their number.
        public decimal getTotDpSheduleAmount(string acSubId, string date, IDbConnection connection)
        {
            return ModuleDB.dec(ModuleDB.scalar(connection, "SELECT ISNULL(InstAmt, 0) * ISNULL(NoOfInst, 0) FROM DepoMast WHERE AcMastId = @p0 AND R = 0", acSubId));
        }

        public DataSet getDpRenewaledNewAcList(string acSubId)
        {
            return getDpRenewaledNewAcList(acSubId, null);
        }

        /// The deposits that this one was renewed into (their RenewedFromId is this account).
        public DataSet getDpRenewaledNewAcList(string acSubId, IDbConnection connection)
        {
            return ModuleDB.query(connection, "SELECT AcMastId, AcParentId, AcParentName, Account, DpAmt FROM DepositViewAll WHERE RenewedFromId = @p0", acSubId);
        }

        /// The maturity date as yyyy-MM-dd; empty where there is none.
        public string getMaturityDate(string acSubId)
        {
            object date = ModuleDB.scalar(null, "SELECT MatDt FROM DepoMast WHERE AcMastId = @p0 AND R = 0", acSubId);
            return date == null ? string.Empty : Convert.ToDateTime(date).ToString("yyyy-MM-dd");
        }

        /// The first interest date after the date: from IntFromDt every IntPrd months, not past
        /// maturity; null where none is left.
        public object getNextIntShdlDate(string acSubId, string date)
        {
            DataTable deposit = ModuleDB.table((IDbConnection)null, "SELECT IntFromDt, MatDt, IntPrd FROM DepoMast WHERE AcMastId = @p0 AND R = 0", acSubId);
            if (deposit.Rows.Count == 0 || deposit.Rows[0]["IntFromDt"] == DBNull.Value)
                return null;
            DataRow row = deposit.Rows[0];
            int months = Math.Max(1, Convert.ToInt32(row["IntPrd"]));
            DateTime after = ModuleDB.date(date);
            DateTime start = Convert.ToDateTime(row["IntFromDt"]);
            DateTime next = start.AddMonths(months);
            for (int i = 2; next <= after; i++)
                next = start.AddMonths(months * i);
            if (row["MatDt"] != DBNull.Value && next > Convert.ToDateTime(row["MatDt"]))
                return null;
            return next;
        }

        /// Instalments fallen due from the opening date up to the date (one at opening, then one
        /// every instPrd units: 1 months, 2 days, else years) less what has been paid in
        /// (the credit balance); never below 0.
        internal static decimal instalmentsDue(string acParentId, string acSubId, string acOpenDt, decimal instAmt, int instPrd, int instPrdType, string tillDate)
        {
            DateTime open = ModuleDB.date(acOpenDt), till = ModuleDB.date(tillDate);
            if (instAmt <= 0 || till < open)
                return 0;
            int step = Math.Max(1, instPrd), count = 0;
            for (DateTime due = open; due <= till; count++)
                due = instPrdType == 1 ? open.AddMonths(step * (count + 1)) : instPrdType == 2 ? open.AddDays(step * (count + 1)) : open.AddYears(step * (count + 1));
            decimal paid = ModuleDB.dec(ModuleDB.scalar(null, "SELECT SUM(ISNULL(Cr, 0) - ISNULL(Dr, 0)) FROM Voucher WHERE AcSubId = @p0 AND AcMastId = @p1"
                + " AND R = 0 AND Dt <= @p2", acSubId, acParentId, till));
            return Math.Max(0, count * instAmt - paid);
        }
    }
}
