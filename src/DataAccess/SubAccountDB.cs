using System.Data;
using System.Data.Common;

namespace DataAccess
{
    /// Rows of an account (AcMast, AcExtra) for the callers to change and write back.
    public class SubAccountDB
    {
        /// The AcExtra rows of the account.
        public DataSet getAcExtaRowByAcMastID(string acMastId)
        {
            return query("SELECT * FROM AcExtra WHERE AcMastId = @id AND R = 0", acMastId);
        }

        /// The AcMast row of the account.
        public DataSet getAcMastRowByAcMastID(string acMastId)
        {
            return query("SELECT * FROM AcMast WHERE AcMastId = @id", acMastId);
        }

        /// The accounts that the voucher (BillMastId) closed.
        public DataSet getAcMastRowByBillMastID(string billMastId)
        {
            return query("SELECT * FROM AcMast WHERE BillMastId = @id AND R = 0", billMastId);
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
