/*
 * Reads and writes interest amendment records held in IntAmend and its IntTran lines. post saves a
 * caller-filled IntAmendDS inside one ReadCommitted transaction. For new entries it has NomastDB
 * create a reference number on that transaction before the rows are written. The other methods
 * each open their own connection, then either fill the passed dataset by id or run one SELECT and
 * return the resulting DataSet.
 */
using System;
using System.Data;

using Mid.DS;
using Common;

namespace DataAccess
{
    public class IntAmendDB
    {
        #region Methods

        /// <summary>
        /// This method is used to Post the Interest Amendment
        /// </summary>
        /// <param name="intAmendDS">IntAmendDS</param>
        /// <returns>true/Exception</returns>
        public bool post(IntAmendDS intAmendDS, EntryEnum entry)
        {

            DataBase dataBaseDb = new DataBase();
            IDbTransaction myTran = null;
            NomastDB nomastDb = new NomastDB();

            try
            {
                // Dataset preparation runs before any connection is opened. Every later step
                // shares myTran, so nothing is committed if any of them throws.
                dataBaseDb.prepareDsForUpdation(intAmendDS, "IntAmend", entry); // Preparing Dataset For Updation

                using (IDbConnection myConnection = dataBaseDb.GetConnection())
                {
                    myTran = myConnection.BeginTransaction(IsolationLevel.ReadCommitted);

                    dataBaseDb.TrackUpdate(intAmendDS, entry, myTran, "IntAmend", "IntAmendId"); // Writing all updation/insertion/deletion to Archive file

                    #region Get Next Number + generate voucher number

                    // Only new entries take this step; for edits, RefNo is whatever the dataset
                    // already holds. The first IntAmend row is passed with the '#INTAMEND' key and
                    // the RefNo and Dt column names on myTran. This happens before UpdateDataset
                    // writes the row, so the numbering belongs to the same transaction as the
                    // insert.
                    if (entry == EntryEnum.New)
                    {
                        nomastDb.createNewTransactionAutoNumberOnly(intAmendDS.Tables["IntAmend"].Rows[0], "#INTAMEND", "RefNo", "Dt", myTran, dataBaseDb);
                    }
                    #endregion

                    dataBaseDb.UpdateDataset(intAmendDS, entry, myTran, "IntAmend", "IntAmendId"); // Updating Dataset To the Database
                    dataBaseDb.UpdateDataForHO(intAmendDS, entry, myTran, "IntAmend", "IntAmendId"); // Updating Data for HO from Branches

                    myTran.Commit();

                    return true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // myTran stays null if GetConnection or BeginTransaction throws, hence the check.
                // When Commit was not reached, the transaction is disposed without being
                // committed.
                if (myTran != null)
                    myTran.Dispose();
            }
        }

        /// <summary>
        /// Filling The Dataset based on IntAmendId
        /// </summary>
        /// <param name="intAmendDS">IntAmendDS</param>
        /// <param name="intAmendId">IntAmendId</param>
        public void fillByID(IntAmendDS intAmendDS, string intAmendId)
        {
            DataBase dataBaseDb = new DataBase();

            using (IDbConnection myConnection = dataBaseDb.GetConnection())
            {
                dataBaseDb.FillDatasetByID(intAmendDS, myConnection, "IntAmendId", intAmendId); // Filling with Specific IntAmendId
            }
        }

        /// <summary>
        /// Retrieves SubNo(Sub ledger details) for a specific Int Amend
        /// </summary>
        /// <param name="intAmendID"></param>
        /// <returns></returns>
        public DataSet getSubNoValuelistByIntAmendId(string intAmendID)
        {
            // Lists one amendment's IntTran lines (R = 0) with their AcSub account and name.
            // Columns are renamed for callers: IntTran.AcParentId is returned twice, as AcmastId
            // and as acheadid. IntTran.AcmastId, which matches AcSub.AcMastId, comes back as
            // AcSubId.
            string strSQL = " SELECT  AcSub.Account,AcSub.Name,IntTran.AcParentId As AcmastId, IntTran.AcParentId As acheadid,IntTran.AcmastId As AcSubId " +
                             " FROM AcSub " + Settings.dbNoLockString + " INNER JOIN IntTran " + Settings.dbNoLockString + " ON AcSub.AcMastId = IntTran.AcmastId " +
                             " WHERE IntTran.R = 0 AND IntTran.IntAmendId = '" + Utility.CleanString(intAmendID) + "'";

            DataSet dsIntAmendSubNoList;
            DataBase dataBase = new DataBase();

            using (IDbConnection myConnection = dataBase.GetConnection())
            {
                dsIntAmendSubNoList = dataBase.ExecuteDataset(myConnection, CommandType.Text, strSQL);
            }
            return dsIntAmendSubNoList;
        }
        /// <summary>
        /// Returns int Amend Entry Details List
        /// </summary>
        /// <returns></returns>
        public DataSet getIntAmendList(string condition)
        {
            // condition is appended after AND as given, so it must be a non-empty predicate over
            // IntAmend. Only rows with R = 0 and T = 0 are listed, earliest Dt first.
            string strSQL = "SELECT IntAmend.IntAmendId, IntAmend.dt, IntAmend.RefNo " +
                             " FROM IntAmend " + Settings.dbNoLockString +
                             " WHERE IntAmend.R = 0 AND IntAmend.T = 0 AND " + condition + " ORDER BY  IntAmend.Dt";

            DataSet dsIntAmendList;
            DataBase dataBase = new DataBase();

            using (IDbConnection myConnection = dataBase.GetConnection())
            {
                dsIntAmendList = dataBase.ExecuteDataset(myConnection, CommandType.Text, strSQL);
            }
            return dsIntAmendList;
        }
        /// <summary>
        /// Return the Enetity properties wrt IntAmend
        /// </summary>
        /// <param name="intAmendID"></param>
        /// <returns></returns>
        public DataSet getentityproperty(string intAmendID)
        {
            // No R or T filter is applied, so the row is returned whatever those columns hold; an
            // unknown id yields no rows.
            string strSQL = "SELECT IntAmendId, dt, RefNo, LocId, SecId, mid, PhId " +
                            " FROM IntAmend " + Settings.dbNoLockString +
                            " WHERE IntAmendId = '" + Utility.CleanString(intAmendID) + "'";

            DataSet dsIntAmendList;
            DataBase dataBase = new DataBase();

            using (IDbConnection myConnection = dataBase.GetConnection())
            {
                dsIntAmendList = dataBase.ExecuteDataset(myConnection, CommandType.Text, strSQL);
            }
            return dsIntAmendList;
        }
        /// <summary>
        /// Gets Int amend Status
        /// </summary>
        /// <returns></returns>
        public DataSet getIntAmendStatus(string acmastID)
        {
            // Returns one account's IntTran lines with R = 0 (and R = 0, T = 0 on IntAmend), each
            // with WefDt, IntRate and element name. The inner join to Element drops lines whose
            // ElementID has no Element row. Unlike the other queries in this class, it inserts no
            // Settings.dbNoLockString.
            string strSQL = "SELECT IntAmend.IntAmendId,IntAmend.Mid,IntAmend.RefNo, IntAmend.UN, IntTran.WefDt, IntTran.IntRate, IntTran.ElementID, Element.ElementName " +
                            " FROM IntAmend INNER JOIN IntTran ON IntAmend.IntAmendId = IntTran.IntAmendId INNER JOIN Element ON IntTran.ElementID = Element.ElementID " +
                            " WHERE IntAmend.R = 0 " +
                            " AND IntAmend.T = 0 AND IntTran.R = 0 AND IntTran.AcmastId ='" + Utility.CleanString(acmastID) + "'";
            DataSet dsIntAmendStatus;
            DataBase dataBase = new DataBase();

            using (IDbConnection myConnection = dataBase.GetConnection())
            {
                dsIntAmendStatus = dataBase.ExecuteDataset(myConnection, CommandType.Text, strSQL);
            }
            return dsIntAmendStatus;
        }
        /// <summary>
        /// Retrieves CRR SLR and RSLR percentage for interest report
        /// </summary>
        /// <param name="filterExpr"></param>
        /// <returns></returns>
        public DataSet getCRRSLRPercentage(string filterExpr)
        {
            // Keeps rate lines only from amendments whose AmendTypeId is '#RBICLR', with R = 0 and
            // T = 0 on IntAmend and R = 0 on IntTran.
            string strSQL = "SELECT IntAmend.IntAmendId,IntAmend.RefNo,IntTran.WefDt,IntTran.IntRate, IntTran.ElementID " +
                            "  FROM IntAmend INNER JOIN IntTran ON IntAmend.IntAmendId = IntTran.IntAmendId " +
                            " WHERE IntAmend.R = 0 " +
                            " AND IntAmend.T = 0 AND IntTran.R = 0 " +
                            " AND IntAmend.AmendTypeId ='#RBICLR' ";

            // A null or empty filterExpr adds nothing; otherwise it is joined with AND and must be
            // a valid predicate over IntAmend or IntTran.
            if (filterExpr != null && filterExpr != string.Empty)
                strSQL = strSQL + " AND " + filterExpr;

            // ORDER BY is appended after the optional filter so it stays last. Each element's
            // rates then come out together in WefDt order, for example an element's rate dated in
            // March before its rate dated in June.
            strSQL += " order by IntTran.ElementID,IntTran.WefDt";

            DataSet dsIntAmendStatus;
            DataBase dataBase = new DataBase();

            using (IDbConnection myConnection = dataBase.GetConnection())
            {
                dsIntAmendStatus = dataBase.ExecuteDataset(myConnection, CommandType.Text, strSQL);
            }
            return dsIntAmendStatus;
        }

        #endregion

    }
}
