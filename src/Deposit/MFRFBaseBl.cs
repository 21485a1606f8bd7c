namespace Deposit
{
    /// Member family relief fund deposits: a fixed instalment every period.
    public class MFRFBaseBl
    {
        /// The instalments fallen due by the date and not paid.
        public decimal getMFRFDueAmount(string acParentId, string acSubId, string locId, string acOpenDt, decimal instAmt, int instPrd, int instPrdType, string tillDate, int amountType)
        {
            return DepositMast.instalmentsDue(acParentId, acSubId, acOpenDt, instAmt, instPrd, instPrdType, tillDate);
        }
    }
}
