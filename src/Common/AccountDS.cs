namespace Common
{
    /// The name of the Account view (the ledger accounts)
    /// and of its columns, as the SQL names them.
    public class AccountDS
    {
        public class AccountTableColumns
        {
            public const string AcMastId = "AcMastId";
            public const string Account = "Account";
            public const string Accountk = "Accountk";
        }
    }
}
