using System;
using System.Data;

using Common;
using Common.Model;

namespace DataAccess
{
    /// Numbering of transactions and accounts. A number series (NoMast) says whether numbers are
    /// given automatically (NoEntryType 0) or entered by hand (1), with their prefix and suffix;
    /// NoTrack keeps the last number given per series, location and financial year (accounts are
    /// numbered through the years: their year is empty).
    public class NomastDB
    {
        /// The series settings; an unknown series gives automatic numbers without prefix or suffix.
        public Number getNoConfig(string noMastId, DateTime date, string locId, IDbTransaction transaction, DataBase dataBase)
        {
            return getNoConfig(noMastId, transaction.Connection, transaction, dataBase);
        }

        public Number getNoConfig(string noMastId, IDbConnection connection, IDbTransaction transaction, DataBase dataBase)
        {
            Number number = new Number();
            number.pPfix = string.Empty;
            number.sPfix = string.Empty;
            DataSet ds = DataBase.Query(connection, transaction, "SELECT NoEntryType, Pfix, Sfix FROM NoMast WHERE NoMastId = @p0", noMastId);
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow row = ds.Tables[0].Rows[0];
                number.noEntryType = Convert.ToInt32(row["NoEntryType"]);
                number.pPfix = row["Pfix"].ToString();
                number.sPfix = row["Sfix"].ToString();
            }
            return number;
        }

        /// Gives the row the next number of its series (NoMastId column) unless the series takes
        /// numbers by hand.
        public void createNewTransactionNumber(DataRow row, string noColumn, string dateColumn, IDbTransaction transaction, DataBase dataBase)
        {
            if (row.Table.Columns.Contains("NoEntryType") && row["NoEntryType"].ToString() == "1")
                return;
            createNewTransactionAutoNumberOnly(row, row["NoMastId"].ToString(), noColumn, dateColumn, transaction, dataBase);
        }

        /// Gives the row the next number of the series named, whatever the series' entry type.
        public void createNewTransactionAutoNumberOnly(DataRow row, string noMastId, string noColumn, string dateColumn, IDbTransaction transaction, DataBase dataBase)
        {
            string yearStart = Utility.getFinancialStartDt(row[dateColumn].ToString());
            Number number = getNoConfig(noMastId, DateTime.Parse(yearStart), row["LocId"].ToString(), transaction, dataBase);
            int next = nextNumber(noMastId, row["LocId"].ToString(), yearStart, transaction, dataBase);
            row[noColumn] = next;
            if (row.Table.Columns.Contains("VcNo"))
                row["VcNo"] = next;
            if (row.Table.Columns.Contains("Pfix"))
                row["Pfix"] = number.pPfix;
            if (row.Table.Columns.Contains("Sfix"))
                row["Sfix"] = number.sPfix;
        }

        /// False when another live row of the table has the same number in the same series,
        /// location and financial year.
        public bool validateDuplicateTransactionManualNumber(DataRow row, DataTable table, string noColumn, string dateColumn, IDbTransaction transaction, DataBase dataBase)
        {
            string yearStart = Utility.getFinancialStartDt(row[dateColumn].ToString());
            string yearEnd = Utility.getFinancialEndDt(yearStart);
            string idColumn = table.TableName + "Id";
            string sql = "SELECT count(*) FROM " + table.TableName + " WHERE R = 0 AND " + noColumn + " = @p0 AND LocId = @p1"
                + " AND " + dateColumn + " >= @p2 AND " + dateColumn + " < @p3 AND " + idColumn + " <> @p4";
            object[] values = { row[noColumn].ToString(), row["LocId"], yearStart, DateTime.Parse(yearEnd).AddDays(1).ToString("yyyy-MM-dd"), row[idColumn] };
            if (table.Columns.Contains("NoMastId"))
            {
                sql += " AND NoMastId = @p5";
                values = new object[] { values[0], values[1], values[2], values[3], values[4], row["NoMastId"] };
            }
            return Convert.ToInt32(DataBase.Query(null, transaction, sql, values).Tables[0].Rows[0][0]) == 0;
        }

        /// Gives an account row (AcMast) the next number of its series: Vcno, and Account made
        /// of the series' prefix, the number and its suffix; a number entered by hand stays.
        public Number createNewAccountNumber(DataRow acMastRow, IDbTransaction transaction, DataBase dataBase)
        {
            string noMastId = acMastRow["NomastId"].ToString();
            Number number = getNoConfig(noMastId, DateTime.Today, acMastRow["LocId"].ToString(), transaction, dataBase);
            if (acMastRow.Table.Columns.Contains("NoEntryType") && acMastRow["NoEntryType"].ToString() == "1")
            {
                number.noEntryType = 1;
                number.no = acMastRow["Account"].ToString();
                number.vcNo = acMastRow["Vcno"] == DBNull.Value ? 0 : Convert.ToInt32(acMastRow["Vcno"]);
                return number;
            }
            number.vcNo = nextNumber(noMastId, acMastRow["LocId"].ToString(), string.Empty, transaction, dataBase);
            number.no = number.pPfix + number.vcNo + number.sPfix;
            acMastRow["Vcno"] = number.vcNo;
            acMastRow["Pfix"] = number.pPfix;
            acMastRow["Sfix"] = number.sPfix;
            acMastRow["Account"] = number.no;
            return number;
        }

        /// The id of a new sub-account numbered so under the ledger account.
        public string getIdForSubAccount(Number number, string acParentId)
        {
            return acParentId + "-" + number.vcNo;
        }

        /// False when another live account under the same ledger account at the location has the
        /// same account number.
        public bool validateDuplicateAccountNumber(DataRow acMastRow, EntryEnum entry, IDbTransaction transaction, DataBase dataBase)
        {
            string sql = "SELECT count(*) FROM AcMast WHERE R = 0 AND Account = @p0 AND AcParentId = @p1 AND LocId = @p2 AND AcMastId <> @p3";
            DataSet ds = DataBase.Query(null, transaction, sql, acMastRow["Account"].ToString(), acMastRow["AcParentId"].ToString(),
                acMastRow["LocId"].ToString(), acMastRow["AcMastId"].ToString());
            return Convert.ToInt32(ds.Tables[0].Rows[0][0]) == 0;
        }

        private int nextNumber(string noMastId, string locId, string yearStart, IDbTransaction transaction, DataBase dataBase)
        {
            string id = trackId(noMastId, locId, yearStart);
            DataSet ds = DataBase.Query(null, transaction, "SELECT LastNo FROM NoTrack WHERE NoTrackId = @p0", id);
            int next;
            if (ds.Tables[0].Rows.Count == 0)
            {
                next = 1;
                DataBase.Query(null, transaction, "INSERT INTO NoTrack (NoTrackId, NoMastId, LocId, YrStartDt, LastNo) VALUES (@p0, @p1, @p2, @p3, @p4)",
                    id, noMastId, locId, yearStart, next);
            }
            else
            {
                next = Convert.ToInt32(ds.Tables[0].Rows[0]["LastNo"]) + 1;
                DataBase.Query(null, transaction, "UPDATE NoTrack SET LastNo = @p1 WHERE NoTrackId = @p0", id, next);
            }
            return next;
        }

        private static string trackId(string noMastId, string locId, string yearStart)
        {
            return noMastId + "|" + locId + "|" + yearStart;
        }
    }
}
