namespace Common
{
    /// The name of the AcExtra table (the extra attributes of an account)
    /// and of its columns, as the SQL names them.
    public class AcExtraDS
    {
        public const string AcExtraTable = "AcExtra";

        public class AcExtraTableColumns
        {
            public const string AcExtraID = "AcExtraID";
            public const string ActiveType = "ActiveType";
            public const string BillmastId = "BillmastId";
            public const string Billmastid = "Billmastid";
            public const string Edt = "Edt";
        }
    }
}
