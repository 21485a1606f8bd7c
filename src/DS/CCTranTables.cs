/*
 * Builds the empty schemas of four transaction tables and attaches them to a voucher DataSet. Each
 * private builder creates a new DataTable and adds its columns, each with a type, a nullability
 * rule and sometimes a default. It then sets a single string primary key and returns the table
 * without attaching it. addCcTranTables is the only public entry: it calls the four builders in
 * turn and adds each result to the caller's VoucherMidDS. The class keeps no state, so every call
 * yields fresh tables, and the DataSet holds each one under the name passed to its constructor.
 */
using System;
using System.Data;
using Common;
using BusinessRules;


namespace Mid.DS
{
    /// <summary>
    /// Holds no fields; the builders depend only on their own code and, for the charge table, on
    /// the Settings values read while that table is built.
    /// </summary>
    public class CCTranTables
    {

        #region ccClBillAdd
        /// <summary>
        /// Defines the CCClBillAdd layout of fifteen columns. Only BillMastId accepts DBNull, and
        /// only R, T, SlNo and TNo carry defaults. The other ten columns start as DBNull in a new
        /// row, so a caller must set each of them before Rows.Add, or the add throws
        /// NoNullAllowedException.
        /// </summary>
        private DataTable getCCClBillAddTable()
        {
            // A DataSet indexes its tables by this name, so Tables["CCClBillAdd"] finds this
            // table; two tables with the same name cannot sit in one set.
            DataTable dt = new DataTable("CCClBillAdd");

            // The row identifier is a string, not a number; it becomes the primary key below, so
            // every row must set it and no two rows may share it.
            DataColumn dcCCClBillAddId = new DataColumn();
            dcCCClBillAddId.ColumnName = "CCClBillAddId";
            dcCCClBillAddId.DataType = System.Type.GetType("System.String");
            dcCCClBillAddId.AllowDBNull = false;
            dt.Columns.Add(dcCCClBillAddId);

            // R, T and SlNo are Int32 with default 0, so a row added without them holds 0 rather
            // than failing the not-null rule.
            DataColumn dcR = new DataColumn();
            dcR.ColumnName = "R";
            dcR.DataType = System.Type.GetType("System.Int32");
            dcR.AllowDBNull = false;
            dcR.DefaultValue = 0;
            dt.Columns.Add(dcR);

            DataColumn dcT = new DataColumn();
            dcT.ColumnName = "T";
            dcT.DataType = System.Type.GetType("System.Int32");
            dcT.AllowDBNull = false;
            dcT.DefaultValue = 0;
            dt.Columns.Add(dcT);

            DataColumn dcSlNo = new DataColumn();
            dcSlNo.ColumnName = "SlNo";
            dcSlNo.DataType = System.Type.GetType("System.Int32");
            dcSlNo.AllowDBNull = false;
            dcSlNo.DefaultValue = 0;
            dt.Columns.Add(dcSlNo);

            // LocID has no default here, unlike the charge table below, which fills it from
            // Settings; in this table the caller must supply it.
            DataColumn dcLocId = new DataColumn();
            dcLocId.ColumnName = "LocID";
            dcLocId.DataType = System.Type.GetType("System.String");
            dcLocId.AllowDBNull = false;
            dt.Columns.Add(dcLocId);

            // EDt, like Dt further down, is a required DateTime with no default, so a row cannot
            // be added until both hold a date.
            DataColumn dcEDt = new DataColumn();
            dcEDt.ColumnName = "EDt";
            dcEDt.DataType = System.Type.GetType("System.DateTime");
            dcEDt.AllowDBNull = false;
            dt.Columns.Add(dcEDt);

            DataColumn dcPhID = new DataColumn();
            dcPhID.ColumnName = "PhID";
            dcPhID.DataType = System.Type.GetType("System.String");
            dcPhID.AllowDBNull = false;
            dt.Columns.Add(dcPhID);

            DataColumn dcTNo = new DataColumn();
            dcTNo.ColumnName = "TNo";
            dcTNo.DataType = System.Type.GetType("System.String");
            dcTNo.AllowDBNull = false;
            // The empty-string default lets a row omit TNo and still pass the not-null check; the
            // stored value is string.Empty, not DBNull.
            dcTNo.DefaultValue = string.Empty;
            dt.Columns.Add(dcTNo);


            DataColumn dcBillMastId = new DataColumn();
            dcBillMastId.ColumnName = "BillMastId";
            dcBillMastId.DataType = System.Type.GetType("System.String");
            // BillMastId is the only column of this table that may stay DBNull.
            dcBillMastId.AllowDBNull = true;
            dt.Columns.Add(dcBillMastId);

            // BID, unlike BillMastId above, rejects DBNull and has no default, so every row must
            // name it.
            DataColumn dcBID = new DataColumn();
            dcBID.ColumnName = "BID";
            dcBID.DataType = System.Type.GetType("System.String");
            dcBID.AllowDBNull = false;
            dt.Columns.Add(dcBID);

            DataColumn dcclTrType = new DataColumn();
            dcclTrType.ColumnName = "clTrType";
            dcclTrType.DataType = System.Type.GetType("System.Int32");
            dcclTrType.AllowDBNull = false;
            dt.Columns.Add(dcclTrType);

            DataColumn dcDt = new DataColumn();
            dcDt.ColumnName = "Dt";
            dcDt.DataType = System.Type.GetType("System.DateTime");
            dcDt.AllowDBNull = false;
            dt.Columns.Add(dcDt);

            // Totamt is Int32, so this table stores the total as a whole number.
            DataColumn dcTotamt = new DataColumn();
            dcTotamt.ColumnName = "Totamt";
            dcTotamt.DataType = System.Type.GetType("System.Int32");
            dcTotamt.AllowDBNull = false;
            dt.Columns.Add(dcTotamt);

            // Remark and SecID have no default and reject DBNull, so even a blank remark must be
            // set explicitly, for example to string.Empty.
            DataColumn dcRemark = new DataColumn();
            dcRemark.ColumnName = "Remark";
            dcRemark.DataType = System.Type.GetType("System.String");
            dcRemark.AllowDBNull = false;
            dt.Columns.Add(dcRemark);

            DataColumn dcSecID = new DataColumn();
            dcSecID.ColumnName = "SecID";
            dcSecID.DataType = System.Type.GetType("System.String");
            dcSecID.AllowDBNull = false;
            dt.Columns.Add(dcSecID);


            // Making CCClBillAddId the primary key adds a unique constraint and enables Rows.Find
            // by id; adding a second row with the same id throws ConstraintException.
            DataColumn[] key = new DataColumn[1];
            key[0] = dt.Columns["CCClBillAddId"];
            dt.PrimaryKey = key;


            // The table goes back unattached; addCcTranTables is what places it in a DataSet.
            return dt;
        }
        #endregion

        #region ccTrack

        /// <summary>
        /// Defines the CCTrack layout of 44 columns, every one of which rejects DBNull. Only R,
        /// Tax, TaxRate, T and SlNo default to 0. The other 39, including the DateTime columns dt,
        /// DDPOCQDt, EDT and RealisationDt, must all be set before a row can be added.
        /// </summary>
        private DataTable getCCTrackTable()
        {
            DataTable dt = new DataTable("CCTrack");
            DataColumn dcCcTrackId = new DataColumn();
            dcCcTrackId.ColumnName = "CcTrackId";
            dcCcTrackId.DataType = System.Type.GetType("System.String");
            dcCcTrackId.AllowDBNull = false;
            dt.Columns.Add(dcCcTrackId);

            DataColumn dcActionType = new DataColumn();
            dcActionType.ColumnName = "ActionType";
            dcActionType.DataType = System.Type.GetType("System.Int32");
            dcActionType.AllowDBNull = false;
            dt.Columns.Add(dcActionType);

            // Amount, Commission, Tax, NetAmount and Postage are Int32 in this table, whereas the
            // charge table's Amount is Decimal; a value copied between them must fit the target
            // column's type.
            DataColumn dcAmount = new DataColumn();
            dcAmount.ColumnName = "Amount";
            dcAmount.DataType = System.Type.GetType("System.Int32");
            dcAmount.AllowDBNull = false;
            dt.Columns.Add(dcAmount);

            DataColumn dcBID = new DataColumn();
            dcBID.ColumnName = "BID";
            dcBID.DataType = System.Type.GetType("System.String");
            dcBID.AllowDBNull = false;
            dt.Columns.Add(dcBID);

            // The column is spelled BillMastID here and BillMastId in the other tables; name
            // lookups such as row["BillMastId"] still resolve because column lookup falls back to
            // a case-insensitive match.
            DataColumn dcBillMastId = new DataColumn();
            dcBillMastId.ColumnName = "BillMastID";
            dcBillMastId.DataType = System.Type.GetType("System.String");
            dcBillMastId.AllowDBNull = false;
            dt.Columns.Add(dcBillMastId);

            DataColumn dcCCBaseId = new DataColumn();
            dcCCBaseId.ColumnName = "CCBaseId";
            dcCCBaseId.DataType = System.Type.GetType("System.String");
            dcCCBaseId.AllowDBNull = false;
            dt.Columns.Add(dcCCBaseId);

            DataColumn dcCCIN = new DataColumn();
            dcCCIN.ColumnName = "CCIN";
            dcCCIN.DataType = System.Type.GetType("System.Int32");
            dcCCIN.AllowDBNull = false;
            dt.Columns.Add(dcCCIN);

            DataColumn dcCCMastFactID = new DataColumn();
            dcCCMastFactID.ColumnName = "CCMastFactID";
            dcCCMastFactID.DataType = System.Type.GetType("System.String");
            dcCCMastFactID.AllowDBNull = false;
            dt.Columns.Add(dcCCMastFactID);

            DataColumn dcCCMastId = new DataColumn();
            dcCCMastId.ColumnName = "CCMastId";
            dcCCMastId.DataType = System.Type.GetType("System.String");
            dcCCMastId.AllowDBNull = false;
            dt.Columns.Add(dcCCMastId);

            DataColumn dcccOut = new DataColumn();
            dcccOut.ColumnName = "ccOut";
            dcccOut.DataType = System.Type.GetType("System.Int32");
            dcccOut.AllowDBNull = false;
            dt.Columns.Add(dcccOut);

            DataColumn dcCcParentId = new DataColumn();
            dcCcParentId.ColumnName = "CcParentId";
            dcCcParentId.DataType = System.Type.GetType("System.String");
            dcCcParentId.AllowDBNull = false;
            dt.Columns.Add(dcCcParentId);

            DataColumn dcCCReturnId = new DataColumn();
            dcCCReturnId.ColumnName = "CCReturnId";
            dcCCReturnId.DataType = System.Type.GetType("System.String");
            dcCCReturnId.AllowDBNull = false;
            dt.Columns.Add(dcCCReturnId);

            DataColumn dcCCRmpModeId = new DataColumn();
            dcCCRmpModeId.ColumnName = "CCRmpModeId";
            dcCCRmpModeId.DataType = System.Type.GetType("System.String");
            dcCCRmpModeId.AllowDBNull = false;
            dt.Columns.Add(dcCCRmpModeId);

            DataColumn dcCCTrId = new DataColumn();
            dcCCTrId.ColumnName = "CCTrId";
            dcCCTrId.DataType = System.Type.GetType("System.String");
            dcCCTrId.AllowDBNull = false;
            dt.Columns.Add(dcCCTrId);

            DataColumn dcR = new DataColumn();
            dcR.ColumnName = "R";
            dcR.DataType = System.Type.GetType("System.Int32");
            dcR.AllowDBNull = false;
            dcR.DefaultValue = 0;
            dt.Columns.Add(dcR);

            DataColumn dcCommission = new DataColumn();
            dcCommission.ColumnName = "Commission";
            dcCommission.DataType = System.Type.GetType("System.Int32");
            dcCommission.AllowDBNull = false;
            dt.Columns.Add(dcCommission);

            DataColumn dcCrAcHeadId = new DataColumn();
            dcCrAcHeadId.ColumnName = "CrAcHeadId";
            dcCrAcHeadId.DataType = System.Type.GetType("System.String");
            dcCrAcHeadId.AllowDBNull = false;
            dt.Columns.Add(dcCrAcHeadId);

            DataColumn dcCrAcMastID = new DataColumn();
            dcCrAcMastID.ColumnName = "CrAcMastID";
            dcCrAcMastID.DataType = System.Type.GetType("System.String");
            dcCrAcMastID.AllowDBNull = false;
            dt.Columns.Add(dcCrAcMastID);

            DataColumn dcCrAcSubId = new DataColumn();
            dcCrAcSubId.ColumnName = "CrAcSubId";
            dcCrAcSubId.DataType = System.Type.GetType("System.String");
            dcCrAcSubId.AllowDBNull = false;
            dt.Columns.Add(dcCrAcSubId);

            // Tax and TaxRate default to 0, so a row without tax needs neither set. NetAmount
            // below has no default and no expression, so the table never derives it from Amount,
            // Commission or Tax; the caller must store it.
            DataColumn dcTax = new DataColumn();
            dcTax.ColumnName = "Tax";
            dcTax.DataType = System.Type.GetType("System.Int32");
            dcTax.AllowDBNull = false;
            dcTax.DefaultValue = 0;
            dt.Columns.Add(dcTax);

            DataColumn dcNetAmount = new DataColumn();
            dcNetAmount.ColumnName = "NetAmount";
            dcNetAmount.DataType = System.Type.GetType("System.Int32");
            dcNetAmount.AllowDBNull = false;
            dt.Columns.Add(dcNetAmount);

            DataColumn dcLOCID = new DataColumn();
            dcLOCID.ColumnName = "LOCID";
            dcLOCID.DataType = System.Type.GetType("System.String");
            dcLOCID.AllowDBNull = false;
            dt.Columns.Add(dcLOCID);

            DataColumn dcDDPOCQNo = new DataColumn();
            dcDDPOCQNo.ColumnName = "DDPOCQNo";
            dcDDPOCQNo.DataType = System.Type.GetType("System.String");
            dcDDPOCQNo.AllowDBNull = false;
            dt.Columns.Add(dcDDPOCQNo);

            DataColumn dcDrAcHeadID = new DataColumn();
            dcDrAcHeadID.ColumnName = "DrAcHeadID";
            dcDrAcHeadID.DataType = System.Type.GetType("System.String");
            dcDrAcHeadID.AllowDBNull = false;
            dt.Columns.Add(dcDrAcHeadID);

            DataColumn dcDrAcMastId = new DataColumn();
            dcDrAcMastId.ColumnName = "DrAcMastId";
            dcDrAcMastId.DataType = System.Type.GetType("System.String");
            dcDrAcMastId.AllowDBNull = false;
            dt.Columns.Add(dcDrAcMastId);

            DataColumn dcDrAcSubId = new DataColumn();
            dcDrAcSubId.ColumnName = "DrAcSubId";
            dcDrAcSubId.DataType = System.Type.GetType("System.String");
            dcDrAcSubId.AllowDBNull = false;
            dt.Columns.Add(dcDrAcSubId);

            DataColumn dcDrawnOn = new DataColumn();
            dcDrawnOn.ColumnName = "DrawnOn";
            dcDrawnOn.DataType = System.Type.GetType("System.String");
            dcDrawnOn.AllowDBNull = false;
            dt.Columns.Add(dcDrawnOn);

            // This DateTime column is named in lower case; it is distinct from EDT and must be set
            // on its own.
            DataColumn dcDt = new DataColumn();
            dcDt.ColumnName = "dt";
            dcDt.DataType = System.Type.GetType("System.DateTime");
            dcDt.AllowDBNull = false;
            dt.Columns.Add(dcDt);

            DataColumn dcDDPOCQDt = new DataColumn();
            dcDDPOCQDt.ColumnName = "DDPOCQDt";
            dcDDPOCQDt.DataType = System.Type.GetType("System.DateTime");
            dcDDPOCQDt.AllowDBNull = false;
            dt.Columns.Add(dcDDPOCQDt);

            DataColumn dcEDT = new DataColumn();
            dcEDT.ColumnName = "EDT";
            dcEDT.DataType = System.Type.GetType("System.DateTime");
            dcEDT.AllowDBNull = false;
            dt.Columns.Add(dcEDT);

            DataColumn dcOc = new DataColumn();
            dcOc.ColumnName = "Oc";
            dcOc.DataType = System.Type.GetType("System.Int32");
            dcOc.AllowDBNull = false;
            dt.Columns.Add(dcOc);

            DataColumn dcOrgBrMastToId = new DataColumn();
            dcOrgBrMastToId.ColumnName = "OrgBrMastToId";
            dcOrgBrMastToId.DataType = System.Type.GetType("System.String");
            dcOrgBrMastToId.AllowDBNull = false;
            dt.Columns.Add(dcOrgBrMastToId);

            DataColumn dcPHID = new DataColumn();
            dcPHID.ColumnName = "PHID";
            dcPHID.DataType = System.Type.GetType("System.String");
            dcPHID.AllowDBNull = false;
            dt.Columns.Add(dcPHID);

            DataColumn dcPostage = new DataColumn();
            dcPostage.ColumnName = "Postage";
            dcPostage.DataType = System.Type.GetType("System.Int32");
            dcPostage.AllowDBNull = false;
            dt.Columns.Add(dcPostage);

            DataColumn dcTaxRate = new DataColumn();
            dcTaxRate.ColumnName = "TaxRate";
            dcTaxRate.DataType = System.Type.GetType("System.Int32");
            dcTaxRate.AllowDBNull = false;
            dcTaxRate.DefaultValue = 0;
            dt.Columns.Add(dcTaxRate);

            DataColumn dcT = new DataColumn();
            dcT.ColumnName = "T";
            dcT.DataType = System.Type.GetType("System.Int32");
            dcT.AllowDBNull = false;
            dcT.DefaultValue = 0;
            dt.Columns.Add(dcT);

            DataColumn dcSlNo = new DataColumn();
            dcSlNo.ColumnName = "SlNo";
            dcSlNo.DataType = System.Type.GetType("System.Int32");
            dcSlNo.AllowDBNull = false;
            dcSlNo.DefaultValue = 0;
            dt.Columns.Add(dcSlNo);

            DataColumn dcSEcID = new DataColumn();
            dcSEcID.ColumnName = "SEcID";
            dcSEcID.DataType = System.Type.GetType("System.String");
            dcSEcID.AllowDBNull = false;
            dt.Columns.Add(dcSEcID);

            // RealisationDt rejects DBNull and has no default, so every row needs a concrete date
            // here; DBNull cannot be used to leave it unset.
            DataColumn dcRealisationDt = new DataColumn();
            dcRealisationDt.ColumnName = "RealisationDt";
            dcRealisationDt.DataType = System.Type.GetType("System.DateTime");
            dcRealisationDt.AllowDBNull = false;
            dt.Columns.Add(dcRealisationDt);

            DataColumn dcRemark = new DataColumn();
            dcRemark.ColumnName = "Remark";
            dcRemark.DataType = System.Type.GetType("System.String");
            dcRemark.AllowDBNull = false;
            dt.Columns.Add(dcRemark);

            DataColumn dcReturnReason = new DataColumn();
            dcReturnReason.ColumnName = "ReturnReason";
            dcReturnReason.DataType = System.Type.GetType("System.String");
            dcReturnReason.AllowDBNull = false;
            dt.Columns.Add(dcReturnReason);

            DataColumn dcTno = new DataColumn();
            dcTno.ColumnName = "Tno";
            dcTno.DataType = System.Type.GetType("System.String");
            dcTno.AllowDBNull = false;
            dt.Columns.Add(dcTno);

            DataColumn dcvctypeId = new DataColumn();
            dcvctypeId.ColumnName = "vctypeId";
            dcvctypeId.DataType = System.Type.GetType("System.String");
            dcvctypeId.AllowDBNull = false;
            dt.Columns.Add(dcvctypeId);

            DataColumn dcVcTypeSubId = new DataColumn();
            dcVcTypeSubId.ColumnName = "VcTypeSubId";
            dcVcTypeSubId.DataType = System.Type.GetType("System.String");
            dcVcTypeSubId.AllowDBNull = false;
            dt.Columns.Add(dcVcTypeSubId);


            // The lookup name CcTrackID differs from the column CcTrackId only in letter case;
            // DataColumnCollection falls back to a case-insensitive match, so the key resolves to
            // that column.
            DataColumn[] key = new DataColumn[1];
            key[0] = dt.Columns["CcTrackID"];
            dt.PrimaryKey = key;


            return dt;
        }

        #endregion

        #region ccBillExtra

        /// <summary>
        /// Defines the CCBillExtra layout of 28 columns. Fourteen of them may stay DBNull:
        /// BillMastId, the Cr and Dr account ids, both voucher ids, CcMastId, the DDPOCq number and
        /// date, and LocIdDR and LocIdCR. Besides the defaulted R, T, SlNo and TNo, ten columns
        /// must be set before adding a row: CCBillExtraId, LocID, EDt, PhID, TotalCharges,
        /// IncludeRemittance, DrawnOn, ModeOfAdjType, Amount and NetAmount.
        /// </summary>
        private DataTable getCCBillExtraTable()
        {
            DataTable dt = new DataTable("CCBillExtra");

            DataColumn dcCCBillExtraId = new DataColumn();
            dcCCBillExtraId.ColumnName = "CCBillExtraId";
            dcCCBillExtraId.DataType = System.Type.GetType("System.String");
            dcCCBillExtraId.AllowDBNull = false;
            dt.Columns.Add(dcCCBillExtraId);

            DataColumn dcR = new DataColumn();
            dcR.ColumnName = "R";
            dcR.DataType = System.Type.GetType("System.Int32");
            dcR.AllowDBNull = false;
            dcR.DefaultValue = 0;
            dt.Columns.Add(dcR);

            DataColumn dcT = new DataColumn();
            dcT.ColumnName = "T";
            dcT.DataType = System.Type.GetType("System.Int32");
            dcT.AllowDBNull = false;
            dcT.DefaultValue = 0;
            dt.Columns.Add(dcT);

            DataColumn dcSlNo = new DataColumn();
            dcSlNo.ColumnName = "SlNo";
            dcSlNo.DataType = System.Type.GetType("System.Int32");
            dcSlNo.AllowDBNull = false;
            dcSlNo.DefaultValue = 0;
            dt.Columns.Add(dcSlNo);

            DataColumn dcLocId = new DataColumn();
            dcLocId.ColumnName = "LocID";
            dcLocId.DataType = System.Type.GetType("System.String");
            dcLocId.AllowDBNull = false;
            dt.Columns.Add(dcLocId);

            DataColumn dcEDt = new DataColumn();
            dcEDt.ColumnName = "EDt";
            dcEDt.DataType = System.Type.GetType("System.DateTime");
            dcEDt.AllowDBNull = false;
            dt.Columns.Add(dcEDt);

            DataColumn dcPhID = new DataColumn();
            dcPhID.ColumnName = "PhID";
            dcPhID.DataType = System.Type.GetType("System.String");
            dcPhID.AllowDBNull = false;
            dt.Columns.Add(dcPhID);

            DataColumn dcTNo = new DataColumn();
            dcTNo.ColumnName = "TNo";
            dcTNo.DataType = System.Type.GetType("System.String");
            dcTNo.AllowDBNull = false;
            dcTNo.DefaultValue = string.Empty;
            dt.Columns.Add(dcTNo);


            DataColumn dcBillMastId = new DataColumn();
            dcBillMastId.ColumnName = "BillMastId";
            dcBillMastId.DataType = System.Type.GetType("System.String");
            dcBillMastId.AllowDBNull = true;
            dt.Columns.Add(dcBillMastId);

            DataColumn dcTotalCharges = new DataColumn();
            dcTotalCharges.ColumnName = "TotalCharges";
            dcTotalCharges.DataType = System.Type.GetType("System.Int32");
            dcTotalCharges.AllowDBNull = false;
            dt.Columns.Add(dcTotalCharges);

            // IncludeRemittance is an Int32, not a Boolean, and has no default; the table itself
            // does not restrict it to 0 or 1.
            DataColumn dcIncludeRemittance = new DataColumn();
            dcIncludeRemittance.ColumnName = "IncludeRemittance";
            dcIncludeRemittance.DataType = System.Type.GetType("System.Int32");
            dcIncludeRemittance.AllowDBNull = false;
            dt.Columns.Add(dcIncludeRemittance);

            DataColumn dcDrawnOn = new DataColumn();
            dcDrawnOn.ColumnName = "DrawnOn";
            dcDrawnOn.DataType = System.Type.GetType("System.String");
            dcDrawnOn.AllowDBNull = false;
            dt.Columns.Add(dcDrawnOn);

            DataColumn dcAcSubIdCr = new DataColumn();
            dcAcSubIdCr.ColumnName = "AcSubIdCr";
            dcAcSubIdCr.DataType = System.Type.GetType("System.String");
            dcAcSubIdCr.AllowDBNull = true;
            dt.Columns.Add(dcAcSubIdCr);

            // ModeOfAdjType is a required string, so it must be set even when every account column
            // is left DBNull.
            DataColumn dcModeOfAdjType = new DataColumn();
            dcModeOfAdjType.ColumnName = "ModeOfAdjType";
            dcModeOfAdjType.DataType = System.Type.GetType("System.String");
            dcModeOfAdjType.AllowDBNull = false;
            dt.Columns.Add(dcModeOfAdjType);

            DataColumn dcDDPOCqNo = new DataColumn();
            dcDDPOCqNo.ColumnName = "DDPOCqNo";
            dcDDPOCqNo.DataType = System.Type.GetType("System.String");
            dcDDPOCqNo.AllowDBNull = true;
            dt.Columns.Add(dcDDPOCqNo);

            // DDPOCqDt may be DBNull here, unlike DDPOCQDt in CCTrack, which must always hold a
            // date.
            DataColumn dcDDPOCqDt = new DataColumn();
            dcDDPOCqDt.ColumnName = "DDPOCqDt";
            dcDDPOCqDt.DataType = System.Type.GetType("System.DateTime");
            dcDDPOCqDt.AllowDBNull = true;
            dt.Columns.Add(dcDDPOCqDt);

            DataColumn dcAcMastIdCr = new DataColumn();
            dcAcMastIdCr.ColumnName = "AcMastIdCr";
            dcAcMastIdCr.DataType = System.Type.GetType("System.String");
            dcAcMastIdCr.AllowDBNull = true;
            dt.Columns.Add(dcAcMastIdCr);

            DataColumn dcAcHeadIdCr = new DataColumn();
            dcAcHeadIdCr.ColumnName = "AcHeadIdCr";
            dcAcHeadIdCr.DataType = System.Type.GetType("System.String");
            dcAcHeadIdCr.AllowDBNull = true;
            dt.Columns.Add(dcAcHeadIdCr);

            DataColumn dcAcHeadIdDr = new DataColumn();
            dcAcHeadIdDr.ColumnName = "AcHeadIdDr";
            dcAcHeadIdDr.DataType = System.Type.GetType("System.String");
            dcAcHeadIdDr.AllowDBNull = true;
            dt.Columns.Add(dcAcHeadIdDr);

            DataColumn dcAcSubIdDr = new DataColumn();
            dcAcSubIdDr.ColumnName = "AcSubIdDr";
            dcAcSubIdDr.DataType = System.Type.GetType("System.String");
            dcAcSubIdDr.AllowDBNull = true;
            dt.Columns.Add(dcAcSubIdDr);

            DataColumn dcAcMastIdDr = new DataColumn();
            dcAcMastIdDr.ColumnName = "AcMastIdDr";
            dcAcMastIdDr.DataType = System.Type.GetType("System.String");
            dcAcMastIdDr.AllowDBNull = true;
            dt.Columns.Add(dcAcMastIdDr);

            DataColumn dcCcMastId = new DataColumn();
            dcCcMastId.ColumnName = "CcMastId";
            dcCcMastId.DataType = System.Type.GetType("System.String");
            dcCcMastId.AllowDBNull = true;
            dt.Columns.Add(dcCcMastId);

            DataColumn dcCrVoMastId = new DataColumn();
            dcCrVoMastId.ColumnName = "CrVoMastId";
            dcCrVoMastId.DataType = System.Type.GetType("System.String");
            dcCrVoMastId.AllowDBNull = true;
            dt.Columns.Add(dcCrVoMastId);

            DataColumn dcDrVoMastId = new DataColumn();
            dcDrVoMastId.ColumnName = "DrVoMastId";
            dcDrVoMastId.DataType = System.Type.GetType("System.String");
            dcDrVoMastId.AllowDBNull = true;
            dt.Columns.Add(dcDrVoMastId);

            DataColumn dcAmount = new DataColumn();
            dcAmount.ColumnName = "Amount";
            dcAmount.DataType = System.Type.GetType("System.Int32");
            dcAmount.AllowDBNull = false;
            dt.Columns.Add(dcAmount);

            DataColumn dcNetAmount = new DataColumn();
            dcNetAmount.ColumnName = "NetAmount";
            dcNetAmount.DataType = System.Type.GetType("System.Int32");
            dcNetAmount.AllowDBNull = false;
            dt.Columns.Add(dcNetAmount);

            DataColumn dcLocIdDR = new DataColumn();
            dcLocIdDR.ColumnName = "LocIdDR";
            dcLocIdDR.DataType = System.Type.GetType("System.String");
            dcLocIdDR.AllowDBNull = true;
            dt.Columns.Add(dcLocIdDR);

            DataColumn dcLocIdCR = new DataColumn();
            dcLocIdCR.ColumnName = "LocIdCR";
            dcLocIdCR.DataType = System.Type.GetType("System.String");
            dcLocIdCR.AllowDBNull = true;
            dt.Columns.Add(dcLocIdCR);

            // As in CCTrack, the key name differs from the column name CCBillExtraId only in case,
            // and the case-insensitive lookup resolves it to that column.
            DataColumn[] key = new DataColumn[1];
            key[0] = dt.Columns["CCBillExtraID"];
            dt.PrimaryKey = key;


            return dt;
        }
        #endregion

        #region ccBillCharges
        /// <summary>
        /// Builds the table registered as BcUtilisationCharge, the name under which it is found in
        /// the DataSet. Every column except the key either has a default or accepts DBNull. As a
        /// result, BcUtilisationChargeId is the only value a caller must set before Rows.Add.
        /// </summary>
        private DataTable getCCChargeTable()
        {
            DataTable dt = new DataTable("BcUtilisationCharge");

            DataColumn dcbcUtilisationChargeId = new DataColumn();
            dcbcUtilisationChargeId.ColumnName = "BcUtilisationChargeId";
            dcbcUtilisationChargeId.DataType = System.Type.GetType("System.String");
            dcbcUtilisationChargeId.AllowDBNull = false;
            dt.Columns.Add(dcbcUtilisationChargeId);

            DataColumn dcR = new DataColumn();
            dcR.ColumnName = "R";
            dcR.DataType = System.Type.GetType("System.Int32");
            dcR.AllowDBNull = false;
            dcR.DefaultValue = 0;
            dt.Columns.Add(dcR);

            DataColumn dcT = new DataColumn();
            dcT.ColumnName = "T";
            dcT.DataType = System.Type.GetType("System.Int32");
            dcT.AllowDBNull = false;
            dcT.DefaultValue = 0;
            dt.Columns.Add(dcT);

            DataColumn dcSlNo = new DataColumn();
            dcSlNo.ColumnName = "SlNo";
            dcSlNo.DataType = System.Type.GetType("System.Int32");
            dcSlNo.AllowDBNull = false;
            dcSlNo.DefaultValue = 0;
            dt.Columns.Add(dcSlNo);

            DataColumn dcLocId = new DataColumn();
            dcLocId.ColumnName = "LocID";
            dcLocId.DataType = System.Type.GetType("System.String");
            dcLocId.AllowDBNull = false;
            // LocID and PhID both default to Settings.locationInfo.locationID, and EDt to
            // Settings.userInfo.today. These values are read once, when this method runs, and
            // stored in the column. A table built earlier keeps those values even if Settings
            // changes afterwards.
            dcLocId.DefaultValue = Settings.locationInfo.locationID;
            dt.Columns.Add(dcLocId);

            DataColumn dcEDt = new DataColumn();
            dcEDt.ColumnName = "EDt";
            dcEDt.DataType = System.Type.GetType("System.DateTime");
            dcEDt.AllowDBNull = false;
            dcEDt.DefaultValue = Settings.userInfo.today;
            dt.Columns.Add(dcEDt);

            DataColumn dcPhID = new DataColumn();
            dcPhID.ColumnName = "PhID";
            dcPhID.DataType = System.Type.GetType("System.String");
            dcPhID.AllowDBNull = false;
            dcPhID.DefaultValue = Settings.locationInfo.locationID;
            dt.Columns.Add(dcPhID);

            DataColumn dcTNo = new DataColumn();
            dcTNo.ColumnName = "TNo";
            dcTNo.DataType = System.Type.GetType("System.String");
            dcTNo.AllowDBNull = false;
            dcTNo.DefaultValue = string.Empty;
            dt.Columns.Add(dcTNo);

            DataColumn dcBillMastId = new DataColumn();
            dcBillMastId.ColumnName = "BillMastId";
            dcBillMastId.DataType = System.Type.GetType("System.String");
            dcBillMastId.AllowDBNull = true;
            dt.Columns.Add(dcBillMastId);

            DataColumn dcBcChargeMastID = new DataColumn();
            dcBcChargeMastID.ColumnName = "BcChargeMastID";
            dcBcChargeMastID.DataType = System.Type.GetType("System.String");
            dcBcChargeMastID.AllowDBNull = true;
            dt.Columns.Add(dcBcChargeMastID);

            DataColumn dcamount = new DataColumn();
            dcamount.ColumnName = "Amount";
            dcamount.DataType = System.Type.GetType("System.Decimal");
            dcamount.AllowDBNull = false;
            // The integer 0 is converted to a Decimal zero when stored as the default, so new rows
            // start Amount at 0 rather than DBNull.
            dcamount.DefaultValue = 0;
            dt.Columns.Add(dcamount);

            DataColumn dcAcMastID = new DataColumn();
            dcAcMastID.ColumnName = "AcMastID";
            dcAcMastID.DataType = System.Type.GetType("System.String");
            dcAcMastID.AllowDBNull = true;
            dt.Columns.Add(dcAcMastID);

            DataColumn dcAcHeadId = new DataColumn();
            dcAcHeadId.ColumnName = "AcHeadId";
            dcAcHeadId.DataType = System.Type.GetType("System.String");
            dcAcHeadId.AllowDBNull = true;
            dt.Columns.Add(dcAcHeadId);

            DataColumn dcAcSubId = new DataColumn();
            dcAcSubId.ColumnName = "AcSubId";
            dcAcSubId.DataType = System.Type.GetType("System.String");
            dcAcSubId.AllowDBNull = true;
            dt.Columns.Add(dcAcSubId);

            DataColumn dcBcMastId = new DataColumn();
            dcBcMastId.ColumnName = "BcMastId";
            dcBcMastId.DataType = System.Type.GetType("System.String");
            dcBcMastId.AllowDBNull = true;
            dt.Columns.Add(dcBcMastId);

            DataColumn dcVoMastId = new DataColumn();
            dcVoMastId.ColumnName = "VoMastId";
            dcVoMastId.DataType = System.Type.GetType("System.String");
            dcVoMastId.AllowDBNull = true;
            dt.Columns.Add(dcVoMastId);

            // BcUtilisationChargeId is made the primary key, so ids must be unique; a duplicate
            // added through Rows.Add throws ConstraintException.
            DataColumn[] key = new DataColumn[1];
            key[0] = dt.Columns["BcUtilisationChargeId"];
            dt.PrimaryKey = key;

            return dt;

        }

        #endregion

        /// <summary>
        /// Adds the four tables in a fixed order: CCClBillAdd, CCTrack, CCBillExtra, then
        /// BcUtilisationCharge. No relations are created between them, so the order only sets their
        /// positions in the Tables collection. Tables.Add throws DuplicateNameException if the set
        /// already holds one of these names, for example when this method runs twice on the same
        /// VoucherMidDS; any tables added before the failing one stay in the set.
        /// </summary>
        public void addCcTranTables(VoucherMidDS voucherMidDS)
        {
            voucherMidDS.Tables.Add(getCCClBillAddTable());
            voucherMidDS.Tables.Add(getCCTrackTable());
            voucherMidDS.Tables.Add(getCCBillExtraTable());
            voucherMidDS.Tables.Add(getCCChargeTable());
        }
    }
}
