/*
 * Builds the schema of the DigiTran table and attaches it to a voucher DataSet. Each call to
 * digiTran creates a new, empty DataTable whose string columns all carry a MaxLength cap and whose
 * primary key is the string DigiTranID. addDigiTranTablesToVoucherDS adds one such fresh table to
 * the caller's VoucherMidDS.
 */
using System;
using System.Data;
using Common;

namespace Mid.DS
{
    /// <summary>
    /// Contains methods to add DigiTran Tables to the MiddleLayer DataSets 
    /// </summary>
    public class DigiTranTables
    {

        #region DigiTran Table
        /// <summary>
        /// This method is public, so callers can also get a detached DigiTran table from it. Of its
        /// 21 columns, seven accept DBNull and only ExtCode has a default. The other thirteen must
        /// be set before Rows.Add, including SlNo, R and T, which have no 0 default here unlike the
        /// CC tables.
        /// </summary>
        public DataTable digiTran()
        {
            DataTable dt = new DataTable("DigiTran");

            DataColumn dcDigitranId = new DataColumn("DigiTranID");
            dcDigitranId.DataType = System.Type.GetType("System.String");
            dcDigitranId.AllowDBNull = false;
            // MaxLength is enforced when a value is stored: a string longer than 40 characters is
            // rejected with an exception rather than truncated.
            dcDigitranId.MaxLength = 40;
            dt.Columns.Add(dcDigitranId);

            DataColumn dcPartyMastId = new DataColumn("PartyMastId");
            dcPartyMastId.DataType = System.Type.GetType("System.String");
            dcPartyMastId.AllowDBNull = false;
            dcPartyMastId.MaxLength = 40;
            dt.Columns.Add(dcPartyMastId);

            DataColumn dcOSId = new DataColumn("OSId");
            dcOSId.DataType = System.Type.GetType("System.String");
            dcOSId.AllowDBNull = false;
            dcOSId.MaxLength = 40;
            dt.Columns.Add(dcOSId);

            DataColumn dcOSAccNo = new DataColumn("OSAccountNo");
            dcOSAccNo.DataType = System.Type.GetType("System.String");
            dcOSAccNo.AllowDBNull = true;
            dcOSAccNo.MaxLength = 40;
            dt.Columns.Add(dcOSAccNo);

            DataColumn dcSubscriptionId = new DataColumn("SubscriptionId");
            dcSubscriptionId.DataType = System.Type.GetType("System.String");
            dcSubscriptionId.AllowDBNull = false;
            dcSubscriptionId.MaxLength = 40;
            dt.Columns.Add(dcSubscriptionId);

            // Amount is Decimal here, so fractional amounts are held exactly.
            DataColumn dcAmount = new DataColumn("Amount");
            dcAmount.DataType = System.Type.GetType("System.Decimal");
            dcAmount.AllowDBNull = false;
            dt.Columns.Add(dcAmount);

            DataColumn dcDt = new DataColumn("Dt");
            dcDt.DataType = System.Type.GetType("System.DateTime");
            dcDt.AllowDBNull = false;
            dt.Columns.Add(dcDt);

            // Status is an Int16 that may stay DBNull, which is distinct from any stored number
            // such as 0.
            DataColumn dcStatus = new DataColumn("Status");
            dcStatus.DataType = System.Type.GetType("System.Int16");
            dcStatus.AllowDBNull = true;
            dt.Columns.Add(dcStatus);

            DataColumn dcErrorCode = new DataColumn("ErrorCode");
            dcErrorCode.DataType = System.Type.GetType("System.String");
            dcErrorCode.AllowDBNull = true;
            // ErrorCode and OpRef allow up to 500 characters, VTxId and AcSubId 50, and every
            // other capped string 40.
            dcErrorCode.MaxLength = 500;
            dt.Columns.Add(dcErrorCode);

            DataColumn dcOpRef = new DataColumn("OpRef");
            dcOpRef.DataType = System.Type.GetType("System.String");
            dcOpRef.AllowDBNull = true;
            dcOpRef.MaxLength = 500;
            dt.Columns.Add(dcOpRef);

            DataColumn dcRechargeTime = new DataColumn("RechargeTime");
            dcRechargeTime.DataType = System.Type.GetType("System.DateTime");
            dcRechargeTime.AllowDBNull = true;
            dt.Columns.Add(dcRechargeTime);

            DataColumn dcVTxId = new DataColumn("VTxId");
            dcVTxId.DataType = System.Type.GetType("System.String");
            dcVTxId.AllowDBNull = true;
            dcVTxId.MaxLength = 50;
            dt.Columns.Add(dcVTxId);

            DataColumn dcAcSubId = new DataColumn("AcSubId");
            dcAcSubId.DataType = System.Type.GetType("System.String");
            dcAcSubId.AllowDBNull = false;
            dcAcSubId.MaxLength = 50;
            dt.Columns.Add(dcAcSubId);

            DataColumn dcBillMastId = new DataColumn("BillMastId");
            dcBillMastId.DataType = System.Type.GetType("System.String");
            dcBillMastId.AllowDBNull = false;
            dcBillMastId.MaxLength = 40;
            dt.Columns.Add(dcBillMastId);

            DataColumn dcRevBillMastId = new DataColumn("RevBillMastId");
            dcRevBillMastId.DataType = System.Type.GetType("System.String");
            dcRevBillMastId.AllowDBNull = true;
            dcRevBillMastId.MaxLength = 40;
            dt.Columns.Add(dcRevBillMastId);

            DataColumn dcLocId = new DataColumn("LocId");
            dcLocId.DataType = System.Type.GetType("System.String");
            dcLocId.AllowDBNull = false;
            dcLocId.MaxLength = 40;
            dt.Columns.Add(dcLocId);

            DataColumn dcPhId = new DataColumn("PhID");
            dcPhId.DataType = System.Type.GetType("System.String");
            dcPhId.AllowDBNull = false;
            dcPhId.MaxLength = 40;
            dt.Columns.Add(dcPhId);

            DataColumn dcSlNo = new DataColumn("SlNo");
            dcSlNo.DataType = System.Type.GetType("System.Int32");
            dcSlNo.AllowDBNull = false;
            dt.Columns.Add(dcSlNo);

            // R and T are Int16 here with no default, so each row must set them, and only values
            // from -32768 to 32767 fit.
            DataColumn dcR = new DataColumn("R");
            dcR.DataType = System.Type.GetType("System.Int16");
            dcR.AllowDBNull = false;
            dt.Columns.Add(dcR);

            DataColumn dcT = new DataColumn("T");
            dcT.DataType = System.Type.GetType("System.Int16");
            dcT.AllowDBNull = false;
            dt.Columns.Add(dcT);

            DataColumn dcExtCode = new DataColumn("ExtCode");
            dcExtCode.DataType = System.Type.GetType("System.String");
            dcExtCode.AllowDBNull = false;
            dcExtCode.MaxLength = 40;
            // string.Empty keeps ExtCode non-null when a row omits it.
            dcExtCode.DefaultValue = string.Empty;
            dt.Columns.Add(dcExtCode);

            // DigiTranID must be unique; adding a row with an id already present throws
            // ConstraintException.
            DataColumn[] key = new DataColumn[1];
            key[0] = dt.Columns["DigiTranID"];
            dt.PrimaryKey = key;


            return dt;
        }
        #endregion

        /// <summary>
        /// This method add the DigiTran Transaction tables to MiddleLayer
        /// </summary>
        /// <param name="voucherMidDS"></param>
        public void addDigiTranTablesToVoucherDS(VoucherMidDS voucherMidDS)
        {
            // The table is newly built on each call; calling this twice on the same set throws
            // DuplicateNameException because the name DigiTran is already taken.
            voucherMidDS.Tables.Add(digiTran());
        }
    }
}
