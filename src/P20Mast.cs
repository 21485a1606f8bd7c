/*
 * Business layer over P20MastDB. Insert and update fill numbering fields in setData, run validate,
 * and post only when it passes. Delete sets the delete flag and posts, and postAnyWay posts
 * straight through DataBase. Most other methods create a P20MastDB and hand their arguments on,
 * some after moving a date back a day or replacing "#ALL" with
 * Common.Settings.companyInfo.ActivePHID. The two loan-status methods pass a dataset from
 * P20MastDB to Loan.LnStatus, and one also to Loan.LnDcB. The only state is isValidated, which
 * each insert or update overwrites.
 */
using System;
using System.Data;

using Common;
using DataAccess;
using BusinessRules;
using SmUtils;
using Mid.DS;
using Mid.DAL;
namespace Mid
{
    public class P20Mast
    {
        /// <summary>
        /// Result of the latest insert or update; each of those calls overwrites it and returns it,
        /// while delete and postAnyWay leave it alone.
        /// </summary>
        bool isValidated;
        public bool insert(P20MastDS p20MastDS, ErrorData errorData)
        {
            // setData comes first so a new row carries NomastId and NoEntryType before validation
            // and posting.
            this.setData(p20MastDS, EntryEnum.Insert);
            this.isValidated = this.validate(p20MastDS, errorData, EntryEnum.Insert);
            if (this.isValidated)
            {
                P20MastDB p20MastDB = new P20MastDB();
                // The post result replaces the validation result, so insert returns true only when
                // both succeed.
                this.isValidated = p20MastDB.post(p20MastDS, EntryEnum.Insert);
            }
            return this.isValidated;
        }
        public bool update(P20MastDS p20MastDS, ErrorData errorData)
        {
            this.setData(p20MastDS, EntryEnum.Update);
            // Same order as insert; setData changes nothing for Update, so the row's numbering
            // fields are posted as they already are.
            this.isValidated = this.validate(p20MastDS, errorData, EntryEnum.Update);
            if (this.isValidated)
            {
                P20MastDB p20MastDB = new P20MastDB();
                this.isValidated = p20MastDB.post(p20MastDS, EntryEnum.Update);
            }
            return this.isValidated;
        }
        public bool delete(P20MastDS p20MastDS, ErrorData errorData)
        {
            try
            {
                // Rows of the P20Mast table are flagged for deletion by P20MastId before posting.
                // Any exception from flagging or posting is caught and returned as false, with
                // nothing written to errorData.
                BusinessHelper.FillDeleteFlag(p20MastDS, "P20Mast", "P20MastId");
                P20MastDB p20MastDB = new P20MastDB();
                return p20MastDB.post(p20MastDS, EntryEnum.Delete);
            }
            catch
            {
                return false;
            }
        }
        public bool postAnyWay(P20MastDS p20MastDS, EntryEnum entry)
        {
            try
            {
                // Posts with neither setData nor validate; any exception becomes false.
                DataBase dataBase = new DataBase();
                dataBase.postanyway(p20MastDS, entry);
                return true;
            }
            catch
            {
                return false;
            }
        }
        private void setData(P20MastDS p20MastDS, EntryEnum entry)
        {
            if (entry == EntryEnum.Insert)
            {
                // Only the first P20Mast row is numbered. With no rows this throws, and Dt must be
                // text that DateTime.Parse reads in the current culture.
                DataRow rowP20Mast = p20MastDS.Tables["P20Mast"].Rows[0];
                rowP20Mast["NomastId"] = "#NMT85";
                DateTime dtT_Dt = DateTime.Parse(rowP20Mast["Dt"].ToString());
                Nomast nomast = new Nomast();
                // The same configuration id that is stored on the row is looked up for the row's
                // date, and the entry type it returns is copied onto the row.
                Common.Model.Number number = nomast.getNoConfig("#NMT85", dtT_Dt);
                rowP20Mast["NoEntryType"] = number.noEntryType;
            }
        }
        private bool validate(P20MastDS p20MastDS, ErrorData errorData, EntryEnum entry)
        {
            bool validated = true;
            return validated;
        }
        public void fillByID(P20MastDS p20MastDS, string p20MastId)
        {
            P20MastDB p20MastDB = new P20MastDB();
            p20MastDB.fillByID(p20MastDS, p20MastId);
        }
        public DataSet getentityproperty(string p20MastId)
        {
            P20MastDB p20MastDB = new P20MastDB();
            return p20MastDB.getentityproperty(p20MastId);
        }

        public DataSet getP20MastListByCondi(string fdt, string tdt, string locID)
        {
            // Builds an exact-match filter on Fdt, Tdt and LocId. Dates go through
            // Utility.CleanDate, and a null locID becomes empty. Quotes are doubled, so A'B is
            // written as 'A''B'.
            string paraCondition = "Fdt ='" + Utility.CleanDate(fdt) + "'";
            paraCondition += " AND Tdt ='" + Utility.CleanDate(tdt) + "'";
            paraCondition += " AND LocId ='" + (locID ?? "").Replace("'", "''") + "'";

            P20MastDB p20MastDB = new P20MastDB();
            // The string overload runs the query with this filter.
            return this.getP20MastListByCondi(paraCondition);
        }
        public DataSet getP20MastListByCondi(String filterCondiString)
        {
            P20MastDB p20MastDB = new P20MastDB();
            return p20MastDB.getP20MastListByCondi(filterCondiString);
        }
        public DataSet getLastP20Mast(String tdate, String strLocID)
        {

            P20MastDB p20MastDB = new P20MastDB();

            // Moves tdate back one day and cleans it, so the lookup is made up to the day before
            // the date passed in.
            DateTime dt_Tdate = DateTime.Parse(tdate);
            dt_Tdate = dt_Tdate.AddDays(-1);
            tdate = Utility.CleanDate(dt_Tdate.ToString());

            return p20MastDB.getLastP20Mast(tdate, strLocID);
        }
        public string getLastP20MastId(string date, String strLocID)
        {
            P20MastDB p20MastDB = new P20MastDB();
            return p20MastDB.getLastP20MastId(date, strLocID);
        }
        public DataSet getRepP20Mast(String fromDt, String toDt, String locID)
        {
            CompanyDB companyDB = new CompanyDB();

            string activePHID = locID;
            // "#ALL" is swapped for the company's ActivePHID from settings; any other locID goes
            // to the report unchanged.
            if (activePHID == "#ALL")
            {
                activePHID = Common.Settings.companyInfo.ActivePHID;
            }
            P20MastDB p20MastDB = new P20MastDB();
            return p20MastDB.getRepP20Mast(fromDt, toDt, activePHID);
        }
        public DataSet getAcmastIdByDpInvP20Type(int intDpInvP20Type)
        {
            P20MastDB p20MastDB = new P20MastDB();
            return p20MastDB.getAcmastIdByDpInvP20Type(intDpInvP20Type);
        }
        //-------------------------------------------------
        public DataSet getLastP20Share(String tdate, string strLocID)
        {
            P20MastDB p20MastDB = new P20MastDB();
            // The same one-day shift as getLastP20Mast is made before the lookup.
            DateTime dt_Tdate = DateTime.Parse(tdate);
            dt_Tdate = dt_Tdate.AddDays(-1);
            tdate = Utility.CleanDate(dt_Tdate.ToString());
            return p20MastDB.getLastP20Share(tdate, strLocID);
        }
        public DataSet getP20ShareStatus(string strFromDt, string strToDt, string strLocID, String yrStartDt)
        {
            // The share, deposit and CBL balance status methods hand their dates, location and
            // yrStartDt to P20MastDB unchanged.
            P20MastDB p20MastDB = new P20MastDB();
            return p20MastDB.getP20ShareStatus(strFromDt, strToDt, strLocID, yrStartDt);

        }

        public DataSet getRepP20Share(String fromDt, String toDt, String locID)
        {
            P20MastDB p20MastDB = new P20MastDB();
            return p20MastDB.getRepP20Share(fromDt, toDt, locID);
        }
        //--------------------------------------------------
        public DataSet getP20DepositStatus(string strFromDt, string strToDt, string strLocID, String yrStartDt)
        {
            P20MastDB p20MastDB = new P20MastDB();
            return p20MastDB.getP20DepositStatus(strFromDt, strToDt, strLocID, yrStartDt);
        }
        public DataSet getRepP20Deposit(String fromDt, String toDt, String locID)
        {
            P20MastDB p20MastDB = new P20MastDB();
            return p20MastDB.getRepP20Deposit(fromDt, toDt, locID);
        }
        public DataSet getP20Deposit(String p20MastId)
        {
            P20MastDB p20MastDB = new P20MastDB();
            return p20MastDB.getP20Deposit(p20MastId);
        }
        //----------------------------------	
        public DataSet getP20CBLBalStatus(string strFromDt, string strToDt, string strLocID, String yrStartDt)
        {
            P20MastDB p20MastDB = new P20MastDB();
            return p20MastDB.getP20CBLBalStatus(strFromDt, strToDt, strLocID, yrStartDt);
        }
        public DataSet getP20CBLLoanStatus(string strToDt, string strLocID, String yrStartDt, string bookBeginDT)
        {
            // Interest is turned off and the status runs up to strToDt. Every other setting keeps
            // its default, so other charges are still processed and no slab or action columns are
            // requested.
            Loan.LnStatusConfig lnStatusCfg = new Loan.LnStatusConfig();
            lnStatusCfg.processInterest = false;

            lnStatusCfg.lnStatusUpToDate = strToDt;//for loan status

            P20MastDB p20MastDB = new P20MastDB();
            DataSet p20MastDS = p20MastDB.getP20CBLLoanStatus(strToDt, strLocID, yrStartDt);
            Loan.LnStatus lnStatus = new Loan.LnStatus();
            // The dataset passed to fillLoanStatus is the same object this method returns.
            lnStatus.fillLoanStatus(p20MastDS, lnStatusCfg, strLocID, bookBeginDT);
            return p20MastDS;
        }


        public DataSet getRepP20Cbl(String fdt, String tdt, String locID)
        {
            P20MastDB p20MastDB = new P20MastDB();
            return p20MastDB.getRepP20Cbl(fdt, tdt, locID);
        }

        //-------------------------------------------------
        public DataSet getP20LoanStatus(string strFromDt, string strToDt, string strLocID, String yrStartDt, String bookBeginDT)
        {
            P20MastDB p20MastDB = new P20MastDB();
            // Unlike the CBL method, this one reads balances for the range strFromDt to strToDt.
            DataSet p20MastDS = p20MastDB.getP20LoanBalStatus(strFromDt, strToDt, strLocID, yrStartDt);

            Loan.LnStatusConfig lnStatusCfg = new Loan.LnStatusConfig();

            //--for loan status
            lnStatusCfg.processInterest = true;
            // This field takes the day before the DCB period opens, so the period opens on
            // strFromDt itself, and strToDt is the status date.
            lnStatusCfg.lnDcbFromDate = Utility.CleanDate(DateTime.Parse(strFromDt).AddDays(-1).ToString());
            lnStatusCfg.lnStatusUpToDate = strToDt;
            lnStatusCfg.showLnODPeriodSlab = true;

            PrdSlabTr prdSlabTr = new PrdSlabTr();
            // Because showLnODPeriodSlab is on, the slab set is needed; it is whatever
            // getTopPrdSlabTrID returns for the #LNSTATUSPRD4 configuration as of strToDt.
            lnStatusCfg.prdSlabTrID = prdSlabTr.getTopPrdSlabTrID("#LNSTATUSPRD4", strToDt);

            Loan.LnStatus lnStatus = new Loan.LnStatus();
            // The loan status is filled first and the DCB figures second, both into the same
            // dataset that is then returned.
            lnStatus.fillLoanStatus(p20MastDS, lnStatusCfg, strLocID,bookBeginDT);

            //	for loan DCB
            Loan.LnDcB lnDcB = new Loan.LnDcB();
            // fillDCBStatus is given yrStartDt and strToDt, not strFromDt.
            lnDcB.fillDCBStatus(p20MastDS, yrStartDt, strToDt);
            //----END
            return p20MastDS;
        }
        public DataSet getP20LoanStatusNonSubTran(string strFromDt, string strToDt, string strLocID, String yrStartDt, String bookBeginDT)
        {
            P20MastDB p20MastDB = new P20MastDB();
            // Returns the balances as P20MastDB reads them, with neither loan status nor DCB
            // filled in.
            return p20MastDB.getP20NonSubAcTranLoanBalStatus(strFromDt, strToDt, strLocID, yrStartDt);
        }
        public DataSet getP20LoanShgSbList(String date, String locID, String yrStartDT)
        {
            P20MastDB p20MastDB = new P20MastDB();
            return p20MastDB.getP20LoanShgSbList(date, locID, yrStartDT);
        }
        public DataSet getP20LoanKccLimitList(String date, String locID, String yrStartDt)
        {
            P20MastDB p20MastDB = new P20MastDB();
            return p20MastDB.getP20LoanKccLimitList(date, locID, yrStartDt);
        }
        /// <summary>
        /// getRepP20Loan1 to getRepP20Loan10 each pass their arguments to the P20MastDB method of
        /// the same name.
        /// </summary>
        public DataSet getRepP20Loan1(String fdt, String tdt, String locID)
        {
            P20MastDB p20MastDB = new P20MastDB();
            return p20MastDB.getRepP20Loan1(fdt, tdt, locID);
        }
        public DataSet getRepP20Loan2(String fdt, String tdt, String locID)
        {
            P20MastDB p20MastDB = new P20MastDB();
            return p20MastDB.getRepP20Loan2(fdt, tdt, locID);
        }
        public DataSet getRepP20Loan3(String fdt, String tdt, String locID)
        {
            P20MastDB p20MastDB = new P20MastDB();
            return p20MastDB.getRepP20Loan3(fdt, tdt, locID);
        }
        public DataSet getRepP20Loan4(String fdt, String tdt, String locID)
        {
            P20MastDB p20MastDB = new P20MastDB();
            return p20MastDB.getRepP20Loan4(fdt, tdt, locID);
        }
        public DataSet getRepP20Loan5(String fdt, String tdt, String locID)
        {
            P20MastDB p20MastDB = new P20MastDB();
            return p20MastDB.getRepP20Loan5(fdt, tdt, locID);
        }
        public DataSet getRepP20Loan6(String fdt, String tdt, String locID)
        {
            P20MastDB p20MastDB = new P20MastDB();
            return p20MastDB.getRepP20Loan6(fdt, tdt, locID);
        }
        public DataSet getRepP20Loan7(String fdt, String tdt, String locID)
        {
            P20MastDB p20MastDB = new P20MastDB();
            return p20MastDB.getRepP20Loan7(fdt, tdt, locID);
        }
        public DataSet getRepP20Loan8(String fdt, String tdt, String locID)
        {
            P20MastDB p20MastDB = new P20MastDB();
            return p20MastDB.getRepP20Loan8(fdt, tdt, locID);
        }
        public DataSet getRepP20Loan9(String fdt, String tdt, String locID)
        {
            P20MastDB p20MastDB = new P20MastDB();
            return p20MastDB.getRepP20Loan9(fdt, tdt, locID);
        }
        public DataSet getRepP20Loan10(String fdt, String tdt, String locID)
        {
            P20MastDB p20MastDB = new P20MastDB();
            return p20MastDB.getRepP20Loan10(fdt, tdt, locID);
        }
        //-------------------------------------------------
        public DataSet getP20TradeStatus(string fromdt, string toDt, string locID)
        {
            // The trade status and trade report pass straight through to P20MastDB.
            P20MastDB p20MastDB = new P20MastDB();
            return p20MastDB.getP20TradeStatus(fromdt, toDt, locID);
        }
        public DataSet getRepP20Trade(String fdt, String tdt, String locID)
        {
            P20MastDB p20MastDB = new P20MastDB();
            return p20MastDB.getRepP20Trade(fdt, tdt, locID);
        }
    }
}
