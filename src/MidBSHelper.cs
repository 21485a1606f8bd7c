/*
 * Loads, fills and checks the DataSets and DataTables behind a voucher. The getSaved methods read
 * stored tracking rows by voucher master ID and pass each row to a private setter, which appends
 * it to the first table of a DataSet the caller supplies. For loan-usage rows, the setter instead
 * adds the row into an existing row with the same keys. autoAdjustLoanUsageWiseRcpt spreads a
 * principal amount over pending usage rows as new credit rows, and setDataToBillmast fills
 * numbering and cleaned fields in the first bill row. validateCloseAc picks the share, deposit or
 * loan close check by account super ID, where each check returns a table of remarks and clears the
 * ref isValid flag on failure, then runs a standing-instruction check while the flag is still set.
 */
using System;
using System.Data;
using Mid.DAL;
using BusinessRules;
using Mid.DS;

namespace Mid
{
    /// <summary>
    /// Has no fields: each method creates the business-rule objects it needs, so an instance keeps
    /// no state between calls.
    /// </summary>
    public class MidBSHelper
    {
        /// <summary>
        /// Copies the saved disposal tracking rows of a voucher into pendingDispTrackDs, one
        /// appended row per stored row, in the order the list returns them.
        /// </summary>
        public void getSavedDispTrackData(Common.EntryEnum entry, string strVoMastID, DataSet pendingDispTrackDs)
        {
            // For a New entry nothing is loaded and the pending DataSet is left as it is.
            if (entry != Common.EntryEnum.New)
            {
                Loan.LoanBase ln = new Loan.LoanBase();
                DataSet dsJdlTrack = ln.getDispTrackListByVoMastId(strVoMastID);
                if (dsJdlTrack.Tables[0].Rows.Count != 0)
                {
                    for (int cnt = 0; cnt < dsJdlTrack.Tables[0].Rows.Count; cnt++)
                    {
                        DataRow row = dsJdlTrack.Tables[0].Rows[cnt];
                        setSavedDispTrackData(row, pendingDispTrackDs);
                    }
                }
            }
        }

        /// <summary>
        /// Appends one row built from a saved tracking row to the first table of the given DataSet,
        /// which must already have DispMastId, DispName, BALANCE and SLNO columns.
        /// </summary>
        private void setSavedDispTrackData(DataRow myRow, DataSet pendingDispTrackDs)
        {
            if (pendingDispTrackDs == null)
            {
                pendingDispTrackDs = new DataSet();
                DataTable jdlTrackTable = new DataTable();
                jdlTrackTable.Columns.Add("DispMastId", typeof(string));
                jdlTrackTable.Columns.Add("DispName", typeof(string));
                jdlTrackTable.Columns.Add("BALANCE", typeof(decimal));
                jdlTrackTable.Columns.Add("SLNO", typeof(int));
                pendingDispTrackDs.Tables.Add(jdlTrackTable);
            }
            DataRow cqRow = pendingDispTrackDs.Tables[0].NewRow();

            cqRow["DispMastId"] = myRow["DispMastId"];
            cqRow["DispName"] = myRow["DispName"];
            // The saved FulfillAmount becomes the pending BALANCE of the row.
            cqRow["BALANCE"] = myRow["FulfillAmount"];
            cqRow["SLNO"] = myRow["slno"];
            pendingDispTrackDs.Tables[0].Rows.Add(cqRow);
        }

        /// <summary>
        /// Loads the saved loan-usage tracking rows of a voucher and folds each one into
        /// pendingLnUsedTrackDs through setSavedLnUsedTrackData.
        /// </summary>
        public void getSavedLnUsedTrackData(Common.EntryEnum entry, string strVoMastID, DataSet pendingLnUsedTrackDs)
        {
            if (entry != Common.EntryEnum.New)
            {
                Loan.LnUsedMast lnUsedMast = new Loan.LnUsedMast();
                DataSet dsLnUsedTrack = lnUsedMast.getLnUsedTrackListByVoMastId(strVoMastID);
                if (dsLnUsedTrack.Tables[0].Rows.Count != 0)
                {
                    for (int cnt = 0; cnt < dsLnUsedTrack.Tables[0].Rows.Count; cnt++)
                    {
                        DataRow row = dsLnUsedTrack.Tables[0].Rows[cnt];
                        setSavedLnUsedTrackData(row, pendingLnUsedTrackDs);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps one row per key in the first table of the DataSet and sums credits into Balance.
        /// The key is LnUsedMastId, plus LnToolMastId and LnSourceId when they are not null.
        /// </summary>
        private void setSavedLnUsedTrackData(DataRow myRow, DataSet pendingLnUsedTrackDs)
        {
            if (pendingLnUsedTrackDs == null)
            {
                pendingLnUsedTrackDs = new DataSet();                
                DataTable LnUsedTrackTable = new DataTable();
                LnUsedTrackTable.Columns.Add("LnUsedMastId", typeof(string));
                LnUsedTrackTable.Columns.Add("LnToolMastId", typeof(string));
                LnUsedTrackTable.Columns.Add("Balance", typeof(decimal));
                LnUsedTrackTable.Columns.Add("LnUsedMastName", typeof(string));
                LnUsedTrackTable.Columns.Add("LnToolName", typeof(string));
                LnUsedTrackTable.Columns.Add("LnSourceId", typeof(string));
                LnUsedTrackTable.Columns.Add("LnSource", typeof(string));
                pendingLnUsedTrackDs.Tables.Add(LnUsedTrackTable);
            }

            // A null LnToolMastId or LnSourceId is left out of the filter, so such a row matches
            // an existing row with the same LnUsedMastId whatever that row holds in those columns.
            string fltExp = "LnUsedMastId ='" + myRow["LnUsedMastId"] + "'";
            if (!myRow.IsNull("LnToolMastId"))
                fltExp = fltExp + " AND LnToolMastId ='" + myRow["LnToolMastId"]+"'";
            if (!myRow.IsNull("LnSourceId"))
                fltExp = fltExp + " AND LnSourceId ='" + myRow["LnSourceId"]+"'";

            // Example: two saved rows with the same LnUsedMastId and LnSourceId, a null tool, and
            // Cr 200 and 300 give a single pending row with Balance 500.
            DataRow[] foundRows = pendingLnUsedTrackDs.Tables[0].Select(fltExp);
            if (foundRows.Length > 0)
            {
                // Balance is read back through its string form, and a null Cr adds 0.
                decimal LnUsedTrackAmt = decimal.Parse(foundRows[0]["Balance"].ToString());
                LnUsedTrackAmt = LnUsedTrackAmt + (myRow.IsNull("Cr") ? 0 : decimal.Parse(myRow["Cr"].ToString()));
                foundRows[0].BeginEdit();
                foundRows[0]["Balance"] = LnUsedTrackAmt;
                foundRows[0].EndEdit();
            }
            else
            {
                // There is no match yet, so a new row starts with the credit of this saved row as
                // its Balance.
                DataRow LnUsedTrackRow = pendingLnUsedTrackDs.Tables[0].NewRow();
                LnUsedTrackRow["LnUsedMastId"] = myRow["LnUsedMastId"];
                LnUsedTrackRow["LnToolMastId"] = myRow["LnToolMastId"];
                LnUsedTrackRow["LnUsedMastName"] = myRow["LnUsedMastName"];
                LnUsedTrackRow["LnToolName"] = myRow["LnToolName"];
                LnUsedTrackRow["LnSourceId"] = myRow["LnSourceId"];
                LnUsedTrackRow["LnSource"] = myRow["LnSource"];
                LnUsedTrackRow["Balance"] = myRow.IsNull("Cr") ? 0 : myRow["Cr"];
                pendingLnUsedTrackDs.Tables[0].Rows.Add(LnUsedTrackRow);
            }

        }

        //Usage field adjustment in rcpt. Ex. individual principal , interest etc.
        public void autoAdjustLoanUsageWiseRcpt(DataSet pendingUsageTrackDs, DataTable voLnUsedDet,
            string voMastID, decimal totPrinceAmount, string acmastid, string acSubId)
        {
            // Walks the pending usage rows in table order and adds a credit row to voLnUsedDet for
            // each one until the running sum of balances reaches totPrinceAmount. The last row
            // added gets only the part that is still unallocated.
            DataRow newRow;
            decimal pendingPrcplAmt;
            decimal totPrTrackAmt = 0;
            decimal totalPrincpAmount = totPrinceAmount;
            // Example with totPrinceAmount 1000 and balances 400, 500, 300: the credits are 400
            // (600 left), 500 (100 left), then 100, and the loop stops. If the balances sum to
            // less than the total, every row gets its full balance and the rest stays unallocated.
            foreach (DataRow pendRow in pendingUsageTrackDs.Tables[0].Rows)
            {
                pendingPrcplAmt = decimal.Parse(pendRow["balance"].ToString());
                totPrTrackAmt = totPrTrackAmt + pendingPrcplAmt;

                newRow = voLnUsedDet.NewRow();
                // Each new row gets a fresh primary ID for the VoLnUsedDet table.
                newRow["VoLnUsedDetId"] = BusinessRules.BusinessHelper.NewPrimaryID("VoLnUsedDet");
                newRow["VomastId"] = voMastID;
               
                newRow["LnUsedMastId"] = pendRow["LnUsedMastId"];
                newRow["LnToolMastId"] = pendRow["LnToolMastId"];
                newRow["LnSourceId"] = pendRow["LnSourceId"];
                newRow["AcmastId"] = acmastid;
                newRow["AcSubId"] = acSubId;
                newRow["Dr"] = 0;
                
                // The test uses the running sum of pending balances against the original total.
                // totalPrincpAmount holds what is still to be allocated.
                if (totPrTrackAmt >= totPrinceAmount)
                {
                    newRow["Cr"] = totalPrincpAmount;
                }
                else
                {
                    newRow["Cr"] = pendingPrcplAmt;
                    totalPrincpAmount = totalPrincpAmount - pendingPrcplAmt;
                }

                voLnUsedDet.Rows.Add(newRow);
                // Stops after the row that brings the sum to the total, so later pending rows get
                // no credit row.
                if (totPrTrackAmt >= totPrinceAmount)
                    break;
            }
        }

        /// <summary>
        /// Same as the four-argument overload, with the deposit-liabilities super ID.
        /// </summary>
        public void getSavedCqLeafTrackData(Common.EntryEnum entry, string strVoMastID, DataSet pendingCQLeafDs)
        {
            getSavedCqLeafTrackData(entry, strVoMastID, pendingCQLeafDs, "#ACMASDEPOSITLIABILITIES");   
        }
        /// <summary>
        /// Loads the saved cheque-leaf tracking rows of a voucher into pendingCQLeafDs. The super
        /// ID chooses which list is read.
        /// </summary>
        public void getSavedCqLeafTrackData(Common.EntryEnum entry, string strVoMastID, DataSet pendingCQLeafDs,string acSuperID)
        {
            
            if (entry != Common.EntryEnum.New)
            {
                Deposit.CQTran cqTran = new Deposit.CQTran();
                DataSet dsCQLeafTrack;
                // Only the loans-asset super ID reads the CCL list. Every other value reads the
                // ordinary cheque-leaf list.
                if (acSuperID == "#ACMASLOANSASSET")
                    dsCQLeafTrack = cqTran.getCCLCqLeafTrackListByVoMastId(strVoMastID);
                else
                    dsCQLeafTrack = cqTran.getCqLeafTrackListByVoMastId(strVoMastID);

                if (dsCQLeafTrack.Tables[0].Rows.Count != 0)
                {
                    for (int cnt = 0; cnt < dsCQLeafTrack.Tables[0].Rows.Count; cnt++)
                    {
                        DataRow row = dsCQLeafTrack.Tables[0].Rows[cnt];
                        setSavedCqLeafTrackData(row, pendingCQLeafDs);
                    }
                }
            }
        }

        /// <summary>
        /// Appends one cheque-leaf row to the first table of the given DataSet, which must already
        /// hold CQMastId, CQDocNo, BalQty and CqType columns.
        /// </summary>
        private void setSavedCqLeafTrackData( DataRow myRow, DataSet pendingCQLeafDs)
        {
            if (pendingCQLeafDs == null)
            {
                pendingCQLeafDs = new DataSet();
                DataTable cqTrackTable = new DataTable();
                cqTrackTable.Columns.Add("CQMastId", typeof(string));
                cqTrackTable.Columns.Add("CQDocNo", typeof(string));
                cqTrackTable.Columns.Add("BalQty", typeof(decimal));
                cqTrackTable.Columns.Add("CqType", typeof(int));
                pendingCQLeafDs.Tables.Add(cqTrackTable);
            }
            DataRow cqRow = pendingCQLeafDs.Tables[0].NewRow();
            
            cqRow["CQMastId"] = myRow["CQMastId"];
            cqRow["CQDocNo"] = myRow["CQDocNo"];
            // A leaf that was already saved is added with a BalQty of 0.
            cqRow["BalQty"] = 0;
            // DataTable column lookup falls back to a case-insensitive match, so "Cqtype" resolves
            // to the CqType column.
            cqRow["Cqtype"] = myRow["Cqtype"];
            pendingCQLeafDs.Tables[0].Rows.Add(cqRow);
        }
        
        //Method to set data to BillMast Table
        public void setDataToBillmast(DataTable dtbBillmast, Common.EntryEnum entry)
        {
            // Same as the three-argument overload with no connection, which makes getNoConfig take
            // its two-argument form for ordinary form types.
            setDataToBillmast(dtbBillmast, entry, null);
        }

        /// <summary>
        /// Completes the first row of the bill table in place: number and section IDs, a cleaned
        /// date, empty account IDs turned to DBNull, and, for New entries, the number entry type.
        /// </summary>
        public void setDataToBillmast(DataTable dtbBillmast, Common.EntryEnum entry,
            System.Data.IDbConnection connection)
        {
            BusinessRules.Allmast nm = new BusinessRules.Allmast();

            // Only the first row is filled. The table must have at least one row, or indexing
            // throws.
            DataRow dr = dtbBillmast.Rows[0];
            // Without a SecId, the number master ID and the section ID are both looked up from the
            // voucher type sub ID. With a SecId, only the number master ID is looked up.
            if (dr.IsNull("SecId"))
            {
                DataSet dsnoidsecid = nm.getNoIDSecID(dr["VcTypeSubId"].ToString(), connection);
                dr["NoMastId"] = dsnoidsecid.Tables[0].Rows[0]["NoMastId"];
                dr["SecId"] = dsnoidsecid.Tables[0].Rows[0]["SecId"];
            }
            else
            {
                dr["NoMastId"] = nm.getNOID(dr["VcTypeSubId"].ToString(),connection);
            }

            // The date is cleaned before a New entry parses it again as Dt for the number
            // configuration.
            dr["dt"] = Common.Utility.CleanDate(dr["dt"].ToString());
            if (dr["AcSubId"].ToString() == string.Empty)
                dr["AcSubId"] = System.DBNull.Value;
            // An empty account head also clears the sub-account, so a sub ID is never kept without
            // its head.
            if (dr["AcHeadId"].ToString() == string.Empty)
            {
                dr["AcHeadId"] = System.DBNull.Value;
                dr["AcSubId"] = System.DBNull.Value;
            }

            // Only New entries get a number entry type. Other entries keep the value the row
            // already has.
            if (entry == Common.EntryEnum.New)
            {
                BusinessRules.Nomast nomast = new BusinessRules.Nomast();

                Common.Model.Number noInfoModel=null;
                //for hierarchy and transfer   21-HO to BO , 22-BO to BO, 24-BO to CDOffice
                if (int.Parse(dr["VoFormType"].ToString())==21 ||
                    int.Parse(dr["VoFormType"].ToString()) == 22 || int.Parse(dr["VoFormType"].ToString()) == 24) 
                {
                    noInfoModel = nomast.getNoConfig(dr["NoMastId"].ToString(), DateTime.Parse(dr["Dt"].ToString()),
                        dr["LocId"].ToString(), dr["SecId"].ToString(), connection);
                }
                else
                {
                    // For the other form types, a connection switches the lookup to the current
                    // location and section from Common.Settings rather than the values in the row.
                    if (connection == null)
                        noInfoModel = nomast.getNoConfig(dr["NoMastId"].ToString(), DateTime.Parse(dr["Dt"].ToString()));
                    else
                        noInfoModel = nomast.getNoConfig(dr["NoMastId"].ToString(), DateTime.Parse(dr["Dt"].ToString()), 
                            Common.Settings.locationInfo.locationID, Common.Settings.locationInfo.SecID,connection);
                }
                // noInfoModel is used without a null check, so getNoConfig has to return a model.
                dr["noEntryType"] = noInfoModel.noEntryType;
               

            }
        }
        //Method to validate Account.
        public DataSet validateCloseAc(string paraAcmastID, string paraAcSubID, string paraStatusDt,decimal dr,decimal cr,
            ref bool isValid,string strLocID, string yrStartDt,string strBookBegDate)
        {
            // The super ID of the account decides which close check runs. Accounts of any other
            // super ID pass the type check by default.
            BusinessRules.Account acSetup = new BusinessRules.Account();
            Common.Model.Account acProperites = acSetup.getAcProperties(paraAcmastID);
            DataSet closeValidateResultDs= new DataSet();
            Deposit.DepositHelper depositHelper;

            // shareAcCloseValidate only ever clears isValid, so when it finds nothing the flag
            // keeps the value the caller passed in.
            switch (acProperites.acsuperid)
            {
                //Validate Share A/c
                case "#ACMASSHARECAPITAL":
                    closeValidateResultDs = shareAcCloseValidate(paraAcmastID, paraAcSubID, paraStatusDt, ref isValid);
                    break;
                //Validate Deposit A/c
                case "#ACMASDEPOSITLIABILITIES":
                    closeValidateResultDs = depositAcCloseValidate(paraAcmastID, paraAcSubID, paraStatusDt, dr, cr, ref isValid, yrStartDt);
                    break;
                //Validate Loan A/c
                case "#ACMASLOANSASSET":
                    closeValidateResultDs = loanAcCloseValidate(paraAcmastID, paraAcSubID, paraStatusDt, ref isValid,strLocID,strBookBegDate);
                    break;
                default:
                    isValid = true;
                    break;

            }
            // When the type check passes, the standing-instruction check runs. Its DataSet
            // replaces the one from the type check, and it can clear isValid again.
            if (isValid)
            {
                depositHelper = new Deposit.DepositHelper();
                closeValidateResultDs = depositHelper.acClosestandingInstructionValidate(paraAcmastID, paraAcSubID, ref isValid);
            }
            return closeValidateResultDs;
        }


        //Method to validate Share A/c
        public DataSet shareAcCloseValidate(string paraAcmastID, string paraAcSubID, string paraStatusDt, ref bool isValid)
        {
            // Builds a result table with one Flag 1 row for each loan that is still open against
            // the party of this share sub-account, and clears isValid if there is any such loan.
            DataSet closeValidateResultDs = new DataSet();
            DataTable validTable = new DataTable();
            validTable.Columns.Add("Remark", typeof(string));
            validTable.Columns.Add("AcPfix", typeof(string));
            validTable.Columns.Add("Account", typeof(string));
            validTable.Columns.Add("AcParentid", typeof(string));
            validTable.Columns.Add("AcMastId", typeof(string));
            validTable.Columns.Add("Flag", typeof(int));
            closeValidateResultDs.Tables.Add(validTable);
            DataRow rw;

            SubAccount subAC = new SubAccount();
            string paraPartyID = subAC.getPartyMastID(paraAcSubID);
            Loan.LoanMast loanMast = new Loan.LoanMast();
            // Doubling single quotes keeps the party ID inside the quoted literal of the filter. A
            // null party ID filters on an empty string.
            DataSet dsLoanCloseValidate = loanMast.getLoanMastClosePendingList("LoanViewAll.PartyMastId ='" + (paraPartyID ?? string.Empty).Replace("'", "''") + "'");

            if (dsLoanCloseValidate != null)
            {
                if (dsLoanCloseValidate.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow myRow in dsLoanCloseValidate.Tables[0].Rows)
                    {
                        rw = closeValidateResultDs.Tables[0].NewRow();
                        rw["Remark"] = "Some A/c are not Closed And it is refered this share no,Close the specified Accounts";
                        rw["AcPfix"] = myRow["AcPfix"];
                        rw["Account"] = myRow["ShortAc"];
                        rw["AcParentId"] = myRow["AcParentid"];
                        rw["AcmastId"] = myRow["Acmastid"];
                        rw["Flag"] = 1;
                        closeValidateResultDs.Tables[0].Rows.Add(rw);
                    }
                    isValid = false;
                }
            }
            return closeValidateResultDs;
        }

        //Method to validate Loan A/c
        public DataSet loanAcCloseValidate(string acmastID, string acSubID, string statusDt, ref bool isValid, string strLocId,string strBookBegDate)
        {
            // Sums the interest and other-charge balances of a loan as of statusDt and fails the
            // close when they reach 5 or more. For accounts of activity "#LJL", it also fails the
            // close while security is not released.
            DataSet closeValidateResultDs = new DataSet();
            DataTable validTable = new DataTable();
            validTable.Columns.Add("Remark", typeof(string));
            validTable.Columns.Add("BalInt", typeof(decimal));
            validTable.Columns.Add("BalPInt", typeof(decimal));
            validTable.Columns.Add("BalOdInt", typeof(decimal));
            validTable.Columns.Add("BalOthrInt", typeof(decimal));
            validTable.Columns.Add("BalOthers", typeof(decimal));
            validTable.Columns.Add("Flag", typeof(int));
            closeValidateResultDs.Tables.Add(validTable);

            BusinessRules.ConfigMast configMast = new BusinessRules.ConfigMast();
            Loan.LnStatus lnStatus = new Loan.LnStatus();
            Loan.LoanMast loanMast = new Loan.LoanMast();

            SubAccount subAC = new SubAccount();
            Loan.LnOtherCharges otherCharges = new Loan.LnOtherCharges();

            decimal intRecBal = 0, pIntRecBal = 0,odIntRecBal = 0,othrIntRecBal = 0, othersRecBal=0,sancAmt=0;
            decimal minIntCharge = 0, intRate = 0,totAllocatedIntAmt = 0,totIntRcv=0;
            decimal otherAcIntCharge;
            int loanDaysType;
            // These two account settings drive the minimum-interest rule below. When both are
            // zero, that rule is skipped.
            otherAcIntCharge = decimal.Parse(configMast.getAcConfigNByAcMastID("#CM252", acmastID).ToString());
            loanDaysType = (int)configMast.getAcConfigNByAcMastID("#CM251", acmastID);            

            sancAmt = loanMast.getLoanSancAmt(acSubID);

            Loan.LnStatusConfig lnStatusConfig = new Loan.LnStatusConfig();
            lnStatusConfig.processInterest = true;
            lnStatusConfig.lnStatusUpToDate = statusDt;
            // The status is computed with interest processed up to statusDt, and only its first
            // row is read.
            DataSet lnStatusDs = lnStatus.getLnStatusByID(acSubID, lnStatusConfig, strLocId,strBookBegDate);
            DataRow rw;
            if (lnStatusDs != null)
            {
                if (lnStatusDs.Tables[0].Rows.Count != 0)
                {
                    //Only Valid for Current Int Receivable
                    DataRow lnStatusRow = lnStatusDs.Tables[0].Rows[0];
                    // Each balance is rounded with Math.Round, which rounds halves to even by
                    // default, so 2.5 gives 2. A null counts as 0.
                    intRecBal = lnStatusRow["BalInt"] == DBNull.Value ? 0 : Math.Round(decimal.Parse(lnStatusRow["BalInt"].ToString()));
                    pIntRecBal = lnStatusRow["BalPint"] == DBNull.Value ? 0 : Math.Round(decimal.Parse(lnStatusRow["BalPint"].ToString()));
                    odIntRecBal = lnStatusRow["BalOdint"] == DBNull.Value ? 0 : Math.Round(decimal.Parse(lnStatusRow["BalOdint"].ToString()));
                    othrIntRecBal = lnStatusRow["BalOthrInt"] == DBNull.Value ? 0 : Math.Round(decimal.Parse(lnStatusRow["BalOthrInt"].ToString()));                    

                    //Minimum Int Charge
                    if (otherAcIntCharge != 0 || (loanDaysType != 0))
                    {
                        intRate = decimal.Parse(lnStatusDs.Tables[0].Rows[0]["IntRate"].ToString());

                        // Example: sanction 100000, rate 12, loanDaysType 30 gives
                        // 100000*12*30/36500 = 986.30, which rounds to 986.
                        minIntCharge = sancAmt * intRate * loanDaysType / 36500;
                        minIntCharge = Math.Round(minIntCharge);

                        // otherAcIntCharge acts as a floor. With a value of 1000, the 986 above
                        // becomes 1000.
                        if (minIntCharge < otherAcIntCharge)
                            minIntCharge = otherAcIntCharge;

                        // When the interest run so far is below the minimum, the current interest
                        // balance becomes the minimum less the interest already received. With
                        // 1000 and 700 received, that is 300.
                        totAllocatedIntAmt = decimal.Parse(lnStatusDs.Tables[0].Rows[0]["RunCurTotInt"].ToString());
                        if (totAllocatedIntAmt < minIntCharge)
                        {
                            totIntRcv = decimal.Parse(lnStatusDs.Tables[0].Rows[0]["TotIntRcv"].ToString());
                            intRecBal = minIntCharge - totIntRcv;
                        }
                    }
                }
            }

            DataSet otherRecDs = otherCharges.getLnOthrChargeStatusByID(acmastID, acSubID, statusDt, null);
            
            if (otherRecDs != null)
            {
                if (otherRecDs.Tables[0].Rows.Count != 0)
                {
                    // Other-charge balances are added up over every row of the status table, and a
                    // null sum counts as 0.
                    object objCol = otherRecDs.Tables[0].Compute("Sum(Bal)", "1=1");
                    othersRecBal = objCol == DBNull.Value ? 0 : Math.Round(decimal.Parse(objCol.ToString()));
                }
            }
            // Example: 2 interest, 1 penal interest and 1 other charge give 4, which passes. Any
            // total of 5 or more adds a Flag 1 row listing each balance.
            decimal totIntAmt = intRecBal + pIntRecBal + odIntRecBal + othrIntRecBal + othersRecBal;
            // This branch sets isValid to true even if the caller passed false.
            if (totIntAmt < 5)
            {
                isValid = true;
            }
            else
            {
                rw = closeValidateResultDs.Tables[0].NewRow();
                rw["BalInt"] = intRecBal;
                rw["BalPInt"] = pIntRecBal;
                rw["BalOdInt"] = odIntRecBal;
                rw["BalOthrInt"] = othrIntRecBal;
                rw["BalOthers"] = othersRecBal;
                rw["Remark"] = "Interest/Other charge Receivable Amount found,Verify And do neccessary Action";
                rw["Flag"] = 1;
                isValid = false;
                closeValidateResultDs.Tables[0].Rows.Add(rw);
            }
            BusinessRules.Account acSetup = new BusinessRules.Account();
            Common.Model.Account acProperites = acSetup.getAcProperties(acmastID);

            // The security check runs whatever the outcome of the balance check, so a failed
            // release adds its own Flag 0 row.
            if (acProperites.acactid == "#LJL")
            {
                Loan.LnSecurityOut securityOut = new Loan.LnSecurityOut();
                if (securityOut.isSecurityOut(acSubID) != 1)
                {
                    isValid = false;
                    // This row leaves BalOdInt and BalOthrInt as DBNull.
                    rw = closeValidateResultDs.Tables[0].NewRow();
                    rw["BalInt"] = 0;
                    rw["BalPInt"] = 0;
                    rw["BalOthers"] = 0;
                    rw["Remark"] = "Security is not released for this A/c,First release the Security And Close the A/c";
                    rw["Flag"] = 0;
                    closeValidateResultDs.Tables[0].Rows.Add(rw);
                }
            }
            
            return closeValidateResultDs;
        }

        //Method to validate Deposit A/c
        public DataSet depositAcCloseValidate(string paraAcmastID, string paraAcSubID, string paraStatusDt, decimal dr, decimal cr, 
            ref bool isValid,string yrStartDt)
        {
            // Same as the full overload with no summarised deposit table and no voucher loan
            // table. Without the voucher loan table, a lien on a loan adds no remark.
            return depositAcCloseValidate(null, null, paraAcmastID, paraAcSubID, paraStatusDt, dr, cr, 
                ref isValid,yrStartDt);
        }

        /// <summary>
        /// Checks a deposit sub-account for closing. With a debit, it looks at renewal credits and
        /// at liens on loans. In every case it fails while a shadow balance remains.
        /// </summary>
        public DataSet depositAcCloseValidate(DataTable paraSummerisedDepoDetTable, DataTable voLOanDet, 
            string paraAcmastID, string paraAcSubID, string paraStatusDt, decimal dr, decimal cr, 
            ref bool isValid,string yrStartDt)
        {
            DataSet closeValidateResultDs = new DataSet();
            DataTable validTable = new DataTable();
            validTable.Columns.Add("Remark", typeof(string));            
            validTable.Columns.Add("Flag", typeof(int));
            closeValidateResultDs.Tables.Add(validTable);
            DataRow rw;            

            SubAccount subAC = new SubAccount();
            // The renewal and lien checks run only when the voucher debits the deposit.
            if (dr > 0)
            {
                Deposit.DepositMast depositMast = new Deposit.DepositMast();
                string strAccNo;

                //checking for the Deposit A/c Is created by Renewal if yes it should be showing the table SummerisedDepoDetTable
                DataSet dsCreditedOldAcDetForNewAc = depositMast.getDpRenewaledNewAcList(paraAcSubID);

                // Each renewal link is checked against the summarised table. A matched credit sets
                // isValid to true, and each unmatched link adds a Flag 0 remark and sets it to
                // false, so the flag ends up as set by the last link.
                if (dsCreditedOldAcDetForNewAc != null && dsCreditedOldAcDetForNewAc.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow myRow in dsCreditedOldAcDetForNewAc.Tables[0].Rows)
                    {
                        // A match needs a row whose AcmastId is the parent of the link, whose
                        // AcSubId is its account ID, and whose Cr is above zero.
                        if (paraSummerisedDepoDetTable != null && paraSummerisedDepoDetTable.Select("AcmastId ='" + myRow["AcParentId"] + "' AND AcSubId ='"+myRow["AcmastId"]+"' AND Cr >0")
                            .Length > 0)
                        {
                            isValid = true;                            
                        }
                        else
                        {
                            strAccNo = subAC.getAccountNo(paraAcSubID);                            
                            rw = closeValidateResultDs.Tables[0].NewRow();
                            rw["Remark"] = "Deposit A/c No." + strAccNo.Trim() + " is Debited by renewal but renewal of (" + myRow["AcParentname"] + "-"+myRow["Account"]+") account info. is not found Verify";                                               
                            rw["Flag"] = 0;
                            closeValidateResultDs.Tables[0].Rows.Add(rw);
                            isValid = false;                            
                        }
                    }
                }

                //Checking Deposit A/c Is Leanded Or not If Leanded where the Loan A/c exists
                if (!isValid)
                {
                    // The lien check runs only while isValid is false, either on entry or after
                    // the renewal loop.
                    Deposit.DpStatus depositStatus = new Deposit.DpStatus();
                    DataSet ds = depositStatus.getLeanedLoanAcListWithBal(paraAcSubID, paraStatusDt,yrStartDt);
                    // The balances of every loan under a lien on this deposit are summed, and a
                    // null sum counts as 0.
                    object objSum = ds.Tables[0].Compute("SUM(Bal)", "1=1");
                    decimal loanBalAmt = objSum == null || objSum == DBNull.Value ? 0 : decimal.Parse(objSum.ToString());

                    if (loanBalAmt != 0)
                    {
                        // The voucher credits are compared only for the first loan row, while
                        // loanBalAmt covers all the loans.
                        if (voLOanDet != null)
                        {
                            //getting vodetloan row                                                        
                            string strDrFilter = "Acmastid = '" + ds.Tables[0].Rows[0]["LnAcParentId"] + "'" +
                                " AND AcSubId ='" + ds.Tables[0].Rows[0]["AcMastId"] + "'";

                            object objLnCr = voLOanDet.Compute("Sum(Cr)", strDrFilter);
                            decimal voLnCrAmt = objLnCr == null || objLnCr == DBNull.Value ? 0 : decimal.Parse(objLnCr.ToString());

                            // Example: a loan balance of -5000 with voucher credits of 5000
                            // passes. Credits of 4000, or none at all, add a Flag 0 remark.
                            if (voLnCrAmt == 0 || Math.Abs(loanBalAmt) != voLnCrAmt)
                            {
                                rw = closeValidateResultDs.Tables[0].NewRow();
                                rw["Remark"] = "This Deposit alerady Leanded to Loan A/c " +
                                    ds.Tables[0].Rows[0]["LnAcParentName"].ToString() +" "+
                                    ds.Tables[0].Rows[0]["LnAccount"].ToString() + " AND Still Balance found In Loan,Verify";                                   
                                rw["Flag"] = 0;
                                closeValidateResultDs.Tables[0].Rows.Add(rw);
                                isValid = false;                                
                            }
                        }   
                    }                 
                }
            }

            //SetOff Balance 
            if (subAC.getPDAShadowBalance(paraAcSubID,null,null) != 0)
            {
                // This check runs whether or not there was a debit, and it clears isValid even
                // after earlier checks passed.
                rw = closeValidateResultDs.Tables[0].NewRow();                
                rw["Remark"] = "Validation failed! Shadow balance found , clear the shadow balance.. continue to close";
                rw["Flag"] = 1;
                closeValidateResultDs.Tables[0].Rows.Add(rw); 
                isValid = false;
            }
            return closeValidateResultDs;
        }

        /// <summary>
        /// Passes the script text to MidDBHelper as it is.
        /// </summary>
        public void excuteAnyScript(string strScript)
        {
            MidDBHelper helper = new MidDBHelper();
            helper.excuteAnyScript(strScript);
        }

        /// <summary>
        /// Sets the ReadOnly flag of fixed columns in the voucher DataSet to the given value.
        /// Passing false makes them editable again.
        /// </summary>
        public void voucherDataColMakeReadonly(Mid.DS.VoucherMidDS voucherMidDS, bool bTrueOrFalse)
        {
            // Every table named here must exist, because the table indexer returns null for an
            // unknown name and the column access would then throw.
            voucherMidDS.Tables["VoLoanDet"].Columns["ElementOrd"].ReadOnly = bTrueOrFalse;
            voucherMidDS.Tables["VoLoanDet"].Columns["Account"].ReadOnly = bTrueOrFalse;
            voucherMidDS.Tables["VoLoanDet"].Columns["Name"].ReadOnly = bTrueOrFalse;
            voucherMidDS.Tables["VoLoanDet"].Columns["PostFlag"].ReadOnly = bTrueOrFalse;
            voucherMidDS.Tables["VoLoanDet"].Columns["OldAmount"].ReadOnly = bTrueOrFalse;
            voucherMidDS.Tables["VoDepoDet"].Columns["ElementOrd"].ReadOnly = bTrueOrFalse;
            voucherMidDS.Tables["VoDepoDet"].Columns["PostFlag"].ReadOnly = bTrueOrFalse;
            voucherMidDS.Tables["VoShareDet"].Columns["ElementOrd"].ReadOnly = bTrueOrFalse;
            voucherMidDS.Tables["VoShareDet"].Columns["PostFlag"].ReadOnly = bTrueOrFalse;
            voucherMidDS.Tables["BrVoDet"].Columns["PostFlag"].ReadOnly = bTrueOrFalse;
            voucherMidDS.Tables["AcRefMast"].Columns["PostFlag"].ReadOnly = bTrueOrFalse;
            voucherMidDS.Tables["AcRefDet"].Columns["PostFlag"].ReadOnly = bTrueOrFalse;
            voucherMidDS.Tables["VoInsuDet"].Columns["PostFlag"].ReadOnly = bTrueOrFalse;
            voucherMidDS.Tables["VoRentDet"].Columns["PostFlag"].ReadOnly = bTrueOrFalse;
            voucherMidDS.Tables["VoTDSDet"].Columns["TDSRemark"].ReadOnly = bTrueOrFalse;

            // Only PaySalTrDet is optional, and it is changed only when the DataSet contains it.
            if (voucherMidDS.Tables.Contains("PaySalTrDet"))
            {
                voucherMidDS.Tables["PaySalTrDet"].Columns["EmpNo"].ReadOnly = bTrueOrFalse;
                voucherMidDS.Tables["PaySalTrDet"].Columns["Name"].ReadOnly = bTrueOrFalse;
                voucherMidDS.Tables["PaySalTrDet"].Columns["AcParentName"].ReadOnly = bTrueOrFalse;
                voucherMidDS.Tables["PaySalTrDet"].Columns["Account"].ReadOnly = bTrueOrFalse;
                voucherMidDS.Tables["PaySalTrDet"].Columns["AcSuperID"].ReadOnly = bTrueOrFalse;
                voucherMidDS.Tables["PaySalTrDet"].Columns["RcptAdjOrder"].ReadOnly = bTrueOrFalse;
                voucherMidDS.Tables["PaySalTrDet"].Columns["PayDeptId"].ReadOnly = bTrueOrFalse;
                voucherMidDS.Tables["PaySalTrDet"].Columns["PaySubDeptId"].ReadOnly = bTrueOrFalse;
            }
        } 

        
    }
}
