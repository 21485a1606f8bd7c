using System.Data;

namespace SmUtils
{
    /// Small DataTable helpers.
    public static class TableHelper
    {
        /// Copies the values of the columns that both rows hold.
        public static void CopyData(DataRow source, DataRow target)
        {
            foreach (DataColumn column in source.Table.Columns)
            {
                if (target.Table.Columns.Contains(column.ColumnName) && !target.Table.Columns[column.ColumnName].ReadOnly)
                    target[column.ColumnName] = source[column];
            }
        }

        /// Deletes the rows (an added row is removed, a stored row is marked deleted).
        public static void deleteRows(DataRow[] rows)
        {
            foreach (DataRow row in rows)
            {
                if (row.RowState != DataRowState.Deleted && row.RowState != DataRowState.Detached)
                    row.Delete();
            }
        }

        public static void deleteRows(DataTable table)
        {
            DataRow[] rows = new DataRow[table.Rows.Count];
            table.Rows.CopyTo(rows, 0);
            deleteRows(rows);
        }

        public static void deleteRows(DataRow row)
        {
            deleteRows(new DataRow[] { row });
        }
    }
}
