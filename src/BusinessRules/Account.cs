using System;
using System.Collections.Generic;
using System.Data;

using Common;
using DataAccess;

namespace BusinessRules
{
    /// Ledger accounts (the Account view: AcMast rows of Type 1, a group, and Type 2, a ledger
    /// head): their properties, lists and balances. A balance is Cr - Dr of the posted Voucher
    /// lines (R = 0, T = 0) whose AcMastId is the account; an income or expense account
    /// (BalSheet 0) counts from the start of the financial year of the date. Location and section
    /// "#ALL" take every branch.
    public class Account
    {
        #region Properties

        public Common.Model.Account getAcProperties(string acMastId)
        {
            return getAcProperties(acMastId, null, null);
        }

        public Common.Model.Account getAcProperties(string acMastId, IDbConnection connection)
        {
            return getAcProperties(acMastId, connection, null);
        }

        public Common.Model.Account getAcProperties(string acMastId, IDbTransaction transaction)
        {
            return getAcProperties(acMastId, null, transaction);
        }

        /// The properties of the account; an unknown account gives empty properties.
        private Common.Model.Account getAcProperties(string acMastId, IDbConnection connection, IDbTransaction transaction)
        {
            Common.Model.Account account = new Common.Model.Account();
            DataTable table = DataBase.Query(connection, transaction, "SELECT * FROM AcMast WHERE AcMastId = @p0", acMastId).Tables[0];
            if (table.Rows.Count == 0)
                return account;
            DataRow row = table.Rows[0];
            account.acmastid = row["AcMastId"].ToString();
            account.account = row["Account"].ToString();
            account.acactid = row["AcActId"].ToString();
            account.acsuperid = row["AcSuperId"].ToString();
            account.npaLnCode = row["NpaLnCode"].ToString();
            account.balsheet = toInt(row["BalSheet"]);
            account.hassubac = toInt(row["HasSubAc"]);
            account.linksub = toInt(row["LinkSub"]);
            account.inveffect = toInt(row["Inveffect"]);
            return account;
        }

        public string getAcActIdByID(string acMastId)
        {
            return getAcProperties(acMastId).acactid;
        }

        public string getAcActIdByID(string acMastId, IDbConnection connection)
        {
            return getAcProperties(acMastId, connection).acactid;
        }

        public string getAcSuperIDByID(string acMastId)
        {
            return getAcProperties(acMastId).acsuperid;
        }

        /// The name of the account (its Account column).
        public string getAcNameByID(string acMastId)
        {
            return getAcProperties(acMastId).account;
        }

        /// True when the account keeps sub-accounts.
        public bool isHasSubAc(string acMastId)
        {
            return getAcProperties(acMastId).hassubac == 1;
        }

        /// The tax class of the account; empty where it has none.
        public string getVatClassId(string acMastId, IDbConnection connection)
        {
            DataTable table = DataBase.Query(connection, null, "SELECT vatClassId FROM AcMast WHERE AcMastId = @p0", acMastId).Tables[0];
            return table.Rows.Count == 0 ? string.Empty : table.Rows[0][0].ToString();
        }

        /// The number series of the sub-accounts of a ledger account: the series set on the
        /// account, else the series named after the account. NoTrack keeps its numbers per location.
        public string getNomastid(string acParentId, string locId, string secId)
        {
            DataTable table = DataBase.Query(null, null, "SELECT NomastId FROM AcMast WHERE AcMastId = @p0", acParentId).Tables[0];
            if (table.Rows.Count == 0 || table.Rows[0][0].ToString() == string.Empty)
                return acParentId;
            return table.Rows[0][0].ToString();
        }

        #endregion

        #region Lists

        /// The ledger accounts that meet the condition (on the Account view).
        public DataSet getAcListByCondi(string condiString, IDbConnection connection)
        {
            return DataBase.Query(connection, null, "SELECT * FROM Account WHERE " + condiString + " ORDER BY PrintOrder, Account");
        }

        /// The ledger accounts of a kind (AcActId).
        public DataSet getByActId(string acActId)
        {
            return DataBase.Query(null, null, "SELECT * FROM Account WHERE AcActId = @p0 ORDER BY PrintOrder, Account", acActId);
        }

        /// The ledger accounts under a group of the top level (AcSuperId).
        public DataSet getByAcSuperID(string acSuperId)
        {
            return DataBase.Query(null, null, "SELECT * FROM Account WHERE AcSuperId = @p0 ORDER BY PrintOrder, Account", acSuperId);
        }

        public DataSet getByCommandString(string commandString)
        {
            return DataBase.Query(null, null, commandString);
        }

        #endregion

        #region Balances

        /// The balance of the account before the date.
        public decimal getOpbal(string acMastId, string date, string locId, string secId)
        {
            return balance("AcOpBal", acMastId, date, locId, secId);
        }

        /// The balance of the account at the end of the date.
        public decimal getClbal(string acMastId, string date, string locId, string secId)
        {
            return balance("AcClBal", acMastId, date, locId, secId);
        }

        private decimal balance(string function, string acMastId, string date, string locId, string secId)
        {
            date = Utility.CleanDate(date);
            DataTable table = DataBase.Query(null, null, "SELECT ISNULL(" + Settings.dbFuncPfix + function + "(@p0, @p1, @p2, @p3, @p4), 0)",
                acMastId, date, Utility.getFinancialStartDt(date), all(locId), all(secId)).Tables[0];
            return Convert.ToDecimal(table.Rows[0][0]);
        }

        /// The ledger accounts that meet the condition with their balance at the end of the date
        /// in Amount.
        public DataSet getClbalList(string condiString, string date, string locId, string secId)
        {
            date = Utility.CleanDate(date);
            return DataBase.Query(null, null, "SELECT AcMastId, AcParentId, Account, Accountk, Type, DrCr, BalSheet, ISNULL("
                + Settings.dbFuncPfix + "AcClBal(AcMastId, @p0, @p1, @p2, @p3), 0) AS Amount FROM Account WHERE " + condiString,
                date, Utility.getFinancialStartDt(date), all(locId), all(secId));
        }

        public decimal getTotAcBalance(string acMastId, object acHeadId, object acSubId, string locId, string secId)
        {
            return getTotAcBalance(acMastId, acHeadId, acSubId, locId, secId, null, null);
        }

        public decimal getTotAcBalance(string acMastId, object acHeadId, object acSubId, string locId, string secId, IDbConnection connection)
        {
            return getTotAcBalance(acMastId, acHeadId, acSubId, locId, secId, connection, null);
        }

        public decimal getTotAcBalance(string acMastId, object acHeadId, object acSubId, string locId, string secId, IDbTransaction transaction)
        {
            return getTotAcBalance(acMastId, acHeadId, acSubId, locId, secId, null, transaction);
        }

        /// The balance of all the posted lines of the account, whatever their date; a head or a
        /// sub-account that is given narrows it to their lines.
        private decimal getTotAcBalance(string acMastId, object acHeadId, object acSubId, string locId, string secId,
            IDbConnection connection, IDbTransaction transaction)
        {
            List<object> values = new List<object> { acMastId };
            string sql = "SELECT ISNULL(SUM(Cr - Dr), 0) FROM AcSubSum WHERE AcMastId = @p0";
            if (acHeadId != null && acHeadId != DBNull.Value)
                sql += " AND AcHeadId = " + addValue(values, acHeadId.ToString());
            if (acSubId != null && acSubId != DBNull.Value)
                sql += " AND AcSubId = " + addValue(values, acSubId.ToString());
            sql += locSecCondi("AcSubSum", locId, secId, values);
            return Convert.ToDecimal(DataBase.Query(connection, transaction, sql, values.ToArray()).Tables[0].Rows[0][0]);
        }

        /// Receipts (Cr) and disbursements (Dr) of the ledger accounts listed (a quoted in-list of
        /// ids) from one date to the other.
        public DataSet getRandD(string acMastIdInList, string fromDate, string toDate, string locId, string secId)
        {
            List<object> values = new List<object>();
            string sql = "SELECT Account.AcMastId, Account.AcParentId, Account.Account, Account.Accountk, Account.AcActId, "
                + "ISNULL(RandD.Dr, 0) AS Dr, ISNULL(RandD.Cr, 0) AS Cr FROM Account LEFT OUTER JOIN "
                + periodSums(fromDate, toDate, locId, secId, values) + " AS RandD ON RandD.AcMastId = Account.AcMastId"
                + " WHERE Account.AcMastId IN (" + (acMastIdInList ?? "''") + ") ORDER BY Account.PrintOrder, Account.Account";
            return DataBase.Query(null, null, sql, values.ToArray());
        }

        /// The ledger accounts under a group (AcParentId or AcSuperId; null for all) with their
        /// balance before the from date (OpBal) and their Dr and Cr up to the to date.
        public DataSet getRandDOpCl(string fromDate, string toDate, string locId, string secId, string acParentId)
        {
            fromDate = Utility.CleanDate(fromDate);
            List<object> values = new List<object> { fromDate, Utility.getFinancialStartDt(fromDate), all(locId), all(secId) };
            string sql = "SELECT Account.AcMastId, Account.Account, Account.Accountk, Account.AcParentId, Account.AcParentName AS AcHead, "
                + "Account.AcParentNameK AS AcHeadK, Account.AcActId, Account.AcSuperId, Account.Pname, Account.PrintOrder, "
                + "Account.DrCr, Account.BalSheet, ISNULL(" + Settings.dbFuncPfix + "AcOpBal(Account.AcMastId, @p0, @p1, @p2, @p3), 0) AS OpBal, "
                + "ISNULL(RandD.Dr, 0) AS Dr, ISNULL(RandD.Cr, 0) AS Cr FROM Account LEFT OUTER JOIN "
                + periodSums(fromDate, toDate, locId, secId, values) + " AS RandD ON RandD.AcMastId = Account.AcMastId"
                + " WHERE Account.Type = 2";
            if (acParentId != null)
            {
                string parent = addValue(values, acParentId);
                sql += " AND (Account.AcParentId = " + parent + " OR Account.AcSuperId = " + parent + ")";
            }
            return DataBase.Query(null, null, sql + " ORDER BY Account.PrintOrder, Account.Account", values.ToArray());
        }

        /// Dr and Cr of a ledger account day by day (Dt); a head or a sub-account that is given
        /// narrows it to their lines.
        public DataSet getDayWiseRandD(string fromDate, string toDate, string locId, string secId, string acMastId, string acHeadId, string acSubId)
        {
            List<object> values = new List<object> { acMastId };
            string condi = "AcSubSum.AcMastId = @p0";
            if (acHeadId != null)
                condi += " AND AcSubSum.AcHeadId = " + addValue(values, acHeadId);
            if (acSubId != null)
                condi += " AND AcSubSum.AcSubId = " + addValue(values, acSubId);
            string sql = "SELECT AcSubSum.AcMastId, AcSubSum.Dt, SUM(AcSubSum.Dr) AS Dr, SUM(AcSubSum.Cr) AS Cr FROM AcSubSum WHERE "
                + condi + periodCondi(fromDate, toDate, locId, secId, values) + " GROUP BY AcSubSum.AcMastId, AcSubSum.Dt ORDER BY AcSubSum.Dt";
            return DataBase.Query(null, null, sql, values.ToArray());
        }

        /// The net movement (Cr - Dr, in Amount) of each ledger account that meets the condition,
        /// day by day (Dt).
        public DataSet getDayWiseTranbalList(string fromDate, string toDate, string locId, string secId, string condiString)
        {
            List<object> values = new List<object>();
            string sql = "SELECT AcSubSum.AcMastId, AcSubSum.Dt, SUM(AcSubSum.Bal) AS Amount FROM AcSubSum INNER JOIN Account"
                + " ON Account.AcMastId = AcSubSum.AcMastId WHERE " + condiString + periodCondi(fromDate, toDate, locId, secId, values)
                + " GROUP BY AcSubSum.AcMastId, AcSubSum.Dt ORDER BY AcSubSum.AcMastId, AcSubSum.Dt";
            return DataBase.Query(null, null, sql, values.ToArray());
        }

        /// The balances (Bal) of the sub-accounts in the daily sums (AcSubSum) that meet the
        /// condition, per ledger account, head and sub-account; balCondiString, where given, is a
        /// condition on LedgBalance.Bal.
        public DataSet getAcLedgerbalance(string condiString, string balCondiString)
        {
            string sql = "SELECT * FROM (SELECT AcSubSum.AcMastId, AcSubSum.AcHeadId, AcSubSum.AcSubId, SUM(AcSubSum.Bal) AS Bal FROM AcSubSum"
                + " WHERE " + condiString + " GROUP BY AcSubSum.AcMastId, AcSubSum.AcHeadId, AcSubSum.AcSubId) AS LedgBalance";
            if (!string.IsNullOrEmpty(balCondiString))
                sql += " WHERE " + balCondiString;
            return DataBase.Query(null, null, sql);
        }

        /// The balances at the end of the date of the sub-accounts on linked ledger accounts (lines
        /// whose sub-account is not the ledger account itself) that meet the condition on
        /// AcSubSum, with the sub-account's number and name; AcParentName is the linked ledger
        /// account's. balCondiString is a condition on LedgBalance.Bal.
        public DataSet getLinkedAcBalance(string condiString, string balCondiString, string date, string locId, string secId, string orderString)
        {
            List<object> values = new List<object> { DateTime.Parse(Utility.CleanDate(date)).AddDays(1) };
            string sql = "SELECT LedgBalance.AcMastId, LedgBalance.AcHeadId, LedgBalance.AcSubId, LedgBalance.Bal, AcSub.Account,"
                + " AcSub.Name, AcSub.LocID AS LocId, AcSub.PartyMastId, AcSub.AcActId, AcSub.AcSuperId,"
                + " Account.Account AS AcParentName, Account.Accountk AS AcParentNameK FROM"
                + " (SELECT AcSubSum.AcMastId, AcSubSum.AcHeadId, AcSubSum.AcSubId, SUM(AcSubSum.Bal) AS Bal FROM AcSubSum"
                + " WHERE " + condiString + " AND AcSubSum.Dt < @p0 AND AcSubSum.AcSubId <> AcSubSum.AcMastId"
                + locSecCondi("AcSubSum", locId, secId, values)
                + " GROUP BY AcSubSum.AcMastId, AcSubSum.AcHeadId, AcSubSum.AcSubId) AS LedgBalance"
                + " INNER JOIN AcSub ON AcSub.AcMastId = LedgBalance.AcSubId"
                + " INNER JOIN Account ON Account.AcMastId = LedgBalance.AcMastId";
            if (!string.IsNullOrEmpty(balCondiString))
                sql += " WHERE " + balCondiString;
            sql += " ORDER BY " + (string.IsNullOrEmpty(orderString) ? "AcSub.Pfix, AcSub.Vcno, AcSub.Sfix" : orderString);
            return DataBase.Query(null, null, sql, values.ToArray());
        }

        #endregion

        #region SQL

        /// The Dr and Cr sums per ledger account of the posted lines from one date to the other.
        private static string periodSums(string fromDate, string toDate, string locId, string secId, List<object> values)
        {
            return "(SELECT AcSubSum.AcMastId, SUM(AcSubSum.Dr) AS Dr, SUM(AcSubSum.Cr) AS Cr FROM AcSubSum WHERE 1 = 1"
                + periodCondi(fromDate, toDate, locId, secId, values) + " GROUP BY AcSubSum.AcMastId)";
        }

        private static string periodCondi(string fromDate, string toDate, string locId, string secId, List<object> values)
        {
            return " AND AcSubSum.Dt >= " + addValue(values, DateTime.Parse(Utility.CleanDate(fromDate)))
                + " AND AcSubSum.Dt < " + addValue(values, DateTime.Parse(Utility.CleanDate(toDate)).AddDays(1))
                + locSecCondi("AcSubSum", locId, secId, values);
        }

        private static string locSecCondi(string table, string locId, string secId, List<object> values)
        {
            string condi = string.Empty;
            if (!string.IsNullOrEmpty(locId) && locId != "#ALL")
                condi += " AND " + table + ".LocID = " + addValue(values, locId);
            if (!string.IsNullOrEmpty(secId) && secId != "#ALL")
                condi += " AND " + table + ".SecID = " + addValue(values, secId);
            return condi;
        }

        /// Adds the value to the list and gives its parameter name.
        private static string addValue(List<object> values, object value)
        {
            values.Add(value);
            return "@p" + (values.Count - 1);
        }

        /// "#ALL" for a location or section that is not given.
        internal static string all(string id)
        {
            return string.IsNullOrEmpty(id) ? "#ALL" : id;
        }

        internal static int toInt(object value)
        {
            return value == DBNull.Value ? 0 : Convert.ToInt32(value);
        }

        #endregion
    }
}
