/*
 * Builds empty ADO.NET DataTable schemas for five record types. Each method creates its table,
 * adds typed columns in a fixed order and makes a single string key column the primary key. The
 * methods share no state and can be called in any order, and each call returns a new table that a
 * caller can add to a DataSet. All five tables start with a key column followed by R, T, SlNo,
 * LocID, EDt and PhID, and every string column has a MaxLength. No relations between the tables
 * are defined here.
 */
using System.Data;

namespace Mid.DS
{
    internal partial class Schema
    {
        #region IFSCBKMast
        /// <summary>
        /// Returns a new, empty IFSCBKMast table. It has only schema and no rows: sixteen columns
        /// plus the key, ending with a 50-character BKName. Because a DataTable can belong to only
        /// one DataSet at a time, each DataSet that needs this table should get its own call.
        /// </summary>
        public DataTable iFSCBKMast()
        {
            // The table name is what a DataSet indexes by, so adding two tables with this same
            // name to one DataSet throws a DuplicateNameException.
            DataTable table = new DataTable("IFSCBKMast");
            // The key column is a non-null string with no default, so every row must be given an
            // id before it is added. Setting the primary key below also makes the column unique.
            DataColumn dtcol = new DataColumn("IFSCBKMastID");
            // Type.GetType with the full framework name resolves to the built-in type, here
            // string, the same as typeof(string).
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            // MaxLength is checked when a value is stored. For example, assigning a 41-character
            // id to this column throws an ArgumentException instead of truncating the value.
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);

            // DataType is set before DefaultValue, so the int literal 0 is converted to an Int16
            // default. A new row from NewRow then holds a short 0, not DBNull.
            dtcol = new DataColumn("R");
            dtcol.DataType = System.Type.GetType("System.Int16");
            dtcol.AllowDBNull = false;
            dtcol.DefaultValue = 0;
            table.Columns.Add(dtcol);

            dtcol = new DataColumn("T");
            dtcol.DataType = System.Type.GetType("System.Int16");
            dtcol.AllowDBNull = false;
            dtcol.DefaultValue = 0;
            table.Columns.Add(dtcol);

            // SlNo is a plain Int32 defaulting to 0, not an auto-increment column. Rows get 0
            // unless the caller sets it, and duplicate values are accepted because it has no
            // unique constraint.
            dtcol = new DataColumn("SlNo");
            dtcol.DataType = System.Type.GetType("System.Int32");
            dtcol.AllowDBNull = false;
            dtcol.DefaultValue = 0;
            table.Columns.Add(dtcol);

            // LocID has no default, and null is not allowed. A row left at DBNull here makes
            // Rows.Add throw a NoNullAllowedException.
            dtcol = new DataColumn("LocID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            // EDt is a required DateTime with no default. NewRow leaves it DBNull, so the caller
            // must assign a date before adding the row.
            dtcol = new DataColumn("EDt");
            dtcol.DataType = System.Type.GetType("System.DateTime");
            dtcol.AllowDBNull = false;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("PhID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("MID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            // OID, UCID, AID and SecID allow DBNull, so they can stay empty. A value they do hold
            // is still limited to 40 characters.
            dtcol = new DataColumn("OID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            // UN, UC and AP are required, but they default to an empty string. A row that never
            // sets them passes the null check while staying within the 20-character limit.
            dtcol = new DataColumn("UN");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 20;
            dtcol.DefaultValue = string.Empty;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("UCID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("UC");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 20;
            dtcol.DefaultValue = string.Empty;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("AID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("AP");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 20;
            dtcol.DefaultValue = string.Empty;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("SecID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            // TNo is capped at 30 characters, shorter than the 40 used for the id columns, and
            // defaults to an empty string.
            dtcol = new DataColumn("TNo");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 30;
            dtcol.DefaultValue = string.Empty;
            table.Columns.Add(dtcol);
            // BKName is the only column specific to this table. It is a required string of at most
            // 50 characters that defaults to empty.
            dtcol = new DataColumn("BKName");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 50;
            dtcol.DefaultValue = string.Empty;
            table.Columns.Add(dtcol);           
            // A one-element array makes IFSCBKMastID the whole key. Assigning PrimaryKey adds a
            // unique constraint, so adding a second row with the same id throws a
            // ConstraintException, and Rows.Find can look rows up by that id.
            DataColumn[] PrimaryKeyColumns = new DataColumn[1];
            PrimaryKeyColumns[0] = table.Columns["IFSCBKMastID"];
            table.PrimaryKey = PrimaryKeyColumns;
            // The caller receives sole ownership of the table. Nothing here keeps a reference to
            // it.
            return table;
        }
        #endregion

        #region MTMast
        /// <summary>
        /// Returns a new, empty MTMast table. It has the shared leading and audit columns, then an
        /// optional date, type references, prefix, number and suffix fields, a status code and
        /// optional links, with MTMastID as its single-column primary key.
        /// </summary>
        public DataTable mTMast()
        {
            DataTable table = new DataTable("MTMast");
            DataColumn dtcol = new DataColumn("MTMastID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("R");
            dtcol.DataType = System.Type.GetType("System.Int16");
            dtcol.AllowDBNull = false;
            dtcol.DefaultValue = 0;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("T");
            dtcol.DataType = System.Type.GetType("System.Int16");
            dtcol.AllowDBNull = false;
            dtcol.DefaultValue = 0;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("SlNo");
            dtcol.DataType = System.Type.GetType("System.Int32");
            dtcol.AllowDBNull = false;
            dtcol.DefaultValue = 0;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("LocID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("EDt");
            dtcol.DataType = System.Type.GetType("System.DateTime");
            dtcol.AllowDBNull = false;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("PhID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("MID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("OID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("UN");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 20;
            dtcol.DefaultValue = string.Empty;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("UCID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("UC");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 20;
            dtcol.DefaultValue = string.Empty;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("AID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("AP");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 20;
            dtcol.DefaultValue = string.Empty;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("SecID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("TNo");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 30;
            dtcol.DefaultValue = string.Empty;
            table.Columns.Add(dtcol);
            // Unlike the required EDt, this Dt column allows DBNull and has no default, so rows
            // may carry no date here.
            dtcol = new DataColumn("Dt");
            dtcol.DataType = System.Type.GetType("System.DateTime");
            dtcol.AllowDBNull = true;
            table.Columns.Add(dtcol);
            // MTTypeId and, further down, MTTypeSubId are optional 40-character strings, so rows
            // may leave either unset.
            dtcol = new DataColumn("MTTypeId");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            // Pfix and Sfix are limited to 5 characters and default to empty, and Vcno is an Int32
            // defaulting to 0. Nothing in this schema combines them into MTNo or checks that they
            // agree with it.
            dtcol = new DataColumn("Pfix");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 5;
            dtcol.DefaultValue = string.Empty;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("Vcno");
            dtcol.DataType = System.Type.GetType("System.Int32");
            dtcol.AllowDBNull = false;
            dtcol.DefaultValue = 0;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("Sfix");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 5;
            dtcol.DefaultValue = string.Empty;
            table.Columns.Add(dtcol);
            // MTNo is a required string of up to 40 characters with an empty default. No unique
            // constraint is placed on it, so two rows can share the same MTNo.
            dtcol = new DataColumn("MTNo");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 40;
            dtcol.DefaultValue = string.Empty;
            table.Columns.Add(dtcol);
            // StatusCode allows at most 5 characters. Storing a longer code throws when the value
            // is assigned.
            dtcol = new DataColumn("StatusCode");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 5;
            dtcol.DefaultValue = string.Empty;
            table.Columns.Add(dtcol);
            // BillMastId and NomastId are optional 40-character strings. No foreign-key constraint
            // is added, so any value or DBNull is accepted.
            dtcol = new DataColumn("BillMastId");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);

            // NoEntryType is an Int16 whose int 0 default is converted to short because DataType
            // is set first.
            dtcol = new DataColumn("NoEntryType");
            dtcol.DataType = System.Type.GetType("System.Int16");
            dtcol.AllowDBNull = false;
            dtcol.DefaultValue = 0;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("NomastId");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("MTTypeSubId");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            // MTMastID alone forms the primary key, so two rows with the same id cannot both be
            // added to the table.
            DataColumn[] PrimaryKeyColumns = new DataColumn[1];
            PrimaryKeyColumns[0] = table.Columns["MTMastID"];
            table.PrimaryKey = PrimaryKeyColumns;
            return table;
        }
        #endregion
        #region MTDet
        /// <summary>
        /// Returns a new, empty MTDet table. Unlike the other tables it skips the MID through SecID
        /// audit columns and goes straight from PhID to TNo, then to the parent reference, the
        /// debit and credit accounts and amounts, and cheque, bank, remark and voucher fields.
        /// </summary>
        public DataTable mTDet()
        {
            DataTable table = new DataTable("MTDet");
            DataColumn dtcol = new DataColumn("MTDetID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);

            dtcol = new DataColumn("R");
            dtcol.DataType = System.Type.GetType("System.Int16");
            dtcol.AllowDBNull = false;
            dtcol.DefaultValue = 0;
            table.Columns.Add(dtcol);

            dtcol = new DataColumn("T");
            dtcol.DataType = System.Type.GetType("System.Int16");
            dtcol.AllowDBNull = false;
            dtcol.DefaultValue = 0;
            table.Columns.Add(dtcol);

            dtcol = new DataColumn("SlNo");
            dtcol.DataType = System.Type.GetType("System.Int32");
            dtcol.AllowDBNull = false;
            dtcol.DefaultValue = 0;
            table.Columns.Add(dtcol);

            dtcol = new DataColumn("LocID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("EDt");
            dtcol.DataType = System.Type.GetType("System.DateTime");
            dtcol.AllowDBNull = false;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("PhID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("TNo");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 30;
            dtcol.DefaultValue = string.Empty;
            table.Columns.Add(dtcol);
            // MTMastId has the same string type and 40-character width as MTMast's key, so it can
            // hold an MTMastID value. Because it is nullable and no DataRelation is created here,
            // a detail row with no parent or with an unmatched id is still accepted.
            dtcol = new DataColumn("MTMastId");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            // The debit account pair here, DrAcmastId and DrAcSubId, and the credit pair after the
            // amounts, CrAcmastId and CrAcSubId, are all optional. The schema does not require
            // either side to be filled.
            dtcol = new DataColumn("DrAcmastId");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);

            dtcol = new DataColumn("DrAcSubId");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            // AcBal, Dr, Cr and OthAmount are required Decimal columns. The int 0 default is
            // converted to decimal 0 because DataType is assigned first, so new rows start at 0
            // rather than DBNull.
            dtcol = new DataColumn("AcBal");
            dtcol.DataType = System.Type.GetType("System.Decimal");
            dtcol.AllowDBNull = false;
            dtcol.DefaultValue = 0;
            table.Columns.Add(dtcol);
            // Dr and Cr are separate columns with no expression or constraint linking them, so a
            // row may hold amounts in both, in one, or in neither.
            dtcol = new DataColumn("Dr");
            dtcol.DataType = System.Type.GetType("System.Decimal");
            dtcol.AllowDBNull = false;
            dtcol.DefaultValue = 0;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("Cr");
            dtcol.DataType = System.Type.GetType("System.Decimal");
            dtcol.AllowDBNull = false;
            dtcol.DefaultValue = 0;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("CrAcmastId");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("CrAcSubId");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("CqMastId");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            // CqLeafNo is required but defaults to an empty string, while CqMastId above is
            // nullable. A row can therefore have no cheque reference and still pass validation.
            dtcol = new DataColumn("CqLeafNo");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 40;
            dtcol.DefaultValue = string.Empty;
            table.Columns.Add(dtcol);
            // IFSCMastId has the same type and width as IFSCBKMast's key column. As with the other
            // references here, no relation enforces a match.
            dtcol = new DataColumn("IFSCMastId");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("AcTypeId");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("OthAmount");
            dtcol.DataType = System.Type.GetType("System.Decimal");
            dtcol.AllowDBNull = false;
            dtcol.DefaultValue = 0;
            table.Columns.Add(dtcol);
            // Remark and MsgStr each allow up to 100 characters and default to empty. A
            // 101-character value is rejected when it is assigned.
            dtcol = new DataColumn("Remark");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 100;
            dtcol.DefaultValue = string.Empty;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("MsgStr");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 100;
            dtcol.DefaultValue = string.Empty;
            table.Columns.Add(dtcol);
            // MTAccountNo is a required 50-character string defaulting to empty, so an unset
            // account number is stored as an empty string, not DBNull.
            dtcol = new DataColumn("MTAccountNo");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 50;
            dtcol.DefaultValue = string.Empty;
            table.Columns.Add(dtcol);
            // DrVomastId and CrVomastId are optional 40-character strings, so a row can exist
            // before either value is set.
            dtcol = new DataColumn("DrVomastId");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("CrVomastId");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("OrdBkMastId");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            // The primary key makes MTDetID unique across all rows in this table.
            DataColumn[] PrimaryKeyColumns = new DataColumn[1];
            PrimaryKeyColumns[0] = table.Columns["MTDetID"];
            table.PrimaryKey = PrimaryKeyColumns;
            return table;
        }
        #endregion
        #region DocIssueReg
        /// <summary>
        /// Returns a new, empty DocIssueReg table. It has the shared leading and audit columns,
        /// three optional account references, two required dates, a document type and a short
        /// ledger serial, with DocIssueRegID as its primary key.
        /// </summary>
        public DataTable docIssueReg()
        {
            DataTable table = new DataTable("DocIssueReg");
            DataColumn dtcol = new DataColumn("DocIssueRegID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("R");
            dtcol.DataType = System.Type.GetType("System.Int16");
            dtcol.AllowDBNull = false;
            dtcol.DefaultValue = 0;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("T");
            dtcol.DataType = System.Type.GetType("System.Int16");
            dtcol.AllowDBNull = false;
            dtcol.DefaultValue = 0;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("SlNo");
            dtcol.DataType = System.Type.GetType("System.Int32");
            dtcol.AllowDBNull = false;
            dtcol.DefaultValue = 0;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("LocID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("EDt");
            dtcol.DataType = System.Type.GetType("System.DateTime");
            dtcol.AllowDBNull = false;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("PhID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("MID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("OID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("UN");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 20;
            dtcol.DefaultValue = string.Empty;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("UCID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("UC");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 20;
            dtcol.DefaultValue = string.Empty;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("AID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("AP");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 20;
            dtcol.DefaultValue = string.Empty;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("SecID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("TNo");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 30;
            dtcol.DefaultValue = string.Empty;
            table.Columns.Add(dtcol);
            // AcMastID, AcHeadID and AcSubID are each optional 40-character strings, so a row may
            // reference any, all or none of them.
            dtcol = new DataColumn("AcMastID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("AcHeadID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("AcSubID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            // Unlike the Dt column in MTMast and TDSDocM, this Dt is required and has no default,
            // so a row without it cannot be added.
            dtcol = new DataColumn("Dt");
            dtcol.DataType = System.Type.GetType("System.DateTime");
            dtcol.AllowDBNull = false;
            table.Columns.Add(dtcol);
            // DocType is an Int16 defaulting to 0, so rows that never set it all share the value
            // 0.
            dtcol = new DataColumn("DocType");
            dtcol.DataType = System.Type.GetType("System.Int16");
            dtcol.AllowDBNull = false;
            dtcol.DefaultValue = 0;
            table.Columns.Add(dtcol);
            // LedgerSlno is a string of at most 10 characters, separate from the Int32 SlNo
            // column. An 11-character value throws when it is assigned.
            dtcol = new DataColumn("LedgerSlno");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 10;
            dtcol.DefaultValue = string.Empty;
            table.Columns.Add(dtcol);
            // IssueDt, like Dt and EDt, is a required DateTime with no default. This table
            // therefore needs three dates assigned before Rows.Add succeeds.
            dtcol = new DataColumn("IssueDt");
            dtcol.DataType = System.Type.GetType("System.DateTime");
            dtcol.AllowDBNull = false;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("Remark");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 100;
            dtcol.DefaultValue = string.Empty;
            table.Columns.Add(dtcol);           
            // DocIssueRegID alone is the primary key, so duplicate ids are rejected with a
            // ConstraintException.
            DataColumn[] PrimaryKeyColumns = new DataColumn[1];
            PrimaryKeyColumns[0] = table.Columns["DocIssueRegID"];
            table.PrimaryKey = PrimaryKeyColumns;
            return table;
        }
        #endregion

        #region TDSDocM
        /// <summary>
        /// Returns a new, empty TDSDocM table. It has the shared leading and audit columns, then an
        /// optional party reference, an optional date, a form type, an optional period start and
        /// end, and a decimal amount, keyed by TDSDocMID.
        /// </summary>
        public DataTable tDSDocM()
        {
            DataTable table = new DataTable("TDSDocM");
            DataColumn dtcol = new DataColumn("TDSDocMID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("R");
            dtcol.DataType = System.Type.GetType("System.Int16");
            dtcol.AllowDBNull = false;
            dtcol.DefaultValue = 0;
            table.Columns.Add(dtcol);

            dtcol = new DataColumn("T");
            dtcol.DataType = System.Type.GetType("System.Int16");
            dtcol.AllowDBNull = false;
            dtcol.DefaultValue = 0;
            table.Columns.Add(dtcol);

            dtcol = new DataColumn("SlNo");
            dtcol.DataType = System.Type.GetType("System.Int32");
            dtcol.AllowDBNull = false;
            dtcol.DefaultValue = 0;
            table.Columns.Add(dtcol);

            dtcol = new DataColumn("LocID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("EDt");
            dtcol.DataType = System.Type.GetType("System.DateTime");
            dtcol.AllowDBNull = false;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("PhID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("MID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("OID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("UN");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 20;
            dtcol.DefaultValue = string.Empty;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("UCID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("UC");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 20;
            dtcol.DefaultValue = string.Empty;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("AID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("AP");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 20;
            dtcol.DefaultValue = string.Empty;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("SecID");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("TNo");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = false;
            dtcol.MaxLength = 30;
            dtcol.DefaultValue = string.Empty;
            table.Columns.Add(dtcol);
            // PartyMastId is nullable and has no relation defined here, so rows with no party are
            // accepted.
            dtcol = new DataColumn("PartyMastId");
            dtcol.DataType = System.Type.GetType("System.String");
            dtcol.AllowDBNull = true;
            dtcol.MaxLength = 40;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("Dt");
            dtcol.DataType = System.Type.GetType("System.DateTime");
            dtcol.AllowDBNull = true;
            table.Columns.Add(dtcol);
            // FormType is an Int16 defaulting to 0, the same pattern as DocType in DocIssueReg.
            dtcol = new DataColumn("FormType");
            dtcol.DataType = System.Type.GetType("System.Int16");
            dtcol.AllowDBNull = false;
            dtcol.DefaultValue = 0;
            table.Columns.Add(dtcol);
            // FYSdt and FYEdt both allow DBNull. Nothing here checks that the start comes before
            // the end or that both are set together.
            dtcol = new DataColumn("FYSdt");
            dtcol.DataType = System.Type.GetType("System.DateTime");
            dtcol.AllowDBNull = true;
            table.Columns.Add(dtcol);
            dtcol = new DataColumn("FYEdt");
            dtcol.DataType = System.Type.GetType("System.DateTime");
            dtcol.AllowDBNull = true;
            table.Columns.Add(dtcol);
            // Amount is a required Decimal. Its int 0 default is converted to decimal 0, so new
            // rows start at 0.
            dtcol = new DataColumn("Amount");
            dtcol.DataType = System.Type.GetType("System.Decimal");
            dtcol.AllowDBNull = false;
            dtcol.DefaultValue = 0;
            table.Columns.Add(dtcol);
            // TDSDocMID is the single-column primary key, which also lets rows be found with
            // Rows.Find by that id.
            DataColumn[] PrimaryKeyColumns = new DataColumn[1];
            PrimaryKeyColumns[0] = table.Columns["TDSDocMID"];
            table.PrimaryKey = PrimaryKeyColumns;
            return table;
        }
        #endregion
    }
}
