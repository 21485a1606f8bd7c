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
    /// <summary>
    /// Business layer for loan notices. A chargeable notice also produces a voucher and memo loan
    /// ledger rows, all posted together through NoticeTrDB.
    /// </summary>
    public class NoticeTr
    {
        bool isValidated = false;
        public bool insert(NoticeTrDS noticeTrDS, ErrorData errorData)
        {
            // setData runs before validate, so validation and posting see the derived rows. The
            // dataset is changed even when posting does not happen.
            this.setData(noticeTrDS, EntryEnum.Insert);
            this.isValidated = this.validate(noticeTrDS, errorData, EntryEnum.Insert);
            if (this.isValidated)
            {
                NoticeTrDB noticeTrDB = new NoticeTrDB();
                this.isValidated = noticeTrDB.post(noticeTrDS, EntryEnum.Insert);
            }
            return this.isValidated;
        }
        /// <summary>
        /// Same flow as insert and update, but entry is chosen by the caller, and billTypeSecurity
        /// is passed on to postEntryMode.
        /// </summary>
        public bool insertupdateEntryMode(NoticeTrDS noticeTrDS, ErrorData errorData, EntryEnum entry, int billTypeSecurity)
        {
            this.setData(noticeTrDS, entry);
            this.isValidated = this.validate(noticeTrDS, errorData, entry);
            if (this.isValidated)
            {
                NoticeTrDB noticeTrDB = new NoticeTrDB();
                this.isValidated = noticeTrDB.postEntryMode(noticeTrDS, entry, billTypeSecurity);
            }
            return this.isValidated;
        }
        public bool update(NoticeTrDS noticeTrDS, ErrorData errorData)
        {
            this.setData(noticeTrDS, EntryEnum.Update);
            this.isValidated = this.validate(noticeTrDS, errorData, EntryEnum.Update);
            if (this.isValidated)
            {
                NoticeTrDB noticeTrDB = new NoticeTrDB();
                this.isValidated = noticeTrDB.post(noticeTrDS, EntryEnum.Update);
            }
            return this.isValidated;
        }
        public bool delete(NoticeTrDS noticeTrDs, ErrorData errorData)
        {
            try
            {
                // Rows are flagged for deletion on BillMast by BillMastId before posting.
                BusinessHelper.FillDeleteFlag(noticeTrDs, "BillMast", "BillMastId");
                NoticeTrDB noticeTrDB = new NoticeTrDB();
                // Only an exception is swallowed here and gives false.
                return noticeTrDB.post(noticeTrDs, EntryEnum.Delete);
            }
            catch
            {
                return false;
            }
        }
        public bool postAnyWay(NoticeTrDS noticeTrDs, EntryEnum entry)
        {
            try
            {
                DataBase dataBase = new DataBase();
                // Posts the dataset without the setData and validate steps, so the derived fields
                // must already be set. Any exception is swallowed and turns into false.
                dataBase.postanyway(noticeTrDs, entry);
                return true;
            }
            catch
            {
                return false;
            }
        }
        public void fillByID(NoticeTrDS noticeTrDs, String billmastID)
        {
            NoticeTrDB noticeTrDB = new NoticeTrDB();
            noticeTrDB.fillByID(noticeTrDs, billmastID);
        }
        private void setData(NoticeTrDS noticeTrDS, EntryEnum entry)
        {
            // The order of these steps matters. NoticeTrMast takes its Dt from BillMast, and
            // setDataToVoMast sets NoticeTrMast.VoMastId. setDataToOtherTables then copies those
            // values onto the detail and ledger rows.
            this.setDataToBillmast(noticeTrDS.Tables["BillMast"], entry);
            this.setDataNoticeTrMast(noticeTrDS, entry);
            this.setDataToVoMast(noticeTrDS, entry);
            this.setDataToOtherTables(noticeTrDS, entry);
        }
        private void setDataToBillmast(DataTable dtbBillmast, EntryEnum entry)
        {
            MidBSHelper mid = new MidBSHelper();
            mid.setDataToBillmast(dtbBillmast, entry);
        }
        private void setDataToVoMast(DataSet noticeTrDS, EntryEnum entry)
        {
            // The form must supply exactly one NoticeTrMast row. Only the row at index 0 is read
            // here and in the other setData steps.
            DataRow rowNoticeTrMast = noticeTrDS.Tables["NoticeTrMast"].Rows[0];
            // int.Parse throws if IsChargable is null or not numeric, so the row must carry 0 or 1
            // before saving. Any value other than 1 takes the no-ledger path below.
            int intIsChargable = int.Parse(rowNoticeTrMast["IsChargable"].ToString());//IsChargable=0 no ledger and IsChargable=1 make ledger posting

            if (intIsChargable == 1)
            {
                // Compute skips rows marked Deleted, so removed detail lines do not count toward
                // the voucher amount. An empty table yields DBNull, which is stored as 0.
                object objTotAmount = noticeTrDS.Tables["NoticeTrDet"].Compute("Sum(Amount)", "1=1");
                DataRow rowVoMast = noticeTrDS.Tables["Vomast"].Rows[0];
                rowVoMast["Amount"] = objTotAmount == System.DBNull.Value ? 0 : decimal.Parse(objTotAmount.ToString());

                // This voucher id must be set on NoticeTrMast now, because setDataToOtherTables
                // copies it onto every detail row afterwards.
                rowNoticeTrMast["VoMastId"] = rowVoMast["VoMastId"];
            }
            else
            {
                // For a notice with no charge, the voucher rows are removed so no voucher is
                // posted. VoMastId is cleared, and each detail line then copies that null.
                TableHelper.deleteRows(noticeTrDS.Tables["VoMast"]);
                rowNoticeTrMast["VoMastId"] = System.DBNull.Value;
            }
        }
        private void setDataNoticeTrMast(DataSet noticeTrDS, EntryEnum entry)
        {
            DataRow rowNoticeTrMast = noticeTrDS.Tables["NoticeTrMast"].Rows[0];
            rowNoticeTrMast["Dt"] = noticeTrDS.Tables["BillMast"].Rows[0]["Dt"];
        }
        private void setDataToOtherTables(DataSet noticeTrDS, EntryEnum entry)
        {
            DataRow rowBillMast = noticeTrDS.Tables["BillMast"].Rows[0];
            DataRow rowNoticeTrMast = noticeTrDS.Tables["NoticeTrMast"].Rows[0];

            int intIsChargable = int.Parse(rowNoticeTrMast["IsChargable"].ToString());//IsChargable=0 no ledger and IsChargable=1 make ledger posting
            DataRow rowVoMast = null;
            if (intIsChargable == 1)
            {
                // VoMast is read only for chargeable notices. rowVoMast stays null otherwise and
                // is used only inside the chargeable branch.
                rowVoMast = noticeTrDS.Tables["VoMast"].Rows[0];
            }
            // The memo ledger rows are cleared and rebuilt on every save. An update therefore
            // never keeps entries for lines whose amount changed or that were removed.
            TableHelper.deleteRows(noticeTrDS.Tables["VoLoanDet"]);
            DataRow rowVoLoanDet;
            int intDrCrType = 0;
            int count = 0;
            decimal amount;
            decimal totAmount = 0;
            foreach (DataRow rowNoticeTrDet in noticeTrDS.Tables["NoticeTrDet"].Rows)
            {
                // count goes up before deleted rows are skipped, so the link index follows each
                // row's position in NoticeTrDet, deleted rows included. For example, the third row
                // gets 3 even when the second was deleted.
                count++;
                if (rowNoticeTrDet.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                // Each live detail line inherits its master id, date, section and voucher id from
                // the header rows, so header edits reach every line.
                rowNoticeTrDet["NoticeTrMastId"] = rowNoticeTrMast["NoticeTrMastId"];
                rowNoticeTrDet["Dt"] = rowBillMast["dT"];
                rowNoticeTrDet["SecId"] = rowBillMast["SecId"];

                rowNoticeTrDet["VoMastId"] = rowNoticeTrMast["VoMastId"];

                if (intIsChargable == 1)
                {
                    // A null amount counts as 0. A zero amount creates no ledger row, and the
                    // detail line's VoLoanDetId is cleared instead.
                    amount = rowNoticeTrDet["Amount"] == System.DBNull.Value ? 0 : decimal.Parse(rowNoticeTrDet["Amount"].ToString());
                    if (amount != 0)
                    {
                        rowVoLoanDet = noticeTrDS.Tables["VoLoanDet"].NewRow();
                        rowVoLoanDet["VoLoanDetId"] = BusinessHelper.NewPrimaryID("VoLoanDet");
                        rowVoLoanDet["AcmastId"] = rowVoMast["AcmastId"];
                        rowVoLoanDet["AcHeadId"] = rowNoticeTrDet["AcHeadid"];
                        rowVoLoanDet["AcSubid"] = rowNoticeTrDet["AcSubId"];
                        rowVoLoanDet["VoMastId"] = rowVoMast["VoMastId"];
                        rowVoLoanDet["ElementId"] = rowVoMast["ElementId"];
                        rowVoLoanDet["SecId"] = rowBillMast["SecId"];
                        rowVoLoanDet["EffectDt"] = rowBillMast["Dt"];
                        // Each charge is written as a memo entry (IsMemo = 1) against the
                        // voucher's account, dated on the bill date.
                        rowVoLoanDet["Pt"] = 1;
                        rowVoLoanDet["IsMemo"] = 1;
                        rowVoLoanDet["Amount"] = amount;
                        intDrCrType = int.Parse(rowVoMast["DrCrType"].ToString());
                        // The sign of the amount and the voucher's DrCrType decide the side. With
                        // DrCrType 1, an amount of 250 gives Dr 250 and Cr 0, and -250 gives Dr 0
                        // and Cr 250. Any other DrCrType swaps the two sides.
                        if (intDrCrType == 1)
                        {
                            rowVoLoanDet["Dr"] = (amount > 0 ? amount : 0);
                            rowVoLoanDet["Cr"] = (amount < 0 ? Math.Abs(amount) : 0);
                        }
                        else
                        {
                            rowVoLoanDet["Dr"] = (amount < 0 ? Math.Abs(amount) : 0);
                            rowVoLoanDet["Cr"] = (amount > 0 ? amount : 0);
                        }
                        rowVoLoanDet["ActionCode"] = rowNoticeTrDet["ActionCode"];
                        rowVoLoanDet["ActionDt"] = rowNoticeTrDet["ActionDt"];
                        rowVoLoanDet["ActionNo"] = rowNoticeTrDet["ActionNo"];

                        noticeTrDS.Tables["VoLoanDet"].Rows.Add(rowVoLoanDet);

                        // The link carries the bill id and the row's position index, tying each
                        // ledger row back to the bill line that made it.
                        Utility.FillLink(rowVoLoanDet, rowBillMast, "BILLMASTID", rowBillMast["BillMastId"].ToString(), count);
                        rowNoticeTrDet["VoLoanDetId"] = rowVoLoanDet["VoLoanDetId"];
                        // totAmount is a signed sum of the non-zero charges. For example, lines of
                        // 100 and -30 give 70.
                        totAmount += amount;
                    }
                    else
                    {
                        rowNoticeTrDet["VoLoanDetId"] = System.DBNull.Value;
                    }
                }
            }
            // TotDr is written even for a notice with no charge, where it stays 0 because no
            // amounts are added.
            rowBillMast["TotDr"] = totAmount;
        }
        private bool validate(NoticeTrDS noticeTrDS, ErrorData errorData, EntryEnum entry)
        {
            return true;
        }
        public DataSet getNoAndNameListByBillmastID(String paraBillMastId)
        {
            NoticeTrDB noticeTrDB = new NoticeTrDB();
            return noticeTrDB.getNoAndNameListByBillmastID(paraBillMastId);
        }
        public DataSet getLnNotice(String paraCondition, String strStatusDt, String intuptodate, String strLocId, String yrStartDt, string bookBeginDT)
        {
            return this.getNotice(paraCondition, strStatusDt, intuptodate, strLocId, yrStartDt, bookBeginDT);

        }
        private DataSet getNotice(String paraCondition, String strStatusDt, String intuptodate, String strLocId, String yrStartDt, string bookBeginDT)
        {
            // The text starts with AND, so paraCondition must already hold at least one condition.
            paraCondition += " AND LoanViewAll.IsClosed = 0";//check loan is not closed
            Loan.LoanMast loanMast = new Loan.LoanMast();

            //for loan status
            Loan.LnStatusConfig lnStatusCfg = new Loan.LnStatusConfig();

            if (Common.Settings.companyInfo.aiscustomerID == "401")
            {
                lnStatusCfg.showLnAction = true;
            }

            // Only loans whose ledger balance is not zero are fetched for notices.
            DataSet dsLoanStatus = loanMast.getLoanMastStatusByCondi(paraCondition,
                                                                    "LEDGBALANCE.BAL<>0",
                                                                    strStatusDt,
                                                                     null,
                                                                    lnStatusCfg,
                                                                    yrStartDt);

            // These settings are applied after the fetch, so they affect only fillLoanStatus, not
            // which loans are selected.
            lnStatusCfg.processInterest = true;
            lnStatusCfg.processOtherCharges = true;
            lnStatusCfg.lnStatusUpToDate = intuptodate;

            if (Common.Settings.companyInfo.aiscustomerID == "401")
            {
                lnStatusCfg.showLnAction = true;
            }

            Loan.LnStatus lnStatus = new Loan.LnStatus();
            // fillLoanStatus adds its results into dsLoanStatus, which is then returned.
            lnStatus.fillLoanStatus(dsLoanStatus, lnStatusCfg, strLocId, bookBeginDT);

            return dsLoanStatus;
        }
        public String getPreviousNoticeDt(String paraCondition)
        {
            NoticeTrDB noticetrDb = new NoticeTrDB();
            return noticetrDb.getPreviousNoticeDt(paraCondition);
        }
        public DataSet getNoticeTrList(String paraCondition, String comAddressId, String yrStartDt)
        {
            NoticeTrDB noticetrDb = new NoticeTrDB();
            return noticetrDb.getNoticeTrList(paraCondition, comAddressId, yrStartDt);

        }
        public DataSet getByNoticeTrMastStatusByID(String noticeTrMastId)
        {
            NoticeTrDB noticetrDb = new NoticeTrDB();
            return noticetrDb.getByNoticeTrMastStatusByID(noticeTrMastId);
        }
        public DataSet getNoticeTrMastByBillmastID(String billmastID)
        {
            NoticeTrDB noticeTrDB = new NoticeTrDB();
            return noticeTrDB.getNoticeTrMastByBillmastID(billmastID);
        }
        public DataSet getNoticeTrSurityList(String filterCondiString)
        {
            NoticeTrDB noticeTrDB = new NoticeTrDB();
            return noticeTrDB.getNoticeTrSurityList(filterCondiString);
        }

        public DataSet getNoticeTrListByCondi(String dCondi)
        {
            NoticeTrDB noticeTrDB = new NoticeTrDB();
            return noticeTrDB.getNoticeTrListByCondi(dCondi);
        }
        public DataSet getLast10NoticeTrList(String dCondi)
        {
            NoticeTrDB noticeTrDB = new NoticeTrDB();
            return noticeTrDB.getLast10NoticeTrList(dCondi);
        }
    }
}
namespace Mid
{
    /// <summary>
    /// Business layer for the periodic P20 returns. It saves the return header and supplies the
    /// status and report data for the deposit, share, credit balance, loan and trade sections.
    /// </summary>
    public class P20Mast
    {
        bool isValidated;
        public bool insert(P20MastDS p20MastDS, ErrorData errorData)
        {
            this.setData(p20MastDS, EntryEnum.Insert);
            this.isValidated = this.validate(p20MastDS, errorData, EntryEnum.Insert);
            if (this.isValidated)
            {
                P20MastDB p20MastDB = new P20MastDB();
                this.isValidated = p20MastDB.post(p20MastDS, EntryEnum.Insert);
            }
            return this.isValidated;
        }
        public bool update(P20MastDS p20MastDS, ErrorData errorData)
        {
            this.setData(p20MastDS, EntryEnum.Update);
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
            // Numbering fields are set only on insert, so an update keeps its original number
            // settings.
            if (entry == EntryEnum.Insert)
            {
                DataRow rowP20Mast = p20MastDS.Tables["P20Mast"].Rows[0];
                rowP20Mast["NomastId"] = "#NMT85";
                // DateTime.Parse uses the current culture, so Dt must be in a form that culture
                // reads.
                DateTime dtT_Dt = DateTime.Parse(rowP20Mast["Dt"].ToString());
                Nomast nomast = new Nomast();
                // The number configuration is looked up for the return's own date, which lets it
                // vary by date.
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
            // Dates pass through CleanDate, and single quotes in locID are doubled before being
            // built into the filter text. A null locID matches an empty LocId.
            string paraCondition = "Fdt ='" + Utility.CleanDate(fdt) + "'";
            paraCondition += " AND Tdt ='" + Utility.CleanDate(tdt) + "'";
            paraCondition += " AND LocId ='" + (locID ?? "").Replace("'", "''") + "'";

            P20MastDB p20MastDB = new P20MastDB();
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

            DateTime dt_Tdate = DateTime.Parse(tdate);
            // The previous return ends the day before tdate, so a tdate on the 1st looks up the
            // return ending on the last day of the previous month.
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
            // "#ALL" is replaced by the company's active PHID, because the report query takes a
            // single id.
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
            DateTime dt_Tdate = DateTime.Parse(tdate);
            // Same rule as getLastP20Mast: the lookup uses the day before tdate.
            dt_Tdate = dt_Tdate.AddDays(-1);
            tdate = Utility.CleanDate(dt_Tdate.ToString());
            return p20MastDB.getLastP20Share(tdate, strLocID);
        }
        public DataSet getP20ShareStatus(string strFromDt, string strToDt, string strLocID, String yrStartDt)
        {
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
            Loan.LnStatusConfig lnStatusCfg = new Loan.LnStatusConfig();
            // Credit balance loan status is built without interest processing, up to strToDt only.
            lnStatusCfg.processInterest = false;

            lnStatusCfg.lnStatusUpToDate = strToDt;//for loan status

            P20MastDB p20MastDB = new P20MastDB();
            DataSet p20MastDS = p20MastDB.getP20CBLLoanStatus(strToDt, strLocID, yrStartDt);
            Loan.LnStatus lnStatus = new Loan.LnStatus();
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
            DataSet p20MastDS = p20MastDB.getP20LoanBalStatus(strFromDt, strToDt, strLocID, yrStartDt);

            Loan.LnStatusConfig lnStatusCfg = new Loan.LnStatusConfig();

            //--for loan status
            lnStatusCfg.processInterest = true;
            // The DCB period opens on the day before strFromDt, so opening figures are as of the
            // end of that day. For example, a period starting on the 1st opens on the last day of
            // the previous month.
            lnStatusCfg.lnDcbFromDate = Utility.CleanDate(DateTime.Parse(strFromDt).AddDays(-1).ToString());
            lnStatusCfg.lnStatusUpToDate = strToDt;
            lnStatusCfg.showLnODPeriodSlab = true;

            PrdSlabTr prdSlabTr = new PrdSlabTr();
            // The overdue period slab set is the one in effect on strToDt.
            lnStatusCfg.prdSlabTrID = prdSlabTr.getTopPrdSlabTrID("#LNSTATUSPRD4", strToDt);

            Loan.LnStatus lnStatus = new Loan.LnStatus();
            lnStatus.fillLoanStatus(p20MastDS, lnStatusCfg, strLocID,bookBeginDT);

            //	for loan DCB
            Loan.LnDcB lnDcB = new Loan.LnDcB();
            // DCB figures are added after loan status, into the same dataset that is returned.
            lnDcB.fillDCBStatus(p20MastDS, yrStartDt, strToDt);
            //----END
            return p20MastDS;
        }
        public DataSet getP20LoanStatusNonSubTran(string strFromDt, string strToDt, string strLocID, String yrStartDt, String bookBeginDT)
        {
            P20MastDB p20MastDB = new P20MastDB();
            // This variant returns the raw balance data only. No loan status or DCB processing is
            // applied.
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
namespace Mid
{
    /// <summary>
    /// Thin wrapper over PassBookDB for passbook print data. The insert and update methods pass the
    /// caller's dataset straight through and return the post result.
    /// </summary>
    public class PassBook
    {
        public bool insert(DataSet ds)
        {
            PassBookDB passBookDB = new PassBookDB();
            return passBookDB.post(ds, EntryEnum.Insert);
        }
        public bool update(DataSet ds)
        {
            PassBookDB passBookDB = new PassBookDB();
            return passBookDB.post(ds, EntryEnum.Update);
        }
        public DataSet getPbookTranList(string condSTring)
        {
            PassBookDB pBookDB = new PassBookDB();
            return pBookDB.getPbookTranList(condSTring);
        }
        public DataSet getPassBookAddress(string paraCondition)
        {
            PassBookDB pBookDB = new PassBookDB();
            return pBookDB.getPassBookAddress(paraCondition);
        }
        public DataSet getMultiColPassBookAddress(string paraCondition)
        {
            PassBookDB pBookDB = new PassBookDB();
            return pBookDB.getMultiColPassBookAddress(paraCondition);
        }
        public DataSet getPBookTranByID(string strPbookTranId)
        {
            PassBookDB pBookDB = new PassBookDB();
            return pBookDB.getPBookTranByID(strPbookTranId);
        }
    }
}
