/*
 * Builds three in-memory ADO.NET table schemas (NoticeTrMast, NoticeTrDet and StiRemTrMast) as
 * part of the partial Schema class, each returned as a new, empty DataTable. Every method follows
 * the same steps: create the named table, then add typed columns one by one, giving each a
 * DataType, a null rule and, for many, a default. It then sets a single string ID column as the
 * primary key. The methods share no state and do not call one another, so they can be called in
 * any order and any number of times. No relation or foreign-key constraint is declared between the
 * tables here.
 */
using System;
using System.Data;

namespace Mid.DS
{
    partial class Schema
    {
        #region Notice

        /// <summary>
        /// Returns a fresh NoticeTrMast table with 50 columns and no rows, so each caller owns its
        /// own copy. Because a DataSet rejects two tables with the same name, adding the results of
        /// two calls to one DataSet throws DuplicateNameException.
        /// </summary>
        public DataTable noticeTrMast()
        {
            // The table name is what DataSet lookups by name and XML serialization of the table
            // use, so it must stay in step with any code that finds this table by "NoticeTrMast".
            DataTable t = new DataTable("NoticeTrMast");

            // This ID column is a required string with no default, so a new row must have it set
            // before Rows.Add, or the add fails with NoNullAllowedException. It later becomes the
            // primary key, which also makes it unique.
            DataColumn NoticeTrMastID = new DataColumn("NoticeTrMastID");
            NoticeTrMastID.DataType = System.Type.GetType("System.String");
            NoticeTrMastID.AllowDBNull = false;
            t.Columns.Add(NoticeTrMastID);
            // DataType is set before DefaultValue, so the int literal 0 is converted to Int16 when
            // it is stored as the default. A row made by NewRow therefore starts with R and T at 0
            // rather than DBNull.
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0;
            t.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0;
            t.Columns.Add(T);
            // SlNo is Int32 while R and T are Int16, so it can hold values above 32767, for
            // example 40000, which would overflow an Int16 column.
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0;
            t.Columns.Add(SlNo);
            // LocID, EDt, PhID and MID are required but have no default. A row made with NewRow
            // that sets only NoticeTrMastID is therefore rejected on Rows.Add, starting with
            // LocID.
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            t.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            t.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            t.Columns.Add(PhID);
            DataColumn MID = new DataColumn("MID");
            MID.DataType = System.Type.GetType("System.String");
            MID.AllowDBNull = false;
            t.Columns.Add(MID);
            // UID is nullable while UN is required with an empty-string default. An unset UN reads
            // as "", but an unset UID reads as DBNull.Value, and casting that straight to string
            // throws InvalidCastException. The UCID/UC and AID/AP pairs below follow the same
            // rule.
            DataColumn UID = new DataColumn("UID");
            UID.DataType = System.Type.GetType("System.String");
            UID.AllowDBNull = true;
            t.Columns.Add(UID);
            DataColumn UN = new DataColumn("UN");
            UN.DataType = System.Type.GetType("System.String");
            UN.AllowDBNull = false;
            UN.DefaultValue = string.Empty;
            t.Columns.Add(UN);
            DataColumn UCID = new DataColumn("UCID");
            UCID.DataType = System.Type.GetType("System.String");
            UCID.AllowDBNull = true;
            t.Columns.Add(UCID);
            DataColumn UC = new DataColumn("UC");
            UC.DataType = System.Type.GetType("System.String");
            UC.AllowDBNull = false;
            UC.DefaultValue = string.Empty;
            t.Columns.Add(UC);
            DataColumn AID = new DataColumn("AID");
            AID.DataType = System.Type.GetType("System.String");
            AID.AllowDBNull = true;
            t.Columns.Add(AID);
            DataColumn AP = new DataColumn("AP");
            AP.DataType = System.Type.GetType("System.String");
            AP.AllowDBNull = false;
            AP.DefaultValue = string.Empty;
            t.Columns.Add(AP);
            // TNo cannot be null, but it defaults to an empty string, so rows that never set it
            // still pass the null check.
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue= string.Empty;
            t.Columns.Add(TNo);
            DataColumn SecID = new DataColumn("SecID");
            SecID.DataType = System.Type.GetType("System.String");
            SecID.AllowDBNull = true;
            t.Columns.Add(SecID);
            // BillMastId is required with no default, unlike the nullable VoMastId after it, so
            // every row must carry a BillMastId value before it is added.
            DataColumn BillMastId = new DataColumn("BillMastId");
            BillMastId.DataType = System.Type.GetType("System.String");
            BillMastId.AllowDBNull = false;
            t.Columns.Add(BillMastId);
            DataColumn VoMastId = new DataColumn("VoMastId");
            VoMastId.DataType = System.Type.GetType("System.String");
            VoMastId.AllowDBNull = true;
            t.Columns.Add(VoMastId);
          
            // From here on, the ID-style string columns are all nullable: NoticeActId,
            // NoticeMastId and the Ac and Dr triples. Rows may leave any of them unset, and
            // nothing in this table checks their values against another table.
            DataColumn NoticeActId = new DataColumn("NoticeActId");
            NoticeActId.DataType = System.Type.GetType("System.String");
            NoticeActId.AllowDBNull = true;
            t.Columns.Add(NoticeActId);
            DataColumn NoticeMastId = new DataColumn("NoticeMastId");
            NoticeMastId.DataType = System.Type.GetType("System.String");
            NoticeMastId.AllowDBNull = true;
            t.Columns.Add(NoticeMastId);
            DataColumn AcmastId = new DataColumn("AcmastId");
            AcmastId.DataType = System.Type.GetType("System.String");
            AcmastId.AllowDBNull = true;
            t.Columns.Add(AcmastId);
            DataColumn AcHeadId = new DataColumn("AcHeadId");
            AcHeadId.DataType = System.Type.GetType("System.String");
            AcHeadId.AllowDBNull = true;
            t.Columns.Add(AcHeadId);
            DataColumn AcSubId = new DataColumn("AcSubId");
            AcSubId.DataType = System.Type.GetType("System.String");
            AcSubId.AllowDBNull = true;
            t.Columns.Add(AcSubId);
            DataColumn DrAcmastId = new DataColumn("DrAcmastId");
            DrAcmastId.DataType = System.Type.GetType("System.String");
            DrAcmastId.AllowDBNull = true;
            t.Columns.Add(DrAcmastId);
            DataColumn DrAcHeadId = new DataColumn("DrAcHeadId");
            DrAcHeadId.DataType = System.Type.GetType("System.String");
            DrAcHeadId.AllowDBNull = true;
            t.Columns.Add(DrAcHeadId);
            DataColumn DrAcSubId = new DataColumn("DrAcSubId");
            DrAcSubId.DataType = System.Type.GetType("System.String");
            DrAcSubId.AllowDBNull = true;
            t.Columns.Add(DrAcSubId);
            // Amount defaults to decimal 0. An unset amount therefore adds 0 to a
            // Compute("SUM(Amount)", ...) total, instead of being skipped as DBNull would be.
            DataColumn Amount = new DataColumn("Amount");
            Amount.DataType = System.Type.GetType("System.Decimal");
            Amount.AllowDBNull = false;
            Amount.DefaultValue = 0;
            t.Columns.Add(Amount);
            // Dt and EffectDt are nullable, unlike the required EDt above. Code reading them must
            // test row.IsNull before casting to DateTime.
            DataColumn Dt = new DataColumn("Dt");
            Dt.DataType = System.Type.GetType("System.DateTime");
            Dt.AllowDBNull = true;
            t.Columns.Add(Dt);
            DataColumn EffectDt = new DataColumn("EffectDt");
            EffectDt.DataType = System.Type.GetType("System.DateTime");
            EffectDt.AllowDBNull = true;
            t.Columns.Add(EffectDt);
            // IsChargable is stored as Int16 with default 0, not as Boolean. Filters in Select or
            // RowFilter must therefore compare it with a number, such as "IsChargable = 1".
            DataColumn IsChargable = new DataColumn("IsChargable");
            IsChargable.DataType = System.Type.GetType("System.Int16");
            IsChargable.AllowDBNull = false;
            IsChargable.DefaultValue = 0;
            t.Columns.Add(IsChargable);
            // The M triple of account IDs mirrors the Ac and Dr triples: three nullable strings
            // with no default.
            DataColumn MAcmastId = new DataColumn("MAcmastId");
            MAcmastId.DataType = System.Type.GetType("System.String");
            MAcmastId.AllowDBNull = true;
            t.Columns.Add(MAcmastId);
            DataColumn MAcHeadId = new DataColumn("MAcHeadId");
            MAcHeadId.DataType = System.Type.GetType("System.String");
            MAcHeadId.AllowDBNull = true;
            t.Columns.Add(MAcHeadId);
            DataColumn MAcSubId = new DataColumn("MAcSubId");
            MAcSubId.DataType = System.Type.GetType("System.String");
            MAcSubId.AllowDBNull = true;
            t.Columns.Add(MAcSubId);
            // AcFilterType is a required Int16 defaulting to 0. MastFilterType further down uses
            // the same rule, so rows that never set either still hold 0 in both.
            DataColumn AcFilterType = new DataColumn("AcFilterType");
            AcFilterType.DataType = System.Type.GetType("System.Int16");
            AcFilterType.AllowDBNull = false;
            AcFilterType.DefaultValue = 0;
            t.Columns.Add(AcFilterType);
            DataColumn AcSubLocId = new DataColumn("AcSubLocId");
            AcSubLocId.DataType = System.Type.GetType("System.String");
            AcSubLocId.AllowDBNull = true;
            t.Columns.Add(AcSubLocId);
            DataColumn AcSubSecId = new DataColumn("AcSubSecId");
            AcSubSecId.DataType = System.Type.GetType("System.String");
            AcSubSecId.AllowDBNull = true;
            t.Columns.Add(AcSubSecId);
            // The Flt columns mix nullable and defaulted types. The dates and the ID strings are
            // nullable, while FltOdFAmt and FltOdTAmt are required decimals defaulting to 0. A row
            // that never sets the pair therefore reads 0 for both.
            DataColumn FltEffectDt = new DataColumn("FltEffectDt");
            FltEffectDt.DataType = System.Type.GetType("System.DateTime");
            FltEffectDt.AllowDBNull = true;
            t.Columns.Add(FltEffectDt);
            DataColumn FltOdAmtId = new DataColumn("FltOdAmtId");
            FltOdAmtId.DataType = System.Type.GetType("System.String");
            FltOdAmtId.AllowDBNull = true;
            t.Columns.Add(FltOdAmtId);
            DataColumn FltOdFAmt = new DataColumn("FltOdFAmt");
            FltOdFAmt.DataType = System.Type.GetType("System.Decimal");
            FltOdFAmt.AllowDBNull = false;
            FltOdFAmt.DefaultValue = 0;
            t.Columns.Add(FltOdFAmt);
            DataColumn FltOdTAmt = new DataColumn("FltOdTAmt");
            FltOdTAmt.DataType = System.Type.GetType("System.Decimal");
            FltOdTAmt.AllowDBNull = false;
            FltOdTAmt.DefaultValue = 0;
            t.Columns.Add(FltOdTAmt);
            // FltInstlMnt is an Int16 with default 0, so its range is -32768 to 32767. Its
            // companion FltInstlMntId is a separate nullable string.
            DataColumn FltInstlMnt = new DataColumn("FltInstlMnt");
            FltInstlMnt.DataType = System.Type.GetType("System.Int16");
            FltInstlMnt.AllowDBNull = false;
            FltInstlMnt.DefaultValue = 0;
            t.Columns.Add(FltInstlMnt);
            DataColumn FltInstlMntId = new DataColumn("FltInstlMntId");
            FltInstlMntId.DataType = System.Type.GetType("System.String");
            FltInstlMntId.AllowDBNull = true;
            t.Columns.Add(FltInstlMntId);
            // FltGracePrd and FltGracePrdType, and the FltMGrcprd pair below, are all required
            // Int16 columns defaulting to 0. An unset pair reads as 0 and 0, never as DBNull.
            DataColumn FltGracePrd = new DataColumn("FltGracePrd");
            FltGracePrd.DataType = System.Type.GetType("System.Int16");
            FltGracePrd.AllowDBNull = false;
            FltGracePrd.DefaultValue = 0;
            t.Columns.Add(FltGracePrd);
            DataColumn FltGracePrdType = new DataColumn("FltGracePrdType");
            FltGracePrdType.DataType = System.Type.GetType("System.Int16");
            FltGracePrdType.AllowDBNull = false;
            FltGracePrdType.DefaultValue = 0;
            t.Columns.Add(FltGracePrdType);
            DataColumn MastFilterType = new DataColumn("MastFilterType");
            MastFilterType.DataType = System.Type.GetType("System.Int16");
            MastFilterType.AllowDBNull = false;
            MastFilterType.DefaultValue = 0;
            t.Columns.Add(MastFilterType);
            DataColumn FltMEffectdt = new DataColumn("FltMEffectdt");
            FltMEffectdt.DataType = System.Type.GetType("System.DateTime");
            FltMEffectdt.AllowDBNull = true;
            t.Columns.Add(FltMEffectdt);
            DataColumn FltMGrcprd = new DataColumn("FltMGrcprd");
            FltMGrcprd.DataType = System.Type.GetType("System.Int16");
            FltMGrcprd.AllowDBNull = false;
            FltMGrcprd.DefaultValue = 0;
            t.Columns.Add(FltMGrcprd);
            DataColumn FltMGrcprdType = new DataColumn("FltMGrcprdType");
            FltMGrcprdType.DataType = System.Type.GetType("System.Int16");
            FltMGrcprdType.AllowDBNull = false;
            FltMGrcprdType.DefaultValue = 0;
            t.Columns.Add(FltMGrcprdType);
            // FltMSancToDt and StatusDt are nullable DateTime columns with no default, so they
            // stay DBNull until set.
            DataColumn FltMSancToDt = new DataColumn("FltMSancToDt");
            FltMSancToDt.DataType = System.Type.GetType("System.DateTime");
            FltMSancToDt.AllowDBNull = true;
            t.Columns.Add(FltMSancToDt);
            // StatusDt is added last, at ordinal 49. Columns are numbered in the order they are
            // added, so adding a new column at the end keeps the ordinals of all earlier columns
            // for any positional access such as ItemArray.
            DataColumn StatusDt = new DataColumn("StatusDt");
            StatusDt.DataType = System.Type.GetType("System.DateTime");
            StatusDt.AllowDBNull = true;
            t.Columns.Add(StatusDt);
            
            // The key column is found by name, so this string must match the column created above.
            // Setting PrimaryKey adds a unique constraint, enables Rows.Find with an ID value, and
            // makes Rows.Add throw ConstraintException when an ID is repeated.
            DataColumn[] key = new DataColumn[1];
            key[0] = t.Columns["NoticeTrMastID"];
            t.PrimaryKey = key;

            // The table goes back with its columns and key in place but no rows.
            return t;
        }
        /// <summary>
        /// Returns a fresh NoticeTrDet table with 40 columns and no rows. It starts with the same
        /// R, T, SlNo, LocID, EDt and PhID columns as NoticeTrMast, but leaves out the MID and U/A
        /// column groups. It then adds balance, instalment and action columns.
        /// </summary>
        public DataTable noticeTrDet()
        {
            DataTable t = new DataTable("NoticeTrDet");

            // NoticeTrDetID is the required string ID that becomes this table's primary key, so it
            // must be set and unique before Rows.Add.
            DataColumn NoticeTrDetID = new DataColumn("NoticeTrDetID");
            NoticeTrDetID.DataType = System.Type.GetType("System.String");
            NoticeTrDetID.AllowDBNull = false;
            t.Columns.Add(NoticeTrDetID);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0;
            t.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0;
            t.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0;
            t.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            t.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            t.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            t.Columns.Add(PhID);
            
            // TNo and BillMastId keep the same rules as in NoticeTrMast: TNo defaults to an empty
            // string, while BillMastId is required with no default.
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = string.Empty;
            t.Columns.Add(TNo);
            DataColumn SecID = new DataColumn("SecID");
            SecID.DataType = System.Type.GetType("System.String");
            SecID.AllowDBNull = true;
            t.Columns.Add(SecID);
            DataColumn BillMastId = new DataColumn("BillMastId");
            BillMastId.DataType = System.Type.GetType("System.String");
            BillMastId.AllowDBNull = false;
            t.Columns.Add(BillMastId);
            // NoticeTrMastId is only a plain nullable string column. No DataRelation or
            // ForeignKeyConstraint is created, so a detail row may leave it null or hold an ID
            // that matches no master row, and this table will not object.
            DataColumn NoticeTrMastId = new DataColumn("NoticeTrMastId");
            NoticeTrMastId.DataType = System.Type.GetType("System.String");
            NoticeTrMastId.AllowDBNull = true;
            t.Columns.Add(NoticeTrMastId);
            DataColumn VoMastId = new DataColumn("VoMastId");
            VoMastId.DataType = System.Type.GetType("System.String");
            VoMastId.AllowDBNull = true;
            t.Columns.Add(VoMastId);
            // VoLoanDetId, VoDepoDetId and VoucherId are nullable strings with no default, so any
            // of them may stay unset on a row.
            DataColumn VoLoanDetId = new DataColumn("VoLoanDetId");
            VoLoanDetId.DataType = System.Type.GetType("System.String");
            VoLoanDetId.AllowDBNull = true;
            t.Columns.Add(VoLoanDetId);
            DataColumn VoDepoDetId = new DataColumn("VoDepoDetId");
            VoDepoDetId.DataType = System.Type.GetType("System.String");
            VoDepoDetId.AllowDBNull = true;
            t.Columns.Add(VoDepoDetId);
            DataColumn VoucherId = new DataColumn("VoucherId");
            VoucherId.DataType = System.Type.GetType("System.String");
            VoucherId.AllowDBNull = true;
            t.Columns.Add(VoucherId);
            DataColumn Dt = new DataColumn("Dt");
            Dt.DataType = System.Type.GetType("System.DateTime");
            Dt.AllowDBNull = true;
            t.Columns.Add(Dt);
            // This column is spelled AcMastId here but AcmastId in NoticeTrMast. The column
            // indexer falls back to a case-insensitive match, so row["AcmastId"] still finds it on
            // this table.
            DataColumn AcMastId = new DataColumn("AcMastId");
            AcMastId.DataType = System.Type.GetType("System.String");
            AcMastId.AllowDBNull = true;
            t.Columns.Add(AcMastId);
            DataColumn AcHeadId = new DataColumn("AcHeadId");
            AcHeadId.DataType = System.Type.GetType("System.String");
            AcHeadId.AllowDBNull = true;
            t.Columns.Add(AcHeadId);
            DataColumn AcSubId = new DataColumn("AcSubId");
            AcSubId.DataType = System.Type.GetType("System.String");
            AcSubId.AllowDBNull = true;
            t.Columns.Add(AcSubId);
            // IsPrintaply is a required Int16 defaulting to 0, not a Boolean, so filters must
            // compare it with a number.
            DataColumn IsPrintaply = new DataColumn("IsPrintaply");
            IsPrintaply.DataType = System.Type.GetType("System.Int16");
            IsPrintaply.AllowDBNull = false;
            IsPrintaply.DefaultValue = 0;
            t.Columns.Add(IsPrintaply);
            // Amount, AcBalance, TotDispAmt, TotDmd and TotOD are all required decimals defaulting
            // to 0. Sums and comparisons over new rows therefore never meet DBNull in these
            // columns.
            DataColumn Amount = new DataColumn("Amount");
            Amount.DataType = System.Type.GetType("System.Decimal");
            Amount.AllowDBNull = false;
            Amount.DefaultValue = 0;
            t.Columns.Add(Amount);
            DataColumn AcBalance = new DataColumn("AcBalance");
            AcBalance.DataType = System.Type.GetType("System.Decimal");
            AcBalance.AllowDBNull = false;
            AcBalance.DefaultValue = 0;
            t.Columns.Add(AcBalance);
            DataColumn TotDispAmt = new DataColumn("TotDispAmt");
            TotDispAmt.DataType = System.Type.GetType("System.Decimal");
            TotDispAmt.AllowDBNull = false;
            TotDispAmt.DefaultValue = 0;
            t.Columns.Add(TotDispAmt);
            DataColumn TotDmd = new DataColumn("TotDmd");
            TotDmd.DataType = System.Type.GetType("System.Decimal");
            TotDmd.AllowDBNull = false;
            TotDmd.DefaultValue = 0;
            t.Columns.Add(TotDmd);
            DataColumn TotOD = new DataColumn("TotOD");
            TotOD.DataType = System.Type.GetType("System.Decimal");
            TotOD.AllowDBNull = false;
            TotOD.DefaultValue = 0;
            t.Columns.Add(TotOD);
            // Oddt is nullable even though the amount columns next to it are not, so a row can
            // hold a nonzero TotOD with no Oddt set.
            DataColumn Oddt = new DataColumn("Oddt");
            Oddt.DataType = System.Type.GetType("System.DateTime");
            Oddt.AllowDBNull = true;
            t.Columns.Add(Oddt);
            // TotInstalment is Int16, so assigning a count above 32767 fails when the value is
            // converted to the column type.
            DataColumn TotInstalment = new DataColumn("TotInstalment");
            TotInstalment.DataType = System.Type.GetType("System.Int16");
            TotInstalment.AllowDBNull = false;
            TotInstalment.DefaultValue = 0;
            t.Columns.Add(TotInstalment);
            // BalInt, BalPInt and BalRInt follow the same rule as the totals above: required
            // decimals that start at 0 on a new row.
            DataColumn BalInt = new DataColumn("BalInt");
            BalInt.DataType = System.Type.GetType("System.Decimal");
            BalInt.AllowDBNull = false;
            BalInt.DefaultValue = 0;
            t.Columns.Add(BalInt);
            DataColumn BalPInt = new DataColumn("BalPInt");
            BalPInt.DataType = System.Type.GetType("System.Decimal");
            BalPInt.AllowDBNull = false;
            BalPInt.DefaultValue = 0;
            t.Columns.Add(BalPInt);
            DataColumn BalRInt = new DataColumn("BalRInt");
            BalRInt.DataType = System.Type.GetType("System.Decimal");
            BalRInt.AllowDBNull = false;
            BalRInt.DefaultValue = 0;
            t.Columns.Add(BalRInt);
            // NextInstDt is nullable but NextInstAmt defaults to 0. A fresh row therefore has
            // amount 0 with no date, and a reader must check IsNull on the date rather than infer
            // it from the amount.
            DataColumn NextInstDt = new DataColumn("NextInstDt");
            NextInstDt.DataType = System.Type.GetType("System.DateTime");
            NextInstDt.AllowDBNull = true;
            t.Columns.Add(NextInstDt);
            DataColumn NextInstAmt = new DataColumn("NextInstAmt");
            NextInstAmt.DataType = System.Type.GetType("System.Decimal");
            NextInstAmt.AllowDBNull = false;
            NextInstAmt.DefaultValue = 0;
            t.Columns.Add(NextInstAmt);
            // PrvIssueDt is a nullable date, and BalOthAmt after it is a required decimal with
            // default 0.
            DataColumn PrvIssueDt = new DataColumn("PrvIssueDt");
            PrvIssueDt.DataType = System.Type.GetType("System.DateTime");
            PrvIssueDt.AllowDBNull = true;
            t.Columns.Add(PrvIssueDt);
            DataColumn BalOthAmt = new DataColumn("BalOthAmt");
            BalOthAmt.DataType = System.Type.GetType("System.Decimal");
            BalOthAmt.AllowDBNull = false;
            BalOthAmt.DefaultValue = 0;
            t.Columns.Add(BalOthAmt);
            // OdWoCrdmd and OdWoCrdmdDt form the same amount/date split: the amount starts at 0,
            // and the date stays DBNull until it is set.
            DataColumn OdWoCrdmd = new DataColumn("OdWoCrdmd");
            OdWoCrdmd.DataType = System.Type.GetType("System.Decimal");
            OdWoCrdmd.AllowDBNull = false;
            OdWoCrdmd.DefaultValue = 0;
            t.Columns.Add(OdWoCrdmd);
            DataColumn OdWoCrdmdDt = new DataColumn("OdWoCrdmdDt");
            OdWoCrdmdDt.DataType = System.Type.GetType("System.DateTime");
            OdWoCrdmdDt.AllowDBNull = true;
            t.Columns.Add(OdWoCrdmdDt);
            DataColumn BalOtherInt = new DataColumn("BalOtherInt");
            BalOtherInt.DataType = System.Type.GetType("System.Decimal");
            BalOtherInt.AllowDBNull = false;
            BalOtherInt.DefaultValue = 0;
            t.Columns.Add(BalOtherInt);
            // ActionCode and ActionNo are required strings defaulting to empty, while ActionDt
            // between them is nullable. Unset action fields therefore read "", DBNull and "".
            DataColumn ActionCode = new DataColumn("ActionCode");
            ActionCode.DataType = System.Type.GetType("System.String");
            ActionCode.AllowDBNull = false;
            ActionCode.DefaultValue = string.Empty;
            t.Columns.Add(ActionCode);
            DataColumn ActionDt = new DataColumn("ActionDt");
            ActionDt.DataType = System.Type.GetType("System.DateTime");
            ActionDt.AllowDBNull = true;
            t.Columns.Add(ActionDt);
            DataColumn ActionNo = new DataColumn("ActionNo");
            ActionNo.DataType = System.Type.GetType("System.String");
            ActionNo.AllowDBNull = false;
            ActionNo.DefaultValue = string.Empty;
            t.Columns.Add(ActionNo);
            

            // NoticeTrDetID alone is the key, so the same NoticeTrMastId value may appear on many
            // detail rows.
            DataColumn[] key = new DataColumn[1];
            key[0] = t.Columns["NoticeTrDetID"];
            t.PrimaryKey = key;

            // The detail table goes back empty, with its key set and no link to any master table
            // object.
            return t;
        }
        #endregion

        /// <summary>
        /// Returns a fresh StiRemTrMast table with 23 columns and no rows. It repeats the leading
        /// columns of NoticeTrMast up to AP, with OID in place of UID, and adds its own numbering
        /// and entry-type columns. It is built and keyed the same way as the other two tables.
        /// </summary>
        public DataTable stiRemTrMast()
        {
            DataTable t = new DataTable("StiRemTrMast");

            // StiRemTrMastID is required with no default and becomes the primary key, so each row
            // needs a unique value before Rows.Add.
            DataColumn StiRemTrMastID = new DataColumn("StiRemTrMastID");
            StiRemTrMastID.DataType = System.Type.GetType("System.String");
            StiRemTrMastID.AllowDBNull = false;
            t.Columns.Add(StiRemTrMastID);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0;
            t.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0;
            t.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0;
            t.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            t.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            t.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            t.Columns.Add(PhID);
            // MID is required with no default here too, so a row missing it is rejected just as in
            // NoticeTrMast.
            DataColumn MID = new DataColumn("MID");
            MID.DataType = System.Type.GetType("System.String");
            MID.AllowDBNull = false;
            t.Columns.Add(MID);
            // OID takes the slot that UID holds in NoticeTrMast. It is a nullable string, so it
            // reads as DBNull.Value when unset.
            DataColumn OID = new DataColumn("OID");
            OID.DataType = System.Type.GetType("System.String");
            OID.AllowDBNull = true;
            t.Columns.Add(OID);
            DataColumn UN = new DataColumn("UN");
            UN.DataType = System.Type.GetType("System.String");
            UN.AllowDBNull = false;
            UN.DefaultValue = string.Empty;
            t.Columns.Add(UN);
            DataColumn UCID = new DataColumn("UCID");
            UCID.DataType = System.Type.GetType("System.String");
            UCID.AllowDBNull = true;
            t.Columns.Add(UCID);
            DataColumn UC = new DataColumn("UC");
            UC.DataType = System.Type.GetType("System.String");
            UC.AllowDBNull = false;
            UC.DefaultValue = string.Empty;
            t.Columns.Add(UC);
            DataColumn AID = new DataColumn("AID");
            AID.DataType = System.Type.GetType("System.String");
            AID.AllowDBNull = true;
            t.Columns.Add(AID);
            DataColumn AP = new DataColumn("AP");
            AP.DataType = System.Type.GetType("System.String");
            AP.AllowDBNull = false;
            AP.DefaultValue = string.Empty;
            t.Columns.Add(AP);

            // SecID comes before TNo here, at ordinals 14 and 15, whereas NoticeTrMast has TNo
            // before SecID. Copying values between these tables by position rather than by name
            // would therefore swap the two.
            DataColumn SecID = new DataColumn("SecID");
            SecID.DataType = System.Type.GetType("System.String");
            SecID.AllowDBNull = true;
            t.Columns.Add(SecID);

            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = string.Empty;
            t.Columns.Add(TNo);
            // Pfix, Sfix and RemTrNo are required strings defaulting to empty, and VcNo is a
            // required Int32 defaulting to 0. They are stored as separate columns, and nothing
            // here combines them into one value.
            DataColumn Pfix = new DataColumn("Pfix");
            Pfix.DataType = System.Type.GetType("System.String");
            Pfix.AllowDBNull = false;
            Pfix.DefaultValue = string.Empty;
            t.Columns.Add(Pfix);
            DataColumn VcNo = new DataColumn("VcNo");
            VcNo.DataType = System.Type.GetType("System.Int32");
            VcNo.AllowDBNull = false;
            VcNo.DefaultValue = 0;
            t.Columns.Add(VcNo);
            DataColumn Sfix = new DataColumn("Sfix");
            Sfix.DataType = System.Type.GetType("System.String");
            Sfix.AllowDBNull = false;
            Sfix.DefaultValue = string.Empty;
            t.Columns.Add(Sfix);
            DataColumn RemTrNo = new DataColumn("RemTrNo");
            RemTrNo.DataType = System.Type.GetType("System.String");
            RemTrNo.AllowDBNull = false;
            RemTrNo.DefaultValue = string.Empty;
            t.Columns.Add(RemTrNo);
            // NomastId is a nullable string, while NoEntryType is a required Int16 defaulting to
            // 0. A row can therefore have an entry type of 0 with no NomastId set.
            DataColumn NomastId = new DataColumn("NomastId");
            NomastId.DataType = System.Type.GetType("System.String");
            NomastId.AllowDBNull = true;
            t.Columns.Add(NomastId);
            DataColumn NoEntryType = new DataColumn("NoEntryType");
            NoEntryType.DataType = System.Type.GetType("System.Int16");
            NoEntryType.AllowDBNull = false;
            NoEntryType.DefaultValue = 0;
            t.Columns.Add(NoEntryType);
            // Dt is the only date here besides EDt and it is nullable, so it stays DBNull until
            // set.
            DataColumn Dt = new DataColumn("Dt");
            Dt.DataType = System.Type.GetType("System.DateTime");
            Dt.AllowDBNull = true;
            t.Columns.Add(Dt);

            // As in the other tables, the key is a single string column looked up by name. Setting
            // it gives Rows.Find lookups and rejects duplicate IDs with ConstraintException.
            DataColumn[] key = new DataColumn[1];
            key[0] = t.Columns["StiRemTrMastID"];
            t.PrimaryKey = key;

            // The table goes back with its columns and key in place and no rows, ready for the
            // caller to fill or add to a DataSet.
            return t;
        }
    }
}
