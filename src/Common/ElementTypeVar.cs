namespace Common
{
    /// Elements of a voucher line (ElementId).
    public class ElementTypeVar
    {
        public const string Principle = "#PRINCIPLE";
        public const string InterestNormal = "#INT-NORMAL";
    }
}
