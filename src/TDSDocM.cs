/*
 * Handles TDS form receipts held in a typed dataset. insert and update check the first TDSDocM row
 * against the validation rules, and only when every rule passes do they hand the dataset to
 * Mid.DAL.TDSDocMDB for posting. delete sets the delete flag and posts without validating, and
 * postAnyWay writes through DataAccess.DataBase with no checks at all. The lookup methods each
 * create a fresh TDSDocMDB and pass their filters and dates straight through; isFormReceived first
 * builds its own filter from a party and the financial year of a date. The only state is
 * isValidated, which each insert or update overwrites.
 */
using System;

using System.Data;
using Common;
using BusinessRules;

namespace Mid
{
    public class TDSDocM
    {
        /// <summary>
        /// Result of the most recent insert or update on this instance; each of those calls
        /// overwrites it before returning it.
        /// </summary>
        bool isValidated;

        /// <summary>
        /// Returns false without touching the database when any validation rule fails. Otherwise it
        /// returns whatever TDSDocMDB.post reports for the Add entry, and errorData keeps the
        /// messages logged during validation.
        /// </summary>
        public bool insert(Mid.DS.TDSDocMDS tDSDocMDS,  ErrorData errorData)
        {
            setData(tDSDocMDS, EntryEnum.Add);
            isValidated = validate(tDSDocMDS, errorData, EntryEnum.Add);
            if (isValidated)
            {
                Mid.DAL.TDSDocMDB tDSDocMDB = new Mid.DAL.TDSDocMDB();
                isValidated = tDSDocMDB.post(tDSDocMDS, EntryEnum.Add);
            }
            return isValidated;
        }

        /// <summary>
        /// Validates in Edit mode and posts as an edit only when every rule passes. The return
        /// value is either the validation result or the post result.
        /// </summary>
        public bool update(Mid.DS.TDSDocMDS tDSDocMDS, ErrorData errorData)
        {
            setData(tDSDocMDS, EntryEnum.Add);
            isValidated = validate(tDSDocMDS, errorData, EntryEnum.Edit);
            if (isValidated)
            {
                Mid.DAL.TDSDocMDB tDSDocMDB = new Mid.DAL.TDSDocMDB();
                isValidated = tDSDocMDB.post(tDSDocMDS, EntryEnum.Edit);
            }
            return isValidated;
        }


        /// <summary>
        /// Skips validation: it flags TDSDocM rows for deletion by their TDSDocMId and posts in
        /// Delete mode. Any exception from either step becomes a false return, and nothing is
        /// written to errorData.
        /// </summary>
        public bool delete(Mid.DS.TDSDocMDS tDSDocMDS, ErrorData errorData)
        {
            try
            {
                BusinessRules.BusinessHelper.FillDeleteFlag(tDSDocMDS, "TDSDocM", "TDSDocMId");
                Mid.DAL.TDSDocMDB tDSDocMDB = new Mid.DAL.TDSDocMDB();
                return tDSDocMDB.post(tDSDocMDS, EntryEnum.Delete);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the dataset for the given entry straight through DataAccess.DataBase, without
        /// setData or validate. Any exception becomes false with no error detail.
        /// </summary>
        public bool postAnyWay(Mid.DS.TDSDocMDS tDSDocMDS, EntryEnum entry)
        {
            try
            {
                DataAccess.DataBase myDataBase = new DataAccess.DataBase();
                myDataBase.postanyway(tDSDocMDS, entry);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void setData(Mid.DS.TDSDocMDS tDSDocMDS, EntryEnum entry)
        {

        }

        /// <summary>
        /// Reads only the first TDSDocM row, so the table must hold at least one row. Each failed
        /// rule logs a message into errorData and ANDs the helper's result into myvalidated. Later
        /// rules therefore still run, several messages can collect, and the final flag is returned.
        /// </summary>
        private bool validate(Mid.DS.TDSDocMDS tDSDocMDS, ErrorData errorData, EntryEnum entry)
        {
            bool myvalidated = true;


            System.Data.DataRow myDataRow = tDSDocMDS.Tables["TDSDocM"].Rows[0];
            //CheckingFinancialStartDate
            string fysdt = Utility.CleanDate(myDataRow["FYSdt"].ToString());
            // The stored FYSdt must itself be a financial-year start. After cleaning, it is
            // compared with the start of the year it falls in, and any other date fails this rule.
            string cleanfinstdt = Utility.CleanDate(Utility.getFinancialStartDt(fysdt));
            if (!fysdt.Equals(cleanfinstdt))
            {
                myvalidated &= BusinessRules.BusinessHelper.logerror(string.Empty, "Received for the period(Fin.Year) Start date is not valid,Verify ", errorData);
            }

            //Checking Valid Financial startdt
            string formreceiveddt = myDataRow["Dt"].ToString();
            // Now takes the financial start of the form's own date Dt. An FYSdt earlier than that
            // start means the entry is filed against a past year and is refused.
            cleanfinstdt = Utility.CleanDate(Utility.getFinancialStartDt(formreceiveddt));
            if (DateTime.Parse(fysdt) < DateTime.Parse(cleanfinstdt))
            {
                myvalidated &= BusinessRules.BusinessHelper.logerror(string.Empty, "Previous financial period entry is restricted,Verify ", errorData);
            }

            //Checking Partymast TDS Property
            Share.PartyMast myPartyMast = new Share.PartyMast();
            // Party TDS properties come from PartyMast by PartyMastId, and the first row of the
            // first table is used, so the party must exist. A missing or empty PAN fails every
            // form type.
            System.Data.DataSet myPartyDS = myPartyMast.getPartyTDSProperty(myDataRow["PartyMastId"].ToString());
            DataRow rowparty = myPartyDS.Tables[0].Rows[0];

            if (rowparty.IsNull("PanNo") || rowparty["PanNO"].ToString() == string.Empty)
            {
                myvalidated &= BusinessRules.BusinessHelper.logerror(string.Empty, "PAN NO. IS not found for this customer, So without PAN Form 15H/15G/80G Receive is restriceted", errorData);
            }

            // For 15H an age is needed: the rule fails when the party has no birth date and its
            // age on the opening date is 0.
            if (int.Parse(myDataRow["FormType"].ToString()) == (int)FormType.IT_15H)
            {
                int agebyopdt = myPartyMast.getAgeOnOpDt(myDataRow["PartyMastid"].ToString());
                if (rowparty.IsNull("BirthDt") && agebyopdt == 0)
                {
                    myvalidated &= BusinessRules.BusinessHelper.logerror(string.Empty, "Form NO.15H Applicable only for Senior Citizen,In this Customer Master Date of birth not mentioned, So without DOB Form 15H Receive is restriceted", errorData);
                }
                // The senior-citizen age check runs only if no earlier rule has failed, so an
                // invalid date or a missing PAN hides any age message.
                if (myvalidated)
                {
                    ConfigMast myConfigMast = new ConfigMast();
                    // The minimum age is read from configuration, and 0 is treated as not
                    // configured.
                    int minSCAge = (int)myConfigMast.getConfigNByID("#CM401");
                    if (minSCAge == 0)
                    {
                        myvalidated &= BusinessRules.BusinessHelper.logerror(string.Empty, "Senior Citizen Age Limit not configured,Form No.15H Only for senior citizen,Verify configuaration", errorData);
                    }
                    else
                    {
                        // Age comes from the birth date when there is one, and falls back to the
                        // party row's AgeOnOpDt when that gives 0. With a minimum of 60, no birth
                        // date and AgeOnOpDt 58, custage is 58 and the form is rejected.
                        int custage = 0;
                        if (!rowparty.IsNull("BirthDt"))
                        {
                            custage = BusinessHelper.calcAge(rowparty["BirthDt"]);
                        }
                        if (custage == 0)
                        {
                            custage = int.Parse(rowparty["AgeOnOpDt"].ToString());
                        }
                        if (custage < minSCAge)
                        {
                            myvalidated &= BusinessRules.BusinessHelper.logerror(string.Empty, "Form No.15H Only for Senior Citizen,This Customer Age is not fullfilling Senior Citizen Age Limit", errorData);
                        }
                    }
                }
            }
            else if (int.Parse(myDataRow["FormType"].ToString()) == (int)FormType.IT_80G)
            {
                // 80G passes only when the party's OrgTypeId is exactly #INSTITUTIONS. Other form
                // types get no extra rule.
                if (rowparty["OrgTypeId"].ToString() != "#INSTITUTIONS")
                {
                    myvalidated &= BusinessRules.BusinessHelper.logerror(string.Empty, "80G Applicable only for INSTITUTION,Verify Customer Master organisation type", errorData);
                }

            }

            return myvalidated;
        }


        /// <summary>
        /// Fills the passed dataset in place with the record for tDSDocMId rather than returning a
        /// new one.
        /// </summary>
        public void fillByID(Mid.DS.TDSDocMDS tDSDocMDS, string tDSDocMId)
        {
            Mid.DAL.TDSDocMDB tDSDocMDB = new Mid.DAL.TDSDocMDB();
            tDSDocMDB.fillByID(tDSDocMDS, tDSDocMId);
        }
        public DataSet getTDSDocMList(string filterstring)
        {
            Mid.DAL.TDSDocMDB tDSDocMDB = new Mid.DAL.TDSDocMDB();
            return tDSDocMDB.getTDSDocMList(filterstring);
        }
        public DataSet getentityproperty(string tDSDocMId)
        {
            Mid.DAL.TDSDocMDB tDSDocMDB = new Mid.DAL.TDSDocMDB();
            return tDSDocMDB.getentityproperty(tDSDocMId);
        }

        /// <summary>
        /// When no party id is given, it is looked up from the account id. The filter matches forms
        /// of type 1 or 2 recorded for exactly the financial year containing dt, or an 80G form
        /// from any year. TDSDocMDB decides from that filter whether a form exists.
        /// </summary>
        public bool isFormReceived(string partymastid,string acmastid,string dt)
        {

            if (partymastid == null || partymastid == string.Empty)
            {
                SubAccount account = new SubAccount();
                partymastid = account.getPartyMastID(acmastid);

            }

            string FyStartDt = Utility.getFinancialStartDt(dt);
            string FyEndDt = Utility.getFinancialEndDt(dt);

            // Single quotes in the party id are doubled so the value stays inside its quoted
            // literal.
            string filterstring = "TDSDocM.Partymastid ='" + (partymastid ?? string.Empty).Replace("'", "''") + "' and ( " +
                        "(TDSDocM.FYSdt ='" + Utility.CleanDate(FyStartDt) + "' and TDSDocM.FYEdt ='" + Utility.CleanDate(FyEndDt) + "' AND TDSDocM.FormType IN(1,2)) " +
                        " OR (TDSDocM.FormType = " + (int)FormType.IT_80G + ") )";
            Mid.DAL.TDSDocMDB tDSDocMDB = new Mid.DAL.TDSDocMDB();
            return tDSDocMDB.isFormReceived(filterstring);

        }


        public DataSet getTDSFormReceivedList(string filterExpr)
        {
            Mid.DAL.TDSDocMDB tDSDocMDB = new Mid.DAL.TDSDocMDB();
            return tDSDocMDB.getTDSFormReceivedList(filterExpr);
        }

        public DataSet getTDSFormComparisonList(string filterExpr,string compareFilterExpr)
        {
            Mid.DAL.TDSDocMDB tDSDocMDB = new Mid.DAL.TDSDocMDB();
            return tDSDocMDB.getTDSFormComparisonList(filterExpr, compareFilterExpr);
        }

        //ITR
        public DataSet getITBasicDetails(string filtercondistring, int formtype, string fdt, string tdt, string yrstartdt, string yrenddt, string prvYrstartdt)
        {
            // Every argument passes through unchanged. Only this basic-details query also takes
            // the previous year's start date.
            Mid.DAL.TDSDocMDB tDSDocMDB = new Mid.DAL.TDSDocMDB();
            return tDSDocMDB.getITBasicDetails(filtercondistring, formtype, fdt, tdt, yrstartdt, yrenddt, prvYrstartdt);
        }

        public DataSet getITIncomeDetails(string filtercondistring, int formtype, string fdt, string tdt, string yrstartdt, string yrenddt)
        {
            Mid.DAL.TDSDocMDB tDSDocMDB = new Mid.DAL.TDSDocMDB();
            return tDSDocMDB.getITIncomeDetails(filtercondistring, formtype, fdt, tdt, yrstartdt, yrenddt);
        }
 
    }
}
