/*
 * Fills balance-sheet report rows with amounts. The constructor loads a trial balance and a
 * profit-or-loss figure once. The two fill methods then walk a caller's report-item table and
 * write an amount and a rounded amount into named columns of each row. Rows with one fixed
 * RepDetId take the profit-or-loss figure, on the liability side when it is positive and on the
 * asset side when it is negative. Every other row is priced by MidReportHelper.setRepAmount
 * against the stored trial balance, and the shared MidReportHelperProperties object is rewritten
 * for each priced row, so afterwards it holds the last priced row's values.
 */
using System;
using System.Data;
using Common;

namespace Mid.BDPBL
{
    class BDPAssetLiability
    {
        #region Declaration
        /// <summary>
        /// Trial balance loaded once by the constructor; its table 0 is handed to setRepAmount for
        /// every row that takes the default branch.
        /// </summary>
        DataSet _assetLiabilityDS;
        /// <summary>
        /// Signed profit or loss: a positive value lands on the liability row, a negative one on
        /// the asset row as its absolute value, and zero on neither.
        /// </summary>
        decimal _profitOrLoss;
        String _Date;
        #endregion Declaration

        #region Constructor
        public BDPAssetLiability(String date, string locID, string secID)
        {
            _Date = Utility.CleanDate(date);
            BusinessRules.FinalAc financialAccount = new BusinessRules.FinalAc();
            _assetLiabilityDS = financialAccount.getTrialBal(_Date, locID, "#ALL", "1=1", string.Empty);
            DateTime toDate;
            // The profit-or-loss period starts one day after the same date a year earlier: for a
            // date D, fromDate becomes D minus one year and toDate that plus one day, and this
            // start goes in as the first argument with _Date as the end. DateTime.Parse follows
            // the current culture, so the cleaned date must parse under it.
            DateTime fromDate = DateTime.Parse(_Date);
            fromDate = fromDate.AddYears(-1);
            toDate = fromDate.AddDays(1);
            _profitOrLoss = financialAccount.getBalanceSheetProfitOrLoss(Utility.CleanDate(toDate.ToString()), _Date, locID, "#ALL");
        }
        #endregion Constructor

        #region LiabiltyReportItem

        /// <summary>
        /// Adds the two decimal columns when missing, then sets both to 0 on every row, so rows
        /// without a RepItemMastId end at zero instead of keeping earlier values.
        /// </summary>
        public void fillLiabilty(DataSet repitemSourceDs, MidReportHelperProperties midReportHelperProperties, string amtFieldName, string amtRoundFieldName)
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
            string repDetID;
            foreach (DataRow dr in repitemSourceDs.Tables[0].Rows)
            {
                dr[amtFieldName] = 0;
                dr[amtRoundFieldName] = 0;
                if (dr.IsNull("RepItemMastId") || dr["RepItemMastId"].ToString() == string.Empty)
                    continue;
                repDetID = dr["RepDetId"].ToString();
                switch(repDetID)
                {
                    #region Itempatta
                    // With roundVal 1000, a profit of 150000 gives 150000 and Math.Round(150) =
                    // 150, while a loss leaves this row at 0. A roundVal of 0 raises
                    // DivideByZeroException here only when there is a profit.
                    case ("#REPDT1301")://profit and loss
                        dr[amtFieldName] = _profitOrLoss > 0 ? _profitOrLoss : 0;
                        dr[amtRoundFieldName] = _profitOrLoss > 0 ? Math.Round((_profitOrLoss / midReportHelperProperties.roundVal), 0) : 0;
                        break;
                    #endregion

                    #region Itempatta
                    default:
                        // These three properties are overwritten for each row before setRepAmount
                        // reads them, and amount and roundAmount are reset first because they are
                        // passed by ref.
                        midReportHelperProperties.repItemMastID = dr["RepItemMastId"].ToString();
                        amount = 0;
                        roundAmount = 0;
                        midReportHelperProperties.sourceAcBalTbl = _assetLiabilityDS.Tables[0];
                        midReportHelperProperties.toDate = _Date;

                        repHelper.setRepAmount(midReportHelperProperties, ref amount, ref roundAmount);
                        dr[amtFieldName] = amount;
                        dr[amtRoundFieldName] = roundAmount;
                        break;
                    #endregion
                }
            }
        }
        #endregion LiabiltyReportItem

        #region AssetReportItem

        /// <summary>
        /// Same row walk as fillLiabilty; only the profit-or-loss RepDetId and its sign test
        /// differ.
        /// </summary>
        public void fillAssets(DataSet repitemSourceDs, MidReportHelperProperties midReportHelperProperties, string amtFieldName, string amtRoundFieldName)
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
            string repDetailID;
            foreach (DataRow dr in repitemSourceDs.Tables[0].Rows)
            {
                dr[amtFieldName] = 0;
                dr[amtRoundFieldName] = 0;
                if (dr.IsNull("RepItemMastId") || dr["RepItemMastId"].ToString() == string.Empty)
                    continue;
                repDetailID = dr["RepDetId"].ToString();
                switch(repDetailID)
                {
                    #region Itempatta
                    // A loss of -2500 with roundVal 1000 gives 2500 and Math.Round(2.5, 0) = 2,
                    // since decimal rounding defaults to round-half-to-even; a profit leaves this
                    // row at 0.
                    case ("#REPDT1322")://profit and loss
                        dr[amtFieldName] =  _profitOrLoss < 0 ? Math.Abs(_profitOrLoss) : 0;
                        dr[amtRoundFieldName] = _profitOrLoss < 0 ? Math.Round((Math.Abs(_profitOrLoss) / midReportHelperProperties.roundVal), 0) : 0;
                        break;
                    #endregion Itempatta

                    #region Itempatta
                    default:
                        midReportHelperProperties.repItemMastID = dr["RepItemMastId"].ToString();
                        amount = 0;
                        roundAmount = 0;
                        midReportHelperProperties.sourceAcBalTbl = _assetLiabilityDS.Tables[0];
                        midReportHelperProperties.toDate = _Date;

                        repHelper.setRepAmount(midReportHelperProperties, ref amount, ref roundAmount);
                        dr[amtFieldName] = amount;
                        dr[amtRoundFieldName] = roundAmount;
                        break;
                    #endregion
                }
            }
        }
        #endregion
    }

}
