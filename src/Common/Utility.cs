using System;
using System.Data;
using System.Globalization;

namespace Common
{
    /// Date, string and row helpers. Dates go into SQL as yyyy-MM-dd, which the database reads
    /// whatever its language. The financial year runs from 1 April to 31 March.
    public class Utility
    {
        #region Strings and dates for SQL

        /// The date part of a date text as yyyy-MM-dd; empty for an empty text.
        public static string CleanDate(string date)
        {
            if (string.IsNullOrEmpty(date) || date.Trim() == string.Empty)
                return string.Empty;
            return parse(date).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// A date and time text as yyyy-MM-dd HH:mm:ss; empty for an empty text.
        public static string CleanDateTime(string dateTime)
        {
            if (string.IsNullOrEmpty(dateTime) || dateTime.Trim() == string.Empty)
                return string.Empty;
            return parse(dateTime).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// A text made safe for a quoted SQL literal.
        public static string CleanString(string text)
        {
            return text == null ? string.Empty : text.Trim().Replace("'", "''");
        }

        private static DateTime parse(string date)
        {
            DateTime value;
            if (DateTime.TryParse(date, CultureInfo.CurrentCulture, DateTimeStyles.None, out value))
                return value;
            return DateTime.Parse(date, CultureInfo.InvariantCulture);
        }

        #endregion

        #region Periods

        public static DateTime getMonthStartDt(DateTime date)
        {
            return new DateTime(date.Year, date.Month, 1);
        }

        public static DateTime getMonthEndDt(DateTime date)
        {
            return getMonthStartDt(date).AddMonths(1).AddDays(-1);
        }

        public static bool isMonthEndDate(DateTime date)
        {
            return date.Date == getMonthEndDt(date);
        }

        /// The first day of the financial year that holds the date, as yyyy-MM-dd.
        public static string getFinancialStartDt(string date)
        {
            DateTime day = parse(date);
            int year = day.Month >= 4 ? day.Year : day.Year - 1;
            return new DateTime(year, 4, 1).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// The last day of the financial year that holds the date, as yyyy-MM-dd.
        public static string getFinancialEndDt(string date)
        {
            return DateTime.Parse(getFinancialStartDt(date), CultureInfo.InvariantCulture).AddYears(1).AddDays(-1)
                .ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// The last day of the latest calendar quarter ended by the date: 31 March for any day
        /// from 31 March to 29 June.
        public static DateTime getLastCalendarQuarter(DateTime date)
        {
            DateTime quarterStart = new DateTime(date.Year, (date.Month - 1) / 3 * 3 + 1, 1);
            DateTime quarterEnd = quarterStart.AddMonths(3).AddDays(-1);
            return date.Date == quarterEnd ? quarterEnd : quarterStart.AddDays(-1);
        }

        public static int dayDifference(DateTime fromDate, DateTime toDate)
        {
            return (int)(toDate.Date - fromDate.Date).TotalDays;
        }

        /// Whole months from the one date to the other.
        public static int monthDifference(DateTime fromDate, DateTime toDate)
        {
            int months = (toDate.Year - fromDate.Year) * 12 + toDate.Month - fromDate.Month;
            if (toDate.Day < fromDate.Day)
                months--;
            return months;
        }

        #endregion

        /// Rounds the amount to a multiple of nearest; 0 rounds to whole rupees.
        public static decimal roundToNearest(decimal amount, decimal nearest)
        {
            if (nearest == 0)
                return Math.Round(amount, 0, MidpointRounding.AwayFromZero);
            return Math.Round(amount / nearest, 0, MidpointRounding.AwayFromZero) * nearest;
        }

        #region Rows

        /// Links a detail row to its master row (see BusinessRules.BusinessHelper.FillLink).
        public static void FillLink(DataRow row, DataRow masterRow, string linkColumn, string linkValue, int slNo)
        {
            BusinessRules.BusinessHelper.FillLink(row, masterRow, linkColumn, linkValue, slNo);
        }

        /// Links every row of the other tables to the master row of the table and stamps all rows
        /// with the entry time.
        public static void FillLink(DataSet dataSet, string tableName, string idColumn, DateTime entryDt)
        {
            DataRow masterRow = dataSet.Tables[tableName].Rows[0];
            if (dataSet.Tables[tableName].Columns.Contains("EDt"))
                masterRow["EDt"] = entryDt;
            foreach (DataTable table in dataSet.Tables)
            {
                if (table.TableName.Equals(tableName, StringComparison.OrdinalIgnoreCase) || !table.Columns.Contains(idColumn))
                    continue;
                foreach (DataRow row in table.Rows)
                {
                    if (row.RowState != DataRowState.Deleted)
                        FillLink(row, masterRow, idColumn, masterRow[idColumn].ToString(), 0);
                }
            }
        }

        /// Saves the rows in entry mode (T = -1, pending authorisation) where the bill type asks
        /// for it.
        public static void fillEntryModeFlag(DataSet dataSet, int billTypeSecurity)
        {
            if (billTypeSecurity == 0)
                return;
            setColumn(dataSet, "T", -1);
        }

        /// Marks the rows as entered through the single window (T = -2).
        public static void fillSingleWindowFlag(DataSet dataSet)
        {
            setColumn(dataSet, "T", -2);
        }

        private static void setColumn(DataSet dataSet, string columnName, object value)
        {
            foreach (DataTable table in dataSet.Tables)
            {
                if (!table.Columns.Contains(columnName))
                    continue;
                foreach (DataRow row in table.Rows)
                {
                    if (row.RowState != DataRowState.Deleted)
                        row[columnName] = value;
                }
            }
        }

        #endregion
    }
}
