namespace Common.Model
{
    /// The properties of a ledger account (a row of Account).
    public class Account
    {
        public string acmastid;
        public string account;
        public string acactid;
        public string acsuperid;
        public string npaLnCode;
        public int balsheet;
        public int hassubac;
        public int linksub;
        public int inveffect;
    }
}
