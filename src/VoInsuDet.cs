/*
 * Writes the child entries of a VoInsuDet object into the VoInsuDet table of a DataSet for one
 * VoMastId, then can rebuild that VoMastId's rows in the Voucher table from the result. Existing
 * rows are first marked PostFlag 0, and each child then updates or adds a row marked PostFlag 1.
 * Rows left at 0 go to TableHelper.deleteRows, and prepareVoInsuDetVoucher then replaces the
 * Voucher rows. The DataSet is the only shared state, and its VoInsuDet and Vomast tables need
 * primary keys for Rows.Find.
 */
using System;
using System.Collections.Generic;

using System.Data;

using BusinessRules;
using SmUtils;

namespace Mid
{
    /// <summary>
    /// The methods work on the VoInsuDet passed in as a parameter, not on the instance they are
    /// called on.
    /// </summary>
    public class VoInsuDet
    {
        public string voMastID;
        public string dt;
        /// <summary>
        /// Initialised here, so the loop in prepareInsuDet can run over an object whose list was
        /// never filled and simply adds nothing.
        /// </summary>
        public VoInsuDetChildRows voInsuDetChildRows = new VoInsuDetChildRows();

        /// <summary>
        /// Passes true for both excludeZeroAmount and isUpdateVoucher.
        /// </summary>
        public void prepareInsuDet(DataSet myParaDS, VoInsuDet voInsuDet)
        {
            prepareInsuDet(myParaDS, voInsuDet, true, true);
        }

        public void prepareInsuDet(DataSet myParaDS, VoInsuDet voInsuDet, bool excludeZeroAmount, bool isUpdateVoucher)
        {
            DataRow voInsuDetRow;
            DataRow[] voInsuDetRows;

            voInsuDetRows = myParaDS.Tables["VoInsuDet"].Select(("VoMastId ='" + voInsuDet.voMastID + "'"));
            if (voInsuDetRows.Length > 0)
            {
                // Marks every current row of this VoMastId with PostFlag 0, so any row no child
                // matches below stays at 0 and is selected for deletion afterwards.
                foreach (DataRow voInsuDetRowSetPostTo0 in voInsuDetRows)
                {
                    // Writing a field of a deleted row throws DeletedRowInaccessibleException, so
                    // such rows are skipped.
                    if (voInsuDetRowSetPostTo0.RowState == DataRowState.Deleted)
                    {
                        continue;
                    }
                    voInsuDetRowSetPostTo0["PostFlag"] = 0;
                }
            }


            if (voInsuDet != null)
            {
                foreach (VoInsuDetChilds voInsuDetChild in voInsuDet.voInsuDetChildRows)
                {
                    // A VoInsuDetID with no matching key yields null, and the child then becomes a
                    // new row.
                    voInsuDetRow = myParaDS.Tables["VoInsuDet"].Rows.Find(voInsuDetChild.VoInsuDetID);
                    if (voInsuDetRow == null)
                    {
                        // The new row takes its key from NewPrimaryID, and that key is not written
                        // back to the child's VoInsuDetID.
                        voInsuDetRow = myParaDS.Tables["VoInsuDet"].NewRow();
                        voInsuDetRow["VoInsuDetId"] = BusinessRules.BusinessHelper.NewPrimaryID("VoInsuDet");
                        myParaDS.Tables["VoInsuDet"].Rows.Add(voInsuDetRow);
                    }

                    voInsuDetRow["PostFlag"] = 1;
                    // Null or empty IDs are stored as DBNull, which matters later because voucher
                    // building skips rows whose AcmastId IS NULL.
                    if (string.IsNullOrEmpty(voInsuDet.voMastID)) voInsuDetRow["VoMastId"] = System.DBNull.Value;
                    else voInsuDetRow["VoMastId"] = voInsuDet.voMastID;
                    
                    if (string.IsNullOrEmpty(voInsuDetChild.acmastId)) voInsuDetRow["AcmastId"] = System.DBNull.Value;
                    else voInsuDetRow["AcmastId"] = voInsuDetChild.acmastId;
                    if (string.IsNullOrEmpty(voInsuDetChild.acHeadId)) voInsuDetRow["AcHeadId"] = System.DBNull.Value;
                    else voInsuDetRow["AcHeadId"] = voInsuDetChild.acHeadId;
                    if (string.IsNullOrEmpty(voInsuDetChild.acSubId)) voInsuDetRow["AcSubId"] = System.DBNull.Value;
                    else voInsuDetRow["AcSubId"] = voInsuDetChild.acSubId;

                    if (string.IsNullOrEmpty(voInsuDetChild.strInsuMastId)) voInsuDetRow["InsuMastId"] = System.DBNull.Value;
                    else voInsuDetRow["InsuMastId"] = voInsuDetChild.strInsuMastId;
                    if (string.IsNullOrEmpty(voInsuDetChild.strInsuMemId)) voInsuDetRow["InsuMemId"] = System.DBNull.Value;
                    else voInsuDetRow["InsuMemId"] = voInsuDetChild.strInsuMemId;
                    if (string.IsNullOrEmpty(voInsuDetChild.strClimeMastID)) voInsuDetRow["ClimeMastID"] = System.DBNull.Value;
                    else voInsuDetRow["ClimeMastID"] = voInsuDetChild.strClimeMastID;

                    voInsuDetRow["Amount"] = voInsuDetChild.amount;
                    voInsuDetRow["Remark"] = voInsuDetChild.remark;

                    // With drcrType 1 a positive amount goes to Dr and a negative one to Cr as its
                    // absolute value. Any other drcrType swaps the sides. For example, -40 gives
                    // Cr 40 with type 1 and Dr 40 with type 2, and 0 gives zero on both sides.
                    if (voInsuDetChild.drcrType == 1)
                    {
                        voInsuDetRow["Dr"] = voInsuDetChild.amount > 0 ? voInsuDetChild.amount : 0;
                        voInsuDetRow["Cr"] = voInsuDetChild.amount < 0 ? Math.Abs(voInsuDetChild.amount) : 0;
                    }
                    else
                    {
                        voInsuDetRow["Dr"] = voInsuDetChild.amount < 0 ? Math.Abs(voInsuDetChild.amount) : 0;
                        voInsuDetRow["Cr"] = voInsuDetChild.amount > 0 ? voInsuDetChild.amount : 0;
                    }
                }
            }

            // Rows still at PostFlag 0 are the earlier rows that no child matched.
            voInsuDetRows = myParaDS.Tables["VoInsuDet"].Select(("VomastId ='" + voInsuDet.voMastID + "' And PostFlag = 0"));
            if (voInsuDetRows.Length > 0)
            {
                TableHelper.deleteRows(voInsuDetRows);
            }
            if (isUpdateVoucher)
            {
                // The Vomast row must exist, because prepareVoInsuDetVoucher reads its columns
                // without a null check.
                DataRow activeVomastRow = myParaDS.Tables["Vomast"].Rows.Find(voInsuDet.voMastID);
                prepareVoInsuDetVoucher(myParaDS, activeVomastRow, excludeZeroAmount);
            }
        }

        /// <summary>
        /// Rebuilds all Voucher rows of one VoMastId from its VoInsuDet rows, merging runs of rows
        /// that share an account unless the Vomast FillFlag is 1.
        /// </summary>
        private void prepareVoInsuDetVoucher(DataSet myParaDS, DataRow myActiveVomastRow, bool excludeZeroAmount)
        {
            Object voMastId = myActiveVomastRow["VoMastId"];
            Object voTrTypeId = myActiveVomastRow["VoTrTypeId"];

            removeVoucherRows(myParaDS.Tables["Voucher"], voMastId.ToString());

            String filterCriteria = "VoMastId ='" + voMastId + "' AND AcmastId IS NOT NULL";

            // Drops detail rows with both Dr and Cr zero. A group whose Dr and Cr cancel out can
            // still produce a zero voucher row.
            if (excludeZeroAmount)
            {
                filterCriteria += " AND (Cr <> 0 Or Dr <> 0)";
            }

            // Select returns rows in primary-key order. Grouping below merges only neighbours in
            // that order, so rows for the same account separated by another account become
            // separate voucher rows.
            DataRow[] dr = myParaDS.Tables["VoInsuDet"].Select(filterCriteria);

            if (dr.Length > 0)
            {
                Int32 fillFlag = 0;
                DataRow voucherRow, drNext;

                Object acmastId, acHeadId, acSubId;
                Decimal totDr, totCr, finalAmt;

                // DrCrType must hold numeric text, because DBNull gives an empty string and
                // int.Parse throws FormatException.
                Int32 drCrType = int.Parse(myActiveVomastRow["DrCrType"].ToString());
                Int32 i = 0;
                // Each pass of this loop creates exactly one Voucher row and advances i by at
                // least one.
                while (i < dr.Length)
                {
                    drNext = dr[i];
                    totDr = 0;
                    totCr = 0;

                    voucherRow = myParaDS.Tables["Voucher"].NewRow();
                    voucherRow["VoucherId"] = BusinessRules.BusinessHelper.NewPrimaryID("Voucher");
                    myParaDS.Tables["Voucher"].Rows.Add(voucherRow);

                    acmastId = drNext["AcmastId"];
                    acHeadId = drNext["AcHeadId"];
                    acSubId = drNext["AcSubId"];
                    fillFlag = myActiveVomastRow["FillFlag"] == System.DBNull.Value ? 0 : int.Parse(myActiveVomastRow["FillFlag"].ToString());

                    // Sums Dr and Cr over consecutive rows that share AcmastId and AcHeadId,
                    // ignoring AcSubId. For example, rows (A,H,Dr 10), (A,H,Cr 4) and (B,H,Dr 5)
                    // yield two voucher rows: A with 10 and 4, and B with 5 and 0.
                    if (fillFlag != 1)
                    {
                        while (i < dr.Length)
                        {
                            // The first comparison is drNext against itself. DBNull equals DBNull,
                            // so that comparison always matches and the inner loop consumes at
                            // least one row.
                            if (dr[i]["Acmastid"].Equals(acmastId) && dr[i]["AcHeadId"].Equals(acHeadId))
                            {

                                totDr += dr[i]["Dr"] == System.DBNull.Value ? 0 : decimal.Parse(dr[i]["Dr"].ToString());
                                totCr += dr[i]["Cr"] == System.DBNull.Value ? 0 : decimal.Parse(dr[i]["Cr"].ToString());

                                i++;
                                continue;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        // With FillFlag 1, every detail row becomes its own Voucher row.
                        totCr = drNext["Cr"] == System.DBNull.Value ? 0 : decimal.Parse(drNext["Cr"].ToString());
                        totDr = drNext["Dr"] == System.DBNull.Value ? 0 : decimal.Parse(drNext["Dr"].ToString());
                        i++;
                    }

                    voucherRow["VoMastId"] = voMastId;
                    voucherRow["VoTrTypeId"] = voTrTypeId;
                    // Account fields and Remark come from the first row of the group, even when
                    // later rows differ in AcSubId or Remark.
                    voucherRow["AcMastId"] = drNext["AcmastId"];
                    voucherRow["AcHeadId"] = drNext["AcheadId"];
                    voucherRow["AcSubId"] = drNext["AcSubId"];
                    voucherRow["Remark"] = drNext["Remark"];

                    // The total is the difference of Dr and Cr. The larger side decides the sign.
                    // For example, Dr 30 and Cr 50 with drCrType 1 gives 20, negated to -20, so
                    // Cr is 20.
                    finalAmt = Math.Abs(totCr - totDr);
                    if (drCrType == 1)
                    {
                        if (totCr > totDr)
                        {
                            finalAmt = finalAmt * -1;
                        }
                        voucherRow["Dr"] = finalAmt > 0 ? Math.Abs(finalAmt) : 0;
                        voucherRow["Cr"] = finalAmt < 0 ? Math.Abs(finalAmt) : 0;
                    }
                    else
                    {
                        // Both branches place the difference on the larger side. With drCrType 2,
                        // Dr 50 and Cr 30 gives -20, which becomes Dr 20, the same result type 1
                        // gives.
                        if (totDr > totCr)
                        {
                            finalAmt = finalAmt * -1;
                        }
                        voucherRow["Dr"] = finalAmt < 0 ? Math.Abs(finalAmt) : 0;
                        voucherRow["Cr"] = finalAmt > 0 ? Math.Abs(finalAmt) : 0;
                    }

                    // Debit rows get "#BY" and credit rows "#TO". Equal totals leave both sides
                    // zero, and PrefixId becomes DBNull.
                    if (decimal.Parse(voucherRow["Dr"].ToString()) != 0)
                        voucherRow["PrefixId"] = "#BY";
                    else if (decimal.Parse(voucherRow["Cr"].ToString()) != 0)
                        voucherRow["PrefixId"] = "#TO";
                    else
                        voucherRow["PrefixId"] = System.DBNull.Value;

                    voucherRow["LocId"] = myActiveVomastRow["LocId"];
                }
            }
        }

        /// <summary>
        /// Passes every current Voucher row of the given VoMastId to TableHelper.deleteRows before
        /// new rows are added.
        /// </summary>
        private void removeVoucherRows(DataTable voucherTable, string activeVoMastID)
        {
            DataRow[] voucherRows;
            voucherRows = voucherTable.Select(("VoMastId ='" + activeVoMastID + "'"));
            if (voucherRows.Length > 0)
            {
                TableHelper.deleteRows(voucherRows);
            }
        }
    }

    /// <summary>
    /// Input entry for prepareInsuDet. VoInsuDetID selects the row to update, and drcrType 1 versus
    /// any other value decides how the sign of amount maps to Dr and Cr.
    /// </summary>
    public class VoInsuDetChilds
    {
        public string VoInsuDetID;
        public string acmastId;
        public string acHeadId;
        public string acSubId;
        public decimal amount;
        public string strInsuMastId;
        public string strInsuMemId;
        public string remark;
        public string strClimeMastID;
        public int drcrType;
    }

    /// <summary>
    /// The typed Add and indexer mirror VDepoDetChildRows. A non-VoInsuDetChilds object added
    /// through IList would make the indexer's cast throw InvalidCastException.
    /// </summary>
    public class VoInsuDetChildRows : System.Collections.CollectionBase
    {
        public virtual void Add(VoInsuDetChilds vInsuDetChild)
        {
            this.List.Add(vInsuDetChild);
        }
        public virtual VoInsuDetChilds this[Int32 Index]
        {
            get
            {
                return ((VoInsuDetChilds)(this.List[Index]));
            }
        }
    }
}
