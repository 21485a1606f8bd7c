using System;
using System.Collections.Generic;
using System.Data;

using Common;
using DataAccess;

namespace BusinessRules
{
    /// The checks of a voucher (a BillMast row with its Voucher lines) and of the accounts its
    /// lines name, and the amounts of an account that the checks compare.
    public class Voucher
    {
        #region The voucher

        public bool commonValidateBillmast(DataRow billMastRow, DataTable voucherTable, DataRow billExtraRow, ErrorData errorData, EntryEnum entry)
        {
            return commonValidateBillmast(billMastRow, voucherTable, billExtraRow, errorData, entry, null);
        }

        /// The checks every voucher goes through: a sub-type and a date in the financial year of
        /// the login, not before the books began, not on or before the date up to which
        /// transactions are restricted; and, where the lines are given, debits that tally with
        /// credits.
        public bool commonValidateBillmast(DataRow billMastRow, DataTable voucherTable, DataRow billExtraRow, ErrorData errorData, EntryEnum entry, IDbConnection connection)
        {
            bool success = true;
            if (billMastRow["VcTypeSubId"].ToString() == string.Empty)
                success &= BusinessHelper.logerror(string.Empty, "Select the voucher type", errorData);

            if (billMastRow["Dt"].ToString() == string.Empty)
                return BusinessHelper.logerror(string.Empty, "Enter the transaction date", errorData);
            DateTime dt = DateTime.Parse(Utility.CleanDate(billMastRow["Dt"].ToString()));
            LocationInfo location = Settings.locationInfo;

            if (!string.IsNullOrEmpty(location.yearStartDt) && !new BusinessHelper().validateDateInFinYear(location.locationID, dt.ToString("yyyy-MM-dd")))
                success &= BusinessHelper.logerror(string.Empty, "Transaction date " + dt.ToString("dd/MM/yyyy") + " is not in the current financial year", errorData);

            if (!string.IsNullOrEmpty(location.bookBeginDT) && dt < DateTime.Parse(Utility.CleanDate(location.bookBeginDT)))
                success &= BusinessHelper.logerror(string.Empty, "Transaction date is before the books began", errorData);

            string restrictDate = Settings.generalSetting.tranRestrictDate;
            if (!string.IsNullOrEmpty(restrictDate) && dt <= DateTime.Parse(Utility.CleanDate(restrictDate)))
                success &= BusinessHelper.logerror(string.Empty, "Transaction is restricted on or before " + Utility.CleanDate(restrictDate), errorData);

            if (voucherTable != null)
            {
                decimal dr = sum(voucherTable, "Dr"), cr = sum(voucherTable, "Cr");
                if (dr == 0 && cr == 0)
                    success &= BusinessHelper.logerror(string.Empty, "The voucher has no amount", errorData);
                else if (dr != cr)
                    success &= BusinessHelper.logerror(string.Empty, "Debit total " + dr + " and credit total " + cr + " do not tally", errorData);
            }
            return success;
        }

        /// A receipt or a payment needs a line on a cash or bank account.
        public bool validateCashOrBankAC(DataTable billMastTable, DataTable voucherTable, ErrorData errorData, IDbConnection connection)
        {
            Account account = new Account();
            foreach (DataRow row in voucherTable.Rows)
            {
                if (row.RowState == DataRowState.Deleted || row["AcMastId"].ToString() == string.Empty)
                    continue;
                string acActId = account.getAcActIdByID(row["AcMastId"].ToString(), connection);
                if (acActId == "#ACACTCASH" || acActId == "#ACACTBANK")
                    return true;
            }
            return BusinessHelper.logerror(string.Empty, "A receipt or payment needs a Cash or Bank account", errorData);
        }

        /// An adjustment (transfer) voucher may not move cash.
        public bool validateCashAc(DataTable voucherTable, ErrorData errorData, IDbConnection connection)
        {
            Account account = new Account();
            foreach (DataRow row in voucherTable.Rows)
            {
                if (row.RowState == DataRowState.Deleted || row["AcMastId"].ToString() == string.Empty)
                    continue;
                if (account.getAcActIdByID(row["AcMastId"].ToString(), connection) == "#ACACTCASH")
                    return BusinessHelper.logerror(string.Empty, "Cash account is not allowed in an adjustment voucher, use a receipt or payment", errorData);
            }
            return true;
        }

        /// True where the voucher's transaction checks are to be skipped (BillMast.IsTranSkip 1).
        public bool isSkipVoucherTranValidate(DataRow billMastRow, EntryEnum entry)
        {
            return billMastRow["IsTranSkip"].ToString() == "1";
        }

        #endregion

        #region The accounts of the lines

        /// True where the sub-account is the head itself or is kept under it.
        public bool validateCtrlAcNumber(string acHeadId, string acSubId, string acParentId)
        {
            return acHeadId == acSubId || acHeadId == acParentId;
        }

        /// True where the account is open (a line on the head itself always is).
        public bool validateClosedAcNumber(string acMastId, string acHeadId, string acSubId, int isClosed, IDbConnection connection)
        {
            return acHeadId == acSubId || isClosed != 1;
        }

        /// True where the account is in force (T 0), not disabled or waiting to be posted.
        public bool validateDisabledAcNumber(int t)
        {
            return t == 0;
        }

        /// True where the account needs no authentication (no master security, or opened before
        /// the books began) or has been authenticated (UCID).
        public bool validateIsAuthonticatedAcNumber(string ucId, string acOpenDt)
        {
            if (Settings.companyInfo.mastSecurity == 0 || !string.IsNullOrEmpty(ucId))
                return true;
            string bookBeginDt = Settings.locationInfo.bookBeginDT;
            return !string.IsNullOrEmpty(acOpenDt) && !string.IsNullOrEmpty(bookBeginDt)
                && DateTime.Parse(Utility.CleanDate(acOpenDt)) < DateTime.Parse(Utility.CleanDate(bookBeginDt));
        }

        #endregion

        #region Amounts

        public decimal getCurVoucherBalance(string billMastId, string acMastId, string acHeadId, string acSubId)
        {
            return getCurVoucherBalance(billMastId, acMastId, acHeadId, acSubId, null, null);
        }

        public decimal getCurVoucherBalance(string billMastId, string acMastId, string acHeadId, string acSubId, IDbConnection connection)
        {
            return getCurVoucherBalance(billMastId, acMastId, acHeadId, acSubId, connection, null);
        }

        public decimal getCurVoucherBalance(string billMastId, string acMastId, string acHeadId, string acSubId, IDbTransaction transaction)
        {
            return getCurVoucherBalance(billMastId, acMastId, acHeadId, acSubId, null, transaction);
        }

        /// The balance (Cr - Dr) that the stored lines of the voucher put on the account.
        private decimal getCurVoucherBalance(string billMastId, string acMastId, string acHeadId, string acSubId, IDbConnection connection, IDbTransaction transaction)
        {
            return Convert.ToDecimal(scalar(connection, transaction, "SELECT ISNULL(SUM(ISNULL(Cr, 0) - ISNULL(Dr, 0)), 0) FROM Voucher"
                + " WHERE BillMastId = @p0 AND AcMastId = @p1 AND AcHeadId = @p2 AND AcSubId = @p3 AND R = 0 AND T = 0",
                billMastId, acMastId, acHeadId, acSubId));
        }

        /// The number of other vouchers that debited the sub-account in the financial year.
        public int getNumberOfAcDrTransactions(string acMastId, string acSubId, string yrStartDt, string yrEndDt, string excludeBillMastId, IDbConnection connection)
        {
            return Convert.ToInt32(scalar(connection, null, "SELECT COUNT(DISTINCT BillMastId) FROM Voucher WHERE AcMastId = @p0 AND AcSubId = @p1"
                + " AND Dt >= @p2 AND Dt <= @p3 AND BillMastId <> @p4 AND Dr > 0 AND R = 0 AND T = 0",
                acMastId, acSubId, DateTime.Parse(Utility.CleanDate(yrStartDt)), DateTime.Parse(Utility.CleanDate(yrEndDt)), excludeBillMastId ?? string.Empty));
        }

        #endregion

        private static decimal sum(DataTable table, string column)
        {
            decimal total = 0;
            foreach (DataRow row in table.Rows)
            {
                if (row.RowState != DataRowState.Deleted && row["R"].ToString() != "5" && row[column] != DBNull.Value)
                    total += Convert.ToDecimal(row[column]);
            }
            return total;
        }

        /// The first value of the query (see DataBase.Query).
        private static object scalar(IDbConnection connection, IDbTransaction transaction, string sql, params object[] values)
        {
            return DataBase.Query(connection, transaction, sql, values).Tables[0].Rows[0][0];
        }
    }
}
