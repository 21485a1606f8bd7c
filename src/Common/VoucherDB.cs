using System.Data;

using DataAccess;

namespace Common
{
    /// The stored rows of a voucher, for the caller to change and write back.
    public class VoucherDB
    {
        /// The BillMast row of the voucher.
        public DataSet getBillMastByBillMastID(string billMastId)
        {
            return DataBase.Query(null, null, "SELECT * FROM BillMast WHERE BillMastId = @p0", billMastId);
        }

        /// The live Voucher lines of the voucher.
        public DataSet getVoucherByBillMastID(string billMastId)
        {
            return DataBase.Query(null, null, "SELECT * FROM Voucher WHERE BillMastId = @p0 AND R = 0", billMastId);
        }
    }
}
