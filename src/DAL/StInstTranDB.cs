/*
 * Saves a voucher held in the BillMast table of a VoucherMidDS inside one ReadCommitted
 * transaction, and reads back a filtered list of standing-instruction bills. post numbers new
 * vouchers first, then passes the dataset through four DataBase steps on the same transaction
 * before committing, and any failure is rethrown as a DALException that carries the dataset.
 * getStInstTranList joins BillMast with StinstTr, StiRefExe and StInstStatus under a condition
 * supplied by the caller, and returns the rows in a DataSet.
 */
using System;
using System.Data;
using DataAccess;
using Mid.DS;
using Common;

namespace Mid.DAL
{
    public class StInstTranDB
    {
        /// <summary>
        /// For the given voucherMidDS and entry(add? update? delete?), update the   
        /// underlying database.
        /// It takes voucherMidDS and entryEnum as parameter and returns bool 
        /// depending on the posting status.
        /// </summary>
        public bool post(VoucherMidDS voucherMidDS, EntryEnum entry)
        {
            DataBase oDataBase = new DataBase();
            // Declared outside the try so the finally block can dispose it; it stays null if
            // getting the connection fails before BeginTransaction.
            IDbTransaction oIDBT = null;
            NomastDB oNomastDB = new NomastDB();
            //for voucherMidDS,this is mandatory to use
            DataRow voucherMidDSDataRow = voucherMidDS.Tables["BillMast"].Rows[0];
            try
            {
                using (IDbConnection oIDBC = oDataBase.GetConnection())
                {

                    oIDBT = oIDBC.BeginTransaction(IsolationLevel.ReadCommitted);

                    // Only new entries are numbered. The header row, the column names BillNO and
                    // Dt, and the open transaction are passed in, so numbering runs in the same
                    // transaction as the save.
                    if (entry == EntryEnum.New)
                    {
                        oNomastDB.createNewTransactionNumber(voucherMidDSDataRow, "BillNO",
                                     "Dt", oIDBT, oDataBase);
                    }
                    // All four steps share oIDBT and run in this order, so their writes commit
                    // together or not at all.
                    oDataBase.prepareDsForUpdation(voucherMidDS, "BillMast", entry);
                    oDataBase.TrackUpdate(voucherMidDS, entry, oIDBT, "BillMast", "BillMastId");
                    oDataBase.UpdateDataset(voucherMidDS, entry, oIDBT,
                               "BillMast", "BillMastId");
                    oDataBase.UpdateDataForHO(voucherMidDS, entry, oIDBT,
                               "BillMast", "BillMastId");
                    // Reached only when every step above succeeded. An exception in any of them
                    // skips the commit and goes to the catch.
                    oIDBT.Commit();
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new DALException("Updataion failure", ex, voucherMidDS);
            }
            finally
            {
                // Runs on both success and failure, so the transaction is released either way.
                if (oIDBT != null)
                {
                    oIDBT.Dispose();
                }
            }
        }
        
        /// <summary>
        /// This method will be used to fetch standing instruction transactions (StinstTr) 
        /// </summary>
        /// <param name="paraCondiString">Filter String</param>
        public DataSet getStInstTranList(string paraCondiString)
        {
            string nolock=Settings.dbNoLockString;
            // UN shows AP when AID is set and the stored UN otherwise; for example, AID null with
            // UN 'x' gives 'x'. Only unremoved (R = 0) bills with T of 0 or -1 are listed.
            // paraCondiString follows an AND, so it must be a complete condition.
            string commandText = " SELECT Billmast.BillmastId, Billmast.Dt, Billmast.BillNo, Billmast.TotDr, " +
                         " Billmast.AP, Billmast.UC,Billmast.VctypeId,StiRefExe.StiActiontype, StiRefExe.StiReason, StInstStatus.PLCodeName As StatusName," +
                         "StiRefExe.ToUserID,Billmast.UID,Billmast.UCID,Billmast.AID, " +
                         " CASE WHEN BILLMAST.AID IS NULL THEN  BILLMAST.UN ELSE BILLMAST.AP END  AS UN " +
                         " FROM Billmast "+nolock +
                         " INNER JOIN  StinstTr " +nolock +
                         " ON Billmast.BillmastId = StinstTr.BillMastId AND StinstTr.R = 0" +
                         " INNER JOIN  StiRefExe "+nolock +
                         " ON Billmast.BillmastId = StiRefExe.BillMastId AND StiRefExe.R = 0" +
                         " INNER JOIN  StInstStatus "+nolock +
                         " ON StiRefExe.StiActiontype = StInstStatus.IntCode" +
                         " WHERE Billmast.R = 0 AND (Billmast.T = 0 OR Billmast.T =-1) AND " + paraCondiString +
                         " ORDER BY Billmast.dT,Billmast.pFIX,Billmast.VCNO,Billmast.SFIX";
            DataSet resultDataSet;
            DataBase oDataBase = new DataBase();
            using (IDbConnection cn = oDataBase.GetConnection())
            {
                resultDataSet = oDataBase.ExecuteDataset(cn, CommandType.Text, commandText);
            }
            return resultDataSet; 
        }
    }

}
