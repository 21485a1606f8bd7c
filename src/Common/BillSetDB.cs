using System.Data;
using System.Data.Common;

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
            DataBase dataBase = new DataBase();
            DbCommand command = dataBase.getSqlStringCommand("SELECT NoMast.Pfix FROM AllMast INNER JOIN NoMast ON NoMast.NoMastId = AllMast.NoMastId WHERE AllMast.AllMastId = @id");
            dataBase.addInParameter(command, "@id", DbType.String, vcTypeSubId);
            using (IDbConnection connection = dataBase.GetConnection())
            {
                DataTable table = dataBase.ExecuteDataset(connection, command).Tables[0];
                return table.Rows.Count == 0 ? string.Empty : table.Rows[0][0].ToString();
            }
        }
    }
}
