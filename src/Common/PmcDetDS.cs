namespace Common
{
    /// The name of the PmcDet table (the collections an agent has taken, not yet posted) and of
    /// its columns, as the SQL names them.
    public class PmcDetDS
    {
        public const string PmcDetTable = "PmcDet";

        public class PmcDetTableColumns
        {
            public const string AcmastId = "AcmastId";
            public const string acheadid = "acheadid";
            public const string AcSubId = "AcSubId";
            public const string BillMastId = "BillMastId";
        }
    }
}
