/*
 * Gives table names of the database as string constants, with nested classes holding the column
 * names of BillMast and VoMast, so queries and DataSet lookups spell each name one way.
 */
namespace Common
{
    /// Table names of the database and, in the nested classes, their column names.
    public class DataBaseDefn
    {
        public const string BillMast = "BillMast";
        public const string BillExtra = "BillExtra";
        public const string Narration = "Narration";
        public const string Voucher = "Voucher";
        public const string VoMast = "VoMast";
        public const string LogMast = "LogMast";
        public const string StInstTr = "StInstTr";
        /// <summary>
        /// The constant's name and its value differ in case: StIRefExe holds the table name
        /// StiRefExe.
        /// </summary>
        public const string StIRefExe = "StiRefExe";
        public const string DigiTran = "DigiTran";

        /// <summary>
        /// Only the key of BillMast is named here.
        /// </summary>
        public class BillMast_Fld
        {
            public const string BillMastID = "BillMastId";
        }

        /// <summary>
        /// Column names of VoMast, the voucher's account lines, including its amount, balance and
        /// debit/credit type columns.
        /// </summary>
        public class VoMast_Fld
        {
            public const string VoMastID = "VoMastId";
            public const string AcParentID = "AcParentId";
            public const string AcMastID = "AcMastId";
            public const string AcHeadID = "AcHeadId";
            public const string AcSubID = "AcSubId";
            public const string VoTrTypeID = "VoTrTypeId";
            public const string VoTrTypeSubID = "VoTrTypeSubId";
            public const string ElementID = "ElementId";
            public const string DRCRType = "DrCrType";
            public const string Amount = "Amount";
            public const string AcSubBal = "AcSubBal";
            public const string Dt = "Dt";
            public const string Remark = "Remark";
            public const string LocID = "LocId";
        }
    }
}
