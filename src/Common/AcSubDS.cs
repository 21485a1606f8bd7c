namespace Common
{
    /// The name of the AcSub view (the live accounts with their head and customer)
    /// and of its columns, as the SQL names them.
    public class AcSubDS
    {
        public const string AcSubTable = "AcSub";

        public class AcSubTableColumns
        {
            public const string AcMastId = "AcMastId";
            public const string Account = "Account";
            public const string AcPfix = "AcPfix";
            public const string MemberNo = "MemberNo";
            public const string Name = "Name";
            public const string PartyNo = "PartyNo";
            public const string R = "R";
            public const string T = "T";
        }
    }
}
