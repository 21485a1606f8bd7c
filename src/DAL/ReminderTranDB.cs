/*
 * Saves a reminder transaction DataSet whose StiRemTrMast table holds the record in row 0.
 * Numbering, preparation, tracking, update and HO update all run on one DataBase instance inside a
 * single ReadCommitted transaction, which is committed only after every step returns.
 */
using Common;
using DataAccess;
using System;
using System.Data;

namespace Mid.DAL
{
    class ReminderTranDB
    {
        public Boolean post(DataSet reminderTranDS, EntryEnum entry)
        {
            DataBase dataBase = new DataBase();
            IDbTransaction tran = null;
            NomastDB nomastDB = new NomastDB();
            // The row is read before the try block, so a missing table or empty row collection
            // throws here without being wrapped in DALException.
            DataRow currentRow = reminderTranDS.Tables["StiRemTrMast"].Rows[0];
            try
            {
                using (IDbConnection cn = dataBase.GetConnection())
                {
                    tran = cn.BeginTransaction(IsolationLevel.ReadCommitted);
                    if (entry == EntryEnum.New)
                    {
                        // Only new entries get a number, written into the RemTrNo column with Dt
                        // passed alongside, inside the same transaction.
                        nomastDB.createNewTransactionNumber(currentRow, "RemTrNo", "Dt", tran, dataBase);
                    }
                    dataBase.prepareDsForUpdation(reminderTranDS, "StiRemTrMast", entry);
                    dataBase.TrackUpdate(reminderTranDS, entry, tran, "StiRemTrMast", "StiRemTrMastId");
                    dataBase.UpdateDataset(reminderTranDS, entry, tran, "StiRemTrMast", "StiRemTrMastId");
                    dataBase.UpdateDataForHO(reminderTranDS, entry, tran, "StiRemTrMast", "StiRemTrMastId");
                    tran.Commit();
                    return true;
                }
            }
            catch (Exception ee)
            {
                // Any failure, including one from Commit, surfaces as DALException carrying the
                // DataSet, and the uncommitted transaction is disposed in finally.
                throw new DALException("Updataion failure", ee, reminderTranDS);
            }
            finally
            {
                if (tran != null)
                    tran.Dispose();
            }
        }


    }//End of class
}//End of namespace
