using System.Data;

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
            return DataBase.Query(null, null, "SELECT * FROM LocSec WHERE LocSecId = @p0", locSecId);
        }
    }
}
