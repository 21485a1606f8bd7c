namespace Common
{
    /// The operational period of an instruction (StInstMast.SInstPrdType).
    public enum StInstPrdTypeInstMast
    {
        OneTime = 1
    }
}
