namespace Common
{
    /// Print prefixes of a voucher line (Voucher.PrefixId).
    public class PrefixVarV
    {
        public const string By = "#BY";
        public const string To = "#TO";
    }
}
