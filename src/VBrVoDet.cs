/*
 * Rebuilds the BrVoDet rows of one voucher from a list of VBrVoDetChild entries and, by default,
 * regenerates that voucher's Voucher rows from them. The BrVoDet step clears and resets PostFlag
 * keyed on VoMastId, deletes unmarked rows, and splits each signed amount into Dr and Cr.
 * prepareBrVoDetVoucher then deletes the voucher's existing Voucher rows and builds new ones from
 * the remaining BrVoDet rows. It takes type, remark, location and FillFlag from the matching
 * Vomast row. Because it reads Dr, Cr and VoucherId from BrVoDet, it has to run after those rows
 * are written, which is the order used here.
 */
using System;
using System.Data;
using BusinessRules;

namespace Mid
{

    public class VBrVoDet
    {
        public string voMastID;
        public string dt;


        public VBrVoDetChildRows vBrVoDetChildRows = new VBrVoDetChildRows();

        /// <summary>
        /// Short form that leaves zero-amount rows out of the vouchers and always rebuilds them.
        /// </summary>
        public void prepareBrVoDet(DataSet myParaDS, VBrVoDet vBrVoDet)
        {
            prepareBrVoDet(myParaDS, vBrVoDet, true, true);
        }
        /// <summary>
        /// excludeZeroAmount leaves rows whose Dr and Cr are both 0 out of voucher building.
        /// isUpdateVoucher false leaves the Voucher table untouched.
        /// </summary>
        public void prepareBrVoDet(DataSet myParaDS, VBrVoDet vBrVoDet, bool excludeZeroAmount, bool isUpdateVoucher)
        {
            // First setting flag to false for all posted row either to be modified or deleted...
            DataRow myDataRow;
            DataRow[] rowsToDelete = myParaDS.Tables["BrVoDet"].Select("VoMastId ='" + vBrVoDet.voMastID + "'");
            if (rowsToDelete.Length > 0)
            {
                foreach (DataRow R in rowsToDelete)
                {
                    // Deleted rows are skipped, since they cannot be written.
                    if (R.RowState == DataRowState.Deleted) { }
                    else R["PostFlag"] = 0;
                }
            }
            if (vBrVoDet != null)
            {
                foreach (VBrVoDetChild vBrVoDetChild in vBrVoDet.vBrVoDetChildRows)
                {
                    // A child whose brVoDetID is not found gets a new row under a generated
                    // BrVoDetId.
                    myDataRow = myParaDS.Tables["BrVoDet"].Rows.Find(vBrVoDetChild.brVoDetID);
                    if (myDataRow == null)
                    {
                        myDataRow = myParaDS.Tables["BrVoDet"].NewRow();
                        myDataRow["BrVoDetId"] = BusinessHelper.NewPrimaryID("BrVoDet");
                        myParaDS.Tables["BrVoDet"].Rows.Add(myDataRow);
                    }
                    myDataRow["PostFlag"] = 1;
                    if (string.IsNullOrEmpty(vBrVoDet.voMastID)) myDataRow["VoMastId"] = DBNull.Value;
                    else myDataRow["VoMastId"] = vBrVoDet.voMastID;
                    if (string.IsNullOrEmpty(vBrVoDet.dt)) myDataRow["Dt"] = DBNull.Value;
                    else myDataRow["Dt"] = vBrVoDet.dt;
                    if (string.IsNullOrEmpty(vBrVoDetChild.acmastId)) myDataRow["AcmastId"] = DBNull.Value;
                    else myDataRow["AcmastId"] = vBrVoDetChild.acmastId;
                    if (string.IsNullOrEmpty(vBrVoDetChild.acHeadId)) myDataRow["AcHeadId"] = DBNull.Value;
                    else myDataRow["AcHeadId"] = vBrVoDetChild.acHeadId;
                    if (string.IsNullOrEmpty(vBrVoDetChild.acSubId)) myDataRow["AcSubId"] = DBNull.Value;
                    else myDataRow["AcSubId"] = vBrVoDetChild.acSubId;
                    // Amount keeps its sign; the Dr and Cr columns below hold the split.
                    myDataRow["Amount"] = vBrVoDetChild.amount;
                    myDataRow["BrVoType"] = vBrVoDetChild.brVoType;
                    // RefNo, HomeAcNo and TranRefNo store an empty string rather than DBNull when
                    // blank.
                    if (string.IsNullOrEmpty(vBrVoDetChild.refNo)) myDataRow["RefNo"] = String.Empty;
                    else myDataRow["RefNo"] = vBrVoDetChild.refNo;
                    if (string.IsNullOrEmpty(vBrVoDetChild.connectLocId)) myDataRow["ConnectLocId"] = DBNull.Value;
                    else myDataRow["ConnectLocId"] = vBrVoDetChild.connectLocId;
                    if (string.IsNullOrEmpty(vBrVoDetChild.homeAcmastId)) myDataRow["HomeAcmastId"] = DBNull.Value;
                    else myDataRow["HomeAcmastId"] = vBrVoDetChild.homeAcmastId;
                    if (string.IsNullOrEmpty(vBrVoDetChild.homeAcHeadId)) myDataRow["HomeAcHeadId"] = DBNull.Value;
                    else myDataRow["HomeAcHeadId"] = vBrVoDetChild.homeAcHeadId;
                    if (string.IsNullOrEmpty(vBrVoDetChild.homeAcSubId)) myDataRow["HomeAcSubId"] = DBNull.Value;
                    else myDataRow["HomeAcSubId"] = vBrVoDetChild.homeAcSubId;
                    if (string.IsNullOrEmpty(vBrVoDetChild.homeAcNo)) myDataRow["HomeAcNo"] = String.Empty;
                    else myDataRow["HomeAcNo"] = vBrVoDetChild.homeAcNo;
                    if (string.IsNullOrEmpty(vBrVoDetChild.originDt)) myDataRow["OriginDt"] = DBNull.Value;
                    else myDataRow["OriginDt"] = vBrVoDetChild.originDt;
                    myDataRow["TranModeType"] = vBrVoDetChild.tranModeType;
                    if (string.IsNullOrEmpty(vBrVoDetChild.tranRefNo)) myDataRow["TranRefNo"] = String.Empty;
                    else myDataRow["TranRefNo"] = vBrVoDetChild.tranRefNo;
                    if (string.IsNullOrEmpty(vBrVoDetChild.tranRefDt)) myDataRow["TranRefDt"] = DBNull.Value;
                    else myDataRow["TranRefDt"] = vBrVoDetChild.tranRefDt;
                    if (string.IsNullOrEmpty(vBrVoDetChild.brVoBaseId)) myDataRow["BrVoBaseId"] = DBNull.Value;
                    else myDataRow["BrVoBaseId"] = vBrVoDetChild.brVoBaseId;
                    if (string.IsNullOrEmpty(vBrVoDetChild.trLocId)) myDataRow["TrLocId"] = DBNull.Value;
                    else myDataRow["TrLocId"] = vBrVoDetChild.trLocId;
                    myDataRow["Remark"] = vBrVoDetChild.remark;
                    myDataRow["BrDivEntryType"] = vBrVoDetChild.brDivEntryType;
                    // The child's drcrType picks the side for a positive amount, and a negative
                    // amount goes to the other side as its absolute value. On a Dr child, -50
                    // gives Dr 0 and Cr 50; on a Cr child, 30 gives Cr 30; 0 gives 0 on both
                    // sides.
                    if (vBrVoDetChild.drcrType == (int)DrCr.Dr)
                    {
                        myDataRow["Dr"] = (vBrVoDetChild.amount > 0) ? vBrVoDetChild.amount : 0;
                        myDataRow["Cr"] = (vBrVoDetChild.amount < 0) ? Math.Abs(vBrVoDetChild.amount) : 0;
                    }
                    else
                    {
                        myDataRow["Dr"] = (vBrVoDetChild.amount < 0) ? Math.Abs(vBrVoDetChild.amount) : 0;
                        myDataRow["Cr"] = (vBrVoDetChild.amount > 0) ? vBrVoDetChild.amount : 0;
                    }
                }
            }
            // Now removing all the remaining rows, because they were not changed.
            rowsToDelete = myParaDS.Tables["BrVoDet"].Select("VomastId ='" + vBrVoDet.voMastID + "' And PostFlag = 0");
            // Rows the loop did not mark are removed.
            if (rowsToDelete.Length > 0) SmUtils.TableHelper.deleteRows(rowsToDelete);


            if (isUpdateVoucher)
            {
                // Looks up the Vomast row by the same id, which needs a primary key on the Vomast
                // table for Find.
                DataRow myActiveVomastRow = myParaDS.Tables["Vomast"].Rows.Find(vBrVoDet.voMastID);
                prepareBrVoDetVoucher(myParaDS, myActiveVomastRow, excludeZeroAmount);
            }
        }

        /// <summary>
        /// Each call replaces the Voucher rows of this voucher master rather than adding to them.
        /// </summary>
        private void prepareBrVoDetVoucher(DataSet myParaDS, DataRow myActiveVomastRow, bool excludeZeroAmount)
        {

            object myVomastId = myActiveVomastRow["VoMastId"];
            object myVoTrTypeId = myActiveVomastRow["VoTrTypeId"];

            removeVoucherRows(myParaDS.Tables["Voucher"], myVomastId.ToString());

            // Only BrVoDet rows with an account take part. With excludeZeroAmount set, rows whose
            // Dr and Cr are both 0 are left out too.
            string filterStr = "VoMastId ='" + myVomastId + "' AND AcmastId IS NOT NULL";
            if (excludeZeroAmount)
            {
                filterStr = filterStr + " AND (Cr <> 0 Or Dr <> 0)";
            }
            DataRow[] myBrvoDetRows = myParaDS.Tables["BrVoDet"].Select(filterStr);

            if (myBrvoDetRows.Length > 0)
            {
                DataRow myVoucherRow;
                int i = 0;
                int fillFlag = 0;

                int drcrType = int.Parse(myActiveVomastRow["DrCrType"].ToString());
                object myAcmastId;
                object myActId;
                object myActSubId;
                // i advances inside the body, either through the grouping loop or once in the
                // FillFlag 1 branch. Each pass of this loop therefore creates exactly one Voucher
                // row.
                while (i < myBrvoDetRows.Length)
                {
                    DataRow brVoDetRows = myBrvoDetRows[i];
                    // The row's link is cleared and then set to the new voucher, so each BrVoDet
                    // row ends up pointing at the Voucher row that absorbs it.
                    brVoDetRows["VoucherId"] = DBNull.Value;
                    decimal drSum = 0;
                    decimal crSum = 0;

                    myVoucherRow = myParaDS.Tables["Voucher"].NewRow();
                    myVoucherRow["VoucherId"] = BusinessHelper.NewPrimaryID("Voucher");
                    myParaDS.Tables["Voucher"].Rows.Add(myVoucherRow);
                    brVoDetRows["VoucherId"] = myVoucherRow["VoucherId"];

                    myAcmastId = brVoDetRows["AcmastId"];
                    myActId = brVoDetRows["AcHeadId"];
                    myActSubId = brVoDetRows["AcSubId"];

                    // FillFlag is read from the Vomast row, with DBNull taken as 0.
                    fillFlag = (myActiveVomastRow["FillFlag"] == System.DBNull.Value) ? 0 : int.Parse(myActiveVomastRow["FillFlag"].ToString());
                    // Unless FillFlag is 1, consecutive rows sharing AcmastId and AcHeadId are
                    // summed into one voucher. Grouping stops at the first row that differs, and
                    // AcSubId is not compared. Rows (A,H,Dr 80), (A,H,Cr 20), (B,H,Dr 10) give two
                    // vouchers: A/H with sums 80 and 20, and B/H with 10.
                    if (fillFlag != 1)
                    {
                        while (i < myBrvoDetRows.Length)
                        {
                            if ((myBrvoDetRows[i]["Acmastid"].Equals(myAcmastId)) && myBrvoDetRows[i]["AcHeadId"].Equals(myActId))
                            {
                                drSum += (myBrvoDetRows[i]["Dr"] == System.DBNull.Value) ? 0 : decimal.Parse(myBrvoDetRows[i]["Dr"].ToString());
                                crSum += (myBrvoDetRows[i]["Cr"] == System.DBNull.Value) ? 0 : decimal.Parse(myBrvoDetRows[i]["Cr"].ToString());
                                myBrvoDetRows[i]["VoucherId"] = myVoucherRow["VoucherId"];
                                i++;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        // With FillFlag 1, each BrVoDet row becomes its own voucher carrying its
                        // own Dr and Cr.
                        crSum = (brVoDetRows["Cr"] == System.DBNull.Value) ? 0 : decimal.Parse(brVoDetRows["Cr"].ToString());
                        drSum = (brVoDetRows["Dr"] == System.DBNull.Value) ? 0 : decimal.Parse(brVoDetRows["Dr"].ToString());
                        i++;
                    }

                    myVoucherRow["VoMastId"] = myVomastId;
                    myVoucherRow["VoTrTypeId"] = myVoTrTypeId;
                    myVoucherRow["AcMastId"] = brVoDetRows["AcmastId"];
                    myVoucherRow["AcHeadId"] = brVoDetRows["AcheadId"];
                    myVoucherRow["AcSubId"] = brVoDetRows["AcSubId"];
                    // Remark comes from the Vomast header, not from the BrVoDet rows.
                    myVoucherRow["Remark"] = myActiveVomastRow["Remark"];
                    // This nets the two sides. With drSum 80 and crSum 20 on
                    // a Dr header, realAmount is 60 and goes to Dr; the sign flips only when
                    // credits are larger.
                    decimal realAmount = Math.Abs(drSum - crSum);
                    if (drcrType == (int)DrCr.Dr)
                    {
                        if (crSum > drSum) realAmount *= -1;
                        myVoucherRow["Dr"] = ((realAmount > 0) ? Math.Abs(realAmount) : 0);
                        myVoucherRow["Cr"] = ((realAmount < 0) ? Math.Abs(realAmount) : 0);
                    }
                    else
                    {
                        // Mirrored rule for a Cr header: drSum 80 and crSum 20 give -60, which
                        // lands in Dr as 60. Equal sums give 0 on both sides.
                        if (drSum > crSum) realAmount *= -1;
                        myVoucherRow["Dr"] = ((realAmount < 0) ? Math.Abs(realAmount) : 0);
                        myVoucherRow["Cr"] = ((realAmount > 0) ? Math.Abs(realAmount) : 0);
                    }

                    // PrefixId follows the side holding the amount: #BY for debit, #TO for credit,
                    // and DBNull when the net is 0.
                    if (decimal.Parse(myVoucherRow["Dr"].ToString()) != 0) myVoucherRow["PrefixId"] = "#BY";
                    else if (decimal.Parse(myVoucherRow["Cr"].ToString()) != 0) myVoucherRow["PrefixId"] = "#TO";
                    else myVoucherRow["PrefixId"] = DBNull.Value;

                    myVoucherRow["LocId"] = myActiveVomastRow["LocId"];

                }

            }
        }

        private void removeVoucherRows(DataTable voucherTable, string activeVoMastID)
        {

            // Removes every Voucher row of the voucher master through SmUtils.TableHelper before
            // new rows are built.
            DataRow[] rowsToDelete = voucherTable.Select("VoMastId ='" + activeVoMastID + "'");
            if (rowsToDelete.Length > 0) SmUtils.TableHelper.deleteRows(rowsToDelete);
        }



    }

    /// <summary>
    /// One BrVoDet entry. amount is signed, and drcrType picks which side a positive amount lands
    /// on.
    /// </summary>
    public class VBrVoDetChild
    {
        public string brVoDetID;
        public string acmastId;
        public string acHeadId;
        public string acSubId;
        public decimal amount;
        public int brVoType;
        public string refNo;
        public string connectLocId;
        public string homeAcmastId;
        public string homeAcHeadId;
        public string homeAcSubId;
        public string homeAcNo;
        public string originDt;
        public int tranModeType;
        public string tranRefNo;
        public string tranRefDt;
        public string remark;
        public int drcrType;
        public string brVoBaseId;
        public string trLocId;
        public int brDivEntryType;
    }

    /// <summary>
    /// Typed list walked by prepareBrVoDet. Add and the read-only indexer work with VBrVoDetChild
    /// items.
    /// </summary>
    public class VBrVoDetChildRows : System.Collections.CollectionBase
    {
        public virtual void Add(VBrVoDetChild vBrVoDetChild)
        {
            List.Add(vBrVoDetChild);
        }

        public virtual VBrVoDetChild this[int Index]
        {
            get
            {
                return (VBrVoDetChild)List[Index];
            }
        }
    }
}
