/*
 * Builds four empty in-memory DataTable schemas for the BkReconcileM, BkReconcileDet, BudgetMast
 * and BudgetDet tables, each with typed columns, nullability rules, defaults and a single-column
 * string primary key. The four methods share no state and need no call order; each call creates
 * and returns a fresh table with no rows, so one caller changing its table never touches another
 * caller's. Every table starts with the same run of columns in the same order (an ID, then R, T,
 * SlNo, LocID, EDt, PhID), and column ordinals follow the order of the Add calls. Two pairs of
 * tables carry a master ID column in their detail table, but no DataSet or DataRelation ties them
 * together here.
 */
using System;
using System.Data;

namespace Mid.DS
{
    internal partial class Schema
    {
        /// <summary>
        /// Returns a new BkReconcileM table whose key is BkReconcileMID; each call builds the table
        /// from scratch, so its cost is paid again on every call.
        /// </summary>
        public DataTable bkReconcileM()
        {
            // The table name is what a DataSet, a DataAdapter mapping or serialized XML uses to
            // refer to this table, so renaming it changes how callers find it.
            DataTable dt = new DataTable("BkReconcileM");
            // The single variable dtField is reassigned to a new DataColumn after each Add; the
            // table keeps a reference to every column already added, so the reuse is harmless as
            // long as each new column is created before its properties are set.
            DataColumn dtField = new DataColumn("BkReconcileMID");
            // Type names are resolved at run time from strings, so a misspelled name is not caught
            // by the compiler; the System types used here resolve to the same types as
            // typeof(string), typeof(short) and so on.
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            dt.Columns.Add(dtField);
            // Columns are added in a fixed order and that order sets their ordinals, so code that
            // fills rows by position (ItemArray or LoadDataRow with an object array) breaks if
            // columns are inserted or reordered.
            dtField = new DataColumn("R");
            dtField.DataType = Type.GetType("System.Int16");
            dtField.AllowDBNull = false;
            // DataType is set before DefaultValue, so the integer literal 0 is taken as the
            // column's Int16 type and new rows get 0 here instead of DBNull.
            dtField.DefaultValue = 0;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("T");
            dtField.DataType = Type.GetType("System.Int16");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = 0;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("SlNo");
            dtField.DataType = Type.GetType("System.Int32");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = 0;
            dt.Columns.Add(dtField);
            // LocID disallows null and has no default, so a row from NewRow holds DBNull here and
            // Rows.Add throws NoNullAllowedException until the caller sets it; the same applies to
            // EDt, PhID, MID and Dt below.
            dtField = new DataColumn("LocID");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("EDt");
            dtField.DataType = Type.GetType("System.DateTime");
            dtField.AllowDBNull = false;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("PhID");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("MID");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            dt.Columns.Add(dtField);
            // OID is one of the few nullable columns, so rows may be added without it.
            dtField = new DataColumn("OID");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = true;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("UN");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            // UN disallows null but defaults to an empty string, so a new row passes the null
            // check even if the caller never sets it; UC, AP, TNo, BillNo, pfix and Sfix follow
            // the same pattern.
            dtField.DefaultValue = string.Empty;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("UCID");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = true;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("UC");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = string.Empty;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("AID");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = true;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("AP");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = string.Empty;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("SecID");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = true;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("TNo");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = string.Empty;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("Dt");
            dtField.DataType = Type.GetType("System.DateTime");
            dtField.AllowDBNull = false;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("AcMastId");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = true;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("BillNo");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = string.Empty;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("pfix");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = string.Empty;
            dt.Columns.Add(dtField);
            // Vcno is an Int32 defaulting to 0, unlike the Int16 columns R, T and NoEntryType.
            dtField = new DataColumn("Vcno");
            dtField.DataType = Type.GetType("System.Int32");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = 0;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("Sfix");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = string.Empty;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("NoMastId");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = true;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("NoEntryType");
            dtField.DataType = Type.GetType("System.Int16");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = 0;
            dt.Columns.Add(dtField);
            // Setting PrimaryKey adds a unique constraint on BkReconcileMID, so adding a second
            // row with the same ID throws ConstraintException, and Rows.Find can look rows up by
            // that value.
            DataColumn[] key = new DataColumn[1];
            key[0] = dt.Columns["BkReconcileMID"];
            dt.PrimaryKey = key;
            return dt;
        }

        /// <summary>
        /// Returns a new BkReconcileDet table keyed by BkReconcileDetID; unlike the other three
        /// tables, several of its string columns carry a MaxLength.
        /// </summary>
        public DataTable bkReconcileDet()
        {
            DataTable dt = new DataTable("BkReconcileDet");
            DataColumn dtField = new DataColumn("BkReconcileDetID");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            // With MaxLength 40, assigning a string longer than 40 characters to this column is
            // rejected with an exception, while shorter values, including the empty string, are
            // accepted.
            dtField.MaxLength = 40;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("R");
            dtField.DataType = Type.GetType("System.Int16");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = 0;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("T");
            dtField.DataType = Type.GetType("System.Int16");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = 0;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("SlNo");
            dtField.DataType = Type.GetType("System.Int32");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = 0;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("LocID");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            dtField.MaxLength = 40;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("EDt");
            dtField.DataType = Type.GetType("System.DateTime");
            dtField.AllowDBNull = false;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("PhID");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            dtField.MaxLength = 40;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("SecID");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = true;
            dtField.MaxLength = 40;
            dt.Columns.Add(dtField);
            // TNo is capped at 30 characters rather than 40 and defaults to an empty string, so an
            // unset TNo passes both the null and length checks.
            dtField = new DataColumn("TNo");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            dtField.MaxLength = 30;
            dtField.DefaultValue = string.Empty;
            dt.Columns.Add(dtField);
            // BkReconcileMID here is nullable and is not linked to the master table by any
            // relation in this method, so a detail row can be added with no master ID or with one
            // that matches no master row.
            dtField = new DataColumn("BkReconcileMID");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = true;
            dtField.MaxLength = 40;
            dt.Columns.Add(dtField);
            // BillMastID and VoucherID are both nullable strings of at most 40 characters, so a
            // row may carry either, both or neither.
            dtField = new DataColumn("BillMastID");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = true;
            dtField.MaxLength = 40;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("VoucherID");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = true;
            dtField.MaxLength = 40;
            dt.Columns.Add(dtField);
            // Dt is nullable in this table, unlike the non-null Dt in BkReconcileM.
            dtField = new DataColumn("Dt");
            dtField.DataType = Type.GetType("System.DateTime");
            dtField.AllowDBNull = true;
            dt.Columns.Add(dtField);
            // Dr and CR are Decimal columns defaulting to 0, so a new row carries zero amounts on
            // both sides until one is set; the default 0 is taken as decimal 0, not as an integer.
            dtField = new DataColumn("Dr");
            dtField.DataType = Type.GetType("System.Decimal");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = 0;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("CR");
            dtField.DataType = Type.GetType("System.Decimal");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = 0;
            dt.Columns.Add(dtField);
            // ReconcilDt is nullable, so a row can exist with no date in this column.
            dtField = new DataColumn("ReconcilDt");
            dtField.DataType = Type.GetType("System.DateTime");
            dtField.AllowDBNull = true;
            dt.Columns.Add(dtField);
            // IsReconcil is a non-null Int16 defaulting to 0; the column itself does not limit it
            // to 0 and 1, so any Int16 value is accepted.
            dtField = new DataColumn("IsReconcil");
            dtField.DataType = Type.GetType("System.Int16");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = 0;
            dt.Columns.Add(dtField);
            // The key is the single column BkReconcileDetID, which already disallows null and is
            // limited to 40 characters, so every detail row needs a unique, non-empty ID of at
            // most that length.
            DataColumn[] key = new DataColumn[1];
            key[0] = dt.Columns["BkReconcileDetID"];
            dt.PrimaryKey = key;
            return dt;
        }

        /// <summary>
        /// Returns a new BudgetMast table keyed by BudgetMastID; its leading columns match
        /// BkReconcileM up to TNo and then diverge.
        /// </summary>
        public DataTable budgetMast()
        {
            DataTable dt = new DataTable("BudgetMast");
            DataColumn dtField = new DataColumn("BudgetMastID");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("R");
            dtField.DataType = Type.GetType("System.Int16");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = 0;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("T");
            dtField.DataType = Type.GetType("System.Int16");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = 0;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("SlNo");
            dtField.DataType = Type.GetType("System.Int32");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = 0;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("LocID");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("EDt");
            dtField.DataType = Type.GetType("System.DateTime");
            dtField.AllowDBNull = false;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("PhID");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("MID");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("OID");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = true;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("UN");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = string.Empty;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("UCID");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = true;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("UC");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = string.Empty;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("AID");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = true;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("AP");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = string.Empty;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("SecID");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = true;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("TNo");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = string.Empty;
            dt.Columns.Add(dtField);
            // RepDetId disallows null and has no default, so each budget master row must be given
            // a value before Rows.Add accepts it.
            dtField = new DataColumn("RepDetId");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            dt.Columns.Add(dtField);
            // TotAmount defaults to decimal 0, and nothing in this schema keeps it equal to the
            // sum of the Amount values of matching BudgetDet rows; any such total has to be
            // maintained by the caller.
            dtField = new DataColumn("TotAmount");
            dtField.DataType = Type.GetType("System.Decimal");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = 0;
            dt.Columns.Add(dtField);
            // YearStartDt and YearEndDt are both nullable and carry no rule tying one to the
            // other, so the table accepts an end date earlier than the start or either date
            // missing.
            dtField = new DataColumn("YearStartDt");
            dtField.DataType = Type.GetType("System.DateTime");
            dtField.AllowDBNull = true;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("YearEndDt");
            dtField.DataType = Type.GetType("System.DateTime");
            dtField.AllowDBNull = true;
            dt.Columns.Add(dtField);
            // BudgetMastID becomes a unique key, so duplicate IDs throw ConstraintException when
            // the row is added.
            DataColumn[] key = new DataColumn[1];
            key[0] = dt.Columns["BudgetMastID"];
            dt.PrimaryKey = key;
            return dt;
        }

        /// <summary>
        /// Returns a new BudgetDet table keyed by BudgetDetID, with one Decimal Amount per row and
        /// a required link column to a budget master.
        /// </summary>
        public DataTable budgetDet()
        {
            DataTable dt = new DataTable("BudgetDet");
            DataColumn dtField = new DataColumn("BudgetDetID");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("R");
            dtField.DataType = Type.GetType("System.Int16");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = 0;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("T");
            dtField.DataType = Type.GetType("System.Int16");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = 0;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("SlNo");
            dtField.DataType = Type.GetType("System.Int32");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = 0;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("LocID");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("EDt");
            dtField.DataType = Type.GetType("System.DateTime");
            dtField.AllowDBNull = false;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("PhID");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            dt.Columns.Add(dtField);
            dtField = new DataColumn("TNo");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = string.Empty;
            dt.Columns.Add(dtField);
            // BudgetMastId disallows null with no default, so every detail row must name a master
            // ID; the table does not check that a BudgetMast row with that ID exists, because no
            // relation or foreign key constraint is defined.
            dtField = new DataColumn("BudgetMastId");
            dtField.DataType = Type.GetType("System.String");
            dtField.AllowDBNull = false;
            dt.Columns.Add(dtField);
            // Dt is nullable here, so a detail row may be added without a date.
            dtField = new DataColumn("Dt");
            dtField.DataType = Type.GetType("System.DateTime");
            dtField.AllowDBNull = true;
            dt.Columns.Add(dtField);
            // Amount defaults to decimal 0, so an unset amount adds nothing if callers total the
            // detail rows.
            dtField = new DataColumn("Amount");
            dtField.DataType = Type.GetType("System.Decimal");
            dtField.AllowDBNull = false;
            dtField.DefaultValue = 0;
            dt.Columns.Add(dtField);
            // The primary key covers BudgetDetID alone, so the same BudgetMastId can appear on any
            // number of detail rows while each row's own ID must stay unique.
            DataColumn[] key = new DataColumn[1];
            key[0] = dt.Columns["BudgetDetID"];
            dt.PrimaryKey = key;
            return dt;
        }
    }
}
