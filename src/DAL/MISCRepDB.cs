/*
 * Builds report queries as SQL text against account, loan and deposit views and returns each
 * result as a DataSet read over a new connection from DataBase. Each public method appends its
 * caller's filter, condition and order fragments into the statement as they are, while single
 * values such as dates and location ids pass through sqlEscape and are quoted. Balances are not
 * read from stored columns but computed in the query by database functions whose names start with
 * Common.Settings.dbFuncPfix: SubAcOpBal, SubAcClBal and ACCLBAL, each given a year-start date.
 * The sub account balance functions are always called with '#ALL' for both location and section,
 * so any location limit comes from the WHERE clause instead.
 */
using System;
using Common;
using System.Data;
using DataAccess;

namespace Mid.DAL
{
	/// <summary>
	/// Summary description for MISCRepDB.
	/// </summary>
	internal class MISCRepDB
	{
		/// <summary>
		/// Doubles every single quote so a value can sit inside a '...' SQL literal; for example
		/// O'Neil becomes O''Neil. A null value stays null.
		/// </summary>
		private static string sqlEscape(string value)
		{
			return value==null ? null : value.Replace("'","''");
		}

		/// <summary>
		/// Returns one row for each sub account under the parent ids in strAcParentIDInString, with
		/// its opening balance at strFromDt, its debit and credit totals from strFromDt to strToDt,
		/// and its closing balance. Accounts where all three of opening balance, debit and credit
		/// are zero are left out. strAcParentIDInString goes into IN(...) and strCondiString is
		/// ANDed in both the subquery and the outer query, so both must already be valid SQL.
		/// </summary>
		public DataSet getSubAcPeriodStatus(string strAcParentIDInString,string strFromDt,string strToDt,string strLocID,
												string strSecID, string strCondiString,string viewname,string yrStartDt)
		{
            string noLock = Common.Settings.dbNoLockString;
            viewname = viewname.ToUpper();

            string locCondi = viewname + ".LOCID = '" + sqlEscape(strLocID) + "'";
            string secCondi = "ACSUBSUM.SECID ='" + sqlEscape(strSecID) + "'";

            // A null, empty or '#ALL' location means no location filter, and 1=1 keeps the
            // surrounding AND chain valid.
            if (strLocID == null || strLocID == string.Empty || strLocID == "#ALL")
            {
                locCondi = "1=1";
            }
            // The section filter works the same way and applies only to the period totals, because
            // the opening balance subquery does not use secCondi.
            if (strSecID == null || strSecID == string.Empty || strSecID == "#ALL")
            {
                secCondi = "1=1";
            }

            //opening balance of each sub account
            string opBalTblString = "(SELECT " + viewname + ".AcmastId, ISNULL(" + Common.Settings.dbFuncPfix
                + "SubAcOpBal(" + viewname + ".AcmastId," + viewname + ".AcParentId,'"
                + sqlEscape(strFromDt) + "','" + sqlEscape(yrStartDt) + "','#ALL','#ALL'),0) AS OPBAL "
                + " FROM " + viewname + noLock
                + " WHERE " + viewname + ".AcParentID IN(" + strAcParentIDInString + ") AND "
                + locCondi + " AND " + strCondiString + ") AS SUBOPBAL";

            // The period totals come from AcSubSum rather than the view, so the location condition
            // is moved onto that table: VIEW.LOCID = 'X' becomes ACSUBSUM.LOCID = 'X', while 1=1
            // stays unchanged.
            locCondi = locCondi.Replace(viewname, "ACSUBSUM");

            //receipts and payments of each sub account in the period
            string rAndDTblString = "(SELECT AcSubId, SUM(Dr) AS Dr, SUM(Cr) AS Cr FROM AcSubSum  " + noLock
                + "   WHERE AcMastId IN (" + strAcParentIDInString + ") AND AcHeadId IN (" + strAcParentIDInString + ") AND "
                + locCondi + " AND " + secCondi
                + " AND DT >='" + sqlEscape(strFromDt) + "' AND DT <=' " + sqlEscape(strToDt)
                + "' GROUP BY AcSubId) AS SUBRANDD ";

            // The inner join to SUBOPBAL keeps only accounts that passed the opening balance
            // subquery, and the left join to SUBRANDD keeps accounts with no movement in the
            // period, whose DR and CR then read as 0. CLBAL = OPBAL + CR - DR; for example, an
            // opening 500 with credits 200 and debits 50 gives 650.
            string sqlCmd = "SELECT " + viewname + ".AcMastId," + viewname + ".Account," + viewname + ".AcParentId,"
                + viewname + ".Name, " + viewname + ".CategoryId," + viewname + ".CasteId," + viewname + ".sex,"
                + viewname + ".OrgTypeId, " + viewname + ".AcSuperID," + viewname + ".LocId,Caste.AllActId, "
                + viewname + ".AcParentName," + viewname + ".AcParentnameK," + viewname + ".AcPrintOrder, "
                + "SUBOPBAL.OPBAL,ISNULL(SUBRANDD.DR,0) AS DR,ISNULL(SUBRANDD.CR,0) AS CR, "
                + " ISNULL(SUBOPBAL.OPBAL,0) + ISNULL(SUBRANDD.CR,0) - ISNULL(SUBRANDD.DR,0) As CLBAL "
                + " FROM " + viewname + noLock
                + "  INNER JOIN " + opBalTblString
                + " ON " + viewname + ".AcmastId = SUBOPBAL.AcmastId "
                + " LEFT OUTER JOIN " + rAndDTblString
                + " ON " + viewname + " .Acmastid = SUBRANDD.AcSubId "
                + " LEFT OUTER JOIN Caste " + noLock
                + " ON " + viewname + ".Casteid = Caste.Casteid "
                + " WHERE " + viewname + ".AcParentID IN (" + strAcParentIDInString + ") AND " + strCondiString
                + " AND (SUBOPBAL.OPBAL <> 0 OR ISNULL(SUBRANDD.DR,0) <> 0 OR ISNULL(SUBRANDD.CR,0) <> 0) ";

            DataBase db = new DataBase();
            DataSet ds;
            // The connection is disposed when the using block ends, which is after the DataSet has
            // already been filled and returned.
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sqlCmd);
                return ds;
            }
		}

		/// <summary>
		/// Returns each loan account joined to its latest credit limit row only, with that row's
		/// effect date and amount as LimitAmount.
		/// </summary>
		public DataSet getLoanCreditLimitSanctionList(string filterString, string orderString)
		{

            string sqlCmd = null;
            // An empty order string would leave a bare ORDER BY, so a default column list is used
            // instead.
            if (orderString == null || orderString == string.Empty)
            {
                orderString = "LoanViewAll.BrPfix,LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }

            // Within one account, the subquery's MAX over account id, effect date converted with
            // style 21, and tno picks the latest effect date, because style 21 text sorts in date
            // order. tno decides between rows that share a date. The outer query then keeps only
            // rows whose same concatenation is in that set. filterString is applied only inside
            // the subquery, so it limits which accounts' latest rows are chosen.
            sqlCmd = "SELECT loanviewall.*,LimitCCLDetAll.effectdt,"
                 + "  LimitCCLDetAll.Amount As LimitAmount, Caste.AllActID As CasteActID  FROM LOANVIEWALL "
                 + Common.Settings.dbNoLockString + " INNER JOIN "
                 + "LimitCCLDetAll " + Common.Settings.dbNoLockString
                 + " ON LoanViewAll.Acmastid = LimitCCLDetAll.Acmastid "
                 + " LEFT OUTER JOIN Caste "
                 + Common.Settings.dbNoLockString + " ON LoanViewAll.CasteID = Caste.CasteID "
                 + " WHERE LimitCCLDetAll.ACMASTID + convert(varchar(20),LimitCCLDetAll.EFFECTdt,21) + LimitCCLDetAll.tno "
                 + " IN "
                 + "(select MAX(LimitCCLDetAll.acmastid +convert(varchar(20),LimitCCLDetAll.effectdt,21)+ LimitCCLDetAll.tno) "
                 + " FROM  LimitCCLDetAll INNER JOIN LoanViewAll "
                 + " ON LimitCCLDetAll.Acmastid = LoanViewAll.AcmastId "
                 + " WHERE " + filterString //add filterString here to do the filter.
                 + " group by LimitCCLDetAll.acmastid)"
                 + " ORDER BY " + orderString;


            DataBase db = new DataBase();
            DataSet ds;
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sqlCmd);
                return ds;
            }
		}
		/// <summary>
		/// Returns loan accounts together with their total VoLoanDetPr debit as ISSUEAMOUNT. The
		/// inner join drops accounts with no matching debit rows. filterString limits both the
		/// subquery and the outer query, while dtFilterString limits only the subquery, so it must
		/// refer to columns that are visible in the VoLoanDetPr join.
		/// </summary>
		public DataSet getLoanIssueList(string filterString,string dtFilterString,string orderString)
		{
			#region Function to get the list of Loans issued in the period
            
            string sqlCmd = null;
            if (orderString == null || orderString == string.Empty)
            {
                orderString = "LoanViewAll.BrPfix,LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }

            
			//prepare the sub select inner join table
            string issueTblString = "(SELECT LoanViewAll.AcmastId , SUM(VoLoanDetPr.Dr) AS Dr "
                + "FROM VoLoanDetPr "
                + " INNER JOIN LoanViewAll ON VoLoanDetPr.AcSubId = "
                + "LoanViewAll.acmastid "
                + " WHERE " + filterString
                + " AND " + dtFilterString
                + " GROUP BY LoanViewAll.AcmastId) AS LNISSUE";

            sqlCmd = "SELECT LoanViewAll.*,LNISSUE.DR AS ISSUEAMOUNT,  " +
                "Caste.AllActID AS CasteActID " +
                " FROM LoanViewAll " + Common.Settings.dbNoLockString + " INNER JOIN " + issueTblString +
                " ON LoanViewAll.Acmastid = LNISSUE.AcmastId" +
                " LEFT OUTER JOIN Caste " + Common.Settings.dbNoLockString + 
                " ON LoanViewAll.CasteID = Caste.CasteId " +
                " WHERE " + filterString +
                " ORDER BY " + orderString;


			DataBase db=new DataBase();
			DataSet ds;
			using(IDbConnection conn=db.GetConnection())
			{

				ds=db.ExecuteDataset(conn,CommandType.Text,sqlCmd);
				return ds;
			}
			#endregion
		}
		/// <summary>
		/// Returns loan accounts with their closing balance at statusDate as BAL, with the sign
		/// reversed by * -1. Each row also carries the local-language name and address fields from
		/// AcSubK and the caste's AllActID.
		/// </summary>
		public DataSet getLoanBalList(string filterCondiString,string balCondiString,string statusDate,string orderString,string yrStartDt)
		{
            // '1=1' is treated as empty here as well, so a placeholder condition never reaches
            // ORDER BY.
            if (orderString == null || orderString == string.Empty || orderString == "1=1")
            {
                orderString = "LoanViewAll.BrPfix,LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }

            string sqlCmd = "SELECT LoanViewAll.*, ISNULL(" + Common.Settings.dbFuncPfix
                + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + sqlEscape(statusDate) + "','" + sqlEscape(yrStartDt)
                + "','#ALL','#ALL'),0) * -1 AS BAL, "
                + " AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK,Caste.AllActID As CasteActID";

            // AcSubK is left-joined on the trimmed configured language, taking rows where
            // PartyLang is null or matches that language. Accounts without such a row still
            // appear, with null K fields.
            sqlCmd = sqlCmd + " FROM LoanViewAll " + Common.Settings.dbNoLockString
                + " LEFT OUTER JOIN AcSubK " + Common.Settings.dbNoLockString
                + " ON LoanViewAll.AcMastId = AcSubK.AcMastId "
                + " AND AcSubK.Lang ='" + Common.Settings.generalSetting.lang.Trim()
                + "' AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Common.Settings.generalSetting.lang.Trim()
                + "') LEFT OUTER JOIN Caste ON LoanViewAll.CasteId = Caste.CasteId "
                + " WHERE " + filterCondiString;

            // '#ALL' means no balance filter.
            if (balCondiString == "#ALL")
            {
                sqlCmd = sqlCmd + " ORDER BY " + orderString;
            }
            else
            {
                //the balance condition refers to the ledger balance, replace it by the closing balance function
                balCondiString = balCondiString.Replace("LEDGBALANCE.BAL", "ISNULL(" + Common.Settings.dbFuncPfix
                    + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + sqlEscape(statusDate) + "','" + sqlEscape(yrStartDt)
                    + "','#ALL','#ALL'),0) * -1");

                sqlCmd = sqlCmd + " AND " + balCondiString + " ORDER BY " + orderString;
            }

            DataBase db = new DataBase();
            DataSet ds;
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sqlCmd);
                return ds;
            }
		}
		/// <summary>
		/// Lists accounts under '#ACMASLOANSASSET' whose closing balance at asondate is above zero,
		/// with that balance as BAL and its sign not reversed.
		/// </summary>
		public DataSet getLoanMinusBalList(string locID,string asondate,string yrStartDt)
		{
			#region Functoin to get the List of minus Balance Loan Accounts

			asondate=Utility.CleanDate(asondate);
			//if locID is empty condifion string should not include locId
			//if locID has loccode then condition string should include locId

            string condiString = "SELECT LoanViewAll.AcParentName,LoanViewAll.AcPfix, LoanViewAll.Account,LoanViewAll.Name, ISNULL(" + Common.Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" +
                sqlEscape(asondate) + "','" + sqlEscape(yrStartDt) + "','#ALL','#ALL'),0) AS BAL " +
                " FROM LOANVIEWALL " +
                " WHERE LoanViewAll.AcSuperID ='#ACMASLOANSASSET' AND " +
                " ISNULL(" + Common.Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" +
                sqlEscape(asondate) + "','" + sqlEscape(yrStartDt) + "','#ALL','#ALL'),0) > 0";

            // The location test is appended after the balance test and ANDed with it. A null,
            // empty or '#ALL' locID adds nothing.
            if ((locID != null && locID != string.Empty && locID != "#ALL"))
            {
                condiString = condiString + " AND LoanViewAll.LocId ='" + sqlEscape(locID) + "'";
            }
			
			DataBase db=new DataBase();
			DataSet ds;
			using(IDbConnection conn=db.GetConnection())
			{

				ds=db.ExecuteDataset(conn,CommandType.Text,condiString);
				return ds;
			}
			#endregion
				
		}

		/// <summary>
		/// Has the same shape as getLoanMinusBalList, but runs over DepositViewAll for
		/// '#ACMASDEPOSITLIABILITIES' and keeps accounts whose closing balance is below zero.
		/// </summary>
		public DataSet getDepositMinusBalList(string locID,string asondate,string yrStartDt)
		{
			#region Functoin to get the List of minus Balance Deposit Accounts.Here check wether plus

			asondate=Utility.CleanDate(asondate);
			//if locID is empty condifion string should not include locId
			//if locID has loccode then condition string should include locId
            string condiString = "SELECT DepositViewAll.AcParentName,DepositViewAll.AcPfix, DepositViewAll.Account,DepositViewAll.Name, ISNULL(" + Common.Settings.dbFuncPfix + "SubAcClBal(DepositViewAll.AcmastId,DepositViewAll.AcParentId,'" + sqlEscape(asondate) + "','" + sqlEscape(yrStartDt) + "','#ALL','#ALL'),0) AS BAL " +
                " FROM DepositViewAll " +
                " WHERE DepositViewAll.AcSuperID ='#ACMASDEPOSITLIABILITIES' AND " +
                " ISNULL(" + Common.Settings.dbFuncPfix + "SubAcClBal(DepositViewAll.AcmastId,DepositViewAll.AcParentId,'" +
                sqlEscape(asondate) + "','" + sqlEscape(yrStartDt) + "','#ALL','#ALL'),0) < 0";

			if((locID!=null&&locID!=string.Empty&&locID!="#ALL"))
			{
				condiString=condiString + " AND DepositViewAll.LocId ='" + sqlEscape(locID) + "'";
			}
			
			DataBase db=new DataBase();
			DataSet ds;
			using(IDbConnection conn=db.GetConnection())
			{

				ds=db.ExecuteDataset(conn,CommandType.Text,condiString);
				return ds;
			}
			#endregion
		}

		/// <summary>
		/// Returns accounts of the eight listed super account groups whose total balance at date is
		/// not zero, ordered by PNAME and then ACSUPERID. locId is passed to ACCLBAL directly, with
		/// no '#ALL' substitution, and the section argument is fixed to '#ALL'.
		/// </summary>
		public DataSet getProgressRep1(string date,string locId,string yrStartDt)
		{
			#region Function to get all the Accounts with their TotBal

            // The function call is built once and used both as TOTBAL and in the WHERE, because an
            // alias cannot be tested there.
            string strCondaPart1 = Common.Settings.dbFuncPfix + "ACCLBAL(ACCOUNT.ACMASTID,'" + sqlEscape(date) + "','" + sqlEscape(yrStartDt) + "','" + sqlEscape(locId) + "','#ALL')";
            
            string sqlStr = "SELECT ACPARENTID,ACPARENTNAME,ACMASTID,ACSUPERID,ACCOUNT,ACCOUNTK,HASSUBAC, ISNULL("
                + strCondaPart1
                + ",0) AS TOTBAL "
                + " FROM ACCOUNT WHERE Acsuperid IN('#ACMASSHARECAPITAL','#ACMASDEPOSITLIABILITIES'," +
                "'#ACMASLOANSASSET','#ACMASINVESTMENTS','#ACMASFUNDS','#ACMASBANKACCOUNTS','#ACMASSALE','#ACMASLOANSBORROWINGS') " +
                " AND ISNULL("
                + strCondaPart1 + ",0) <> 0  ORDER BY PNAME,ACSUPERID";

			DataBase db=new DataBase();
			DataSet ds;
			using(IDbConnection conn=db.GetConnection())
			{

				ds=db.ExecuteDataset(conn,CommandType.Text,sqlStr);
				return ds;
			}
			#endregion
		}

	}
}
