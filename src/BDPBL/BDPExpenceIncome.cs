/*
 * Fills profit-and-loss report rows: the constructor fetches income and expense data for a period
 * once, and fillExpIncome prices each report-item row through MidReportHelper.setRepAmount against
 * one of those two tables. Rows without a RepItemMastId stay at 0, and the shared properties
 * object keeps the last priced row's settings.
 */
using System;
using System.Data;
using BusinessRules;
using Common;

namespace Mid.BDPBL
{
    class BDPExpenceIncome
    {
        #region Declaration

        /// <summary>
        /// Cleaned end date, set as toDate before every priced row.
        /// </summary>
        string _Date;
        DataSet _ExpIncomeDS;

        #endregion Declaration

        #region Constructor
        public BDPExpenceIncome(string fromDt, string date, string locID)
        {
            _Date = Utility.CleanDate(date);
            FinalAc finalAcount = new FinalAc();
            // fromDt and date are passed to ProfitandLossAc as received; only _Date is cleaned.
            // The result must contain tables named "Income" and "Expense", which fillExpIncome
            // looks up by name.
            _ExpIncomeDS = finalAcount.ProfitandLossAc(fromDt, date, locID, "#ALL", 2, false);
        }
        #endregion Constructor

        #region ExpencesIncomeReportItem
        public void fillExpIncome(DataSet repitemSourceDs, MidReportHelperProperties midReportHelperProperties, string amtFieldName, string amtRoundFieldName)
        {
            //check for column of DATASET
            if (!repitemSourceDs.Tables[0].Columns.Contains(amtFieldName))
            {
                repitemSourceDs.Tables[0].Columns.Add(amtFieldName, typeof(decimal));
            }

            if (!repitemSourceDs.Tables[0].Columns.Contains(amtRoundFieldName))
            {
                repitemSourceDs.Tables[0].Columns.Add(amtRoundFieldName, typeof(decimal));
            }

            MidReportHelper repHelper = new MidReportHelper();
            decimal amount, roundAmount;
            foreach (DataRow dr in repitemSourceDs.Tables[0].Rows)
            {
                dr[amtFieldName] = 0;
                dr[amtRoundFieldName] = 0;
                if (dr.IsNull("RepItemMastId") || dr["RepItemMastId"].ToString() == string.Empty)
                    continue;
                midReportHelperProperties.repItemMastID = dr["RepItemMastId"].ToString();
                amount = 0;
                roundAmount = 0;
                // Only RepDetId #REPDT1244 reads from the "Income" table; every other row,
                // including one whose null RepDetId converts to an empty string, reads from
                // "Expense".
                switch (dr["RepDetId"].ToString())
                {
                    #region Itempatta
                    case ("#REPDT1244")://profit and loss                        
                        midReportHelperProperties.sourceAcBalTbl = _ExpIncomeDS.Tables["Income"];
                        break;
                    #endregion

                    #region Itempatta
                    default:                        
                        midReportHelperProperties.sourceAcBalTbl = _ExpIncomeDS.Tables["Expense"];
                        break;
                    #endregion
                }
                amount = 0;
                roundAmount = 0;
                midReportHelperProperties.toDate = _Date;

                repHelper.setRepAmount(midReportHelperProperties, ref amount, ref roundAmount);
                dr[amtFieldName] = amount;
                dr[amtRoundFieldName] = roundAmount;
            }
        }
        #endregion ExpencesIncomeReportItem        
    }

}
