/*
 * Works out the amount of a report line from the ledger accounts mapped to it. fillRepItAcList
 * expands a report item into one row per account. It follows lines that draw on other report
 * details recursively and stamps every row with the operator, detail id and master id of the
 * top-level line, held in instance fields between calls. fillRepItAcAmount then writes each row's
 * closing balance, sign-adjusted and scaled, into Balance and BalanceRound. setRepItAcTotAmount
 * folds those rows with their text operators through an XPath evaluator, and the public entry
 * points either run this chain for one item or return expanded account lists for a whole report or
 * a filter.
 */
using System;
using Common;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.XPath;
using BusinessRules;


namespace Mid
{
    /// <summary>
    /// The three fields below carry state from one expansion call to the next, so an instance's
    /// results depend on the order of its earlier calls.
    /// </summary>
    internal class MidReportHelper
    {
        /// <summary>
        /// Operator, detail id and master id of the top-level line being expanded. They are set
        /// only on non-recursive passes of fillRepItAcList and copied onto every account row,
        /// including rows reached through nested report lines, so those rows roll up under the
        /// top-level line.
        /// </summary>
        private String strBaseRepItemCalcOperator;
        private String strBaseRepItemDetID;
        private String strBaseRepItemMastID;

        /// <summary>
        /// Returns through amount and amountRound the total for repItemMastID. A prebuilt list in
        /// itemAcListDs is reused and its rows are updated in place; otherwise the list is built
        /// here. Balances come from sourceAcBalTbl when it is given, and from ledger
        /// closing-balance calls otherwise.
        /// </summary>
        public void setRepAmount(MidReportHelperProperties midReportHelperProperties, ref decimal amount, ref decimal amountRound)
        {
            DataSet itAc = null;
            if (midReportHelperProperties.itemAcListDs == null)
            {
                fillRepItAcList(midReportHelperProperties.repItemMastID, ref itAc, midReportHelperProperties.isRecursinveItem);
            }
            else
            {
                itAc = midReportHelperProperties.itemAcListDs;
            }
            if (!itAc.Tables[0].Columns.Contains("Balance"))
            {
                itAc.Tables[0].Columns.Add("Balance", typeof(decimal));
            }
            if (!itAc.Tables[0].Columns.Contains("BalanceRound"))
            {
                itAc.Tables[0].Columns.Add("BalanceRound", typeof(decimal));
            }

            fillRepItAcAmount(itAc, midReportHelperProperties.repItemMastID, midReportHelperProperties.toDate, midReportHelperProperties.sourceAcBalTbl, midReportHelperProperties.sourceAcBalFieldName, midReportHelperProperties.roundVal, midReportHelperProperties.decimalRoundVal, midReportHelperProperties.extraFilterExpr);
            setRepItAcTotAmount(itAc, midReportHelperProperties.repItemMastID, ref amount, ref amountRound);
        }

        /// <summary>
        /// Builds a fresh list and fills balances from ledger calls, since no balance table is
        /// passed. No total is computed, so callers get per-account Balance and BalanceRound
        /// values.
        /// </summary>
        public DataSet getRepAmountWithItAcList(MidReportHelperProperties midReportHelperProperties)
        {
            DataSet itAc = null;
            fillRepItAcList(midReportHelperProperties.repItemMastID, ref itAc, midReportHelperProperties.isRecursinveItem);
            fillRepItAcAmount(itAc, midReportHelperProperties.repItemMastID, midReportHelperProperties.toDate, null, null, midReportHelperProperties.roundVal, midReportHelperProperties.decimalRoundVal, midReportHelperProperties.extraFilterExpr);
            return itAc;
        }

        /// <summary>
        /// Appends to tempDs one row per account under repItemMastID, creating the dataset and its
        /// single table on first use so several calls can share one list. Account lines are copied,
        /// Report lines are resolved to other details and expanded with isRecurssive true, and rows
        /// of other source types add nothing.
        /// </summary>
        private void fillRepItAcList(String repItemMastID, ref DataSet tempDs, bool isRecurssive)
        {
            DataTable repItAc;
            if (tempDs == null)
            {
                tempDs = new DataSet();
                repItAc = new DataTable();
                repItAc.Columns.Add("AcActID", typeof(String));
                repItAc.Columns.Add("AcparentID", typeof(String));
                repItAc.Columns.Add("AcmastId", typeof(String));
                repItAc.Columns.Add("Account", typeof(String));
                repItAc.Columns.Add("AcHeadId", typeof(String));
                repItAc.Columns.Add("AcSubId", typeof(String));
                repItAc.Columns.Add("DrCr", typeof(short));
                repItAc.Columns.Add("BalSheet", typeof(short));
                repItAc.Columns.Add("CalcOperator", typeof(String));
                repItAc.Columns.Add("RepItemCalcOperator", typeof(String));
                repItAc.Columns.Add("RepItemDetID", typeof(String));
                repItAc.Columns.Add("RepItemMastID", typeof(String));
                repItAc.Columns.Add("HasSubAc", typeof(short));
                repItAc.Columns.Add("LinkSub", typeof(short));

                tempDs.Tables.Add(repItAc);
            }

            RepItemMast repItemMast = new RepItemMast();
            DataSet repItemDs = repItemMast.getRepItems(repItemMastID);
            DataRow myDr;

            foreach (DataRow repItem in repItemDs.Tables[0].Rows)
            {
                // A row is created for each item, but only the Account case adds it to the table.
                myDr = tempDs.Tables[0].NewRow();
                // Only a top-level pass records the line's identity, and recursive passes keep the
                // values of the line that led to them. A call that starts with isRecurssive true
                // uses whatever an earlier call on this instance left in the fields.
                if (!isRecurssive)
                {
                    strBaseRepItemCalcOperator = repItem["CalcOperator"].ToString();
                    strBaseRepItemDetID = repItem["RepItemDetID"].ToString();
                    strBaseRepItemMastID = repItemMastID;
                }

                // A null or non-numeric RepSourceType makes int.Parse throw FormatException.
                switch (int.Parse(repItem["RepSourceType"].ToString()))
                {
                    case (int)RepMast.RepSourceType.enumRepositorySourceType.Account:
                        myDr["AcACtId"] = repItem["AcActId"];
                        myDr["AcParentID"] = repItem["AcParentID"];
                        myDr["AcmastId"] = repItem["AcmastId"];
                        myDr["Account"] = repItem["Account"];
                        myDr["AcHeadId"] = repItem["AcHeadId"];
                        myDr["AcSubId"] = repItem["AcSubId"];
                        myDr["DrCr"] = repItem["DrCr"];
                        myDr["BalSheet"] = repItem["BalSheet"];
                        myDr["CalcOperator"] = repItem["CalcOperator"];
                        // The stamped values, not the item's own, tie this row to the top-level
                        // line; fillRepItAcAmount selects by them and setRepItAcTotAmount groups
                        // by them.
                        myDr["RepItemCalcOperator"] = strBaseRepItemCalcOperator;
                        myDr["RepItemDetID"] = strBaseRepItemDetID;
                        myDr["RepItemMastID"] = strBaseRepItemMastID;
                        myDr["HasSubAc"] = repItem["HasSubAc"];
                        myDr["LinkSub"] = repItem["LinkSub"];
                        tempDs.Tables[0].Rows.Add(myDr);
                        break;

                    case (int)RepMast.RepSourceType.enumRepositorySourceType.Report:

                        RepMast repMast = new RepMast();
                        // The referenced detail is looked up by id and its first row is used; if
                        // nothing matches, Rows[0] throws IndexOutOfRangeException.
                        DataSet repDetDs = repMast.getRepDetList("RepDetId ='" + repItem["CalcRepDetId"] + "'");
                        DataRow repDetDr = repDetDs.Tables[0].Rows[0];

                        // A detail with no item master of its own stands for a group. Every detail
                        // whose Pname starts with its Pname is expanded, and those without a
                        // master, including the group detail itself, are skipped.
                        if (repDetDr.IsNull("RepItemMastId"))
                        {
                            repDetDs = repMast.getRepDetList("Pname Like '" + repDetDr["Pname"] + "%'");
                            foreach (DataRow calcRepDetDr in repDetDs.Tables[0].Rows)
                            {
                                if (calcRepDetDr.IsNull("RepItemmastId"))
                                    continue;
                                fillRepItAcList(calcRepDetDr["RepItemmastId"].ToString(), ref tempDs, true);
                            }
                        }
                        else
                        {
                            fillRepItAcList(repDetDr["RepItemmastId"].ToString(), ref tempDs, true);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The list is created inside fillRepItAcList, so the result has its table even when no
        /// accounts are found.
        /// </summary>
        public DataSet getRepItAcList(String repItemMastID, bool isRecurssive)
        {
            DataSet repItemAcTmpDs = null;
            fillRepItAcList(repItemMastID, ref repItemAcTmpDs, isRecurssive);
            return repItemAcTmpDs;
        }

        /// <summary>
        /// Collects the account lists of every item master a report uses into one dataset. Grouping
        /// by RepItemMastId expands each master once even when several details share it. Details
        /// with no master are skipped, and if none qualify the result is null.
        /// </summary>
        public DataSet getRepItAcListByRepMastID(String repMastID)
        {
            DataSet repMastItDs = getRepItemListByReportMastID(repMastID);
            DataSetHelper ds = new DataSetHelper();

            DataTable repItSummaryDt = ds.SelectGroupByInto("RepItSummary", repMastItDs.Tables[0], "COUNT(RepItemMastId) CNT, RepItemMastId", null, "RepItemMastId");
            DataSet repItemAcListDs = null;
            foreach (DataRow repItemDr in repItSummaryDt.Rows)
            {
                if (repItemDr.IsNull("RepItemMastId") || repItemDr["RepItemMastId"].ToString() == String.Empty)
                    continue;
                fillRepItAcList(repItemDr["RepItemMastId"].ToString(), ref repItemAcListDs, false);
            }

            return repItemAcListDs;
        }

        /// <summary>
        /// Works like getRepItAcListByRepMastID for details chosen by a filter string, but without
        /// grouping. A master shared by several details is therefore expanded once per detail, and
        /// its accounts appear more than once.
        /// </summary>
        public DataSet getRepItAcListByFilterCondiString(String filterCondiString)
        {
            DataSet repMastItDs = getRepItemList(filterCondiString);

            DataSet repItemAcListDs = null;
            foreach (DataRow repItemDr in repMastItDs.Tables[0].Rows)
            {
                if (repItemDr.IsNull("RepItemMastId") || repItemDr["RepItemMastId"].ToString() == String.Empty)
                    continue;
                fillRepItAcList(repItemDr["RepItemMastId"].ToString(), ref repItemAcListDs, false);
            }
            return repItemAcListDs;
        }

        /// <summary>
        /// Overload that applies no extra filter to the balance table.
        /// </summary>
        private void fillRepItAcAmount(DataSet repItAcDs, String repItemMastID, String toDdate, DataTable acBalListTbl, String acBalFieldName, int roundVal, int decimalRoundVal)
        {
            fillRepItAcAmount(repItAcDs, repItemMastID, toDdate, acBalListTbl, acBalFieldName, roundVal, decimalRoundVal, null);
        }

        /// <summary>
        /// Writes Balance and BalanceRound on each row stamped with repItemMastID. With
        /// acBalListTbl, a plain account's balance is read from the first row matching AcmastId
        /// (and filterExpression, if given); without it, Account.getClbal is called up to toDdate.
        /// Sub-account rows are always read through SubAccount.getAcSubClbal.
        /// </summary>
        private void fillRepItAcAmount(DataSet repItAcDs, String repItemMastID, String toDdate, DataTable acBalListTbl, String acBalFieldName, int roundVal, int decimalRoundVal, String filterExpression)
        {
            toDdate = Utility.CleanDate(toDdate);
            // A null field name falls back to Amount, and the column must exist in acBalListTbl
            // when the table is used.
            acBalFieldName = (acBalFieldName == null) ? acBalFieldName = "Amount" : acBalFieldName = acBalFieldName;
            if (!repItAcDs.Tables[0].Columns.Contains("Balance"))
            {
                repItAcDs.Tables[0].Columns.Add("Balance", typeof(decimal));
            }
            if (!repItAcDs.Tables[0].Columns.Contains("BalanceRound"))
            {
                repItAcDs.Tables[0].Columns.Add("BalanceRound", typeof(decimal));
            }


            BusinessRules.SubAccount subAc = new BusinessRules.SubAccount();
            BusinessRules.Account ac = new BusinessRules.Account();
            DataRow[] rtnDrs;

            decimal subAcClbal;
            int repItemDrCr, balSheet;
            // Rows are chosen by the stamped top-level master id, so accounts reached through
            // nested lines are included.
            DataRow[] repItemMappedAcList = repItAcDs.Tables[0].Select("RepItemMastId ='" + repItemMastID + "'");
            if (repItemMappedAcList.Length > 0)
            {
                foreach (DataRow repAcDr in repItemMappedAcList)
                {

                    repItemDrCr = int.Parse(repAcDr["DrCr"].ToString());
                    balSheet = int.Parse(repAcDr["BalSheet"].ToString());
                    if (acBalListTbl == null)
                    {
                        if (repAcDr.IsNull("AcSubId"))
                        {
                            subAcClbal = ac.getClbal(repAcDr["AcmastId"].ToString(), toDdate, "#ALL", "#ALL");
                        }
                        else
                        {
                            // A sub-account row gets a balance only when its master account is its
                            // head account; otherwise it counts as 0.
                            if (repAcDr["AcmastId"].Equals(repAcDr["AcHeadId"]))
                            {
                                subAcClbal = subAc.getAcSubClbal(repAcDr["AcSubId"].ToString(), repAcDr["AcmastId"].ToString(), toDdate, "#ALL", "#ALL");
                            }
                            else
                            {
                                subAcClbal = 0;
                            }
                        }
                    }
                    else
                    {
                        if (repAcDr.IsNull("AcSubId"))
                        {
                            if (filterExpression == null)
                                rtnDrs = acBalListTbl.Select("AcmastId ='" + repAcDr["AcmastId"] + "'");
                            else
                                rtnDrs = acBalListTbl.Select("AcmastId ='" + repAcDr["AcmastId"] + "' AND " + filterExpression);

                            // No matching row counts as 0, while a DBNull field would make
                            // decimal.Parse throw FormatException.
                            if (rtnDrs.Length > 0)
                                subAcClbal = decimal.Parse(rtnDrs[0][acBalFieldName].ToString());
                            else
                                subAcClbal = 0;
                        }
                        else
                        {
                            if (repAcDr["AcmastId"].Equals(repAcDr["AcHeadId"]))
                            {
                                subAcClbal = subAc.getAcSubClbal(repAcDr["AcSubId"].ToString(), repAcDr["AcmastId"].ToString(), toDdate, "#ALL", "#ALL");
                            }
                            else
                            {
                                subAcClbal = 0;
                            }
                        }
                    }
                    // Sign rule by DrCr. A value of 1 negates the balance only for balance-sheet
                    // accounts (BalSheet 1), and 2 keeps it. Any other value, when a balance table
                    // is given, negates it if the accounts sharing its parent sum below zero:
                    // parent rows of 500 and -800 sum to -300, so a balance of 200 becomes -200.
                    switch (repItemDrCr)
                    {
                        case 1:
                            if (balSheet == 1)
                            {
                                subAcClbal = subAcClbal * -1;
                            }
                            break;
                        case 2:

                            break;
                        default:
                            if (acBalListTbl != null)
                            {
                                Object parAmount;
                                if (filterExpression == null)
                                    parAmount = acBalListTbl.Compute("SUM(" + acBalFieldName + ")", "AcParentId ='" + repAcDr["AcParentId"] + "'");
                                else
                                    parAmount = acBalListTbl.Compute("SUM(" + acBalFieldName + ")", "AcParentId ='" + repAcDr["AcParentId"] + "' AND " + filterExpression);
                                // Compute returns DBNull when no rows match, which counts as 0 and
                                // leaves the sign unchanged.
                                decimal parAmountInDecimal = (parAmount == DBNull.Value) ? 0 : decimal.Parse(parAmount.ToString());
                                if (parAmountInDecimal < 0)
                                {
                                    subAcClbal = subAcClbal * -1;
                                }
                            }
                            break;
                    }
                    repAcDr["Balance"] = subAcClbal;
                    // A zero balance skips the division, so a zero roundVal only matters for
                    // nonzero balances, where decimal division by zero throws.
                    if (subAcClbal == 0)
                    {
                        repAcDr["BalanceRound"] = 0;
                    }
                    else
                    {
                        // Scales by roundVal, then rounds to decimalRoundVal places with
                        // Math.Round's default banker's rounding. For example, 1234567.89 with
                        // roundVal 1000 and 2 places gives 1234.57.
                        repAcDr["BalanceRound"] = Math.Round(((decimal)subAcClbal / roundVal), decimalRoundVal);
                    }
                }
            }
        }

        /// <summary>
        /// Folds the account rows of repItemMastID into amount and amountRound. Balance and
        /// BalanceRound are folded separately, so the rounded total is a combination of rounded
        /// parts, not a rounding of the total.
        /// </summary>
        private void setRepItAcTotAmount(DataSet repItAcBalDs, String repItemMastID, ref decimal amount, ref decimal amountRound)
        {
            DataRow[] repItAcBalDrs = repItAcBalDs.Tables[0].Select("RepItemMastId ='" + repItemMastID + "'");

            // A single row is taken as the total as it stands, with neither its row operator nor
            // the line operator applied.
            if (repItAcBalDrs.Length == 1)
            {
                amount = ((repItAcBalDrs[0].IsNull("Balance")) ? 0 : decimal.Parse(repItAcBalDrs[0]["Balance"].ToString()));
                amountRound = ((repItAcBalDrs[0].IsNull("BalanceRound")) ? 0 : decimal.Parse(repItAcBalDrs[0]["BalanceRound"].ToString()));
                return;
            }
            decimal finalAmt;
            decimal finalAmtInRound;
            decimal totAmt;
            decimal totAmtRound;
            decimal amt;
            decimal amtRound;
            string arithCalcString;

            finalAmt = 0;
            finalAmtInRound = 0;
            DataSetHelper ds = new DataSetHelper();
            // Groups the item's rows by detail to get one row per top-level line with its stamped
            // operator; the summed Balance column is not read below.
            DataTable repDetSummaryDt = ds.SelectGroupByInto("repItAcSummary", repItAcBalDs.Tables[0], "RepItemDetID,RepItemCalcOperator,SUM(Balance) Balance", "RepItemMastId ='" + repItemMastID + "'", "RepItemDetID");
            DataRow[] repItAcDrs;
            DataSet repItemDs = new RepItemMast().getRepItems(repItemMastID);
            foreach (DataRow repDetDr in repDetSummaryDt.Rows)
            {
                // Selects by detail id alone over the whole table, not only the rows of
                // repItemMastID.
                repItAcDrs = repItAcBalDs.Tables[0].Select("RepItemDetId ='" + repDetDr["RepItemDetId"] + "'");
                totAmt = 0;
                totAmtRound = 0;
                foreach (DataRow repItAcDr in repItAcDrs)
                {
                    amt = ((repItAcDr.IsNull("Balance")) ? 0 : decimal.Parse(repItAcDr["Balance"].ToString()));
                    // Applies each row's CalcOperator to the running total as text, starting from
                    // 0: rows of +100 and -30 give 0+100 = 100, then 100-30 = 70. InvariantCulture
                    // keeps the decimal separator a dot for the XPath parser.
                    arithCalcString = totAmt.ToString(CultureInfo.InvariantCulture) + repItAcDr["CalcOperator"].ToString() + amt.ToString(CultureInfo.InvariantCulture);
                    totAmt = (decimal)Evaluate(arithCalcString);
                    amtRound = ((repItAcDr.IsNull("BalanceRound")) ? 0 : decimal.Parse(repItAcDr["BalanceRound"].ToString()));
                    arithCalcString = totAmtRound.ToString(CultureInfo.InvariantCulture) + repItAcDr["CalcOperator"].ToString() + amtRound.ToString(CultureInfo.InvariantCulture);
                    totAmtRound = (decimal)Evaluate(arithCalcString);
                }

                // The line's operator is applied when the detail has more than one row, or takes
                // the accounts of another line. An account line is added, as its own operator was
                // applied to its row above.
                if (repItAcDrs.Length > 1 || repItemDs.Tables[0].Select("RepItemDetID ='" + repDetDr["RepItemDetId"] + "' AND RepSourceType = "
                    + (int)RepMast.RepSourceType.enumRepositorySourceType.Report).Length > 0)
                {
                    // Continuing the example, a line operator of - turns finalAmt into 0-70 = -70.
                    arithCalcString = finalAmt.ToString(CultureInfo.InvariantCulture) + repDetDr["RepItemCalcOperator"].ToString() + totAmt.ToString(CultureInfo.InvariantCulture);
                    finalAmt = (decimal)Evaluate(arithCalcString);
                    arithCalcString = finalAmtInRound.ToString(CultureInfo.InvariantCulture) + repDetDr["RepItemCalcOperator"].ToString() + totAmtRound.ToString(CultureInfo.InvariantCulture);
                    finalAmtInRound = (decimal)Evaluate(arithCalcString);
                }
                else
                {
                    finalAmt += totAmt;
                    finalAmtInRound += totAmtRound;
                }
            }
            amount = finalAmt;
            amountRound = finalAmtInRound;
        }

        /// <summary>
        /// Evaluates an arithmetic string as an XPath 1.0 number() over an empty document. Spaces
        /// go around +, - and * so a minus is read as an operator, and / and % become XPath's div
        /// and mod. The result passes through double, keeping about 15 to 17 significant digits.
        /// Bad syntax throws XPathException, and a NaN or infinite result makes the callers'
        /// decimal cast throw OverflowException.
        /// </summary>
        private double Evaluate(string expression)
        {
            return (double)new XPathDocument(new StringReader("<r/>")).CreateNavigator().
                Evaluate(string.Format("number({0})", new Regex(@"([\+\-\*])").
                Replace(expression, " ${1} ").Replace("/", " div ").Replace("%", " mod ")));
        }

        /// <summary>
        /// Get RepItemListByReportMast.
        /// </summary>
        public DataSet getRepItemListByReportMastID(String strRepMastID)
        {
            // Loads the report's detail rows and adds empty Bal and BalRound columns;
            // getRepItAcListByRepMastID reads only RepItemMastId from the result.
            RepMast rep = new RepMast();
            DataSet repMastIt = rep.getRepDetListByRepMastID(strRepMastID);
            repMastIt.Tables[0].Columns.Add("Bal", typeof(decimal));
            repMastIt.Tables[0].Columns.Add("BalRound", typeof(decimal));
            return repMastIt;
        }

        /// <summary>
        /// Get RepItemList.
        /// </summary>
        public DataSet getRepItemList(String filterString)
        {
            // The filter expression is passed unchanged to RepMast.getRepDetList, and the same two
            // empty columns are added.
            RepMast rep = new RepMast();
            DataSet repMastIt = rep.getRepDetList(filterString);
            repMastIt.Tables[0].Columns.Add("Bal", typeof(decimal));
            repMastIt.Tables[0].Columns.Add("BalRound", typeof(decimal));
            return repMastIt;
        }

    }
}
