namespace Common
{
    /// Whom an instruction is for (StInstMast.IsUserLevel): 0 accounts, 1 users (reminders).
    public enum SInstBasedOn
    {
        Users = 1
    }
}
