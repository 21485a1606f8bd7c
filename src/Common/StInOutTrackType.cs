namespace Common
{
    /// The StiIn / StiOut flags of a reference track row: a reference comes in with StiIn 1 and
    /// goes out with StiOut 1, so SUM(StiIn - StiOut) is what is still open.
    public enum StInOutTrackType
    {
        Out = 0,
        In = 1
    }
}
