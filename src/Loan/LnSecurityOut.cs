using Loan.DAL;

namespace Loan
{
    /// The release of a loan's security (SecurityOut rows).
    public class LnSecurityOut
    {
        /// 1 where the loan's security has been released, else 0.
        public int isSecurityOut(string acSubId)
        {
            return ModuleDB.scalar(null, "SELECT SecurityOutId FROM SecurityOut WHERE AcMastId = @p0 AND R = 0 AND IsSecuirtyOut = 1", acSubId) == null ? 0 : 1;
        }

        /// 1 where the loan's security has gone out by auction, else 0.
        public int isSecurityOutByAuction(string acSubId)
        {
            return ModuleDB.scalar(null, "SELECT SecurityOutId FROM SecurityOut WHERE AcMastId = @p0 AND R = 0 AND IsSecuirtyOut = 1 AND IsAuction = 1", acSubId) == null ? 0 : 1;
        }
    }
}
