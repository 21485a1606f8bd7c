using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;

using Common;
using DataAccess;

namespace BusinessRules
{
    /// Helpers that every business class shares: ids, links, flags and error logging.
    public class BusinessHelper
    {
        /// The columns that a detail row takes over from its master row.
        private static readonly string[] linkColumns = { "LocId", "SecId", "PhId", "MID", "OID", "UN", "TNo", "EDt", "T" };

        private static long lastTicks;

        #region Ids and numbers

        /// A new id for a row of the table: the location id followed by a time-ordered number,
        /// so that ids sort in the order they were made.
        public static string NewPrimaryID(string tableName)
        {
            return Settings.locationInfo.locationID + nextTicks().ToString("x");
        }

        public static string NewPrimaryID(IDbConnection connection, string tableName)
        {
            return NewPrimaryID(tableName);
        }

        /// The transaction number that stamps the rows written together.
        public static string getTranNumber()
        {
            return nextTicks().ToString();
        }

        public static string getTranNumberByCon(IDbConnection connection)
        {
            return getTranNumber();
        }

        private static long nextTicks()
        {
            long ticks, last;
            do
            {
                last = Interlocked.Read(ref lastTicks);
                ticks = Math.Max(DateTime.UtcNow.Ticks, last + 1);
            }
            while (Interlocked.CompareExchange(ref lastTicks, ticks, last) != last);
            return ticks;
        }

        /// Makes each table's id column (the table name plus "Id") its primary key.
        public static void SetPrimaryId(DataSet dataSet)
        {
            foreach (DataTable table in dataSet.Tables)
            {
                DataColumn column = table.Columns[table.TableName + "Id"];
                if (column != null)
                    table.PrimaryKey = new DataColumn[] { column };
            }
        }

        public static void SetPrimaryId(IDbConnection connection, DataSet dataSet)
        {
            SetPrimaryId(dataSet);
        }

        /// Adds a blank row with a new id and the transaction number to the table.
        public static void CreateBlank(DataSet dataSet, string tableName, string tranNumber)
        {
            DataTable table = dataSet.Tables[tableName];
            DataRow row = table.NewRow();
            row[table.TableName + "Id"] = NewPrimaryID(table.TableName);
            if (table.Columns.Contains("TNo"))
                row["TNo"] = tranNumber;
            table.Rows.Add(row);
        }

        public static DateTime getEntryDt()
        {
            return new DataBase().GetEntrydt();
        }

        public static DateTime getEntryDt(IDbConnection connection)
        {
            return Convert.ToDateTime(new DataBase().ExecuteScalar(connection, CommandType.Text, "SELECT getdate()"));
        }

        #endregion

        #region Rows and columns

        /// Marks every row of the DataSet deleted (R = 2), the master row of the table first.
        public static void FillDeleteFlag(DataSet dataSet, string tableName, string idColumn)
        {
            foreach (DataTable table in dataSet.Tables)
            {
                if (!table.Columns.Contains("R"))
                    continue;
                foreach (DataRow row in table.Rows)
                {
                    if (row.RowState != DataRowState.Deleted)
                        row["R"] = 2;
                }
            }
        }

        /// Links a detail row to its master row: the link column, the serial number and the
        /// stamp columns of the master.
        public static void FillLink(DataRow row, DataRow masterRow, string linkColumn, string linkValue, int slNo)
        {
            row[linkColumn] = linkValue;
            if (slNo != 0 && row.Table.Columns.Contains("SlNo"))
                row["SlNo"] = slNo;
            foreach (string column in linkColumns)
            {
                if (row.Table.Columns.Contains(column) && masterRow.Table.Columns.Contains(column)
                    && !row.Table.Columns[column].ReadOnly && masterRow[column] != DBNull.Value)
                    row[column] = masterRow[column];
            }
        }

        /// Links the rows of the other tables to the master row of the table, stamped with the
        /// database's entry time.
        public static void FillLink(DataSet dataSet, string tableName, string idColumn, IDbConnection connection)
        {
            Utility.FillLink(dataSet, tableName, idColumn, getEntryDt(connection));
        }

        public static void createColumn(DataSet dataSet, string columnName, string typeName)
        {
            createColumn(dataSet.Tables[0], columnName, typeName);
        }

        /// Adds a column of the type named (STRING, DECIMAL, INTEGER, DATETIME) unless it is there.
        public static void createColumn(DataTable table, string columnName, string typeName)
        {
            if (table.Columns.Contains(columnName))
                return;
            Type type = typeof(string);
            object defaultValue = DBNull.Value;
            switch (typeName.ToUpper())
            {
                case "DECIMAL": type = typeof(decimal); defaultValue = 0m; break;
                case "INTEGER": type = typeof(int); defaultValue = 0; break;
                case "DATETIME": type = typeof(DateTime); break;
            }
            DataColumn column = new DataColumn(columnName, type);
            column.DefaultValue = defaultValue;
            table.Columns.Add(column);
        }

        /// The values of the column as a quoted list for an SQL IN (...); null where there are none.
        public static string getInListString(DataTable table, string columnName)
        {
            DataRow[] rows = new DataRow[table.Rows.Count];
            table.Rows.CopyTo(rows, 0);
            return getInListString(rows, columnName);
        }

        public static string getInListString(DataRow[] rows, string columnName)
        {
            List<string> values = new List<string>();
            foreach (DataRow row in rows)
            {
                string value = "'" + row[columnName].ToString().Replace("'", "''") + "'";
                if (!values.Contains(value))
                    values.Add(value);
            }
            return values.Count == 0 ? null : string.Join(",", values);
        }

        /// Age in whole years on today's date; 0 where no birth date is given.
        public static int calcAge(object birthDate)
        {
            if (birthDate == null || birthDate == DBNull.Value || birthDate.ToString() == string.Empty)
                return 0;
            DateTime born = Convert.ToDateTime(birthDate);
            DateTime today = Settings.userInfo.today;
            int age = today.Year - born.Year;
            if (born.Date > today.AddYears(-age))
                age--;
            return age;
        }

        #endregion

        #region Errors

        /// Adds an error row to the error data; returns false so that callers can AND it in.
        public static bool logerror(string errorCode, string errorMessage, ErrorData errorData)
        {
            DataRow row = errorData.Tables[0].NewRow();
            row["ErrorCode"] = errorCode;
            row["ErrorMsg"] = errorMessage;
            errorData.Tables[0].Rows.Add(row);
            return false;
        }

        public static bool logerror(string errorCode, ErrorData errorData)
        {
            return logerror(errorCode, errorCode, errorData);
        }

        public static bool logerror(string errorCode, ErrorData errorData, IDbConnection connection)
        {
            return logerror(errorCode, errorCode, errorData);
        }

        /// The code's message followed by the detail text.
        public static bool logerror(string errorCode, ErrorData errorData, bool withDetail, string detail)
        {
            return logerror(errorCode, withDetail ? errorCode + " " + detail : errorCode, errorData);
        }

        public static bool logerror(string errorCode, ErrorData errorData, bool withDetail, string detail, IDbConnection connection)
        {
            return logerror(errorCode, errorData, withDetail, detail);
        }

        public static bool logerror(string errorCode, ErrorData errorData, bool withDetail, string detail, IDbTransaction transaction)
        {
            return logerror(errorCode, errorData, withDetail, detail);
        }

        #endregion

        /// True when the date lies in the financial year of the location's books.
        public bool validateDateInFinYear(string locID, string date)
        {
            return validateDateInFinYear(locID, DateTime.Parse(date));
        }

        public bool validateDateInFinYear(string locID, DateTime day)
        {
            DateTime yearStart = DateTime.Parse(Settings.locationInfo.yearStartDt);
            DateTime yearEnd = string.IsNullOrEmpty(Settings.locationInfo.yearEndDt)
                ? yearStart.AddYears(1).AddDays(-1) : DateTime.Parse(Settings.locationInfo.yearEndDt);
            return day >= yearStart && day <= yearEnd;
        }
    }
}
