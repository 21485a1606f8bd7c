using System.Data;

using DataAccess;

namespace Common
{
    /// Reads of the general masters (AllMast).
    public class AllmastDB
    {
        /// The parent (the type) of a general master row; empty where there is no such row.
        public string getParentById(string allMastId)
        {
            DataSet ds = DataBase.Query(null, null, "SELECT AllParentId FROM AllMast WHERE AllMastId = @p0", allMastId);
            return ds.Tables[0].Rows.Count == 0 ? string.Empty : ds.Tables[0].Rows[0]["AllParentId"].ToString();
        }
    }
}
