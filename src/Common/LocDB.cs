using System.Data;
using System.Data.Common;

using DataAccess;

namespace Common
{
    /// Reads of the locations (LocSec rows).
    public class LocDB
    {
        /// The LocSec row of the location, the first table of the DataSet; no row where there is
        /// no such location.
        public DataSet getLocSecByLocSecID(string locSecId)
        {
            DataBase dataBase = new DataBase();
            DbCommand command = dataBase.getSqlStringCommand("SELECT * FROM LocSec WHERE LocSecId = @id");
            dataBase.addInParameter(command, "@id", DbType.String, locSecId);
            using (IDbConnection connection = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(connection, command);
            }
        }
    }
}
