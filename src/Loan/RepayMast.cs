using System;
using System.Data;

using Loan.DAL;

namespace Loan
{
    /// Repayment schedules of loans: RPayMast (a schedule from FirstDt to EndDt with its
    /// instalment or EMI) and RPayDet (the instalments: due date, principal, interest).
    public class RepayMast
    {
        /// The latest schedule of the loan made by the date.
        public DataSet getLastRepaySheduleMast(string acSubId, string date)
        {
            return ModuleDB.query(null, "SELECT TOP 1 * FROM RPayMast WHERE AcMastId = @p0 AND R = 0 AND Dt <= @p1 ORDER BY Dt DESC, EDt DESC",
                acSubId, ModuleDB.date(date));
        }

        /// The schedule's EMI, else its instalment.
        public decimal getInstallmentOrEMIAmount(string rPayMastId)
        {
            DataTable schedule = ModuleDB.table((IDbConnection)null, "SELECT EMIAmt, InstAmt FROM RPayMast WHERE RPayMastId = @p0", rPayMastId);
            if (schedule.Rows.Count == 0)
                return 0;
            decimal emi = ModuleDB.dec(schedule.Rows[0]["EMIAmt"]);
            return emi != 0 ? emi : ModuleDB.dec(schedule.Rows[0]["InstAmt"]);
        }

        /// Principal and interest of the loan's instalments falling due from the one date to the other.
        public decimal getEMIAmount(string acSubId, string fromDate, string toDate)
        {
            return ModuleDB.dec(ModuleDB.scalar(null, "SELECT SUM(ISNULL(Principal, 0) + ISNULL(Interest, 0)) FROM RPayDet"
                + " WHERE AcMastId = @p0 AND R = 0 AND DueDt >= @p1 AND DueDt <= @p2", acSubId, ModuleDB.date(fromDate), ModuleDB.date(toDate)));
        }

        /// The due date of the loan's last instalment as yyyy-MM-dd; empty where it has none.
        public string getLastRepaySheduleDate(string acSubId)
        {
            object last = ModuleDB.scalar(null, "SELECT MAX(DueDt) FROM RPayDet WHERE AcMastId = @p0 AND R = 0", acSubId);
            return last == null ? string.Empty : Convert.ToDateTime(last).ToString("yyyy-MM-dd");
        }

        /// The due date of the loan's first instalment after the date; null where none is left.
        public object getNextRepaySheduleDate(string acSubId, string date)
        {
            return ModuleDB.scalar(null, "SELECT MIN(DueDt) FROM RPayDet WHERE AcMastId = @p0 AND R = 0 AND DueDt > @p1", acSubId, ModuleDB.date(date));
        }
    }
}
