/*
 * Closes a location's business day: update optionally runs a validation chain and then posts the
 * day end through DayEndDB. The other public validate methods are separate checks a caller can
 * run. Each builds a filter string from the location and date bounds, escaping quoted values
 * through escapeLiteral. It hands that string to a business or data-layer method that counts or
 * lists pending records, and fails when any are found. The class keeps no state between calls.
 */
using System;
using System.Data;
using Mid.DAL;
using BusinessRules;
using Common;
using DataAccess;

namespace Mid
{
    /// <summary>
    /// Summary description for DayEnd.
    /// </summary>
    public class DayEnd
    {
        //this is public mthod which should be called by any front end
        //form.
        //_validated is an open door. if it is set to false then this
        //class will perform3 the necessary validations
        //here strLocID is the passed to the method which specifies not
        //the login place but place whose day is to be book ended
        public bool update(string strLocID, string paraDayEndDt, string strChkSumID, bool isValidated, string strActiveLocId, string bookBeginDT)
        {
            bool dayEndSucceesfull = true;
            if (!isValidated)
            {
                dayEndSucceesfull = validate(strLocID, paraDayEndDt, strActiveLocId, bookBeginDT);
            }

            // Posting runs only after validation passed or was skipped by the caller. The result
            // is then DayEndDB.post's return value, so false can come from either stage.
            if (dayEndSucceesfull)
            {
                DayEndDB dayEndDB = new DayEndDB();
                dayEndSucceesfull = dayEndDB.post(strLocID, paraDayEndDt, strChkSumID);
            }

            return dayEndSucceesfull;
        }

        /// <summary>
        /// Runs trial balance, then pending authentication, then bills, each only while all earlier
        /// checks passed, so the first failure stops the chain. strAppLocID is the active location,
        /// used to pick which book-begin date applies.
        /// </summary>
        private bool validate(string strLocId, string paraDayEndDt, string strAppLocID, string bookBeginDT)
        {
            bool isAllValidationPassed = true;

            isAllValidationPassed = validateTrialBalance(strLocId, paraDayEndDt);

            if (isAllValidationPassed)
                isAllValidationPassed = validateAuthonticationPending(strLocId, paraDayEndDt, strAppLocID, bookBeginDT);

            //1) TrialBalance Match
            //2) Ac Authentication Pending for the DayEnd
            //3) Pending Bills for the DayEnd
            if (isAllValidationPassed)
                isAllValidationPassed = validateBillS(strLocId, paraDayEndDt);

            return isAllValidationPassed;
        }

        /// <summary>
        /// Passes when the Amount column of the first table of the all-accounts trial balance sums
        /// to zero. A null data set, an empty table, or all-null amounts also pass. For example,
        /// amounts 500 and -500 sum to 0 and pass, while 500 and -499.50 leave 0.50 and fail.
        /// </summary>
        public bool validateTrialBalance(string strLocID, string paraDayEndDt)
        {
            bool isTrialBalanceMatched = true;

            FinalAc finalAc = new FinalAc();
            string condi = "1=1";
            DataSet getTrialBal = finalAc.getTrialBal(paraDayEndDt, strLocID, "#ALL", "1=1", condi);
            if (getTrialBal != null)
            {
                decimal balance = 0;
                if (getTrialBal.Tables[0].Rows.Count != 0)
                {
                    object objSum = getTrialBal.Tables[0].Compute("Sum(Amount)", "1=1");
                    balance = objSum == System.DBNull.Value ? 0 : decimal.Parse(objSum.ToString());
                }

                if (balance != 0)
                {
                    isTrialBalanceMatched = false;
                }
            }

            return isTrialBalanceMatched;
        }

        /// <summary>
        /// Counts authentication entries for the location dated from the book-begin date through
        /// the day end date, and fails on any count above zero. For the active location the
        /// caller's bookBeginDT is used. Otherwise the location's own book-begin date is looked up
        /// through Loc and cleaned with Utility.CleanDate.
        /// </summary>
        public bool validateAuthonticationPending(string strLocID,
                                              string paraDayEndDt, string strActiveLocId, string bookBeginDT)
        {
            bool isValidationPassed = true;
            AuthenticationLstDB authenticationDB = new AuthenticationLstDB();
            string condition = "LocId ='" + escapeLiteral(strLocID) + "'";
            // This is an exact, case-sensitive comparison, and strActiveLocId must not be null.
            if (strActiveLocId.Equals(strLocID))
            {
                condition = condition + " AND Dt >='" + escapeLiteral(bookBeginDT) + "'";
            }
            else
            {
                Loc loc = new Loc();
                string bookbeginDate = Utility.CleanDate(loc.getBookBeginingDate(strLocID));

                condition = condition + " AND Dt >='" + escapeLiteral(bookbeginDate) + "'";
            }
            condition = condition + " AND Dt <='" + escapeLiteral(paraDayEndDt) + "'";

            int totAcMastAuthenPendingCount = authenticationDB.getTotAcAuthenMast(condition);
            if (totAcMastAuthenPendingCount > 0)
            {
                isValidationPassed = false;
            }

            return isValidationPassed;
        }

        /// <summary>
        /// Counts pending account-master authentications whose AcOpenDt lies between the cleaned
        /// security start date and the day end date. A null AcOpenDt satisfies both bounds, so
        /// records without an open date always count.
        /// </summary>
        public bool validateAcMastAuthonticationPending(string strLocID, string mastsecurityfromdt,
                                                                    string dayEndDt)
        {
            bool isValidationPassed = true;
            AuthenticationLstDB authenticationDB = new AuthenticationLstDB();
            string condition = "LocId ='" + escapeLiteral(strLocID) + "'" +
                                " AND (AcOpenDt IS NULL OR AcOpenDt >='" + escapeLiteral(Utility.CleanDate(mastsecurityfromdt)) + "')" +
                                " AND (AcOpenDt IS NULL OR AcOpenDt <='" + escapeLiteral(dayEndDt) + "')";
            int totAcMastAuthenPendingCount = authenticationDB.getTotAcAuthenAcMast(condition);
            if (totAcMastAuthenPendingCount > 0)
            {
                isValidationPassed = false;
            }

            return isValidationPassed;
        }

        /// <summary>
        /// Uses the same window as the account check, but on Dt and without the null-date
        /// allowance, and counts through getTotAcAuthenPartyMast.
        /// </summary>
        public bool validatePartyMastAuthonticationPending(string strLocID, string mastsecurityfromdt,
                                                                    string dayEndDt)
        {
            bool isValidationPassed = true;
            AuthenticationLstDB authenticationDB = new AuthenticationLstDB();
            string condition = "LocId ='" + escapeLiteral(strLocID) + "'" +
                                " AND Dt >='" + escapeLiteral(Utility.CleanDate(mastsecurityfromdt)) + "'" +
                                " AND Dt <='" + escapeLiteral(dayEndDt) + "'";

            int totAcMastAuthenPendingCount = authenticationDB.getTotAcAuthenPartyMast(condition);
            if (totAcMastAuthenPendingCount > 0)
            {
                isValidationPassed = false;
            }

            return isValidationPassed;
        }

        /// <summary>
        /// Fails while any photo or signature record of the location has a null or empty UCID.
        /// </summary>
        public bool validatePhotoSignAuthonticationPending(string strLocID)
        {
            bool isValidationPassed = true;
            string condition = "LocId ='" + escapeLiteral(strLocID) + "'" +
                                " AND (UCID IS NULL OR PhotoMast.UCID='')";

            AuthenticationLst authenticationLst = new AuthenticationLst();
            int photoCount = authenticationLst.getTotPhotoSignAuthPending(condition);

            if (photoCount > 0)
            {
                isValidationPassed = false;
            }

            return isValidationPassed;
        }

        public bool validateBillS(string strLocId, string paraDayEndDt)
        {
            bool isValidationPassed = true;

            return isValidationPassed;
        }

        //Validates Whether Any Pending Standing Instructions are Pending to be Executed
        public bool validatePendingStandingInstrucitons(string strLocId, string dayEndDate, string yrStartDt)
        {
            bool isValidationPassed = true;
            string condition = "StInstRefSum.LocId ='" + escapeLiteral(strLocId) + "'";

            StInstMast stInstMast = new StInstMast();
            // Only instructions with IsStop = 0 are listed, for the day end date and year start. A
            // null data set passes, and any returned row fails.
            DataSet sInstDataSet = stInstMast.getPendingSInstruList(condition, "StInstAll.IsStop = 0", dayEndDate, yrStartDt);
            if (sInstDataSet != null)
                if (sInstDataSet.Tables[0].Rows.Count > 0)
                    isValidationPassed = false;
            return isValidationPassed;
        }

        /// <summary>
        /// DateTime.Parse uses the current culture and throws FormatException on text it cannot
        /// read, so the day end string must already be a parseable date.
        /// </summary>
        public bool validateDateBelongsToFinPeriod(string strLocID, string paraDayEndDate)
        {
            BusinessHelper busiHelper = new BusinessHelper();
            DateTime endDate = DateTime.Parse(paraDayEndDate);
            return busiHelper.validateDateInFinYear(strLocID, endDate);
        }

        /// <summary>
        /// Fails when the pending branch-reconciliation list holds any row whose ProcessType is
        /// '#NEW'.
        /// </summary>
        public bool validatePendingNewBranchReconcilationTrans()
        {
            bool isValidationPassed = true;

            BReconcilTran bReconcilTran = new BReconcilTran();
            DataSet dsetbReconciliationList = bReconcilTran.getBReconcilationPendingList();
            DataRow[] drows = dsetbReconciliationList.Tables[0].Select("ProcessType = '#NEW'");
            if (drows.Length > 0)
            {
                isValidationPassed = false;
            }

            return isValidationPassed;
        }

        /// <summary>
        /// Uses the same location and book-begin-to-day-end window as
        /// validateAuthonticationPending. It then narrows to BillMast rows with R = 0 and T = -1
        /// and fails when VoucherMid counts any.
        /// </summary>
        public bool validatePostPending(string strLocID, string paraDayEndDt, string strActiveLocID, string bookBeginDT)
        {
            bool isValidationPassed = true;
            string condition = "LocId ='" + escapeLiteral(strLocID) + "'";
            if (strActiveLocID.Equals(strLocID))
            {
                condition = condition + " AND Dt >='" + escapeLiteral(bookBeginDT) + "'";
            }
            else
            {
                Loc loc = new Loc();
                string bookbeginDate = Utility.CleanDate(loc.getBookBeginingDate(strLocID));

                condition = condition + " AND Dt >='" + escapeLiteral(bookbeginDate) + "'";
            }
            condition = condition + " AND Dt <='" + escapeLiteral(paraDayEndDt) + "'";
            condition = condition + " AND Billmast.R = 0 And Billmast.T = -1";

            VoucherMid voucherMid = new VoucherMid();
            int totVouchers = voucherMid.getTotVouchers(condition);
            if (totVouchers > 0)
            {
                isValidationPassed = false;
            }

            return isValidationPassed;
        }

        /// <summary>
        /// Matches the day end date exactly rather than a range, and fails while any cashier
        /// verification for that location and day is pending.
        /// </summary>
        public bool validateCashierVerification(string strLocID, string paraDayEndDt)
        {
            bool isValidationPassed = true;

            string condition = "CashierVerify.LocId ='" + escapeLiteral(strLocID) + "'" +
                                " AND CashierVerify.Dt ='" + escapeLiteral(paraDayEndDt) + "'";

            BusinessRules.AuthenticationLst autLst = new AuthenticationLst();

            int totCasherVerifyCount = autLst.getTotPendingCashierVerify(condition);
            if (totCasherVerifyCount > 0)
            {
                isValidationPassed = false;
            }

            return isValidationPassed;
        }

        /// <summary>
        /// Doubles each single quote so a value fits inside the quoted literals of the filter
        /// strings; for example, L'01 becomes L''01. A null is returned as is and adds nothing when
        /// concatenated.
        /// </summary>
        private static string escapeLiteral(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
