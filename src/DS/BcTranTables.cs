/*
 * Defines four DataTable schemas, BcExtra, BcTrack, BcProcedingCharge and BcUtilisationCharge, and
 * attaches them to a caller's VoucherMidDS. Each private builder creates an empty table, adds
 * typed columns with their nullability and any defaults, then makes its first column a
 * single-column primary key. addBcCloseTranTables adds all four tables while addBcTrackTable adds
 * BcTrack alone, so a dataset can take one of them but not both. The two charge tables read
 * Settings when they are built to fill location and date defaults; the other two take no outside
 * values.
 */
using System;
using System.Data;

using Common;

namespace Mid.DS
{
    /// <summary>
    /// Keeps no fields; every builder returns a new DataTable, which matters because a DataTable
    /// can belong to only one DataSet and adding it to a second throws ArgumentException.
    /// </summary>
    public class BcTranTables
    {
        /// <summary>
        /// Returns BcExtra , Columns
        /// </summary>
        private DataTable getBcExtraTable()
        {
            // This name is the one the dataset registers, so Tables["BcExtra"] finds the table and
            // a second table of the same name cannot be added.
            DataTable bcExtraTable = new DataTable("BcExtra");
            DataColumn column;

            column = new DataColumn();
            column.ColumnName = "BcExtraId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            bcExtraTable.Columns.Add(column);

            // R, T and SlNo start at 0 through their defaults, so rows made with NewRow carry 0
            // there until the caller sets them.
            column = new DataColumn();
            column.ColumnName = "R";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            bcExtraTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "T";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            bcExtraTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "SlNo";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            bcExtraTable.Columns.Add(column);

            // LocID, EDt and PhID are required but, unlike in the charge tables below, get no
            // default here, so callers must set all three before the row is added, or Rows.Add
            // throws NoNullAllowedException.
            column = new DataColumn();
            column.ColumnName = "LocID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            bcExtraTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "EDt";
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = false;
            bcExtraTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "PhID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            bcExtraTable.Columns.Add(column);

            // TNo defaults to an empty string, so it meets the non-null rule without being
            // assigned.
            column = new DataColumn();
            column.ColumnName = "TNo";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.DefaultValue = string.Empty;
            bcExtraTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "BillMastId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcExtraTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "BillDate";
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = true;
            bcExtraTable.Columns.Add(column);

            // ProceedsAmount, IsFormReceived and DrawnOn are required and have no default, so a
            // row that leaves any of them unset cannot be added.
            column = new DataColumn();
            column.ColumnName = "ProceedsAmount";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            bcExtraTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "IsFormReceived";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            bcExtraTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "DrawnOn";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            bcExtraTable.Columns.Add(column);

            // The Cr and Dr account and instrument columns come in pairs; the IDs and instrument
            // numbers may be null, but InstrumentTypeCr here and InstrumentTypeDr further down are
            // both required with no default. Counting BcExtraId, nine columns of this table must
            // be filled by the caller.
            column = new DataColumn();
            column.ColumnName = "AcSubIdCr";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcExtraTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "InstrumentTypeCr";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            bcExtraTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "InstrumentNoCr";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcExtraTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "InstrumentNoDr";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcExtraTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "AcMastIdCr";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcExtraTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "AcHeadIdCr";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcExtraTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "AcHeadIdDr";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcExtraTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "AcSubIdDr";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcExtraTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "InstrumentTypeDr";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            bcExtraTable.Columns.Add(column);

            column = new DataColumn();
            // ClosureType is a nullable Int32, so an unset value reads as DBNull, not 0, unlike
            // the defaulted Int32 columns near the top.
            column.ColumnName = "ClosureType";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = true;
            bcExtraTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "AcMastIdDr";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcExtraTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "BcMastId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcExtraTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "BillTypeID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcExtraTable.Columns.Add(column);

            // TotalUtilisation and TotalProceeds are nullable decimals, so a missing total reads
            // as DBNull rather than 0, and casting such a value straight to decimal throws
            // InvalidCastException.
            column = new DataColumn();
            column.ColumnName = "TotalUtilisation";
            column.DataType = System.Type.GetType("System.Decimal");
            column.AllowDBNull = true;
            bcExtraTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "TotalProceeds";
            column.DataType = System.Type.GetType("System.Decimal");
            column.AllowDBNull = true;
            bcExtraTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "CrVoMastId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcExtraTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "DrVoMastId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcExtraTable.Columns.Add(column);

            //SetPrimaryKey
            DataColumn[] colPK = new DataColumn[1];
            // The key is looked up as BcExtraID while the column was added as BcExtraId; the
            // DataColumnCollection indexer falls back to a case-insensitive match when no exact
            // name matches, so this resolves to the first column. Renaming either side must keep
            // the two spellings equal apart from case, or the lookup returns no column.
            colPK[0] = bcExtraTable.Columns["BcExtraID"];
            // With the key set, BcExtraId becomes unique and non-null, so a duplicate ID throws
            // ConstraintException on add and Rows.Find can fetch a row by its ID.
            bcExtraTable.PrimaryKey = colPK;

            return bcExtraTable;
        } // Columns

        /// <summary>
        /// Returns BcTrack , Columns
        /// </summary>
        private DataTable getBcTrackTable()
        {
            // BcTrack opens with the same nine column names and types as the other tables here,
            // then adds dates, Cr and Dr account triples, tracking links and counters.
            DataTable bcTrackTable = new DataTable("BcTrack");
            DataColumn column;

            column = new DataColumn();
            column.ColumnName = "BcTrackId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            bcTrackTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "R";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            bcTrackTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "T";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            bcTrackTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "SlNo";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            bcTrackTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "LocID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            bcTrackTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "EDt";
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = false;
            bcTrackTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "PhID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            bcTrackTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "TNo";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.DefaultValue = string.Empty;
            bcTrackTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "BillMastId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcTrackTable.Columns.Add(column);

            // Dt may be null, but RealisationDT is required with no default, as is BcMastFactId
            // below, so both must be set on every row.
            column = new DataColumn();
            column.ColumnName = "Dt";
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = true;
            bcTrackTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "RealisationDT";
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = false;
            bcTrackTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "BcMastFactId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            bcTrackTable.Columns.Add(column);

            // Account IDs come as Cr and Dr triples of mast, head and sub; all six accept null.
            column = new DataColumn();
            column.ColumnName = "CrAcMastId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcTrackTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "CrAcHeadId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcTrackTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "CrAcSubId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcTrackTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "DrAcMastId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcTrackTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "DrAcHeadId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcTrackTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "DrAcSubId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcTrackTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "VcTypeSubId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcTrackTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "SecId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcTrackTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "ReturnID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcTrackTable.Columns.Add(column);

            // BCBaseId, BcMastId and BcParentId are optional string links; no DataRelation or
            // foreign key constraint is created here, so nothing in this schema checks that they
            // point at existing rows.
            column = new DataColumn();
            column.ColumnName = "BCBaseId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcTrackTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "VcTypeId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcTrackTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "BcMastId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcTrackTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "BcParentId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcTrackTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "ReturnReason";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcTrackTable.Columns.Add(column);

            // ActionType, BCOUT and BCIN are required Int32 columns that default to 0, so an
            // untouched row carries 0 in all three.
            column = new DataColumn();
            column.ColumnName = "ActionType";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            bcTrackTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "BCOUT";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            bcTrackTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "BCIN";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            bcTrackTable.Columns.Add(column);

            // Remark is required but defaults to an empty string, so it never has to be set, yet
            // assigning DBNull to it is refused.
            column = new DataColumn();
            column.ColumnName = "Remark";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.DefaultValue = "";
            bcTrackTable.Columns.Add(column);

            //SetPrimaryKey
            DataColumn[] colPK = new DataColumn[1];
            // The key is looked up as BcTrackID for a column added as BcTrackId; it resolves
            // through the indexer's case-insensitive fallback, so any rename must keep both names
            // equal ignoring case.
            colPK[0] = bcTrackTable.Columns["BcTrackID"];
            bcTrackTable.PrimaryKey = colPK;

            return bcTrackTable;
        } // Columns

        /// <summary>
        /// Returns BcProcedingCharge , Columns
        /// </summary>
        private DataTable getBcProcedingChargeTable()
        {
            // Unlike BcExtra and BcTrack, the two charge tables give LocID, EDt and PhID defaults
            // drawn from Settings.
            DataTable bcProcedingChargeTable = new DataTable("BcProcedingCharge");
            DataColumn column;

            column = new DataColumn();
            column.ColumnName = "BcProcedingChargeId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            bcProcedingChargeTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "R";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            bcProcedingChargeTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "T";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            bcProcedingChargeTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "SlNo";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            bcProcedingChargeTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "LocID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            // DefaultValue stores the value read here when the table is built, not at each NewRow;
            // if Settings.locationInfo.locationID changes later, rows of this table still get the
            // old value until the table is rebuilt. PhID below takes the same value.
            column.DefaultValue = Settings.locationInfo.locationID;
            bcProcedingChargeTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "EDt";
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = false;
            // The entry date default is likewise fixed to Settings.userInfo.today as read at build
            // time; that value must be convertible to DateTime, or the DefaultValue setter throws.
            column.DefaultValue = Settings.userInfo.today;
            bcProcedingChargeTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "PhID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.DefaultValue = Settings.locationInfo.locationID;
            bcProcedingChargeTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "TNo";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.DefaultValue = string.Empty;
            bcProcedingChargeTable.Columns.Add(column);

            // BillMastId and BcChargeMastID accept null, and every other column has a default, so
            // a row here can be added with only BcProcedingChargeId set.
            column = new DataColumn();
            column.ColumnName = "BillMastId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcProcedingChargeTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "BcChargeMastID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcProcedingChargeTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "Amount";
            column.DataType = System.Type.GetType("System.Decimal");
            column.AllowDBNull = false;
            // The int literal 0 is converted to the column's Decimal type when set as
            // DefaultValue, so a charge row created without an amount holds a decimal zero.
            column.DefaultValue = 0;
            bcProcedingChargeTable.Columns.Add(column);

            //SetPrimaryKey
            DataColumn[] colPK = new DataColumn[1];
            colPK[0] = bcProcedingChargeTable.Columns["BcProcedingChargeId"];
            bcProcedingChargeTable.PrimaryKey = colPK;

            return bcProcedingChargeTable;
        } // Columns

        /// <summary>
        /// Returns BcUtilisationCharge , Columns
        /// </summary>
        private DataTable getBcUtilisationChargeTable()
        {
            // Same opening columns and Settings-based defaults as BcProcedingCharge; after Amount
            // it adds an account triple, a BcMastId and a VoMastId link.
            DataTable bcUtilisationChargeTable = new DataTable("BcUtilisationCharge");
            DataColumn column;

            column = new DataColumn();
            column.ColumnName = "BcUtilisationChargeId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            bcUtilisationChargeTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "R";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            bcUtilisationChargeTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "T";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            bcUtilisationChargeTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "SlNo";
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            bcUtilisationChargeTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "LocID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            // Each charge table reads Settings separately, so its location default matches
            // BcProcedingCharge's only if the setting did not change between the two builder
            // calls.
            column.DefaultValue = Settings.locationInfo.locationID;
            bcUtilisationChargeTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "EDt";
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = false;
            column.DefaultValue = Settings.userInfo.today;
            bcUtilisationChargeTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "PhID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.DefaultValue = Settings.locationInfo.locationID;
            bcUtilisationChargeTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "TNo";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.DefaultValue = string.Empty;
            bcUtilisationChargeTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "BillMastId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcUtilisationChargeTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "BcChargeMastID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcUtilisationChargeTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "Amount";
            column.DataType = System.Type.GetType("System.Decimal");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            bcUtilisationChargeTable.Columns.Add(column);

            // The account triple and both links are nullable, so as with the other charge table a
            // row needs only BcUtilisationChargeId to be added.
            column = new DataColumn();
            column.ColumnName = "AcMastID";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcUtilisationChargeTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "AcHeadId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcUtilisationChargeTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "AcSubId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcUtilisationChargeTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "BcMastId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcUtilisationChargeTable.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "VoMastId";
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            bcUtilisationChargeTable.Columns.Add(column);

            //SetPrimaryKey
            DataColumn[] colPK = new DataColumn[1];
            // Keying on BcUtilisationChargeId makes a duplicate ID throw ConstraintException when
            // the row is added.
            colPK[0] = bcUtilisationChargeTable.Columns["BcUtilisationChargeId"];
            bcUtilisationChargeTable.PrimaryKey = colPK;

            return bcUtilisationChargeTable;
        } // Columns

        /// <summary>
        /// Adds the four tables in sequence; if the dataset already holds a table with one of these
        /// names, Tables.Add throws DuplicateNameException and the tables added before it by this
        /// method remain in the dataset.
        /// </summary>
        public void addBcCloseTranTables(VoucherMidDS voucherMidDS)
        {
            voucherMidDS.Tables.Add(getBcExtraTable());
            voucherMidDS.Tables.Add(getBcTrackTable());
            // The charge tables are built at this point, so their LocID, PhID and EDt defaults
            // reflect Settings as it stands when this method runs.
            voucherMidDS.Tables.Add(getBcProcedingChargeTable());

            voucherMidDS.Tables.Add(getBcUtilisationChargeTable());
        }

        /// <summary>
        /// Adds only BcTrack; calling it on a dataset that already received the close tables, or
        /// calling it twice, throws DuplicateNameException because a BcTrack table already exists
        /// there.
        /// </summary>
        public void addBcTrackTable(VoucherMidDS voucherMidDS)
        {
            voucherMidDS.Tables.Add(getBcTrackTable());
        }
    }
}
