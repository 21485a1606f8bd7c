namespace Common
{
    /// What was done with a reminder (SInstToDoAct, stored in StiRefExe.StiActiontype); an empty
    /// action is Begin.
    public enum ReminderExeActionType
    {
        Begin = 0,
        Transfer = 1,
        TransferBack = 2,
        TransferAction = 3,
        TransferActionBack = 4,
        TransferHere = 5
    }
}
