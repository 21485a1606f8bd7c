namespace Common
{
    /// The name of the AcMast table (the accounts)
    /// and of its columns, as the SQL names them.
    public class AcMastDS
    {
        public const string AcMastTable = "AcMast";

        public class AcMastTableColumns
        {
            public const string AcMastID = "AcMastID";
            public const string Billmastid = "Billmastid";
            public const string Edt = "Edt";
            public const string IsClosed = "IsClosed";
        }
    }
}
