/*
 * Builds the schema of the BrVoCon table, fifteen typed columns keyed on BrVoConID, and adds it to
 * a caller's VoucherMidDS. The public add method calls the private builder, which creates each
 * column with its type, nullability and any default, then sets the key. The table starts with no
 * rows.
 */
using System;
using System.Data;

using Common;

namespace Mid.DS
{
    public class BReconcilTranTables
    {
        /// <summary>
        /// Returns BrVoCon table , Columns
        /// </summary>
        private DataTable getBrVoConTable()
        {
            DataTable brVoConTable = new DataTable("BrVoCon");
            // One variable is reused for every column: each block assigns a fresh DataColumn, so
            // columns already added are left as they were.
            DataColumn column;

            column = new DataColumn();
            column.ColumnName = "BrVoConID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            brVoConTable.Columns.Add(column);

            // R, T and SlNo default to 0, so rows made with NewRow hold 0 there until they are
            // set.
            column = new DataColumn();
            column.ColumnName = "R";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            brVoConTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "T";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            brVoConTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "SlNo";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            brVoConTable.Columns.Add(column);

            // LocID, EDt and PhID are required but have no default, so each must be set before
            // Rows.Add, which otherwise throws NoNullAllowedException.
            column = new DataColumn();
            column.ColumnName = "LocID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            brVoConTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "EDt";
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = false;
            brVoConTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "PhID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            brVoConTable.Columns.Add(column);

            // TNo defaults to an empty string, which meets the non-null rule without the caller
            // setting it.
            column = new DataColumn();
            column.ColumnName = "TNo";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.DefaultValue = string.Empty;
            brVoConTable.Columns.Add(column);

            // From here to the end every column accepts DBNull; Dr and Cr are independent, so a
            // row may hold both, one or neither.
            column = new DataColumn();
            column.ColumnName = "BillMastId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            brVoConTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "VoMastId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            brVoConTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "FBrVoDetId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            brVoConTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "TBrVoDetId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            brVoConTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "Dr";
            column.DataType = System.Type.GetType("System.Decimal");
            column.AllowDBNull = true;
            brVoConTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "Cr";
            column.DataType = System.Type.GetType("System.Decimal");
            column.AllowDBNull = true;
            brVoConTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "IsClosed";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = true;
            brVoConTable.Columns.Add(column);

            //SetPrimaryKey
            DataColumn[] colPK = new DataColumn[1];
            // The key makes BrVoConID unique and non-null: a duplicate ID throws
            // ConstraintException on add, and Rows.Find can fetch a row by this ID.
            colPK[0] = brVoConTable.Columns["BrVoConID"];
            brVoConTable.PrimaryKey = colPK;

            return brVoConTable;
        } // Columns

        /// <summary>
        /// DataSet table names must be unique, so calling this twice on one dataset, or on one that
        /// already holds BrVoCon, throws DuplicateNameException.
        /// </summary>
        public void addBReconcilTranTables(VoucherMidDS voucherMidDS)
        {
            voucherMidDS.Tables.Add(getBrVoConTable());
        }
    }
}
