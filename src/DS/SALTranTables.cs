/*
 * Builds a VoSalDet DataTable column by column, keys it on VoSalDetID and adds it to a
 * VoucherMidDS. The private builder returns a new table on every call, so no table is shared
 * between data sets; addSalTranTranTables is the only public entry point. Every numeric column
 * defaults to zero, and several string columns default to an empty string. As a result, a new row
 * needs only VoSalDetID to be accepted.
 */
using System;
using System.Data;
namespace Mid.DS
{
    public class SALTranTables
    {
        /// <summary>
        /// Columns get their ordinals in the order they are added here, so any read by index
        /// depends on this sequence.
        /// </summary>
        private DataTable getVoSalDetTable()
        {
            DataTable vouSalDetTable = new DataTable("VoSalDet");

            DataColumn dCol;
            // VoSalDetID has no default and rejects null, so adding a row without setting it
            // throws NoNullAllowedException.
            dCol = new DataColumn();
            dCol.ColumnName = "VoSalDetID";
            dCol.DataType = System.Type.GetType("System.String");
            dCol.AllowDBNull = false;
            vouSalDetTable.Columns.Add(dCol);


            // R, T, SlNo and PT are Int32 columns that reject null and start at 0.
            dCol = new DataColumn();
            dCol.ColumnName = "R";
            dCol.DataType = System.Type.GetType("System.Int32");
            dCol.AllowDBNull = false;
            dCol.DefaultValue = 0;
            vouSalDetTable.Columns.Add(dCol);

            dCol = new DataColumn();
            dCol.ColumnName = "T";
            dCol.DataType = System.Type.GetType("System.Int32");
            dCol.AllowDBNull = false;
            dCol.DefaultValue = 0;
            vouSalDetTable.Columns.Add(dCol);

            dCol = new DataColumn();
            dCol.ColumnName = "SlNo";
            dCol.DataType = System.Type.GetType("System.Int32");
            dCol.AllowDBNull = false;
            dCol.DefaultValue = 0;
            vouSalDetTable.Columns.Add(dCol);

            // LocID and TNo reject null but default to an empty string, so rows that leave them
            // unset still pass.
            dCol = new DataColumn();
            dCol.ColumnName = "LocID";
            dCol.DataType = System.Type.GetType("System.String");
            dCol.AllowDBNull = false;
            dCol.DefaultValue = string.Empty;
            vouSalDetTable.Columns.Add(dCol);

            // EDt stays DBNull when unset. So do PhID and the id columns below that set
            // AllowDBNull true without a default.
            dCol = new DataColumn();
            dCol.ColumnName = "EDt";
            dCol.DataType = System.Type.GetType("System.DateTime");
            dCol.AllowDBNull = true;
            vouSalDetTable.Columns.Add(dCol);

            dCol = new DataColumn();
            dCol.ColumnName = "PhID";
            dCol.DataType = System.Type.GetType("System.String");
            dCol.AllowDBNull = true;
            vouSalDetTable.Columns.Add(dCol);

            dCol = new DataColumn();
            dCol.ColumnName = "TNo";
            dCol.DataType = System.Type.GetType("System.String");
            dCol.AllowDBNull = false;
            dCol.DefaultValue = string.Empty;
            vouSalDetTable.Columns.Add(dCol);

            // VoMastId and BillMastId both accept null, so a row can carry either one, both or
            // neither.
            dCol = new DataColumn();
            dCol.ColumnName = "VoMastId";
            dCol.DataType = System.Type.GetType("System.String");
            dCol.AllowDBNull = true;            
            vouSalDetTable.Columns.Add(dCol);

            dCol = new DataColumn();
            dCol.ColumnName = "BillMastId";
            dCol.DataType = System.Type.GetType("System.String");
            dCol.AllowDBNull = true;
            vouSalDetTable.Columns.Add(dCol);

            dCol = new DataColumn();
            dCol.ColumnName = "SalElementId";
            dCol.DataType = System.Type.GetType("System.String");
            dCol.AllowDBNull = true;
            vouSalDetTable.Columns.Add(dCol);

            dCol = new DataColumn();
            dCol.ColumnName = "secID";
            dCol.DataType = System.Type.GetType("System.String");
            dCol.AllowDBNull = true;
            vouSalDetTable.Columns.Add(dCol);

            // Amount, Cr and Dr are Decimal columns defaulting to 0. For example, a row that sets
            // only Dr to 150 keeps Cr and Amount at 0.
            dCol = new DataColumn();
            dCol.ColumnName = "Amount";
            dCol.DataType = System.Type.GetType("System.Decimal");
            dCol.AllowDBNull = false;
            dCol.DefaultValue = 0;
            vouSalDetTable.Columns.Add(dCol);

            dCol = new DataColumn();
            dCol.ColumnName = "Cr";
            dCol.DataType = System.Type.GetType("System.Decimal");
            dCol.AllowDBNull = false;
            dCol.DefaultValue = 0;
            vouSalDetTable.Columns.Add(dCol);

            dCol = new DataColumn();
            dCol.ColumnName = "Dr";
            dCol.DataType = System.Type.GetType("System.Decimal");
            dCol.AllowDBNull = false;
            dCol.DefaultValue = 0;
            vouSalDetTable.Columns.Add(dCol);
            
            dCol = new DataColumn();
            dCol.ColumnName = "PT";
            dCol.DataType = System.Type.GetType("System.Int32");
            dCol.AllowDBNull = false;
            dCol.DefaultValue = 0;
            vouSalDetTable.Columns.Add(dCol);            


            dCol = new DataColumn();
            dCol.ColumnName = "AcMastID";
            dCol.DataType = System.Type.GetType("System.String");
            dCol.AllowDBNull = true;
            vouSalDetTable.Columns.Add(dCol);

            dCol = new DataColumn();
            dCol.ColumnName = "AcHeadID";
            dCol.DataType = System.Type.GetType("System.String");
            dCol.AllowDBNull = true;
            vouSalDetTable.Columns.Add(dCol);

            dCol = new DataColumn();
            dCol.ColumnName = "AcSubID";
            dCol.DataType = System.Type.GetType("System.String");
            dCol.AllowDBNull = true;
            vouSalDetTable.Columns.Add(dCol);


            // The last four columns leave AllowDBNull at its default of true. They therefore
            // accept an explicit DBNull, even though new rows get the empty string or 0.
            dCol = new DataColumn();
            dCol.ColumnName = "Remark";
            dCol.DataType = System.Type.GetType("System.String");
            dCol.DefaultValue = string.Empty;
            vouSalDetTable.Columns.Add(dCol);

            dCol = new DataColumn();
            dCol.ColumnName = "VoucherID";
            dCol.DataType = System.Type.GetType("System.String");
            dCol.DefaultValue = string.Empty;
            vouSalDetTable.Columns.Add(dCol);

            dCol = new DataColumn();
            dCol.ColumnName = "PartyMastID";
            dCol.DataType = System.Type.GetType("System.String");
            dCol.DefaultValue = string.Empty;
            vouSalDetTable.Columns.Add(dCol);

            dCol = new DataColumn();
            dCol.ColumnName = "isSalDeduction";
            dCol.DataType = System.Type.GetType("System.Int32");
            dCol.DefaultValue = 0;
            vouSalDetTable.Columns.Add(dCol);

            // The primary key makes VoSalDetID unique, so adding a second row with the same id
            // throws ConstraintException, and Rows.Find can look a row up by its id.
            System.Data.DataColumn[] dPrimaryKey = new DataColumn[1];
            dPrimaryKey[0] = vouSalDetTable.Columns["VoSalDetID"];

            vouSalDetTable.PrimaryKey = dPrimaryKey;
            
            return vouSalDetTable;
        }


        /// <summary>
        /// Each call adds a freshly built table named VoSalDet. Calling it twice on one data set
        /// throws DuplicateNameException, because the name is already taken.
        /// </summary>
        public void addSalTranTranTables(VoucherMidDS voucherMidDS)
        {
            voucherMidDS.Tables.Add(this.getVoSalDetTable());
        }
    }
}
