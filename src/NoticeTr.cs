/*
 * Prepares and saves notice transactions held in a NoticeTrDS dataset, and passes read queries
 * through to NoticeTrDB or the loan status classes. Insert, update and the entry-mode save work in
 * three steps: they fill derived fields across BillMast, NoticeTrMast, VoMast, NoticeTrDet and
 * VoLoanDet, then validate, then hand the dataset to NoticeTrDB. When NoticeTrMast.IsChargable is
 * 1, each nonzero detail amount becomes a memo VoLoanDet row and the voucher total is summed from
 * the details; otherwise the voucher rows are removed. Delete and postAnyWay skip the derivation
 * step, and getLnNotice builds loan status for loans that are not closed.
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
    public class NoticeTr
    {
        /// <summary>
        /// Holds the outcome of the latest insert, update or entry-mode save. It is shared by those
        /// calls and overwritten by each one.
        /// </summary>
        bool isValidated = false;
        public bool insert(NoticeTrDS noticeTrDS, ErrorData errorData)
        {
            // Derived fields are written into the dataset before validation runs, so the caller's
            // dataset is changed even when the save returns false.
            this.setData(noticeTrDS, EntryEnum.Insert);
            this.isValidated = this.validate(noticeTrDS, errorData, EntryEnum.Insert);
            if (this.isValidated)
            {
                NoticeTrDB noticeTrDB = new NoticeTrDB();
                // The post result replaces the validation result, so true means that both
                // validation and the database write succeeded.
                this.isValidated = noticeTrDB.post(noticeTrDS, EntryEnum.Insert);
            }
            return this.isValidated;
        }
        /// <summary>
        /// Follows the same sequence as insert and update, but the caller chooses the entry mode
        /// and billTypeSecurity is forwarded to NoticeTrDB.postEntryMode.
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
                // Marks rows for deletion, keyed on BillMast.BillMastId, before the dataset is
                // posted in Delete mode; no derived fields are recalculated.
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
                // Posts through DataBase.postanyway without setData or validate, so the dataset is
                // written exactly as the caller left it.
                DataBase dataBase = new DataBase();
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
            // The order matters: NoticeTrMast takes its date from BillMast, setDataToVoMast then
            // sets NoticeTrMast.VoMastId, and setDataToOtherTables copies that id and the BillMast
            // date and section into every detail row. Each step reads Rows[0] of its master
            // tables, so those tables must hold a row.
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
            DataRow rowNoticeTrMast = noticeTrDS.Tables["NoticeTrMast"].Rows[0];
            int intIsChargable = int.Parse(rowNoticeTrMast["IsChargable"].ToString());//IsChargable=0 no ledger and IsChargable=1 make ledger posting

            // A chargeable notice keeps one voucher whose amount is the sum of all detail amounts;
            // details of 100 and 50 give 150. With no rows or only null amounts, Compute returns
            // DBNull, which is stored as 0.
            if (intIsChargable == 1)
            {
                object objTotAmount = noticeTrDS.Tables["NoticeTrDet"].Compute("Sum(Amount)", "1=1");
                DataRow rowVoMast = noticeTrDS.Tables["Vomast"].Rows[0];
                rowVoMast["Amount"] = objTotAmount == System.DBNull.Value ? 0 : decimal.Parse(objTotAmount.ToString());

                // The voucher id is copied to the notice master so that the detail rows can take
                // it in setDataToOtherTables.
                rowNoticeTrMast["VoMastId"] = rowVoMast["VoMastId"];
            }
            else
            {
                // A non-chargeable notice drops its voucher rows and clears the link, so no ledger
                // posting is made.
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
            // Stays null when the notice is not chargeable; it is only read inside the chargeable
            // branch below.
            DataRow rowVoMast = null;
            if (intIsChargable == 1)
            {
                rowVoMast = noticeTrDS.Tables["VoMast"].Rows[0];
            }
            // VoLoanDet is rebuilt from scratch on every save, so lines from an earlier pass are
            // neither kept nor duplicated.
            TableHelper.deleteRows(noticeTrDS.Tables["VoLoanDet"]);
            DataRow rowVoLoanDet;
            int intDrCrType = 0;
            int count = 0;
            decimal amount;
            decimal totAmount = 0;
            foreach (DataRow rowNoticeTrDet in noticeTrDS.Tables["NoticeTrDet"].Rows)
            {
                // count rises before the deleted-row check, so it tracks the row position in
                // NoticeTrDet, deleted rows included, and is the index handed to Utility.FillLink.
                count++;
                // Deleted rows cannot be read or written through their indexers, so they are
                // skipped and get no voucher line.
                if (rowNoticeTrDet.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                rowNoticeTrDet["NoticeTrMastId"] = rowNoticeTrMast["NoticeTrMastId"];
                rowNoticeTrDet["Dt"] = rowBillMast["dT"];
                rowNoticeTrDet["SecId"] = rowBillMast["SecId"];

                rowNoticeTrDet["VoMastId"] = rowNoticeTrMast["VoMastId"];

                if (intIsChargable == 1)
                {
                    amount = rowNoticeTrDet["Amount"] == System.DBNull.Value ? 0 : decimal.Parse(rowNoticeTrDet["Amount"].ToString());
                    // A zero or null amount gets no voucher line, and its VoLoanDetId is cleared.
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
                        rowVoLoanDet["Pt"] = 1;
                        rowVoLoanDet["IsMemo"] = 1;
                        rowVoLoanDet["Amount"] = amount;
                        // With DrCrType 1, positive amounts go to the debit side: 200 gives Dr
                        // 200, Cr 0, and -30 gives Dr 0, Cr 30. Any other value swaps the sides,
                        // so 200 gives Dr 0, Cr 200.
                        intDrCrType = int.Parse(rowVoMast["DrCrType"].ToString());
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

                        // The row is added to the table before FillLink is called, and its new id
                        // is written back to the detail so each notice line points at its voucher
                        // line.
                        Utility.FillLink(rowVoLoanDet, rowBillMast, "BILLMASTID", rowBillMast["BillMastId"].ToString(), count);
                        rowNoticeTrDet["VoLoanDetId"] = rowVoLoanDet["VoLoanDetId"];
                        totAmount += amount;
                    }
                    else
                    {
                        rowNoticeTrDet["VoLoanDetId"] = System.DBNull.Value;
                    }
                }
            }
            // TotDr is the signed sum of the nonzero detail amounts, so 200 and -30 give 170. For
            // a non-chargeable notice nothing is added, and TotDr is set to 0.
            rowBillMast["TotDr"] = totAmount;
        }
        private bool validate(NoticeTrDS noticeTrDS, ErrorData errorData, EntryEnum entry)
        {
            return true;
        }
        /// <summary>
        /// Like the other read methods below, this creates a fresh NoticeTrDB per call and returns
        /// its data set unchanged.
        /// </summary>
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
            // Appends a filter on LoanViewAll.IsClosed to the caller's condition so that only
            // loans not closed are returned. paraCondition must therefore be a fragment that an
            // AND clause can follow.
            paraCondition += " AND LoanViewAll.IsClosed = 0";//check loan is not closed
            Loan.LoanMast loanMast = new Loan.LoanMast();

            //for loan status
            Loan.LnStatusConfig lnStatusCfg = new Loan.LnStatusConfig();

            // For one configured customer id, the status config is set to show loan actions before
            // the status data set is fetched.
            if (Common.Settings.companyInfo.aiscustomerID == "401")
            {
                lnStatusCfg.showLnAction = true;
            }

            // Fetches loan master status for the condition, passing a nonzero ledger balance
            // condition as the second argument together with the config object.
            DataSet dsLoanStatus = loanMast.getLoanMastStatusByCondi(paraCondition,
                                                                    "LEDGBALANCE.BAL<>0",
                                                                    strStatusDt,
                                                                     null,
                                                                    lnStatusCfg,
                                                                    yrStartDt);

            // These flags and the up-to-date value are set only after the fetch and ahead of
            // fillLoanStatus. That call receives the same config object and fills the status data
            // set in place, and that data set is what is returned.
            lnStatusCfg.processInterest = true;
            lnStatusCfg.processOtherCharges = true;
            lnStatusCfg.lnStatusUpToDate = intuptodate;

            if (Common.Settings.companyInfo.aiscustomerID == "401")
            {
                lnStatusCfg.showLnAction = true;
            }

            Loan.LnStatus lnStatus = new Loan.LnStatus();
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
            // comAddressId and yrStartDt are forwarded unchanged; this class does no filtering of
            // its own on top of the caller's condition.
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
