using System.Data;

using Common;
using DataAccess;

namespace Inventory
{
    /// The inventory bills (trade in and out) that refer to a voucher of the books (InvAcRef
    /// rows: the bill BillMastId, the voucher RefBillMastId).
    public class InvAcRef
    {
        /// False, with the reason, where a live inventory bill refers to the voucher of the
        /// DataSet (its first BillMast row): the voucher goes only with the bill. condiString,
        /// where given, is a further condition on InvAcRef.
        public bool validateDelete(DataSet voucherDS, ErrorData errorData, string condiString)
        {
            string sql = "SELECT BillMast.BillNo FROM InvAcRef INNER JOIN BillMast ON BillMast.BillMastId = InvAcRef.BillMastId"
                + " WHERE InvAcRef.R = 0 AND BillMast.R = 0 AND InvAcRef.RefBillMastId = @p0";
            if (!string.IsNullOrEmpty(condiString))
                sql += " AND " + condiString;
            DataTable bills = DataBase.Query(null, null, sql, voucherDS.Tables["BillMast"].Rows[0]["BillMastId"].ToString()).Tables[0];
            bool success = true;
            foreach (DataRow bill in bills.Rows)
                success &= BusinessRules.BusinessHelper.logerror(string.Empty, "Inventory bill No. " + bill["BillNo"] + " refers to this voucher, delete the bill instead", errorData);
            return success;
        }
    }
}
