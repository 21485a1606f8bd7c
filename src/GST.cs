/*
 * Passes GST summary requests straight to GSTDB with the caller's filter string, and builds a
 * table of voucher counts for each location. getGSTTranDoc first loads the locations. It then gets
 * the lowest and highest voucher numbers and the GST transaction counts from GSTDB. The counts are
 * limited to the output tax account ids returned by ServiceTax. It combines these into one cash
 * receipt row (#1) and one adjustment receipt row (#7) for each location.
 */
using System;
using System.Linq;
using System.Data;
using Mid.DAL;
using BusinessRules;

namespace Mid
{
    public class GST
    {
        /// <summary>
        /// Each call builds its own GSTDB, so these methods keep no state between calls and the
        /// filter string reaches the data layer unchanged.
        /// </summary>
        public DataSet getGSTOutPutSumAcWise(string filterCondiString)
        {
            GSTDB gstDB = new GSTDB();
            return gstDB.getGSTOutPutSumAcWise(filterCondiString);
        }

        public DataSet getGSTInPutSumAcWise(string filterCondiString)
        {
            GSTDB gstDB = new GSTDB();
            return gstDB.getGSTInPutSumAcWise(filterCondiString);
        }

        /// <summary>
        /// Same pattern as the two methods above; only the GSTDB method called differs.
        /// </summary>
        public DataSet getGSTOutPutSumSAcWise(string filterCondiString)
        {
            GSTDB gstDB = new GSTDB();
            return gstDB.getGSTOutPutSumSAcWise(filterCondiString);
        }
        public DataSet getGSTInPutSumSAcWise(string filterCondiString)
        {
            GSTDB gstDB = new GSTDB();
            return gstDB.getGSTInPutSumSAcWise(filterCondiString);
        }

        public DataSet getGSTTranDoc(string filterCondiString,string locID)
        {
            Loc lc = new Loc();
            // "#ALL" becomes the filter "1=1", which matches every location. Any other value is
            // quoted with its single quotes doubled, so O'K becomes 'O''K', and a null locID
            // becomes an empty string.
            DataSet locDs = lc.getLocations(locID=="#ALL"? "1=1":"LocSecId ='" + (locID ?? "").Replace("'", "''") + "'");
            
            DataSet vcTotTranDS = new DataSet();
            DataTable vcTotTranDT = new DataTable();

            // VCTYPEID must stay the first column, because the rows below set it by index 0.
            BusinessHelper.createColumn(vcTotTranDT, "VCTYPEID","STRING");
            BusinessHelper.createColumn(vcTotTranDT, "LOCID","STRING");
            BusinessHelper.createColumn(vcTotTranDT, "VCTYPENAME","STRING");
            BusinessHelper.createColumn(vcTotTranDT, "LOCNAME","STRING");
            BusinessHelper.createColumn(vcTotTranDT, "MINNO","INTEGER");
            BusinessHelper.createColumn(vcTotTranDT, "MAXNO","INTEGER");
            BusinessHelper.createColumn(vcTotTranDT, "TOTNO","INTEGER");
            BusinessHelper.createColumn(vcTotTranDT, "TOTNONGSTNO","INTEGER");
            BusinessHelper.createColumn(vcTotTranDT, "TOTGSTNO","INTEGER");
            vcTotTranDS.Tables.Add(vcTotTranDT);
            
            GSTDB gstDB = new GSTDB();
            DataSet minMaxTranDS = gstDB.getGSTMinAndMaxTrans(filterCondiString);
            ServiceTax stlxDB = new ServiceTax();
            DataSet outPutAcmastIdDS = stlxDB.getGSTOutPutAcmastIdList();
            // The OUTPUTTAXACMASTID values are joined into an in-list string, which limits the GST
            // transaction counts to those output tax accounts.
            string outPutAcusmastIds =  BusinessHelper.getInListString(outPutAcmastIdDS.Tables[0],"OUTPUTTAXACMASTID");

            DataSet totTransDS = gstDB.getGSTTotTrans(filterCondiString, outPutAcusmastIds);

            DataRow vcTotalRow;
            DataRow[] rows;
            int totTrans;
            
            // Each location adds exactly two rows, #1 and then #7, so the result holds twice as
            // many rows as there are locations.
            foreach (DataRow locRow in locDs.Tables[0].Rows)
            {
                // Reset per location so a location with no range row counts from 0, not from the
                // last total.
                totTrans = 0;

                vcTotalRow = vcTotTranDT.NewRow();
                vcTotalRow[0] = "#1"; // Cash Receipt
                vcTotalRow["VCTYPENAME"] = "CASH RECEIPT";
                vcTotalRow["LOCID"] = locRow["LocSecId"];
                vcTotalRow["LOCNAME"] = locRow["Name"];

                rows = minMaxTranDS.Tables[0].Select("LocId ='" + locRow["LocSecId"] + "' AND VCTYPEID ='#1'");
                // Only the first matching row is read; with no match, MINNO, MAXNO and TOTNO stay
                // DBNull.
                if (rows.Length > 0)
                {
                    vcTotalRow["MINNO"] = rows[0]["MinVcno"];
                    vcTotalRow["MAXNO"] = rows[0]["MAXVcno"];
                    // TOTNO counts the numbers from MIN to MAX: min 101 and max 150 give 50.
                    totTrans = int.Parse(vcTotalRow["MAXNO"].ToString()) - int.Parse(vcTotalRow["MINNO"].ToString()) + 1;
                    vcTotalRow["TOTNO"] = totTrans;
                }

                rows = totTransDS.Tables[0].Select("LocId ='" + locRow["LocSecId"] + "' AND VCTYPEID ='#1'");
                // With no count row, TOTGSTNO and TOTNONGSTNO stay DBNull even when TOTNO was
                // filled.
                if (rows.Length > 0)
                {
                    vcTotalRow["TOTGSTNO"] = rows[0]["TotGSTTrans"];
                    // The non-GST count is TOTNO less the GST count: 50 and 30 GST give 20; with
                    // no range row found, totTrans is 0 here.
                    vcTotalRow["TOTNONGSTNO"] = totTrans - int.Parse(vcTotalRow["TOTGSTNO"].ToString());
                }

                vcTotTranDT.Rows.Add(vcTotalRow);

                // ******************************** ADJUST RECPT ************************************************************

                totTrans = 0;
                // Repeats the cash receipt steps with voucher type '#7'; totTrans was reset just
                // above for the same reason.
                vcTotalRow = vcTotTranDT.NewRow();
                vcTotalRow[0] = "#7"; // Adjust Receipt
                vcTotalRow["VCTYPENAME"] = "ADJUSTMENT RECEIPT";
                vcTotalRow["LOCID"] = locRow["LocSecId"];
                vcTotalRow["LOCNAME"] = locRow["Name"];

                rows = minMaxTranDS.Tables[0].Select("LocId ='" + locRow["LocSecId"] + "' AND VCTYPEID ='#7'");
                if (rows.Length > 0)
                {
                    vcTotalRow["MINNO"] = rows[0]["MinVcno"];
                    vcTotalRow["MAXNO"] = rows[0]["MAXVcno"];
                    totTrans = int.Parse(vcTotalRow["MAXNO"].ToString()) - int.Parse(vcTotalRow["MINNO"].ToString()) + 1;
                    vcTotalRow["TOTNO"] = totTrans;

                }
                rows = totTransDS.Tables[0].Select("LocId ='" + locRow["LocSecId"] + "' AND VCTYPEID ='#7'");
                if (rows.Length > 0)
                {
                    vcTotalRow["TOTGSTNO"] = rows[0]["TotGSTTrans"];
                    // Gives 0 minus the GST count, a negative number, when no '#7' range row was
                    // found.
                    vcTotalRow["TOTNONGSTNO"] = totTrans - int.Parse(vcTotalRow["TOTGSTNO"].ToString());
                }
                vcTotTranDT.Rows.Add(vcTotalRow);
            }
            // The returned DataSet holds only the one table built above.
            return vcTotTranDS;
        }
    }
}
