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
            IDbTransaction isUpdated = null;
            try
            {
                using (IDbConnection oIDBC = oDataBase.GetConnection())
                {

                    isUpdated = oIDBC.BeginTransaction(IsolationLevel.ReadCommitted);

                    oDataBase.ExecuteNonQuery(isUpdated, CommandType.Text, cmdUpDtString);

                    isUpdated.Commit();
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("UPDATION FAILED" + ex.ToString());
            }
            finally
            {
                if (isUpdated != null)
                {
                    isUpdated.Dispose();
                }
            }
        }
            
    }
}
