using Common;

namespace BusinessRules
{
    /// What waits for authentication or verification before a day can end.
    public class AuthenticationLst
    {
        /// Photos and signatures (PhotoMast) of the condition, which names the pending ones.
        public int getTotPhotoSignAuthPending(string condiString)
        {
            return AuthenticationLstDB.count("PhotoMast", condiString);
        }

        /// Cash entries (CashierVerify) of the condition that the cashier has not yet verified.
        public int getTotPendingCashierVerify(string condiString)
        {
            return AuthenticationLstDB.countPending("CashierVerify", condiString);
        }
    }
}
