namespace Common
{
    /// The name of the VoucherBillType table (the sub-types of the vouchers, BillMast.VcTypeSubId,
    /// with how they are entered and paid) and of its columns, as the SQL names them.
    public class VoucherBillType
    {
        public const string VoucherBillTypeTable = "VoucherBillType";

        public class VoucherBillTypeTableColumns
        {
            public const string VoucherbilltypeId = "VoucherbilltypeId";
            public const string Name = "Name";
            public const string AskPayMode = "AskPayMode";
            public const string IsEnbPmode = "IsEnbPmode";
        }
    }
}
