/*
 * Cleans and checks the pledge-salary rows of a sub-account set before it is saved; validate calls
 * it as its final step.
 */
using System;
using System.Data;
using BusinessRules;
using Common;
using DataAccess;
using Mid.DAL;

namespace Mid
{
    public partial class MidSubAc
	{
        #region Obsoletefuctions(Making Private)
        /// <summary>
        /// Deletes rows whose PaySalDmdMastID and Remark are both null or empty, then checks only
        /// the first remaining row. That row's PaySalDmdMastID must be valid for the account's
        /// PartyMastId.
        /// </summary>
        private bool validatePledgeSalary(DataTable myPledgeSalaryTable, DataRow myAcmastRow, ErrorData errorData)
        {
            bool isValid = true;

            string condiString = "(PaySalDmdMastID IS NULL OR PaySalDmdMastID ='') AND (Remark IS NULL OR Remark = '')";
            DataRow[] deleteJobRow = myPledgeSalaryTable.Select(condiString);
            if (deleteJobRow.Length > 0)
            {
                SmUtils.TableHelper.deleteRows(deleteJobRow);
            }

            //validate salary pay id
            if (myPledgeSalaryTable.Rows.Count != 0)
            {
                // Rows marked Deleted stay in Rows and throw when their fields are read, so a
                // deleted first row is not checked.
                if (myPledgeSalaryTable.Rows[0].RowState != DataRowState.Deleted)
                {
                    if (!(myPledgeSalaryTable.Rows[0]["PaySalDmdMastID"] is System.DBNull))
                    {
                        Loan.DAL.PayOrgMastDB payDB = new Loan.DAL.PayOrgMastDB();
                        if (!payDB.isValidPaySalDMDIDforParty(myPledgeSalaryTable.Rows[0]["PaySalDmdMastID"].ToString(), myAcmastRow["PartyMastId"].ToString()))
                        {
                            isValid &= BusinessHelper.logerror(string.Empty, "Invalid Pay Demand.Ref,This customer Employee No.Ref Not mentioned in Organisation Master entry", errorData);
                        }
                    }
                    
                }
            }
            return isValid;
        }
        #endregion
    }
}
