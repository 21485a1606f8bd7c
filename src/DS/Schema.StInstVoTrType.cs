/*
 * Builds empty, in-memory ADO.NET table definitions, one method per table. Each call creates a new
 * DataTable, adds typed columns with nullability and defaults, sets one string ID column as the
 * primary key, and returns the table with no rows. The methods share no state and need no call
 * order, and each call returns a separate instance. Columns named after another table's key, such
 * as StInstMastId or VoTrTypeId, are plain nullable strings with no relation or foreign-key
 * constraint, so nothing here checks that those links match an existing row.
 */
namespace Mid.DS
{
	using System;
	using System.Data;

	internal partial class Schema
	{
		/// <summary>
		/// Returns a new, empty StInstMast table on each call. It is the only method in this class
		/// that sets MaxLength, so its string columns reject a value longer than the limit when it
		/// is set (for example, a 21-character UN). The string columns in the other four tables
		/// accept any length.
		/// </summary>
		public DataTable stInstMast()
		{
			DataTable dtTable = new DataTable("StInstMast");
			DataColumn dcColumn;
			// A one-element array, because the key is the single StInstMastID column. It is filled
			// only after the columns are added, since Columns["..."] returns null for a column
			// that is not yet in the table.
			DataColumn[] PrimaryKeyColumns = new DataColumn[1];

			// The key column is non-null and at most 40 characters. Setting it as PrimaryKey below
			// also makes it unique, so adding a second row with the same ID throws
			// ConstraintException.
			dcColumn = new DataColumn("StInstMastID");
			// Type.GetType with a core type name gives the same Type as typeof(string). Every
			// column in this class is typed this way, and the name must be spelled exactly,
			// because GetType returns null for an unknown name.
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dcColumn.MaxLength = 40;
			dtTable.Columns.Add(dcColumn);

			// R and T are non-null Int16 columns that default to 0. DataType is set before
			// DefaultValue, so the int literal 0 is stored as the column's type and a new row
			// reads back (short)0, not a boxed int.
			dcColumn = new DataColumn("R");
			dcColumn.DataType = System.Type.GetType("System.Int16");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("T");
			dcColumn.DataType = System.Type.GetType("System.Int16");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			// SlNo is not an auto-increment column. Every new row gets 0 unless the caller assigns
			// a number, and nothing here stops two rows from sharing a value.
			dcColumn = new DataColumn("SlNo");
			dcColumn.DataType = System.Type.GetType("System.Int32");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			// LocID is non-null and has no default, so a row from NewRow() holds DBNull here.
			// Rows.Add then throws NoNullAllowedException until a value is set. The same holds for
			// EDt, PhID and MID below.
			dcColumn = new DataColumn("LocID");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dcColumn.MaxLength = 40;
			dtTable.Columns.Add(dcColumn);

			// DateTime columns in this class never get a default. Non-null ones like this must be
			// assigned. Nullable ones (Dt, FromDt, ToDt, StopDt) read back as DBNull.Value when
			// unset, and casting that straight to DateTime throws InvalidCastException.
			dcColumn = new DataColumn("EDt");
			dcColumn.DataType = System.Type.GetType("System.DateTime");
			dcColumn.AllowDBNull = false;
			dtTable.Columns.Add(dcColumn);
			
			dcColumn = new DataColumn("PhID");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dcColumn.MaxLength = 40;
			dtTable.Columns.Add(dcColumn);
			
			dcColumn = new DataColumn("MID");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dcColumn.MaxLength = 40;
			dtTable.Columns.Add(dcColumn);

			// UID is nullable with no default, while the UN column after it is non-null and
			// defaults to an empty string. An untouched row therefore reads DBNull for UID but ""
			// for UN, so each needs its own emptiness test. UCID/UC and AID/AP follow the same
			// pattern.
			dcColumn = new DataColumn("UID");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dcColumn.MaxLength = 40;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("UN");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dcColumn.MaxLength = 20;
			dcColumn.DefaultValue = string.Empty;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("UCID");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dcColumn.MaxLength = 40;
			dtTable.Columns.Add(dcColumn);
			
			dcColumn = new DataColumn("UC");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dcColumn.MaxLength = 20;
			dcColumn.DefaultValue = string.Empty;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("AID");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dcColumn.MaxLength = 40;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("AP");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dcColumn.MaxLength = 20;
			dcColumn.DefaultValue = string.Empty;
			dtTable.Columns.Add(dcColumn);
			
			// TNo is non-null, defaults to an empty string and is capped at 30 characters.
			dcColumn = new DataColumn("TNo");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dcColumn.MaxLength = 30;
			dcColumn.DefaultValue = string.Empty;
			dtTable.Columns.Add(dcColumn);
			
			dcColumn = new DataColumn("SecID");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dcColumn.MaxLength = 40;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("Dt");
			dcColumn.DataType = System.Type.GetType("System.DateTime");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);
			
			// Pfix, Vcno and Sfix are all non-null with defaults, so a fresh row holds "", 0 and
			// "". Pfix and Sfix are capped at 15 characters, and Vcno is a plain Int32 with no
			// auto-increment.
			dcColumn = new DataColumn("Pfix");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dcColumn.MaxLength = 15;
			dcColumn.DefaultValue = string.Empty;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("Vcno");
			dcColumn.DataType = System.Type.GetType("System.Int32");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("Sfix");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dcColumn.MaxLength = 15;
			dcColumn.DefaultValue = string.Empty;
			dtTable.Columns.Add(dcColumn);
			
			dcColumn = new DataColumn("StInstNo");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dcColumn.MaxLength = 40;
			dtTable.Columns.Add(dcColumn);

			// NoMastId is a nullable 40-character string. NoEntryType, after it, is a non-null
			// Int16 that defaults to 0.
			dcColumn = new DataColumn("NoMastId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dcColumn.MaxLength = 40;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("NoEntryType");
			dcColumn.DataType = System.Type.GetType("System.Int16");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			// DrAcmastId, DrAcHeadId and DrAcSubId are nullable 40-character strings. The Cr trio
			// further down mirrors them. Nothing ties any of them to another table or requires the
			// three to be set together.
			dcColumn = new DataColumn("DrAcmastId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dcColumn.MaxLength = 40;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("DrAcHeadId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dcColumn.MaxLength = 40;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("DrAcSubId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dcColumn.MaxLength = 40;
			dtTable.Columns.Add(dcColumn);

			// Like the other Int16 type and flag columns in this table, SInstPrdType defaults to 0
			// and has no range check. Any Int16 value from -32768 to 32767 is accepted.
			dcColumn = new DataColumn("SInstPrdType");
			dcColumn.DataType = System.Type.GetType("System.Int16");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			// FromDt and ToDt are both optional. The table has no constraint comparing them, so a
			// ToDt earlier than FromDt is stored as given.
			dcColumn = new DataColumn("FromDt");
			dcColumn.DataType = System.Type.GetType("System.DateTime");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("ToDt");
			dcColumn.DataType = System.Type.GetType("System.DateTime");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("SInstTrType");
			dcColumn.DataType = System.Type.GetType("System.Int16");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("SInstModeType");
			dcColumn.DataType = System.Type.GetType("System.Int16");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("IntwlPrd");
			dcColumn.DataType = System.Type.GetType("System.Int16");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("IntwlPrdType");
			dcColumn.DataType = System.Type.GetType("System.Int16");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("IsEndOfMonth");
			dcColumn.DataType = System.Type.GetType("System.Int16");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("AmountType");
			dcColumn.DataType = System.Type.GetType("System.Int16");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			// Amount is a non-null Decimal. Its default 0 is converted to 0m because DataType is
			// already set, so a row created without an amount holds zero rather than DBNull.
			dcColumn = new DataColumn("Amount");
			dcColumn.DataType = System.Type.GetType("System.Decimal");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("DueDtType");
			dcColumn.DataType = System.Type.GetType("System.Int16");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			// CrAcmastId, CrAcHeadId and CrAcSubId are the Cr counterparts of the Dr trio:
			// nullable, 40 characters, and unlinked.
			dcColumn = new DataColumn("CrAcmastId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dcColumn.MaxLength = 40;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("CrAcHeadId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dcColumn.MaxLength = 40;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("CrAcSubId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dcColumn.MaxLength = 40;
			dtTable.Columns.Add(dcColumn);

			// CrAcAtType is non-null with a default of 0. The CrOrgMastId, CrOrgBrMastId and
			// CrLocId columns that follow are nullable 40-character strings.
			dcColumn = new DataColumn("CrAcAtType");
			dcColumn.DataType = System.Type.GetType("System.Int16");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("CrOrgMastId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dcColumn.MaxLength = 40;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("CrOrgBrMastId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dcColumn.MaxLength = 40;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("CrLocId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dcColumn.MaxLength = 40;
			dtTable.Columns.Add(dcColumn);

			// IsStop defaults to 0, StopDt is nullable, and StopReason defaults to "" with a
			// 50-character cap. No constraint links the three, so a row can carry a StopDt while
			// IsStop is 0.
			dcColumn = new DataColumn("IsStop");
			dcColumn.DataType = System.Type.GetType("System.Int16");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("StopDt");
			dcColumn.DataType = System.Type.GetType("System.DateTime");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("StopReason");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dcColumn.MaxLength = 50;
			dcColumn.DefaultValue = string.Empty;
			dtTable.Columns.Add(dcColumn);

			// CrRemark and DrRemark are the widest columns, at 1000 characters each. Both are
			// non-null and default to an empty string.
			dcColumn = new DataColumn("CrRemark");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dcColumn.MaxLength = 1000;
			dcColumn.DefaultValue = string.Empty;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("DrRemark");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dcColumn.MaxLength = 1000;
			dcColumn.DefaultValue = string.Empty;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("VcTypeSubId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dcColumn.MaxLength = 40;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("ToUserId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dcColumn.MaxLength = 40;
			dtTable.Columns.Add(dcColumn);

			// IsUserLevel, ReminDays and IsRemind are non-null Int16 columns defaulting to 0, with
			// no range check.
			dcColumn = new DataColumn("IsUserLevel");
			dcColumn.DataType = System.Type.GetType("System.Int16");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("ReminDays");
			dcColumn.DataType = System.Type.GetType("System.Int16");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("IsRemind");
			dcColumn.DataType = System.Type.GetType("System.Int16");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("StEntityID");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dcColumn.MaxLength = 40;
			dtTable.Columns.Add(dcColumn);

			// This is the last column. Columns get ordinals in the order they are added, so
			// StInstMastID is index 0, and inserting a column anywhere above shifts the index of
			// every column after it for code that reads by position.
			dcColumn = new DataColumn("IsStopEndDt");
			dcColumn.DataType = System.Type.GetType("System.Int16");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			// The key is set after every column is added. This makes StInstMastID unique and lets
			// Rows.Find(id) look up a row by ID, with Find returning null when no row matches.
			PrimaryKeyColumns[0] = dtTable.Columns["StInstMastID"];
            dtTable.PrimaryKey = PrimaryKeyColumns;
            
			return dtTable;
		}
		
		/// <summary>
		/// Returns a new, empty StIRefMast table keyed by StIRefMastID. It repeats the leading
		/// R/T/SlNo/LocID/EDt/PhID/TNo/SecID/Dt columns of StInstMast without any MaxLength, so
		/// string values here have no length limit.
		/// </summary>
		public DataTable stIRefMast()
		{
			DataTable dtTable = new DataTable("StIRefMast");
			DataColumn dcColumn;
			DataColumn[] PrimaryKeyColumns = new DataColumn[1];

			dcColumn = new DataColumn("StIRefMastID");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("R");
			dcColumn.DataType = System.Type.GetType("System.Int16");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("T");
			dcColumn.DataType = System.Type.GetType("System.Int16");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("SlNo");
			dcColumn.DataType = System.Type.GetType("System.Int32");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			// LocID is non-null with no default, as in StInstMast, but here it is unbounded in
			// length. A row must have it set, along with EDt and PhID, before Rows.Add accepts it.
			dcColumn = new DataColumn("LocID");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("EDt");
			dcColumn.DataType = System.Type.GetType("System.DateTime");
			dcColumn.AllowDBNull = false;
			dtTable.Columns.Add(dcColumn);
			
			dcColumn = new DataColumn("PhID");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dtTable.Columns.Add(dcColumn);

			// TNo defaults to an empty string, so it can be left unset, unlike LocID and PhID
			// around it.
			dcColumn = new DataColumn("TNo");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = string.Empty;
			dtTable.Columns.Add(dcColumn);
			
			dcColumn = new DataColumn("SecID");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("Dt");
			dcColumn.DataType = System.Type.GetType("System.DateTime");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			// The name differs from StInstMast's key only in the case of "Id". Name lookups in a
			// column collection ignore case when only one column matches, so
			// Columns["StInstMastID"] also finds this column.
			dcColumn = new DataColumn("StInstMastId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			// StIRefParentId and StIRefBaseId are nullable strings with no relation or constraint.
			// Any value is accepted, including one that matches no row.
			dcColumn = new DataColumn("StIRefParentId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("StIRefBaseId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			// FactStInstMastId, BillMastId, StiRefExeId and StiRemTrMastID are all optional
			// strings. StIRefTrack declares columns with the same names.
			dcColumn = new DataColumn("FactStInstMastId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("BillMastId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("StiRefExeId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("StiRemTrMastID");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			// StIRefMastID is the only unique column. Every other ID column in this table may
			// repeat across rows.
			PrimaryKeyColumns[0] = dtTable.Columns["StIRefMastID"];
            dtTable.PrimaryKey = PrimaryKeyColumns;

			return dtTable;
		}

		/// <summary>
		/// Returns a new, empty StIRefTrack table keyed by its own StIRefTrackID. It carries the
		/// columns of StIRefMast plus StIRefMastID as an ordinary column, the StiIn/StiOut pair,
		/// ToUserId and DueDt.
		/// </summary>
		public DataTable stIRefTrack()
		{
			DataTable dtTable = new DataTable("StIRefTrack");
			DataColumn dcColumn;
			DataColumn[] PrimaryKeyColumns = new DataColumn[1];

			dcColumn = new DataColumn("StIRefTrackID");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("R");
			dcColumn.DataType = System.Type.GetType("System.Int16");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("T");
			dcColumn.DataType = System.Type.GetType("System.Int16");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("SlNo");
			dcColumn.DataType = System.Type.GetType("System.Int32");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("LocID");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("EDt");
			dcColumn.DataType = System.Type.GetType("System.DateTime");
			dcColumn.AllowDBNull = false;
			dtTable.Columns.Add(dcColumn);
			
			dcColumn = new DataColumn("PhID");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("TNo");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = string.Empty;
			dtTable.Columns.Add(dcColumn);
			
			dcColumn = new DataColumn("SecID");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("Dt");
			dcColumn.DataType = System.Type.GetType("System.DateTime");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("StInstMastId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			// Here StIRefMastID is a nullable, non-key column. Many track rows may hold the same
			// value, and nothing checks that value against a StIRefMast row.
			dcColumn = new DataColumn("StIRefMastID");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("StIRefParentId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("StIRefBaseId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("FactStInstMastId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			// StiIn and StiOut are independent non-null Int16 columns defaulting to 0. Nothing
			// limits them to 0 or 1 or stops both from being set on the same row.
			dcColumn = new DataColumn("StiIn");
			dcColumn.DataType = System.Type.GetType("System.Int16");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("StiOut");
			dcColumn.DataType = System.Type.GetType("System.Int16");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("BillMastId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("StiRefExeId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			// ToUserId is a nullable string with no length cap, unlike the 40-character ToUserId
			// in StInstMast.
			dcColumn = new DataColumn("ToUserId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			// DueDt is optional and has no default. An unset row reads DBNull.Value, not
			// DateTime.MinValue.
			dcColumn = new DataColumn("DueDt");
			dcColumn.DataType = System.Type.GetType("System.DateTime");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("StiRemTrMastID");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			// The key is assigned after all columns exist, as in the other methods.
			PrimaryKeyColumns[0] = dtTable.Columns["StIRefTrackID"];
            dtTable.PrimaryKey = PrimaryKeyColumns;

			return dtTable;
		}


		/// <summary>
		/// Returns a new, empty VoTrType table keyed by VoTrTypeId. Its column set differs from the
		/// other tables: Type and DrCr are Int32 rather than Int16, and several shared names use
		/// other casing (Slno, EDT, Mid, LocId, PhId, SecId). Case-insensitive name lookup still
		/// resolves "EDt" to EDT here, because no two columns differ only by case.
		/// </summary>
		public DataTable voTrType()
		{
			DataTable dtTable = new DataTable("VoTrType");
			DataColumn dcColumn;
			DataColumn[] PrimaryKeyColumns = new DataColumn[1];
			
			// VoTrTypeId is the non-null key. VoTrAc below has a column with the same name but no
			// constraint against this table.
			dcColumn = new DataColumn("VoTrTypeId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dtTable.Columns.Add(dcColumn);

			// Name is non-null, defaults to "" and has no length cap. It is not unique, so two
			// rows may share a name as long as their VoTrTypeId values differ.
			dcColumn = new DataColumn("Name");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = string.Empty;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("Type");
			dcColumn.DataType = System.Type.GetType("System.Int32");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			// VoParentId and VoSuperId are optional strings with no relation defined. A value is
			// not checked against any VoTrTypeId, and a row may name its own ID.
			dcColumn = new DataColumn("VoParentId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("VoSuperId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			// DrCr is a non-null Int32 with default 0. Like Type, it accepts any Int32 value.
			dcColumn = new DataColumn("DrCr");
			dcColumn.DataType = System.Type.GetType("System.Int32");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("TNo");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = string.Empty;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("Slno");
			dcColumn.DataType = System.Type.GetType("System.Int32");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			// UID and UCID are nullable here, while UN and UC further down are non-null and
			// default to "", as in StInstMast.
			dcColumn = new DataColumn("UID");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("UCID");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("R");
			dcColumn.DataType = System.Type.GetType("System.Int16");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("T");
			dcColumn.DataType = System.Type.GetType("System.Int16");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("BID");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("UN");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = string.Empty;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("UC");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = string.Empty;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("AP");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = string.Empty;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("AID");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			// EDT, Mid, LocId and PhId are non-null with no defaults. A row must set all four
			// before Rows.Add accepts it.
			dcColumn = new DataColumn("EDT");
			dcColumn.DataType = System.Type.GetType("System.DateTime");
			dcColumn.AllowDBNull = false;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("Mid");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("LocId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("PhId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("SecId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("VoActId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			// PrintOrder defaults to 0 and is not unique. The table itself imposes no ordering by
			// it, so rows stay in insertion order unless a view or query sorts on this column.
			dcColumn = new DataColumn("PrintOrder");
			dcColumn.DataType = System.Type.GetType("System.Int16");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);


			PrimaryKeyColumns[0] = dtTable.Columns["VoTrTypeId"];
			dtTable.PrimaryKey = PrimaryKeyColumns;

			return dtTable;
		}

		
		/// <summary>
		/// Returns a new, empty VoTrAc table, the smallest here. It holds optional VoTrTypeId and
		/// AcActID strings plus the shared R/T/BID/SlNo/LocID/Edt/PhID/Tno columns, and it is keyed
		/// by VoTrAcID.
		/// </summary>
		public DataTable voTrAc()
		{
			DataTable dtTable = new DataTable("VoTrAc");
			DataColumn dcColumn;
			DataColumn[] PrimaryKeyColumns = new DataColumn[1];

			dcColumn = new DataColumn("VoTrAcID");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dtTable.Columns.Add(dcColumn);

			// VoTrTypeId is nullable and not unique. A row with no type, with an ID missing from
			// VoTrType, or sharing an ID with other rows is accepted.
			dcColumn = new DataColumn("VoTrTypeId");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("AcActID");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("R");
			dcColumn.DataType = System.Type.GetType("System.Int16");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("T");
			dcColumn.DataType = System.Type.GetType("System.Int16");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("BID");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = true;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("SlNo");
			dcColumn.DataType = System.Type.GetType("System.Int32");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = 0;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("LocID");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dtTable.Columns.Add(dcColumn);

			// Edt and Tno use yet another casing of the shared column names. Name lookups still
			// find them, since each name matches only one column in this table.
			dcColumn = new DataColumn("Edt");
			dcColumn.DataType = System.Type.GetType("System.DateTime");
			dcColumn.AllowDBNull = false;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("PhID");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dtTable.Columns.Add(dcColumn);

			dcColumn = new DataColumn("Tno");
			dcColumn.DataType = System.Type.GetType("System.String");
			dcColumn.AllowDBNull = false;
			dcColumn.DefaultValue = string.Empty;
			dtTable.Columns.Add(dcColumn);

			// VoTrAcID becomes the unique key, so Rows.Find takes a VoTrAcID, not a VoTrTypeId.
			PrimaryKeyColumns[0] = dtTable.Columns["VoTrAcID"];
			dtTable.PrimaryKey = PrimaryKeyColumns;

			return dtTable;
		}



	}
}
