using System;
using System.Collections.Generic;
using System.Data;

using Common;
using DataAccess;

namespace BusinessRules
{
    /// Sub-accounts (AcMast rows of Type 3 under a ledger head, AcParentId, read through the AcSub
    /// view): their properties, numbers and balances. The balance of a sub-account is Cr - Dr of
    /// the posted Voucher lines with the head in AcMastId and the sub-account in AcSubId
    /// (dbo.SubAcOpBal, dbo.SubAcClBal). Location and section "#ALL" take every branch.
    public class SubAccount
    {
        #region Properties

        /// The sub-account (an AcSub row).
        public DataSet getEntityproperty(string acMastId)
        {
            return getEntityproperty(acMastId, null);
        }

        public DataSet getEntityproperty(string acMastId, IDbTransaction transaction)
        {
            return DataBase.Query(null, transaction, "SELECT * FROM AcSub WHERE AcMastId = @p0", acMastId);
        }

        /// The properties that a voucher line checks.
        public Common.Model.SubAc getSubAcCommonAcProperties(string acMastId, IDbConnection connection)
        {
            Common.Model.SubAc subAc = new Common.Model.SubAc();
            DataTable table = DataBase.Query(connection, null, "SELECT * FROM AcSub WHERE AcMastId = @p0", acMastId).Tables[0];
            if (table.Rows.Count == 0)
                return subAc;
            DataRow row = table.Rows[0];
            subAc.account = row["Account"].ToString();
            subAc.acParentId = row["AcParentId"].ToString();
            subAc.acParentName = row["AcParentName"].ToString();
            subAc.acActId = row["AcActId"].ToString();
            subAc.acSubParentId = row["AcSubParentId"].ToString();
            subAc.acSubBaseId = row["AcSubBaseId"].ToString();
            subAc.acopendt = row["AcOpenDt"].ToString();
            subAc.locID = row["LocID"].ToString();
            subAc.secID = row["SecID"].ToString();
            subAc.ucId = row["UCID"].ToString();
            subAc.isClosed = Account.toInt(row["IsClosed"]);
            subAc.activeType = Account.toInt(row["ActiveType"]);
            subAc.t = Account.toInt(row["T"]);
            return subAc;
        }

        public string getAccountNo(string acMastId)
        {
            return getAccountNo(acMastId, null);
        }

        /// The account number.
        public string getAccountNo(string acMastId, IDbConnection connection)
        {
            return value(connection, "SELECT Account FROM AcMast WHERE AcMastId = @p0", acMastId);
        }

        /// The short number of the account.
        public string getShortAc(string acMastId)
        {
            return value(null, "SELECT ShortAc FROM AcSub WHERE AcMastId = @p0", acMastId);
        }

        /// The local-language name of the account.
        public string getNameK(string acMastId)
        {
            return value(null, "SELECT NameK FROM AcmastK WHERE AcMastId = @p0 AND R = 0", acMastId);
        }

        /// The location the account belongs to.
        public string getLocID(string acMastId)
        {
            return value(null, "SELECT LocID FROM AcMast WHERE AcMastId = @p0", acMastId);
        }

        /// The customer of the account.
        public string getPartyMastID(string acMastId)
        {
            return value(null, "SELECT PartyMastId FROM AcMast WHERE AcMastId = @p0", acMastId);
        }

        /// The PAN of the account, else the PAN of its primary customer.
        public string getPanNo(string acMastId)
        {
            DataTable table = DataBase.Query(null, null, "SELECT PanNo, PriPartyMastId FROM AcSub WHERE AcMastId = @p0", acMastId).Tables[0];
            if (table.Rows.Count == 0)
                return string.Empty;
            string panNo = table.Rows[0]["PanNo"].ToString();
            if (panNo == string.Empty && table.Rows[0]["PriPartyMastId"] != DBNull.Value)
                panNo = new Party().getPanNO(table.Rows[0]["PriPartyMastId"].ToString());
            return panNo;
        }

        /// The base account of the account (its AcExtra.AcSubBaseId).
        public string getAcSubBaseId(string acMastId)
        {
            return value(null, "SELECT AcSubBaseId FROM AcExtra WHERE AcMastId = @p0 AND R = 0", acMastId);
        }

        /// The live account with the number under the ledger account; empty where there is none.
        public string getByAccount(string account, string acParentId)
        {
            return value(null, "SELECT AcMastId FROM AcMast WHERE Account = @p0 AND AcParentId = @p1 AND R = 0", account, acParentId);
        }

        /// The highest number (Vcno) of the live accounts under the ledger account at the location
        /// (and section, where given).
        public int getLastAccountNumber(string acParentId, string locId, string secId)
        {
            List<object> values = new List<object> { acParentId, locId };
            string sql = "SELECT ISNULL(MAX(Vcno), 0) FROM AcMast WHERE AcParentId = @p0 AND LocID = @p1 AND R = 0";
            if (!string.IsNullOrEmpty(secId))
            {
                values.Add(secId);
                sql += " AND SecID = @p2";
            }
            return Convert.ToInt32(DataBase.Query(null, null, sql, values.ToArray()).Tables[0].Rows[0][0]);
        }

        /// False, with the reason, where the account names a customer that is not a live customer.
        public bool isValidParty(string partyMastId, DataRow acMastRow, EntryEnum entry, ref string errorMessage)
        {
            if (string.IsNullOrEmpty(partyMastId))
                return true;
            if (value(null, "SELECT PartyMastId FROM PartyMast WHERE PartyMastId = @p0 AND R = 0", partyMastId) != string.Empty)
                return true;
            errorMessage = "Customer ID " + partyMastId + " not found, verify";
            return false;
        }

        #endregion

        #region Balances

        /// The balance of the sub-account before the date.
        public decimal getAcSubOpbal(string acMastId, string acParentId, string date, string locId, string secId)
        {
            return balance("SubAcOpBal", acMastId, acParentId, date, locId, secId, null, null);
        }

        /// The balance of the sub-account at the end of the date.
        public decimal getAcSubClbal(string acMastId, string acParentId, string date, string locId, string secId)
        {
            return balance("SubAcClBal", acMastId, acParentId, date, locId, secId, null, null);
        }

        public decimal getAcSubClbal(string acMastId, string acParentId, string date, string locId, string secId, string yrStartDt, IDbConnection connection)
        {
            return balance("SubAcClBal", acMastId, acParentId, date, locId, secId, yrStartDt, connection);
        }

        private decimal balance(string function, string acMastId, string acParentId, string date, string locId, string secId,
            string yrStartDt, IDbConnection connection)
        {
            date = Utility.CleanDate(date);
            DataTable table = DataBase.Query(connection, null, "SELECT ISNULL(" + Settings.dbFuncPfix + function + "(@p0, @p1, @p2, @p3, @p4, @p5), 0)",
                acMastId, acParentId, date, string.IsNullOrEmpty(yrStartDt) ? Utility.getFinancialStartDt(date) : Utility.CleanDate(yrStartDt),
                Account.all(locId), Account.all(secId)).Tables[0];
            return Convert.ToDecimal(table.Rows[0][0]);
        }

        /// The collections an agent has taken for the account (PmcDet) that are not in its balance
        /// yet: Cr - Dr of its live PmcDet rows, of the collector where one is given, that meet the
        /// condition (on PmcDet) where one is given.
        public decimal getPDAShadowBalance(string acMastId, string collectorSubId, string condiString)
        {
            List<object> values = new List<object> { acMastId };
            string sql = "SELECT ISNULL(SUM(ISNULL(Cr, 0) - ISNULL(Dr, 0)), 0) FROM PmcDet WHERE AcSubId = @p0 AND R = 0";
            if (!string.IsNullOrEmpty(collectorSubId))
            {
                values.Add(collectorSubId);
                sql += " AND CollectorSubId = @p1";
            }
            if (!string.IsNullOrEmpty(condiString))
                sql += " AND " + condiString;
            return Convert.ToDecimal(DataBase.Query(null, null, sql, values.ToArray()).Tables[0].Rows[0][0]);
        }

        /// Dr and Cr day by day (Dt) of the sub-accounts of a ledger account, or of the one given,
        /// from one date to the other; condiString, where given, is a condition on AcSubSum.
        public DataSet getSubACDayWiseTransaction(string acParentId, string acMastId, string fromDate, string toDate, string condiString)
        {
            List<object> values = new List<object> { acParentId, DateTime.Parse(Utility.CleanDate(fromDate)),
                DateTime.Parse(Utility.CleanDate(toDate)).AddDays(1) };
            string sql = "SELECT AcSubSum.AcMastId, AcSubSum.AcSubId, AcSubSum.Dt, SUM(AcSubSum.Dr) AS Dr, SUM(AcSubSum.Cr) AS Cr"
                + " FROM AcSubSum WHERE AcSubSum.AcMastId = @p0 AND AcSubSum.AcSubId <> AcSubSum.AcMastId"
                + " AND AcSubSum.Dt >= @p1 AND AcSubSum.Dt < @p2";
            if (acMastId != null)
            {
                values.Add(acMastId);
                sql += " AND AcSubSum.AcSubId = @p3";
            }
            if (!string.IsNullOrEmpty(condiString))
                sql += " AND " + condiString;
            sql += " GROUP BY AcSubSum.AcMastId, AcSubSum.AcSubId, AcSubSum.Dt ORDER BY AcSubSum.AcSubId, AcSubSum.Dt";
            return DataBase.Query(null, null, sql, values.ToArray());
        }

        /// The accounts of a view (AcSub, AcSubAll, ...) with all its columns, under the ledger
        /// accounts listed (a quoted in-list) that meet the condition, with their balance before
        /// the from date (OPBAL),
        /// their Dr and Cr up to the to date and their balance at its end (CLBAL).
        public DataSet getSubAcRandDWithOpBal(string viewName, string acParentIdInList, string fromDate, string toDate, string locId,
            string secId, string condiString, string orderString)
        {
            return getSubAcRandD(viewName, acParentIdInList, fromDate, toDate, locId, secId, condiString, orderString, null);
        }

        /// As getSubAcRandDWithOpBal, with the financial year start that the balances take.
        public DataSet getSubAcRandDWithOpBalnew(string viewName, string acParentIdInList, string fromDate, string toDate, string locId,
            string secId, string condiString, string yrStartDt)
        {
            return getSubAcRandD(viewName, acParentIdInList, fromDate, toDate, locId, secId, condiString, null, yrStartDt);
        }

        private DataSet getSubAcRandD(string view, string acParentIdInList, string fromDate, string toDate, string locId,
            string secId, string condiString, string orderString, string yrStartDt)
        {
            fromDate = Utility.CleanDate(fromDate);
            toDate = Utility.CleanDate(toDate);
            yrStartDt = string.IsNullOrEmpty(yrStartDt) ? Utility.getFinancialStartDt(fromDate) : Utility.CleanDate(yrStartDt);
            List<object> values = new List<object> { fromDate, toDate, yrStartDt, Account.all(locId), Account.all(secId),
                DateTime.Parse(fromDate), DateTime.Parse(toDate).AddDays(1) };
            string sql = "SELECT " + view + ".*, ISNULL(" + Settings.dbFuncPfix + "SubAcOpBal(" + view + ".AcMastId, " + view + ".AcParentId, @p0, @p2, @p3, @p4), 0) AS OPBAL, "
                + "ISNULL(RandD.Dr, 0) AS DR, ISNULL(RandD.Cr, 0) AS CR, "
                + "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(" + view + ".AcMastId, " + view + ".AcParentId, @p1, @p2, @p3, @p4), 0) AS CLBAL"
                + " FROM " + view + " LEFT OUTER JOIN (SELECT AcSubSum.AcMastId, AcSubSum.AcSubId, SUM(AcSubSum.Dr) AS Dr, SUM(AcSubSum.Cr) AS Cr"
                + " FROM AcSubSum WHERE AcSubSum.Dt >= @p5 AND AcSubSum.Dt < @p6";
            if (Account.all(locId) != "#ALL")
                sql += " AND AcSubSum.LocID = @p3";
            if (Account.all(secId) != "#ALL")
                sql += " AND AcSubSum.SecID = @p4";
            sql += " GROUP BY AcSubSum.AcMastId, AcSubSum.AcSubId) AS RandD ON RandD.AcMastId = " + view + ".AcParentId AND RandD.AcSubId = "
                + view + ".AcMastId WHERE " + view + ".AcParentId IN (" + (acParentIdInList ?? "''") + ")";
            if (!string.IsNullOrEmpty(condiString))
                sql += " AND " + condiString;
            sql += " ORDER BY " + (string.IsNullOrEmpty(orderString) ? view + ".AcParentId, " + view + ".Pfix, " + view + ".Vcno, " + view + ".Sfix" : orderString);
            return DataBase.Query(null, null, sql, values.ToArray());
        }

        #endregion

        #region SQL

        /// The first value the query finds as text; empty where it finds none.
        private static string value(IDbConnection connection, string sql, params object[] values)
        {
            DataTable table = DataBase.Query(connection, null, sql, values).Tables[0];
            return table.Rows.Count == 0 ? string.Empty : table.Rows[0][0].ToString();
        }

        #endregion
    }
}
