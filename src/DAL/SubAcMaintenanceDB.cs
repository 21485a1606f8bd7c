/*
 * Runs one SQL command built by the caller as a single committed transaction and reports success
 * as true.
 */
using System;
using System.Data;
using DataAccess;
using Mid.DS;
using Common;

namespace Mid.DAL
{
    class SubAcMaintenanceDB
    {
        /// <summary>
        /// Executes the given update command inside a transaction.
        /// Returns true when the command has been committed.
        /// </summary>
        public bool post(string cmdUpDtString)
        {
            DataBase oDataBase = new DataBase();
            IDbTransaction oIDBT = null;
            try
            {
                using (IDbConnection oIDBC = oDataBase.GetConnection())
                {

                    oIDBT = oIDBC.BeginTransaction(IsolationLevel.ReadCommitted);

                    // The whole command text runs as one statement batch on the transaction.
                    oDataBase.ExecuteNonQuery(oIDBT, CommandType.Text, cmdUpDtString);

                    oIDBT.Commit();
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including commit, is rethrown as a plain Exception whose message
                // holds the full text of the original exception.
                throw new Exception("UPDATION FAILED" + ex.ToString());
            }
            finally
            {
                if (oIDBT != null)
                {
                    oIDBT.Dispose();
                }
            }
        }
            
    }
}
