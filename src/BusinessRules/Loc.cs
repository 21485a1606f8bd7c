using System.Data;

using Common;
using DataAccess;

namespace BusinessRules
{
    /// The locations (branches and sections, LocSec rows) and their working dates.
    public class Loc
    {
        /// The locations that meet the condition on LocSec, the deleted ones too.
        public DataSet getAllLocations(string condiString)
        {
            return query("SELECT * FROM LocSec WHERE " + condiString + " ORDER BY LocSecId");
        }

        /// The live locations that meet the condition on LocSec.
        public DataSet getLocations(string condiString)
        {
            return query("SELECT * FROM LocSec WHERE R = 0 AND " + condiString + " ORDER BY LocSecId");
        }

        /// The date the books of the location began; empty where it is not set.
        public string getBookBeginingDate(string locId)
        {
            return date(value("BookBeginDT", locId));
        }

        /// The day the location last began; empty where it is not set.
        public string getDayBeginDate(string locId)
        {
            return date(value("DayBeginDt", locId));
        }

        /// The start of the financial year the location works in: the year of its day-begin date,
        /// else of today.
        public string getYearStartDate(string locId)
        {
            string dayBeginDt = getDayBeginDate(locId);
            return Utility.getFinancialStartDt(dayBeginDt == string.Empty ? Settings.userInfo.today.ToString("yyyy-MM-dd") : dayBeginDt);
        }

        /// The prefix of the location's numbers.
        public string getBrPfix(string locId)
        {
            return value("BrPfix", locId);
        }

        private static string date(string value)
        {
            return Utility.CleanDate(value);
        }

        private static string value(string column, string locId)
        {
            DataTable table = DataBase.Query(null, null, "SELECT " + column + " FROM LocSec WHERE LocSecId = @p0", locId).Tables[0];
            return table.Rows.Count == 0 ? string.Empty : table.Rows[0][0].ToString();
        }

        private static DataSet query(string sql)
        {
            return DataBase.Query(null, null, sql);
        }
    }
}
