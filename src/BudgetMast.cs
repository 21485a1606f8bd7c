/*
 * Keeps budget masters (BudgetMastDS data sets) through the BudgetMastDB layer. insert and update
 * pass the data set through setData and validate, and post it only when validation passes. delete
 * flags the rows as removed and posts them. postAnyWay writes through DataBase without validation.
 * The query methods pass their arguments to BudgetMastDB unchanged.
 */
using System;
using System.Data;
using Mid.DS;
using Mid.DAL;
using DataAccess;
using Common;

namespace Mid
{
    public class BudgetMast
    {
        /// <summary>
        /// Holds the outcome of the latest insert, update or delete on this instance; each of those
        /// calls overwrites it before returning it.
        /// </summary>
        private bool isValidated = false;

        #region <Post>

        public bool insert(BudgetMastDS budgetMastDS, ErrorData errorData)
        {
            setData(budgetMastDS, EntryEnum.INSERT);
            isValidated = validate(budgetMastDS, errorData, EntryEnum.INSERT);
            // When validation fails the post is skipped and false is returned; otherwise the
            // result is whatever the post returns.
            if (isValidated)
            {
                BudgetMastDB budgetMastDB = new BudgetMastDB();
                isValidated = budgetMastDB.post(budgetMastDS, EntryEnum.INSERT);
            }
            return isValidated;
        }

        public bool update(BudgetMastDS budgetMastDS, ErrorData errorData)
        {
            setData(budgetMastDS, EntryEnum.INSERT);
            isValidated = validate(budgetMastDS, errorData, EntryEnum.UPDATE);
            if (isValidated)
            {
                BudgetMastDB budgetMastDB = new BudgetMastDB();
                isValidated = budgetMastDB.post(budgetMastDS, EntryEnum.UPDATE);
            }
            return isValidated;
        }

        public bool delete(BudgetMastDS budgetMastDS, ErrorData errorData)
        {
            // Any exception from flagging or posting becomes false, and errorData gets no row, so
            // the caller learns no reason.
            try
            {
                // Every row that is not already deleted, in every table with an R column, gets R =
                // 2, so details are posted as removed along with the master.
                BusinessRules.BusinessHelper.FillDeleteFlag(budgetMastDS, "BudgetMast", "BudgetMastId");
                BudgetMastDB budgetMastDB = new BudgetMastDB();
                isValidated = budgetMastDB.post(budgetMastDS, EntryEnum.DELETE);
                return isValidated;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region <Post Anyway>

        /// <summary>
        /// Posts with the caller's entry kind and skips setData and validate; any exception gives
        /// false.
        /// </summary>
        public bool postAnyWay(BudgetMastDS budgetMastDS, EntryEnum entry)
        {
            try
            {
                DataBase database = new DataBase();
                database.postanyway(budgetMastDS, entry);
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region <Set Data>

        private void setData(BudgetMastDS budgetMastDS, EntryEnum entry)
        {
        }

        #endregion <Set Data>

        #region <Validate>

        private bool validate(BudgetMastDS budgetMastDS, ErrorData errorData, EntryEnum entry)
        {
            bool boolReturn = true;
            return boolReturn;
        }

        #endregion <Validate>

        #region <Query>

        public void fillByID(BudgetMastDS budgetMastDS, string budgetMastId)
        {
            BudgetMastDB budgetMastDB = new BudgetMastDB();
            budgetMastDB.fillByID(budgetMastDS, budgetMastId);
        }
        public string getCurBudgetMastID(string repDetID, string yrStartDt, string yrEndDt)
        {
            BudgetMastDB cBudgetMstDB = new BudgetMastDB();
            return cBudgetMstDB.getCurBudgetMastID(repDetID, yrStartDt, yrEndDt);
        }

        public DataSet getentityproperty(string budgetMastID)
        {
            BudgetMastDB cBudgetMstDB = new BudgetMastDB();
            return cBudgetMstDB.getentityproperty(budgetMastID);
        }

        public DataSet getBudgetDetList(string repmastID, string strYearStartDt, string strYearEndDt)
        {
            BudgetMastDB cBudgetMstDB = new BudgetMastDB();
           return cBudgetMstDB.getBudgetDetList(repmastID, strYearStartDt, strYearEndDt);
        }

        #endregion
    }
}
