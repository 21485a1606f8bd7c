using System;
using System.Collections.Generic;

using Mid.DS;
using Common;
using DataAccess;
using System.Data;

namespace Mid.DAL
{
    /// <summary>
    /// Saves and reads IFSC branch records. post rejects a MICR code already used by another live
    /// row.
    /// </summary>
    internal class IFSCMastDB
    {
        /// <summary>
        /// Posting the informations of IFSC to the IFSCMAST Table
        /// </summary>
        /// <param name="iFSCMastDS">Dataset</param>
        /// <returns>true/false</returns>
        public bool post(IFSCMastDS iFSCMastDS, EntryEnum entry)
        {
            DataBase dataBase = new DataBase();
            IDbTransaction myTran = null;
            try
            {
                using (IDbConnection myConnection = dataBase.GetConnection())
                {
                    // Validation and all writes share one transaction. Nothing is committed unless
                    // every step completes.
                    myTran = myConnection.BeginTransaction(IsolationLevel.ReadCommitted);
                    // Validating MICRCode
                    bool isMICRCodeValid = validateMICRCode(iFSCMastDS.Tables["IfSCMast"].Rows[0], entry, myTran, dataBase);
                    if (!isMICRCodeValid)
                    {
                        throw new Exception("DUPLICATE MICR CODE");
                    }
                    dataBase.prepareDsForUpdation(iFSCMastDS, "IfSCMast", entry); // Preparing Dataset for updation
                    dataBase.TrackUpdate(iFSCMastDS, entry, myTran, "IfSCMast", "IfSCMastId"); // Writing all updation/insertion/deletion to Archive file
                    dataBase.UpdateDataset(iFSCMastDS, entry, myTran, "IfSCMast", "IfSCMastId"); // Updating Dataset to the database
                    dataBase.UpdateDataForHO(iFSCMastDS, entry, myTran, "IfSCMast", "IfSCMastId"); // Updating Data for HO from Branches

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
        /// Bulk Posting of IFSC records
        /// </summary>
        /// <param name="iFSCMastDS">IFSCMast Dataset</param>
        /// <param name="iFSCBKMastDS">BKMast Dataset</param>
        /// <param name="entry">Entry</param>
        /// <returns>true/false</returns>
        public bool postBulk(IFSCMastDS iFSCMastDS, IFSCBKMastDS iFSCBKMastDS, EntryEnum entry)
        {
            DataBase dataBase = new DataBase();
            IDbTransaction myTran = null;
            IFSCBKMastDB ifscBkMastDb = new IFSCBKMastDB();
            try
            {
                using (IDbConnection myConnection = dataBase.GetConnection())
                {
                    myTran = myConnection.BeginTransaction(IsolationLevel.ReadCommitted);

                    // IFSCMast
                    dataBase.prepareDsForUpdation(iFSCMastDS, "IfSCMast", entry); // Preparing Dataset for updation
                    dataBase.TrackUpdate(iFSCMastDS, entry, myTran, "IfSCMast", "IfSCMastId"); // Writing all updation/insertion/deletion to Archive file
                    dataBase.UpdateDataset(iFSCMastDS, entry, myTran, "IfSCMast", "IfSCMastId"); // Updating Dataset to the database
                    dataBase.UpdateDataForHO(iFSCMastDS, entry, myTran, "IfSCMast", "IfSCMastId"); // Updating Data for HO from Branches

                    // IFSCBKMast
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
        /// Filling Dataset with values IfSCMast Table by based on IfSCMastId
        /// </summary>
        /// <param name="iFSCMastDS">Dataset</param>
        /// <param name="ifSCMastId">IFSCMastId</param>
        public void fillByID(IFSCMastDS iFSCMastDS, string ifSCMastId)
        {
            DataBase dataBase = new DataBase();

            using (IDbConnection myConnection = dataBase.GetConnection())
            {
                dataBase.FillDatasetByID(iFSCMastDS, myConnection, "IFSCMastID", ifSCMastId); // Filling with Specific IFSCMastID
            }
        }

        #region Private Methods
        /// <summary>
        /// Gets Distinct Records from the already filled dataTable
        /// </summary>
        /// <param name="dt">DataTable</param>
        /// <param name="Columns">string Array of Column Names for which need to get Distinct values</param>
        /// <returns>DataTable</returns>
        private DataTable getDistinctRecords(DataTable dt, string[] Columns)
        {
            DataTable dtDistinctRecords = new DataTable();
            // Returns one row per distinct combination of the given columns, honouring any filter
            // set on the view. Example: rows (A,1), (A,1), (B,2) with columns {"X","Y"} give
            // (A,1), (B,2).
            dtDistinctRecords = dt.DefaultView.ToTable(true, Columns);
            return dtDistinctRecords;
        }
        /// <summary>
        /// Validating MICRCode Exists or Not
        /// </summary>
        /// <param name="myIFSCMastRow">Data Row</param>
        /// <param name="entry">entry enum type</param>
        /// <returns>true/false</returns>
        ///
        private bool validateMICRCode(DataRow myIFSCMastRow, EntryEnum entry, IDbTransaction tran, DataBase dataBase)
        {
            bool isMICRCodeValid = true;
            // A blank MICR code skips the lookup and is never reported as a duplicate.
            if (myIFSCMastRow["MICRCODE"].ToString() != string.Empty)
            {
                // Calling the method for checking the duplication
                string id = getIFSCMastIDByMICRCODE(myIFSCMastRow["MICRCODE"].ToString(), tran, dataBase);
                if (id != null && id != string.Empty)
                {
                    // A new entry conflicts with any live row. An edit conflicts only with a row
                    // of a different id.
                    if (entry == EntryEnum.New)
                    {
                        isMICRCodeValid = false;
                    }
                    else if (id != myIFSCMastRow["IFSCMastId"].ToString())
                    {
                        isMICRCodeValid = false;
                    }
                }
            }
            return isMICRCodeValid;
        }
        /// <summary>
        /// Returns the IFSCMastID for checking duplication
        /// </summary>
        /// <param name="strMICRCODE">MICRCode</param>
        /// <param name="dataBase">DataBase</param>
        /// <returns>String</returns>
        private string getIFSCMastIDByMICRCODE(string strMICRCODE, IDbTransaction tran, DataBase dataBase)
        {
            // Only rows with R = 0 are searched. A null result means no duplicate.
            string sqlCmd = "SELECT IFSCMastID FROM IFSCMast " + Settings.dbNoLockString + " WHERE R = 0 AND MICRCODE ='" + Utility.CleanString(strMICRCODE) + "'";
            return (string)dataBase.ExecuteScalar(tran, CommandType.Text, sqlCmd);
        }
        #endregion
        /// <summary>
        /// Return the Entity Properties
        /// </summary>
        /// <param name="ifscMastId">IFSCMastID</param>
        /// <returns>Dataset</returns>
        public DataSet getentityproperty(string ifscMastId)
        {
            string condiSql = "SELECT IFSCMast.* FROM IFSCMast WHERE IFSCMastID = '" + Utility.CleanString(ifscMastId) + "'";
            DataSet dsentityproperty;
            DataBase dataBase = new DataBase();

            using (IDbConnection myConnection = dataBase.GetConnection())
            {
                dsentityproperty = dataBase.ExecuteDataset(myConnection, CommandType.Text, condiSql);
            }
            return dsentityproperty;
        }
        /// <summary>
        /// Returns is Any Rec Found in table IFSCMast
        /// </summary>
        /// <returns></returns>
        public bool isIFSCRecFound()
        {
            string condiSql = "select count(*) from IFSCMast ";
            object obj;
            DataBase dataBase = new DataBase();

            using (IDbConnection myConnection = dataBase.GetConnection())
            {
                obj = dataBase.ExecuteScalar(myConnection, CommandType.Text, condiSql);
            }

            // count(*) returns a single number. The null guard maps a missing result to 0. Rows of
            // any R are counted.
            int intRecCount = obj == null ? 0 : int.Parse(obj.ToString());

            // True when at least one IFSCMast row exists.
            return (intRecCount == 0 ? false : true);
        }
        /// <summary>
        /// Return the IFSC Mast List
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet getIFSCMastList(string filterString)
        {
            // filterString follows WHERE directly, so it must be a non-empty condition. The inner
            // join drops IFSC rows whose bank id has no IFSCBKMast row. Rows are returned with the
            // highest TNO first.
            string condiSql = "SELECT IFSCMast.IFSCMastID, IFSCMast.MICRCode, IFSCMast.BranchName, IFSCMast.BranchAdd, IFSCMast.ContactNo, "
                            + " IFSCMast.City, IFSCMast.District, IFSCMast.State, IFSCMast.IFSCBKMastID, IFSCBKMast.BKName FROM IFSCMast"
                            + " INNER JOIN  IFSCBKMast ON IFSCMast.IFSCBKMastId = IFSCBKMast.IFSCBKMastID " 
                            + " WHERE " + filterString + " ORDER BY IFSCMast.TNO DESC";
            DataSet dsentityproperty;
            DataBase dataBase = new DataBase();
            using (IDbConnection myConnection = dataBase.GetConnection())
            {
                dsentityproperty = dataBase.ExecuteDataset(myConnection, CommandType.Text, condiSql);
            }
            return dsentityproperty;
        }
        /// <summary>
        /// Gets District
        /// </summary>
        /// <returns>Dataset</returns>
        public DataSet getDistrict()
        {
            // The district is returned under two names, so one value serves as both key and
            // display text. DISTINCT collapses repeats, and all null districts become a single
            // row.
            string strSql = "SELECT distinct district as districtId,district FROM  IFSCMast ORDER BY District";
            DataSet dsentityproperty;
            DataBase dataBase = new DataBase();
            using (IDbConnection myConnection = dataBase.GetConnection())
            {
                dsentityproperty = dataBase.ExecuteDataset(myConnection, CommandType.Text, strSql);
            }
            return dsentityproperty;
        }
        /// <summary>
        /// Gets State
        /// </summary>
        /// <returns>Dataset</returns>
        public DataSet getState()
        {
            // Same pattern as getDistrict, for state.
            string strSql = "select distinct state as stateId,State from IfSCMast ORDER BY state";
            DataSet dsentityproperty;
            DataBase dataBase = new DataBase();
            using (IDbConnection myConnection = dataBase.GetConnection())
            {
                dsentityproperty = dataBase.ExecuteDataset(myConnection, CommandType.Text, strSql); 
            }
            return dsentityproperty;
        }
        /// <summary>
        /// Gets City
        /// </summary>
        /// <returns>Dataset</returns>
        public DataSet getCity()
        {
            // Same pattern as getDistrict, for city.
            string strSql = "select distinct city as cityid,city from IfSCMast ORDER BY city";
            DataSet dsentityproperty;
            DataBase dataBase = new DataBase();
            using (IDbConnection myConnection = dataBase.GetConnection())
            {
                dsentityproperty = dataBase.ExecuteDataset(myConnection, CommandType.Text, strSql);
            }
            return dsentityproperty;
        }
     

       
   }
}
