using Common;

namespace Loan.DAL
{
    /// Pieces of SQL that other classes put into their queries on loans.
    public class LoanDALHelper
    {
        /// Select-list columns LnActionCode and LnActionDt: the last action recorded on the loan
        /// (VoLoanDet.ActionCode) by the date; columnPrefix, where given, goes before both names.
        public static string addLoanActionColsToSqlString(string acMastIdColumn, string date, string columnPrefix)
        {
            string last = "(SELECT TOP 1 {0} FROM VoLoanDet LnAction WHERE LnAction.AcSubId = " + acMastIdColumn
                + " AND LnAction.R = 0 AND LnAction.ActionCode IS NOT NULL AND LnAction.ActionDt <= '" + Utility.CleanDate(date)
                + "' ORDER BY LnAction.ActionDt DESC, LnAction.EDt DESC)";
            return string.Format(last, "LnAction.ActionCode") + " AS " + columnPrefix + "LnActionCode, "
                + string.Format(last, "LnAction.ActionDt") + " AS " + columnPrefix + "LnActionDt";
        }
    }
}
