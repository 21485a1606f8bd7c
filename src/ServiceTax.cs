using System;
using System.Linq;
using DataAccess;
using System.Data;
using Common;
using BusinessRules;
using Mid.DAL;

namespace Mid
{
    /// <summary>
    /// Computes service tax on account charges and keeps the matching tax rows in a transaction
    /// table.
    /// </summary>
    public class ServiceTax
    {
        /// <summary>
        /// Returns null when the account has no tax group. Otherwise it returns the latest rate row
        /// for the branch, falling back to '#ALL', which may be empty.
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

        /// <summary>
        /// For each chargeable row of the voucher, this adds or updates one tax row. Where no tax
        /// applies, it clears the row's link to the tax account instead. Calling it again updates
        /// the existing tax rows rather than duplicating them.
        /// </summary>
        public void autoFillServiceTax(DataTable trTable, string vomastID, string dt, string locID, string myElementID)
        {
            // Manually entered rows and rows with no demand are left alone.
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
                // Vouchers use the Cr column and do not filter on ElementID or IsManualFed.
                case "VOUCHER":
                    drCr = "Cr";
                    strSql = "VomastId ='" + vomastID + "' AND Cr > 0";
                    break;
            }

            DataRow[] drs = trTable.Select(strSql);
            if (drs.Length > 0)
            {
                DataSet dsSTax = null;
                DataRow drStax = null;
                foreach (DataRow dr in drs)
                {
                    // Rows Select returns may be marked Deleted, and reading their fields would
                    // throw.
                    if (dr.RowState != DataRowState.Deleted)
                    {
                        decimal totDmd = decimal.Parse(dr[drCr].ToString());
                        if (totDmd > 0)
                        {
                            drStax = null;
                            dsSTax = getAcSTaxData(dr["AcmastId"].ToString(), dt,locID);
                            if (dsSTax != null && dsSTax.Tables[0].Rows.Count != 0)
                                drStax = dsSTax.Tables[0].Rows[0];

                            // There is no tax when there is no rate row, no output account, or a
                            // zero rate.
                            if (drStax == null || drStax.IsNull("outputTaxAcmastid") || decimal.Parse(drStax["TaxRate"].ToString()) == 0)
                            {
                                if (myElementID == "VOUCHER")
                                    dr["MandiMastId"] = DBNull.Value;
                                else
                                    dr["TAcmastId"] = DBNull.Value;
                            }
                            else
                            {
                                string filter = "VomastId ='" + vomastID + "'";

                                // An existing tax row is found by its link back to the charge row,
                                // so the same charge never gets two tax rows.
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
                                    // The primary key column is named after the table with "Id"
                                    // appended.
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
                                    // The tax is the amount times the rate over 100, rounded to 0
                                    // places, e.g. 1250 at 18 gives 225.
                                    stax = decimal.Parse(dr["Cr"].ToString()) * decimal.Parse(drStax["TaxRate"].ToString()) / 100;
                                    drNew["Cr"] = Utility.roundToNearest(stax, 0);
                                    drNew["MandimastId"] = dr["AcmastId"];
                                    drNew["VatClassId"] = drStax["ItVatGrpDetId"];
                                }
                                else
                                {
                                    // The non-voucher path taxes Amount, though rows were picked
                                    // by TotDmd.
                                    stax = decimal.Parse(dr["Amount"].ToString()) * decimal.Parse(drStax["TaxRate"].ToString()) / 100;
                                    drNew["TotDmd"] = Utility.roundToNearest(stax, 0);
                                    drNew["Amount"] = drNew["TotDmd"];
                                    drNew["ElementID"] = "#STAX";
                                    drNew["IsManualFed"] = 0;
                                    // ElementOrd -1 ranks the tax row before the other elements.
                                    drNew["ElementOrd"] = -1;
                                    drNew["TAcmastId"] = dr["AcmastId"];
                                    drNew["TaxRefId"] = drStax["ItVatGrpDetId"];
                                    drNew["TaxRate"] = drStax["TaxRate"];
                                }

                                // Loan, deposit and share rows mirror the tax into Cr and stamp
                                // the date. The charge row also records the rate it was taxed at.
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

        /// <summary>
        /// Returns 0 when no tax applies.
        /// </summary>
        public decimal getServiceTax(string acmastid, string dt, string locID, decimal amount)
        {
            string stCrAc = null;
            return getServiceTax(acmastid, dt, locID, amount, ref stCrAc);
        }

        public decimal getServiceTax(string acmastid, string dt, string locID, decimal amount, ref string strTaxAcmastID)
        {
            DataSet sTaxData = getAcSTaxData(acmastid, dt,locID);
            decimal stax = 0;
            if (sTaxData != null && sTaxData.Tables[0].Rows.Count > 0)
            {
                DataRow taxDt = sTaxData.Tables[0].Rows[0];
                // Tax is charged if either an output account exists or the rate is positive, which
                // is a looser rule than autoFillServiceTax uses.
                if (!taxDt.IsNull("outputTaxAcmastid") || decimal.Parse(taxDt["TaxRate"].ToString()) > 0)
                {
                    stax = amount * decimal.Parse(taxDt["TaxRate"].ToString()) / 100;
                    stax = Utility.roundToNearest(stax, 0);
                    // The tax account is set only when tax was computed, so a caller's earlier
                    // value otherwise stays as it was.
                    strTaxAcmastID = taxDt["outputTaxAcmastid"].ToString();
                }
            }
            return stax;
        }
    }
}
