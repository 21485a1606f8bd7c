namespace Deposit
{
    /// Thrift deposits: a fixed instalment every period.
    public class TDBaseBl
    {
        /// The instalments fallen due by the date and not paid.
        public decimal getTDDueAmount(string acParentId, string acSubId, string locId, string acOpenDt, decimal instAmt, int instPrd, int instPrdType, string tillDate, int amountType)
        {
            return DepositMast.instalmentsDue(acParentId, acSubId, acOpenDt, instAmt, instPrd, instPrdType, tillDate);
        }
    }
}
