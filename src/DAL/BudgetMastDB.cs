/*
 * Saves and reads budget headers in BudgetMast and budget lines through BudgetViewAll. post
 * prepares, tracks, checks for a duplicate, then writes inside one transaction. A duplicate is
 * another BudgetMast row with the same RepDetId, year start, year end and LocId. The getters
 * escape quotes in their ID arguments and return a DataSet or a single BudgetMastID.
 */
using System;
using DataAccess;
using Common;
using System.Data;
using Mid.DS;

namespace Mid.DAL
{
    class BudgetMastDB
    {
        public bool post(BudgetMastDS budgetMastDS,EntryEnum entry)
        {
            DataBase dataBase = new DataBase();
            IDbTransaction tran = null;
            try
            {
                using (IDbConnection cn = dataBase.GetConnection())
                {                    
                    tran = cn.BeginTransaction(IsolationLevel.ReadCommitted);
                    dataBase.prepareDsForUpdation(budgetMastDS ,"BudgetMast",entry);
                    dataBase.TrackUpdate(budgetMastDS, entry, tran, "BudgetMast", "BudgetMastId");
                    // The duplicate check runs after TrackUpdate but before UpdateDataset; on
                    // failure it throws, so Commit is skipped and nothing is written.
                    if (!validateDuplicateBudgetEntry(budgetMastDS.Tables["BudgetMast"].Rows[0],
                        entry, tran, dataBase))
                    {
                        throw new Exception("DUPLICATE BUDGET ENTRY IS NOT ALLOWED");
                    }
                    dataBase.UpdateDataset(budgetMastDS, entry, tran, "BudgetMast", "BudgetMastId");
                    dataBase.UpdateDataForHO(budgetMastDS, entry, tran, "BudgetMast", "BudgetMastId");
                    tran.Commit();
                    return true;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (tran != null)
                    tran.Dispose();
            }
        }
        public void fillByID(BudgetMastDS budgetMastDS, string budgetMastId)
        {
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                dataBase.FillDatasetByID(budgetMastDS, cn, "BudgetMastId", budgetMastId);
            }
        }
        /// <summary>
        /// For a new entry, any match makes the entry a duplicate. For an edit, a match counts only
        /// if it has a different ID: editing budget B1 when the lookup returns B1 passes, but B2
        /// fails.
        /// </summary>
        private bool validateDuplicateBudgetEntry(DataRow budgetMastRow, EntryEnum entry,
            IDbTransaction tran, DataBase dataBase)
        {
            bool status = true;                        
            string budgetMastID = "";
            // getBudgetMastID opens its own connection, so this lookup does not run inside tran.
            // The condition has no R or T filter, so flagged rows count as matches too.
            budgetMastID = getBudgetMastID("RepDetId ='" +
                budgetMastRow["RepDetId"].ToString().Replace("'", "''") + "' AND YearStartDt ='" +
                Utility.CleanDate(budgetMastRow["YearStartDt"].ToString()) + "' AND YearEndDt ='" +
                Utility.CleanDate(budgetMastRow["YearEndDt"].ToString()) + "' AND LocId ='" + budgetMastRow["LocId"].ToString().Replace("'", "''") + "'");

            if (budgetMastID != null && budgetMastID != string.Empty)
            {
                if (entry == EntryEnum.Added)
                    status = false;
                else if (budgetMastID != budgetMastRow["BudgetMastID"].ToString())
                    status = false;
            }
            return status;
        }
        private string getBudgetMastID(string filterCondiString)
        {
            string sql = "SELECT BudgetMastID FROM BudgetMast " + Settings.dbNoLockString +
                " WHERE " + filterCondiString;
            DataBase dataBase = new DataBase();

            using (IDbConnection cn = dataBase.GetConnection())
            {
                object val = dataBase.ExecuteScalar(cn, CommandType.Text, sql);
                return val == null || val == DBNull.Value ? string.Empty : val.ToString();
            }

        }
        /// <summary>
        /// Looks up the live budget for the active location, Settings.companyInfo.ActivePHID, with
        /// both dates passed through Utility.CleanDate. It returns an empty string when there is
        /// none.
        /// </summary>
        public string getCurBudgetMastID(string repDetID, string yrStartDt, string yrEndDt)
        {
            CompanyDB companyDB = new CompanyDB();
            string sql = "SELECT BudgetMastID FROM BudgetMast " + Settings.dbNoLockString + 
                " WHERE R=0 AND T = 0 AND RepDetId ='" + (repDetID ?? string.Empty).Replace("'", "''") + "' AND LocId ='" 
                + Settings.companyInfo.ActivePHID + "' AND YearStartDt ='" +
                Utility.CleanDate(yrStartDt) + "' AND YearEndDt ='" + Utility.CleanDate(yrEndDt) + "'";
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                object val = dataBase.ExecuteScalar(cn, CommandType.Text, sql);
                return val == null || val == DBNull.Value ? string.Empty : val.ToString();
            }
        }
        /// <summary>
        /// Has no R or T filter, so flagged budgets are returned too.
        /// </summary>
        public DataSet getentityproperty(string budgetMastID)
        {
            string sql = "SELECT BudgetMast.* FROM BudgetMast WHERE BudgetMastId ='" + (budgetMastID ?? string.Empty).Replace("'", "''") + "'";
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(cn, CommandType.Text, sql);
            }
        }
        /// <summary>
        /// The dates are inserted with quotes doubled but without Utility.CleanDate, so they must
        /// already be in the form the database expects.
        /// </summary>
        public DataSet getBudgetDetList(string repmastID, string strYearStartDt, string strYearEndDt)
        {
            string sql = "SELECT BudgetMastID, LocID, RepDetId, TotAmount, " +
                " YearStartDt, YearEndDt, BudgetDetID, Dt, Amount, RepMastID " +
                " FROM BudgetViewAll WHERE RepmastId ='" + (repmastID ?? string.Empty).Replace("'", "''") + "' AND YearStartDt ='" +
                (strYearStartDt ?? string.Empty).Replace("'", "''") + "' AND YearEndDt ='" + (strYearEndDt ?? string.Empty).Replace("'", "''") + "'";
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(cn, CommandType.Text, sql);
            }
        }
    }
}
