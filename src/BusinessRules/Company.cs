using System.Data;
using System.Data.Common;

using Common;
using DataAccess;

namespace BusinessRules
{
    /// The company (the society) that the login works in.
    public class Company
    {
        /// The Company row of the active head office (Settings.companyInfo.ActivePHID).
        public DataSet getCompanyInfo()
        {
            DataBase dataBase = new DataBase();
            DbCommand command = dataBase.getSqlStringCommand("SELECT Company.* FROM Company WHERE ActivePHID = @phid");
            dataBase.addInParameter(command, "@phid", DbType.String, Settings.companyInfo.ActivePHID);
            using (IDbConnection connection = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(connection, command);
            }
        }
    }
}
