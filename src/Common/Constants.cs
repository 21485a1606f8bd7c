namespace Common
{
    /// Column and table names, codes and configuration ids shared by the voucher checks.
    public class Constants
    {
        public const string VOMAST = "VoMast";
        public const string VOMASTID = "VoMastId";
        public const string VOTRTYPEID = "VoTrTypeId";
        public const string ACMASTID = "AcMastId";
        public const string ACHEADID = "AcHeadId";
        public const string ACSUBID = "AcSubId";

        /// Super ids of the account groups.
        public const string ACMASSHARECAPITAL = "#ACMASSHARECAPITAL";
        public const string ACMASDEPOSITLIABILITIES = "#ACMASDEPOSITLIABILITIES";
        public const string ACMASLOANSASSET = "#ACMASLOANSASSET";

        /// Voucher types (BillMast.VcTypeId): #1 is the cash receipt, #2 the cash payment.
        public const string CREDITVOUCHER = "#1";
        public const string DEBITVOUCHER = "#2";

        /// Print prefixes of a voucher line (Voucher.PrefixId).
        public const string _BY = "#BY";
        public const string _TO = "#TO";

        /// GST on the works (rent) element.
        public const string _GSTW = "#GSTW";

        /// Error code: the balance of an account being closed does not come to zero.
        public const string ERR_CM326 = "#CM326";

        /// Configuration ids of the cash limits.
        public const string _CM639 = "#CM639";
        public const string _CM787 = "#CM787";
        public const string _CM788 = "#CM788";
        public const string _CM789 = "#CM789";
        public const string _CM809 = "#CM809";
        public const string _CM841 = "#CM841";
        public const string _CM849 = "#CM849";
    }
}
