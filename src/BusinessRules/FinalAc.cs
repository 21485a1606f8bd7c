using System;
using System.Collections.Generic;
using System.Data;

using Common;
using DataAccess;

namespace BusinessRules
{
    /// The final accounts of the books: the trial balance at a date, the profit and loss account
    /// of a period and the profit or loss that the balance sheet carries. Amounts are Cr - Dr of
    /// the posted Voucher lines, as in Account: a credit (a liability, an income) is positive, a
    /// debit (an asset, an expense) negative; only the profit and loss account shows both its
    /// sides positive. Location and section "#ALL" take every branch.
    public class FinalAc
    {
        /// The trial balance at the end of the date: the ledger accounts (Account, Type 2) that
        /// meet the condition with their balance in Amount (Account.getClbal: an income or expense
        /// account counts from the start of the financial year); the result of the earlier years
        /// that those income and expense accounts still hold goes to the profit and loss account
        /// (#ACMASPANDLAC, a row of its own where the books have no such ledger). balCondiString,
        /// where given, is a condition on Amount. Posted vouchers balance, so Amount sums to zero.
        public DataSet getTrialBal(string date, string locId, string secId, string condiString, string balCondiString)
        {
            date = Utility.CleanDate(date);
            string yrStartDt = Utility.getFinancialStartDt(date);
            string condi = "(" + (string.IsNullOrEmpty(condiString) ? "1=1" : condiString) + ")";
            string earlier = "(SELECT ISNULL(SUM(Bal), 0) FROM AcSubSum WHERE Dt < @p4" + (Account.all(locId) == "#ALL" ? "" : " AND LocID = @p2")
                + (Account.all(secId) == "#ALL" ? "" : " AND SecID = @p3") + " AND AcMastId IN (SELECT AcMastId FROM Account WHERE Type = 2 AND BalSheet = 0 AND "
                + condi + "))";
            string sql = "SELECT * FROM (SELECT AcMastId, AcParentId, AcParentName, Account, Accountk, AcActId, AcSuperId, Pname, PrintOrder, DrCr, BalSheet, "
                + "ISNULL(" + Settings.dbFuncPfix + "AcClBal(AcMastId, @p0, @p1, @p2, @p3), 0) + CASE WHEN AcMastId = '#ACMASPANDLAC' THEN " + earlier
                + " ELSE 0 END AS Amount FROM Account WHERE Type = 2 AND " + condi
                + " UNION ALL SELECT '#ACMASPANDLAC', NULL, NULL, 'Profit and loss', NULL, NULL, NULL, NULL, NULL, 2, 1, " + earlier
                + " WHERE " + earlier + " <> 0 AND NOT EXISTS (SELECT 1 FROM Account WHERE AcMastId = '#ACMASPANDLAC' AND Type = 2 AND " + condi
                + ")) AS TrialBal";
            if (!string.IsNullOrEmpty(balCondiString))
                sql += " WHERE " + balCondiString;
            return DataBase.Query(null, null, sql + " ORDER BY Pname, PrintOrder, Account", date, yrStartDt, Account.all(locId), Account.all(secId), DateTime.Parse(yrStartDt));
        }

        /// The profit and loss account from one date to the other: the income and expense accounts
        /// (BalSheet 0) with their Dr and Cr in the period, in the tables Income (accounts of
        /// credit nature, DrCr 2, or of none with a credit; Amount Cr - Dr) and Expense (the
        /// others; Amount Dr - Cr), so that each side shows its figures positive. acType 2 lists
        /// the ledger accounts, 1 their groups (AcParentId) with the sums of their accounts;
        /// withZeroBal false leaves out the accounts that did not move.
        public DataSet ProfitandLossAc(string fromDate, string toDate, string locId, string secId, int acType, bool withZeroBal)
        {
            DataTable accounts = plAccounts(fromDate, toDate, locId, secId);
            DataSet result = new DataSet();
            foreach (string side in new string[] { "Income", "Expense" })
            {
                DataTable table = accounts.Clone();
                table.TableName = side;
                foreach (DataRow row in accounts.Select(side == "Income" ? "IsIncome = 1" : "IsIncome = 0"))
                {
                    if (!withZeroBal && (decimal)row["Dr"] == 0 && (decimal)row["Cr"] == 0)
                        continue;
                    if (side == "Expense")
                        row["Amount"] = -(decimal)row["Amount"];
                    if (acType == 1)
                        addToGroup(table, row);
                    else
                        table.ImportRow(row);
                }
                result.Tables.Add(table);
            }
            return result;
        }

        /// Adds the account's figures to the row of its group, made on first use.
        private static void addToGroup(DataTable table, DataRow row)
        {
            DataRow[] groups = table.Select("AcMastId = '" + row["AcParentId"].ToString().Replace("'", "''") + "'");
            DataRow group = groups.Length > 0 ? groups[0] : null;
            if (group == null)
            {
                group = table.NewRow();
                group["AcMastId"] = row["AcParentId"];
                group["Account"] = row["AcParentName"];
                group["IsIncome"] = row["IsIncome"];
                group["Dr"] = group["Cr"] = group["Amount"] = 0m;
                table.Rows.Add(group);
            }
            foreach (string column in new string[] { "Dr", "Cr", "Amount" })
                group[column] = (decimal)group[column] + (decimal)row[column];
        }

        /// The net profit from one date to the other: the income less the expenses (Cr - Dr of
        /// the income and expense accounts); withStock 1 adds the stock valued by hand at the end
        /// of the period less the stock valued before it began.
        public decimal NP(string fromDate, string toDate, string locId, string secId, int withStock)
        {
            object sum = plAccounts(fromDate, toDate, locId, secId).Compute("SUM(Amount)", null);
            decimal profit = sum == DBNull.Value ? 0 : (decimal)sum;
            if (withStock == 1)
            {
                string before = Utility.CleanDate(DateTime.Parse(Utility.CleanDate(fromDate)).AddDays(-1).ToString());
                profit += stockSum(getMannualStockList(toDate, locId, secId)) - stockSum(getMannualStockList(before, locId, secId));
            }
            return profit;
        }

        /// The profit (positive) or loss (negative) of the period as the balance sheet shows it:
        /// the net profit with the change of the stock valued by hand.
        public decimal getBalanceSheetProfitOrLoss(string fromDate, string toDate, string locId, string secId)
        {
            return NP(fromDate, toDate, locId, secId, 1);
        }

        /// The stock valued by hand on the date (Common.Stock.manualStockValue), per stock
        /// account and branch in Amount.
        public DataSet getMannualStockList(string date, string locId, string secId)
        {
            DataSet ds = new Stock().manualStockValue(null, date);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if ((Account.all(locId) != "#ALL" && row["LocId"].ToString() != locId) || (Account.all(secId) != "#ALL" && row["SecId"].ToString() != secId))
                    row.Delete();
            }
            ds.AcceptChanges();
            return ds;
        }

        private static decimal stockSum(DataSet stockDs)
        {
            object sum = stockDs.Tables[0].Compute("SUM(Amount)", null);
            return sum == DBNull.Value ? 0 : (decimal)sum;
        }

        /// The income and expense accounts with their Dr, Cr and Amount (Cr - Dr) in the period
        /// and IsIncome 1 for the income side.
        private static DataTable plAccounts(string fromDate, string toDate, string locId, string secId)
        {
            List<object> values = new List<object> { DateTime.Parse(Utility.CleanDate(fromDate)), DateTime.Parse(Utility.CleanDate(toDate)).AddDays(1) };
            string sql = "SELECT Account.AcMastId, Account.AcParentId, Account.AcParentName, Account.Account, Account.Accountk, Account.DrCr, "
                + "ISNULL(RandD.Dr, 0) AS Dr, ISNULL(RandD.Cr, 0) AS Cr, ISNULL(RandD.Cr, 0) - ISNULL(RandD.Dr, 0) AS Amount, "
                + "CASE WHEN Account.DrCr = 2 OR (ISNULL(Account.DrCr, 0) <> 1 AND ISNULL(RandD.Cr, 0) > ISNULL(RandD.Dr, 0)) THEN 1 ELSE 0 END AS IsIncome "
                + "FROM Account LEFT OUTER JOIN (SELECT AcMastId, SUM(Dr) AS Dr, SUM(Cr) AS Cr FROM AcSubSum WHERE Dt >= @p0 AND Dt < @p1";
            if (Account.all(locId) != "#ALL")
            {
                values.Add(locId);
                sql += " AND LocID = @p" + (values.Count - 1);
            }
            if (Account.all(secId) != "#ALL")
            {
                values.Add(secId);
                sql += " AND SecID = @p" + (values.Count - 1);
            }
            sql += " GROUP BY AcMastId) AS RandD ON RandD.AcMastId = Account.AcMastId WHERE Account.Type = 2 AND Account.BalSheet = 0"
                + " ORDER BY Account.PrintOrder, Account.Account";
            return DataBase.Query(null, null, sql, values.ToArray()).Tables[0];
        }

    }
}
