/*
 * Saves a sub-account held in a SubAccountDS. insert, update and insertupdateEntryMode first call
 * setData to derive columns on the AcMast, AcmastK, AcOp and AcExtra rows, then call validate to
 * run every business check, and post to MidSubAcDB only if validate passes. delete and postAnyWay
 * skip both steps and turn any exception into false. validate reuses getSubAcMastList and
 * validatePledgeSalary from the other parts of this partial class. Table and column names differ
 * in case between lookups (AcMast/Acmast, PartyMastId/PartymastId); DataSet and DataRow name
 * lookups ignore case when the name is unique.
 */
using System;
using System.Data;
using BusinessRules;
using Common;
using Mid.DAL;

namespace Mid
{
    public partial class MidSubAc
    {
        /// <summary>
        /// Holds the result of the most recent insert or update on this instance; each call
        /// overwrites it.
        /// </summary>
        private bool isValidated;

        #region SubAc Post Functions
        public bool insert(SubAccountDS subAccountDS, ErrorData errorData)
        {
            // setData must run before validate. On insert it derives noEntryType, and validate
            // reads that value to decide whether Vcno and Account are checked.
            setData(subAccountDS, EntryEnum.Insert);
            isValidated = validate(subAccountDS, errorData, EntryEnum.Insert);
            if (isValidated)
            {
                MidSubAcDB midSubAcDB = new MidSubAcDB();
                // isValidated now holds the post result, so a true return means validation and
                // posting both succeeded.
                isValidated = midSubAcDB.post(subAccountDS, EntryEnum.Insert);
            }
            return isValidated;
        }
        /// <summary>
        /// Follows the same flow as insert and update, but the caller picks the entry mode and
        /// billTypeSecurity is passed through to postEntryMode.
        /// </summary>
        public bool insertupdateEntryMode(SubAccountDS subAccountDS, ErrorData errorData, EntryEnum entry, int billTypeSecurity)
        {
            setData(subAccountDS, entry);
            isValidated = validate(subAccountDS, errorData, entry);
            if (isValidated)
            {
                MidSubAcDB midSubAcDB = new MidSubAcDB();
                isValidated = midSubAcDB.postEntryMode(subAccountDS, entry, billTypeSecurity);
            }
            return isValidated;
        }
        public bool insertupdateEntryMode(SubAccountDS subAccountDS, ErrorData errorData, EntryEnum entry)
        {
            // Uses 1 as the default billTypeSecurity.
            return insertupdateEntryMode(subAccountDS, errorData, entry, 1);
        }
        public bool update(SubAccountDS subAccountDS, ErrorData errorData)
        {
            setData(subAccountDS, EntryEnum.Update);
            isValidated = validate(subAccountDS, errorData, EntryEnum.Update);
            if (isValidated)
            {
                MidSubAcDB midSubAcDB = new MidSubAcDB();
                isValidated = midSubAcDB.post(subAccountDS, EntryEnum.Update);
            }
            return isValidated;
        }
        public bool delete(SubAccountDS subAccountDS, ErrorData errorData)
        {
            try
            {
                // Neither setData nor validate runs here. Any exception from flagging or posting
                // is swallowed and reported only as false, and nothing is written to errorData.
                BusinessHelper.FillDeleteFlag(subAccountDS, "AcMast", "AcMastId");
                MidSubAcDB midSubAcDB = new MidSubAcDB();
                return midSubAcDB.post(subAccountDS, EntryEnum.Delete);
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Posts through DataAccess.DataBase.postanyway without deriving fields or validating. True
        /// only means no exception was thrown.
        /// </summary>
        public bool postAnyWay(SubAccountDS subAccountDS, EntryEnum entry)
        {
            try
            {
                DataAccess.DataBase dataBase = new DataAccess.DataBase();
                dataBase.postanyway(subAccountDS, entry);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Changes the first row of AcMast, AcmastK, AcOp and AcExtra in place. Each of those
        /// tables must hold at least one row, or Rows[0] throws IndexOutOfRangeException.
        /// </summary>
        private void setData(SubAccountDS subAccountDS, EntryEnum entry)
        {
            BusinessRules.Account account = new BusinessRules.Account();
            DataRow acMastRow = subAccountDS.Tables["AcMast"].Rows[0];
            // Type is always set to 3, overriding whatever the caller put there.
            acMastRow["Type"] = 3;

            if (entry == EntryEnum.Insert)
            {
                // NomastId and noEntryType are derived only on insert; an update keeps the values
                // already in the row. AcOpenDt must parse as a date here, so an empty date makes
                // DateTime.Parse throw before validate runs.
                string nomastId = account.getNomastid(acMastRow["AcParentId"].ToString(), acMastRow["LocId"].ToString(), acMastRow["SecId"].ToString());
                acMastRow["NomastId"] = nomastId;
                DateTime openDate = DateTime.Parse(acMastRow["AcOpenDt"].ToString());
                BusinessRules.Nomast nomast = new BusinessRules.Nomast();
                Common.Model.Number number = nomast.getNoConfig(nomastId, openDate);
                acMastRow["noEntryType"] = number.noEntryType;
            }

            // The parent's flags are copied on every save, so an update also picks up any change
            // to the parent's properties.
            Common.Model.Account acProperties = account.getAcProperties(acMastRow["AcParentId"].ToString());
            acMastRow["BalSheet"] = acProperties.balsheet;
            acMastRow["HasSubAc"] = acProperties.hassubac;
            acMastRow["LinkSub"] = acProperties.linksub;
            acMastRow["Inveffect"] = acProperties.inveffect;

            subAccountDS.Tables["AcmastK"].Rows[0]["Lang"] = Settings.generalSetting.lang;

            // Shared party fields are updated only when PartyMastId holds a non-DBNull value.
            if (acMastRow["PartyMastId"] != null && acMastRow["PartyMastId"] != DBNull.Value)
            {
                BusinessRules.Party party = new BusinessRules.Party();
                party.updatePartySharedFieldList(subAccountDS, acMastRow["PartymastId"].ToString());
            }

            DataRow acOpRow = subAccountDS.Tables["AcOp"].Rows[0];
            // Builds a signed opening amount, with credit positive and debit negative, and DBNull
            // counting as 0. OpCr 500 gives OpAmt 500; OpCr null with OpDr 200 gives -200. If both
            // are positive, credit wins and the debit is dropped.
            decimal opCr = acOpRow["OpCr"] == DBNull.Value ? 0m : decimal.Parse(acOpRow["Opcr"].ToString());
            decimal opDr = acOpRow["OpDr"] == DBNull.Value ? 0m : decimal.Parse(acOpRow["OpDr"].ToString());
            if (opCr > 0)
                acOpRow["OpAmt"] = opCr;
            else
                acOpRow["OpAmt"] = opDr * -1;

            Loan.LoanMast loanMast = new Loan.LoanMast();
            loanMast.setDataToPledgeSalary(subAccountDS);

            DataRow acExtraRow = subAccountDS.Tables["AcExtra"].Rows[0];
            // An empty CollectorSubId clears both collector columns to DBNull, so the collector
            // account is dropped whenever its sub-account is missing.
            if (acExtraRow.IsNull("CollectorSubId") || acExtraRow["CollectorSubId"].ToString() == string.Empty)
            {
                acExtraRow["CollectorAcId"] = DBNull.Value;
                acExtraRow["CollectorSubId"] = DBNull.Value;
            }
            // An empty DpAcMastId becomes DBNull together with DpAcParentId. validate's
            // connected-account checks test IsNull, so this step turns an empty string into "no
            // connected account".
            if (acExtraRow.IsNull("DpAcMastId") || acExtraRow["DpAcMastId"].ToString() == string.Empty)
            {
                acExtraRow["DpAcMastId"] = DBNull.Value;
                acExtraRow["DpAcParentId"] = DBNull.Value;
            }
        }

        /// <summary>
        /// Runs every check with no early return. Each failure is logged through
        /// BusinessHelper.logerror, and its return value is ANDed into isValid, so one call reports
        /// every problem it finds.
        /// </summary>
        private bool validate(SubAccountDS subAccountDS, ErrorData errorData, EntryEnum entry)
        {
            bool isValid = true;
            DataRow acMastRow = subAccountDS.Tables["Acmast"].Rows[0];

            // #CMSAC1 is logged when AcOpenDt is empty; a DBNull value also yields an empty
            // string.
            if (acMastRow["AcOpenDt"].ToString() == string.Empty || acMastRow["AcOpenDt"].ToString() == null)
            {
                isValid &= BusinessHelper.logerror("#CMSAC1", errorData);
            }

            SubAccount subAccount = new SubAccount();
            string partyError = string.Empty;
            // When isValidParty rejects the party, it fills partyError with the message that gets
            // logged.
            if (!subAccount.isValidParty(acMastRow["PartymastId"].ToString(), acMastRow, entry, ref partyError))
            {
                isValid &= BusinessHelper.logerror(string.Empty, partyError, errorData);
            }

            if (acMastRow["Name"].ToString() == string.Empty)
            {
                isValid &= BusinessHelper.logerror("#CMSAC2", errorData);
            }

            // When NoEntryType is "1", Vcno must be present and must not be "0".
            if (acMastRow["NoEntryType"].ToString() == "1")
            {
                if (acMastRow["Vcno"] == null || acMastRow.IsNull("Vcno") || acMastRow["Vcno"].ToString() == "0")
                {
                    isValid &= BusinessHelper.logerror("#CMSUBACCOUNTNOBLANK", errorData);
                }
            }

            // When NoEntryType is "1", the Account must not already belong to a different AcmastId
            // under the same parent. Finding this row's own id is accepted, which lets an update
            // keep its number.
            if (acMastRow["NoEntryType"].ToString() == "1")
            {
                string existingAcmastId = subAccount.getByAccount(acMastRow["Account"].ToString(), acMastRow["acparentid"].ToString());
                if (existingAcmastId != null && existingAcmastId != string.Empty)
                {
                    if (existingAcmastId != acMastRow["AcmastId"].ToString())
                    {
                        isValid &= BusinessHelper.logerror("#CMAC2", errorData);
                    }
                }
            }

            // On insert only: when isFromCenter is "1", LocId must differ from PhId, compared by
            // value through object.Equals.
            if (entry == EntryEnum.Insert)
            {
                if (acMastRow["isFromCenter"].ToString() == "1")
                {
                    if (acMastRow["LocId"].Equals(acMastRow["PhId"]))
                    {
                        isValid &= BusinessHelper.logerror(string.Empty, "Get from Other Center is Selected,But Location not changed,Verify", errorData);
                    }
                }
            }

            DataRow acExtraRow = subAccountDS.Tables["AcExtra"].Rows[0];
            // The connected account must belong to the same party as this account.
            if (!acExtraRow.IsNull("DpAcmastId"))
            {
                BusinessRules.Party party = new BusinessRules.Party();
                string dpPartyMastId = party.getPartyMastIDbyAcmastID(acExtraRow["DpAcMastId"].ToString());
                if (!acMastRow["PartymastId"].ToString().Equals(dpPartyMastId))
                {
                    isValid &= BusinessHelper.logerror(string.Empty, "Connected A/c Customer ID. And This Master Customer ID.Shoule be equal,Verify", errorData);
                }
            }

            if (!acExtraRow.IsNull("DpAcMastId"))
            {
                BusinessRules.Account account = new BusinessRules.Account();
                // The duplicate check below applies only when getAcSuperIDByID returns
                // #ACMASLOANSASSET for the connected account's parent.
                if (account.getAcSuperIDByID(acExtraRow["DpAcParentId"].ToString()) == "#ACMASLOANSASSET")
                {
                    // Finds open sub-accounts under the same parent that already use this
                    // connected account. sqlValue doubles any single quotes in the ids before they
                    // are quoted into the filter.
                    string condiString = "AcParentId ='" + sqlValue(acMastRow["AcParentId"].ToString()) +
                                         "' AND IsClosed = 0 AND Dpacmastid ='" + sqlValue(acExtraRow["DpAcmastId"].ToString()) + "'";
                    DataSet connectedDs = getSubAcMastList(condiString, "Vcno");
                    if (connectedDs != null && connectedDs.Tables[0].Rows.Count != 0)
                    {
                        // On insert, any match counts as a duplicate. On update, matches with this
                        // row's own AcmastId are ignored and the first other match is reported,
                        // then the loop stops. For example, updating A with matches A and B logs
                        // one error naming B's Account.
                        if (entry == EntryEnum.Insert)
                        {
                            if (connectedDs.Tables[0].Rows.Count > 0)
                            {
                                isValid &= BusinessHelper.logerror(string.Empty, "Entered Connected A/c already assinged to A/c No." + connectedDs.Tables[0].Rows[0]["Account"].ToString() + " ,So Duplication is not allowed", errorData);
                            }
                        }
                        else
                        {
                            foreach (DataRow connectedRow in connectedDs.Tables[0].Rows)
                            {
                                if (!connectedRow["AcmastId"].Equals(acMastRow["AcmastId"]))
                                {
                                    isValid &= BusinessHelper.logerror(string.Empty, "Entered Connected A/c already assinged to A/c No." + connectedRow["Account"].ToString() + " ,So Duplication is not allowed", errorData);
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // Runs last. As a side effect it removes empty pledge rows from the table, even when
            // earlier checks have already failed.
            isValid &= validatePledgeSalary(subAccountDS.Tables["PledgeSalary"], acMastRow, errorData);
            return isValid;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside '...' in a filter string; null
        /// stays null.
        /// </summary>
        private static string sqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
