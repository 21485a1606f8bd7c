using System.Data;

namespace Common
{
    /// Validation errors of a business call, one row each, read back by the caller.
    public class ErrorData : DataSet
    {
        public const string ErrorTable = "Error";

        public ErrorData()
        {
            DataTable table = new DataTable(ErrorTable);
            table.Columns.Add("ErrorCode", typeof(string));
            table.Columns.Add("ErrorMsg", typeof(string));
            Tables.Add(table);
        }
    }
}
