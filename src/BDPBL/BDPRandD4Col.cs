/*
 * Builds a receipts-and-disbursements balance table for a date range and fills report-item rows
 * with amounts taken from it. The constructor loads opening balance, credits and debits per
 * account and adds a computed CLBAL column. It then appends cash-activity accounts whose credit or
 * debit is back-solved from their opening and closing balances. The fill methods add any missing
 * output columns, zero every row, and for each row with a RepItemMastId set fields on the shared
 * MidReportHelperProperties and call setRepAmount once per source column, writing the amount and
 * its rounded form. The properties object is mutated and keeps the last row's values afterwards.
 * getBDPInvRandd is a separate query returning receipts and disbursements for filtered accounts.
 */
using System;
using System.Data;
using BusinessRules;
using Common;

namespace Mid.BDPBL
{
    class BDPRandD4Col
    {
        /// <summary>
        /// Account balances for the range. fillWorkingCapital, fillAssetsCapitalInvestments and
        /// fillInventoryAcDrCr hand its first table to setRepAmount.
        /// </summary>
        private DataSet _randd4colDS;
        /// <summary>
        /// The cleaned end date, passed as toDate on every setRepAmount call.
        /// </summary>
        private string _Date;

        /// <summary>
        /// fromdate and date reach the account queries as given; only the stored _Date is cleaned.
        /// </summary>
        public BDPRandD4Col(string fromdate, string date, string locID)
        {

            _Date = Utility.CleanDate(date);
            Account account = new Account();
            _randd4colDS= account.getRandDOpCl(fromdate,date ,locID, "#ALL", null);
            // The DataTable evaluates an expression column itself, so the rows appended below get
            // CLBAL without it being written.
            DataColumn dtClBal = new DataColumn();
            dtClBal.DataType = System.Type.GetType("System.Decimal");
            dtClBal.ColumnName = "CLBAL";
            dtClBal.Expression = "OPBAL + CR - DR";
            _randd4colDS.Tables[0].Columns.Add(dtClBal);
            // Cash-activity accounts are added as extra rows, and their movement is derived from
            // balances rather than taken from the range query.
            DataSet srcDs=account.getByActId("#ACACTCASH");
            DataRow dr; decimal OpBalance, ClBalance;
            
            foreach (DataRow sdr in srcDs.Tables[0].Rows)
            {
                dr = _randd4colDS.Tables[0].NewRow();
                dr["AcmastId"] = sdr["AcmastId"];
                dr["Account"] = sdr["Account"];
                OpBalance=account.getOpbal(sdr["AcmastId"].ToString(), fromdate, locID, "#ALL");
                dr["OPBal"] = OpBalance;
                ClBalance = account.getClbal(sdr["AcmastId"].ToString(), date, locID, "#ALL");
                // The movement is split so the CLBAL expression reproduces the closing balance.
                // Opening 500 and closing 800 give Cr 300 and CLBAL 500+300-0=800. Opening 800 and
                // closing 500 give Dr 300 and CLBAL 500. Equal balances take the else branch, with
                // both set to zero.
                if (ClBalance > OpBalance)
                {
                    dr["Cr"] = ClBalance - OpBalance;
                    dr["Dr"] = 0;
                }
                else
                {
                    dr["Dr"] = OpBalance- ClBalance;
                    dr["Cr"] = 0;
                }
                // OPBal, Cr and Dr resolve to OPBAL, CR and DR because DataTable column lookup
                // ignores case when the names are unique.
                _randd4colDS.Tables[0].Rows.Add(dr);
            }

        }

      
        /// <summary>
        /// Fills opening and closing amounts for each report item from OPBAL and CLBAL. Columns are
        /// created only when absent, so several fill calls can share or revisit the same output
        /// names.
        /// </summary>
        public void fillWorkingCapital(DataSet repitemSourceDs, MidReportHelperProperties midReportHelperProperties
            ,string opAmtFieldName,string clAmtFieldName)
        {

            if (!repitemSourceDs.Tables[0].Columns.Contains(opAmtFieldName))
            {
                BusinessHelper.createColumn(repitemSourceDs, opAmtFieldName, "DECIMAL");
            }

            // Rounded values go to a column named after the amount column plus 'Round'; for
            // example, OpAmt becomes OpAmtRound.
            string opAmtRoundField = opAmtFieldName + "Round";
            if (!repitemSourceDs.Tables[0].Columns.Contains(opAmtRoundField))
            {
                BusinessHelper.createColumn(repitemSourceDs, opAmtRoundField, "DECIMAL");
            }
           

            if (!repitemSourceDs.Tables[0].Columns.Contains(clAmtFieldName))
            {
                BusinessHelper.createColumn(repitemSourceDs, clAmtFieldName, "DECIMAL");
            }
            string clAmtRoundField = clAmtFieldName + "Round";
            if (!repitemSourceDs.Tables[0].Columns.Contains(clAmtRoundField))
            {
                BusinessHelper.createColumn(repitemSourceDs, clAmtRoundField, "DECIMAL");
            }


            MidReportHelper mRepH = new MidReportHelper();

            decimal amt;
            decimal roundAmt;
            string wcFieldSource = string.Empty;
            foreach (DataRow dr in repitemSourceDs.Tables[0].Rows)
            {
                // Zeroing first means skipped rows hold 0 rather than DBNull or a value left by an
                // earlier call.
                dr[opAmtFieldName] = 0; dr[opAmtRoundField] = 0; dr[clAmtFieldName] = 0; dr[clAmtRoundField] = 0;
                // Rows with a null or empty report item id get no lookup.
                if (dr.IsNull("RepItemMastId") || dr["RepItemMastId"].ToString()==string.Empty)
                { continue; }

                midReportHelperProperties.repItemMastID = dr["RepItemMastId"].ToString();

                // amt and roundAmt are passed by ref, so they are reset before each call to keep
                // the previous result from carrying in.
                amt = 0;roundAmt= 0;
                midReportHelperProperties.sourceAcBalTbl = _randd4colDS.Tables[0];
                midReportHelperProperties.toDate = _Date;
                // The same properties object is reused; only the field name changes between the
                // opening and closing lookups.
                midReportHelperProperties.sourceAcBalFieldName = "OPBAL";
                mRepH.setRepAmount(midReportHelperProperties, ref amt, ref roundAmt);
                dr[opAmtFieldName] = amt;
                dr[opAmtRoundField] = roundAmt;

                amt = 0; roundAmt = 0;
                midReportHelperProperties.sourceAcBalFieldName = "CLBAL";
                mRepH.setRepAmount(midReportHelperProperties, ref amt, ref roundAmt);
                dr[clAmtFieldName] = amt;
                dr[clAmtRoundField] = roundAmt;

            }



        }

        /// <summary>
        /// Performs the same steps and lookups as fillWorkingCapital, opening from OPBAL and
        /// closing from CLBAL, writing to the column names passed in.
        /// </summary>
        public void fillAssetsCapitalInvestments(DataSet repitemSourceDs, MidReportHelperProperties midReportHelperProperties
            , string opAmtFieldName, string clAmtFieldName)
        {

            if (!repitemSourceDs.Tables[0].Columns.Contains(opAmtFieldName))
            {
                BusinessHelper.createColumn(repitemSourceDs, opAmtFieldName, "DECIMAL");
            }
            string opAmtRoundField = opAmtFieldName + "Round";
            if (!repitemSourceDs.Tables[0].Columns.Contains(opAmtRoundField))
            {
                BusinessHelper.createColumn(repitemSourceDs, opAmtRoundField, "DECIMAL");
            }


            if (!repitemSourceDs.Tables[0].Columns.Contains(clAmtFieldName))
            {
                BusinessHelper.createColumn(repitemSourceDs, clAmtFieldName, "DECIMAL");
            }
            string clAmtRoundField = clAmtFieldName + "Round";
            if (!repitemSourceDs.Tables[0].Columns.Contains(clAmtRoundField))
            {
                BusinessHelper.createColumn(repitemSourceDs, clAmtRoundField, "DECIMAL");
            }

            MidReportHelper mRepH = new MidReportHelper();

            decimal amt;
            decimal roundAmt;
            foreach (DataRow dr in repitemSourceDs.Tables[0].Rows)
            {
                dr[opAmtFieldName] = 0; dr[opAmtRoundField] = 0; dr[clAmtFieldName] = 0; dr[clAmtRoundField] = 0;
                if (dr.IsNull("RepItemMastId") || dr["RepItemMastId"].ToString() == string.Empty)
                { continue; }

                midReportHelperProperties.repItemMastID = dr["RepItemMastId"].ToString();

                amt = 0; roundAmt = 0;
               

                midReportHelperProperties.sourceAcBalTbl = _randd4colDS.Tables[0];
                midReportHelperProperties.toDate = _Date;
                midReportHelperProperties.sourceAcBalFieldName = "OPBAL";
                mRepH.setRepAmount(midReportHelperProperties, ref amt, ref roundAmt);
                dr[opAmtFieldName] = amt;
                dr[opAmtRoundField] = roundAmt;

                amt = 0; roundAmt = 0;
                midReportHelperProperties.sourceAcBalFieldName = "CLBAL";
                mRepH.setRepAmount(midReportHelperProperties, ref amt, ref roundAmt);
                dr[clAmtFieldName] = amt;
                dr[clAmtRoundField] = roundAmt;
            }

        }

        /// <summary>
        /// Fills the period debit and credit totals for each report item from the DR and CR columns
        /// of the stored range table. Missing columns are added directly as decimal with
        /// Columns.Add rather than through BusinessHelper.
        /// </summary>
        public void fillInventoryAcDrCr(DataSet repitemSourceDs, MidReportHelperProperties midReportHelperProperties
            , string drAmtFieldName, string crAmtFieldname)
        {

            if (!repitemSourceDs.Tables[0].Columns.Contains(drAmtFieldName))
            {
                repitemSourceDs.Tables[0].Columns.Add(drAmtFieldName, typeof(decimal));
            }
            string drAmtRoundField = drAmtFieldName + "Round";
            if (!repitemSourceDs.Tables[0].Columns.Contains(drAmtRoundField))
            {
                repitemSourceDs.Tables[0].Columns.Add(drAmtRoundField, typeof(decimal));
            }


            if (!repitemSourceDs.Tables[0].Columns.Contains(crAmtFieldname))
            {
                repitemSourceDs.Tables[0].Columns.Add(crAmtFieldname, typeof(decimal));
            }
            string crAmtRoundField = crAmtFieldname + "Round";
            if (!repitemSourceDs.Tables[0].Columns.Contains(crAmtRoundField))
            {
                repitemSourceDs.Tables[0].Columns.Add(crAmtRoundField, typeof(decimal));
            }

            MidReportHelper mRepH = new MidReportHelper();

            decimal amt;
            decimal roundAmt;
            foreach (DataRow dr in repitemSourceDs.Tables[0].Rows)
            {
                dr[drAmtFieldName] = 0; dr[drAmtRoundField] = 0; dr[crAmtFieldname] = 0; dr[crAmtRoundField] = 0;
                if (dr.IsNull("RepItemMastId") || dr["RepItemMastId"].ToString() == string.Empty)
                { continue; }

                midReportHelperProperties.repItemMastID = dr["RepItemMastId"].ToString();

                amt = 0; roundAmt = 0;

                
                    midReportHelperProperties.sourceAcBalTbl = _randd4colDS.Tables[0];
                    midReportHelperProperties.toDate=_Date;
                    // DR and CR are movements within the range, since CLBAL is OPBAL plus CR minus
                    // DR, so these amounts leave out the opening figure.
                    midReportHelperProperties.sourceAcBalFieldName = "DR";
               
                mRepH.setRepAmount(midReportHelperProperties, ref amt, ref roundAmt);
                dr[drAmtFieldName] = amt;
                dr[drAmtRoundField] = roundAmt;

                amt = 0; roundAmt = 0;
                
                    midReportHelperProperties.sourceAcBalTbl = _randd4colDS.Tables[0];
                    midReportHelperProperties.toDate = _Date;
                    midReportHelperProperties.sourceAcBalFieldName = "CR";
               
                mRepH.setRepAmount(midReportHelperProperties, ref amt, ref roundAmt);
                dr[crAmtFieldname] = amt;
                dr[crAmtRoundField] = roundAmt;
            }
        }

        /// <summary>
        /// Same as fillInventoryAcDrCr, except that sourceAcBalTbl is never set here. setRepAmount
        /// therefore reads whatever table the caller last placed in midReportHelperProperties,
        /// including one left by an earlier fill call.
        /// </summary>
        public void fillInventoryAcCurDrCr(DataSet repitemSourceDs, MidReportHelperProperties midReportHelperProperties
            , string drAmtFieldName, string crAmtFieldname)
        {

            if (!repitemSourceDs.Tables[0].Columns.Contains(drAmtFieldName))
            {
                repitemSourceDs.Tables[0].Columns.Add(drAmtFieldName, typeof(decimal));
            }
            string drAmtRoundField = drAmtFieldName + "Round";
            if (!repitemSourceDs.Tables[0].Columns.Contains(drAmtRoundField))
            {
                repitemSourceDs.Tables[0].Columns.Add(drAmtRoundField, typeof(decimal));
            }


            if (!repitemSourceDs.Tables[0].Columns.Contains(crAmtFieldname))
            {
                repitemSourceDs.Tables[0].Columns.Add(crAmtFieldname, typeof(decimal));
            }
            string crAmtRoundField = crAmtFieldname + "Round";
            if (!repitemSourceDs.Tables[0].Columns.Contains(crAmtRoundField))
            {
                repitemSourceDs.Tables[0].Columns.Add(crAmtRoundField, typeof(decimal));
            }

            MidReportHelper mRepH = new MidReportHelper();

            decimal amt;
            decimal roundAmt;
            foreach (DataRow dr in repitemSourceDs.Tables[0].Rows)
            {
                dr[drAmtFieldName] = 0; dr[drAmtRoundField] = 0; dr[crAmtFieldname] = 0; dr[crAmtRoundField] = 0;
                if (dr.IsNull("RepItemMastId") || dr["RepItemMastId"].ToString() == string.Empty)
                { continue; }

                midReportHelperProperties.repItemMastID = dr["RepItemMastId"].ToString();

                amt = 0; roundAmt = 0;


                
                // Only toDate and the field name change here; the source table and every other
                // property carry over from the caller.
                midReportHelperProperties.toDate = _Date;
                midReportHelperProperties.sourceAcBalFieldName = "DR";

                mRepH.setRepAmount(midReportHelperProperties, ref amt, ref roundAmt);
                dr[drAmtFieldName] = amt;
                dr[drAmtRoundField] = roundAmt;

                amt = 0; roundAmt = 0;

                
                midReportHelperProperties.toDate = _Date;
                midReportHelperProperties.sourceAcBalFieldName = "CR";

                mRepH.setRepAmount(midReportHelperProperties, ref amt, ref roundAmt);
                dr[crAmtFieldname] = amt;
                dr[crAmtRoundField] = roundAmt;
            }
        }

        /// <summary>
        /// Fills only a credit amount for each report item from the CR column. Like
        /// fillInventoryAcCurDrCr, it uses whichever sourceAcBalTbl is already in
        /// midReportHelperProperties.
        /// </summary>
        public void fillInventoryPrevYearCr(DataSet repitemSourceDs, MidReportHelperProperties midReportHelperProperties,  string crAmtFieldname)
        {

           

            if (!repitemSourceDs.Tables[0].Columns.Contains(crAmtFieldname))
            {
                repitemSourceDs.Tables[0].Columns.Add(crAmtFieldname, typeof(decimal));
            }
            string crAmtRoundField = crAmtFieldname + "Round";
            if (!repitemSourceDs.Tables[0].Columns.Contains(crAmtRoundField))
            {
                repitemSourceDs.Tables[0].Columns.Add(crAmtRoundField, typeof(decimal));
            }

            MidReportHelper mRepH = new MidReportHelper();

            decimal amt;
            decimal roundAmt;
            foreach (DataRow dr in repitemSourceDs.Tables[0].Rows)
            {
                // Both columns are zeroed before the id check, so rows without a report item still
                // end with 0.
                dr[crAmtFieldname] = 0; dr[crAmtRoundField] = 0;
                if (dr.IsNull("RepItemMastId") || dr["RepItemMastId"].ToString() == string.Empty)
                { continue; }

                midReportHelperProperties.repItemMastID = dr["RepItemMastId"].ToString();

                amt = 0; roundAmt = 0;
                midReportHelperProperties.toDate = _Date;
                midReportHelperProperties.sourceAcBalFieldName = "CR";
                mRepH.setRepAmount(midReportHelperProperties, ref amt, ref roundAmt);
                dr[crAmtFieldname] = amt;
                dr[crAmtRoundField] = roundAmt;
            }
        }

        /// <summary>
        /// Returns receipts and disbursements for accounts matching filterAcString over the cleaned
        /// dates, for the location and '#ALL'. It does not read or change the instance's stored
        /// table.
        /// </summary>
        public DataSet getBDPInvRandd(string fdt, string tdt, string locID, string filterAcString)
        {
            fdt =Utility.CleanDate(fdt);
            tdt = Utility.CleanDate(tdt);
            Account account = new Account();
            return account.getRandD(filterAcString,fdt,tdt, locID, "#ALL");
        }

       
    }
}
