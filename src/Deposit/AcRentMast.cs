using System.Data;

using Loan.DAL;

namespace Deposit
{
    /// Lockers rented out (AcRentMast) and the deposits pledged for them.
    public class AcRentMast
    {
        /// The lockers whose pledged deposit the condition (on AcRentMast, e.g. DpAcSubId) selects,
        /// with the locker's account number and the pledge's ReleaseDt.
        public DataSet getPledgedDpLockerList(string condiString, IDbConnection connection)
        {
            return ModuleDB.query(connection, "SELECT AcRentMast.*, AcMast.Account FROM AcRentMast INNER JOIN AcMast ON AcMast.AcMastId = AcRentMast.AcMastId"
                + " WHERE AcRentMast.R = 0 AND " + condiString);
        }
    }
}
