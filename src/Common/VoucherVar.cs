namespace Common
{
    /// Transaction types of a voucher line and the column names of Voucher.
    public class VoucherVar
    {
        /// VoMast.VoTrTypeId
        public const string NormalDeposit = "#DPDEPOSIT";
        public const string InvDeposit = "#INVDEPOSIT";
        public const string GeneralReceipt = "#GENRECEIPT";
        public const string GeneralPayment = "#GENPAYMENT";

        /// VoMast.VoTrTypeSubId
        public const string NormalDr = "#NORMALDR";
        public const string GenRr = "#GENRR";

        /// VoMast.DrCrType of a debit, as text.
        public const string Dr = "1";

        public const string Pt = "Pt";
        public const string PtAccount = "PtAccount";
        public const string PtDrCr = "PtDrCr";
        public const string PtPrefix = "PtPrefix";
        public const string PtSubAc = "PtSubAc";
        public const string PrefixId = "PrefixId";
        public const string Prefixid = PrefixId;
    }
}
