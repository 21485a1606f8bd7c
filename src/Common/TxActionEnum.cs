namespace Common
{
    /// What was done with a standing instruction (StiRefExe.StiActiontype), as the to-do codes.
    public enum TxActionEnum
    {
        OKDriven = 0,
        Forward = 1,
        DisCard = 2
    }
}
