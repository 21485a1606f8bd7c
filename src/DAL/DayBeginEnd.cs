/*
 * Records a location's day-begin or day-end date. Each post loads the LocSec row for the given ID
 * through LocDB, sets the date column, then writes the change with updateDataSetDirect and
 * UpdateDataForHO inside one read-committed transaction that is committed only after both calls
 * succeed. Any failure is rethrown as a DALException whose message ends with [Updatefailure] and
 * which keeps the original exception inside.
 */
using System;
using System.Data;
using System.Data.Common;

using BIL;
using DataAccess;
using Common;

namespace Mid.DAL
{
    class DayBeginDB
    {
        public bool post(string paraLocID,string paraDayBeginDt)
        {
            DataBase imgDB = new DataBase();
            IDbTransaction tran = null;
            try
            {
                using (IDbConnection ocon = imgDB.GetConnection())
                {
                    tran = ocon.BeginTransaction(IsolationLevel.ReadCommitted);
                    //getting dataset
                    LocDB locDB = new LocDB();
                    DataSet locDS = locDB.getLocSecByLocSecID(paraLocID);
                    // Renaming the first table to LocSec lets the next line find it by that name;
                    // Rows[0] assumes the lookup returned a row, and an empty result throws,
                    // surfacing as the DALException below.
                    locDS.Tables[0].TableName = "LocSec";
                    DataRow locDR = locDS.Tables["LocSec"].Rows[0];
                    //updating values
                    locDR["DAYBEGINDT"] = paraDayBeginDt;                    
                    //update
                    imgDB.updateDataSetDirect(locDS, EntryEnum.Modify, tran);

                    imgDB.UpdateDataForHO(locDS, EntryEnum.Modify, tran, "LocSec", "LocSecId");

                    tran.Commit();
                    return true;
                }
            }
            catch(Exception ex)
            {
                throw new DALException(ex.Message + " [Updatefailure]", ex, null);
            }
            finally
            {
                if (tran != null)
                    tran.Dispose();
            }

        }
    }

    public class DayEndDB 
    {
        public bool post(string strLocId, string paraDayEndDt,string strChkSumID)
        {           
            DataBase imgDB = new DataBase();
            IDbTransaction tran = null;
            try
            {
                using (IDbConnection ocon = imgDB.GetConnection())
                {
                    tran = ocon.BeginTransaction(IsolationLevel.ReadCommitted);
                    //getting dataset
                    LocDB locDB = new LocDB();
                    DataSet locDS = locDB.getLocSecByLocSecID(strLocId);
                    locDS.Tables[0].TableName = "LocSec";
                    DataRow locDR = locDS.Tables["LocSec"].Rows[0];
                    //updating values
                    locDR["DAYENDDT"] = paraDayEndDt;
                    // ChkSumID is overwritten only when a non-empty value is passed, so null or an
                    // empty string leaves the loaded checksum ID as it was.
                    if (strChkSumID != null && strChkSumID != string.Empty)
                    {
                        locDR["ChkSumID"] = strChkSumID;
                    }
                    //update
                    imgDB.updateDataSetDirect(locDS, EntryEnum.Modify, tran);

                    imgDB.UpdateDataForHO(locDS, EntryEnum.Modify, tran, "LocSec", "LocSecId");

                    // Commit is the last step; if anything before it throws, the transaction is
                    // disposed in finally without having been committed.
                    tran.Commit();
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new DALException(ex.Message + " [Updatefailure]", ex, null);
            }
            finally
            {
                if (tran != null)
                    tran.Dispose();
            }
        }
    }

}
