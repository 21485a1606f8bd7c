/*
 * Builds loan overdue and action-code summaries for report items. The constructor adds a TOTOD
 * column to the caller's loan table and fills it for each account from LnStatus, up to the cleaned
 * date. It then keeps that table as shared state. fillLoanOD and fillLoanActions total TOTOD for
 * each report-item row, taking the loans whose AcParentId is among the item's accounts;
 * fillLoanActions also tags each loan with its latest action code and splits the totals by 'ARB'
 * and 'EP'. fillSHGLoans writes a single summary row of share-capital and loan figures for '#SHG'
 * records. Columns added with Columns.Add throw DuplicateNameException if they already exist, so
 * the constructor, fillLoanActions and fillSHGLoans each run once per data set.
 */
using System;
using System.Data;
using BusinessRules;
using Common;
using Loan;


namespace Mid.BDPBL
{
    class BDPLoanStatus
    {
        /// <summary>
        /// The caller's loan DataSet, the same instance with TOTOD added. fillLoanActions later
        /// adds LnActionCode to it. The Compute filters elsewhere rely on its AcParentId, OPBAL,
        /// CR, CLBAL and OrgTypeId columns.
        /// </summary>
        private DataSet _LoanDrCrWithStatusDs;
        /// <summary>
        /// Report date after Utility.CleanDate; it is the status cut-off here and the date for the
        /// last action-code lookup in fillLoanActions.
        /// </summary>
        private string _Date;

        /// <summary>
        /// Both the status date and the interest date are set to the report date, with
        /// processInterest false. One config object is reused for every getLoanTotOD call.
        /// </summary>
        public BDPLoanStatus(DataSet lnSourceDs,string lnAcParentIdInList, string date,string strLocID,string bookBeginDT)
        {
            _Date = Utility.CleanDate(date);
            // This mutates the caller's table, so constructing a second instance over the same
            // DataSet throws DuplicateNameException.
            lnSourceDs.Tables[0].Columns.Add("TOTOD", typeof(decimal));
            LnStatusConfig lnConfig = new LnStatusConfig();
            lnConfig.lnStatusUpToDate = _Date;
            lnConfig.lnIntUpToDate = _Date;
            lnConfig.processInterest = false;

            LnStatus lnSt = new LnStatus();

            foreach (DataRow lnDr in lnSourceDs.Tables[0].Rows)
            {
                lnDr["TOTOD"] = lnSt.getLoanTotOD(lnDr["AcmastId"].ToString(), lnConfig, strLocID, bookBeginDT);
            }
            _LoanDrCrWithStatusDs = lnSourceDs;
        }

        /// <summary>
        /// Writes three values for each report item: the count of loans with nonzero overdue, their
        /// overdue total, and that total divided by roundVal. A loan belongs to an item when its
        /// AcParentId appears among the AcmastId values of the item's accounts.
        /// </summary>
        public void fillLoanOD(DataSet repitemSourceDs, MidReportHelperProperties midReportHelperProperties)
        {
            BusinessHelper.createColumn(repitemSourceDs, "TotOdNo", "INTEGER");
            BusinessHelper.createColumn(repitemSourceDs, "TotOdAmount", "DECIMAL");
            BusinessHelper.createColumn(repitemSourceDs, "TotOdAmountRound", "DECIMAL");
            int totOdNo;
            int roundVal = midReportHelperProperties.roundVal;
            MidReportHelper midReportHelper = new MidReportHelper();
            foreach (DataRow dr in repitemSourceDs.Tables[0].Rows)
            {
                DataSet itAcs = midReportHelper.getRepItAcList(dr["RepItemMastId"].ToString(), false);
                string inListStr =BusinessHelper.getInListString(itAcs.Tables[0], "AcmastId");
                // A null in-list means there is nothing to filter by, so the item gets zeros
                // instead of an IN() expression with no values.
                if (inListStr == null)
                {
                    dr["TotOdNo"] = 0;
                    dr["TotOdAmount"] = 0;
                    dr["TotOdAmountRound"] = 0;
                    continue;
                }
                // Only rows with nonzero TOTOD are counted. The sum below needs no such filter,
                // because zero rows add nothing and SUM skips null values.
                object oTot = _LoanDrCrWithStatusDs.Tables[0].Compute("Count(TOTOD)",
                   "AcParentId IN(" + inListStr + ") AND TOTOD <>0");
                // Compute yields DBNull when no row matches, which is mapped to 0.
                totOdNo = oTot == DBNull.Value ? 0 : int.Parse(oTot.ToString());
                object oTotAmt= _LoanDrCrWithStatusDs.Tables[0].Compute("SUM(TOTOD)",
                   "AcParentId IN(" + inListStr + ")");
                Decimal totOdAmt = oTotAmt == DBNull.Value ? 0 : decimal.Parse(oTotAmt.ToString());
                dr["TotOdNo"] = totOdNo; 
                dr["TotOdAmount"]=totOdAmt;
                // Decimal Math.Round with no mode rounds halves to even. With roundVal 1000, a
                // total of 2500 gives 2.5 and then 2, while 3500 gives 4. The zero check skips the
                // division, so a zero roundVal only fails when the total is nonzero.
                dr["TotOdAmountRound"] = totOdAmt==0?0:Math.Round(totOdAmt / roundVal, 0);
            }

        }

        /// <summary>
        /// Tags each loan with its latest action code up to the report date, then recomputes the
        /// overdue totals and adds counts and amounts restricted to 'ARB' and 'EP'. It writes
        /// TotOdNo, TotOdAmount and TotOdAmountRound without creating them, so fillLoanOD must have
        /// added those columns first.
        /// </summary>
        public void fillLoanActions(DataSet repitemSourceDs, string lnAcParentIdInList, MidReportHelperProperties midReportHelperProperties)
        {
            _LoanDrCrWithStatusDs.Tables[0].Columns.Add("LnActionCode", typeof(string));
            LnStatus lnStatus = new LnStatus();
            // One query fetches the codes for all loans under the given parents; each loan is then
            // matched in memory by AcmastId below.
            DataSet lnActionCodesDs = lnStatus.getLastLoanActionCodeList("AcParentId IN(" + lnAcParentIdInList + ")", _Date);
            
            DataRow[] lnActionRows;
            foreach (DataRow drLnAc in _LoanDrCrWithStatusDs.Tables[0].Rows)
            {
                // AcmastId is quoted into the filter as text, and when several rows match only the
                // first is used.
                lnActionRows = lnActionCodesDs.Tables[0].Select("AcmastId ='" + drLnAc["AcmastId"] + "'");
                if (lnActionRows.Length > 0)
                {
                    drLnAc["LnActionCode"] = lnActionRows[0]["LnActionCode"];
                }
                else
                {
                    // Loans with no action get an empty code, which matches neither 'ARB' nor 'EP'
                    // in the filters below.
                    drLnAc["LnActionCode"] = string.Empty;
                }
            }

            repitemSourceDs.Tables[0].Columns.Add("TotARBNo", typeof(int));
            repitemSourceDs.Tables[0].Columns.Add("TotARBAmount", typeof(decimal));
            repitemSourceDs.Tables[0].Columns.Add("TotARBAmountRound", typeof(decimal));
            repitemSourceDs.Tables[0].Columns.Add("TotEPNo", typeof(int));
            repitemSourceDs.Tables[0].Columns.Add("TotEPAmount", typeof(decimal));
            repitemSourceDs.Tables[0].Columns.Add("TotEPAmountRound", typeof(decimal));
            int totOdNo=0;
            int roundval = midReportHelperProperties.roundVal;
            MidReportHelper midReportHelper = new MidReportHelper();
            foreach (DataRow dr in repitemSourceDs.Tables[0].Rows)
            {
                DataSet itAcs = midReportHelper.getRepItAcList(dr["RepItemMastId"].ToString(), false);
                string inListStr =BusinessHelper.getInListString(itAcs.Tables[0], "AcmastId");
                // Every output column is zeroed for items without accounts, so the row carries no
                // DBNull.
                if (inListStr == null)
            {
                    dr["TotOdNo"] = 0;
                    dr["TotOdAmount"] = 0;
                    dr["TotOdAmountRound"] = 0;
                    dr["TotARBNo"] = 0;
                    dr["TotARBAmount"] = 0;
                    dr["TotARBAmountRound"] = 0;
                    dr["TotEPNo"] = 0;
                    dr["TotEPAmount"] = 0;
                    dr["TotEPAmountRound"] = 0;
                    continue;
            }
            // These are the same overall figures as in fillLoanOD, recomputed here for each item
            // row.
            object oTot = _LoanDrCrWithStatusDs.Tables[0].Compute("Count(TOTOD)",
               "AcParentId IN(" + inListStr + ") AND TOTOD <>0");
            totOdNo = oTot == DBNull.Value ? 0 : int.Parse(oTot.ToString());
            object oTotAmt = _LoanDrCrWithStatusDs.Tables[0].Compute("SUM(TOTOD)",
               "AcParentId IN(" + inListStr + ")");
            Decimal totOdAmt = oTotAmt == DBNull.Value ? 0 : decimal.Parse(oTotAmt.ToString());
            dr["TotOdNo"] = totOdNo;
            dr["TotOdAmount"] = totOdAmt;
            dr["TotOdAmountRound"] = totOdAmt == 0 ? 0 : Math.Round(totOdAmt / roundval, 0);


            // This filter needs the LnActionCode column filled above. A loan counts only if it has
            // nonzero overdue and its last action is 'ARB'.
            oTot = _LoanDrCrWithStatusDs.Tables[0].Compute("Count(TOTOD)",
               "AcParentId IN(" + inListStr + ") AND TOTOD <>0 AND LnActionCode='ARB'");
            totOdNo = oTot == DBNull.Value ? 0 : int.Parse(oTot.ToString());
            oTotAmt = _LoanDrCrWithStatusDs.Tables[0].Compute("SUM(TOTOD)",
               "AcParentId IN(" + inListStr + ") AND LnActionCode ='ARB'");
            totOdAmt = oTotAmt == DBNull.Value ? 0 : decimal.Parse(oTotAmt.ToString());
            dr["TotARBNo"] = totOdNo;
            dr["TotARBAmount"] = totOdAmt;
            dr["TotARBAmountRound"] = totOdAmt == 0 ? 0 : Math.Round(totOdAmt / roundval, 0);


            // Each loan carries a single code, so the ARB and EP figures are disjoint subsets of
            // the overall totals.
            oTot = _LoanDrCrWithStatusDs.Tables[0].Compute("Count(TOTOD)",
               "AcParentId IN(" + inListStr + ") AND TOTOD <>0 AND LnActionCode='EP'");
            totOdNo = oTot == DBNull.Value ? 0 : int.Parse(oTot.ToString());
            oTotAmt = _LoanDrCrWithStatusDs.Tables[0].Compute("SUM(TOTOD)",
               "AcParentId IN(" + inListStr + ") AND LnActionCode ='EP'");
            totOdAmt = oTotAmt == DBNull.Value ? 0 : decimal.Parse(oTotAmt.ToString());
            dr["TotEPNo"] = totOdNo;
            dr["TotEPAmount"] =totOdAmt;
                dr["TotEPAmountRound"] = totOdAmt == 0 ? 0 : Math.Round(totOdAmt / roundval, 0);
            }
        }

        /// <summary>
        /// Appends one summary row to shgloanDtBl. The first three counts come from share-capital
        /// sub-accounts of '#SHG' organisation types over yearStartDt to date. The remaining
        /// figures come from the stored loan table filtered to OrgTypeId '#SHG'.
        /// </summary>
        public void fillSHGLoans(DataTable  shgloanDtBl,string yearStartDt,string date,string locID, MidReportHelperProperties midReportHelperProperties)
        {
            yearStartDt= Utility.CleanDate(yearStartDt);
            date=Utility.CleanDate(date);
            Account account =new Account();
            // Share-capital accounts are found by super id and turned into an in-list for the
            // sub-account query.
            DataSet srcDs = account.getByAcSuperID("#ACMASSHARECAPITAL");
            string inListStr =BusinessHelper.getInListString(srcDs.Tables[0], "AcmastId");
            SubAccount subacc = new SubAccount();
            // Sub-account receipts and disbursements with opening balance, restricted to '#SHG'
            // organisation types. Its OPBAL, CR and CLBAL columns feed the three counts below.
            srcDs = subacc.getSubAcRandDWithOpBal("ACSUBALL", inListStr, yearStartDt, date, locID, "#ALL"
                , "AcSubAll.OrgTypeId ='#SHG'", null);
            shgloanDtBl.Columns.Add("slno", typeof(int));
            shgloanDtBl.Columns.Add("TotSHGOPNo", typeof(int));
            shgloanDtBl.Columns.Add("TotSHGAddNo", typeof(int));
            shgloanDtBl.Columns.Add("TotSHGCLNo", typeof(int));
            shgloanDtBl.Columns.Add("TotSHGLoanOpNo", typeof(int));
            shgloanDtBl.Columns.Add("TotSHGLoanOpAmount", typeof(decimal));
            shgloanDtBl.Columns.Add("TotSHGLoanOpAmountRound", typeof(decimal));
            shgloanDtBl.Columns.Add("TotSHGLoanRcptNo", typeof(int));
            shgloanDtBl.Columns.Add("TotSHGLoanRcptAmount", typeof(decimal));
            shgloanDtBl.Columns.Add("TotSHGLoanRcptAmountRound", typeof(decimal));
            shgloanDtBl.Columns.Add("TotSHGLoanClNo", typeof(int));
            shgloanDtBl.Columns.Add("TotSHGLoanClAmount", typeof(decimal));
            shgloanDtBl.Columns.Add("TotSHGLoanClAmountRound", typeof(decimal));
            shgloanDtBl.Columns.Add("TotSHGLoanODNo", typeof(int));
            shgloanDtBl.Columns.Add("TotSHGLoanODAmount", typeof(decimal));
            shgloanDtBl.Columns.Add("TotSHGLoanODAmountRound", typeof(decimal));


            object oTot;
            Decimal totAmt;
            int roundval=midReportHelperProperties.roundVal;
            int totOdNo;
            DataRow dr = shgloanDtBl.NewRow();
            dr["Slno"]=1;
            oTot = srcDs.Tables[0].Compute("COUNT(OPBAL)",
                    "OPBAL<>0");
            dr["TotSHGOPNo"] = oTot == DBNull.Value ? 0 : int.Parse(oTot.ToString());

            // Additions are members with no opening balance but a nonzero credit in the period.
            // For example, OPBAL 0 with CR 500 counts, while OPBAL 200 with CR 500 does not.
            oTot = srcDs.Tables[0].Compute("COUNT(CR)",
                    "OPBAL=0 AND CR <>0");
            dr["TotSHGAddNo"] = oTot == DBNull.Value ? 0 : int.Parse(oTot.ToString());

            oTot = srcDs.Tables[0].Compute("COUNT(CLBAL)",
                    "CLBAL<>0");
            dr["TotSHGCLNo"] = oTot == DBNull.Value ? 0 : int.Parse(oTot.ToString());


            oTot = _LoanDrCrWithStatusDs.Tables[0].Compute("COUNT(OPBAL)",
                    "OPBAL<>0 AND OrgTypeId ='#SHG'");
            dr["TotSHGLoanOpNo"] = oTot == DBNull.Value ? 0 : int.Parse(oTot.ToString());
            
            oTot = _LoanDrCrWithStatusDs.Tables[0].Compute("SUM(OPBAL)",
                     "OPBAL<>0 AND OrgTypeId ='#SHG'");
            totAmt = oTot == DBNull.Value ? 0 : decimal.Parse(oTot.ToString());
                // Opening and closing loan sums are made positive, so -12000 becomes 12000; the
                // receipt and overdue sums keep their sign.
                totAmt = Math.Abs(totAmt);
            dr["TotSHGLoanOpAmount"] = totAmt;
            dr["TotSHGLoanOpAmountRound"] = totAmt == 0 ? 0 : Math.Round(totAmt / roundval, 0);

            oTot = _LoanDrCrWithStatusDs.Tables[0].Compute("COUNT(CR)",
                    "CR<>0 AND OrgTypeId ='#SHG'");
            dr["TotSHGLoanRcptNo"] = oTot == DBNull.Value ? 0 : int.Parse(oTot.ToString());

            // The receipt sum takes every '#SHG' row, while the count above takes only nonzero CR
            // rows. Zero rows add nothing, so the two agree.
            oTot = _LoanDrCrWithStatusDs.Tables[0].Compute("SUM(CR)",
                     "OrgTypeId ='#SHG'");
            totAmt= oTot == DBNull.Value ? 0 : decimal.Parse(oTot.ToString());
            dr["TotSHGLoanRcptAmount"] = totAmt;
            dr["TotSHGLoanRcptAmountRound"] = totAmt == 0 ? 0 : Math.Round(totAmt / roundval, 0);


            oTot = _LoanDrCrWithStatusDs.Tables[0].Compute("COUNT(CLBAL)",
                    "CLBAL<>0 AND OrgTypeId ='#SHG'");
            dr["TotSHGLoanClNo"] = oTot == DBNull.Value ? 0 : int.Parse(oTot.ToString());
            oTot = _LoanDrCrWithStatusDs.Tables[0].Compute("SUM(CLBAL)",
                      "OrgTypeId ='#SHG'");
            totAmt = oTot == DBNull.Value ? 0 : decimal.Parse(oTot.ToString());
            totAmt = Math.Abs(totAmt);
            dr["TotSHGLoanCLAmount"] = totAmt;
            dr["TotSHGLoanCLAmountRound"] = totAmt == 0 ? 0 : Math.Round(totAmt / roundval, 0);

            oTot = _LoanDrCrWithStatusDs.Tables[0].Compute("Count(TOTOD)",
               "TOTOD <>0 AND OrgTypeId ='#SHG'");
            totOdNo= oTot == DBNull.Value ? 0 : int.Parse(oTot.ToString());
            oTot = _LoanDrCrWithStatusDs.Tables[0].Compute("SUM(TOTOD)",
               "OrgTypeId ='#SHG'");
            totAmt = oTot == DBNull.Value ? 0 : decimal.Parse(oTot.ToString());
            dr["TotSHGLoanODNo"] = totOdNo;
            dr["TotSHGLoanODAmount"] = totAmt;
            dr["TotSHGLoanODAmountRound"] = totAmt== 0 ? 0 :Math.Round(totAmt / roundval, 0);

            // NewRow does not attach the row to the table; it joins only here, after every field
            // is set.
            shgloanDtBl.Rows.Add(dr);

        }
    }
}
