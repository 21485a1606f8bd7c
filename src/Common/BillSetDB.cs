using System.Data;

using DataAccess;

namespace Common
{
    /// The settings of the voucher sub-types (BillMast.VcTypeSubId, an AllMast row) and their
    /// number series.
    public class BillSetDB
    {
        /// The prefix of the voucher numbers of the sub-type: the prefix of its number series;
        /// empty where it has none.
        public string getVcPfix(string vcTypeSubId)
        {
            DataTable table = DataBase.Query(null, null, "SELECT NoMast.Pfix FROM AllMast INNER JOIN NoMast ON NoMast.NoMastId = AllMast.NoMastId WHERE AllMast.AllMastId = @p0", vcTypeSubId).Tables[0];
            return table.Rows.Count == 0 ? string.Empty : table.Rows[0][0].ToString();
        }
    }
}
