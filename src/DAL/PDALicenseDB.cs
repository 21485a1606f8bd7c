/*
 * Reads and writes Pig_License rows through the DataBase helper. Each read method opens its own
 * connection, runs one query or fill, and lets the using block dispose the connection. post writes
 * a prepared dataset inside one ReadCommitted transaction. It runs link filling, preparation,
 * tracking, the dataset update and the head-office update in a fixed order, then commits. Queries
 * built from an ID escape single quotes in it, while LicenseAgentList appends the caller's
 * condition text as given.
 */
using System;
using System.Data;
using Mid.DS;
using Mid.BO;
using DataAccess;
using SmUtils;
using Common;

namespace Mid.DAL
{
    public class PDALicenseDB
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal: O'Neil
        /// becomes O''Neil. A null input returns null, and string concatenation turns that into an
        /// empty string in the query.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public bool post(PDALicenseDS pdaLicenseDS, EntryEnum entry)
        {
            DataBase dataBase = new DataBase();
            IDbTransaction transaction = null;
            try
            {
                // Reading the first row makes post throw before any connection is opened when the
                // Pig_License table is empty.
                DataRow licenseDR = pdaLicenseDS.Tables["Pig_License"].Rows[0];

                using (IDbConnection connection = dataBase.GetConnection())
                
                {

                    // All four dataset steps below are given this transaction. Either all of their
                    // writes are committed together, or the transaction is left uncommitted and
                    // disposed in finally.
                    transaction = connection.BeginTransaction(IsolationLevel.ReadCommitted);

                    // These calls share one dataset and one transaction, and each later step works
                    // on the dataset as the earlier steps left it. Keep this order when adding or
                    // moving a step.
                    Utility.FillLink(pdaLicenseDS, "Pig_License", "Pig_LicenseId", dataBase.GetEntrydt());
                    dataBase.prepareDsForUpdation(pdaLicenseDS, "Pig_License", entry);
                    dataBase.TrackUpdate(pdaLicenseDS, entry, transaction, "Pig_License", "Pig_LicenseId");
                    dataBase.UpdateDataset(pdaLicenseDS,entry, transaction, "Pig_License", "Pig_LicenseId");
                    dataBase.UpdateDataForHO(pdaLicenseDS,entry, transaction, "Pig_License", "Pig_LicenseId");
                    transaction.Commit();
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // transaction stays null if GetConnection or BeginTransaction throws, so disposal
                // is guarded.
                if (transaction != null)
                    transaction.Dispose();
            }
        }

        /// <summary>
        /// Fills the caller's dataset in place from the record whose Pig_LicenseID matches, and
        /// returns nothing.
        /// </summary>
        public void fillByID(PDALicenseDS pdaLicenseDS,string pig_LicenseID)
        {
            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                dataBase.FillDatasetByID(pdaLicenseDS, connection, "Pig_LicenseID", pig_LicenseID);
            }
        }

        public DataSet getentityproperty(string pig_LicenseID)
        {
            // Settings.dbNoLockString is placed right after the table name, so the read uses
            // whatever table hint text that setting holds.
            string queryString = "SELECT * FROM Pig_License " + Settings.dbNoLockString +
                                 " WHERE Pig_LicenseId ='" + EscapeSql(pig_LicenseID) + "'";
            DataSet ds;

            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                ds = dataBase.ExecuteDataset(connection, CommandType.Text, queryString);
            }

            return ds;
        }

        public DataSet getLicenseByAgentID(string agentID)
        {
            // Unlike getentityproperty, this returns only the six named columns, not every column.
            string queryString = " SELECT AgentID, IsGPRS, NoOfTran, SMSKind, ReqCode, IMEINo FROM Pig_License " + Settings.dbNoLockString +
                                 " WHERE Pig_LicenseId ='" + EscapeSql(agentID) + "'";
            DataSet ds;

            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                ds = dataBase.ExecuteDataset(connection, CommandType.Text, queryString);
            }

            return ds;
        }
        internal string getLastPig_LicenseID()
        {
            // Picks the row with the highest tno among those whose R and T are both 0.
            string queryStr = "SELECT TOP(1) Pig_LicenseID From Pig_License  " + Settings.dbNoLockString + "  where Pig_License.R = 0 and Pig_License.T = 0 ORDER BY tno desc";

            object result = null;
            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                result = dataBase.ExecuteScalar(connection, CommandType.Text, queryStr);
            }

            // A null scalar result becomes an empty string, so callers test for an empty string
            // rather than null.
            return result == null ? string.Empty : result.ToString();
        }

        internal DataSet LicenseAgentList(string strCondi)
        {
            // strCondi is appended after an AND inside the left join's ON clause, not in a WHERE.
            // It narrows which AcSub rows join, but every Pig_License row still comes back, with
            // null Account and Name where nothing matches.
            string queryString = "select Pig_License.Pig_LicenseID, AcSub.Account, AcSub.Name  from Pig_License " + Settings.dbNoLockString + " left join AcSub on AcSub.AcMastId = Pig_License.AgentID and " + strCondi;

            DataBase dataBase = new DataBase();
            DataSet resultDs;

            using (IDbConnection connection = dataBase.GetConnection())
            {
                resultDs = dataBase.ExecuteDataset(connection, CommandType.Text, queryString);
            }
            return resultDs;
        }
    }
}
