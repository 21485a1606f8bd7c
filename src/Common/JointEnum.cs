namespace Common
{
    /// How a row is linked to its master: an independent row is the first (SlNo 1) of its own.
    public enum JointEnum
    {
        INDEPEND = 1
    }
}
