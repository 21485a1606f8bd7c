/*
 * Read side of the sub-account logic; most methods forward filter and date strings to MidSubAcDB
 * and return its DataSet unchanged. getOtherAssetLiabilty walks the master accounts, queries each
 * one's sub-accounts or linked sub-accounts for a party or member, and copies balances into one
 * fixed-layout table through the two fill helpers. The Verify methods list sub-accounts and id
 * columns that point at no existing master. getDirectorsList adds loan lines per director, and
 * createNewOtherSubAcMaster copies an existing row into a new sub-account saved through insert.
 */
using System;
using System.Data;
using Mid.DAL;
using BusinessRules;
using Common;
using DataAccess;

namespace Mid
{
	public partial class MidSubAc
	{
        #region SubAc Get Functions
		/// <summary>
		/// Default order is TNO DESC; validate calls the two-argument form to order by Vcno
		/// instead.
		/// </summary>
		public DataSet getSubAcMastList(string paraCondiString)
		{
			return getSubAcMastList(paraCondiString,"TNO DESC");
		}
		public DataSet getSubAcMastList(string paraCondiString,string orderString)
		{
			MidSubAcDB midSubAcDB = new MidSubAcDB();

            return midSubAcDB.getSubAcMastList(paraCondiString, orderString);
		}

		/// <summary>
		/// The bool argument tells getOtherAssetLiabilty that the id is a party id, not a member
		/// id.
		/// </summary>
		public DataSet getOtherAssetLiabiltyByPartyMastID(string partyMastID,string paraDate)
        {
            return getOtherAssetLiabilty(partyMastID, paraDate, false);
        }        
        public DataSet getOtherAssetLiabiltyByMemID(string MemID, string paraDate)
        {
            return getOtherAssetLiabilty(MemID, paraDate, true);
        }
        /// <summary>
        /// Output is a single table in which Dr, Cr and Balance are never negative and BalStatus
        /// gives the side. Each master account is handled in turn, either by its own sub-accounts
        /// or by its linked sub-accounts.
        /// </summary>
        private DataSet getOtherAssetLiabilty(string partyOrMemID, string paraDate, bool isMemWise)
        {
            DataSet outputDs = new DataSet();
            DataTable dataTable = new DataTable();
			dataTable.Columns.Add("LinkAcMastid",typeof(string));
			dataTable.Columns.Add("LinkAccount",typeof(string));
			dataTable.Columns.Add("LinkAccountk",typeof(string));
			dataTable.Columns.Add("LinkAcPfix",typeof(string));
			dataTable.Columns.Add("AcParentId",typeof(string));
			dataTable.Columns.Add("AcActId",typeof(string));
			dataTable.Columns.Add("AcSuperId",typeof(string));
			dataTable.Columns.Add("AcParentName",typeof(string));
			dataTable.Columns.Add("AcParentNameK",typeof(string));
			dataTable.Columns.Add("AcPfix",typeof(string));
			dataTable.Columns.Add("AcMastId",typeof(string));
			dataTable.Columns.Add("Account",typeof(string));
			dataTable.Columns.Add("ShortAc",typeof(string));
			dataTable.Columns.Add("Name",typeof(string));
			dataTable.Columns.Add("Dr",typeof(decimal));
			dataTable.Columns.Add("Cr",typeof(decimal));
			dataTable.Columns.Add("Balance",typeof(decimal));
			dataTable.Columns.Add("BalStatus",typeof(string));
            outputDs.Tables.Add(dataTable);

            MidAccount assetLiabilityMasterAc = new MidAccount();
            // Master account list. Each row needs AcmastId, HasSubAc, Account, AccountK and
            // Acpfix, which this method and the fill helpers read.
            DataSet AssetLiabilityMasterAcList = assetLiabilityMasterAc.getPartyOtherAssetLiabiltyAcList();
            UserConfig ucData = new UserConfig();
            DataSet dsSubAcId = new DataSet();
            // Fills dsSubAcId with the #CM382 user-config entries; a master whose AcmastId appears
            // there is skipped below.
            ucData.fillUserConfigByID(dsSubAcId, "#CM382");

            foreach (DataRow assetLaibilityMasterAcRow in AssetLiabilityMasterAcList.Tables[0].Rows)
            {
                DataRow[] dr = dsSubAcId.Tables[0].Select("AcmastId ='" + assetLaibilityMasterAcRow["AcmastId"] + "'");
                if (dr.Length > 0)
                    continue;

                //if linked field == 1 means has subac
                if (int.Parse(assetLaibilityMasterAcRow["HasSubAc"].ToString()) == 1)
                {
                    // HasSubAc must parse as an integer. With a non-null id, the query is limited
                    // to that member or party and to accounts opened on or before paraDate. With a
                    // null id, every sub-account of the master is read and no opening-date limit
                    // applies.
                    string condiString = "AcParentID ='" + assetLaibilityMasterAcRow["AcmastId"] + "'";
                    if (partyOrMemID != null)
                        if(isMemWise)
                            condiString += " AND MemId ='" + sqlValue(partyOrMemID) + "' AND acopendt <='" + sqlValue(paraDate) + "'";
                        else
                            condiString += " AND PartyMastId ='" + sqlValue(partyOrMemID) + "' AND acopendt <='" + sqlValue(paraDate) + "'";
                    
                    // Uses the default TNO DESC order; the balance of each row is computed later,
                    // at paraDate.
                    DataSet outputDataset = getSubAcMastList(condiString);
					fillOALHasSubData(outputDs,outputDataset,assetLaibilityMasterAcRow,paraDate);
                }
                else
                {
                    // For linked masters, MidSubAcDB returns balances directly in a Bal column,
                    // which fillOALLinkSubData reads.
                    DataSet linkSubAcDS;
                    if (isMemWise)
                        linkSubAcDS = getLinkedSubAcBalListByMemID(assetLaibilityMasterAcRow["AcmastId"].ToString(), partyOrMemID, paraDate);
                    else
                        linkSubAcDS = getLinkedSubAcBalListByPartyMastID(assetLaibilityMasterAcRow["AcmastId"].ToString(), partyOrMemID, paraDate);

					fillOALLinkSubData(outputDs,linkSubAcDS,assetLaibilityMasterAcRow);
                }
            }
            return outputDs;
        }
		/// <summary>
		/// Writes into the first table of myDataSet; outputDs is the sub-account list being read.
		/// Each sub-account's closing balance at paraDate comes from getAcSubClbal, with #ALL for
		/// both of its last arguments.
		/// </summary>
		private void fillOALHasSubData(DataSet myDataSet,DataSet outputDs,DataRow myLinkAcRow,string paraDate)
		{
			decimal closingBalance;
			SubAccount subAccount = new SubAccount();
			DataRow row;
			bool condition = false;

			foreach (DataRow outputRow in outputDs.Tables[0].Rows)
			{
                closingBalance = subAccount.getAcSubClbal(outputRow["AcmastId"].ToString(),
                    outputRow["AcParentId"].ToString(), paraDate, "#ALL", "#ALL");
                // A row is kept when its balance is non-zero, or when the balance is zero but
                // AcActId is #CF and IsClosed is 0.
                if (closingBalance == 0)
                {
                    if (outputRow["AcActId"].ToString() == "#CF" && int.Parse(outputRow["IsClosed"].ToString()) == 0)
                        condition = true;
                }
                else
                {
                    condition = true;
                }
                if (condition)
                {
                    row = myDataSet.Tables[0].NewRow();
                    row["LinkAcMastid"] = myLinkAcRow["AcmastId"];
                    row["LinkAccount"] = myLinkAcRow["Account"];
                    row["LinkAccountk"] = myLinkAcRow["AccountK"];
                    row["LinkAcPfix"] = myLinkAcRow["Acpfix"];
                    row["AcParentId"] = outputRow["AcParentId"];
                    row["AcActId"] = outputRow["AcActId"];
                    row["AcSuperId"] = outputRow["AcSuperId"];
                    row["AcParentName"] = outputRow["AcParentName"];
                    row["AcParentNameK"] = outputRow["AcParentNameK"];
                    row["AcPfix"] = outputRow["AcPfix"];
                    row["AcMastId"] = outputRow["AcmastId"];
                    row["Account"] = outputRow["Account"];
                    row["ShortAc"] = outputRow["ShortAc"];
                    row["Name"] = outputRow["Name"];
                    // The sign decides the side. -150 gives Dr 150, Cr 0, Balance 150, BalStatus
                    // Dr; 200 gives Cr 200, BalStatus Cr. A kept zero shows as Cr with all amounts
                    // 0.
                    row["Dr"] = (closingBalance < 0 ? Math.Abs(closingBalance) : 0);
                    row["Cr"] = (closingBalance > 0 ? closingBalance : 0);
                    row["Balance"] = Math.Abs(closingBalance);
                    row["BalStatus"] = (closingBalance < 0 ? "Dr" : "Cr");
                    myDataSet.Tables[0].Rows.Add(row);
                }
                // condition is declared outside the loop, so it must be reset here; otherwise one
                // kept row would keep every later row.
                condition = false;
			}
		}
		/// <summary>
		/// Unlike fillOALHasSubData, only non-zero Bal values are kept, a DBNull Bal counts as
		/// zero, and AcMastId is taken from the source's AcSubId column.
		/// </summary>
		private void fillOALLinkSubData(DataSet myDataSet,DataSet outputDs,DataRow myLinkAcRow)
		{
			decimal closingBalance;
			DataRow row;

			foreach (DataRow outputRow in outputDs.Tables[0].Rows)
			{				
                closingBalance = outputRow["Bal"] is DBNull ? 0 : decimal.Parse(outputRow["Bal"].ToString());
				if (closingBalance != 0)
				{
					row = myDataSet.Tables[0].NewRow();
					row["LinkAcMastid"] = myLinkAcRow["AcmastId"];
					row["LinkAccount"] = myLinkAcRow["Account"];
					row["LinkAccountk"] = myLinkAcRow["AccountK"];
					row["LinkAcPfix"] = myLinkAcRow["Acpfix"];
					row["AcActId"] = outputRow["AcActId"];
					row["AcSuperId"] = outputRow["AcSuperId"];
					row["AcParentId"] = outputRow["AcParentId"];
					row["AcParentName"] = outputRow["AcParentName"];
					row["AcParentNameK"] = outputRow["AcParentNameK"];
					row["AcPfix"] = outputRow["AcPfix"];
					row["AcMastId"] = outputRow["AcSubId"];
					row["Account"] = outputRow["Account"];
					row["ShortAc"] = outputRow["ShortAc"];
					row["Name"] = outputRow["Name"];
					row["Dr"] = (closingBalance < 0 ? Math.Abs(closingBalance) : 0);
					row["Cr"] = (closingBalance > 0 ? closingBalance : 0);
					row["Balance"] = Math.Abs(closingBalance);
					row["BalStatus"] = (closingBalance < 0 ? "Dr" : "Cr");
					myDataSet.Tables[0].Rows.Add(row);
				}
			}
		}

        /// <summary>
        /// Forwarded unchanged to MidSubAcDB; getOtherAssetLiabilty chooses this or the MemID
        /// variant by its isMemWise flag.
        /// </summary>
        public DataSet getLinkedSubAcBalListByPartyMastID(string linkedAcmastID, string partyMastID, string date)
		{
			MidSubAcDB midSubAcDB = new MidSubAcDB();
			return midSubAcDB.getLinkedSubAcBalListByPartyMastID(linkedAcmastID, partyMastID, date);
		}
        public DataSet getLinkedSubAcBalListByMemID(string linkedAcmastID, string memID, string date)
        {
            MidSubAcDB midSubAcDB = new MidSubAcDB();
            return midSubAcDB.getLinkedSubAcBalListByMemID(linkedAcmastID, memID, date);
        }
        #region Verify
        /// <summary>
        /// Each of these three lists passes getInvalidSubACList a fixed NOT IN subquery. It selects
        /// sub-accounts whose AcParentId, AcActId or AcSuperId has no match in the referenced
        /// table.
        /// </summary>
        public DataSet getInvalidGroupIdSubAcList()
        {
            MidSubAcDB midSubAcDB = new MidSubAcDB();
            return midSubAcDB.getInvalidSubACList("AcParentId NOT IN(Select AcmastId FROM Account)");
        }
        public DataSet getInvalidActIdSubAcList()
        {
            MidSubAcDB midSubAcDB = new MidSubAcDB();
            return midSubAcDB.getInvalidSubACList("AcActId NOT IN(Select AcActId FROM AcAct)");
        }
        public DataSet getInvalidAcSuperIDSubAcList()
        {
            MidSubAcDB midSubAcDB = new MidSubAcDB();
            return midSubAcDB.getInvalidSubACList("AcSuperId NOT IN(Select AcmastID FROM Acmast WHERE (Type = 1 or Type = 2))");
        }
        /// <summary>
        /// Scans every table named in the tblName column of getAcmastIdTblList. Each non-null
        /// AcmastId not found among Acmast rows with R = 0 becomes one (TableName, AcmastId) row,
        /// so repeated orphan values appear once per occurrence.
        /// </summary>
        public DataSet getInvalidAcMastIdList()
        {
            DataSet outputDs = createDummyDataSetForInvalidID("AcmastId");

            DataRow errorRow;
            MidSubAcDB midSubAcDB = new MidSubAcDB();
            DataSet dsAcmastIdTblList = midSubAcDB.getAcmastIdTblList();
            foreach (DataRow acmastIdTblRow in dsAcmastIdTblList.Tables[0].Rows)
            {
                string tblName = acmastIdTblRow["tblName"].ToString();

                string tmpStr = "SELECT acmastId  From " + tblName + " where ACMASTID IS NOT NULL AND AcmastId NOT IN(select Acmastid from Acmast where R = 0)";
                DataSet dsError = midSubAcDB.cmdStringRun(tmpStr);
                if (dsError.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow ErrRow in dsError.Tables[0].Rows)
                    {
                        errorRow = outputDs.Tables[0].NewRow();
                        errorRow["TableName"] = tblName;
                        errorRow["AcmastId"] = ErrRow["AcmastId"];
                        outputDs.Tables[0].Rows.Add(errorRow);
                    }
                }
            }
            return outputDs;
        }
        /// <summary>
        /// Same scan as getInvalidAcMastIdList, applied to the AcHeadId column over the tables from
        /// getAcHeadTblList.
        /// </summary>
        public DataSet getInvalidAcHeadIdList()
        {
            DataSet outputDs = createDummyDataSetForInvalidID("AcHeadId");

            DataRow errorRow;
            MidSubAcDB midSubAcDB = new MidSubAcDB();
            DataSet dsAcHeadIdTblList = midSubAcDB.getAcHeadTblList();
            foreach (DataRow acheadIdTblRow in dsAcHeadIdTblList.Tables[0].Rows)
            {
                string tblName = acheadIdTblRow["tblName"].ToString();

                string tmpStr = "SELECT AcHeadId  From " + tblName + " where AcheadId IS NOT NULL AND AcHeadId NOT IN(select Acmastid from Acmast where R = 0)";
                DataSet dsError = midSubAcDB.cmdStringRun(tmpStr);
                if (dsError.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow ErrRow in dsError.Tables[0].Rows)
                    {
                        errorRow = outputDs.Tables[0].NewRow();
                        errorRow["TableName"] = tblName;
                        errorRow["AcHeadId"] = ErrRow["AcHeadId"];
                        outputDs.Tables[0].Rows.Add(errorRow);
                    }
                }
            }
            return outputDs;
        }
        /// <summary>
        /// Same scan, applied to AcSubId over the tables from getAcSubIdTblList.
        /// </summary>
        public DataSet getInvalidAcSubIdList()
        {
            DataSet outputDs = createDummyDataSetForInvalidID("AcSubId");

            DataRow errorRow;
            MidSubAcDB midSubAcDB = new MidSubAcDB();
            DataSet dsAcSubIdTblList = midSubAcDB.getAcSubIdTblList();
            foreach (DataRow acSubIdTblRow in dsAcSubIdTblList.Tables[0].Rows)
            {
                string tblName = acSubIdTblRow["tblName"].ToString();

                string tmpStr = "SELECT AcSubId  From " + tblName + " where AcSubId IS NOT NULL AND AcSubId NOT IN(select Acmastid from Acmast where R = 0)";
                DataSet dsError = midSubAcDB.cmdStringRun(tmpStr);
                if (dsError.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow ErrRow in dsError.Tables[0].Rows)
                    {
                        errorRow = outputDs.Tables[0].NewRow();
                        errorRow["TableName"] = tblName;
                        errorRow["AcSubId"] = ErrRow["AcSubId"];
                        outputDs.Tables[0].Rows.Add(errorRow);
                    }
                }
            }
            return outputDs;
        }
        /// <summary>
        /// Creates two string columns, TableName and the caller-named id column, matching the rows
        /// the Verify scans add.
        /// </summary>
        private DataSet createDummyDataSetForInvalidID(string paraIDfieldName)
        {
            DataSet outputDs = new DataSet();
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("TableName", typeof(string));
            dataTable.Columns.Add(paraIDfieldName, typeof(string));
            outputDs.Tables.Add(dataTable);
            return outputDs;
        }
        #endregion Verify subHead and subAc
       
        /// <summary>
        /// additionalCondiString is appended after a fixed AND, so it must be a complete, non-empty
        /// condition. Only sub-accounts under the given parent and location that opened before
        /// bookBegDate match; rows come ordered by Pfix, Vcno, Sfix.
        /// </summary>
        public DataSet getAcSubOpBalList(string acParentID, string strLocID, string bookBegDate, string additionalCondiString)
		{          
            string condiString = "AcSub.AcParentId ='" + sqlValue(acParentID) + "' AND AcSub.LocId ='" + sqlValue(strLocID) +
                             "' AND AcSub.AcOpenDt <'" + sqlValue(bookBegDate) + "' AND " + additionalCondiString;
            return getAcSubOpBalList(condiString, "AcSub.Pfix,AcSub.Vcno,AcSub.Sfix");
        }
        private DataSet getAcSubOpBalList(string condiString, string orderString)
        {
            MidSubAcDB midSubAcDB = new MidSubAcDB();
            return midSubAcDB.getAcSubOpBalList(condiString, orderString);
        }
        public DataSet getSubAcListByPartyMastID(string partyMastID)
		{
			MidSubAcDB midSubAcDB = new MidSubAcDB();
            return midSubAcDB.getSubAcListByPartyMastID(partyMastID);
		}
     
       
        /// <summary>
        /// Arguments reach MidSubAcDB.getAcBalList exactly as given.
        /// </summary>
        public DataSet getAcBalList(string strAcMastId, string strLocId, string strDt)
		{
			MidSubAcDB midSubAcDB = new MidSubAcDB();
			return midSubAcDB.getAcBalList(strAcMastId,strLocId,strDt);
		}
        public DataSet getCloseAccountList(string filterCondiString, string dateFilterCondistring)
		{
            MidSubAcDB midSubAcDB = new MidSubAcDB();
            return midSubAcDB.getCloseAccountList(filterCondiString, dateFilterCondistring);
		}

        public DataSet getAcsubImportAmountList(string filterCondistring)
        {
            MidSubAcDB midSubAcDB = new MidSubAcDB();
            return midSubAcDB.getAcsubImportAmountList(filterCondistring);
        }
        public DataSet getAcsubNonImportAmountList(string filterCondistring)
        {
            MidSubAcDB midSubAcDB = new MidSubAcDB();
            return midSubAcDB.getAcsubNonImportAmountList(filterCondistring);
        }

        /// <summary>
        /// Returns the director list from MidSubAcDB with one more table appended for loan lines.
        /// Each line carries the director's PartyMastId and AcmastId (as BaseAcmastId), so callers
        /// can relate the two tables.
        /// </summary>
        public DataSet getDirectorsList(string fromDt, string toDt, string locID, bool isExJl, bool isExPl, bool isExDl,
                                            string yrStartDt, string bookBeginDT)
        {
            MidSubAcDB midSubAcDB = new MidSubAcDB();
            DataSet dsdir = midSubAcDB.getDirectorsList(fromDt, toDt, locID);
            DataTable tabledir = new DataTable();
            BusinessHelper.createColumn(tabledir, "PartyMastId", "STRING");
            BusinessHelper.createColumn(tabledir, "BaseAcmastId", "STRING");
            BusinessHelper.createColumn(tabledir, "LNISSUEDT", "DATETIME");
            BusinessHelper.createColumn(tabledir, "LNACPFIX", "STRING");
            BusinessHelper.createColumn(tabledir, "LNACPARENTNAME", "STRING");
            BusinessHelper.createColumn(tabledir, "LNACPARENTNAMEK", "STRING");
            BusinessHelper.createColumn(tabledir, "LNACCOUNT", "STRING");
            BusinessHelper.createColumn(tabledir, "LNBRPFIX", "STRING");
            BusinessHelper.createColumn(tabledir, "LNSHORTAC", "STRING");
            BusinessHelper.createColumn(tabledir, "LNISSUEAMT", "DECIMAL");
            BusinessHelper.createColumn(tabledir, "LNBAL", "DECIMAL");
            BusinessHelper.createColumn(tabledir, "LNODDATE", "DATETIME");
            BusinessHelper.createColumn(tabledir, "LNOD", "DECIMAL");
            dsdir.Tables.Add(tabledir);

            Loan.LnStatus lnStatus = new Loan.LnStatus();
            foreach (DataRow dr in dsdir.Tables[0].Rows)
            {
                // Fetches only liabilities whose ledger balance is non-zero (LEDGBALANCE.BAL<>0)
                // as of toDt at locID.
                DataSet dsBal = lnStatus.getLiabilityByPartyMastID(dr["PartyMastId"].ToString(), "LEDGBALANCE.BAL<>0", toDt, locID, yrStartDt, bookBeginDT);
                foreach (DataRow drbal in dsBal.Tables[0].Rows)
                {
                    string acActID = drbal["AcActID"].ToString();
                    // Each true exclusion flag drops lines whose AcActID equals its code: isExJl
                    // drops #LJL, isExPl #LPL, isExDl #LDL. Lines with other codes are always
                    // kept.
                    if ((acActID == "#LJL") && (isExJl == true)) continue;
                    if ((acActID == "#LPL") && (isExPl == true)) continue;
                    if ((acActID == "#LDL") && (isExDl == true)) continue;

                    DataRow row = tabledir.NewRow();
                    row["PartymastId"] = dr["PartymastId"];
                    row["BaseAcmastId"] = dr["AcmastId"];
                    row["LNISSUEDT"] = drbal["LnIssueDt"];
                    row["LNACPFIX"] = drbal["AcPfix"];
                    row["LNACPARENTNAME"] = drbal["AcParentName"];
                    row["LNACPARENTNAMEK"] = drbal["AcParentnameK"];
                    row["LNACCOUNT"] = drbal["Account"];
                    row["LNBRPFIX"] = drbal["BRPFIX"];
                    row["LNSHORTAC"] = drbal["ShortAc"];
                    row["LNISSUEAMT"] = drbal["TotDispAmt"];
                    row["LNBAL"] = drbal["Bal"];
                    row["LNODDATE"] = drbal["OdDt"];
                    row["LNOD"] = drbal["TotOd"];
                    tabledir.Rows.Add(row);
                }
            }

            return dsdir;
        }
        public DataSet getStaffList(string asOnDt, string locID)
        {
            MidSubAcDB midSubAcDB = new MidSubAcDB();
            DataSet dsdir = midSubAcDB.getStaffList(asOnDt,locID);
            return dsdir;
        }
        public DataSet getShortSubAcBalStatus(string filterCondi, string date, string balCondi, string yrStartDt)
        {
            MidSubAcDB midSubAcDB = new MidSubAcDB();
            return midSubAcDB.getShortSubAcBalStatus(filterCondi, date, balCondi, yrStartDt);
        }
		public DataSet getCashAndBankBalanceList(string strDt)
		{
			MidSubAcDB midSubAcDB = new MidSubAcDB();
			return midSubAcDB.getCashAndBankBalanceList(strDt);
		}

        public DataSet getCashAndCABalanceList(string strDt)
        {
            MidSubAcDB midSubAcDB = new MidSubAcDB();
            return midSubAcDB.getCashAndCABalanceList(strDt);
        }
        public DataSet getInvestmentBalanceList(string strDt, string strGrade)
        {
            MidSubAcDB midSubAcDB = new MidSubAcDB();
            return midSubAcDB.getInvestmentBalanceList(strDt, strGrade);
        }
        public DataSet getCashInwardOutwardRegister(string strCondiString, string strFDt, string strTDt)
        {
            MidSubAcDB midSubAcDB = new MidSubAcDB();
            return midSubAcDB.getCashInwardOutwardRegister(strCondiString, strFDt, strTDt);
        }

      
        public DataSet getDepositandLoanGroupTranList(string strTDt)
		{
			MidSubAcDB midSubAcDB = new MidSubAcDB();
            return midSubAcDB.getDepositandLoanGroupTranList(strTDt);
		}
    #endregion

    #region getWiseList

        public DataSet getRefererWiseMastStatusByCondi(string condiString, string strBalCondiString, string strToDt, string orderString, string yrStartDt)
        {
            MidSubAcDB midSubAcDB = new MidSubAcDB();
            return midSubAcDB.getRefererWiseMastStatusByCondi(condiString, strBalCondiString, strToDt, orderString, yrStartDt);
        }
        public DataSet getCommonddQueryByCondi(string condiString, string balCondition, string dtCondiString, string orderString,string addCatergory)
        {
            MidSubAcDB midSubAcDB = new MidSubAcDB();
            return midSubAcDB.getCommonddQueryByCondi(condiString, balCondition, dtCondiString, orderString, addCatergory);
        }
        public DataSet getSubAcListWithConAcRef(string filterString, string dt, string yrStartDt)
        {
            MidSubAcDB midSubAcDB = new MidSubAcDB();
            return midSubAcDB.getSubAcListWithConAcRef(filterString, dt, yrStartDt);
        }
        public DataSet getSubAcListWithGroupInsuDetail(string filterString, string dt, string yrStartDt)
        {
            MidSubAcDB midSubAcDB = new MidSubAcDB();
            return midSubAcDB.getSubAcListWithGroupInsuDetail(filterString, dt, yrStartDt);
        }

    
        public DataSet getPAlistbyCondi(string strCondi, string strDtCondiString)
		{
			MidSubAcDB midSubAcDB = new MidSubAcDB();
            return midSubAcDB.getPAlistbyCondi(strCondi, strDtCondiString);
		}
        #endregion

        /// <summary>
        /// showBal and sarveno pass straight through to MidSubAcDB.getSubAcSearchList.
        /// </summary>
        public DataSet getSubAcSearchList(string filtercondiString, bool showBal, string date, string yrStartDt,string sarveno)
        {
            MidSubAcDB midSubAcDB = new MidSubAcDB();
            return midSubAcDB.getSubAcSearchList(filtercondiString, showBal, date, yrStartDt,sarveno);
        }
        public DataSet getSubAcNomineeDetailsPendingList(string filterstring)
        {
            MidSubAcDB midSubAcDB = new MidSubAcDB();
            return midSubAcDB.getSubAcNomineeDetailsPendingList(filterstring);
        }
		/// <summary>
		/// Creates and saves a new sub-account under newAcParentID for sourceRow's party, copying
		/// location, section, party and tax fields, with AcOpenDt set to newdt. Returns insert's
		/// result. On success, newAcmastID gets the new AcmastId and sourceRow's NEWACNO gets its
		/// AccountK, so sourceRow must have that column; on failure newAcmastID is null.
		/// </summary>
		public bool createNewOtherSubAcMaster(DataRow sourceRow,string newAcParentID, string newdt,decimal newamount,ErrorData errorData,ref string newAcmastID)
		{
			SubAccountDS subAccountDS = new SubAccountDS();
			// Clear, SetPrimaryId and CreateBlank run before any row is read, because the code
			// below expects AcMast row 0 to exist.
			subAccountDS.Clear();
			BusinessHelper.SetPrimaryId(subAccountDS);
			BusinessHelper.CreateBlank(subAccountDS, "Acmast", BusinessHelper.getTranNumber());

			DataRow acMastRow = subAccountDS.Tables["AcMast"].Rows[0];

            acMastRow["LocId"] = sourceRow["LocId"];
			acMastRow["AcOpenDt"] = newdt;
			acMastRow["SecId"] = sourceRow["SecId"];
			acMastRow["PartyMastId"] = sourceRow["PartyMastId"];
            BusinessRules.MenuMast menuMast = new BusinessRules.MenuMast();
            acMastRow["mid"] = menuMast.getMenuItemIdByFormID("MidUI.PartySubAcDetail");
			acMastRow["AcParentId"] = newAcParentID;
			acMastRow["EccNo"] = sourceRow["EccNo"];
			acMastRow["Contactperson"] = sourceRow["Contactperson"];
			acMastRow["TaxNo"] = sourceRow["TaxNo"];
			acMastRow["TinNo"] = sourceRow["TinNo"];
			acMastRow["CstNo"] = sourceRow["CstNo"];
      acMastRow["ucid"] = "#S";
			acMastRow["uc"] =  "SYS";
			acMastRow["QuickAdd"] = sourceRow["QuickAdd"];


			// QuickAdd must parse as an integer. 1 copies Name; 2 copies Name and also fetches
			// NameK for the source AcmastId; any other value leaves Name and NameK as CreateBlank
			// set them.
			switch (int.Parse(sourceRow["QuickAdd"].ToString()))
			{
				case 1 : 
					acMastRow["Name"] = sourceRow["Name"];
					break;
				case 2 : 
					acMastRow["Name"] = sourceRow["Name"];
					SubAccount subAccount = new SubAccount();  
					((DataSet)subAccountDS).Tables["AcmastK"].Rows[0]["NameK"] = subAccount.getNameK(sourceRow["AcmastId"].ToString());
					break;
			}

			// AcExtra links the new account back to its source: AcSubParentId is the source's
			// parent and AcSubBaseId is the source's AcmastId. The collector columns are copied,
			// and setData clears both if CollectorSubId is empty.
			DataRow acSubRow = subAccountDS.Tables["AcExtra"].Rows[0];
			acSubRow["CollectorAcId"] = sourceRow["CollectorAcId"];
			acSubRow["CollectorSubId"] = sourceRow["CollectorSubId"];
            acSubRow["AcSubParentId"] = sourceRow["AcParentID"];
            acSubRow["AcSubBaseId"] = sourceRow["AcmastId"];

			// insert runs setData and validate, so Type, NomastId, noEntryType and the parent
			// flags are derived there and failures land in errorData.
			bool status = insert(subAccountDS,errorData);

            if (status)
            {
                newAcmastID = ((DataSet)subAccountDS).Tables["Acmast"].Rows[0]["AcmastId"].ToString();
                sourceRow["NEWACNO"] = ((DataSet)subAccountDS).Tables["Acmast"].Rows[0]["AccountK"];
            }
            else
                newAcmastID = null;

			return status;
		}
        
        /// <summary>
        /// Returns a DataSet containing the Records of a customer's minor accounts which are linked to his/her account
        /// </summary>
        /// <param name="partyMastID">customer's Id</param>
        /// <param name="toDate">EndDate till which the Balance is required.</param>
        /// <returns>MinorLinked Ac List and balance</returns>
		public DataSet getMinorLinkedPartyAcBalList(string partyMastID,string toDate,string yrStartDt)
        {
            return getMinorLinkedPartyAcBalList(partyMastID, toDate, yrStartDt, false);
        }
        /// <summary>
        /// Filters on GnPartyMastId. Unless isWithclosedAc is true, only rows with
        /// acsuball.isclosed = 0 are returned. toDate passes through Common.Utility.CleanDate
        /// first.
        /// </summary>
        public DataSet getMinorLinkedPartyAcBalList(string partyMastID,string toDate,string yrStartDt, bool isWithclosedAc)
        {
            MidSubAcDB midSubAcDB = new MidSubAcDB();
            string condiString = "GnPartyMastId ='" + sqlValue(partyMastID) + "'";
            if (!isWithclosedAc)
                condiString += " AND acsuball.isclosed = 0";

            return midSubAcDB.getMinorLinkedPartyAcBalList(condiString, Common.Utility.CleanDate(toDate), yrStartDt);
        	
        }

        /// <summary>
        /// All four arguments are forwarded unchanged to MidSubAcDB.getPartyWiseLedgeBalance.
        /// </summary>
        public DataSet getPartyWiseLedgeBalance(string strMastCondi, string tdt, decimal ctrLimitAmount, int issummerised)
        {
            MidSubAcDB midSubAcDB = new MidSubAcDB();
            return midSubAcDB.getPartyWiseLedgeBalance(strMastCondi, tdt, ctrLimitAmount, issummerised);
        }		
    }
}
