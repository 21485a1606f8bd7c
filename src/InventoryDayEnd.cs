/*
 * Runs the day-end post for a location and the checks around it. update posts through
 * InventoryDayEndDB after a validate step that always passes. validatePostPending and
 * validateCashierVerification count pending bills and pending cashier verifications through other
 * modules, and return false when any remain. Each value placed in a filter string has its single
 * quotes doubled first.
 */
using System;
using DataAccess;
using Inventory;
using BusinessRules;
using Mid.DS;
using Mid.DAL;
using SmUtils;
using Common;

namespace Mid
{
    public class InventoryDayEnd
    {  
        
        #region  "update"
        public bool update(string strLocID, string paraDayEndDt)
        {
            bool isValidated =true;
            isValidated = validate(strLocID, paraDayEndDt);
            if (isValidated)
            {

                InventoryDayEndDB inventoryDayEndDB = new InventoryDayEndDB();
                isValidated = inventoryDayEndDB.post(strLocID, paraDayEndDt);
            }
            return(isValidated);
        }
        private bool validate(string strLocId, string paraDayEndDt)
        {
            bool isValidated = true;
            return(isValidated);
        }
        public bool validateBillS(string strLocId, string paraDayEndDt)
        {
            bool isValidated = true;

            return (isValidated);
        }
        /// <summary>
        /// Counts bills with R = 0 and T = -1 dated from the book beginning date up to the day-end
        /// date. For the active location the caller's bookBeginDT is used, and for any other
        /// location the date is read through Loc.
        /// </summary>
        public bool validatePostPending(string strLocID, string paraDayEndDt, string strActiveLocId, string bookBeginDT)
        {
            bool validated = true;
            string conditionStr = "LocId ='" + escapeQuote(strLocID) + "'";
            if (strActiveLocId.Equals(strLocID))
            {
                conditionStr = conditionStr + " AND Dt >='" + escapeQuote(bookBeginDT) + "'";
            }
            else
            {
                Loc loc = new Loc();
                string bBDt = Common.Utility.CleanDate(loc.getBookBeginingDate(strLocID));
                conditionStr = conditionStr + " AND Dt >='" + escapeQuote(bBDt) + "'";

            }
            conditionStr = conditionStr + " AND Dt <='" + escapeQuote(paraDayEndDt) + "'";
            conditionStr += " AND Billmast.R = 0 And Billmast.T = -1";
            VoucherMid voucherMid = new VoucherMid();
            int totPostPending = voucherMid.getTotVouchers(conditionStr);
            if (totPostPending > 0)
            {
                validated = false;
            }
            return (validated);
        }

        #endregion

        #region "Cashier Verification"
        /// <summary>
        /// Returns false when any cashier verification for that location on exactly the day-end
        /// date is still pending.
        /// </summary>
        public bool validateCashierVerification(string strLocID, string paraDayEndDt)
        {
            bool isValidated =true;

            string condiString = "CashierVerify.LocId ='" + escapeQuote(strLocID) + "'" + " AND CashierVerify.Dt ='" + escapeQuote(paraDayEndDt) +"'";
            AuthenticationLst auth = new AuthenticationLst();
            int totCashierVerify = auth.getTotPendingCashierVerify(condiString);
            if (totCashierVerify > 0)
            {
                isValidated = false;
            }

            return (isValidated);
        }

        #endregion

        /// <summary>
        /// Doubling single quotes keeps a value inside its quoted literal, so a'b becomes a''b. A
        /// null value is returned as null.
        /// </summary>
        private static string escapeQuote(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
