/*
 * Manages standing instructions held in a StInstMastDS, where the first StInstMast row is the
 * instruction being worked on. The insert and update methods first run setData, which derives
 * account head ids and the entry type and builds the StIRefmast and StIRefTrack rows. They then
 * run validate and post the dataset through StInstMastDB only when every rule passed. Stopping an
 * instruction on modify appends closing track rows for each of its pending references. The
 * remaining public methods mostly forward to StInstMastDB, one per call, and
 * bulkAuthonticateStandingInstruction authorises vouchers by running direct SQL updates, one
 * transaction per voucher.
 */
using System;
using System.Data;
using DataAccess;
using BusinessRules;
using Common.Model;
using Mid.DS;
using Mid.DAL;


namespace Mid
{
    public class StInstMast
    {
        /// <summary>
        /// Holds the outcome of the most recent insert, update or delete on this instance; each of
        /// those calls overwrites it before returning it.
        /// </summary>
        bool isValidated;

        /// <summary>
        /// Runs setData, then validate, then a post as a new entry. setData changes the caller's
        /// dataset before validation, so derived columns and added reference rows stay in it even
        /// when false is returned.
        /// </summary>
        public bool insert(StInstMastDS stInstMastDS, Common.ErrorData errorData, string yrStartDt)
        {
            this.setData(stInstMastDS, Common.EntryEnum.New, yrStartDt);
            isValidated = this.validate(stInstMastDS, errorData, Common.EntryEnum.New);
            if (isValidated)
            {
                StInstMastDB db = new StInstMastDB();
                isValidated = db.post(stInstMastDS, Common.EntryEnum.New);
            }
            return isValidated;
        }

        /// <summary>
        /// Same order as insert, with the extra validateDelOrModify step between validate and post;
        /// each step runs only if the one before returned true. With IsStop set to 1, setData has
        /// already appended closing track rows by the time validation runs.
        /// </summary>
        public bool update(StInstMastDS stInstMastDS, Common.ErrorData errorData, string yrStartDt)
        {
            this.setData(stInstMastDS, Common.EntryEnum.Modify, yrStartDt);
            isValidated = this.validate(stInstMastDS, errorData, Common.EntryEnum.Modify);
            if (isValidated)
            {
                isValidated = this.validateDelOrModify(stInstMastDS, errorData);
            }
            if (isValidated)
            {
                StInstMastDB db = new StInstMastDB();
                isValidated = db.post(stInstMastDS, Common.EntryEnum.Modify);
            }
            return isValidated;
        }

        /// <summary>
        /// Marks the rows for deletion and posts them. Returns the result of post, and false if
        /// marking or posting throws.
        /// </summary>
        public bool delete(StInstMastDS stInstMastDS, Common.ErrorData errorData)
        {
            // Deletion skips setData and validate; only validateDelOrModify decides whether the
            // rows are flagged and posted.
            isValidated = validateDelOrModify(stInstMastDS, errorData);
            if (isValidated)
            {
                try
                {
                    // FillDeleteFlag gets the table name and key column, so rows are marked for
                    // deletion on the StInstMast table keyed by StInstMastId before the post.
                    BusinessRules.BusinessHelper.FillDeleteFlag(stInstMastDS,"StInstMast","StInstMastId");          
                    StInstMastDB db = new StInstMastDB();
                    isValidated = db.post(stInstMastDS, Common.EntryEnum.Delete);
                    return isValidated;
                }
                catch
                {
                    isValidated = false;
                   
                }
            }
            return isValidated;
        }

        /// <summary>
        /// Posts the dataset through DataBase.postanyway with no setData or validation; any
        /// exception becomes a false return, and its details are not passed on.
        /// </summary>
        public bool postAnyWay(StInstMastDS stInstMastDS,Common.EntryEnum entry)
        {
            try
            {
                DataBase db=new DataBase();
                db.postanyway(stInstMastDS, entry);
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Prepares the first StInstMast row and its companion rows before validation and posting.
        /// Parsing Dt, SInstPrdType and IsStop throws if those columns are empty or non-numeric,
        /// and the exception propagates to insert or update.
        /// </summary>
        private void setData(StInstMastDS stInstMastDS, Common.EntryEnum entry,string yrStartDt)
        {
            DataRow stInstMastRow = stInstMastDS.Tables["StInstMast"].Rows[0];
            BusinessRules.Account objAcc = new BusinessRules.Account();

            // When the debit master account has sub accounts, the master id is copied into
            // DrAcHeadId and DrAcSubId keeps whatever the caller set. Otherwise both head and sub
            // are cleared, so a stale sub id cannot remain.
            if (objAcc.isHasSubAc(stInstMastRow["DrAcmastId"].ToString()))
            {
                stInstMastRow["DrAcHeadId"] = stInstMastRow["DrAcmastId"];
            }
            else
            {
                stInstMastRow["DrAcHeadId"] = DBNull.Value;
                stInstMastRow["DrAcSubId"] = DBNull.Value;
            }

            // Same head and sub rule as above, applied to the credit side.
            if (objAcc.isHasSubAc(stInstMastRow["CrAcmastId"].ToString()))
            {
                stInstMastRow["CrAcHeadId"] = stInstMastRow["CrAcmastId"];
            }
            else
            {
                stInstMastRow["CrAcHeadId"] = DBNull.Value;
                stInstMastRow["CrAcSubId"] =DBNull.Value;
            }

            //===============================
            // NoEntry Type
            //===============================
            stInstMastRow["NoMastId"] = "#SINTRU";
            // The numbering configuration is looked up for the instruction's own date, so the
            // entry type can differ between dates under the same number master.
            DateTime strDt =DateTime.Parse( stInstMastRow["Dt"].ToString() );
            Nomast objNoMast = new Nomast();
            Number nonumber = objNoMast.getNoConfig("#SINTRU", strDt);
            stInstMastRow["NoEntryType"] = nonumber.noEntryType;

            //end for no entry type

            //for specifieddate
            if (Int32.Parse(stInstMastRow["SInstPrdType"].ToString()) == 2)
            {
                // Period type 2 is handled as a single date: the range collapses to FromDt and the
                // end-of-month option is switched off whatever the caller sent.
                stInstMastRow["ToDt"] = stInstMastRow["FromDt"];
                stInstMastRow["IsEndOfMonth"] = 0;
            }

            //Add StIRefmast
            DataRow StiRefMastRow;      
            // A reference master row is created only on the first pass; on later calls, for
            // example an update of a loaded instruction, the existing row 0 is reused and keeps
            // its id.
            if (stInstMastDS.Tables["StIRefmast"].Rows.Count == 0)
            {
                StiRefMastRow = stInstMastDS.Tables["StIRefmast"].NewRow();
                StiRefMastRow["StIRefmastId"] = BusinessRules.BusinessHelper.NewPrimaryID("StIRefmast");
                BusinessRules.BusinessHelper.FillLink(StiRefMastRow, stInstMastRow, "StInstMastId", stInstMastRow["StInstMastId"].ToString(), 1);
                stInstMastDS.Tables["StIRefmast"].Rows.Add(StiRefMastRow);
            }
            // Whether just created or already present, row 0 is linked again and refreshed from
            // the instruction row on every call.
            StiRefMastRow = stInstMastDS.Tables["StIRefmast"].Rows[0];
            Common.Utility .FillLink(StiRefMastRow, stInstMastRow, "StInstMastId", stInstMastRow["StInstMastId"].ToString(), 0);
            StiRefMastRow["SecID"] = stInstMastRow["SecId"];
            StiRefMastRow["Dt"] = stInstMastRow["FromDt"];
            StiRefMastRow["StIRefParentId"] = DBNull.Value;
            // With no parent and its base id set to its own id, this reference row is the root of
            // its chain; the track rows below copy this base id.
            StiRefMastRow["StIRefBaseId"] = StiRefMastRow["StIRefmastId"]; //For BaseId
            StiRefMastRow["FactStInstMastId"] = stInstMastRow["StInstMastId"];


            //Add StIRefTrack
            DataRow StIRefTrackRow;
            // Same create-if-empty, then refresh, pattern as the reference master, applied to the
            // first track row.
            if (stInstMastDS.Tables["StIRefTrack"].Rows.Count == 0)
            {
                StIRefTrackRow = stInstMastDS.Tables["StIRefTrack"].NewRow();
                StIRefTrackRow["StIRefTrackId"] = BusinessRules.BusinessHelper.NewPrimaryID("StIRefTrack");
                BusinessRules.BusinessHelper.FillLink(StIRefTrackRow, stInstMastRow, "StInstMastId", stInstMastRow["StInstMastId"].ToString(), 1);
                stInstMastDS.Tables["StIRefTrack"].Rows.Add(StIRefTrackRow);
            }
            StIRefTrackRow = stInstMastDS.Tables["StIRefTrack"].Rows[0];
            Common.Utility.FillLink(StIRefTrackRow, stInstMastRow, "StInstMastId", stInstMastRow["StInstMastId"].ToString(), 0);
            // Ties the track row to the reference master row prepared above, which is why the
            // master is built first.
            StIRefTrackRow["StIRefmastId"] = StiRefMastRow["StIRefmastId"];
            StIRefTrackRow["SecID"] = stInstMastRow["SecId"];
            StIRefTrackRow["Dt"] = stInstMastRow["FromDt"];
            StIRefTrackRow["StIRefParentId"] = DBNull.Value;
            StIRefTrackRow["StIRefBaseId"] = StiRefMastRow["StIRefBaseId"];
            StIRefTrackRow["FactStInstMastId"] = stInstMastRow["StInstMastId"];

            // Row 0 of StIRefTrack is always the incoming movement (in 1, out 0); the closing rows
            // added by closeExistingInstruction use the reverse.
            StIRefTrackRow["StiIn"] = 1;
            StIRefTrackRow["StiOut"] = 0;

            StIRefTrackRow["ToUserId"] = stInstMastRow["ToUserId"];


            // Closing rows are added only when modifying with IsStop equal to 1. This runs after
            // row 0 of StIRefTrack is settled, so the appended rows come after it.
            if (entry == Common.EntryEnum.Modify)
            {
                if (Int32.Parse(stInstMastRow["IsStop"].ToString()) == 1)
                {
                    this.closeExistingInstruction(stInstMastDS, yrStartDt);
                }
            }
        }

        /// <summary>
        /// For each pending reference of this instruction that is not yet stopped, appends one
        /// outgoing track row dated StopDt. For example, two pending references produce two new
        /// rows with StiIn 0 and StiOut 1.
        /// </summary>
        private void closeExistingInstruction(StInstMastDS stInstMastDS, string yrStartDt)
        {
            DataRow stInstMastRow = stInstMastDS.Tables["StInstMast"].Rows[0];
            // Single quotes in the id are doubled before it goes into the condition text, so a
            // quote in the value stays inside the string literal.
            string balCondition = "StInstRefSum.StInstMastId ='" + stInstMastRow["StInstMastId"].ToString().Replace("'", "''") + "'";
            // Passes no date limit, so pending references are selected by the balance condition
            // and the IsStop filter alone.
            DataSet dsTab = getPendingSInstruList(balCondition, "StInstAll.IsStop = 0", null, yrStartDt);
            foreach(DataRow dr in dsTab.Tables[0].Rows)
            {
                DataRow stiRefTrkRow = stInstMastDS.Tables["StIRefTrack"].NewRow();
                stiRefTrkRow["StIRefTrackID"] = BusinessRules.BusinessHelper.NewPrimaryID("StIRefTrack");
                BusinessRules.BusinessHelper.FillLink(stiRefTrkRow, stInstMastRow, "StInstMastId", stInstMastRow["StInstMastId"].ToString(), 1);
                stiRefTrkRow["SecId"] = stInstMastRow["SecId"];
                stiRefTrkRow["Dt"] = stInstMastRow["StopDt"];
                // These rows point at the pending reference's own instruction and reference
                // master, taken from the query result rather than from the row being edited.
                stiRefTrkRow["StInstMastId"] = dr["StInstMastId"];
                stiRefTrkRow["StIRefMastID"] = dr["StIRefMastID"];
                stiRefTrkRow["StiIn"] = 0;
                stiRefTrkRow["StiOut"] = 1;
                stiRefTrkRow["StiRefExeId"] = DBNull.Value;

                // One lookup per pending row; the parent and base ids come from the first row
                // returned, so the lookup must find the reference master or the indexing throws.
                DataSet dsRefMast = getStIRefMastByID(dr["StIRefMastID"].ToString());
                stiRefTrkRow["StIRefParentId"] = dsRefMast.Tables[0].Rows[0]["StIRefParentId"];
                stiRefTrkRow["StIRefBaseId"] = dsRefMast.Tables[0].Rows[0]["StIRefBaseId"];


                stInstMastDS.Tables["StIRefTrack"].Rows.Add(stiRefTrkRow);
            }
        }


        /// <summary>
        /// Checks account and category rules on the first StInstMast row. Each failing rule is
        /// logged through logerror and its result ANDed into returnValue, so every broken rule is
        /// reported in one pass instead of stopping at the first. Example: TrType "2" with a #FD
        /// debit and #RD credit fails both the term deposit rule below and the rule inside case
        /// "2", so two messages are logged.
        /// </summary>
        private bool validate(StInstMastDS stInstMastDS, Common.ErrorData errorData, Common.EntryEnum entry)
        {
            bool returnValue = true;
            DataRow dr = stInstMastDS.Tables["StInstMast"].Rows[0];
            string TrType = dr["SInstTrType"].ToString();

            BusinessRules.Account objAcc = new BusinessRules.Account();
            
            // Account properties are loaded once for each side and reused by every rule below.
            Common.Model.Account debitAccount = objAcc.getAcProperties(dr["DrAcmastId"].ToString());
            Common.Model.Account creditAccount = objAcc.getAcProperties(dr["CrAcmastId"].ToString());
            
            // Only checked when a debit sub account is set; a null debit sub is never compared
            // with the credit sub.
            if (!dr.IsNull("DrAcSubId") && dr["DrAcSubId"].Equals(dr["CrAcSubId"]))
            {
                returnValue &= BusinessHelper.logerror(string.Empty, "Both Debit And Credit Account same is not allowed", errorData);
            }

            if (debitAccount.acsuperid == "#ACMASLOANSASSET")
            {
                returnValue &= BusinessHelper.logerror(string.Empty, "Debit Account Should not be Loan Account", errorData);
            }

            // A debit account whose acactid is #FD or #CC limits the category to "1" or "7", and
            // this applies before the category switch runs.
            if ((debitAccount.acactid == "#FD") || (debitAccount.acactid == "#CC"))
            {
                if ((TrType != "1") && (TrType != "7"))
                {
                    returnValue &= BusinessHelper.logerror(string.Empty, "Debit Account is TERM Deposit (Eg.FD/CC),So Transaction category should be(INTEREST AS PER SHEDULE/INTEREST PAYMENT)", errorData);
                }
            }

            // A debit account with acactid #FUD requires all four conditions below; each one that
            // fails logs its own message.
            if (debitAccount.acactid == "#FUD")
            {

                if (creditAccount.acactid != "#CA")
                {
                    returnValue &= BusinessHelper.logerror(string.Empty, "Credit Account is should be CURRENT A/C", errorData);
                }
                SubAccount sub = new SubAccount();
                // The credit sub id must equal the base sub id found for the debit sub; the
                // comparison is by string, so an empty credit sub only matches an empty base id.
                if (!dr["CrAcSubId"].ToString().Equals(sub.getAcSubBaseId(dr["DrAcSubId"].ToString())))
                {
                    returnValue &= BusinessHelper.logerror(string.Empty, "This FUD Scheme master entry BY TRANSFER CURRENT A/C and this instruction credit account should be equal, verify", errorData);
                }
                if (TrType != "9")
                {
                    returnValue &= BusinessHelper.logerror(string.Empty, "Transaction category should be DEPOSIT PRINCIPLE+INT.TRANSFER", errorData);
                }
                if (!(Int32.Parse(dr["SInstPrdType"].ToString()) == 2))
                {
                    returnValue &= BusinessHelper.logerror(string.Empty, "Operational period should be SPECIFIED DATE", errorData);
                }
            }//FUD


            // AmountType is read as 1 for fixed and 0 for due, going by the checks below; a value
            // that is not a number throws here.
            int amttype = Int32.Parse(dr["AmountType"].ToString());

            // Categories not listed here get no category-specific checks and rely only on the
            // account rules above.
            switch (TrType)
            {
                case "0":    //Recurring Deposit Periodical
                    if (!(amttype == 1)) //fixed
                    {
                        returnValue &= BusinessHelper.logerror(string.Empty, "Amount type should be Fixed", errorData);
                    }
                    break;

                // Categories "1" and "7" share these checks; a fixed amount is accepted only when
                // the credit account is #RD.
                case "1":    //Recurring Deposit Principal 
                case "7":    //Interest as per schedule
                    if (debitAccount.acsuperid != "#ACMASDEPOSITLIABILITIES")
                    {
                        returnValue &= BusinessHelper.logerror(string.Empty, "Debit Account Should be Deposit Account", errorData);
                    }
                    if (amttype == 1) //fixed
                    {
                        if (creditAccount.acactid != "#RD")
                        {
                            returnValue &= BusinessHelper.logerror(string.Empty, "Amount Type should Due", errorData);
                        }
                    }
                    break;


                case "2":   //Loan EMI
                    if (creditAccount.acsuperid != "#ACMASDEPOSITLIABILITIES")
                    {
                        returnValue &= BusinessHelper.logerror(string.Empty, "Credit Account Should be Deposit Account", errorData);
                    }
                    if (creditAccount.acactid != "#RD")
                    {
                        returnValue &= BusinessHelper.logerror(string.Empty, "Credit Account Should be RD Account", errorData);
                    }
                    if (!(amttype == 1))
                    {
                        returnValue &= BusinessHelper.logerror(string.Empty, "Amount type should be Fixed", errorData);
                    }
                    // Applies whenever the credit account is #RD and the debit is a term deposit
                    // of type #FD or #CC, even if the other checks in this case pass.
                    if ((creditAccount.acactid == "#RD") && ((debitAccount.acactid == "#FD") || (debitAccount.acactid == "#CC")))
                    {
                        returnValue &= BusinessHelper.logerror(string.Empty, "Invalid Transaction category,Transaction category shoule be [INTEREST PAYMENT/INTEREST AS PER SHEDULE]", errorData);
                    }
                    break;
                // Categories "3" to "6" share the single rule that the credit account must belong
                // to the loans asset group.
                case "3":
                case "4": //Loan Normal int 
                case "5":    //Loan Overdue int 
                case "6":    //Loan Normal futher
                    if (creditAccount.acsuperid != "#ACMASLOANSASSET")
                    {
                        returnValue &= BusinessHelper.logerror(string.Empty, "Credit Account Should be Loan Account", errorData);
                    }
                    break;


                case "8": //Special Service Charges
                    if (!(amttype == 1)) //fixed
                    {
                        returnValue &= BusinessHelper.logerror(string.Empty, "Amount type should be Fixed", errorData);
                    }
                    if (debitAccount.acsuperid != "#ACMASDEPOSITLIABILITIES")
                    {
                        returnValue &= BusinessHelper.logerror(string.Empty, "Debit account should be Deposit", errorData);
                    }
                    if ((creditAccount.acactid != "#ACTROOM") && (creditAccount.acactid != "#ACTSLOCKER") )
                    {
                        returnValue &= BusinessHelper.logerror(string.Empty, "Credit Account should be Rent related account", errorData);
                    }
                    break;
                case "9": //Death Intruction
                    if (amttype != 0) //Due
                    {
                        returnValue &= BusinessHelper.logerror(string.Empty, "Amount Type should be DUE", errorData);
                    }
                    break;

            }
            return returnValue;
        }

        /// <summary>
        /// Returns true for every input, so in update and delete the outcome rests on validate and
        /// on the post.
        /// </summary>
        private bool validateDelOrModify(StInstMastDS stInstMastDS, Common.ErrorData errorData)
        {
            bool returnValue = true;
            return returnValue;
        }
        //----------------------------------------------
        // Fill the DS with the selected row
        //----------------------------------------------
        public void fillByID(StInstMastDS stInstMastDS, string stInstMastId)
        {
            // Loads the instruction with this id into the given dataset; the caller supplies the
            // dataset, typically before setData on an update.
            StInstMastDB db = new StInstMastDB();
            db.fillByID(stInstMastDS, stInstMastId);
        }

        public void fillExtraTablesByID(StInstMastDS stInstMastDS,string stInstMastId)
        {
            StInstMastDB  db=new StInstMastDB();
            // Fills the remaining related tables for the same instruction id into the caller's
            // dataset.
            db.fillExtraTablesByID(stInstMastDS,stInstMastId);
        }

        public bool updateIsStopFlag(DataRow[] foundStopRows,string stopdt)
        {
            StInstMastDB db = new StInstMastDB();
            // Hands the selected rows and stop date straight to StInstMastDB and returns its
            // result.
            return db.updateIsStopFlag(foundStopRows, stopdt);
        }



        //----------------------------------------------
        // Get the entitytypeproperty for the bank entity type.
        //----------------------------------------------
        public DataSet getentityproperty(string stInstMastId)
        {
            StInstMastDB db = new StInstMastDB();
            // Each query wrapper below creates a new StInstMastDB per call and passes its
            // arguments unchanged.
            return db.getentityproperty(stInstMastId);
        }

        public DataSet getStInstMastListByCondi(string paraCondition)
        {
            // The condition text goes through as given, so quoting values inside it is left to the
            // caller, as closeExistingInstruction does.
            StInstMastDB objDB = new StInstMastDB();
            return objDB.getStInstMastListByCondi(paraCondition);
        }

        public DataSet getStIRefTrackList(string strStIRefMastIdList)
        {
            StInstMastDB objDB = new StInstMastDB();
            return objDB.getStIRefTrackList(strStIRefMastIdList);
        }


        public DataSet getPendingSInstruList(string paraBalCondiString, string paraMastCondiString, string date, string yrStartDt)
        {
            StInstMastDB objDB = new StInstMastDB();
            // Takes a balance condition and a master condition, plus an optional date and the year
            // start date; closeExistingInstruction passes null for the date.
            return objDB.getPendingSInstruList(paraBalCondiString, paraMastCondiString, date, yrStartDt);
        }

        /// <summary>
        /// Counts the rows in the first table of the pending list; a null dataset gives 0 instead
        /// of throwing.
        /// </summary>
        public int getTotPendingSInstrutions(string paraBalCondiString, string paraMastCondiString,string date,string yrStartDt)
        {
            int retValue = 0;
            DataSet dsTemp=getPendingSInstruList(paraBalCondiString, paraMastCondiString,date,yrStartDt);
            if (dsTemp != null)
            {
                retValue = dsTemp.Tables[0].Rows.Count ;
            }
            return retValue;
        }

        public DataSet getStIRefMastByID(string paraStIRefMastID)
        {
            StInstMastDB objDB = new StInstMastDB();
            // Returns the reference master rows for one id; closeExistingInstruction reads the
            // parent and base ids from its first row.
            return objDB.getStIRefMastByID(paraStIRefMastID);
        }

        public DataSet getRefTrackTranListByID(string strStInstMastID)
        {
            StInstMastDB objDB = new StInstMastDB();
            return objDB.getRefTrackTranListByID(strStInstMastID);
        }


        public string getLastStInstMastID(string paraCondiString)
        {
            StInstMastDB objDB = new StInstMastDB();
            // Returns whatever id string the data layer finds for the given condition.
            return objDB.getLastStInstMastID(paraCondiString);
        }

        public DataSet getStandingInstructionRegister(string filterCondiString,string dateCondiString, string orderCondiString)
        {
            StInstMastDB objDB = new StInstMastDB();
            // The register and the pending list below take the same three condition strings and
            // pass them through unchanged.
            return objDB.getStandingInstructionRegister(filterCondiString,dateCondiString,orderCondiString);
        }

        public DataSet getStandingInstructionPendingList(string filterCondiString, string dateCondiString, string orderCondiString)
        {
            StInstMastDB objDB = new StInstMastDB();
            return objDB.getStandingInstructionPendingList(filterCondiString, dateCondiString, orderCondiString);
        }

        /// <summary>
        /// Authorises every listed voucher that has no UCID and whose UN is set and differs from
        /// the current user name. Other rows are left untouched. Returns true once at least one
        /// voucher commits and false when none qualifies. Example: three rows, one with UCID set,
        /// one made by the current user and one by another user, update only the third and return
        /// true.
        /// </summary>
        public bool bulkAuthonticateStandingInstruction(DataSet ds)
        {
            bool retValue = false;

            string txnbillmastiid = null;

            string UserId = Common.Settings.userInfo.userId;
            string UserName = Common.Settings.userInfo.userName;

            // User id and name are read once and their quotes doubled, so every voucher's SQL uses
            // the same escaped values.
            string sqlUserId = (UserId ?? string.Empty).Replace("'", "''");
            string sqlUserName = (UserName ?? string.Empty).Replace("'", "''");

            MidDSCollection mc = new MidDSCollection();
            VoucherMidDS voucherMidDS = mc.getVoucherMidDS();
            StInstruTranTables StInstruTranTable = new StInstruTranTables();
            StInstruTranTable.addStandingInstructionTranTablesToVoucherDS(voucherMidDS);


            foreach (DataRow rows in ds.Tables[0].Rows)
            {
                // A row that already has a UCID is skipped.
                if ((!(rows.IsNull("UCID"))))
                {

                }
                else
                {
                    if (((rows["UN"] != null) && (rows["UN"] != System.DBNull.Value)))
                    {
                        if (rows["UN"].ToString() != UserName)
                        {

                            // The bill id is quote-escaped before being placed in each statement,
                            // as the user values are above.
                            txnbillmastiid = rows["BillMastId"].ToString().Replace("'", "''");

                            string billMastAuth;
                            // BillMast is the only table that also gets the authorising user in
                            // UCID, uID, UC and UN; every statement touches only rows whose T is 0
                            // or -1 and sets T to 0 and edt to the server time.
                            billMastAuth = " Update BillMast set UCID = '" + sqlUserId + "', uID='" + sqlUserId + "', UC = '" + sqlUserName + "', UN ='" + sqlUserName + "', edt = getdate(), T = 0 where BillMastId = '" + txnbillmastiid + "' and (t = 0 OR t = -1)   ";

                            string acrefdetAuth;
                            acrefdetAuth = " Update AcRefDet set T = 0, edt = getdate() where BillMastId = '" + txnbillmastiid + "' and  (t = 0 OR t = -1) ";

                            string voLoanDetAuth;
                            voLoanDetAuth = " Update VoLoanDet set T = 0, edt = getdate() where BillMastId = '" + txnbillmastiid + "' and  (t = 0 OR t = -1) ";

                            string voDepoRefAuth;
                            voDepoRefAuth = " Update VoDepoRef set T = 0, edt = getdate() where BillMastId = '" + txnbillmastiid + "' and (t = 0 OR t = -1) ";

                            string billExtraAuth;
                            billExtraAuth = " Update BillExtra set T = 0, edt = getdate() where BillMastId = '" + txnbillmastiid + "' and (t = 0 OR t = -1) ";

                            string voMastAuth;
                            voMastAuth = " Update VoMast set T = 0, edt = getdate() where BillMastId = '" + txnbillmastiid + "'  and (t = 0 OR t = -1)";

                            string voLnUsedDetAuth;
                            voLnUsedDetAuth = " Update VoLnUsedDet set T = 0, edt = getdate() where BillMastId = '" + txnbillmastiid + "' and (t = 0 OR t = -1) ";

                            string billMastDetAuth;                            
                            billMastDetAuth = " Update BillMastDet set T = 0, edt = getdate() where BillMastId = '" + txnbillmastiid + "' and (t = 0 OR t = -1) ";      

                            string narratoinAuth;
                            narratoinAuth = " Update Narration set T = 0, edt = getdate() where BillMastId = '" + txnbillmastiid + "' and  (t = 0 OR t = -1) ";

                            string voDepodetAuth;
                            voDepodetAuth = " Update VoDepodet set T = 0, edt = getdate() where BillMastId = '" + txnbillmastiid + "' and  (t = 0 OR t = -1) ";

                            string brVoDetAuth;
                            brVoDetAuth = " Update BrVoDet set T = 0, edt = getdate() where BillMastId = '" + txnbillmastiid + "' and  (t = 0 OR t = -1)";

                            string voAssetDetAuth;
                            voAssetDetAuth = " Update VoAssetDet set T = 0, edt = getdate() where BillMastId = '" + txnbillmastiid + "' and  (t = 0 OR t = -1) ";

                            string voucherAuth;
                            voucherAuth = " Update Voucher set T = 0, edt = getdate() where BillMastId = '" + txnbillmastiid + "' and  (t = 0 OR t = -1) ";

                            string voInsuDetAuth;
                            voInsuDetAuth = " Update VoInsuDet set T = 0, edt = getdate() where BillMastId = '" + txnbillmastiid + "' and  (t = 0 OR t = -1) ";

                            string cqTrackAuth;
                            cqTrackAuth = " Update CqTrack set T = 0, edt = getdate() where BillMastId = '" + txnbillmastiid + "' and (t = 0 OR t = -1)";

                            string voAssetExtraAuth;
                            voAssetExtraAuth = " Update VoAssetExtra set T = 0, edt = getdate() where BillMastId = '" + txnbillmastiid + "' and (t = 0 OR t = -1)";

                            string voRentDetAuth;
                            voRentDetAuth = " Update VoRentDet set T = 0, edt = getdate() where BillMastId = '" + txnbillmastiid + "' and (t = 0 OR t = -1)";

                            string pmcDetAuth;
                            pmcDetAuth = " Update PmcDet set T = 0, edt = getdate() where BillMastId = '" + txnbillmastiid + "' and (t = 0 OR t = -1) ";

                            string acRefMastAuth;
                            acRefMastAuth = " Update AcRefMast set T = 0, edt = getdate() where BillMastId = '" + txnbillmastiid + "' and (t = 0 OR t = -1) ";

                            string voShareDetAuth;
                            voShareDetAuth = " Update VoShareDet set T = 0, edt = getdate() where BillMastId = '" + txnbillmastiid + "' and  (t = 0 OR t = -1) ";

                            string dispTrackAuth;
                            dispTrackAuth = " Update DispTrack set T = 0, edt = getdate() where BillMastId = '" + txnbillmastiid + "' and  (t = 0 OR t = -1) ";

                            // A new DataBase is created for each voucher, so no connection or
                            // transaction is shared between vouchers.
                            DataBase db = new DataBase();


                            // Each voucher gets its own connection, and its 21 updates run in one
                            // transaction on it. The connection is disposed in finally whether
                            // or not a statement throws, which rolls back an uncommitted one.
                            try
                            {
                                IDbConnection dbConn = db.GetConnection();
                                try
                                {
                                    IDbTransaction tran = dbConn.BeginTransaction(IsolationLevel.ReadCommitted);
                                    db.ExecuteNonQuery(tran, CommandType.Text, billMastAuth);
                                    db.ExecuteNonQuery(tran, CommandType.Text, acrefdetAuth);
                                    db.ExecuteNonQuery(tran, CommandType.Text, voLoanDetAuth);
                                    db.ExecuteNonQuery(tran, CommandType.Text, voDepoRefAuth);
                                    db.ExecuteNonQuery(tran, CommandType.Text, billExtraAuth);                                   
                                    db.ExecuteNonQuery(tran, CommandType.Text, voMastAuth);
                                    db.ExecuteNonQuery(tran, CommandType.Text, voLnUsedDetAuth);
                                    db.ExecuteNonQuery(tran, CommandType.Text, billMastDetAuth);
                                    db.ExecuteNonQuery(tran, CommandType.Text, narratoinAuth);
                                    db.ExecuteNonQuery(tran, CommandType.Text, voDepodetAuth);
                                    db.ExecuteNonQuery(tran, CommandType.Text, brVoDetAuth);
                                    db.ExecuteNonQuery(tran, CommandType.Text, voAssetDetAuth);
                                    db.ExecuteNonQuery(tran, CommandType.Text, voucherAuth);
                                    db.ExecuteNonQuery(tran, CommandType.Text, voInsuDetAuth);
                                    db.ExecuteNonQuery(tran, CommandType.Text, cqTrackAuth);       
                                    db.ExecuteNonQuery(tran, CommandType.Text, voAssetExtraAuth);
                                    db.ExecuteNonQuery(tran, CommandType.Text, voRentDetAuth);
                                    db.ExecuteNonQuery(tran, CommandType.Text, pmcDetAuth);
                                    db.ExecuteNonQuery(tran, CommandType.Text, acRefMastAuth);
                                    db.ExecuteNonQuery(tran, CommandType.Text, voShareDetAuth);
                                    db.ExecuteNonQuery(tran, CommandType.Text, dispTrackAuth);
                                    // Each voucher commits on its own, so when a later voucher
                                    // fails the earlier ones stay authorised.
                                    tran.Commit();
                                }

                                finally
                                {
                                    if (dbConn != null) dbConn.Dispose();
                                }
                                // Set only after a commit; once true it stays true for the rest of
                                // the loop.
                                retValue = true;
                            }

                            catch (Exception Ex)
                            {
                                // The rethrown exception carries only the original message, so any
                                // later vouchers in the list are not processed.
                                throw new Exception(Ex.Message);
                            }

                        }
                    }
                }
            }
            return retValue;
        }

    }
}
