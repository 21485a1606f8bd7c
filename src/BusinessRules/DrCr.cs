namespace BusinessRules
{
    /// The side of a voucher master (VoMast.DrCrType): 1 a debit, 2 a credit.
    public enum DrCr
    {
        Dr = 1,
        Cr = 2
    }
}
