/*
 * Reads and writes voter-list records and gathers per-party account figures such as balances, loan
 * amounts, interest and meeting attendance. Each method creates its own DataBase helper, opens
 * connections in using blocks, builds SQL text by joining its string arguments into the statement,
 * and returns a DataSet, a number or a flag. The class has no fields, so no state carries from one
 * call to the next. The two writers, post and updateVoterList, do all their work inside one
 * ReadCommitted transaction and commit only after every step has returned. Two methods reach
 * further: isLnOpBalFound falls back on getTotLnDrAmount, and getPreviousTermDpTotAmount runs a
 * second pass over joint-member accounts when its first total is zero.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DataAccess;
using Mid.DS;
using Common;

namespace Mid.DAL
{
    /// <summary>
    /// Has no fields, so one instance can serve any number of calls in any order.
    /// </summary>
    class VoterMastDB
    {
        #region Insert/Update

        /// <summary>
        /// Saves the changes in voterMastDS to VoterMast, keyed on VoterMastId, and returns true
        /// once they are committed. It never returns false: any failure is thrown to the caller
        /// instead.
        /// </summary>
        public bool post(VoterMastDS voterMastDS, EntryEnum entry)
        {
            DataBase dataBase = new DataBase();
            IDbTransaction dbTransaction = null;

            try
            {
                using (IDbConnection currConn = dataBase.GetConnection())
                {
                    // The later helper calls receive only dbTransaction, which carries this
                    // connection, so the transaction must be started before any of them runs.
                    dbTransaction = currConn.BeginTransaction(IsolationLevel.ReadCommitted);

                    // Runs first and is the only step not handed the transaction. The three calls
                    // after it all work on the same data set, table name and key column.
                    dataBase.prepareDsForUpdation(voterMastDS, "VoterMast", entry);

                    // Tracking, writing and the HO update all share dbTransaction, so their work
                    // commits together or not at all.
                    dataBase.TrackUpdate((DataSet)voterMastDS, entry, dbTransaction, "VoterMast", "VoterMastId");

                    dataBase.UpdateDataset((DataSet)voterMastDS, entry, dbTransaction, "VoterMast", "VoterMastId");
                    dataBase.UpdateDataForHO((DataSet)voterMastDS, entry, dbTransaction, "VoterMast", "VoterMastId");

                    // Reached only when every helper call above has returned without throwing.
                    dbTransaction.Commit();

                    return true;
                }
            }
            catch (Exception exception)
            {
                // Passes the failure on; Commit was never reached, and the finally block still
                // disposes the transaction.
                throw exception;
            }
            finally
            {
                // dbTransaction is still null if GetConnection or BeginTransaction threw, which is
                // why it is checked before Dispose.
                if (dbTransaction != null)
                    dbTransaction.Dispose();
            }
        }
        #endregion

        #region Fill

        /// <summary>
        /// Loads the rows whose VoterMastId equals voterMastId into the caller's data set. The
        /// connection closes when the using block ends, so the filled data set is disconnected.
        /// </summary>
        public void  fillByID(VoterMastDS voterMastDS, string  voterMastId)
        {
            DataBase dataBase = new DataBase();

            using (IDbConnection currConn = dataBase.GetConnection())
            {
                dataBase.FillDatasetByID((DataSet)voterMastDS, currConn, "VoterMastId", voterMastId);
            }
        }

        /// <summary>
        /// Writes each row's EligibleType back to VoterDet, matched on VoterDetId, and stamps every
        /// updated row with the same EDT. It reads only Tables[0], so the data set must hold at
        /// least one table. An empty table commits no updates and still returns true.
        /// </summary>
        public bool updateVoterList(DataSet tempVoterListDs)
        {
            DataBase dataBase = new DataBase();
            IDbTransaction dbTransaction = null;


            string updateQry = string.Empty;
            try
            {
                using (IDbConnection currConn = dataBase.GetConnection())
                {
                    dbTransaction = currConn.BeginTransaction(IsolationLevel.ReadCommitted);
                    // The timestamp comes from the helper once, before the loop, so all rows
                    // changed in this call share one EDT value.
                    DateTime dtEntry = dataBase.GetEntrydt();
                    // The cleaned text is placed between quotes in each UPDATE, so it must be in a
                    // form the database accepts as a date.
                    string dtTransaction = Utility.CleanDateTime(dtEntry.ToString());
                    
                    foreach (DataRow dr in tempVoterListDs.Tables[0].Rows)
                    {
                        // EligibleType goes in unquoted, so it must be numeric text, while
                        // VoterDetId is quoted. Example: a row with EligibleType 1 and VoterDetId
                        // V01 gives Update VoterDet Set EligibleType = 1, EDT ='<stamp>' WHERE
                        // VoterDetId ='V01'.
                        updateQry = "Update VoterDet Set EligibleType = " + dr["EligibleType"] + ", EDT ='" + dtTransaction + "' WHERE VoterDetId ='" + dr["VoterDetId"] + "'";
                        // Every statement runs on the one transaction, so a failure on any row
                        // leaves all earlier rows uncommitted.
                        dataBase.ExecuteNonQuery(dbTransaction, CommandType.Text, updateQry);                        
                    }
                    dbTransaction.Commit();
                    return true;
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                if (dbTransaction != null)
                    dbTransaction.Dispose();
            }
        }

        /// <summary>
        /// Returns every VoterMast column for one id. Settings.dbNoLockString goes right after the
        /// table name, as it does in most queries here.
        /// </summary>
        public DataSet getentityproperty(string voterMastId)
        {
            string sqlCommand = "SELECT VoterMast.* FROM VoterMast " + Settings.dbNoLockString
                                + " WHERE VoterMast.VoterMastId='" + voterMastId + "'";
            DataSet returnDs;

            DataBase dataBase = new DataBase();
            using (IDbConnection currConn = dataBase.GetConnection())
            {
                returnDs = dataBase.ExecuteDataset(currConn, CommandType.Text, sqlCommand);
                return returnDs;
            }
        }

        /// <summary>
        /// filterCondiString follows a fixed AND, so it must be a complete, non-empty SQL
        /// condition. Rows come back newest first by TNO, limited to R = 0.
        /// </summary>
        public DataSet getVoterMastListByCondi(string filterCondiString)
        {
            string sqlCommand = "SELECT VoterMast.VoterMastId, VoterMast.Dt FROM VoterMast " 
                                + Settings.dbNoLockString
                                + " WHERE VoterMast.R = 0 AND "
                                + filterCondiString
                                + " ORDER BY VoterMast.TNO DESC ";
            DataSet returnDs;

            DataBase dataBase = new DataBase();
            using (IDbConnection currConn = dataBase.GetConnection())
            {
                returnDs = dataBase.ExecuteDataset(currConn, CommandType.Text, sqlCommand);
                return returnDs;
            }
        }

        /// <summary>
        /// Returns one row per account of the party with R = 0 and T = 0 whose parent is in
        /// strTermDpAcmastIDList. BAL is the SubAcClBal result for balDate and yrStartDt, or 0 when
        /// that is NULL. The list is spliced into IN( ) unchanged, so it must already be valid SQL
        /// list text.
        /// </summary>
        public DataSet getTermDpList(string partyMastId
                                        ,string balDate
                                        ,string strTermDpAcmastIDList
                                        ,string yrStartDt)
        {
            string sqlCommand ="SELECT Acmast.AcmastId, "
                                + " ISNULL(" + Settings.dbFuncPfix 
                                + "SubAcClBal(Acmast.AcmastId,Acmast.AcParentId,'" + balDate + "','" + yrStartDt + "'  ";
            sqlCommand += ",'#ALL','#ALL'),0) AS BAL"
                            + " FROM Acmast " + Settings.dbNoLockString
                            + " WHERE Acmast.R = 0 AND Acmast.T =0 AND PartymastId ='" + partyMastId + "'"
                            + " AND Acmast.AcParentId IN(" + strTermDpAcmastIDList + ")";

            DataSet returnDs;

            DataBase dataBase = new DataBase();
            using (IDbConnection currConn = dataBase.GetConnection())
            {
                returnDs = dataBase.ExecuteDataset(currConn, CommandType.Text, sqlCommand);
                return returnDs;
            }
        }

        /// <summary>
        /// Combines two row sets with UNION ALL. The first gives each account's SubAcClBal as of
        /// strFromDate, negated. The second gives LOAN.SancAmt for loans sanctioned from
        /// strFromDate to strToDate, both ends included. Duplicates are kept, so an account with
        /// both a balance and an in-range sanction appears twice. Example: a function result of
        /// -500 becomes a BAL of 500, a sanction of 1000 adds a second row, and a caller summing
        /// BAL gets 1500.
        /// </summary>
        public DataSet getLoanList(string partyMastId
                                        , string strFromDate
                                        , string strLoanAcmastIDList
                                        , string yrStartDt, string strToDate)
        {
            string sqlCommand = "SELECT Acmast.AcmastId, "
                                + " ISNULL(" + Settings.dbFuncPfix
                                + "SubAcClBal(Acmast.AcmastId,Acmast.AcParentId,'" + strFromDate + "','" + yrStartDt + "',";
            // The negation sits inside ISNULL, so a NULL result still comes out as 0 rather than
            // NULL.
            sqlCommand += "'#ALL','#ALL')*-1,0) AS BAL"
                            + " FROM Acmast " + Settings.dbNoLockString
                            + " WHERE Acmast.R = 0 AND Acmast.T =0 AND PartymastId ='" + partyMastId + "'"
                            + " AND Acmast.AcParentId IN(" + strLoanAcmastIDList + ")"

                            + " UNION ALL " 

                            + " SELECT  Acmast.AcmastId, "
                                + " LOAN.SancAmt AS BAL" 
                            + " FROM Acmast " + Settings.dbNoLockString
                            + " INNER JOIN LOAN " + Settings.dbNoLockString
                            + " ON ACMAST.ACMASTID = LOAN.ACMASTID "
                            + " WHERE Acmast.R = 0 AND Acmast.T =0 AND PartymastId ='" + partyMastId + "'"
                            + " AND Acmast.AcParentId IN(" + strLoanAcmastIDList + ")"
                            + " AND LOAN.SancDt >='" + strFromDate + "' and Loan.SancDt<='" + strToDate + "'";


            DataSet returnDs;

            DataBase dataBase = new DataBase();
            using (IDbConnection currConn = dataBase.GetConnection())
            {
                returnDs = dataBase.ExecuteDataset(currConn, CommandType.Text, sqlCommand);
                return returnDs;
            }
        }

        /// <summary>
        /// Lists the AcMem rows where partyMastId is a member of an account whose AcSub row belongs
        /// to a different party. Only open sub-accounts (IsClosed = 0) under the listed parents are
        /// included. BAL is negated the same way as in getLoanList.
        /// </summary>
        public DataSet getJointLoanList(string partyMastId
                                        , string balDate
                                        , string strLnAcmastIDList
                                        , string yrStartDt)
        {
            string sqlCommand = "SELECT AcMem.AcMemId,AcMem.AcmastId,AcMem.PartyMastID, "
                                + " ISNULL(" + Settings.dbFuncPfix
                                + "SubAcClBal(AcSub.AcmastId,AcSub.AcParentId,'" + balDate + "','" + yrStartDt + "',";
            sqlCommand += "'#ALL','#ALL')*-1,0) AS BAL"
                            + " FROM AcMem " + Settings.dbNoLockString
                            + " INNER JOIN  AcSub " + Settings.dbNoLockString
                            + " ON AcMem.AcmastId = AcSub.AcMastId AND "
                            + "AcSub.PartyMastId <> AcMem.PartyMastId " 
                            + " WHERE AcMem.R = 0 AND AcMem.T = 0 "
                            + " AND AcSub.IsClosed = 0 AND AcMem.PartyMastId ='" + partyMastId + "'"
                            + " AND AcSub.AcParentId IN(" + strLnAcmastIDList + ")";

            DataSet returnDs;

            DataBase dataBase = new DataBase();
            using (IDbConnection currConn = dataBase.GetConnection())
            {
                returnDs = dataBase.ExecuteDataset(currConn, CommandType.Text, sqlCommand);
                return returnDs;
            }
        }

        /// <summary>
        /// Method used to get previous Term DP opgining amount from 1st Jan this year to votemast fdate
        /// </summary>
        /// <param name="partyMastId"></param>
        /// <param name="fDate"></param>
        /// <param name="strTermDpAcmastIDList"></param>
        /// <returns></returns>
        public decimal getPreviousTermDpTotAmount(string partyMastId
                                        , string fDate
                                        , string tDate
                                        , string strTermDpAcmastIDList
                                        , string yrStartDt)
        {
            //sub a/c list of takenover party master DP a/c's sub a/c's
            string sqlCommand = "SELECT ISNULL(" + Settings.dbFuncPfix
                                + "SubAcOpBal(Acmast.AcmastId,Acmast.AcParentId,'" + fDate + "','" + yrStartDt + "'  ";            
                // This first pass sums the party's own accounts: SubAcOpBal as of fDate for each R
                // = 0, T = 0 account under the listed parents, with NULL turned into 0.
                sqlCommand += ",'#ALL','#ALL'),0) AS BAL"
                            + " FROM Acmast " + Settings.dbNoLockString
                            + " WHERE Acmast.R = 0 AND Acmast.T =0 AND PartymastId ='" + partyMastId + "'"
                            + " AND Acmast.AcParentId IN(" + strTermDpAcmastIDList + ")";
            
            //Get direct receipt from the transaction wef 06/11/2013             
            string strSqlDirectRcpt = "SELECT SUM(Cr) AS TOTCR FROM AcSubSum "
                                    + " INNER JOIN AcSub "
                                    + " ON AcSubSum.AcSubId = AcSub.AcMastId "
                                    + " WHERE AcSubSum.AcmastId IN(" + strTermDpAcmastIDList + ")"
                                    + " AND AcSub.PartyMastid ='" + partyMastId + "'"
                                    + " AND AcSubSum.Dt >='" + fDate + "'"
                                    + " AND AcSubSum.Dt <='" + tDate + "'";

             DataSet returnDs;
            object objTotDirectRcpt;
            decimal totDirectRcpt;

            DataBase dataBase = new DataBase();
            using (IDbConnection currConn = dataBase.GetConnection())
            {
                // Both queries run on one connection. The second sums Cr in AcSubSum for the
                // party's sub-accounts dated fDate to tDate, both ends included.
                returnDs = dataBase.ExecuteDataset(currConn, CommandType.Text, sqlCommand);

                // SUM over no matching rows gives NULL, so the code below treats both null and
                // DBNull as 0.
                objTotDirectRcpt = dataBase.ExecuteScalar(currConn, CommandType.Text, strSqlDirectRcpt);
            }

            object balSum;
            decimal totDPOpBal;

            // COMPUTE VoucherTransSum of the Opening Balance here
            balSum = returnDs.Tables[0].Compute("SUM(BAL)", null);
            // DataTable.Compute returns DBNull when there are no rows, which is mapped to 0.
            // Example: BAL rows of 200 and 300 plus receipts of 150 give a total of 650.
            totDPOpBal = (balSum == DBNull.Value) ? 0 : decimal.Parse(balSum.ToString());
            totDPOpBal += (objTotDirectRcpt == null || objTotDirectRcpt == DBNull.Value) ? 0 : decimal.Parse(objTotDirectRcpt.ToString());            

            // The joint-account pass runs only when the own-account total is exactly zero; any
            // nonzero total, even a negative one, skips it. The pass replaces the first total
            // rather than adding to it.
            if (totDPOpBal == 0)
            {
                //Check in joint share account wef 06/11/2013
                sqlCommand = "SELECT AcMem.AcMemId,AcMem.AcmastId,AcMem.PartyMastID, "
                                   + " ISNULL(" + Settings.dbFuncPfix
                                   + "SubAcOpBal(AcSub.AcmastId,AcSub.AcParentId,'" + fDate + "','" + yrStartDt + "',";
                // Same opening-balance call, but applied to accounts where the party is an AcMem
                // member and the AcSub row belongs to someone else. Unlike getJointTermDpList,
                // closed sub-accounts are not filtered out.
                sqlCommand += "'#ALL','#ALL'),0) AS BAL"
                                + " FROM AcMem " + Settings.dbNoLockString
                                + " INNER JOIN  AcSub " + Settings.dbNoLockString
                                + " ON AcMem.AcmastId = AcSub.AcMastId AND "
                                + "AcSub.PartyMastId <> AcMem.PartyMastId "
                                + " WHERE AcMem.R = 0 AND AcMem.T = 0 "
                                + " AND AcMem.PartyMastId ='" + partyMastId + "'"
                                + " AND AcSub.AcParentId IN(" + strTermDpAcmastIDList + ")";

                //Get direct receipt from the transaction wef 06/11/2013             
                strSqlDirectRcpt = "SELECT SUM(Cr) AS TOTCR FROM AcSubSum "
                                        + " INNER JOIN AcSub "
                                        + " ON AcSubSum.AcSubId = AcSub.AcMastId "
                                        + " INNER JOIN AcMem " + Settings.dbNoLockString
                                        + " ON AcMem.AcmastId = AcSub.Acmastid AND "
                                        + "AcSub.PartyMastId <> AcMem.PartyMastId "
                                        + " WHERE AcSubSum.AcmastId IN(" + strTermDpAcmastIDList + ")"
                                        + " AND AcMem.R = 0 AND AcMem.T = 0 " 
                                        + " AND AcMem.PartyMastid ='" + partyMastId + "'"
                                        + " AND AcSubSum.Dt >='" + fDate + "'"
                                        + " AND AcSubSum.Dt <='" + tDate + "'";

                // A fresh connection is opened, because the first one was closed when its using
                // block ended.
                using (IDbConnection currConn = dataBase.GetConnection())
                {
                    returnDs = dataBase.ExecuteDataset(currConn, CommandType.Text, sqlCommand);

                    // The receipt sum now reaches the party through AcMem membership, limited to R
                    // = 0, T = 0 members, over the same date range.
                    objTotDirectRcpt = dataBase.ExecuteScalar(currConn, CommandType.Text, strSqlDirectRcpt);
                }

                // COMPUTE VoucherTransSum of the Opening Balance here
                balSum = returnDs.Tables[0].Compute("SUM(BAL)", null);
                // Overwrites the first-pass total, then adds the joint receipts on the next line.
                totDPOpBal = (balSum == DBNull.Value) ? 0 : decimal.Parse(balSum.ToString());
                totDPOpBal += (objTotDirectRcpt == null || objTotDirectRcpt == DBNull.Value) ? 0 : decimal.Parse(objTotDirectRcpt.ToString());            
            }

            // Returns 0 only when both passes sum to zero, or when the first pass alone does and
            // the second is skipped.
            return totDPOpBal;
        }

        /// <summary>
        /// Has the same shape as getJointLoanList, but BAL keeps its sign and the parent filter
        /// uses the listed heads.
        /// </summary>
        public DataSet getJointTermDpList(string partyMastId
                                        , string balDate
                                        , string strTermDpAcmastIDList
                                        , string yrStartDt)
        {
            string sqlCommand = "SELECT AcMem.AcMemId,AcMem.AcmastId,AcMem.PartyMastID, "
                                + " ISNULL(" + Settings.dbFuncPfix
                                + "SubAcClBal(AcSub.AcmastId,AcSub.AcParentId,'" + balDate + "','" + yrStartDt + "',";
            sqlCommand += "'#ALL','#ALL'),0) AS BAL"
                            + " FROM AcMem " + Settings.dbNoLockString
                            + " INNER JOIN  AcSub " + Settings.dbNoLockString
                            + " ON AcMem.AcmastId = AcSub.AcMastId AND "
                            + "AcSub.PartyMastId <> AcMem.PartyMastId " 
                            + " WHERE AcMem.R = 0 AND AcMem.T = 0 "
                            + " AND AcSub.IsClosed = 0 AND AcMem.PartyMastId ='" + partyMastId + "'"
                            + " AND AcSub.AcParentId IN(" + strTermDpAcmastIDList + ")";

            DataSet returnDs;

            DataBase dataBase = new DataBase();
            using (IDbConnection currConn = dataBase.GetConnection())
            {
                returnDs = dataBase.ExecuteDataset(currConn, CommandType.Text, sqlCommand);
                return returnDs;
            }
        }

        /// <summary>
        /// Returns each pledge's DpAcSubId together with the negated SubAcClBal of the party's
        /// pledged account. The heads are matched on PledgeDP.DpAcHeadId, not on AcParentId. The
        /// WHERE clause repeats the function call so that rows with a zero balance are dropped,
        /// which means the function is evaluated twice per candidate row.
        /// </summary>
        public DataSet getPledgedLnList(string partymastid
                                        , string balDate
                                        , string strTermDpAcmastIDList
                                        , string yrStartDt)
        {
            string sqlCommand = "SELECT PledgeDP.DpAcSubId, " 
                                + " ISNULL(" + Settings.dbFuncPfix
                                + "SubAcClBal(Acmast.AcmastId,Acmast.AcParentId,'" + balDate + "','" + yrStartDt + "'  ";
            sqlCommand += ",'#ALL','#ALL'),0) *-1 AS BAL"
                            + " FROM PledgeDP INNER JOIN AcMast ON PledgeDP.AcmastId = AcMast.AcMastId"
                            + " WHERE Acmast.R = 0 AND Acmast.T =0 AND PledgeDP.R = 0 "
                            + " AND Acmast.PartymastId ='" + partymastid + "'"
                            + " AND PledgeDP.DpAcHeadId IN(" + strTermDpAcmastIDList + ")"
                            + " AND ISNULL(" + Settings.dbFuncPfix
                                + "SubAcClBal(Acmast.AcmastId,Acmast.AcParentId,'" + balDate + "','" + yrStartDt + "'"
                                + ",'#ALL','#ALL'),0) <>0 ";

            DataSet returnDs;

            DataBase dataBase = new DataBase();
            using (IDbConnection currConn = dataBase.GetConnection())
            {
                returnDs = dataBase.ExecuteDataset(currConn, CommandType.Text, sqlCommand);
                return returnDs;
            }
        }

        /// <summary>
        ///  Method used to get Care Giver SB A/c List
        /// </summary>
        /// <param name="strPartyMastID"></param>
        /// <returns></returns>
        public DataSet getSBAcList(string strPartyMastID)
        {
            // Matches only sub-accounts whose own PartyMastId is the given party and whose AcActId
            // is '#SB'.
            string sqlCommand = "Select AcParentId,AcmastId FROM AcSub " + Settings.dbNoLockString
                                + " WHERE AcActId ='#SB' AND PartyMastId ='"
                                + strPartyMastID + "'";

            DataSet returnDs;

            DataBase dataBase = new DataBase();
            using (IDbConnection currConn = dataBase.GetConnection())
            {
                returnDs = dataBase.ExecuteDataset(currConn, CommandType.Text, sqlCommand);
                return returnDs;
            }
        }

        /// <summary>
        /// Reaches '#SB' sub-accounts through AcMem membership, with ACMem.R = 0 checked in the
        /// join. There is no filter on AcSub's own party, so an account the party both owns and
        /// belongs to also appears here.
        /// </summary>
        public DataSet getJointSBAcList(string strPartyMastID)
        {
            string sqlCommand = "SELECT AcSub.AcParentId,acsub.AcMastId FROM AcSub " 
                + "inner join acmem on acsub.acmastid = acmem.AcmastId AND ACMem.R = 0 "
                + "WHERE AcSub.AcActId ='#SB' and acmem.PartyMastId = '" + strPartyMastID + "'";

            DataSet returnDs;

            DataBase dataBase = new DataBase();
            using (IDbConnection currConn = dataBase.GetConnection())
            {
                returnDs = dataBase.ExecuteDataset(currConn, CommandType.Text, sqlCommand);
                return returnDs;
            }
        }

        /// <summary>
        ///  Method used to get Care Giver CA A/c List
        /// </summary>
        /// <param name="strPartyMastID"></param>
        /// <returns></returns>
        public DataSet getCAAcList(string strPartyMastID)
        {
            // Same as getSBAcList but for AcActId '#CA'.
            string sqlCommand = "Select AcParentId,AcmastId FROM AcSub " + Settings.dbNoLockString
                                + " WHERE AcActId ='#CA' AND PartyMastId ='"
                                + strPartyMastID + "'";

            DataSet returnDs;

            DataBase dataBase = new DataBase();
            using (IDbConnection currConn = dataBase.GetConnection())
            {
                returnDs = dataBase.ExecuteDataset(currConn, CommandType.Text, sqlCommand);
                return returnDs;
            }
        }

        /// <summary>
        /// Returns the voucher lines for one account and sub-account, dated fromDate to toDate with
        /// both ends included, each with its bill id and date. Both the bill and the voucher must
        /// have R = 0, and the bill must also have T = 0.
        /// </summary>
        public DataSet getDPTransaction(string strAcmastID
                                        , string strAcSubID
                                        , string fromDate
                                        , string toDate
                                        , string strLocID)
        {
            string sqlCmd = "SELECT Billmast.BillmastId, Billmast.Dt, voucher.Dr, voucher.Cr "
                                            + "FROM  Billmast " + Settings.dbNoLockString +
                                            " INNER JOIN  voucher " + Settings.dbNoLockString +
                                " ON Billmast.BillmastId = voucher.BillMastId " +
                                " WHERE Billmast.R = 0 AND Billmast.T = 0 AND Voucher.R = 0 AND  Voucher.AcmastID ='" + strAcmastID + "'"
                                + " AND  Voucher.AcSubId ='" + strAcSubID + "'" 
                                + " AND  Voucher.Dt >='" + fromDate + "'"
                                + " AND  Voucher.Dt <='" + toDate + "'";
            // A null or empty strLocID, or "#ALL", leaves the location unfiltered. Example: "L1"
            // adds AND Billmast.LocId ='L1'.
            if (!string.IsNullOrEmpty(strLocID) && strLocID != "#ALL")
            {
                sqlCmd += " AND Billmast.LocId ='" + strLocID + "'";
            }
            // Appended after the optional filter so that ORDER BY stays at the end. Lines come
            // back in date order, then in TNo order within a date.
            sqlCmd += " ORDER BY Billmast.Dt,Billmast.TNo";

            DataSet returnDs;

            DataBase dataBase = new DataBase();
            using (IDbConnection currConn = dataBase.GetConnection())
            {
                returnDs = dataBase.ExecuteDataset(currConn, CommandType.Text, sqlCmd);
                return returnDs;
            }
        }

        /// <summary>
        /// Method used to get Total Lone Interst Received Amount
        /// </summary>
        /// <param name="strPartyMastId"></param>
        /// <param name="fdt"></param>
        /// <param name="tdt"></param>
        /// <returns></returns>
        public decimal getTotLnIntRcvdAmount(string strPartyMastId, string fdt, string tdt)
        {
            // Sums CR for '#INT-NORMAL' rows of the party with EffectDt from fdt to tdt, both ends
            // included.
            string sqlCmd = "SELECT SUM(CR) AS TOTINT FROM VoLoanDetInt " + Settings.dbNoLockString
                            + " WHERE elementid ='#INT-NORMAL' AND PartyMastId = '" + strPartyMastId + "'"
                            + " AND EffectDt >='" + fdt + "' AND EffectDt <='" + tdt + "'";

            object dbobj;
            decimal totAmount;

            DataBase dataBase = new DataBase();
            using (IDbConnection currConn = dataBase.GetConnection())
            {
                dbobj = dataBase.ExecuteScalar(currConn, CommandType.Text, sqlCmd);
            }
            // A NULL sum, meaning no matching rows, or a null result becomes 0.
            totAmount = (dbobj == null || dbobj == DBNull.Value) ? 0 : decimal.Parse(dbobj.ToString());
            return totAmount;
        }

        /// <summary>
        /// Method used to get Total Loan Debited on disbursement date
        /// </summary>
        /// <param name="strPartyMastId"></param>
        /// <param name="fdt"></param>
        /// <param name="tdt"></param>
        /// <returns></returns>
        public decimal getTotLnDrAmount(string strPartyMastId, string fdt, string tdt)
        {
            // Sums only positive DR amounts on '#PRINCIPLE' rows of voucher type '#LNISSUE' for
            // the party, with EffectDt from fdt to tdt, both ends included. An empty match returns
            // 0.
            string sqlCmd = "SELECT SUM(DR) AS TOTDRAMT FROM VoLoanDetPr " + Settings.dbNoLockString
                            + " WHERE elementid ='#PRINCIPLE' AND VOTRTYPEID ='#LNISSUE' AND DR > 0 " 
                            + " AND PartyMastId = '" + strPartyMastId + "'"
                            + " AND EffectDt >='" + fdt + "' AND EffectDt <='" + tdt + "'";

            object dbobj;
            decimal totAmount;

            DataBase dataBase = new DataBase();
            using (IDbConnection currConn = dataBase.GetConnection())
            {
                dbobj = dataBase.ExecuteScalar(currConn, CommandType.Text, sqlCmd);
            }
            totAmount = (dbobj == null || dbobj == DBNull.Value) ? 0 : decimal.Parse(dbobj.ToString());
            return totAmount;
        }

        /// <summary>
        /// Joins voter headers to their details and then to ShareViewAll for member and address
        /// data, with BAL computed the same way as in getTermDpList. filterExprCondi follows a
        /// fixed AND, so it must be a complete SQL condition. Rows come back in Pfix, Vcno and Sfix
        /// order.
        /// </summary>
        public DataSet getVoterMemberList(string filterExprCondi, string balDate, string yrStartDt)
        {
            // The LEFT OUTER JOIN keeps members that have no AcSubK row, whose AcSubK columns come
            // back NULL. Its ON clause accepts rows for the trimmed configured language where
            // PartyLang is either NULL or that same language.
            string sqlCmd = "SELECT VoterMast.VoterMastID, VoterDet.EligibleType, VoterDet.AcmastId, ShareViewAll.Account, " 
                +"ShareViewAll.AcParentId, ShareViewAll.Name, ShareViewAll.Prelation, ShareViewAll.Pname, ShareViewAll.DoorNo, "
                            +"ShareViewAll.Add1,  ShareViewAll.Add2, ShareViewAll.Add3, ShareViewAll.POST, ShareViewAll.PinCode, "
                            + "ShareViewAll.PartyMastId,  ShareViewAll.Email, ShareViewAll.MobileNo, ShareViewAll.ResPhoneCode, "
                            +"ShareViewAll.ResPhoneNo,  ShareViewAll.OfficePhoneCode, ShareViewAll.OfficePhoneNo, "
                            +"ShareViewAll.AreaName,  ShareViewAll.BirthDt, ShareViewAll.salute,  ShareViewAll.ShortAc, "
                            +"ShareViewAll.AcParentName, ShareViewAll.AcPfix, ShareViewAll.AcParentNameK, ShareViewAll.PlaceName, "
                            +"ShareViewAll.Talukname, ShareViewAll.DistrictName, ShareViewAll.StateName, ShareViewAll.CountryName,  "
                            +"ShareViewAll.PlaceNameK, ShareViewAll.TaluknameK, ShareViewAll.DistrictNameK, ShareViewAll.StateNameK, "
                            +"ShareViewAll.CountryNameK, ShareViewAll.PartyNo, ShareViewAll.AreaNameK, ShareViewAll.OrgSaluteName, "
                            +"ShareViewAll.MobileCode,  ISNULL(" + Settings.dbFuncPfix
                                + "SubAcClBal(ShareViewAll.AcmastId,ShareViewAll.AcParentId,'" + balDate + "','" + yrStartDt + "',"
                                + "'#ALL','#ALL'),0) AS BAL,  AcSubK.SaluteK,AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K,  " 
                                + "AcSubK.Add3K, AcSubK.PostK  "
+"FROM VoterMast " + Settings.dbNoLockString
                    + " INNER JOIN  VoterDet " + Settings.dbNoLockString
                    + " ON VoterMast.VoterMastID = VoterDet.VoterMastId "
                    + " INNER JOIN ShareViewAll " + Settings.dbNoLockString
                    + " ON VoterDet.AcmastId = ShareViewAll.AcMastId "
                    +" LEFT OUTER JOIN AcSubK " + Settings.dbNoLockString
                    +" ON ShareViewAll.AcMastId = AcSubK.AcMastId "
                    + "  AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "' "
                    + " AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() + "') "
                    + " WHERE VoterMast.R = 0 AND VoterMast.T = 0 AND VoterDet.R = 0 " 
                    + " AND " + filterExprCondi
                    + " ORDER BY ShareViewAll.Pfix,ShareViewAll.Vcno,ShareViewAll.Sfix";
           
            DataSet returnDs;

            DataBase dataBase = new DataBase();
            using (IDbConnection currConn = dataBase.GetConnection())
            {
                returnDs = dataBase.ExecuteDataset(currConn, CommandType.Text, sqlCmd);
            }
            // The data set is returned after the connection's using block has closed it.
            return returnDs;
        }

        /// <summary>
        /// Returns true when any LoanViewAll account of the party has a nonzero SubAcOpBal as of
        /// fromdate. Failing that, it returns true when getTotLnDrAmount finds loan issues between
        /// fromdate and todate. Example: no opening balance but a 5000 issue in the range still
        /// gives true.
        /// </summary>
        public bool isLnOpBalFound(string partymastId, string fromdate, string todate, string yrStartDt) 
        {
            bool isFound = false;
            // The WHERE clause repeats the function call, so only nonzero balances come back and
            // any row at all means one was found.
            string sqlCommand = "SELECT LoanViewAll.AcmastId, ISNULL("
                                + Settings.dbFuncPfix + "SubAcOpBal(LoanViewAll.AcmastId,"
                                + "LoanViewAll.AcParentId,'" + fromdate + "','" + yrStartDt + "',"
                                + "'#ALL','#ALL'),0) * -1" 
                                + " AS BAL"
                            + " FROM LoanViewAll " + Settings.dbNoLockString
                            + " WHERE PartymastId ='" + partymastId + "'"
                            + " AND "
                                + "ISNULL(" + Settings.dbFuncPfix + "SubAcOpBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'"
                                + fromdate + "','" + yrStartDt + "',"
                                + "'#ALL','#ALL'),0) <> 0 ";

            DataSet returnDs;

            DataBase dataBase = new DataBase();
            using (IDbConnection currConn = dataBase.GetConnection())
            {
                returnDs = dataBase.ExecuteDataset(currConn, CommandType.Text, sqlCommand);
            }

            // Assumes the returned data set holds at least one table whenever it is not null.
            if (returnDs != null && returnDs.Tables[0].Rows.Count > 0)
            {
                isFound = true;
            }


            if (!isFound)
            {
                // The second query runs only when no opening balance was found, on its own
                // connection opened inside getTotLnDrAmount.
                if (getTotLnDrAmount(partymastId,fromdate,todate) > 0)
                {
                    isFound = true; 
                }
            }

            return isFound;
        }

        /// <summary>
        /// Lists every detail row of one voter master, each with its account and name data, ordered
        /// by LocId, then Pfix, Vcno and Sfix. Its table carries the VoterDetID and EligibleType
        /// columns that updateVoterList reads; DataTable column lookup ignores case, so this table
        /// can be passed back to that method once edited.
        /// </summary>
        public DataSet getProcessedVoterList(string votermastId)
        {
            string sqlCmd = "SELECT VoterMast.VoterMastID, VoterDet.VoterDetID, VoterDet.AcmastId, VoterDet.EligibleType, "
                +"ShareViewAll.Account,  ShareViewAll.Name, ShareViewAll.Prelation, ShareViewAll.Pname  "
        +"FROM VoterMast"
                    + " INNER JOIN  VoterDet"
                    +" ON VoterMast.VoterMastID = VoterDet.VoterMastId"
                    +" INNER JOIN  ShareViewAll"
                    +" ON VoterDet.AcmastId = ShareViewAll.AcMastId  "
                    +" WHERE VoterMast.R = 0 AND VoterMast.T = 0  "
                    +" AND VoterDet.R= 0 "
                    +" AND VoterMast.VoterMastID ='"+votermastId+"'"
                    +" ORDER BY ShareViewAll.LocId,ShareViewAll.Pfix,ShareViewAll.Vcno,ShareViewAll.Sfix";
            DataSet returnDs;

            DataBase dataBase = new DataBase();
            using (IDbConnection currConn = dataBase.GetConnection())
            {
                returnDs = dataBase.ExecuteDataset(currConn, CommandType.Text, sqlCmd);
            }
            return returnDs;
        }

        /// <summary>
        /// Method used to Get GB Attandance Count
        /// </summary>
        /// <param name="strPartymastid"></param>
        /// <param name="strAttandanceFromDt"></param>
        /// <param name="StrAttandanceToDt"></param>
        /// <returns></returns>
        public int getGbMeetingAttandanceCount(string strPartymastid, string strAttandanceFromDt, string StrAttandanceToDt)
        {
            // Counts the party's rows with IsPresent = 1 whose GBDt falls from strAttandanceFromDt
            // to StrAttandanceToDt, both ends included.
            object dbObj;
            int cnt;

            string sqlCommand = "SELECT count(GBAtndMastView.ispresent) as gbPresntCount " +
                                " FROM GBAtndMastView  WHERE GBAtndMastView.PartymastID='" +
                                strPartymastid + "' and GBAtndMastView.IsPresent = 1 and " +
                                " GBAtndMastView. GBDt >='" + strAttandanceFromDt + "' and GBAtndMastView.GBDt<='" +
                                StrAttandanceToDt + "'";

            DataBase dataBase = new DataBase();
            using (IDbConnection currConn = dataBase.GetConnection())
            {
                dbObj = dataBase.ExecuteScalar(currConn, CommandType.Text, sqlCommand);
            }

            // COUNT returns 0 rather than NULL when nothing matches, and the null and DBNull guard
            // also maps any missing result to 0.
            cnt = (dbObj == null || dbObj == DBNull.Value) ? 0 : int.Parse(dbObj.ToString());
            return cnt;
        }
        #endregion
    }
}
