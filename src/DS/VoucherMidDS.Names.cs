/*
 * Gives VoucherMidDS string constants for the names of its tables and, in nested static classes,
 * the column names of those tables, so that data-access code can index Tables and rows by
 * constant. Several classes name the same column in spellings that differ only in case, such as
 * BillmastId, Billmastid and BillMastId. ADO.NET name lookups on a DataSet or DataTable fall back
 * to a case-insensitive match when no exact match exists, so these spellings reach the same column
 * wherever the table has only one column of that name.
 */
namespace Mid.DS
{
    /// The table and column names that DAL/VoucherMidDB.cs reads on VoucherMidDS: each holds
    /// the name that the schema uses.
    public partial class VoucherMidDS
    {
        /// <summary>
        /// Each value is used as a key of the DataSet's Tables collection, so it has to match a
        /// table that the schema adds to VoucherMidDS.
        /// </summary>
        public const string AcSubTable = "AcSub";
        public const string BillAddTable = "BillAdd";
        public const string BillExtraTable = "BillExtra";
        public const string BillMastTable = "BillMast";
        /// <summary>
        /// The constant's name and its value differ in case ("BillmastDet"); the value is what is
        /// looked up.
        /// </summary>
        public const string BillmastdetTable = "BillmastDet";
        public const string PmcDetTable = "PmcDet";
        public const string VoDepoDetTable = "VoDepoDet";
        public const string VomastTable = "VoMast";
        public const string VoucherTable = "Voucher";

        public static class BillAddTableColumns
        {
            public const string BillMastId = "BillMastId";
            public const string Name = "Name";
            /// <summary>
            /// R appears in most of these classes; the queries in VoucherDB and AccountDB treat R =
            /// 0 as a live row.
            /// </summary>
            public const string R = "R";
        }

        public static class BillExtraTableColumns
        {
            public const string Billmastid = "Billmastid";
            public const string R = "R";
            public const string T = "T";
        }

        /// <summary>
        /// This class and BillmastTableColumns below can coexist because C# names are
        /// case-sensitive. They share most names, but only this one has Pfix and Sfix.
        /// </summary>
        public static class BillMastTableColumns
        {
            public const string BillNo = "BillNo";
            public const string BillmastId = "BillmastId";
            public const string Dt = "Dt";
            /// <summary>
            /// Mid here and mid in BillmastTableColumns hold the same text apart from case.
            /// </summary>
            public const string Mid = "Mid";
            public const string Pfix = "Pfix";
            public const string R = "R";
            public const string Sfix = "Sfix";
            public const string T = "T";
            public const string TotDr = "TotDr";
            public const string VcNo = "VcNo";
            public const string VcTypeSubId = "VcTypeSubId";
            public const string VctypeId = "VctypeId";
        }

        /// <summary>
        /// Holds three spellings of the BillMast id (BillMastId, BillmastId, Billmastid) side by
        /// side, and also Mid and mid. Each resolves through the case-insensitive fallback
        /// described above.
        /// </summary>
        public static class BillmastTableColumns
        {
            public const string AcMastId = "AcMastId";
            public const string AcSubId = "AcSubId";
            public const string BillMastId = "BillMastId";
            public const string BillNo = "BillNo";
            public const string BillmastId = "BillmastId";
            public const string Billmastid = "Billmastid";
            public const string Dt = "Dt";
            public const string Mid = "Mid";
            public const string R = "R";
            public const string RefNo = "RefNo";
            public const string T = "T";
            public const string TNO = "TNO";
            public const string TotCr = "TotCr";
            public const string TotDr = "TotDr";
            public const string VcNo = "VcNo";
            public const string VcTypeSubId = "VcTypeSubId";
            public const string VctypeId = "VctypeId";
            public const string VoFormType = "VoFormType";
            public const string mid = "mid";
        }

        public static class BillmastdetTableColumns
        {
            public const string R = "R";
            public const string RefBillmastId = "RefBillmastId";
        }

        /// <summary>
        /// BrVoDet has no table-name constant above; VoucherDS adds its table through
        /// schema.brVoDet().
        /// </summary>
        public static class BrVodetTableColumns
        {
            public const string RefNo = "RefNo";
            public const string VomastId = "VomastId";
        }

        public static class VoDepoDetTableColumns
        {
            public const string BillMastId = "BillMastId";
            public const string DR = "DR";
            public const string R = "R";
            public const string VoDepoRefID = "VoDepoRefID";
        }

        /// <summary>
        /// VoTrTypeId and VotrtypeId are two casings of one column. VoucherVar lists the
        /// transaction-type values kept in it and in VoTrTypeSubID.
        /// </summary>
        public static class VomastTableColumns
        {
            public const string AcHeadId = "AcHeadId";
            public const string AcMastId = "AcMastId";
            public const string AcSubid = "AcSubid";
            public const string Amount = "Amount";
            public const string BillmastId = "BillmastId";
            /// <summary>
            /// The debit value of this column is the text "1" (VoucherVar.Dr).
            /// </summary>
            public const string DrCrType = "DrCrType";
            public const string ElementId = "ElementId";
            public const string LocId = "LocId";
            public const string R = "R";
            public const string SlNo = "SlNo";
            public const string T = "T";
            public const string VoTrTypeId = "VoTrTypeId";
            public const string VoTrTypeSubID = "VoTrTypeSubID";
            public const string VomastId = "VomastId";
            public const string VotrtypeId = "VotrtypeId";
        }

        /// <summary>
        /// VcTypeId and VctypeId differ only in case, as do BillmastId and Billmastid. This table
        /// spells AcSubId, while VomastTableColumns spells it AcSubid.
        /// </summary>
        public static class VoucherTableColumns
        {
            public const string AcHeadId = "AcHeadId";
            public const string AcMastId = "AcMastId";
            public const string AcSubId = "AcSubId";
            public const string BillmastId = "BillmastId";
            public const string Billmastid = "Billmastid";
            public const string CCMastID = "CCMastID";
            public const string Cr = "Cr";
            public const string Dr = "Dr";
            public const string Dt = "Dt";
            public const string LocId = "LocId";
            public const string R = "R";
            public const string T = "T";
            public const string VcTypeId = "VcTypeId";
            public const string VctypeId = "VctypeId";
            public const string VomastId = "VomastId";
            public const string ccTrId = "ccTrId";
        }
    }
}
