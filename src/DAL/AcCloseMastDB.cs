/*
 * Saves an account-closing bill in one transaction and keeps the closing marks on account rows in
 * step with it. post writes the BillMast table, then takes each account row the lookup returns for
 * this bill id and sets its bill link to null and IsClosed to 0. For new or modified entries it
 * then links the account named by each live Vomast row to the bill and sets IsClosed to 1.
 * fillByID loads a saved bill, and the two list methods build SQL text and return the query
 * results.
 */
using System;
using System.Data;
using Mid.DS;

namespace Mid.DAL
{
    public class AcCloseMastDB
    {
        /// <summary>
        /// This Method Used For Submit And Approve
        /// </summary>
        /// <param name="acCloseMastDS">Bill Closing DataSet</param>
        /// <param name="entry">Entry status For Save or Approve</param>
        /// <returns>Success or Failure status</returns>
        public bool post(AcCloseMastDS acCloseMastDS, Common.EntryEnum entry)
        {
            DataAccess.DataBase dataBase = new DataAccess.DataBase();
            IDbTransaction trn = null;
            DataAccess.NomastDB noMastDB = new DataAccess.NomastDB();
            // The BillMast table must hold at least one row; this read happens before the try
            // block, so an empty table throws before any connection or transaction exists.
            System.Data.DataRow billMastRow = acCloseMastDS.Tables["BillMast"].Rows[0];
            try
            {
                using (IDbConnection conn = dataBase.GetConnection())
                {
                    // Every later write passes trn, so the number, the bill and all account
                    // changes commit together at the single Commit below.
                    trn = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                    //If Fresh Row Identify New Transaction Number
                    if (entry == Common.EntryEnum.New)
                        noMastDB.createNewTransactionNumber(billMastRow, "BillNo", "Dt", trn, dataBase);
                    // manaual trn number validation
                    if (! noMastDB.validateDuplicateTransactionManualNumber(billMastRow, acCloseMastDS.Tables["BillMast"], "BillNO", "Dt", trn, dataBase))
                        throw new Exception("Duplicate Number");

                    // The BillMast steps run before any account row is touched, and Edt is read
                    // only after them, so whatever value those calls leave in Edt is the one
                    // stamped on each account row.
                    dataBase.prepareDsForUpdation(acCloseMastDS, "BillMast", entry);
                    dataBase.TrackUpdate(acCloseMastDS, entry, trn, "BillMast", "BillMastId");
                    dataBase.UpdateDataset(acCloseMastDS, entry, trn, "BillMast", "BillMastId");
                    dataBase.UpdateDataForHO(acCloseMastDS, entry, trn, "BillMast", "BillMastId");
                    string edt = Common.Utility.CleanDateTime(billMastRow["Edt"].ToString());
                    // reopen accounts previously closed by this bill
                    DataAccess.SubAccountDB subAccountDB = new DataAccess.SubAccountDB();
                    // Reopening runs for every entry value, not just New and Modify, so an entry
                    // of any other kind only releases the accounts. On an edit, accounts dropped
                    // from the bill stay reopened: with A and B closed before and only B in Vomast
                    // now, both are reopened here and only B is closed again below.
                    DataSet acMastDS =  subAccountDB.getAcMastRowByBillMastID(billMastRow["BillMastId"].ToString());
                    // Renamed so the "AcMast" table name passed to UpdateDataForHO matches.
                    acMastDS.Tables[0].TableName = "AcMast";
                    foreach(DataRow row in acMastDS.Tables["AcMast"].Rows){
                          row["Billmastid"]=DBNull.Value;
                          row["IsClosed"]=0;
                          row["Edt"]=edt;
                    }
                    dataBase.updateDataSetDirect(acMastDS, entry, trn);
                    dataBase.UpdateDataForHO(acMastDS, entry, trn, "AcMast", "AcMastID");

                    //updatation on Save And Approve
                    if (entry == Common.EntryEnum.New || entry == Common.EntryEnum.Modify)
                    {
                        DataRow[] vomastRows = acCloseMastDS.Tables["Vomast"].Select("(R = 0 OR R IS NULL)");
                        if (vomastRows.Length > 0)
                        {
                            foreach(DataRow row in vomastRows){
                                // Reading a field of a deleted row throws, so such rows are
                                // skipped.
                                if(row.RowState == DataRowState.Deleted)
                                    continue; 
                                if(row["AcSubId"] !=null  && row["AcSubId"] != DBNull.Value){
                                    // acMastDS is reused for each row's lookup; an AcSubId that
                                    // appears in two rows is closed twice with the same values.
                                    acMastDS =  subAccountDB.getAcMastRowByAcMastID(row["AcSubId"].ToString());
                                    acMastDS.Tables[0].TableName = "AcMast";
                                    foreach(DataRow acMastrow in acMastDS.Tables["AcMast"].Rows){
                                        acMastrow["Billmastid"]=billMastRow["BillMastId"];
                                        acMastrow["IsClosed"]=1;
                                        acMastrow["Edt"]=edt;
                                    }
                                    dataBase.updateDataSetDirect(acMastDS, entry, trn);
                                    dataBase.UpdateDataForHO(acMastDS, entry, trn, "AcMast", "AcMastID");
                                }
                            }
                        }
                    }
                    // If any step above throws, Commit is not reached and the finally block
                    // disposes the uncommitted transaction.
                    trn.Commit();
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (trn != null)
                    trn.Dispose();
            }
        }

        /// <summary>
        /// Method to Fill Account Closing by BillMastId
        /// </summary>
        /// <param name="acCloseMastDS">Account Closing Dataset</param>
        /// <param name="billMastID">Account Closing Bill ID</param>
        public void fillByID(AcCloseMastDS acCloseMastDS, string billMastID)
        {
            DataAccess.DataBase dataBase = new DataAccess.DataBase();
            using (IDbConnection conn = dataBase.GetConnection())
            {
                // Filling Customization
                dataBase.FillDatasetByID(acCloseMastDS, conn, "BillMastId", billMastID);
            }
        }

        /// <summary>
        /// Lists the sub-account number and name for each VoMast row with R = 0 on the given bill;
        /// the id passes through SqlText before it is quoted.
        /// </summary>
        public DataSet getSubNoValuelistByBillmastId(string billmastID)
        {
            DataAccess.DataBase dataBase = new DataAccess.DataBase();
            string qry = " SELECT  AcSub.Account,AcSub.Name,VoMast.AcmastId,VoMast.acheadid, VoMast.AcSubId  FROM AcSub " + Common.Settings.dbNoLockString + " INNER JOIN VoMast " + Common.Settings.dbNoLockString + " ON AcSub.AcMastId = VoMast.AcSubId "
                         + " WHERE VoMast.R = 0 AND VoMast.BillMastId = '" + SqlText(billmastID) + "'";
            using (IDbConnection conn = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(conn, System.Data.CommandType.Text, qry);
            }
        }

        /// <summary>
        /// paraCondiString is placed verbatim after AND, so it must be a complete boolean SQL
        /// expression; only AcSub rows with T = 0 are listed, ordered by ShortAc.
        /// </summary>
        public DataSet getNonTranAcmastList(string paraCondiString)
        {
            string qry = "SELECT AcParentId As AcMastId, AcParentId As AcHeadId, AcmastId As AcSubId,Account, Name  FROM AcSub "
                                + Common.Settings.dbNoLockString + " WHERE T = 0 AND " + paraCondiString + " ORDER BY ShortAc";
            DataAccess.DataBase dataBase = new DataAccess.DataBase();
            using (IDbConnection conn = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(conn, System.Data.CommandType.Text, qry);
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null stays null, and concatenating it adds nothing, giving ''.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
