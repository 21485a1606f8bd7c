namespace Common
{
    /// How the due date of an instruction moves (DueDtType): 1 carries it day by day until the
    /// month end, 5 keeps it fixed.
    public enum DueDtType
    {
        MonthEnd = 1,
        DueDateFixed = 5
    }
}
