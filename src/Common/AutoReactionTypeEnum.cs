namespace Common
{
    /// Transaction categories of a standing instruction (SInstTrType) that follow a deposit's
    /// schedule: 2 credits an RD instalment on the credit account's schedule, 7 pays interest
    /// on the debit account's schedule.
    public enum AutoReactionTypeEnum
    {
        CreditInt = 2,
        RecrrPy = 7
    }
}
