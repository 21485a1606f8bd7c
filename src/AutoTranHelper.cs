/*
 * Builds and posts voucher sets in a VoucherMidDS for automated transactions, all on one
 * connection that the caller passes in. beginBillMastWalletSet resets the data set and creates the
 * BillMast header. The add methods then append VoMast lines with their Voucher or deposit-detail
 * rows, and postBillMastWalletSet stamps print fields and inserts the set.
 * postReverseBillmastWalletSet chains these steps to post a counter set for an earlier one.
 * updateDataToVoucherMidDs turns rows of an output table into VoMast lines and calls
 * prepareVoDepoDetHelper for deposit-type accounts.
 */
using System;
using System.Data;

using Common;
using BusinessRules;
using DataAccess;
using Deposit;

using Mid.DAL;
using Mid.DS;
using SmUtils;

namespace Mid
{
    /// <summary>
    /// Summary description for AutoTranHelper.
    /// </summary>
    public class AutoTranHelper
    {
        /// <summary>
        /// Starts a fresh voucher set and returns its new BillMastID. The add methods and
        /// postBillMastWalletSet are then called on the same data set and connection. It also sets
        /// the static Settings.locationInfo.isCore to 1, which stays set for any later code that
        /// reads it.
        /// </summary>
        public string beginBillMastWalletSet(
                                Mid.DS.VoucherMidDS voucherMidDS
            , string dt, string vctypeid, string vctypeSubID, string acsubLocID, string mid, int voFormType
            , System.Data.IDbConnection connection
            )
        {

            voucherMidDS.Clear();
            Settings.locationInfo.isCore = 1;
            // SetPrimaryId runs before CreateBlank, which adds the blank BillMast row using the
            // transaction number read from the same connection.
            BusinessRules.BusinessHelper.SetPrimaryId(connection, voucherMidDS);

            BusinessRules.BusinessHelper.CreateBlank(voucherMidDS, DataBaseDefn.BillMast, BusinessRules.BusinessHelper.getTranNumberByCon(connection));


            DataRow billMastRow = voucherMidDS.Tables["Billmast"].Rows[0];


            billMastRow["VcTypeId"] = vctypeid;
            // A null sub type leaves VcTypeSubId as CreateBlank set it. An empty string is still
            // written.
            if (vctypeSubID != null)
            {
                billMastRow["VcTypeSubId"] = vctypeSubID;
            }
            billMastRow["Dt"] = dt ;
            {
                // TM takes the entry date-time read from the connection, and it is separate from
                // the business date dt.
                billMastRow["TM"] = BusinessRules.BusinessHelper.getEntryDt(connection);
                billMastRow["VoFormType"] = voFormType;
                billMastRow["LocId"] = acsubLocID;
                billMastRow["mid"] = mid;
            }


            // Header-level tables keep their rows: BillMast, Narration, BillExtra, StInstTr,
            // StIRefExe, LogMast and DigiTran. Every other table is emptied. Names are compared
            // after upper-casing both sides, so case does not matter.
            foreach (DataTable t in voucherMidDS.Tables)
            {
                string tblName = t.TableName.ToUpper();
                if (tblName == DataBaseDefn.BillMast.ToUpper()
                    || tblName == DataBaseDefn.Narration.ToUpper()
                    || tblName == DataBaseDefn.BillExtra.ToUpper()
                    || tblName == DataBaseDefn.StInstTr.ToUpper()
                    || tblName == DataBaseDefn.StIRefExe.ToUpper()
                    || tblName == DataBaseDefn.LogMast.ToUpper()
                    || tblName == DataBaseDefn.DigiTran.ToUpper()
                    )
                {
                    continue;
                }

                TableHelper.deleteRows(t);
            }

            return billMastRow[DataBaseDefn.BillMast_Fld.BillMastID].ToString();

        }

        /// <summary>
        /// Adds one principal line for a deposit sub-account together with its deposit detail.
        /// AcMastId and AcHeadId both take acmastID.
        /// </summary>
        public void addVoSbCASet(DataSet voucherMidDS,
           string acmastID, string acsubID, string acsublocid, string voTrTypeId,string dt,
            string linenar, decimal amount, System.Data.IDbConnection connection
        )
        {
            DataRow vomastRow = voucherMidDS.Tables["VoMast"].NewRow();
            vomastRow["VoMastId"] = BusinessRules.BusinessHelper.NewPrimaryID(connection, DataBaseDefn.VoMast);
            vomastRow["AcmastId"] = acmastID;
            vomastRow["AcHeadId"] = acmastID;
            vomastRow["AcSubId"] = acsubID;
            vomastRow["Dt"] = dt;
            vomastRow["Remark"] = linenar;
            // #DPDEPOSIT gives DrCrType 2. Any other type gives 1. For example, a #DPWITHDRAW of
            // 500 becomes a DrCrType 1 line of 500.
            vomastRow["DrCrType"] = voTrTypeId == "#DPDEPOSIT" ? 2 : 1;
            vomastRow["Amount"] = amount;

            SubAccount acSub = new SubAccount();
            // AcSubBal is the sub-account closing balance from the year start up to dt, read
            // before this line is posted, with AllValue.Code for both filter arguments.
            vomastRow["AcSubBal"] = acSub.getAcSubClbal(acsubID, acmastID, dt, AllValue.Code, AllValue.Code, Settings.locationInfo.yearStartDt, connection);


            vomastRow["VoTrTypeId"] = voTrTypeId;
            vomastRow["ElementId"] = "#PRINCIPLE";
            vomastRow["LocId"] = acsublocid;
            voucherMidDS.Tables["VoMast"].Rows.Add(vomastRow);

            // The single child copies account, element, date and amount from the VoMast row, so
            // prepareVoDepoDet writes matching deposit-detail rows into the same data set.
            VDepoDet vDepoDet = new VDepoDet();
            vDepoDet.voMastID = vomastRow["VomastId"].ToString();
            vDepoDet.effectDt = dt;

            VDepoDetChild child = new VDepoDetChild();
            child.acmastId = acmastID;
            child.acHeadId = acmastID;
            child.acSubId = acsubID;
            child.elementID = vomastRow["ElementId"].ToString();
            child.tillDt = dt;
            child.dmdDt = dt;
            child.pt = 1;
            child.amount = amount;


            // drawType follows the same split as DrCrType: a deposit gets 2 and 0, and any other
            // type gets 1 and 3.
            if (voTrTypeId == "#DPDEPOSIT")
            {
                child.drCrtype = 2;
                child.drawType = 0;
            }
            else
            {
                child.drCrtype = 1;
                child.drawType = 3;
            }


            vDepoDet.vDepoDetChildRows.Add(child);
            vDepoDet.prepareVoDepoDet(voucherMidDS, vDepoDet, false, true, false,connection);
        }


        /// <summary>
        /// Adds a general-ledger line as a VoMast row and a Voucher row that share the new
        /// VoMastId. AcHeadId and AcSubId are not set here, unlike in addVoGeneralSetForPigmy.
        /// </summary>
        public void addVoGeneralSet(DataSet voucherMidDS,
          string acmastID, string locID, string voTrTypeId,
          string dt,
          string linenar, decimal amount, System.Data.IDbConnection connection
      )
        {


            DataRow vomastRow = voucherMidDS.Tables["VoMast"].NewRow();
            vomastRow["VoMastId"] = BusinessRules.BusinessHelper.NewPrimaryID(connection, DataBaseDefn.VoMast); ;
            vomastRow["AcmastId"] = acmastID;
            vomastRow["Dt"] = dt;
            vomastRow["Remark"] = linenar;


            // #GENRECEIPT gives DrCrType 2, prefix #TO and the amount in Cr. Anything else gives
            // DrCrType 1, prefix #BY and the amount in Dr. For example, a #GENPAYMENT of 250 gives
            // Dr 250 and Cr 0.
            int drcrType = voTrTypeId == "#GENRECEIPT" ? 2 : 1;
            vomastRow["DrCrType"] = drcrType;
            vomastRow["Amount"] = amount;


            vomastRow["VoTrTypeId"] = voTrTypeId;
            vomastRow["ElementId"] = "#PRINCIPLE";
            vomastRow["LocId"] = locID;
            voucherMidDS.Tables["VoMast"].Rows.Add(vomastRow);

            // voucher
            DataRow voucherRow = voucherMidDS.Tables[TableName.VoucherTable].NewRow();
            voucherRow["VoucherId"] = BusinessRules.BusinessHelper.NewPrimaryID(connection, DataBaseDefn.Voucher); 
            voucherRow["VoMastId"] = vomastRow["VoMastId"];
            voucherRow["VoTrTypeId"] = voTrTypeId;
            voucherRow["PrefixId"] = drcrType == 1 ? "#BY" : "#TO";
            voucherRow["AcMastId"] = acmastID;

            if (drcrType == 1)
            {
                voucherRow["Dr"] = amount;
                voucherRow["Cr"] = 0;
            }
            else
            {
                voucherRow["Cr"] = amount;
                voucherRow["Dr"] = 0;
            }

            voucherRow["Remark"] = linenar;
            voucherRow["Pt"] = 1;
            voucherRow["locid"] = locID;
            voucherMidDS.Tables[TableName.VoucherTable].Rows.Add(voucherRow);
        }


        /// <summary>
        /// Stamps print fields on each live Voucher row, then marks the voucher data columns
        /// read-only through MidBSHelper and links the set to its BillMastID. It inserts the set
        /// through insertWalletSet at the LocId of the first BillMast row and returns that result.
        /// </summary>
        public bool postBillMastWalletSet(VoucherMidDS voucherMidDS, ErrorData errorData, System.Data.IDbConnection connection)
        {
            foreach (DataRow xrow in voucherMidDS.Tables[TableName.VoucherTable].Rows)
            {
                if (xrow.RowState == DataRowState.Deleted)
                    continue;
                // The PtDrCr value is -2 here, while updateDataToVoucherMidDs passes -1 for the
                // same field.
                xrow["Pt"] = 1;

                xrow["PtAccount"] = 0;
                xrow["PtDrCr"] = -2;
                xrow["PtPrefix"] = 0;
                xrow["PtSubAc"] = 0;

            }
            MidBSHelper midHelper = new MidBSHelper();
            midHelper.voucherDataColMakeReadonly(voucherMidDS, true);

            VoucherMidWF wf = new VoucherMidWF();
            VoucherMidWF voucherWF = new VoucherMidWF();

            errorData = new ErrorData();
            // FillLink takes the BillMast table and its BillMastID column on the same connection,
            // just before the insert.
            BusinessHelper.FillLink(voucherMidDS, TableName.BillMastTable, BillMastVar.BillMastID, connection);
            return voucherWF.insertWalletSet(voucherMidDS, errorData,
                voucherMidDS.Tables[TableName.BillMastTable].Rows[0]["LocId"].ToString(), connection);
            
        }

        /// <summary>
        /// Posts a counter set, dated dt, for the set whose BillMast carries extcode. It returns
        /// the new BillMastID on success, an empty string when the insert fails, or a text starting
        /// with "ERROR!" when no BillMast matches. Callers must tell these three results apart.
        /// </summary>
        public string postReverseBillmastWalletSet(ErrorData errorData, 
            string extcode, string dt, System.Data.IDbConnection connection)
        {
            VoucherMidDB voucherMidDB = new VoucherMidDB();
            string strBillMastId = voucherMidDB.getBillmastIDByExtCode(extcode, connection);
            if (strBillMastId == String.Empty)
            {
                return "ERROR! BILLMASTID NOT FOUND FOR THIS EXTCODE " + extcode;
            }
            // The first row of this lookup supplies type, sub type, location and Mid for the new
            // header, so the lookup must return at least one row.
            DataSet ds = voucherMidDB.getVoMastSetByBillmastID(strBillMastId, connection);

            MidDSCollection voMidDSColl = new MidDSCollection();
            VoucherMidDS voucherMidDS = (VoucherMidDS)voMidDSColl.getVoucherMidDS();
            

            string newBillMastId = beginBillMastWalletSet(voucherMidDS,
                dt, 
                ds.Tables[0].Rows[0]["VcTypeId"].ToString(),
                ds.Tables[0].Rows[0]["VcTypeSubId"].ToString(),
                ds.Tables[0].Rows[0]["LocId"].ToString(),
                ds.Tables[0].Rows[0]["Mid"].ToString(),
                22, connection);

            // The external code is stored in FactTableID of the new header, which ties the counter
            // set to its source.
            voucherMidDS.Tables["Billmast"].Rows[0][BillMastVar.FactTableID] = extcode;

            decimal deductKahar;
            // Each source line is mirrored with the same amount. A #DPWITHDRAW becomes a
            // #DPDEPOSIT on the same sub-account, and a #GENRECEIPT becomes a #GENPAYMENT on the
            // same account. Lines of other types are not copied. For example, a withdrawal of 100
            // gives a deposit of 100 narrated WALLET CR.
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                deductKahar = decimal.Parse(row["Amount"].ToString());
                switch (row["VoTrTypeId"].ToString())
                {
                    case "#DPWITHDRAW":
                        addVoSbCASet(voucherMidDS,
                            row["acmastiD"].ToString(), row["acsubid"].ToString(), row["locid"].ToString(), "#DPDEPOSIT",dt, "WALLET CR", deductKahar, connection);
                        break;
                    case "#GENRECEIPT":
                        addVoGeneralSet(voucherMidDS,
                            row["AcmastId"].ToString(), row["LocId"].ToString(), "#GENPAYMENT", dt, "WALLET TRAN", deductKahar, connection);
                        break;
                }
            }

            if (postBillMastWalletSet(voucherMidDS, errorData, connection))
            {
                return newBillMastId ;
            }
            else
            {
                return String.Empty;
            }
        }


        /// <summary>
        /// Clears detail tables through refreshVoucherMidDS and adds one VoMast line for each live
        /// row of the first table in outputDs. It ends by setting print fields on the Voucher rows.
        /// Each line is a principal DrCrType 2 line dated strTranDate, with AcSubBal 0.
        /// </summary>
        public void updateDataToVoucherMidDs(DataSet outputDs, VoucherMidDS voucherMidDS, bool deleteInsertVoucher
            ,string locID
            ,string strTranDate
            , System.Data.IDbConnection connection
            )
        {
            refreshVoucherMidDS(voucherMidDS, deleteInsertVoucher);
            Account accountObj = new Account();
            DataRow voMastRow;
            Common.Model.Account parentAccount = new Common.Model.Account();
            Common.Model.Account childAccount = new Common.Model.Account();

            int drcrType = 0;
            string acTypeId = null;
            string acTypetag = null;
            drcrType = 2;
            string elementid = ElementTypeVar.Principle;
            bool isTDSFound = false;
            string tdsAcId = null;

            string accParenId;
            string accHeadID;
            DateTime entryDt;
            foreach (DataRow xrow in outputDs.Tables[0].Rows)
            {
                if (xrow.RowState == DataRowState.Deleted)
                    continue;
                voMastRow = voucherMidDS.Tables[TableName.VoMastTable].NewRow();
                voMastRow[DataBaseDefn.VoMast_Fld.VoMastID] = BusinessHelper.NewPrimaryID(connection, DataBaseDefn.VoMast);
                // The row's AcParentID becomes both AcMastID and AcHeadID of the line, and its
                // AcMastID becomes the line's AcSubID.
                accParenId = xrow[DataBaseDefn.VoMast_Fld.AcParentID].ToString();
                accHeadID = accParenId;

                // Properties are read once per row. Both variables then refer to the same object,
                // so the type choice and the deposit switch below see the same super ID.
                childAccount = accountObj.getAcProperties(accParenId, connection);
                parentAccount = childAccount;

                
                // Deposit-liability accounts get NormalDeposit with NormalDr. All others get
                // GeneralReceipt with GenRr.
                if (childAccount.acsuperid == TableVar.Account.SuperIdDepositLiability)
                {
                    acTypeId = VoucherVar.NormalDeposit;
                    acTypetag = VoucherVar.NormalDr;

                }
                else
                {
                    acTypeId = VoucherVar.GeneralReceipt;
                    acTypetag = VoucherVar.GenRr;
                }
                
                voMastRow[DataBaseDefn.VoMast_Fld.AcMastID] = accParenId;
                voMastRow[DataBaseDefn.VoMast_Fld.AcHeadID] = accHeadID;

                voMastRow[DataBaseDefn.VoMast_Fld.AcSubID] = xrow[DataBaseDefn.VoMast_Fld.AcMastID];
                voMastRow[DataBaseDefn.VoMast_Fld.VoTrTypeID] = acTypeId;
                voMastRow[DataBaseDefn.VoMast_Fld.VoTrTypeSubID] = acTypetag;
                voMastRow[DataBaseDefn.VoMast_Fld.Amount] = xrow[DataBaseDefn.VoMast_Fld.Amount];


                voMastRow[DataBaseDefn.VoMast_Fld.ElementID] = elementid;
                voMastRow[DataBaseDefn.VoMast_Fld.DRCRType] = drcrType;

                voMastRow[DataBaseDefn.VoMast_Fld.Dt] = strTranDate;
                voMastRow[DataBaseDefn.VoMast_Fld.AcSubBal] = 0;
                

                voMastRow[DataBaseDefn.VoMast_Fld.Remark] = "Pigmy Deposit via Web Server";
                // LocID is written only when locID is non-empty, but PhID below is always given
                // locID.
                if (!string.IsNullOrEmpty(locID))
                {
                    voMastRow[DataBaseDefn.VoMast_Fld.LocID] = locID;
                }

                // The entry date is read from the connection again for every row.
                entryDt = BusinessHelper.getEntryDt(connection);
                voMastRow[VoMastVar.EDt] = entryDt;

                voMastRow[VoMastVar.PhID] = locID;
                voucherMidDS.Tables[TableName.VoMastTable].Rows.Add(voMastRow);
                


                // Only the four deposit and investment super IDs, matched after upper-casing, get
                // deposit details. trIntPrince 0, isTDSFound false and a null interest account are
                // passed, so the helper builds the child without the TDS step.
                switch (parentAccount.acsuperid.ToUpper())
                {
                    case TableVar.Account.SuperIdDepositLiability:
                    case TableVar.Account.SuperIdInvestments:
                    case TableVar.Account.SuperIdInvInDeposits:
                    case TableVar.Account.SuperIdInvInShares:
                        prepareVoDepoDetHelper(voucherMidDS, voMastRow, 0, isTDSFound, tdsAcId, xrow,connection);
                        break;
                }

            }


            // Print values go to every Voucher row. The prefix is By when "2" equals VoucherVar.Dr
            // and To otherwise, and it is used only where PrefixId is still empty.
            updatePTFieldsToVoucher(
                voucherMidDS, 1, 0, -1, 0, 0, drcrType.ToString() == VoucherVar.Dr ? PrefixVarV.By : PrefixVarV.To
                );
        }


        /// <summary>
        /// Empties tables before a rebuild. BillMast, Narration, BillExtra and LogMast keep their
        /// rows, and Voucher is emptied only when deleteInsertVoucher is true. Every other table is
        /// emptied, including StInstTr, StIRefExe and DigiTran, which beginBillMastWalletSet keeps.
        /// </summary>
        private void refreshVoucherMidDS(VoucherMidDS voucherMidDS, bool deleteInsertVoucher)
        {

            foreach (DataTable t in voucherMidDS.Tables)
            {

                if (t.TableName.ToUpper() == DataBaseDefn.BillMast.ToUpper()
                    || t.TableName.ToUpper() == DataBaseDefn.Narration.ToUpper()
                    || t.TableName.ToUpper() == DataBaseDefn.BillExtra.ToUpper()
                    || t.TableName.ToUpper() == DataBaseDefn.LogMast.ToUpper()
                    )
                {
                    continue;
                }
                if (t.TableName.ToUpper() == DataBaseDefn.Voucher.ToUpper())
                {
                    if (deleteInsertVoucher)
                    {
                        TableHelper.deleteRows(t);
                    }
                    continue;
                }
                TableHelper.deleteRows(t);
            }
        }



        /// <summary>
        /// Builds one deposit-detail child for a VoMast line and can add an interest line for TDS.
        /// With trIntPrince 0 the child is always built. With 1 it is built only when the amount
        /// less TDS is positive, and with other values no child is built. The TDS part needs the
        /// global TDS switch, a non-zero amount, isTDSFound and a non-empty interest account ID.
        /// </summary>
        public void prepareVoDepoDetHelper(VoucherMidDS paraDataSet, DataRow myVoMastRow, int trIntPrince, Boolean isTDSFound, string strIntAcmastID,
            DataRow sourceRow
            , System.Data.IDbConnection connection
            )
        // This function generates the installment detal for VoDepoDet table(when a Receipt or Payment Journal is posted)
        {
            // A DBNull amount counts as 0.
            decimal descPrincipleAmt = myVoMastRow[VoMastVar.Amount] == System.DBNull.Value ? 0 : decimal.Parse(myVoMastRow[VoMastVar.Amount].ToString());
            decimal tds1 = 0;

            int drCr = int.Parse(myVoMastRow[VoMastVar.DRCRType].ToString());

            VDepoDet vDepoDet = new VDepoDet();
            vDepoDet.voMastID = myVoMastRow[VoMastVar.VoMastID].ToString();
            vDepoDet.effectDt = myVoMastRow[VoMastVar.Dt].ToString();

            string picMonth = null;

            VDepoDetChild child;
            if (trIntPrince == 0 || (trIntPrince == 1 && descPrincipleAmt - tds1 > 0))
            {
                // With trIntPrince 1 the line amount is rewritten to the amount net of TDS. With 0
                // it keeps the principal.
                myVoMastRow[VoMastVar.Amount] = trIntPrince == 1 ? descPrincipleAmt - tds1 : descPrincipleAmt;
                child = new VDepoDetChild();


                child.acmastId = myVoMastRow["AcmastId"].ToString(); ;
                child.acHeadId = myVoMastRow["AcHeadId"].ToString(); ;
                child.acSubId = myVoMastRow["AcSubId"].ToString(); ;
               

                child.elementID = myVoMastRow["ElementId"].ToString();

                // tillDt, and dmdDt with it, use UptoIntDt when it is set and the line date
                // otherwise.
                if (myVoMastRow.IsNull(VoMastVar.UptoIntDt))
                {
                    child.tillDt = myVoMastRow["Dt"].ToString();
                }
                else
                {
                    child.tillDt = myVoMastRow["UptoIntdt"].ToString();
                }
                child.dmdDt = child.tillDt;

                child.pt = 1;
                child.amount = myVoMastRow["Amount"] == DBNull.Value ? 0 : decimal.Parse(myVoMastRow["Amount"].ToString());
                child.drCrtype = drCr;
                child.trIntPrince = trIntPrince;
                // DrCrType 1 gives drawType 3 and any other value gives 0, the same as in
                // addVoSbCASet.
                if (drCr == 1)
                    child.drawType = 3;
                else
                    child.drawType = 0;


                // Demand figures are worked out only when the head differs from the sub-account.
                // When they are equal, totDmd takes dmdCur without these figures.
                if (!child.acHeadId.Equals(child.acSubId))
                {
                    Account account = new Account();
                    Common.Model.Account acProperties = account.getAcProperties(child.acmastId, connection);
                    if (acProperties.acsuperid == TableVar.Account.SuperIdDepositLiability
                        || acProperties.acsuperid == TableVar.Account.SuperIdInvestments
                        || acProperties.acsuperid == TableVar.Account.SuperIdInvInDeposits)
                    {
                        // The balance is read with AllValue.Code for both filter arguments.
                        decimal acActualBal = account.getTotAcBalance(child.acmastId
                            , child.acmastId
                            , child.acSubId
                            , AllValue.Code, AllValue.Code, connection);
                        // Investment balances have their sign flipped, so -800 becomes 800.
                        // Deposit-liability balances keep their sign.
                        if (acProperties.acsuperid != TableVar.Account.SuperIdDepositLiability)
                            acActualBal = acActualBal * -1;

                        // The adjusted balance is written back to the line as AcSubBal.
                        myVoMastRow["AcSubBal"] = acActualBal;

                        ConfigMast configMast = new ConfigMast();
                        DepositMast depositMast = new DepositMast();
                        DataSet acProductDataSet = depositMast.getDepositMastFeature(child.acSubId, connection);
                        // Product data is the first row of the deposit features for the
                        // sub-account, so that lookup must return a row.
                        DataRow acProductRow = acProductDataSet.Tables[0].Rows[0];

                        string trTypeID = myVoMastRow[VoMastVar.VoTrTypeID].ToString().Trim();
                        // NormalDeposit and InvDeposit lines compute what is still due. All other
                        // types compute what can be drawn.
                        if (trTypeID == VoucherVar.NormalDeposit ||
                           trTypeID == VoucherVar.InvDeposit)
                        {
                            if (acProperties.acactid == TableVar.AccountAct.Fd ||
                                acProperties.acactid == TableVar.AccountAct.CumlativeFD ||

                                acProperties.acactid == TableVar.AccountAct.Ifd ||
                                acProperties.acactid == TableVar.AccountAct.Icc
                                ) // FD // Cumulative FD
                            {
                                // For FD-style accounts the demand is the shortfall against DpAmt.
                                // For example, DpAmt 5000 and a balance of 3000 give dmdCur 2000.
                                // At or above DpAmt, dmdCur is not set here.
                                if (acActualBal < decimal.Parse(acProductRow["DpAmt"].ToString()))
                                {
                                    child.dmdCur = decimal.Parse(acProductRow["DpAmt"].ToString()) - acActualBal;
                                }
                            }
                            else if ( acProperties.acactid == TableVar.AccountAct.Rd || // RD
                                        acProperties.acactid == TableVar.AccountAct.Ird)//IRD
                            {
                                // RD-style accounts demand one InstAmt, whatever the balance is.
                                child.dmdCur = decimal.Parse(acProductRow["InstAmt"].ToString());
                            }
                            else
                            {

                                // Other deposit accounts demand DpAmt only when the effect date
                                // text equals the product's Dt text exactly.
                                if (vDepoDet.effectDt.Equals(acProductRow["Dt"].ToString()))
                                {
                                    child.dmdCur = decimal.Parse(acProductRow["DpAmt"].ToString());
                                }

                                // minBal comes from config #CM168 when IsCqFacilty is 1 and from
                                // #CM164 otherwise, looked up by the account's AcMastID.
                                if ((int.Parse(acProductRow["IsCqFacilty"].ToString()) == 1))
                                {
                                    child.minBal = (decimal)configMast.getAcConfigNByAcMastID("#CM168", acProperties.acmastid, connection);
                                }
                                else
                                {
                                    child.minBal = (decimal)configMast.getAcConfigNByAcMastID("#CM164", acProperties.acmastid, connection);
                                }

                                // A balance below minBal records the gap. For example, minBal 500
                                // and a balance of 350 give minBalDmd 150.
                                if (acActualBal < child.minBal)
                                {
                                    child.minBalDmd = child.minBal - acActualBal;
                                }

                            }


                        }
                        else
                        {
                            child.intRate = decimal.Parse(acProductRow["IntRate"].ToString());


                            // Period and premature-maturity fields are set only when MatDt has a
                            // value. IntFromDt must then parse as a date too.
                            if ((acProductRow[TableVar.DepoMast.MatDt] != DBNull.Value)
                                && (acProductRow[TableVar.DepoMast.MatDt] != null)
                                )
                            {
                                DateTime matDt = DateTime.Parse(acProductRow[TableVar.DepoMast.MatDt].ToString());
                                DateTime effectDt = DateTime.Parse(vDepoDet.effectDt);
                                DateTime intFromDt = DateTime.Parse(acProductRow[TableVar.DepoMast.IntFromDt].ToString());

                                DepositHelper depositHelper = new DepositHelper();
                                // prdm takes the raw month count from Utility.monthDifference. The
                                // start date moves forward only by a positive count, and the days
                                // from that moved start to the effect date go to prdd.
                                int month = Utility.monthDifference(intFromDt, effectDt);
                                intFromDt = intFromDt.AddMonths( month>0 ? month : 0);
                                int days = Utility.dayDifference(intFromDt, effectDt);
                                child.prdm = month;
                                child.prdd = days;
                                // An effect date before MatDt sets isPreMat and loads the
                                // deduction rate from config #CM270.
                                if (matDt > effectDt)
                                {
                                    child.isPreMat = 1;
                                    child.deductIntRate = (decimal)configMast.getAcConfigNByAcMastID("#CM270", acProperties.acmastid, connection);
                                }

                            }

                            if ((int.Parse(acProductRow[TableVar.DepoMast.IsCqFacilty].ToString()) == 1))
                            {
                                child.minBal = (decimal)configMast.getAcConfigNByAcMastID("#CM168", acProperties.acmastid, connection);
                            }
                            else
                            {
                                child.minBal = (decimal)configMast.getAcConfigNByAcMastID("#CM164", acProperties.acmastid, connection);
                            }


                            // The drawable demand is the balance above minBal. For example, a
                            // balance of 1200 and minBal 500 give dmdCur 700. At or below minBal
                            // it is 0.
                            if (acActualBal > child.minBal)
                            {
                                child.dmdCur = acActualBal - child.minBal;
                            }
                            else
                            {
                                child.dmdCur = 0;
                            }


                            // Fud accounts also turn the balance into units at DpUnitRate, so 1000
                            // at a rate of 25 gives unitDr 40. A zero rate throws
                            // DivideByZeroException.
                            if (acProperties.acactid == TableVar.AccountAct.Fud)
                            {
                                decimal unitDr = acActualBal / decimal.Parse(acProductRow[TableVar.DepoMast.DpUnitRate].ToString());
                                child.unitDr = unitDr;
                                child.unitCr = 0;
                            }




                        }


                    }


                }
                // totDmd mirrors dmdCur, whichever branch set it.
                child.totDmd = child.dmdCur;


                vDepoDet.vDepoDetChildRows.Add(child);

                // Writes the deposit-detail rows for this single child into paraDataSet.
                vDepoDet.prepareVoDepoDet(paraDataSet, vDepoDet, false, true,false,connection);
            }
            if (Settings.generalSetting.isTDSEnabled

                && ((descPrincipleAmt != 0)
                && (isTDSFound != false)
                && strIntAcmastID != null
                && strIntAcmastID != String.Empty


                )
                )
            {

                string tranDt = myVoMastRow[VoMastVar.Dt].ToString();
                DataRow intRow = null;

                // A line already on the interest account is reused as the interest row. Otherwise
                // a new GeneralPayment interest line with DrCrType 1 and the same amount is added,
                // with its own deposit detail.
                if (myVoMastRow[VoMastVar.AcMastID].ToString().Equals(strIntAcmastID))
                {
                    intRow = myVoMastRow;
                }
                else
                {
                    intRow = paraDataSet.Tables[TableName.VoMastTable].NewRow();
                    intRow[VoMastVar.VoMastID] = BusinessHelper.NewPrimaryID(DataBaseDefn.VoMast);
                    intRow[VoMastVar.AcMastID] = strIntAcmastID;
                    intRow[VoMastVar.AcHeadID] = myVoMastRow[VoMastVar.AcHeadID];
                    intRow[VoMastVar.AcSubID] = myVoMastRow[VoMastVar.AcSubID];
                    intRow[VoMastVar.VoTrTypeID] = VoucherVar.GeneralPayment;
                    intRow[VoMastVar.ElementID] = ElementTypeVar.InterestNormal;
                    intRow[VoMastVar.LocID] = myVoMastRow[VoMastVar.LocID];
                    intRow[VoMastVar.DRCRType] = 1;
                    intRow[VoMastVar.Dt] = tranDt;
                    intRow[VoMastVar.Amount] = descPrincipleAmt;
                    paraDataSet.Tables[TableName.VoMastTable].Rows.Add(intRow);

                    vDepoDet = new VDepoDet();
                    vDepoDet.effectDt = tranDt;
                    vDepoDet.voMastID = intRow[VoMastVar.VoMastID].ToString();
                    vDepoDet.partymastID = picMonth;


                    child = new VDepoDetChild();
                    child.acmastId = strIntAcmastID;
                    child.acHeadId = intRow["AcHeadId"].ToString();
                    child.acSubId = intRow["AcSubId"].ToString();
                    child.elementID = intRow["ElementID"].ToString();
                    child.pt = 1;
                    child.isManualFed = 0;
                    child.elementOrd = 0;
                    child.drCrtype = 1;
                    child.tillDt = intRow["Dt"].ToString();
                    child.dmdCur = descPrincipleAmt;
                    child.totDmd = descPrincipleAmt;
                    child.intRate = 0;
                    child.prdy = 0;
                    child.prdm = 0;
                    child.prdd = 0;
                    child.amount = descPrincipleAmt;
                    child.tillDt = myVoMastRow.IsNull(VoMastVar.UptoIntDt) ? tranDt : myVoMastRow[VoMastVar.UptoIntDt].ToString(); ;
                    child.dmdDt = tranDt;
                    vDepoDet.vDepoDetChildRows.Add(child);


                    vDepoDet.prepareVoDepoDet(paraDataSet, vDepoDet, false);
                }

                if (Settings.generalSetting.isTDSEnabled && tds1 > 0)
                {
                    TDS tdsObj = new TDS();
                    tdsObj.insertVoTDSDet(paraDataSet.Tables[TableName.VoTDSDetTable],
                        intRow[VoMastVar.VoMastID].ToString(), picMonth, intRow[VoMastVar.AcMastID].ToString(),
                        intRow[VoMastVar.AcHeadID].ToString(), intRow[VoMastVar.AcSubID].ToString(), sourceRow);

                    tdsObj.insertTDSVoucher(paraDataSet.Tables[TableName.VoucherTable], paraDataSet.Tables[TableName.VoMastTable],
                            picMonth, tranDt, tds1, sourceRow["TDSRemark"].ToString()
                            );
                }

            }

        }


        /// <summary>
        /// Writes the given print values to every live Voucher row.
        /// </summary>
        private void updatePTFieldsToVoucher(VoucherMidDS voucherMidDS, int pt, int ptAccount, int ptDrCr, int ptPreFix, int ptSubAc,
            string prefixId
            )
        {
            foreach (DataRow row in voucherMidDS.Tables[TableName.VoucherTable].Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                    continue;
                row[VoucherVar.Pt] = pt;
                row[VoucherVar.PtAccount] = ptAccount;
                row[VoucherVar.PtDrCr] = ptDrCr;
                row[VoucherVar.PtPrefix] = ptPreFix;
                row[VoucherVar.PtSubAc] = ptSubAc;

                // PrefixId is filled only where it is still empty, so a #BY or #TO already set by
                // the add methods is kept.
                if (row[VoucherVar.Prefixid] == null || row[VoucherVar.PrefixId] == System.DBNull.Value)
                {
                    row[VoucherVar.PrefixId] = prefixId;
                }
            }

        }


        /// <summary>
        /// Works like addVoGeneralSet but also writes AcHeadId and AcSubId on both the VoMast row
        /// and the Voucher row.
        /// </summary>
        public void addVoGeneralSetForPigmy(DataSet voucherMidDS,
          string acmastID,
            string acheadID,
            string acsubID,
            string locID, string voTrTypeId,
          string dt,
          string linenar, decimal amount, System.Data.IDbConnection connection
      )
        {


            DataRow vomastRow = voucherMidDS.Tables["VoMast"].NewRow();
            vomastRow["VoMastId"] = BusinessHelper.NewPrimaryID(connection, DataBaseDefn.VoMast);
            vomastRow["AcmastId"] = acmastID;
            vomastRow["AcHeadId"] = acheadID;
            vomastRow["AcSubId"] = acsubID;
            vomastRow["Dt"] = dt;
            vomastRow["Remark"] = linenar;


            // #GENRECEIPT gives DrCrType 2, prefix #TO and the amount in Cr. For example, 300
            // gives Cr 300 and Dr 0. Any other type gives DrCrType 1, prefix #BY and the amount in
            // Dr.
            int drcrType = voTrTypeId == "#GENRECEIPT" ? 2 : 1;
            vomastRow["DrCrType"] = drcrType;
            vomastRow["Amount"] = amount;


            vomastRow["VoTrTypeId"] = voTrTypeId;
            vomastRow["ElementId"] = "#PRINCIPLE";
            vomastRow["LocId"] = locID;
            voucherMidDS.Tables["VoMast"].Rows.Add(vomastRow);

            // voucher
            DataRow voucherRow = voucherMidDS.Tables[TableName.VoucherTable].NewRow();
            voucherRow["VoucherId"] = BusinessRules.BusinessHelper.NewPrimaryID(connection, DataBaseDefn.Voucher); 
            voucherRow["VoMastId"] = vomastRow["VoMastId"];
            voucherRow["VoTrTypeId"] = voTrTypeId;
            voucherRow["PrefixId"] = drcrType == 1 ? "#BY" : "#TO";
            voucherRow["AcMastId"] = acmastID;
            voucherRow["AcHeadId"] = acheadID;
            voucherRow["AcSubId"] = acsubID;
            

            if (drcrType == 1)
            {
                voucherRow["Dr"] = amount;
                voucherRow["Cr"] = 0;
            }
            else
            {
                voucherRow["Cr"] = amount;
                voucherRow["Dr"] = 0;
            }

            voucherRow["Remark"] = linenar;
            voucherRow["Pt"] = 1;
            voucherRow["locid"] = locID;
            voucherMidDS.Tables[TableName.VoucherTable].Rows.Add(voucherRow);
        }

        
        /// <summary>
        /// An API for terminal auto update tran
        /// <br>updates control table (used for transaction control)</br>
        /// </summary>
        /// <param name="controlTbl">Collected control table data set</param>
        /// <returns>result of the control update</returns>

        public string updateAgentControl(DataTable controlTbl, System.Data.IDbConnection connection)
        {

            // Passes the table and connection to ControlBs and returns its string unchanged.
            ControlBs cbs = new ControlBs();
            return cbs.updateAgentControl(controlTbl, connection);


        }
    }
}
