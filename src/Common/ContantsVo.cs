namespace Common
{
    /// Column names of the voucher tables.
    public class ContantsVo
    {
        public const string VOTRTYPEID = "VoTrTypeId";
    }
}
