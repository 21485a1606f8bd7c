/*
 * Builds share voucher detail rows and their summed Voucher rows inside a caller's DataSet for one
 * voucher master, and builds a dividend status report that adds each member's overdue loan or
 * savings account. A caller sets voMastID and effectDt, fills vShareDetChildRows and calls
 * prepareVoShareDet. That call marks the master's existing detail rows with PostFlag 0, writes
 * each child into a row with PostFlag 1, deletes the rows still at 0, can fill service tax, and
 * then prepareShareVoucher rebuilds the Voucher rows from the detail rows. New keys join a prefix
 * fetched once per instance with a running counter, so keys from one instance do not repeat.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using Share;
using Loan;
using Deposit;
using DataAccess;
using BusinessRules;
using SmUtils;

namespace Mid
{    
    #region PreparedData
    /// <summary>
    /// Keeps per-instance state: the master key, the effect date, the child lines to post and two
    /// key counters. An instance is meant to be filled and then prepared against one DataSet.
    /// </summary>
    public class VShareDet
    {
        #region VariableDecleration
        /// <summary>
        /// Must be set before prepareVoShareDet, because it filters the detail and Voucher rows and
        /// is looked up in Vomast. The Vomast row for it must exist, since its Dt, DrCrType,
        /// FillFlag, Remark and LocId are read. An empty value is written as DBNull into VoMastId.
        /// </summary>
        public string voMastID;
        /// <summary>
        /// Copied as-is into EffectDt of every posted detail row; null or empty becomes DBNull.
        /// </summary>
        public string effectDt;
        /// <summary>
        /// Holds the result of the last dividend report call; each call replaces it.
        /// </summary>
        private DataSet outputDs;

        #region ForSerialNumber
        /// <summary>
        /// Both counters start at 0 and the getters increment before use, so the first key ends in
        /// "~1".
        /// </summary>
        private int _newID_VoShareDetCounter = 0;
        private int _newID_VoucherCounter = 0;
        #endregion

        /// <summary>
        /// Every read advances the counter. With prefix P, two reads give "P~1" and then "P~2".
        /// Reading it only to inspect it uses up a key.
        /// </summary>
        public string NewID_VoShareDet
        {
            get
            {
                _newID_VoShareDetCounter += 1;
                return _newID_VoShareDet + "~" + _newID_VoShareDetCounter.ToString();
            }
        }

        public string NewID_Voucher
        {
            get
            {
                _newID_VoucherCounter += 1;
                return _newID_Voucher + "~" + _newID_VoucherCounter.ToString();
            }
        }
        /// <summary>
        /// Set once by the constructor and never changed, so all keys from this instance share
        /// these prefixes.
        /// </summary>
        private string _newID_VoShareDet = string.Empty;
        private string _newID_Voucher = string.Empty;

        /// <summary>
        /// Filled by the caller. prepareVoShareDet reads it but never clears it, so a second call
        /// posts the same children again.
        /// </summary>
        public VShareDetChildRows vShareDetChildRows = new VShareDetChildRows(); 
        #endregion

        public VShareDet()
        {
            // The prefixes are fetched here, not per key, so creating the instance requires
            // BusinessHelper to be able to issue IDs.
            _newID_VoShareDet = BusinessHelper.NewPrimaryID("VoShareDet");
            _newID_Voucher = BusinessHelper.NewPrimaryID("Voucher");
        }
        #region PrepareWithVoShareDet

        /// <summary>
        /// Shorter overloads supply defaults: zero-amount lines are left out of vouchers, service
        /// tax is off, and the location comes from Common.Settings.
        /// </summary>
        public void prepareVoShareDet(DataSet myParaDS)
        {
            this.prepareVoShareDet(myParaDS, true);
        }

        public void prepareVoShareDet(DataSet myParaDS, bool excludeZeroAmount)
        {
            this.prepareVoShareDet(myParaDS, excludeZeroAmount, false);
        }

        public void prepareVoShareDet(DataSet myParaDS, bool excludeZeroAmount, bool processSTax)
        {
            this.prepareVoShareDet(myParaDS, excludeZeroAmount, processSTax, Common.Settings.locationInfo.locationID);
        }

        /// <summary>
        /// Requires at least one BillMast row, a primary key on VoShareDet (for Rows.Find) and a
        /// primary key on Vomast. Existing rows of this master survive only when a child carries
        /// their VoShareDetId; every other row of the master is deleted.
        /// </summary>
        public void prepareVoShareDet(DataSet myParaDS, bool excludeZeroAmount, bool processSTax , string strLocID)
        {
            DataRow newRow;
            DataRow[] postingRows;
            string vcTypeID = string.Empty;

            // The voucher type is read from the first BillMast row only. The value "#30" switches
            // off sign handling both here and in prepareShareVoucher.
            if (!myParaDS.Tables["BillMast"].Rows[0].IsNull("VcTypeId"))
            {
                vcTypeID = myParaDS.Tables["BillMast"].Rows[0]["VcTypeId"].ToString();
            }

            // This is the mark step of mark and sweep. Deleted rows are skipped because writing a
            // field of a deleted DataRow throws.
            postingRows = myParaDS.Tables["VoShareDet"].Select("VoMastId ='" + voMastID + "'");
            if (postingRows.Length > 0)
            {
                foreach (DataRow dtrow in postingRows)
                {
                    if (dtrow.RowState == DataRowState.Deleted)
                    {
                    }
                    else
                        dtrow["PostFlag"] = 0;
                }
            }
            if (this != null)
            {
                foreach (VShareDetChild vSBChild in vShareDetChildRows)
                {
                    // A child whose voShareDetId matches a row updates that row in place.
                    // Otherwise a new row gets a fresh key from NewID_VoShareDet.
                    newRow = myParaDS.Tables["VoShareDet"].Rows.Find(vSBChild.voShareDetId);
                    if (newRow == null)
                    {
                        newRow = myParaDS.Tables["VoShareDet"].NewRow();
                        newRow["VoShareDetId"] = this.NewID_VoShareDet;
                        myParaDS.Tables["VoShareDet"].Rows.Add(newRow);
                    }


                    // Flag 1 saves the row from the sweep below. Every column that follows is
                    // overwritten, so values of an updated row are not kept.
                    newRow["PostFlag"] = 1;
                    if (string.IsNullOrEmpty(vSBChild.acmastId))
                    {
                        newRow["AcmastId"] = DBNull.Value;
                    }
                    else
                    {
                        newRow["AcmastId"] = vSBChild.acmastId;
                    }
                    if (string.IsNullOrEmpty(vSBChild.acHeadId))
                    {
                        newRow["AcHeadId"] = DBNull.Value;
                    }
                    else
                    {
                        newRow["AcHeadId"] = vSBChild.acHeadId;
                    }

                    if (string.IsNullOrEmpty(vSBChild.acSubId))
                    {
                        newRow["AcSubId"] = DBNull.Value;
                    }
                    else
                    {
                        newRow["AcSubId"] = vSBChild.acSubId;
                    }

                    if (string.IsNullOrEmpty(voMastID))
                    {
                        newRow["VoMastId"] = DBNull.Value;
                    }
                    else
                    {
                        newRow["VoMastId"] = voMastID;
                    }
                    if (string.IsNullOrEmpty(vSBChild.elementId))
                    {
                        newRow["ElementID"] = DBNull.Value;
                    }
                    else
                    {
                        newRow["ElementID"] = vSBChild.elementId;
                    }

                    newRow["IsManualFed"] = vSBChild.isManualFed;

                    if (string.IsNullOrEmpty(effectDt))
                    {
                        newRow["EffectDt"] = DBNull.Value;
                    }
                    else
                    {
                        newRow["EffectDt"] = effectDt;
                    }

                    newRow["Amount"] = vSBChild.amount;
                    newRow["Pt"] = vSBChild.pt;
                    newRow["TotDmd"] = vSBChild.totDmd;

                    if (string.IsNullOrEmpty(vSBChild.tillDt))
                    {
                        newRow["tillDt"] = DBNull.Value;
                    }
                    else
                    {
                        newRow["TillDt"] = vSBChild.tillDt;
                    }
                    
                    newRow["ShareNos"] = vSBChild.shareNos;

                    // Outside "#30", drcrType 1 puts a positive amount on Dr and the absolute
                    // value of a negative one on Cr. For example, amount -50 gives Dr 0, Cr 50.
                    // Any other drcrType mirrors this, so amount 50 gives Cr 50. Under "#30" the
                    // amount goes unchanged to one side, even when it is negative.
                    if (vSBChild.drcrType == 1)
                    {
                        if (vcTypeID == "#30")
                        {
                            newRow["Dr"] = vSBChild.amount;
                            newRow["Cr"] = 0;
                        }
                        else
                        {
                            newRow["Dr"] = vSBChild.amount > 0 ? vSBChild.amount : 0;
                            newRow["Cr"] = vSBChild.amount < 0 ? Math.Abs(vSBChild.amount) : 0;
                        }
                    }
                    else
                    {
                        if (vcTypeID == "#30")
                        {
                            newRow["Dr"] = 0;
                            newRow["Cr"] = vSBChild.amount;
                        }
                        else
                        {
                            newRow["Dr"] = vSBChild.amount < 0 ? Math.Abs(vSBChild.amount) : 0;
                            newRow["Cr"] = vSBChild.amount > 0 ? vSBChild.amount : 0;
                        }
                    }

                    newRow["RcptType"] = vSBChild.rcptType;
                    newRow["ElementOrd"] = vSBChild.elementOrd;
                    if (string.IsNullOrEmpty(vSBChild.taxRefId))
                    {
                        newRow["TaxRefId"] = DBNull.Value;
                    }
                    else
                    {
                        newRow["TaxRefId"] = vSBChild.taxRefId;
                    }
                    if (string.IsNullOrEmpty(vSBChild.tAcmastID))
                    {
                        newRow["TAcMastId"] = DBNull.Value;
                    }
                    else
                    {
                        newRow["TAcMastId"] = vSBChild.tAcmastID;
                    }
                    newRow["TaxRate"] = vSBChild.taxRate;
                                        
                }

            }
            // This is the sweep: rows of this master that no child touched still have PostFlag 0
            // and are deleted through TableHelper.deleteRows.
            postingRows = myParaDS.Tables["VoShareDet"].Select("VomastId ='" + voMastID + "' And PostFlag = 0");
            if (postingRows.Length > 0)
            {
               TableHelper.deleteRows(postingRows);
            }

            // Looked up only after the detail rows are settled. A missing Vomast row makes the
            // reads below fail.
            DataRow activeVomastRow = myParaDS.Tables["Vomast"].Rows.Find(voMastID);


            // Runs before prepareShareVoucher, so whatever ServiceTax writes into VoShareDet is
            // seen when the vouchers are built. Dt and drcrtype come from the Vomast row.
            if (processSTax)
            {
                ServiceTax ST = new ServiceTax();
                ST.autoFillServiceTax(myParaDS.Tables["VoShareDet"], voMastID, activeVomastRow["Dt"].ToString(), strLocID, "SHARE", "#GSTW", Common.Settings.locationInfo.statecode, ST.getRoundOffType(), int.Parse(activeVomastRow["drcrtype"].ToString()));
            }
            
           
            
            prepareShareVoucher(myParaDS, activeVomastRow, excludeZeroAmount, vcTypeID);
        }


        /// <summary>
        /// Replaces all Voucher rows of the master. It groups the detail rows into vouchers and
        /// stamps each detail row with the VoucherId it went into.
        /// </summary>
        private void prepareShareVoucher(DataSet myParaDS, DataRow myActiveVomastRow, bool excludeZeroAmount, string vcTypeID)
        {
            object strVomastId = myActiveVomastRow["VoMastId"];
            object strVoTrTypeId = myActiveVomastRow["VoTrTypeId"];
            DataRow newVoucherRow;
            removeVoucherRows(myParaDS.Tables["Voucher"], strVomastId.ToString());
            // Detail rows without AcmastId never get a voucher, and their VoucherId is left
            // untouched. With excludeZeroAmount, rows whose Dr and Cr are both 0 are also left
            // out.
            string filterCondi = "VoMastId ='" + strVomastId + "' AND AcmastId IS NOT NULL";
            if (excludeZeroAmount)
            {
                filterCondi += " AND (Cr <> 0 Or Dr <> 0)";
            }
            // Only neighbours in this ElementOrd-descending order are merged. Sorted accounts A,
            // A, B, A give three vouchers: A with two rows, then B, then A.
            DataRow[] shareRows = myParaDS.Tables["VoShareDet"].Select(filterCondi, "ElementOrd DESC");
            
            if (shareRows.Length > 0)
            {
                int fillFlag = 0;
                DataRow currentActRow;
                object strAcid, strAcheadId, strAcsubId;
                decimal drAmt, crAmt, vchkAmt;
                int i = 0;
                // Parsed once from the master row; a null DrCrType makes int.Parse throw.
                int drCrType = int.Parse(myActiveVomastRow["DrCrType"].ToString());
                while(i < shareRows.Length)
                {
                    currentActRow = shareRows[i];
                    // Each group's first row is cleared and then linked to the new voucher. Later
                    // rows of the group are linked inside the inner loop.
                    currentActRow["VoucherId"] = System.DBNull.Value;

                    drAmt = 0; crAmt = 0;
                    newVoucherRow = myParaDS.Tables["Voucher"].NewRow();
                    newVoucherRow["VoucherId"] = NewID_Voucher;
                    myParaDS.Tables["Voucher"].Rows.Add(newVoucherRow);
                    currentActRow["VoucherId"] = newVoucherRow["VoucherId"];
                    strAcid = currentActRow["AcmastId"];
                    strAcheadId = currentActRow["AcHeadId"];
                    strAcsubId = currentActRow["AcSubId"];
                    //infor: fetch in case of manual post date change (Means postdate chagned in BillMastTable
                    fillFlag = (myActiveVomastRow["FillFlag"] == System.DBNull.Value) ? 0 : int.Parse(myActiveVomastRow["FillFlag"].ToString());
                    if (fillFlag == 1)
                    {
                        crAmt = (currentActRow["Cr"] == System.DBNull.Value) ? 0 : decimal.Parse(currentActRow["Cr"].ToString());
                        drAmt = (currentActRow["Dr"] == System.DBNull.Value) ? 0 : decimal.Parse(currentActRow["Dr"].ToString());
                        
                        i++;
                    }
                    else
                    {
                        // The first pass compares the current row with itself and always matches,
                        // so i always advances and the outer loop ends. DBNull equals DBNull, so
                        // rows with no AcHeadId group together.
                        while(i < shareRows.Length)
                        {
                            if (shareRows[i]["Acmastid"].Equals(strAcid) && shareRows[i]["AcHeadId"].Equals(strAcheadId))
                            {
                                drAmt += (shareRows[i]["Dr"] == System.DBNull.Value) ? 0 : decimal.Parse(shareRows[i]["Dr"].ToString());
                                crAmt += (shareRows[i]["Cr"] == System.DBNull.Value) ? 0 : decimal.Parse(shareRows[i]["Cr"].ToString());
                                shareRows[i]["VoucherId"] = newVoucherRow["VoucherId"];
                                i++;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                                       
                    newVoucherRow["VoMastId"] = strVomastId;
                    newVoucherRow["VoTrTypeId"] = strVoTrTypeId;
                    // The account columns come from the group's first row. The group shares
                    // AcmastId and AcHeadId but may differ in AcSubId.
                    newVoucherRow["AcMastId"] = currentActRow["AcmastId"];
                    newVoucherRow["AcHeadId"] = currentActRow["AcheadId"];
                    newVoucherRow["AcSubId"] = currentActRow["AcSubId"];
                    newVoucherRow["Remark"] = myActiveVomastRow["Remark"];
                    newVoucherRow["VatClassId"] = currentActRow["TaxRefId"];
                    newVoucherRow["MandiMastId"] = currentActRow["TacmastID"];
                    // Under "#30" the summed Dr and Cr are kept side by side without netting.
                    if (vcTypeID == "#30")
                    {
                        newVoucherRow["Dr"] = drAmt;
                        newVoucherRow["Cr"] = crAmt;
                    }
                    else
                    {
                        // Dr and Cr are netted, and the larger side picks the sign. Example with
                        // DrCrType 1: Dr 100 and Cr 30 give 70 on Dr; Dr 30 and Cr 100 give 70
                        // on Cr.
                        vchkAmt = Math.Abs(crAmt - drAmt);
                        if (drCrType == 1)
                        {
                            if (crAmt > drAmt)
                            {
                                vchkAmt = vchkAmt * -1;
                            }
                            newVoucherRow["Dr"] = vchkAmt > 0 ? Math.Abs(vchkAmt) : 0;
                            newVoucherRow["Cr"] = vchkAmt < 0 ? Math.Abs(vchkAmt) : 0;
                        }
                        else
                        {
                            // This branch ends with the same sides as DrCrType 1. For example, Dr
                            // 100 and Cr 30 make vchkAmt -70, which gives 70 on Dr. Equal sums
                            // give 0 on both sides.
                            if (drAmt > crAmt)
                            {
                                vchkAmt = vchkAmt * -1;
                            }
                            newVoucherRow["Dr"] = vchkAmt < 0 ? Math.Abs(vchkAmt) : 0;
                            newVoucherRow["Cr"] = vchkAmt > 0 ? Math.Abs(vchkAmt) : 0;
                        }
                    }
                    // The prefix follows the side that holds the amount: "#BY" for a debit and
                    // "#TO" for a credit. It is DBNull when both are zero, which can happen when
                    // zero rows are included or when the sums net to zero.
                    if (decimal.Parse(newVoucherRow["Dr"].ToString()) != 0)
                    {
                        newVoucherRow["PrefixId"] = "#BY";
                    }
                    else if (decimal.Parse(newVoucherRow["Cr"].ToString()) != 0)
                    {
                        newVoucherRow["PrefixId"] = "#TO";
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
        /// Clears this master's vouchers before the rebuild, so old voucher rows do not add up with
        /// the new ones.
        /// </summary>
        private void removeVoucherRows(DataTable voucherTable, string activeVoMastID)
        {
            DataRow[] rowsToDel = voucherTable.Select("VoMastId ='" + activeVoMastID + "'");
            if (rowsToDel.Length > 0)
            {
                TableHelper.deleteRows(rowsToDel);
            }
        }
        #endregion

        /// <summary>
        /// Returns outputDs: the dividend status table first, plus an added LoanSb table. Each
        /// dividend row gets at most one LoanSb row. A loan of the same party with nonzero TOTOD
        /// takes precedence; otherwise a savings deposit of AcActId '#SB' is used; with neither, no
        /// row is added.
        /// </summary>
        public DataSet getShareDividendStatusByCondiWithDetaultLoanOrSB(string filterCondiString, string balCondiString, string statusDate, string strDivAcMastId, string orderString, string strLocId, string yrStartDt, string bookBeginDT)
        {
            //Apply For Different Conditions like All Member,All Nominal,Active etc. Because Of Three Diffrent Query So Return Value Will Be Multiple Table In Dataset

            //1. Get Dividend Status
            ShareDividendStatus ISDS = new ShareDividendStatus();
            outputDs = ISDS.getShareDividendStatusByCondi(filterCondiString, balCondiString, statusDate, strDivAcMastId, orderString, yrStartDt);
            string shareDividendDs = outputDs.Tables[0].TableName;

            //2.) Get yes Sb & Defaulted sb
            DataTable loanSBTable = new DataTable("LoanSb");
            // Every column is a string, so balances and overdue amounts from the loan and deposit
            // tables are stored converted to text.
            loanSBTable.Columns.Add("AcmastId", typeof(string));
            loanSBTable.Columns.Add("LnAccount", typeof(string));
            loanSBTable.Columns.Add("LnAParentName", typeof(string));
            loanSBTable.Columns.Add("LnAParentNameK", typeof(string));
            loanSBTable.Columns.Add("LnBalance", typeof(string));
            loanSBTable.Columns.Add("LnOD", typeof(string));
            loanSBTable.Columns.Add("DpAccount", typeof(string));
            loanSBTable.Columns.Add("DpAParentName", typeof(string));
            loanSBTable.Columns.Add("DpAParentNameK", typeof(string));
            loanSBTable.Columns.Add("DpBalance", typeof(string));            
            outputDs.Tables.Add(loanSBTable);

            LoanMast LM = new LoanMast();
            // The loan rows are passed to LnStatus.fillLoanStatus as of statusDate, with interest
            // and other charges switched off, before they are searched by party.
            DataSet lnMastDS = LM.getLoanMastStatusByShareCondi(filterCondiString, balCondiString, "1=1", statusDate, orderString, yrStartDt);

            LnStatusConfig LNSC = new LnStatusConfig();
            LNSC.processInterest = false;
            LNSC.processOtherCharges = false;
            LNSC.lnStatusUpToDate = statusDate;
            LnStatus LNS = new LnStatus();
            LNS.fillLoanStatus(lnMastDS, LNSC , strLocId, bookBeginDT);


            //3) Deposits
            DpStatus DStatus = new DpStatus();
            DataSet depositDs = DStatus.getDepositMastStatusByShareCondi(filterCondiString, balCondiString, "DepositViewAll.AcActId = '#SB'", statusDate, orderString, yrStartDt);

            foreach (DataRow dr in outputDs.Tables[shareDividendDs].Rows)
            {
                // Matches by PartyMastId. When a party has several overdue loans, only the first
                // selected row is reported.
                DataRow[] foundLoanActiveRow = lnMastDS.Tables[0].Select("PartyMastId ='" + dr["PartymastId"] + "'" + " AND TOTOD <> 0");
                if (foundLoanActiveRow.Length > 0)
                {
                    DataRow newRow = outputDs.Tables["LoanSb"].NewRow();
                    newRow["AcmastId"] = dr["AcmastId"];
                    newRow["LnAccount"] = foundLoanActiveRow[0]["Account"];
                    newRow["LnAParentName"] = foundLoanActiveRow[0]["AcParentName"];
                    newRow["LnAParentNameK"] = foundLoanActiveRow[0]["AcParentNameK"];
                    newRow["LnBalance"] = foundLoanActiveRow[0]["Bal"];
                    newRow["LnOD"] = foundLoanActiveRow[0]["TOTOD"];
                    outputDs.Tables["LoanSb"].Rows.Add(newRow);
                }
                else
                {
                    // Reached only when no overdue loan matched. Again only the first deposit row
                    // of the party is used.
                    DataRow[] foundSBActiveRow = depositDs.Tables[0].Select("PartyMastId ='" + dr["PartymastId"] + "'");
                    if(foundSBActiveRow.Length > 0)
                    {
                        DataRow newRow = outputDs.Tables["LoanSb"].NewRow();
                        newRow["AcmastId"] = dr["AcmastId"];
                        newRow["DpAccount"] = foundSBActiveRow[0]["Account"];
                        newRow["DpAParentName"] = foundSBActiveRow[0]["AcParentName"];
                        newRow["DpAParentNameK"] = foundSBActiveRow[0]["AcParentnameK"];
                        newRow["DpBalance"] = foundSBActiveRow[0]["BAL"];
                        outputDs.Tables["LoanSb"].Rows.Add(newRow);
                    }
                }
            }

            return outputDs;
        }
    }

    #region PropertyAndClasses
    /// <summary>
    /// One posting line. prepareVoShareDet copies its fields into VoShareDet, turning null or empty
    /// strings into DBNull. voShareDetId chooses between updating a row and adding one, and
    /// drcrType 1 or any other value chooses the side of amount.
    /// </summary>
    public class VShareDetChild
    {
        public string voShareDetId;
        public string acmastId;
        public string acHeadId;
        public string acSubId;
        public string elementId;
        public int isManualFed;
        public decimal amount;
        public int pt;
        public decimal totDmd;
        public string tillDt;
        public int shareNos;
        public int elementOrd;
        public int drcrType;
        public int rcptType;
        public string taxRefId;
        public string tAcmastID;
        public decimal taxRate;
    }

    #region VoShareDetChilds

    /// <summary>
    /// A typed list over CollectionBase. prepareVoShareDet walks it in insertion order, so the
    /// order decides which new rows take the lower key counters.
    /// </summary>
    public class VShareDetChildRows : System.Collections.CollectionBase
    {
        public virtual void Add(VShareDetChild vShareDetChild)
        {
            List.Add(vShareDetChild);
        }

        /// <summary>
        /// Read-only indexer; items can be added only through Add, and an out-of-range index throws
        /// from the underlying list.
        /// </summary>
        public virtual VShareDetChild this[int Index]
        {
            get
            {
                //As you have added class of type VoShareDetChild in arraylist so needs to cast it
                return (VShareDetChild)List[Index];
            }
        }
    }
    #endregion

    #endregion    
    #endregion
}
