/*
 * Closes one business day for a location section. It writes the day-end date into the section's
 * LocSec row, then stamps every BillMast memo dated on or before that day whose UCID is still
 * null. Both edits go through updateDataSetDirect and UpdateDataForHO under one transaction. The
 * pending memos are read by getPendingAuthonticateList on its own connection before they are
 * edited.
 */
namespace Mid.DAL
{
    using System;
    using System.Data;

    using DataAccess;
    using Common;

    public class InventoryDayEndDB
    {
        /// <summary>
        /// This method will close the transaction for a particular business day
        /// </summary>
        /// <param name="strLocId"></param>
        /// <param name="paraDayEndDt"></param>
        public bool post(string strLocId, string paraDayEndDt)
        {
            DataBase db = new DataBase();
            IDbTransaction dbTrans = null;

            try
            {
                using (IDbConnection dbCon = db.GetConnection())
                {
                    // The LocSec edit and the memo edits share this transaction, so nothing is
                    // committed unless every step up to Commit succeeds.
                    dbTrans = dbCon.BeginTransaction(IsolationLevel.ReadCommitted);

                    LocDB locDB = new LocDB();
                    DataSet locSecDS = locDB.getLocSecByLocSecID(strLocId);
                    //Rename Table for updation
                    locSecDS.Tables[0].TableName = "LocSec";
                    // Rows[0] assumes the section exists; an empty result throws here and is
                    // wrapped below like any other failure.
                    DataRow dr = locSecDS.Tables["LocSec"].Rows[0];
                    dr["DAYENDDT"] = paraDayEndDt;

                    db.updateDataSetDirect(locSecDS, EntryEnum.Edit, dbTrans);
                    db.UpdateDataForHO(locSecDS, EntryEnum.Edit, dbTrans, "LocSec", "LocSecId");

                    DataSet pMemoMidDS = getPendingAuthonticateList(paraDayEndDt, strLocId);
                    //Rename Table for updation
                    pMemoMidDS.Tables[0].TableName = "Billmast";
                    foreach (DataRow memoRow in pMemoMidDS.Tables["Billmast"].Rows)
                    {
                        // A non-null UCID takes the row out of the "ucid is null" filter, so a
                        // later day-end does not pick it up again.
                        memoRow["UCID"] = "#P";
                        memoRow["Edt"] = db.GetEntrydt();
                    }

                    db.updateDataSetDirect(pMemoMidDS, EntryEnum.Edit, dbTrans);
                    db.UpdateDataForHO(pMemoMidDS, EntryEnum.Edit, dbTrans, "BillMast", "BillMastId");

                    dbTrans.Commit();
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Every failure surfaces as DALException, with the original exception kept as the
                // inner exception and the tag appended to the message.
                throw new Common.DALException(ex.Message + " [Updatefailure]", ex, null);
            }
            finally
            {
                if (dbTrans != null) dbTrans.Dispose();
            }
        }

        //This method will fetch those Memos which are still pending authentication up to the given date.
        public DataSet getPendingAuthonticateList(string strDT, string strSecId)
        {

            // dt <= strDT includes the closing day and all earlier days; both values are
            // quote-escaped before they go into the literals.
            string strSql = "SELECT *  from billmast where ucid is null and billmast.dt<='" + MidDBHelper.escapeSqlValue(strDT) + "' and SecId = '" + MidDBHelper.escapeSqlValue(strSecId) + "'";

            DataBase dB = new DataBase();

            IDbConnection conn = dB.GetConnection();

            try
            {
                return dB.ExecuteDataset(conn, CommandType.Text, strSql);
            }
            finally
            {
                if (conn != null) conn.Dispose();
            }
        }

    }
}
