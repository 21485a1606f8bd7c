namespace Common.Model
{
    /// A number from a numbering series: the number as shown (no) and its parts.
    public class Number
    {
        public string no;
        public int noEntryType;
        public string pPfix;
        public string sPfix;
        public int vcNo;
    }
}
