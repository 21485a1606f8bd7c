/*
 * Posts reconciliation vouchers (BillMast rows) and answers the head-office and branch
 * reconciliation queries, mostly by handing conditions to BReconcilTranDB. Insert and update first
 * stamp BillMast through setData, then validate, and post only when that passes; delete and
 * postAnyWay post directly. getBReconcilationPendingList pairs each reconciliation line with a
 * pending line or with another line of the same list. getHoBranchIntStatus builds dated rows for
 * an account or each of its sub-accounts, stamps them with interest-slab rates, fills running
 * balances and lets setHoBranchIntAmount price each period, then appends a summary table,
 * HoBrTable.
 */
using System;
using System.Data;
using Mid.DS;
using Mid.DAL;
using DataAccess;
using Common;

namespace Mid
{
    public class BReconcilTran
    {
        /// <summary>
        /// Holds the outcome of the last insert, update, delete or postAnyWay call on this
        /// instance; each method returns its own result, so callers need not read it.
        /// </summary>
        private bool isValidated = false;

        #region <Post>

        public bool insert(VoucherMidDS voucherMidDS, ErrorData errorData)
        {
            // setData must run before validate and post: on INSERT it writes the transaction
            // number into the first BillMast row, so the BillMast table must hold at least one
            // row.
            setData(voucherMidDS, EntryEnum.INSERT);
            isValidated = validate(voucherMidDS, errorData, EntryEnum.INSERT);
            if (isValidated)
            {
                BReconcilTranDB bReconcilTranDB = new BReconcilTranDB();
                isValidated = bReconcilTranDB.post(voucherMidDS, EntryEnum.INSERT);
            }
            return isValidated;
        }

        public bool update(VoucherMidDS voucherMidDS, ErrorData errorData)
        {
            setData(voucherMidDS, EntryEnum.UPDATE);
            isValidated = validate(voucherMidDS, errorData, EntryEnum.UPDATE);
            if (isValidated)
            {
                BReconcilTranDB bReconcilTranDB = new BReconcilTranDB();
                isValidated = bReconcilTranDB.post(voucherMidDS, EntryEnum.UPDATE);
            }
            return isValidated;
        }

        public bool delete(VoucherMidDS voucherMidDS, ErrorData errorData)
        {
            try
            {
                // Delete skips setData and validate; it only flags the BillMast rows for deletion
                // by BillMastId before posting. Any exception from flagging or posting is caught
                // and reported as false.
                BusinessRules.BusinessHelper.FillDeleteFlag(voucherMidDS, "BillMast", "BillMastId");
                BReconcilTranDB bReconcilTranDB = new BReconcilTranDB();
                isValidated = bReconcilTranDB.post(voucherMidDS, EntryEnum.DELETE);
                return isValidated;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region <Post Anyway>

		/// <summary>
		/// Posts through DataBase.postanyway with neither setData nor validate; true means only
		/// that no exception was raised.
		/// </summary>
		public bool postAnyWay(VoucherMidDS voucherMidDS, EntryEnum entry)
		{
			try
			{
				DataBase database = new DataBase();
				database.postanyway(voucherMidDS, entry);
				return true;
			}
			catch
			{
				return false;
			}
		}

        #endregion

        #region <Set Data>

        /// <summary>
        /// Called by insert and update; the transaction number is assigned only for INSERT, so an
        /// update keeps the TNO already on the row.
        /// </summary>
        public void setData(VoucherMidDS voucherMidDS, EntryEnum entry)
        {
            MidBSHelper mb = new MidBSHelper();
            mb.setDataToBillmast(voucherMidDS.Tables["BillMast"], entry);
            if (entry == EntryEnum.INSERT)
            {
                voucherMidDS.Tables["BillMast"].Rows[0]["TNO"] = DataAccess.TranDB.getTranNo();
            }
        }
        #endregion <Set Data>

        #region <Validate>

        /// <summary>
        /// Returns true for every input, so insert and update always go on to post.
        /// </summary>
        public bool validate(VoucherMidDS voucherMidDS, ErrorData errorData, EntryEnum entry)
        {
            bool boolReturn = true;
            return boolReturn;
        }

        #endregion <Validate>

        #region <Query>

        public DataSet getBrReconsilTrans()
        {
            BReconcilTranDB bReconcilTranDB = new BReconcilTranDB();
            BusinessRules.ConfigMast configMast = new BusinessRules.ConfigMast();
            // The lower date bound for reconciliation lines is read from configuration entry
            // #CM532; only lines dated on or after it are returned.
            DateTime dt = configMast.getConfigDByID("#CM532");
            // The date goes into the filter as a quoted literal after Utility.CleanDate, not as a
            // parameter.
            return bReconcilTranDB.getBrReconsilTrans("Dt >='" + Utility.CleanDate(dt.ToString()) + "'");
        }

        public DataSet getBrPendingTrans()
        {
            BReconcilTranDB bReconcilTranDB = new BReconcilTranDB();
            BusinessRules.ConfigMast configMast = new BusinessRules.ConfigMast();
            DateTime dt = configMast.getConfigDByID("#CM532");
			// Uses the same #CM532 cutoff as getBrReconsilTrans, so both lists cover the same
			// period and getBReconcilationPendingList can pair them.
			return bReconcilTranDB.getBrPendingTrans("DT >='" + Utility.CleanDate(dt.ToString()) + "'");
        }

        public DataSet getProcessedBrReconcilTrans(string filterCondition)
        {
            BReconcilTranDB bReconcilTranDB = new BReconcilTranDB();
            // filterCondition is passed on unchanged, so it must be a valid condition for the
            // query BReconcilTranDB builds.
            return bReconcilTranDB.getProcessedBrReconcilTrans(filterCondition);
        }

        public string getBrVoDetID(string filterConditions)
        {
            BReconcilTranDB bReconcilTranDB = new BReconcilTranDB();
            return bReconcilTranDB.getBrVoDetID(filterConditions);
        }

        public DataSet getProcessedPendingList(string filterCondiString, string filterDtCondiString)
        {
            // The two conditions are joined with AND, so both must be non-empty conditions.
            filterCondiString += " AND " + filterDtCondiString;
            BReconcilTranDB bReconcilTranDB = new BReconcilTranDB();
            return bReconcilTranDB.getProcessedPendingList(filterCondiString);
        }

        public DataSet getHoBranchOriginTranList(string billmastID)
        {
            // Keeps only the origin lines (BrVoType 0) of the voucher; single quotes are doubled
            // and a null id becomes an empty string so the literal stays well formed.
            string filterCondition = "BrVoDet.BrVoType = 0 AND BrVoDet.BillmastId ='" + (billmastID ?? "").Replace("'", "''") + "'";
            return getHoBranchTransactionList(filterCondition);
        }

        public DataSet getHoBranchTransactionList(string filterCondiString)
        {
            BReconcilTranDB bReconcilTranDB = new BReconcilTranDB();
            return bReconcilTranDB.getHoBranchTransactionList(filterCondiString);
        }

        /// <summary>
        /// Classifies each reconciliation line since the #CM532 cutoff: #AGAINST when a pending
        /// line mirrors it, #MATCH when another unclassified reconciliation line mirrors it (both
        /// rows are marked and point at each other), otherwise #NEW.
        /// </summary>
        public DataSet getBReconcilationPendingList()
        {
            DataRow[] foundRows;
            string processType_Match = "#MATCH";
            string processType_Against = "#AGAINST";
            string processType_New = "#NEW";
            string filterString;
            DataSet brPendingDS = getBrPendingTrans();
            DataSet brReconcilDS = getBrReconsilTrans();
            // The default of "" applies only to rows added later; the rows already loaded get
            // DBNull in the new columns, which is what the check inside the loop tests for.
            brReconcilDS.Tables[0].Columns.Add("ProcessType", typeof(System.String));
            brReconcilDS.Tables[0].Columns["ProcessType"].DefaultValue = "";
            brReconcilDS.Tables[0].Columns.Add("AgainstBrVoDetId", typeof(System.String));
            brReconcilDS.Tables[0].Columns.Add("PostFlag", typeof(System.Int16));
            brReconcilDS.Tables[0].Columns.Add("IsProcessed", typeof(System.Int16));
            brReconcilDS.Tables[0].Columns.Add("FailRemark", typeof(System.String));
            foreach (DataRow brRow in brReconcilDS.Tables[0].Rows)
            {
                // Every row, whatever its outcome, starts with PostFlag 1 and IsProcessed 0.
                brRow["PostFlag"] = 1;
                brRow["IsProcessed"] = 0;
                // A row already marked as the partner of an earlier #MATCH is skipped here, so it
                // is not paired a second time.
                if (brRow["ProcessType"] == System.DBNull.Value || brRow["ProcessType"] == null)
                {
                    // A mirror line has the same origin date and reference number, its two
                    // locations swapped and its Dr and Cr swapped. Example: a line with TrLocId
                    // L01, ConnectLocId L02, Dr 500, Cr 0 looks for TrLocId L02, ConnectLocId L01,
                    // Dr 0, Cr 500.
                    filterString = "OriginDt ='" + Utility.CleanDate(brRow["OriginDt"].ToString())
                        + "' AND TrLocId ='" + brRow["ConnectLocId"] + "' AND ConnectLocId = '" + brRow["TrLocId"] + "'"
                        + " AND RefNo = '" + brRow["RefNo"] + "' AND Dr = " + brRow["Cr"] + " AND Cr =" + brRow["Dr"];
                    // Pending lines are searched first, so a pending mirror wins over a mirror in
                    // the same list; when several rows qualify, only the first one found is used.
                    foundRows = brPendingDS.Tables[0].Select(filterString);
                    if (foundRows.Length > 0)
                    {
                        brRow["ProcessType"] = processType_Against;
                        brRow["AgainstBrVoDetId"] = foundRows[0]["BrVoDetId"];
                    }
                    else
                    {
                        // Only unclassified rows may be chosen as a partner, so each #MATCH pairs
                        // exactly two rows.
                        foundRows = brReconcilDS.Tables[0].Select(filterString + " AND (ProcessType IS NULL OR ProcessType ='')");
                        if (foundRows.Length > 0)
                        {
                            brRow["ProcessType"] = processType_Match;
                            brRow["AgainstBrVoDetId"] = foundRows[0]["BrVoDetId"];
                            foundRows[0]["ProcessType"] = processType_Match;
                            foundRows[0]["AgainstBrVoDetId"] = brRow["BrvoDetId"];
                        }
                        else
                        {
                            brRow["ProcessType"] = processType_New;
                        }
                    }
                }
            }
            return brReconcilDS;
        }
        /// <summary>
        /// Returns the day rows of the account in its first table and, in an added table HoBrTable,
        /// one line per account or sub-account with its total interest (IntAmount) and its Dr-side
        /// and Cr-side interest.
        /// </summary>
        public DataSet getHoBranchIntStatus(string acmastID, string fromDate, string toDate)
        {
            fromDate = Utility.CleanDate(fromDate);
            toDate = Utility.CleanDate(toDate);
            BusinessRules.Account account = new BusinessRules.Account();
            string acActIdByID = account.getAcActIdByID(acmastID);
            DataSet acShareTransDS = null;
            bool isHasSubac = account.isHasSubAc(acmastID);
            // A #HOAC account, or a #BRDIV account without sub-accounts, is handled as one ledger
            // over all locations and sections; a #BRDIV account with sub-accounts is handled per
            // sub-account.
            if (acActIdByID == "#HOAC" || (acActIdByID == "#BRDIV" && (!isHasSubac)))
            {
                acShareTransDS = account.getDayWiseRandD(fromDate, toDate, "#ALL", "#ALL", acmastID, null, null);
            }
            else if (acActIdByID == "#BRDIV")
            {
                BusinessRules.SubAccount subacount = new BusinessRules.SubAccount();
                acShareTransDS = subacount.getSubACDayWiseTransaction(acmastID, null, fromDate, toDate, null);
            }

            // These columns hold the rates, running balance and per-period interest that the steps
            // below fill in.
            BusinessRules.BusinessHelper.createColumn(acShareTransDS, "DrIntRate", "DECIMAL");
            BusinessRules.BusinessHelper.createColumn(acShareTransDS, "CrIntRate", "DECIMAL");
            BusinessRules.BusinessHelper.createColumn(acShareTransDS, "Balance", "DECIMAL");
            BusinessRules.BusinessHelper.createColumn(acShareTransDS, "DRCR", "STRING");
            BusinessRules.BusinessHelper.createColumn(acShareTransDS, "DrIntAmount", "DECIMAL");
            BusinessRules.BusinessHelper.createColumn(acShareTransDS, "CrIntAmount", "DECIMAL");
            BusinessRules.BusinessHelper.createColumn(acShareTransDS, "IntAmount", "DECIMAL");
            BusinessRules.BusinessHelper.createColumn(acShareTransDS, "BalIntRate", "DECIMAL");
            BusinessRules.BusinessHelper.createColumn(acShareTransDS, "ToDt", "DATETIME");
            BusinessRules.BusinessHelper.createColumn(acShareTransDS, "RepToDt", "DATETIME");
            BusinessRules.BusinessHelper.createColumn(acShareTransDS, "DiffDays", "INTEGER");

            DataRow[] foundRows;
            DataRow newRow;
            DataSet subACList = null;
            if (acActIdByID == "#HOAC" || (acActIdByID == "#BRDIV" && (!isHasSubac)))
            {
                // Rows are added on the from and to dates when the account had no movement on
                // them, so the periods always start and end at the range limits.
                foundRows = acShareTransDS.Tables[0].Select("Dt ='" + fromDate + "'");
                if (foundRows.Length == 0)
                {
                    newRow = acShareTransDS.Tables[0].NewRow();
                    newRow["acmastid"] = acmastID;
                    newRow["Dt"] = fromDate;
                    acShareTransDS.Tables[0].Rows.Add(newRow);
                }

                foundRows = acShareTransDS.Tables[0].Select("Dt ='" + toDate + "'");
                if (foundRows.Length == 0)
                {
                    newRow = acShareTransDS.Tables[0].NewRow();
                    newRow["acmastid"] = acmastID;
                    newRow["Dt"] = toDate;
                    acShareTransDS.Tables[0].Rows.Add(newRow);
                }
            }
            else if (acActIdByID == "#BRDIV")
            {
                BusinessRules.BranchAc branchAc = new BusinessRules.BranchAc();
                subACList = branchAc.getBranchSubAcList("AcParentId ='" + (acmastID ?? "").Replace("'", "''") + "'");
                foreach (DataRow subAc in subACList.Tables[0].Rows)
                {
                    // The same boundary rows are ensured for each sub-account separately, keyed by
                    // AcSubId.
                    foundRows = acShareTransDS.Tables[0].Select("AcSubId ='" + subAc["AcmastId"] + "' AND Dt ='" + fromDate + "'");
                    if (foundRows.Length == 0)
                    {
                        newRow = acShareTransDS.Tables[0].NewRow();
                        newRow["acmastid"] = acmastID;
                        newRow["AcSubId"] = subAc["AcmastId"];
                        newRow["Dt"] = fromDate;
                        acShareTransDS.Tables[0].Rows.Add(newRow);
                    }
                    foundRows = acShareTransDS.Tables[0].Select("AcSubId ='" + subAc["AcmastId"] + "' AND Dt ='" + toDate + "'");
                    if (foundRows.Length == 0)
                    {
                        newRow = acShareTransDS.Tables[0].NewRow();
                        newRow["acmastid"] = acmastID;
                        newRow["AcSubId"] = subAc["AcmastId"];
                        newRow["Dt"] = toDate;
                        acShareTransDS.Tables[0].Rows.Add(newRow);
                    }
                }
            }

            Deposit.IntSlab intSlab = new Deposit.IntSlab();
            // The interest slabs in force up to the to date for the active PH; each slab row
            // carries a date and Dr, Cr and balance rates.
            DataSet intSlabDS = intSlab.getCACInterestRateList(Settings.companyInfo.ActivePHID, acmastID, toDate);
            bool entryDone = false;
            foreach (DataRow intSlabRow in intSlabDS.Tables[0].Rows)
            {
                // Where day rows already exist on the slab date, the rates are written to all of
                // them, for every sub-account too, since the search is by date only.
                foundRows = acShareTransDS.Tables[0].Select("Dt ='" + intSlabRow["dt"] + "'");
                if (foundRows.Length > 0)
                {
                    foreach (DataRow row in foundRows)
                    {
                        DataRow newRow1 = row;
                        newRow1["DrIntRate"] = intSlabRow["DrIntRate"];
                        newRow1["CrIntRate"] = intSlabRow["CrIntRate"];
                        newRow1["BalIntRate"] = intSlabRow["IntRate"];
                    }
                }
                else
                {
                    string dt = Utility.CleanString(intSlabRow["Dt"].ToString());
                    if (acActIdByID == "#HOAC" || (acActIdByID == "#BRDIV" && (!isHasSubac)))
                    {
                        // A slab dated before the range is put onto the from-date row, which the
                        // boundary step ensured; when several slabs precede the range, the last
                        // one in list order wins.
                        if (DateTime.Parse(dt) < DateTime.Parse(fromDate))
                        {
                            foundRows = acShareTransDS.Tables[0].Select("Dt ='" + fromDate + "'");
                            foundRows[0]["DrIntRate"] = intSlabRow["DrIntRate"];
                            foundRows[0]["CrIntRate"] = intSlabRow["CrIntRate"];
                            foundRows[0]["BalIntRate"] = intSlabRow["IntRate"];
                        }
                        else
                        {
                            // A slab dated inside the range becomes a row with zero Dr and Cr, so
                            // a rate change opens a new period without moving the balance.
                            newRow = acShareTransDS.Tables[0].NewRow();
                            newRow["acmastid"] = acmastID;
                            newRow["Dt"] = intSlabRow["Dt"];
                            newRow["DrIntRate"] = intSlabRow["DrIntRate"];
                            newRow["CrIntRate"] = intSlabRow["CrIntRate"];
                            newRow["BalIntRate"] = intSlabRow["IntRate"];
                            newRow["Cr"] = 0;
                            newRow["Dr"] = 0;
                            acShareTransDS.Tables[0].Rows.Add(newRow);
                        }
                    }
                    else if (acActIdByID == "#BRDIV")
                    {
                        foreach (DataRow subAc in subACList.Tables[0].Rows)
                        {
                            entryDone = false;
                            // For a sub-account the slab before the range goes onto that
                            // sub-account's from-date row; where that row is not found, or the
                            // slab falls inside the range, a zero-movement row is added for the
                            // sub-account instead.
                            if (DateTime.Parse(dt) < DateTime.Parse(fromDate))
                            {
                                foundRows = acShareTransDS.Tables[0].Select("Dt ='" + fromDate + "' and AcSubId ='" + subAc["Acmastid"] + "'");

                                if (foundRows.Length > 0)
                                {
                                    foundRows[0]["AcSubId"] = subAc["AcmastId"];
                                    foundRows[0]["Dt"] = fromDate;
                                    foundRows[0]["DrIntRate"] = intSlabRow["DrIntRate"];
                                    foundRows[0]["CrIntRate"] = intSlabRow["CrIntRate"];
                                    foundRows[0]["BalIntRate"] = intSlabRow["IntRate"];
                                    entryDone = true;
                                }
                            }
                            if (!entryDone)
                            {
                                newRow = acShareTransDS.Tables[0].NewRow();
                                newRow["acmastid"] = acmastID;
                                newRow["AcSubId"] = subAc["AcmastId"];
                                newRow["Dt"] = intSlabRow["Dt"];
                                newRow["DrIntRate"] = intSlabRow["DrIntRate"];
                                newRow["CrIntRate"] = intSlabRow["CrIntRate"];
                                newRow["BalIntRate"] = intSlabRow["IntRate"];
                                newRow["Cr"] = 0;
                                newRow["Dr"] = 0;
                                acShareTransDS.Tables[0].Rows.Add(newRow);
                            }
                        }
                    }
                }
            }
            DataTable HoBrTable = new DataTable("HoBrTable");
            HoBrTable.Columns.Add("BranchName", typeof(System.String));
            HoBrTable.Columns.Add("IntAmount", typeof(System.Decimal));
            HoBrTable.Columns.Add("DrIntAmount", typeof(System.Decimal));
            HoBrTable.Columns.Add("CrIntAmount", typeof(System.Decimal));
            
            BusinessRules.UDF udf = new BusinessRules.UDF();
            if (acActIdByID == "#HOAC" || (acActIdByID == "#BRDIV" && (!isHasSubac)))
            {
                // All day rows sorted by date; the running balance starts from the balance before
                // the from date, and the interest is computed only after the balances are filled.
                foundRows = acShareTransDS.Tables[0].Select(null, "Dt");
                udf.fillRunningBalance(foundRows, "Dr", "Cr", "balance", "drcr", account.getOpbal(acmastID, fromDate, "#ALL", "#ALL"));
                setHoBranchIntAmount(foundRows);
                newRow = HoBrTable.NewRow();
                newRow["BranchName"] = account.getAcNameByID(acmastID);
                // Compute over all rows, as the whole table belongs to this one account.
                newRow["IntAmount"] = acShareTransDS.Tables[0].Compute("SUM(IntAmount)",null);
                newRow["DrIntAmount"] = acShareTransDS.Tables[0].Compute("SUM(DrIntAmount)",null);
                newRow["CrIntAmount"] = acShareTransDS.Tables[0].Compute("SUM(CrIntAmount)",null);
                HoBrTable.Rows.Add(newRow);
            }
            else if (acActIdByID == "#BRDIV")
            {
                BusinessRules.SubAccount subAc = new BusinessRules.SubAccount();
                foreach (DataRow subAccRow in subACList.Tables[0].Rows)
                {
                    // Each sub-account gets its own date-ordered run, opening balance and
                    // interest, so balances never carry over between sub-accounts.
                    foundRows = acShareTransDS.Tables[0].Select("AcSubId ='" + subAccRow["AcMastId"] + "'", "Dt");
                    udf.fillRunningBalance(foundRows, "Dr", "Cr", "Balance", "DrCr"
                             , subAc.getAcSubOpbal(subAccRow["AcmastId"].ToString(), acmastID, fromDate, "#ALL", "#ALL"));
                    setHoBranchIntAmount(foundRows);                
                    
                    newRow = HoBrTable.NewRow();
                    newRow["BranchName"] = subAccRow["Name"];
                    // The sums are filtered by AcSubId so each HoBrTable line holds one
                    // sub-account's interest.
                    newRow["IntAmount"] = acShareTransDS.Tables[0].Compute("SUM(IntAmount)", "AcSubId ='"+ subAccRow["AcMastId"] +"'");
                    newRow["DrIntAmount"] = acShareTransDS.Tables[0].Compute("SUM(DrIntAmount)", "AcSubId ='" + subAccRow["AcMastId"] + "'");
                    newRow["CrIntAmount"] = acShareTransDS.Tables[0].Compute("SUM(CrIntAmount)", "AcSubId ='" + subAccRow["AcMastId"] + "'");
                    HoBrTable.Rows.Add(newRow);
                }
            }

            acShareTransDS.Tables.Add(HoBrTable);
            return acShareTransDS;
        }

        /// <summary>
        /// Walks the rows in date order and prices each row's period, from its date to the next
        /// row's date, on the balance of that row; rows must be sorted by date with Balance already
        /// filled. The last row only closes the previous period and gets no interest of its own.
        /// </summary>
        private void setHoBranchIntAmount(DataRow[] foundRows)
        {
            decimal prevBal;
            decimal previntRate;
            decimal DrintAmt, CrintAmt, BalIntAmt;
            int diffDays;
            int acRowCount = foundRows.Length;
            DataRow memberRow = null;
            int j = 0;
            foreach (DataRow acRow in foundRows)
            {
                j++;
                DrintAmt = 0;
                CrintAmt = 0;
                BalIntAmt = 0;
                // memberRow is the previous row; on the first row it is null, so a single row
                // yields no interest.
                if (memberRow != null)
                {
                    memberRow["ToDt"] = acRow["Dt"];
                    // A zero rate on the later row is taken from the earlier one, so rates carry
                    // forward until a slab row changes them; the rates used for a period are read
                    // from this later row.
                    if (decimal.Parse(acRow["DrIntRate"].ToString()) == 0)
                    {
                        acRow["DrIntRate"] = memberRow["DrIntRate"];
                    }
                    if (decimal.Parse(acRow["CrIntRate"].ToString()) == 0)
                    {
                        acRow["CrIntRate"] = memberRow["CrIntRate"];
                    }
                    if (decimal.Parse(acRow["BalIntRate"].ToString()) == 0)
                    {
                        acRow["BalIntRate"] = memberRow["BalIntRate"];
                    }

                    diffDays = Utility.dayDifference(DateTime.Parse(memberRow["Dt"].ToString()), DateTime.Parse(acRow["Dt"].ToString()));
                    if (j == acRowCount)
                    {
                        // The last period counts its end date as well, so the to date itself earns
                        // interest.
                        diffDays++;
                    }
                    prevBal = decimal.Parse(memberRow["Balance"].ToString());
                    // A positive balance is priced at the Cr rate and a negative one at the Dr
                    // rate on its absolute value; a zero balance earns neither.
                    if (prevBal > 0)
                    {
                        previntRate = decimal.Parse(acRow["CrIntRate"].ToString());
                        // Simple interest on an annual percentage over a 365-day year. Example:
                        // balance 100000, rate 6, 30 days gives 100000 × 6 × 30 / 36500 =
                        // 493.1506, stored as 493.15.
                        CrintAmt = (prevBal * previntRate * diffDays) / 36500;
                    }
                    else if (prevBal < 0)
                    {
                        previntRate = decimal.Parse(acRow["DrIntRate"].ToString());
                        DrintAmt = (prevBal * (-1) * previntRate * diffDays) / 36500;
                    }
                    previntRate = decimal.Parse(acRow["BalIntRate"].ToString());
                    // IntAmount uses the balance rate on the absolute balance, whichever side the
                    // balance is on.
                    BalIntAmt = (Math.Abs(prevBal) * previntRate * diffDays) / 36500;
                    memberRow["DrIntAmount"] = Math.Round(DrintAmt, 2);
                    memberRow["CrIntAmount"] = Math.Round(CrintAmt, 2);
                    memberRow["IntAmount"] = Math.Round(BalIntAmt, 2);
                    memberRow["DiffDays"] = diffDays;
                    
                    // RepToDt is the last day the period covers: the to date for the final period,
                    // the same day for a one-day period, otherwise the day before the next row.
                    if (j == acRowCount)
                    {
                        memberRow["RepToDt"] = acRow["Dt"];
                    }
                    else if (diffDays == 1)
                    {
                        memberRow["RepToDt"] = memberRow["Dt"];
                    }
                    else
                    {
                        memberRow["RepToDt"] = DateTime.Parse(acRow["Dt"].ToString()).AddDays(-1);
                    }
                }
                memberRow = acRow;
            }
        }

        public decimal getAcBalanceByCondi(string filterCondiString)
        {
            BReconcilTranDB bReconcilTranDB = new BReconcilTranDB();
            // filterCondiString is handed to BReconcilTranDB unchanged.
            return bReconcilTranDB.getAcBalanceByCondi(filterCondiString);           
        }

        public DataSet getHoBranchTransactionLedger(string filterCondiString)
        {
            BReconcilTranDB bReconcilTranDB = new BReconcilTranDB();
            // filterCondiString is handed to BReconcilTranDB unchanged.
            return bReconcilTranDB.getHoBranchTransactionLedger(filterCondiString);      
        }

        #endregion
    }
}
