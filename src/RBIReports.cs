/*
 * Builds regulatory report datasets from ledger balances: Form IX and a monetary-aggregates
 * summary derived from it, a Form IX annexure, a three-column fortnightly form, daily CRR and LRR
 * required-versus-actual tables, a daily cash position, and a deposit listing bucketed by amount
 * slab. Most methods load a template of report rows from MidReportHelper, take trial balances
 * through getAcBalanceList, and pass each row's item master ID with a balance table to
 * setRepAmount, which returns a raw and a rounded amount by reference. Fortnight dates come from
 * getAltFriList, which steps in 14-day intervals from a fixed base date and gives each fortnight a
 * reporting date, a start date and a date 28 days earlier whose balances drive the required
 * amounts. Template rows are filled in order, and a row that reads another row sees whatever that
 * row holds at that moment, so the template order is part of each calculation.
 */
using System;
using System.Data;
using Common;
using SmUtils;
using DataAccess;
using BusinessRules;
using Loan;
using Deposit;
using Share;

namespace Mid
{
    /// <summary>
    /// Declares no fields. Each public method creates its own configuration, helper and business
    /// objects, so calls share no state and can be made in any order.
    /// </summary>
    public class RBIReports
    {
        #region RBI Forms

        #region Form IX

        /// <summary>
        /// On Top of Form IX
        /// </summary>
        /// <param name="asonDate"></param>
        /// <param name="olAmount">OL Interest - 76</param>
        /// <param name="profitAmount">Profit of the year 79</param>
        /// <returns></returns>
        public DataSet getFormIX(string asonDate,  decimal olAmount, decimal profitAmount, string strLocId, string yrStartDt, string bookBeginDT)
        {
            // Passing an empty report master ID keeps isOwnCreation true in the full builder.
            // Every special row is then computed: the profit and loss rows, the interim profit
            // subtotals and the loan DCB rows.
            return getFormIX(asonDate,string.Empty, olAmount, profitAmount, strLocId, yrStartDt, bookBeginDT);
        }

        /// <summary>
        /// Delegates with an empty report master ID and zero OL and profit amounts. The result is
        /// the public overload's result with both amounts at zero, so the profit rows always fall
        /// back to ledger and net-profit figures and the OL row gets no override.
        /// </summary>
        private DataSet getFormIX(string asonDate,   string repMastID, string strLocID, string yrStartDt, string bookBeginDT)
        {
            return getFormIX(asonDate, string.Empty, 0, 0, strLocID, yrStartDt, bookBeginDT);
        }
        
        /// <summary>
        /// Fills the "#REPMT1" template in place and returns it. Each row is reset to zero, then
        /// filled either by a hand-written case keyed on RepDetId or, in the default case, by
        /// setRepAmount over the trial balance at the as-on date. A running subtotal feeds the
        /// interim profit rows, and a later split moves society deposits from "#REPDT57" into
        /// "#REPDT56". Passing "#REPNM20" turns off the special cases and the subtotal.
        /// </summary>
        private DataSet getFormIX
            (
                string asonDate,
                string repMastID,
                decimal olAmount,
                decimal profitAmount,
                string strLocid,
                string yrStartDt,
                string bookBeginDT
            )
        {
            ConfigMast configMast = new ConfigMast();
            // Every rounded figure in this method is Bal divided by this configured divisor and
            // rounded to the configured number of places. For example, with a divisor of 1000 and
            // 2 places, a Bal of 1,234,567 becomes 1234.57.
            int confRoundVal = (int)configMast.getConfigNByID("#CM481");
            int confDecimalRoundVal = (int)configMast.getConfigNByID("#CM701");

            bool isOwnCreation = true;
            // getMonetaryAggregates passes this ID. The rows handled by the special cases then
            // keep their zero reset values, and the running subtotal is not accumulated.
            if (repMastID == "#REPNM20")
            {
                isOwnCreation = false;
            }

            MidReportHelper rh = new MidReportHelper();
            // The template dataset is also the result. Later lookups use its RepDetId,
            // RepItemMastId, Bal, BalRound and ParentId columns, and Select on RepDetId is used to
            // reach other rows of the same table.
            DataSet ds_Out = rh.getRepItemListByReportMastID("#REPMT1");
            string asOnDt = Utility.CleanDate(asonDate);

            // This is one trial balance as at the as-on date. The profit cases read it through its
            // ACMASTID and AMOUNT columns, and the default case hands it to setRepAmount as the
            // source table for every row.
            DataSet acBalDs = getAcBalanceList(asOnDt);  
            // One properties object serves every row. The default case overwrites repItemMastID,
            // sourceAcBalTbl and toDate before each setRepAmount call, so no value from an earlier
            // row carries over.
            MidReportHelperProperties mrhp = new MidReportHelperProperties();
            mrhp.roundVal = confRoundVal;
            mrhp.decimalRoundVal = confDecimalRoundVal;
            decimal bal; decimal balRound;
            string r;
            object obj;
            // Set only by the "#REPDT139" case and read by "#REPDT140" and "#REPDT143". Those two
            // rows see the DCB result only if "#REPDT139" comes earlier in the template. Otherwise
            // "#REPDT140" stays zero and "#REPDT143" is set to zero.
            DataSet subDetDs = null;
            DataSet ds;
            RepItemMast repItemMastObj = new RepItemMast();
            DataRow[] drs;
            FinalAc finalAcObj = new FinalAc();
            decimal netProfit;
            // Running sum of Bal and BalRound over rows processed since the start or since the
            // last "#REPDT160", leaving out "#REPDT78". "#REPDT160" and "#REPDT161" display these
            // sums.
            decimal resBal_Internal = 0;
            decimal resBalRound_Internal = 0;
            foreach (DataRow dr in ds_Out.Tables[0].Rows)
            {
                // Reset first, so rows that break out early when isOwnCreation is false, and rows
                // with no computation, are output as zero rather than any value stored in the
                // template.
                dr["Bal"] = 0;
                dr["BalRound"] = 0;

                r = dr["RepDetId"].ToString();

                switch (r)
                {

                    // Fills only when the year shows a profit. A positive profitAmount from the
                    // caller is used as is. Otherwise the P&L account's trial balance is added to
                    // FinalAc.NP for the span from year start to the as-on date. For example, a
                    // P&L balance of 1,000 and an NP of 4,000 give 5,000 here, and "#REPDT152"
                    // stays zero.
                    case "#REPDT79":
                        if (isOwnCreation==false)
                            break;
                        if (profitAmount > 0)
                        {
                            bal = profitAmount;
                        }
                        else
                        {
                            obj = acBalDs.Tables[0].Compute("SUM(AMOUNT)", "ACMASTID ='#ACMASPANDLAC'");
                            // Compute returns DBNull when no trial-balance row matches the filter,
                            // so the P&L balance counts as zero in that case.
                            bal = (obj == DBNull.Value) ? 0 : decimal.Parse(obj.ToString());

                            netProfit = finalAcObj.NP(yrStartDt, asOnDt.ToString(), "#ALL", "#ALL", 0);
                            bal += netProfit;
                        }
                        if (bal > 0)
                        {
                            dr["Bal"] = bal;
                            if (bal != 0)
                            {
                                balRound = bal / confRoundVal;
                                dr["BalRound"] = Math.Round(balRound, confDecimalRoundVal);
                            }

                        }
                        break;

                    // Mirror of the profit row. A negative profitAmount is used directly, and
                    // otherwise the same ledger-plus-NP figure is computed. The row is filled only
                    // when the result is below zero, so exactly one of "#REPDT79" and "#REPDT152"
                    // can be non-zero for a ledger-derived figure.
                    case "#REPDT152":
                        if (isOwnCreation == false)
                            break;
                        if (profitAmount < 0)
                        {
                            bal = profitAmount;
                        }
                        else
                        {
                            obj = acBalDs.Tables[0].Compute("SUM(AMOUNT)", "ACMASTID ='#ACMASPANDLAC'");
                            bal = (obj == DBNull.Value) ? 0 : decimal.Parse(obj.ToString());
                            netProfit=finalAcObj.NP(yrStartDt, asOnDt.ToString(), "#ALL", "#ALL", 0);
                            bal+=netProfit;
                        }

                        if (bal < 0)
                        {
                            dr["Bal"] = bal;
                            if (bal != 0)
                            {
                                balRound = bal / confRoundVal;
                                dr["BalRound"] = Math.Round(balRound, confDecimalRoundVal);
                            }

                        }
                        break;
                    // Shows the running subtotal as it stands before this row. After the row is
                    // processed, the subtotal adds this value and is then reset to zero, so the
                    // next subtotal counts only rows after this one.
                    case "#REPDT160"://Interim Profit
                        if (isOwnCreation == false)
                            break;
                        dr["Bal"] = resBal_Internal;
                        dr["BalRound"] = resBalRound_Internal;
                        break;
                    // Shows the subtotal of rows between "#REPDT160" and here. When config
                    // "#CM572" is 1, this row shows "#REPDT160"'s figure instead, and the gap is
                    // taken from "#REPDT150". Both of those rows must exist in the template, since
                    // element 0 of each Select result is read directly.
                    case "#REPDT161":
                        if (isOwnCreation == false)
                            break;
                        bal = resBal_Internal; balRound = resBalRound_Internal;
                        if ((int)configMast.getConfigNByID("#CM572") == 1)
                        {
                            drs = ds_Out.Tables[0].Select("RepDetId ='#REPDT160'");
                            decimal interimProfitOB = decimal.Parse(drs[0]["Bal"].ToString());
                            decimal interimProfitOBRound = decimal.Parse(drs[0]["BalRound"].ToString());

                            // Example: #REPDT160 holds 500 and the later subtotal is 450. The
                            // difference of 50 is taken from #REPDT150, and this row shows 500.
                            decimal interimProfitDiff = interimProfitOB - bal;
                            decimal interimProfitDiffRound = interimProfitOBRound - balRound;

                            drs = ds_Out.Tables[0].Select("RepDetId ='#REPDT150'");
                            decimal surplusOB = decimal.Parse(drs[0]["Bal"].ToString());
                            decimal surplusOBRound = decimal.Parse(drs[0]["BalRound"].ToString());

                            // The "#REPDT150" adjustment happens after that row has already been
                            // added to the running subtotal, so the subtotal keeps its unadjusted
                            // value.
                            surplusOB -= interimProfitDiff;
                            surplusOBRound -= interimProfitDiffRound;

                            drs[0]["Bal"] = surplusOB;
                            drs[0]["BalRound"] = surplusOBRound;
                            dr["Bal"] = interimProfitOB;
                            dr["BalRound"] = interimProfitOBRound;

                        }
                        else
                        {
                            dr["Bal"] = bal;
                            dr["BalRound"] = balRound;
                        }
                        
                        break;
                    // When config "#CM484" is 1, this case collects the account IDs linked to the
                    // row's item master and runs the loan DCB report for loans under those parent
                    // accounts, from year start to the as-on date. The row itself stays zero, and
                    // the DCB result is kept for the two rows that follow.
                    case "#REPDT139":
                        if (isOwnCreation == false)
                            break;
                        if ((int)configMast.getConfigNByID("#CM484") == 1)
                        {
                            ds = repItemMastObj.getRepItems(dr["RepItemMastId"].ToString());
                            string lnItAcString = BusinessHelper.getInListString(ds.Tables[0], "AcmastId");
                            // The DCB call is skipped when no list string is produced, and
                            // subDetDs then stays null.
                            if (lnItAcString != null)
                            {
                                lnItAcString = "LoanViewAll.AcParentID IN(" + lnItAcString + ")";
                                LnStatusConfig lnStatusConfig = new LnStatusConfig();
                                lnStatusConfig.lnStatusUpToDate = asOnDt;
                                LnDcB lnDcb = new LnDcB();
                                subDetDs = lnDcb.getDCB(lnItAcString, yrStartDt, asOnDt, "1=1", null, lnStatusConfig,
                                    strLocid, yrStartDt, bookBeginDT);
                            }
                        }
                        break;
                    case "#REPDT140":
                        if (isOwnCreation == false)
                            break;
                        // Total overdue across every loan returned by the DCB report.
                        if (subDetDs != null)
                        {
                            // If the DCB result had no rows, Compute returns DBNull, which is
                            // taken as 0.
                            obj = subDetDs.Tables[0].Compute("SUM(TOTOD)", null);
                            bal = (obj == DBNull.Value) ? 0 : decimal.Parse(obj.ToString());
                            dr["Bal"] = bal;
                            if (bal != 0)
                            {
                                balRound = bal / confRoundVal;
                                dr["BalRound"] = Math.Round(balRound, confDecimalRoundVal);
                            }

                        }
                        break;
                    // These rows, and "#REPDT144" below, are not computed and keep the zero
                    // written at the start of the loop.
                    case "#REPDT141":
                    case "#REPDT142":
                        //Provision Towards Substandard Assets
                        break;
                    // Sums the DCB balance of loans whose LnPriorityType is 0. With no DCB result,
                    // the row is set to zero.
                    case "#REPDT143":
                        if (isOwnCreation == false)
                            break;
                        if (subDetDs != null)
                        {
                            obj = subDetDs.Tables[0].Compute("SUM(BAL)", "LnPriorityType=0");
                            bal = (obj == DBNull.Value) ? 0 : decimal.Parse(obj.ToString());
                        }
                        else
                        {
                            bal = 0;
                        }
                        dr["Bal"] = bal;
                        if (bal != 0)
                        {
                            balRound = bal / confRoundVal;
                            dr["BalRound"] = Math.Round(balRound, confDecimalRoundVal);
                        }
                        break;
                    case "#REPDT144":
                        //Provision Towards Investment Depreciation Fund
                        break;
                    // Rows with no item master, such as headings, go straight to the next row
                    // through continue. That skips both the running subtotal and the "#REPDT57"
                    // split below for that row.
                    default:
                        if (dr.IsNull("RepItemMastId"))
                        {
                            continue;
                        }
                        if (dr["RepItemMastId"].ToString() == string.Empty)
                        {
                            continue;
                        }
                        bal = 0;balRound = 0;
                                               
                        mrhp.repItemMastID = dr["RepItemMastId"].ToString();
                        mrhp.sourceAcBalTbl = acBalDs.Tables[0];
                        mrhp.toDate = asOnDt;
                        // setRepAmount computes the row's amount and its rounded form from the
                        // trial balance for the accounts of this item master. Both outputs start
                        // at zero.
                        rh.setRepAmount(mrhp, ref bal, ref balRound);
                        // "#REPDT76" takes the caller's OL amount only when the ledger gives zero.
                        // For example, with olAmount 25,000, a divisor of 1000 and 2 places, Bal
                        // is 25,000 and BalRound is 25.00.
                        if (r == "#REPDT76")
                        {
                            if (bal == 0)
                            {
                                if (olAmount != 0)
                                {
                                    bal = olAmount;
                                    balRound = Math.Round(olAmount / confRoundVal, confDecimalRoundVal);
                                }
                            }
                            
                        }
                        // These two rows are reported as magnitudes. A ledger figure of -3,000
                        // shows as 3,000, and the rounded figure is flipped the same way.
                        if((r=="#REPDT77")
                            ||(r=="#REPDT148"))
                        {
                            if (bal < 0)
                            {
                                bal *= -1;
                                balRound *= -1;
                            }
                        }
                        dr["Bal"] = bal;
                        dr["BalRound"] = balRound;
                        break;

                }
                // Accumulation happens after the switch, so it uses the value this row just
                // received. For example, rows of 100 and 200 before "#REPDT160" make that row show
                // 300. The subtotal then becomes 600 and is cleared, so "#REPDT161" starts
                // counting from zero.
                if (isOwnCreation)
                {
                    if (r != "#REPDT78")
                    {
                        resBal_Internal += decimal.Parse(dr["Bal"].ToString());
                        resBalRound_Internal += decimal.Parse(dr["BalRound"].ToString());
                        if (r == "#REPDT160")
                        {
                            resBal_Internal = 0;
                            resBalRound_Internal = 0;
                        }
                    }
                    
                }
                // When config "#CM702" is 1, this step sums deposits of organisation type
                // "#SOCIETIES" under the row's accounts and, if positive, moves that amount from
                // "#REPDT57" into "#REPDT56". For example, 10,000 with 3,000 from societies gives
                // 7,000 and 3,000. This runs even when isOwnCreation is false.
                if (r == "#REPDT57")
                {
                    //Individual
                    if ((int)configMast.getConfigNByID("#CM702") == 1)
                    {
                        // The split runs after the subtotal step, so the running subtotal has
                        // already taken "#REPDT57"'s full value.
                        ds = repItemMastObj.getRepItems(dr["RepItemMastId"].ToString());
                        string inItAcString = null;
                        inItAcString = BusinessHelper.getInListString(ds.Tables[0], "AcmastId");
                        if (inItAcString != null)
                        {
                            inItAcString = "DepositViewAll.AcParentID IN(" + inItAcString + ") AND DepositViewAll.OrgTypeId ='#SOCIETIES'";
                            DpStatus dpStatus = new DpStatus();
                            ds = dpStatus.getDepositMastStatusByCondi(inItAcString, "#ALL",
                                asonDate, null, false,yrStartDt);
                            if (ds != null)
                            {
                                if (ds.Tables[0].Rows.Count > 0)
                                {
                                    // The Rows.Count check avoids the DBNull that Compute returns
                                    // for an empty table. The direct cast needs the BAL column to
                                    // hold decimals.
                                    bal = (decimal)ds.Tables[0].Compute("SUM(BAL)", null);
                                    if (bal > 0)
                                    {

                                        // This write to "#REPDT56" lasts only if that row comes
                                        // before "#REPDT57" in the template. A later "#REPDT56"
                                        // would be reset and recomputed when the loop reaches it.
                                        drs = ds_Out.Tables[0].Select("RepDetId ='#REPDT56'");
                                        drs[0]["Bal"] = bal;
                                        balRound = bal / confRoundVal;
                                        drs[0]["BalRound"] = Math.Round(balRound, confDecimalRoundVal);
                                        drs = ds_Out.Tables[0].Select("RepDetId ='#REPDT57'");
                                        bal = (decimal.Parse(drs[0]["Bal"].ToString()) - bal);
                                        drs[0]["Bal"] = bal;
                                        balRound = bal / confRoundVal;
                                        drs[0]["BalRound"] = Math.Round(balRound, confDecimalRoundVal);
                                    }
                                }
                            }
                        }
                    }
                }

            }
            return ds_Out;
        }

        /// <summary>
        /// Builds a fixed summary from Form IX figures. The Form IX run uses "#REPNM20", so the
        /// special-case rows and the subtotal are left out. Clone copies only the schema, and rows
        /// "#1" to "#51" are appended in print order by setMonetaryRows. Heading rows start at
        /// zero, and some are filled in afterwards through Select on the output table.
        /// </summary>
        public DataSet  getMonetaryAggregates(string asondate, decimal olAmount, decimal profitAmount, string strLocID, string yrStartDt, string bookBeginDT)
        {
            DataSet ds =  getFormIX(asondate,"#REPNM20",olAmount,profitAmount,strLocID,yrStartDt,bookBeginDT);
            // The output shares the Form IX columns, so setMonetaryRows can write repdetid,
            // description, isBold, printOrder, bal, balRound and ParentId, and headings can be
            // found later by RepDetId.
            DataSet output = ds.Clone();

            //-------------------------------
            //Liabilities-01
            //-------------------------------
            setMonetaryRows(output, "#1", "Liabilities", 1, 1, 0, 0, "#1");
            //-------------------------------
            //Capital Account-02
            //-------------------------------
            setMonetaryRows(output, "#2", "1.Capital Account", 1, 2, 0, 0, "#2");


            // Share capital is the sum of every Form IX row whose ParentId is "#REPDT2". Compute
            // gives DBNull when no such rows exist, and that is read as zero.
            object obj = ds.Tables[0].Compute("SUM(BAL)", "ParentId ='#REPDT2'");
            decimal bal = (obj == DBNull.Value) ? 0 : decimal.Parse(obj.ToString());
            obj = ds.Tables[0].Compute("SUM(BALROUND)", "ParentId ='#REPDT2'");
            decimal balRound = (obj == DBNull.Value) ? 0 : decimal.Parse(obj.ToString());
            //-------------------------------
            //Share Capital-03
            //-----------------------------
            setMonetaryRows(output, "#3", "  a)Share Capital", 0, 3, bal, balRound, "#2");
            // finalBal holds the subtotal of the current section, and tFinalBal, introduced below,
            // holds the running total across a group of sections. Each is reset at the start of
            // the part it totals.
            decimal finalBal = bal;
            decimal finalBalRound = balRound;
            // Reserves add the children of two Form IX headings in one Compute call.
            obj = ds.Tables[0].Compute("SUM(BAL)", "ParentId IN('#REPDT7','#REPDT14')");
            bal = (obj == DBNull.Value) ? 0 : decimal.Parse(obj.ToString());
            obj = ds.Tables[0].Compute("SUM(BALROUND)", "ParentId IN('#REPDT7','#REPDT14')");
            balRound = (obj == DBNull.Value) ? 0 : decimal.Parse(obj.ToString());
            
            setMonetaryRows(output, "#4", "  b)Reserves", 0, 4, bal, balRound, "#2");
            finalBal+=bal;
            finalBalRound+=balRound;
            setMonetaryRows(output, "#5", "Total(a + b)", 0, 5, finalBal, finalBalRound, "#2");
            //-------------------------------
            //Demand Liabilities-06
            //-------------------------------
            setMonetaryRows(output, "#6", "2.Demand Liabilities", 1, 6, 0, 0, "#6");
            //Demand
            setMonetaryRows(output, "#7", "  i) Current Deposits", 0, 7, 0, 0, "#6");
            // Each Select reads element 0 directly, so the named Form IX row must exist. A DBNull
            // Bal or BalRound counts as zero.
            DataRow[] drs = ds.Tables[0].Select("RepDetId ='#REPDT31'", null);
            bal = (drs[0].IsNull("Bal")) ? 0 : decimal.Parse(drs[0]["Bal"].ToString());
            balRound = (drs[0].IsNull("BalRound")) ? 0 : decimal.Parse(drs[0]["BalRound"].ToString());
            finalBal = bal; 
            finalBalRound = balRound;
            setMonetaryRows(output, "#8", "      a)Co-operative Societies other than Co-operative Banks", 0, 8, bal, balRound, "#6");
            drs = ds.Tables[0].Select("RepDetId ='#REPDT32'", null);
            bal = (drs[0].IsNull("Bal")) ? 0 : decimal.Parse(drs[0]["Bal"].ToString());
            balRound = (drs[0].IsNull("BalRound")) ? 0 : decimal.Parse(drs[0]["BalRound"].ToString());
            setMonetaryRows(output, "#9", "      b)Individuals,Firms etc", 0, 9, bal, balRound, "#6");
            finalBal += bal;
            finalBalRound += balRound;
            // The heading row "#7" was added with zero and now takes the sum of its two child
            // rows.
            drs = output.Tables[0].Select("RepDetId ='#7'");
            drs[0]["Bal"] = finalBal;
            drs[0]["BalRound"] = finalBalRound;
            // Starts the demand-liabilities total with current deposits. Savings deposits are
            // added next. For example, current deposits of 2,000 and 3,000 plus savings of 4,000
            // and 6,000 make "#13" show 15,000.
            decimal tFinalBal=finalBal;
            decimal tFinalBalRound=finalBalRound;
            //Savings  deposit
            setMonetaryRows(output, "#10", "  ii) Saving Deposits(Demand Liabilities)", 0, 10, 0, 0, "#10");
            drs = ds.Tables[0].Select("RepDetId ='#REPDT37'", null);
            bal = (drs[0].IsNull("Bal")) ? 0 : decimal.Parse(drs[0]["Bal"].ToString());
            balRound = (drs[0].IsNull("BalRound")) ? 0 : decimal.Parse(drs[0]["BalRound"].ToString());
            finalBal = bal;
            finalBalRound = balRound;;
            setMonetaryRows(output, "#11", "      a)Co-operative Societies other than Co-operative Banks", 0, 11, bal, balRound, "#10");
            drs = ds.Tables[0].Select("RepDetId ='#REPDT38'", null);
            bal = (drs[0].IsNull("Bal")) ? 0 : decimal.Parse(drs[0]["Bal"].ToString());
            balRound = (drs[0].IsNull("BalRound")) ? 0 : decimal.Parse(drs[0]["BalRound"].ToString());
            setMonetaryRows(output, "#12", "      b)Individuals,Firms etc", 0, 12, bal, balRound, "#10");
            finalBal += bal;
            finalBalRound += balRound;
            drs = output.Tables[0].Select("RepDetId ='#10'");
            drs[0]["Bal"] = finalBal;
            drs[0]["BalRound"] = finalBalRound;
            tFinalBal += finalBal;
            tFinalBalRound  += finalBalRound;

            setMonetaryRows(output, "#13", "Total(Demand Liabilities)", 1, 13, tFinalBal, tFinalBalRound, "#10");
            //-------------------------------
            //Time  Liabilities-14
            //-------------------------------
            setMonetaryRows(output, "#14", "3.Time Liabilities", 1, 14, 0, 0, "#14");
            setMonetaryRows(output, "#15", " i)Fixed Deposits", 0, 15, 0, 0, "#14");
            // These are "#REPDT56" and "#REPDT57" after any society split that Form IX applied.
            drs = ds.Tables[0].Select("RepDetId ='#REPDT56'", null);
            bal = (drs[0].IsNull("Bal")) ? 0 : decimal.Parse(drs[0]["Bal"].ToString());
            balRound = (drs[0].IsNull("BalRound")) ? 0 : decimal.Parse(drs[0]["BalRound"].ToString());
            setMonetaryRows(output, "#16", "      a)Co-operative Societies other than Co-operative Banks", 0, 16, bal, balRound, "#14");
            finalBal = bal;
            finalBalRound = balRound;
            drs = ds.Tables[0].Select("RepDetId ='#REPDT57'", null);
            bal = (drs[0].IsNull("Bal")) ? 0 : decimal.Parse(drs[0]["Bal"].ToString());
            balRound = (drs[0].IsNull("BalRound")) ? 0 : decimal.Parse(drs[0]["BalRound"].ToString());
            setMonetaryRows(output, "#17", "      b)Inviduals,Firms etc", 0, 17, bal, balRound, "#14");

            finalBal += bal;
            finalBalRound += balRound;
            drs = output.Tables[0].Select("RepDetId='#15'");

            drs[0]["Bal"] = finalBal;
            drs[0]["BalRound"] = finalBalRound;
            // The time-liabilities total restarts here from the fixed-deposit subtotal. The
            // demand-liabilities total has already been written to "#13".
            tFinalBal = finalBal;
            tFinalBalRound = finalBalRound;

            // Heading for the period-slab rows. It keeps zero values.
            setMonetaryRows(output, "#18", " Total(a + b) of which", 0, 18, 0, 0, "#18");
            RepItemMast repItMast = new RepItemMast();

            // Account IDs are read from repitemdet for item masters "#44" and "#45", filtered on R
            // = 0 and T = 0. These accounts limit the deposit query below.
            DataSet itAcIdDs =  repItMast.getByCommandString("SELECT Acmastid FROM repitemdet WHERE repitemmastid IN('#44','#45') AND R = 0 AND T = 0");
            PrdSlabTr ps=new PrdSlabTr();
            // The top period slab found for "#DPSTATUSPRD3" as of the date decides both how
            // deposits are grouped and which slabs become output rows.
            string topPrdSlbActId=ps.getTopPrdSlabTrID("#DPSTATUSPRD3",asondate);
            string inStr = "DepositViewAll.AcParentId IN("+BusinessHelper.getInListString(itAcIdDs.Tables[0],"AcmastId")+")";
            DpStatus dpStatusObj = new DpStatus();
             
            // Deposit balances grouped by period slab, limited to non-zero ledger balances. Each
            // row's PRDSLABID matches a PrdSlabTrDetID from getPrdSlabs.
            DataSet dpStatusTotDs= dpStatusObj.getPeriodWiseDpStatusByCondi(inStr, "LEDGBALANCE.BAL<>0",asondate, null,topPrdSlbActId,yrStartDt);
            ConfigMast cfObj = new ConfigMast();
            int confRoundVal = (int)cfObj.getConfigNByID("#CM481");
            int confDecimalRoundVal = (int)cfObj.getConfigNByID("#CM701");

            DataSet prdSlabDs = ps.getPrdSlabs(topPrdSlbActId);
            // Slab rows are numbered from "#19" upward, one per slab. Their IDs stay clear of the
            // fixed "#30" row only while there are at most eleven slabs.
            int i = 18;

           
            finalBal=0;finalBalRound=0;
            foreach (DataRow dr in prdSlabDs.Tables[0].Rows)
            {
                 
                i++;
                bal = 0;balRound = 0;
                // A slab with no deposits gets DBNull from Compute and is output as a zero row.
                // BalRound is computed only for a non-zero sum.
                obj = dpStatusTotDs.Tables[0].Compute("SUM(BAL)", "PRDSLABID ='" + dr["PrdSlabTrDetID"] + "'");
                bal = (obj == DBNull.Value) ? 0 : decimal.Parse(obj.ToString());
                if (bal != 0)
                {
                    balRound = Math.Round((bal / confRoundVal), confDecimalRoundVal);

                }
                setMonetaryRows(output, "#" + i.ToString(), "     c)" + dr["NAME"], 0, i, bal, balRound, "#18");

                finalBal += bal;
                finalBalRound += balRound;
            }

            //Savings Deposit-->Time Liabilities - 19
            setMonetaryRows(output, "#30", "  ii)Savings Deposits(Time Liabilities)", 0, 30, 0, 0, "#19");
            drs = ds.Tables[0].Select("RepDetId ='#REPDT62'", null);
            bal = (drs[0].IsNull("Bal")) ? 0 : decimal.Parse(drs[0]["Bal"].ToString());
            balRound = (drs[0].IsNull("BalRound")) ? 0 : decimal.Parse(drs[0]["BalRound"].ToString());
            setMonetaryRows(output, "#31", "     a)Co-operative Societies other than Co-operative Banks", 0, 31, bal, balRound, "#19");
            finalBal = bal;finalBalRound = balRound;
            drs = ds.Tables[0].Select("RepDetId ='#REPDT63'", null);
            bal = (drs[0].IsNull("Bal")) ? 0 : decimal.Parse(drs[0]["Bal"].ToString());
            balRound = (drs[0].IsNull("BalRound")) ? 0 : decimal.Parse(drs[0]["BalRound"].ToString());
            setMonetaryRows(output, "#32", "     a)Individuals,Firms etc.", 0, 32, bal, balRound, "#19");
            finalBal += bal;
            finalBalRound += balRound;
            drs = output.Tables[0].Select("RepDetId='#30'");
            drs[0]["Bal"] = finalBal;
            drs[0]["BalRound"] = finalBalRound;
            tFinalBal += finalBal;
            tFinalBalRound += finalBalRound;

            //Saving Bank  -20
            drs = ds.Tables[0].Select("RepDetId ='#REPDT75'", null);
            bal = (drs[0].IsNull("Bal")) ? 0 : decimal.Parse(drs[0]["Bal"].ToString());
            balRound = (drs[0].IsNull("BalRound")) ? 0 : decimal.Parse(drs[0]["BalRound"].ToString());
            setMonetaryRows(output, "#33", "    iii)Cash Certificate,Recurring Deposit etc.", 0, 33, bal, balRound, "#20");
            tFinalBal += bal;
            tFinalBalRound += balRound;
            // "#REPDT76" falls back to the caller's OL amount when Form IX left it zero. BalRound
            // is rebuilt from bal when needed. For example, an olAmount of 50,000 with a divisor
            // of 1000 and 2 places gives 50.00.
            drs = ds.Tables[0].Select("RepDetId ='#REPDT76'", null);
            bal = (drs[0].IsNull("Bal")) ? 0 : decimal.Parse(drs[0]["Bal"].ToString());
            if (bal == 0)
            {
                if (olAmount != 0)
                {
                    bal = olAmount;
                }
            }
            balRound = (drs[0].IsNull("BalRound")) ? 0 : decimal.Parse(drs[0]["BalRound"].ToString());
            if (balRound == 0)
            {
                if (olAmount != 0)
                {
                    balRound = Math.Round(bal / confRoundVal, confDecimalRoundVal);
                }
            }
            
            setMonetaryRows(output, "#34", "    iv)Other Time Liabilities", 0, 34, bal, balRound, "#20");
            tFinalBal += bal;
            tFinalBalRound += balRound;
            // Total time liabilities is fixed deposits (a+b), plus savings under time liabilities,
            // plus item iii, plus item iv.
            setMonetaryRows(output, "#35", "Total Time Liabilities", 1, 35, tFinalBal, tFinalBalRound, "#20");
            //-------------------------------
            //Assets-36
            //-------------------------------
            setMonetaryRows(output, "#36", "Assets", 1, 36, 0, 0, "#21");
            drs = ds.Tables[0].Select("RepDetId='#REPDT81'", null);
            bal = (drs[0].IsNull("Bal")) ? 0 : decimal.Parse(drs[0]["Bal"].ToString());
            balRound = (drs[0].IsNull("BalRound")) ? 0 : decimal.Parse(drs[0]["BalRound"].ToString());
            // Assets restart the running total with cash in hand from "#REPDT81".
            setMonetaryRows(output, "#37", "1.Cash in hand", 1, 37, bal, balRound, "#22");
            tFinalBal = bal;
            tFinalBalRound = balRound;
            setMonetaryRows(output, "#38", "2.Investments in Govt.and Other Approved Securities", 1, 38, 0, 0, "#23");
            setMonetaryRows(output, "#39", " i)Approved Securities", 0, 39, 0, 0, "#23");
            drs = ds.Tables[0].Select("RepDetId='#REPDT103'", null);
            bal = (drs[0].IsNull("Bal")) ? 0 : decimal.Parse(drs[0]["Bal"].ToString());
            balRound = (drs[0].IsNull("BalRound")) ? 0 : decimal.Parse(drs[0]["BalRound"].ToString());
            setMonetaryRows(output, "#40", "     a)Central Govt.Securities", 0, 40, bal, balRound, "#23");
            // finalBal now collects the approved securities a to d, which are written to heading
            // "#39" once all four are read.
            finalBal = bal;finalBalRound = balRound;
            drs = ds.Tables[0].Select("RepDetId='#REPDT104'", null);
            bal = (drs[0].IsNull("Bal")) ? 0 : decimal.Parse(drs[0]["Bal"].ToString());
            balRound = (drs[0].IsNull("BalRound")) ? 0 : decimal.Parse(drs[0]["BalRound"].ToString());
            setMonetaryRows(output, "#41", "     a)State Govt.Securities", 0, 41, bal, balRound, "#23");
            finalBal += bal;
            finalBalRound += balRound;
            drs = ds.Tables[0].Select("RepDetId='#REPDT106'", null);
            bal = (drs[0].IsNull("Bal")) ? 0 : decimal.Parse(drs[0]["Bal"].ToString());
            balRound = (drs[0].IsNull("BalRound")) ? 0 : decimal.Parse(drs[0]["BalRound"].ToString());
            setMonetaryRows(output, "#42", "     c)Other Trustee Securities approved for SLR", 0, 42, bal, balRound, "#23");
            finalBal += bal;
            finalBalRound += balRound;
            drs = ds.Tables[0].Select("RepDetId='#REPDT105'", null);
            bal = (drs[0].IsNull("Bal")) ? 0 : decimal.Parse(drs[0]["Bal"].ToString());
            balRound = (drs[0].IsNull("BalRound")) ? 0 : decimal.Parse(drs[0]["BalRound"].ToString());
            setMonetaryRows(output, "#43", "     d)Debentures/Land Mortgage for Banks", 0, 43, bal, balRound, "#23");
            finalBal += bal;
            finalBalRound += balRound;
            // The filter uses "RepdetId", which resolves because DataTable filter column names are
            // not case-sensitive.
            drs = output.Tables[0].Select("RepdetId ='#39'");
            drs[0]["Bal"] = finalBal;
            drs[0]["BalRound"] = finalBalRound;
            drs = ds.Tables[0].Select("RepDetId='#REPDT114'", null);
            bal = (drs[0].IsNull("Bal")) ? 0 : decimal.Parse(drs[0]["Bal"].ToString());
            balRound = (drs[0].IsNull("BalRound")) ? 0 : decimal.Parse(drs[0]["BalRound"].ToString());
            setMonetaryRows(output, "#44", " ii)Investments with other Co-operative societies other than Co-operative Banks", 0, 44,
                bal, balRound, "#24");

            // Investments with societies join the approved-securities subtotal, and item iii is a
            // fixed zero row. "Total of 2" is therefore "#39" plus "#44".
            finalBal += bal;
            finalBalRound += balRound;

            //not Avl
            setMonetaryRows(output, "#45", " iii)Other Trustee Securities including PSU Bond which are not reckoned for SLR purpose",
                0, 45, 0, 0, "#25");
            setMonetaryRows(output, "#46", "Total of 2", 1, 46, finalBal, finalBalRound, "#46");
            tFinalBal += finalBal;
            tFinalBalRound += finalBalRound;
            //----------------------
            //Bank Credit--47
            //---------------------

            setMonetaryRows(output, "#47", "3.Bank Credit", 1, 47, 0, 0, "#47");
            // Loans and advances are the sum of the eight listed Form IX rows. The raw and rounded
            // figures are summed separately, so each keeps its own rounding.
            obj = ds.Tables[0].Compute("SUM(BAL)", "RepDetId IN('#REPDT129','#REPDT130','#REPDT131','#REPDT132','#REPDT134','#REPDT135','#REPDT136','#REPDT137')");
            bal = (obj == DBNull.Value) ? 0 : decimal.Parse(obj.ToString());
            obj = ds.Tables[0].Compute("SUM(BALROUND)", "RepDetId IN('#REPDT129','#REPDT130','#REPDT131','#REPDT132','#REPDT134','#REPDT135','#REPDT136','#REPDT137')");
            balRound = (obj == DBNull.Value) ? 0 : decimal.Parse(obj.ToString());
            setMonetaryRows(output, "#48", " i)Loans and Advances", 0, 48, bal, balRound, "#47");
            finalBal = bal; finalBalRound = balRound;
            drs = ds.Tables[0].Select("RepDetId ='#REPDT145'", null);
            bal = (drs[0].IsNull("Bal")) ? 0 : decimal.Parse(drs[0]["Bal"].ToString());
            balRound = (drs[0].IsNull("BalRound")) ? 0 : decimal.Parse(drs[0]["BalRound"].ToString());
            setMonetaryRows(output, "#49", " ii)Bills Purchased and Discounted", 0, 49, bal, balRound, "#47");
            finalBal += bal;
            finalBalRound += balRound;
            setMonetaryRows(output, "#50", "Total of 3", 1, 50, finalBal, finalBalRound, "#47");
            tFinalBal += finalBal;
            tFinalBalRound += finalBalRound;
            // Total assets is cash in hand plus "Total of 2" plus "Total of 3".
            setMonetaryRows(output, "#51", "Total of Assets(1+2+3)", 1, 51, tFinalBal, tFinalBalRound, "#48");
            return output;
        }

        /// <summary>
        /// Appends one row to the first table of the given dataset. Column names are matched
        /// without regard to case, so the lower-case names here resolve to the cloned Form IX
        /// columns. Rows appear in the order of the calls, and printOrder is stored as given.
        /// </summary>
        private void setMonetaryRows(DataSet outputds, string repdetid, string description, int isBold, int printOrder,
            decimal bal, decimal balRound, string parentID)
        {
            DataRow dr = outputds.Tables[0].NewRow();
            dr["repdetid"] = repdetid;
            dr["description"] = description;
            dr["isBold"] = isBold;
            dr["printOrder"] = printOrder;
            dr["bal"] = bal;
            dr["balRound"] = balRound;
            dr["ParentId"] = parentID;
            outputds.Tables[0].Rows.Add(dr);
        }

        #endregion
      
        #region Form IX Annexure
        /// <summary>
        /// Items that are not available in General Ledger Hence implemented
        /// as MidReportHelper
        /// </summary>
        /// <param name="asonDate"></param>
        /// <returns></returns>
        public DataSet getFormIXAnnexure(string asonDate)
        {
            // Only the rounding divisor is set. No decimal-place count and no balance table are
            // passed to the helper.
            ConfigMast cfObj = new ConfigMast();
            int confRoundVal = (int)cfObj.getConfigNByID("#CM481");

            string asOnDt = Utility.CleanDate(asonDate);
             
            RepMast rpObj = new RepMast();
            MidReportHelperProperties mrhp = new MidReportHelperProperties();

            // The annexure amounts come from the item master linked to "#REPDT1131", evaluated as
            // at the cleaned date by getRepAmountWithItAcList, whose dataset is returned
            // unchanged.
            mrhp.repItemMastID = rpObj.getRepItemMastID("#REPDT1131");
             
                  
            mrhp.toDate = asOnDt;

            mrhp.roundVal = confRoundVal; 
            MidReportHelper rh = new MidReportHelper();

             return rh.getRepAmountWithItAcList(mrhp);
            
        }
        #endregion

        #region FormiBRRA

        /// <summary>
        /// 
        /// </summary>
        /// <param name="repToDt">Date</param>
        /// <param name="aisCustomerID">Customer to be considered</param>
        /// <returns></returns>
        public DataSet getFormIBRRAct(string repToDt,string aisCustomerID)
        {
            // Fills the "#REPMT2" template with up to three column pairs, one for each fortnight
            // reporting date in the month of repToDt. Column n uses balances on that reporting
            // date, except for rows "#REPDT1100" and "#REPDT1103", which use balances at the
            // matching earlier date scaled by the CRR or LRR percent. The Bal and BalRound columns
            // are reset but not otherwise filled.
            ConfigMast cfObj = new ConfigMast();
            int confRoundVal = (int)cfObj.getConfigNByID("#CM481");

            MidReportHelper rh = new MidReportHelper();
            DataSet ds_Out = rh.getRepItemListByReportMastID("#REPMT2");
            ds_Out.Tables[0].Columns.Add("Bal1", typeof(decimal));
            ds_Out.Tables[0].Columns.Add("BalRound1", typeof(decimal));
            ds_Out.Tables[0].Columns.Add("Bal2", typeof(decimal));
            ds_Out.Tables[0].Columns.Add("BalRound2", typeof(decimal));
            ds_Out.Tables[0].Columns.Add("Bal3", typeof(decimal));
            ds_Out.Tables[0].Columns.Add("BalRound3", typeof(decimal));
            

            DateTime rptoDt = DateTime.Parse(repToDt);
            DateTime fromDt = Utility.getMonthStartDt(rptoDt);
            

            DateTime toDt = Utility.getMonthEndDt(rptoDt);
            // The fortnight list runs from the start to the end of the month containing repToDt,
            // so it includes reporting dates after repToDt that fall in the same month.
            DataSet altFriDs = getAltFriList(fromDt.ToString(), toDt.ToString());
           
            string repDate1=null,repDate2=null, repDate3=null;
            string aafridate1=null, aafridate2=null, aafridate3=null;
            DataSet acBalDs1 = null,acBalDs2 = null, acBalDs3 = null;
            DataSet aaFriBalDs1 = null, aaFriBalDs2 = null, aaFriBalDs3 = null;
            int i = 0;
            // Only the first three fortnights get columns. Any further rows are ignored. With
            // fewer than three, the unused date strings stay null and their columns stay zero.
            foreach(DataRow dr in  altFriDs.Tables[0].Rows)
            {
                i++;
                switch (i)
                {
                    case 1: repDate1 = dr["RepDt"].ToString();
                    // Two trial balances are loaded per fortnight: one at the reporting date and
                    // one at the date 28 days earlier.
                    acBalDs1 = getAcBalanceList(repDate1);
                        aafridate1 = dr["AltFriDt"].ToString();
                        aaFriBalDs1 = getAcBalanceList(aafridate1);
                        break;
                    case 2: repDate2 = dr["RepDt"].ToString();
                        acBalDs2 = getAcBalanceList(repDate2);
                        aafridate2 = dr["AltFriDt"].ToString();
                        aaFriBalDs2 = getAcBalanceList(aafridate2);
                        break;
                    case 3: repDate3 = dr["RepDt"].ToString();
                        acBalDs3 = getAcBalanceList(repDate3);
                        aafridate3 = dr["AltFriDt"].ToString();
                        aaFriBalDs3 = getAcBalanceList(aafridate3);
                        break;

                }
            }
            MidReportHelperProperties mrhp = new MidReportHelperProperties();
            mrhp.roundVal = confRoundVal;

            DataRow[] itDrs;
            decimal bal;decimal balRound;
            string r;
            // These defaults are replaced by getPercentage before each use. That can give zero
            // when no rate takes effect on or before the date.
            double crrPerc = 3;
            double lrrPerc = 25;
            IntAmend intAmendObj = new IntAmend();
            DataSet crrslrPercTable = null;
            // Passing null here is followed by filtering on ElementId "#CRR" and "#LRR" in
            // getPercentage, so this one table serves both rates.
            crrslrPercTable = intAmendObj.getCRRSLRPercentage(null);
            
            foreach (DataRow dr in ds_Out.Tables[0].Rows)
            {
                //Initializing
                dr["Bal"] = 0;dr["Bal1"] = 0;dr["Bal2"] = 0; dr["Bal3"] = 0;
                dr["BalRound"] = 0 ;dr["BalRound1"] = 0; dr["BalRound2"] = 0; dr["BalRound3"] = 0;


                r = dr["RepDetId"].ToString();
                string switchVar = r;
                switch(switchVar)
                {
                    // Excess or shortfall per column equals "#REPDT1101" minus "#REPDT1100" plus
                    // "#REPDT197". For example, 900 minus 1,000 plus 150 gives 50. These rows are
                    // read as they stand at this point, so they must come earlier in the template,
                    // and each must exist.
                    case "#REPDT1105"://Excess or short
                        if (repDate1 != null)
                        {
                           itDrs=ds_Out.Tables[0].Select("RepDetID ='#REPDT1101'");
                            bal = decimal.Parse(itDrs[0]["Bal1"].ToString());
                            balRound = decimal.Parse(itDrs[0]["BalRound1"].ToString());

                            itDrs = ds_Out.Tables[0].Select("RepDetID ='#REPDT1100'");
                            bal -= decimal.Parse(itDrs[0]["Bal1"].ToString());
                            balRound -= decimal.Parse(itDrs[0]["BalRound1"].ToString());
                            itDrs = ds_Out.Tables[0].Select("RepDetID ='#REPDT197'");
                            bal += decimal.Parse(itDrs[0]["Bal1"].ToString());
                            balRound += decimal.Parse(itDrs[0]["BalRound1"].ToString());
                            dr["Bal1"] = bal;
                            dr["BalRound1"] = balRound;
                        }
                        if (repDate2 != null)
                        {
                            itDrs = ds_Out.Tables[0].Select("RepDetID ='#REPDT1101'");
                            bal = decimal.Parse(itDrs[0]["Bal2"].ToString());
                            balRound = decimal.Parse(itDrs[0]["BalRound2"].ToString());

                            itDrs = ds_Out.Tables[0].Select("RepDetID ='#REPDT1100'");
                            bal -= decimal.Parse(itDrs[0]["Bal2"].ToString());
                            balRound -= decimal.Parse(itDrs[0]["BalRound2"].ToString());
                            itDrs = ds_Out.Tables[0].Select("RepDetID ='#REPDT197'");
                            bal += decimal.Parse(itDrs[0]["Bal2"].ToString());
                            balRound += decimal.Parse(itDrs[0]["BalRound2"].ToString());
                            dr["Bal2"] = bal;
                            dr["BalRound2"] = balRound;
                        }
                        if (repDate3 != null)
                        {
                            itDrs = ds_Out.Tables[0].Select("RepDetID ='#REPDT1101'");
                            bal = decimal.Parse(itDrs[0]["Bal3"].ToString());
                            balRound = decimal.Parse(itDrs[0]["BalRound3"].ToString());

                            itDrs = ds_Out.Tables[0].Select("RepDetID ='#REPDT1100'");
                            bal -= decimal.Parse(itDrs[0]["Bal3"].ToString());
                            balRound -= decimal.Parse(itDrs[0]["BalRound3"].ToString());
                            itDrs = ds_Out.Tables[0].Select("RepDetID ='#REPDT197'");
                            bal += decimal.Parse(itDrs[0]["Bal3"].ToString());
                            balRound += decimal.Parse(itDrs[0]["BalRound3"].ToString());
                            dr["Bal3"] = bal;
                            dr["BalRound3"] = balRound;
                        }
                        break;
                }
                
                // Rows without an item master stop here. A row with one, including "#REPDT1105",
                // has its column values recomputed below.
                if (dr.IsNull("RepItemMastId") || dr["RepItemMastId"].ToString() == string.Empty)
                {
                    continue;
                }
                
                mrhp.repItemMastID = dr["RepItemMastId"].ToString();

                if (repDate1 != null)
                {
                    bal = 0;  balRound = 0;
                    switch(r)
                    {
                        // Required-reserve rows use balances at the earlier fortnight date. Only
                        // BalRound is scaled, by the percent in effect on the reporting date, and
                        // then rounded to a whole number. For example, 1,234 at 3 percent is
                        // 37.02, which rounds to 37. Math.Round on a decimal rounds halves to the
                        // nearest even number.
                        case "#REPDT1100":
                        case "#REPDT1103":
                            if (aafridate1 != null)
                            {
                                mrhp.toDate = aafridate1;
                                mrhp.sourceAcBalTbl = aaFriBalDs1.Tables[0];
                                rh.setRepAmount(mrhp, ref bal, ref balRound);
                                crrPerc = getPercentage(DateTime.Parse(repDate1), crrslrPercTable, "#CRR");
                                lrrPerc = getPercentage(DateTime.Parse(repDate1), crrslrPercTable, "#LRR");
                                if (r == "#REPDT1100")
                                    balRound = Math.Round((balRound * ((decimal)crrPerc) / 100));
                                else
                                    balRound = Math.Round(balRound * ((decimal)lrrPerc)/100);
                            }
                            break;
                        // All other rows use balances at the reporting date itself. For
                        // "#REPDT1108", "#REPDT1105" or "#REPDT1100" for this column must already
                        // have been computed in this pass.
                        default:

                            mrhp.toDate = repDate1;
                            mrhp.sourceAcBalTbl = acBalDs1.Tables[0];
                            rh.setRepAmount(mrhp, ref bal, ref balRound);
                            // For customer "28", each column subtracts the required CRR rather
                            // than adding the excess.
                            if (r == "#REPDT1108")//14 Days Average Interest
                            { 
                                if (aisCustomerID != "28")
                                {
                                    itDrs = ds_Out.Tables[0].Select("RepDetID ='#REPDT1105'");
                                    bal += decimal.Parse(itDrs[0]["Bal1"].ToString());
                                    balRound += decimal.Parse(itDrs[0]["BalRound1"].ToString());
                                }
                            }

                            if (aisCustomerID == "28")
                            {
                                if (r == "#REPDT1108")//14 Days Average Interest
                                {
                                    itDrs = ds_Out.Tables[0].Select("RepDetId = '#REPDT1100'");
                                    bal -= decimal.Parse(itDrs[0]["Bal1"].ToString());
                                    balRound -= decimal.Parse(itDrs[0]["BalRound1"].ToString());
                                }
                            }
                            break;
                    }
                    dr["Bal1"] = bal;  
                    dr["BalRound1"] = balRound;
                }

                // Same steps as the first column, for the second fortnight's dates and the Bal2
                // and BalRound2 columns.
                if (repDate2 != null)
                {
                    bal = 0; balRound = 0;
                    switch (r)
                    {
                        case "#REPDT1100":
                        case "#REPDT1103":
                            if (aafridate2 != null)
                            {
                                mrhp.toDate = aafridate2;
                                mrhp.sourceAcBalTbl = aaFriBalDs2.Tables[0];
                                rh.setRepAmount(mrhp, ref bal, ref balRound);
                                crrPerc = getPercentage(DateTime.Parse(repDate2), crrslrPercTable, "#CRR");
                                lrrPerc = getPercentage(DateTime.Parse(repDate2), crrslrPercTable, "#LRR");
                                if (r == "#REPDT1100")
                                    balRound = Math.Round((balRound * ((decimal)crrPerc) / 100));
                                else
                                    balRound = Math.Round(balRound * ((decimal)lrrPerc)/100);
                            }
                            break;
                        default:
                            mrhp.toDate = repDate2;
                            mrhp.sourceAcBalTbl = acBalDs2.Tables[0]; 
                            rh.setRepAmount(mrhp, ref bal, ref balRound);
                            if (r == "#REPDT1108")//14 Days Average Interest
                            {
                                if (aisCustomerID != "28")
                                {
                                    itDrs = ds_Out.Tables[0].Select("RepDetID ='#REPDT1105'");
                                    bal += decimal.Parse(itDrs[0]["Bal2"].ToString());
                                    balRound += decimal.Parse(itDrs[0]["BalRound2"].ToString());
                                }
                                else
                                {
                                    itDrs = ds_Out.Tables[0].Select("RepDetId = '#REPDT1100'");
                                    bal -= decimal.Parse(itDrs[0]["Bal2"].ToString());
                                    balRound -= decimal.Parse(itDrs[0]["BalRound2"].ToString());
                                }
                            }
                            break;
                    }
                    dr["Bal2"] = bal;
                    dr["BalRound2"] = balRound;
                }
                // Same steps as the first column, for the third fortnight's dates and the Bal3 and
                // BalRound3 columns.
                if (repDate3 != null)
                {
                    bal = 0; balRound = 0;
                    switch (r)
                    {
                        case "#REPDT1100":
                        case "#REPDT1103":
                            if (aafridate3 != null)
                            {
                                mrhp.toDate = aafridate3;
                                mrhp.sourceAcBalTbl = aaFriBalDs3.Tables[0];
                                rh.setRepAmount(mrhp, ref bal, ref balRound);
                                crrPerc = getPercentage(DateTime.Parse(repDate3), crrslrPercTable, "#CRR");
                                lrrPerc = getPercentage(DateTime.Parse(repDate3), crrslrPercTable, "#LRR");
                                if (r == "#REPDT1100")
                                    balRound = Math.Round((balRound * ((decimal)crrPerc) / 100));
                                else
                                    balRound = Math.Round(balRound * ((decimal)lrrPerc)/100);
                            }
                            break;
                        default:
                            mrhp.toDate = repDate3; 
                            mrhp.sourceAcBalTbl = acBalDs3.Tables[0];
                            rh.setRepAmount(mrhp, ref bal, ref balRound);
                            if (r == "#REPDT1108")//14 Days Average Interest
                            {
                                if (aisCustomerID != "28")
                                {
                                    itDrs = ds_Out.Tables[0].Select("RepDetID ='#REPDT1105'");
                                    bal += decimal.Parse(itDrs[0]["Bal3"].ToString());
                                    balRound += decimal.Parse(itDrs[0]["BalRound3"].ToString());
                                }
                                else
                                {
                                    itDrs = ds_Out.Tables[0].Select("RepDetId = '#REPDT1100'");
                                    bal -= decimal.Parse(itDrs[0]["Bal3"].ToString());
                                    balRound -= decimal.Parse(itDrs[0]["BalRound3"].ToString());
                                }
                            }
                            break;
                    }
                    dr["Bal3"] = bal;
                    dr["BalRound3"] = balRound;
                }

            }
            return ds_Out;
        }
        #endregion

        #region CRR
        /// <summary>
        /// get CRR Amount as on a month
        /// </summary>
        /// <param name="asonDate"></param>
        /// <returns></returns>
        public DataSet getCRR(string asonDate)
        {
            // Builds one row per day from the start of the month to asonDate. The required amount
            // uses the required item's balances at the earlier date of the fortnight covering that
            // day, times the CRR percent in effect that day. The actual amount uses the actual
            // item's balances on the day itself.
            ConfigMast cfObj = new ConfigMast();
            int confRoundVal = (int)cfObj.getConfigNByID("#CM481");


            DataSet output = new DataSet();
            DataTable outputDataTable = new DataTable();
            outputDataTable.Columns.Add("DayNo", typeof(short));
            outputDataTable.Columns.Add("RequiredBal", typeof(decimal));
            outputDataTable.Columns.Add("RequiredBalRound", typeof(decimal));
            outputDataTable.Columns.Add("ActualBal", typeof(decimal));
            outputDataTable.Columns.Add("ActualBalRound", typeof(decimal));
            output.Tables.Add(outputDataTable);


            Account accountObj = new Account();
            RepMast rpObj = new RepMast();
            string requiredItemMastID = rpObj.getRepItemMastID("#REPDT1122");
            string actualItemMastID = rpObj.getRepItemMastID("#REPDT1123");

            MidReportHelper rh = new MidReportHelper();

            DataSet reqItAcList = rh.getRepItAcList(requiredItemMastID, false);

            DataSet actReqItAcList = rh.getRepItAcList(actualItemMastID, false);

            // If either item master has no linked accounts, the table comes back with its columns
            // but no rows.
            if (reqItAcList.Tables[0].Rows.Count == 0)
                return output;
            if (actReqItAcList.Tables[0].Rows.Count == 0)
                return output;


            DateTime dt = DateTime.Parse(asonDate);//Required
            DateTime dtFrom = Utility.getMonthStartDt(dt);
            string inClbalstr = BusinessHelper.getInListString(reqItAcList.Tables[0],"AcmastId");
            
            // Fortnights are listed up to one month past asonDate, so the fortnight covering the
            // last days of the month is included even when its reporting date falls later.
            DataSet altFriDetails=getAltFriList(dtFrom.ToString(), dt.AddMonths(1).ToString());
            
                string altFriDt1=null;
                string altFriDt2 = null;
                string altFriDt3 = null;
                string altFriDt4 = null;

                DataSet dailyAcBalDs1 = null;
                DataSet dailyAcBalDs2 = null;
                DataSet dailyAcBalDs3 = null;
                DataSet dailyAcBalDs4 = null;

                

                inClbalstr ="AcmastId IN(" +  inClbalstr +  ")";

                int i = 0;
                // Closing balances for the required accounts are loaded once for each of up to
                // four fortnights. Later fortnights in the list get no balances.
                foreach (DataRow dr in altFriDetails.Tables[0].Rows)
                {
                    i++;
                    switch (i)
                    {
                        case 1:
                            altFriDt1 = dr["AltFriDt"].ToString();
                            dailyAcBalDs1 = accountObj.getClbalList(inClbalstr, altFriDt1, "#ALL", "#ALL");
                            break;
                        case 2:
                            altFriDt2 = dr["AltFriDt"].ToString();
                            dailyAcBalDs2 = accountObj.getClbalList(inClbalstr, altFriDt2, "#ALL", "#ALL");
                            break;
                        case 3:
                            altFriDt3 = dr["AltFriDt"].ToString();
                            dailyAcBalDs3 = accountObj.getClbalList(inClbalstr, altFriDt3, "#ALL", "#ALL");
                            break;
                        case 4:
                            altFriDt4 = dr["AltFriDt"].ToString();
                            dailyAcBalDs4 = accountObj.getClbalList(inClbalstr, altFriDt4, "#ALL", "#ALL");
                            break;


                    }
                }

            
            //------------
            //Actual
            //-------------
                string inActualstr = BusinessHelper.getInListString(actReqItAcList.Tables[0], "AcmastId");

                inActualstr = "AcmastId IN(" + inActualstr + ")";
            MidReportHelperProperties mrhp = new MidReportHelperProperties();
            mrhp.roundVal = confRoundVal;
            DataRow tempDr;
            decimal bal; decimal balRound;
            // Slots with no fortnight default to asonDate, so the date comparisons below stay
            // defined.
            DateTime altFriDt1Dt = dt, altFriDt2Dt = dt, altFriDt3Dt = dt, altFriDt4Dt = dt;
            if (altFriDt1 != null) { altFriDt1Dt = DateTime.Parse(altFriDt1); }
            if (altFriDt2 != null) { altFriDt2Dt = DateTime.Parse(altFriDt2); }
            if (altFriDt3 != null) { altFriDt3Dt = DateTime.Parse(altFriDt3); }
            if (altFriDt4 != null) { altFriDt4Dt = DateTime.Parse(altFriDt4); }
            DateTime assAltFriDate = altFriDt1Dt; 

            DataSet resultDs;
            object _resultObj;
            IntAmend intAmendObj = new IntAmend();
            DataSet crrslrPercTable = null;
            crrslrPercTable = intAmendObj.getCRRSLRPercentage("#CRR");
            double crrPerc = 3;
            // One row per calendar day. The CRR percent is looked up for each day, so a rate
            // change part-way through the month applies from its effective date.
            for (DateTime date = dtFrom; date <= dt; date = date.AddDays(1))
            {
                tempDr = output.Tables[0].NewRow();
                tempDr["DayNo"] = date.Day;
                crrPerc = getPercentage(date, crrslrPercTable, "#CRR");
                //----------------------
                //Required
                //-----------------------

                _resultObj = altFriDetails.Tables[0].Compute("max(altfridt)", "fromdt <='" + date + "'");
               
                // A day with no fortnight starting on or before it has no required basis. It is
                // skipped, and its new row is never added.
                if (_resultObj == DBNull.Value) {continue;}
                DateTime queryAltFriDate = DateTime.Parse(_resultObj.ToString());
                // The latest fortnight that started on or before the day picks the matching
                // preloaded balances and date. Checks run from the fourth slot down, and the first
                // slot is the fallback.
                if (queryAltFriDate.Equals(altFriDt4Dt))
                {
                    assAltFriDate = altFriDt4Dt;
                    mrhp.sourceAcBalTbl = dailyAcBalDs4.Tables[0];
                }
                else if (queryAltFriDate.Equals(altFriDt3Dt))
                {
                    assAltFriDate = altFriDt3Dt;
                    mrhp.sourceAcBalTbl = dailyAcBalDs3.Tables[0];
                }
                else if (queryAltFriDate.Equals(altFriDt2Dt))
                {
                    assAltFriDate = altFriDt2Dt;
                    mrhp.sourceAcBalTbl = dailyAcBalDs2.Tables[0];
                }
                else
                {
                    mrhp.sourceAcBalTbl = dailyAcBalDs1.Tables[0];
                }
                    
                
                mrhp.itemAcListDs = reqItAcList;
                mrhp.toDate = assAltFriDate.ToString();
                mrhp.repItemMastID = requiredItemMastID;
                bal = 0; balRound = 0;
                rh.setRepAmount(mrhp, ref bal, ref balRound);
                tempDr["RequiredBal"] = bal;
                // The raw Bal stays unscaled. BalRound becomes the reserve requirement rounded to
                // a whole number. For example, 50,000 at 3 percent is 1,500.
                tempDr["RequiredBalRound"] = Math.Round(balRound * ((decimal)crrPerc) / 100);
                //----------------------
                //Actual
                //-----------------------
                mrhp.toDate = date.ToString();
                // Actual balances are fetched for each day, which means one closing-balance query
                // per row of output.
                resultDs = accountObj.getClbalList(inActualstr,mrhp.toDate, "#ALL", "#ALL");
                mrhp.itemAcListDs = actReqItAcList;
                mrhp.sourceAcBalTbl = resultDs.Tables[0];
                mrhp.repItemMastID = actualItemMastID;
                bal = 0; balRound = 0;
                rh.setRepAmount(mrhp, ref bal, ref balRound);
                tempDr["ActualBal"] = bal;
                tempDr["ActualBalRound"] = balRound;

                output.Tables[0].Rows.Add(tempDr);
            }

            return output;
        }

        /// <summary>
        /// Returns the rate of the latest row for the element whose WefDt is on or before dt, or 0
        /// when none qualifies. Rows are sorted by WefDt, so the loop stops at the first later one.
        /// For example, with rates of 3 from one date and 4 from a later date, any day in between
        /// gets 3.
        /// </summary>
        public double getPercentage(DateTime dt, DataSet percentageDs,string elementid)
        {

            double perc = 0;
            DataRow[] drs = percentageDs.Tables[0].Select("ElementId ='"+elementid+"'", "WefDt");
            DateTime wefDt;
            foreach (DataRow dr in drs)
            {
                wefDt = DateTime.Parse(dr["WefDt"].ToString());
                if (dt >= wefDt)
                {
                    perc = double.Parse(dr["IntRate"].ToString());
                }
                else{
                    break;
                }
            }
            return perc;
        }

        #endregion


        #region LRR
        /// <summary>
        /// get LRR Amount as on a month
        /// </summary>
        /// <param name="asonDate"></param>
        /// <returns></returns>
        public DataSet getLRR(string asonDate)
        {
            // Same daily build as getCRR, but the required amount uses the LRR percent. The actual
            // rounded figure is reduced by the CRR requirement worked out from the same required
            // base.
            ConfigMast cfObj = new ConfigMast();
            int confRoundVal = (int)cfObj.getConfigNByID("#CM481");


            DataSet output = new DataSet();
            DataTable outputDataTable = new DataTable();
            outputDataTable.Columns.Add("DayNo", typeof(short));
            outputDataTable.Columns.Add("RequiredBal", typeof(decimal));
            outputDataTable.Columns.Add("RequiredBalRound", typeof(decimal));
            outputDataTable.Columns.Add("ActualBal", typeof(decimal));
            outputDataTable.Columns.Add("ActualBalRound", typeof(decimal));
            output.Tables.Add(outputDataTable);


            Account accountObj = new Account();
            RepMast rpObj = new RepMast();
            string requiredItemMastID = rpObj.getRepItemMastID("#REPDT1125");
            string actualItemMastID = rpObj.getRepItemMastID("#REPDT1126");

            MidReportHelper rh = new MidReportHelper();

            DataSet reqItAcList = rh.getRepItAcList(requiredItemMastID, false);

            DataSet actReqItAcList = rh.getRepItAcList(actualItemMastID, false);

            if (reqItAcList.Tables[0].Rows.Count == 0)
                return output;
            if (actReqItAcList.Tables[0].Rows.Count == 0)
                return output;


            DateTime dt = DateTime.Parse(asonDate);//Required
            DateTime dtFrom = Utility.getMonthStartDt(dt);
            string inClbalstr = BusinessHelper.getInListString(reqItAcList.Tables[0], "AcmastId");

            DataSet altFriDetails = getAltFriList(dtFrom.ToString(), dt.AddMonths(1).ToString());

            string altFriDt1 = null;
            string altFriDt2 = null;
            string altFriDt3 = null;
            string altFriDt4 = null;

            DataSet dailyAcBalDs1 = null;
            DataSet dailyAcBalDs2 = null;
            DataSet dailyAcBalDs3 = null;
            DataSet dailyAcBalDs4 = null;



            inClbalstr = "AcmastId IN(" + inClbalstr + ")";

            int i = 0;
            foreach (DataRow dr in altFriDetails.Tables[0].Rows)
            {
                i++;
                switch (i)
                {
                    case 1:
                        altFriDt1 = dr["AltFriDt"].ToString();
                        dailyAcBalDs1 = accountObj.getClbalList(inClbalstr, altFriDt1, "#ALL", "#ALL");
                        break;
                    case 2:
                        altFriDt2 = dr["AltFriDt"].ToString();
                        dailyAcBalDs2 = accountObj.getClbalList(inClbalstr, altFriDt2, "#ALL", "#ALL");
                        break;
                    case 3:
                        altFriDt3 = dr["AltFriDt"].ToString();
                        dailyAcBalDs3 = accountObj.getClbalList(inClbalstr, altFriDt3, "#ALL", "#ALL");
                        break;
                    case 4:
                        altFriDt4 = dr["AltFriDt"].ToString();
                        dailyAcBalDs4 = accountObj.getClbalList(inClbalstr, altFriDt4, "#ALL", "#ALL");
                        break;


                }
            }


            //------------
            //Actual
            //-------------
            string inActualstr = BusinessHelper.getInListString(actReqItAcList.Tables[0], "AcmastId");

            inActualstr = "AcmastId IN(" + inActualstr + ")";
            MidReportHelperProperties mrhp = new MidReportHelperProperties();
            mrhp.roundVal = confRoundVal;
            DataRow tempDr;
            decimal bal; decimal balRound;
            DateTime altFriDt1Dt = dt, altFriDt2Dt = dt, altFriDt3Dt = dt, altFriDt4Dt = dt;
            if (altFriDt1 != null) { altFriDt1Dt = DateTime.Parse(altFriDt1); }
            if (altFriDt2 != null) { altFriDt2Dt = DateTime.Parse(altFriDt2); }
            if (altFriDt3 != null) { altFriDt3Dt = DateTime.Parse(altFriDt3); }
            if (altFriDt4 != null) { altFriDt4Dt = DateTime.Parse(altFriDt4); }
            DateTime assAltFriDate = altFriDt1Dt;

            DataSet resultDs;
            object _resultObj;
            decimal crrBalRound;
            double crrPerc = 3;
            double lrrPerc = 25;
            IntAmend intAmendObj = new IntAmend();
            DataSet crrslrPercTable = null;
            // Both CRR and LRR rates are needed every day, so the rate table is loaded unfiltered
            // and split by ElementId in getPercentage.
            crrslrPercTable = intAmendObj.getCRRSLRPercentage(null);
            

            
            for (DateTime date = dtFrom; date <= dt; date = date.AddDays(1))
            {
                tempDr = output.Tables[0].NewRow();
                tempDr["DayNo"] = date.Day;
                
                crrPerc = getPercentage(date, crrslrPercTable, "#CRR");
                lrrPerc = getPercentage(date, crrslrPercTable, "#LRR");
                //----------------------
                //Required
                //-----------------------

                _resultObj = altFriDetails.Tables[0].Compute("max(altfridt)", "fromdt <='" + date + "'");
                
                if (_resultObj == DBNull.Value) { continue; }
                DateTime queryAltFriDate = DateTime.Parse(_resultObj.ToString());
                if (queryAltFriDate.Equals(altFriDt4Dt))
                {
                    assAltFriDate = altFriDt4Dt;
                    mrhp.sourceAcBalTbl = dailyAcBalDs4.Tables[0];
                }
                else if (queryAltFriDate.Equals(altFriDt3Dt))
                {
                    assAltFriDate = altFriDt3Dt;
                    mrhp.sourceAcBalTbl = dailyAcBalDs3.Tables[0];
                }
                else if (queryAltFriDate.Equals(altFriDt2Dt))
                {
                    assAltFriDate = altFriDt2Dt;
                    mrhp.sourceAcBalTbl = dailyAcBalDs2.Tables[0];
                }
                else
                {
                    mrhp.sourceAcBalTbl = dailyAcBalDs1.Tables[0];
                }


                mrhp.itemAcListDs = reqItAcList;
                mrhp.toDate = assAltFriDate.ToString();
                mrhp.repItemMastID = requiredItemMastID;
                bal = 0; balRound = 0;
                rh.setRepAmount(mrhp, ref bal, ref balRound);
                tempDr["RequiredBal"] = bal;
                // For a required base of 100,000 at an LRR of 25 and a CRR of 3, RequiredBalRound
                // is 25,000 and crrBalRound is 3,000.
                tempDr["RequiredBalRound"] = Math.Round(balRound * ((decimal)lrrPerc) / 100);
                crrBalRound = Math.Round(balRound * ((decimal)crrPerc) / 100);
                //----------------------
                //Actual
                //-----------------------
                mrhp.toDate = date.ToString();
                resultDs = accountObj.getClbalList(inActualstr, mrhp.toDate, "#ALL", "#ALL");
                mrhp.itemAcListDs = actReqItAcList;
                mrhp.sourceAcBalTbl = resultDs.Tables[0];
                mrhp.repItemMastID = actualItemMastID;
                bal = 0; balRound = 0;
                rh.setRepAmount(mrhp, ref bal, ref balRound);
                tempDr["ActualBal"] = bal;
                // Only the rounded actual figure is reduced. Continuing the example, an actual of
                // 40,000 is output as 37,000, while ActualBal keeps the unreduced amount.
                balRound -= crrBalRound;
                tempDr["ActualBalRound"] = balRound;

                output.Tables[0].Rows.Add(tempDr);
            }

            return output;
        }

        #endregion


        #region Daily Cash
        /// <summary>
        /// get daily cash position for Annexure I up to the report date
        /// </summary>
        /// <param name="repToDt"></param>
        /// <returns></returns>
        public DataSet getAnnexureIDailyCash(string repToDt)
        {
            // Produces one copy of every "#REPMT6" template row for each day from month start to
            // repToDt, each tagged with its date in Dt. Rows are computed from day-wise balances,
            // from earlier rows of the same day, or from CRR and LRR percents. The template rows
            // act as a blank form reset for each copy.
            ConfigMast cfObj = new ConfigMast();
            int confRoundVal = (int)cfObj.getConfigNByID("#CM481");
            MidReportHelper rh = new MidReportHelper();
            DataSet ds_Out = rh.getRepItemListByReportMastID("#REPMT6");
            DataSet dsOutput = ds_Out.Clone();

            dsOutput.Tables[0].Columns.Add("Dt",typeof(DateTime));
            
            DateTime rptoDt = DateTime.Parse(repToDt);
            DateTime fromDt = Utility.getMonthStartDt(rptoDt);
           

            DateTime toDt = Utility.getMonthEndDt(rptoDt);
            DataSet altFriDs = getAltFriList(fromDt.ToString(), toDt.ToString());

            string repDate1 = null; 
           
            //For Optimization Purpose
            DataRow lastAltRow = altFriDs.Tables[0].Rows[0];
            DateTime dtPreAltFriDt = DateTime.Parse(lastAltRow["AltFriDt"].ToString());
            
            // Opening balances are taken for the day before that earliest date, and each day's
            // transactions from that date to repToDt are added on. The merged table then holds a
            // closing balance for every account on every date the loop can ask for.
            DataSet dailyDs = getAcBalanceList(dtPreAltFriDt.AddDays(-1).ToString());
            Account accountObj = new Account();
            DataSet mergedDailyDs = accountObj.getDayWiseTranbalList(Utility.CleanDate(dtPreAltFriDt.ToString()), Utility.CleanDate(rptoDt.ToString()),"#ALL","#ALL","1=1");
            DataSet dailyCashDs = getMergedDayWiseAcBalList(dailyDs, mergedDailyDs, dtPreAltFriDt, rptoDt);
            MidReportHelperProperties mrhp = new MidReportHelperProperties();
            mrhp.roundVal = confRoundVal;

            decimal bal; decimal balRound;
            decimal crrBal; decimal crrBalRound;
            string r;
            double crrPerc = 3;
            double lrrPerc = 25;
           
            IntAmend intAmendObj = new IntAmend();
            DataSet crrslrPercTable = null;
            crrslrPercTable = intAmendObj.getCRRSLRPercentage(null);

            DataRow tempDr;
            DataRow[] tempDrs;
            for (DateTime dtDay = fromDt; dtDay <= rptoDt; dtDay = dtDay.AddDays(1))
            {
                foreach (DataRow dr in ds_Out.Tables[0].Rows)
                {
                    //Initializing
                    dr["Bal"] = 0;
                    dr["BalRound"] = 0;
                    // The copy is added to the output before it is computed, so the cases below
                    // can find it, and rows added earlier for the same day, by RepDetId and Dt.
                    tempDr = dsOutput.Tables[0].NewRow();
                    
                    foreach (DataColumn dc in ds_Out.Tables[0].Columns)
                    {
                        tempDr[dc.ColumnName] = dr[dc.ColumnName];
                    }
                    tempDr["Dt"] = dtDay;
                    dsOutput.Tables[0].Rows.Add(tempDr);
                    r = dr["RepDetId"].ToString();
                    switch (r)
                    {
                        // Required CRR and LRR copy Bal from "#REPDT1181" on the same day and
                        // scale its BalRound by the day's percent, rounded to a whole number.
                        // "#REPDT1181" must come earlier in the template.
                        case "#REPDT1182"://CRR Required Amount
                        case "#REPDT1185"://LRR Required Amount
                            //The Result is this because, total liabilities need to be splitted for 
                            //Two reporting system.
                            tempDrs = dsOutput.Tables[0].Select("RepDetId ='#REPDT1181' AND DT ='" + tempDr["Dt"] + "'");
                            tempDr["Bal"] = tempDrs[0]["Bal"];
                            crrPerc = getPercentage(dtDay, crrslrPercTable, "#CRR");
                            lrrPerc = getPercentage(dtDay, crrslrPercTable, "#LRR");
                            if (r == "#REPDT1182")
                                tempDr["BalRound"] = Math.Round((decimal.Parse(tempDrs[0]["BalRound"].ToString()) * ((decimal)crrPerc)) / 100);
                            else
                                tempDr["BalRound"] = Math.Round((decimal.Parse(tempDrs[0]["BalRound"].ToString()) * ((decimal)lrrPerc)) / 100);

                            break;
                        
                        // CRR actual surplus equals "#REPDT1183" minus "#REPDT1182" for the same
                        // day. For example, 5,000 minus 4,200 gives 800.
                        case "#REPDT1184"://CRR- Actual

                            tempDrs = dsOutput.Tables[0].Select("RepDetId ='#REPDT1183' AND DT ='" + tempDr["Dt"] + "'");
                            bal = decimal.Parse(tempDrs[0]["Bal"].ToString());
                            balRound = decimal.Parse(tempDrs[0]["BalRound"].ToString());
                            tempDrs = dsOutput.Tables[0].Select("RepDetId ='#REPDT1182' AND DT ='" + tempDr["Dt"] + "'");
                            bal -= decimal.Parse(tempDrs[0]["Bal"].ToString());
                            balRound -= decimal.Parse(tempDrs[0]["BalRound"].ToString());
                            tempDr["Bal"] = bal;
                            tempDr["BalRound"] = balRound;
                            break;
                    }



                    // A row computed in the switch above keeps its values only if it has no item
                    // master. Otherwise setRepAmount below overwrites Bal and BalRound.
                    if (dr.IsNull("RepItemMastId") || dr["RepItemMastId"].ToString() == string.Empty)
                    {
                        continue;
                    }

                    mrhp.repItemMastID = dr["RepItemMastId"].ToString();

                    
                    
                    // Every row reads the same merged day-wise table. extraFilterExpr narrows it
                    // to a single date.
                    mrhp.sourceAcBalTbl = dailyCashDs==null ?null : dailyCashDs.Tables[0];
                    switch (r)
                    {
                        // "#REPDT1181" uses the balance on the earlier-fortnight date of the first
                        // reporting date on or after the day. For example, for a day before a
                        // reporting date, it uses the date 28 days before that reporting date. If
                        // no later reporting date exists, it falls back to the reporting date
                        // recorded from the first match.
                        case "#REPDT1181":
                            //RetrieveData fromAltFridate
                            tempDrs = altFriDs.Tables[0].Select("RepDt >='" + dtDay + "'", "RepDt");
                               if(repDate1==null)
                               {
                                   repDate1 = tempDrs[0]["RepDt"].ToString();
                               }
                            
                            string altFriDt;
                            if(tempDrs.Length> 0){
                                altFriDt=tempDrs[0]["AltFriDt"].ToString();
                                
                            }
                            else{
                                altFriDt = repDate1;
                                

                            }
                            mrhp.toDate = altFriDt;
                            mrhp.extraFilterExpr = "Dt ='" + altFriDt + "'";

                            break;
                        default:
                            mrhp.toDate = dtDay.ToString();
                            mrhp.extraFilterExpr = "Dt ='" + dtDay.ToString() + "'";
                            break;
                    }
                    bal = 0; balRound = 0;
                    rh.setRepAmount(mrhp, ref bal, ref balRound);
                    // These two rows add a CRR figure for the same day. For customer "269", the
                    // required CRR is added as a negative amount. For others, the surplus
                    // "#REPDT1184" is added. For customer "48", nothing is added. For example,
                    // 10,000 plus a surplus of 800 gives 10,800.
                    if(r=="#REPDT1187"||r=="#REPDT1190")
                    {
                        if (Common.Settings.companyInfo.aiscustomerID == "269")
                        {
                            tempDrs = dsOutput.Tables[0].Select("RepDetId ='#REPDT1182' AND DT ='" + tempDr["Dt"] + "'");
                            crrBal = decimal.Parse(tempDrs[0]["Bal"].ToString());
                            crrBalRound = decimal.Parse(tempDrs[0]["BalRound"].ToString());
                            if (crrBal > 0)
                            {
                                crrBal *= -1;
                                crrBalRound *= -1;
                            }
                        }
                        else
                        {
                            tempDrs = dsOutput.Tables[0].Select("RepDetId ='#REPDT1184' AND DT ='" + tempDr["Dt"] + "'");
                            crrBal = decimal.Parse(tempDrs[0]["Bal"].ToString());
                            crrBalRound = decimal.Parse(tempDrs[0]["BalRound"].ToString());
                        }
                        if (Common.Settings.companyInfo.aiscustomerID == "48")
                        {
                            crrBal = 0;
                            crrBalRound = 0;
                        }


                        bal += crrBal; balRound += crrBalRound;
                    }
                    tempDr["Bal"] = bal;
                    tempDr["BalRound"] = balRound;

                }
            }
            return dsOutput;
        }

        #endregion

        #region Form IA
        /// <summary>
        /// Lists sub-account balances for the deposit accounts of item master "#REPDT540", with
        /// each row placed in an amount slab. Linked accounts and, optionally, interest payable are
        /// added as extra rows. Returns null when no account has LinkSub 0, since linked accounts
        /// are only handled inside that branch.
        /// </summary>
        public DataSet getDepositInsurence(string date,string amtSlabId,string intPaybleDt,
            string strLocID,string aisCustomerID,string yrStartDt)
        {
            date = Utility.CleanDate(date);
            intPaybleDt = Utility.CleanDate(intPaybleDt);
            RepMast repMast = new RepMast();
            string depositRepMastId = repMast.getRepItemMastID("#REPDT540");
            MidReportHelper midReportHelper = new MidReportHelper();
            DataSet itAcListDs = midReportHelper.getRepItAcList(depositRepMastId, false);

            // The item's accounts are split by LinkSub. Accounts with 0 are read through their
            // sub-accounts, and accounts with 1 are read through linked balances.
            string nonLinkedAcIdStr = BusinessHelper.getInListString(
                itAcListDs.Tables[0].Select("LinkSub = 0"),
                "AcmastId");
            string linkedAcIdStr = BusinessHelper.getInListString(
                itAcListDs.Tables[0].Select("LinkSub=1"),
                "AcmastId");

            DataSet shortSubSlabDs = null;
            DataSet linkedDs = null;
            if (nonLinkedAcIdStr != null)
            {
                MidSubAc midSubObj = new MidSubAc();
                shortSubSlabDs = midSubObj.getShortSubAcBalStatus(
                    "AcSub.AcParentID IN(" + nonLinkedAcIdStr + ")", date, "LEDGBALANCE.BAL<>0",yrStartDt);
                if (linkedAcIdStr != null)
                {
                    Account accountObj = new Account();
                    // Linked balances are limited to sums dated on or before the report date. Each
                    // result row is then turned into a sub-account row, with AcSubId as the
                    // account and AcmastId as the parent.
                    linkedDs = accountObj.getLinkedAcBalance("AcSubSum.Acmastid IN("+ linkedAcIdStr+") and AcSubSum.Dt <='"+date+"'"
                        ,"1=1",date,"#ALL","#ALL",null);

                    if (linkedDs != null)
                    {
                        if (linkedDs.Tables[0].Rows.Count > 0)
                        {
                            DataRow drLinked = null;
                            foreach(DataRow dr in linkedDs.Tables[0].Rows)
                            {
                                drLinked = shortSubSlabDs.Tables[0].NewRow();
                                drLinked["AcmastId"] = dr["AcSubId"];
                                drLinked["Account"] = dr["Account"];
                                drLinked["AcParentId"]=dr["AcmastId"];
                                drLinked["LocId"] = dr["LocId"];
                                drLinked["Name"] = dr["Name"];
                                drLinked["AcParentName"] = dr["AcParentName"];
                                drLinked["Bal"] = dr["Bal"];
                                shortSubSlabDs.Tables[0].Rows.Add(drLinked);
                            }
                        }
                    }
                    
                    
                }

                DpStatus dpStatusObj = new DpStatus();
                // Period-slab columns are added after the linked rows, so every row gets the same
                // schema before the interest rows are copied in.
                dpStatusObj.addPeriodSlabColumns(shortSubSlabDs);
                DataSet instDs;
                if (!string.IsNullOrEmpty(intPaybleDt))
                {
                    // Interest rows are added only when an interest date is given and the item
                    // includes both a "#FD" account and a "#INTPYBL" account.
                    if (itAcListDs.Tables[0].Select("AcActId ='#FD'").Length > 0
                        && itAcListDs.Tables[0].Select("AcActId ='#INTPYBL'").Length > 0)
                    {
                        DataRow drInstCap;

                        DataRow[] interestRows = itAcListDs.Tables[0].Select("AcACtId ='#FD'");

                        // The same variable now holds just the "#FD" account list, and it is used
                        // to read non-zero fixed-deposit sub-accounts as at the interest date.
                        nonLinkedAcIdStr = BusinessHelper.getInListString(interestRows, "AcMastID");

                        instDs = midSubObj.getShortSubAcBalStatus(
                            "AcSub.AcParentID IN(" + nonLinkedAcIdStr + ")",
                            intPaybleDt, "LEDGBALANCE.BAL<>0",yrStartDt);

                        DataRow[] drsInt = itAcListDs.Tables[0].Select("AcActId ='#INTPYBL'");
                        DataSet dsStage;

                        DataRow drInt;
                        decimal instCap;
                        foreach (DataRow dr in instDs.Tables[0].Rows)
                        {
                            dsStage = dpStatusObj.getDpStatusByID(dr["AcParentId"].ToString(), dr["AcmastId"].ToString(), dr["LocID"].ToString(),
                                intPaybleDt, intPaybleDt, 1, true,strLocID,aisCustomerID,yrStartDt);
                            drInt = dsStage.Tables[0].Rows[0];
                            // Interest due is accrued interest plus bonus interest, taken from the
                            // first row of the deposit status. Only a positive total adds a row.
                            instCap = decimal.Parse(drInt["_BALINT"].ToString()) + decimal.Parse(drInt["_TotBonusInt"].ToString());
                            if (instCap > 0)
                            {
                                drInstCap = shortSubSlabDs.Tables[0].NewRow();
                                SmUtils.TableHelper.CopyData(dr, drInstCap);
                                // The copied row is reassigned to the first "#INTPYBL" account,
                                // and BAL is set to the interest rounded to a whole number. For
                                // example, 1,350.50 rounds to 1,350 because halves go to the even
                                // number.
                                drInstCap["AcParentId"] = drsInt[0]["AcmastId"];
                                drInstCap["AcParentName"] = drsInt[0]["Account"];
                                drInstCap["BAL"] = Math.Round(instCap);
                                shortSubSlabDs.Tables[0].Rows.Add(drInstCap);
                            }
                        }
                    }
                }

                decimal bal = 0;
                foreach (DataRow dr in shortSubSlabDs.Tables[0].Rows)
                {
                    // Every row, including linked and interest rows, is placed in a slab of
                    // amtSlabId by its BAL. A null BAL counts as zero.
                    bal = (dr["BAL"] == DBNull.Value) ? 0 : decimal.Parse(dr["BAL"].ToString());
                    dpStatusObj.fillAmountSlab(dr, amtSlabId, bal);
                }
            }
            
            return shortSubSlabDs;
        }
        #endregion

        #endregion

        #region Private
         /// <summary>
         /// Builds fortnight rows whose reporting dates fall between fromDt and toDt. Each row has
         /// RepDt, FromDt 13 days earlier, which starts the 14-day span, and AltFriDt 28 days
         /// before RepDt.
         /// </summary>
         private DataSet getAltFriList(string fromDt,string toDt)
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            dt.Columns.Add("RepDt",typeof(DateTime));
            dt.Columns.Add("FromDt", typeof(DateTime));
            dt.Columns.Add("AltFriDt", typeof(DateTime));
            ds.Tables.Add(dt);
            //Let baseDate be 6th Jan 2006,Please note CRR@14 Days every fortnight with fortnightly Software Break
            DateTime dtBaseDate = new DateTime(2006, 1, 6);
            //FromDate is  must present inside
            DateTime dtFromDt = DateTime.Parse(Common.Utility.CleanDate(fromDt));
            DateTime dtToDt = DateTime.Parse(Common.Utility.CleanDate(toDt));
            //current From Duration Days
            int curFromDurDays = Common.Utility.dayDifference(dtBaseDate, dtFromDt);
            //current Duration
            int curDurDays = curFromDurDays / 14;
            // refBreakDate is the last fortnight boundary on or before fromDt. For example, with
            // fromDt 20 days after the base date, integer division gives 1 and the boundary is
            // base plus 14.
            DateTime refBreakDate = dtBaseDate.AddDays(curDurDays * 14);
            //This is must since loop start is  +=14 straightaway
            DateTime dtDateFrom = (refBreakDate.Equals(dtFromDt))?dtFromDt:refBreakDate.AddDays(14);
            DataRow dr;
            for (DateTime dtDate = dtDateFrom; dtDate <= dtToDt; dtDate = dtDate.AddDays(14))
            {
                dr = ds.Tables[0].NewRow();
                dr["RepDt"] = dtDate;
                dr["FromDt"] = dtDate.AddDays(-13);
                dr["AltFriDt"] = dtDate.AddDays(-28);
                ds.Tables[0].Rows.Add(dr);
            }
            return ds;
        }

         /// <summary>
        ///  Gets AltFriList from given date 
        /// </summary>
        /// <param name="toDt">toDate</param>
        /// <returns>FromDate is always start of the month</returns>
        public DataSet getAltFriList(string toDt)
        {
            DateTime dt = DateTime.Parse(toDt);
            DateTime dtDt = Common.Utility.getMonthStartDt(dt);


            return getAltFriList(dtDt.ToString(), dt.ToString());
        }

         /// <summary>
         /// The trial balance as at toDate with the "#ALL" and "1=1" filters. Callers read its
         /// ACMASTID and AMOUNT columns, either directly or through setRepAmount.
         /// </summary>
         private DataSet getAcBalanceList(string toDate)
         {
             FinalAc finalAcObj = new FinalAc();
             DataSet tempDs = finalAcObj.getTrialBal(Utility.CleanDate(toDate),
                 "#ALL", "#ALL", "1=1",
                 string.Empty);
             return tempDs;
         }

         /// <summary>
         /// get Daily Account Balances
         /// </summary>
         /// <param name="clbalDs">opening balances</param>
         /// <param name="dailyTranDs">day wise transaction balances</param>
         /// <returns></returns>
         private DataSet getMergedDayWiseAcBalList(DataSet clbalDs,DataSet dailyTranDs,DateTime dt_FromDt,DateTime dt_ToDt)
         {
             Account accountObj = new Account();
             // Every account in the Account table is included, ordered by Pname, so accounts with
             // no balance or movement still get a zero row for each day.
             DataSet acDs = accountObj.getByCommandString("SELECT AcParentId,AcparentName,AcparentNameK, AcparentType" + 
             ",AcMastId ,Account , Accountk, AcParentPrintOrder,Type,PrintOrder,Pname,DrCr" +
             "  FROM Account "
             + Common.Settings.dbNoLockString + " " +
                 "ORDER BY Pname");
             DataSet dailyCashDs = acDs.Clone();
             dailyCashDs.Tables[0].Columns.Add("Dt", typeof(DateTime));
             dailyCashDs.Tables[0].Columns.Add("Amount", typeof(decimal));
             DataRow drNew;
             decimal avalBal;
             decimal amount;
             decimal balBf;
             DataRow[] drs;
             DateTime dt_Stage = dt_FromDt;
                 foreach (DataRow dr in acDs.Tables[0].Rows)
                 {

                     drs = clbalDs.Tables[0].Select("AcmastId ='" + dr["AcmastId"] + "'");

                     if (drs.Length > 0)
                     {
                         // Only the first matching opening row is used. An account missing from
                         // the opening balances starts at zero.
                         avalBal = decimal.Parse(drs[0]["AMOUNT"].ToString());
                     }
                     else
                     {
                         avalBal = 0;
                     }
                     balBf = avalBal;

                     for (; dt_Stage <= dt_ToDt; dt_Stage = dt_Stage.AddDays(1))
                     {
                         // Each account and day does its own Select on the transaction table, so
                         // the cost grows with accounts times days.
                         drs = (dailyTranDs.Tables[0]).Select
                             ("AcmastId ='" + dr["AcmastId"] +
                             "' AND DT ='" + Utility.CleanDate(dt_Stage.ToString()) + "'");
                         if (drs.Length > 0)
                         {
                             amount = decimal.Parse(drs[0]["AMOUNT"].ToString());
                         }
                         else
                         {
                             amount = 0;
                         }
                         drNew = dailyCashDs.Tables[0].NewRow();
                         foreach (DataColumn dc in acDs.Tables[0].Columns)
                         {
                             drNew[dc.ColumnName] = dr[dc.ColumnName];

                         }
                         balBf += amount;
                         drNew["Dt"] = dt_Stage;
                         drNew["Amount"] = balBf;
                         dailyCashDs.Tables[0].Rows.Add(drNew);

                     }
                     // The inner loop moves the shared date variable forward, so it is reset here
                     // before the next account's days are built.
                     dt_Stage = dt_FromDt;
             }
             return dailyCashDs;
         }
        #endregion
    }
}
