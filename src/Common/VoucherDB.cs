using System.Data;
using System.Data.Common;

using DataAccess;

namespace Common
{
    /// The stored rows of a voucher, for the caller to change and write back.
    public class VoucherDB
    {
        /// The BillMast row of the voucher.
        public DataSet getBillMastByBillMastID(string billMastId)
        {
            return query("SELECT * FROM BillMast WHERE BillMastId = @id", billMastId);
        }

        /// The live Voucher lines of the voucher.
        public DataSet getVoucherByBillMastID(string billMastId)
        {
            return query("SELECT * FROM Voucher WHERE BillMastId = @id AND R = 0", billMastId);
        }

        private static DataSet query(string sql, string id)
        {
            DataBase dataBase = new DataBase();
            DbCommand command = dataBase.getSqlStringCommand(sql);
            dataBase.addInParameter(command, "@id", DbType.String, id);
            using (IDbConnection connection = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(connection, command);
            }
        }
    }
}
