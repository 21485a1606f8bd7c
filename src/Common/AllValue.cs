namespace Common
{
    /// The code that stands for every location or section.
    public class AllValue
    {
        public const string Code = "#ALL";
    }
}
