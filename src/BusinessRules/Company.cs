using System.Data;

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
            return DataBase.Query(null, null, "SELECT Company.* FROM Company WHERE ActivePHID = @p0", Settings.companyInfo.ActivePHID);
        }
    }
}
