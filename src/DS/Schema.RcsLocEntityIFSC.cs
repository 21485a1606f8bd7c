/*
 * Builds empty, in-memory ADO.NET table schemas for six tables and returns them to the caller:
 * rcsMast, rcsDet1, billmastDet, locEntityM, locEntityD and iFSCMast. Each method creates a new
 * DataTable on every call, adds typed DataColumns in a fixed order with null, length and default
 * rules, and then makes the first column a single-column primary key. The methods share no state
 * and need no call order, so two calls never share rows or columns. Every table starts with the
 * same columns: the key, R, T, SlNo, LocID, EDt, PhID and a TNo column. rcsMast, locEntityM and
 * iFSCMast also share the MID through SecID group. No relations between tables are declared here.
 */
using System;
using System.Data;
namespace Mid.DS
{
    internal partial class Schema
    {
        /// <summary>
        /// Returns a new, empty RcsMast table. It has 38 columns in a fixed order, so positional
        /// access such as ItemArray depends on that order. RcsMastID is the primary key.
        /// </summary>
        public DataTable rcsMast()
        {
            // The name passed here becomes TableName, which is how a DataSet would identify this
            // table. The method creates a new instance on each call, so callers never see each
            // other's rows.
            DataTable dt = new DataTable("RcsMast");

            // The key column is a non-null string of at most 40 characters and has no default.
            // Each row must have its ID set before it is added to the table, or adding the row
            // fails the null check.
            DataColumn RcsMastID = new DataColumn("RcsMastID");
            // Type.GetType with the full name of a core type resolves to the same Type as
            // typeof(string). The same pattern is used for Int16, Int32, DateTime and Decimal
            // throughout.
            RcsMastID.DataType = System.Type.GetType("System.String");
            RcsMastID.AllowDBNull = false;
            RcsMastID.MaxLength = 40;
            dt.Columns.Add(RcsMastID);

            // DefaultValue is assigned after DataType, so the int literal 0 is converted to the
            // column's Int16 type. A new row therefore reads R as (short)0 until it is set.
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0;
            dt.Columns.Add(R);

            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0;
            dt.Columns.Add(T);

            // SlNo defaults to 0 and has no unique constraint. Several rows may carry the same
            // SlNo, because only the primary key is checked for duplicates.
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0;
            dt.Columns.Add(SlNo);

            // LocID, PhID and MID are non-null strings with no default. Like the key, they must be
            // set on every row before it is added.
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            LocID.MaxLength = 40;
            dt.Columns.Add(LocID);

            // EDt is a non-null DateTime with no default. A row that leaves EDt unset is rejected
            // when it is added to the table.
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            dt.Columns.Add(EDt);

            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            PhID.MaxLength = 40;
            dt.Columns.Add(PhID);

            DataColumn MID = new DataColumn("MID");
            MID.DataType = System.Type.GetType("System.String");
            MID.AllowDBNull = false;
            MID.MaxLength = 40;
            dt.Columns.Add(MID);

            // OID allows DBNull, unlike MID before it. A row may be added with OID unset, and it
            // then reads as DBNull.Value, not as null or an empty string.
            DataColumn OID = new DataColumn("OID");
            OID.DataType = System.Type.GetType("System.String");
            OID.AllowDBNull = true;
            OID.MaxLength = 40;
            dt.Columns.Add(OID);

            // The empty-string default lets a new row satisfy AllowDBNull = false without the
            // caller setting UN. Assigning a string longer than 20 characters throws, because
            // MaxLength is enforced on every string assignment.
            DataColumn UN = new DataColumn("UN");
            UN.DataType = System.Type.GetType("System.String");
            UN.AllowDBNull = false;
            UN.MaxLength =20;
            UN.DefaultValue = string.Empty;
            dt.Columns.Add(UN);

            // UCID, AID and SecID follow the same nullable 40-character pattern as OID. UC and AP
            // follow the non-null, empty-default pattern of UN.
            DataColumn UCID = new DataColumn("UCID");
            UCID.DataType = System.Type.GetType("System.String");
            UCID.AllowDBNull = true;
            UCID.MaxLength = 40;
            dt.Columns.Add(UCID);

            DataColumn UC = new DataColumn("UC");
            UC.DataType = System.Type.GetType("System.String");
            UC.AllowDBNull = false;
            UC.MaxLength = 20;
            UC.DefaultValue = string.Empty;
            dt.Columns.Add(UC);

            DataColumn AID = new DataColumn("AID");
            AID.DataType = System.Type.GetType("System.String");
            AID.AllowDBNull = true;
            AID.MaxLength = 40;
            dt.Columns.Add(AID);

            DataColumn AP = new DataColumn("AP");
            AP.DataType = System.Type.GetType("System.String");
            AP.AllowDBNull = false;
            AP.MaxLength = 20;
            AP.DefaultValue = string.Empty;
            dt.Columns.Add(AP);

            DataColumn SecID = new DataColumn("SecID");
            SecID.DataType = System.Type.GetType("System.String");
            SecID.AllowDBNull = true;
            SecID.MaxLength = 40;
            dt.Columns.Add(SecID);

            // TNo holds up to 30 characters and defaults to an empty string. The same definition
            // appears in all six tables.
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.MaxLength = 30;
            TNo.DefaultValue = string.Empty;
            dt.Columns.Add(TNo);

            // In this table Dt is a nullable DateTime, so a row can be added with no date. In
            // locEntityM, Dt is defined as text instead.
            DataColumn Dt = new DataColumn("Dt");
            Dt.DataType = System.Type.GetType("System.DateTime");
            Dt.AllowDBNull = true;
            dt.Columns.Add(Dt);

            // CEOName and MobileNo are non-null with an empty default. They are limited to 40 and
            // 30 characters, so for example a 31-character value for MobileNo throws on
            // assignment.
            DataColumn CEOName = new DataColumn("CEOName");
            CEOName.DataType = System.Type.GetType("System.String");
            CEOName.AllowDBNull = false;
            CEOName.MaxLength = 40;
            CEOName.DefaultValue = string.Empty;
            dt.Columns.Add(CEOName);

            DataColumn MobileNo = new DataColumn("MobileNo");
            MobileNo.DataType = System.Type.GetType("System.String");
            MobileNo.AllowDBNull = false;
            MobileNo.MaxLength = 30;
            MobileNo.DefaultValue = string.Empty;
            dt.Columns.Add(MobileNo);

            // WKStatus, VBLStatus, MngCtrl and SHCbtn are each short non-null strings of at most 5
            // characters that default to empty.
            DataColumn WKStatus = new DataColumn("WKStatus");
            WKStatus.DataType = System.Type.GetType("System.String");
            WKStatus.AllowDBNull = false;
            WKStatus.MaxLength = 5;
            WKStatus.DefaultValue = string.Empty;
            dt.Columns.Add(WKStatus);

            DataColumn VBLStatus = new DataColumn("VBLStatus");
            VBLStatus.DataType = System.Type.GetType("System.String");
            VBLStatus.AllowDBNull = false;
            VBLStatus.MaxLength = 5;
            VBLStatus.DefaultValue = string.Empty;
            dt.Columns.Add(VBLStatus);

            DataColumn MngCtrl = new DataColumn("MngCtrl");
            MngCtrl.DataType = System.Type.GetType("System.String");
            MngCtrl.AllowDBNull = false;
            MngCtrl.MaxLength = 5;
            MngCtrl.DefaultValue = string.Empty;
            dt.Columns.Add(MngCtrl);

            DataColumn SHCbtn = new DataColumn("SHCbtn");
            SHCbtn.DataType = System.Type.GetType("System.String");
            SHCbtn.AllowDBNull = false;
            SHCbtn.MaxLength = 5;
            SHCbtn.DefaultValue = string.Empty;
            dt.Columns.Add(SHCbtn);

            // NE and OFType allow exactly one character at most. An empty string is accepted as
            // the default, but a two-character value throws.
            DataColumn NE = new DataColumn("NE");
            NE.DataType = System.Type.GetType("System.String");
            NE.AllowDBNull = false;
            NE.MaxLength = 1;
            NE.DefaultValue = string.Empty;
            dt.Columns.Add(NE);
            
            // BSType and VlgCvd allow up to 100 characters and default to empty.
            DataColumn BSType = new DataColumn("BSType");
            BSType.DataType = System.Type.GetType("System.String");
            BSType.AllowDBNull = false;
            BSType.MaxLength = 100;
            BSType.DefaultValue = string.Empty;
            dt.Columns.Add(BSType);
            
            DataColumn OFType = new DataColumn("OFType");
            OFType.DataType = System.Type.GetType("System.String");
            OFType.AllowDBNull = false;
            OFType.MaxLength = 1;
            OFType.DefaultValue = string.Empty;
            dt.Columns.Add(OFType);
            
            DataColumn VlgCvd = new DataColumn("VlgCvd");
            VlgCvd.DataType = System.Type.GetType("System.String");
            VlgCvd.AllowDBNull = false;
            VlgCvd.MaxLength = 100;
            VlgCvd.DefaultValue = string.Empty;
            dt.Columns.Add(VlgCvd);
            
            // IsGdwn is an Int16 that defaults to 0. Any value from -32768 to 32767 is accepted,
            // because no check narrows it further.
            DataColumn IsGdwn = new DataColumn("IsGdwn");
            IsGdwn.DataType = System.Type.GetType("System.Int16");
            IsGdwn.AllowDBNull = false;
            IsGdwn.DefaultValue = 0;
            dt.Columns.Add(IsGdwn);
            
            // TotTonCP is stored as a string of up to 15 characters, not as a number. No numeric
            // check applies, and sorting or comparing is textual: "9" sorts after "10".
            DataColumn TotTonCP = new DataColumn("TotTonCP");
            TotTonCP.DataType = System.Type.GetType("System.String");
            TotTonCP.AllowDBNull = false;
            TotTonCP.MaxLength = 15;
            TotTonCP.DefaultValue = string.Empty;
            dt.Columns.Add(TotTonCP);

            // CededName is non-null but has no default, unlike CededBrName below. Every row must
            // set CededName explicitly, while CededBrName falls back to an empty string.
            DataColumn CededName = new DataColumn("CededName");
            CededName.DataType = System.Type.GetType("System.String");
            CededName.AllowDBNull = false;
            CededName.MaxLength = 50;
            dt.Columns.Add(CededName);

            DataColumn CededBrName = new DataColumn("CededBrName");
            CededBrName.DataType = System.Type.GetType("System.String");
            CededBrName.AllowDBNull = false;
            CededBrName.MaxLength = 50;
            CededBrName.DefaultValue = string.Empty;
            dt.Columns.Add(CededBrName);

            // Dt1 through Dt4 are nullable DateTime columns with no default. Each of them reads as
            // DBNull.Value until it is set.
            DataColumn Dt1 = new DataColumn("Dt1");
            Dt1.DataType = System.Type.GetType("System.DateTime");
            Dt1.AllowDBNull = true;
            dt.Columns.Add(Dt1);

            DataColumn Dt2 = new DataColumn("Dt2");
            Dt2.DataType = System.Type.GetType("System.DateTime");
            Dt2.AllowDBNull = true;
            dt.Columns.Add(Dt2);

             DataColumn Dt3 = new DataColumn("Dt3");
            Dt3.DataType = System.Type.GetType("System.DateTime");
            Dt3.AllowDBNull = true;
            dt.Columns.Add(Dt3);

            DataColumn Dt4 = new DataColumn("Dt4");
            Dt4.DataType = System.Type.GetType("System.DateTime");
            Dt4.AllowDBNull = true;
            dt.Columns.Add(Dt4);


            // Setting PrimaryKey adds a unique constraint on RcsMastID. Adding a second row with
            // the same ID throws a ConstraintException, and Rows.Find can look up a row by this
            // ID. The string passed to Columns must match the column's name.
            DataColumn[] PrimaryKey = new DataColumn[1];
            PrimaryKey[0] = dt.Columns["RcsMastID"];
            dt.PrimaryKey = PrimaryKey;

            // The table is returned with its schema only and no rows.
            return dt;

        }


        /// <summary>
        /// Returns a new, empty RcsDet1 table of 19 columns, keyed by RcsDet1ID. It carries the
        /// common leading columns followed by fields for a code, counts, ordering, a description
        /// and an amount.
        /// </summary>
        public DataTable rcsDet1()
        {

            DataTable dt = new DataTable("RcsDet1");

            // RcsDet1ID is the non-null, 40-character primary key and has no default. It must be
            // set before a row is added.
            DataColumn RcsDet1ID = new DataColumn("RcsDet1ID");
            RcsDet1ID.DataType = System.Type.GetType("System.String");
            RcsDet1ID.AllowDBNull = false;
            RcsDet1ID.MaxLength = 40;
            dt.Columns.Add(RcsDet1ID);

            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0;
            dt.Columns.Add(R);

            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0;
            dt.Columns.Add(T);

            // SlNo is an Int32 that defaults to 0 and is not unique within the table.
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0;
            dt.Columns.Add(SlNo);

            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            LocID.MaxLength = 40;
            dt.Columns.Add(LocID);

            // EDt must be given a value on each row, because it is non-null and has no default.
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            dt.Columns.Add(EDt);

            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            PhID.MaxLength = 40;
            dt.Columns.Add(PhID);

            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.MaxLength = 30;
            TNo.DefaultValue = string.Empty;
            dt.Columns.Add(TNo);

            // RcsMastId has the same type and length as the RcsMastID key of rcsMast, but it is
            // nullable. No DataRelation or foreign-key constraint is created here, so any string
            // up to 40 characters, or DBNull, is accepted.
            DataColumn RcsMastId = new DataColumn("RcsMastId");
            RcsMastId.DataType = System.Type.GetType("System.String");
            RcsMastId.AllowDBNull = true;
            RcsMastId.MaxLength = 40;
            dt.Columns.Add(RcsMastId);

            // RepCode holds at most 10 characters and defaults to an empty string.
            DataColumn RepCode = new DataColumn("RepCode");
            RepCode.DataType = System.Type.GetType("System.String");
            RepCode.AllowDBNull = false;
            RepCode.MaxLength = 10;
            RepCode.DefaultValue = string.Empty;
            dt.Columns.Add(RepCode);

            // TotNo1 and TotNo2 are Int32 counters that default to 0. No lower or upper bound is
            // applied beyond the Int32 range.
            DataColumn TotNo1 = new DataColumn("TotNo1");
            TotNo1.DataType = System.Type.GetType("System.Int32");
            TotNo1.AllowDBNull = false;
            TotNo1.DefaultValue = 0;
            dt.Columns.Add(TotNo1);

            DataColumn TotNo2 = new DataColumn("TotNo2");
            TotNo2.DataType = System.Type.GetType("System.Int32");
            TotNo2.AllowDBNull = false;
            TotNo2.DefaultValue = 0;
            dt.Columns.Add(TotNo2);

            // PrintOrder is an Int16 that defaults to 0. Rows are not ordered by it automatically,
            // and values beyond 32767 cannot be stored.
            DataColumn PrintOrder = new DataColumn("PrintOrder");
            PrintOrder.DataType = System.Type.GetType("System.Int16");
            PrintOrder.AllowDBNull = false;
            PrintOrder.DefaultValue = 0;
            dt.Columns.Add(PrintOrder);

            // DescriptionID is nullable, while Description below is non-null with an empty
            // default. A row can carry a description text with no DescriptionID.
            DataColumn DescriptionID = new DataColumn("DescriptionID");
            DescriptionID.DataType = System.Type.GetType("System.String");
            DescriptionID.AllowDBNull = true;
            DescriptionID.MaxLength = 40;
            dt.Columns.Add(DescriptionID);

            DataColumn Description = new DataColumn("Description");
            Description.DataType = System.Type.GetType("System.String");
            Description.AllowDBNull = false;
            Description.MaxLength = 50;
            Description.DefaultValue = string.Empty;
            dt.Columns.Add(Description);

            // RcsGrpId is a nullable string of at most 5 characters, shorter than the 40-character
            // ID columns elsewhere.
            DataColumn RcsGrpId = new DataColumn("RcsGrpId");
            RcsGrpId.DataType = System.Type.GetType("System.String");
            RcsGrpId.AllowDBNull = true;
            RcsGrpId.MaxLength = 5;
            dt.Columns.Add(RcsGrpId);

            // The literal 0 is converted to the Decimal column type, so a new row's TotAmount
            // reads as 0m.
            DataColumn TotAmount = new DataColumn("TotAmount");
            TotAmount.DataType = System.Type.GetType("System.Decimal");
            TotAmount.AllowDBNull = false;
            TotAmount.DefaultValue = 0;
            dt.Columns.Add(TotAmount);

            // RcsDet1ID becomes the unique key, so duplicate IDs are rejected when rows are added.
            DataColumn[] PrimaryKey = new DataColumn[1];
            PrimaryKey[0] = dt.Columns["RcsDet1ID"];
            dt.PrimaryKey = PrimaryKey;

            return dt;

        }


        /// <summary>
        /// Returns a new, empty BillmastDet table of 10 columns, keyed by BillmastDetID. It
        /// contains the common leading columns plus two nullable 40-character ID columns.
        /// </summary>
        public DataTable billmastDet()
        {
            DataTable dt = new DataTable("BillmastDet");

            // The key column must be set on each row before it is added, because it is non-null
            // and has no default.
            DataColumn BillmastDetID = new DataColumn("BillmastDetID");
            BillmastDetID.DataType = System.Type.GetType("System.String");
            BillmastDetID.AllowDBNull = false;
            BillmastDetID.MaxLength = 40;
            dt.Columns.Add(BillmastDetID);

            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0;
            dt.Columns.Add(R);

            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0;
            dt.Columns.Add(T);

            // SlNo defaults to 0 and may repeat between rows.
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0;
            dt.Columns.Add(SlNo);

            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            LocID.MaxLength = 40;
            dt.Columns.Add(LocID);

            // EDt is required on each row, with no default.
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            dt.Columns.Add(EDt);

            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            PhID.MaxLength = 40;
            dt.Columns.Add(PhID);

            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.MaxLength = 30;
            TNo.DefaultValue = string.Empty;
            dt.Columns.Add(TNo);

            // BillmastId is nullable and 40 characters long. No relation or constraint is declared
            // for it, so its values are not checked against any other table.
            DataColumn BillmastId = new DataColumn("BillmastId");
            BillmastId.DataType = System.Type.GetType("System.String");
            BillmastId.AllowDBNull = true;
            BillmastId.MaxLength = 40;
            dt.Columns.Add(BillmastId);

            // RefBillmastid is a second nullable 40-character ID with no constraint. It may equal
            // BillmastId or hold DBNull independently of it.
            DataColumn RefBillmastid = new DataColumn("RefBillmastid");
            RefBillmastid.DataType = System.Type.GetType("System.String");
            RefBillmastid.AllowDBNull = true;
            RefBillmastid.MaxLength = 40;
            dt.Columns.Add(RefBillmastid);

            // The single-column key on BillmastDetID gives the table its only uniqueness rule.
            DataColumn[] PrimaryKey = new DataColumn[1];
            PrimaryKey[0] = dt.Columns["BillmastDetID"];
            dt.PrimaryKey = PrimaryKey;

            return dt;

        }

        /// <summary>
        /// Returns a new, empty LocEntityM table of 21 columns, keyed by LocEntityMID. It carries
        /// the shared leading columns and the MID through SecID group, then Dt, EntityCode,
        /// IntSlabTrId and Remark.
        /// </summary>
        public DataTable locEntityM()
        {
            DataTable dt = new DataTable("LocEntityM");

            // LocEntityMID is the required 40-character key. locEntityD has a nullable column with
            // the same name and length.
            DataColumn LocEntityMID = new DataColumn("LocEntityMID");
            LocEntityMID.DataType = System.Type.GetType("System.String");
            LocEntityMID.AllowDBNull = false;
            LocEntityMID.MaxLength = 40;
            dt.Columns.Add(LocEntityMID);

            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0;
            dt.Columns.Add(R);

            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0;
            dt.Columns.Add(T);

            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0;
            dt.Columns.Add(SlNo);

            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            LocID.MaxLength = 40;
            dt.Columns.Add(LocID);

            // EDt is a non-null DateTime here as well, so each row must supply it.
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            dt.Columns.Add(EDt);

            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            PhID.MaxLength = 40;
            dt.Columns.Add(PhID);

            DataColumn MID = new DataColumn("MID");
            MID.DataType = System.Type.GetType("System.String");
            MID.AllowDBNull = false;
            MID.MaxLength = 40;
            dt.Columns.Add(MID);

            DataColumn OID = new DataColumn("OID");
            OID.DataType = System.Type.GetType("System.String");
            OID.AllowDBNull = true;
            OID.MaxLength = 40;
            dt.Columns.Add(OID);

            // UN, UC and AP default to empty strings with a limit of 20 characters. OID, UCID, AID
            // and SecID are nullable 40-character strings.
            DataColumn UN = new DataColumn("UN");
            UN.DataType = System.Type.GetType("System.String");
            UN.AllowDBNull = false;
            UN.MaxLength = 20;
            UN.DefaultValue = string.Empty;
            dt.Columns.Add(UN);

            DataColumn UCID = new DataColumn("UCID");
            UCID.DataType = System.Type.GetType("System.String");
            UCID.AllowDBNull = true;
            UCID.MaxLength = 40;
            dt.Columns.Add(UCID);

            DataColumn UC = new DataColumn("UC");
            UC.DataType = System.Type.GetType("System.String");
            UC.AllowDBNull = false;
            UC.MaxLength = 20;
            UC.DefaultValue = string.Empty;
            dt.Columns.Add(UC);

            DataColumn AID = new DataColumn("AID");
            AID.DataType = System.Type.GetType("System.String");
            AID.AllowDBNull = true;
            AID.MaxLength = 40;
            dt.Columns.Add(AID);

            DataColumn AP = new DataColumn("AP");
            AP.DataType = System.Type.GetType("System.String");
            AP.AllowDBNull = false;
            AP.MaxLength = 20;
            AP.DefaultValue = string.Empty;
            dt.Columns.Add(AP);

            DataColumn SecID = new DataColumn("SecID");
            SecID.DataType = System.Type.GetType("System.String");
            SecID.AllowDBNull = true;
            SecID.MaxLength = 40;
            dt.Columns.Add(SecID);

            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.MaxLength = 30;
            TNo.DefaultValue = string.Empty;
            dt.Columns.Add(TNo);

            // Dt is a nullable string of up to 40 characters here, not a DateTime as in rcsMast.
            // Values are stored and compared as text, and no date parsing is done by the column.
            DataColumn Dt = new DataColumn("Dt");
            Dt.DataType = System.Type.GetType("System.String");
            Dt.AllowDBNull = true;
            Dt.MaxLength = 40;
            dt.Columns.Add(Dt);

            // EntityCode is non-null, defaults to empty and holds at most 5 characters.
            DataColumn EntityCode = new DataColumn("EntityCode");
            EntityCode.DataType = System.Type.GetType("System.String");
            EntityCode.AllowDBNull = false;
            EntityCode.MaxLength = 5;
            EntityCode.DefaultValue = string.Empty;
            dt.Columns.Add(EntityCode);

            // IntSlabTrId is a nullable 40-character string with no constraint linking it to
            // another table.
            DataColumn IntSlabTrId = new DataColumn("IntSlabTrId");
            IntSlabTrId.DataType = System.Type.GetType("System.String");
            IntSlabTrId.AllowDBNull = true;
            IntSlabTrId.MaxLength = 40;
            dt.Columns.Add(IntSlabTrId);


            // Remark allows up to 500 characters, the longest limit in these tables, and defaults
            // to an empty string.
            DataColumn Remark = new DataColumn("Remark");
            Remark.DataType = System.Type.GetType("System.String");
            Remark.AllowDBNull = false;
            Remark.MaxLength = 500;
            Remark.DefaultValue = string.Empty;
            dt.Columns.Add(Remark);

            // The LocEntityMID key makes duplicate IDs fail when they are added and enables
            // Rows.Find by that ID.
            DataColumn[] PrimaryKey = new DataColumn[1];
            PrimaryKey[0] = dt.Columns["LocEntityMID"];
            dt.PrimaryKey = PrimaryKey;

            return dt;

        }


        /// <summary>
        /// Returns a new, empty LocEntityD table of 11 columns, keyed by LocEntityDID. It has the
        /// common leading columns, ConLocId, FlagY and a LocEntityMID column.
        /// </summary>
        public DataTable locEntityD()
        {
            DataTable dt = new DataTable("LocEntityD");

            // LocEntityDID is a required 40-character key with no default, so each row must set it
            // before being added.
            DataColumn LocEntityDID = new DataColumn("LocEntityDID");
            LocEntityDID.DataType = System.Type.GetType("System.String");
            LocEntityDID.AllowDBNull = false;
            LocEntityDID.MaxLength = 40;
            dt.Columns.Add(LocEntityDID);

            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0;
            dt.Columns.Add(R);

            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0;
            dt.Columns.Add(T);

            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0;
            dt.Columns.Add(SlNo);

            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            LocID.MaxLength = 40;
            dt.Columns.Add(LocID);

            // EDt is required on each row.
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            dt.Columns.Add(EDt);

            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            PhID.MaxLength = 40;
            dt.Columns.Add(PhID);

            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.MaxLength = 30;
            TNo.DefaultValue = string.Empty;
            dt.Columns.Add(TNo);

            // ConLocId is nullable and 40 characters long, the same length as LocID. Nothing here
            // checks it against any LocID value.
            DataColumn ConLocId = new DataColumn("ConLocId");
            ConLocId.DataType = System.Type.GetType("System.String");
            ConLocId.AllowDBNull = true;
            ConLocId.MaxLength = 40;
            dt.Columns.Add(ConLocId);

            // FlagY is an Int16 that defaults to 0. Any Int16 value is accepted, since no check
            // limits it to particular values.
            DataColumn FlagY = new DataColumn("FlagY");
            FlagY.DataType = System.Type.GetType("System.Int16");
            FlagY.AllowDBNull = false;
            FlagY.DefaultValue = 0;
            dt.Columns.Add(FlagY);

            // LocEntityMID has the same name and length as the key of locEntityM, but here it is
            // nullable. No DataRelation is set up, so a value with no matching locEntityM row is
            // still accepted.
            DataColumn LocEntityMID = new DataColumn("LocEntityMID");
            LocEntityMID.DataType = System.Type.GetType("System.String");
            LocEntityMID.AllowDBNull = true;
            LocEntityMID.MaxLength = 40;
            dt.Columns.Add(LocEntityMID);

            // The primary key is LocEntityDID alone. Several rows may share the same LocEntityMID.
            DataColumn[] PrimaryKey = new DataColumn[1];
            PrimaryKey[0] = dt.Columns["LocEntityDID"];
            dt.PrimaryKey = PrimaryKey;

            return dt;

        }

        /// <summary>
        /// Returns a new, empty IFSCMast table of 25 columns, keyed by IFSCMastID. It carries the
        /// shared leading columns and the MID through SecID group, then IFSCBKMastId, MICRCode and
        /// branch contact and location text fields.
        /// </summary>
        public DataTable iFSCMast()
        {
            DataTable dt = new DataTable("IFSCMast");

            // IFSCMastID is the required key. It is a non-null string of 40 characters with no
            // default.
            DataColumn IFSCMastID = new DataColumn("IFSCMastID");
            IFSCMastID.DataType = System.Type.GetType("System.String");
            IFSCMastID.AllowDBNull = false;
            IFSCMastID.MaxLength = 40;
            dt.Columns.Add(IFSCMastID);

            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0;
            dt.Columns.Add(R);

            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0;
            dt.Columns.Add(T);

            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0;
            dt.Columns.Add(SlNo);

            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            LocID.MaxLength = 40;
            dt.Columns.Add(LocID);

            // EDt is a non-null DateTime with no default, as in the other tables.
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            dt.Columns.Add(EDt);

            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            PhID.MaxLength = 40;
            dt.Columns.Add(PhID);

            DataColumn MID = new DataColumn("MID");
            MID.DataType = System.Type.GetType("System.String");
            MID.AllowDBNull = false;
            MID.MaxLength = 40;
            dt.Columns.Add(MID);

            DataColumn OID = new DataColumn("OID");
            OID.DataType = System.Type.GetType("System.String");
            OID.AllowDBNull = true;
            OID.MaxLength = 40;
            dt.Columns.Add(OID);

            DataColumn UN = new DataColumn("UN");
            UN.DataType = System.Type.GetType("System.String");
            UN.AllowDBNull = false;
            UN.MaxLength = 20;
            UN.DefaultValue = string.Empty;
            dt.Columns.Add(UN);

            DataColumn UCID = new DataColumn("UCID");
            UCID.DataType = System.Type.GetType("System.String");
            UCID.AllowDBNull = true;
            UCID.MaxLength = 40;
            dt.Columns.Add(UCID);

            DataColumn UC = new DataColumn("UC");
            UC.DataType = System.Type.GetType("System.String");
            UC.AllowDBNull = false;
            UC.MaxLength = 20;
            UC.DefaultValue = string.Empty;
            dt.Columns.Add(UC);

            DataColumn AID = new DataColumn("AID");
            AID.DataType = System.Type.GetType("System.String");
            AID.AllowDBNull = true;
            AID.MaxLength = 40;
            dt.Columns.Add(AID);

            DataColumn AP = new DataColumn("AP");
            AP.DataType = System.Type.GetType("System.String");
            AP.AllowDBNull = false;
            AP.MaxLength = 20;
            AP.DefaultValue = string.Empty;
            dt.Columns.Add(AP);

            DataColumn SecID = new DataColumn("SecID");
            SecID.DataType = System.Type.GetType("System.String");
            SecID.AllowDBNull = true;
            SecID.MaxLength = 40;
            dt.Columns.Add(SecID);

            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.MaxLength = 30;
            TNo.DefaultValue = string.Empty;
            dt.Columns.Add(TNo);

            // IFSCBKMastId is a nullable 40-character string. No relation ties it to another table
            // here.
            DataColumn IFSCBKMastId = new DataColumn("IFSCBKMastId");
            IFSCBKMastId.DataType = System.Type.GetType("System.String");
            IFSCBKMastId.AllowDBNull = true;
            IFSCBKMastId.MaxLength = 40;
            dt.Columns.Add(IFSCBKMastId);

            // MICRCode is stored as a string of at most 20 characters and defaults to empty. It is
            // not checked to be numeric.
            DataColumn MICRCode = new DataColumn("MICRCode");
            MICRCode.DataType = System.Type.GetType("System.String");
            MICRCode.AllowDBNull = false;
            MICRCode.MaxLength = 20;
            MICRCode.DefaultValue = string.Empty;
            dt.Columns.Add(MICRCode);

            // BranchName allows up to 100 characters. BranchAdd below allows up to 250, and both
            // default to empty strings.
            DataColumn BranchName = new DataColumn("BranchName");
            BranchName.DataType = System.Type.GetType("System.String");
            BranchName.AllowDBNull = false;
            BranchName.MaxLength = 100;
            BranchName.DefaultValue = string.Empty;
            dt.Columns.Add(BranchName);

            DataColumn BranchAdd = new DataColumn("BranchAdd");
            BranchAdd.DataType = System.Type.GetType("System.String");
            BranchAdd.AllowDBNull = false;
            BranchAdd.MaxLength = 250;
            BranchAdd.DefaultValue = string.Empty;
            dt.Columns.Add(BranchAdd);

            // ContactNo is free text of up to 20 characters. No format or digit check is applied.
            DataColumn ContactNo = new DataColumn("ContactNo");
            ContactNo.DataType = System.Type.GetType("System.String");
            ContactNo.AllowDBNull = false;
            ContactNo.MaxLength = 20;
            ContactNo.DefaultValue = string.Empty;
            dt.Columns.Add(ContactNo);

            // City, District and State each hold at most 50 characters and default to empty, so a
            // new row can be added with none of them set.
            DataColumn City = new DataColumn("City");
            City.DataType = System.Type.GetType("System.String");
            City.AllowDBNull = false;
            City.MaxLength = 50;
            City.DefaultValue = string.Empty;
            dt.Columns.Add(City);

            DataColumn District = new DataColumn("District");
            District.DataType = System.Type.GetType("System.String");
            District.AllowDBNull = false;
            District.MaxLength = 50;
            District.DefaultValue = string.Empty;
            dt.Columns.Add(District);

            DataColumn State = new DataColumn("State");
            State.DataType = System.Type.GetType("System.String");
            State.AllowDBNull = false;
            State.MaxLength = 50;
            State.DefaultValue = string.Empty;
            dt.Columns.Add(State);

            // Only IFSCMastID is unique. Rows that share a MICRCode or BranchName are all
            // accepted.
            DataColumn[] PrimaryKey = new DataColumn[1];
            PrimaryKey[0] = dt.Columns["IFSCMastID"];
            dt.PrimaryKey = PrimaryKey;

            // The returned table has no rows. Callers fill it and rely on the constraints above
            // when they add rows.
            return dt;

        }


    }
}
