namespace Common
{
    /// The forms that exempt a party from TDS (TDSDocM.FormType): the codes that
    /// TDSDocM.isFormReceived looks for (1, 2 and 80G's 3).
    public enum TDSFormEnum
    {
        Form16 = 1,
        Form16A = 2,
        Form24Q = 3
    }
}
