/*
 * Fills tax rows into voucher detail tables and computes single tax amounts, using ServiceTaxDB
 * for each account's tax group and rate. For each qualifying charge row, autoFillServiceTax looks
 * up the charged account's rate, then updates or adds one tax row linked back to the charge
 * through TAcmastId (or MandiMastId for vouchers). When no usable rate exists, it clears that link
 * instead. The GST version takes a rounding step, such as the one from getRoundOffType, and a
 * debit or credit side. setVoucherGSTDataFromDetTable then spreads the GST rows of the deposit,
 * loan and share tables over SgstAmt and CgstAmt of the Voucher lines.
 */
using System;
using System.Linq;
using DataAccess;
using System.Data;
using Common;
using BusinessRules;
using Mid.DAL;

namespace Mid
{
    public class ServiceTax
    {
        /// <summary>
        /// Returns null when the account has no tax group; otherwise it returns the dataset from
        /// getSTaxProperties, which may still hold no row. The date passes through
        /// Utility.CleanDate only on that path.
        /// </summary>
        public DataSet getAcSTaxData(string acmastID, string wefdt, string locID)
        {
            ServiceTaxDB sTaxDB = new ServiceTaxDB();
            string itVatGrpId = sTaxDB.getItVatGrpID(acmastID);
            DataSet dsSTax = null;
            if (!string.IsNullOrEmpty(itVatGrpId))
            {
                wefdt = Utility.CleanDate(wefdt);
                dsSTax = sTaxDB.getSTaxProperties(itVatGrpId, wefdt,locID);
            }
            return dsSTax;
        }

        public void autoFillServiceTax(DataTable trTable, string vomastID, string dt, string locID, string myElementID)
        {
            // The base filter keeps system-filled charge rows (IsManualFed 0) with a positive
            // TotDmd. An element outside the four cases keeps this filter unchanged, while VOUCHER
            // replaces it entirely and reads the amount from Cr.
            string strSql = "VomastId ='" + vomastID + "' AND IsManualFed = 0 AND TotDmd >0";
            string drCr = "TotDmd";
            switch (myElementID)
            {
                case "LOAN":
                    strSql += " AND ElementID ='#OTHER-CH'";
                    break;
                case "SHARE":
                    strSql += " AND ElementID NOT IN('#PRINCIPLE','#STAX')";    //Everything except principle and stax
                    break;
                case "DEPOSIT":
                    strSql += " AND ElementID ='#OTHER-CH'";    //Other Charges only
                    break;
                case "VOUCHER":
                    drCr = "Cr";
                    strSql = "VomastId ='" + vomastID + "' AND Cr > 0";
                    break;
            }

            // drs is fixed before the loop, so tax rows added below are never visited in this
            // pass.
            DataRow[] drs = trTable.Select(strSql);
            if (drs.Length > 0)
            {
                DataSet dsSTax = null;
                DataRow drStax = null;
                foreach (DataRow dr in drs)
                {
                    if (dr.RowState != DataRowState.Deleted)
                    {
                        decimal totDmd = decimal.Parse(dr[drCr].ToString());
                        if (totDmd > 0)
                        {
                            drStax = null;
                            dsSTax = getAcSTaxData(dr["AcmastId"].ToString(), dt,locID);
                            if (dsSTax != null && dsSTax.Tables[0].Rows.Count != 0)
                                drStax = dsSTax.Tables[0].Rows[0];

                            // No rate row, no output account or a zero rate means no tax, so the
                            // charge's link column is cleared. A tax row already present for it is
                            // left as it is.
                            if (drStax == null || drStax.IsNull("outputTaxAcmastid") || decimal.Parse(drStax["TaxRate"].ToString()) == 0)
                            {
                                if (myElementID == "VOUCHER")
                                    dr["MandiMastId"] = DBNull.Value;
                                else
                                    dr["TAcmastId"] = DBNull.Value;
                            }
                            else
                            {
                                // Finds the tax row already linked to this charge, so a rerun
                                // updates it instead of adding a second one. For VOUCHER the link
                                // is the output account plus MandiMastid; otherwise it is a
                                // system-filled '#STAX' row whose TAcmastId is the charged
                                // account.
                                string filter = "VomastId ='" + vomastID + "'";

                                if (myElementID == "VOUCHER")
                                    filter += " AND AcmastId ='" + drStax["outputTaxAcmastid"] + "' AND MandiMastid ='" + dr["AcmastId"] + "'";
                                else
                                    filter += " and IsManualFed = 0 AND Elementid ='#STAX' AND TAcmastId ='" + dr["AcmastId"] + "'";

                                DataRow[] dr1 = trTable.Select(filter);
                                DataRow drNew = null;
                                if (dr1.Length > 0)
                                    drNew = dr1[0];
                                else
                                {
                                    drNew = trTable.NewRow();
                                    // The new row's key column is the table name plus Id, and its
                                    // value comes from BusinessHelper.NewPrimaryID.
                                    drNew[trTable.TableName + "Id"] = BusinessHelper.NewPrimaryID(trTable.TableName);
                                    trTable.Rows.Add(drNew);
                                }

                                drNew["BillMastId"] = dr["BillMastId"];
                                drNew["VoMastId"] = vomastID;
                                drNew["AcMastID"] = drStax["outputTaxAcmastid"];
                                drNew["AcHeadID"] = dr["AcHeadId"];
                                drNew["AcSubID"] = dr["AcSubId"];
                                drNew["Pt"] = 1;

                                decimal stax;
                                if (myElementID == "VOUCHER")
                                {
                                    // Tax is the charge times the rate percent, rounded with step
                                    // 0. For example, Cr 1250 at rate 18 gives 1250 * 18 / 100 =
                                    // 225.
                                    stax = decimal.Parse(dr["Cr"].ToString()) * decimal.Parse(drStax["TaxRate"].ToString()) / 100;
                                    drNew["Cr"] = Utility.roundToNearest(stax, 0);
                                    drNew["MandimastId"] = dr["AcmastId"];
                                    drNew["VatClassId"] = drStax["ItVatGrpDetId"];
                                }
                                else
                                {
                                    // Outside VOUCHER the tax base is Amount, while the rows were
                                    // chosen by TotDmd. The new row is marked '#STAX',
                                    // system-filled, with ElementOrd -1, and TaxRefId takes the
                                    // ItVatGrpDetId of the rate row.
                                    stax = decimal.Parse(dr["Amount"].ToString()) * decimal.Parse(drStax["TaxRate"].ToString()) / 100;
                                    drNew["TotDmd"] = Utility.roundToNearest(stax, 0);
                                    drNew["Amount"] = drNew["TotDmd"];
                                    drNew["ElementID"] = "#STAX";
                                    drNew["IsManualFed"] = 0;
                                    drNew["ElementOrd"] = -1;
                                    drNew["TAcmastId"] = dr["AcmastId"];
                                    drNew["TaxRefId"] = drStax["ItVatGrpDetId"];
                                    drNew["TaxRate"] = drStax["TaxRate"];
                                }

                                // Loan and deposit tax rows become demands dated dt with DmdCur 0
                                // and the tax credited, while share rows get TillDt instead of
                                // DmdDt. All three copy the rate onto the charge row; VOUCHER rows
                                // need nothing further.
                                switch (myElementID)
                                {
                                    case "LOAN":
                                        drNew["DmdDt"] = dt;
                                        drNew["DmdCur"] = 0;
                                        drNew["Cr"] = drNew["Amount"];
                                        dr["TaxRate"] = drStax["TaxRate"];
                                        break;
                                    case "DEPOSIT":
                                        drNew["DmdDt"] = dt;
                                        drNew["DmdCur"] = 0;
                                        drNew["Cr"] = drNew["Amount"];
                                        dr["TaxRate"] = drStax["TaxRate"];
                                        break;
                                    case "SHARE":
                                        drNew["TillDt"] = dt;
                                        drNew["Cr"] = drNew["Amount"];
                                        dr["TaxRate"] = drStax["TaxRate"];
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                }
            }

        }

        public void autoFillServiceTax(DataTable trTable, string vomastID, string dt, string locID, string myElementID,
            string taxElementID, string stateCode, decimal roundOffType)
        {
            // Puts the tax on the credit side for callers that give no side.
            autoFillServiceTax(trTable, vomastID, dt, locID, myElementID, taxElementID, stateCode, roundOffType, (int)DrCr.Cr);
        }

        /// <summary>
        /// GST on the charges of a detail table, in the steps of the service tax above: the rate is
        /// the account's tax group's rate of the GST head (taxElementID) for the state, the tax
        /// row carries that head as its element, the tax is rounded to roundOffType, and it goes
        /// on Dr where the voucher master is a debit (drCrType 1), else on Cr.
        /// </summary>
        public void autoFillServiceTax(DataTable trTable, string vomastID, string dt, string locID, string myElementID,
            string taxElementID, string stateCode, decimal roundOffType, int drCrType)
        {
            // Excluding rows whose element is already taxElementID keeps existing tax rows from
            // being taxed again. IsManualFed is tested only when the table has that column, and
            // SHARE excludes only '#PRINCIPLE' here.
            string strSql = "VomastId ='" + vomastID + "' AND TotDmd > 0 AND (ElementID IS NULL OR ElementID <> '" + taxElementID + "')";
            if (trTable.Columns.Contains("IsManualFed"))
                strSql += " AND IsManualFed = 0";
            if (myElementID == "LOAN" || myElementID == "DEPOSIT")
                strSql += " AND ElementID ='#OTHER-CH'";
            else if (myElementID == "SHARE")
                strSql += " AND ElementID <> '#PRINCIPLE'";

            ServiceTaxDB sTaxDB = new ServiceTaxDB();
            foreach (DataRow dr in trTable.Select(strSql))
            {
                // Each charge row costs two queries, the group and then the rate. An empty group
                // skips the rate query and is treated like a missing rate.
                string itVatGrpId = sTaxDB.getItVatGrpID(dr["AcmastId"].ToString());
                DataSet dsGST = itVatGrpId == string.Empty ? null : sTaxDB.getGSTProperties(itVatGrpId, Utility.CleanDate(dt), locID, taxElementID, stateCode);
                if (dsGST == null || dsGST.Tables[0].Rows.Count == 0 || dsGST.Tables[0].Rows[0].IsNull("outputTaxAcmastid")
                    || decimal.Parse(dsGST.Tables[0].Rows[0]["TaxRate"].ToString()) == 0)
                {
                    // Clearing TAcmastId unlinks the charge, and an earlier tax row for it stays
                    // in the table unchanged.
                    dr["TAcmastId"] = DBNull.Value;
                    continue;
                }
                DataRow drGST = dsGST.Tables[0].Rows[0];
                // The existing tax row is matched by element and charged account only, without
                // IsManualFed. The first match is updated, and its IsManualFed is set to 0 when
                // that column exists.
                DataRow[] taxRows = trTable.Select("VomastId ='" + vomastID + "' AND ElementId ='" + taxElementID + "' AND TAcmastId ='" + dr["AcmastId"] + "'");
                DataRow drNew = taxRows.Length > 0 ? taxRows[0] : trTable.NewRow();
                if (taxRows.Length == 0)
                {
                    drNew[trTable.TableName + "Id"] = BusinessHelper.NewPrimaryID(trTable.TableName);
                    trTable.Rows.Add(drNew);
                }
                // For example, Amount 500 at rate 9 gives 45 before rounding to roundOffType. The
                // whole amount goes on Dr when drCrType equals DrCr.Dr, otherwise on Cr, with 0 on
                // the other side.
                decimal tax = Utility.roundToNearest(decimal.Parse(dr["Amount"].ToString()) * decimal.Parse(drGST["TaxRate"].ToString()) / 100, roundOffType);
                drNew["BillMastId"] = dr["BillMastId"];
                drNew["VoMastId"] = vomastID;
                drNew["AcMastID"] = drGST["outputTaxAcmastid"];
                drNew["AcHeadID"] = dr["AcHeadId"];
                drNew["AcSubID"] = dr["AcSubId"];
                drNew["Pt"] = 1;
                drNew["ElementID"] = taxElementID;
                drNew["TAcmastId"] = dr["AcmastId"];
                drNew["Amount"] = tax;
                drNew["TotDmd"] = tax;
                drNew["Dr"] = drCrType == (int)DrCr.Dr ? tax : 0;
                drNew["Cr"] = drCrType == (int)DrCr.Dr ? 0 : tax;
                // TaxRefId and the TaxRate of both rows are written only when the table has
                // TaxRefId. Here TaxRefId holds the VatClassId of the rate row.
                if (trTable.Columns.Contains("TaxRefId"))
                {
                    drNew["TaxRefId"] = drGST["VatClassId"];
                    drNew["TaxRate"] = drGST["TaxRate"];
                    dr["TaxRate"] = drGST["TaxRate"];
                }
                if (trTable.Columns.Contains("IsManualFed"))
                    drNew["IsManualFed"] = 0;
                if (trTable.Columns.Contains("ElementOrd"))
                    drNew["ElementOrd"] = -1;
            }
        }

        /// <summary>
        /// The multiple that GST amounts are rounded to (configuration #CMGSTROUNDOFF); 0 rounds
        /// to whole rupees.
        /// </summary>
        public decimal getRoundOffType()
        {
            return (decimal)new ConfigMast().getConfigNByID("#CMGSTROUNDOFF");
        }

        /// <summary>
        /// Puts the GST of the charges on their Voucher lines: each GST row of the detail tables
        /// (element #GSTW, TAcMastId the charged account) adds half its amount to SgstAmt and the
        /// rest to CgstAmt of the line of the charged account in the same voucher master.
        /// </summary>
        public void setVoucherGSTDataFromDetTable(DataSet voucherMidDS)
        {
            DataTable voucherTable = voucherMidDS.Tables["Voucher"];
            // Totals are reset first, over current rows, so repeated calls rebuild them instead of
            // adding the same tax twice.
            foreach (DataRow voucherRow in voucherTable.Select(null, null, DataViewRowState.CurrentRows))
            {
                voucherRow["SgstAmt"] = 0;
                voucherRow["CgstAmt"] = 0;
            }
            foreach (string tableName in new string[] { "VoDepoDet", "VoLoanDet", "VoShareDet" })
            {
                DataTable detTable = voucherMidDS.Tables[tableName];
                if (detTable == null)
                    continue;
                // A missing detail table or voucher line is skipped, and only the first matching
                // line receives the tax.
                foreach (DataRow taxRow in detTable.Select("ElementId ='" + Constants._GSTW + "' AND TAcMastId IS NOT NULL"))
                {
                    DataRow[] lines = voucherTable.Select("VoMastId ='" + taxRow["VoMastId"] + "' AND AcMastId ='" + taxRow["TAcMastId"] + "'");
                    if (lines.Length == 0)
                        continue;
                    decimal tax = decimal.Parse(taxRow["Amount"].ToString());
                    // SGST is half the tax, rounded to two places with Math.Round's default
                    // to-even rule, and CGST takes the rest, so the two sum to the tax. For
                    // example, 45.05 halves to 22.525, which rounds to 22.52, leaving 22.53 for
                    // CGST.
                    decimal sgst = Math.Round(tax / 2, 2);
                    lines[0]["SgstAmt"] = decimal.Parse(lines[0]["SgstAmt"].ToString()) + sgst;
                    lines[0]["CgstAmt"] = decimal.Parse(lines[0]["CgstAmt"].ToString()) + tax - sgst;
                }
            }
        }

        /// <summary>
        /// The output tax accounts of the GST classes (column OUTPUTTAXACMASTID).
        /// </summary>
        public DataSet getGSTOutPutAcmastIdList()
        {
            ServiceTaxDB sTaxDB = new ServiceTaxDB();
            // Passes Constants._GSTW as the tax head, so the list covers classes used under that
            // head.
            return sTaxDB.getGSTOutPutAcmastIdList(Constants._GSTW);
        }

        public decimal getServiceTax(string acmastid, string dt, string locID, decimal amount)
        {
            string stCrAc = null;
            // For callers that need only the amount; the tax account found is discarded.
            return getServiceTax(acmastid, dt, locID, amount, ref stCrAc);
        }

        public decimal getServiceTax(string acmastid, string dt, string locID, decimal amount, ref string strTaxAcmastID)
        {
            DataSet sTaxData = getAcSTaxData(acmastid, dt,locID);
            decimal stax = 0;
            // Returns 0 and leaves strTaxAcmastID untouched when there is no rate row or the test
            // below fails. Otherwise the tax is amount times the rate percent, rounded with step
            // 0, and a NULL output account yields an empty string.
            if (sTaxData != null && sTaxData.Tables[0].Rows.Count > 0)
            {
                DataRow taxDt = sTaxData.Tables[0].Rows[0];
                if (!taxDt.IsNull("outputTaxAcmastid") || decimal.Parse(taxDt["TaxRate"].ToString()) > 0)
                {
                    stax = amount * decimal.Parse(taxDt["TaxRate"].ToString()) / 100;
                    stax = Utility.roundToNearest(stax, 0);
                    strTaxAcmastID = taxDt["outputTaxAcmastid"].ToString();
                }
            }
            return stax;
        }
    }
}
