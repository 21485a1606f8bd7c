using System.Data;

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
            return DataBase.Query(null, null, "SELECT * FROM CfMast WHERE CfMastId = @p0", cfMastId);
        }
    }
}
