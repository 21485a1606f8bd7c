/*
 * Builds inventory report figures from stock data. One path loads per-item opening, debit and
 * credit amounts in the constructor, and fillInventoryOpDrCr then appends one report row per item
 * with derived closing figures. The other path, fillInventoryAcClStock, prices existing
 * report-item rows through MidReportHelper.setRepAmount and stores the negated result. That second
 * path never reads the loaded stock data, so it can run on an instance made with the parameterless
 * constructor.
 */
using System;
using System.Data;
using BusinessRules;
using Common;
using DataAccess;
using Inventory;

namespace Mid.BDPBL
{
    class BDPInventory
    {
        #region Declaration      
        /// <summary>
        /// Per-item stock amounts with ItName, ItNameK, OPBAL, Dr and Cr columns. The parameterless
        /// constructor leaves it null, and fillInventoryOpDrCr then throws NullReferenceException.
        /// </summary>
        DataSet _InvOpDrCrDS;
        #endregion Declaration

        #region Contructor
        public BDPInventory() { }
        public BDPInventory(string fromDate, string date, string locID)
        {
            InvStockReport invStockReport = new InvStockReport();
            _InvOpDrCrDS = invStockReport.getItAmountRandDWithOP("1=1", fromDate, date, locID, "#ALL", null);
        }
        #endregion Contructor

        #region InventoryReportItem

        //Fill deatils related to OP Bal, Dr, Cr and Cl from RandD Bal sheet
        public void fillInventoryOpDrCr(DataTable repitemSourceTbl, MidReportHelperProperties midReportHelperProperties)
        {
            //check for column of DATASET
            repitemSourceTbl.Columns.Add("slno", typeof(int));
            // Columns are added without checking, so the table must not already hold any of them;
            // a second call on the same table throws DuplicateNameException.
            repitemSourceTbl.Columns.Add("Description", typeof(string));
            repitemSourceTbl.Columns.Add("DescriptionK", typeof(string));

            repitemSourceTbl.Columns.Add("TotOPAmount", typeof(decimal));
            repitemSourceTbl.Columns.Add("TotOPAmountRound", typeof(decimal));

            repitemSourceTbl.Columns.Add("TotDRAmount", typeof(decimal));
            repitemSourceTbl.Columns.Add("TotDRAmountRound", typeof(decimal));

            repitemSourceTbl.Columns.Add("TotCRAmount", typeof(decimal));
            repitemSourceTbl.Columns.Add("TotCRAmountRound", typeof(decimal));

            repitemSourceTbl.Columns.Add("TotCLAmount", typeof(decimal));
            repitemSourceTbl.Columns.Add("TotCLAmountRound", typeof(decimal));

            int slNo = 1;
            DataRow dr;
            decimal rd;
            int roundVal = midReportHelperProperties.roundVal;
            foreach (DataRow rdrow in _InvOpDrCrDS.Tables[0].Rows)
            {
                dr = repitemSourceTbl.NewRow();
                dr["slno"] = slNo++;
                dr["Description"] = rdrow["ItName"];
                dr["DescriptionK"] = rdrow["ItNameK"];

                // decimal.Parse of the text form throws FormatException when OPBAL, Dr or Cr is
                // DBNull, and it reads numbers in the current culture. Zero amounts skip the
                // division, so a roundVal of 0 fails only on nonzero amounts.
                rd = decimal.Parse(rdrow["OPBAL"].ToString());
                dr["TotOPAmount"] = rd;
                dr["TotOPAmountRound"] = (rd != 0) ? Math.Round((rd / roundVal), 0) : 0;

                rd = decimal.Parse(rdrow["Dr"].ToString());
                dr["TotDRAmount"] = rd;
                dr["TotDRAmountRound"] = (rd != 0) ? Math.Round((rd / roundVal), 0) : 0;

                rd = decimal.Parse(rdrow["Cr"].ToString());
                dr["TotCRAmount"] = rd;
                dr["TotCRAmountRound"] = (rd != 0) ? Math.Round((rd / roundVal), 0) : 0;

                // Closing is opening plus debit minus credit. The rounded closing is built from
                // the rounded parts rather than by rounding the closing amount, so the two can
                // disagree: with roundVal 1000, opening 1400 and debit 1400 give 1 + 1 = 2, while
                // 2800 / 1000 would round to 3.
                dr["TotCLAmount"] = decimal.Parse(dr["TotOPAmount"].ToString()) + decimal.Parse(dr["TotDRAmount"].ToString()) - decimal.Parse(dr["TotCRAmount"].ToString());
                dr["TotCLAmountRound"] = decimal.Parse(dr["TotOPAmountRound"].ToString()) + decimal.Parse(dr["TotDRAmountRound"].ToString()) - decimal.Parse(dr["TotCRAmountRound"].ToString());

                repitemSourceTbl.Rows.Add(dr);
            }
        }

        /// <summary>
        /// The rounded column is named clAmtFieldName plus "Round". repItemMastID is the only
        /// property set here; the source table, date and rounding value come from whatever the
        /// caller already placed on midReportHelperProperties.
        /// </summary>
        public void fillInventoryAcClStock(DataSet repitemSourceDs, MidReportHelperProperties midReportHelperProperties, string clAmtFieldName)
        {
            //check for column of DATASET
            if (!repitemSourceDs.Tables[0].Columns.Contains(clAmtFieldName))
            {
                BusinessHelper.createColumn(repitemSourceDs, clAmtFieldName, "DECIMAL");
            }

            string clRoundAmtFieldName = clAmtFieldName + "Round";
            if (!repitemSourceDs.Tables[0].Columns.Contains(clRoundAmtFieldName))
            {
                BusinessHelper.createColumn(repitemSourceDs, clRoundAmtFieldName, "DECIMAL");
            }

            MidReportHelper repHelper = new MidReportHelper();
            decimal amount, roundAmount;
            foreach (DataRow dr in repitemSourceDs.Tables[0].Rows)
            {
                dr[clAmtFieldName] = 0;
                dr[clRoundAmtFieldName] = 0;
                if (dr.IsNull("RepItemMastId") || dr["RepItemMastId"].ToString() == string.Empty)
                    continue;
                midReportHelperProperties.repItemMastID = dr["RepItemMastId"].ToString();
                amount = 0;
                roundAmount = 0;
                repHelper.setRepAmount(midReportHelperProperties, ref amount, ref roundAmount);
                // Both amounts have their sign flipped, so -5000 from setRepAmount is stored as
                // 5000.
                dr[clAmtFieldName] = amount * -1;
                dr[clRoundAmtFieldName] = roundAmount * -1;
            }
        }
        #endregion

    }

}
