/*
 * Checks the lines of a voucher DataSet before they are saved, against account-closing balance
 * rules and configured cash limits per account, per party and per financial year. The Voucher
 * table is first grouped into a summary table keyed by account, head and sub-account, with
 * VoMastId added for form type 1, and only that summary is checked. A scratch column,
 * TEMPPARTYMASTID, caches each summary row's primary party id. It is filled lazily by whichever
 * party-wide check needs it first, then shared by the later checks and by the control-account pass
 * after the loop. Stored balances and cash totals come from Account, Voucher and VoucherMid
 * lookups, while the BillMast header supplies form type, voucher type and date.
 */
using System;
using System.Data;
using Common;
using BusinessRules;
using Model = Common.Model;
using Mid;


namespace Mid
{
    public class VoucherSubAc
    {
        /// <summary>
        /// Validates every voucher summary line against account-closing and cash-limit rules,
        /// returning false if any rule fails. Failures are logged into errorData and evaluation
        /// goes on, so one call can report several errors. When myconnection is null, most lookups
        /// run outside the transaction, though some (CM787, CM809, the party-wide configs,
        /// getEntityproperty, the cash totals) always take tran.
        /// </summary>
        public bool voucherOtherSubAcTranValidate(DataSet vSubAcDS, IDbTransaction tran, EntryEnum entry, ErrorData errorData,IDbConnection myconnection)     
        {
            // valid starts true and can only drop, since each failure ands the logger's result
            // into it. The cash checks below run only while it is still true, so after the first
            // cash-limit error only the account-closing check keeps reporting.
            bool valid = true;
            Account acObj = new Account();
            SubAccount subAcObj = new SubAccount();
            Voucher vObj = new Voucher();
            ConfigMast cmObj = new ConfigMast();            
            DataSetHelper dsHelper = new DataSetHelper();
            Model.Account acProperties;            
            VoucherMid vmObj = new VoucherMid();
            Party partyObj = new Party();     
            DataSet dsSubAcProp;
            string acMastID,acSubID, acHeadID, billMastID,locID, secID,accountName;
            string VTType = string.Empty;
            string prefix = string.Empty;
            string AccountNo;bool isPanNotUpdated;
            // partyMastIDUpdated and partyAllMastIDUpdated make each party-id fill below run at
            // most once per call; isControlACNull gates the pass after the loop.
            bool partyMastIDUpdated = false,isControlACNull = false;            
            decimal balAmt, drAmt, crAmt, cashLimitAmt, TotalCashReceiptAmount,crAmtXvalue,curVoucherBal;
            object oTemp;
            bool partyAllMastIDUpdated = false;
            // Header values come from the first BillMast row, so the method throws if that table
            // is empty or if VoFormType isn't numeric.
            int voFormType = int.Parse(vSubAcDS.Tables["BillMast"].Rows[0]["VoFormType"].ToString());            
            string voTypeId = vSubAcDS.Tables["Billmast"].Rows[0]["VcTypeId"].ToString();
            string vodate = vSubAcDS.Tables["Billmast"].Rows[0]["Dt"].ToString();
            DataRow[] VomastrowArray;
            // These are the grouping keys. For form type 1, VoMastId is added, so the summary
            // keeps one row per voucher master and the closing check can look up each row's
            // voucher type.
            string StrCompCols = "AcmastId,AcHeadId,AcSubId";
            string StrAggrFields = "SUM(Cr) Cr,SUM(Dr) Dr,AcmastId,AcHeadId,AcSubId,Billmastid,LocId,SecId,R";
            if (voFormType == 1)
            {
                StrCompCols += ",VoMastId";
                StrAggrFields += ",VoMastId";
            }
            // Lines with Cr and Dr both zero, and lines whose R is set and non-zero, are dropped
            // before grouping; each remaining group sums Cr and Dr. Example: two lines on the same
            // account, head and sub-account, with Cr 200 and Cr 300, become one summary row with
            // Cr 500.
            DataTable voucherSummaryTable = dsHelper.SelectGroupByInto("VoucherSummary", vSubAcDS.Tables["Voucher"],
                                                                  StrAggrFields,
                                                                  "(cr <> 0 OR dr <> 0) AND (R IS NULL OR R = 0)",
                                                                  StrCompCols);
            // Scratch column for the primary party id of each summary row. It stays DBNull until a
            // party-wide check fills it.
            BusinessHelper.createColumn(voucherSummaryTable,"TEMPPARTYMASTID","STRING");
            
            foreach (DataRow myDataRow in voucherSummaryTable.Rows)
            {
                if (myDataRow.RowState == DataRowState.Deleted)
                    continue;
                if (myDataRow["R"].ToString() == "5")
                    continue;
                if (myDataRow["AcmastId"].Equals(myDataRow["AcSubId"]))
                    continue;
                
                acMastID = myDataRow["Acmastid"] == DBNull.Value ? string.Empty : myDataRow["Acmastid"].ToString();
                if (acMastID == string.Empty)
                    continue;
                if (myconnection != null)
                    acProperties = acObj.getAcProperties(acMastID, tran);
                else
                    acProperties = acObj.getAcProperties(acMastID);
                
                acSubID = myDataRow["AcSubId"] == DBNull.Value ? string.Empty : myDataRow["AcSubId"].ToString();
                // Set as soon as any row that reaches this point has a sub-account; it turns on
                // the control-account check after the loop.
                if (acSubID != string.Empty && !isControlACNull)
                {
                    isControlACNull = true;
                }
                if (acProperties.hassubac == 1)
                {
                    // Per-row state is reset here so that the PAN prefix, the PAN-fetched flag and
                    // the cached party credit sum don't carry over from the previous row.
                    prefix = string.Empty;
                    isPanNotUpdated = false;
                    crAmtXvalue=0;

                    billMastID = myDataRow["BillmastId"].ToString();
                    acHeadID = myDataRow["AcHeadId"] == DBNull.Value ? string.Empty : myDataRow["AcHeadId"].ToString();
                    locID = myDataRow["LocId"] == DBNull.Value ? string.Empty : myDataRow["LocId"].ToString();
                    secID = myDataRow["SecId"] == DBNull.Value ? string.Empty : myDataRow["SecId"].ToString();
                    crAmt = myDataRow["cr"] == DBNull.Value ? 0 : decimal.Parse(myDataRow["Cr"].ToString());
                    drAmt = myDataRow["Dr"] == DBNull.Value ? 0 : decimal.Parse(myDataRow["Dr"].ToString());

                    // The closing check is skipped for the share-capital, deposit-liability and
                    // loan-asset account classes, and for rows without a sub-account.
                    if (acProperties.acsuperid != Constants.ACMASSHARECAPITAL
                       && acProperties.acsuperid != Constants.ACMASDEPOSITLIABILITIES
                       && acProperties.acsuperid != Constants.ACMASLOANSASSET)     
                    {
                        if (acSubID != string.Empty)
                        {
                                // The entity lookup must return at least one row; its Account
                                // number is used in the error text.
                                dsSubAcProp = subAcObj.getEntityproperty(acSubID, tran);
                                AccountNo = dsSubAcProp.Tables[0].Rows[0]["Account"].ToString();	                            
                                accountName = dsSubAcProp.Tables[0].Rows[0]["Name"].ToString();

                                // For form type 1, the voucher type comes from the VOMAST row of
                                // this summary row's VoMastId. VTType is declared outside the
                                // loop, so when no row matches, or the form type isn't 1, the
                                // value from an earlier row, or the initial empty string, stays.
                                if (voFormType == 1)
                                {
                                    VomastrowArray = vSubAcDS.Tables[Constants.VOMAST].
                                             Select(Constants.VOMASTID + "='" + myDataRow["VoMastId"] + "'");
                                    if (VomastrowArray.Length > 0)
                                    {
                                        VTType = VomastrowArray[0][Constants.VOTRTYPEID].ToString();                                        
                                    }                                   
                                }

                                if (myconnection == null)
                                {
                                    balAmt = acObj.getTotAcBalance(acMastID, acHeadID, acSubID,locID,secID);
                                    curVoucherBal = vObj.getCurVoucherBalance(billMastID, acMastID, acHeadID, acSubID);
                                }
                                else
                                {
                                    balAmt = acObj.getTotAcBalance(acMastID, acHeadID, acSubID,locID,secID, tran);
                                    curVoucherBal = vObj.getCurVoucherBalance(billMastID, acMastID, acHeadID, acSubID, tran);
                                }
                                // Closing rule: the stored balance plus this row's credit, minus
                                // its debit, minus curVoucherBal must come to exactly zero.
                                // Example: balAmt 500, crAmt 0, drAmt 400 and curVoucherBal 0
                                // leave 100, so CM326 is logged with the account number; drAmt 500
                                // would pass. This check doesn't depend on valid.
                                if (VTType == "#ACCLOSE")
                                {
                                    balAmt = (balAmt + crAmt) - drAmt - curVoucherBal;
                                    if (balAmt != 0)
                                    {
                                        valid &= BusinessHelper.logerror(Constants.ERR_CM326, errorData, true, "A/c No." + AccountNo.Trim(), tran);
                                    }
                                }

                        }
                    }


                    // Manual debit vouchers first face the per-account daily limit CM639; a limit
                    // of 0 or less turns the check off. The total is the day's stored cash debits
                    // for the account and sub-account plus this row's debit. Example: limit 10000,
                    // stored 8000 and drAmt 3000 give 11000, which is over the limit, so an error
                    // is logged.
                    if (valid && entry != EntryEnum.Autoentry && voTypeId == Constants.DEBITVOUCHER) // only if it is debit voucher
                    {
                        if (myconnection == null)
                        {
                            cashLimitAmt = (decimal)cmObj.getAcConfigNByAcMastID(Constants._CM639,
                                                        acMastID);
                        }
                        else
                        {
                            cashLimitAmt = (decimal)cmObj.getAcConfigNByAcMastID(Constants._CM639,
                                                        acMastID, tran);

                        }
                        if (cashLimitAmt > 0)
                        {
                            if (myconnection == null)
                            {
                                TotalCashReceiptAmount = vmObj.getTotCashDrOneDayAcWise(acMastID, acSubID, vodate, billMastID, tran)
                                                    + drAmt;
                            }
                            else
                            {
                                TotalCashReceiptAmount = vmObj.getTotCashDrOneDayAcWise(acMastID, acSubID, vodate, billMastID,tran)
                                                    + drAmt;

                            }
                            if (TotalCashReceiptAmount > cashLimitAmt)
                            {
                                valid &= BusinessHelper.logerror(string.Empty,
                                                "Todays cash withdrawal limit is Rs." + cashLimitAmt +
                                                ", Cash withdrawal is exceeding from the limit.. Verify..", errorData);

                            }
                        }

                        // The weekly limit CM787 is checked the same way with the week's stored
                        // cash debits, and only if the daily check passed.
                        if (valid)
                        {
                            cashLimitAmt = (decimal)cmObj.getAcConfigNByAcMastID(Constants._CM787,
                                                        acMastID, tran);

                            if (cashLimitAmt > 0)
                            {
                                if (myconnection == null)
                                {
                                    TotalCashReceiptAmount = vmObj.getTotCashDrOneWeekAcWise(acMastID, acSubID, vodate, billMastID, tran)
                                                        + drAmt;
                                }
                                else
                                {
                                    TotalCashReceiptAmount = vmObj.getTotCashDrOneWeekAcWise(acMastID, acSubID, vodate, billMastID, tran)
                                                        + drAmt;

                                }
                                if (TotalCashReceiptAmount > cashLimitAmt)
                                {
                                    valid &= BusinessHelper.logerror(string.Empty,
                                                    "Weekly cash withdrawal limit is Rs." + cashLimitAmt +
                                                    ", Weekly cash withdrawal is exceeding from the limit.. Verify..", errorData);

                                }
                            }
                        }
                    }

                    // Manual credit vouchers face the per-account daily receipt limit CM809, which
                    // adds this row's credit instead of its debit.
                    if (valid && entry != EntryEnum.Autoentry && voTypeId == Constants.CREDITVOUCHER) // only if it is credit voucher
                    {
                        cashLimitAmt = (decimal)cmObj.getAcConfigNByAcMastID(Constants._CM809,
                                                    acMastID, tran);
                        if (cashLimitAmt > 0)
                        {
                            if (myconnection == null)
                            {
                                TotalCashReceiptAmount = vmObj.getTotCashCrOneDayAcWise(acMastID, acSubID, vodate, billMastID, tran)
                                                    + crAmt;
                            }
                            else
                            {
                                TotalCashReceiptAmount = vmObj.getTotCashCrOneDayAcWise(acMastID, acSubID, vodate, billMastID,tran)
                                                    + crAmt;

                            }
                            if (TotalCashReceiptAmount > cashLimitAmt)
                            {
                                valid &= BusinessHelper.logerror(string.Empty,
                                                "Todays cash receipt limit is Rs." + cashLimitAmt +
                                                ", Cash receipt is exceeding from the limit.. Verify..", errorData);

                            }
                        }


                        if (valid)
                        {
                            // CM788 is a party-wide daily receipt limit, read without reference to
                            // the account.
                            cashLimitAmt = (decimal)cmObj.getConfigNByID(Constants._CM788, tran);
                            if (cashLimitAmt > 0)
                            {
                                // In this first party fill, only rows whose account equals their
                                // head and that have a sub-account get a party id, and the lookup
                                // runs without tran. Other rows keep DBNull, which becomes an
                                // empty string in the lookups and filters below.
                                if (!partyMastIDUpdated)
                                {
                                    foreach (DataRow dr in voucherSummaryTable.Select("AcmastId = AcHeadId AND AcSubId is not null"))
                                    {
                                        if (dr.RowState == DataRowState.Deleted)
                                            continue;
                                        dr["TEMPPARTYMASTID"] = partyObj.getPriPartyMastID(dr["ACSUBID"].ToString());
                                    }
                                    partyMastIDUpdated = true;
                                }
                                
                                if (myconnection == null)
                                {
                                    TotalCashReceiptAmount = vmObj.getTotCashCrOneDayPartyWise(myDataRow["TEMPPARTYMASTID"].ToString(), vodate, billMastID, tran);
                                }
                                else
                                {
                                    TotalCashReceiptAmount = vmObj.getTotCashCrOneDayPartyWise(myDataRow["TEMPPARTYMASTID"].ToString(), vodate, billMastID, tran);

                                }
                                // The voucher's own share is the sum of Cr over every summary row
                                // of the same party, so credits spread over several accounts count
                                // together; it is kept in crAmtXvalue for the year check. Example:
                                // party P on two rows with Cr 30000 and 25000, a stored day total
                                // of 0 and a limit of 50000 give 55000, so the PAN is looked up.
                                oTemp=voucherSummaryTable.Compute("SUM(CR)",
                                                           "TEMPPARTYMASTID ='" + myDataRow["TEMPPARTYMASTID"] + "'");
                                crAmtXvalue = oTemp == DBNull.Value ? 0 : decimal.Parse(oTemp.ToString());
                                TotalCashReceiptAmount+= crAmtXvalue;
                                if (TotalCashReceiptAmount > cashLimitAmt)
                                {
                                    if (myconnection == null)
                                    {
                                        prefix = partyObj.getPanNO(myDataRow["TEMPPARTYMASTID"].ToString());
                                    }
                                    else
                                    {
                                        prefix = partyObj.getPanNO(myDataRow["TEMPPARTYMASTID"].ToString(), tran);

                                    }
                                    // Records that a party PAN lookup was made for this row, so
                                    // the year check doesn't ask the sub-account for it again.
                                    isPanNotUpdated = true;
                                    if (prefix == string.Empty)
                                    {
                                        valid &= BusinessHelper.logerror(string.Empty,
                                                        "Without PAN (Per day) more than Rs" + cashLimitAmt +
                                                        " Cash receipt is not allowed, Update PAN and continue this transaction...",
                                                        errorData);
                                    }
                                }
                            }

                        }

                        // The year check CM789 runs only while no PAN is known: the daily check
                        // was either not reached, not exceeded, or found no PAN.
                        if (valid && prefix == string.Empty)
                        {
                            cashLimitAmt = (decimal)cmObj.getConfigNByID(Constants._CM789, tran);
                            if (cashLimitAmt > 0)
                            {
                                // This second party fill covers every summary row, overwrites the
                                // first fill, and sets both flags so that neither fill runs again
                                // in this call.
                                if (!partyAllMastIDUpdated)
                                {
                                    partyAllMastIDUpdated = true;
                                    foreach (DataRow dr in voucherSummaryTable.Rows)
                                    {
                                        if (dr.RowState == DataRowState.Deleted)
                                            continue;
                                        if (myconnection == null)
                                        {
                                        dr["TEMPPARTYMASTID"] = partyObj.getPriPartyMastID(dr["ACSUBID"].ToString());
                                        }
                                        else
                                        {
                                            dr["TEMPPARTYMASTID"] = partyObj.getPriPartyMastID(dr["ACSUBID"].ToString(), tran);                                            
                                        }
                                    }
                                    partyMastIDUpdated = true;
                                }
                                if (myconnection == null)
                                {
                                    TotalCashReceiptAmount =
                                    vmObj.getTotCashCrOneFinYearPartyWise(myDataRow["TEMPPARTYMASTID"].ToString(),billMastID, tran);
                                }
                                else
                                {
                                    TotalCashReceiptAmount = vmObj.getTotCashCrOneFinYearPartyWise(myDataRow["TEMPPARTYMASTID"].ToString(), billMastID, tran);
                                }

                                // crAmtXvalue is reused from the daily check when it is set; 0
                                // means it wasn't computed for this row, so the party credit sum
                                // is taken here.
                                if (crAmtXvalue==0)
                                {
                                    oTemp = voucherSummaryTable.Compute("SUM(CR)",
                                      "TEMPPARTYMASTID ='" + myDataRow["TEMPPARTYMASTID"] + "'");
                                    crAmtXvalue = oTemp == DBNull.Value ? 0 : decimal.Parse(oTemp.ToString());
                                }
                                TotalCashReceiptAmount += crAmtXvalue;
                                if (TotalCashReceiptAmount > cashLimitAmt)
                                {
                                    // When no party PAN was fetched, the sub-account's PAN is used
                                    // instead; an empty result logs the year error.
                                    if (!isPanNotUpdated)
                                    {
                                        prefix = subAcObj.getPanNo(acSubID);
                                    }
                                    if (prefix == string.Empty)
                                    {
                                        valid &= BusinessHelper.logerror(string.Empty,
                                                        "Without PAN (Within current financial year) more than Rs" + cashLimitAmt +
                                                        " Cash receipt is not allowed, Update PAN and continue this transaction...",
                                                        errorData);
                                    }
                                }
                            }

                        }
                    }

                    // Debit vouchers also get party-wide checks. CM849 is the daily cash-payment
                    // limit, computed like the receipt check but with SUM(DR) over the party's
                    // rows.
                    if (valid && entry != EntryEnum.Autoentry && voTypeId == Constants.DEBITVOUCHER) // only if it is debit voucher
                    {
                        if (valid)
                        {
                            cashLimitAmt = (decimal)cmObj.getConfigNByID(Constants._CM849, tran);
                            if (cashLimitAmt > 0)
                            {
                                if (!partyMastIDUpdated)
                                {
                                    foreach (DataRow dr in voucherSummaryTable.Select("AcmastId = AcHeadId AND AcSubId is not null"))
                                    {
                                        if (dr.RowState == DataRowState.Deleted)
                                            continue;
                                        dr["TEMPPARTYMASTID"] = partyObj.getPriPartyMastID(dr["ACSUBID"].ToString());
                                    }
                                    partyMastIDUpdated = true;
                                }
                                
                                if (myconnection == null)
                                {
                                    TotalCashReceiptAmount = vmObj.getTotCashDrOneDayPartyWise(myDataRow["TEMPPARTYMASTID"].ToString(), vodate, billMastID, tran);
                                }
                                else
                                {
                                    TotalCashReceiptAmount = vmObj.getTotCashDrOneDayPartyWise(myDataRow["TEMPPARTYMASTID"].ToString(), vodate, billMastID, tran);

                                }
                                oTemp=voucherSummaryTable.Compute("SUM(DR)",
                                                           "TEMPPARTYMASTID ='" + myDataRow["TEMPPARTYMASTID"] + "'");
                                // drAmt is overwritten with the party's debit sum; the row's own
                                // debit isn't read again in this iteration.
                                drAmt = oTemp == DBNull.Value ? 0 : decimal.Parse(oTemp.ToString());
                                TotalCashReceiptAmount+= drAmt;
                                if (TotalCashReceiptAmount > cashLimitAmt)
                                {
                                    if (myconnection == null)
                                    {
                                        prefix = partyObj.getPanNO(myDataRow["TEMPPARTYMASTID"].ToString());
                                    }
                                    else
                                    {
                                        prefix = partyObj.getPanNO(myDataRow["TEMPPARTYMASTID"].ToString(), tran);

                                    }
                                    isPanNotUpdated = true;
                                    if (prefix == string.Empty)
                                    {
                                        valid &= BusinessHelper.logerror(string.Empty,
                                                        "Without PAN (Per day) more than Rs" + cashLimitAmt +
                                                        " Cash Payment is not allowed, Update PAN and continue this transaction...",
                                                        errorData);
                                    }
                                }
                            }
                        }

                        // This year check shares limit CM789, the same year-total lookup and the
                        // cached crAmtXvalue with the receipt path above.
                        if (valid && prefix == string.Empty)
                        {
                            cashLimitAmt = (decimal)cmObj.getConfigNByID(Constants._CM789, tran);
                            if (cashLimitAmt > 0)
                            {
                                if (!partyAllMastIDUpdated)
                                {
                                    partyAllMastIDUpdated = true;
                                    foreach (DataRow dr in voucherSummaryTable.Rows)
                                    {
                                        if (dr.RowState == DataRowState.Deleted)
                                            continue;
                                        if (myconnection == null)
                                        {
                                            dr["TEMPPARTYMASTID"] = partyObj.getPriPartyMastID(dr["ACSUBID"].ToString());
                                        }
                                        else
                                        {
                                            dr["TEMPPARTYMASTID"] = partyObj.getPriPartyMastID(dr["ACSUBID"].ToString(), tran);

                                        }
                                    }
                                    partyMastIDUpdated = true;
                                }
                                
                                if (myconnection == null)
                                {
                                    TotalCashReceiptAmount =
                                    vmObj.getTotCashCrOneFinYearPartyWise(myDataRow["TEMPPARTYMASTID"].ToString(),
                                                                          billMastID, tran);
                                }
                                else
                                {
                                    TotalCashReceiptAmount = vmObj.getTotCashCrOneFinYearPartyWise(myDataRow["TEMPPARTYMASTID"].ToString(), billMastID, tran);
                                }

                                if (crAmtXvalue==0)
                                {
                                    oTemp = voucherSummaryTable.Compute("SUM(CR)",
                                      "TEMPPARTYMASTID ='" + myDataRow["TEMPPARTYMASTID"] + "'");
                                    crAmtXvalue = oTemp == DBNull.Value ? 0 : decimal.Parse(oTemp.ToString());
                                }
                                TotalCashReceiptAmount += crAmtXvalue;
                                if (TotalCashReceiptAmount > cashLimitAmt)
                                {
                                    if (!isPanNotUpdated)
                                    {
                                        prefix = subAcObj.getPanNo(acSubID);
                                    }
                                    if (prefix == string.Empty)
                                    {
                                        valid &= BusinessHelper.logerror(string.Empty,"Without PAN (Within current financial year) more than Rs" + 
                                            cashLimitAmt +" Cash receipt is not allowed, Update PAN and continue this transaction...",errorData);
                                    }
                                }
                            }

                        }     

                    }

                }                    
            }


            // After the loop, a final pass runs once for manual credit vouchers when some row had
            // a sub-account. It checks limit CM841 on a party's daily cash receipts through
            // control or linked accounts.
            if (valid && entry != EntryEnum.Autoentry && voTypeId == Constants.CREDITVOUCHER) // only if it is credit voucher
            {
                if (isControlACNull)
                {
                    cashLimitAmt = (decimal)cmObj.getConfigMastNByID(Constants._CM841, tran);
                    if (cashLimitAmt > 0)
                    {
                        string prepartyMastID = string.Empty;
                        string prevuseracheadID = string.Empty;
                        // Fills the party id for rows that have a sub-account but no party id yet.
                        // The previous row's sub-account and party are remembered, so consecutive
                        // rows on the same sub-account cost only one lookup.
                        foreach (DataRow drtemp in voucherSummaryTable.Rows)
                        {
                            if (drtemp.RowState == DataRowState.Deleted)
                                continue;
                            if (drtemp.IsNull(Constants.ACSUBID))
                                continue;

                            if (!drtemp.IsNull("TEMPPARTYMASTID"))
                                continue;
                            if (myconnection == null)
                            {
                                if (prevuseracheadID.Equals(drtemp[Constants.ACSUBID].ToString()))
                                {
                                    drtemp["TEMPPARTYMASTID"] = prepartyMastID;
                                }
                                else
                                {
                                    drtemp["TEMPPARTYMASTID"] = partyObj.getPriPartyMastID(drtemp["ACSUBID"].ToString());
                                }
                            }
                            else
                            {
                                if (prevuseracheadID.Equals(drtemp[Constants.ACSUBID].ToString()))
                                {
                                    drtemp["TEMPPARTYMASTID"] = prepartyMastID;
                                }
                                else
                                {
                                    drtemp["TEMPPARTYMASTID"] = partyObj.getPriPartyMastID(drtemp["ACSUBID"].ToString(), tran);

                                }
                            }
                            prevuseracheadID = drtemp[Constants.ACSUBID].ToString();
                            prepartyMastID = drtemp["TEMPPARTYMASTID"].ToString();
                        }

                        // Rows whose head is listed in the user config for CM841 lose their party
                        // id, which takes them out of both the check below and the party sums.
                        // This config read doesn't take tran.
                        UserConfig ucobj = new UserConfig();
                        DataSet dssacID = ucobj.getUserConfigByConfigMastID(Constants._CM841);

                        foreach (DataRow drtemp in dssacID.Tables[0].Rows)
                        {
                            foreach (DataRow drtemp1 in voucherSummaryTable.Select("AcHeadId='" + drtemp[Constants.ACMASTID] + "'"))
                            {
                                drtemp1["TEMPPARTYMASTID"] = DBNull.Value;
                            }
                        }


                        // Stops at the first failure. The total is the stored control-account
                        // receipts for the party on the date, per the row's BillmastId, plus the
                        // summed credit of every remaining row of that party. A party on several
                        // rows is checked once per row with the same sum.
                        foreach (DataRow drtemp in voucherSummaryTable.Rows)
                        {
                            if (valid == false)
                                break;
                            if (drtemp.IsNull("TEMPPARTYMASTID"))
                                continue;
                            if (myconnection == null)
                            {
                                TotalCashReceiptAmount =
                                     vmObj.getTotCashCrCtrlAcPartyWise(drtemp["TEMPPARTYMASTID"].ToString(), vodate,
                                                                       drtemp["BillmastId"].ToString(), tran);
                            }
                            else
                            {
                                TotalCashReceiptAmount = vmObj.getTotCashCrCtrlAcPartyWise(drtemp["TEMPPARTYMASTID"].ToString(), vodate, drtemp["BillmastId"].ToString(), tran);

                            }
                            oTemp=voucherSummaryTable.Compute("SUM(CR)",
                                                           "TEMPPARTYMASTID ='" + drtemp["TEMPPARTYMASTID"] + "'");
                            crAmtXvalue = oTemp == DBNull.Value ? 0 : decimal.Parse(oTemp.ToString());
                            TotalCashReceiptAmount+= crAmtXvalue;
                            if (TotalCashReceiptAmount > cashLimitAmt)
                            {
                                valid &= BusinessHelper.logerror(string.Empty,
                                                "Daywise Party linked control/linked a/c total cash receipt limit amount is Rs " +
                                                    cashLimitAmt + " More than this cash receipt is not allowed", errorData);
                            }
                        }
                    }
                }
            }
            return valid;
        }

    }
}
