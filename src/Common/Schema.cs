/*
 * Builds empty table schemas column by column through four helpers: newTable creates the keyed
 * table, addStamps and addMasterStamps add the bookkeeping columns, and addColumns adds data
 * columns of one type. Here AcMast, BillMast and ProvTrMast take the master stamps, LogMast takes
 * no stamps, and every other table takes the detail stamps. Number columns start at 0, and strings
 * and dates start as DBNull, so a new row reads zero for any amount or flag left unset. Each call
 * creates new tables, and a DataTable can belong to only one DataSet, so each DataSet needs its
 * own call.
 */
using System;
using System.Data;

namespace Common
{
    ///<summary>
    /// Table definitions of the tables that the modules share: the voucher tables (BillMast,
    /// VoMast, Voucher and their detail tables), the account tables and the log. Each method
    /// returns a new DataTable named after its database table, so a DataSet can add it; the
    /// first column is the table's key. db/schema.sql creates the same tables with the same
    /// columns.
    ///</summary>
    public class Schema
    {
        //// AcExtra
        public DataTable acExtra()
        {
            // Keyed by AcExtraId, with the detail stamps only; the three Int32 flags start at 0,
            // while LicExpDt and every string id read DBNull until they are set.
            DataTable dataTable = newTable("AcExtra", "AcExtraId");
            addStamps(dataTable);
            addColumns(dataTable, "System.String", "AcMastId", "BillMastId", "ReferPartyId", "AcSubBaseId",
                "AcSubParentId", "CollectorAcId", "CollectorSubId", "DpAcMastId", "DpAcParentId");
            addColumns(dataTable, "System.DateTime", "LicExpDt");
            addColumns(dataTable, "System.Int32", "ActiveType", "IsStndInstuYN", "IgnorePay");
            return dataTable;
        }

        //// AcNote
        public DataTable acNote()
        {
            // Holds only the detail stamps, the account id and the note text; both strings may
            // stay DBNull.
            DataTable dataTable = newTable("AcNote", "AcNoteId");
            addStamps(dataTable);
            addColumns(dataTable, "System.String", "AcMastId", "Note");
            return dataTable;
        }

        //// AcRefDet
        public DataTable acRefDet()
        {
            // Carries the voucher links down to VoucherId, plus AcRefMastId, the key of an
            // AcRefMast row.
            DataTable dataTable = newTable("AcRefDet", "AcRefDetId");
            addStamps(dataTable);
            addColumns(dataTable, "System.String", "SecID", "BillMastId", "VoMastId", "VoucherId",
                "AcRefMastId", "AcMastId", "AcHeadId", "AcSubId", "ConAcMastId", "RefNo");
            addColumns(dataTable, "System.DateTime", "Dt", "BillDt");
            // All eight amount columns are decimals that start at 0, so a new row reads zero Dr,
            // Cr, TDS, surcharge and cess rather than DBNull.
            addColumns(dataTable, "System.Decimal", "Dr", "Cr", "TDSDr", "TDSCr", "SurChargeDr",
                "SurChargeCr", "CessDr", "CessCr");
            addColumns(dataTable, "System.Int32", "RefType");
            return dataTable;
        }

        //// AcRefMast
        public DataTable acRefMast()
        {
            // Has the same voucher links and RefNo as AcRefDet, but not AcRefMastId, ConAcMastId,
            // Dt or the amounts; RefType starts at 0.
            DataTable dataTable = newTable("AcRefMast", "AcRefMastId");
            addStamps(dataTable);
            addColumns(dataTable, "System.String", "SecID", "BillMastId", "VoMastId", "VoucherId", "AcMastId",
                "AcHeadId", "AcSubId", "RefNo");
            addColumns(dataTable, "System.DateTime", "BillDt");
            addColumns(dataTable, "System.Int32", "RefType");
            return dataTable;
        }

        //// AcMast
        public DataTable acmast()
        {
            // A master table: besides the detail stamps it gets SecID, MID, OID, UCID, AID and the
            // non-null UN, UC and AP, which is why SecID is not in the string list below.
            DataTable dataTable = newTable("AcMast", "AcMastId");
            addMasterStamps(dataTable);
            addColumns(dataTable, "System.String", "UID", "BID", "Account", "Accountk", "Name", "Pname",
                "AcSuperId", "AcActId", "AcParentId", "PartyMastId", "Pfix", "Sfix", "Pzero", "DoorNo",
                "Add1", "Add2", "Add3", "Post", "PinCode", "PinMastId", "VillageId", "AreaId", "OccupationId",
                "DesignationId", "vatClassId", "TinNo", "CstNo", "EccNo", "TaxNo", "PanNo", "Contactperson",
                "faxNo", "Email", "Prelation", "CasteId", "MobileCode", "MobileNo", "ResPhoneCode",
                "ResPhoneNo", "OfficePhoneCode", "OfficePhoneNo", "CategoryId", "salute", "RefAcmastId",
                "RefAcSubId", "NoLocid", "sex", "Grade", "KindId", "BillMastId", "NomastId");
            addColumns(dataTable, "System.DateTime", "CDT", "AcOpenDt", "BirthDt");
            addColumns(dataTable, "System.Decimal", "PrintOrder");
            addColumns(dataTable, "System.Int32", "Type", "BalSheet", "HasSubAc", "LinkSub", "Vcno",
                "isvatHead", "BillToBill", "QuickAdd", "ShrinkType", "isFromCenter", "DrCr");
            // These five columns are Int16, not Int32 like the flags above, so a value stored in
            // them must fit in Int16.
            addColumns(dataTable, "System.Int16", "Inveffect", "PartyRefType", "NoEntryType", "AddToParty",
                "IsClosed");
            return dataTable;
        }

        //// BillExtra
        public DataTable billExtra()
        {
            // A detail table that carries the voucher's BillMastId; TotInt and the two Int32 flags
            // start at 0.
            DataTable dataTable = newTable("BillExtra", "BillExtraId");
            addStamps(dataTable);
            addColumns(dataTable, "System.String", "SecID", "BillMastId", "DefVomastId", "MandiMastId",
                "ReportId", "RefBillMastId", "RefId", "ConAcMastId", "CollectorSubId");
            addColumns(dataTable, "System.DateTime", "Dt", "DayBeginDt");
            addColumns(dataTable, "System.Decimal", "TotInt");
            addColumns(dataTable, "System.Int32", "DataPostType", "IsExpired");
            return dataTable;
        }

        //// BillMast
        public DataTable billMast()
        {
            // The voucher master, keyed by BillMastId, with the master stamps; like AcMast it
            // leaves SecID to addMasterStamps, since a second SecID column would throw
            // DuplicateNameException.
            DataTable dataTable = newTable("BillMast", "BillMastId");
            addMasterStamps(dataTable);
            addColumns(dataTable, "System.String", "UID", "BID", "VcTypeId", "VcTypeSubId", "VoTrTypeId",
                "NoMastId", "BillNo", "Pfix", "Sfix", "RefNo", "AcMastId", "AcHeadId", "AcSubId",
                "FactTableId");
            addColumns(dataTable, "System.DateTime", "CDT", "Dt", "Tm");
            // The voucher totals, both of which start at 0 on a new row.
            addColumns(dataTable, "System.Decimal", "TotDr", "TotCr");
            addColumns(dataTable, "System.Int32", "VcNo", "VoFormType", "IsTranSkip");
            // NoEntryType is Int16 here, as in AcMast, while VcNo is Int32.
            addColumns(dataTable, "System.Int16", "NoEntryType");
            return dataTable;
        }

        //// BrVoDet
        public DataTable brVoDet()
        {
            // Besides the line's own AcMastId, AcHeadId and AcSubId, each row has a second set of
            // account ids in HomeAcMastId, HomeAcHeadId and HomeAcSubId.
            DataTable dataTable = newTable("BrVoDet", "BrVoDetId");
            addStamps(dataTable);
            addColumns(dataTable, "System.String", "SecID", "BillMastId", "VoMastId", "VoucherId", "AcMastId",
                "AcHeadId", "AcSubId", "BrVoBaseId", "RefNo", "ConnectLocId", "TrLocId", "HomeAcMastId",
                "HomeAcHeadId", "HomeAcSubId", "HomeAcNo", "TranRefNo", "Remark");
            addColumns(dataTable, "System.DateTime", "Dt", "OriginDt", "TranRefDt");
            // Amount, Dr and Cr start at 0, and so do the three Int32 type columns below.
            addColumns(dataTable, "System.Decimal", "Amount", "Dr", "Cr");
            addColumns(dataTable, "System.Int32", "BrVoType", "BrDivEntryType", "TranModeType");
            return dataTable;
        }

        //// CQTrack
        public DataTable cQTrack()
        {
            // Holds the stamps, the voucher links, CqMastId and one date; it adds no number
            // column, so every column added here reads DBNull on a new row.
            DataTable dataTable = newTable("CQTrack", "CQTrackId");
            addStamps(dataTable);
            addColumns(dataTable, "System.String", "SecID", "BillMastId", "VoMastId", "CqMastId");
            addColumns(dataTable, "System.DateTime", "Dt");
            return dataTable;
        }

        //// DispTrack
        public DataTable dispTrack()
        {
            // Like CQTrack, but with DispMastId and AcMastId, and with FulfillAmount, which starts
            // at 0.
            DataTable dataTable = newTable("DispTrack", "DispTrackId");
            addStamps(dataTable);
            addColumns(dataTable, "System.String", "SecID", "BillMastId", "VoMastId", "DispMastId",
                "AcMastId");
            addColumns(dataTable, "System.DateTime", "Dt");
            addColumns(dataTable, "System.Decimal", "FulfillAmount");
            return dataTable;
        }

        //// LogMast
        public DataTable logmast()
        {
            // Built without stamps, so it has no R, T, SlNo or SecID; LogMastId is its only column
            // that rejects DBNull, and UN here may be null, unlike the UN of a master table.
            DataTable dataTable = newTable("LogMast", "LogMastId");
            addColumns(dataTable, "System.String", "TableName", "FactId", "LogDesc", "LocId", "UserId", "UN");
            addColumns(dataTable, "System.Int32", "EntryType");
            addColumns(dataTable, "System.DateTime", "EDt");
            return dataTable;
        }

        //// Narration
        public DataTable narration()
        {
            // Narration is both the table's name and one of its columns, next to NarrationK.
            DataTable dataTable = newTable("Narration", "NarrationId");
            addStamps(dataTable);
            addColumns(dataTable, "System.String", "SecID", "BillMastId", "Narration", "NarrationK");
            return dataTable;
        }

        //// PmcDet
        public DataTable pmcDet()
        {
            // Dr and Cr start at 0; Dt and CollectionDt are separate dates, and both read DBNull
            // until they are set.
            DataTable dataTable = newTable("PmcDet", "PmcDetId");
            addStamps(dataTable);
            addColumns(dataTable, "System.String", "SecID", "BillMastId", "AcMastId", "AcHeadId", "AcSubId",
                "CollectorSubId");
            addColumns(dataTable, "System.DateTime", "Dt", "CollectionDt");
            addColumns(dataTable, "System.Decimal", "Dr", "Cr");
            return dataTable;
        }

        //// ProvTrDet
        public DataTable provtrdet()
        {
            // Holds only the stamps and two links: ProvTrMastId, the key of its ProvTrMast row,
            // and BillMastId.
            DataTable dataTable = newTable("ProvTrDet", "ProvTrDetId");
            addStamps(dataTable);
            addColumns(dataTable, "System.String", "ProvTrMastId", "BillMastId");
            return dataTable;
        }

        //// ProvTrMast
        public DataTable provtrmast()
        {
            // The master of a provision entry, with the master stamps, BillMastId and VcTypeSubId.
            DataTable dataTable = newTable("ProvTrMast", "ProvTrMastId");
            addMasterStamps(dataTable);
            addColumns(dataTable, "System.String", "BillMastId", "VcTypeSubId");
            return dataTable;
        }

        //// VoDepoDet
        public DataTable voDepoDet()
        {
            // The widest table here: every decimal, from Amount to TaxRate, and every Int32 flag
            // start at 0, while its ids and its six dates read DBNull.
            DataTable dataTable = newTable("VoDepoDet", "VoDepoDetId");
            addStamps(dataTable);
            addColumns(dataTable, "System.String", "SecID", "BillMastId", "VoMastId", "VoucherId", "AcMastId",
                "AcHeadId", "AcSubId", "ElementId", "CqMastId", "VoDepoRefId", "OrgMastId", "OrgBrMastId",
                "TaxRefId", "TAcMastId", "CqLeafNo", "PayeeName");
            addColumns(dataTable, "System.DateTime", "EffectDt", "DmdDt", "FromDt", "TillDt", "NSheduleDt",
                "ModeDt");
            addColumns(dataTable, "System.Decimal", "Amount", "Dr", "Cr", "DmdOd", "DmdCur", "TotDmd",
                "MinBal", "MinBalDmd", "OccBal", "ClrBalance", "TotAdj", "PIntAmount", "ModeAmt",
                "PostMatIntAmt", "UnitCr", "UnitDr", "IntRate", "NetIntRate", "DeductIntRate",
                "DiscreaIntRate", "PostMatIntRate", "TaxRate");
            addColumns(dataTable, "System.Int32", "IsManualFed", "TrIntPrince", "Pt", "IsPreMat", "Prdy",
                "Prdm", "Prdd", "IsDisInt", "IsMemo", "DrawType", "RcptType", "IsPostMat", "IsF60Rcv",
                "IsF61Rcv");
            return dataTable;
        }

        //// VoDepoRef
        public DataTable voDepoRef()
        {
            // Keyed by VoDepoRefId, the id that VoDepoDet rows also carry; Amount starts at 0, and
            // Dt and MatDt read DBNull.
            DataTable dataTable = newTable("VoDepoRef", "VoDepoRefId");
            addStamps(dataTable);
            addColumns(dataTable, "System.String", "SecID", "BillMastId", "VoMastId", "AcMastId", "AcHeadId",
                "AcSubId");
            addColumns(dataTable, "System.DateTime", "Dt", "MatDt");
            addColumns(dataTable, "System.Decimal", "Amount");
            return dataTable;
        }

        //// VoInsuDet
        public DataTable voInsuDet()
        {
            // Has no date column; Amount, Dr and Cr start at 0, and InsuMastId, InsuMemId and
            // ClimeMastId read DBNull.
            DataTable dataTable = newTable("VoInsuDet", "VoInsuDetId");
            addStamps(dataTable);
            addColumns(dataTable, "System.String", "SecID", "BillMastId", "VoMastId", "AcMastId", "AcHeadId",
                "AcSubId", "InsuMastId", "InsuMemId", "ClimeMastId", "Remark");
            addColumns(dataTable, "System.Decimal", "Amount", "Dr", "Cr");
            return dataTable;
        }

        //// VoLnUsedDet
        public DataTable voLnUsedDet()
        {
            // LnUsedMastId, LnToolMastId and LnSourceId are plain string columns here, and Dr and
            // Cr start at 0.
            DataTable dataTable = newTable("VoLnUsedDet", "VoLnUsedDetId");
            addStamps(dataTable);
            addColumns(dataTable, "System.String", "SecID", "BillMastId", "VoMastId", "LnUsedMastId",
                "LnToolMastId", "LnSourceId", "AcMastId", "AcSubId");
            addColumns(dataTable, "System.DateTime", "Dt");
            addColumns(dataTable, "System.Decimal", "Dr", "Cr");
            return dataTable;
        }

        //// VoLoanDet
        public DataTable voLoanDet()
        {
            // Beside Amount, Dr and Cr, nine more decimals, such as TotDmd, LimitCCLAmount and
            // DrawCCLAmount, start at 0, as do the nine Int32 flags.
            DataTable dataTable = newTable("VoLoanDet", "VoLoanDetId");
            addStamps(dataTable);
            addColumns(dataTable, "System.String", "SecID", "BillMastId", "VoMastId", "VoucherId", "AcMastId",
                "AcHeadId", "AcSubId", "ElementId", "CqMastId", "TaxRefId", "TAcMastId", "CqLeafNo",
                "ActionCode", "ActionNo", "PayeeName");
            addColumns(dataTable, "System.DateTime", "EffectDt", "DmdDt", "TillDt", "ActionDt", "ModeDt");
            addColumns(dataTable, "System.Decimal", "Amount", "Dr", "Cr", "TotIssue", "DmdOD", "DmdCur",
                "TotDmd", "ActualDmd", "LimitCCLAmount", "DrawCCLAmount", "ModeAmt", "TaxRate");
            addColumns(dataTable, "System.Int32", "IsManualFed", "TrIntPrince", "Issuetype", "IsAddRShedl",
                "IsFinalIssue", "Pt", "Hide", "IsMemo", "DrawType");
            return dataTable;
        }

        //// VoMast
        public DataTable voMast()
        {
            // Keyed by VoMastId; DataBaseDefn.VoMast_Fld names its Dt, Amount, AcSubBal and
            // DrCrType columns, so renaming any of them here means renaming it there too.
            DataTable dataTable = newTable("VoMast", "VoMastId");
            addStamps(dataTable);
            addColumns(dataTable, "System.String", "SecID", "BillMastId", "AcMastId", "AcHeadId", "AcSubId",
                "VoTrTypeId", "VoTrTypeSubId", "ElementId", "StInstTrId", "StiRefExeId", "BmrNo", "Remark");
            addColumns(dataTable, "System.DateTime", "Dt", "UptoIntDt", "BmrDt");
            addColumns(dataTable, "System.Decimal", "Amount", "AcSubBal", "DiffAmount");
            // DrCrType and the other Int32 columns start at 0, so a line whose DrCrType is never
            // set carries 0.
            addColumns(dataTable, "System.Int32", "DrCrType", "FillFlag", "IsClosed", "IsSecuirtyOut",
                "SInstTrType");
            return dataTable;
        }

        //// VoRentDet
        public DataTable voRentDet()
        {
            // Amount, Dr, Cr, DmdOd, DmdCur and TotDmd all start at 0.
            DataTable dataTable = newTable("VoRentDet", "VoRentDetId");
            addStamps(dataTable);
            addColumns(dataTable, "System.String", "SecID", "BillMastId", "VoMastId", "VoucherId", "AcMastId",
                "AcHeadId", "AcSubId", "RentMastId", "ElementId");
            addColumns(dataTable, "System.DateTime", "Dt");
            addColumns(dataTable, "System.Decimal", "Amount", "Dr", "Cr", "DmdOd", "DmdCur", "TotDmd");
            return dataTable;
        }

        //// VoShareDet
        public DataTable voShareDet()
        {
            // ShareNos is Int32 and starts at 0, like Pt and RcptType; EffectDt and TillDt read
            // DBNull.
            DataTable dataTable = newTable("VoShareDet", "VoShareDetId");
            addStamps(dataTable);
            addColumns(dataTable, "System.String", "SecID", "BillMastId", "VoMastId", "VoucherId", "AcMastId",
                "AcHeadId", "AcSubId", "ElementId", "TaxRefId", "TAcMastId");
            addColumns(dataTable, "System.DateTime", "EffectDt", "TillDt");
            addColumns(dataTable, "System.Decimal", "Amount", "Dr", "Cr", "TotDmd", "TaxRate");
            addColumns(dataTable, "System.Int32", "IsManualFed", "Pt", "ShareNos", "RcptType");
            return dataTable;
        }

        //// VoTDSDet
        public DataTable voTDSDet()
        {
            // TdsDr, TdsCr, OpDrCr, CurDrCr and Rate start at 0; this table has no VoucherId and
            // no date column.
            DataTable dataTable = newTable("VoTDSDet", "VoTDSDetId");
            addStamps(dataTable);
            addColumns(dataTable, "System.String", "SecID", "BillMastId", "VoMastId", "AcMastId", "AcHeadId",
                "AcSubId", "PartyMastId", "ItVatGrpId");
            addColumns(dataTable, "System.Decimal", "TdsDr", "TdsCr", "OpDrCr", "CurDrCr", "Rate");
            addColumns(dataTable, "System.Int32", "Flag");
            return dataTable;
        }

        //// Voucher
        public DataTable voucher()
        {
            // Keyed by VoucherId, the column that AcRefDet, AcRefMast, BrVoDet, VoDepoDet,
            // VoLoanDet, VoRentDet and VoShareDet also carry.
            DataTable dataTable = newTable("Voucher", "VoucherId");
            addStamps(dataTable);
            addColumns(dataTable, "System.String", "SecID", "BillMastId", "VoMastId", "VoTrTypeId",
                "VcTypeId", "VcTypeSubId", "PrefixId", "AcMastId", "AcHeadId", "AcSubId", "DescAcMastId",
                "DescAcSubId", "VatClassId", "MandiMastId", "CCMastId", "CCTrId", "CqLeafNo", "Remark");
            addColumns(dataTable, "System.DateTime", "Dt", "Tm");
            addColumns(dataTable, "System.Decimal", "Dr", "Cr", "SgstAmt", "CgstAmt");
            addColumns(dataTable, "System.Int32", "Pt", "PtAccount", "PtDrCr", "PtPrefix", "PtSubAc", "Flag");
            return dataTable;
        }

        #region Column helpers

        /// A new table whose first column is its string key: it may not be empty, and Rows.Find
        /// looks it up.
        internal static DataTable newTable(string tableName, string keyColumn)
        {
            // The key column rejects DBNull and has no default, so a row must get its key before
            // Rows.Add; as the PrimaryKey it is also unique, so adding a second row with the same
            // key throws ConstraintException.
            DataTable dataTable = new DataTable(tableName);
            DataColumn key = addColumn(dataTable, keyColumn, "System.String", false, null);
            dataTable.PrimaryKey = new DataColumn[] { key };
            return dataTable;
        }

        /// The stamp columns of a detail table, as in Mid.DS.Schema: R, T, SlNo, LocID, EDt, PhID,
        /// TNo. LocID, EDt and PhID may hold DBNull: the code adds a detail row first and fills
        /// them later (FillLink copies them from the master row).
        internal static void addStamps(DataTable dataTable)
        {
            // R, T and SlNo reject DBNull but default to 0, so a new row has 0 in them without any
            // code setting them; TNo likewise starts as an empty string.
            addColumn(dataTable, "R", "System.Int16", false, 0);
            addColumn(dataTable, "T", "System.Int16", false, 0);
            addColumn(dataTable, "SlNo", "System.Int32", false, 0);
            addColumns(dataTable, "System.String", "LocID", "PhID");
            addColumns(dataTable, "System.DateTime", "EDt");
            addColumn(dataTable, "TNo", "System.String", false, string.Empty);
        }

        /// The stamp columns of a master table: those of a detail table and the user columns.
        internal static void addMasterStamps(DataTable dataTable)
        {
            addStamps(dataTable);
            // These five columns may stay DBNull, while UN, UC and AP below reject DBNull and
            // start as empty strings.
            addColumns(dataTable, "System.String", "MID", "OID", "UCID", "AID", "SecID");
            addColumn(dataTable, "UN", "System.String", false, string.Empty);
            addColumn(dataTable, "UC", "System.String", false, string.Empty);
            addColumn(dataTable, "AP", "System.String", false, string.Empty);
        }

        /// Columns of one type that may hold DBNull; a number column starts at 0.
        internal static void addColumns(DataTable dataTable, string typeName, params string[] columnNames)
        {
            // Every type other than String and DateTime counts as a number, so Int16, Int32 and
            // Decimal columns all default to 0, while string and date columns get no default.
            bool isNumber = typeName != "System.String" && typeName != "System.DateTime";
            foreach (string columnName in columnNames)
                addColumn(dataTable, columnName, typeName, true, isNumber ? (object)0 : null);
        }

        /// <summary>
        /// A null defaultValue leaves the column's own default, DBNull; Type.GetType needs the full
        /// type name, such as System.Int32.
        /// </summary>
        internal static DataColumn addColumn(DataTable dataTable, string columnName, string typeName, bool allowDBNull, object defaultValue)
        {
            DataColumn dataColumn = new DataColumn(columnName);
            // DataType is set before DefaultValue, so the int 0 is stored as the column's type.
            dataColumn.DataType = System.Type.GetType(typeName);
            dataColumn.AllowDBNull = allowDBNull;
            if (defaultValue != null)
                dataColumn.DefaultValue = defaultValue;
            // Adding a name the table already has throws DuplicateNameException, so a column name
            // may appear only once across the stamp helpers and a method's column lists.
            dataTable.Columns.Add(dataColumn);
            return dataColumn;
        }

        #endregion
    }
}
