using System;

using Mid.DS;
using Common;
using DataAccess;
using System.Data;

namespace Mid.DAL
{
    /// <summary>
    /// Saves and reads bank name records. post rejects a bank name that another live row already
    /// uses.
    /// </summary>
    internal class IFSCBKMastDB
    {
        /// <summary>
        /// Posting the informations of IFSC Bank Information to the IFSCBKMAST Table
        /// </summary>
        /// <param name="iFSCBKMastDS">Dataset</param>
        /// <returns>true/false</returns>
        public bool post(IFSCBKMastDS iFSCBKMastDS, EntryEnum entry)
        {
            DataBase dataBase = new DataBase();
            IDbTransaction myTran = null;
            try
            {
                using (IDbConnection myConnection = dataBase.GetConnection())
                {
                    // The duplicate lookup and all four writes run on myTran. If any step throws,
                    // Commit is never reached and the finally block disposes the transaction
                    // uncommitted.
                    myTran = myConnection.BeginTransaction(IsolationLevel.ReadCommitted);
                    // Validating BKName
                    bool isBKNameValid = validateBKName(iFSCBKMastDS.Tables["IfSCBKMast"].Rows[0], entry, myTran, dataBase);
                    if (!isBKNameValid)
                    {
                        throw new Exception("DUPLICATE BANK NAME");
                    }
                    dataBase.prepareDsForUpdation(iFSCBKMastDS, "IfSCBKMast", entry); // Preparing Dataset for updation
                    dataBase.TrackUpdate(iFSCBKMastDS, entry, myTran, "IfSCBKMast", "IfSCBKMastId"); // Writing all updation/insertion/deletion to Archive file
                    dataBase.UpdateDataset(iFSCBKMastDS, entry, myTran, "IfSCBKMast", "IfSCBKMastId"); // Updating Dataset to the database
                    dataBase.UpdateDataForHO(iFSCBKMastDS, entry, myTran, "IfSCBKMast", "IfSCBKMastId"); // Updating Data for HO from Branches

                    myTran.Commit();
                    return true;
                }
            }
            catch (Exception es)
            {
                throw es;
            }
            finally
            {
                if (myTran != null)
                    myTran.Dispose();
            }
           
        }
        /// <summary>
        /// Filling Dataset with values IfSCBKMast Table by based on IfSCBKMastId
        /// </summary>
        /// <param name="iFSCBKMastDS">Dataset</param>
        /// <param name="ifSCBkMastId">IFSCBKMastId</param>
        public void fillByID(IFSCBKMastDS iFSCBKMastDS, string ifSCBkMastId)
        {
            DataBase dataBase = new DataBase();

            using (IDbConnection myConnection = dataBase.GetConnection())
            {
                dataBase.FillDatasetByID(iFSCBKMastDS, myConnection, "IFSCBKMastID", ifSCBkMastId); // Filling with Specific IFSCBKMastID
            }
        }

        #region Private Methods
        /// <summary>
        /// Validating bkname Exists or Not
        /// </summary>
        /// <param name="myIFSCBKMastRow">Data Row</param>
        /// <param name="entry">entry enum type</param>
        /// <returns>true/false</returns>
        ///
        private bool validateBKName(DataRow myIFSCBKMastRow, EntryEnum entry, IDbTransaction tran, DataBase dataBase)
        {
            bool isBKNameValid = true;
            // A blank name skips the lookup, so a blank name is never reported as a duplicate.
            if (myIFSCBKMastRow["BKName"].ToString() != string.Empty)
            {
                // Calling the method for checking the duplication
                string id = getIFSCBKMastIDByBKName(myIFSCBKMastRow["BkName"].ToString(), tran, dataBase);
                if (id != null && id != string.Empty)
                {
                    // For a new entry, any live row with this name is a duplicate. For an edit,
                    // only a row with a different id counts, so resaving a bank under its own name
                    // passes.
                    if (entry == EntryEnum.New)
                    {
                        isBKNameValid = false;
                    }
                    else if (id != myIFSCBKMastRow["IFSCBKMastId"].ToString())
                    {
                        isBKNameValid = false;
                    }
                }
            }
            return isBKNameValid;
        }
        /// <summary>
        /// Returns the IFSCBKMastID for checking duplication
        /// </summary>
        /// <param name="bkName">BKName</param>
        /// <param name="dataBase">DataBase</param>
        /// <returns>String</returns>
        private string getIFSCBKMastIDByBKName(string bkName, IDbTransaction tran, DataBase dataBase)
        {
            // Only rows with R = 0 are searched, so a name held only by rows with a nonzero R can
            // be reused. ExecuteScalar yields null when no row matches, which validateBKName
            // treats as no duplicate.
            string sqlCmd = "SELECT IFSCBKMastID FROM IFSCBKMast " + Settings.dbNoLockString + " WHERE R = 0" +
                            " AND BKName ='" + Utility.CleanString(bkName) + "'";
            return (string)dataBase.ExecuteScalar(tran, CommandType.Text, sqlCmd);
        }
        #endregion
        /// <summary>
        /// Filling Dataset from IfSCBKMast Table
        /// </summary>
        /// <returns>Dataset with the value of ifscBkmast table</returns>
        public DataSet getIFSBankNames()
        {
            // Unlike the duplicate check, this list has no R filter.
            string condiSql = "SELECT IFSCBKMastID, BKName FROM IFSCBKMast ORDER BY BKNAME";
            DataSet dsIFSBankNames;
            DataBase dataBase = new DataBase();

            using (IDbConnection myConnection = dataBase.GetConnection())
            {
                dsIFSBankNames = dataBase.ExecuteDataset(myConnection, CommandType.Text, condiSql);
            }
            return dsIFSBankNames;
        }
        /// <summary>
        /// Return the entity properties for entry status display
        /// </summary>
        /// <param name="ifscbkmastId">IFSCBKMastId</param>
        /// <returns>DataSet</returns>
        public DataSet getentityproperty(string ifscbkmastId)
        {
            string condiSql = "SELECT IFSCBKMast.* FROM IFSCBKMast WHERE IFSCBKMastId ='" + Utility.CleanString(ifscbkmastId) + "'";
            DataSet dsentityproperty;
            DataBase dataBase = new DataBase();
            using (IDbConnection myConnection = dataBase.GetConnection())
            {
                dsentityproperty = dataBase.ExecuteDataset(myConnection, CommandType.Text, condiSql);
            }
            return dsentityproperty;
        }

        /// <summary>
        /// Return the bank name based on IFSCBKMastId
        /// </summary>
        /// <param name="ifscbkmastId">IFSCBKMastId</param>
        /// <returns>BKName</returns>
        public string getBkName(string ifscbkmastId)
        {
            string condiSql = "SELECT IFSCBKMast.BkName FROM IFSCBKMast WHERE IFSCBKMastId ='" + Utility.CleanString(ifscbkmastId) + "'";
            object value;
            DataBase dataBase = new DataBase();
            using (IDbConnection myConnection = dataBase.GetConnection())
            {
                value = dataBase.ExecuteScalar(myConnection, CommandType.Text, condiSql);
            }
            // The id must exist. With no matching row, value is null and ToString throws.
            return value.ToString();
        }



   }
}
