using System.Data;

using DataAccess;

namespace BIllsCollection
{
    /// The clearing houses the society presents cheques through.
    public class CCClHouseMast
    {
        /// The live clearing houses that are active (isActive 1) or not (0).
        public DataSet getClHouseMastList(int isActive)
        {
            return DataBase.Query(null, null, "SELECT * FROM CCClHouseMast WHERE R = 0 AND IsActive = @p0 ORDER BY Name", isActive);
        }
    }
}
