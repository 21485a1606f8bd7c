/*
 * Validates and saves memo vouchers held in a MemoMidDS, and fills loan balances for memo
 * auto-fill lists. Saving runs in a fixed order. setData copies header values from the first
 * Vomast and BillMast rows onto each live loan and deposit detail row and sets Dr/Cr from each
 * amount. validate checks the bill header and removes detail rows that do not fit the account's
 * class, and only then does MemoMidDB post. delete and postAnyWay skip both steps.
 */
using System;
using System.Data;
using System.Linq;
using Common;
using BusinessRules;
using SmUtils;
using Mid.DS;
using Mid.DAL;


namespace Mid
{
    public class MemoMid
    {
        /// <summary>
        /// Holds the result of the latest insert, update or entry-mode call, which overwrites it
        /// first with the validation outcome and then with the post result.
        /// </summary>
        private bool isValidated;
        /// <summary>
        /// Fills derived fields before validating, so the checks see completed rows; returns false
        /// without posting when validation fails, otherwise the insert-mode post result.
        /// </summary>
        public bool insert(MemoMidDS memoMidDS, Common.ErrorData errorData)
        {
            setData(memoMidDS, Common.EntryEnum.InsertMode);
            isValidated = validate(memoMidDS, errorData, Common.EntryEnum.InsertMode);
            if (isValidated)
            {
                MemoMidDB memoMidDB = new MemoMidDB();
                isValidated = memoMidDB.post(memoMidDS, Common.EntryEnum.InsertMode);
            }
            return isValidated;
            
          }
        /// <summary>
        /// Same flow as insert, but the caller's entry mode drives all three steps and
        /// billTypeSecurity reaches only the posting call.
        /// </summary>
        public bool insertupdateEntryMode(MemoMidDS memoMidDS, Common.ErrorData errorData, Common.EntryEnum entry, int billTypeSecurity)
        {
            setData(memoMidDS, entry);
            isValidated = validate(memoMidDS, errorData, entry);
            if (isValidated)
            {
                MemoMidDB memoMidDB = new MemoMidDB();
                isValidated = memoMidDB.postEntryMode(memoMidDS, entry, billTypeSecurity);
            }
            return isValidated;

        }
        public bool update(MemoMidDS memoMidDS, Common.ErrorData errorData)
        {
            setData(memoMidDS, Common.EntryEnum.InsertMode);
            isValidated = validate(memoMidDS, errorData, Common.EntryEnum.ModifyMode);
            if (isValidated)
            {
                MemoMidDB memoMidDB = new MemoMidDB();
                isValidated = memoMidDB.post(memoMidDS, Common.EntryEnum.ModifyMode);
            }
            return isValidated;
            
          }
        /// <summary>
        /// This method is used to delete an existing memo entry.
        /// </summary>
        ///<returns>bool</returns>
        public bool delete(MemoMidDS memoMidDS, Common.ErrorData errorData)
        {
           
            // Deletion neither fills derived fields nor validates; any exception from flagging or
            // posting becomes a false result.
            try
            {
                BusinessHelper.FillDeleteFlag(memoMidDS, "BillMast", "BillMastId");
                MemoMidDB memoMidDB = new MemoMidDB();
                return memoMidDB.post(memoMidDS, Common.EntryEnum.DeleteMode);
            }
            catch { return false; }
        }
        public bool postAnyWay(MemoMidDS memoMidDS, EntryEnum entry)
        {
            // Writes through DataAccess.DataBase directly, without setData or validate; true means
            // only that no exception was raised.
            try
            {
                DataAccess.DataBase dataBase = new DataAccess.DataBase();
                dataBase.postanyway(memoMidDS, entry);
                return true;
            }
            catch { return false; }
        }
        private void setData(MemoMidDS memoMidDS, Common.EntryEnum entry)
        {
            // The header step runs before the detail steps, which read SecId and Dt from the first
            // BillMast row after it has run.
            setDataToBillmast(memoMidDS.Tables["Billmast"], entry);
            setDataToVoLoanDet(memoMidDS, entry);
            setDataToVoDepoDet(memoMidDS, entry);

        }

        private bool validate(MemoMidDS memoMidDS, Common.ErrorData errorData, Common.EntryEnum entry)
        {
            bool validated = true;
            // The Billmast, BillExtra and Vomast tables must each hold at least one row, since
            // Rows[0] throws on an empty table.
            DataRow billmastRow = memoMidDS.Tables["Billmast"].Rows[0];
            string dt = Utility.CleanDate(billmastRow["Dt"].ToString());

            Voucher voucherBusinessRules = new Voucher();
            // Only this header check decides the result; the detail-row removal below never
            // changes it.
            validated &= voucherBusinessRules.commonValidateBillmast(billmastRow, null, memoMidDS.Tables["BillExtra"].Rows[0], errorData, entry);
            Account account = new Account();
            string headsuperid = account.getAcSuperIDByID(memoMidDS.Tables["Vomast"].Rows[0]["AcHeadId"].ToString());
            // Keeps only the detail table that fits the account's super ID: deposit heads lose
            // their loan rows, loan heads lose their deposit rows, and any other ID loses both,
            // even when validation failed.
            switch (headsuperid)
            {
                case "#ACMASDEPOSITLIABILITIES":
                case "#ACMASINVINDEPOSITS":
                    TableHelper.deleteRows(memoMidDS.Tables["VoLoanDet"]);
                    break;

                case "#ACMASLOANSBORROWINGS":
                case "#ACMASLOANSASSET":
                    TableHelper.deleteRows(memoMidDS.Tables["VoDepoDet"]);
                    break;

                default:
                    TableHelper.deleteRows(memoMidDS.Tables["VoLoanDet"]);
                    TableHelper.deleteRows(memoMidDS.Tables["VoDepoDet"]);
                    break;
            }

            return validated;
        }

       

        public void fillByID(MemoMidDS memoMidDS, string billMastID)
        {
            MemoMidDB memoMidDb = new MemoMidDB();
            memoMidDb.fillByID(memoMidDS, billMastID);
        }
        private void setDataToBillmast(DataTable dtbBillmast, Common.EntryEnum entry)
        {
            MidBSHelper MBSHelper = new MidBSHelper();
            MBSHelper.setDataToBillmast(dtbBillmast, entry);
        }
        private void setDataToVoLoanDet(MemoMidDS memoMidDS, Common.EntryEnum entry)
        {
            // Each detail row takes its account, element and voucher IDs from the first Vomast
            // row, and its section and both dates from the first BillMast row.
            DataRow dr = memoMidDS.Tables["Vomast"].Rows[0];
            int drCrType = int.Parse(dr["DrCrType"].ToString());

            foreach (DataRow r in memoMidDS.Tables["VoLoanDet"].Rows)
            {
                // A deleted row's fields cannot be read or written, so rows already marked for
                // deletion are left as they are.
                if (r.RowState == DataRowState.Deleted) { continue; }
                r["AcmastId"] = dr["AcmastId"];
                r["ElementId"] = dr["ElementId"];
                r["SecId"] = memoMidDS.Tables["BillMast"].Rows[0]["SecId"];
                r["TillDt"] = memoMidDS.Tables["BillMast"].Rows[0]["Dt"];
                r["EffectDt"] = memoMidDS.Tables["BillMast"].Rows[0]["Dt"];
                r["VoMastId"] = dr["VoMastId"];
                // A negative amount lands on the other side as a positive one. With DrCrType 1, an
                // amount of 500 gives Dr 500 and Cr 0, while -500 gives Dr 0 and Cr 500.
                r["IsMemo"] = 1;
                // A null amount counts as zero, which sets both Dr and Cr to 0.
                decimal amount = r["Amount"] == DBNull.Value ? 0 : decimal.Parse(r["Amount"].ToString());
                if (drCrType == 1)
                {
                    r["Dr"] = amount > 0 ? amount : 0;
                    r["Cr"] = amount < 0 ? -amount : 0;
                }
                else
                {
                    // For any DrCrType other than 1 the sides swap: 500 gives Dr 0 and Cr 500, and
                    // -500 gives Dr 500 and Cr 0.
                    r["Dr"] = amount < 0 ? -amount : 0;
                    r["Cr"] = amount > 0 ? amount : 0;
                }
            }
        }
        /// <summary>
        /// Applies the same field copying and Dr/Cr split as the loan detail step, here to the
        /// deposit detail rows.
        /// </summary>
        private void setDataToVoDepoDet(MemoMidDS memoMidDS, Common.EntryEnum entry)
        {
            DataRow dr = memoMidDS.Tables["Vomast"].Rows[0];
            int drCrType = int.Parse(dr["DrCrType"].ToString());

            foreach (DataRow r in memoMidDS.Tables["VoDepoDet"].Rows)
            {
                if (r.RowState == DataRowState.Deleted) { continue; }
                r["AcmastId"] = dr["AcmastId"];
                r["ElementId"] = dr["ElementId"];
                r["SecId"] = memoMidDS.Tables["BillMast"].Rows[0]["SecId"];
                r["TillDt"] = memoMidDS.Tables["BillMast"].Rows[0]["Dt"];
                r["EffectDt"] = memoMidDS.Tables["BillMast"].Rows[0]["Dt"];
                r["VoMastId"] = dr["VoMastId"];
                r["IsMemo"] = 1;
                decimal amount = r["Amount"] == DBNull.Value ? 0 : decimal.Parse(r["Amount"].ToString());
                if (drCrType == 1)
                {
                    r["Dr"] = amount > 0 ? amount : 0;
                    r["Cr"] = amount < 0 ? -amount : 0;
                }
                else
                {
                    r["Dr"] = amount < 0 ? -amount : 0;
                    r["Cr"] = amount > 0 ? amount : 0;
                }
            }
        }
        public DataSet getMemoLedger(string filterString, string dtFilterString)
        {
            // Both filter parts are joined with AND, so "A" and "B" become "A AND B".
            string filter = filterString + " AND " + dtFilterString;
            MemoMidDB midb = new MemoMidDB();
            return midb.getMemoLedger(filter);
        }
        public DataSet getMemoAutoFillSubAcList(string filterstring,string date, string yrStartDt)
        {
            MemoMidDB midb = new MemoMidDB();
            return midb.getMemoAutoFillSubAcList(filterstring,date,yrStartDt);
        }
        /// <summary>
        /// Sets Bal on each row of the first table from its loan's status as at the cleaned date,
        /// with interest but without other charges, then removes every row whose Bal is still 0.
        /// </summary>
        public void fillMemoAutoFillLoanStatus(DataSet outputds, string date, string elementid,bool isApplicableONlyforOD)
        {
            date = Utility.CleanDate(date);
            Loan.LnStatusConfig configInfo = new Loan.LnStatusConfig();
            configInfo.showLnAction = false;
            configInfo.processInterest  = true;
            configInfo.lnStatusUpToDate= date;
            configInfo.processOtherCharges= false;
            DataSet statusdataset = null;
            Loan.LnStatus status = new Loan.LnStatus();
            foreach (DataRow r in outputds.Tables[0].Rows)
            {
                // Bal starts at 0 so that rows with no status row, or skipped by the overdue
                // check, are removed at the end.
                r["Bal"] = 0;
                statusdataset = status.getLnStatusByID(r["AcmastId"].ToString(), configInfo,
                    Common.Settings.companyInfo.ActivePHID, Common.Settings.locationInfo.bookBeginDT);
                if (statusdataset.Tables[0].Rows.Count > 0)
                {
                    // With isApplicableONlyforOD set, a loan whose TOTOD is 0 keeps Bal 0 and is
                    // dropped.
                    if (isApplicableONlyforOD && decimal.Parse(statusdataset.Tables[0].Rows[0]["TOTOD"].ToString()) == 0)
                    {
                        continue;
                    }
                    // The element ID picks the balance column; continue moves to the next data
                    // row, so #INT-ODINT takes BalOdInt while any unmatched ID falls through to
                    // BalInt.
                    switch (elementid)
                    {
                        case "#INT-PENAL":
                            r["Bal"] = statusdataset.Tables[0].Rows[0]["BalPInt"];
                            continue;
                        case "#INT-ODINT":
                            r["Bal"] = statusdataset.Tables[0].Rows[0]["BalOdInt"];
                            continue;

                        case "#INT-OCHINT":
                            r["Bal"] = statusdataset.Tables[0].Rows[0]["BalOthrInt"];
                            continue;
                    }
                    r["Bal"] = statusdataset.Tables[0].Rows[0]["BalInt"];
                }
            }
            // Rows whose chosen balance is itself 0 are removed too, not only the skipped ones.
            DataRow[] hasValue = outputds.Tables[0].Select("Bal =0");
            if (hasValue.Length > 0)
            {
                TableHelper.deleteRows(hasValue);
            }
        }
    }
}
