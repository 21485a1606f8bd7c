using System.Data;

namespace DataAccess
{
    /// Rows of an account (AcMast, AcExtra) for the callers to change and write back.
    public class SubAccountDB
    {
        /// The AcExtra rows of the account.
        public DataSet getAcExtaRowByAcMastID(string acMastId)
        {
            return DataBase.Query(null, null, "SELECT * FROM AcExtra WHERE AcMastId = @p0 AND R = 0", acMastId);
        }

        /// The AcMast row of the account.
        public DataSet getAcMastRowByAcMastID(string acMastId)
        {
            return DataBase.Query(null, null, "SELECT * FROM AcMast WHERE AcMastId = @p0", acMastId);
        }

        /// The accounts that the voucher (BillMastId) closed.
        public DataSet getAcMastRowByBillMastID(string billMastId)
        {
            return DataBase.Query(null, null, "SELECT * FROM AcMast WHERE BillMastId = @p0 AND R = 0", billMastId);
        }
    }
}
