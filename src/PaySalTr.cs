/*
 * Builds, validates and posts pay-salary transaction data sets, and generates their detail lines
 * from a pay demand master. insert and update share one path: setData fills the Billmast header
 * through MidBSHelper and copies its Dt onto every live PaySalTrDet row, validate checks only the
 * first Billmast row through BusinessRules.Voucher, and PaySalTrDB posts only when that check
 * passes. processPayDemandList clears PaySalTrDet and rebuilds it, one row per employee
 * sub-account and matching demand line, computing each amount by the account's root type and
 * appending status rows, tagged with PaySalTrDetID, to tables of the caller's output DataSet. Most
 * other public methods pass straight to a new PaySalTrDB.
 */
using System;
using System.Data;
using Mid.DS;
using Mid.DAL;
using BusinessRules;
using Common;

namespace Mid
{
    public class PaySalTr
    {
        /// <summary>
        /// Shared by insert and update: each call overwrites it first with the validation result
        /// and then with the post result, so it only holds the outcome of the latest call, and two
        /// calls running at once on one instance would overwrite each other's value.
        /// </summary>
        private bool isValidated = false;

        /// <summary>
        /// Order matters: setData runs before validate so the Billmast row is checked as
        /// MidBSHelper left it, and the post is reached only when validation returns true;
        /// otherwise false is returned and nothing is written.
        /// </summary>
        public bool insert(PaySalTrDS paySalTrDS, ErrorData errorData, DataSet xmlLogDS)
        {
            setData(paySalTrDS, EntryEnum.insert);

            isValidated = validate(paySalTrDS, errorData, EntryEnum.insert);
            if (isValidated)
            {
                PaySalTrDB paySalTrDB = new PaySalTrDB();
                // The post result replaces the validation flag, so true here means both the check
                // and the post succeeded.
                isValidated = paySalTrDB.post(paySalTrDS, EntryEnum.insert, xmlLogDS);
            }

            return isValidated;
        }

        /// <summary>
        /// Same sequence as insert, with EntryEnum.update passed to the header helper, the
        /// validation and the post.
        /// </summary>
        public bool update(PaySalTrDS paySalTrDS, ErrorData errorData, DataSet xmlLogDS)
        {
            setData(paySalTrDS, EntryEnum.update);

            isValidated = validate(paySalTrDS, errorData, EntryEnum.update);
            if (isValidated)
            {
                PaySalTrDB paySalTrDB = new PaySalTrDB();
                isValidated = paySalTrDB.post(paySalTrDS, EntryEnum.update, xmlLogDS);
            }

            return isValidated;
        }

        public bool delete(PaySalTrDS paySalTrDS, ErrorData errorData, DataSet xmlLogDS)
        {
            try
            {
                // Delete skips setData and validate: rows are flagged for deletion on the BillMast
                // table keyed by BillMastId, then posted with EntryEnum.delete.
                BusinessHelper.FillDeleteFlag(paySalTrDS, "BillMast", "BillMastId");

                PaySalTrDB paySalTrDB = new PaySalTrDB();
                return paySalTrDB.post(paySalTrDS, EntryEnum.delete, xmlLogDS);
            }
            catch
            {
                // Any exception from flagging or posting is swallowed and reported only as false,
                // so the caller gets no cause.
                return false;
            }
        }

        public bool postAnyWay(PaySalTrDS paySalTrDS, Common.EntryEnum entry)
        {
            try
            {
                // Posts through DataAccess.DataBase.postanyway without setData or validate; the
                // same catch-all turns any exception into false.
                DataAccess.DataBase db = new DataAccess.DataBase();
                db.postanyway(paySalTrDS, entry);
                return true;
            }
            catch
            {
                return false;
            }
            
        }

        public void fillByID(PaySalTrDS paySalTrDS, string billmastID)
        {
            PaySalTrDB paySalTrDB = new PaySalTrDB();
            paySalTrDB.fillByID(paySalTrDS, billmastID);

        }

        /// <summary>
        /// Precondition: Billmast must hold at least one row, since only Rows[0] is read; its Dt
        /// becomes the date of every detail row.
        /// </summary>
        private void setData(PaySalTrDS paySalTrDS, Common.EntryEnum entry)
        {
            // The header table is named "BillMast" here and "Billmast" on the next line;
            // DataTableCollection falls back to a case-insensitive name match when no exact match
            // exists, so both resolve to the same table as long as only one table matches ignoring
            // case.
            setDataToBillmast(paySalTrDS.Tables["BillMast"], entry);
            DataRow billmastRow = paySalTrDS.Tables["Billmast"].Rows[0];
            foreach (DataRow dr in paySalTrDS.Tables["PaySalTrDet"].Rows)
            {
                // Deleted rows are skipped because reading or writing fields of a DataRow in the
                // Deleted state throws.
                if (dr.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                dr["Dt"] = billmastRow["Dt"];
            }
        }

        /// <summary>
        /// Header defaults depend on the entry kind, which MidBSHelper receives unchanged.
        /// </summary>
        private void setDataToBillmast(DataTable dtbBillmast, Common.EntryEnum entry)
        {
            MidBSHelper midBSHelper = new MidBSHelper();
            midBSHelper.setDataToBillmast(dtbBillmast, entry);
        }

        /// <summary>
        /// Only the first Billmast row is checked, with two null arguments to
        /// commonValidateBillmast; detail rows are not examined here. Starting from true and using
        /// &amp;= makes the result exactly that call's result.
        /// </summary>
        private bool validate(PaySalTrDS paySalTrDS, ErrorData errorData, Common.EntryEnum entry)
        {
            bool isValidated = true;

            DataRow billmastRow = paySalTrDS.Tables["Billmast"].Rows[0];

            BusinessRules.Voucher voucher = new BusinessRules.Voucher();
            isValidated &= voucher.commonValidateBillmast(billmastRow, null, null, errorData, entry);

            return isValidated;
        }

        /// <summary>
        /// These lookups forward their argument to a new PaySalTrDB; filter strings are passed
        /// unchanged and must already be valid conditions.
        /// </summary>
        public DataSet getPaySalTrTranByBillmastID(string billmastID)
        {
            PaySalTrDB paySalTrDB = new PaySalTrDB();
            return paySalTrDB.getPaySalTrTranByBillmastID(billmastID);
        }
        public DataSet getPaySalTrDetList(string filterCondiString)
        {
            PaySalTrDB paySalTrDB = new PaySalTrDB();
            return paySalTrDB.getPaySalTrDetList(filterCondiString);
        }
        public DataSet getLast10PaySalTrDetList(string filterCondiString)
        {
            PaySalTrDB paySalTrDB = new PaySalTrDB();
            return paySalTrDB.getLast10PaySalTrDetList(filterCondiString);
        }

        /// <summary>
        /// Overload that takes the book begin date from Settings.locationInfo.bookBeginDT.
        /// </summary>
        public void processPayDemandList(PaySalTrDS paySalTrDS, string paySalDmdMastId, string dmdDt, DataSet xmlOutPutDs, string filterCondiString, string orderString, string strLocId, string yrStartDt)
        {
            processPayDemandList(paySalTrDS, paySalDmdMastId, dmdDt, xmlOutPutDs, filterCondiString, orderString, strLocId, yrStartDt, Settings.locationInfo.bookBeginDT);
        }
        /// <summary>
        /// Precondition: filterCondiString must already be a complete condition, because every
        /// clause below is appended with a leading " AND ", and xmlOutPutDs must contain
        /// TableDpStatus, TableLnStatus and TableLnOthChgStatus for the account types that occur.
        /// </summary>
        public void processPayDemandList(PaySalTrDS paySalTrDS, string paySalDmdMastId, string dmdDt, DataSet xmlOutPutDs, string filterCondiString, string orderString, string strLocId, string yrStartDt, string bookBeginDt)
        {
            Loan.PaySalDmdMast paySalDmdMast = new Loan.PaySalDmdMast();
            // The demand lines drive two things: the account filter built below and, per employee
            // account, which detail rows are created.
            DataSet paySalDmdDetDs = paySalDmdMast.getPaySalDmdDetList(paySalDmdMastId, null);
            string acmastFilterString = null;
            string payorgmastId = null;
            foreach (DataRow paySaldmdDetRow in paySalDmdDetDs.Tables[0].Rows)
            {
                // Builds one IN list from the AcmastId of every demand line, doubling single
                // quotes in each value; for lines A1 and A2 the result is AcSubAll.AcParentId
                // IN('A1','A2'). payorgmastId is taken from the first line only.
                if (acmastFilterString == null)
                {
                    acmastFilterString= "AcSubAll.AcParentId IN('" + paySaldmdDetRow["AcmastId"].ToString().Replace("'", "''") + "'";
                    payorgmastId = paySaldmdDetRow["PayOrgmastId"].ToString();
                }
                else
                {
                    acmastFilterString += ",'" + paySaldmdDetRow["AcmastId"].ToString().Replace("'", "''") + "'";
                }
            }
            // With no demand lines the IN clause and the PayOrgmastId restriction are both left
            // out, so only the caller's filter and the closed-account test below apply.
            if (acmastFilterString != null)
            {
                acmastFilterString += ")";
                filterCondiString = filterCondiString + " AND " + acmastFilterString
                 + " AND PayOrgEmp.PayOrgmastId ='" + payorgmastId.Replace("'", "''") + "'";
            }
            //查询条件加上AcSubAll.IsClosed = '0'
            filterCondiString = filterCondiString + " AND AcSubAll.IsClosed = 0";
            // Each row returned is one employee sub-account: its AcmastId is the sub-account and
            // AcParentId is the head account that demand lines refer to.
            DataSet payDemandEmpMastListDS = paySalDmdMast.getPayDemandEmpMastList(dmdDt, filterCondiString, orderString, yrStartDt);
            // lnStatusDs lives across all employees and lines and acts as a one-entry cache of the
            // last loan status fetched.
            DataSet lnStatusDs = null;
            DataSet lnOthStatusDs = null;
            decimal totStrDmd = 0;
            Loan.LnStatus lnStatus = new Loan.LnStatus();
            Loan.LnOtherCharges lnOtherCharges = new Loan.LnOtherCharges();
            SubAccount subAccount = new SubAccount();
            //清除所有支出行
            SmUtils.TableHelper.deleteRows(paySalTrDS.Tables["PaySalTrDet"]);
            foreach (DataRow empRow in payDemandEmpMastListDS.Tables[0].Rows)
            {
                // Reset for each employee sub-account; set when any demand line for its head
                // carries the IP element, which makes loan interest exclude penal interest for
                // every line of that account.
                bool isIPLoan = false;
                // Only demand lines whose AcmastId equals this sub-account's head yield detail
                // rows; a sub-account whose head has no demand line gets none.
                DataRow[] distinctDmdSalDetRows = paySalDmdDetDs.Tables[0].Select("AcmastId ='" + empRow["AcParentId"].ToString().Replace("'", "''") + "'");
                if (distinctDmdSalDetRows.Length > 0)
                {
                    if (paySalDmdDetDs.Tables[0].Select("AcmastId ='" + empRow["AcParentId"].ToString().Replace("'", "''") + "' AND DMDELEMENTCODE ='IP'").Length > 0)
                    {
                        isIPLoan = true;
                    }
                    foreach (DataRow paySalDmdDetRow in distinctDmdSalDetRows)
                    {
                        //每开始一个都把TotDmd设为0
                        totStrDmd = 0;
                        DataRow paySalTrDetRow = paySalTrDS.Tables["PaySalTrDet"].NewRow();
                        paySalTrDetRow["PaySalTrDetID"] = BusinessHelper.NewPrimaryID("PaySalTrDet");
                        paySalTrDetRow["PayOrgEmpId"] = empRow["PayOrgEmpId"];
                        paySalTrDetRow["PaySalDmdDetID"] = paySalDmdDetRow["PaySalDmdDetID"];
                        // AcMastId stores the head account and AcSubId the employee's sub-account,
                        // taken from AcParentId and AcmastId of the list row respectively.
                        paySalTrDetRow["AcMastId"] = empRow["AcParentId"];
                        paySalTrDetRow["AcSubId"] = empRow["AcmastId"];
                        paySalTrDetRow["DmdElementCode"] = paySalDmdDetRow["DmdElementCode"];
                        paySalTrDetRow["DmdDt"] = dmdDt;
                        paySalTrDetRow["AmountType"] = paySalDmdDetRow["AmountType"];
                        paySalTrDetRow["EmpNo"] = empRow["EmpNo"];
                        paySalTrDetRow["MemAcPfix"] = empRow["MemAcPfix"];
                        paySalTrDetRow["MemberNo"] = empRow["MemberNo"];
                        paySalTrDetRow["Name"] = empRow["Name"];
                        paySalTrDetRow["AcParentName"] = empRow["AcParentName"];
                        paySalTrDetRow["Account"] = empRow["Account"];
                        paySalTrDetRow["PayDeptId"] = empRow["PayDeptId"];
                        paySalTrDetRow["PaySubDeptId"] = empRow["PaySubDeptId"];
                        // The row is added before its amount is known so the helpers can read its
                        // PaySalTrDetID and DmdDt; TotDmd and Amount are filled after the switch.
                        paySalTrDS.Tables["PaySalTrDet"].Rows.Add(paySalTrDetRow);

                        // AcSuperID selects the amount rule: deposit, loan and share roots each
                        // have their own helper, and any other root falls to the AmountType rules
                        // in default.
                        string strAcRootID = empRow["AcSuperID"].ToString();
                        switch (strAcRootID)
                        {
                            case "#ACMASDEPOSITLIABILITIES":
                                totStrDmd = getDepositPayDemandAmountSetXMLData(paySalTrDetRow, empRow, paySalDmdDetRow, xmlOutPutDs.Tables["TableDpStatus"]);
                                break;
                            case "#ACMASLOANSASSET":
                                // Other-charges line: every status row for this head and
                                // sub-account is copied to TableLnOthChgStatus, and the amount is
                                // computed only when rows exist, else it stays 0.
                                if (paySalDmdDetRow["DmdElementCode"].ToString() == "O")
                                {
                                    lnOthStatusDs = lnOtherCharges.getLnOthrChargeStatusByID(empRow["AcParentID"].ToString(), empRow["AcmastId"].ToString()
                                        , dmdDt, null);
                                    setLoanOthChgXMLData(paySalTrDetRow, lnOthStatusDs, xmlOutPutDs.Tables["TableLnOthChgStatus"]);
                                    if (lnOthStatusDs.Tables[0].Rows.Count > 0)
                                    {
                                        totStrDmd = getLoanPayDemandAmount(paySalDmdDetRow, lnOthStatusDs, empRow["AcmastId"].ToString(), dmdDt);
                                    }
                                }
                                else
                                {
                                    // Loan status is fetched with interest processed up to dmdDt
                                    // when nothing is cached or the cache is empty; its rows are
                                    // also copied to TableLnStatus, linked to the current detail
                                    // row.
                                    if (lnStatusDs == null || lnStatusDs.Tables[0].Rows.Count == 0) //第一次的时候Null
                                    {
                                        Loan.LnStatusConfig lnStatusConfig = new Loan.LnStatusConfig();
                                        lnStatusConfig.processInterest = true;
                                        lnStatusConfig.lnStatusUpToDate = dmdDt;
                                        lnStatusDs = lnStatus.getLnStatusByID(empRow["AcmastId"].ToString(), lnStatusConfig, strLocId, bookBeginDt);
                                        setLoanXMLData(paySalTrDetRow, lnStatusDs, xmlOutPutDs.Tables["TableLnStatus"]);
                                    }
                                    else
                                    {
                                        // When the cached status already has a row for this
                                        // sub-account, as for the second line of the same loan, it
                                        // is reused and no status rows are copied again, so
                                        // TableLnStatus holds them once, under the first detail
                                        // row's ID.
                                        DataRow[] lnStatusFilteredRows = lnStatusDs.Tables[0].Select("AcSubId ='" + empRow["AcmastId"].ToString().Replace("'", "''") + "'");
                                        if (lnStatusFilteredRows.Length > 0)
                                        {
                                            //不执行
                                        }
                                        else //当最新的LnStatus里不存在AcMasId的时候才再计算
                                        {
                                            Loan.LnStatusConfig lnStatusConfig = new Loan.LnStatusConfig();
                                            lnStatusConfig.processInterest = true;
                                            lnStatusConfig.lnStatusUpToDate = dmdDt;
                                            lnStatusDs = lnStatus.getLnStatusByID(empRow["AcmastId"].ToString(), lnStatusConfig, strLocId, bookBeginDt);
                                            setLoanXMLData(paySalTrDetRow, lnStatusDs, xmlOutPutDs.Tables["TableLnStatus"]);
                                        }
                                    }
                                    // An empty status leaves the amount at 0; otherwise isIPLoan
                                    // decides whether penal interest is taken out of interest.
                                    if (lnStatusDs.Tables[0].Rows.Count > 0)
                                    {
                                        totStrDmd = getLoanPayDemandAmount(paySalDmdDetRow, lnStatusDs, empRow["AcmastId"].ToString(), dmdDt, isIPLoan);
                                    }
                                }
                                break;
                            case "#ACMASSHARECAPITAL":
                                totStrDmd = getSharePayDemandAmount(paySalTrDetRow, empRow, paySalDmdDetRow);
                                break;
                            default:
                                // Int32.Parse throws if AmountType is not an integer. Types other
                                // than 1, 4 and 5 leave the amount at the 0 set at the start of
                                // the line.
                                int amountType = Int32.Parse(paySalDmdDetRow["AmountType"].ToString());
                                if (amountType == 4)//Cont Payable
                                {
                                    totStrDmd = 0;
                                }
                                else if (amountType == 5)//getSubAcOtherPayable
                                {
                                    // The closing balance is negated and floored at 0: a balance
                                    // of -250 gives a demand of 250, while a balance of 100 gives
                                    // -100 and then 0.
                                    totStrDmd = subAccount.getAcSubClbal(empRow["AcmastId"].ToString(), empRow["AcParentId"].ToString(), dmdDt, "#ALL", "#ALL");
                                    totStrDmd = totStrDmd * -1;
                                    if (totStrDmd < 0)
                                    {
                                        totStrDmd = 0;
                                    }
                                }
                                else if (amountType == 1)
                                {
                                    totStrDmd = Decimal.Parse(paySalDmdDetRow["amount"].ToString());
                                }
                                break;
                        }
                        // TotDmd and Amount start equal, both set to the computed demand.
                        paySalTrDetRow.BeginEdit();
                        paySalTrDetRow["TotDmd"] = totStrDmd;
                        paySalTrDetRow["Amount"] = totStrDmd;
                        paySalTrDetRow.EndEdit();
                    }
                }
            }
        }

        /// <summary>
        /// Deposit demand: AmountType 1 takes the demand line's fixed amount, 2 the sub-account's
        /// InstAmt, and any other type asks the scheme class named by AcActID. A scheme outside the
        /// four cases leaves the demand at 0. In every case one TableDpStatus row is appended.
        /// </summary>
        private decimal getDepositPayDemandAmountSetXMLData(DataRow paySalTrDetRow, DataRow subAcRow, DataRow paySalDmdDetRow, DataTable dpStatusXMLTbl)
        {
            decimal payStrDemand = 0;
            int amountType = Int32.Parse(paySalDmdDetRow["AmountType"].ToString());
            // The demand date is normalised with CleanDate before it is passed to the scheme
            // calculations as the till date.
            string tillDate = Common.Utility.CleanDate(paySalTrDetRow["DmdDt"].ToString());

            if (amountType == 1)
            {
                payStrDemand = decimal.Parse(paySalDmdDetRow["Amount"].ToString());
            }
            else if (amountType == 2)
            {
                payStrDemand = Decimal.Parse(subAcRow["InstAmt"].ToString());
            }
            else
            {
                //RD
                string schmeID = subAcRow["AcActID"].ToString();
                switch(schmeID)
                {
                    case "#RD":
                        Deposit.RDBaseBl rdBaseBl = new Deposit.RDBaseBl();
                        DataSet rdInstallmentDemandStatusDs = rdBaseBl.getRdInstallmentDemandStatus(subAcRow["AcParentId"].ToString(), subAcRow["AcmastId"].ToString(), tillDate, 0, false);
                        // The RD demand is the first status row's TotDemand; a null or empty
                        // result gives 0.
                        if (rdInstallmentDemandStatusDs != null && rdInstallmentDemandStatusDs.Tables[0].Rows.Count != 0)
                        {
                            payStrDemand = decimal.Parse(rdInstallmentDemandStatusDs.Tables[0].Rows[0]["TotDemand"].ToString());
                        }
                        else
                        {
                            payStrDemand = 0;
                        }
                        break;
                    case "#CD":
                        Deposit.CDBaseBl cdBaseBl = new Deposit.CDBaseBl();
                        payStrDemand = cdBaseBl.getCDDueAmount(subAcRow["AcParentId"].ToString(), subAcRow["AcmastId"].ToString(), subAcRow["LocId"].ToString(), subAcRow["AcOpenDt"].ToString(), decimal.Parse(subAcRow["InstAmt"].ToString()), int.Parse(subAcRow["InstPrd"].ToString()), int.Parse(subAcRow["InstPrdtype"].ToString()), tillDate, amountType);
                        break;
                    case "#MFRFD":
                        Deposit.MFRFBaseBl mfrdBaseBl = new Deposit.MFRFBaseBl();
                        payStrDemand = mfrdBaseBl.getMFRFDueAmount(subAcRow["AcParentId"].ToString(), subAcRow["AcmastId"].ToString(), subAcRow["LocId"].ToString(), subAcRow["AcOpenDt"].ToString(), decimal.Parse(subAcRow["InstAmt"].ToString()), int.Parse(subAcRow["InstPrd"].ToString()), int.Parse(subAcRow["InstPrdtype"].ToString()), tillDate, amountType);
                        break;
                    case "#TD":
                        Deposit.TDBaseBl tdBaseBl = new Deposit.TDBaseBl();
                        payStrDemand = tdBaseBl.getTDDueAmount(subAcRow["AcParentId"].ToString(), subAcRow["AcmastId"].ToString(), subAcRow["LocId"].ToString(), subAcRow["AcOpenDt"].ToString(), decimal.Parse(subAcRow["InstAmt"].ToString()), int.Parse(subAcRow["InstPrd"].ToString()), int.Parse(subAcRow["InstPrdtype"].ToString()), tillDate, amountType);
                        break;
                }
            }
            // Status row linking the detail row to the head (AcmastId) and sub-account (AcSubId),
            // carrying the current balance.
            DataRow dpStatusXmlRow = dpStatusXMLTbl.NewRow();
            dpStatusXmlRow["PaySalTrDetID"] = paySalTrDetRow["PaySalTrDetID"];
            dpStatusXmlRow["AcmastId"] = subAcRow["AcParentID"];
            dpStatusXmlRow["AcSubId"] = subAcRow["AcmastId"];
            dpStatusXmlRow["AcSubBal"] = subAcRow["BAL"];
            dpStatusXmlRow["Tilldt"] = paySalTrDetRow["DmdDt"];
            dpStatusXmlRow["DmdDt"] = paySalTrDetRow["DmdDt"];
            BusinessRules.ConfigMast config = new BusinessRules.ConfigMast();
            decimal minBal = 0;
            // The minimum balance comes from one of two account-level config entries, chosen by
            // the sub-account's IsCqFacilty flag.
            if (subAcRow["IsCqFacilty"].ToString() == "1")
            {
                minBal = (decimal)config.getAcConfigNByAcMastID("#CM168", subAcRow["AcParentID"].ToString());
            }
            else
            {
                minBal = (decimal)config.getAcConfigNByAcMastID("#CM164", subAcRow["AcParentID"].ToString());
            }
            dpStatusXmlRow["MinBal"] = minBal;

            decimal totBal = decimal.Parse(subAcRow["BAL"].ToString());
            // MinBalDmd records the shortfall below the minimum: minimum 500 and balance 320 give
            // 180, a balance of 600 gives 0. The shortfall is only recorded here and is not added
            // to the returned demand.
            if (totBal < minBal)
            {
                dpStatusXmlRow["MinBalDmd"] = minBal - totBal;
            }
            else
            {
                dpStatusXmlRow["MinBalDmd"] = 0;
            }
            // Overdue is set to 0, and current and total demand both equal the computed amount.
            dpStatusXmlRow["DmdOD"] = 0;
            dpStatusXmlRow["DmdCur"] = payStrDemand;
            dpStatusXmlRow["TotDmd"] = payStrDemand;
            dpStatusXMLTbl.Rows.Add(dpStatusXmlRow);
            return payStrDemand;
        }

        /// <summary>
        /// Overload used for other-charge lines; penal interest is not separated.
        /// </summary>
        private decimal getLoanPayDemandAmount(DataRow paySalDmdDetRow, DataSet lnStatusDs, string acsubid, string demandDt)
        {
            return getLoanPayDemandAmount(paySalDmdDetRow, lnStatusDs, acsubid, demandDt, false);
        }
        /// <summary>
        /// The status totals come from the first row of lnStatusDs only. For element O they are not
        /// read; that amount is summed from the whole table instead.
        /// </summary>
        private decimal getLoanPayDemandAmount(DataRow paySalDmdDetRow, DataSet lnStatusDs, string acsubid, string demandDt, bool ispenalsaparate)
        {
            decimal payStrDemand = 0;
            decimal payTotDemand = 0;
            decimal payTotInt = 0;
            decimal payPenalInt = 0;
            DateTime tmpStrDt, tmpEndDt;
            Loan.RepayMast repayMast = new Loan.RepayMast();
            DataSet repayMastds;
            Loan.LoanMast loanMast = new Loan.LoanMast();

            string dmdElementCode = paySalDmdDetRow["DmdElementCode"].ToString();
            if (dmdElementCode != "O")
            {
                payTotDemand = Decimal.Parse(lnStatusDs.Tables[0].Rows[0]["TotDmd"].ToString());
                payTotInt = Decimal.Parse(lnStatusDs.Tables[0].Rows[0]["TotalInt"].ToString());
                payPenalInt = Decimal.Parse(lnStatusDs.Tables[0].Rows[0]["BalPInt"].ToString());
                // A negative BalRInt is subtracted from interest: TotalInt 1200 and BalRInt -200
                // give 1000.
                if (Decimal.Parse(lnStatusDs.Tables[0].Rows[0]["BalRInt"].ToString()) < 0)
                {
                    payTotInt = payTotInt - Math.Abs(Decimal.Parse(lnStatusDs.Tables[0].Rows[0]["BalRInt"].ToString()));
                }
            }
            // When a separate IP line collects penal interest, it is removed from the interest
            // amount so it is not demanded twice: 1000 with BalPInt 150 gives 850.
            if (ispenalsaparate)
            {
                payTotInt -= payPenalInt;
            }
            int calType = Int32.Parse(paySalDmdDetRow["AmountType"].ToString());
            // Types 0, 6, 7 and 8 start from the status totals and adjust per element; type 3 uses
            // the EMI schedule; every other type yields 0.
            if (calType == 0 || calType == 6 || calType == 7 || calType == 8)
            {
                switch (dmdElementCode)
                {
                    case "P":
                        payStrDemand = payTotDemand;
                        //Calculation  of outstanding installment of EMI 
                        if (calType == 6)
                        {
                            // Type 6: the EMI of the last repayment schedule up to demandDt is
                            // used when demandDt falls between its FirstDt and EndDt inclusive; if
                            // none applies or it is 0, the principal demand falls back to TotDmd.
                            repayMastds = repayMast.getLastRepaySheduleMast(acsubid, demandDt);
                            if (repayMastds != null && repayMastds.Tables[0].Rows.Count != 0)
                            {
                                tmpStrDt = DateTime.Parse(Common.Utility.CleanDate(repayMastds.Tables[0].Rows[0]["FirstDt"].ToString()));
                                tmpEndDt = DateTime.Parse(Common.Utility.CleanDate(repayMastds.Tables[0].Rows[0]["EndDt"].ToString()));
                                if (DateTime.Parse(demandDt) >= tmpStrDt && DateTime.Parse(demandDt) <= tmpEndDt)
                                {
                                    payStrDemand = repayMast.getInstallmentOrEMIAmount(repayMastds.Tables[0].Rows[0]["RPayMastId"].ToString());
                                }
                            }
                            if (payStrDemand == 0)
                            {
                                payStrDemand = payTotDemand;
                            }
                        }
                        // Type 8: the loan's fixed principal amount is demanded; once demandDt is
                        // after LastInStDt it is capped at the outstanding principal demand, so
                        // fixed 2000 with TotDmd 800 gives 800, while before that date 2000 is
                        // kept.
                        if (calType == 8)
                        {
                            tmpEndDt = DateTime.Parse(Common.Utility.CleanDate(lnStatusDs.Tables[0].Rows[0]["LastInStDt"].ToString()));
                            payStrDemand = loanMast.getLoanPayDmdFixedPrincipalAmt(acsubid);
                            if (DateTime.Parse(demandDt) > tmpEndDt)
                            {
                                if (payTotDemand < payStrDemand)
                                {
                                    payStrDemand = payTotDemand;
                                }
                            }
                        }
                        break;
                    case "I":
                        payStrDemand = payTotInt;
                        // Type 7 applies the same fixed-amount rule to interest, capped by the
                        // interest total after LastInStDt.
                        if (calType == 7)
                        {
                            tmpEndDt = DateTime.Parse(Common.Utility.CleanDate(lnStatusDs.Tables[0].Rows[0]["LastInStDt"].ToString()));
                            payStrDemand = loanMast.getLoanPayDmdFixedIntAmt(acsubid);
                            if (DateTime.Parse(demandDt) > tmpEndDt)
                            {
                                if (payTotInt < payStrDemand)
                                {
                                    payStrDemand = payTotInt;
                                }
                            }
                        }
                        break;
                    case "IP":
                        payStrDemand = payPenalInt;
                        break;
                    case "O":
                        // Sums every negative Bal in the status table and returns it as a positive
                        // amount: -40 and -60 give 100. Compute returns DBNull when no row
                        // matches, which gives 0.
                        object sumObject = lnStatusDs.Tables[0].Compute("SUM(bal)", "Bal <0");
                        if (sumObject != DBNull.Value)
                        {
                            payStrDemand = Math.Abs(Decimal.Parse(sumObject.ToString()));
                        }
                        else
                        {
                            payStrDemand = 0;
                        }
                        break;
                }
            }
            else if (calType == 3)
            {
                repayMast = new Loan.RepayMast();
                switch (paySalDmdDetRow["DmdElementCode"].ToString())
                {
                    case "P":
                        // Type 3 principal: the EMI due within the calendar month of demandDt.
                        payStrDemand = repayMast.getEMIAmount(acsubid, Common.Utility.getMonthStartDt(DateTime.Parse(demandDt)).ToString(), Common.Utility.getMonthEndDt(DateTime.Parse(demandDt)).ToString());
                        if (payStrDemand == 0)
                        {
                            //Line change using LastRepaySheduleDate
                            string LastRepayDate = repayMast.getLastRepaySheduleDate(acsubid);
                            // With no EMI in that month, the EMI on the last schedule date is
                            // used, capped at TotDmd plus TotalInt; if that EMI is also 0 the
                            // whole of that sum is demanded. An empty last date leaves 0.
                            if (LastRepayDate != string.Empty)
                            {
                                payStrDemand = repayMast.getEMIAmount(acsubid, LastRepayDate, LastRepayDate);
                                decimal piLoanBalance = Decimal.Parse(lnStatusDs.Tables[0].Rows[0]["TotDmd"].ToString());
                                piLoanBalance += Decimal.Parse(lnStatusDs.Tables[0].Rows[0]["TotalInt"].ToString());
                                if (payStrDemand == 0)
                                {
                                    payStrDemand = piLoanBalance;
                                }
                                else
                                {
                                    if (payStrDemand > piLoanBalance)
                                    {
                                        payStrDemand = piLoanBalance;
                                    }
                                }
                            }
                        }
                        break;
                    // Under type 3 only the P element produces a demand.
                    default:
                        payStrDemand = 0;
                        break;
                }
            }
            else
            {
                payStrDemand = 0;
            }
            return payStrDemand;
        }

        /// <summary>
        /// Copies every status row column by column; lnStatusXMLTbl must have PaySalTrDetID and
        /// every column of the status table, since the name indexer throws on a missing column.
        /// </summary>
        private void setLoanXMLData(DataRow paySalTrDetRow, DataSet lnStatusDS, DataTable lnStatusXMLTbl)
        {
            DataRow lnStatusXmlRow;
            foreach (DataRow drows in lnStatusDS.Tables[0].Rows)
            {
                lnStatusXmlRow = lnStatusXMLTbl.NewRow();
                lnStatusXmlRow["PaySalTrDetID"] = paySalTrDetRow["PaySalTrDetID"];
                foreach (DataColumn dcl in lnStatusDS.Tables[0].Columns)
                {
                    lnStatusXmlRow[dcl.ColumnName] = drows[dcl.ColumnName];
                }
                lnStatusXMLTbl.Rows.Add(lnStatusXmlRow);
            }
        }

        /// <summary>
        /// One output row per other-charge status row, with the charge account from the status row,
        /// the head and sub-account from the detail row, and both DmdCur and TotDmd set to the
        /// row's Bal.
        /// </summary>
        private void setLoanOthChgXMLData(DataRow paySalTrDetRow, DataSet lnOthChgStatusDS, DataTable lnOthChgStatusXMLTbl)
        {
            DataRow lnOthChgStatusXmlRow;
            foreach (DataRow drows in lnOthChgStatusDS.Tables[0].Rows)
            {
                lnOthChgStatusXmlRow = lnOthChgStatusXMLTbl.NewRow();
                lnOthChgStatusXmlRow["PaySalTrDetID"] = paySalTrDetRow["PaySalTrDetID"];
                lnOthChgStatusXmlRow["AcmastId"] = drows["AcmastId"];
                lnOthChgStatusXmlRow["AcHeadId"] = paySalTrDetRow["AcmastId"];
                lnOthChgStatusXmlRow["AcSubId"] = paySalTrDetRow["AcSubId"];
                lnOthChgStatusXmlRow["DmdDt"] = paySalTrDetRow["DmdDt"];
                lnOthChgStatusXmlRow["DmdCur"] = drows["Bal"];
                lnOthChgStatusXmlRow["TotDmd"] = drows["Bal"];
                lnOthChgStatusXMLTbl.Rows.Add(lnOthChgStatusXmlRow);
            }
        }

        /// <summary>
        /// Share demand: AmountType 1 takes the fixed amount, 2 the sub-account's PayInstAmt, and
        /// any other type the installment due from ShareMast up to the demand date.
        /// </summary>
        private decimal getSharePayDemandAmount(DataRow paySalTrDetRow, DataRow subAcRow, DataRow paySalDmdDetRow)
        {
            decimal payStrDemand = 0;
            int amountType = Int32.Parse(paySalDmdDetRow["AmountType"].ToString());
            string tillDate = Common.Utility.CleanDate(paySalTrDetRow["DmdDt"].ToString());

            if (amountType == 1)
            {
                payStrDemand = decimal.Parse(paySalDmdDetRow["Amount"].ToString());
            }
            else if (amountType == 2)
            {
                payStrDemand = Decimal.Parse(subAcRow["PayInstAmt"].ToString());
            }
            else
            {
                Share.ShareMast shareMast = new Share.ShareMast();
                payStrDemand = shareMast.getShareInstlDueAmount(subAcRow["AcParentId"].ToString(), subAcRow["AcmastId"].ToString(), subAcRow["LocId"].ToString(), subAcRow["AcOpenDt"].ToString(), decimal.Parse(subAcRow["PayInstAmt"].ToString()), tillDate);
            }
            BusinessRules.ConfigMast config = new BusinessRules.ConfigMast();
            // A positive configured maximum caps the balance after payment: maximum 10000, balance
            // 9500 and demand 1000 give 10500, so the demand drops by 500 to 500. A maximum of 0
            // or less applies no cap.
            decimal maxBal = (decimal)config.getAcConfigNByAcMastID("#CM717", subAcRow["AcParentId"].ToString());
            if (maxBal > 0)
            {
                decimal totBal = decimal.Parse(subAcRow["Bal"].ToString()) + payStrDemand;
                if (totBal > maxBal)
                {
                    payStrDemand -= totBal - maxBal;
                }
            }
            return payStrDemand;
        }

        public DataSet getPayDemandListByBillmastID(string billmastID)
        {
            // Single quotes are doubled and the ID is wrapped in quotes to form a one-item IN
            // list.
            string safeBillmastID = billmastID == null ? null : billmastID.Replace("'", "''");
            return getPayDemandListByBillmastIDs("'" + safeBillmastID + "'");
        }

        /// <summary>
        /// billmastIDList is inserted into IN(...) as given, so it must already be a
        /// comma-separated list of quoted, escaped literals.
        /// </summary>
        public DataSet getPayDemandListByBillmastIDs(string billmastIDList)
        {
            BusinessRules.ConfigMast configMast = new BusinessRules.ConfigMast();
            // The config value picks the order: 2 or 4 sort by department, sub-department and
            // print name, 3 by member number and department, any other value by employee number;
            // each order ends with RcptAdjOrder.
            int mastOderBy = (int)configMast.getConfigNByID("#CM519");
            string filterString = "Billmast.BillmastID IN(" + billmastIDList + ")";
            string orderByStr = "PayOrgEmp.EmpNo,PaySalDmdDet.RcptAdjOrder";
            if (mastOderBy == 2 || mastOderBy == 4)
            {
                orderByStr = "PayDepartMent.PayDeptOrder,PaySubDepartMent.PaySubDeptOrder,PayOrgEmp.PrintOrdName,PaySalDmdDet.RcptAdjOrder";
            }
            if (mastOderBy == 3)
            {
                orderByStr = "AcSubAll.MemberNo,PayDepartMent.PayDeptOrder,PaySalDmdDet.RcptAdjOrder";
            }
            PaySalTrDB paySalTrDB = new PaySalTrDB();

            return paySalTrDB.getPayDemandList(filterString, orderByStr);
        }

        /// <summary>
        /// This and the remaining lookups forward their arguments to a new PaySalTrDB unchanged,
        /// with no checks here.
        /// </summary>
        public DataSet getAdjPendingPayTrList(string filterString)
        {
            PaySalTrDB paySalTrDB = new PaySalTrDB();
            return paySalTrDB.getAdjPendingPayTrList(filterString);
        }

        public DataSet getLastXMLLog(string factID)
        {
            PaySalTrDB paySalTrDB = new PaySalTrDB();
            return paySalTrDB.getLastXMLLog(factID);
        }

        public DataSet getPaySalAdjTrTranListByBillMastID(string billMastID)
        {
            PaySalTrDB paySalTrDB = new PaySalTrDB();
            return paySalTrDB.getPaySalAdjTrTranListByBillMastID(billMastID);
        }
        public DataSet getPaySalTrDetListByBillmastID(string billmastID)
        {
            PaySalTrDB paySalTrDB = new PaySalTrDB();
            return paySalTrDB.getPaySalTrDetListByBillmastID(billmastID);
        }
        public string getLastPaySalTrBillmastID(string filterString)
        {
            PaySalTrDB paySalTrDB = new PaySalTrDB();
            return paySalTrDB.getLastPaySalTrBillmastID(filterString);
        }

        public DataSet getPayDmdColListById(string strPayDmdMastId)
        {
            PaySalTrDB paySalTrDB = new PaySalTrDB();
            return paySalTrDB.getPayDmdColListById(strPayDmdMastId);
        }

        public string getPayDmdPKFielNameById(string strPayDmdMastId)
        {
            PaySalTrDB paySalTrDB = new PaySalTrDB();
            return paySalTrDB.getPayDmdPKFielNameById(strPayDmdMastId);
        }
    }
}
