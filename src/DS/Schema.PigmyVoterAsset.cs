/*
 * Builds empty in-memory DataTable definitions for four tables: Pig_License, VoterMast, VoterDet
 * and VoAssetDet. For each column it sets the name, .NET type, whether null is allowed and, for
 * some, a default value and a maximum string length. Each method works alone and shares no state
 * with the others, so every call returns a fresh table with new column objects that can be filled
 * or merged without touching tables from earlier calls. Several bookkeeping columns (R, T, SlNo, a
 * location id, an entry date, PhID, TNo) recur in every table with the same types. These methods
 * set no relations, foreign keys or computed expressions, only a single-column string primary key
 * per table.
 */
using System;
using System.Data;
using DataAccess;

namespace Mid.DS
{
    partial class Schema
    {

        /// <summary>
        /// Returns a new Pig_License table. Unlike the other three methods, it sets no MaxLength on
        /// any string column, so string values of any length are accepted here.
        /// </summary>
        public DataTable Pig_License()
        {
            DataTable table = new DataTable("Pig_License");

            // The variable is reused for every column. Each DataColumn is created, configured and
            // added before the next one replaces it, and configuring a column after its Add still
            // changes the column already in the table.
            DataColumn column;
            column = new DataColumn("Pig_LicenseId");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            table.Columns.Add(column);

            column = new DataColumn("AgentHeadId");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            column = new DataColumn("AgentID");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            // AgentNo, ReqCode, IMEINo, Edt, LocId, PhId and MID are non-nullable with no default.
            // A row from NewRow() holds DBNull in them, and Rows.Add throws NoNullAllowedException
            // unless all of them are assigned first.
            column = new DataColumn("AgentNo");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            table.Columns.Add(column);

            // DataType is set before DefaultValue, so the int literal 0 is converted to Int16 when
            // it is assigned. If the order were reversed, a later DataType change would have to
            // convert the existing default instead.
            column = new DataColumn("IsGPRS");
            column.DataType = System.Type.GetType("System.Int16");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            // NoOfTran is the only column in these tables whose default is not 0 or empty. A fresh
            // row shows NoOfTran = 3 alongside IsGPRS = 0 and SMSKind = 0 until the caller
            // overrides it.
            column = new DataColumn("NoOfTran");
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 3;
            table.Columns.Add(column);

            column = new DataColumn("ReqCode");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            table.Columns.Add(column);

            column = new DataColumn("IMEINo");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            table.Columns.Add(column);

            column = new DataColumn("SMSKind");
            column.DataType = System.Type.GetType("System.Int16");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            // R, T and SlNo are non-null numeric columns that default to 0, so a new row passes
            // the null check even if they are never set. The same three columns, with the same
            // types, appear in every table built in this file.
            column = new DataColumn("R");
            column.DataType = System.Type.GetType("System.Int16");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("T");
            column.DataType = System.Type.GetType("System.Int16");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("SlNo");
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            // Edt, LocId, PhId and Tno differ only in letter case from EDt, LocID, PhID and TNo in
            // the other tables. The column indexer falls back to case-insensitive matching, so
            // lookups by name still succeed, but exact string comparisons of column names will see
            // them as different.
            column = new DataColumn("Edt");
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = false;
            table.Columns.Add(column);

            column = new DataColumn("LocId");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            table.Columns.Add(column);

            column = new DataColumn("PhId");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            table.Columns.Add(column);

            // Tno is non-null but defaults to the empty string, so a row left untouched stores ""
            // rather than failing the NOT NULL check. SecID, just after it, accepts DBNull
            // instead.
            column = new DataColumn("Tno");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.DefaultValue = string.Empty;
            table.Columns.Add(column);

            column = new DataColumn("SecID");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            column = new DataColumn("MID");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            table.Columns.Add(column);

            column = new DataColumn("OID");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            // UN, UC and AP follow the same pattern as Tno: non-null with an empty-string default.
            // They are paired with nullable UCID and AID, so a new row has "" in the first group
            // and DBNull in the second.
            column = new DataColumn("UN");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.DefaultValue = string.Empty;
            table.Columns.Add(column);

            column = new DataColumn("UCID");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            column = new DataColumn("UC");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.DefaultValue = string.Empty;
            table.Columns.Add(column);

            column = new DataColumn("AID");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            column = new DataColumn("AP");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.DefaultValue = string.Empty;
            table.Columns.Add(column);

            // Setting PrimaryKey adds a unique constraint on Pig_LicenseId and forces AllowDBNull
            // false. Adding a second row with an equal id throws ConstraintException, and
            // Rows.Find can look up rows by this id.
            column = table.Columns["Pig_LicenseId"];
            DataColumn[] pk = new DataColumn[1];
            pk[0] = column;
            table.PrimaryKey = pk;

            return table;
        }

        /// <summary>
        /// Returns a new VoterMast table. Unlike Pig_License, every string column has a MaxLength,
        /// so assigning a longer string throws an ArgumentException at assignment time instead of
        /// being truncated.
        /// </summary>
        public DataTable voterMast()
        {           
            // create the voter table
            DataTable table = new DataTable("VoterMast");

            // create the required columns
            DataColumn column;

            // The key column is limited to 40 characters. VoterMastId in VoterDet uses the same
            // length, so a value that fits one fits the other.
            column = new DataColumn("VoterMastID");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.MaxLength = 40;
            table.Columns.Add(column);

            column = new DataColumn("R");
            column.DataType = System.Type.GetType("System.Int16");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("T");
            column.DataType = System.Type.GetType("System.Int16");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);
           
            column = new DataColumn("SlNo");
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            // LocID, EDt, PhID and MID must be assigned before the row is added, because they are
            // non-null with no default. The other identifier columns below either allow DBNull or
            // default to an empty string.
            column = new DataColumn("LocID");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.MaxLength = 40;
            table.Columns.Add(column);

            column = new DataColumn("EDt");
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = false;
            table.Columns.Add(column);

            column = new DataColumn("PhID");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.MaxLength = 40;
            table.Columns.Add(column);

            column = new DataColumn("MID");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.MaxLength = 40;
            table.Columns.Add(column);

            column = new DataColumn("OID");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            column.MaxLength = 40;
            table.Columns.Add(column);

            // UN, UC and AP are capped at 20 characters while the id columns allow 40. A
            // 25-character user name is rejected here even though the same value would fit in an
            // id column.
            column = new DataColumn("UN");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.MaxLength = 20;
            column.DefaultValue = string.Empty;
            table.Columns.Add(column);

            column = new DataColumn("UCID");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            column.MaxLength = 40;
            table.Columns.Add(column);

            column = new DataColumn("UC");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.MaxLength = 20;
            column.DefaultValue = string.Empty;
            table.Columns.Add(column);

            column = new DataColumn("AID");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            column.MaxLength = 40;
            table.Columns.Add(column);

            column = new DataColumn("AP");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.MaxLength = 20;
            column.DefaultValue = string.Empty;
            table.Columns.Add(column);

            column = new DataColumn("SecID");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            column.MaxLength = 40;
            table.Columns.Add(column);

            // TNo allows 30 characters and defaults to the empty string. The same length and
            // default are used for TNo in VoterDet and VoAssetDet.
            column = new DataColumn("TNo");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.MaxLength = 30;
            column.DefaultValue = string.Empty;
            table.Columns.Add(column);

            // Dt is the only date in this table besides EDt that is not grouped with a from/to
            // partner. It is nullable, unlike EDt, which must always be set.
            column = new DataColumn("Dt");
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            column = new DataColumn("AcParentId");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            column.MaxLength = 40;
            table.Columns.Add(column);

            // The Decimal minimum-amount columns default to 0 rather than DBNull. Arithmetic over
            // them needs no null checks, and an unset amount reads as 0m.
            column = new DataColumn("MinTermAmt");
            column.DataType = System.Type.GetType("System.Decimal");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("MinSbAmt");
            column.DataType = System.Type.GetType("System.Decimal");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("MinLnIntAmt");
            column.DataType = System.Type.GetType("System.Decimal");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            // The period and transaction-count columns are Int16, so each holds values from -32768
            // to 32767. Assigning 40000 fails with an exception on conversion rather than wrapping
            // around.
            column = new DataColumn("LnOdPrdS");
            column.DataType = System.Type.GetType("System.Int16");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("LnOdPrdM");
            column.DataType = System.Type.GetType("System.Int16");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("LnOdPrdOD");
            column.DataType = System.Type.GetType("System.Int16");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("SbTotTrnType");
            column.DataType = System.Type.GetType("System.Int16");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);
         
            column = new DataColumn("SbTotTrns");
            column.DataType = System.Type.GetType("System.Int16");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);
           
            column = new DataColumn("CATotTrnType");
            column.DataType = System.Type.GetType("System.Int16");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);
         
            column = new DataColumn("CATotTrns");
            column.DataType = System.Type.GetType("System.Int16");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("ConnectLocId");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            column.MaxLength = 40;
            table.Columns.Add(column);

            // Fdt/Tdt, PrevFdt/PrevTdt and GBAttFDt/GBAttTDt are nullable date pairs. The table
            // places no ordering rule between the from and to values of a pair.
            column = new DataColumn("Fdt");
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            column = new DataColumn("Tdt");
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            column = new DataColumn("SbTotTrnPrd");
            column.DataType = System.Type.GetType("System.Int16");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("CATotTrnPrd");
            column.DataType = System.Type.GetType("System.Int16");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            // IsPrevYr is an Int16 flag defaulting to 0. Flags across these tables are stored as
            // Int16 rather than Boolean, so callers compare them against numbers.
            column = new DataColumn("IsPrevYr");
            column.DataType = System.Type.GetType("System.Int16");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("PrevFdt");
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            column = new DataColumn("PrevTdt");
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            column = new DataColumn("MinLnDrAmt");
            column.DataType = System.Type.GetType("System.Decimal");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            // IsLnExclOd and GBAttNo use the same non-null Int16 pattern with a 0 default, so
            // untouched rows read 0 for both.
            column = new DataColumn("IsLnExclOd");
            column.DataType = System.Type.GetType("System.Int16");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("GBAttNo");
            column.DataType = System.Type.GetType("System.Int16");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("GBAttFDt");
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            column = new DataColumn("GBAttTDt");
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            column = new DataColumn("MinLoanAmt");
            column.DataType = System.Type.GetType("System.Decimal");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            // SBalDt and SCutDt close the column list and accept DBNull. Because columns are added
            // in sequence, they occupy the last two ordinal positions of the table.
            column = new DataColumn("SBalDt");
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            column = new DataColumn("SCutDt");
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = true;
            table.Columns.Add(column);
            
            // make the voterMast_ID column the PK and return the table
            column = table.Columns["VoterMastID"];
            // The key is a one-element array because DataTable.PrimaryKey always takes an array.
            // Listing more columns would make a composite key.
            DataColumn[] pk = new DataColumn[1];
            pk[0] = column;
            table.PrimaryKey = pk;

            return table;

        }

        /// <summary>
        /// Returns a new VoterDet table whose rows carry a VoterMastId value. No DataRelation or
        /// ForeignKeyConstraint to VoterMast is created here, so nothing in these tables checks
        /// that the value exists in a VoterMast row.
        /// </summary>
        public DataTable voterDet()
        {
           
            DataTable table = new DataTable("VoterDet");

            // create the required columns
            DataColumn column;

            // The primary key column is non-null and limited to 40 characters, like the key
            // columns of VoterMast and VoAssetDet.
            column = new DataColumn("VoterDetID");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.MaxLength = 40;
            table.Columns.Add(column);

            column = new DataColumn("R");
            column.DataType = System.Type.GetType("System.Int16");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("T");
            column.DataType = System.Type.GetType("System.Int16");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("SlNo");
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("LocID");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.MaxLength = 40;
            table.Columns.Add(column);

            column = new DataColumn("EDt");
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = false;
            table.Columns.Add(column);

            column = new DataColumn("PhID");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.MaxLength = 40;
            table.Columns.Add(column);

            column = new DataColumn("TNo");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.MaxLength = 30;
            column.DefaultValue = string.Empty;
            table.Columns.Add(column);
          
            // AcmastId is nullable and capped at 40 characters. Its spelling differs in case from
            // AcMastID in VoAssetDet, which matters only where names are compared exactly.
            column = new DataColumn("AcmastId");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            column.MaxLength = 40;
            table.Columns.Add(column);

            // EligibleType and OrginElgType are both non-null Int16 columns defaulting to 0. A
            // fresh row therefore starts with both values equal, and any difference between them
            // comes from later assignments.
            column = new DataColumn("EligibleType");
            column.DataType = System.Type.GetType("System.Int16");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            // VoterMastId is required, non-null with no default, so every VoterDet row must name a
            // master id before Rows.Add. Only the column indexer treats this name as equal to
            // VoterMastID in the other table, because its matching ignores case.
            column = new DataColumn("VoterMastId");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.MaxLength = 40;
            table.Columns.Add(column);

            column = new DataColumn("OrginElgType");
            column.DataType = System.Type.GetType("System.Int16");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);
         
            // The key is on VoterDetID, not on VoterMastId, so many VoterDet rows may share one
            // VoterMastId while each VoterDetID stays unique.
            column = table.Columns["VoterDetID"];
            DataColumn[] pk = new DataColumn[1];
            pk[0] = column;
            table.PrimaryKey = pk;

            return table;

        }

        /// <summary>
        /// Returns a new VoAssetDet table of per-asset amount columns. All amounts are plain stored
        /// Decimals; no column Expression is set, so values such as NetValue or DiffAmount change
        /// only when the caller writes them.
        /// </summary>
        public DataTable voAssetDet()
        {
            // create the vo table
            DataTable table = new DataTable("VoAssetDet");

            // create the required columns
            DataColumn column;
            column = new DataColumn("VoAssetDetID");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.MaxLength = 40;
            table.Columns.Add(column);

            column = new DataColumn("R");
            column.DataType = System.Type.GetType("System.Int16");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("T");
            column.DataType = System.Type.GetType("System.Int16");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);
            
            column = new DataColumn("SlNo");
            column.DataType = System.Type.GetType("System.Int32");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("LocID");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.MaxLength = 40;
            table.Columns.Add(column);

            column = new DataColumn("EDt");
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = false;
            table.Columns.Add(column);

            column = new DataColumn("PhID");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.MaxLength = 40;
            table.Columns.Add(column);

            // TNo matches its VoterMast and VoterDet counterparts: non-null, 30 characters,
            // empty-string default.
            column = new DataColumn("TNo");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.MaxLength = 30;
            column.DefaultValue = string.Empty;
            table.Columns.Add(column);

            // VoMastID and BillmastID are both nullable, so a row may reference either one, both
            // or neither. The table itself does not require one of them to be present.
            column = new DataColumn("VoMastID");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            column.MaxLength = 40;
            table.Columns.Add(column);

            column = new DataColumn("BillmastID");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            column.MaxLength = 40;
            table.Columns.Add(column);

            // AssetItemID and AssetAtID are non-null with no default. Along with LocID, EDt and
            // PhID they must be set before the row is added, or Rows.Add throws
            // NoNullAllowedException.
            column = new DataColumn("AssetItemID");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.MaxLength = 40;
            table.Columns.Add(column);

            column = new DataColumn("AssetAtID");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = false;
            column.MaxLength = 40;
            table.Columns.Add(column);

            // Every Decimal amount in this table is non-null and defaults to 0. A row that sets
            // only Amount = 500 reads Cr = 0, Dr = 0 and BookValue = 0 until those columns are
            // written.
            column = new DataColumn("Amount");
            column.DataType = System.Type.GetType("System.Decimal");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("Cr");
            column.DataType = System.Type.GetType("System.Decimal");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("Dr");
            column.DataType = System.Type.GetType("System.Decimal");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("BookValue");
            column.DataType = System.Type.GetType("System.Decimal");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("DepAmount");
            column.DataType = System.Type.GetType("System.Decimal");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("FundAmount");
            column.DataType = System.Type.GetType("System.Decimal");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("CurDepAmount");
            column.DataType = System.Type.GetType("System.Decimal");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            // NetValue, SalesValue and DiffAmount are independent stored columns. Setting
            // SalesValue does not update DiffAmount, so callers must keep related amounts
            // consistent themselves.
            column = new DataColumn("NetValue");
            column.DataType = System.Type.GetType("System.Decimal");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("SalesValue");
            column.DataType = System.Type.GetType("System.Decimal");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("DiffAmount");
            column.DataType = System.Type.GetType("System.Decimal");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            // ElementID and DepUpToDt accept DBNull, so a row can exist with no element or
            // depreciation date. Code reading DepUpToDt must check for DBNull before casting it to
            // DateTime.
            column = new DataColumn("ElementID");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            column.MaxLength = 40;
            table.Columns.Add(column);

            column = new DataColumn("DepUpToDt");
            column.DataType = System.Type.GetType("System.DateTime");
            column.AllowDBNull = true;
            table.Columns.Add(column);

            // DepCr/DepDr and FundCr/FundDr repeat the Cr/Dr pair pattern for depreciation and
            // fund amounts, each defaulting to 0. The table keeps no balance rule linking them to
            // DepAmount or FundAmount.
            column = new DataColumn("DepCr");
            column.DataType = System.Type.GetType("System.Decimal");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("DepDr");
            column.DataType = System.Type.GetType("System.Decimal");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("FundCr");
            column.DataType = System.Type.GetType("System.Decimal");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            column = new DataColumn("FundDr");
            column.DataType = System.Type.GetType("System.Decimal");
            column.AllowDBNull = false;
            column.DefaultValue = 0;
            table.Columns.Add(column);

            // AcMastID, AcHeadID and AcSubID are optional 40-character references that accept
            // DBNull. They are the last columns added, so they take the highest ordinal positions.
            column = new DataColumn("AcMastID");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            column.MaxLength = 40;
            table.Columns.Add(column);

            column = new DataColumn("AcHeadID");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            column.MaxLength = 40;
            table.Columns.Add(column);

            column = new DataColumn("AcSubID");
            column.DataType = System.Type.GetType("System.String");
            column.AllowDBNull = true;
            column.MaxLength = 40;
            table.Columns.Add(column);

            // The primary key on VoAssetDetID makes Rows.Add reject duplicate ids with
            // ConstraintException. The table is returned as soon as the key is set, with no rows
            // in it.
            column = table.Columns["VoAssetDetID"];
            DataColumn[] pk = new DataColumn[1];
            pk[0] = column;
            table.PrimaryKey = pk;
            return table;
        }
    }
}
