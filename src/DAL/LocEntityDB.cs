/*
 * Stores and reads LocEntityM records. post runs prepareDsForUpdation, TrackUpdate, UpdateDataset
 * and UpdateDataForHO in that order on one transaction, and commits only after all four return.
 * The read methods each open a connection, run one query or fill, and dispose it.
 */
namespace Mid.DAL
{
    using System;
    using System.Data;

    using DataAccess;
    using Common;

    using Mid.DS;

    internal class LocEntityDB
    {
        /// <summary>
        /// This method is used to save the data.
        /// </summary>
        /// <param name="locEntityDS"></param>
        /// <param name="entry"></param>
        /// <returns></returns>
        public bool post(LocEntityDS locEntityDS, EntryEnum entry)
        {
            DataBase db = new DataBase();
            IDbTransaction dbTrans = null;

            try
            {
                using (IDbConnection dbCon = db.GetConnection())
                {
                    dbTrans = dbCon.BeginTransaction(IsolationLevel.ReadCommitted);

                    // Preparation runs first, so the three write calls that follow see the dataset
                    // already set up for the given entry mode. All of them share dbTrans, so a
                    // throw in any one leaves the whole save uncommitted.
                    db.prepareDsForUpdation(locEntityDS, "LocEntityM", entry);
                    db.TrackUpdate(locEntityDS, entry, dbTrans, "LocEntityM", "LocEntityMID");
                    db.UpdateDataset(locEntityDS, entry, dbTrans, "LocEntityM", "LocEntityMID");
                    db.UpdateDataForHO(locEntityDS, entry, dbTrans, "LocEntityM", "LocEntityMID");
                    dbTrans.Commit();
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dbTrans != null) dbTrans.Dispose();
            }
        }

        /// <summary>
        ///  This method helps in retrieving the records from database for supplied primary key value as record Id
        /// </summary>
        /// <param name="locEntityDS"></param>
        /// <param name="locEntityMID"></param>

        public void fillByID(LocEntityDS locEntityDS, string locEntityMID)
        {
            DataBase db = new DataBase();

            using (IDbConnection dbConn = db.GetConnection())
            {
                // Loads the rows keyed by LocEntityMID into the caller's typed dataset rather than
                // returning a new one.
                db.FillDatasetByID(locEntityDS, dbConn, "LocEntityMID", locEntityMID);

            }
        }

        //This method is used to get the detail of entity property
        public DataSet getentityproperty(string locEntityMID)
        {

            // Returns every column of the single master row; the ID is quote-escaped, and
            // dbNoLockString is placed right after the table name.
            string strSql = "SELECT LocEntityM.* FROM LocEntityM " + Settings.dbNoLockString +
                            " WHERE LocEntityM.LocEntityMId ='" + MidDBHelper.escapeSqlValue(locEntityMID) + "'";

            DataBase db = new DataBase();
            using (IDbConnection dbConn = db.GetConnection())
            {
                return db.ExecuteDataset(dbConn, CommandType.Text, strSql);

            }
        }

        //This method is used to get the List of EntityProperty based on the filter
        public DataSet getLocEntityList(string filterstring, string orderstring)
        {
            // filterstring and orderstring go into the SQL unchanged, so they must be valid
            // fragments over LocEntityM/LocEntityD columns, and orderstring must not be empty. The
            // DISTINCT IN subquery lets a master with several matching live detail rows appear
            // once. The inner join keeps only masters with an IntSlabTr row where R = 0, and
            // REMARK joins both remarks with a space: Main and Slab A give Main Slab A.
            string strSql = "SELECT LocEntityM.LocEntityMID,LocEntityM.Dt, LocEntityM.Remark + ' ' + IntSlabTr.Remark AS REMARK FROM LocEntityM " +
                            " INNER JOIN IntSlabTr ON LocEntityM.IntSlabTrId = IntSlabTr.IntSlabTrId AND IntSlabTr.R = 0 " +
                            " WHERE LocEntityM.LocEntityMID IN (SELECT distinct locentitym.locentitymid from locentitym " +
                            " inner join locentityd on locentitym.LocEntityMID = locentityd.LocEntityMID " +
                            " WHERE LocEntityM.R = 0 AND locentityd.r = 0 AND " + filterstring + ") ORDER BY " + orderstring;
            DataBase db = new DataBase();
            using (IDbConnection conn = db.GetConnection())
            {
                return db.ExecuteDataset(conn, CommandType.Text, strSql);
            }
        }
    }
}
