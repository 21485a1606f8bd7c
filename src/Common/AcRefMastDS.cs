namespace Common
{
    /// The name of the AcRefMast table (the references of a voucher line)
    /// and of its columns, as the SQL names them.
    public class AcRefMastDS
    {
        public class AcRefMastTableColumns
        {
            public const string RefNo = "RefNo";
        }
    }
}
