/*
 * Turns a list of rent detail lines into rows of the VoRentDet table for one voucher master, and
 * can then rebuild that master's Voucher rows from them. prepareVoRentDet first marks the master's
 * existing detail rows, then updates or adds one row per child, and finally deletes the rows that
 * no child touched. It can then run a service-tax fill on the table and call
 * prepareVoRentDetVoucher. That method deletes the master's Voucher rows and writes new ones,
 * netting Dr and Cr per account run and linking each detail row to its voucher through VoucherId.
 * The DataSet is shared state: VoRentDet and Vomast need primary keys for Rows.Find, and Vomast
 * must hold the master row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SmUtils;
using Common;
using BusinessRules;

namespace Mid
{
    /// <summary>
    /// Holds the header values (voMastID, dt) and the child lines for one voucher master. The
    /// methods read header values from the vRentDet argument, not from this instance; the one
    /// exception is the service-tax call, which reads this instance's voMastID.
    /// </summary>
    public class VRentDet
    {

        /// <summary>
        /// A null or empty value is written to the rows as DBNull. dt is stored as the string
        /// given, with no parsing.
        /// </summary>
        public string voMastID, dt;
        public VRentDetChildRows vRentDetChildRows = new VRentDetChildRows();
        
        /// <summary>
        /// Shortest overload: zero-amount lines are excluded from vouchers, vouchers are rebuilt,
        /// and service tax is skipped.
        /// </summary>
        public void prepareVoRentDet(DataSet myParaDS, VRentDet vRentDet)
        {
            prepareVoRentDet(myParaDS, vRentDet, true, true);
        }

        /// <summary>
        /// Same as the full overload with the service-tax fill turned off.
        /// </summary>
        public void prepareVoRentDet(DataSet myParaDS, VRentDet vRentDet,
                                bool excludeZeroAmount,
                                bool isUpdateVoucher)
        {
            prepareVoRentDet(myParaDS, vRentDet, excludeZeroAmount, isUpdateVoucher, false);
        }

        public void prepareVoRentDet(DataSet myParaDS, VRentDet vRentDet,
                                     bool excludeZeroAmount,
                                     bool isUpdateVoucher,bool processSTax)
        {

            DataRow newVoRentDetRow;

            // Mark-and-sweep begins: every live row of this master gets PostFlag 0, and rows still
            // at 0 after the children are applied are deleted at the end. Deleted rows are skipped
            // because reading or writing their fields throws.
            DataRow[]  voRentDetArray = myParaDS.Tables["VoRentDet"].Select("VoMastId ='" + vRentDet.voMastID + "'");
            if (voRentDetArray.Length > 0)
            {
                foreach (DataRow dr in voRentDetArray)
                {
                    if (dr.RowState == DataRowState.Deleted)
                        continue;
                    dr["PostFlag"] = 0;
                }
            }
            if (vRentDet != null)
            {


                foreach (VRentDetChild vRentDetChild in vRentDet.vRentDetChildRows)
                {
                    // Rows.Find needs a primary key on VoRentDet. A child whose voRentDetId isn't
                    // found gets a new row with a fresh id, so an existing row is updated only
                    // when its id matches.
                    newVoRentDetRow = myParaDS.Tables["VoRentDet"].Rows.Find(vRentDetChild.voRentDetId);
                    if (newVoRentDetRow == null)
                    {
                        newVoRentDetRow = myParaDS.Tables["VoRentDet"].NewRow();
                        newVoRentDetRow["VoRentDetId"] = BusinessHelper.NewPrimaryID("VoRentDet");
                        myParaDS.Tables["VoRentDet"].Rows.Add(newVoRentDetRow);
                    }
                    // PostFlag 1 keeps the row out of the sweep below. This also holds for a
                    // matched row from another master, which the VoMastId write below moves to
                    // this one.
                    newVoRentDetRow["PostFlag"] = 1;
                    if (string.IsNullOrEmpty(vRentDet.voMastID))
                    {
                        newVoRentDetRow["VoMastId"] = DBNull.Value;
                    }
                    else
                    {
                        newVoRentDetRow["VoMastId"] = vRentDet.voMastID;

                    }
                    if (string.IsNullOrEmpty(vRentDet.dt))
                    {
                        newVoRentDetRow["Dt"] = DBNull.Value;
                    }
                    else
                    {
                        newVoRentDetRow["Dt"] = vRentDet.dt;
                    }


                    if (string.IsNullOrEmpty(vRentDetChild.acmastId))
                    {
                        newVoRentDetRow["AcmastId"] = DBNull.Value;
                    }
                    else
                    {
                        newVoRentDetRow["AcmastId"] = vRentDetChild.acmastId;

                    }
                    if (string.IsNullOrEmpty(vRentDetChild.acHeadId))
                    {
                        newVoRentDetRow["AcHeadId"] = DBNull.Value;
                    }
                    else
                    {
                        newVoRentDetRow["AcHeadId"] = vRentDetChild.acHeadId;

                    }
                    if (string.IsNullOrEmpty(vRentDetChild.acSubId))
                    {
                        newVoRentDetRow["AcSubId"] = DBNull.Value;
                    }
                    else
                    {
                        newVoRentDetRow["AcSubId"] = vRentDetChild.acSubId;

                    }

                    if (string.IsNullOrEmpty(vRentDetChild.rentMastID))
                    {
                        newVoRentDetRow["RentMastId"] = DBNull.Value;
                    }
                    else
                    {
                        newVoRentDetRow["RentMastId"] = vRentDetChild.rentMastID;
                    }

                    if (string.IsNullOrEmpty(vRentDetChild.elementId))
                    {
                        newVoRentDetRow["ElementId"] = DBNull.Value;
                    }
                    else
                    {
                        newVoRentDetRow["ElementId"] = vRentDetChild.elementId;
                    }
                   
                    // Amount and the three demand values are copied as they are; the sign of
                    // amount only drives the Dr/Cr split below.
                    newVoRentDetRow["Amount"] = vRentDetChild.amount;                    
                    newVoRentDetRow["DmdOd"] = vRentDetChild.dmdOD;
                    newVoRentDetRow["DmdCur"] = vRentDetChild.dmdCur;
                    newVoRentDetRow["TotDmd"] = vRentDetChild.totDmd;

                    // drcrType 1 puts a positive amount on Dr and a negative one on Cr as its
                    // absolute value; any other value swaps the two. Example: amount -50 with type
                    // 1 gives Dr 0 and Cr 50, while with type 2 it gives Dr 50 and Cr 0. An amount
                    // of zero gives 0 on both.
                    if (vRentDetChild.drcrType == 1)
                    {                        
                        newVoRentDetRow["Dr"] = vRentDetChild.amount>0?vRentDetChild.amount:0;
                        newVoRentDetRow["Cr"] = vRentDetChild.amount<0?Math.Abs(vRentDetChild.amount):0;
                    }
                    else
                    {                        
                        newVoRentDetRow["Dr"] = vRentDetChild.amount < 0 ? Math.Abs(vRentDetChild.amount) : 0;
                        newVoRentDetRow["Cr"] = vRentDetChild.amount > 0 ? vRentDetChild.amount : 0;
                    }
                }
            }
            // Rows still flagged 0 belong to this master but matched no child, so they are
            // removed. Select here does not return rows that are already deleted.
            voRentDetArray = myParaDS.Tables["VoRentDet"].Select("VomastId ='" + vRentDet.voMastID + "' And PostFlag = 0");
            if (voRentDetArray.Length > 0)
            {
                TableHelper.deleteRows(voRentDetArray);
            }
            // The service-tax fill works on the whole VoRentDet table and runs after the sweep, so
            // it sees only the final lines. It is passed this instance's voMastID field and the
            // location settings.
            if (processSTax)
            {
                ServiceTax obStax =new ServiceTax();
                obStax.autoFillServiceTax(myParaDS.Tables["VoRentDet"],voMastID, vRentDet.dt,Settings.locationInfo.locationID,"RENT",Constants._GSTW,Settings.locationInfo.statecode,obStax.getRoundOffType());
            }
            DataRow vomastActiveRow=null;
            // Vouchers are rebuilt only after the details are final, since prepareVoRentDetVoucher
            // reads Dr, Cr and the account ids from VoRentDet.
            if (isUpdateVoucher)
            {
                vomastActiveRow = myParaDS.Tables["Vomast"].Rows.Find(vRentDet.voMastID);
                prepareVoRentDetVoucher(myParaDS, vomastActiveRow, excludeZeroAmount);
            }
        }


        /// <summary>
        /// Deletes the master's Voucher rows, then writes one Voucher row per run of detail rows.
        /// Ids, remark and location are copied from the master row, and each detail row is stamped
        /// with its VoucherId.
        /// </summary>
        private void prepareVoRentDetVoucher(DataSet myParaDS,
                                         DataRow myActiveVomastRow,                                         
                                         bool excludeZeroAmount)
        {

            object activeVomastID = myActiveVomastRow[Constants.VOMASTID];
            object activeVoType = myActiveVomastRow[ContantsVo.VOTRTYPEID];
            this.removeVoucherRows(myParaDS.Tables["Voucher"], activeVomastID.ToString());
            // Detail rows without AcmastId never produce a voucher. With excludeZeroAmount, lines
            // whose Dr and Cr are both 0 are left out too; such rows are not touched and keep
            // whatever VoucherId they had.
            string rowFilter = Constants.VOMASTID + "='" + activeVomastID + "' " +
                               "AND " + Constants.ACMASTID + " IS NOT NULL";
            if (excludeZeroAmount)
            {
                rowFilter += " AND (" + "Cr" + "<> 0 Or " +
                                     "Dr" + "<> 0)";
            }
            DataRow[] activeVoRentDetRows = myParaDS.Tables["VoRentDet"].Select(rowFilter);
            if (activeVoRentDetRows.Length > 0)
            {
                int myFillByAmtFlag = 0;
                DataRow newVoucherRow;
                DataRow soureVoRentDetRow;
                object myACMastId;
                object myAcHeadId;
                object myAcSubId;
                decimal drAmt;
                decimal crAmt;
                decimal voucherAmt;
                int i = 0;
                // The master's DrCrType must be numeric: a DBNull value becomes an empty string
                // and int.Parse throws.
                int voMastDrcrType = int.Parse(myActiveVomastRow["DrCrType"].ToString());
                // i only moves forward inside the branches below, and each pass consumes at least
                // one row, so the loop ends.
                while (i < activeVoRentDetRows.Length)
                {
                    soureVoRentDetRow = activeVoRentDetRows[i];
                    soureVoRentDetRow["VoucherId"] = DBNull.Value;
                    drAmt = 0;
                    crAmt = 0;
                    newVoucherRow = myParaDS.Tables["Voucher"].NewRow();
                    newVoucherRow["VoucherId"] = BusinessHelper.NewPrimaryID("Voucher");
                    myParaDS.Tables["Voucher"].Rows.Add(newVoucherRow);
                    soureVoRentDetRow["VoucherId"] = newVoucherRow["VoucherId"];
                    myACMastId = soureVoRentDetRow["AcmastId"];
                    myAcHeadId = soureVoRentDetRow["AcHeadId"];
                    myAcSubId = soureVoRentDetRow["AcSubId"];  
                    myFillByAmtFlag = myActiveVomastRow["FillFlag"] == DBNull.Value ? 0 :
                                      int.Parse(myActiveVomastRow["FillFlag"].ToString());
                    if (myFillByAmtFlag == 1)  // If it is zero, then all the related voRentDetRows will be clubbed and accrued in 
                    // one voucher.                    
                    {
                        
                        // Per-row mode: the voucher takes this single row's Cr and Dr, with DBNull
                        // read as 0.
                        crAmt = soureVoRentDetRow["Cr"] == DBNull.Value ? 0 :
                                    decimal.Parse(soureVoRentDetRow["Cr"].ToString());
                        drAmt = soureVoRentDetRow["Dr"] == DBNull.Value ? 0 :
                                            decimal.Parse(soureVoRentDetRow["Dr"].ToString());
                        i++;
                    }
                    else
                    {
                        // Grouping mode takes the run of consecutive rows, starting at the current
                        // one, that share AcmastId and AcHeadId. AcSubId isn't compared, and a
                        // later row with the same accounts after a different one starts a new
                        // voucher. The current row always matches itself, so each run has at least
                        // one row. Example: accounts A, A, B, A give three vouchers.
                        while (i < activeVoRentDetRows.Length)
                        {
                            
                            if (activeVoRentDetRows[i]["Acmastid"].Equals(myACMastId) &&
                                activeVoRentDetRows[i]["AcHeadId"].Equals(myAcHeadId))
                            {
                                drAmt += activeVoRentDetRows[i]["Dr"] == DBNull.Value ? 0 :
                                            decimal.Parse(activeVoRentDetRows[i]["Dr"].ToString());
                                crAmt += activeVoRentDetRows[i]["Cr"] == DBNull.Value ? 0 :
                                            decimal.Parse(activeVoRentDetRows[i]["Cr"].ToString());
                                activeVoRentDetRows[i]["VoucherId"] = newVoucherRow["VoucherId"];
                                i++;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    newVoucherRow[Constants.VOMASTID] = activeVomastID;
                    newVoucherRow[ContantsVo.VOTRTYPEID] = activeVoType;
                    // The voucher's account ids come from the first row of the run.
                    newVoucherRow[Constants.ACMASTID] = soureVoRentDetRow["AcmastId"];
                    newVoucherRow[Constants.ACHEADID] = soureVoRentDetRow["AcheadId"];
                    newVoucherRow[Constants.ACSUBID] = soureVoRentDetRow["AcSubId"];
                    newVoucherRow["Remark"] = myActiveVomastRow["Remark"];
                    // Dr and Cr are netted, and the larger side picks the
                    // sign. Example with type 1: Dr 100 and Cr 30 give voucherAmt 70 on Dr; Cr
                    // 100 and Dr 30 give 70 on Cr.
                    voucherAmt = Math.Abs(crAmt - drAmt);
                    // Both branches end with the net on the larger side. With any type other than
                    // 1, Dr 100 and Cr 30 make voucherAmt -70, which goes to Dr as 70. Equal sides
                    // give 0 on both.
                    if (voMastDrcrType == 1)
                    {
                        if (crAmt > drAmt)
                        {
                            voucherAmt *= -1;
                        }
                        newVoucherRow["Dr"] = voucherAmt > 0 ? Math.Abs(voucherAmt) : 0;
                        newVoucherRow["Cr"] = voucherAmt < 0 ? Math.Abs(voucherAmt) : 0;
                    }
                    else
                    {
                        if (drAmt > crAmt)
                        {
                            voucherAmt *= -1;
                        }
                        newVoucherRow["Dr"] = voucherAmt < 0 ? Math.Abs(voucherAmt) : 0;
                        newVoucherRow["Cr"] = voucherAmt > 0 ? Math.Abs(voucherAmt) : 0;
                    }
                    // PrefixId follows the side that holds the amount; a voucher that nets to zero
                    // gets DBNull.
                    if (decimal.Parse(newVoucherRow["Dr"].ToString()) != 0)
                    {
                        newVoucherRow["PrefixId"] = Constants._BY;
                    }
                    else if (decimal.Parse(newVoucherRow["Cr"].ToString()) != 0)
                    {
                        newVoucherRow["PrefixId"] = Constants._TO;
                    }
                    else
                    {
                        newVoucherRow["PrefixId"] = DBNull.Value;
                    }
                    newVoucherRow["LocId"] = myActiveVomastRow["LocId"];
                }
            }
        }

        /// <summary>
        /// Deletes, through TableHelper, every Voucher row of the master that Select returns; rows
        /// already deleted aren't returned.
        /// </summary>
        private void removeVoucherRows(DataTable voucherTable, string activeVoMastID)
        {
            DataRow[] voucherRowArray = voucherTable.Select("VoMastId ='" + activeVoMastID + "'");
            if (voucherRowArray.Length > 0)
            {
                TableHelper.deleteRows(voucherRowArray);
            }
        }


    }

    /// <summary>
    /// One rent detail line to be written as a VoRentDet row. For the id strings, null or empty
    /// means DBNull, and drcrType chooses how the sign of amount maps to Dr or Cr.
    /// </summary>
    public class VRentDetChild
    {
        public string voRentDetId;
        public string acmastId;
        public string acHeadId;
        public string acSubId;
        public string rentMastID;
        public string elementId;
        public decimal amount;
        public decimal dmdOD;
        public decimal dmdCur;
        public decimal totDmd;
        public int drcrType;
        
    }

    /// <summary>
    /// Typed wrapper over CollectionBase: Add and the read-only indexer cast to VRentDetChild, and
    /// the foreach in prepareVoRentDet casts each item the same way.
    /// </summary>
    public class VRentDetChildRows : System.Collections.CollectionBase
    {
        public virtual void Add(VRentDetChild vRentDetChild)
        {
            List.Add(vRentDetChild);
        }

        public virtual VRentDetChild this[int Index]
        {
            get
            {
                return (VRentDetChild)List[Index];
            }
        }
    }
}
