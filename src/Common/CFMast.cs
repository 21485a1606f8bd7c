using System.Data;
using System.Data.Common;

using DataAccess;

namespace Common
{
    /// The CfMast rows: an account (CfAcmastId) that a voucher of report #VT24 closes when it has
    /// expired (IsClosed).
    public class CFMast
    {
        /// The CfMast row with the id, for the caller to change and write back.
        public DataSet getCFMastByID(string cfMastId)
        {
            DataBase dataBase = new DataBase();
            DbCommand command = dataBase.getSqlStringCommand("SELECT * FROM CfMast WHERE CfMastId = @id");
            dataBase.addInParameter(command, "@id", DbType.String, cfMastId);
            using (IDbConnection connection = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(connection, command);
            }
        }
    }
}
