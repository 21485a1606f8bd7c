/*
 * Builds the schemas of four in-memory tables (StinstTr, StiRefExe, StIRefMast and StIRefTrack)
 * and adds them to a DataSet. Each private builder creates a new DataTable whose first column is a
 * string key, set as its single-column primary key. Every table then repeats the same run of R, T,
 * SlNo, LocID, EDt, PhID and TNo columns before its own columns. The two public methods call all
 * four builders in the same fixed order and differ only in the parameter type they accept. No
 * DataRelation or foreign key constraint is created, so the string columns that share names across
 * tables are linked only by the code that fills them.
 */
using System;
using System.Data;
namespace Mid.DS
{
    /// <summary>
    /// Has no fields, so one instance can serve any number of DataSets. Each builder call returns a
    /// table that does not yet belong to any DataSet.
    /// </summary>
    public class StInstruTranTables
    {
        /// <summary>
        /// getStinstTrTable
        /// </summary>
        /// <returns></returns>      

        private DataTable getStinstTrTable() {

            // The name given here is the key that DataSet.Tables uses, so it must be unique within
            // whichever DataSet receives this table. Columns get their ordinal positions in the
            // order they are added, so StinstTrId is at index 0 and StinstTrType, the twelfth
            // column, is at index 11.
            DataTable table = new DataTable("StinstTr");

            // One variable is reused for every column. Each block assigns a fresh DataColumn
            // before configuring it, so no setting carries over from the previous column.
            DataColumn column;

            //StinstTr Id
            column = new DataColumn();
            column.ColumnName = "StinstTrId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            table.Columns.Add(column);

            // R Column
            column = new DataColumn();
            column.ColumnName = "R";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            // With AllowDBNull false, the default of 0 lets a row be added without ever setting
            // this column. T, SlNo and StinstTrType follow the same pattern.
            column.DefaultValue = 0;
            table.Columns.Add(column);

            //T Column
            column = new DataColumn();
            column.ColumnName = "T";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            //SlNo Column
            column = new DataColumn();
            column.ColumnName = "SlNo";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            //LocId Column
            column = new DataColumn();
            // LocID, EDt and PhID reject DBNull and have no default. While constraints are
            // enforced, adding a row without values for them throws NoNullAllowedException.
            column.ColumnName = "LocID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            table.Columns.Add(column);

            //EDt Column
            column = new DataColumn();
            column.ColumnName = "EDt";
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = false;
            table.Columns.Add(column);

            //PhId Column
            column = new DataColumn();
            column.ColumnName = "PhID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            table.Columns.Add(column);

            //TNo Column
            column = new DataColumn();
            column.ColumnName = "TNo";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            // TNo is also non-null, but its empty-string default means an unset value is stored as
            // "" rather than rejected.
            column.DefaultValue = string.Empty;
            table.Columns.Add(column);

            //BillMastId Column
            column = new DataColumn();
            // BillMastId and StiRemTrMastID appear in all four tables with the same name, string
            // type and nullability. Their values can therefore be compared or copied between the
            // tables without conversion.
            column.ColumnName = "BillMastId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;           
            table.Columns.Add(column);

            //Dt Column
            column = new DataColumn();
            column.ColumnName = "Dt";
            column.DataType = System.Type.GetType("System.DateTime");
            // Dt, unlike EDt, accepts DBNull, so reading it needs an IsNull check before casting
            // to DateTime.
            column.AllowDBNull = true;
            table.Columns.Add(column);

            //StiRemTrMastID Column
            column = new DataColumn();
            column.ColumnName = "StiRemTrMastID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);


            //StinstTrType Column
            column = new DataColumn();
            column.ColumnName = "StinstTrType";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);
        
          
            // Make the ID column the primary key column.
            DataColumn[] PrimaryKeyColumns = new DataColumn[1];
            // Setting PrimaryKey adds a unique constraint on StinstTrId, so adding a second row
            // with the same id throws ConstraintException. It also lets Rows.Find look up a row by
            // that id.
            PrimaryKeyColumns[0] = table.Columns["StinstTrId"];
            table.PrimaryKey = PrimaryKeyColumns;

            // A DataTable can belong to only one DataSet, so each call builds a new instance
            // instead of returning a shared one.
            return table;
        }


        /// <summary>
        /// getStiRefExeTable
        /// </summary>
        /// <returns></returns>
        private DataTable getStiRefExeTable() {

            // Builds the StiRefExe table from the same leading columns as StinstTr, followed by
            // StinstTrID, StiReason, StiSysError, StiActiontype, ToUserId, StiRemTrMastID and
            // Remark, for 16 columns in all.
            DataTable table = new DataTable("StiRefExe");

            DataColumn column;

            //StiRefExe Id
            column = new DataColumn();
            column.ColumnName = "StiRefExeId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            table.Columns.Add(column);

            // R Column
            column = new DataColumn();
            column.ColumnName = "R";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            //T Column
            column = new DataColumn();
            column.ColumnName = "T";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            //SlNo Column
            column = new DataColumn();
            column.ColumnName = "SlNo";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            //LocId Column
            column = new DataColumn();
            column.ColumnName = "LocID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            table.Columns.Add(column);

            //EDt Column
            column = new DataColumn();
            column.ColumnName = "EDt";
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = false;
            table.Columns.Add(column);

            //PhId Column
            column = new DataColumn();
            column.ColumnName = "PhID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            table.Columns.Add(column);

            //TNo Column
            column = new DataColumn();
            column.ColumnName = "TNo";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.DefaultValue = string.Empty;
            table.Columns.Add(column);

            //BillMastId Column
            column = new DataColumn();
            column.ColumnName = "BillMastId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            //StinstTrId Column
            column = new DataColumn();
            // StinstTrID is a plain nullable string column. No relation ties it to the StinstTr
            // table, so any value, or none, is accepted.
            column.ColumnName = "StinstTrID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            //StiReason Column
            column = new DataColumn();
            // StiReason, StiSysError and Remark default to the empty string and reject DBNull, so
            // an unset text always reads back as "".
            column.ColumnName = "StiReason";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.DefaultValue = string.Empty;
            table.Columns.Add(column);

            //StiSysError Column
            column = new DataColumn();
            column.ColumnName = "StiSysError";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.DefaultValue = string.Empty;
            table.Columns.Add(column);

            //StiActiontype Column
            column = new DataColumn();
            column.ColumnName = "StiActiontype";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            //ToUserId Column
            column = new DataColumn();
            // ToUserId and StiRemTrMastID are nullable, unlike the text columns above, so a
            // missing value stays DBNull instead of becoming "".
            column.ColumnName = "ToUserId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            //StiRemTrMastID Column
            column = new DataColumn();
            column.ColumnName = "StiRemTrMastID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);


            //Remark Column
            column = new DataColumn();
            column.ColumnName = "Remark";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.DefaultValue = string.Empty;
            table.Columns.Add(column);

            // Make the ID column the primary key column.
            DataColumn[] PrimaryKeyColumns = new DataColumn[1];
            // StiRefExeId, at index 0, is the unique key. The columns run through Remark, the
            // sixteenth, at index 15.
            PrimaryKeyColumns[0] = table.Columns["StiRefExeId"];
            table.PrimaryKey = PrimaryKeyColumns;

            return table;
        }


        /// <summary>
        /// getStIRefMastTable
        /// </summary>
        /// <returns></returns>
        private DataTable getStIRefMastTable() {

            // Builds the StIRefMast table from the shared leading columns, then SecId and Dt, then
            // seven nullable string columns, for 17 columns in all.
            DataTable table = new DataTable("StIRefMast");

            DataColumn column;

            //StIRefMast Id
            column = new DataColumn();
            column.ColumnName = "StIRefMastID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            table.Columns.Add(column);

            // R Column
            column = new DataColumn();
            column.ColumnName = "R";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            //T Column
            column = new DataColumn();
            column.ColumnName = "T";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            //SlNo Column
            column = new DataColumn();
            column.ColumnName = "SlNo";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            //LocId Column
            column = new DataColumn();
            column.ColumnName = "LocID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            table.Columns.Add(column);

            //EDt Column
            column = new DataColumn();
            column.ColumnName = "EDt";
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = false;
            table.Columns.Add(column);

            //PhId Column
            column = new DataColumn();
            column.ColumnName = "PhID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            table.Columns.Add(column);

            //TNo Column
            column = new DataColumn();
            column.ColumnName = "TNo";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.DefaultValue = string.Empty;
            table.Columns.Add(column);
           
            //SecId Column
            column = new DataColumn();
            // SecId appears here and in StIRefTrack but not in StinstTr or StiRefExe, so code that
            // handles rows from all four tables cannot assume the column exists.
            column.ColumnName = "SecId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            //Dt Column
            column = new DataColumn();
            column.ColumnName = "Dt";
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            //StInstMastId Column
            column = new DataColumn();
            column.ColumnName = "StInstMastId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            //StIRefParentId Column
            column = new DataColumn();
            // StIRefParentId and StIRefBaseId are nullable strings in the same table as the
            // StIRefMastID key. No self-relation is defined, so their values are not checked
            // against existing keys.
            column.ColumnName = "StIRefParentId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            //StIRefBaseId Column
            column = new DataColumn();
            column.ColumnName = "StIRefBaseId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            //FactStInstMastId Column
            column = new DataColumn();
            column.ColumnName = "FactStInstMastId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            //BillMastId Column
            column = new DataColumn();
            column.ColumnName = "BillMastId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            //StiRefExeId Column
            column = new DataColumn();
            // Here StiRefExeId is an ordinary nullable column, while in StiRefExe the column of
            // that name is the primary key. Column names are scoped per table, so the two do not
            // clash.
            column.ColumnName = "StiRefExeId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            //StiRemTrMastID Column
            column = new DataColumn();
            column.ColumnName = "StiRemTrMastID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);
         

            // Make the ID column the primary key column.
            DataColumn[] PrimaryKeyColumns = new DataColumn[1];
            // StIRefMastID becomes the unique key, and adding a duplicate id throws
            // ConstraintException.
            PrimaryKeyColumns[0] = table.Columns["StIRefMastID"];
            table.PrimaryKey = PrimaryKeyColumns;

            return table;
        }


        /// <summary>
        /// getStIRefTrackTable
        /// </summary>
        /// <returns></returns>
        private DataTable getStIRefTrackTable() {

            // Builds the StIRefTrack table, the widest of the four at 22 columns. It has every
            // StIRefMast column, plus StiIn, StiOut, ToUserId and DueDt, and is keyed by
            // StIRefTrackID instead.
            DataTable table = new DataTable("StIRefTrack");

            DataColumn column;

            //StIRefTrack Id
            column = new DataColumn();
            column.ColumnName = "StIRefTrackID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            table.Columns.Add(column);

            // R Column
            column = new DataColumn();
            column.ColumnName = "R";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            //T Column
            column = new DataColumn();
            column.ColumnName = "T";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            //SlNo Column
            column = new DataColumn();
            column.ColumnName = "SlNo";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            //LocId Column
            column = new DataColumn();
            column.ColumnName = "LocID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            table.Columns.Add(column);

            //EDt Column
            column = new DataColumn();
            column.ColumnName = "EDt";
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = false;
            table.Columns.Add(column);

            //PhId Column
            column = new DataColumn();
            column.ColumnName = "PhID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            table.Columns.Add(column);

            //TNo Column
            column = new DataColumn();
            column.ColumnName = "TNo";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.DefaultValue = string.Empty;
            table.Columns.Add(column);

            //SecId Column
            column = new DataColumn();
            column.ColumnName = "SecId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            //Dt Column
            column = new DataColumn();
            column.ColumnName = "Dt";
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            //StInstMastId Column
            column = new DataColumn();
            column.ColumnName = "StInstMastId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            //StIRefMastID Column
            column = new DataColumn();
            // StIRefMastID is nullable and not unique here, so many rows in this table can carry
            // the same value, or none.
            column.ColumnName = "StIRefMastID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            //StIRefParentId Column
            column = new DataColumn();
            column.ColumnName = "StIRefParentId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            //StIRefBaseId Column
            column = new DataColumn();
            column.ColumnName = "StIRefBaseId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            //FactStInstMastId Column
            column = new DataColumn();
            column.ColumnName = "FactStInstMastId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            //StiIn Column
            column = new DataColumn();
            // StiIn and StiOut are non-null Int32 columns defaulting to 0, so sums or comparisons
            // over them never meet DBNull.
            column.ColumnName = "StiIn";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            //StiOut Column
            column = new DataColumn();
            column.ColumnName = "StiOut";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            //BillMastId Column
            column = new DataColumn();
            column.ColumnName = "BillMastId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            //StiRefExeId Column
            column = new DataColumn();
            column.ColumnName = "StiRefExeId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            //ToUserId Column
            column = new DataColumn();
            column.ColumnName = "ToUserId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            //DueDt Column
            column = new DataColumn();
            // DueDt is a nullable DateTime, like Dt and unlike the required EDt.
            column.ColumnName = "DueDt";
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = true;
            table.Columns.Add(column);

           
            //StiRemTrMastID Column
            column = new DataColumn();
            column.ColumnName = "StiRemTrMastID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            // Make the ID column the primary key column.
            DataColumn[] PrimaryKeyColumns = new DataColumn[1];
            // StIRefTrackID, at index 0, is the unique key.
            PrimaryKeyColumns[0] = table.Columns["StIRefTrackID"];
            table.PrimaryKey = PrimaryKeyColumns;

            return table;
        }


        /// <summary>
        /// addStandingInstructionTranTablesToVoucherDS
        /// </summary>
        /// <param name="voucherMidDS"></param>
        public void addStandingInstructionTranTablesToVoucherDS(VoucherMidDS voucherMidDS) {

            // The four tables are added after whatever tables the DataSet already holds, in the
            // order StinstTr, StiRefExe, StIRefMast, StIRefTrack. Tables.Add throws
            // DuplicateNameException for a name already present, so a second call on the same
            // DataSet fails at this first Add and adds nothing more.
            voucherMidDS.Tables.Add(getStinstTrTable());
            voucherMidDS.Tables.Add(getStiRefExeTable());
            voucherMidDS.Tables.Add(getStIRefMastTable());
            voucherMidDS.Tables.Add(getStIRefTrackTable());
        }


        /// <summary>
        /// Adds the same four tables in the same order to any DataSet. A null ds throws
        /// NullReferenceException when ds.Tables is read, before any table is built.
        /// </summary>
        public void addStandingInstructionTranTablesToOther(DataSet ds) {

            ds.Tables.Add(getStinstTrTable());
            ds.Tables.Add(getStiRefExeTable());
            ds.Tables.Add(getStIRefMastTable());
            ds.Tables.Add(getStIRefTrackTable());

        }
    }
}
