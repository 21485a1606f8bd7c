namespace Common
{
    /// The unit of a standing instruction's interval (IntwlPrdType); any other value means years.
    public enum StInstRecurType
    {
        Month = 1,
        Days = 2
    }
}
