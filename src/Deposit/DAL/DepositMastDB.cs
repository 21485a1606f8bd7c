using System;
using System.Data;

using Loan.DAL;

namespace Deposit.DAL
{
    /// Deposit lists for collection agents' devices.
    public class DepositMastDB
    {
        /// The deposits of the condition (on DepositViewAll) with their balance (BAL), the
        /// collections not yet posted (ShadowBal, dbo.PmcSubAcBal) and the two together (BALANCE):
        /// dtType 1 as on the status date, else as it stands now.
        public DataSet getDepositDetailWithShadowBal(string filterCondiString, string statusDate, string orderString, string yrStartDt, int dtType)
        {
            DateTime asOn = dtType == 1 ? ModuleDB.date(statusDate) : DateTime.MaxValue.Date;
            return ModuleDB.query(null, "SELECT DepositViewAll.*, ISNULL(LEDGBALANCE.BAL, 0) AS BAL, dbo.PmcSubAcBal(DepositViewAll.AcMastId, DepositViewAll.AcParentId, NULL, @p0) AS ShadowBal,"
                + " ISNULL(LEDGBALANCE.BAL, 0) + dbo.PmcSubAcBal(DepositViewAll.AcMastId, DepositViewAll.AcParentId, NULL, @p0) AS BALANCE FROM DepositViewAll"
                + " LEFT OUTER JOIN " + Deposit.DpStatus.ledgerBalance + " ON LEDGBALANCE.AcSubId = DepositViewAll.AcMastId AND LEDGBALANCE.AcMastId = DepositViewAll.AcParentId"
                + " WHERE " + filterCondiString
                + " ORDER BY " + (string.IsNullOrEmpty(orderString) ? "DepositViewAll.AcParentId, DepositViewAll.Vcno" : orderString), asOn);
        }
    }
}
