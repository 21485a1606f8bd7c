namespace Common
{
    /// Income-tax forms a customer hands in (TDSDocM.FormType, TDSFormType.IntCode): 1 and 2 are
    /// the yearly 15G/15H declarations, 3 the 80G form.
    public enum FormType
    {
        IT_15H = 2,
        IT_80G = 3
    }
}
