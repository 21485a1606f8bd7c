/*
 * Copies a set of deposit detail items into a DataSet and then builds voucher rows from them.
 * Every public overload ends in the six-argument prepareVoDepoDet. That method marks the VoMast's
 * VoDepoDet rows, updates or adds one row per child item, deletes the rows no child refreshed, can
 * run the service tax fill, and then calls prepareDepositVoucher. prepareDepositVoucher clears the
 * VoMast's Voucher rows through removeVoucherRows and rebuilds them by grouping detail rows by
 * account. All work is on the Billmast, VoDepoDet, Vomast and Voucher tables of the passed
 * DataSet. The connection is used here only to get new primary ids from
 * BusinessHelper.NewPrimaryID.
 */
using BusinessRules;
using Common;
using System.Data;
using System;
using SmUtils;
using DataAccess;



namespace Mid
{
    /// <summary>
    /// Holds the header values of one deposit voucher, plus its child detail items, and writes them
    /// into the DataSet tables.
    /// </summary>
    public class VDepoDet
    {
        /// <summary>
        /// Key that ties VoDepoDet rows, the Vomast row and the Voucher rows to this voucher; it is
        /// stored as DBNull when empty.
        /// </summary>
        public string      voMastID;
        /// <summary>
        /// Copied into the EffectDt column of every detail row written for this voucher.
        /// </summary>
        public string      effectDt;
        /// <summary>
        /// Passed to voucher building, where it becomes the MandiMastId of voucher rows whose
        /// AcmastId differs from their AcHeadId.
        /// </summary>
        public string      partymastID;
        public string      vatclassID;
        /// <summary>
        /// Chains through the other overloads to the full version, with excludeZeroAmount and
        /// isPrepareVoucher set to true, processSTax set to false and a null connection.
        /// </summary>
        public void prepareVoDepoDet(DataSet myParaDS, VDepoDet vDepoDet)
        {
            prepareVoDepoDet(myParaDS, vDepoDet, true, true);
        }
        
        /// <summary>
        /// Same defaults as above, except the caller chooses whether zero Dr/Cr detail rows are
        /// left out of the vouchers.
        /// </summary>
        public void prepareVoDepoDet(DataSet myParaDS, VDepoDet vDepoDet, bool excludeZeroAmount)
        {
            prepareVoDepoDet(myParaDS, vDepoDet, excludeZeroAmount, true);
        }
        
        /// <summary>
        /// Lets the caller skip voucher building; service tax stays off and the connection stays
        /// null.
        /// </summary>
        public void prepareVoDepoDet(DataSet myParaDS, VDepoDet vDepoDet, bool excludeZeroAmount,bool isPrepareVoucher)
        {
            prepareVoDepoDet(myParaDS, vDepoDet, excludeZeroAmount, isPrepareVoucher, false);
        }
        /// <summary>
        /// Passes a null connection on to BusinessHelper.NewPrimaryID.
        /// </summary>
        public void prepareVoDepoDet(DataSet myParaDS, VDepoDet vDepoDet, bool excludeZeroAmount, bool isPrepareVoucher, bool processSTax)
        {
        prepareVoDepoDet( myParaDS,  vDepoDet,  excludeZeroAmount,  isPrepareVoucher,  processSTax, null);
        }
        
        /// <summary>
        /// Syncs VoDepoDet with vDepoDet.vDepoDetChildRows by mark and sweep: existing rows of the
        /// VoMast get PostFlag 0, each child's row gets PostFlag 1, and rows still at 0 are
        /// deleted. Billmast must have at least one row, and Vomast must hold a row for voMastID.
        /// </summary>
        public void prepareVoDepoDet(DataSet myParaDS, VDepoDet vDepoDet,bool excludeZeroAmount,bool isPrepareVoucher,bool processSTax,IDbConnection myConnection)
        {
            DataRow myDR;
            string myVcTypeID = string.Empty;
            // When VcTypeId is null the type stays empty, so the "#30" branches below are not
            // taken.
            if (!myParaDS.Tables["Billmast"].Rows[0].IsNull("VcTypeId"))
            {
                myVcTypeID = myParaDS.Tables["Billmast"].Rows[0]["VcTypeId"].ToString();
            }
            // Mark phase: every current detail row of this VoMast is flagged 0, so a row that no
            // child touches below will be removed.
            DataRow[] drs = myParaDS.Tables["VoDepoDet"].Select("VoMastId ='" + vDepoDet.voMastID + "'");
            if (drs.Length > 0)
            {
                foreach (DataRow dr in drs)
                {
                    if (dr.RowState == DataRowState.Deleted)
                    {
                        continue;
                    }
                    else
                        dr["PostFlag"] = 0;
                }
            }
            if (vDepoDet != null)
            {                
                // Each child item becomes exactly one VoDepoDet row.
                foreach (VDepoDetChild vDepoDetChild in vDepoDet.vDepoDetChildRows)
                {
                    // Find looks up the table's primary key with voDepoDetID. A child whose id is
                    // not found, for example a new item, gets a fresh row with a new primary id.
                    myDR = myParaDS.Tables["VoDepoDet"].Rows.Find(vDepoDetChild.voDepoDetID);
                    if ( myDR == null)
                    {
                        myDR = myParaDS.Tables["VoDepoDet"].NewRow();
                        myDR["VoDepoDetId"] = BusinessHelper.NewPrimaryID(myConnection, "VoDepoDet");
                        myParaDS.Tables["VoDepoDet"].Rows.Add(myDR);
                    }
                    // Setting the flag to 1 keeps this row out of the delete step after the loop.
                    myDR["PostFlag"] = 1;
                    // Empty or null string ids and dates are stored as DBNull, not as empty
                    // strings; the same rule is used for every optional text column below.
                    if (string.IsNullOrEmpty(vDepoDetChild.acmastId))
                        myDR["AcmastId"] = DBNull.Value;
                    else
                        myDR["AcmastId"] = vDepoDetChild.acmastId;
                    if (string.IsNullOrEmpty(vDepoDetChild.acHeadId))
                        myDR["AcHeadId"] = DBNull.Value;
                    else
                        myDR["AcHeadId"] = vDepoDetChild.acHeadId;
                    if (string.IsNullOrEmpty(vDepoDetChild.acSubId))
                        myDR["AcSubId"] = DBNull.Value;
                    else
                        myDR["AcSubId"] = vDepoDetChild.acSubId;
                    if (string.IsNullOrEmpty(vDepoDet.voMastID))
                        myDR["VoMastId"] = DBNull.Value;
                    else
                        myDR["VoMastId"] = vDepoDet.voMastID;
                    if (string.IsNullOrEmpty(vDepoDetChild.cqMastId))
                        myDR["CqMastId"] = DBNull.Value;
                    else
                        myDR["CqMastId"] = vDepoDetChild.cqMastId;
                    if (string.IsNullOrEmpty(vDepoDetChild.elementID))
                        myDR["ElementID"] = DBNull.Value;
                    else
                        myDR["ElementID"] = vDepoDetChild.elementID;
                    myDR["IsManualFed"] = vDepoDetChild.isManualFed;
                    if (string.IsNullOrEmpty(vDepoDet.effectDt))
                        myDR["EffectDt"] = DBNull.Value;
                    else
                        myDR["EffectDt"] = vDepoDet.effectDt;
                    myDR["DmdOd"] = vDepoDetChild.dmdOd;
                    myDR["DmdCur"] = vDepoDetChild.dmdCur;
                    if (string.IsNullOrEmpty(vDepoDetChild.dmdDt))
                       myDR["DmdDt"] = DBNull.Value;
                    else
                       myDR["DmdDt"] = vDepoDetChild.dmdDt;
                    if (string.IsNullOrEmpty(vDepoDetChild.fromDt))
                        myDR["FromDt"] = DBNull.Value;
                    else
                        myDR["FromDt"] = vDepoDetChild.fromDt;
                    myDR["TotDmd"] = vDepoDetChild.totDmd;
                    myDR["Amount"] = vDepoDetChild.amount;
                    if (string.IsNullOrEmpty(vDepoDetChild.tillDt))
                        myDR["TillDt"] = DBNull.Value;
                    else
                        myDR["TillDt"] = vDepoDetChild.tillDt;
                    myDR["TrIntPrince"] = vDepoDetChild.trIntPrince;
                    myDR["Pt"] = vDepoDetChild.pt;
                    myDR["MinBal"] = vDepoDetChild.minBal;
                    myDR["MinBalDmd"] = vDepoDetChild.minBalDmd;
                    myDR["OccBal"] = vDepoDetChild.occBal;
                    myDR["IsPreMat"] = vDepoDetChild.isPreMat;
                    myDR["ClrBalance"] = vDepoDetChild.clrBalance;
                    // CqLeafNo is the exception: an empty value is stored as an empty string, not
                    // DBNull.
                    if (string.IsNullOrEmpty(vDepoDetChild.cqLeafNo))
                        myDR["CqLeafNo"] = string.Empty; 
                    else
                        myDR["CqLeafNo"] = vDepoDetChild.cqLeafNo;
                    myDR["IntRate"] = vDepoDetChild.intRate;
                    myDR["NetIntRate"] = vDepoDetChild.netIntRate;
                    myDR["Prdy"] = vDepoDetChild.prdy;
                    myDR["Prdm"] = vDepoDetChild.prdm;
                    myDR["Prdd"] = vDepoDetChild.prdd;
                    myDR["DeductIntRate"] = vDepoDetChild.deductIntRate;
                    myDR["DiscreaIntRate"] = vDepoDetChild.discreaIntRate;
                    myDR["IsDisInt"] = vDepoDetChild.isDisInt;
                    myDR["IsMemo"] = vDepoDetChild.isMemo;
                    myDR["TotAdj"] = vDepoDetChild.totAdj;
                    if (string.IsNullOrEmpty(vDepoDetChild.nSheduleDt))
                        myDR["NSheduleDt"] = DBNull.Value;
                    else
                        myDR["NSheduleDt"] = vDepoDetChild.nSheduleDt;
                    myDR["PIntAmount"] = vDepoDetChild.pIntAmount;
                    myDR["DrawType"] = vDepoDetChild.drawType;
                    myDR["RcptType"] = vDepoDetChild.rcptType;
                    myDR["ModeAmt"] = vDepoDetChild.modeAmt;
                    if (string.IsNullOrEmpty(vDepoDetChild.modeDt))
                        myDR["ModeDt"] = DBNull.Value;
                    else
                        myDR["ModeDt"] = vDepoDetChild.modeDt;
                    if (string.IsNullOrEmpty(vDepoDetChild.orgMastId))
                        myDR["OrgMastId"] = DBNull.Value;
                    else
                        myDR["OrgMastId"] = vDepoDetChild.orgMastId;
                    if (string.IsNullOrEmpty(vDepoDetChild.orgBrMastId))
                        myDR["OrgBrMastId"] = DBNull.Value;
                    else
                        myDR["OrgBrMastId"] = vDepoDetChild.orgBrMastId;
                    // Turns the signed amount into Dr and Cr columns. drCrtype 1 puts a positive
                    // amount on the Dr side; any other drCrtype puts it on the Cr side.
                    if (vDepoDetChild.drCrtype == 1)
                    {
                        // For voucher type "#30" the amount goes to Dr unchanged, even when it is
                        // negative, and Cr is 0.
                        if (myVcTypeID == "#30")
                        {
                            myDR["Dr"] = vDepoDetChild.amount;
                            myDR["Cr"] = 0;
                        }
                        else
                        {
                            // Only the magnitude goes to one side. An amount of -50 gives Dr 0 and
                            // Cr 50, and 80 gives Dr 80 and Cr 0.
                            myDR["Dr"] = (vDepoDetChild.amount > 0 ? vDepoDetChild.amount : 0);
                            myDR["Cr"] = (vDepoDetChild.amount < 0 ? Math.Abs(vDepoDetChild.amount) : 0);
                            // A negative "#COMISN" amount is stored in Amount as a positive value,
                            // while Dr/Cr above still record it as a credit.
                            if ((vDepoDetChild.elementID == "#COMISN") && (vDepoDetChild.amount < 0))
                            {
                                myDR["Amount"] = (vDepoDetChild.amount) * new decimal(-1);
                            }
                        }
                    }
                    else
                    {
                        // Mirror of the "#30" case: the signed amount goes to Cr and Dr is 0.
                        if (myVcTypeID == "#30")
                        {
                            myDR["Dr"] = 0;
                            myDR["Cr"] = vDepoDetChild.amount;
                        }
                        else
                        {
                            // Reversed sides: an amount of -50 gives Dr 50, and 80 gives Cr 80.
                            myDR["Dr"] = (vDepoDetChild.amount < 0 ? Math.Abs(vDepoDetChild.amount) : 0);
                            myDR["Cr"] = (vDepoDetChild.amount > 0 ? vDepoDetChild.amount : 0);
                        }
                    }
                    myDR["ElementOrd"] = vDepoDetChild.elementOrd;
                    myDR["IsPostMat"] = vDepoDetChild.isPostMat;
                    myDR["PostMatIntAmt"] = vDepoDetChild.postMatIntAmt;
                    myDR["PostMatIntRate"] = vDepoDetChild.postMatIntRate;
                    // A null payee name is stored as an empty string.
                    myDR["PayeeName"] = (vDepoDetChild.payeeName == null ? string.Empty : vDepoDetChild.payeeName);
                    if (string.IsNullOrEmpty(vDepoDetChild.voDepoRefId))
                        myDR["VoDepoRefId"] = DBNull.Value;
                    else
                        myDR["VoDepoRefId"] = vDepoDetChild.voDepoRefId;
                    myDR["IsF60Rcv"] = vDepoDetChild.IsF60Rcv;
                    myDR["IsF61Rcv"] = vDepoDetChild.IsF61Rcv;
                    myDR["UnitCr"] = vDepoDetChild.unitCr;
                    myDR["UnitDr"] = vDepoDetChild.unitDr;
                    if (string.IsNullOrEmpty(vDepoDetChild.taxRefId))
                        myDR["TaxRefId"] = DBNull.Value;
                    else
                        myDR["TaxRefId"] = vDepoDetChild.taxRefId;
                    if (string.IsNullOrEmpty(vDepoDetChild.tAcmastID))
                        myDR["TAcMastId"] = DBNull.Value;
                    else
                        myDR["TAcMastId"] = vDepoDetChild.tAcmastID;
                    myDR["TaxRate"] = vDepoDetChild.taxRate;
                }
            }
            // Sweep phase: rows of this VoMast still flagged 0 did not match any child item, so
            // they are deleted through TableHelper.deleteRows.
            drs = myParaDS.Tables["VoDepoDet"].Select("VomastId ='" + vDepoDet.voMastID+"' And PostFlag = 0");
            if (drs.Length > 0)
            {
                
                TableHelper.deleteRows(drs);
            }
            // Found by primary key. Its Dt and DrCrType are read right away, so it must exist
            // whenever service tax or vouchers are processed.
            DataRow myActiveVoMastRow = myParaDS.Tables["Vomast"].Rows.Find(vDepoDet.voMastID);
            if (processSTax)
            {
                ServiceTax stax = new ServiceTax();
                // Passes the updated detail table to ServiceTax with the voucher date, location,
                // state code, the "DEPOSIT" and "#GSTW" codes, the round-off type and the
                // voucher's DrCrType. This happens before vouchers are built, so any rows it adds
                // can be grouped into vouchers too.
                stax.autoFillServiceTax(myParaDS.Tables["VoDepoDet"], vDepoDet.voMastID, myActiveVoMastRow["Dt"].ToString(), Settings.locationInfo.locationID, "DEPOSIT","#GSTW", Settings.locationInfo.statecode,stax.getRoundOffType(),int.Parse(myActiveVoMastRow["DrCrType"].ToString()));
            }
            if (isPrepareVoucher)
            {
                // Voucher building reads the detail rows just written, so it has to run after the
                // sweep above.
                this.prepareDepositVoucher(myParaDS, myActiveVoMastRow, excludeZeroAmount, myVcTypeID, vDepoDet.partymastID, vDepoDet.vatclassID, myConnection);
            }
        }
        
        /// <summary>
        /// Rebuilds the Voucher rows of one VoMast from its detail rows. Each group of consecutive
        /// detail rows with the same account becomes one voucher row, and its VoucherId is written
        /// back to every detail row in the group.
        /// </summary>
        private void prepareDepositVoucher(DataSet myParaDS,DataRow myActiveVoMastRow, bool excludeZeroAmount, string vcTypeID, string partymastID, string vatclassId, IDbConnection myconnection)
        {
            object activeVoMastID = myActiveVoMastRow["VoMastId"];
            object activeTrTypeId = myActiveVoMastRow["VoTrTypeId"];
            // Old voucher rows are removed first, so calling this again for the same VoMast does
            // not leave duplicates.
            removeVoucherRows(myParaDS.Tables["Voucher"], activeVoMastID.ToString());
            // Detail rows with no AcmastId never get a voucher. With excludeZeroAmount, rows whose
            // Dr and Cr are both 0 are also skipped.
            string select = "VoMastId ='" + activeVoMastID+"' AND AcmastId IS NOT NULL";
            if (excludeZeroAmount )
            {
                select += " AND (Cr <> 0 Or Dr <> 0)";
            }
            // Rows are sorted by ElementOrd, highest first. Grouping below merges only adjacent
            // rows, so rows for the same account that are split by another account produce
            // separate voucher rows.
            DataRow[] drs = myParaDS.Tables["VoDepoDet"].Select(select, "ElementOrd Desc");
            if(drs.Length >0)
            {
                int fillFlag =0;
                int i =0;
                int drCrType;
                // Each pass creates one voucher row and moves i past the detail rows that it
                // covers.
                while (i < drs.Length)
                {
                    DataRow thisRow;
                    DataRow groupRow = drs[i];
                    drs[i]["VoucherId"] = DBNull.Value;
                    object acMastId;
                    object acHeadId;
                    object acSubId;
                    decimal drSum =0;
                    decimal crSum =0;
                    thisRow = myParaDS.Tables["Voucher"].NewRow();
                    thisRow["VoucherId"] = BusinessHelper.NewPrimaryID(myconnection, "Voucher");
                    myParaDS.Tables["Voucher"].Rows.Add(thisRow);
                    drs[i]["VoucherId"] = thisRow["VoucherId"];
                  
                        acMastId = drs[i]["AcmastId"];
                        acHeadId = drs[i]["AcHeadId"];
                        acSubId = drs[i]["AcSubId"];
                    
                    // FillFlag 1 on the Vomast row turns grouping off: each detail row gets its
                    // own voucher row.
                    fillFlag = (myActiveVoMastRow["FillFlag"]== DBNull.Value ? 0 : int.Parse(myActiveVoMastRow["FillFlag"].ToString()));
                    
                    if (fillFlag != 1)
                    {
                        // The first row tested is groupRow itself, so it always matches and i
                        // moves forward at least once. DBNull values compare equal, so two rows
                        // that both lack an AcHeadId can be grouped.
                        while (i < drs.Length)
                        {
                            if ((drs[i]["Acmastid"]).Equals(acMastId) && (drs[i]["AcHeadId"]).Equals(acHeadId))
                            {
                                drSum = drSum + (drs[i]["Dr"] == DBNull.Value ? 0 : decimal.Parse(drs[i]["Dr"].ToString()));
                                crSum = crSum + (drs[i]["Cr"] == DBNull.Value ? 0 : decimal.Parse(drs[i]["Cr"].ToString()));
                                drs[i]["VoucherId"] = thisRow["VoucherId"];
                                i += 1;
                            }
                            else
                                break;
                        }
                    }
                    else
                    {
                        // The row's own Dr and Cr are used without summing, and exactly one detail
                        // row is consumed.
                        drSum =  (drs[i]["Dr"] == DBNull.Value ? 0 : decimal.Parse(drs[i]["Dr"].ToString()));
                        crSum =  (drs[i]["Cr"] == DBNull.Value ? 0 : decimal.Parse(drs[i]["Cr"].ToString()));
                        i += 1;
                    }
              
                    
                    // The DrCrType of the Vomast row picks which netting branch is used below. It
                    // must be a parsable integer.
                    drCrType = int.Parse(myActiveVoMastRow["DrCrType"].ToString());
                    thisRow["VoMastId"] = activeVoMastID;
                    thisRow["VoTrTypeId"] = activeTrTypeId;
                    thisRow["AcMastId"] = groupRow["AcmastId"];
                    thisRow["AcHeadId"] = groupRow["AcheadId"];
                    thisRow["AcSubId"] = groupRow["AcSubId"];
                    thisRow["CqLeafNo"] = groupRow["CqLeafNo"];
                    thisRow["Remark"] = myActiveVoMastRow["Remark"];
                    thisRow["VatClassId"] = groupRow["TaxRefId"];
                    thisRow["MandiMastId"] = groupRow["TacmastID"];
                    // For voucher type "#30" the gross sums are kept on both sides, without
                    // netting.
                    if (vcTypeID == "#30")
                    {

                        thisRow["Dr"] = drSum;
                        thisRow["Cr"] = crSum;
                    }
                    else
                    {
                       
                        
                        decimal diffAmt;
                        // Nets the two sums onto the larger side. With Dr 100 and Cr 30, drSum
                        // becomes 70 and crSum becomes 0. With equal sums both become 0.
                        if (crSum > drSum)
                        {
                            diffAmt = crSum - drSum;
                            crSum = diffAmt;
                            drSum = 0;
                        }
                        else
                        {
                            diffAmt = drSum - crSum;
                            drSum = diffAmt;
                            crSum = 0;
                        }
                      
                      // Each branch flips the sign of diffAmt to match its own sign rule, then
                      // writes it. In both cases the net lands on the side that was larger: Dr 100
                      // with Cr 30 gives Dr 70, and Dr 30 with Cr 100 gives Cr 70.
                      if(drCrType ==1)
                      {
                            if (crSum > drSum)
                            {
                                diffAmt = diffAmt * new decimal(-1);
                            }
                            thisRow["Dr"] = (diffAmt > 0 ? Math.Abs(diffAmt) : 0);
                            thisRow["Cr"] = (diffAmt < 0 ? Math.Abs(diffAmt) : 0);
                      }
                    else
                      {
                          //If Plus Diff is -ve then Dr & +ve Diff is +ve then Cr
                          if (drSum > crSum)
                          {
                              // For this DrCrType a negative diffAmt means a debit, so a debit
                              // balance is made negative before it is written.
                              diffAmt = diffAmt * new decimal(-1);
                          }
                          thisRow["Dr"] = (diffAmt < 0 ? Math.Abs(diffAmt) : 0);
                          thisRow["Cr"] = (diffAmt > 0 ? Math.Abs(diffAmt) : 0);
                      }
                    }
                    // The prefix follows the side that holds the amount: "#BY" for a nonzero Dr,
                    // "#TO" for a nonzero Cr, DBNull when both are 0. A "#30" row with both sides
                    // nonzero gets "#BY".
                    if (decimal.Parse(thisRow["Dr"].ToString()) != 0)
                        thisRow["PrefixId"] = "#BY";
                    else if (decimal.Parse(thisRow["Cr"].ToString()) != 0)
                        thisRow["PrefixId"] = "#TO";
                    else
                        thisRow["PrefixId"] = DBNull.Value;
                    thisRow["LocId"] = myActiveVoMastRow["locid"];
                    // The party id is set only when AcmastId differs from AcHeadId; otherwise, or
                    // when no party id is given, MandiMastId becomes DBNull.
                    if (string.IsNullOrEmpty(partymastID))
                        thisRow["MandiMastId"] = DBNull.Value;
                    else
                        if (!thisRow["AcmastId"].Equals(thisRow["AcHeadId"]))
                            thisRow["MandiMastId"] = partymastID;
                        else
                            thisRow["MandiMastId"] = DBNull.Value;
                    
                    // Same rule as for the party: the VAT class goes only to rows whose AcmastId
                    // differs from AcHeadId, and is DBNull otherwise.
                    if (string.IsNullOrEmpty(vatclassId))
                        thisRow["vatclassId"] = DBNull.Value;
                    else
                        if (!thisRow["AcmastId"].Equals(thisRow["AcHeadId"]))
                            thisRow["VatClassId"] = vatclassId;
                        else
                            thisRow["VatClassId"] = DBNull.Value;
                    

                }
            }
        }
       
        /// <summary>
        /// Deletes, through TableHelper.deleteRows, every Voucher row tied to the given VoMast id.
        /// Nothing happens when no rows match.
        /// </summary>
        private void removeVoucherRows(DataTable voucherTable, string activeVoMastID)
        {
            DataRow[] drs;
            drs = voucherTable.Select("VoMastId ='" + activeVoMastID+"'");
            if (drs.Length >0)
            {
                TableHelper.deleteRows(drs);
            }
            
        }
      
        /// <summary>
        /// Child detail items copied into VoDepoDet. The collection is created with the object, so
        /// the loop in prepareVoDepoDet can enumerate it even when no items were added.
        /// </summary>
        public VDepoDetChildRows vDepoDetChildRows = new VDepoDetChildRows();
        
    }
   
    }
