using System.Data;
using System.Data.Common;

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
            DataBase dataBase = new DataBase();
            string sql = "SELECT BillMast.BillNo FROM InvAcRef INNER JOIN BillMast ON BillMast.BillMastId = InvAcRef.BillMastId"
                + " WHERE InvAcRef.R = 0 AND BillMast.R = 0 AND InvAcRef.RefBillMastId = @id";
            if (!string.IsNullOrEmpty(condiString))
                sql += " AND " + condiString;
            DbCommand command = dataBase.getSqlStringCommand(sql);
            dataBase.addInParameter(command, "@id", DbType.String, voucherDS.Tables["BillMast"].Rows[0]["BillMastId"].ToString());
            DataTable bills;
            using (IDbConnection connection = dataBase.GetConnection())
            {
                bills = dataBase.ExecuteDataset(connection, command).Tables[0];
            }
            bool success = true;
            foreach (DataRow bill in bills.Rows)
                success &= BusinessRules.BusinessHelper.logerror(string.Empty, "Inventory bill No. " + bill["BillNo"] + " refers to this voucher, delete the bill instead", errorData);
            return success;
        }
    }
}
