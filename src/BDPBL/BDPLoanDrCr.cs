/*
 * Produces loan schedule totals per report item. The constructor loads sub-account opening, debit,
 * credit and closing amounts once. fillLoanOpDrCrCl resolves each report row to a list of parent
 * account IDs and aggregates the matching sub-account rows with DataTable.Compute. For each of
 * four groups (opening, issue, receipt and balance) it writes a count, an amount and that amount
 * divided by roundVal and rounded. Counts and sums use different filters, so a count is not the
 * number of rows behind its sum.
 */
using BusinessRules;
using Common;
using System.Data;
using System;

namespace Mid.BDPBL
{
    class BDPLoanDrCr
    {
        #region Variable
        /// <summary>
        /// Table 0 must have AcParentId, OPBAL, DR, CR and CLBAL columns, since the Compute filters
        /// and aggregates name them.
        /// </summary>
        internal DataSet _LoanDrCrDs;
        string _Date;
        #endregion Variable

        #region Constructor
        public BDPLoanDrCr(string fromDate, string todate, string locID, string secID, string acParentIDInList)
        {
            fromDate = Utility.CleanDate(fromDate);
            _Date = Utility.CleanDate(todate);
            SubAccount sub = new SubAccount();
            _LoanDrCrDs = sub.getSubAcRandDWithOpBal("acsuball", acParentIDInList, fromDate, _Date, locID, secID, "1=1", null);
        }
        #endregion Constructor

        #region Offerd Facility Schedule
        /// <summary>
        /// Unlike the other fill methods, rows are not skipped on an empty RepItemMastId; every
        /// row's IDs are looked up, and a row whose lookup gives a null IN-list gets zeros in all
        /// twelve columns.
        /// </summary>
        public void fillLoanOpDrCrCl(DataSet repitemSourceDs, MidReportHelperProperties midReportHelperProperties)
        {
            BusinessHelper.createColumn(repitemSourceDs, "TotOPNo", "INTEGER");
            BusinessHelper.createColumn(repitemSourceDs, "TotOPAmount", "DECIMAL");
            BusinessHelper.createColumn(repitemSourceDs, "TotOPAmountRound", "DECIMAL");

            BusinessHelper.createColumn(repitemSourceDs, "TotIssueNo", "INTEGER");
            BusinessHelper.createColumn(repitemSourceDs, "TotIssueAmount", "DECIMAL");
            BusinessHelper.createColumn(repitemSourceDs, "TotIssueAmountRound", "DECIMAL");

            BusinessHelper.createColumn(repitemSourceDs, "TotRcptNo", "INTEGER");
            BusinessHelper.createColumn(repitemSourceDs, "TotRcptAmount", "DECIMAL");
            BusinessHelper.createColumn(repitemSourceDs, "TotRcptAmountRound", "DECIMAL");

            BusinessHelper.createColumn(repitemSourceDs, "TotBalNo", "INTEGER");
            BusinessHelper.createColumn(repitemSourceDs, "TotBalAmount", "DECIMAL");
            BusinessHelper.createColumn(repitemSourceDs, "TotBalAmountRound", "DECIMAL");

            int count;
            int roundVal = midReportHelperProperties.roundVal;
            object cntObj;
            object amtObj;
            decimal amt;
            string inListStr;
            DataSet acDS;
            MidReportHelper repHelper = new MidReportHelper();
            foreach (DataRow dr in repitemSourceDs.Tables[0].Rows)
            {
                acDS = repHelper.getRepItAcList(dr["RepItemMastId"].ToString(), false);
                inListStr = BusinessHelper.getInListString(acDS.Tables[0], "AcmastId");

                if (inListStr == null)
                {
                    dr["TotOPNo"] = 0;
                    dr["TotOPAmount"] = 0;
                    dr["TotOPAmountRound"] = 0;

                    dr["TotIssueNo"] = 0;
                    dr["TotIssueAmount"] = 0;
                    dr["TotIssueAmountRound"] = 0;

                    dr["TotRcptNo"] = 0;
                    dr["TotRcptAmount"] = 0;
                    dr["TotRcptAmountRound"] = 0;

                    dr["TotBalNo"] = 0;
                    dr["TotBalAmount"] = 0;
                    dr["TotBalAmountRound"] = 0;
                    continue;
                }

                // A SUM over no matching rows returns DBNull, which the ternaries turn into 0. The
                // opening count covers accounts with a nonzero opening balance, while the sum
                // spans every account under the listed parents and is then made positive by
                // Math.Abs.
                cntObj = _LoanDrCrDs.Tables[0].Compute("Count(OPBAL)", "AcParentId IN(" + inListStr + ") AND OPBAL <>0");
                count = (cntObj == System.DBNull.Value) ? 0 : int.Parse(cntObj.ToString());
                amtObj = _LoanDrCrDs.Tables[0].Compute("SUM(OPBAL)", "AcParentId IN(" + inListStr + ")");
                amt = (amtObj == System.DBNull.Value) ? 0 : decimal.Parse(amtObj.ToString());
                dr["TotOPNo"] = count;
                amt = Math.Abs(amt);
                dr["TotOPAmount"] = amt;
                dr["TotOPAmountRound"] = (amt != 0) ? Math.Round((amt / roundVal), 0) : 0;


                // Issues count only accounts with zero opening balance and a nonzero debit, but
                // the sum adds the debits of all listed accounts: accounts with (OPBAL, DR) of
                // (-500, 100) and (0, 200) give count 1 and amount 300.
                cntObj = _LoanDrCrDs.Tables[0].Compute("Count(DR)", "AcParentId IN(" + inListStr + ") AND OPBAL =0 AND DR <>0");
                count = (cntObj == System.DBNull.Value) ? 0 : int.Parse(cntObj.ToString());
                amtObj = _LoanDrCrDs.Tables[0].Compute("SUM(DR)", "AcParentId IN(" + inListStr + ")");
                amt = (amtObj == System.DBNull.Value) ? 0 : decimal.Parse(amtObj.ToString());
                dr["TotIssueNo"] = count;
                dr["TotIssueAmount"] = amt;
                dr["TotIssueAmountRound"] = (amt != 0) ? Math.Round((amt / roundVal), 0) : 0;

                // Receipts count accounts that have a credit and end at a zero closing balance,
                // while the sum takes every credit. Issue and receipt amounts keep their sign,
                // unlike the opening and balance amounts.
                cntObj = _LoanDrCrDs.Tables[0].Compute("Count(CR)", "AcParentId IN(" + inListStr + ") AND CR <>0 AND CLBAL = 0");
                count = (cntObj == System.DBNull.Value) ? 0 : int.Parse(cntObj.ToString());
                amtObj = _LoanDrCrDs.Tables[0].Compute("SUM(CR)", "AcParentId IN(" + inListStr + ")");
                amt = (amtObj == System.DBNull.Value) ? 0 : decimal.Parse(amtObj.ToString());
                dr["TotRcptNo"] = count;
                dr["TotRcptAmount"] = amt;
                dr["TotRcptAmountRound"] = (amt != 0) ? Math.Round((amt / roundVal), 0) : 0;

                // The balance count covers accounts with a nonzero closing balance, and Math.Abs
                // makes the closing sum positive on either side: -7500 with roundVal 1000 gives
                // 7500 and Math.Round(7.5) = 8 under half-to-even.
                cntObj = _LoanDrCrDs.Tables[0].Compute("Count(CLBAL)", "AcParentId IN(" + inListStr + ") AND CLBAL <>0");
                count = (cntObj == System.DBNull.Value) ? 0 : int.Parse(cntObj.ToString());
                amtObj = _LoanDrCrDs.Tables[0].Compute("SUM(CLBAL)", "AcParentId IN(" + inListStr + ")");
                amt = (amtObj == System.DBNull.Value) ? 0 : decimal.Parse(amtObj.ToString());
                dr["TotBalNo"] = count;
                amt = Math.Abs(amt);
                dr["TotBalAmount"] = amt;
                dr["TotBalAmountRound"] = (amt != 0) ? Math.Round((amt / roundVal), 0) : 0;
            }
        }
        #endregion Offerd Facility Schedule
    }
}
