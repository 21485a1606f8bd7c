/*
 * Manages RepItemMast records. post saves row 0 inside a transaction after a duplicate-name check
 * on that same transaction. fillByID loads one record into a caller's typed DataSet. The remaining
 * public methods run read-only queries and return DataSets. Each method creates its own DataBase
 * and connection.
 */
using DataAccess;
using Common;
using Mid.DS;
using System;
using System.Data;

namespace Mid.DAL
{
    class RepItemMastDB
    {
        /// <summary>
        /// The duplicate check runs before any write, so a clashing name throws before
        /// prepareDsForUpdation and nothing is committed.
        /// </summary>
        public Boolean post(RepItemDS repItemDS,
                            EntryEnum entry)
        {
            DataBase dataBase = new DataBase();
            IDbTransaction tran = null;
            try
            {
                using (IDbConnection cn = dataBase.GetConnection())
                {
                    tran = cn.BeginTransaction(IsolationLevel.ReadCommitted);
                    if (!validateDuplicateRepItemName(repItemDS.Tables["RepItemMast"].Rows[0], entry, tran, dataBase))
                        throw new Exception("DUPLICATE REPORT A/C.ITEM NAME");
                    dataBase.prepareDsForUpdation(repItemDS, "RepItemMast", entry);
                    dataBase.TrackUpdate(repItemDS, entry, tran, "RepItemMast", "RepItemMastId");
                    dataBase.UpdateDataset(repItemDS, entry, tran, "RepItemMast", "RepItemMastId");
                    dataBase.UpdateDataForHO(repItemDS, entry, tran, "RepItemMast", "RepItemMastId");
                    tran.Commit();
                    return true;
                }
            }
            catch (Exception ee)
            {
                throw ee;
            }
            finally
            {
                // Disposal runs whether the transaction committed or not.
                if (tran != null)
                    tran.Dispose();
            }
        }

        /// <summary>
        /// Fills repItemDS in place, keyed on the RepItemMastId column; nothing is returned.
        /// </summary>
        public void fillByID(RepItemDS repItemDS, String repItemMastID)
        {
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                dataBase.FillDatasetByID(repItemDS, cn, "RepItemMastId", repItemMastID);
            }
        }

        /// <summary>
        /// Returns false when another record already carries the same Name, scoped to the row's
        /// RepMastId when that is set. An empty Name skips the check and passes. For a New entry
        /// any match counts as a duplicate. For an edit, a match is allowed only when it is the row
        /// itself: editing id A and finding A passes, while finding B fails.
        /// </summary>
        private Boolean validateDuplicateRepItemName(DataRow myRepItemMastRow, 
                                                     EntryEnum entry, IDbTransaction tran,
                                                     DataBase dataBase)
        {
            Boolean blRetValue = true;
            String strPtySubId;
            
            if (myRepItemMastRow["Name"].ToString() != String.Empty)
            {
                // A null RepMastId becomes String.Empty, which makes the lookup search the name
                // across all RepMastIds.
                strPtySubId = getRepItemMastID(myRepItemMastRow["Name"].ToString(), myRepItemMastRow.IsNull("RepMastId") ? String.Empty : myRepItemMastRow["RepMastId"].ToString(), tran, dataBase);
                // A null result and an empty result are both treated as no existing record.
                if (strPtySubId != null && strPtySubId != String.Empty)
                {
                    if (entry == EntryEnum.New)
                        blRetValue = false;
                    else if (strPtySubId != myRepItemMastRow["RepItemMastId"].ToString())
                        blRetValue = false;
                }
            }
            return blRetValue;
        }

        /// <summary>
        /// Single quotes are doubled before splicing, so a name such as O'Neil becomes 'O''Neil'. A
        /// null name is searched as an empty string.
        /// </summary>
        private String getRepItemMastID(String name,String repmastID, IDbTransaction tran,
                                        DataBase dataBase)
        {
            String repItemMastID;
            string cmsString;

            cmsString = "SELECT RepItemMast.RepItemMastId from RepItemMast " +
                        Settings.dbNoLockString + " where RepItemMast.Name ='" + (name ?? String.Empty).Replace("'", "''") + "'";
            if (!string.IsNullOrEmpty(repmastID))
            {
                cmsString += " AND RepMastid ='" + repmastID.Replace("'", "''") + "'";
            }
            // The scalar is cast directly to String, and that value is what the caller compares
            // with the row's own id.
            repItemMastID = (String)dataBase.ExecuteScalar(tran, CommandType.Text, cmsString);

            return repItemMastID;
        }

        /// <summary>
        /// Returns every column for one id. A null id is searched as an empty string.
        /// </summary>
        public DataSet getRepItemsByRepItemMastID(String repItemMastID)
        {
            String cmdString;

            cmdString = "SELECT RepItemMast.* FROM RepItemMast " + Settings.dbNoLockString +
                                     " WHERE RepItemMastId ='" + (repItemMastID ?? String.Empty).Replace("'", "''") + "'";

            DataSet myDataSet;
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                myDataSet = (DataSet)dataBase.ExecuteDataset(cn, CommandType.Text, cmdString);
            }
            return myDataSet;
        }


        /// <summary>
        /// filterString is appended after the fixed R and T filters. The inner joins through
        /// RepDet, RepNameDet and RepName require a live row at each level, and there is no
        /// DISTINCT, so an item linked through several RepDet rows appears once per path.
        /// </summary>
        public DataSet getRepItemMastList(String filterString)
        {
            String cmdString;

            cmdString = "SELECT RepItemMast.RepItemMastID, RepItemMast.Name, RepItemMast.Remark " +
                        " FROM RepItemMast " + Settings.dbNoLockString + " INNER JOIN " +
                        " RepDet " + Settings.dbNoLockString +
                        " ON RepItemMast.RepItemMastID = RepDet.RepItemMastId INNER JOIN " +
                        " RepNameDet " + Settings.dbNoLockString +
                        " ON RepDet.RepMastID = RepNameDet.RepMastID INNER JOIN  RepName " +
                        Settings.dbNoLockString +
                        " ON RepNameDet.RepNameId = RepName.RepNameID " + 
                        " where RepItemMast.R = 0 AND RepItemMast.T = 0 AND RepDet.R = 0 AND RepNameDet.R = 0 " +
                        " AND RepName.R = 0 AND " + filterString +" ORDER BY RepItemMast.Name";

            DataSet myDataSet;
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                myDataSet = (DataSet)dataBase.ExecuteDataset(cn, CommandType.Text, cmdString);
            }
            return myDataSet;
        }

        /// <summary>
        /// The left joins keep items that have no RepNameDet or RepName row. The WHERE then accepts
        /// those, because ParentId is NULL, alongside items whose RepName parent is #OTHERREP.
        /// </summary>
        public DataSet getRepOtherItemMastList()
        {
            String cmdString;

            cmdString = "SELECT RepItemMast.RepItemMastID, RepItemMast.Name, RepItemMast.Remark FROM RepItemMast " +
                        Settings.dbNoLockString + " LEFT OUTER JOIN REPNAMEDET " + Settings.dbNoLockString +
                        " ON RepItemMast.REPMASTID = REPNAMEDET.REPMASTID " +
                        " AND REPNAMEDET.R = 0 LEFT OUTER JOIN REPNAME ON REPNAMEDET.REPNAMEID = REPNAME.REPNAMEID AND REPNAME.R = 0" +
                        " where RepItemMast.R = 0 AND RepItemMast.T = 0 AND (RepName.ParentId ='#OTHERREP' " +
                        " OR RepName.ParentId IS NULL) ORDER BY RepItemMast.Name";

            DataSet myDataSet;
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                myDataSet = (DataSet)dataBase.ExecuteDataset(cn, CommandType.Text, cmdString);
            }
            return myDataSet;
        }

        /// <summary>
        /// Returns id and Name for all items with R = 0 and T = 0, in no set order.
        /// </summary>
        public DataSet getRepItems()
        {
            String cmdString;

            cmdString = "SELECT RepItemMastID, Name FROM RepItemMast " + Settings.dbNoLockString +
                               " WHERE R = 0 AND T = 0";

            DataSet myDataSet;
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                myDataSet = (DataSet)dataBase.ExecuteDataset(cn, CommandType.Text, cmdString);
            }
            return myDataSet;
        }

        /// <summary>
        /// For one item, lists each live RepItemDet reference with its CalcRepDetId resolved to the
        /// RepDet Description.
        /// </summary>
        public DataSet getCalcRepItems(String repItemMastID)
        {
            String cmdString;

            cmdString = "SELECT RepDet.Description, RepItemDet.CalcRepMastId, RepItemDet.CalcRepDetId " +
                        " FROM RepItemMast " + Settings.dbNoLockString + " INNER JOIN " +
                        " RepItemDet " + Settings.dbNoLockString +

                        " ON RepItemMast.RepItemMastID = RepItemDet.RepItemMastID INNER JOIN " +
                        " RepDet " + Settings.dbNoLockString +
                        " ON RepItemDet.CalcRepDetId = RepDet.RepDetID " +

                        " WHERE RepItemMast.R= 0 AND RepItemMast.T = 0 AND RepItemDet.R = 0 AND RepDet.R = 0 AND " +
                        " RepItemMast.RepItemMastId ='" + (repItemMastID ?? String.Empty).Replace("'", "''") + "'";

            DataSet ds;
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                ds = (DataSet)dataBase.ExecuteDataset(cn, CommandType.Text, cmdString);
            }

            return ds;
        }

        /// <summary>
        /// Executes the given SQL text unchanged on a fresh connection, so the caller is
        /// responsible for all escaping and filtering.
        /// </summary>
        public DataSet getByCommandString(String cmdString)
        {
            DataSet ds;
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                ds = (DataSet)dataBase.ExecuteDataset(cn, CommandType.Text, cmdString);
            }

            return ds;
        }


    }//End of class
}//End of namespace
