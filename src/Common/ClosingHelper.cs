namespace Common
{
    /// Names of the tables of an account-closing entry (Mid.DS.AcCloseMastDS).
    public class ClosingHelper
    {
        public const string BillMastTable = "BillMast";
        public const string VoMastTable = "VoMast";
    }
}
