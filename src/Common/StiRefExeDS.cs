namespace Common
{
    /// The name of the StiRefExe table (the executions of a standing instruction's reference)
    /// and of its columns, as the SQL names them.
    public class StiRefExeDS
    {
        public const string StiRefExeTable = "StiRefExe";

        public class StiRefExeTableColumns
        {
            public const string Billmastid = "Billmastid";
        }
    }
}
