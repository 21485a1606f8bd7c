using System.Data;

using Loan.DAL;

namespace Deposit
{
    /// Interest rates of current and cash-credit accounts (IntSlab), each in force from its date.
    public class IntSlab
    {
        /// The rates of the account set up to the date (Dt, DrIntRate, CrIntRate, IntRate), in order.
        public DataSet getCACInterestRateList(string phId, string acMastId, string toDate)
        {
            return ModuleDB.query(null, "SELECT IntSlabId, AcMastId, Dt, DrIntRate, CrIntRate, IntRate FROM IntSlab WHERE AcMastId = @p0 AND R = 0"
                + " AND Dt <= @p1 AND (@p2 = '' OR PhID IS NULL OR PhID = @p2) ORDER BY Dt", acMastId, ModuleDB.date(toDate), phId ?? string.Empty);
        }
    }
}
