using System.Data;
using System.Data.Common;

using DataAccess;

namespace BIllsCollection
{
    /// The clearing houses the society presents cheques through.
    public class CCClHouseMast
    {
        /// The live clearing houses that are active (isActive 1) or not (0).
        public DataSet getClHouseMastList(int isActive)
        {
            DataBase dataBase = new DataBase();
            DbCommand command = dataBase.getSqlStringCommand("SELECT * FROM CCClHouseMast WHERE R = 0 AND IsActive = @active ORDER BY Name");
            dataBase.addInParameter(command, "@active", DbType.Int32, isActive);
            using (IDbConnection connection = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(connection, command);
            }
        }
    }
}
