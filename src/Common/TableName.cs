/*
 * Holds the name of each voucher table as a constant, so every lookup by name in the voucher
 * DataSets shares one spelling.
 */
namespace Common
{
    /// Names of the tables in the voucher DataSets.
    public class TableName
    {
        public const string BillMastTable = "BillMast";
        public const string BillExtraTable = "BillExtra";
        public const string VoMastTable = "VoMast";
        public const string VoucherTable = "Voucher";
        public const string VoTDSDetTable = "VoTDSDet";
        public const string VoAssetDetTable = "VoAssetDet";
    }
}
