/*
 * Builds the in-memory DataSets behind a set of periodic statements: an account-group progress
 * report, member and borrower counts by social category, KCC and loan figures, NPA classification
 * with provisioning, share-capital movements, loan demand and collection, overdue loan status, and
 * deposit deployment. Each public method fetches raw rows through BusinessRules.Account, MISCRepDB
 * or the Loan classes, builds an output DataTable with fixed columns, and fills it mostly through
 * DataTable.Compute aggregates driven by filter strings. Private helpers fill one output row at a
 * time. Most amounts are divided by a local units value of 1000 before they are stored. The class
 * keeps no fields, and each call creates its own data-access objects.
 */
using System;
using System.Data;
using Mid.DAL;
using Common;
namespace Mid
{
	#region Class SubReportTemplates
	/// <summary>
	/// Has no instance state of its own; the only shared values read are the static
	/// Settings.companyInfo and Settings.locationInfo, so two calls interact only through the data
	/// those settings and the data layer return.
	/// </summary>
	public class MISCReports
	{
		#region Reports Progress
		/// <summary>
		/// For each account group in a fixed list, copies that group's ledger heads into one output
		/// row each, with opening, credit, debit and a computed closing balance plus Dr/Cr status.
		/// Share-capital heads also get sub-account counts. The finished table is then passed to
		/// Loan.LnStatus for its loan-specific fill.
		/// </summary>
		public DataSet progressReport(string fromDate, string toDate,string strLocID, string strSecID, string condiString,string orderSting, string yrStartDt, string bookBeginDT)
		{				
			BusinessRules.Account myAcc = new BusinessRules.Account();
			
			// aDT is a local driver list, not part of the result: its PrintOrder becomes
			// GroupOrder on every output row, so the order rows are added here sets how the groups
			// sort.
			DataSet myMainDS = new DataSet();
			DataTable aDT = new DataTable();
			aDT.Columns.Add("AcParentId", typeof(System.String));
			aDT.Columns.Add("PrintOrder", typeof(System.Int16));
			myMainDS.Tables.Add(aDT);
			
			DataRowCollection rows = aDT.Rows;			
			rows.Add(new object[] {"#ACMASSHARECAPITAL", 0});
			rows.Add(new object[] {"#ACMASDEPOSITLIABILITIES", 1});
			// When the configured customer id is "269", the list has three groups and the loans
			// group takes order 2; otherwise branch divisions take order 2, loans move to 3 and
			// interest income is added at 4.
			if(Settings.companyInfo.aiscustomerID == "269")
			{
				rows.Add(new object[] {"#ACMASLOANSASSET", 2});
			}
			else
			{
				rows.Add(new object[] {"#ACMASBRANCHDIVISONS", 2});
				rows.Add(new object[] {"#ACMASLOANSASSET", 3});
				rows.Add(new object[] {"#ACMASINTINCOME", 4});
			}
			DataSet ds = null;
			DataSet myProgRepDS = new DataSet();
			// Output shape; OpNo, CrNo, DrNo and ClNo are filled only for share-capital rows, so
			// for other groups they stay DBNull.
			DataTable t = new DataTable();
			t.Columns.Add("GroupOrder", typeof(System.Int16));
			t.Columns.Add("AcParentID", typeof(System.String));
			t.Columns.Add("AcHead", typeof(System.String));
			t.Columns.Add("AcHeadK", typeof(System.String));
			t.Columns.Add("AcMastId", typeof(System.String));
			t.Columns.Add("Account", typeof(System.String));
			t.Columns.Add("AccountK", typeof(System.String));
			t.Columns.Add("PrintOrder", typeof(System.String));
			t.Columns.Add("OpBal", typeof(System.Decimal));
			t.Columns.Add("OpNo", typeof(System.Int16));
			t.Columns.Add("OpStatus", typeof(System.String));
			t.Columns.Add("Cr", typeof(System.Decimal));
			t.Columns.Add("CrNo", typeof(System.Int16));
			t.Columns.Add("Dr", typeof(System.Decimal));
			t.Columns.Add("DrNo", typeof(System.Int16));
			t.Columns.Add("CLBal", typeof(System.Decimal));			
			// The column was added as "CLBal", and DataColumnCollection falls back to a
			// case-insensitive lookup, so "ClBal" finds it. Example: OpBal 500, Cr 200 and Dr 800
			// give ClBal -100.
			t.Columns["ClBal"].Expression = "OPBAL + CR - DR";
			t.Columns.Add("ClNo", typeof(System.Int16));
			t.Columns.Add("ClStatus", typeof(System.String));
			t.Columns.Add("OD", typeof(System.Decimal));
			t.Columns.Add("TotIntDue", typeof(System.Decimal));
			myProgRepDS.Tables.Add(t);
			// Created once and reused for every share-capital row inside the loop below.
			BusinessRules.SubAccount mysubAcc = new BusinessRules.SubAccount();
			foreach (DataRow collrow in aDT.Rows)
			{				
				string strAcParentId=collrow["AcParentId"].ToString();
				// ds is replaced on each pass with the ledger heads under the current group for
				// the same date range, location and section.
				ds = myAcc.getRandDOpCl(fromDate,toDate,strLocID, strSecID, strAcParentId);
				foreach (DataRow ledgerRow in ds.Tables[0].Rows)
				{
					// For customer "269", only the share-capital group is filtered: heads whose
					// AcActid is not one of the two class codes are skipped and get no row. Every
					// head of every other group passes through.
					if(Settings.companyInfo.aiscustomerID == "269")
					{
						if(strAcParentId == "#ACMASSHARECAPITAL")
						{
							if(ledgerRow["AcActid"].ToString() != "#ACLASSSHARE" && ledgerRow["AcACtId"].ToString() != "#CCLASSSHARE")
							{
								continue;		
							}
						}
						
						
					}

					// Built from two sources: the group fields come from the driver row collrow,
					// and the per-head figures come from ledgerRow.
					DataRow dr = myProgRepDS.Tables[0].NewRow();
					dr["GroupOrder"] = collrow["PrintOrder"];
					dr["AcParentID"] = collrow["AcParentID"];
					dr["AcHead"] = ledgerRow["AcHead"];
					dr["AcHeadK"] = ledgerRow["AcHeadK"];
					dr["AcMastId"] = ledgerRow["AcMastId"];
					dr["Account"] = ledgerRow["Account"];
					dr["AccountK"] = ledgerRow["AccountK"];
					// PrintOrder here takes the ledger's Pname column, not the group's numeric
					// PrintOrder, which already went into GroupOrder.
					dr["PrintOrder"] = ledgerRow["Pname"];
					dr["OpBal"] = ledgerRow["OpBal"];
					dr["Cr"] = ledgerRow["Cr"];
					dr["Dr"] = ledgerRow["Dr"];
					// OD and TotIntDue start at zero for every head; the DataSet is later handed
					// to fillLnAcHeadWiseProgressRepStatus as a whole.
					dr["OD"] = 0;
					dr["TotIntDue"] = 0;
					// The row is added to the table first, and the statuses below are then read
					// from the values the row holds in the table, including the CLBAL expression
					// result.
					myProgRepDS.Tables[0].Rows.Add(dr);
					dr.BeginEdit();
					// Negative balances are marked "Dr" and zero or positive ones "Cr"; with the
					// ClBal example above, the -100 closing gives CLSTATUS "Dr".
					if(decimal.Parse(dr["OPBAL"].ToString()) < 0)
					{
						dr["OPSTATUS"] = "Dr";
					}
					else
					{
						dr["OPSTATUS"] = "Cr";
					}
					if(decimal.Parse(dr["CLBAL"].ToString()) < 0)
					{
						dr["CLSTATUS"] = "Dr";
					}
					else
					{
						dr["CLSTATUS"] = "Cr";
					}
					// Only share-capital heads get member counts, taken from their sub-accounts
					// over the same period.
					if(strAcParentId == "#ACMASSHARECAPITAL")
					{
						// The head id is wrapped in single quotes because the call takes a quoted
						// id list. Its year-start argument is Settings.locationInfo.yearStartDt,
						// not this method's yrStartDt parameter.
						DataSet mysubAcDRCR = mysubAcc.getSubAcRandDWithOpBalnew("ACSUB","'" + ledgerRow["AcmastId"] + "'",fromDate,toDate,strLocID,strSecID,null,Settings.locationInfo.yearStartDt);
						// A DBNull from Compute becomes 0. Example: sub-accounts A (op 100, cl
						// 100), B (op 0, cr 50, cl 50) and C (op 200, cl 0) give OpNo 2, CrNo 1
						// (B), DrNo 1 (C) and ClNo 2 (A and B).
						object obj = mysubAcDRCR.Tables[0].Compute("COUNT(OPBAL)", "OPBAL <> 0");
						dr["OpNo"] = obj == System.DBNull.Value ? 0 : int.Parse(obj.ToString());
						obj = mysubAcDRCR.Tables[0].Compute("COUNT(CR)", "OPBAL = 0 AND CR <> 0");
						dr["CRNo"] = obj == System.DBNull.Value ? 0 : int.Parse(obj.ToString());
						// DRNo counts accounts that opened with a balance and closed at zero, not
						// accounts with any debit.
						obj = mysubAcDRCR.Tables[0].Compute("COUNT(DR)", "OPBAL <> 0 AND CLBAL = 0");
						dr["DRNo"] = obj == System.DBNull.Value ? 0 : int.Parse(obj.ToString());
						obj = mysubAcDRCR.Tables[0].Compute("COUNT(CLBAL)", "CLBAL <> 0");
						dr["CLNo"] = obj == System.DBNull.Value ? 0 : int.Parse(obj.ToString());
					}
					dr.EndEdit();
				}
			}
			Loan.LnStatus ln = new Loan.LnStatus();
			// Runs after every group row exists, so it sees the complete table; the date range
			// passed on runs from the book-begin and year-start dates up to toDate.
			ln.fillLnAcHeadWiseProgressRepStatus(myProgRepDS,toDate,strLocID,yrStartDt,bookBeginDT,true);
			return myProgRepDS;
		}
		/// <summary>
		/// Returns the data layer's rows with an added TOTNO column: for each head that has
		/// sub-accounts and a non-zero total balance, the number of its sub-accounts with a
		/// non-zero balance as of toDate.
		/// </summary>
		public DataSet progressReport1(string toDate,string strLocID,string yrStartDt)
		{
			// Normalised once, so both the data-layer query and the Dt condition below use the
			// same form of the date.
			toDate = Common.Utility.CleanDate(toDate);
			MISCRepDB objMISCRepDB = new MISCRepDB();
			DataSet ds = objMISCRepDB.getProgressRep1(toDate,strLocID,yrStartDt);
			// Declared decimal although it holds a count, because the count below is parsed with
			// decimal.Parse.
			ds.Tables[0].Columns.Add("TOTNO",typeof(decimal));
			string strCondi;
			decimal totbal=0;
			BusinessRules.Account myAcc = new BusinessRules.Account();
			
			DataSet myProgRepDS;
			foreach(DataRow dr in ds.Tables[0].Rows)
			{
				totbal = decimal.Parse(dr["totbal"].ToString());
				// Heads without sub-accounts get 0 without any further query.
				if( int.Parse(dr["HasSubac"].ToString()) == 0) 
				{
					dr["TOTNO"] = 0;
				}
				else
				{
					// A zero total balance short-cuts to 0 and saves one ledger query per head.
					if(totbal == 0)
					{
						dr["TOTNO"] = 0;
					}
					else
					{
						// Values are spliced into the condition text, so each one passes through
						// escapeSqlLiteral so that an embedded apostrophe stays inside its
						// literal.
						strCondi = "AcSubSum.Acmastid ='" + escapeSqlLiteral(dr["Acmastid"].ToString()) + "' AND Dt <='" + escapeSqlLiteral(toDate) + "'"; 
						// The "#ALL" location id means no location clause at all, so balances from
						// every location are counted.
						if (strLocID != "#ALL") strCondi = strCondi + " AND AcSubSum.LocId ='" + escapeSqlLiteral(strLocID) + "'";
						myProgRepDS = myAcc.getAcLedgerbalance(strCondi,null);
						// Counts the ledger-balance rows whose BAL is non-zero; a DBNull result is
						// stored as 0.
						object obj = myProgRepDS.Tables[0].Compute("COUNT(BAL)", "BAL <> 0");
						dr["TOTNO"] = obj == System.DBNull.Value ? 0 : decimal.Parse(obj.ToString());
					}
				}
			}
			return ds;
		}

		/// <summary>
		/// Doubles every single quote so the value stays one string literal: a'b becomes a''b. Null
		/// comes back as null, and a string with no quotes comes back unchanged.
		/// </summary>
		private static string escapeSqlLiteral(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		
		#endregion
		#region Annexure 1
		/// <summary>
		/// Builds nine rows of member and borrower counts, each split into category columns by
		/// setAnnexure1Row. Rows 1 to 5 count share sub-accounts, rows 6 to 8 count loan
		/// sub-accounts of those members, and row 9 counts defaulters once loan status has been
		/// filled.
		/// </summary>
		public DataSet getAnnexure1(string toDate,string strLocID,string condiString,string strActiveLocID,string yrStartDt,string bookBeginDT)
		{
			BusinessRules.Account myAcc = new BusinessRules.Account();
			// Fetches every account with act id "#ACLASSSHARE"; their ids become the share filter
			// used twice below.
			DataSet ACLASSSHAREDS = myAcc.getByActId("#ACLASSSHARE");				
			//get the sub Ac Ledgerbalance Where Status Filter Available
			string strFilter = null;
			// Joins the ids into a quoted, comma-separated list such as 'A1','A2'. If no row comes
			// back, strFilter stays null and is passed on as null.
			foreach(DataRow aSubAcRow in ACLASSSHAREDS.Tables[0].Rows)
			{				
				if(strFilter  == null)
				{
					strFilter =  "'" + aSubAcRow["AcMastId"] + "'";
				}
				else
				{
					strFilter = strFilter + ",'" + aSubAcRow["AcmastId"] + "'";
				}
			}
			MISCRepDB objMISCRepDB = new MISCRepDB();
			// Sub-account status from year start to toDate over the share view, narrowed by the
			// caller's condiString; this DataSet feeds rows 1 to 5.
			DataSet SubAcShareLedgerbalanceDs = objMISCRepDB.getSubAcPeriodStatus(strFilter,yrStartDt,toDate,strLocID,null,condiString,"SHAREVIEWALL",yrStartDt);
			//create the OutPut structure first
			DataSet myOutPutDS = new DataSet();
			// ID holds row keys "#1" to "#9" and SlNo the printed number; the seven category
			// columns are Int16 counts.
			DataTable myOutPutTable = new DataTable();
			myOutPutTable.Columns.Add("ID", typeof(System.String));//Row Name
			myOutPutTable.Columns.Add("Slno", typeof(System.Int16));
			myOutPutTable.Columns.Add("Particulars", typeof(System.String));
			myOutPutTable.Columns.Add("ParticularsK", typeof(System.String));
			myOutPutTable.Columns.Add("SFMF", typeof(System.Int16));
			myOutPutTable.Columns.Add("Others", typeof(System.Int16));
			myOutPutTable.Columns.Add("SCST", typeof(System.Int16));
			myOutPutTable.Columns.Add("Minority", typeof(System.Int16));
			myOutPutTable.Columns.Add("women", typeof(System.Int16));
			myOutPutTable.Columns.Add("SLT", typeof(System.Int16));
			myOutPutTable.Columns.Add("SHG", typeof(System.Int16));
			// 1st Row Details
			DataRow nextRow = myOutPutTable.NewRow();
			// Row 1 has no extra filter, so it counts every sub-account in the share data within
			// each category.
			setAnnexure1Row(nextRow,SubAcShareLedgerbalanceDs,"#1","Acmastid",1,"No.of agricultural families","PÀÈ¶ PÀÄlÄA§UÀ¼À ¸ÀASÉå",null);
			myOutPutTable.Rows.Add(nextRow);
			// 2nd Row Details
			nextRow = myOutPutTable.NewRow();
			// Rows 2 to 5 split members by balance movement: opening non-zero for existing
			// members, opening zero with credit for new admissions, closing zero for those who
			// left, and closing non-zero for the month-end total.
			setAnnexure1Row(nextRow,SubAcShareLedgerbalanceDs,"#2","Acmastid",2,"No.of Members at the beginnning of the year","ªÀµÀðzÀ ¥ÁægÀA¨sÀzÀ°è ¸ÀzÀ¸ÀågÀÄUÀ¼À ¸ÀASÉå", "OPBAL <> 0");
			myOutPutTable.Rows.Add(nextRow);
			// 3rd Row Details
			nextRow = myOutPutTable.NewRow();
			setAnnexure1Row(nextRow,SubAcShareLedgerbalanceDs,"#3","Acmastid",3,"No.of Members admitted during the year upto the end of the month under report","ªÀµÀðzÀ CªÀ¢üAiÀÄ°è ªÀgÀ¢AiÀÄ wAUÀ½£À CAvÀåzÀªÀgÉUÉ ¥ÀæªÉÃ±À¥ÀqÉzÀ ¸ÀzÀ¸ÀågÀÄUÀ¼À ¸ÀASÉå", "OPBAL = 0 AND CR <>0");
			myOutPutTable.Rows.Add(nextRow);
			// 4th Row Details
			nextRow = myOutPutTable.NewRow();
			setAnnexure1Row(nextRow,SubAcShareLedgerbalanceDs,"#4","Acmastid",4,"No.of Members ceased during the year upto the end of the month under report","ªÀµÀðzÀ CªÀ¢üAiÀÄ°è ªÀgÀ¢AiÀÄ wAUÀ½£À CAvÀåzÀªÀgÉUÉ ¸ÀzÀ¸ÀåvÀé ¤AvÀÄºÉÆÃzÀ ¸ÀzÀ¸ÀågÀÄUÀ¼À ¸ÀASÉå", "CLBAL = 0");
			myOutPutTable.Rows.Add(nextRow);
			// 5th Row Details
			nextRow = myOutPutTable.NewRow();
			setAnnexure1Row(nextRow,SubAcShareLedgerbalanceDs,"#5","Acmastid",5,"Total No.of Members at the end of the month under report","ªÀgÀ¢AiÀÄ wAUÀ½£À CAvÀåzÀ°è MlÄÖ ¸ÀzÀ¸ÀågÀÄUÀ¼À ¸ÀASÉå", "CLBAL <> 0");
			myOutPutTable.Rows.Add(nextRow);
			// Get the Details of Borrowers
			DataSet ACLOANDS = myAcc.getByAcSuperID("#ACMASLOANSASSET");				
			//get the sub Ac Ledgerbalance Where Status Filter Available
			string strLoanFilter = null;
			// Same list-building as for shares, but over all heads under "#ACMASLOANSASSET"; a
			// null result is left as it is.
			foreach(DataRow aSubAcRow in ACLOANDS.Tables[0].Rows)
			{				
				if(strLoanFilter  == null)
				{
					strLoanFilter =  "'" + aSubAcRow["AcMastId"] + "'";
				}
				else
				{
					strLoanFilter = strLoanFilter + ",'" + aSubAcRow["AcmastId"] + "'";
				}
			}
			// SubAcShareLedgerbalanceDs is reused to hold loan sub-accounts. The MemHdID IN clause
			// reuses the share id list, so only loans whose member head is one of the share
			// accounts are counted.
			SubAcShareLedgerbalanceDs = objMISCRepDB.getSubAcPeriodStatus(strLoanFilter,yrStartDt,toDate,strLocID,null,"LoanViewAll.MemHdID IN(" + strFilter  + ")","LOANVIEWALL",yrStartDt);
			// 6th Row Details
			nextRow = myOutPutTable.NewRow();
			// Rows 6 and 8 both count loans with a non-zero closing balance, and row 7 counts
			// those with a non-zero opening balance.
			setAnnexure1Row(nextRow,SubAcShareLedgerbalanceDs,"#6","Acmastid",6,"Total No.of Borrowing Members","¸Á®UÁgÀgÁVgÀÄªÀ MlÄÖ ¸ÀzÀ¸ÀågÀÄUÀ¼À ¸ÀASÉå", "CLBAL <>0"); 
			myOutPutTable.Rows.Add(nextRow);
			// 7th Row Details
			nextRow = myOutPutTable.NewRow();
			setAnnexure1Row(nextRow,SubAcShareLedgerbalanceDs,"#7","Acmastid",7,"Total No.of Borrowing Members at the begining of the year","¸Á®¥ÀqÉzÀ MlÄÖ ¸ÀzÀ¸ÀågÀÄUÀ¼À ¸ÀASÉå ªÀµÀðzÀ ¥ÁægÀA¨sÀzÀ°è EgÀÄªÀAvÉ", "OPBAL <> 0"); 
			myOutPutTable.Rows.Add(nextRow);
			// 8th Row Details
			nextRow = myOutPutTable.NewRow();
			setAnnexure1Row(nextRow,SubAcShareLedgerbalanceDs,"#8","Acmastid",8,"Total No.of Borrowing Members at the end of the month","ªÀgÀ¢AiÀÄ wAUÀ½£À PÉÆ£ÉAiÀÄ°ègÀÄªÀAvÉ ¸Á®¥ÀqÉzÀ MlÄÖ ¸ÀzÀ¸ÀågÀÄUÀ¼À ¸ÀASÉå", "CLBAL <> 0");
			myOutPutTable.Rows.Add(nextRow);
			// 9th Row Details
			
			Loan.LnStatusConfig mylnStatusConfig = new Loan.LnStatusConfig();
			// Loan status is filled without interest processing and only up to toDate.
			mylnStatusConfig.processInterest = false;
			mylnStatusConfig.lnStatusUpToDate = toDate;
			Loan.LnStatus mylst = new Loan.LnStatus();
			// Runs on the loan DataSet after rows 6 to 8 have read it, so those rows use its
			// earlier content.
			mylst.fillLoanStatus(SubAcShareLedgerbalanceDs,mylnStatusConfig,strActiveLocID,bookBeginDT);

			nextRow = myOutPutTable.NewRow();
			// Placed after fillLoanStatus because its filter reads TOTOD, which no earlier row
			// uses.
			setAnnexure1Row(nextRow,SubAcShareLedgerbalanceDs,"#9","Acmastid",9,"Total No.of Defaulters","MlÄÖ ¨ÁQzÁgÀgÀ ¸ÀASÉå", "TOTOD <>0");
			myOutPutTable.Rows.Add(nextRow);
			// End of ROW DETAILS
			
			myOutPutDS.Tables.Add(myOutPutTable);
			return myOutPutDS;

		}

		/// <summary>
		/// Writes the label fields, then six category counts, each a COUNT of computeFieldName over
		/// sourceDs's first table under that category's filter ANDed with extrafilterString; SLT is
		/// always 0.
		/// </summary>
		private void setAnnexure1Row(DataRow outputRow, DataSet sourceDs,string id,string computeFieldName,int slno,string particulars,string particularsK,string extrafilterString)
		{
			outputRow["Id"] = id;
			outputRow["SlNo"] = slno;
			outputRow["Particulars"] = particulars;
			outputRow["ParticularsK"] = particularsK;
			object objCount;
			// extrafilterString is appended with " AND " only when it is not null, so a null extra
			// filter counts the whole category.
			string strFilterCondiString="Categoryid IN('#SF','#MF')" + (extrafilterString==null?string.Empty:" AND " + extrafilterString);
			objCount = sourceDs.Tables[0].Compute("COUNT(" + computeFieldName + ")", strFilterCondiString);
			outputRow["SFMF"] = objCount == System.DBNull.Value ? 0 : int.Parse(objCount.ToString());
			//others
			strFilterCondiString="(Categoryid IS NULL OR Categoryid NOT IN('#SF','#MF'))" + (extrafilterString==null?string.Empty:" AND " + extrafilterString);
			objCount = sourceDs.Tables[0].Compute("COUNT(" + computeFieldName + ")", strFilterCondiString);
			outputRow["Others"] = objCount == System.DBNull.Value ? 0 : int.Parse(objCount.ToString());
			//SC-ST
			strFilterCondiString="Casteid IN('#SC','#ST')" + (extrafilterString==null?string.Empty:" AND " + extrafilterString);
			objCount = sourceDs.Tables[0].Compute("COUNT(" + computeFieldName + ")", strFilterCondiString);
			outputRow["SCST"] = objCount == System.DBNull.Value ? 0 : int.Parse(objCount.ToString());
			//Minority
			strFilterCondiString="AllActId = '#MINORITY'" + (extrafilterString==null?string.Empty:" AND " + extrafilterString);
			objCount = sourceDs.Tables[0].Compute("COUNT(" + computeFieldName + ")", strFilterCondiString);
			outputRow["Minority"] = objCount == System.DBNull.Value ? 0 : int.Parse(objCount.ToString());
			//women
			strFilterCondiString="SEX = 'F'" + (extrafilterString==null?string.Empty:" AND " + extrafilterString);
			objCount = sourceDs.Tables[0].Compute("COUNT(" + computeFieldName + ")", strFilterCondiString);
			outputRow["women"] = objCount == System.DBNull.Value ? 0 : int.Parse(objCount.ToString());
			
			//SLT
			outputRow["SLT"] = 0;
			//SHG
			strFilterCondiString="OrgTypeId = '#SHG'" + (extrafilterString==null?string.Empty:" AND " + extrafilterString);
			objCount = sourceDs.Tables[0].Compute("COUNT(" + computeFieldName + ")", strFilterCondiString);
			outputRow["SHG"] = objCount == System.DBNull.Value ? 0 : int.Parse(objCount.ToString());
			
		}
		#endregion
		#region Annexure 2
		/// <summary>
		/// Produces forty-one rows of KCC and loan figures. Headers are zero, detail rows are split
		/// by category from fetched DataSets, and total rows sum earlier detail rows of the same
		/// output table by CALCID.
		/// </summary>
		public DataSet getAnnexure2(string filterString,string todate,string yrStartDt)
		{
			MISCRepDB myMiscDB=new MISCRepDB();
			// Derives the period boundaries from todate: the first day of its month, the day
			// before that as the end of the previous month, and the day before yrStartDt as the
			// end of the previous year.
			DateTime monthstartdt=Common.Utility.getMonthStartDt(DateTime.Parse(todate));
			string monthstardate=Common.Utility.CleanDate(monthstartdt.ToString());

			// Example: for a todate on the 15th of a month, monthstardate is the 1st of that month
			// and MonthyrendFilterdate the last day of the month before.
			DateTime MonthYrEndDate=monthstartdt.AddDays(-1);
			string MonthyrendFilterdate=Common.Utility.CleanDate(MonthYrEndDate.ToString());

			string yrstardt=yrStartDt;
			DateTime yrendby=DateTime.Parse(yrstardt);
			yrendby=yrendby.AddDays(-1);
			
			string yrendFilterdate=Common.Utility.CleanDate(yrendby.ToString());

			// Loans with a non-zero balance as of the day before the year started; these feed row
			// #3.
			DataSet DmdOdratesDs=myMiscDB.getLoanBalList(filterString,"LEDGBALANCE.BAL<>0",yrendFilterdate,null,yrStartDt);

			// Loans sanctioned from year start to the end of the previous month, and loans
			// sanctioned this month, both with balances taken at todate; these feed rows #4 and
			// #5.
			DataSet DmdCurmonthratesDs=myMiscDB.getLoanBalList(filterString + " AND LoanViewAll.SancDt >= '" + yrstardt + "' AND LoanViewAll.SancDt <= '"  + MonthyrendFilterdate + "'","LEDGBALANCE.BAL<>0",todate,null,yrStartDt);
			DataSet DmdCurmonthratesDs2=myMiscDB.getLoanBalList(filterString +  " AND LoanViewAll.SancDt >= '" + monthstardate + "' AND LoanViewAll.SancDt <= '" + todate + "'","LEDGBALANCE.BAL<>0",todate,null,yrStartDt);
			// All loans with a non-zero balance at todate; this feeds row #41.
			DataSet DmdTotmonthratesDs=myMiscDB.getLoanBalList(filterString,"LEDGBALANCE.BAL<>0",todate,null,yrStartDt);

			// Credit limits with effect dates before the current month and within it, feeding rows
			// #11 to #14 and #16 to #19.
			DataSet PresentRatesDS=myMiscDB.getLoanCreditLimitSanctionList(filterString +  " AND LimitCCLDetAll.EffectDt >='" + yrstardt + "' AND LimitCCLDetAll.EffectDt <='" + MonthyrendFilterdate + "'",null);
			DataSet PresentRatesDS2=myMiscDB.getLoanCreditLimitSanctionList(filterString +  " AND LimitCCLDetAll.EffectDt >='" + monthstardate + "' AND LimitCCLDetAll.EffectDt <='" + todate + "'",null);
			
			// Loan issue vouchers dated before the current month and within it, feeding rows #27
			// to #30 and #32 to #35.
			DataSet targetRatesDS=myMiscDB.getLoanIssueList(filterString," VoLoanDetPr.VoDt >='" + yrstardt + "' AND VoLoanDetPr.VoDt <='" + MonthyrendFilterdate + "'",null);
			DataSet targetRatesDS2=myMiscDB.getLoanIssueList(filterString," VoLoanDetPr.VoDt >='" + monthstardate + "' AND VoLoanDetPr.VoDt <='" + todate + "'",null);

			//create the OutPutTable
			DataSet myOutPutDS = new DataSet();
			// CALCID is the key that the total rows filter on, so every CALCID must be unique
			// within the table.
			DataTable myOutPutTable = new DataTable();
			myOutPutTable.Columns.Add("CALCID", typeof(System.String));//Row Name
			myOutPutTable.Columns.Add("slno", typeof(System.String));
			myOutPutTable.Columns.Add("Particulars", typeof(System.String));
			myOutPutTable.Columns.Add("ParticularsK", typeof(System.String));
			myOutPutTable.Columns.Add("Remark", typeof(System.String));
			myOutPutTable.Columns.Add("SFMFNO", typeof(System.Int32));
			myOutPutTable.Columns.Add("SFMFAMT", typeof(System.Decimal));
			myOutPutTable.Columns.Add("OTHERSNO", typeof(System.Int32));
			myOutPutTable.Columns.Add("OTHERSAMT", typeof(System.Decimal));
			myOutPutTable.Columns.Add("SCSTNO", typeof(System.Int32));
			myOutPutTable.Columns.Add("SCSTAMT", typeof(System.Decimal));
			myOutPutTable.Columns.Add("MINORITIESNO", typeof(System.Int32));
			myOutPutTable.Columns.Add("MINORITIESAMT", typeof(System.Decimal));
			myOutPutTable.Columns.Add("WOMANNO", typeof(System.Int32));
			myOutPutTable.Columns.Add("WOMANAMT", typeof(System.Decimal));
			myOutPutTable.Columns.Add("TENANTFARMERNO", typeof(System.Int32));
			myOutPutTable.Columns.Add("TENANTFARMERAMT", typeof(System.Decimal));
			myOutPutTable.Columns.Add("SHGNO", typeof(System.Int32));
			myOutPutTable.Columns.Add("SHGAMT", typeof(System.Decimal));
			myOutPutTable.Columns.Add("PAISNO", typeof(System.Int32));
			myOutPutTable.Columns.Add("PAISAMT", typeof(System.Decimal));
			myOutPutTable.Columns.Add("IsBold", typeof(System.Int32));
			// The table is added before any row, so myOutPutDS.Tables[0] is this table, and total
			// rows that pass myOutPutDS read the rows already added.
			myOutPutDS.Tables.Add(myOutPutTable);
			//Add the Rows to the OutPutTable in the same order

			//1st REcord
			DataRow nextRow = myOutPutTable.NewRow();
			// A null source and a null calc filter produce an all-zero header row; IsBold 1 marks
			// section headings.
			setAnnexure2Row(nextRow,null,("#1"),null,"Progress in Issue of KCC Cards","PÉ¹¹ PÁqÀÄðUÀ¼À£ÀÄß ¤ÃrPÉAiÀÄ°è£À ¥ÀæUÀw", string.Empty,"1",1,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//2nd REcord
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,null,("#2"),null,"No.of KCC Cards issued","¤ÃrzÀ PÉ¹¹ PÁqÀÄðUÀ¼À ¸ÀASÉå", string.Empty,"",0,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//3rd Record
			nextRow = myOutPutTable.NewRow();
			// Detail rows pass a source DataSet and the column to sum; the last argument is null
			// in every call here, so source rows are split only by category.
			setAnnexure2Row(nextRow,DmdOdratesDs,("#3"),"Bal","from inception upto 31 March prev year","¥ÁægÀA¨sÀ¢AzÀ »A¢£À ªÀµÀðzÀ ªÀiÁZïð 31gÀªÀgÉUÉ", string.Empty,"i",0,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//4th Record
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,DmdCurmonthratesDs,("#4"),"Bal","from 1 April to end of prev month","K¥Àæ¯ï 1jAzÀ »A¢£À wAUÀ¼À PÉÆ£ÉAiÀÄªÀgÉUÉ", string.Empty,"ii",0,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//5th REcord
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,DmdCurmonthratesDs2,("#5"),"Bal","During the month","¥Àæ¸ÀPÀÛ wAUÀ¼À CªÀ¢üAiÀÄ°è", string.Empty,"iii",0,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//6th Record
			nextRow = myOutPutTable.NewRow();
			// Row #6 sums the already-added rows #4 and #5 column by column. Moving it above them
			// would make each SUM come back DBNull, stored as 0.
			setAnnexure2Row(nextRow,myOutPutDS,("#6"),null,"Total for the year","ªÀµÀðzÀ ªÉÆvÀÛ","(ii + iii)" ,"iv" ,0,"CalcID IN('#4','#5')",null);
			myOutPutTable.Rows.Add(nextRow);
			//7th Record
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,null,("#7"),null,"Target for the year","ªÀµÀðzÀ UÀÄj", string.Empty,"v",0,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//8th REcord
			nextRow = myOutPutTable.NewRow();
			// Depends on row #6 already being in the table, which in turn depends on rows #4 and
			// #5, so these three rows must keep their order.
			setAnnexure2Row(nextRow,myOutPutDS,("#8"),null,"Total since inception upto end of the month","¥ÁægÀA¨sÀ¢AzÀ wAUÀ¼À PÉÆ£ÉAiÀÄªÀgÉUÉ MlÄÖ ªÉÆvÀÛ","(i + iv)","vi"  ,0,"CalcID IN('#3','#6')",null);
			myOutPutTable.Rows.Add(nextRow);
			//9th RECord
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,null,("#9"),null,"Credit Limit sanctioned to KCC Holders(current year)","PÉ¹¹zÁgÀPÀjUÉ ªÀÄAdÆgÁzÀ PÉærmï «Äw (ZÁ°Û ªÀµÀð)", string.Empty,"2",1,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//10th Record
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,null,("#10"),null,"form 1 April to end of prev month","K¦æ¯ï 1jAzÀ »A¢£À wAUÀ¼À PÉÆ£ÉAiÀÄªÀgÉUÉ(ZÁ°Û ªÀµÀð)", string.Empty,"i",1,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//11th Record
			nextRow = myOutPutTable.NewRow();
			// Each of rows #11 to #14 sums LimitAmount from the same PresentRatesDS under the same
			// category filters.
			setAnnexure2Row(nextRow,PresentRatesDS,("#11"),"LimitAmount","CropLoans","¨É¼É ¸Á®UÀ¼ÀÄ", string.Empty,"a",0,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//12th Record
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,PresentRatesDS,("#12"),"LimitAmount","Agricultural Term Loans","PÀÈ¶ ¸ÁªÀ¢üPÀ ¸Á®UÀ¼ÀÄ", string.Empty,"b",0,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//13th Record
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,PresentRatesDS,("#13"),"LimitAmount","Consumption Loans","§¼ÀPÉ ¸Á®UÀ¼ÀÄ", string.Empty,"c",0,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//14th Record
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,PresentRatesDS,("#14"),"LimitAmount","Working Capital Component for NFS","J£ï J¥sï J¸ï zÀÄrAiÀÄÄªÀ (ZÁ°Û) §AqÀªÁ¼À WÀlPÀPÉÌ", string.Empty,"d",0,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//15th Record
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,null,("#15"),null,"during the month","wAUÀ¼À CªÀ¢üAiÀÄ°è", string.Empty,"ii",1,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//16th Record
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,PresentRatesDS2,("#16"),"LimitAmount","CropLoans","¨É¼É ¸Á®UÀ¼ÀÄ", string.Empty,"a",0,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//17th Record
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,PresentRatesDS2,("#17"),"LimitAmount","Agricultural Term Loans","PÀÈ¶ ¸ÁªÀ¢üPÀ ¸Á®UÀ¼ÀÄ", string.Empty,"b",0,null,null);
			myOutPutTable.Rows.Add(nextRow);
			////18th Record
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,PresentRatesDS2,("#18"),"LimitAmount","Consumption Loans","§¼ÀPÉ ¸Á®UÀ¼ÀÄ", string.Empty,"c",0,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//19th REcord
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,PresentRatesDS2,("#19"),"LimitAmount","Working Capital Component for NFS","J£ï J¥sï J¸ï zÀÄrAiÀÄÄªÀ (ZÁ°Û) §AqÀªÁ¼À WÀlPÀPÉÌ", string.Empty,"d",0,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//20th RECord
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,null,("#20"),null,"Total from 1 April to end of current month","K¦æ¯ï 1jAzÀ ZÁ°Û wAUÀ¼À PÉÆ£ÉAiÀÄªÀgÉUÉ", string.Empty,"iii",1,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//21th Record
			nextRow = myOutPutTable.NewRow();
			// Totals pair each item in part i with the matching item in part ii, for example #11
			// with #16. The calc path adds values that are already in thousands and does not
			// divide again.
			setAnnexure2Row(nextRow,myOutPutDS,("#21"),null,"Crop Loans","¨É¼É¸Á®UÀ¼ÀÄ","(2(ia + iia)", "a",0,"CalcId IN('#11','#16')",null);
			myOutPutTable.Rows.Add(nextRow);
			//22th Record
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,myOutPutDS,("#22"),null,"Agricultural Term loans","PÀÈ¶ ¸ÁªÀ¢üPÀ ¸Á®UÀ¼ÀÄ", "2(ib + iib)","b",0,"CalcId IN('#12','#17')",null);
			myOutPutTable.Rows.Add(nextRow);
			//23th Record
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,myOutPutDS,("#23"),null,"Consumption loans","§¼ÀPÉ ¸Á®UÀ¼ÀÄ", "2(ic + iic)","c",0,"CalcId IN('#13','#18')",null);
			myOutPutTable.Rows.Add(nextRow);
			//24th RECord
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,myOutPutDS,("#24"),null,"Working Capital Component","J£ï J¥sï J¸ï zÀÄrAiÀÄÄªÀ (ZÁ°Û) §AqÀªÁ¼À WÀlPÀPÉÌ", "2(id + iid)","d",0,"CalcId IN('#14','#19')",null);
			myOutPutTable.Rows.Add(nextRow);
			//25th Record
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,null,("#25"),null,"Loans Issued","¤ÃrzÀ ¸Á®UÀ¼ÀÄ", string.Empty,"3",1,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//26th Record
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,null,("#26"),null,"from 1 April upto end of prev month","K¦æ¯ï 1jAzÀ »A¢£À wAUÀ¼À PÉÆ£ÉAiÀÄªÀgÉUÉ", string.Empty,"i",1,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//27th RECord
			nextRow = myOutPutTable.NewRow();
			// Issue rows sum ISSUEAMOUNT from the voucher-based DataSets, again counted and summed
			// per category.
			setAnnexure2Row(nextRow,targetRatesDS,("#27"),"ISSUEAMOUNT","Crop Loans","¨É¼É ¸Á®UÀ¼ÀÄ", string.Empty,"a",0,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//28th RECord
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,targetRatesDS,("#28"),"ISSUEAMOUNT","Agricultural Term Loans","PÀÈ¶ ¸ÁªÀ¢üPÀ ¸Á®UÀ¼ÀÄ", string.Empty,"b",0,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//29th Record
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,targetRatesDS,("#29"),"ISSUEAMOUNT","Consumption Loans","§¼ÀPÉ ¸Á®UÀ¼ÀÄ", string.Empty,"c",0,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//30th Record
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,targetRatesDS,("#30"),"ISSUEAMOUNT","Working Capital Component for NFS","J£ï J¥sï J¸ï zÀÄrAiÀÄÄªÀ (ZÁ°Û) §AqÀªÁ¼À WÀlPÀPÉÌ", string.Empty,"d",0,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//31th Record
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,null,("#31"),null,"during the month","wAUÀ¼À CªÀ¢üAiÀÄ°è", string.Empty,"ii",1,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//32th RECord
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,targetRatesDS2,("#32"),"ISSUEAMOUNT","Crop Loans","¨É¼É ¸Á®UÀ¼ÀÄ", string.Empty,"a",0,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//33th Record
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,targetRatesDS2,("#33"),"ISSUEAMOUNT","Agricultural Term Loans","PÀÈ¶ ¸ÁªÀ¢üPÀ ¸Á®UÀ¼ÀÄ", string.Empty,"b",0,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//34th Record
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,targetRatesDS2,("#34"),"ISSUEAMOUNT","Consumption Loans","§¼ÀPÉ ¸Á®UÀ¼ÀÄ", string.Empty,"c",0,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//35th Record
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,targetRatesDS2,("#35"),"ISSUEAMOUNT","Working Capital Component for NFS","J£ï J¥sï J¸ï zÀÄrAiÀÄÄªÀ (ZÁ°Û) §AqÀªÁ¼À WÀlPÀPÉÌ", string.Empty,"d",0,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//36th Record
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,null,("#36"),null,"Total from 1 April to end of current month","K¦æ¯ï 1jAzÀ ZÁ°Û wAUÀ½£ÀªÀgÉV£À ªÉÆvÀÛ", string.Empty,"iii",1,null,null);
			myOutPutTable.Rows.Add(nextRow);
			//37th Record
			nextRow = myOutPutTable.NewRow();
			// Rows #37 to #40 pair issue rows #27 to #30 with #32 to #35, in the same way as #21
			// to #24.
			setAnnexure2Row(nextRow,myOutPutDS,("#37"),null,"Crop Loans","¨É¼É ¸Á®UÀ¼ÀÄ", "3(ia+iia)","a",0,"CalcId IN('#27','#32')",null);
			myOutPutTable.Rows.Add(nextRow);
			//38th Record
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,myOutPutDS,("#38"),null,"Agricultural Term Loans","PÀÈ¶ ¸ÁªÀ¢üPÀ ¸Á®UÀ¼ÀÄ", "3(ib+iib)","b",0,"CalcId IN('#28','#33')",null);
			myOutPutTable.Rows.Add(nextRow);
			//39th Record
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,myOutPutDS,("#39"),null,"Consumption Loans","§¼ÀPÉ ¸Á®UÀ¼ÀÄ", "3(ic+iic)","c",0,"CalcId IN('#29','#34')",null);
			myOutPutTable.Rows.Add(nextRow);
			//40th Record
			nextRow = myOutPutTable.NewRow();
			setAnnexure2Row(nextRow,myOutPutDS,("#40"),null,"Working Capital Component for NFS 3(id+iid)","J£ï J¥sï J¸ï zÀÄrAiÀÄÄªÀ (ZÁ°Û) §AqÀªÁ¼À WÀlPÀPÉÌ", "3(id+iid)","d",0,"CalcId IN('#30','#35')",null);
			myOutPutTable.Rows.Add(nextRow);
			//41th Record
			nextRow = myOutPutTable.NewRow();
			// The closing outstanding row sums Bal across all non-zero-balance loans at todate and
			// is printed bold.
			setAnnexure2Row(nextRow,DmdTotmonthratesDs,("#41"),"Bal","Outstanding at the end of current month","ZÁ°Û wAUÀ½£À PÉÆ£ÉAiÀÄ°è ¨ÁQ EgÀÄªÀÅzÀÄ", string.Empty,"4",1,null,null);
			myOutPutTable.Rows.Add(nextRow);

			return myOutPutDS;
		}
		/// <summary>
		/// Writes the label fields, then fills the eight number and amount pairs by one of three
		/// paths chosen from calcFilterString and sourceDS.
		/// </summary>
		private void setAnnexure2Row(DataRow outputRow, DataSet sourceDS,string soucreCalcID,string computFldName,string particulars,string particularsK,string remark,string slno,int isBold,string calcFilterString,string sourceFilterString)
		{
			// Source sums are divided by this, so 250000 is stored as 250; counts are not scaled.
			int units=1000;
			outputRow["CALCID"] = soucreCalcID;
			outputRow["slno"] = slno;
			outputRow["Particulars"] = particulars;
			outputRow["ParticularsK"] = particularsK;
			outputRow["Remark"] = remark;
			outputRow["IsBold"] = isBold;
			object obj1,obj2;
			// A non-null calcFilterString means a total row, and sourceDS must then be the output
			// DataSet itself.
			if(calcFilterString==null)
			{
				// With neither source nor calc filter, every figure is zero: heading rows and the
				// target row.
				if(sourceDS == null)
				{
					outputRow["SFMFNO"] = 0;
					outputRow["SFMFAMT"] = 0;
					outputRow["OTHERSNO"] = 0;
					outputRow["OTHERSAMT"] = 0;
					outputRow["SCSTNO"] = 0;
					outputRow["SCSTAMT"] = 0;
					outputRow["MINORITIESNO"] = 0;
					outputRow["MINORITIESAMT"] = 0;
					outputRow["WOMANNO"] =0;
					outputRow["WOMANAMT"] = 0;
					outputRow["TENANTFARMERNO"] = 0;
					outputRow["TENANTFARMERAMT"] = 0;
					outputRow["SHGNO"] =0;
					outputRow["SHGAMT"] = 0;
					outputRow["PAISNO"] =0;
					outputRow["PAISAMT"] = 0;
				}
				else
				{
					// Each category gets a COUNT of Acmastid regardless of computFldName, plus a
					// SUM of computFldName, under the same filter.
					string strFilterCondiString="Categoryid IN('#SF','#MF')" + (sourceFilterString==null?string.Empty:" AND " + sourceFilterString);
					obj1 = sourceDS.Tables[0].Compute("COUNT(Acmastid)", strFilterCondiString);
					outputRow["SFMFNO"] = obj1 == System.DBNull.Value ? 0 : int.Parse(obj1.ToString());
					obj2 = sourceDS.Tables[0].Compute("SUM(" + computFldName + ")", strFilterCondiString);
					// A DBNull sum, meaning no matching row, becomes 0; otherwise the sum is
					// scaled, so 1500 becomes 1.5.
					outputRow["SFMFAMT"] = obj2 == System.DBNull.Value ? 0 : decimal.Parse(obj2.ToString())/units;
					strFilterCondiString="(Categoryid IS NULL OR Categoryid NOT IN('#SF','#MF'))" + (sourceFilterString==null?string.Empty:" AND " + sourceFilterString);
					obj1 = sourceDS.Tables[0].Compute("COUNT(Acmastid)",strFilterCondiString );
					outputRow["OTHERSNO"] = obj1 == System.DBNull.Value ? 0 : int.Parse(obj1.ToString());
					obj2 = sourceDS.Tables[0].Compute("SUM(" + computFldName + ")", strFilterCondiString);
					outputRow["OTHERSAMT"] = obj2 == System.DBNull.Value ? 0 : decimal.Parse(obj2.ToString())/units;
					strFilterCondiString="Casteid IN('#SC','#ST')"+(sourceFilterString==null?string.Empty:" AND " + sourceFilterString);
					obj1 = sourceDS.Tables[0].Compute("COUNT(Acmastid)",strFilterCondiString);
					outputRow["SCSTNO"] = obj1 == System.DBNull.Value ? 0 : int.Parse(obj1.ToString());
					obj2 = sourceDS.Tables[0].Compute("SUM(" + computFldName + ")", strFilterCondiString);
					outputRow["SCSTAMT"] = obj2 == System.DBNull.Value ? 0 : decimal.Parse(obj2.ToString())/units;
					// Minority here reads CasteActID, whereas setAnnexure1Row reads AllActId.
					strFilterCondiString="CasteActID ='#MINORITY'" + (sourceFilterString==null?string.Empty:" AND " + sourceFilterString);
					obj1 = sourceDS.Tables[0].Compute("COUNT(Acmastid)", strFilterCondiString);
					outputRow["MINORITIESNO"] = obj1 == System.DBNull.Value ? 0 : int.Parse(obj1.ToString());
					obj2 = sourceDS.Tables[0].Compute("SUM(" + computFldName + ")", strFilterCondiString);
					outputRow["MINORITIESAMT"] = obj2 == System.DBNull.Value ? 0 : decimal.Parse(obj2.ToString())/units;
					strFilterCondiString="Sex ='F'"+(sourceFilterString==null?string.Empty:" AND " + sourceFilterString);
					obj1 = sourceDS.Tables[0].Compute("COUNT(Acmastid)", strFilterCondiString);
					outputRow["WOMANNO"] = obj1 == System.DBNull.Value ? 0 : int.Parse(obj1.ToString());
					obj2 = sourceDS.Tables[0].Compute("SUM(" + computFldName + ")", strFilterCondiString);
					outputRow["WOMANAMT"] = obj2 == System.DBNull.Value ? 0 : decimal.Parse(obj2.ToString())/units;
					// Tenant-farmer and PAIS figures are always zero on this path, so the total
					// rows built from them are zero too.
					outputRow["TENANTFARMERNO"] = 0;
					outputRow["TENANTFARMERAMT"] = 0;
					strFilterCondiString="OrgTypeId = '#SHG'" +(sourceFilterString==null?string.Empty:" AND " + sourceFilterString);
					obj1 = sourceDS.Tables[0].Compute("COUNT(Acmastid)", strFilterCondiString);
					outputRow["SHGNO"] = obj1 == System.DBNull.Value ? 0 : int.Parse(obj1.ToString());
					obj2 = sourceDS.Tables[0].Compute("SUM(" + computFldName + ")", strFilterCondiString);
					outputRow["SHGAMT"] = obj2 == System.DBNull.Value ? 0 : decimal.Parse(obj2.ToString())/units;
					outputRow["PAISNO"] = 0;
					outputRow["PAISAMT"] = 0;
				}
			}
			else
			{
				// Sums the matching output rows column by column without dividing by units again.
				// Example: SFMFAMT 250 in #11 and 150 in #16 gives 400 in #21.
				obj1 = sourceDS.Tables[0].Compute("SUM(SFMFNO)",calcFilterString);
				outputRow["SFMFNO"] = obj1 == System.DBNull.Value ? 0 : int.Parse(obj1.ToString());
				obj2 = sourceDS.Tables[0].Compute("SUM(SFMFAMT)",calcFilterString);
				outputRow["SFMFAMT"] = obj2 == System.DBNull.Value ? 0 : decimal.Parse(obj2.ToString());
				obj1 = sourceDS.Tables[0].Compute("SUM(OTHERSNO)", calcFilterString);
				outputRow["OTHERSNO"] = obj1 == System.DBNull.Value ? 0 : int.Parse(obj1.ToString());
				obj2 = sourceDS.Tables[0].Compute("SUM(OTHERSAMT)", calcFilterString);
				outputRow["OTHERSAMT"] = obj2 == System.DBNull.Value ? 0 : decimal.Parse(obj2.ToString());
				obj1 = sourceDS.Tables[0].Compute("SUM(SCSTNO)", calcFilterString);
				outputRow["SCSTNO"] = obj1 == System.DBNull.Value ? 0 : int.Parse(obj1.ToString());
				obj2 = sourceDS.Tables[0].Compute("SUM(SCSTAMT)", calcFilterString);
				outputRow["SCSTAMT"] = obj2 == System.DBNull.Value ? 0 : decimal.Parse(obj2.ToString());
				obj1 = sourceDS.Tables[0].Compute("SUM(MINORITIESNO)", calcFilterString);
				outputRow["MINORITIESNO"] = obj1 == System.DBNull.Value ? 0 : int.Parse(obj1.ToString());
				obj2 = sourceDS.Tables[0].Compute("SUM(MINORITIESAMT)", calcFilterString);
				outputRow["MINORITIESAMT"] = obj2 == System.DBNull.Value ? 0 : decimal.Parse(obj2.ToString());
				obj1 = sourceDS.Tables[0].Compute("SUM(WOMANNO)",calcFilterString);
				outputRow["WOMANNO"] = obj1 == System.DBNull.Value ? 0 : int.Parse(obj1.ToString());
				obj2 = sourceDS.Tables[0].Compute("SUM(WOMANAMT)", calcFilterString);
				outputRow["WOMANAMT"] = obj2 == System.DBNull.Value ? 0 : decimal.Parse(obj2.ToString());
				obj1 = sourceDS.Tables[0].Compute("SUM(TENANTFARMERNO)", calcFilterString);
				outputRow["TENANTFARMERNO"] = obj1 == System.DBNull.Value ? 0 : int.Parse(obj1.ToString());
				obj2 = sourceDS.Tables[0].Compute("SUM(TENANTFARMERAMT)", calcFilterString);
				outputRow["TENANTFARMERAMT"] = obj2 == System.DBNull.Value ? 0 : decimal.Parse(obj2.ToString());
				obj1 = sourceDS.Tables[0].Compute("SUM(SHGNO)", calcFilterString);
				outputRow["SHGNO"] = obj1 == System.DBNull.Value ? 0 : int.Parse(obj1.ToString());
				obj2 = sourceDS.Tables[0].Compute("SUM(SHGAMT)", calcFilterString);
				outputRow["SHGAMT"] = obj2 == System.DBNull.Value ? 0 : decimal.Parse(obj2.ToString());
				obj1 = sourceDS.Tables[0].Compute("SUM(PAISNO)", calcFilterString);
				outputRow["PAISNO"] = obj1 == System.DBNull.Value ? 0 : int.Parse(obj1.ToString());
				obj2 = sourceDS.Tables[0].Compute("SUM(PAISAMT)", calcFilterString);
				outputRow["PAISAMT"] = obj2 == System.DBNull.Value ? 0 : decimal.Parse(obj2.ToString());
			}
		}
		#endregion
		#region Annexure 8
		/// <summary>
		/// Fetches the NPA list and, when appllyNPARules is set, rewrites slab fields so that each
		/// party's accounts share the slab of the highest PRDSLABSLNO that party has.
		/// </summary>
		public DataSet getAnnexure8List(string condistring,string todate,bool appllyNPARules,string strLocID,string yrStartDt,string bookBeginDT)
		{
			Loan.LnNpa myLnCat = new Loan.LnNpa();
			DataSet lnNpaViewAllDs=myLnCat.getVaidyaNathaNPAList(condistring,todate,strLocID,yrStartDt,bookBeginDT);
			//Apply Rule :  If an account is classified as NPA, all accounts related or associated with the Party ID would be classified in the same manner as account classified as NPA.
			if(appllyNPARules)
			{
				DataTable groupedByPartyMastID;
				Common.DataSetHelper myutlds = new Common.DataSetHelper();
				// Used only for its distinct PartyMastId values; the changes below go into
				// lnNpaViewAllDs's own rows.
				groupedByPartyMastID=myutlds.SelectGroupByInto("outPutSummary",lnNpaViewAllDs.Tables[0],"PartyMastId",null,"PartyMastId");
				int maxtNodue;
				foreach(DataRow dr in groupedByPartyMastID.Rows)
				{
					// Get MaxSlabID (with periodname)
					maxtNodue = int.Parse(lnNpaViewAllDs.Tables[0].Compute("MAX(PRDSLABSLNO)", "PartyMastId ='" + dr["PartyMastId"] + "'").ToString());
					DataRow[] rows;
					DataRow[] NPArows;
					//get the defaulted rows other than KCC Row
					NPArows = lnNpaViewAllDs.Tables[0].Select("PartyMastId ='" + dr["PartymastId"] + "' AND AcActId <> '#LDL' AND PRDSLABSLNO <> " + maxtNodue);		
					if(NPArows.Length > 0 )
					{
						// Source rows that already hold the maximum slab; the first of them
						// supplies the values to copy, and it may itself be an #LDL row.
						rows = lnNpaViewAllDs.Tables[0].Select("PartyMastId ='" + dr["PartymastId"] + "' AND PRDSLABSLNO = " + maxtNodue);
						foreach(DataRow dr1 in NPArows)
						{
							// Example: a party with accounts on slabs 1 and 3 and an #LDL on slab
							// 2 has a maximum of 3, so the slab-1 account takes all five slab
							// fields of the slab-3 row, and the #LDL stays on 2.
							dr1["PRDSLABSLNO"] = rows[0]["PRDSLABSLNO"];
							dr1["PRDSLABID"] = rows[0]["PRDSLABID"];
							dr1["PRDSLABNAME"] = rows[0]["PRDSLABNAME"];
							dr1["PRDSLABSUBID"] = rows[0]["PRDSLABSUBID"];
							dr1["PRDSLABSUBNAME"] = rows[0]["PRDSLABSUBNAME"];
						}
					}
					
				}
			}
			return lnNpaViewAllDs;
		}
		/// <summary>
		/// Builds two tables from the NPA list: balances by asset class for loan codes A to D, and
		/// provisions as fixed percentages of those balances. Each provision row reuses the balance
		/// variables left by the balance row just before it, so each balance row and its provision
		/// row must stay in that order.
		/// </summary>
		public DataSet getAnnexure8Proforma(DataSet sourceDS)
		{
			DataSet myOutPutDS = new DataSet();
			
			DataRow aSlno;
			// Shared by both tables; provisions are computed from unscaled balances and divided
			// only once, when stored.
			int units=1000;
			decimal reservefunds;
			// The first table holds balances per class, with AgriBal to OthersBal fed by NpaLnCode
			// A, B, C and D respectively.
			DataTable myOutPutTable = new DataTable();
			myOutPutTable.Columns.Add("slno", typeof(System.Int32));
			myOutPutTable.Columns.Add("IsBold", typeof(System.Int32));
			myOutPutTable.Columns.Add("Particulars", typeof(System.String));
			myOutPutTable.Columns.Add("ParticularsK", typeof(System.String));
			myOutPutTable.Columns.Add("AgriBal", typeof(System.Decimal));
			myOutPutTable.Columns.Add("AlliedBal", typeof(System.Decimal));
			myOutPutTable.Columns.Add("NonAgriBal", typeof(System.Decimal));
			myOutPutTable.Columns.Add("OthersBal", typeof(System.Decimal));
			myOutPutDS.Tables.Add(myOutPutTable);

			// The second table holds provisions; every PM column is set to 0 and only the PR
			// columns carry figures.
			DataTable ProformaTable = new DataTable();
			ProformaTable.Columns.Add("slno", typeof(System.Int32));
			ProformaTable.Columns.Add("Particulars", typeof(System.String));
			ProformaTable.Columns.Add("ParticularsK", typeof(System.String));
			ProformaTable.Columns.Add("AgriPR", typeof(System.Decimal));
			ProformaTable.Columns.Add("AgriPM", typeof(System.Decimal));
			ProformaTable.Columns.Add("AlliedPR", typeof(System.Decimal));
			ProformaTable.Columns.Add("AlliedPM", typeof(System.Decimal));
			ProformaTable.Columns.Add("NonAgriPR", typeof(System.Decimal));
			ProformaTable.Columns.Add("NonAgriPM", typeof(System.Decimal));
			ProformaTable.Columns.Add("OthersPR", typeof(System.Decimal));
			ProformaTable.Columns.Add("OthersPM", typeof(System.Decimal));
			myOutPutDS.Tables.Add(ProformaTable);


			//First Record
			aSlno = myOutPutTable.NewRow();
			aSlno["Slno"] = 1;
			aSlno["IsBold"] = 1;
			aSlno["Particulars"] = "Amount outstanding";
			aSlno["ParticularsK"] = "¨ÁQ ªÉÆ§®UÀÄ";
			
			// Row 1 sums BAL over every row of each loan code, with no slab filter.
			object objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode='A'");
			decimal agribal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["AgriBal"] = agribal/units;//Native units
			
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode='B'");
			decimal alliedbal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["AlliedBal"] = alliedbal/units;//Native units 
			
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode='C'");
			decimal nonagribal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["NonAgriBal"] = nonagribal/units;//Native units
			
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode='D'");
			decimal othersbal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["OthersBal"] = othersbal/units;//Native units
			

			myOutPutTable.Rows.Add(aSlno);
			//Second R-e-c-o-r-d
			aSlno = myOutPutTable.NewRow();
			aSlno["Slno"] = 2;
			aSlno["IsBold"] = 1;
			aSlno["Particulars"] = "Asset Classification";
			aSlno["ParticularsK"] = "D¹ÛAiÀÄ ªÀVÃðPÀgÀt";
			aSlno["AgriBal"] = 0;
			aSlno["AlliedBal"] = 0;
			aSlno["NonAgriBal"] = 0;
			aSlno["OthersBal"] = 0;
			myOutPutTable.Rows.Add(aSlno);

			//Standard Asset
			aSlno = myOutPutTable.NewRow();
			// Class rows carry slno 0 and IsBold 0; the printed numbering is embedded in the
			// Particulars text.
			aSlno["Slno"] = 0;
			aSlno["IsBold"] = 0;
			aSlno["Particulars"] = "  1  | Standard";
			aSlno["ParticularsK"] = "  1  | UÀÄtªÀÄlÖ";
			// Standard assets are rows with PRDSLABSUBID '1'; the four balance variables now hold
			// slab-1 sums, which the provision row below uses.
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)","NpaLnCode ='A' AND PRDSLABSUBID = '1'");
			agribal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["AgriBal"] = agribal/units;//Native units

			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode ='B' AND PRDSLABSUBID = '1'");
			alliedbal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["AlliedBal"] = alliedbal/units;//Native units
			
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode ='C' AND PRDSLABSUBID = '1'");
			nonagribal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["NonAgriBal"] = nonagribal/units;//Native units
			
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode ='D'AND PRDSLABSUBID = '1'");
			othersbal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["OthersBal"] = othersbal/units;//Native units
			myOutPutTable.Rows.Add(aSlno);
			//Standard Asset provision
			aSlno = ProformaTable.NewRow();
			aSlno["slno"] = 0;
			aSlno["Particulars"] = "  1  | Standard Assets (0.25%)";
			aSlno["ParticularsK"] = "  1  | UÀÄtªÀÄlÖzÀ D¹ÛUÀ¼ÀÄ (0.25%)";
			// The percentage is applied as a value over 100, so 0.25 means a quarter of one
			// percent.
			decimal percentage=(decimal)0.25;

			// Example: agri standard balance 400000 gives 400000 * 0.25 / 100 = 1000, stored as 1
			// after dividing by units.
			reservefunds = agribal==0?0:agribal*percentage/100;
			aSlno["AgriPR"] = reservefunds/units;
			aSlno["AgriPM"] = 0;
			reservefunds = alliedbal==0?0:alliedbal*percentage/100;
			aSlno["AlliedPR"] = reservefunds/units;
			aSlno["AlliedPM"] = 0;
			reservefunds = nonagribal==0?0:nonagribal*percentage/100;
			aSlno["NonAgriPR"] = reservefunds/units;
			aSlno["NonAgriPM"] = 0;
			reservefunds = othersbal==0?0:othersbal*percentage/100;
			aSlno["OthersPR"] = reservefunds/units;
			// "OthersPm" resolves to the OthersPM column because DataRow column lookup falls back
			// to a case-insensitive match.
			aSlno["OthersPm"] = 0;
			ProformaTable.Rows.Add(aSlno);

			//Sub Standard Asset
			aSlno = myOutPutTable.NewRow();
			aSlno["Slno"] = 0;
			aSlno["IsBold"] = 0;
			aSlno["Particulars"] = "  2  | Sub Standard";
			aSlno["ParticularsK"] = "  2  | PÀ¼À¥É UÀÄtªÀÄlÖ";
			// Sub-standard assets are PRDSLABSUBID '2'; their provision below is 10 percent.
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode='A' AND PRDSLABSUBID = '2'");
			agribal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["AgriBal"] =agribal/units;//Native units
			
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode='B' AND PRDSLABSUBID = '2'");
			alliedbal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["AlliedBal"] =alliedbal/units;//Native units
			
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode='C' AND PRDSLABSUBID = '2'");
			nonagribal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["NonAgriBal"] = nonagribal/units;//Native units
			
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode='D' AND PRDSLABSUBID = '2'");
			othersbal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["OthersBal"] = othersbal/units;//Native units
			myOutPutTable.Rows.Add(aSlno);
			//Sub Standard Asset provision
			aSlno = ProformaTable.NewRow();
			aSlno["slno"] = 0;
			aSlno["Particulars"] = "  2  | Sub Standard(10% of item 2(2))";
			aSlno["ParticularsK"] = "  2  | PÀ¼À¥É UÀÄtªÀÄlÖ (2(2)£ÉÃ ¨Á©£À 10%)";
			// Example: sub-standard balance 50000 gives 5000, stored as 5.
			percentage=(decimal)10;

			reservefunds = agribal==0?0:agribal*percentage/100;
			aSlno["AgriPR"] = reservefunds/units;
			aSlno["AgriPM"] = 0;
			reservefunds = alliedbal==0?0:alliedbal*percentage/100;
			aSlno["AlliedPR"] = reservefunds/units;
			aSlno["AlliedPM"] = 0;
			reservefunds = nonagribal==0?0:nonagribal*percentage/100;
			aSlno["NonAgriPR"] = reservefunds/units;
			aSlno["NonAgriPM"] = 0;
			reservefunds = othersbal==0?0:othersbal*percentage/100;
			aSlno["OthersPR"] = reservefunds/units;
			aSlno["OthersPm"] = 0;
			ProformaTable.Rows.Add(aSlno);

			//Doubtful Asset
			aSlno = myOutPutTable.NewRow();
			// The doubtful heading and the secured-overdues heading below it carry zero balances;
			// their detail rows follow.
			aSlno["Slno"] = 0;
			aSlno["IsBold"] = 0;
			aSlno["Particulars"] = "  3  | Doubtful";
			aSlno["ParticularsK"] = "  3  | C£ÀÄªÀiÁ£Á¸ÀàzÀ";
			aSlno["AgriBal"] = 0;
			aSlno["AlliedBal"] = 0;
			aSlno["NonAgriBal"] = 0;
			aSlno["OthersBal"] = 0;
			myOutPutTable.Rows.Add(aSlno);

			//R E C O R D OverDues
			aSlno = myOutPutTable.NewRow();
			aSlno["Slno"] = 0;
			aSlno["IsBold"] = 0;
			aSlno["Particulars"] = "     | 1  | Secured Overdues";
			aSlno["ParticularsK"] = "     | 1  | ¨sÀzÀævÉ EgÀÄªÀ ¨ÁQUÀ¼ÀÄ";
			aSlno["AgriBal"] = 0;
			aSlno["AlliedBal"] = 0;
			aSlno["NonAgriBal"] = 0;
			aSlno["OthersBal"] = 0;
			myOutPutTable.Rows.Add(aSlno);

			//OverDues-Slindings
			//RECord
			aSlno = myOutPutTable.NewRow();
			aSlno["Slno"] = 0;
			aSlno["IsBold"] = 0;
			aSlno["Particulars"] = "     |    | a | Over 3 years to 4 years";
			aSlno["ParticularsK"] = "     |    | J | 3 ªÀµÀðUÀ½AzÀ 4 ªÀµÀðUÀ¼ÀªÀgÉUÉ ºÉZÀÄÑ";
			// Slab '3' fills sub-row a, and its sums feed the 20 percent provision row.
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode='A' AND PRDSLABSUBID = '3'");
			agribal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["AgriBal"] =agribal/units;//Native units
			
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode='B' AND PRDSLABSUBID = '3'");
			alliedbal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["AlliedBal"] =alliedbal/units;//Native units
			
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode='C' AND PRDSLABSUBID = '3'");
			nonagribal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["NonAgriBal"] = nonagribal/units;//Native units
			
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode='D' AND PRDSLABSUBID = '3'");
			othersbal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["OthersBal"] = othersbal/units;//Native units
			myOutPutTable.Rows.Add(aSlno);
			//Second Row
			aSlno = ProformaTable.NewRow();
			aSlno["slno"] = 0;
			aSlno["Particulars"] = "  3  | Doubtful Assets:-";
			aSlno["ParticularsK"] = "  3  | C£ÀÄªÀiÁ£Á¸ÀàzÀ D¹ÛUÀ¼ÀÄ";
			// This proforma row is a heading with all-zero figures; the 20 set here is set again
			// before it is used.
			percentage=(decimal)20;

			aSlno["AgriPR"] = 0;
			aSlno["AgriPM"] = 0;
			aSlno["AlliedPR"] = 0;
			aSlno["AlliedPM"] = 0;
			aSlno["NonAgriPR"] = 0;
			aSlno["NonAgriPM"] = 0;
			aSlno["OthersPR"] = 0;
			aSlno["OthersPm"] = 0;
			ProformaTable.Rows.Add(aSlno);

			//ThirdRow
			aSlno = ProformaTable.NewRow();
			aSlno["slno"] = 0;
			aSlno["Particulars"] = "     | 1  |20% of Item 3 (1) (a)";
			aSlno["ParticularsK"] = "     | 1  |3 (1) J ¨Á©UÉ 20%";
			percentage=(decimal)20;

			// Still uses the slab-3 sums, because only a proforma heading row lies between the
			// balance row and this one.
			reservefunds = agribal==0?0:agribal*percentage/100;
			aSlno["AgriPR"] = reservefunds/units;
			aSlno["AgriPM"] = 0;
			reservefunds = alliedbal==0?0:alliedbal*percentage/100;
			aSlno["AlliedPR"] = reservefunds/units;
			aSlno["AlliedPM"] = 0;
			reservefunds = nonagribal==0?0:nonagribal*percentage/100;
			aSlno["NonAgriPR"] = reservefunds/units;
			aSlno["NonAgriPM"] = 0;
			reservefunds = othersbal==0?0:othersbal*percentage/100;
			aSlno["OthersPR"] = reservefunds/units;
			aSlno["OthersPm"] = 0;
			ProformaTable.Rows.Add(aSlno);

			//Seondary R-e-c-o-r-d
			aSlno = myOutPutTable.NewRow();
			aSlno["Slno"] = 0;
			aSlno["IsBold"] = 0;
			aSlno["Particulars"] = "     |    | b | Over 4 years to 6 years";
			aSlno["ParticularsK"] = "     |    | © | 4 ªÀµÀðUÀ½AzÀ 6 ªÀµÀðUÀ¼ÀªÀgÉUÉ ºÉZÀÄÑ";
			// Slab '4' fills sub-row b and feeds the 30 percent row below.
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode='A' AND PRDSLABSUBID = '4'");
			agribal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["AgriBal"] = agribal/units;//Native units
			
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode='B' AND PRDSLABSUBID = '4'");
			alliedbal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["AlliedBal"] = alliedbal/units;//Native units
			
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode='C' AND PRDSLABSUBID = '4'");
			nonagribal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["NonAgriBal"] = nonagribal/units;//Native units
			
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode='D' AND PRDSLABSUBID = '4'");
			othersbal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["OthersBal"] = othersbal/units;//Native units
			myOutPutTable.Rows.Add(aSlno);
			//First Row
			aSlno = ProformaTable.NewRow();
			aSlno["slno"] = 0;
			aSlno["Particulars"] = "     | 2  | 30% of Item 3 (1) (b)";
			aSlno["ParticularsK"] = "     | 2  | 3 (1) (©) ¨Á©UÉ 30%";
			// Example: slab-4 balance 10000 gives 3000, stored as 3.
			percentage=(decimal)30;

			reservefunds = agribal==0?0:agribal*percentage/100;
			aSlno["AgriPR"] = reservefunds/units;
			aSlno["AgriPM"] = 0;
			reservefunds = alliedbal==0?0:alliedbal*percentage/100;
			aSlno["AlliedPR"] = reservefunds/units;
			aSlno["AlliedPM"] = 0;
			reservefunds = nonagribal==0?0:nonagribal*percentage/100;
			aSlno["NonAgriPR"] = reservefunds/units;
			aSlno["NonAgriPM"] = 0;
			reservefunds = othersbal==0?0:othersbal*percentage/100;
			aSlno["OthersPR"] = reservefunds/units;
			aSlno["OthersPm"] = 0;
			ProformaTable.Rows.Add(aSlno);

			//Thirdary RECord
			aSlno = myOutPutTable.NewRow();
			aSlno["Slno"] = 0;
			aSlno["IsBold"] = 0;
			aSlno["Particulars"] = "     |    | c | Over 6 years";
			aSlno["ParticularsK"] = "     |    | ¹ | DgÀÄ ªÀµÀðUÀ½VAvÀ ºÉZÀÄÑ";
			// Slab '5' fills sub-row c and feeds the 50 percent row.
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode='A' AND PRDSLABSUBID = '5'");
			agribal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["AgriBal"] = agribal/units;//Native units
			
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode='B' AND PRDSLABSUBID = '5'");
			alliedbal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["AlliedBal"] = alliedbal/units;//Native units
			
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode='C' AND PRDSLABSUBID = '5'");
			nonagribal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["NonAgriBal"] = nonagribal/units;//Native units
			
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode='D' AND PRDSLABSUBID = '5'");
			othersbal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["OthersBal"] = othersbal/units;//Native units
			myOutPutTable.Rows.Add(aSlno);
			//First Row
			aSlno = ProformaTable.NewRow();
			aSlno["slno"] = 0;
			aSlno["Particulars"] = "     | 3  | 50% of Item 3 (1) (c)";
			aSlno["ParticularsK"] = "     | 3  | 3 (1) (¹) ¨Á©UÉ 50%";
			percentage=(decimal)50;

			reservefunds = agribal==0?0:agribal*percentage/100;
			aSlno["AgriPR"] = reservefunds/units;
			aSlno["AgriPM"] = 0;
			reservefunds = alliedbal==0?0:alliedbal*percentage/100;
			aSlno["AlliedPR"] = reservefunds/units;
			aSlno["AlliedPM"] = 0;
			reservefunds = nonagribal==0?0:nonagribal*percentage/100;
			aSlno["NonAgriPR"] = reservefunds/units;
			aSlno["NonAgriPM"] = 0;
			reservefunds = othersbal==0?0:othersbal*percentage/100;
			aSlno["OthersPR"] = reservefunds/units;
			aSlno["OthersPm"] = 0;
			ProformaTable.Rows.Add(aSlno);
			

			// SECOND OVERDUE ROW
			aSlno = myOutPutTable.NewRow();
			aSlno["Slno"] = 0;
			aSlno["IsBold"] = 0;
			aSlno["Particulars"] = "     | 2  | Unsecured Overdues";
			aSlno["ParticularsK"] = "     | 2  | ¨sÀzsÀævÉ¬Ä®èzÀ ¨ÁQUÀ¼ÀÄ";
			
			// Slab '6' is the unsecured part of doubtful assets, and its provision is the full
			// balance.
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode='A' AND PRDSLABSUBID = '6'");
			agribal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["AgriBal"] = agribal/units;//Native units
			
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode='B' AND PRDSLABSUBID = '6'");
			alliedbal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["AlliedBal"] = alliedbal/units;//Native units
			
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode='C' AND PRDSLABSUBID = '6'");
			nonagribal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["NonAgriBal"] = nonagribal/units;//Native units
			
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode='D' AND PRDSLABSUBID = '6'");
			othersbal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["OthersBal"] = othersbal/units;//Native units
			myOutPutTable.Rows.Add(aSlno);
			
			//First Row
			aSlno = ProformaTable.NewRow();
			aSlno["slno"] = 0;
			aSlno["Particulars"] = "     | 4  | 100% of Item 3 (2)";
			aSlno["ParticularsK"] = "     | 4  | 3 (2) £ÉÃ ¨Á©UÉ 100%";

			// 100 percent needs no multiplication, so the balance is only scaled by units.
			aSlno["AgriPR"] = agribal/units;
			aSlno["AgriPM"] = 0;
			aSlno["AlliedPR"] = alliedbal/units;
			aSlno["AlliedPM"] = 0;
			aSlno["NonAgriPR"] = nonagribal/units;
			aSlno["NonAgriPM"] = 0;
			aSlno["OthersPR"] = othersbal/units;
			aSlno["OthersPm"] = 0;
			ProformaTable.Rows.Add(aSlno);

			//Fourth RECord
			aSlno = myOutPutTable.NewRow();
			aSlno["Slno"] = 0;
			aSlno["IsBold"] = 0;
			aSlno["Particulars"] = "  4  | Loss Assets";
			aSlno["ParticularsK"] = "  4  | D¹ÛUÀ¼À £ÀµÀÖ";
			
			// Slab '7' is loss assets, and its provision row below also takes the full balance.
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode='A' AND PRDSLABSUBID = '7'");
			agribal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["AgriBal"] = agribal/units;//Native units
			
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode='B' AND PRDSLABSUBID = '7'");
			alliedbal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["AlliedBal"] = alliedbal/units;//Native units
			
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)", "NpaLnCode='C' AND PRDSLABSUBID = '7'");
			nonagribal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["NonAgriBal"] =nonagribal/units;//Native units
			
			objModSum = sourceDS.Tables[0].Compute("SUM(BAL)","NpaLnCode='D' AND PRDSLABSUBID = '7'");
			othersbal = objModSum == System.DBNull.Value ? 0 : decimal.Parse(objModSum.ToString());
			aSlno["OthersBal"] =othersbal/units;//Native units
			myOutPutTable.Rows.Add(aSlno);
			//second Row
			aSlno = ProformaTable.NewRow();
			aSlno["slno"] = 0;
			aSlno["Particulars"] = "  4  | Loss Assets 100 % of Item 2(4)";
			aSlno["ParticularsK"] = "  4  | C¹ÛUÀ¼À £ÀµÀÖ 2(4) ¨Á© 100%";
			aSlno["AgriPR"] = agribal/units;
			aSlno["AgriPM"] = 0;
			aSlno["AlliedPR"] = alliedbal/units;
			aSlno["AlliedPM"] = 0;
			aSlno["NonAgriPR"] = nonagribal/units;
			aSlno["NonAgriPM"] = 0;
			aSlno["OthersPR"] = othersbal/units;
			aSlno["OthersPm"] = 0;
			ProformaTable.Rows.Add(aSlno);

			return myOutPutDS;
		}
		#endregion
		#region Annexure13(1505),Annexure10(1601)
		/// <summary>
		/// Produces one row per share-capital head with member counts and amounts for the current
		/// month: opening, new, left and closing, the amounts in thousands.
		/// </summary>
		public DataSet getAnnexure13(string condiString,string locID,string toDate,string yrStartDt)
		{
			BusinessRules.Account myAcc = new BusinessRules.Account();
			// The variable named ACLOANDS holds the heads under "#ACMASSHARECAPITAL"; its rows
			// drive both the filter and the output rows.
			DataSet ACLOANDS = myAcc.getByAcSuperID("#ACMASSHARECAPITAL");				
			//get the sub Ac Ledgerbalance Where Status Filter Available
			string strFilter = null;
			// Same quoted id-list building as in getAnnexure1, with a null result when no head is
			// found.
			foreach(DataRow aSubAcRow in ACLOANDS.Tables[0].Rows)
			{				
				if(strFilter  == null)
				{
					strFilter =  "'" + aSubAcRow["AcMastId"] + "'";
				}
				else
				{
					strFilter = strFilter + ",'" + aSubAcRow["AcmastId"] + "'";
				}
			}
			// The period starts at the first day of toDate's month, so the opening figures below
			// are month-opening figures.
			DateTime monthstartdt=Common.Utility.getMonthStartDt(DateTime.Parse(toDate));
			string FromDateNative=Common.Utility.CleanDate(monthstartdt.ToString());

			MISCRepDB objMISCRepDB = new MISCRepDB();
			// Sub-account status for that month; each row's AcParentId links it to a head from
			// ACLOANDS.
			DataSet SubAcShareLedgerbalanceDs = objMISCRepDB.getSubAcPeriodStatus(strFilter,FromDateNative,toDate,locID,null,condiString,"SHAREVIEWALL",yrStartDt);
			
			//create the OutPut structure first
			DataSet myOutPutDS = new DataSet();
			DataTable myOutPutTable = new DataTable();
			myOutPutTable.Columns.Add("Particulars", typeof(System.String));
			myOutPutTable.Columns.Add("ParticularsK", typeof(System.String));
			myOutPutTable.Columns.Add("AcPrintOrder", typeof(System.String));
			myOutPutTable.Columns.Add("OpNo", typeof(System.Decimal));
			myOutPutTable.Columns.Add("CurAddNo", typeof(System.Decimal));
			myOutPutTable.Columns.Add("CurLessNo", typeof(System.Decimal));
			myOutPutTable.Columns.Add("BalNo", typeof(System.Decimal));
			myOutPutTable.Columns.Add("OpBal", typeof(System.Decimal));
			myOutPutTable.Columns.Add("CurAddBal", typeof(System.Decimal));
			myOutPutTable.Columns.Add("CurLessBal", typeof(System.Decimal));
			myOutPutTable.Columns.Add("ClBal", typeof(System.Decimal));
			myOutPutDS.Tables.Add(myOutPutTable);

			int units=1000;
			// Rows keep the order in which the data layer returned the heads; AcPrintOrder is
			// copied for the report to sort on.
			foreach(DataRow headrow in ACLOANDS.Tables[0].Rows)
			{
				DataRow newRow = myOutPutTable.NewRow();
				newRow["Particulars"] = headrow["Account"];
				newRow["ParticularsK"] = headrow["AccountK"];
				newRow["AcPrintOrder"] = headrow["AcPrintOrder"];
				string strAcParentId=headrow["AcmastID"].ToString();
				object obj;
				// Each figure is scoped to this head by its AcParentId; the head id is spliced
				// into the filter as is.
				obj = SubAcShareLedgerbalanceDs.Tables[0].Compute("COUNT(AcmastId)","AcParentId ='" + strAcParentId + "' AND OPBAL<>0");
				newRow["OpNo"] = obj == System.DBNull.Value ? 0 : decimal.Parse(obj.ToString());
				// New members are those with zero opening and some credit in the month.
				obj = SubAcShareLedgerbalanceDs.Tables[0].Compute("COUNT(AcmastId)","AcParentId ='" + strAcParentId + "' AND Cr <> 0 AND OPBAL = 0");
				newRow["CurAddNo"] = obj == System.DBNull.Value ? 0 : decimal.Parse(obj.ToString());
				// Leavers are those that had an opening or a credit and closed at zero. Example:
				// OPBAL 0, CR 500, DR 500, CLBAL 0 counts as one addition and one leaver, and in
				// neither the opening nor the closing count.
				obj = SubAcShareLedgerbalanceDs.Tables[0].Compute("COUNT(AcmastId)","AcParentId ='" + strAcParentId + "' AND (OPBAL <> 0 or Cr <> 0) AND CLBAL = 0");
				newRow["CurLessNo"] = obj == System.DBNull.Value ? 0 : decimal.Parse(obj.ToString());
				obj = SubAcShareLedgerbalanceDs.Tables[0].Compute("COUNT(AcmastId)","AcParentId ='" + strAcParentId + "' AND CLBAL <> 0");
				newRow["BalNo"] = obj == System.DBNull.Value ? 0 : decimal.Parse(obj.ToString());
				
				// Amount columns use the same filters as the counts, so OpBal goes with OpNo and
				// ClBal with BalNo; every sum is divided by 1000.
				obj = SubAcShareLedgerbalanceDs.Tables[0].Compute("SUM(OPBAL)","AcParentId ='" + strAcParentId + "' AND OPBAL<>0");
				decimal amtBal = obj == System.DBNull.Value ? 0 : decimal.Parse(obj.ToString());
				newRow["OpBal"] = amtBal/units;


				obj = SubAcShareLedgerbalanceDs.Tables[0].Compute("SUM(CR)","AcParentId ='" + strAcParentId + "' AND Cr <> 0 AND OPBAL = 0");
				amtBal = obj == System.DBNull.Value ? 0 : decimal.Parse(obj.ToString());
				newRow["CurAddBal"] = amtBal/units;

				// Uses the leaver filter, so CurLessBal is the debits of members who closed out,
				// not all debits in the month.
				obj = SubAcShareLedgerbalanceDs.Tables[0].Compute("SUM(DR)","AcParentId ='" + strAcParentId + "' AND (OPBAL <> 0 or Cr <> 0) AND CLBAL = 0");
				amtBal = obj == System.DBNull.Value ? 0 : decimal.Parse(obj.ToString());
				newRow["CurLessBal"] = amtBal/units;

				obj = SubAcShareLedgerbalanceDs.Tables[0].Compute("SUM(CLBAL)","AcParentId ='" + strAcParentId + "' AND CLBAL <> 0");
				amtBal = obj == System.DBNull.Value ? 0 : decimal.Parse(obj.ToString());
				newRow["ClBal"] = amtBal/units;

				myOutPutTable.Rows.Add(newRow);
			}
			return myOutPutDS;
		}
		#endregion
		#region Annexure 6 (1506)
		/// <summary>
		/// Runs the loan DCB for the year up to toDate, then builds nine fixed rows: two bold
		/// headings, zero placeholder rows, and detail rows filled by setAnnexure6Data from
		/// term-type and agriculture filters.
		/// </summary>
		public DataSet getAnnexure6(string condiString,string toDate,string strLocId,string yrStartDt,string bookBeginDT)
		{
			// Retargets the caller's condition from ACMAST to LOANVIEWALL; string.Replace is
			// ordinal and case-sensitive, so only the exact upper-case text is rewritten.
			condiString = condiString.Replace("ACMAST","LOANVIEWALL");
			Loan.LnStatusConfig mylnStatusConfig = new Loan.LnStatusConfig();
			mylnStatusConfig.processInterest = true;
			mylnStatusConfig.lnStatusUpToDate = toDate;
			mylnStatusConfig.lnDcbFromDate = yrStartDt;
			Loan.LnDcB myLdcb = new Loan.LnDcB();
			// Interest processing is on here, and the DCB period runs from yrStartDt; "1=1" passes
			// no extra condition.
			DataSet  lnStatusDs = myLdcb.getDCB(condiString,yrStartDt,toDate,"1=1",null,mylnStatusConfig,strLocId,yrStartDt,bookBeginDT);

			DataSet myOutPutDS = new DataSet();
			DataTable myOutPutTable = new DataTable();
			myOutPutTable.Columns.Add("sno", typeof(System.String));
			myOutPutTable.Columns.Add("LnTermType", typeof(System.Int32));
			myOutPutTable.Columns.Add("IsBold", typeof(System.Int32));
			myOutPutTable.Columns.Add("Particulars", typeof(System.String));
			myOutPutTable.Columns.Add("ParticularsK", typeof(System.String));
			myOutPutTable.Columns.Add("dmdod", typeof(System.Decimal));						
			myOutPutTable.Columns.Add("dmdCur", typeof(System.Decimal));						
			myOutPutTable.Columns.Add("dmdTot", typeof(System.Decimal));						
			myOutPutTable.Columns.Add("TotRcpt", typeof(System.Decimal));
			myOutPutTable.Columns.Add("AdvRcpt", typeof(System.Decimal));
			myOutPutTable.Columns.Add("PercentTOTDC", typeof(System.Decimal));
			myOutPutTable.Columns.Add("IntDmdOd", typeof(System.Decimal));
			myOutPutTable.Columns.Add("IntDmdCur", typeof(System.Decimal));
			myOutPutTable.Columns.Add("IntTotRcpt", typeof(System.Decimal));
			myOutPutTable.Columns.Add("IntAdvRcpt", typeof(System.Decimal));
			myOutPutDS.Tables.Add(myOutPutTable);

			//First RECord
			DataRow nextRow = myOutPutTable.NewRow();
			// Heading rows are written field by field with zero figures.
			nextRow["sno"] = "I";
			nextRow["LnTermType"] = 0;
			nextRow["IsBold"] = 1;
			nextRow["Particulars"] = "Short - Terms";
			nextRow["ParticularsK"] = "C¯ÁàªÀ¢";
			nextRow["dmdod"] = 0;
			nextRow["dmdCur"] =0;
			nextRow["dmdTot"] =0;
			nextRow["TotRcpt"] = 0;
			nextRow["AdvRcpt"] = 0;
			nextRow["PercentTOTDC"] = 0;
			nextRow["IntDmdOd"] =0;
			nextRow["IntDmdCur"] = 0;
			nextRow["IntTotRcpt"] = 0;
			nextRow["IntAdvRcpt"] = 0;
			myOutPutDS.Tables[0].Rows.Add(nextRow);
			//Second RECord
			string condiStr = "LnTermType = 0 AND IsAgriculture = 1";
			nextRow = myOutPutDS.Tables[0].NewRow();
			// Short-term rows have LnTermType 0; agriculture and non-agriculture split on
			// IsAgriculture.
			setAnnexure6Data(lnStatusDs,nextRow,condiStr,1,0,0,"ST.(Agri)(including KCC)","C¯ÁàªÀ¢ (PÀÈ¶) (PÉ¹¹AiÀÄÄ M¼ÀUÉÆAqÀAvÉ)");
			myOutPutDS.Tables[0].Rows.Add(nextRow);
			//Third RECord
			condiStr = "LnTermType = 0 AND IsAgriculture = 0";
			nextRow = myOutPutDS.Tables[0].NewRow();
			setAnnexure6Data(lnStatusDs,nextRow,condiStr,2,0,0,"ST.(Non Agrl)","C¯ÁàªÀ¢ PÀÈ¶AiÉÄÃvÀgÀ");
			myOutPutDS.Tables[0].Rows.Add(nextRow);
			
			//Forth RECord
			nextRow = myOutPutTable.NewRow();
			nextRow["sno"] = "II";
			nextRow["LnTermType"] = 1;
			nextRow["IsBold"] = 1;
			nextRow["Particulars"] = "Medium Term / Long Term";
			nextRow["ParticularsK"] = "ªÀÄzsÁåªÀiÁªÀ¢ü / ¢ÃWÁðªÀ¢ü";
			nextRow["dmdod"] = 0;
			nextRow["dmdCur"] =0;
			nextRow["dmdTot"] =0;
			nextRow["TotRcpt"] = 0;
			nextRow["AdvRcpt"] = 0;
			nextRow["PercentTOTDC"] = 0;
			nextRow["IntDmdOd"] =0;
			nextRow["IntDmdCur"] = 0;
			nextRow["IntTotRcpt"] = 0;
			nextRow["IntAdvRcpt"] = 0;
			myOutPutDS.Tables[0].Rows.Add(nextRow);
			//Fifth RECord
			condiStr = "LnTermType <> 0 AND IsAgriculture = 1";
			nextRow = myOutPutDS.Tables[0].NewRow();
			// Medium and long term take every non-zero LnTermType.
			setAnnexure6Data(lnStatusDs,nextRow,condiStr,1,1,0,"MT/LT Agriculture","ªÀÄzsÁåªÀiÁªÀ¢ü / ¢ÃWÁðªÀ¢ü PÀÈ¶");
			myOutPutDS.Tables[0].Rows.Add(nextRow);
			//Sixth Record
			nextRow = myOutPutTable.NewRow();
			// A placeholder row with zero figures.
			nextRow["sno"] = "2";
			nextRow["LnTermType"] = 1;
			nextRow["IsBold"] = 0;
			nextRow["Particulars"] = "MT/LT (Conversion/Rephasement/Reschedulement)";
			nextRow["ParticularsK"] = "JAn/J¯ïn(¥ÀjªÀvÀð£É/ªÀÄgÀÄºÀAaPÉ/ªÀÄgÀÄ¤UÀ¢vÀ)";
			nextRow["dmdod"] = 0;
			nextRow["dmdCur"] =0;
			nextRow["dmdTot"] =0;
			nextRow["TotRcpt"] = 0;
			nextRow["AdvRcpt"] = 0;
			nextRow["PercentTOTDC"] = 0;
			nextRow["IntDmdOd"] =0;
			nextRow["IntDmdCur"] = 0;
			nextRow["IntTotRcpt"] = 0;
			nextRow["IntAdvRcpt"] = 0;
			myOutPutDS.Tables[0].Rows.Add(nextRow);
			//Seventh Record
			condiStr = "LnTermType <> 0 AND IsAgriculture = 0";
			nextRow = myOutPutDS.Tables[0].NewRow();
			setAnnexure6Data(lnStatusDs,nextRow,condiStr,3,1,0,"MT/LT (Non Agrl)","JAn/J¯ïn (PÀÈ¶AiÉÄÃvÀgÀ)");
			myOutPutDS.Tables[0].Rows.Add(nextRow);
			//Eighth Record
			condiStr = "LnTermType <> 0 AND OrgTypeId = '#SHG'";
			// The SHG row does not exclude the loans counted in the two MT/LT rows above, so its
			// figures are also contained in those rows.
			nextRow = myOutPutDS.Tables[0].NewRow();
			setAnnexure6Data(lnStatusDs,nextRow,condiStr,4,1,0,"SHGs","¸Àé¸ÀºÁAiÀÄ ¸ÀAWÀ");
			myOutPutDS.Tables[0].Rows.Add(nextRow);
			//Ninth RECord
			nextRow = myOutPutDS.Tables[0].NewRow();
			nextRow["sno"] = "5";
			nextRow["LnTermType"] = 1;
			nextRow["IsBold"] = 0;
			nextRow["Particulars"] = "Others";
			nextRow["ParticularsK"] = "EvÀgÀ";
			// Each expression is zero; the row is a zero placeholder like the headings.
			nextRow["dmdod"] = (Decimal)0/100;
			nextRow["dmdCur"] =(Decimal)0/100;
			nextRow["dmdTot"] =(Decimal)0/100;
			nextRow["TotRcpt"] = (Decimal)0/100;
			nextRow["AdvRcpt"] = (Decimal)0/100;
			nextRow["PercentTOTDC"] = (Decimal)0/100;
			nextRow["IntDmdOd"] =(Decimal)0/100;
			nextRow["IntDmdCur"] =(Decimal)0/100;
			nextRow["IntTotRcpt"] =(Decimal)0/100;
			nextRow["IntAdvRcpt"] = (Decimal)0/100;
			myOutPutDS.Tables[0].Rows.Add(nextRow);
			return myOutPutDS;
		}
		/// <summary>
		/// Fills one DCB row from sums over the rows matching strFilterCondiString: principal
		/// demand, receipts, the receipt-to-demand ratio, and interest demand and receipts, all in
		/// thousands apart from the ratio.
		/// </summary>
		private void setAnnexure6Data(DataSet sourceDs,DataRow myOutPutRow,string strFilterCondiString,int sno,int lnTermType,int isbold,string particulars,string particularsK)
		{
			object obj;
			decimal amt;
			int units=1000;
			// An int is stored into the string sno column and is converted when assigned.
			myOutPutRow["sno"] = sno;
			myOutPutRow["IsBold"] = isbold;
			myOutPutRow["LnTermType"] = lnTermType;
			myOutPutRow["Particulars"] =particulars;
			myOutPutRow["ParticularsK"] = particularsK;
			obj = sourceDs.Tables[0].Compute("SUM(DEMANDOD)", strFilterCondiString);
			amt = obj == System.DBNull.Value ? 0 : decimal.Parse(obj.ToString());
			myOutPutRow["dmdod"] = amt/units;
			// This first dmdCur value is overwritten below; the stored value is current demand
			// plus advance collection.
			obj = sourceDs.Tables[0].Compute("SUM(DEMANDcur)", strFilterCondiString);
			amt = obj == System.DBNull.Value ? 0 : decimal.Parse(obj.ToString());
			myOutPutRow["dmdCur"] = amt/units;

			obj = sourceDs.Tables[0].Compute("SUM(DEMANDcur)", strFilterCondiString);
			amt = obj == System.DBNull.Value ? 0 : decimal.Parse(obj.ToString());

			// Example: DEMANDcur 80000 and ADVANCECOL 20000 give dmdCur 100.
			obj = sourceDs.Tables[0].Compute("SUM(ADVANCECOL)", strFilterCondiString);
			amt += obj == System.DBNull.Value ? 0 : decimal.Parse(obj.ToString());
			myOutPutRow["dmdCur"] = amt/units;

			// Added from the already-scaled stored values, so dmdTot is also in thousands.
			myOutPutRow["dmdTot"] = decimal.Parse(myOutPutRow["dmdod"].ToString()) + decimal.Parse(myOutPutRow["dmdCur"].ToString());

			obj = sourceDs.Tables[0].Compute("SUM(TOTCOLLECTIONWITHADVCOL)", strFilterCondiString);
			amt = obj == System.DBNull.Value ? 0 : decimal.Parse(obj.ToString());
			myOutPutRow["TotRcpt"] = amt/units;

			obj = sourceDs.Tables[0].Compute("SUM(ADVANCECOL)", strFilterCondiString);
			amt = obj == System.DBNull.Value ? 0 : decimal.Parse(obj.ToString());
			myOutPutRow["AdvRcpt"] = amt/units;

			// Divides only when both sides are non-zero; otherwise 0. Example: TotRcpt 75 against
			// dmdTot 100 gives 0.75, a ratio rather than a percentage.
			if(decimal.Parse(myOutPutRow["TotRcpt"].ToString()) != 0 && decimal.Parse(myOutPutRow["dmdTot"].ToString()) != 0) 
			{
				amt = 	decimal.Parse(myOutPutRow["TotRcpt"].ToString()) /decimal.Parse(myOutPutRow["dmdTot"].ToString());
				// Math.Round with no mode rounds halves to even, so 0.125 becomes 0.12.
				amt = Math.Round(amt,2);
				myOutPutRow["PercentTOTDC"] = amt;
			}
			else
			{
				myOutPutRow["PercentTOTDC"] = 0;
			}
		
			// The four interest columns are plain scaled sums, independent of the principal ratio.
			obj = sourceDs.Tables[0].Compute("SUM(TOTINTOPDMD)", strFilterCondiString);
			amt = obj == System.DBNull.Value ? 0 : decimal.Parse(obj.ToString());
			myOutPutRow["IntDmdOd"] = amt/units;

			obj = sourceDs.Tables[0].Compute("SUM(TOTINTCURDMD)", strFilterCondiString);
			amt = obj == System.DBNull.Value ? 0 : decimal.Parse(obj.ToString());
			myOutPutRow["IntDmdCur"] = amt/units;

			obj = sourceDs.Tables[0].Compute("SUM(TOTCURRVDINT)", strFilterCondiString);
			amt = obj == System.DBNull.Value ? 0 : decimal.Parse(obj.ToString());
			myOutPutRow["IntTotRcpt"] = amt/units;

			obj = sourceDs.Tables[0].Compute("SUM(TOTADVANCERVDINT)", strFilterCondiString);
			amt = obj == System.DBNull.Value ? 0 : decimal.Parse(obj.ToString());
			myOutPutRow["IntAdvRcpt"] = amt/units;
		}
		#endregion
		#region  Annexure 7 (1603)
		/// <summary>
		/// Returns loan status rows with a non-zero balance, carrying overdue period slabs for the
		/// slab set prdSlabID; the DataSet comes back without reshaping.
		/// </summary>
		public DataSet getAnnexure7(string condiString,string toDate,string prdSlabID,string strLocID,string yrStartDt,string bookBeginDT)
		{
			//Get Data
			condiString = condiString.Replace("ACMAST","LOANVIEWALL");
			Loan.LnStatusConfig lnStatusCfg = new Loan.LnStatusConfig();
			lnStatusCfg.showLnODPeriodSlab = true;
			lnStatusCfg.prdSlabTrID = prdSlabID;
			// The config gets the cleaned date, while getLnStatusALL below receives toDate as
			// passed in.
			lnStatusCfg.lnStatusUpToDate = Common.Utility.CleanDate(toDate);
			Loan.LnStatus ln = new Loan.LnStatus();
			DataSet lnStatusDs = ln.getLnStatusALL(condiString,"LEDGBALANCE.BAL<>0",toDate,"1=1",null,lnStatusCfg,strLocID,yrStartDt,bookBeginDT);
			return lnStatusDs;

		}
		#endregion
		#region Annexure 12 (1606)
		/// <summary>
		/// Builds two tables: DEPOSITS lists each deposit head with opening and closing balances
		/// and surplus flags, and INVESTED splits total deposits into amounts retained, placed with
		/// banks, and lent.
		/// </summary>
		public DataSet getAnnexure12(string strLocID,string toDate,string yrStartDt,string yrEndDt)
		{
			int units=1000;
			BusinessRules.Account myAcc = new BusinessRules.Account();
			// Year-to-date deposit heads across all sections; OPBAL here is the year opening.
			DataSet DepositDS = myAcc.getRandDOpCl(yrStartDt,toDate,strLocID,"#ALL","#ACMASDEPOSITLIABILITIES");
			
			//From Condistring fromedate us to be changed to the month's first.
			DateTime monthstartdt=Common.Utility.getMonthStartDt(DateTime.Parse(toDate));
			// The same heads for the current month, used only for each head's month-opening
			// balance.
			DataSet DepositMonthDS = myAcc.getRandDOpCl(Common.Utility.CleanDate(monthstartdt.ToString()),toDate,strLocID,"#ALL","#ACMASDEPOSITLIABILITIES");
				
			
			DataSet myOutPutDS = new DataSet();
			// The surplus columns are 0 or 1 flags, not amounts, and INTRATE is always 0.
			DataTable myOutPutTable1 = new DataTable("DEPOSITS");
			myOutPutTable1.Columns.Add("Particulars", typeof(System.String));
			myOutPutTable1.Columns.Add("ParticularsK", typeof(System.String));
			myOutPutTable1.Columns.Add("OPBAL", typeof(System.Decimal));
			myOutPutTable1.Columns.Add("CLBAL", typeof(System.Decimal));
			myOutPutTable1.Columns.Add("CURSURPLUS", typeof(System.Int32));
			myOutPutTable1.Columns.Add("TOTSURPLUS", typeof(System.Int32));
			myOutPutTable1.Columns.Add("INTRATE", typeof(System.Decimal));
			myOutPutDS.Tables.Add(myOutPutTable1);

			DataRow newRow;
			decimal amt,amt1,clBal;
			decimal totalDepositsCL =0;
			object obj;
			foreach(DataRow ledgerRow in DepositDS.Tables[0].Rows)
			{
				newRow = myOutPutTable1.NewRow();
				newRow["Particulars"] = ledgerRow["Account"];
				newRow["ParticularsK"] =ledgerRow["AccountK"];
				amt = (ledgerRow.IsNull("OPBAL") ? 0 : decimal.Parse(ledgerRow["OPBAL"].ToString()));
				newRow["OPBAL"] = amt/units;
				// Closing balance with missing parts taken as zero. Example: OPBAL 100000, CR
				// 30000, DR 10000 gives 120000, stored as 120.
				clBal = (ledgerRow.IsNull("OPBAL") ? 0 : decimal.Parse(ledgerRow["OPBAL"].ToString())) +
					(ledgerRow.IsNull("CR") ? 0 : decimal.Parse(ledgerRow["CR"].ToString())) -
					(ledgerRow.IsNull("DR") ? 0 : decimal.Parse(ledgerRow["DR"].ToString()));
				// The total is kept unscaled, because the retained amount below is computed before
				// dividing by units.
				totalDepositsCL = totalDepositsCL + clBal;
				newRow["CLBAL"] = clBal/units;

				// The month-opening balance for this head, matched by AcmastId; a head missing
				// from the month data counts as 0.
				obj = DepositMonthDS.Tables[0].Compute("SUM(OPBAL)", "AcmastId ='" + ledgerRow["AcmastId"] +  "'");
				amt1 = obj == System.DBNull.Value ? 0 : decimal.Parse(obj.ToString());
				// CURSURPLUS is 1 only if the closing exceeds the month opening. With the example
				// above and a month opening of 125000, the flag is 0.
				if(clBal > amt1)
				{
					newRow["CURSURPLUS"] = 1;
				}
				else
				{
					newRow["CURSURPLUS"] = 0;
				}
				// TOTSURPLUS compares against the year opening; 120000 against 100000 sets it to
				// 1.
				if(clBal > amt)
				{
					newRow["TOTSURPLUS"] = 1;
				}
				else
				{
					newRow["TOTSURPLUS"] = 0;
				}
				
				newRow["INTRATE"] = 0;
				myOutPutTable1.Rows.Add(newRow);
			}

			DataTable myOutPutTable2 = new DataTable("INVESTED");
			myOutPutTable2.Columns.Add("Particulars", typeof(System.String));
			myOutPutTable2.Columns.Add("ParticularsK", typeof(System.String));
			myOutPutTable2.Columns.Add("CLBAL", typeof(System.Decimal));
			myOutPutTable2.Columns.Add("PERCENTAGE", typeof(System.Decimal));
			myOutPutDS.Tables.Add(myOutPutTable2);
			decimal totalInvested;

			// Investment total: the absolute opening sum plus debits minus credits. Example:
			// opening -500000, DR 100000, CR 50000 gives 550000.
			DataSet DCCBDeposits = myAcc.getRandDOpCl(yrStartDt,toDate,strLocID,"#ALL","#ACMASINVINDEPOSITS");
			obj = DCCBDeposits.Tables[0].Compute("SUM(OPBAL)", "1=1");
			totalInvested = obj == System.DBNull.Value ? 0 : decimal.Parse(obj.ToString());
			// Only the opening total is made positive; debits and credits then move it as for an
			// asset.
			totalInvested = totalInvested < 0 ?totalInvested * -1 : totalInvested; 
			obj = DCCBDeposits.Tables[0].Compute("SUM(DR)", "1=1");
			totalInvested = totalInvested + (obj == System.DBNull.Value ? 0 : decimal.Parse(obj.ToString()));
			obj = DCCBDeposits.Tables[0].Compute("SUM(CR)", "1=1");
			totalInvested = totalInvested - (obj == System.DBNull.Value ? 0 : decimal.Parse(obj.ToString()));

			decimal TotalLoans;
			// Loans use the same rule over the "#ACMASLOANSASSET" group.
			DataSet AcShLoanSubs = myAcc.getRandDOpCl(yrStartDt,toDate,strLocID,"#ALL","#ACMASLOANSASSET");
			obj = AcShLoanSubs.Tables[0].Compute("SUM(OPBAL)", "1=1");
			TotalLoans = obj == System.DBNull.Value ? 0 : decimal.Parse(obj.ToString());
			TotalLoans = TotalLoans < 0 ?TotalLoans * -1 : TotalLoans; 
			obj = AcShLoanSubs.Tables[0].Compute("SUM(DR)", "1=1");
			TotalLoans = TotalLoans + (obj == System.DBNull.Value ? 0 : decimal.Parse(obj.ToString()));
			obj = AcShLoanSubs.Tables[0].Compute("SUM(CR)", "1=1");
			TotalLoans = TotalLoans - (obj == System.DBNull.Value ? 0 : decimal.Parse(obj.ToString()));

			// Retained equals deposits minus investments minus loans, floored at zero. Example:
			// 1000000 - 300000 - 800000 = -100000, stored as 0.
			decimal retinThePACS= totalDepositsCL - totalInvested - TotalLoans;
			retinThePACS = retinThePACS < 0 ? 0 : retinThePACS; 
			newRow = myOutPutTable2.NewRow();
			newRow["Particulars"] = "a)Retained with the PACS for liquidity requirments";
			newRow["ParticularsK"] = "(J)¸ÀªÀiÁ¥À£ÀzÀ CUÀvÀåUÀ½UÉ ¥ÁåPïUÀ¼À°è G½¹PÉÆArgÀÄªÀÅzÀÄ";
			// The three rows are scaled here; PERCENTAGE is always 0.
			newRow["CLBAL"] = retinThePACS/units;
			newRow["PERCENTAGE"] = (Decimal)0;
			myOutPutTable2.Rows.Add(newRow);

			newRow = myOutPutTable2.NewRow();
			newRow["Particulars"] = "b)Deposits with the DCCB/Other Banks";
			newRow["ParticularsK"] = "(©)r¹¹© / EvÀgÀ ¨ÁåAPÀÄUÀ¼À°è oÉÃªÀtÂUÀ¼ÀÄ";
			newRow["CLBAL"] = totalInvested/units;
			newRow["PERCENTAGE"] = (Decimal)0;
			myOutPutTable2.Rows.Add(newRow);
			
			newRow = myOutPutTable2.NewRow();
			newRow["Particulars"] = "c)Deployed in loans and Advances";
			newRow["ParticularsK"] = "(¹)¸Á®UÀ¼ÀÄ ªÀÄvÀÄÛ ªÀÄÄAUÀqÀUÀ¼À°è vÉÆqÀV¸ÀÄªÀÅzÀÄ";
			newRow["CLBAL"] = TotalLoans/units;
			newRow["PERCENTAGE"] = (Decimal)0;
			myOutPutTable2.Rows.Add(newRow);

			return myOutPutDS;

		}
		#endregion
	}
	#endregion
}
