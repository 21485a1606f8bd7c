namespace Common.Model
{
    /// The properties of a sub account (a row of AcMast) that a voucher line checks.
    public class SubAc
    {
        public string account;
        public string acParentId;
        public string acParentName;
        public string acActId;
        public string acSubParentId;
        public string acSubBaseId;
        public string acopendt;
        public string locID;
        public string secID;
        public string ucId;
        public int isClosed;
        public int activeType;
        public int t;
    }
}
