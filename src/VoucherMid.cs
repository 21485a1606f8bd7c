/*
 * Prepares, checks and posts vouchers held in a VoucherMidDS, and wraps voucher queries on
 * DAL.VoucherMidDB. A save runs setData to normalize the Billmast header and its detail tables,
 * then validate for in-memory rules, then tranValidate for database checks under account locks
 * inside the caller's transaction, and finally VoucherMidDB.post. Every stage reads
 * Billmast.Rows[0] and BillExtra.Rows[0], so both tables need a row. Most checks combine results
 * with a non-short-circuit &, so later checks still run and log to errorData after a failure. The
 * rest covers day-end clearing checks, party and account cash totals built as SQL conditions, and
 * the week window they use.
 */
namespace Mid
{
    /// <summary>
    /// Holds no fields. Each call creates the helpers and data-layer objects it needs, so an
    /// instance carries no state between calls and any method can be used on a fresh instance, as
    /// validateCCDayEndVoucher and ValidateDayEndClearingDifferenceADj do with their own
    /// VoucherMid.
    /// </summary>
    public class VoucherMid
    {
        /// <summary>
        /// Saving the Voucher 
        /// </summary>
        /// <param name="voucherMidDS">VoucherMidDS</param>
        /// <param name="errorData">out ErrorData</param>
        /// <param name="isValidated">true if any class do verfication else false</param>
        /// <param name="tran">gettranasction of this</param>
        /// <returns>return true if saving is done </returns>
        public bool insert(Mid.DS.VoucherMidDS voucherMidDS, Common.ErrorData errorData,
            bool isValidated, System.Data.IDbTransaction tran, DataAccess.DataBase database,
            string lockAcmastIdString, string strLocId, string yrStartDt, string yrEndDt,
            string dayBeginDt, int isOnline, string bookBeginDT)
        {
            // success starts true so that, when the caller reports the set as already validated,
            // the flow goes straight to the transactional checks.
            bool success = true;

            // isValidated skips both setData and validate. A caller passing true must already have
            // normalized the set; otherwise the balancing cash line, the header totals and the
            // pruning of empty detail rows would all be missing when the set is posted.
            if (!isValidated)
            {
                setData(voucherMidDS, Common.EntryEnum.entryAdd, strLocId, dayBeginDt);

                success = validate(voucherMidDS, errorData, Common.EntryEnum.entryAdd, yrStartDt, yrEndDt, bookBeginDT);
            }

            if (success)
            {
                // Runs only after in-memory validation has passed. For online callers it locks the
                // accounts named in lockAcmastIdString and runs the deposit, loan, share and other
                // sub-account checks inside tran.
                success = tranValidate(voucherMidDS, errorData, tran, database, Common.EntryEnum.entryAdd, lockAcmastIdString, yrStartDt, yrEndDt, isOnline);
            }

            if (success)
            {
                // Posting uses the same transaction and database object as the checks. This method
                // neither commits nor rolls back tran; the caller that owns the transaction does.
                DAL.VoucherMidDB voucherMidDB = new DAL.VoucherMidDB();
                success = voucherMidDB.post(voucherMidDS, Common.EntryEnum.entryAdd, tran, database, errorData);
            }
            // The result is false at the first failed stage, and later stages are not attempted;
            // the failing stage has written its messages to errorData.
            return success;
        }

        /// <summary>
        /// Posts without setData or validate: only the transactional checks run, with the explicit
        /// connection passed to them, and then the set is posted in entryAdd mode. The caller must
        /// hand in a set whose header, totals and detail rows are already complete.
        /// </summary>
        public bool insertWalletSet(Mid.DS.VoucherMidDS voucherMidDS, Common.ErrorData errorData,
            System.Data.IDbTransaction tran, DataAccess.DataBase database,
            string lockAcmastIdString, string strLocId, string yrStartDt, string yrEndDt,
            string dayBeginDt, int isOnline, string bookBeginDT, System.Data.IDbConnection connection)
        {
            bool success = tranValidate(voucherMidDS, errorData, tran, database, Common.EntryEnum.entryAdd, lockAcmastIdString, yrStartDt, yrEndDt, isOnline, connection);

            if (success)
            {
                DAL.VoucherMidDB voucherMidDB = new DAL.VoucherMidDB();
                success = voucherMidDB.post(voucherMidDS, Common.EntryEnum.entryAdd, tran, database, errorData);
            }
            return success;
        }

        /// <summary>
        /// Updating the Voucher 
        /// </summary>
        /// <param name="voucherMidDS">VoucherMidDS</param>
        /// <param name="errorData">out ErrorData</param>
        /// <param name="isValidated">true if any class do verfication else false</param>
        /// <param name="tran">gettranasction of this</param>
        /// <returns>return true if updation is done </returns>
        public bool update(Mid.DS.VoucherMidDS voucherMidDS, Common.ErrorData errorData, bool isValidated,
            System.Data.IDbTransaction tran, DataAccess.DataBase database,
            string lockAcmastIdString, string strLocID, string yrStartDt, string yrEndDt,
            string dayBeginDt, int isOnline, string bookBeginDT)
        {
            // Same pipeline as insert, in edit mode. Edit mode changes which rules run; for
            // example, validate re-checks a sub-account's closed, disabled, authentication and
            // inactive status only when the line's AcSubId differs from its original row version.
            bool success = true;

            if (!isValidated)
            {
                setData(voucherMidDS, Common.EntryEnum.entryEdit, strLocID, dayBeginDt);

                success = validate(voucherMidDS, errorData, Common.EntryEnum.entryEdit, yrStartDt, yrEndDt, bookBeginDT);
            }

            if (success)
            {
                success = tranValidate(voucherMidDS, errorData, tran, database, Common.EntryEnum.entryEdit, lockAcmastIdString, yrStartDt, yrEndDt, isOnline);
            }

            if (success)
            {

                DAL.VoucherMidDB voucherMidDB = new DAL.VoucherMidDB();
                success = voucherMidDB.post(voucherMidDS, Common.EntryEnum.entryEdit, tran, database, errorData);
            }
            return success;
        }

        /// <summary>
        /// method that deletes the Voucher
        /// </summary>
        /// <param name="voucherMidDS">VoucherMidDS</param>
        /// <param name="errorData">out ErrorData</param>
        /// <param name="isValidated">true if any class do verfication else false</param>
        /// <param name="tran">gettranasction of this</param>
        /// <returns>return true if deletion is done </returns>
        public bool delete(Mid.DS.VoucherMidDS voucherMidDS, Common.ErrorData errorData, bool isValidated,
            System.Data.IDbTransaction tran, DataAccess.DataBase database,
            string lockAcmastIdString, string yrStartDt, string yrEndDt, int isOnline)
        {
            // isValidated doubles as the starting result: true skips validateDel entirely and goes
            // straight to the transactional checks.
            bool success = isValidated;

            if (!success)
            {
                // validateDel checks the restriction date, inventory references, thrift deposit
                // references and, when isOnline is 1, later transactions on the same sub-accounts.
                success = validateDel(voucherMidDS, errorData, isOnline);
            }

            if (success)
            {
                // Deletion still passes the transactional checks in entryDelete mode, which also
                // take the account locks.
                success = tranValidate(voucherMidDS, errorData, tran, database, Common.EntryEnum.entryDelete, lockAcmastIdString, yrStartDt, yrEndDt, isOnline);
            }

            if (success)
            {
                try
                {
                    // FillDeleteFlag is given the BillMast table name and its key column before
                    // posting in delete mode. Any exception from it or from post becomes a false
                    // result, with nothing added to errorData here.
                    BusinessRules.BusinessHelper.FillDeleteFlag(voucherMidDS, "BillMast", "BillMastId");
                    DAL.VoucherMidDB voucherMidDB = new DAL.VoucherMidDB();
                    success = voucherMidDB.post(voucherMidDS, Common.EntryEnum.entryDelete, tran, database, errorData);
                }
                catch
                {
                    success = false;
                }
            }
            return success;
        }

        /// <summary>
        /// Hands the set to DataBase.postanyway with the given entry mode, bypassing setData,
        /// validate and tranValidate. It creates its own DataBase object and passes no transaction.
        /// Any exception is swallowed and reported only as false, so the caller gets no error text.
        /// </summary>
        public bool postAnyWay(Mid.DS.VoucherMidDS voucherMidDS, Common.EntryEnum entry)
        {
            try
            {
                DataAccess.DataBase database = new DataAccess.DataBase();
                database.postanyway(voucherMidDS, entry);
                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Fetching the required data from the VoucherMid 
        /// </summary>
        /// <param name="voucherMidDS">ref: Contains all the required table</param>
        /// <param name="billmastID">id of the voucher</param>
        public void fillByID(Mid.DS.VoucherMidDS voucherMidDS, string billmastID)
        {
            // Loads the voucher with this id into the typed set through a new VoucherMidDB;
            // fillTableByID further down is a separate entry point on the same data layer.
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            voucherMidDB.fillByID(voucherMidDS, billmastID);
        }
        /// <summary>
        /// Fetching the required data from the VoucherMid 
        /// </summary>
        /// <param name="ds">ref: Contains all the required table</param>
        /// <param name="billmastID">id of the voucher</param>
        public void fillByCloneBillMastID(System.Data.DataSet ds, string billmastID)
        {
            // Takes a plain DataSet rather than the typed VoucherMidDS, so callers can pass a set
            // of their own shape.
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            voucherMidDB.fillByCloneBillMastID(ds, billmastID);
        }
        /// <summary>
        /// Fetching the required data from the VoucherMid 
        /// </summary>
        /// <param name="billmastID">id of the voucher</param>
        public System.Data.DataSet getentityproperty(string billmastID)
        {
            // Returns whatever set the data layer builds for this id; nothing is added or checked
            // here.
            DAL.VoucherMidDB voucherMidDB = new DAL.VoucherMidDB();
            return voucherMidDB.getentityproperty(billmastID);
        }
        /// <summary>
        /// check and set the necessary data before saving or updaint
        /// </summary>
        /// <param name="voucherMidDS">VoucherMidDS</param>
        /// <param name="entry">Entry add or edit</param>
        public void setData(Mid.DS.VoucherMidDS voucherMidDS, Common.EntryEnum entry, string strLocID, string dayBeginDT)
        {
            // Passes a null connection, which every helper below receives as-is when it looks up
            // accounts, configuration and new ids.
            setData(voucherMidDS, entry, strLocID, dayBeginDT, null);
        }
        /// <summary>
        /// The steps run in a fixed order. Billmast is prepared first because every later step
        /// reads its Rows[0]. setAutoAccountToVoucher precedes setDatatoVoucher so the cash line it
        /// may add is stamped with type, date and section. setDescCodeToVoucher follows both
        /// because it reads TotDr and TotCr, which setAutoAccountToVoucher refreshes.
        /// setDataToVoMast comes after the voucher steps so its orphan check sees their final
        /// lines.
        /// </summary>
        public void setData(Mid.DS.VoucherMidDS voucherMidDS, Common.EntryEnum entry, string strLocID, string dayBeginDT,System.Data.IDbConnection connection)
        {
            setDataToBillmast(voucherMidDS.Tables["Billmast"], entry,connection);
            // Billmast must hold at least one row; only the first row is treated as the voucher
            // header by every step below.
            System.Data.DataRow myBillMastRow = voucherMidDS.Tables["Billmast"].Rows[0];

            // BillExtra must also hold a first row; the header's location and form type decide its
            // DayBeginDt, and TotInt is recomputed from VoLoanDet.
            setDataToBillExtra(myBillMastRow, voucherMidDS.Tables["BillExtra"], voucherMidDS.Tables["VoLoanDet"], entry, strLocID, dayBeginDT);

            // Only removes SecurityOut rows that lack an account. The SecurityOut rows for
            // account-closing loans are added later by setDataToVoLoanDet, with their account set,
            // so they are not affected by this pruning.
            setDataToSeurityOut(voucherMidDS, entry);

            setDataToVoLoanDet((System.Data.DataSet)voucherMidDS, entry, connection);

            setDataToVoDepoDet((System.Data.DataSet)voucherMidDS, entry, connection);

            setDataToVoShareDet(voucherMidDS, entry);

            // May add or rewrite the cash-account line so the two sides balance, and then points
            // BillExtra.DefVomastId at that line's VoMast.
            setAutoAccountToVoucher(voucherMidDS, entry, connection);

            // Copies header fields onto each voucher line and, for core-bank companies, rebuilds
            // the #IS inter-location lines.
            setDatatoVoucher(voucherMidDS, entry, connection);

            // For #7, #8 and #10 this matches grouped line sums against Billmast TotDr and TotCr,
            // which setAutoAccountToVoucher has just refreshed, so it must stay after that call.
            setDescCodeToVoucher(myBillMastRow, voucherMidDS.Tables["Voucher"], connection);

            // Runs after the voucher steps so that VoMast rows no voucher line points to can be
            // found and dropped together with their detail rows.
            setDataToVoMast(voucherMidDS, entry);

            setDataToDispTrack(voucherMidDS.Tables["DispTrack"], myBillMastRow);

            setDataToCqTrack(voucherMidDS.Tables["CqTrack"], myBillMastRow);

            setDataPmcDet(voucherMidDS, entry);

            setDataBrVoDet(voucherMidDS, entry);

            setDataToAcRefMastAndDet(voucherMidDS, entry);

            setDataToVoLnUsedDet(voucherMidDS, entry);

            setDataToVoInsuDet(voucherMidDS, entry);

            setDataVoRentDet(voucherMidDS, entry);

            setDataToVoAssetExtra(voucherMidDS, entry);

            setDataToVoAssetDet(voucherMidDS, entry);

            // Contains is tested only for PaySalTrDet and LimitCCLMast (LimitCCLDet is read
            // alongside the latter); the other tables used above are read without such a test and
            // must exist in the set.
            if (voucherMidDS.Tables.Contains("PaySalTrDet"))
                setDataPaySalTrDet(voucherMidDS.Tables["PaySalTrDet"], myBillMastRow);

            if (voucherMidDS.Tables.Contains("LimitCCLMast"))
                setDataLimitCCL(voucherMidDS.Tables["LimitCCLMast"], voucherMidDS.Tables["LimitCCLDet"], myBillMastRow);

            setDataVoTDSDet(voucherMidDS.Tables["VoTDSDet"]);

            System.Data.DataRow[] rows;

            // Lines left with both Dr and Cr at zero are removed after all steps have run, which
            // also removes the #IS lines setDatatoVoucher zeroed. The filter needs both columns
            // equal to 0, so a line with null in either column is kept.
            rows = voucherMidDS.Tables["voucher"].Select("Dr=0 AND Cr=0");
            if (rows.Length > 0)
                SmUtils.TableHelper.deleteRows(rows);

            // BillmastDet rows that reference no other bill are dropped.
            rows = voucherMidDS.Tables["BillmastDet"].Select("RefBillmastId IS NULL");
            if (rows.Length > 0)
                SmUtils.TableHelper.deleteRows(rows);

            // A fallback: the header totals are recomputed from all remaining lines only when
            // either total is missing or zero. Unlike the sums in setAutoAccountToVoucher, this
            // one does not exclude #IS lines or lines with a nonzero r. Example: lines Dr 300 and
            // Cr 300 with TotDr stored as 0 give TotDr 300 and TotCr 300.
            if (myBillMastRow.IsNull("TotDr") || decimal.Parse(myBillMastRow["TotDr"].ToString()) == 0
                || myBillMastRow.IsNull("TotCr") || decimal.Parse(myBillMastRow["TotCr"].ToString()) == 0)
            {
                object drTotal = voucherMidDS.Tables["Voucher"].Compute("SUM(DR)", null);
                object crTotal = voucherMidDS.Tables["Voucher"].Compute("SUM(CR)", null);

                myBillMastRow["TotDr"] = (drTotal == System.DBNull.Value) ? 0 : decimal.Parse(drTotal.ToString());
                myBillMastRow["TotCr"] = (crTotal == System.DBNull.Value) ? 0 : decimal.Parse(crTotal.ToString());
            }

            // GST data is derived only when service tax is enabled, and then only for #1 and #7,
            // or for #2 when GST input is also enabled.
            if (Common.Settings.generalSetting.isServiceTaxEnabled)
            {
                string strEntryType = myBillMastRow["VcTypeId"].ToString();

                if (strEntryType == "#1" || strEntryType == "#7" ||
                    (strEntryType == "#2" && Common.Settings.generalSetting.isGSTInputEnabled))
                {
                    ServiceTax serviceTax = new ServiceTax();
                    serviceTax.setVoucherGSTDataFromDetTable(voucherMidDS);
                }
            }
        }

        /// <summary>
        /// Auto Additional Line Ledger insertion in Voucher
        /// </summary>
        /// <param name="voucherMidDS"></param>
        private void setAutoAccountToVoucher(Mid.DS.VoucherMidDS voucherMidDS, Common.EntryEnum entry)
        {
            // Passes a null connection to the full form.
            setAutoAccountToVoucher(voucherMidDS, entry, null);
        }
        /// <summary>
        /// Balances the voucher through the configured cash account. netTotal is Cr minus Dr over
        /// lines other than #IS whose r is 0; when it is nonzero, a cash line absorbs the
        /// difference. #1, and #8 with positive netTotal, take the Dr-side path; #2, and #8 with
        /// negative netTotal, take the Cr-side path; other types get no cash line. Header totals
        /// are then refreshed except for #AQ348.
        /// </summary>
        private void setAutoAccountToVoucher(Mid.DS.VoucherMidDS voucherMidDS, Common.EntryEnum entry,System.Data.IDbConnection connection)
        {
            System.Data.DataRow myBillMastRow = voucherMidDS.Tables["BillMast"].Rows[0];

            string strVcTypeId = myBillMastRow["VcTypeId"].ToString();
            // CashId from the general settings is the account that receives the balancing amount;
            // it is compared by exact string in every filter below.
            string strCashFleet = Common.Settings.generalSetting.CashId;

            //For Contra Voucher - reset cash a/c to rebuild 
            if (strVcTypeId == "#8")
            {
                // Zeroing every cash line first means netTotal is worked out from the other lines
                // alone, so the rebuilt cash amount does not keep whatever was typed on the cash
                // line.
                System.Data.DataRow[] dtRowCashAcc = voucherMidDS.Tables["Voucher"].Select("AcmastId ='" + strCashFleet + "'");
                if (dtRowCashAcc.Length > 0)
                {
                    foreach (System.Data.DataRow rowCashFleet in dtRowCashAcc)
                    {
                        // DataTable.Select returns only current rows, so deleted rows are not
                        // expected here; the same test matters in the loops over Rows elsewhere,
                        // where deleted rows do appear and reading their values throws.
                        if (rowCashFleet.RowState == System.Data.DataRowState.Deleted)
                            continue;

                        rowCashFleet["Dr"] = 0;
                        rowCashFleet["Cr"] = 0;
                    }
                }
            }
            // Compute returns DBNull when no line matches the filter, which the next two lines
            // turn into 0.
            object drTotalObj = voucherMidDS.Tables["Voucher"].Compute("Sum(Dr)", "AcmastId <> '#IS' AND r=0");
            object crTotalObj = voucherMidDS.Tables["Voucher"].Compute("Sum(Cr)", "AcmastId <> '#IS' AND R=0");
            decimal drTotal = (drTotalObj == System.DBNull.Value) ? 0 : decimal.Parse(drTotalObj.ToString());
            decimal crTotal = (crTotalObj == System.DBNull.Value) ? 0 : decimal.Parse(crTotalObj.ToString());
            // netTotal is positive when the Cr side is larger. Example: lines Cr 500 and Dr 200
            // give netTotal 300, so 300 more must land on the Dr side.
            decimal netTotal = crTotal - drTotal;
            System.Data.DataRow newRow;
            if (netTotal != 0)
            {
                // Max(Slno) across all voucher lines (0 when there are none); the balancing line
                // is renumbered to come after them.
                object maxSlno = voucherMidDS.Tables["Voucher"].Compute("Max(Slno)", "1=1");
                int maxSlnoNo = (maxSlno == System.DBNull.Value) ? 0 : int.Parse(maxSlno.ToString());

                if (strVcTypeId == "#1" || (strVcTypeId == "#8" && netTotal > 0))
                {
                    // drForsuchAc is the Dr already on cash lines; this filter is not limited to
                    // r=0. Worked example: a cash line Dr 100, another line Dr 100 and a line Cr
                    // 500 give drTotal 200, crTotal 500, netTotal 300 and drForsuchAc 100, so
                    // toalDr = 400 and the reused cash line becomes Dr 400, leaving 500 on each
                    // side.
                    object cashDrObj = voucherMidDS.Tables["Voucher"].Compute("Sum(Dr)", "AcmastId ='" + strCashFleet + "'");
                    decimal drForsuchAc = (cashDrObj == System.DBNull.Value) ? 0 : decimal.Parse(cashDrObj.ToString());

                    // An existing cash line with no Cr is reused; only when none exists is a new
                    // VoMast and voucher line pair created, with prefix #BY.
                    System.Data.DataRow[] dtRowCashAcc = voucherMidDS.Tables["Voucher"].Select("AcmastId ='" + strCashFleet + "' AND ( CR = 0 OR CR IS NULL)");
                    if (dtRowCashAcc.Length > 0)
                        newRow = dtRowCashAcc[0];
                    else
                        newRow = setNewVoucherRow(myBillMastRow, voucherMidDS.Tables["Voucher"], voucherMidDS.Tables["VoMast"],"#BY",connection);

                    decimal toalDr = drForsuchAc + netTotal;

                    // A negative toalDr means the cash line must sit on the Cr side: prefix #TO,
                    // the amount made positive, Dr cleared.
                    if (toalDr < 0)
                    {
                        newRow["PrefixID"] = "#TO";
                        newRow["CR"] = System.Math.Abs(toalDr);
                        newRow["DR"] = 0;
                    }
                    else
                    {
                        newRow["PrefixID"] = "#BY";
                        newRow["DR"] = System.Math.Abs(toalDr);
                        newRow["CR"] = 0;
                    }

                    // The line gets Slno max+1 even when it was reused, so it always ends up last;
                    // its VoMast becomes BillExtra's DefVomastId.
                    newRow["SlNo"] = maxSlnoNo + 1;
                    voucherMidDS.Tables["BillExtra"].Rows[0]["DefVomastId"] = newRow["VomastId"];
                }
                else if (strVcTypeId == "#2" || (strVcTypeId == "#8" && netTotal < 0))
                {
                    // Mirror of the branch above. Example: a single line Dr 500 and no cash line
                    // give netTotal -500 and crForsuchAc 0, so toalCr = 0 - (-500) = 500 and a new
                    // cash line gets Cr 500 with prefix #TO.
                    object cashCrObj = voucherMidDS.Tables["Voucher"].Compute("Sum(Cr)", "AcmastId ='" + strCashFleet + "'");
                    decimal crForsuchAc = (cashCrObj == System.DBNull.Value) ? 0 : decimal.Parse(cashCrObj.ToString());

                    System.Data.DataRow[] dtRowCashAcc = voucherMidDS.Tables["Voucher"].Select("AcmastId ='" + strCashFleet + "' AND (DR = 0 OR DR IS NULL)");
                    if (dtRowCashAcc.Length > 0)
                        newRow = dtRowCashAcc[0];
                    else
                        newRow = setNewVoucherRow(myBillMastRow, voucherMidDS.Tables["Voucher"], voucherMidDS.Tables["VoMast"], "#TO",connection);

                    decimal toalCr = crForsuchAc - netTotal;

                    // A negative toalCr flips the cash line to the Dr side with prefix #BY.
                    if (toalCr < 0)
                    {
                        newRow["PrefixID"] = "#BY";  
                        newRow["DR"] = System.Math.Abs(toalCr);
                        newRow["CR"] = 0;  
                    }
                    else  
                    {
                        newRow["PrefixID"] = "#TO";  
                        newRow["CR"] = System.Math.Abs(toalCr);
                        newRow["DR"] = 0;  
                    }

                    newRow["SlNo"] = maxSlnoNo + 1;
                    voucherMidDS.Tables["BillExtra"].Rows[0]["DefVomastId"] = newRow["VomastId"];
                }
            }
            // For every type except #AQ348 the header totals are refreshed after balancing, with
            // the same #IS and r exclusions as the netTotal sums; #AQ348 keeps whatever totals it
            // already had.
            if (strVcTypeId != "#AQ348")
            {
                // update the totals
                drTotalObj = voucherMidDS.Tables["Voucher"].Compute("Sum(Dr)", "AcmastId <> '#IS' AND r=0");
                crTotalObj = voucherMidDS.Tables["Voucher"].Compute("Sum(Cr)", "AcmastId <> '#IS' AND r=0");

                myBillMastRow["TotDr"] = (drTotalObj == System.DBNull.Value ? 0 : decimal.Parse(drTotalObj.ToString()));
                myBillMastRow["TotCr"] = (crTotalObj == System.DBNull.Value ? 0 : decimal.Parse(crTotalObj.ToString()));
            }
        }

        /// <summary>
        /// Call this method if there is no Voucher Row exist for Auto entry
        /// </summary>
        /// <param name="myBillMastRow">parent Row</param>
        /// <param name="myVoucherTable">Voucher table</param>
        /// <param name="myVoMastTable">vomast table</param>
        /// <param name="prefixID"></param>
        /// <returns></returns>
        private System.Data.DataRow setNewVoucherRow(System.Data.DataRow myBillMastRow,
            System.Data.DataTable myVoucherTable, System.Data.DataTable myVoMastTable, string prefixID)
        {
            // Passes a null connection to the full form.
            return setNewVoucherRow(myBillMastRow, myVoucherTable, myVoMastTable, prefixID,null);
        }
        /// <summary>
        /// Creates a VoMast row and a voucher line for the cash account, both under the header's
        /// BillMastId, and links the line to the new VoMast. Fresh ids come from
        /// BusinessHelper.NewPrimaryID per table. The line starts at Dr 0 and Cr 0; the caller sets
        /// amounts, prefix and Slno.
        /// </summary>
        private System.Data.DataRow setNewVoucherRow(System.Data.DataRow myBillMastRow,
            System.Data.DataTable myVoucherTable, System.Data.DataTable myVoMastTable, string prefixID,System.Data.IDbConnection connection)
        {
            object maxSlno;
 
            // The number passed to FillLink is that table's current Max(Slno), or 1 when the table
            // has no rows; the same rule is applied to the voucher table below.
            maxSlno = myVoMastTable.Compute("Max(Slno)", "1=1");
            System.Data.DataRow vomastRow = myVoMastTable.NewRow();
            vomastRow["VoMastId"] = BusinessRules.BusinessHelper.NewPrimaryID(connection,"VoMast");
            vomastRow["BillMastId"] = myBillMastRow["BillMastId"];
            vomastRow["AcMastId"] = Common.Settings.generalSetting.CashId;
            Common.Utility.FillLink(vomastRow, myBillMastRow, "BillMastId", myBillMastRow["BillMastId"].ToString(), (maxSlno == System.DBNull.Value ? 1 : int.Parse(maxSlno.ToString())));
            // The VoMast row is added before the voucher line is built, so the line can take its
            // VomastId.
            myVoMastTable.Rows.Add(vomastRow);

            maxSlno = myVoucherTable.Compute("Max(Slno)", "1=1");
            System.Data.DataRow voucherRow = myVoucherTable.NewRow();
            voucherRow["VoucherId"] = BusinessRules.BusinessHelper.NewPrimaryID(connection,"Voucher");
            voucherRow["BillMastId"] = myBillMastRow["BillMastId"];
            voucherRow["PrefixId"] = prefixID;
            voucherRow["AcMastId"] = Common.Settings.generalSetting.CashId;
            voucherRow["VoMastId"] = vomastRow["VomastId"];
            voucherRow["Dr"] = 0;
            voucherRow["Cr"] = 0;
            Common.Utility.FillLink(voucherRow, myBillMastRow, "BillMastId", myBillMastRow["BillMastId"].ToString(), (maxSlno == System.DBNull.Value ? 1 : int.Parse(maxSlno.ToString())));
            myVoucherTable.Rows.Add(voucherRow);
            return voucherRow;
        }


        /// <summary>
        /// Passes a null connection to the full form.
        /// </summary>
        private void setDataToBillmast(System.Data.DataTable dtbBillmast,Common.EntryEnum entry)
        {
            setDataToBillmast(dtbBillmast, entry, null);
        }
        /// <summary>
        /// Header defaults are handled by MidBSHelper.setDataToBillmast; the entry mode and
        /// connection are passed straight through.
        /// </summary>
        private void setDataToBillmast(System.Data.DataTable dtbBillmast,Common.EntryEnum entry,System.Data.IDbConnection connection)
        {
            MidBSHelper midBSHelper = new MidBSHelper();
            midBSHelper.setDataToBillmast(dtbBillmast, entry,connection);
        }

        /// <summary>
        /// Fills BillExtra's first row from the header: DataPostType defaults to 0, and dt and
        /// SecId are copied only when null, so values already present are kept.
        /// </summary>
        private void setDataToBillExtra(System.Data.DataRow myBillMastRow, System.Data.DataTable dtbBillExtra,
                                     System.Data.DataTable dtbVoloanDet, Common.EntryEnum entry, string strLocID, string dayBeginiDt)
        {
            System.Data.DataRow billExtraRow = dtbBillExtra.Rows[0];

            if (billExtraRow["DataPostType"] == System.DBNull.Value)
                billExtraRow["DataPostType"] = 0;

            if (billExtraRow["dt"] == System.DBNull.Value)
                billExtraRow["dt"] = myBillMastRow["dt"];

            if (billExtraRow["SecId"] == System.DBNull.Value)
                billExtraRow["SecId"] = myBillMastRow["SecId"];

            // DayBeginDt is written only on add; on edit it is left as loaded. On add, only form
            // type 5 receives a day-begin date and every other form type gets DBNull.
            if (entry == Common.EntryEnum.entryAdd)
            {
                if (myBillMastRow["VoFormType"].ToString().Trim() == "5")
                {
                    string dayBeginDt;

                    // For the caller's own location the passed day-begin date is used; for any
                    // other location it is looked up through Loc.getDayBeginDate.
                    if (myBillMastRow["LocId"].ToString().Equals(strLocID))
                    {
                        dayBeginDt = dayBeginiDt;
                    }
                    else
                    {
                        BusinessRules.Loc locMethods = new BusinessRules.Loc();
                        dayBeginDt = locMethods.getDayBeginDate(myBillMastRow["LocId"].ToString());
                    }

                    // An empty day-begin date stores DBNull rather than passing an empty string
                    // through CleanDate.
                    if (string.IsNullOrEmpty(dayBeginDt))
                    {
                        billExtraRow["DayBeginDt"] = System.DBNull.Value;
                    }
                    else
                    {
                        billExtraRow["DayBeginDt"] = Common.Utility.CleanDate(dayBeginDt);
                    }
                }
                else
                {
                    billExtraRow["DayBeginDt"] = System.DBNull.Value;
                }
            }

            // TotInt is the Cr sum of VoLoanDet lines for #INT-NORMAL and #INT-PENAL, recomputed
            // on every call. Example: lines Cr 40 and Cr 10 give 50; no matching line makes
            // Compute return DBNull, stored as 0.
            object totIntObj = dtbVoloanDet.Compute("SUM(CR)", "ElementId IN('#INT-NORMAL','#INT-PENAL')");

            billExtraRow["TotInt"] = (totIntObj == System.DBNull.Value) ? 0 : decimal.Parse(totIntObj.ToString());
        }

        /// <summary>
        /// Prunes VoMast and then normalizes what remains: drops rows with no account and #IS rows
        /// whose Amount is 0, then, for #1, #2 and #7, drops VoMast rows no voucher line points to
        /// together with their detail rows, and finally stamps Dt and turns empty AcHeadId or
        /// AcSubId into DBNull.
        /// </summary>
        public void setDataToVoMast(System.Data.DataSet voucherMidDS, Common.EntryEnum entry)
        {
            System.Data.DataRow[] myVomastRows;

            myVomastRows = voucherMidDS.Tables["VoMast"].Select("AcmastId IS NULL OR AcmastId ='' OR (Acmastid ='#IS' AND Amount =0)");

            if (myVomastRows.Length > 0)
                SmUtils.TableHelper.deleteRows(myVomastRows);

            System.Data.DataRow[] deletableRows;

            string voMastID;

            string vcTypeID = voucherMidDS.Tables["Billmast"].Rows[0]["VcTypeId"].ToString();

            System.Data.DataRow myVomastRow;

            // Orphan removal runs only for these three types; for any other type a VoMast row with
            // no voucher lines stays in the set.
            if (vcTypeID == "#1" || vcTypeID == "#2" || vcTypeID == "#7")
            {
                foreach (System.Data.DataRow myRow in voucherMidDS.Tables["Vomast"].Rows)
                {
                    myVomastRow = myRow;
                    if (myVomastRow.RowState == System.Data.DataRowState.Deleted)
                        continue;

                    // A VoMast row counts as orphaned when Select finds no current voucher line
                    // with its VomastId. Marking and deleting are separate passes because deleting
                    // an added row removes it from Rows, which would break the enumeration of Rows
                    // in this loop.
                    myVomastRows = voucherMidDS.Tables["Voucher"].Select("VomastId ='" + myVomastRow["VomastId"] + "'");

                    if (myVomastRows.Length <= 0)
                        myVomastRow["Fillflag"] = -25; //used to delete this Master row which have no voucher row
                }

                myVomastRows = voucherMidDS.Tables["Vomast"].Select("Fillflag = -25");
                if (myVomastRows.Length > 0)
                {
                    foreach (System.Data.DataRow myRow in myVomastRows)
                    {
                        myVomastRow = myRow;

                        if (myVomastRow.RowState == System.Data.DataRowState.Deleted)
                            continue;

                        voMastID = myVomastRow["VomastId"].ToString();

                        // Each orphan's rows in eight detail tables keyed by VomastId are removed
                        // before the VoMast rows themselves, so no detail row is left pointing at
                        // a removed VoMast.
                        deletableRows = voucherMidDS.Tables["VoLoanDet"].Select("VomastId='" + voMastID + "'");

                        if (deletableRows.Length > 0)
                            SmUtils.TableHelper.deleteRows(deletableRows);

                        deletableRows = voucherMidDS.Tables["VoDepoDet"].Select("VomastId='" + voMastID + "'");

                        if (deletableRows.Length > 0)
                            SmUtils.TableHelper.deleteRows(deletableRows);

                        deletableRows = voucherMidDS.Tables["VoShareDet"].Select("VomastId='" + voMastID + "'");

                        if (deletableRows.Length > 0)
                            SmUtils.TableHelper.deleteRows(deletableRows);

                        deletableRows = voucherMidDS.Tables["BrVoDet"].Select("VomastId='" + voMastID + "'");
                        if (deletableRows.Length > 0)
                            SmUtils.TableHelper.deleteRows(deletableRows);

                        deletableRows = voucherMidDS.Tables["VoDepoRef"].Select("VomastId='" + voMastID + "'");

                        if (deletableRows.Length > 0)
                            SmUtils.TableHelper.deleteRows(deletableRows);

                        deletableRows = voucherMidDS.Tables["CQTrack"].Select("VomastId='" + voMastID + "'");

                        if (deletableRows.Length > 0)
                            SmUtils.TableHelper.deleteRows(deletableRows);

                        deletableRows = voucherMidDS.Tables["VoLnUsedDet"].Select("VomastId='" + voMastID + "'");

                        if (deletableRows.Length > 0)
                            SmUtils.TableHelper.deleteRows(deletableRows);

                        deletableRows = voucherMidDS.Tables["VoRentDet"].Select("VomastId='" + voMastID + "'");

                        if (deletableRows.Length > 0)
                            SmUtils.TableHelper.deleteRows(deletableRows);
                    }
                    SmUtils.TableHelper.deleteRows(myVomastRows);
                }
            }

            // Every live VoMast row takes the header's DT; deleted rows are skipped because
            // reading a deleted row's values throws.
            foreach (System.Data.DataRow myRow in voucherMidDS.Tables["VoMast"].Rows)
            {
                myVomastRow = myRow;

                if (myVomastRow.RowState == System.Data.DataRowState.Deleted)
                    continue;

                myVomastRow["Dt"] = voucherMidDS.Tables["Billmast"].Rows[0]["DT"];
            }

            // Only empty strings match these filters; null ids are already DBNull and need no
            // change.
            myVomastRows = voucherMidDS.Tables["VoMast"].Select("AcHeadId =''");
            if (myVomastRows.Length > 0)
            {
                foreach (System.Data.DataRow myRow in myVomastRows)
                {
                    myVomastRow = myRow;

                    if (myVomastRow.RowState == System.Data.DataRowState.Deleted)
                        continue;

                    myVomastRow["AcHeadId"] = System.DBNull.Value;
                }
            }
            myVomastRows = voucherMidDS.Tables["VoMast"].Select("AcSubId =''");
            if (myVomastRows.Length > 0)
            {
                foreach (System.Data.DataRow myRow in myVomastRows)
                {
                    myVomastRow = myRow;

                    if (myVomastRow.RowState == System.Data.DataRowState.Deleted)
                        continue;

                    myVomastRow["AcSubId"] = System.DBNull.Value;
                }
            }
        }

        /// <summary>
        /// Passes a null connection to the full form.
        /// </summary>
        public void setDataToVoLoanDet(System.Data.DataSet voucherMidDS, Common.EntryEnum entry)
        {
            setDataToVoLoanDet(voucherMidDS, entry, null);
        }
        /// <summary>
        /// Prunes VoLoanDet, stamps the header's SecId on every remaining loan line, and builds
        /// SecurityOut rows for account-closing principal lines on #LJL accounts.
        /// </summary>
        public void setDataToVoLoanDet(System.Data.DataSet voucherMidDS, Common.EntryEnum entry, System.Data.IDbConnection connection)
        {
            // AND binds tighter than OR, so this selects lines with neither account nor element,
            // plus every line whose Amount is 0. From those, lines of the four recognized elements
            // are kept even at zero; all others are deleted.
            string strCondi = "(AcmastId IS NULL OR AcmastId ='') AND (ElementID IS NULL OR ElementId ='')";
            strCondi += " OR (Amount = 0)";
            System.Data.DataRow[] myRows = voucherMidDS.Tables["VoLoanDet"].Select(strCondi);

            if (myRows.Length > 0)
            {
                string strElementID;
                foreach (System.Data.DataRow myRow in myRows)
                {
                    var dataRow = myRow;

                    if (dataRow.RowState == System.Data.DataRowState.Deleted)
                        continue;

                    strElementID = (dataRow["elementId"] == null || dataRow["ElementId"] == System.DBNull.Value) ? string.Empty : dataRow["elementId"].ToString();

                    // Example: a zero-Amount line with element #PRINCIPLE stays; a zero-Amount
                    // line with any other element id, or with none, is deleted.
                    if (strElementID == "#PRINCIPLE" || strElementID == "#INT-NORMAL" ||
                        strElementID == "#INT-PENAL" || strElementID == "#INT-REBATE")
                        continue;
                    else
                        dataRow.Delete(); //irrelevent loanDet row will be deleted
                }
            }

            BusinessRules.Account accountMethods = new BusinessRules.Account();
            Loan.LnSecurityOut lnSecurityOutMethods = new Loan.LnSecurityOut();

            // Deletion above walked the Select array, so the table can now be enumerated; deleted
            // rows still appear in Rows and are skipped.
            foreach (System.Data.DataRow myRow in voucherMidDS.Tables["VoLoanDet"].Rows)
            {
                System.Data.DataRow voLoanDetRow = myRow;

                if (voLoanDetRow.RowState == System.Data.DataRowState.Deleted)
                    continue;

                voLoanDetRow["SecId"] = voucherMidDS.Tables["BillMast"].Rows[0]["SecId"];

                if (voLoanDetRow["ElementID"].ToString() == "#PRINCIPLE")
                {
                    // Rows.Find looks VoMast up by its primary key, so each principal line's
                    // VomastId must name a VoMast row present in the set.
                    System.Data.DataRow vomastRow = voucherMidDS.Tables["Vomast"].Rows.Find(voLoanDetRow["VomastId"]);

                    // SecurityOut rows are built only for principal lines whose VoMast VoTrTypeId
                    // is #ACCLOSE and whose account's acactid is #LJL.
                    if (vomastRow["VoTrTypeId"].ToString().Trim().ToUpper() == "#ACCLOSE")
                    {
                        Common.Model.Account latestAcMProp = accountMethods.getAcProperties(voLoanDetRow["AcmastId"].ToString(), connection);

                        if (latestAcMProp.acactid == "#LJL")
                        {
                            // SecurityOut rows are matched with the ids crossed over: their
                            // AcmastId holds the loan line's AcSubId and their AcHeadId the loan
                            // line's AcmastId, the same mapping setDataToSeurityOut writes. Every
                            // matching row is refreshed from the header.
                            System.Data.DataRow[] securityOutRows = voucherMidDS.Tables["SecurityOut"].Select("AcmastId ='" + voLoanDetRow["AcSubId"] + "' AND AcHeadId ='" + voLoanDetRow["AcmastId"] + "'");
                            if (securityOutRows.Length > 0)
                            {
                                foreach (System.Data.DataRow myRow1 in securityOutRows)
                                {
                                    if (myRow1.RowState == System.Data.DataRowState.Deleted)
                                        continue;

                                    setDataToSeurityOut(myRow1, voucherMidDS.Tables["Billmast"].Rows[0], voLoanDetRow, entry);
                                }
                            }
                            else
                            {
                                // With no match, a new SecurityOut row with a fresh id is added
                                // only when isSecurityOutByAuction returns 0 for the sub-account;
                                // otherwise no row is created.
                                if (lnSecurityOutMethods.isSecurityOutByAuction(voLoanDetRow["AcSubId"].ToString()) == 0) //Is Not Auction Securities
                                {
                                    System.Data.DataRow securityOutRow = voucherMidDS.Tables["SecurityOut"].NewRow();
                                    securityOutRow["SecurityOutID"] = BusinessRules.BusinessHelper.NewPrimaryID(connection,"SecurityOut");
                                    voucherMidDS.Tables["SecurityOut"].Rows.Add(securityOutRow);
                                    setDataToSeurityOut(securityOutRow, voucherMidDS.Tables["Billmast"].Rows[0], voLoanDetRow, entry);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// SecurityOut is optional; when present, rows lacking an account are dropped. entry is not
        /// read.
        /// </summary>
        private void setDataToSeurityOut(Mid.DS.VoucherMidDS voucherMidDS, Common.EntryEnum entry)
        {
            if (voucherMidDS.Tables.Contains("SecurityOut"))
            {
                System.Data.DataRow[] myRows = voucherMidDS.Tables["SecurityOut"].Select("AcmastId IS NULL OR Acmastid = ''");
                if (myRows.Length > 0)
                    SmUtils.TableHelper.deleteRows(myRows);
            }
        }

        /// <summary>
        /// Copies the header's audit and location columns, BillmastId and Dt onto a SecurityOut
        /// row, takes its ids from the loan line with AcmastId and AcHeadId crossed over, and ties
        /// it to the loan line's VoMast. entry is not read.
        /// </summary>
        private void setDataToSeurityOut(System.Data.DataRow securityOutRow, System.Data.DataRow billmastRow, System.Data.DataRow voLoanDetRow, Common.EntryEnum entry)
        {
            securityOutRow["MID"] = billmastRow["mid"];
            securityOutRow["UID"] = billmastRow["UID"];
            securityOutRow["UN"] = billmastRow["UN"];
            securityOutRow["UCID"] = billmastRow["UCID"];
            securityOutRow["UC"] = billmastRow["UC"];
            securityOutRow["AID"] = billmastRow["AID"];
            securityOutRow["AP"] = billmastRow["AP"];
            securityOutRow["LOCID"] = billmastRow["LOCID"];
            securityOutRow["SecID"] = billmastRow["SecId"];
            securityOutRow["BillmastId"] = billmastRow["BillmastId"];
            securityOutRow["AcmastId"] = voLoanDetRow["AcSubId"];
            securityOutRow["AcHeadId"] = voLoanDetRow["AcmastId"];
            securityOutRow["Dt"] = billmastRow["Dt"];
            securityOutRow["IsSecuirtyOut"] = 1;//fieldName Is Secuirty Out
            securityOutRow["VomastId"] = voLoanDetRow["VomastId"]; //active vomast row
        }

        /// <summary>
        /// Kept for older callers; forwards to the same logic with a null connection.
        /// </summary>
        [System.Obsolete("Use setDataToVoDepoDet(System.Data.DataSet voucherMidDS, Common.EntryEnum entry) insted", false)]
        public void setDataToVoDepoDetFromInv(System.Data.DataSet voucherMidDS, Common.EntryEnum entry)
        {
            setDataToVoDepoDet(voucherMidDS, entry, null);
        }
        /// <summary>
        /// Passes a null connection to the full form.
        /// </summary>
        public void setDataToVoDepoDet(System.Data.DataSet voucherMidDS, Common.EntryEnum entry)
        {
            setDataToVoDepoDet(voucherMidDS, entry, null);
        }
        /// <summary>
        /// Prunes VoDepoDet, stamps the header's SecId, and, when config #CM503 is 1, builds or
        /// refreshes VoDepoRef rows for #TD principal lines with Cr so each carries a maturity
        /// date.
        /// </summary>
        public void setDataToVoDepoDet(System.Data.DataSet voucherMidDS, Common.EntryEnum entry,System.Data.IDbConnection connection)
        {
            //delete irrelevent rows from VoDepodet
            System.Data.DataRow[] myRows = voucherMidDS.Tables["VoDepoDet"].Select("(AcmastId IS NULL OR AcmastId ='') AND (ElementID IS NULL OR ElementId ='')");
            if (myRows.Length > 0)
                SmUtils.TableHelper.deleteRows(myRows);

            System.Data.DataRow billMastRow = voucherMidDS.Tables["Billmast"].Rows[0];

            string vcTypeID = billMastRow["VcTypeId"].ToString();

            System.Data.DataRow vodepodDetRow;

            foreach (System.Data.DataRow myRow in voucherMidDS.Tables["VoDepoDet"].Rows)
            {
                vodepodDetRow = myRow;

                if (vodepodDetRow.RowState == System.Data.DataRowState.Deleted)
                    continue;

                vodepodDetRow["SecId"] = billMastRow["SecId"];
            }//end foreach

            // VoDepoRef is optional; without it no reference rows are pruned or built.
            if (voucherMidDS.Tables.Contains("VoDepoRef"))
            {
                //delete irrelevent rows from VoDepoRefRow
                myRows = voucherMidDS.Tables["VoDepoRef"].Select("Amount IS NULL OR Amount = 0");

                // References with a null or zero Amount are removed before any new ones are built.
                if (myRows.Length > 0)
                    SmUtils.TableHelper.deleteRows(myRows);

                BusinessRules.ConfigMast configMethods = new BusinessRules.ConfigMast();

                // #CM503 equal to 1 turns on the reference-building pass below; validateVoDepoDet
                // and validateDel read the same setting.
                bool isRenewalDpDt = ((int)configMethods.getConfigNByID("#CM503", connection) == 1);

                if (isRenewalDpDt)
                {
                    // Only principal lines with Cr above 0 are considered.
                    myRows = voucherMidDS.Tables["VoDepoDet"].Select("Cr >0 AND ElementId ='#PRINCIPLE'");

                    if (myRows.Length > 0)
                    {
                        BusinessRules.Account accountMethods = new BusinessRules.Account();

                        // Maturity is the header date plus #CM501 months, cleaned through
                        // Utility.CleanDate. Example: with #CM501 set to 12, maturity falls twelve
                        // months after the header date.
                        int monthsForMatDt = (int)configMethods.getConfigNByID("#CM501", connection);

                        System.DateTime matDt = System.DateTime.Parse(billMastRow["Dt"].ToString()).AddMonths(monthsForMatDt);
                        string strMatDt = Common.Utility.CleanDate(matDt.ToString());
                        string strDmdDt;
                        string acType;

                        string depositDemandDt = billMastRow["Dt"].ToString();

                        foreach (System.Data.DataRow myRow in myRows)
                        {
                            vodepodDetRow = myRow;

                            if (vodepodDetRow.RowState == System.Data.DataRowState.Deleted)
                                continue;

                            // Lines whose R column holds 5 are left alone.
                            if (vodepodDetRow["R"].ToString() == "5")
                                continue;

                            strDmdDt = vodepodDetRow.IsNull("AcSubId") ? string.Empty : vodepodDetRow["AcSubId"].ToString();

                            // Lines with no AcSubId get no reference, and among the rest only
                            // accounts for which getAcActIdByID returns #TD do.
                            if (!string.IsNullOrEmpty(strDmdDt))
                            {
                                acType = accountMethods.getAcActIdByID(vodepodDetRow["AcmastId"].ToString(), connection);

                                if (acType == "#TD")  //or td ac
                                {
                                    // A reference matches on AcmastId, AcSubId and the line's
                                    // current VoDepoRefId, so a line with no reference id finds
                                    // none and gets a new one.
                                    System.Data.DataRow[] voDepoRefRows = voucherMidDS.Tables["VoDepoRef"].Select("AcmastId ='" + vodepodDetRow["AcmastId"] + "' AND AcSubId ='" + vodepodDetRow["AcSubId"] + "' AND VoDepoRefId ='" + vodepodDetRow["VoDepoREfId"] + "'");

                                    if (vcTypeID == "#30")//this is ac renewal entry(special case)                                    
                                    {
                                        // For #30 the maturity and the reference date are taken
                                        // from the line's DmdDt instead of the header date.
                                        matDt = System.DateTime.Parse(vodepodDetRow["DmdDt"].ToString()).AddMonths(monthsForMatDt);
                                        strMatDt = Common.Utility.CleanDate(matDt.ToString());
                                        depositDemandDt = vodepodDetRow["DmdDt"].ToString();
                                    }

                                    // Each matching reference gets the maturity, the line's Cr as
                                    // Amount, the line's VomastId and the reference date; the line
                                    // then records the maturity in NSheduleDt and the reference
                                    // id.
                                    if (voDepoRefRows.Length > 0)
                                    {
                                        foreach (System.Data.DataRow myRow1 in voDepoRefRows)
                                        {
                                            myRow1["MatDt"] = strMatDt;
                                            myRow1["Amount"] = vodepodDetRow["cr"];
                                            myRow1["VoMastId"] = vodepodDetRow["VomastId"];
                                            myRow1["Dt"] = depositDemandDt;

                                            vodepodDetRow["NSheduleDt"] = myRow1["MatDt"];
                                            vodepodDetRow["VoDepoRefId"] = myRow1["VoDepoRefId"];
                                        }
                                    }
                                    else
                                    {
                                        // A new reference gets a fresh id, the line's account ids
                                        // and Cr, and is linked to the header through FillLink
                                        // with 0 as its last argument; the line then points back
                                        // at it.
                                        System.Data.DataRow voDepoRefRow;

                                        voDepoRefRow = voucherMidDS.Tables["VoDepoRef"].NewRow();
                                        voDepoRefRow["VoDepoRefId"] = BusinessRules.BusinessHelper.NewPrimaryID(connection,"VoDepoRef");
                                        voDepoRefRow["VomastId"] = vodepodDetRow["VomastId"];
                                        voDepoRefRow["MatDt"] = strMatDt;
                                        voDepoRefRow["Amount"] = vodepodDetRow["Cr"];
                                        voDepoRefRow["AcmastId"] = vodepodDetRow["AcmastId"];
                                        voDepoRefRow["AcHeadId"] = vodepodDetRow["AcHeadId"];
                                        voDepoRefRow["AcSubId"] = vodepodDetRow["AcSubId"];
                                        voDepoRefRow["Dt"] = depositDemandDt;
                                        Common.Utility.FillLink(voDepoRefRow, billMastRow, "BillmastId", billMastRow["BillmastId"].ToString(),0);
                                        voucherMidDS.Tables["VoDepoRef"].Rows.Add(voDepoRefRow);
                                        vodepodDetRow["NSheduleDt"] = voDepoRefRow["MatDt"];
                                        vodepodDetRow["VoDepoRefId"] = voDepoRefRow["VoDepoRefId"];
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes share lines with a null or zero Amount and stamps the header's SecId on the
        /// rest. Deleting rows taken from a Select array is safe here because the loop walks the
        /// array, not the table's Rows. entry is not read.
        /// </summary>
        private void setDataToVoShareDet(Mid.DS.VoucherMidDS voucherMidDS, Common.EntryEnum entry)
        {
            System.Data.DataRow[] myRows = voucherMidDS.Tables["VoShareDet"].Select("Amount IS NULL OR Amount =0");

            System.Data.DataRow myRow;

            if (myRows.Length > 0)
            {
                foreach (System.Data.DataRow myRow1 in myRows)
                {
                    myRow = myRow1;

                    myRow.Delete();
                }
            }

            foreach (System.Data.DataRow myRow1 in voucherMidDS.Tables["VoShareDet"].Rows)
            {
                myRow = myRow1;

                if (myRow.RowState == System.Data.DataRowState.Deleted)
                    continue;

                myRow["SecId"] = voucherMidDS.Tables["BillMast"].Rows[0]["SecId"];
            }//end foreach
        }

        /// <summary>
        /// Same pattern as setDataToVoShareDet, for VoInsuDet.
        /// </summary>
        private void setDataToVoInsuDet(Mid.DS.VoucherMidDS voucherMidDS, Common.EntryEnum entry)
        {
            System.Data.DataRow[] myRows = voucherMidDS.Tables["VoInsuDet"].Select("Amount IS NULL OR Amount =0 ");

            System.Data.DataRow myRow;

            if (myRows.Length > 0)
            {
                foreach (System.Data.DataRow myRow1 in myRows)
                {
                    myRow = myRow1;
                    myRow.Delete();
                }
            }

            foreach (System.Data.DataRow myRow1 in voucherMidDS.Tables["VoInsuDet"].Rows)
            {
                myRow = myRow1;

                if (myRow.RowState == System.Data.DataRowState.Deleted)
                    continue;

                myRow["SecId"] = voucherMidDS.Tables["BillMast"].Rows[0]["SecId"];
            }//end foreach
        }

        /// <summary>
        /// VoAssetDet is optional; lines with no AssetItemId are deleted and nothing else changes.
        /// </summary>
        private void setDataToVoAssetDet(Mid.DS.VoucherMidDS voucherMidDS, Common.EntryEnum entry)
        {
            if (voucherMidDS.Tables.Contains("VoAssetDet"))
            {
                System.Data.DataRow[] myRows = voucherMidDS.Tables["VoAssetDet"].Select("AssetItemId IS NULL ");

                if (myRows.Length > 0)
                {
                    System.Data.DataRow myRow;
                    foreach (System.Data.DataRow myRow1 in myRows)
                    {
                        myRow = myRow1;
                        myRow.Delete();
                    }
                }
            }
        }

        /// <summary>
        /// VoAssetExtra is optional; rows with no VoMastID are deleted and nothing else changes.
        /// </summary>
        private void setDataToVoAssetExtra(Mid.DS.VoucherMidDS voucherMidDS, Common.EntryEnum entry)
        {
            if (voucherMidDS.Tables.Contains("VoAssetExtra"))
            {
                System.Data.DataRow[] myRows = voucherMidDS.Tables["VoAssetExtra"].Select("VoMastID IS NULL ");

                if (myRows.Length > 0)
                {
                    System.Data.DataRow myRow;
                    foreach (System.Data.DataRow myRow1 in myRows)
                    {
                        myRow = myRow1;
                        myRow.Delete();
                    }
                }
            }
        }

        private void setDataToAcRefTables(Mid.DS.VoucherMidDS voucherMidDS)
        {
            System.Data.DataRow[] myRows = voucherMidDS.Tables["AcRefMastId"].Select("AcmastId IS NULL");

            if (myRows.Length > 0)
                SmUtils.TableHelper.deleteRows(myRows);

            myRows = voucherMidDS.Tables["AcRefDet"].Select("AcmastId IS NULL");

            if (myRows.Length > 0)
                SmUtils.TableHelper.deleteRows(myRows);

            System.Data.DataRow myRow;

            foreach (System.Data.DataRow myRow1 in voucherMidDS.Tables["AcRefDet"].Rows)
            {
                myRow = myRow1;

                if (myRow.RowState == System.Data.DataRowState.Deleted)
                    continue;

                myRow["Dt"] = voucherMidDS.Tables["Billmast"].Rows[0]["Dt"];
            }
        }

        /// <summary>
        /// Passes a null connection to the full form.
        /// </summary>
        private void setDatatoVoucher(Mid.DS.VoucherMidDS voucherMidDS, Common.EntryEnum entry)
        {
            setDatatoVoucher(voucherMidDS, entry, null);
        }
        /// <summary>
        /// Copies header fields onto every voucher line, fills missing VatClassId and MandiMastId,
        /// and, for core-bank companies, collects lines from other locations and rebuilds #IS
        /// inter-location lines so each location balances.
        /// </summary>
        private void setDatatoVoucher(Mid.DS.VoucherMidDS voucherMidDS, Common.EntryEnum entry, System.Data.IDbConnection connection)
        {
            System.Data.DataRow billMastRow = voucherMidDS.Tables["Billmast"].Rows[0];

            System.Data.DataRow billExtra = voucherMidDS.Tables["BillExtra"].Rows[0];

            string vcTypeID = billMastRow["VcTypeId"].ToString();

            BusinessRules.Account accountMethods = new BusinessRules.Account();

            string vatClassId;

            bool isBranchAdj = false;

            // dtBranchAdj is a scratch table of LocId, Dr and Cr that collects one row per line
            // from another location.
            System.Data.DataTable dtBranchAdj = new System.Data.DataTable();

            BusinessRules.BusinessHelper.createColumn(dtBranchAdj, "LocId", "STRING");

            BusinessRules.BusinessHelper.createColumn(dtBranchAdj, "Dr", "DECIMAL");

            BusinessRules.BusinessHelper.createColumn(dtBranchAdj, "Cr", "DECIMAL");

            System.Data.DataRow branchAdjRow;

            // Every live line is stamped with the header's type, sub-type, Dt, Tm, SecId and
            // BillmastId.
            foreach (System.Data.DataRow myRow in voucherMidDS.Tables["Voucher"].Rows)
            {
                System.Data.DataRow voucherRow = myRow;

                if (voucherRow.RowState == System.Data.DataRowState.Deleted)
                    continue;

                // Lines whose R column holds 5 keep their own values and take no part in the
                // inter-location totals.
                if (voucherRow["R"].ToString() == "5")
                    continue;

                voucherRow["VcTypeId"] = billMastRow["VcTypeId"];
                voucherRow["VctypeSubId"] = billMastRow["VcTypeSubId"];
                voucherRow["Dt"] = billMastRow["Dt"];
                voucherRow["Tm"] = billMastRow["Tm"];
                voucherRow["SecId"] = billMastRow["SecId"];
                voucherRow["BillmastId"] = billMastRow["BillmastId"];

                // VatClassId is filled from the account only when missing; an empty lookup result
                // leaves it null.
                if (voucherRow.IsNull("VatClassId"))
                {
                    vatClassId = accountMethods.getVatClassId(voucherRow["AcmastId"].ToString(),connection);
                    if (!string.IsNullOrEmpty(vatClassId))
                    {
                        voucherRow["VatClassId"] = vatClassId;
                    }
                }

                if (voucherRow["AcHeadId"].ToString() == string.Empty)
                    voucherRow["AcHeadId"] = System.DBNull.Value;
                if (voucherRow["AcSubId"].ToString() == string.Empty)
                    voucherRow["AcSubId"] = System.DBNull.Value;
                // MandiMastId is copied from BillExtra only when BillExtra has one; otherwise the
                // line keeps its own.
                if (!billExtra.IsNull("MandiMastId"))
                    voucherRow["Mandimastid"] = billExtra["Mandimastid"];

                if (Common.Settings.companyInfo.isCoreBank) // To avoid Unmatching A/C Error
                {
                    // Old #IS lines are zeroed here and later removed by setData's Dr=0 AND Cr=0
                    // cleanup, so the rows rebuilt below replace them.
                    if (voucherRow["AcmastId"].ToString() == "#IS")
                    {
                        voucherRow["Dr"] = 0;
                        voucherRow["Cr"] = 0;
                    }

                    //Transaction of another branch is balanced through InterOffice Sole.
                    if (!Common.Settings.companyInfo.ActivePHID.Equals(voucherRow["LocId"].ToString()))
                    {
                        // Compute and Update Original Branch InterOffice A/c
                        if (!isBranchAdj)
                        {
                            isBranchAdj = true;
                        }
                        // Each line posted at a location other than ActivePHID adds a scratch row
                        // with its Dr and Cr swapped. Example: a line at location B with Dr 100
                        // adds Dr 0 and Cr 100 for B.
                        branchAdjRow = dtBranchAdj.NewRow();
                        branchAdjRow["LocId"] = voucherRow["LocId"];
                        branchAdjRow["Dr"] = voucherRow["Cr"];
                        branchAdjRow["Cr"] = voucherRow["Dr"];
                        dtBranchAdj.Rows.Add(branchAdjRow);
                    }
                }
            }

            // isBranchAdj becomes true only for a core-bank company with at least one line from
            // another location.
            if (isBranchAdj)
            {
                System.Data.DataRow[] myDRows;
                // Existing #IS VoMast rows are removed before new ones are added, so repeated
                // setData calls do not pile up inter-location rows.
                myDRows = voucherMidDS.Tables["Vomast"].Select("Acmastid ='#IS'");
                if (myDRows.Length > 0)
                    SmUtils.TableHelper.deleteRows(myDRows);

                Common.DataSetHelper dsHelper = new Common.DataSetHelper();

                // Sums the swapped amounts per location, giving one summary row per LocId.
                System.Data.DataTable dtBranchSummary =
                    dsHelper.SelectGroupByInto("InterSoleDetSummary", dtBranchAdj, "SUM(CR) CR,SUM(DR) DR,LocId", null, "LocId");

                System.Data.DataRow newBranchRow;

                decimal branchDrAmt;
                decimal branchCrAmt;

                System.Data.DataRow rowVomast;
                // For each location: one #IS VoMast row with VoTrTypeId #V258 and Amount |Dr -
                // Cr|, one #IS line at that location carrying the summed swapped amounts, and a
                // mirror line at the header's location with the amounts swapped back. Continuing
                // the example, B's summary is Dr 0, Cr 100, so B gets an #IS line Cr 100, the
                // header location an #IS line Dr 100, and the VoMast Amount is 100.
                foreach (System.Data.DataRow myRow in dtBranchSummary.Rows)
                {
                    branchDrAmt = decimal.Parse(myRow["Dr"].ToString());
                    branchCrAmt = decimal.Parse(myRow["Cr"].ToString());
                    rowVomast = voucherMidDS.Tables["Vomast"].NewRow();
                    rowVomast["VomastId"] = BusinessRules.BusinessHelper.NewPrimaryID(connection,"Vomast");
                    rowVomast["Billmastid"] = billMastRow["BillmastId"];
                    rowVomast["Acmastid"] = "#IS";
                    rowVomast["VoTrTypeId"] = "#V258";
                    rowVomast["Amount"] = 0;
                    rowVomast["Dt"] = billMastRow["Dt"];
                    rowVomast["LocId"] = myRow["Locid"];
                    rowVomast["ElementId"] = "#PRINCIPLE";
                    rowVomast["Amount"] = System.Math.Abs(branchDrAmt - branchCrAmt);
                    voucherMidDS.Tables["Vomast"].Rows.Add(rowVomast);

                    newBranchRow = voucherMidDS.Tables["Voucher"].NewRow();
                    newBranchRow["VoucherId"] = BusinessRules.BusinessHelper.NewPrimaryID(connection,"Voucher");
                    newBranchRow["BillmastId"] = billMastRow["BillmastId"];
                    newBranchRow["Dt"] = billMastRow["Dt"];
                    newBranchRow["Tm"] = billMastRow["Tm"];
                    newBranchRow["VcTypeSubId"] = billMastRow["VcTypeSubId"];
                    newBranchRow["AcmastId"] = "#IS";
                    newBranchRow["Dr"] = myRow["Dr"];
                    newBranchRow["Cr"] = myRow["Cr"];
                    newBranchRow["LocId"] = myRow["LocId"];
                    newBranchRow["SecId"] = billMastRow["SecId"];
                    newBranchRow["VcTypeId"] = billMastRow["VcTypeId"];
                    newBranchRow["Flag"] = 1;
                    newBranchRow["VoTrTypeId"] = rowVomast["VoTrTypeId"];
                    newBranchRow["VomastId"] = rowVomast["VomastId"];
                    voucherMidDS.Tables["Voucher"].Rows.Add(newBranchRow);

                    // The mirror line shares the VoMast and VoTrTypeId of the line above; only the
                    // amounts and the location differ.
                    newBranchRow = voucherMidDS.Tables["Voucher"].NewRow();

                    newBranchRow["VoucherId"] = BusinessRules.BusinessHelper.NewPrimaryID("Voucher");
                    newBranchRow["BillmastId"] = billMastRow["BillmastId"];
                    newBranchRow["Dt"] = billMastRow["Dt"];
                    newBranchRow["Tm"] = billMastRow["Tm"];
                    newBranchRow["VcTypeSubId"] = billMastRow["VcTypeSubId"];
                    newBranchRow["AcmastId"] = "#IS";
                    newBranchRow["Dr"] = myRow["Cr"];
                    newBranchRow["Cr"] = myRow["Dr"];
                    newBranchRow["LocId"] = billMastRow["LocId"];
                    newBranchRow["SecId"] = billMastRow["SecId"];
                    newBranchRow["VcTypeId"] = billMastRow["VcTypeId"];
                    newBranchRow["Flag"] = 1;
                    newBranchRow["VoTrTypeId"] = rowVomast["VoTrTypeId"];
                    newBranchRow["VomastId"] = rowVomast["VomastId"];
                    voucherMidDS.Tables["Voucher"].Rows.Add(newBranchRow);
                }
                // With inter-location rows the header's VoTrTypeId becomes #V258; otherwise an
                // empty VoTrTypeId is normalized to DBNull.
                billMastRow["VoTrTypeId"] = "#V258";
            }
            else
            {
                if (billMastRow.IsNull("VoTrTypeId") || billMastRow["VoTrTypeid"].ToString() == string.Empty)
                {
                    billMastRow["VoTrTypeId"] = System.DBNull.Value;
                }
            }
        }

        /// <summary>
        /// Passes a null connection to the full form.
        /// </summary>
        private void setDescCodeToVoucher(System.Data.DataRow billMastRow, System.Data.DataTable dtbVoucher)
        {
            setDescCodeToVoucher(billMastRow, dtbVoucher, null);
        }
        /// <summary>
        /// Fills the description columns that tie each line to its counter-side. For #1 and #2 the
        /// counter-side is the cash account found among the lines; for #7, #8 and #10 it is worked
        /// out from grouped sums that equal the header totals. Other types are left unchanged.
        /// </summary>
        private void setDescCodeToVoucher(System.Data.DataRow billMastRow, System.Data.DataTable dtbVoucher,System.Data.IDbConnection connection)
        {
            string vcTypeID = billMastRow["VcTypeId"].ToString();

            System.Data.DataRow[] dtRows;
            System.Data.DataRow[] cashRows;

            string strCondi, strCashBankAc,strAcmastId;

            if (vcTypeID == "#1" || vcTypeID == "#2")
            {
                // Candidates come from Account.getAcListByCondi with AcActId #ACACTCASH and Type
                // 2, in the order returned; the first one that appears on a voucher line is used,
                // and the break below stops the search.
                strCondi = "AcActId = '#ACACTCASH' AND Type = 2";
                BusinessRules.Account accountMethods = new BusinessRules.Account();
                System.Data.DataSet dsCashAc = accountMethods.getAcListByCondi(strCondi,connection);

                bool isAcSubLink = false;

                foreach (System.Data.DataRow myRow in dsCashAc.Tables[0].Rows)
                {
                    strAcmastId = myRow["AcmastId"].ToString();

                    strCashBankAc = "AcMastId ='" + strAcmastId + "'";
                    cashRows = dtbVoucher.Select(strCashBankAc); //cash a/c
                    if (cashRows.Length > 0)
                    {
                        billMastRow["AcmastId"] = strAcmastId; //#1 ,#2 ,#3 ,#7->audit purpose
                        // The #1 and #2 branches do the same work: every non-cash, non-#IS line
                        // gets the cash account as DescAcMastId, and the first non-null AcSubId
                        // among those lines is copied to the header's AcSubId.
                        if (vcTypeID == "#1")
                        {
                            //opp acs
                            strCashBankAc = "AcmastId <>'" + strAcmastId + "' AND AcmastId <>'#IS'";
                            dtRows = dtbVoucher.Select(strCashBankAc);
                            System.Data.DataRow myVoucherRow;
                            foreach (System.Data.DataRow myRow1 in dtRows)
                            {
                                myVoucherRow = myRow1;
                                if (myVoucherRow.RowState == System.Data.DataRowState.Deleted)
                                    continue;

                                myVoucherRow["DescAcMastId"] = strAcmastId;

                                if (myVoucherRow["AcSubId"] != System.DBNull.Value && !isAcSubLink)
                                {
                                    billMastRow["AcSubId"] = myVoucherRow["AcSubId"];
                                    isAcSubLink = true;
                                }
                            }
                            // When exactly one other line exists, the cash lines take that line's
                            // account and sub-account as their description. With two or more other
                            // lines the cash lines' description is not set here.
                            if (dtRows.Length == 1)
                            {
                                System.Data.DataRow voucherRow;

                                foreach (System.Data.DataRow myRow1 in cashRows)
                                {
                                    voucherRow = myRow1;

                                    if (voucherRow.RowState == System.Data.DataRowState.Deleted)
                                        continue;

                                    voucherRow["DescAcMastId"] = dtRows[0]["AcmastId"];
                                    voucherRow["descAcSubId"] = dtRows[0]["AcSubId"];
                                }
                            }
                        }
                        else if (vcTypeID == "#2")
                        {
                            //opp acs
                            strCashBankAc = "AcmastId <>'" + strAcmastId + "' AND AcmastId <> '#IS'";
                            dtRows = dtbVoucher.Select(strCashBankAc);
                            System.Data.DataRow myVoucherRow;
                            foreach (System.Data.DataRow myRow1 in dtRows)
                            {
                                myVoucherRow = myRow1;
                                if (myVoucherRow.RowState == System.Data.DataRowState.Deleted)
                                    continue;

                                myVoucherRow["DescAcMastId"] = strAcmastId;

                                if (myVoucherRow["AcSubId"] != System.DBNull.Value && !isAcSubLink)
                                {
                                    billMastRow["AcSubId"] = myVoucherRow["AcSubId"];
                                    isAcSubLink = true;
                                }
                            }
                            if (dtRows.Length == 1)
                            {

                                System.Data.DataRow voucherRow;

                                foreach (System.Data.DataRow myRow1 in cashRows)
                                {
                                    voucherRow = myRow1;

                                    if (voucherRow.RowState == System.Data.DataRowState.Deleted)
                                        continue;

                                    voucherRow["DescAcMastId"] = dtRows[0]["AcmastId"];
                                    voucherRow["descAcSubId"] = dtRows[0]["AcSubId"];
                                }

                            }
                        }
                        break;
                    }
                }
            }
            if (vcTypeID == "#7" || vcTypeID == "#8" || vcTypeID == "#10")
            {
                string strCr = string.Empty, strCrAcsub = string.Empty, strDr = string.Empty, strDrAcsub = string.Empty;

                Common.DataSetHelper dsHelper = new Common.DataSetHelper();

                // Lines are grouped by AcmastId and AcSubId with their dr and cr summed, so each
                // account pair has one summary row.
                System.Data.DataTable dtBalSummary = dsHelper.SelectGroupByInto("voucherSummary", dtbVoucher,
                    "AcmastId,AcSubId,sum(dr) dr,sum(cr) cr", "1=1", "AcmastId,AcSubId");

                // The group whose summed dr equals TotDr names the description for Cr lines;
                // strCrAcsub holds its AcmastId and strCr its AcSubId. Only the first matching
                // group is used. Example: TotDr 500 and a group X with dr 500 give every Cr line
                // DescAcMastId X.
                decimal parentDr = decimal.Parse(billMastRow["TotDr"].ToString());
                strAcmastId = "dr = " + parentDr;

                dtRows = dtBalSummary.Select(strAcmastId);

                if (dtRows.Length > 0)
                {
                    strCrAcsub = dtRows[0]["AcmastId"].ToString();

                    if (dtRows[0]["AcSubId"] != System.DBNull.Value)
                        strCr = dtRows[0]["AcSubId"].ToString();
                }

                // Likewise, the group whose summed Cr equals TotCr names the description for Dr
                // lines; strDr holds its AcmastId and strDrAcsub its AcSubId.
                decimal parentCr = decimal.Parse(billMastRow["TotCr"].ToString());
                strAcmastId = "Cr = " + parentCr;

                dtRows = dtBalSummary.Select(strAcmastId);

                if (dtRows.Length > 0)
                {
                    strDr = dtRows[0]["AcmastId"].ToString();

                    if (dtRows[0]["AcSubId"] != System.DBNull.Value)
                        strDrAcsub = dtRows[0]["AcSubId"].ToString();
                }

                //assign desc acsubid and acmastid
                decimal dr, cr;
                // A line with both Dr and Cr nonzero passes through both blocks, so the Dr-side
                // values are the ones left. When no group matched, the description columns are set
                // to DBNull.
                foreach (System.Data.DataRow myRow in dtbVoucher.Rows)
                {
                    var voucherRow = myRow;

                    if (voucherRow.RowState == System.Data.DataRowState.Deleted)
                        continue;

                    dr = voucherRow.IsNull("Dr") ? 0 : decimal.Parse(voucherRow["Dr"].ToString());
                    cr = voucherRow.IsNull("Cr") ? 0 : decimal.Parse(voucherRow["Cr"].ToString());

                    if (cr != 0)
                    {
                        if (strCrAcsub == string.Empty)
                        {
                            voucherRow["DescAcMastId"] = System.DBNull.Value;
                        }
                        else
                        {
                            voucherRow["DescAcMastId"] = strCrAcsub;
                        }
                        if (strCr == string.Empty)
                        {
                            voucherRow["descAcSubId"] = System.DBNull.Value;
                        }
                        else
                        {
                            voucherRow["descAcSubId"] = strCr;
                        }
                    }
                    if (dr != 0)
                    {
                        if (strDr == string.Empty)
                        {
                            voucherRow["DescAcMastId"] = System.DBNull.Value;
                        }
                        else
                        {
                            voucherRow["DescAcMastId"] = strDr;
                        }
                        if (strDrAcsub == string.Empty)
                        {
                            voucherRow["descAcSubId"] = System.DBNull.Value;
                        }
                        else
                        {
                            voucherRow["descAcSubId"] = strDrAcsub;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drops DispTrack rows without DispMastID and stamps the header's DT on the rest.
        /// </summary>
        private void setDataToDispTrack(System.Data.DataTable dtblDispTrack, System.Data.DataRow myBillMastRow)
        {
            System.Data.DataRow[] myRows = dtblDispTrack.Select("DispMastID IS NULL OR DispMastID =''");

            System.Data.DataRow myRow;

            if (myRows.Length > 0)
            {
                foreach (System.Data.DataRow myRow1 in myRows)
                {
                    myRow = myRow1;
                    myRow.Delete();
                }
            }

            foreach (System.Data.DataRow myRow1 in dtblDispTrack.Rows)
            {
                myRow = myRow1;

                if (myRow.RowState == System.Data.DataRowState.Deleted)
                    continue;

                myRow["Dt"] = myBillMastRow["DT"];
            }
        }

        /// <summary>
        /// Public and also used by setData; drops CqTrack rows without CqMastID and stamps the
        /// header's DT on the rest.
        /// </summary>
        public void setDataToCqTrack(System.Data.DataTable dtblCqTrack, System.Data.DataRow myBillMastRow)
        {
            //delete irrelevent rows from CQTrackdataTable
            System.Data.DataRow[] myRows = dtblCqTrack.Select("CqMastID IS NULL or CqMastID =''");

            System.Data.DataRow myRow;

            if (myRows.Length > 0)
            {
                foreach (System.Data.DataRow myRow1 in myRows)
                {
                    myRow = myRow1;
                    myRow.Delete();
                }
            }

            foreach (System.Data.DataRow myRow1 in dtblCqTrack.Rows)
            {
                myRow = myRow1;

                if (myRow.RowState == System.Data.DataRowState.Deleted)
                    continue;

                myRow["Dt"] = myBillMastRow["DT"];
            }
        }

        /// <summary>
        /// Drops PmcDet rows without an account and stamps the header's DT on the rest. entry is
        /// not read.
        /// </summary>
        private void setDataPmcDet(Mid.DS.VoucherMidDS voucherMidDS, Common.EntryEnum entry)
        {
            System.Data.DataRow[] myRows = voucherMidDS.Tables["PmcDet"].Select("AcmastId IS NULL OR AcmastId =''");

            System.Data.DataRow myRow;

            if (myRows.Length > 0)
            {
                foreach (System.Data.DataRow myRow1 in myRows)
                {
                    myRow = myRow1;
                    myRow.Delete();
                }
            }

            foreach (System.Data.DataRow myRow1 in voucherMidDS.Tables["PmcDet"].Rows)
            {
                myRow = myRow1;

                if (myRow.RowState == System.Data.DataRowState.Deleted)
                    continue;

                myRow["Dt"] = voucherMidDS.Tables["Billmast"].Rows[0]["DT"];
            }
        }

        /// <summary>
        /// Drops BrVoDet rows without an account, then for each remaining row stamps the header's
        /// DT, normalizes the home ids and fills a missing TrLocId.
        /// </summary>
        private void setDataBrVoDet(Mid.DS.VoucherMidDS voucherMidDS, Common.EntryEnum entry)
        {
            System.Data.DataRow[] myRows = voucherMidDS.Tables["BrVoDet"].Select("AcmastId IS NULL OR AcmastId =''");

            System.Data.DataRow myRow;

            if (myRows.Length > 0)
            {
                foreach (System.Data.DataRow myRow1 in myRows)
                {
                    myRow = myRow1;
                    myRow.Delete();
                }
            }

            string homeAcHeadID, homeAcSubId;

            foreach (System.Data.DataRow myRow1 in voucherMidDS.Tables["BrVoDet"].Rows)
            {
                myRow = myRow1;

                if (myRow.RowState == System.Data.DataRowState.Deleted)
                    continue;

                myRow["Dt"] = voucherMidDS.Tables["Billmast"].Rows[0]["DT"];

                // Home ids are read as strings with null and DBNull both becoming empty; empty
                // ones are then stored as DBNull.
                homeAcHeadID = (myRow["HomeAcHeadId"] == null || myRow["HomeAcHeadId"] == System.DBNull.Value) ? string.Empty : myRow["HomeAcHeadId"].ToString();
                homeAcSubId = (myRow["HomeAcSubId"] == null || myRow["HomeAcSubId"] == System.DBNull.Value) ? string.Empty : myRow["HomeAcSubId"].ToString();

                if (homeAcHeadID == string.Empty || homeAcHeadID == string.Empty)
                {
                    myRow["HomeAcHeadId"] = System.DBNull.Value;
                }

                if (homeAcSubId == string.Empty || homeAcSubId == string.Empty)
                {
                    myRow["HomeAcSubId"] = System.DBNull.Value;
                }
                // When only the home head is known it is copied into HomeAcSubId, replacing the
                // DBNull set just above. Example: HomeAcHeadId H with no HomeAcSubId ends with
                // both columns holding H.
                if (homeAcHeadID != string.Empty && homeAcSubId == string.Empty)
                {
                    myRow["HomeAcSubId"] = homeAcHeadID;

                }
                if (myRow["AcMastId"] == null || myRow["AcmastId"] == System.DBNull.Value)
                {
                    myRow["AcmastId"] = System.DBNull.Value;
                }
                if (myRow["AcHeadId"] == null || myRow["AcHeadId"] == System.DBNull.Value)
                {
                    myRow["AcHeadId"] = System.DBNull.Value;
                }
                if (myRow["AcSubId"] == null || myRow["AcSubId"] == System.DBNull.Value)
                {
                    myRow["AcSubId"] = System.DBNull.Value;
                }
                // A missing TrLocId defaults to the header's LocId.
                if (myRow["TrLocId"] == null || myRow["TrLocId"] == System.DBNull.Value)
                {
                    myRow["TrLocId"] = voucherMidDS.Tables["Billmast"].Rows[0]["LocId"];
                }

            }
        }


        /// <summary>
        /// Drops AcRefMast and AcRefDet rows without an account, sets BillDt on the master rows,
        /// and stamps Dt plus zero defaults on the detail rows.
        /// </summary>
        private void setDataToAcRefMastAndDet(Mid.DS.VoucherMidDS voucherMidDS, Common.EntryEnum entry)
        {
            //delete irrelevent rows from AcRef tables
            System.Data.DataRow billMastRow = voucherMidDS.Tables["Billmast"].Rows[0];
            System.Data.DataTable dtbAcRefMast = voucherMidDS.Tables["AcRefMast"];
            System.Data.DataTable dtbAcRefDet = voucherMidDS.Tables["AcRefDet"];

            System.Data.DataRow[] myRows = dtbAcRefMast.Select("AcmastId IS NULL OR AcmastId =''");

            if (myRows.Length > 0)
                SmUtils.TableHelper.deleteRows(myRows);

            myRows = dtbAcRefDet.Select("AcmastId IS NULL OR AcmastId =''");

            if (myRows.Length > 0)
                SmUtils.TableHelper.deleteRows(myRows);

            object transDt = billMastRow["Dt"];

            string strEntryType = billMastRow["VcTypeID"].ToString();

            foreach (System.Data.DataRow myRow in dtbAcRefMast.Rows)
            {
                System.Data.DataRow acRefMastRow = myRow;

                if (acRefMastRow.RowState == System.Data.DataRowState.Deleted)
                    continue;

                // RefType 3 rows keep their BillDt. RefType must hold a number here, since
                // int.Parse is applied to it.
                if (int.Parse(acRefMastRow["RefType"].ToString()) == 3) continue;

                // For #30, BillDt comes from the first AcRefDet row of this reference when that
                // row has a BillDt; otherwise, and for every other type, BillDt is the header
                // date. This matches validateAcRefMast, whose date check skips #30.
                if (strEntryType == "#30")
                {
                    myRows = dtbAcRefDet.Select("AcRefMastId ='" + acRefMastRow["AcRefMastId"] + "'");

                    if (myRows.Length > 0 && !myRows[0].IsNull("BillDt"))
                    {
                        acRefMastRow["BillDt"] = myRows[0]["Billdt"];
                    }
                    else
                    {
                        acRefMastRow["BillDt"] = transDt;
                    }
                }
                else
                {
                    acRefMastRow["BillDt"] = transDt;
                }
            }

            System.Data.DataRow acRefDetRow;

            // Detail rows take the header date and get 0 in place of null Dr, Cr and RefType.
            foreach (System.Data.DataRow myRow in dtbAcRefDet.Rows)
            {
                acRefDetRow = myRow;

                if (acRefDetRow.RowState == System.Data.DataRowState.Deleted)
                    continue;

                acRefDetRow["Dt"] = transDt;

                if (acRefDetRow.IsNull("Dr"))
                    acRefDetRow["Dr"] = 0.0d;

                if (acRefDetRow.IsNull("Cr"))
                    acRefDetRow["Cr"] = 0.0d;

                if (acRefDetRow.IsNull("RefType"))
                    acRefDetRow["RefType"] = 0;
            }
        }

        /// <summary>
        /// Deletes VoLnUsedDet lines with no LnUsedMastId, or with both Dr and Cr null or zero,
        /// then stamps the header's Dt on the rest.
        /// </summary>
        private void setDataToVoLnUsedDet(Mid.DS.VoucherMidDS voucherMidDS, Common.EntryEnum entry)
        {
            string strCondi = "(LnUsedMastId IS NULL OR LnUsedMastId ='') OR ((DR IS NULL OR DR = 0) AND (CR IS NULL OR CR = 0))";
            System.Data.DataRow[] myRows = voucherMidDS.Tables["VoLnUsedDet"].Select(strCondi);

            if (myRows.Length > 0)
                SmUtils.TableHelper.deleteRows(myRows);

            System.Data.DataRow voLnUsedDetRow;

            foreach (System.Data.DataRow myRow in voucherMidDS.Tables["VoLnUsedDet"].Rows)
            {
                voLnUsedDetRow = myRow;

                if (voLnUsedDetRow.RowState == System.Data.DataRowState.Deleted)
                    continue;

                voLnUsedDetRow["Dt"] = voucherMidDS.Tables["BillMast"].Rows[0]["Dt"];
            }
        }

        /// <summary>
        /// Same pattern as setDataToVoShareDet, for VoRentDet. The table is looked up as VorentDet
        /// and VoRentDet; DataTableCollection's name lookup falls back to a case-insensitive match,
        /// so both reach the same table as long as no two tables differ only by case. The same
        /// holds for the mixed-case names used throughout this class.
        /// </summary>
        private void setDataVoRentDet(Mid.DS.VoucherMidDS voucherMidDS, Common.EntryEnum entry)
        {
            System.Data.DataRow[] myRows = voucherMidDS.Tables["VorentDet"].Select("Amount IS NULL OR Amount =0");

            System.Data.DataRow myRow;

            if (myRows.Length > 0)
            {
                foreach (System.Data.DataRow myRow1 in myRows)
                {
                    myRow = myRow1;
                    myRow.Delete();
                }
            }

            foreach (System.Data.DataRow myRow1 in voucherMidDS.Tables["VoRentDet"].Rows)
            {
                myRow = myRow1;

                if (myRow.RowState == System.Data.DataRowState.Deleted)
                    continue;

                myRow["SecId"] = voucherMidDS.Tables["Billmast"].Rows[0]["SecId"];
            }//end foreach
        }

        /// <summary>
        /// PaySalTrDet rows only take the header's Dt.
        /// </summary>
        private void setDataPaySalTrDet(System.Data.DataTable paySalTrDetTable, System.Data.DataRow myBillMastRow)
        {
            foreach (System.Data.DataRow myRow in paySalTrDetTable.Rows)
            {
                System.Data.DataRow myRow1 = myRow;

                if (myRow1.RowState == System.Data.DataRowState.Deleted)
                    continue;

                myRow1["Dt"] = myBillMastRow["Dt"];
            }
        }

        /// <summary>
        /// Drops LimitCCLMast and LimitCCLDet rows without an account and copies the header's Mid
        /// onto each remaining master row.
        /// </summary>
        private void setDataLimitCCL(System.Data.DataTable limitCClMast, System.Data.DataTable limitCClDet, System.Data.DataRow myBillMastRow)
        {
            System.Data.DataRow[] myRows = limitCClMast.Select("AcmastId IS NULL OR Acmastid =''");

            if (myRows.Length > 0)
                SmUtils.TableHelper.deleteRows(myRows);

            myRows = limitCClDet.Select("AcmastId IS NULL OR Acmastid =''");

            if (myRows.Length > 0)
                SmUtils.TableHelper.deleteRows(myRows);

            foreach (System.Data.DataRow myRow in limitCClMast.Rows)
            {
                System.Data.DataRow myRow1 = myRow;

                if (myRow1.RowState == System.Data.DataRowState.Deleted)
                    continue;

                myRow1["Mid"] = myBillMastRow["Mid"];
            }
        }

        /// <summary>
        /// VoTDSDet rows without an account are dropped; nothing else changes.
        /// </summary>
        private void setDataVoTDSDet(System.Data.DataTable votdsDet)
        {
            System.Data.DataRow[] myRows = votdsDet.Select("AcmastId IS NULL OR AcmastId =''");

            if (myRows.Length > 0)
                SmUtils.TableHelper.deleteRows(myRows);
        }

        /// <summary>
        /// Return the succeess if every thing is fine else failure
        /// </summary>
        /// <param name="voucherMidDS">VoucherMidDS</param>
        /// <param name="errorData">out errorData</param>
        /// <param name="entry">entry add or edit</param>
        /// <returns>return the succeess(true) if every thing is fine else failure(false)</returns>
        public bool validate(Mid.DS.VoucherMidDS voucherMidDS, Common.ErrorData errorData, Common.EntryEnum entry, string yrStartDt, string yrEndDt, string bookBeginDTb)
        {
            // isEntryMode defaults to false, which keeps the authentication check on
            // control-account lines active.
            return validate(voucherMidDS, errorData, entry, yrStartDt, yrEndDt, bookBeginDTb, false);
        }
        /// <summary>
        /// connection defaults to null for the lookups below.
        /// </summary>
        public bool validate(Mid.DS.VoucherMidDS voucherMidDS, Common.ErrorData errorData,
            Common.EntryEnum entry, string yrStartDt, string yrEndDt, string bookBeginDTb, bool isEntryMode)
        {
            return validate(voucherMidDS, errorData, entry, yrStartDt, yrEndDt, bookBeginDTb, isEntryMode,null);
        }
        /// <summary>
        /// Runs every in-memory rule over the set and returns true only if all passed. Each failure
        /// writes a message to errorData and the checks go on, so one pass reports as many problems
        /// as possible. Header checks come first, then a pass over every voucher line, then one
        /// validator per detail table.
        /// </summary>
        public bool validate(Mid.DS.VoucherMidDS voucherMidDS, Common.ErrorData errorData,
        Common.EntryEnum entry, string yrStartDt, string yrEndDt, string bookBeginDTb, bool isEntryMode,System.Data.IDbConnection connection)
        {
            bool success = true;

            System.Data.DataRow myBillMastRow = voucherMidDS.Tables["Billmast"].Rows[0];

            string strEntryType = myBillMastRow["VcTypeID"].ToString();

            string transDate = Common.Utility.CleanDate(myBillMastRow["Dt"].ToString());

            // A null VoFormType counts as 0.
            int voucherFormType = myBillMastRow["VoFormType"] == System.DBNull.Value ? 0 : int.Parse(myBillMastRow["VoFormType"].ToString());

            MidBSHelper mbsh = new MidBSHelper();

            BusinessRules.ConfigMast configMast = new BusinessRules.ConfigMast();

            // #CM406 at 1 makes a line narration compulsory, checked near the end of the line
            // loop.
            int isNarrationCompulsory = (int)configMast.getConfigNByID("#CM406", connection);

            BusinessRules.Voucher myVoucherBS = new BusinessRules.Voucher();

            // Form types 21, 22 and 24 skip the common header validation.
            if (!(voucherFormType == 21 || voucherFormType == 22 || voucherFormType == 24))
                success = success & myVoucherBS.commonValidateBillmast(myBillMastRow, voucherMidDS.Tables["voucher"],
                    voucherMidDS.Tables["BillExtra"].Rows[0], errorData, entry, connection);

            // #CMACMULTISEC only matters for #3: for every other type iMCC is forced to 1, which
            // turns off the section check on sub-accounts further down.
            double iMCC = configMast.getConfigNByID("#CMACMULTISEC", connection);

            if (strEntryType != "#3")
            {
                iMCC = 1;
            }

            // #CM356 at 0 turns on the location check and #CM531 at 0 turns on the RD installment
            // check.
            int iCM356 = (int)configMast.getConfigNByID("#CM356", connection);

            int iCM531 = (int)configMast.getConfigNByID("#CM531", connection);

            // #1 and #2 must pass validateCashOrBankAC; #7, or form type 6, must pass
            // validateCashAc.
            if (myBillMastRow["VcTypeId"].ToString() == "#1" || myBillMastRow["VcTypeId"].ToString() == "#2")
            {
                success = success & myVoucherBS.validateCashOrBankAC(voucherMidDS.Tables["Billmast"], voucherMidDS.Tables["Voucher"], errorData, connection);
            }

            if (myBillMastRow["VcTypeId"].ToString() == "#7" || voucherMidDS.Tables["Billmast"].Rows[0]["VoFormType"].ToString().Trim() == "6")
            {
                success = success & myVoucherBS.validateCashAc(voucherMidDS.Tables["Voucher"], errorData, connection);
            }


            System.Data.DataRow[] myRows;

            // Form type 1 requires at least one line with VoTrTypeId #ACCLOSE.
            if (voucherFormType == 1)
            {
                myRows = voucherMidDS.Tables["Voucher"].Select("VoTrTypeId = '#ACCLOSE'");
                if (myRows.Length <= 0)
                    success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "This is not a valid A/c.Tran.Type,Select ACCOUNT CLOSE Tran.Type for Closing Account", errorData);
            }

            string acActId, strCondi;
            object amtObj;
            decimal amtBal, totDmd, totInt;
            System.Data.DataRow vomastRow;

            System.Data.DataSet dsResult;

            BusinessRules.Account accountMethods = new BusinessRules.Account();
            Deposit.DepositMast depositMethods = new Deposit.DepositMast();

            BusinessRules.SubAccount subAcMethods = new BusinessRules.SubAccount();

            Common.DataSetHelper tempDsHelper = new Common.DataSetHelper();
            System.Data.DataTable dtPDCLoanSummary = null;
            Common.Model.Account acMProp;

            decimal rvAmount;
            decimal fulfillAmount;

            object rpreObj;
            object rcurObj;

            // ReportID #VT21 exempts added lines from the inactive-account check.
            string reportID = voucherMidDS.Tables["BillExtra"].Rows[0].IsNull("ReportID") ?
                string.Empty : voucherMidDS.Tables["BillExtra"].Rows[0]["ReportID"].ToString();

            Common.Model.SubAc SubAcProperties = new Common.Model.SubAc();

            // The header's T column must hold an integer, since int.Parse is applied to it.
            int acMastTranType = int.Parse(myBillMastRow["T"].ToString());

            object txnPrinceAmt;
            Loan.LoanBase loanBaseMethods;
            Loan.LoanMast loanMastMethods;
            string loanSancDT;
            decimal txnPrinceAmtTmp, totalPrinceFromVLD;
            object odintAmountObj, odintTxnAmtObj;

            foreach (System.Data.DataRow myRow in voucherMidDS.Tables["Voucher"].Rows)
            {
                System.Data.DataRow myVoucherRow = myRow;

                if (myVoucherRow.RowState == System.Data.DataRowState.Deleted)
                    continue;

                // Lines whose R column holds 5 are not validated.
                if (myVoucherRow["R"].ToString() == "5")
                    continue;

                acMProp = accountMethods.getAcProperties(myVoucherRow["AcmastId"].ToString(), connection);

                // Sub-account properties are loaded only for lines with both head and sub ids; for
                // other lines SubAcProperties keeps the previous line's values, and the checks
                // that read it run only when the line also has both ids.
                if (myVoucherRow["AcHeadId"].ToString() != string.Empty && myVoucherRow["AcSubId"].ToString() != string.Empty)
                    SubAcProperties = subAcMethods.getSubAcCommonAcProperties(myVoucherRow["AcSubId"].ToString(), connection);

                // A locker or room account logs an error and ends the whole line loop at once; the
                // detail validators after the loop still run.
                if (acMProp.acactid == "#ACTROOM" || acMProp.acactid == "#ACTSLOCKER") // This is Locker A/c
                {
                    success = success & BusinessRules.BusinessHelper.logerror(string.Empty, acMProp.account.Trim() + " Is not a valid Ledger Account", errorData);
                    break;
                }

                // #CM363 is read per account; 1 blocks entries to that account.
                if ((int)configMast.getAcConfigNByAcMastID("#CM363", myVoucherRow["AcmastId"].ToString(), connection) == 1)
                {
                    success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "Entry Restricted for Account : " + acMProp.account.Trim(), errorData);
                }


                // #CMVCH7 is logged for a line with an amount but no account.
                if ((myVoucherRow["Dr"].ToString() != string.Empty || myVoucherRow["Cr"].ToString() != string.Empty) &&
                       (myVoucherRow["AcMastId"].ToString() == string.Empty))
                {
                    success = success & BusinessRules.BusinessHelper.logerror("#CMVCH7", errorData, connection);
                }

                // #CMVCH6 is logged for a line with a head id and an amount but no sub id.
                if (myVoucherRow["AcHeadId"].ToString() != string.Empty && myVoucherRow["AcSubId"].ToString() == string.Empty
                     && (myVoucherRow["Dr"].ToString() != string.Empty || myVoucherRow["Cr"].ToString() != string.Empty))
                {
                    success = success & BusinessRules.BusinessHelper.logerror("#CMVCH6", errorData, connection);
                }

                // With both ids present, the sub-account must belong to the head, checked against
                // its acParentId.
                if (myVoucherRow["AcHeadId"].ToString() != string.Empty && myVoucherRow["AcSubId"].ToString() != string.Empty)
                {
                    if (!myVoucherBS.validateCtrlAcNumber(myVoucherRow["AcHeadId"].ToString(), myVoucherRow["AcSubId"].ToString(), SubAcProperties.acParentId))
                    {
                        success = success & BusinessRules.BusinessHelper.logerror(string.Empty, SubAcProperties.account + " Not beloings proper account head", errorData);
                    }

                    // On add: the closed check runs first and the disabled check only when it
                    // passes; authentication is checked only while success is still true; inactive
                    // sub-accounts are refused unless ReportID is #VT21.
                    if (entry == Common.EntryEnum.entryAdd)
                    {
                        if (!myVoucherBS.validateClosedAcNumber(myVoucherRow["AcmastId"].ToString(), myVoucherRow["AcHeadId"].ToString(), myVoucherRow["AcSubId"].ToString(), SubAcProperties.isClosed, connection))
                        {
                            success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "A/c No.:" + SubAcProperties.account + " has Closed,Transaction Restricted", errorData);
                        }
                        else if (!myVoucherBS.validateDisabledAcNumber(SubAcProperties.t))
                        {
                            success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "A/c No.:" + SubAcProperties.account + " is Disabled/Post Pending Account ,Transaction Restricted", errorData);
                        }

                        if (success && !myVoucherBS.validateIsAuthonticatedAcNumber(SubAcProperties.ucId, SubAcProperties.acopendt))
                        {
                            success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "A/c No.:" + SubAcProperties.account + " is Authontication is not completed ,Transaction Restricted", errorData);
                        }

                        if (reportID != "#VT21")
                        {
                            if (SubAcProperties.activeType == 1) //Inactive At
                            {
                                success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "A/c No.:" + SubAcProperties.account + " is Inactive A/c. So Transaction Restricted", errorData);
                            }
                        }
                    }
                    else if (entry == Common.EntryEnum.entryEdit)
                    {
                        // On edit the same checks run only when the sub-account changed: the
                        // Original version is compared with the current AcSubId, and a line with
                        // no Original version, such as one added during the edit, is always
                        // checked. Here the inactive check also needs success to be true and has
                        // no #VT21 exemption.
                        object oACSubId = null;
                        if (myVoucherRow.HasVersion(System.Data.DataRowVersion.Original))
                        {
                            oACSubId = myVoucherRow["AcSubId", System.Data.DataRowVersion.Original];
                        }
                        if (oACSubId == null || !oACSubId.Equals(myVoucherRow["AcSubId"]))
                        {
                            if (!myVoucherBS.validateClosedAcNumber(myVoucherRow["AcmastId"].ToString(), myVoucherRow["AcHeadId"].ToString(), myVoucherRow["AcSubId"].ToString(), SubAcProperties.isClosed, connection))
                            {
                                success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "A/c No.:" + SubAcProperties.account + " has Closed,Transaction Restricted", errorData);
                            }
                            else if (!myVoucherBS.validateDisabledAcNumber(SubAcProperties.t))
                            {
                                success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "A/c No.:" + SubAcProperties.account + " is Disabled/Post Pending Account ,Transaction Restricted", errorData);
                            }

                            if (success && !myVoucherBS.validateIsAuthonticatedAcNumber(SubAcProperties.ucId, SubAcProperties.acopendt))
                            {
                                success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "A/c No.:" + SubAcProperties.account + " is Authontication is not completed ,Transaction Restricted", errorData);
                            }

                            if (success && SubAcProperties.activeType == 1) //Inactive At
                            {
                                success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "A/c No.:" + SubAcProperties.account + " is Inactive A/c. So Transaction Restricted", errorData);
                            }
                        }
                    }

                    // RD installment rule, skipped for #30 and when #CM531 is not 0. The Cr sum
                    // for this RD sub-account must be a whole number of installments or exactly
                    // one installment. Example: installment 500; receipts of 1500 give 3.0 and
                    // pass, 1250 give 2.5 and fail, 300 give 0.6 and fail.
                    if (strEntryType != "#30" && acMProp.acactid == "#RD" && iCM531 == 0)
                    {
                        amtObj = voucherMidDS.Tables["Voucher"].Compute("Sum(Cr)", "AcmastID ='" + acMProp.acmastid + "' AND AcHeadId ='" + acMProp.acmastid + "' AND AcSubId ='" + myVoucherRow["AcSubId"] + "'");
                        amtBal = amtObj == System.DBNull.Value ? 0 : decimal.Parse(amtObj.ToString());

                        if (amtBal != 0)
                        {
                            if (voucherMidDS.Tables["VoDepoDet"].Select("VomastID ='" + myVoucherRow["VomastId"] + "' AND trintprince = 1").Length >= 1)
                            {
                                //skip the validation for auto transaction like RD Loan Interest updation. 
                            }
                            else
                            {
                                decimal rdInstAmt = depositMethods.getDpInstallmentAmount(myVoucherRow["AcSubId"].ToString(), connection);

                                if (rdInstAmt > 0)
                                {
                                    decimal installments = amtBal / rdInstAmt;

                                    if (installments >= 1)
                                    {
                                        int installment = (int)installments;
                                        installments = installments - installment;
                                    }
                                    if (installments != 0 && amtBal != rdInstAmt)
                                    {
                                        success = success & BusinessRules.BusinessHelper.logerror(string.Empty,
                                            "RD A/c No.:" + SubAcProperties.account + " Total Receipt Amount is not equal to Installment Amount", errorData);
                                    }
                                }
                            }
                        }
                    }

                    //Allow only if that acsub
                    if (iMCC == 0)
                    {
                        // Applies when iMCC is 0, which happens only for #3: a sub-account with
                        // its own section must belong to the header's SecID. Lines whose head
                        // equals their sub id are exempt.
                        if (!(myVoucherRow["AcHeadId"].Equals(myVoucherRow["AcSubId"])))
                        {
                            if (SubAcProperties.secID != string.Empty)
                            {
                                if (!myBillMastRow["SecID"].ToString().Equals(SubAcProperties.secID))
                                {
                                    success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "A/c No.:" + SubAcProperties.account + " is not belongs to Transaction section", errorData);
                                }
                            }
                        }
                    }

                    // With #CM356 at 0 and BillExtra DataPostType 0, the sub-account's location
                    // must equal the header's trimmed LocID. Lines whose head equals their sub id
                    // are exempt.
                    if (iCM356 == 0)
                    {
                        if (int.Parse(voucherMidDS.Tables["BillExtra"].Rows[0]["DataPostType"].ToString()) == 0)
                        {
                            if (!(myVoucherRow["AcHeadid"].Equals(myVoucherRow["AcSubId"])))
                            {
                                if (!(myBillMastRow["LocID"].ToString().Trim().Equals(SubAcProperties.locID)))
                                {
                                    success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "A/c No.:" + SubAcProperties.account + " is not belongs to Transaction Location", errorData);
                                }
                            }
                        }
                    }

                    // For mastSecurity 2 or 3, outside entry mode, a line whose account equals its
                    // head must have a sub-account with a non-empty ucId.
                    if (Common.Settings.companyInfo.mastSecurity == 2 || Common.Settings.companyInfo.mastSecurity == 3)
                    {
                        if (!isEntryMode && (myVoucherRow["AcmastId"].Equals(myVoucherRow["AcHeadId"])))
                        {
                            if (SubAcProperties.ucId == "" || (SubAcProperties.ucId == string.Empty))
                            {
                                success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "A/c No: " + SubAcProperties.acParentName + "-" + SubAcProperties.account + " is not Authonticated", errorData);
                            }
                        }
                    }
                }

                // For #8 every line's account must have acactid #ACACTCASH or #ACACTBANK.
                if (strEntryType == "#8")
                {
                    if (acMProp.acactid != "#ACACTCASH" && acMProp.acactid != "#ACACTBANK")
                    {
                        success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "Contra Voucher is not allowing Other than CASH Or BANK Accounts", errorData);
                    }
                }

                // Rows.Find returns null when the line's VoMastId has no VoMast row, and then the
                // transaction-type checks below are skipped for that line.
                vomastRow = voucherMidDS.Tables["Vomast"].Rows.Find(myVoucherRow["VoMastId"]);

                if (vomastRow != null)
                {
                    // acActId here holds the VoMast's VoTrTypeId, which selects the case below.
                    acActId = vomastRow["VoTrTypeId"].ToString();

                    if ((myVoucherRow["AcmastId"].Equals(myVoucherRow["AcHeadId"])) && (myVoucherRow["AcSubId"].ToString() != string.Empty))
                    {
                        totInt = 0;
                        txnPrinceAmt = 0;

                        strCondi = "AcmastId ='" + myVoucherRow["AcmastId"] + "' AND AcHeadId ='" + myVoucherRow["AcHeadId"] + "' AND AcSubId ='" + myVoucherRow["AcSubId"] + "' AND ElementID = '#PRINCIPLE'";

                        switch (acActId)
                        {
                            // For #LNINTTOPRINCE, the principal moved with TrIntPrince = 1 for
                            // this sub-account must equal the sum of its #INT-NORMAL, #INT-PENAL,
                            // #INT-ODINT and #INT-OCHINT amounts; nothing is checked when that
                            // principal is 0. Example: 250 of principal against interest lines of
                            // 200 and 50 passes.
                            case "#LNINTTOPRINCE":

                                txnPrinceAmt = voucherMidDS.Tables["VoLoanDet"].Compute("Sum(Amount)", strCondi + " AND TrIntPrince = 1");

                                if (txnPrinceAmt != System.DBNull.Value)
                                    txnPrinceAmtTmp = decimal.Parse(txnPrinceAmt.ToString());
                                else
                                    txnPrinceAmtTmp = 0;
                                totInt = txnPrinceAmtTmp;

                                if (totInt > 0)
                                {
                                    odintAmountObj = voucherMidDS.Tables["VoLoanDet"].Compute("Sum(Amount)", "AcSubId ='" + myVoucherRow["AcSubId"] + "' AND (ElementID = '#INT-NORMAL' OR ElementId ='#INT-PENAL' OR ElementId ='#INT-ODINT' OR ElementId ='#INT-OCHINT')");
                                    odintTxnAmtObj = (odintAmountObj == System.DBNull.Value) ? 0 : decimal.Parse(odintAmountObj.ToString());

                                    if (!totInt.Equals(odintTxnAmtObj))
                                    {
                                        success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "Interest Credit entry not found for this Account: " + SubAcProperties.account, errorData);
                                    }
                                }
                                break;

                            case "#V252":
                                break;

                            case "#LNISSUE":

                                // For #LNISSUE on a #LCCL account, the principal Dr issued may not
                                // exceed the summed TotDmd of the same lines. Example: Dr 60000
                                // against TotDmd 50000 fails.
                                if (acMProp.acactid == "#LCCL")
                                {
                                    txnPrinceAmt = voucherMidDS.Tables["VoLoanDet"].Compute("Sum(Dr)", strCondi + " AND Dr >0");
                                    if (txnPrinceAmt != System.DBNull.Value)
                                        txnPrinceAmtTmp = decimal.Parse(txnPrinceAmt.ToString());
                                    else
                                        txnPrinceAmtTmp = 0;

                                    totalPrinceFromVLD = txnPrinceAmtTmp;

                                    rpreObj = voucherMidDS.Tables["VoLoanDet"].Compute("Sum(TotDmd)", strCondi + " AND Dr >0");

                                    totDmd = rpreObj == System.DBNull.Value ? 0 : decimal.Parse(rpreObj.ToString());

                                    if (totalPrinceFromVLD > totDmd)
                                    {
                                        success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "Current Loan Issue Amount is greater than Total Demand/Limit,A/c No.: " + SubAcProperties.account + ", is not allowed,verify", errorData);
                                    }
                                }
                                else
                                {
                                    // For other accounts, the pending disbursement-track list as
                                    // of the transaction date is extended by
                                    // MidBSHelper.getSavedDispTrackData for this VoMast.
                                    loanBaseMethods = new Loan.LoanBase();
                                    dsResult = loanBaseMethods.getPendingDispTrackList(myVoucherRow["AcSubId"].ToString(), transDate);

                                    //provide last row 
                                    mbsh.getSavedDispTrackData(entry, vomastRow["VoMastId"].ToString(), dsResult);
                                    if (dsResult.Tables[0].Rows.Count != 0)
                                    {
                                        // DispTrack rows of this VoMast are summed per DispMastId;
                                        // each total may not exceed that track's pending balance,
                                        // and the first excess ends the inner loop.
                                        dtPDCLoanSummary = tempDsHelper.SelectGroupByInto("dsSummery", voucherMidDS.Tables["DispTrack"], "SUM(FulfillAmount) FulfillAmount,dispmastid",
                                            "VoMastId ='" + vomastRow["VoMastId"] + "'", "DispMastId");
                                        //Check Last Row Balance is >= Fulfilled amount
                                        foreach(System.Data.DataRow dataRow in dtPDCLoanSummary.Rows)
                                        {
                                            if (dataRow.RowState == System.Data.DataRowState.Deleted)
                                                continue;

                                            fulfillAmount = dataRow["FulfillAmount"] == System.DBNull.Value ? 0 : decimal.Parse(dataRow["FulfillAmount"].ToString());

                                            strCondi = "DispMastId = '" + dataRow["DispMastId"] + "'";

                                            rpreObj = dsResult.Tables[0].Compute("Sum(balance)", strCondi);

                                            rvAmount = rpreObj == System.DBNull.Value ? 0 : decimal.Parse(rpreObj.ToString());

                                            if (fulfillAmount > rvAmount)
                                            {
                                                success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "Selected Disbursement Track Ref. is Invalid A/c No.: " + SubAcProperties.account + ",Verify", errorData);
                                                break;
                                            }
                                        }
                                    }

                                    // The principal Dr issued must then equal the total
                                    // FulfillAmount across the grouped tracks; when no summary
                                    // table has been built, 0 is used. Example: Dr 40000 against
                                    // tracks fulfilling 30000 fails.
                                    strCondi = "AcmastId ='" + myVoucherRow["AcmastId"] + "' AND AcHeadId ='" + myVoucherRow["AcHeadId"] + "' AND AcSubId ='" + myVoucherRow["AcSubId"] + "' AND ElementID = '#PRINCIPLE'";

                                    rpreObj = voucherMidDS.Tables["VoLoanDet"].Compute("Sum(Dr)", strCondi + " AND Dr >0");

                                    rvAmount = rpreObj == System.DBNull.Value ? 0 : decimal.Parse(rpreObj.ToString());

                                    if (dtPDCLoanSummary != null)
                                    {
                                        rcurObj = dtPDCLoanSummary.Compute("Sum(FulfillAmount)", "1=1");
                                        fulfillAmount = rcurObj == System.DBNull.Value ? 0 : decimal.Parse(rcurObj.ToString());
                                    }
                                    else
                                    {
                                        fulfillAmount = 0;
                                    }

                                    if (rvAmount != fulfillAmount)
                                    {
                                        success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "Current Issue Amount & Disbursement Track.Ref.Amount is invalid,A/c No.: " + SubAcProperties.account + " ,Verify", errorData);
                                    }

                                    loanMastMethods = new Loan.LoanMast();

                                    // An issue dated before the loan's sanction date fails; an
                                    // empty sanction date skips this check.
                                    loanSancDT = loanMastMethods.getLoanSancDate(myVoucherRow["AcSubId"].ToString());

                                    if (loanSancDT != string.Empty && System.DateTime.Parse(transDate) < System.DateTime.Parse(loanSancDT))
                                    {
                                        success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "Loan saction date is after this Transaction date for A/c No.: " + SubAcProperties.account + " ,Verify", errorData);
                                    }
                                }
                                break;
                        }

                        // With #CM406 at 1, a line with neither DescAcmastid nor a remark logs an
                        // error and ends the line loop.
                        if (isNarrationCompulsory == 1)
                        {
                            if (myVoucherRow.IsNull("DescAcmastid") && (myVoucherRow.IsNull("remark") || myVoucherRow["remark"].ToString() == string.Empty))
                            {
                                success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "Enter Proper Line Naration for " + acMProp.account.Trim() + "A/c.No. " + SubAcProperties.account, errorData);
                                break;
                            }
                        }

                        // #FUD sub-accounts may only move in #7 together with the linked account
                        // named by acSubParentId and acSubBaseId. A Cr needs at least as much Dr
                        // on that account in this voucher (Cr 1000 against linked Dr 800 fails); a
                        // Dr needs some Cr there; any other type fails for any nonzero amount. Dr
                        // and Cr must both hold numbers here.
                        if (SubAcProperties.acActId == "#FUD")
                        {
                            decimal txncr = decimal.Parse(myVoucherRow["Cr"].ToString());

                            decimal txndr = decimal.Parse(myVoucherRow["Dr"].ToString());

                            if (txncr > 0 || txndr > 0)
                            {
                                if (strEntryType == "#7")
                                {
                                    if (txncr > 0)  //Tr To  A/C
                                    {
                                        amtObj = voucherMidDS.Tables["Voucher"].Compute("SUM(DR)", "AcmastId ='" + SubAcProperties.acSubParentId + "' and AcSubId ='" + SubAcProperties.acSubBaseId + "'");

                                        if ((amtObj == System.DBNull.Value ? 0 : decimal.Parse(amtObj.ToString())) < txncr)
                                        {
                                            success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "A/c No: " + SubAcProperties.acParentName + "-" + SubAcProperties.account + " Credit Transaction Amount full AdjustmenT Transfer required from Current A/c Verify", errorData);
                                        }
                                    }                        
                                    else  //Tr From A/C
                                    {
                                        amtObj = voucherMidDS.Tables["Voucher"].Compute("SUM(CR)", "AcmastId ='" + SubAcProperties.acSubParentId + "' and AcSubId ='" + SubAcProperties.acSubBaseId + "'");

                                        if (amtObj == System.DBNull.Value || decimal.Parse(amtObj.ToString()) == 0)
                                        {
                                            success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "A/c No: " + SubAcProperties.acParentName + "-" + SubAcProperties.account + " Debit Transaction Amount [balance] Tr.To should be a Current A/c[Mention @ Master entry] Verify", errorData);
                                        }                           
                                    }
                                }
                                else
                                {
                                    success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "A/c No: " + SubAcProperties.acParentName + "-" + SubAcProperties.account + " Debit/Credit Transaction should be AdjustmenT Transfer from Current A/c Verify", errorData);
                                }
                            }
                        }
                    }
                }
            }

            // The detail validators all run regardless of earlier failures because &= does not
            // short-circuit; validateVoAssetDet is limited to #30.
            success &= validateVoLoanDet(voucherMidDS, entry, errorData);

            success &= validateVoDepoDet(voucherMidDS, entry, errorData, yrStartDt, yrEndDt, connection);

            success &= validateVoShareDet(voucherMidDS, entry, errorData);

            success &= validateBrVoDet(voucherMidDS, entry, errorData);

            success &= validateAcRefMast(voucherMidDS, entry, errorData);

            success &= validateAcRefDet(voucherMidDS, entry, errorData);

            success &= validateVoRentDet(voucherMidDS, entry, errorData);

            if (strEntryType == "#30")
            {
                success &= validateVoAssetDet(voucherMidDS, entry, errorData, bookBeginDTb);
            }

            success &= validateVoTDSDet(voucherMidDS.Tables["Voucher"], voucherMidDS.Tables["VoTDSDet"], errorData);

            return success;
        }

        /// <summary>
        /// Besides validating, this prunes DispTrack: a track row whose AcmastId matches no
        /// principal loan line with TrIntPrince 0 and Dr above 0 gets FulfillAmount 0, and every
        /// row at 0 is then removed. It then rejects loan lines whose EffectDt differs from the
        /// header DT, and account-closing principal lines on #LJL accounts whose VoMast has not
        /// released the securities.
        /// </summary>
        private bool validateVoLoanDet(Mid.DS.VoucherMidDS voucherMidDS, Common.EntryEnum entry, Common.ErrorData errorData)
        {
            bool success = true;

            System.Data.DataRow[] voLoanDetRows;

            System.Data.DataRow voLoanDetRow;

            System.Data.DataRow myDataRow;

            System.Data.DataRow vomastRow;

            Common.Model.Account acMProp;

            BusinessRules.Account accountMethods;

            foreach (System.Data.DataRow myRow in voucherMidDS.Tables["DispTrack"].Rows)
            {
                myDataRow = myRow;

                if (myDataRow.RowState == System.Data.DataRowState.Deleted)
                    continue;

                voLoanDetRows = voucherMidDS.Tables["VoLoanDet"].Select("ElementId ='#PRINCIPLE' AND TrIntPrince = 0 AND Dr >0"
                     + "AND AcSubId ='" + myDataRow["AcmastId"] + "'");

                if (!(voLoanDetRows.Length > 0))
                    myDataRow["FulfillAmount"] = 0;
            }

            // Rows set to 0 above, and rows that already had 0, are removed together.
            voLoanDetRows = voucherMidDS.Tables["DispTrack"].Select("FulFillAmount =0");
            if (voLoanDetRows.Length > 0)
                SmUtils.TableHelper.deleteRows(voLoanDetRows);

            // EffectDt is compared with the header DT as text; a mismatch means the loan data no
            // longer matches the header date and must be filled again.
            voLoanDetRows = voucherMidDS.Tables["VoloanDet"].Select("EffectDt <> '" + voucherMidDS.Tables["Billmast"].Rows[0]["DT"] + "'");

            if (voLoanDetRows.Length > 0)
            {
                success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "Tran.Date is modified,Verify Loan Ref.Data by clicking Go/Fill of each and every loan related transaction", errorData);
            }

            // Only principal lines with a nonzero amount are checked for the security release;
            // each must point at a VoMast row in the set.
            voLoanDetRows = voucherMidDS.Tables["VoLoanDet"].Select("ElementId ='#PRINCIPLE' AND AMOUNT <> 0");
            if (voLoanDetRows.Length > 0)
            {
                accountMethods = new BusinessRules.Account();

                foreach (System.Data.DataRow myRow in voLoanDetRows)
                {
                    voLoanDetRow = myRow;

                    vomastRow = voucherMidDS.Tables["Vomast"].Rows.Find(voLoanDetRow["VomastId"]);

                    if (vomastRow["VoTrTypeId"].ToString().Trim().ToUpper() == "#ACCLOSE")
                    {
                        acMProp = accountMethods.getAcProperties(voLoanDetRow["AcmastId"].ToString());

                        if (acMProp.acactid == "#LJL")
                        {
                            if (!(lnSecurityValidate(vomastRow)))
                            {
                                success = success & BusinessRules.BusinessHelper.logerror(string.Empty, acMProp.account.Trim() + " A/c.Closing  Transaction found,But Security Releasing flag is not selected,Verify the Loan Transactions", errorData);
                                // The first failing account ends the loop.
                                break;
                            }
                        }
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Returns false only when the VoMast row's IsSecuirtyOut is 0 and the securities of its
        /// AcSubId are not out by auction. IsSecuirtyOut must hold an integer.
        /// </summary>
        private bool lnSecurityValidate(System.Data.DataRow myVomastRow)
        {
            if (int.Parse(myVomastRow["IsSecuirtyOut"].ToString()) == 0)
            {
                Loan.LnSecurityOut lnSecurityOutMethods = new Loan.LnSecurityOut();

                if (lnSecurityOutMethods.isSecurityOutByAuction(myVomastRow["AcSubId"].ToString()) == 0) //Is Not Auction Securities
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Kept for older callers; forwards with a null connection.
        /// </summary>
        [System.Obsolete("Use validateVoDepoDeposit(System.Data.DataSet vDepoInvDS, Common.EntryEnum entry, Common.ErrorData errorData, string yrStartDt, string yrEndDt, tran) insted", false)]
        public bool validateVoDepoDetFromInv(System.Data.DataSet voucherMidDS, Common.EntryEnum entry, Common.ErrorData errorData, string yrStartDt, string yrEndDt)
        {
            return validateVoDepoDet(voucherMidDS, entry, errorData, yrStartDt, yrEndDt, null);
        }
        /// <summary>
        /// Passes a null connection to the full form.
        /// </summary>
        public bool validateVoDepoDet(System.Data.DataSet voucherMidDS, Common.EntryEnum entry, Common.ErrorData errorData, string yrStartDt, string yrEndDt)
        {
            return validateVoDepoDet(voucherMidDS, entry, errorData, yrStartDt, yrEndDt, null);
        }
        /// <summary>
        /// Checks deposit lines: stale EffectDt, duplicate cheques, partial withdrawals against a
        /// reference, then, per deposit account, freeze rules, the thrift minimum receipt, renewal
        /// and lien rules, RD schedule limits and the withdrawal count. The per-account loop stops
        /// at the first account that fails.
        /// </summary>
        public bool validateVoDepoDet(System.Data.DataSet voucherMidDS, Common.EntryEnum entry, Common.ErrorData errorData, string yrStartDt, string yrEndDt, System.Data.IDbConnection connection)
        {
            bool success = true;
            // EffectDt is compared with the header DT after cleaning by Utility.CleanDate.
            System.Data.DataRow[] myRows = voucherMidDS.Tables["VoDepoDet"].Select(
                "EffectDt <> '" + Common.Utility.CleanDate(voucherMidDS.Tables["Billmast"].Rows[0]["DT"].ToString())
                + "'");

            if (myRows.Length > 0)
            {
                success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "Tran.Date is modified,Verify Deposit Ref.Data By Clicking Go/Fill of each and every deposit transaction", errorData);
            }

            BusinessRules.SubAccount subAcMethods = new BusinessRules.SubAccount();

            string strAccountNo;

            System.Data.DataRow myRow;

            foreach (System.Data.DataRow myRow1 in voucherMidDS.Tables["VoDepoDet"].Rows)
            {
                myRow = myRow1;

                if (myRow.RowState == System.Data.DataRowState.Deleted)
                    continue;

                // Lines without a CqMastId take no part in the duplicate-cheque check.
                if (myRow["CqMastId"] == null || myRow["CqMastId"] == System.DBNull.Value)
                    continue;

                // Every line that shares a CqMastId with another logs its own message, so a pair
                // of lines logs twice.
                myRows = voucherMidDS.Tables["VoDepoDet"].Select("CqMastId ='" + myRow["CqMastId"] + "'");

                if (myRows.Length > 1)
                {
                    strAccountNo = subAcMethods.getAccountNo(myRow["AcSubId"].ToString(), connection);
                    success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "Duplicate Cheque Number for Account :" + strAccountNo, errorData);
                }
            }

            // Lines tied to a deposit reference must take the full demand: any nonzero Dr must
            // equal TOTDMD. Example: TOTDMD 5000 with Dr 2000 fails.
            myRows = voucherMidDS.Tables["VoDepoDet"].Select("VoDepoRefId IS NOT NULL AND DR <> 0 AND DR <> TOTDMD");

            if (myRows.Length > 0)
            {
                success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "Thrift deposit partial Withdrawal data found,Partial Withdrawal is not allowed in Thrift Deposit,Verify", errorData);
            }

            Common.DataSetHelper dsHelper = new Common.DataSetHelper();

            string groupFilters, sumStrings;
            System.Data.DataTable dtDPSummary;
            Deposit.DepositMast depositMastMethods;
            Deposit.AcFreeze acFreezeMethods;
            BusinessRules.Account accountMethods;
            string strSubAc, strFreezeMastId;
            System.Data.DataSet dsFreezeLastRow;
            BusinessRules.PLCodeMast plCodeMastMethods;
            System.Data.DataSet freezeActionTypeDS;
            Deposit.DpStatus dpStatusMethods;
            BusinessRules.Voucher voucherMethods;
            Common.Model.Account acMProp;
            decimal homeMin, normalDecimal, totDmd;
            System.Data.DataSet dsOp;
            string tranDate;
            System.Data.DataRow billMastRow;
            bool isRenewalDpDt;
            string reportID;
            System.Data.DataRow dpStatusRow;            
            string sql;
            System.Data.DataSet dsLoan;
            string lnAcIds;
            object amtObj, totBalObj;
            decimal rpreOrCur;

            // Principal lines with an amount and a null or 0 R are summed per account and
            // sub-account; the summary's Cr and Dr are the amounts used below.
            groupFilters = "AcmastId,AcHeadId,AcSubId";
            sumStrings = "SUM(Cr) Cr,SUM(Dr) Dr,AcmastId,AcHeadId,AcSubId,Billmastid,LocId,SecId,R";

            dtDPSummary = dsHelper.SelectGroupByInto("VodepoDetSummary",
                voucherMidDS.Tables["VoDepoDet"], sumStrings, "(cr <> 0 OR dr <> 0) AND (R IS NULL OR R = 0) AND ElementId ='#PRINCIPLE'",
                groupFilters);

            depositMastMethods = new Deposit.DepositMast();

            acFreezeMethods = new Deposit.AcFreeze();

            accountMethods = new BusinessRules.Account();


            plCodeMastMethods = new BusinessRules.PLCodeMast();

            dpStatusMethods = new Deposit.DpStatus();

            voucherMethods = new BusinessRules.Voucher();

            if (connection == null)
            {
                freezeActionTypeDS = plCodeMastMethods.getFreezeActionType(string.Empty);
            }
            else
            {
                freezeActionTypeDS = plCodeMastMethods.getFreezeActionType("PLentityID ='#FREEZEACTIONTYPE'", connection);
            }

            BusinessRules.ConfigMast configMethods = new BusinessRules.ConfigMast();

            decimal thriftMinRcptAmt = 0;

            billMastRow = voucherMidDS.Tables["Billmast"].Rows[0];

            tranDate = Common.Utility.CleanDate(billMastRow["Dt"].ToString());

            int maxWithdrawalRcpts = 0;

            // When #CM503 is 0, the thrift limits come from #CM504 (minimum receipt) and #CM505
            // (maximum count); otherwise both stay 0 and those checks are off.
            isRenewalDpDt = ((int)configMethods.getConfigNByID("#CM503", connection) == 1);

            if (!isRenewalDpDt)
            {
                thriftMinRcptAmt = (decimal)configMethods.getConfigNByID("#CM504", connection);
                maxWithdrawalRcpts = (int)configMethods.getConfigNByID("#CM505", connection);
            }

            reportID = voucherMidDS.Tables["BillExtra"].Rows[0].IsNull("ReportID") ? string.Empty : voucherMidDS.Tables["BillExtra"].Rows[0]["ReportId"].ToString();

            foreach (System.Data.DataRow myRow1 in dtDPSummary.Rows)
            {
                myRow = myRow1;

                if (myRow.RowState == System.Data.DataRowState.Deleted)
                    continue;

                if (myRow["R"].ToString() == "5")
                    continue;

                // normalDecimal holds the summed Cr and homeMin the summed Dr for the account.
                normalDecimal = decimal.Parse(myRow["Cr"].ToString());
                homeMin = decimal.Parse(myRow["Dr"].ToString());

                strSubAc = myRow.IsNull("AcSubId") ? string.Empty : myRow["AcSubId"].ToString();
                if (!string.IsNullOrEmpty(strSubAc))
                {
                    acMProp = accountMethods.getAcProperties(myRow["AcmastId"].ToString(), connection);

                    strAccountNo = strAccountNo = subAcMethods.getAccountNo(strSubAc, connection);                   
                    // Freeze rules are skipped for ReportID #VT6 and apply only when
                    // getAcFreezeType returns 1.
                    if (reportID != "#VT6")                                             
                    {
                        if (depositMastMethods.getAcFreezeType(strSubAc,connection) == 1)
                        {
                            //Latest freezed data
                            dsFreezeLastRow = acFreezeMethods.getAcFreezeLastStatus(strSubAc, "1=1",connection);

                            if (dsFreezeLastRow != null && dsFreezeLastRow.Tables[0].Rows.Count != 0)
                            {
                                if (dsFreezeLastRow.Tables[0].Rows[0]["IsMinBal"].ToString() == "0") //Irrelevent check for  min bal acmast
                                {
                                    // The freeze applies from its EffectDt: a header date on or
                                    // after it triggers the detail checks.
                                    if (System.DateTime.Parse(voucherMidDS.Tables["Billmast"].Rows[0]["Dt"].ToString()) >= System.DateTime.Parse(dsFreezeLastRow.Tables[0].Rows[0]["EffectDt"].ToString()))
                                    {
                                        strFreezeMastId = acFreezeMethods.getLastAcFreezeMastId(strSubAc, connection);

                                        freezeActionTypeDS = acFreezeMethods.getAcFreezeDetByAcFreezeMastId(strFreezeMastId, connection);

                                        //If AcFreezeMast Row Exist AcfreezeDetTable will have atleast single row
                                        if (freezeActionTypeDS == null || freezeActionTypeDS.Tables[0].Rows.Count == 0)
                                        {
                                            // A freeze with no detail rows blocks every
                                            // transaction and ends the account loop.
                                            success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "Account No.: " + strAccountNo + " is Freezed All Transaction without any condition,So Transaction is restricted", errorData);

                                            break;
                                        }

                                        foreach (System.Data.DataRow dataRow in freezeActionTypeDS.Tables[0].Rows)
                                        {
                                            dpStatusRow = dataRow;

                                            // Action type 1 limits Dr and 2 limits Cr, each to a
                                            // range held in the freeze rows; other action types
                                            // are ignored, and the first failure stops the scan.
                                            switch (dpStatusRow["freezeActionType"].ToString())
                                            {
                                                case "1":

                                                    success = success & validateDRFreeze(myRow, freezeActionTypeDS, strAccountNo, errorData);
                                                    break;
                                                case "2":

                                                    success = success & validateCRFreeze(myRow, freezeActionTypeDS, strAccountNo, errorData);
                                                    break;
                                            }
                                            if (!success)
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (success && acMProp.acactid == "#TD")
                    {
                        //Restrict Amt Validations
                        if (!isRenewalDpDt) //Thrift - Withdrawal Policy
                        {
                            // Thrift minimum receipt, for #TD accounts when #CM503 is 0: with any
                            // Cr, the net receipt Cr minus Dr must reach the #CM504 amount.
                            // Example: minimum 100, Cr 150 and Dr 80 give 70 and fail.
                            if (thriftMinRcptAmt > 0)
                            {
                                decimal netReceiptAmt = normalDecimal - homeMin;
                                if (normalDecimal > 0)
                                {
                                    if (netReceiptAmt < thriftMinRcptAmt)
                                    {
                                        success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "THRIFT DEPOSIT Account No.: " + strAccountNo + " Receipt amount not satisfying Miniumum receipt amount. It should be Rs." + thriftMinRcptAmt.ToString(), errorData);
                                    }
                                }
                            }
                        }
                    }

                    // The remaining rules run only when Voucher.isSkipVoucherTranValidate returns
                    // false for this header and entry, and only for accounts whose acsuperid is
                    // #ACMASDEPOSITLIABILITIES.
                    if (success && !voucherMethods.isSkipVoucherTranValidate(billMastRow, entry))
                    {
                        if (acMProp.acsuperid == "#ACMASDEPOSITLIABILITIES")
                        {
                            bool isRenewalValid = false;

                            if (homeMin > 0) //Debit
                            {
                                // A Dr on an account that was renewed is valid only if every new
                                // account from the renewal has a Cr line in this voucher; the
                                // first one missing logs an error and stops this check.
                                dsOp = depositMastMethods.getDpRenewaledNewAcList(strSubAc, connection);

                                if (dsOp != null && dsOp.Tables[0].Rows.Count != 0)
                                {
                                    foreach (System.Data.DataRow dataRow in dsOp.Tables[0].Rows)
                                    {
                                        var opRow = dataRow;

                                        if (voucherMidDS.Tables["Voucher"].Select("AcmastId ='" + opRow["AcParentId"]
                                            + "' AND AcSubId ='" + opRow["AcmastId"] + "' AND Cr >0").Length > 0)
                                        {
                                            isRenewalValid = true;
                                        }
                                        else
                                        {
                                            success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "Deposit A/c No."
                                                + strAccountNo + " is Debited by renewal but renewal of ("
                                                + opRow["AcParentname"] + "-" + opRow["Account"] + ") account info. is not found Verify", errorData);
                                            break;
                                        }
                                    }
                                }

                                if (!isRenewalValid)
                                {
                                    // Without a valid renewal, liens are checked. sql keeps rows
                                    // not yet released on the transaction date and is reused for
                                    // lockers below.
                                    sql = "ReleaseDT IS NULL or ReleaseDt >'" + tranDate + "'";

                                    //Config- Not Link Loan and Mark/Latest lend Loan amount
                                    if ((int)configMethods.getAcConfigNByAcMastID("#CM817", myRow["AcmastId"].ToString(), connection) == 1)
                                        isRenewalValid = true;
                                    else
                                    {
                                        // #CM817 at 1 for the account has already skipped this
                                        // loan-lien branch.
                                        dsLoan = dpStatusMethods.getLeanedLoanAcListWithBal(strSubAc, tranDate, yrStartDt, connection);

                                        // The lien balance is the Bal sum over unreleased loans.
                                        // When it is nonzero, the first loan row names the loan
                                        // checked, and a Cr on that loan's principal in this
                                        // voucher equal to the absolute balance clears the lien.
                                        totBalObj = dsLoan.Tables[0].Compute("SUM(Bal)", sql);

                                        totDmd = (totBalObj == null || totBalObj == System.DBNull.Value) ? 0 : decimal.Parse(totBalObj.ToString());

                                        if (totDmd != 0)
                                        {
                                            lnAcIds = dsLoan.Tables[0].Rows[0]["LnAcParentId"].ToString();

                                            lnAcIds = "AcHeadId = '" + lnAcIds + "'"
                                             + " AND AcSubId ='" + dsLoan.Tables[0].Rows[0]["AcMastId"] + "'";

                                            lnAcIds += " AND ElementId ='#PRINCIPLE'";

                                            amtObj = voucherMidDS.Tables["VoLoanDet"].Compute("Sum(Cr)", lnAcIds);

                                            decimal vldCr = (amtObj == null || amtObj == System.DBNull.Value) ? 0 : decimal.Parse(amtObj.ToString());

                                            if (vldCr == 0 || System.Math.Abs(totDmd) != vldCr)
                                            {
                                                // When the lien is not cleared and #CM426 is 1, the
                                                // Dr may use the account balance plus the absolute
                                                // current-voucher balance minus the lien, tested
                                                // only when no principal Cr went to the loan.
                                                // Example: balance 10000, current voucher -2000
                                                // counted as 2000, lien 5000 leave 7000, so Dr 8000
                                                // with Cr 0 fails with #CM378. When #CM426 is not 1,
                                                // an uncleared lien always fails.
                                                if ((int)configMethods.getAcConfigNByAcMastID("#CM426", acMProp.acmastid, connection) == 1)
                                                {
                                                    decimal homeLastCurPre = accountMethods.getTotAcBalance(acMProp.acmastid, acMProp.acmastid, strSubAc, "#ALL", "#ALL", connection);

                                                    decimal tmpHomeLastCurrBal = voucherMethods.getCurVoucherBalance(myRow["BillmastId"].ToString(), acMProp.acmastid, acMProp.acmastid, strSubAc,connection);

                                                    if (tmpHomeLastCurrBal < 0)
                                                    {
                                                        tmpHomeLastCurrBal = tmpHomeLastCurrBal * -1;
                                                    }
                                                    homeLastCurPre += tmpHomeLastCurrBal;

                                                    rpreOrCur = homeLastCurPre;

                                                    if (vldCr == 0)
                                                    {
                                                        rpreOrCur -= System.Math.Abs(totDmd);

                                                        if (rpreOrCur < homeMin - normalDecimal)
                                                        {
                                                            success = success & BusinessRules.BusinessHelper.logerror("#CM378", errorData, true, "Deposit A/c No."
                                                            + strAccountNo + " Loan A/c :" + dsLoan.Tables[0].Rows[0]["LnAcParentName"].ToString() + " "
                                                            + dsLoan.Tables[0].Rows[0]["LnAccount"].ToString(), connection);
                                                        }
                                                    }
                                                }
                                                else
                                                {

                                                    success = success & BusinessRules.BusinessHelper.logerror("#CM378", errorData, true, "Deposit A/c No."
                                                            + strAccountNo + " Loan A/c :" + dsLoan.Tables[0].Rows[0]["LnAcParentName"].ToString() + " "
                                                            + dsLoan.Tables[0].Rows[0]["LnAccount"].ToString(), connection);
                                                }
                                            }
                                        }
                                    }

                                    // Deposits pledged to lockers and not released by the
                                    // transaction date block the Dr; each such locker logs its own
                                    // message.
                                    if (success)
                                    {
                                        Deposit.AcRentMast acRenentMethods = new Deposit.AcRentMast();

                                        dsLoan = acRenentMethods.getPledgedDpLockerList("DpAcSubId ='" + strSubAc + "'", connection);

                                        if (dsLoan != null && dsLoan.Tables[0].Rows.Count > 0)
                                        {
                                            myRows = dsLoan.Tables[0].Select(sql);
                                            foreach (System.Data.DataRow myRow2 in myRows)
                                            {
                                                success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "Deposit A/c "
                                                   + strAccountNo + " Is leaned to Locker A/c No: " + myRow2["Account"].ToString(), errorData);
                                            }
                                        }
                                    }
                                }
                            }
                            // RD receipts may not pass the schedule: account balance plus this Cr,
                            // less this voucher's own balance when editing, less
                            // getTrIntPrinceAmt, must not exceed getTotDpSheduleAmount. Example:
                            // balance 4000 and Cr 1000 with no interest-to-principal amount give
                            // 5000, which fails against a schedule of 4500.
                            if (success && acMProp.acactid == "#RD")
                            {
                                if (normalDecimal > 0)
                                {
                                    decimal homeLastCurPre = accountMethods.getTotAcBalance(acMProp.acmastid, acMProp.acmastid, strSubAc, "#ALL", "#ALL",
                                        connection); //Txn Entered in Current Fs
                                    homeLastCurPre += normalDecimal;
                                    if (entry != Common.EntryEnum.entryAdd)
                                    {
                                        decimal tmpHomeLastCurrBal = voucherMethods.getCurVoucherBalance(billMastRow["BillmastId"].ToString(), acMProp.acmastid, acMProp.acmastid, strSubAc, connection);

                                        homeLastCurPre -= tmpHomeLastCurrBal;
                                    }
                                    homeLastCurPre -= dpStatusMethods.getTrIntPrinceAmt(acMProp.acmastid, strSubAc, null, tranDate, connection);

                                    rpreOrCur = homeLastCurPre;

                                    if (rpreOrCur > depositMastMethods.getTotDpSheduleAmount(strSubAc, null, connection))
                                    {
                                        success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "RD A/c.No.:" + strAccountNo + " Total Receipt Exceeds Total Installment amount,Verify", errorData);
                                    }
                                }
                            }
                            // With #CM505 set, a Dr is refused once getNumberOfAcDrTransactions
                            // for the year, excluding this voucher, has reached the maximum.
                            // Example: maximum 3 and three earlier transactions refuse the fourth.
                            if (homeMin > 0 && maxWithdrawalRcpts > 0)
                            {
                                if (voucherMethods.getNumberOfAcDrTransactions(acMProp.acmastid, strSubAc,
                                    yrStartDt, yrEndDt, billMastRow["BillmastId"].ToString(), connection) >= maxWithdrawalRcpts)
                                {
                                    success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "No.of Withdrawal More than " + maxWithdrawalRcpts.ToString() + " is not allowed ,Thrift Deposit A/c. No.: " + strAccountNo, errorData);
                                }
                            }
                        }
                    }
                }
                if (!success)
                    break;
            }
            return success;
        }

        /// <summary>
        /// Allows a Dr only inside the inclusive range FAmount to TAmount of the first
        /// action-type-1 freeze row; with no such row any Dr is refused. Example: range 1000 to
        /// 5000 passes Dr 5000 and refuses 6000.
        /// </summary>
        private bool validateDRFreeze(System.Data.DataRow tranRow, System.Data.DataSet freezeActionDS, string strAccountNo, Common.ErrorData errorData)
        {
            bool success = true;
            decimal normalDecimal = decimal.Parse(tranRow["Dr"].ToString()); //No change with minimum bal
            if (normalDecimal > 0) //Don't give condition like (normalDecimal !=0 )
            {
                System.Data.DataRow[] freezeRow = freezeActionDS.Tables[0].Select("FreezeActionType=1");

                if (freezeRow.Length > 0)
                {
                    decimal freezeFAmt = decimal.Parse(freezeRow[0]["FAmount"].ToString());
                    decimal freezeTAmt = decimal.Parse(freezeRow[0]["TAmount"].ToString());

                    if (normalDecimal >= freezeFAmt && normalDecimal <= freezeTAmt)
                    {
                    }
                    else
                    {
                        success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "Debit Transaction is Freezed,Account No."
                        + strAccountNo + " Freezed Amount Range is " + freezeFAmt + " To "
                        + decimal.Parse(freezeRow[0]["TAmount"].ToString()) + " You can make transaction only this amount range", errorData);
                    }
                }
                else //Unfreeze Entry Checking In BS
                {
                    success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "Debit Transaction is Freezed,Account No."
                    + strAccountNo, errorData);
                }
            }
            return success;
        }

        /// <summary>
        /// Same rule for Cr, using the first action-type-2 freeze row; a Cr of 0 is not checked.
        /// </summary>
        private bool validateCRFreeze(System.Data.DataRow tranRow, System.Data.DataSet freezeActionDS, string strAccountNo, Common.ErrorData errorData)
        {
            bool success = true;

            decimal freezeMinimumAmount = decimal.Parse(tranRow["Cr"].ToString());

            if (freezeMinimumAmount > 0)
            {
                System.Data.DataRow[] freezeRow = freezeActionDS.Tables[0].Select("FreezeActionType=2");

                if (freezeRow.Length > 0)
                {
                    decimal freezeFAmt = decimal.Parse(freezeRow[0]["FAmount"].ToString());

                    decimal freezeTAmt = decimal.Parse(freezeRow[0]["TAmount"].ToString());

                    if (freezeMinimumAmount >= freezeFAmt && freezeMinimumAmount <= freezeTAmt)
                    {
                    }
                    else
                    {
                        success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "Credit Transaction is Freezed,Account No."
                        + strAccountNo + " Freezed Amount Range is " + freezeFAmt + " To "
                        + decimal.Parse(freezeRow[0]["TAmount"].ToString()) + " You can make Transaction only this amount range", errorData);
                    }
                }
                else
                {
                    success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "Credit Transaction is Freezed,Account No."
                    + strAccountNo, errorData);
                }
            }
            return success;
        }

        /// <summary>
        /// Share lines must carry an EffectDt equal to the header DT, compared as text. entry is
        /// not read.
        /// </summary>
        private bool validateVoShareDet(Mid.DS.VoucherMidDS voucherMidDS, Common.EntryEnum entry, Common.ErrorData errorData)
        {
            bool success = true;
            System.Data.DataRow[] myRows = voucherMidDS.Tables["VoShareDet"].Select("EffectDt <> '" + voucherMidDS.Tables["Billmast"].Rows[0]["DT"] + "'");

            if (myRows.Length > 0)
            {
                success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "Tran.Date is modified,Verify Share Ref.Data By Clicking Go/Fill of each and every share transaction", errorData);
            }
            return success;
        }

        /// <summary>
        /// When TDS is enabled, compares the Cr and Dr sums of voucher lines whose VatClassId is
        /// #TD with the TDSCr and TDSDR sums in VoTDSDet; Compute's DBNull for no rows counts as 0
        /// on each side.
        /// </summary>
        private bool validateVoTDSDet(System.Data.DataTable voucherTbl, System.Data.DataTable voTDSdet, Common.ErrorData errorData)
        {
            bool success = true;
            if (Common.Settings.generalSetting.isTDSEnabled)
            {
                object totCrObj, totDrObj;
                totCrObj = voucherTbl.Compute("SUM(CR)", "VatClassId ='#TD'");
                decimal vototTDSLiableCr = totCrObj == System.DBNull.Value ? 0 : decimal.Parse(totCrObj.ToString());

                totDrObj = voucherTbl.Compute("SUM(DR)", "VatClassId ='#TD'");
                decimal vototTDSLiableDr = totDrObj == System.DBNull.Value ? 0 : decimal.Parse(totDrObj.ToString());

                totDrObj = voTDSdet.Compute("SUM(TDSDR)", null);
                decimal totTDSObjDr = totDrObj == System.DBNull.Value ? 0 : decimal.Parse(totDrObj.ToString());

                totCrObj = voTDSdet.Compute("SUM(TDSCr)", null);
                decimal totTDSObjCr = totCrObj == System.DBNull.Value ? 0 : decimal.Parse(totCrObj.ToString());

                if (!vototTDSLiableCr.Equals(totTDSObjCr) && !vototTDSLiableDr.Equals(totTDSObjDr))
                {
                    success = success & BusinessRules.BusinessHelper.logerror(string.Empty,
                        "Auto calculated TDS Linked A/c Debit/Credit And TDS Deducted Debit/Credit is not tally ,Verify Auto calced TDS Related Transactions", errorData);
                }
            }
            return success;
        }

        /// <summary>
        /// Branch lines with BrVoType 0 and BrDivEntryType 0 must have OriginDt equal to the header
        /// Dt as objects; the first mismatch logs once and stops.
        /// </summary>
        private bool validateBrVoDet(Mid.DS.VoucherMidDS voucherMidDS, Common.EntryEnum entry, Common.ErrorData errorData)
        {
            bool success = true;
            System.Data.DataRow[] myRows = voucherMidDS.Tables["BrVoDet"].Select("BrVoType = 0 AND BrDivEntryType = 0");

            if (myRows.Length > 0)
            {
                System.Data.DataRow myRow;

                foreach (System.Data.DataRow myRow1 in myRows)
                {
                    myRow = myRow1;

                    if (myRow.RowState == System.Data.DataRowState.Deleted)
                        continue;

                    if (!(voucherMidDS.Tables["BillMast"].Rows[0]["Dt"].Equals(myRow["OriginDt"])))
                    {
                        success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "Transaction.Date is modified,Verify & Refresh the Branch Adj. Originated Date", errorData);
                        break;
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// For every type but #30, AcRefMast BillDT must equal the header DT;
        /// setDataToAcRefMastAndDet writes that value on the setData path.
        /// </summary>
        private bool validateAcRefMast(Mid.DS.VoucherMidDS voucherMidDS, Common.EntryEnum entry, Common.ErrorData errorData)
        {
            bool success = true;
            if (!(voucherMidDS.Tables["Billmast"].Rows[0]["VcTypeId"].ToString() == "#30"))
            {
                System.Data.DataRow[] myRows = voucherMidDS.Tables["AcRefMast"].Select("BillDT <> '" + voucherMidDS.Tables["Billmast"].Rows[0]["DT"] + "'");

                if (myRows.Length > 0)
                {
                    success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "Tran.Date is modified,Verify BillWise Ref.Data By Clicking Go/Fill of each and every BillWise Ref.A/C Related Transaction", errorData);
                }
            }
            return success;
        }

        /// <summary>
        /// AcRefDet dt must equal the header DT, compared as text.
        /// </summary>
        private bool validateAcRefDet(Mid.DS.VoucherMidDS voucherMidDS, Common.EntryEnum entry, Common.ErrorData errorData)
        {
            bool success = true;
            System.Data.DataRow[] myRows = voucherMidDS.Tables["AcRefDet"].Select("dt <> '" + voucherMidDS.Tables["Billmast"].Rows[0]["DT"] + "'");

            if (myRows.Length > 0)
            {
                success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "Tran.Date is modified,Verify TDS Ref.Data By Clicking Go/Fill of each and every TDS Related Transaction", errorData);
            }
            return success;
        }

        /// <summary>
        /// Runs only for #30, as called from validate. When the first VoMast row is live, it asks
        /// Asset.VoAssetDet for an already posted opening entry on that row's account, passing the
        /// day before bookBeginDT, this voucher's id and the header's location. A non-empty result
        /// is that voucher's number and is reported.
        /// </summary>
        private bool validateVoAssetDet(Mid.DS.VoucherMidDS voucherMidDS, Common.EntryEnum entry, Common.ErrorData errorData, string bookBeginDT)
        {
            bool success = true;

            if (voucherMidDS.Tables.Contains("VoAssetDet") && voucherMidDS.Tables["VoMast"].Rows.Count != 0)
            {
                if (!(voucherMidDS.Tables["VoMast"].Rows[0].RowState == System.Data.DataRowState.Deleted))
                {
                    Asset.VoAssetDet VoAssetDetMethod = new Asset.VoAssetDet();

                    string strRet = VoAssetDetMethod.GetAllreadyPostedVoAssetDet(voucherMidDS.Tables["VoMast"].Rows[0]["AcMAstID"].ToString(),
                        Common.Utility.CleanDate(System.DateTime.Parse(bookBeginDT).AddDays(-1).ToString())
                        , voucherMidDS.Tables["BillMAst"].Rows[0]["BillMastID"].ToString(),
                        voucherMidDS.Tables["BillMAst"].Rows[0]["LocId"].ToString());

                    if (strRet != string.Empty)
                    {
                        success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "OPening Entry Allready  Found in VCNo " + strRet + ". Please Do the Changes in That Voucher", errorData);
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Rent lines with a nonzero amount must have Dt equal to the header Dt as objects; the
        /// first mismatch logs once and stops.
        /// </summary>
        private bool validateVoRentDet(Mid.DS.VoucherMidDS voucherMidDS, Common.EntryEnum entry, Common.ErrorData errorData)
        {
            bool success = true;

            System.Data.DataRow[] myRows = voucherMidDS.Tables["VoRentDet"].Select("AMOUNT <> 0");
            System.Data.DataRow myDataRow;

            if (myRows.Length > 0)
            {
                foreach (System.Data.DataRow myRow1 in myRows)
                {
                    myDataRow = myRow1;

                    if (myDataRow.RowState == System.Data.DataRowState.Deleted)
                        continue;

                    if (!(voucherMidDS.Tables["BillMast"].Rows[0]["Dt"].Equals(myDataRow["Dt"])))
                    {
                        success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "Transaction.Date is modified,Verify & Refresh the Rent related Transactions", errorData);
                        break;
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// This method will called once before Update/Delete logic Called
        /// So send Parent data in dataSet instead of DataRow
        /// </summary>
        /// <param name="voucherMidDS">voucherMidDS</param>
        /// <param name="errorData">out errorData</param>
        /// <returns>return true if the voucher can be deleted or else False</returns>
        public bool validateDel(Mid.DS.VoucherMidDS voucherMidDS, Common.ErrorData errorData, int isOnline)
        {
            // Checks run in order and each only if the previous passed: restriction date,
            // inventory references, thrift deposit references when #CM503 is 1, and later
            // transactions when isOnline is 1.
            bool success = true;
            System.DateTime activeDate;

            // A header dated on or before tranRestrictDate cannot be deleted; a header dated on
            // the restriction date itself is refused too.
            if (Common.Settings.generalSetting.tranRestrictDate != null)
            {
                activeDate = System.DateTime.Parse(voucherMidDS.Tables["Billmast"].Rows[0]["Dt"].ToString());

                if (activeDate <= System.DateTime.Parse(Common.Settings.generalSetting.tranRestrictDate))
                {
                    success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "Transaction is Restricted on or before this date,So you can't delete this entry,Contact administrator", errorData);
                }
            }

            if (success)
            {
                Inventory.InvAcRef invAcRefMethod = new Inventory.InvAcRef();

                success = invAcRefMethod.validateDelete(voucherMidDS, errorData, string.Empty);
            }

            if (success)
            {
                BusinessRules.ConfigMast configMethods = new BusinessRules.ConfigMast();
                if ((int)configMethods.getConfigNByID("#CM503") == 1)
                    success = validateDeleteVoDepoRef(voucherMidDS.Tables["VoDepoDet"], null, null, errorData);
            }
            if (success && isOnline == 1)
            {
                success = validateDeleteNextTransactions(voucherMidDS.Tables["Billmast"], voucherMidDS.Tables["Voucher"], null, errorData);
            }
            return success;
        }

        /// <summary>
        /// Finds deposit lines with a VoDepoRefID and Cr above 0, optionally narrowed to one VoMast
        /// and one reference, and refuses when the data layer counts any Dr transaction against
        /// that reference. With both ids given the filter reads VoDepoRefId ='R' AND VomastID ='V'
        /// AND VoDepoRefID IS NOT NULL AND CR &gt; 0.
        /// </summary>
        public bool validateDeleteVoDepoRef(System.Data.DataTable voDepoDetTbl, object objCurVoMastID, object objCurVoDepoRefId, Common.ErrorData errorData)
        {
            bool success = true;
            string filterCondi = "VoDepoRefID IS NOT NULL AND CR > 0";

            if (objCurVoMastID != null)
                filterCondi = "VomastID ='" + objCurVoMastID + "' AND " + filterCondi;

            if (objCurVoDepoRefId != null)
                filterCondi = "VoDepoRefId ='" + objCurVoDepoRefId + "' AND " + filterCondi;

            System.Data.DataRow[] depoRefRows = voDepoDetTbl.Select(filterCondi);
            if (depoRefRows.Length > 0)
            {
                int totVoucher;
                Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();

                BusinessRules.SubAccount subAcMethods = new BusinessRules.SubAccount();

                foreach (System.Data.DataRow myRow in depoRefRows)
                {
                    var vodepoRefRow = myRow;

                    if (vodepoRefRow.RowState == System.Data.DataRowState.Deleted)
                        continue;

                    totVoucher = voucherMidDB.getTotDrAcTransactionsByVoDepoRefID(vodepoRefRow["VoDepoRefId"].ToString());

                    if (totVoucher > 0)
                    {
                        success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "Thrift Depost A/c. No." + subAcMethods.getAccountNo(vodepoRefRow["AcSubId"].ToString()) + " Payment Transaction found,You can't delete", errorData);
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Refuses when a sub-account line is followed by a dependent later transaction. Runs only
        /// when the location setting isOnline is 1, in addition to the caller's own isOnline test
        /// in validateDel.
        /// </summary>
        public bool validateDeleteNextTransactions(System.Data.DataTable billmast, System.Data.DataTable voucher, object objActiveVoMastId, Common.ErrorData errorData)
        {
            bool success = true;
            if (Common.Settings.locationInfo.isOnline == 1)
            {
                string filterCondi = "AcSubId IS NOT NULL";

                if (objActiveVoMastId != null)
                    filterCondi += " AND VomastId ='" + objActiveVoMastId + "'";

                System.Data.DataRow[] myRows = voucher.Select(filterCondi);
                if (myRows.Length > 0)
                {
                    BusinessRules.Account accountMethods = new BusinessRules.Account();
                    BusinessRules.SubAccount subAcMethods = new BusinessRules.SubAccount();

                    Common.Model.Account acMProp;
                    decimal homeMin, normalDecimal, totProBal;
                    string strCondi;
                    System.Data.DataSet trRows;

                    // A later transaction is one with a greater TNo and a DT on or after the
                    // header's, both compared as text in the condition.
                    strCondi = "TNo >'" + billmast.Rows[0]["TNO"] +
                        "' AND DT >='" + Common.Utility.CleanDate(billmast.Rows[0]["DT"].ToString()) + "'";

                    foreach (System.Data.DataRow myRow in myRows)
                    {
                        var voucherRow = myRow;

                        if (voucherRow.RowState == System.Data.DataRowState.Deleted)
                            continue;

                        acMProp = accountMethods.getAcProperties(voucherRow["AcmastId"].ToString());

                        homeMin = voucherRow.IsNull("Dr") ? 0 : decimal.Parse(voucherRow["Dr"].ToString());

                        normalDecimal = voucherRow.IsNull("Cr") ? 0 : decimal.Parse(voucherRow["Cr"].ToString());

                        // Only #FD, #CC, #RD lines with Cr, and loan-asset lines with Dr, are
                        // checked. For loans a later row with Cr above 0 blocks; for the others a
                        // later row with Dr above 0 blocks; the first block ends the loop.
                        if (acMProp.acactid == "#FD" || acMProp.acactid == "#CC"
                            || (acMProp.acactid == "#RD" && normalDecimal > 0)
                             || (acMProp.acsuperid == "#ACMASLOANSASSET" && homeMin > 0))
                        {
                            trRows = getLastTranRow(strCondi + " AND AcSubId ='" + voucherRow["AcSubId"] + "'");

                            if (trRows != null && trRows.Tables[0].Rows.Count != 0)
                            {
                                if (acMProp.acsuperid == "#ACMASLOANSASSET")
                                {
                                    totProBal = decimal.Parse(trRows.Tables[0].Rows[0]["Cr"].ToString());

                                    if (totProBal > 0)
                                    {
                                        success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "Loan A/c. No.-" + acMProp.account + " " + subAcMethods.getAccountNo(voucherRow["AcSubId"].ToString()) + " already receipt Transaction found after this transaction,So you can't delete this entry", errorData);
                                        break;
                                    }
                                }
                                else
                                {
                                    normalDecimal = decimal.Parse(trRows.Tables[0].Rows[0]["Dr"].ToString());

                                    if (normalDecimal > 0)
                                    {
                                        success = success & BusinessRules.BusinessHelper.logerror(string.Empty, "Deposit A/c. No.-" + acMProp.account + " " + subAcMethods.getAccountNo(voucherRow["AcSubId"].ToString()) + " already Payment Transaction found after this transaction,So you can't delete this entry", errorData);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return success;
        }

        public bool tranValidate(Mid.DS.VoucherMidDS voucherMidDS, Common.ErrorData errorData,
            System.Data.IDbTransaction tran, DataAccess.DataBase database, Common.EntryEnum entry,
            string lockAcmastIdString, string yrStartDt, string yrEndDt, int isOnline)
        {
            // Passes a null connection to the full form.
            return tranValidate(voucherMidDS, errorData, tran, database, entry, lockAcmastIdString,
                yrStartDt, yrEndDt, isOnline, null);
        }
        /// <summary>
        /// Database-side validation, done only for online callers with isOnline 1; offline callers
        /// get true without any check or lock.
        /// </summary>
        public bool tranValidate(Mid.DS.VoucherMidDS voucherMidDS, Common.ErrorData errorData,
            System.Data.IDbTransaction tran, DataAccess.DataBase database, Common.EntryEnum entry,
            string lockAcmastIdString, string yrStartDt, string yrEndDt, int isOnline,System.Data.IDbConnection connection)
        {
            bool success = true;

            if (isOnline == 1)
            {
                // IsTranSkip null counts as 0; an add marked 1 skips all checks and locks.
                int isTranSkip = voucherMidDS.Tables["Billmast"].Rows[0]["IsTranSkip"] == System.DBNull.Value
                    ? 0 : int.Parse(voucherMidDS.Tables["Billmast"].Rows[0]["IsTranSkip"].ToString());

                //Add operation marked as skippable is not validated
                if (entry == Common.EntryEnum.entryAdd && isTranSkip == 1)
                    success = true;
                else
                {
                    // The accounts in lockAcmastIdString are locked within tran before any check
                    // reads them.
                    DataAccess.TranDB.lockAcmast(database, tran, lockAcmastIdString);

                    // Deposit, loan, share and other sub-account checks run in that order, each
                    // only if everything before it passed.
                    success &= depositInvTranValidations(voucherMidDS, tran, database, errorData, entry, yrStartDt, yrEndDt, connection);

                    if (success)
                        success &= loanTranValidations(voucherMidDS, tran, database, errorData, entry, yrStartDt);

                    if (success)
                        success &= shareTranValidations(voucherMidDS, tran, database, errorData, entry);

                    if (success)
                        success &= otherSubAcTranValidations(voucherMidDS, tran, database, errorData, entry, connection);

                    // On failure DataBase.rivertUpdateDs is called on the set before false is
                    // returned.
                    if (!success)
                        database.rivertUpdateDs(voucherMidDS);
                }
            }
            return success;
        }

        /// <summary>
        /// Kept for older callers; forwards with a null connection.
        /// </summary>
        [System.Obsolete("Use depositTranValidations(System.Data.DataSet vDepoInvDS, tran, voucherData, Common.EntryEnum entry) insted", false)]
        public bool depositInvTranValidationsFromInv(System.Data.DataSet vDepoInvDS, System.Data.IDbTransaction tran, DataAccess.DataBase database, Common.ErrorData errorData, Common.EntryEnum entry, string yrStartDt, string yrEndDt)
        {
            return depositInvTranValidations(vDepoInvDS, tran, database, errorData, entry, yrStartDt, yrEndDt, null);
        }
        /// <summary>
        /// Passes a null connection to the full form.
        /// </summary>
        public bool depositInvTranValidations(System.Data.DataSet vDepoInvDS, System.Data.IDbTransaction tran, DataAccess.DataBase database, Common.ErrorData errorData, Common.EntryEnum entry, string yrStartDt, string yrEndDt)
        {
            return depositInvTranValidations(vDepoInvDS, tran, database, errorData, entry, yrStartDt, yrEndDt, null);
        }
        /// <summary>
        /// Delegates to Deposit.VoucherDeposit.voucherdepoInvTranValidate with the transaction and
        /// connection; database is not passed on.
        /// </summary>
        public bool depositInvTranValidations(System.Data.DataSet vDepoInvDS, System.Data.IDbTransaction tran, DataAccess.DataBase database, Common.ErrorData errorData, Common.EntryEnum entry, string yrStartDt, string yrEndDt, System.Data.IDbConnection connection)
        {
            bool success = true;

            Deposit.VoucherDeposit voucherDepoMethods = new Deposit.VoucherDeposit();
            success = success & voucherDepoMethods.voucherdepoInvTranValidate(vDepoInvDS, tran, entry, errorData, yrStartDt, yrEndDt, connection);


            return success;
        }

        /// <summary>
        /// Delegates to Loan.VoucherLN.voucherLoanTranValidate with the transaction and the year
        /// start; database is not passed on.
        /// </summary>
        private bool loanTranValidations(System.Data.DataSet vLoanDS, System.Data.IDbTransaction tran, DataAccess.DataBase database, Common.ErrorData errorData, Common.EntryEnum entry, string yearStartDt)
        {
            bool success = true;

            Loan.VoucherLN voucherLoanMethods = new Loan.VoucherLN();
            success = success & voucherLoanMethods.voucherLoanTranValidate(vLoanDS, tran, entry, errorData, yearStartDt);

            return success;
        }

        /// <summary>
        /// Delegates to Share.VoucherShare.voucherShareTranValidate with the transaction.
        /// </summary>
        private bool shareTranValidations(System.Data.DataSet vShareDS, System.Data.IDbTransaction tran, DataAccess.DataBase database, Common.ErrorData errorData, Common.EntryEnum entry)
        {
            bool success = true;

            Share.VoucherShare voucherShareMethods = new Share.VoucherShare();
            success = success & voucherShareMethods.voucherShareTranValidate(vShareDS, tran, entry, errorData);

            return success;
        }

        /// <summary>
        /// Delegates to VoucherSubAc.voucherOtherSubAcTranValidate with the transaction and
        /// connection.
        /// </summary>
        private bool otherSubAcTranValidations(System.Data.DataSet vSubAcDS, System.Data.IDbTransaction tran, DataAccess.DataBase database, Common.ErrorData errorData, Common.EntryEnum entry,System.Data.IDbConnection connection)
        {
            bool success = true;

            VoucherSubAc voucherSubAcMethods = new VoucherSubAc();
            success = success & voucherSubAcMethods.voucherOtherSubAcTranValidate(vSubAcDS, tran, entry, errorData,connection);

            return success;
        }

        /// <summary>
        /// Fetching the required data from the VoucherMid 
        /// </summary>
        /// <param name="billmastID">id of the voucher</param>
        public System.Data.DataSet getPmcDetSubNoValuelistByBillmastId(string billmastID)
        {
            // Each query wrapper below creates a new VoucherMidDB and returns its result
            // unchanged.
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            return voucherMidDB.getPmcDetSubNoValuelistByBillmastId(billmastID);
        }

        /// <summary>
        /// Fetching the required data from the VoucherMid 
        /// </summary>
        /// <param name="paraCondition">filter condition</param>
        public System.Data.DataSet getVoucherList(string paraCondition)
        {
            // The caller supplies the full condition text.
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            return voucherMidDB.getVoucherList(paraCondition);
        }

        /// <summary>
        /// Fetching the required data from the VoucherMid 
        /// </summary>
        /// <param name="ccMastID">id of the cheque collection master</param>
        public System.Data.DataSet getVoucherDetailsbyccMastID(string ccMastID)
        {
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            return voucherMidDB.getVoucherDetailsbyccMastID(ccMastID);
        }

        /// <summary>
        /// Fetching the required data from the VoucherMid 
        /// </summary>
        /// <param name="ccTrID">id of the cheque collection transaction</param>
        public System.Data.DataSet getVoucherDetailsbyccTrID(string ccTrID)
        {
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            return voucherMidDB.getVoucherDetailsbyccTrID(ccTrID);
        }
        /// <summary>
        /// Fetching the required data from the VoucherMid 
        /// </summary>
        /// <param name="strVcTypeId">voucher type</param>
        /// <param name="strDt">date</param>
        public System.Data.DataSet getSummaryByVcTypeID(string strVcTypeId, string strDt)
        {
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            return voucherMidDB.getSummaryByVcTypeID(strVcTypeId,strDt);
        }
        /// <summary>
        /// Fetching the required data from the VoucherMid 
        /// </summary>
        /// <param name="strVcTypeID">voucher type</param>
        /// <param name="strDt">date</param>
        public System.Data.DataSet getVoucherDetailsbyVcTypeID(string strVcTypeID,string strDt)
        {
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            return voucherMidDB.getVoucherDetailsbyVcTypeID(strVcTypeID,strDt);
        }

        /// <summary>
        /// Fills the typed set for this id through VoucherMidDB.fillTableByID.
        /// </summary>
        public void fillTableByID(Mid.DS.VoucherMidDS voucherMidDS, string billmastID)
        {
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            voucherMidDB.fillTableByID(voucherMidDS, billmastID);
        }

        /// <summary>
        /// Only when #CM438 is 1: for four clearing stages the day's voucher total (TotDr of the
        /// summary for that voucher type) must equal the clearing module's amount for the same
        /// stage: #CCICROPEN with inward open, #CCICRCLOSE with inward realise, #CCOCCOPEN with
        /// outward open, #CCOCCCLOSE with outward realise. A missing or blank total counts as 0,
        /// and every pair is checked even after a mismatch.
        /// </summary>
        public bool validateCCDayEndVoucher(string strDt, Common.ErrorData errorData)
        {
            bool success = true;
            BusinessRules.ConfigMast configMasterBs = new BusinessRules.ConfigMast();
            if ((int)configMasterBs.getConfigNByID("#CM438") == 1)
            {
                System.Data.DataSet voucherSummaryDs;
                decimal voucherAmt = 0;
                decimal clearingAmt = 0;
                Mid.VoucherMid voucherMidBs = new Mid.VoucherMid();
                BIllsCollection.CcTrMast ccTrMastBS = new BIllsCollection.CcTrMast();
                voucherSummaryDs = voucherMidBs.getSummaryByVcTypeID("#CCICROPEN", strDt);
                if (voucherSummaryDs.Tables[0].Rows.Count > 0 && voucherSummaryDs.Tables[0].Rows[0]["TotDr"].ToString() != string.Empty)
                {
                    voucherAmt = decimal.Parse(voucherSummaryDs.Tables[0].Rows[0]["TotDr"].ToString());
                }
                System.Data.DataSet ds;
                ds = ccTrMastBS.getInWardOpenSummary(strDt);
                System.Data.DataRow row;
                if (ds.Tables[0].Rows.Count > 0)
                {
                    row = ds.Tables[0].Rows[0];
                    clearingAmt = decimal.Parse(row["Amount"] == null || row["Amount"] == System.DBNull.Value ? "0" : row["Amount"].ToString());
                }
                if (voucherAmt != clearingAmt)
                {
                    success = success & BusinessRules.BusinessHelper.logerror("#CCICROPEN", " PENDING ICROPEN CHEQUE DAY END VOUCHER ", errorData);
                }
                // Both amounts are reset before each pair so a stage with no rows is compared as 0
                // rather than with the previous stage's figures.
                voucherAmt = 0;
                clearingAmt = 0;
                voucherSummaryDs = voucherMidBs.getSummaryByVcTypeID("#CCICRCLOSE", strDt);
                if (voucherSummaryDs.Tables[0].Rows.Count > 0 && voucherSummaryDs.Tables[0].Rows[0]["TotDr"].ToString() != string.Empty)
                {
                    voucherAmt = decimal.Parse(voucherSummaryDs.Tables[0].Rows[0]["TotDr"].ToString());
                }
                ds = ccTrMastBS.getInwardRealiseSummary(strDt);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    row = ds.Tables[0].Rows[0];
                    clearingAmt = decimal.Parse(row["Amount"] == null || row["Amount"] == System.DBNull.Value ? "0" : row["Amount"].ToString());
                }
                if (voucherAmt != clearingAmt)
                {
                    success = success & BusinessRules.BusinessHelper.logerror("#CCICRCLOSE", " PENDING ICRCLOSE CHEQUE DAY END VOUCHER ", errorData);
                }
                voucherAmt = 0;
                clearingAmt = 0;
                voucherSummaryDs = voucherMidBs.getSummaryByVcTypeID("#CCOCCOPEN", strDt);
                if (voucherSummaryDs.Tables[0].Rows.Count > 0 && voucherSummaryDs.Tables[0].Rows[0]["TotDr"].ToString() != string.Empty)
                {
                    voucherAmt = decimal.Parse(voucherSummaryDs.Tables[0].Rows[0]["TotDr"].ToString());
                }
                ds = ccTrMastBS.getOutwardOpenSummary(strDt);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    row = ds.Tables[0].Rows[0];
                    clearingAmt = decimal.Parse(row["Amount"] == null || row["Amount"] == System.DBNull.Value ? "0" : row["Amount"].ToString());
                }
                if (voucherAmt != clearingAmt)
                {
                    success = success & BusinessRules.BusinessHelper.logerror("#CCOCCOPEN", " PENDING OCCOPEN CHEQUE DAY END VOUCHER ", errorData);
                }
                voucherAmt = 0;
                clearingAmt = 0;
                voucherSummaryDs = voucherMidBs.getSummaryByVcTypeID("#CCOCCCLOSE", strDt);
                if (voucherSummaryDs.Tables[0].Rows.Count > 0 && voucherSummaryDs.Tables[0].Rows[0]["TotDr"].ToString() != string.Empty)
                {
                    voucherAmt = decimal.Parse(voucherSummaryDs.Tables[0].Rows[0]["TotDr"].ToString());
                }
                ds = ccTrMastBS.getOutwardRealiseSummary(strDt);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    row = ds.Tables[0].Rows[0];
                    clearingAmt = decimal.Parse(row["Amount"] == null || row["Amount"] == System.DBNull.Value ? "0" : row["Amount"].ToString());
                }
                if (voucherAmt != clearingAmt)
                {
                    success = success & BusinessRules.BusinessHelper.logerror("#CCOCCCLOSE", " PENDING OCCCLOSE CHEQUE DAY END VOUCHER ", errorData);
                }
                // The clearing-difference check runs last and its result is folded into the same
                // flag.
                success = success & ValidateDayEndClearingDifferenceADj(strDt, errorData);
            }
            return success;
        }

        /// <summary>
        /// Checks that the day's #CLADJ vouchers hold the clearing difference: once overall for the
        /// account configured in #CM291, and once per member bank under the org branch.
        /// </summary>
        private bool ValidateDayEndClearingDifferenceADj(string strDt, Common.ErrorData errorData)
        {
            object accountmastid, accountheadid, accountsubid;
            decimal diff = new decimal(0);
            decimal withOut = new decimal(0);
            decimal withIn = new decimal(0);
            bool success = true;

            Mid.VoucherMid voucherMidBs = new Mid.VoucherMid();
            System.Data.DataSet dsVoucherOfCrClDiffAdj;
            dsVoucherOfCrClDiffAdj = voucherMidBs.getVoucherDetailsbyVcTypeID("#CLADJ", strDt);
            decimal dsActualBalance = new decimal(0);

            BusinessRules.Company companyBS = new BusinessRules.Company();
            System.Data.DataSet setOfOrgBranches = companyBS.getCompanyInfo();
            object aOrgBranchMastId = setOfOrgBranches.Tables[0].Rows[0]["OrgBrMastId"];
            // A missing OrgBrMastId becomes xxx, which is then passed as the org branch id when
            // listing member banks.
            string orgBranchMastId = (aOrgBranchMastId == null || aOrgBranchMastId == System.DBNull.Value) ? "xxx" : aOrgBranchMastId.ToString();

            BusinessRules.ConfigMast configMasterBs = new BusinessRules.ConfigMast();
            accountmastid = configMasterBs.getConfigSByID("#CM291").ToString();
            accountheadid = null;
            accountsubid = null;
            BIllsCollection.CCClHouseMast ccClHouseMastBS = new BIllsCollection.CCClHouseMast();
            System.Data.DataSet dsActiveCClHouseMast = ccClHouseMastBS.getClHouseMastList(1);
            BIllsCollection.CcTrMast ccTrMastBS = new BIllsCollection.CcTrMast();

            #region Normal Clearing IN-OUT Not With SubMember Banks +/- Difference

            // In and out amounts are summed over the clearing houses returned by
            // getClHouseMastList(1), and diff is made non-negative below. Example: out 10000 and
            // in 7000 give diff 3000.
            foreach (System.Data.DataRow aDataRow in dsActiveCClHouseMast.Tables[0].Rows)
            {
                withIn += ccTrMastBS.GetTotClINAmountByClHouseMastId(strDt, aDataRow["CCClHouseMAstId"].ToString());
                withOut += ccTrMastBS.GetTotClOUTAmountByClHouseMastId(strDt, aDataRow["CCClHouseMAstId"].ToString());
            }
            diff = withOut - withIn;
            System.Data.DataTable dtbl = dsVoucherOfCrClDiffAdj.Tables[0];
            // The filter matches the #CM291 account with null head and sub ids, since both are set
            // to null above. The net Cr minus Dr of the matching #CLADJ lines must equal diff; in
            // the example, a single line Cr 3000 passes.
            string critAccount = "AcMastId = '" + accountmastid + "' and AcHeadId "
                 + ((accountheadid != null && accountheadid != System.DBNull.Value) ? (" = '" + accountheadid + "'") : " Is Null ")
                 + " and AcSubId " + ((accountsubid != null && accountsubid != System.DBNull.Value) ? (" = '" + accountsubid + "'") : "Is Null");
            
            System.Data.DataRow[] myrows = dtbl.Select(critAccount);
            if (myrows.Length != 0)
            {
                for (int i = 0; i < myrows.Length; i++)
                {
                    dsActualBalance += decimal.Parse(myrows[i]["cr"].ToString()) -
                                       decimal.Parse(myrows[i]["dr"].ToString());
                }
            }
            if (diff < new decimal(0))
            {
                diff = diff * new decimal(-1);
            }
            if (diff != dsActualBalance)
            {
                success = success & BusinessRules.BusinessHelper.logerror("#CCClAdj", " Pending Clearing Difference Day End Voucher ", errorData);
            }
            #endregion
            #region Member Banks Clearing IN-OUT +/- Difference 

            System.Data.DataSet dtsetOfMembersList = ccTrMastBS.getSubMembersList(orgBranchMastId);
            foreach (System.Data.DataRow aDataRow in dtsetOfMembersList.Tables[0].Rows)
            {
                // Per member bank, diff and the balance start again from 0.
                diff = new decimal(0);
                dsActualBalance = new decimal(0);
                decimal totOutwardAmt = new decimal(0);
                decimal totInwardAmt = new decimal(0);
                accountmastid = null;
                accountheadid = null;
                accountsubid = null;
                System.Data.DataSet dsClearingInAmt = ccTrMastBS.getSubMembersClearingINAmt(strDt, aDataRow["OrgBrMastid"].ToString());
                System.Data.DataSet dsClearingOutAmt = ccTrMastBS.getSubMembersClearingOUTAmt(strDt, aDataRow["OrgBrMastid"].ToString());
                // Each member bank takes its account from the clearing rows, with the outward row
                // winning when both exist. When neither exists, no account is matched.
                if (dsClearingInAmt.Tables[0].Rows.Count > 0)
                {
                    totInwardAmt = (dsClearingInAmt.Tables[0].Rows[0]["Amount"] == null || dsClearingInAmt.Tables[0].Rows[0]["Amount"] == System.DBNull.Value) ? new decimal(0)
                                                                           : decimal.Parse(dsClearingInAmt.Tables[0].Rows[0]["Amount"].ToString());
                    accountmastid = dsClearingInAmt.Tables[0].Rows[0]["AcMastID"];
                    accountheadid = dsClearingInAmt.Tables[0].Rows[0]["ACHEADID"];
                    accountsubid = dsClearingInAmt.Tables[0].Rows[0]["AcSubID"];
                }
                if (dsClearingOutAmt.Tables[0].Rows.Count > 0)
                {
                    totOutwardAmt = (dsClearingOutAmt.Tables[0].Rows[0]["Amount"] == null || dsClearingOutAmt.Tables[0].Rows[0]["Amount"] == System.DBNull.Value) ? new decimal(0)
                                                                           : decimal.Parse(dsClearingOutAmt.Tables[0].Rows[0]["Amount"].ToString());
                    accountmastid = dsClearingOutAmt.Tables[0].Rows[0]["AcMastID"];
                    accountheadid = dsClearingOutAmt.Tables[0].Rows[0]["ACHEADID"];
                    accountsubid = dsClearingOutAmt.Tables[0].Rows[0]["AcSubID"];
                }
                // diff is |out - in| for this member; the net Cr minus Dr of the matching #CLADJ
                // lines must equal it.
                diff += totOutwardAmt - totInwardAmt;
                if (diff < new decimal(0))
                {
                    diff = diff * new decimal(-1);
                }
                dtbl = dsVoucherOfCrClDiffAdj.Tables[0];
                critAccount = "AcMastId = '" + accountmastid + "' and AcHeadId "
                     + ((accountheadid != null && accountheadid != System.DBNull.Value) ? (" = '" + accountheadid + "'") : " Is Null ")
                     + " and AcSubId " + ((accountsubid != null && accountsubid != System.DBNull.Value) ? (" = '" + accountsubid + "'") : "Is Null");

                myrows = dtbl.Select(critAccount);
                if (myrows.Length != 0)
                {
                    for (int i = 0; i < myrows.Length; i++)
                    {
                        dsActualBalance += decimal.Parse(myrows[i]["cr"].ToString()) -
                                           decimal.Parse(myrows[i]["dr"].ToString());
                    }
                }
                if (diff != dsActualBalance)
                {
                    success = success & BusinessRules.BusinessHelper.logerror("#CCClAdj", " Pending Clearing Difference Day End Voucher ", errorData);
                }
            }

            #endregion

            return success;
        }

        public string getLastTranDate(string acSubID, string excludeBillmastId)
        {
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            return voucherMidDB.getLastTranDate(acSubID, excludeBillmastId);
        }

        public System.Data.DataSet getPDATranPrintData(string billmastID)
        {
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            // The id is escaped with sqlText and wrapped in a condition on Billmast.BillmastId.
            return voucherMidDB.getPDATranPrintData("Billmast.BillmastId ='" + sqlText(billmastID) + "'");
        }

        public System.Data.DataSet getVomastProperties(string vomastID)
        {
            
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            return voucherMidDB.getVomastProperties(vomastID);
        }

        public System.Data.DataSet getByCondi(string dCondi)
        {
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            return voucherMidDB.getByCondi(dCondi);
        }

        /// <summary>
        /// Builds the filter from the non-empty arguments, escaping each with sqlText; a given
        /// vcTypeID replaces the leading 1=1. Example: only locID L1 gives 1=1 AND Billmast.LocId
        /// ='L1'.
        /// </summary>
        public string getLastBillmastID(string vcTypeID, string vcTypeSubID, string locID, string secID)
        {
            string filterCondi = "1=1";
            if (vcTypeID != null && vcTypeID != string.Empty)
            {
                filterCondi = "Billmast.VcTypeId ='" + sqlText(vcTypeID) + "'";
            }
            if (vcTypeSubID != null && vcTypeSubID != string.Empty)
            {
                filterCondi += " AND Billmast.VcTypeSubId ='" + sqlText(vcTypeSubID) + "'";
            }
            if (locID != null && locID != string.Empty)
            {
                filterCondi += " AND Billmast.LocId ='" + sqlText(locID) + "'";
            }
            if (secID != null && secID != string.Empty)
            {
                filterCondi += " AND Billmast.SecID ='" + sqlText(secID) + "'";
            }
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            return voucherMidDB.getLastBillmastID(filterCondi);
        }

        /// <summary>
        /// The caller supplies the full condition; validateDeleteNextTransactions builds it from
        /// TNo, DT and AcSubId.
        /// </summary>
        public System.Data.DataSet getLastTranRow(string filterCondiString)
        {
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            return voucherMidDB.getLastTranRow(filterCondiString);
        }

        public System.Data.DataSet getVoucherMastStatus(string filterCondiString)
        {
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            return voucherMidDB.getVoucherMastStatus(filterCondiString);
        }

        public System.Data.DataSet getInvalidDeletedRecList(string filterString)
        {
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            return voucherMidDB.getInvalidDeletedRecList(filterString);
        }

        public System.Data.DataSet getPostPendingList(string filterCondiString)
        {
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            return voucherMidDB.getPostPendingList(filterCondiString);
        }

        public System.Data.DataSet getPostPendingListForAll(string filterCondiString)
        {
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            return voucherMidDB.getPostPendingListForAll(filterCondiString);
        }

        public System.Data.DataSet getPostedList(string filterCondiString)
        {
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            return voucherMidDB.getPostedList(filterCondiString);
        }

        public System.Data.DataSet getPostedAllVchList(string filterCondiSTring)
        {
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            return voucherMidDB.getPostedAllVchList(filterCondiSTring);
        }

        public System.Data.DataSet getRandTState(string billmastID)
        {
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            return voucherMidDB.getRandTState(billmastID);
        }

        public int getTotVouchers(string filterString)
        {
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            return voucherMidDB.getTotVouchers(filterString);
        }

        public bool UpdateLineNarration(string updteString)
        {
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            return voucherMidDB.UpdateLineNarration(updteString);
        }

        /// <summary>
        /// The three-argument forms are marked Obsolete with error set, so any call to them fails
        /// to compile; callers choose the connection or transaction overload.
        /// </summary>
        [System.Obsolete("Use overloaded methods instead",true)]
        public decimal getTotCashCrOneDayPartyWise(string partymastid, string dt, string excludeBillmastId)
        {
            return getTotCashCrOneDayPartyWise(partymastid, dt, excludeBillmastId, null, null);
        }
        public decimal getTotCashCrOneDayPartyWise(string partymastid, string dt, 
            string excludeBillmastId,System.Data.IDbConnection connection)
        {
            return getTotCashCrOneDayPartyWise(partymastid, dt, excludeBillmastId, connection, null);
        }
        public decimal getTotCashCrOneDayPartyWise(string partymastid, string dt,
             string excludeBillmastId,  System.Data.IDbTransaction tran)
        {
            return getTotCashCrOneDayPartyWise(partymastid, dt, excludeBillmastId, null, tran);
        }
        /// <summary>
        /// Sums one day's cash Cr for the party. The party may be either the sub-account's party or
        /// its primary party, and the voucher given in excludeBillmastId, when non-empty, is left
        /// out.
        /// </summary>
        private decimal getTotCashCrOneDayPartyWise(string partymastid, string dt,
            string excludeBillmastId, System.Data.IDbConnection connection, System.Data.IDbTransaction tran)
        {
            string strCondi;
            strCondi = "(acsub.Partymastid  ='" + sqlText(partymastid) +
                "' OR acsub.pripartymastid ='" + sqlText(partymastid) + "') and Voucher.Dt ='" + Common.Utility.CleanDate(dt) + "'";

            if (!string.IsNullOrEmpty(excludeBillmastId))
            {
                strCondi = strCondi + " and Voucher.BillmastId <>'" + sqlText(excludeBillmastId) + "'";
            }
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            return voucherMidDB.getTotCashCrPartyWise(strCondi,connection,tran);
        }

        [System.Obsolete("Use overloaded methods instead", true)]
        public decimal getTotCashDrOneDayPartyWise(string partymastid, string dt, string excludeBillmastId)
        {
            return getTotCashDrOneDayPartyWise(partymastid, dt, excludeBillmastId, null, null);
        }
        public decimal getTotCashDrOneDayPartyWise(string partymastid, string dt,
            string excludeBillmastId, System.Data.IDbConnection connection)
        {
            return getTotCashDrOneDayPartyWise(partymastid, dt, excludeBillmastId, connection, null);
        }
        public decimal getTotCashDrOneDayPartyWise(string partymastid, string dt,
             string excludeBillmastId, System.Data.IDbTransaction tran)
        {
            return getTotCashDrOneDayPartyWise(partymastid, dt, excludeBillmastId, null, tran);
        }
        /// <summary>
        /// Same condition as the Cr form, summed by getTotCashDrPartyWise.
        /// </summary>
        private decimal getTotCashDrOneDayPartyWise(string partymastid, string dt,
            string excludeBillmastId,System.Data.IDbConnection connection, System.Data.IDbTransaction tran)
        {
            string strCondi;
            strCondi = "(acsub.Partymastid  ='" + sqlText(partymastid) +
                "' OR acsub.pripartymastid ='" + sqlText(partymastid) + "') and Voucher.Dt ='" + Common.Utility.CleanDate(dt) + "'";

            if (!string.IsNullOrEmpty(excludeBillmastId))
            {
                strCondi = strCondi + " and Voucher.BillmastId <>'" + sqlText(excludeBillmastId) + "'";
            }
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            return voucherMidDB.getTotCashDrPartyWise(strCondi,connection,tran);
        }

        [System.Obsolete("Use overloaded methods instead", true)]
        public decimal getTotCashCrCtrlAcPartyWise(string partymastid, string dt, string excludeBillmastId)
        {
            return getTotCashCrCtrlAcPartyWise(partymastid, dt, excludeBillmastId, null, null);
        }
        public decimal getTotCashCrCtrlAcPartyWise(string partymastid, string dt,
            string excludeBillmastId, System.Data.IDbConnection connection)
        {
            return getTotCashCrCtrlAcPartyWise(partymastid, dt, excludeBillmastId, connection, null);
        }
        public decimal getTotCashCrCtrlAcPartyWise(string partymastid, string dt,
             string excludeBillmastId, System.Data.IDbTransaction tran)
        {
            return getTotCashCrCtrlAcPartyWise(partymastid, dt, excludeBillmastId, null, tran);
        }
        /// <summary>
        /// Same as the one-day party sum but excludes lines whose ACHEADID appears in user
        /// configuration #CM841, through an IN list built by getInListString.
        /// </summary>
        private decimal getTotCashCrCtrlAcPartyWise(string partymastid, string dt,
            string excludeBillmastId,System.Data.IDbConnection connection, System.Data.IDbTransaction tran)
        {
            string strCondi;
            strCondi = "(acsub.Partymastid  ='" + sqlText(partymastid) +
                "' OR acsub.pripartymastid ='" + sqlText(partymastid) + "') and Voucher.Dt ='" + Common.Utility.CleanDate(dt) + "'";

            BusinessRules.UserConfig userConfig = new BusinessRules.UserConfig();

            System.Data.DataSet dsResult = userConfig.getUserConfigByConfigMastID("#CM841");

            if (dsResult != null && dsResult.Tables[0].Rows.Count > 0)
            {
                string strACMastIDs = BusinessRules.BusinessHelper.getInListString(dsResult.Tables[0], "AcmastId");
                strCondi += " and voucher.ACHEADID NOT IN(" + strACMastIDs + ")";
            }

            if (!string.IsNullOrEmpty(excludeBillmastId))
            {
                strCondi = strCondi + " and Voucher.BillmastId <>'" + sqlText(excludeBillmastId) + "'";
            }
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            return voucherMidDB.getTotCashCrCtrlAcPartyWise(strCondi,connection,tran);
        }

        [System.Obsolete("Use overloaded methods instead", true)]
        public decimal getTotCashCrOneFinYearPartyWise(string partymastid, string excludeBillmastId)
        {
            return getTotCashCrOneFinYearPartyWise(partymastid, excludeBillmastId, null, null);
        }
        public decimal getTotCashCrOneFinYearPartyWise(string partymastid,
            string excludeBillmastId, System.Data.IDbConnection connection)
        {
            return getTotCashCrOneFinYearPartyWise(partymastid, excludeBillmastId, connection, null);
        }
        public decimal getTotCashCrOneFinYearPartyWise(string partymastid,
             string excludeBillmastId, System.Data.IDbTransaction tran)
        {
            return getTotCashCrOneFinYearPartyWise(partymastid, excludeBillmastId, null, tran);
        }
        /// <summary>
        /// The year bounds come from the location settings and are inserted as stored.
        /// </summary>
        private decimal getTotCashCrOneFinYearPartyWise(string partymastid, string excludeBillmastId, System.Data.IDbConnection connection, System.Data.IDbTransaction tran)
        {
            string strCondi;
            strCondi = "(acsub.Partymastid  ='" + sqlText(partymastid) +
                "' OR acsub.pripartymastid ='" + sqlText(partymastid) + "')" +
                " and Voucher.Dt >='" + Common.Settings.locationInfo.yearStartDt + "' and Voucher.Dt <='" + Common.Settings.locationInfo.yearEndDt + "'";

            if (!string.IsNullOrEmpty(excludeBillmastId))
            {
                strCondi = strCondi + " and Voucher.BillmastId <>'" + sqlText(excludeBillmastId) + "'";
            }
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            return voucherMidDB.getTotCashCrPartyWise(strCondi, connection, tran);
        }

        [System.Obsolete("Use overloaded methods instead", true)]
        public decimal getTotCashDrOneDayAcWise(string acmastid, string acsubid, string dt, string excludeBillmastId)
        {
            return getTotCashDrOneDayAcWise(acmastid, acsubid, dt, excludeBillmastId, null, null);
        }
        public decimal getTotCashDrOneDayAcWise(string acmastid, string acsubid, string dt,
            string excludeBillmastId, System.Data.IDbConnection connection)
        {
            return getTotCashDrOneDayAcWise(acmastid, acsubid, dt, excludeBillmastId, connection, null);
        }
        public decimal getTotCashDrOneDayAcWise(string acmastid, string acsubid, string dt,
             string excludeBillmastId, System.Data.IDbTransaction tran)
        {
            return getTotCashDrOneDayAcWise(acmastid, acsubid, dt, excludeBillmastId, null, tran);
        }
        /// <summary>
        /// Sums one day's cash Dr for one account and sub-account, optionally leaving out one
        /// voucher.
        /// </summary>
        private decimal getTotCashDrOneDayAcWise(string acmastid, string acsubid, string dt,
            string excludeBillmastId, System.Data.IDbConnection connection, System.Data.IDbTransaction tran)
        {
            string strCondi;
            strCondi = "Voucher.AcmastId ='" + sqlText(acmastid) +
                "' AND Voucher.acsubid ='" + sqlText(acsubid) + "' and Voucher.Dt ='" + Common.Utility.CleanDate(dt) + "'";

            if (!string.IsNullOrEmpty(excludeBillmastId))
            {
                strCondi = strCondi + " and Voucher.BillmastId <>'" + sqlText(excludeBillmastId) + "'";
            }
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            return voucherMidDB.getTotCashDr(strCondi,connection,tran);
        }


        [System.Obsolete("Use overloaded methods instead", true)]
        public decimal getTotCashCrOneDayAcWise(string acmastid, string acsubid, string dt, string excludeBillmastId)
        {
            return getTotCashCrOneDayAcWise(acmastid, acsubid, dt, excludeBillmastId, null, null);
        }
        public decimal getTotCashCrOneDayAcWise(string acmastid, string acsubid, string dt, 
            string excludeBillmastId, System.Data.IDbConnection connection)
        {
            return getTotCashCrOneDayAcWise(acmastid, acsubid, dt, excludeBillmastId, connection, null);
        }
        public decimal getTotCashCrOneDayAcWise(string acmastid, string acsubid, string dt,
             string excludeBillmastId, System.Data.IDbTransaction tran)
        {
            return getTotCashCrOneDayAcWise(acmastid, acsubid, dt, excludeBillmastId, null, tran);
        }
        /// <summary>
        /// Same condition as the Dr form, summed by getTotCashCr.
        /// </summary>
        private decimal getTotCashCrOneDayAcWise(string acmastid, string acsubid, string dt, 
            string excludeBillmastId, System.Data.IDbConnection connection, System.Data.IDbTransaction tran)
        {
            string strCondi;
            strCondi = "Voucher.AcmastId ='" + sqlText(acmastid) +
                "' AND Voucher.acsubid ='" + sqlText(acsubid) + "' and Voucher.Dt ='" + Common.Utility.CleanDate(dt) + "'";

            if (!string.IsNullOrEmpty(excludeBillmastId))
            {
                strCondi = strCondi + " and Voucher.BillmastId <>'" + sqlText(excludeBillmastId) + "'";
            }
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            return voucherMidDB.getTotCashCr(strCondi, connection, tran);
        }

        /////////////////////////////////////// ACSUB WISE WEEK TRANSACTIONS //////////////////////
        [System.Obsolete("Use overloaded methods instead", true)]
        public decimal getTotCashDrOneWeekAcWise(string acmastid, string acsubid, string dt, string excludeBillmastId)
        {
            return getTotCashDrOneWeekAcWise(acmastid, acsubid, dt, excludeBillmastId, null, null);
        }
        public decimal getTotCashDrOneWeekAcWise(string acmastid, string acsubid, string dt, string excludeBillmastId
            , System.Data.IDbConnection connection)
        {
            return getTotCashDrOneWeekAcWise(acmastid, acsubid, dt, excludeBillmastId, connection, null);
        }
        public decimal getTotCashDrOneWeekAcWise(string acmastid, string acsubid, string dt,
             string excludeBillmastId, System.Data.IDbTransaction tran)
        {
            return getTotCashDrOneWeekAcWise(acmastid, acsubid, dt, excludeBillmastId, null, tran);
        }
        /// <summary>
        /// Public six-argument form: the week window comes from getFirstAndLastdateofweek and both
        /// bounds are inclusive.
        /// </summary>
        public decimal getTotCashDrOneWeekAcWise(string acmastid, string acsubid, string dt, string excludeBillmastId
            ,System.Data.IDbConnection connection, System.Data.IDbTransaction tran)
        {
            string strCondi;
            strCondi = "Voucher.AcmastId ='" + sqlText(acmastid) +
                "' AND Voucher.acsubid ='" + sqlText(acsubid) + "'";

            string weekfirstdt=null, weeklastdt=null ;
            this.getFirstAndLastdateofweek(dt, ref weekfirstdt, ref weeklastdt);
            strCondi = strCondi + " AND Voucher.Dt >='" + weekfirstdt + "' AND Voucher.Dt <='" + weeklastdt + "'";

            if (!string.IsNullOrEmpty(excludeBillmastId))
            {
                strCondi = strCondi + " and Voucher.BillmastId <>'" + sqlText(excludeBillmastId) + "'";
            }
            Mid.DAL.VoucherMidDB voucherMidDB = new Mid.DAL.VoucherMidDB();
            return voucherMidDB.getTotCashDr(strCondi, connection, tran);
        }
        /// <summary>
        /// Config #CM798 values 1 to 7 pick Monday to Sunday as the first day of the window, and
        /// anything else picks Monday; value 8 instead gives the seven days ending on date.
        /// Otherwise the loop steps back to the most recent chosen day, counting date itself, and
        /// the window runs six days on. Example: with 1 and a Thursday, it steps back three days to
        /// Monday and ends on the following Sunday.
        /// </summary>
        private void getFirstAndLastdateofweek(string date, ref string weekfirstdt, ref string weeklastdt)
        {
            BusinessRules.ConfigMast configMasterbs = new BusinessRules.ConfigMast();
            System.DayOfWeek weekendday;
            int weekendconfig = (int)configMasterbs.getConfigMastNByID("#CM798");
            switch (weekendconfig)
            {
                case 1:
                    weekendday = System.DayOfWeek.Monday;
                    break;
                case 2:
                    weekendday = System.DayOfWeek.Tuesday;
                    break;
                case 3:
                    weekendday = System.DayOfWeek.Wednesday;
                    break;
                case 4:
                    weekendday = System.DayOfWeek.Thursday;
                    break;
                case 5:
                    weekendday = System.DayOfWeek.Friday;
                    break;
                case 6:
                    weekendday = System.DayOfWeek.Saturday;
                    break;
                case 7:
                    weekendday = System.DayOfWeek.Sunday;
                    break;
                default:
                    weekendday = System.DayOfWeek.Monday;
                    break;
            }
            System.DateTime objdate = System.DateTime.Parse(date);
            if (weekendconfig == 8)
            {
                weekfirstdt = Common.Utility.CleanDate(objdate.AddDays(-6).ToString());
                weeklastdt = Common.Utility.CleanDate(objdate.ToString());
            }
            else
            {
                while (objdate.DayOfWeek != weekendday)
                    objdate = objdate.AddDays(-1);
                weekfirstdt = Common.Utility.CleanDate(objdate.ToString());
                weeklastdt = Common.Utility.CleanDate(objdate.AddDays(+6).ToString());
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal; null passes
        /// through unchanged. Example: a'b becomes a''b.
        /// </summary>
        private static string sqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
