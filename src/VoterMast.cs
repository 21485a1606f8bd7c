/*
 * Stores records through VoterMastDB and checks whether a party meets a set of thresholds: term
 * deposit and loan totals, a savings balance floor, transaction counts per period, and meeting
 * attendance. insert, update and delete follow the setData, validate, VoterMastDB.post sequence,
 * while postAnyWay and updateVoterList bypass it. getSBLedger and getCALedger return transaction
 * rows with a running Balance column, which isSBMinBalMaintained and the transaction-count checks
 * then inspect. getThareekuByInterwal builds the start/end periods that isMinTranMaintained walks.
 * The amount helpers sum a BAL column and add jointly held accounts only when the party's own
 * total falls short.
 */
using System;
using System.Data;
using Mid.DAL;
using Mid.DS;
using Common;
using Common.Model;
using BusinessRules;
using DataAccess;

namespace Mid
{
    public class VoterMast
    {
        /// <summary>
        /// Holds the outcome of the latest insert or update on this instance. Each of those calls
        /// overwrites it.
        /// </summary>
        bool isValidated;

        public bool insert(VoterMastDS voterMastDS, ErrorData errorData)
        {
            setData(voterMastDS, EntryEnum.New);
            this.isValidated = validate(voterMastDS, errorData, EntryEnum.New);
            if (this.isValidated)
            {
                VoterMastDB voterMastDB = new VoterMastDB();
                this.isValidated = voterMastDB.post(voterMastDS, EntryEnum.New);
            }

            return isValidated;
        }

        public bool update(VoterMastDS voterMastDS, ErrorData errorData)
        {
            setData(voterMastDS, EntryEnum.New);
            this.isValidated = validate(voterMastDS, errorData, EntryEnum.Edit);
            if (this.isValidated)
            {
                VoterMastDB voterMastDB = new VoterMastDB();
                this.isValidated = voterMastDB.post(voterMastDS, EntryEnum.Edit);
            }

            return isValidated;
        }

        public bool updateVoterList(DataSet tempVoterListDs)
        {

            VoterMastDB voterMastDB = new VoterMastDB();
            // Passes the whole dataset to VoterMastDB.updateVoterList with no setData or validate
            // step.
            return voterMastDB.updateVoterList(tempVoterListDs);

        }

        public bool delete(VoterMastDS voterMastDS, ErrorData errorData)
        {
            try
            {

                // Marks the VoterMast row, keyed by VoterMastId, for deletion. Any exception from
                // marking or posting becomes false, with nothing logged to errorData.
                BusinessHelper.FillDeleteFlag(voterMastDS, "VoterMast", "VoterMastId");

                VoterMastDB voterMastDB = new VoterMastDB();
                return voterMastDB.post(voterMastDS, EntryEnum.Delete);
            }

            catch
            {
                return false;
            }
        }

        public bool postAnyWay(VoterMastDS voterMastDS, EntryEnum entry)
        {
            try
            {
                // Posts directly through DataBase, skipping validation. It returns true unless an
                // exception is thrown.
                DataBase dataBase = new DataBase();
                dataBase.postanyway(voterMastDS, entry);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void setData(VoterMastDS voterMastDS, EntryEnum entry)
        {
        }

        private bool validate(VoterMastDS voterMastDS, ErrorData errorData, EntryEnum entry)
        {
            bool isValidated = true;

            return isValidated;
        }

        public void fillByID(VoterMastDS voterMastDS, string voterMastId)
        {
            VoterMastDB voterMastDB = new VoterMastDB();
            voterMastDB.fillByID(voterMastDS, voterMastId);
        }

        public DataSet getentityproperty(string voterMastId)
        {
            VoterMastDB voterMastDB = new VoterMastDB();
            return voterMastDB.getentityproperty(voterMastId);
        }

        public DataSet getVoterMastListByCondi(string filterCondiString)
        {
            VoterMastDB voterMastDB = new VoterMastDB();
            return voterMastDB.getVoterMastListByCondi(filterCondiString);
        }

        public decimal getTotTermDpAmount(string partyMastId, string balDate, string strTermDpAcmastIDList, decimal requiredTermAmt, string yrStartDt)
        {
            // An empty id list means there are no deposit accounts to sum, so zero is returned
            // without touching the database.
            if (string.IsNullOrEmpty(strTermDpAcmastIDList)) return decimal.Zero;
            VoterMastDB voterMastDB = new VoterMastDB();

            //--> get fd list and total Amount 
            DataSet fdListDs = voterMastDB.getTermDpList(partyMastId, balDate, strTermDpAcmastIDList, yrStartDt);
            // Compute returns DBNull when the list has no rows, and that is mapped to 0.
            Object objBal = fdListDs.Tables[0].Compute("SUM(BAL)", null);
            decimal fdTotBal = (objBal == DBNull.Value) ? 0 : decimal.Parse(objBal.ToString());

            //--> Still fd total amount is less than required amount find joint fd list and add amount
            if (fdTotBal < requiredTermAmt)
            {
                // Joint deposits are fetched only when the party's own total falls short. A party
                // who already meets the requirement is judged on own deposits alone.
                DataSet jtfdListDs = voterMastDB.getJointTermDpList(partyMastId, balDate, strTermDpAcmastIDList, yrStartDt);
                objBal = jtfdListDs.Tables[0].Compute("SUM(BAL)", null);
                fdTotBal += (objBal == DBNull.Value) ? 0 : decimal.Parse(objBal.ToString());
            }
            // Example: own deposits of 5000 against a required 8000 fall short, and joint deposits
            // of 4000 bring the total to 9000. If an own deposit of 2000 is pledged and the
            // deduction applies, the result is 7000, which is returned as is even though it is
            // below the requirement. Pledges are subtracted only once the requirement is reached.
            if (fdTotBal >= requiredTermAmt)
            {

                ConfigMast confiMast = new ConfigMast();
                // Any value other than 2 for this configuration id turns the pledge deduction on.
                int isExcludeFDPledgeFromDep = (int)confiMast.getConfigNByID("#CM655");
                if (isExcludeFDPledgeFromDep != 2)
                {
                    DataSet pledgedDPListDs = voterMastDB.getPledgedLnList(partyMastId, balDate, strTermDpAcmastIDList, yrStartDt);
                    DataRow[] rows;
                    foreach (DataRow dr in fdListDs.Tables[0].Rows)
                    {
                        // Only own deposits are matched: an AcmastId equal to a DpAcSubId in the
                        // pledged list counts as pledged. Its whole Bal is subtracted once,
                        // however many pledge rows match.
                        rows = pledgedDPListDs.Tables[0].Select("DpAcSubId ='" + dr["AcmastId"] + "'");
                        if (rows.Length > 0)
                        {
                            fdTotBal -= decimal.Parse(dr["Bal"].ToString());
                        }
                    }

                }
            }

            return fdTotBal;
        }

        public decimal getPreviousTermDpTotAmount(string partyMastId, string fDate, string tDate, string strTermDpAcmastIDList, string yrStartDt)
        {
            // With no deposit account ids there is nothing to total, so zero is returned without
            // touching the database.
            if (string.IsNullOrEmpty(strTermDpAcmastIDList)) return decimal.Zero;
            VoterMastDB voterMastDB = new VoterMastDB();

            //--> get fd list and total Amount as on from date
            return voterMastDB.getPreviousTermDpTotAmount(partyMastId, fDate, tDate, strTermDpAcmastIDList, yrStartDt);
            
        }



        public bool isSBMinBalMaintained(DataSet sbLedgerDs, decimal minSbTranAmount)
        {
            // A missing or empty ledger counts as not maintained. This is why getSBLedger adds an
            // opening row when the range has no transactions.
            if (sbLedgerDs == null || sbLedgerDs.Tables[0].Rows.Count == 0)
            {
                return false;
            }
            // Any single running balance below the minimum fails the check. For example, balances
            // of 600, 450 and 700 against a minimum of 500 fail because of the 450.
            if (sbLedgerDs.Tables[0].Select("Balance <" + minSbTranAmount).Length > 0)
            {
                return false;
            }

            return true;

        }

        public bool isTotTranMaintained(DataSet dpLedgerDs, int dpTotTrns)
        {
            bool istotTranMaintained = false;
            if (dpLedgerDs == null || dpLedgerDs.Tables[0].Rows.Count == 0)
            {
                istotTranMaintained = false;
            }
            else
            {
                // Compares the ledger's total row count with the required count. An empty ledger
                // was already treated as false above, even when the required count is 0.
                if (dpLedgerDs.Tables[0].Select().Length >= dpTotTrns)
                {
                    istotTranMaintained = true;

                }
                else
                {
                    istotTranMaintained = false;
                }
            }

            return istotTranMaintained;

        }

        public bool isMinTranMaintained(DataSet dpLedgerDs, DataSet thareekuDs, int dpTotTrns)
        {
            bool istotTranMaintained = false;
            if (dpLedgerDs == null || dpLedgerDs.Tables[0].Rows.Count == 0)
            {
                istotTranMaintained = false;
            }
            else
            {
                // Every period must reach the count: the loop stops at the first short period and
                // leaves false. If the period list has no rows, the initial false is returned.
                foreach (DataRow dr in thareekuDs.Tables[0].Rows)
                {
                    // The period bounds are inclusive and are compared against the ledger's Dt
                    // column.
                    if (dpLedgerDs.Tables[0].Select("Dt>='" + dr["StartDt"] + "' AND Dt <='" + dr["EndDt"] + "'").Length >= dpTotTrns)
                    {
                        istotTranMaintained = true;
                    }
                    else
                    {
                        istotTranMaintained = false;
                        break;
                    }
                }


            }

            return istotTranMaintained;

        }

        public bool isMinAttandanceMaintained(string strPartyMastId, int MinAttandance, string strAttandanceFromDt, string StrAttandanceToDt, Object objAcOpenDt)
        {
            bool isminAttandanceMaintaind = false;
            VoterMastDB voterMastDB = new VoterMastDB();

            // Counts attendance between the two dates, and reaching MinAttandance passes.
            int count = voterMastDB.getGbMeetingAttandanceCount(strPartyMastId, strAttandanceFromDt, StrAttandanceToDt);

            if (count >= MinAttandance)
            {
                isminAttandanceMaintaind = true;
            }
            // Accounts opened within the last 3 years need attandance in at least 2 meetings.
            if (Common.Settings.companyInfo.aiscustomerID=="64" && objAcOpenDt != null && objAcOpenDt != DBNull.Value)
            {
                string strAcDate = Common.Utility.CleanDate(objAcOpenDt.ToString());
                DateTime dtAcOpenDt = DateTime.Parse(strAcDate);
                // The age is measured from the open date to StrAttandanceToDt against 1095 days
                // (365*3), so leap days are not added. This branch can turn a failure into a pass
                // but never the reverse.
                if(DateTime.Parse(StrAttandanceToDt).Subtract(dtAcOpenDt).Days < 365*3 && count >= 2)
                {
                    isminAttandanceMaintaind = true;
                }
            }
            return isminAttandanceMaintaind;
        }

        public DataSet getSBLedger(string strPartyMastId, string fromDate, string toDate, string strLocID)
        {
            DataSet sbLedgerDs=null;
            VoterMastDB voterMastDB = new VoterMastDB();

            //--> get sb accountmast id 
            sbLedgerDs = voterMastDB.getSBAcList(strPartyMastId);
            // Own savings accounts are tried first; joint ones are fetched only when the party has
            // none.
            if (sbLedgerDs == null || sbLedgerDs.Tables[0].Rows.Count == 0)
            {
                sbLedgerDs = voterMastDB.getJointSBAcList(strPartyMastId);
            }

            if (sbLedgerDs != null && sbLedgerDs.Tables[0].Rows.Count != 0)
            {

                // Only the first listed account is used, even if the party holds several.
                string parentac = sbLedgerDs.Tables[0].Rows[0]["AcParentID"].ToString();
                string subac = sbLedgerDs.Tables[0].Rows[0]["AcMastId"].ToString();
                //--> get opening
                SubAccount subAccount = new SubAccount();
                // The sub-account's opening balance as of fromDate is the seed for the running
                // balance.
                decimal opening = subAccount.getAcSubOpbal(subac, parentac, fromDate, "#ALL", "#ALL");

                //--> get sb transaction details
                sbLedgerDs = voterMastDB.getDPTransaction(parentac, subac, fromDate, toDate, strLocID);




                // Adds the Balance and DrCr columns that runningBal fills. By this point the local
                // holds the transaction set, not the account list.
                BusinessHelper.createColumn(sbLedgerDs, "Balance", "DECIMAL");
                BusinessHelper.createColumn(sbLedgerDs, "DrCr", "STRING");



                // When the range has no transactions, one row dated the day before fromDate
                // carries the opening balance. isSBMinBalMaintained then checks that balance
                // instead of failing on an empty ledger.
                if (sbLedgerDs.Tables[0].Rows.Count == 0)
                {
                    DataRow drSBLedger = sbLedgerDs.Tables[0].NewRow();
                    drSBLedger["Dt"] = DateTime.Parse(fromDate).AddDays(-1);
                    drSBLedger["Balance"] = opening;
                    sbLedgerDs.Tables[0].Rows.Add(drSBLedger);
                }
                else
                {
                    UDF udf = new UDF();
                    udf.runningBal(sbLedgerDs, "Balance", "DrCr", opening);
                }
            }

            // When no account is found, the null or empty account lookup is returned rather than a
            // ledger.
            return sbLedgerDs;
        }

        public DataSet getCALedger(string strPartyMastId, string fromDate, string toDate, string strLocID)
        {
            DataSet caLedgerDs = null;
            VoterMastDB voterMastDB = new VoterMastDB();

            //--> get ca accountmast id 
            caLedgerDs = voterMastDB.getCAAcList(strPartyMastId);


            // Unlike getSBLedger, there is no joint-account fallback and no opening row, so a
            // range with no transactions yields an empty ledger.
            if (caLedgerDs != null && caLedgerDs.Tables[0].Rows.Count != 0)
            {

                string parentac = caLedgerDs.Tables[0].Rows[0]["AcParentID"].ToString();
                string subac = caLedgerDs.Tables[0].Rows[0]["AcMastId"].ToString();
                //--> get opening
                SubAccount subAccount = new SubAccount();
                decimal opening = subAccount.getAcSubOpbal(subac, parentac, fromDate, "#ALL", "#ALL");

                //--> get ca transaction details
                caLedgerDs = voterMastDB.getDPTransaction(parentac, subac, fromDate, toDate, strLocID);




                BusinessHelper.createColumn(caLedgerDs, "Balance", "DECIMAL");
                BusinessHelper.createColumn(caLedgerDs, "DrCr", "STRING");

                UDF udf = new UDF();
                udf.runningBal(caLedgerDs, "Balance", "DrCr", opening);

            }

            return caLedgerDs;
        }

        public decimal getTotLnIntRcvdAmount(string strPartyMastId, string fdt, string tdt)
        {
            VoterMastDB voterMastDB = new VoterMastDB();
            return voterMastDB.getTotLnIntRcvdAmount(strPartyMastId, fdt, tdt);
        }

        public decimal getTotLnDrAmount(string strPartyMastId, string fdt, string tdt)
        {
            VoterMastDB voterMastDB = new VoterMastDB();
            return voterMastDB.getTotLnDrAmount(strPartyMastId, fdt, tdt);
        }

        public DataSet getLoanList(string partyMastID, string statusDate, string strExtraFilterExpr, string strLocID, string yrStartDt, string bookBeginDT)
        {
            Loan.LoanMast loanMast = new Loan.LoanMast();
            // Single quotes in the party id are doubled, and a null id becomes a comparison with
            // an empty string. strExtraFilterExpr is appended with AND exactly as given.
            string strcondi = "LoanViewAll.PartyMastId ='" + (partyMastID == null ? null : partyMastID.Replace("'", "''")) + "'";
            if (strExtraFilterExpr != null)
            {
                strcondi += " AND " + strExtraFilterExpr;
            }

            DataSet loanMastListDs = loanMast.getLoanMastStatusByCondi(strcondi, "#ALL", statusDate, null, yrStartDt);
            Loan.LnStatusConfig lnStatusConfig = new Loan.LnStatusConfig();
            // Loan status is filled up to statusDate into the returned dataset, without processing
            // interest or other charges.
            lnStatusConfig.processInterest = false;
            lnStatusConfig.lnStatusUpToDate = statusDate;
            lnStatusConfig.lnIntUpToDate = statusDate;
            lnStatusConfig.processOtherCharges = false;
            Loan.LnStatus ln = new Loan.LnStatus();
            ln.fillLoanStatus(loanMastListDs, lnStatusConfig, strLocID, bookBeginDT);
            return loanMastListDs;


        }




        public DataSet getThareekuByInterwal(string firstDate, string lastDate, int interwalprd, int interwalprdtype)
        {
            // Splits firstDate to lastDate into back-to-back periods of interwalprd days (type 1),
            // months (type 2) or years (type 3), each ending the day before the next one starts.
            // The last period is cut at lastDate. Example: days 1 to 10 in 3-day periods give 1-3,
            // 4-6, 7-9 and 10-10.
            DateTime astartDt = DateTime.Parse(firstDate.ToString());
            DateTime aendDt = DateTime.Parse(lastDate.ToString());
            var rfd = new DataSet();
            var rfdTable = new DataTable("thareeku");
            rfdTable.Columns.Add("STARTDT", typeof(DateTime));
            rfdTable.Columns.Add("ENDDT", typeof(DateTime));
            rfd.Tables.Add(rfdTable);

            // retDate starts at lastDate, so an unknown period type produces one row covering the
            // whole range and then ends the loop.
            DateTime retDate = aendDt;

            while (astartDt <= aendDt)
            {
                var row = rfdTable.NewRow();
                row["STARTDT"] = Utility.CleanDate(astartDt.ToString());
                switch (interwalprdtype)
                {
                    case 1:
                        retDate = astartDt.AddDays(interwalprd);
                        retDate = retDate.AddDays(-1);
                        break;
                    case 2:
                        retDate = astartDt.AddMonths(interwalprd);
                        retDate = retDate.AddDays(-1);
                        break;
                    case 3:
                        retDate = astartDt.AddYears(interwalprd);
                        retDate = retDate.AddDays(-1);
                        break;
                }

                row["ENDDT"] = Utility.CleanDate(retDate.ToString());

                astartDt = retDate.AddDays(1);
                // The final period is clamped to lastDate when the step would go past it.
                if (astartDt > aendDt)
                {
                    row["ENDDT"] = Utility.CleanDate(lastDate.ToString());
                }

                rfdTable.Rows.Add(row);
                
            }

            return rfd;
        }

        public DataSet getVoterMemberList(string filterExprCondi, string baldate, string yrStartDt)
        {
            // The balance date is normalised through CleanDate before the query.
            baldate = Utility.CleanDate(baldate);
            VoterMastDB voterMastDB = new VoterMastDB();
            return voterMastDB.getVoterMemberList(filterExprCondi, baldate, yrStartDt);
        }

        public bool isLnOpBalFound(string partymastId, string fromdate, string todate, string yrStartDt)
        {
            VoterMastDB voterMastDB = new VoterMastDB();
            return voterMastDB.isLnOpBalFound( partymastId,  fromdate,  todate,  yrStartDt);

        }

        public DataSet getProcessedVoterList(string votermastId)
        {
            VoterMastDB voterMastDB = new VoterMastDB();
            return voterMastDB.getProcessedVoterList(votermastId);
        }

        public decimal getTotLoanAmount(string partyMastId, string strFromDate, string strLoanAcmastIDList, decimal requiredLoanAmt, string yrStartDt, string strToDate)
        {
            // An empty loan id list returns zero without a database call.
            if (string.IsNullOrEmpty(strLoanAcmastIDList)) return decimal.Zero;
            VoterMastDB voterMastDB = new VoterMastDB();

            //--> get loan list and total Amount 
            DataSet loanListDs = voterMastDB.getLoanList(partyMastId, strFromDate, strLoanAcmastIDList, yrStartDt, strToDate);
            Object objBal = loanListDs.Tables[0].Compute("SUM(BAL)", null);
            decimal loanTotBal = (objBal == DBNull.Value) ? 0 : decimal.Parse(objBal.ToString());

            //--> Still loan total amount is less than required amount find joint loan list and add amount
            if (loanTotBal < requiredLoanAmt)
            {
                // The joint lookup takes only the to date, while the own lookup also takes the
                // from date. No pledge deduction applies to loans.
                DataSet jtloanListDs = voterMastDB.getJointLoanList(partyMastId, strToDate, strLoanAcmastIDList, yrStartDt);
                objBal = jtloanListDs.Tables[0].Compute("SUM(BAL)", null);
                loanTotBal += (objBal == DBNull.Value) ? 0 : decimal.Parse(objBal.ToString());
            }


            return loanTotBal;
        }
    }


}
