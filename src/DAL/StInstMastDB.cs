/*
 * Saves standing instructions (StInstMast with child tables StIRefMast and StIRefTrack) and
 * answers the queries built on them. Inside one transaction, post first rejects a duplicate active
 * instruction. It then numbers new entries, copies the master TNO onto the child rows and runs the
 * four DataBase update steps. When the instruction is not stopped, it also sets IsStndInstuYN on
 * the AcExtra rows of both the debit and credit sub-accounts. updateIsStopFlag stops many
 * instructions in one transaction. The other public methods each open their own connection and
 * return query results; ID arguments are escaped, while condition fragments are inserted as given.
 */
using System;
using System.Data;


using DataAccess;

using Common;

using Mid.DS;

namespace Mid.DAL
{
	/// <summary>
	/// Summary description for StInstMastDB.
	/// </summary>
	public class StInstMastDB
	{
		/// <summary>
		/// The duplicate check runs inside the transaction before numbering, so a rejected
		/// instruction never takes a number. replanceTranNoToOthers runs after
		/// createNewTransactionNumber, so the child rows copy the master TNO as that step leaves
		/// it. The AcExtra flags are written in the same transaction, so all of them commit
		/// together with the instruction. The dataset must hold at least one StInstMast row,
		/// because only Rows[0] is read.
		/// </summary>
		public bool post(StInstMastDS stInstMastDS, EntryEnum entry)
		{
			DataBase dataBase = new DataBase();
			IDbTransaction tran = null;
			NomastDB nomastDB = new NomastDB();

			try 
			{
				using (IDbConnection conn = dataBase.GetConnection()) 
				{
					tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);

					DataRow stInstMastRow = stInstMastDS.Tables["StInstMast"].Rows[0];

					//validate for duplicate instructions
					if(!validateDuplicateSInstrutions(stInstMastRow, entry, tran, dataBase))
					{
						throw new Exception("DUPLICATE INSTRUCTION : First Stop the previous instruction and continue..");
					}

					if(entry == EntryEnum.New)
					{
						nomastDB.createNewTransactionNumber(stInstMastRow,"StInstNo","Dt",tran,dataBase);
					}
					
					//replace tranno in ref mast and ref track
					replanceTranNoToOthers(stInstMastDS);

					dataBase.prepareDsForUpdation(stInstMastDS, "StInstMast", entry);
					dataBase.TrackUpdate(stInstMastDS, entry, tran, "StInstMast", "StInstMastId");
					dataBase.UpdateDataset(stInstMastDS, entry, tran, "StInstMast", "StInstMastId");
					dataBase.UpdateDataForHO(stInstMastDS, entry, tran, "StInstMast", "StInstMastId");	

					//if IsStop = 0, then update AcExtra.IsStndInstuYN = 1 and if IsStop = 1, do not touch the AcExtra
					if(int.Parse(stInstMastDS.Tables["StInstMast"].Rows[0]["IsStop"].ToString()) == 0)
					{
						DataRow stInstMastDR = stInstMastDS.Tables["StInstMast"].Rows[0];
						string strEditDateTime = Utility.CleanDateTime(stInstMastDR["Edt"].ToString());
						SubAccountDB subAccountDB = new SubAccountDB();
						
						//debitAcExtraDS
						DataSet debitAcExtraDS  =subAccountDB.getAcExtaRowByAcMastID(stInstMastDR["DrAcSubId"].ToString());
						debitAcExtraDS.Tables[0].TableName = "AcExtra";

						//build debitAcExtraDS
						foreach(DataRow debitExtraAcMastDR in debitAcExtraDS.Tables["AcExtra"].Rows)
						{
							debitExtraAcMastDR["IsStndInstuYN"] = 1;
							debitExtraAcMastDR["Edt"] = strEditDateTime;
						}

						dataBase.updateDataSetDirect(debitAcExtraDS,EntryEnum.Modify,tran);
						dataBase.UpdateDataForHO(debitAcExtraDS,EntryEnum.Modify,tran,"AcExtra","AcExtraID");
						
						//creditAcExtraDS
						DataSet creditAcExtraDS  = subAccountDB.getAcExtaRowByAcMastID(stInstMastDR["CrAcSubId"].ToString());
						creditAcExtraDS.Tables[0].TableName = "AcExtra";

						//build creditAcExtraDS
						foreach(DataRow creditExtraAcMastDR in creditAcExtraDS.Tables["AcExtra"].Rows)
						{
							creditExtraAcMastDR["IsStndInstuYN"] = 1;
							creditExtraAcMastDR["Edt"] = strEditDateTime;
						}

						dataBase.updateDataSetDirect(creditAcExtraDS,EntryEnum.Modify,tran);
						dataBase.UpdateDataForHO(creditAcExtraDS,EntryEnum.Modify,tran,"AcExtra","AcExtraID");
					
					}

					tran.Commit();
					return true;
				}
			} 
			catch (Exception e)
			{
				throw e;
			}
			finally 
			{
				if (tran != null)
					tran.Dispose();
			}
		}
	
		public void fillByID(StInstMastDS stInstMastDS, string stInstMastId)
		{
			DataBase dataBase = new DataBase();
			using (IDbConnection conn = dataBase.GetConnection()) 
			{
				// FillDatasetByID is told about StIRefMast and StIRefTrack; fillExtraTablesByID
				// fills those two tables separately, matching on FactStInstMastId.
				dataBase.FillDatasetByID(stInstMastDS, conn, "StInstMastId", stInstMastId, 0,
					"StIRefMast", "StIRefTrack");
			}
		}

		public void fillExtraTablesByID(StInstMastDS stInstMastDS, string stInstMastId)
		{

			DataBase dataBase = new DataBase();

			// Both child queries keep rows with r other than 5 and sort them by SlNo.
			string commandString="SELECT * FROM StIRefMast "+Settings.dbNoLockString+" WHERE FactStInstMastId = '"+escapeSqlValue(stInstMastId)+"' AND r<>5 order by SlNo ";

			IDbCommand cmd = dataBase.getSqlStringCommand(commandString);
			dataBase.FillDataset(cmd,stInstMastDS,"StIRefMast");

			commandString="SELECT * FROM StIRefTrack "+Settings.dbNoLockString+" WHERE FactStInstMastId = '"+escapeSqlValue(stInstMastId)+"' AND r<>5 order by SlNo ";

			cmd = dataBase.getSqlStringCommand(commandString);
			dataBase.FillDataset(cmd,stInstMastDS,"StIRefTrack");
		}
		
		/// <summary>
		/// Rows marked Deleted are skipped, since writing to a deleted DataRow throws. Every other
		/// child row gets the master TNO, whether it is new or existing.
		/// </summary>
		private void replanceTranNoToOthers(StInstMastDS stInstMastDS)
		{
			foreach(DataRow optionTranRow in stInstMastDS.Tables["StIRefMast"].Rows)
			{
				if(optionTranRow.RowState == DataRowState.Deleted)
				{
					continue;
				}

				optionTranRow["TNO"] = stInstMastDS.Tables["StInstMast"].Rows[0]["TNO"];
			}

			foreach(DataRow optionAccRow in stInstMastDS.Tables["StIRefTrack"].Rows)
			{
				if(optionAccRow.RowState == DataRowState.Deleted)
				{
					continue;
				}

				optionAccRow["TNO"] = stInstMastDS.Tables["StInstMast"].Rows[0]["TNO"];
			}
		}

		/// <summary>
		/// Only instruction type 7 (matched on DrAcSubId) and type 2 (matched on CrAcSubId) are
		/// checked; any other type passes. If an active instruction exists for the account (R = 0,
		/// T = 0, IsStop = 0), a New entry fails. A modification fails only when the found ID
		/// differs from the row's own StInstMastID; for example, editing instruction A, whose
		/// account points back to A, passes.
		/// </summary>
		private bool validateDuplicateSInstrutions(DataRow stInstMastRow, EntryEnum entry, 
			IDbTransaction tran, DataBase dataBase)
		{
			bool st = true;
			int instrType = int.Parse(stInstMastRow["SInstTrType"].ToString());
			string stInstMastId=null;

			switch(instrType)
			{
				case 7 :
					stInstMastId = getStInstMastId("DrAcSubId ='" +escapeSqlValue(stInstMastRow["DrAcSubId"].ToString())+"'", dataBase, tran);
					break;
				case 2 :
					stInstMastId = getStInstMastId("CrAcSubId ='" +escapeSqlValue(stInstMastRow["CrAcSubId"].ToString())+"'", dataBase, tran);
					break;
			}

			if(stInstMastId != null && stInstMastId != string.Empty)
			{
				if(entry == EntryEnum.New)
				{
					st = false;
				}
				else
				{
					if(stInstMastId != stInstMastRow["StInstMastID"].ToString())
					{
						st=false;
					}
				}
			}

			return st;
		}

		/// <summary>
		/// Runs on the caller's transaction, so it sees that transaction's own uncommitted writes.
		/// It returns the first column of the first matching row, cast to string.
		/// </summary>
		private string getStInstMastId(string filterString, DataBase database,IDbTransaction tran)
		{
			string commandString = "SELECT StInstMastID FROM StInstMast WHERE R = 0 AND T = 0  AND IsStop = 0 AND " + filterString;

			return (string)database.ExecuteScalar(tran, CommandType.Text, commandString);
		}

		/// <summary>
		/// Each row in foundStopRows gets one UPDATE setting ISSTOP = 1, the cleaned stop date, the
		/// fixed reason AUTO-NOT APPLICABLE and EDT set to the current entry date, all in one
		/// transaction. An empty array commits nothing and still returns true. A failure is
		/// rethrown as a plain Exception carrying only the original message.
		/// </summary>
		public bool updateIsStopFlag(DataRow[] foundStopRows, string stopdt)
		{
			DataBase dataBase = new DataBase();
			IDbTransaction tran = null;
			string strUpdateCommandString;
			string nulldt = escapeSqlValue(Utility.CleanDateTime(dataBase.GetEntrydt().ToString()));
			stopdt = escapeSqlValue(Utility.CleanDate(stopdt));

			try
			{
				using(IDbConnection conn = dataBase.GetConnection())
				{
					tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);

					foreach(DataRow stInstMastDR in foundStopRows)
					{
						strUpdateCommandString = "UPDATE STINSTMAST SET ISSTOP = 1,STOPDT ='"+ stopdt +"',STOPREASON ='AUTO-NOT APPLICABLE'" 
												+",EDT ='"+ nulldt +"' WHERE STINSTMASTID ='" + escapeSqlValue(stInstMastDR["STINSTMASTID"].ToString()) + "'";

						dataBase.ExecuteNonQuery(tran, CommandType.Text, strUpdateCommandString);
					}

					tran.Commit();
					return true;
				}
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				if (tran != null)
					tran.Dispose();
			}
		}

		public DataSet getentityproperty(string stInstMastId)
		{
			// Filters on R = 0 only, so rows with any T value are returned.
			string commandString = @"SELECT StInstMast.* FROM StInstMast "+Settings.dbNoLockString+" WHERE (StInstMast.R = 0) AND StInstMast.StInstMastId='"+ escapeSqlValue(stInstMastId) +"'";

			DataBase dataBase = new DataBase();
			DataSet dataSet;
			using(IDbConnection conn = dataBase.GetConnection()) 
			{
				dataSet = dataBase.ExecuteDataset(conn,	CommandType.Text, commandString);
			}

			return dataSet;
		}

		public DataSet getStInstMastListByCondi(string paraCondition)
		{
			// paraCondition must be a complete SQL condition; the newest TNO comes first.
			string commandString = "SELECT StInstMastID, Dt, StInstNo, LocID, MID, SecID,  DrAcPfix, DrAccount, CrAcPfix, CrAccount,"
				+" drshortac,drvcno,crshortac,crvcno  FROM StInstAll "+Settings.dbNoLockString+" WHERE T = 0 AND " + paraCondition + " ORDER BY TNO desc";

			DataBase dataBase=new DataBase();
			DataSet dataSet;
			using(IDbConnection conn=dataBase.GetConnection()) 
			{
				dataSet = dataBase.ExecuteDataset(conn, CommandType.Text, commandString);
			}

			return dataSet;
		}

		public DataSet getStIRefTrackList(string strStIRefMastIdList)
		{
			// strStIRefMastIdList is placed inside IN (...) unchanged, so it must be a non-empty,
			// comma-separated list of already quoted IDs, e.g. 'A','B'.
			string commandString = "SELECT StIRefTrackID, StInstMastId, StIRefMastID, StIRefParentId, StIRefBaseId, FactStInstMastId " 
				+ " FROM StIRefTrack "+Settings.dbNoLockString+" WHERE R = 0  AND T = 0 AND " +
				" StIRefMastID IN (" + strStIRefMastIdList +")"; 
			
			DataBase dataBase=new DataBase();
			DataSet dataSet;
			using(IDbConnection conn=dataBase.GetConnection()) 
			{
				dataSet = dataBase.ExecuteDataset(conn, CommandType.Text, commandString);
			}

			return dataSet;	
		}

		/// <summary>
		/// The derived table STinstruBal nets StiIn minus StiOut for each instruction and
		/// StIRefMast pair, using only active instructions whose StEntityID is #STI, and keeps the
		/// latest Dt. The outer query keeps positive balances, so in 500 and out 300 gives 200 and
		/// is listed, while in 300 and out 300 gives 0 and is dropped. It also drops closed debit
		/// or credit accounts and adds DRSUBBAL from the SubAcClBal function named with
		/// Settings.dbFuncPfix. Both condition arguments must be complete SQL conditions.
		/// </summary>
		public DataSet getPendingSInstruList(string paraBalCondiString, string paraMastCondiString, string date, string yrStartDt)
		{
			if(date!=null)
				date=escapeSqlValue(Utility.CleanDate(date));

			string balCommandString="(SELECT StInstRefSum.StInstMastId, StInstRefSum.StIRefMastID, "+
				" SUM(StInstRefSum.StiIn - StInstRefSum.StiOut) AS BalInOut,"+
				" Max(StInstRefSum.Dt) AS Dt"+
				" FROM StInstRefSum "+Settings.dbNoLockString+" INNER JOIN StInstMast ON StInstRefSum.StInstMastId = StInstMast.StInstMastId"+
				" WHERE StInstMast.R = 0 AND StInstMast.T =0 AND StInstMast.IsStop =0 "+
				" AND StInstMast.StEntityID ='#STI' AND " + paraBalCondiString+
				" GROUP BY StInstRefSum.StInstMastId,StInstRefSum.StIRefMastID) AS STinstruBal";
					
			string commandString = "SELECT STinstruBal.StInstMastId,STinstruBal.StIRefMastID, ISNULL(STinstruBal.BalInOut,0) As BalInOut,"+
				" StIRefMast.Dt,StInstAll.*,"+
				" isnull("+Settings.dbFuncPfix+"SubAcClBal(StInstAll.DrAcSubId,StInstAll.DrAcmastId,'"+date+"','"+escapeSqlValue(yrStartDt)+"','#ALL','#ALL'),0) AS DRSUBBAL"+

				" FROM " + balCommandString +
				" INNER JOIN StInstAll "+Settings.dbNoLockString+" ON STinstruBal.StInstMastId = StInstAll.StInstMastId "+
				" INNER JOIN StIRefMast "+Settings.dbNoLockString+" ON STinstruBal.StIRefMastID = StIRefMast.StIRefMastId AND StIRefMast.R = 0 "+
				" WHERE  ISNULL(STinstruBal.BalInOut,0) > 0 AND " + paraMastCondiString + " AND StInstAll.DrIsClosed =0 and StInstAll.CrIsClosed = 0 ";

			// The balance-date limit applies only when a date is given. Instructions with
			// ISSTOPENDDT = 1 are kept only while TODT is on or after that date.
			if(date!=null)
				commandString+=" AND STinstruBal.Dt <='"+date+"'";
			commandString+=" AND (StInstAll.ISSTOPENDDT = 0 OR (StInstAll.ISSTOPENDDT = 1 AND StInstAll.TODT >='"+ date +"'))"+
				" ORDER BY StInstAll.Pfix,StInstAll.Vcno,StInstAll.Sfix";

			DataBase dataBase=new DataBase();
			DataSet dataSet;
			using(IDbConnection conn=dataBase.GetConnection()) 
			{
				dataSet = dataBase.ExecuteDataset(conn, CommandType.Text, commandString);
			}
			
			return dataSet;	
		}

		public DataSet getStIRefMastByID(string paraStIRefMastID)
		{
			string commandString = "SELECT StIRefMast.* FROM StIRefMast "+Settings.dbNoLockString+" "+
				" WHERE (T = 0) AND (R = 0) AND StIRefMastID = '"+escapeSqlValue(paraStIRefMastID)+"'";

			DataBase dataBase=new DataBase();
			DataSet dataSet;
			using(IDbConnection conn=dataBase.GetConnection()) 
			{
				dataSet = dataBase.ExecuteDataset(conn, CommandType.Text, commandString);
			}
			
			return dataSet;	
		}

		public DataSet getRefTrackTranListByID(string strStInstMastID)
		{
			string commandString = "SELECT StIRefTrack.* FROM StIRefTrack "+Settings.dbNoLockString+" WHERE StIRefTrack.T = 0" 
				+ " AND StIRefTrack.R = 0  AND FactStInstMastId IS NULL AND StIRefTrack.StInstMastId ='"
				+ escapeSqlValue(strStInstMastID) + "'";

			DataBase dataBase = new DataBase();
			DataSet dataSet;
			using(IDbConnection conn=dataBase.GetConnection()) 
			{
				dataSet = dataBase.ExecuteDataset(conn, CommandType.Text, commandString);
			}
			
			return dataSet;	
		}

		/// <summary>
		/// Works in two steps on one connection. The first query finds the highest Tno for the
		/// condition within the active PhId, limited to IsUserLevel = 0 and R = 0. The second reads
		/// the StInstMastId of a row with that Tno under the same filters; for example, Tnos 4 and
		/// 9 lead to the row with Tno 9. A null or DBNull at either step gives string.Empty.
		/// </summary>
		public string getLastStInstMastID(string paraCondiString)
		{
			CompanyDB companyDB = new  CompanyDB();

			//get last tno first
			string commandString = "SELECT MAX(Tno) AS Tno From StInstMast "+Settings.dbNoLockString+" WHERE "+ paraCondiString +" AND IsUserLevel = 0 " +
				" AND R = 0 AND PhId = '"+Settings.companyInfo.ActivePHID+"'" ;
			
			object objectTno,objectStInstMastId;
			string strStInstMastID;

			DataBase dataBase = new DataBase();

			using(IDbConnection conn = dataBase.GetConnection()) 
			{
				objectTno = dataBase.ExecuteScalar(conn,
					CommandType.Text, commandString);

				//then get the StInstMastId
				if(objectTno == null || objectTno == DBNull.Value) 
				{
					objectStInstMastId = null;
				} 
				else 
				{
					commandString = "Select StInstMastId From StInstMast "+Settings.dbNoLockString+" Where Tno = '"+ objectTno +"' AND PhId ='"+Settings.companyInfo.ActivePHID+"'" +
						" AND "+ paraCondiString +" AND IsUserLevel = 0 AND R = 0 ";
					objectStInstMastId =	dataBase.ExecuteScalar(conn, CommandType.Text, commandString);

				}
			}
			
			if(objectStInstMastId == null || objectStInstMastId == DBNull.Value) 
			{
				strStInstMastID = string.Empty;
			} 
			else 
			{
				strStInstMastID = objectStInstMastId.ToString();
			}
			return strStInstMastID;
		}

		public DataSet getStandingInstructionRegister(string filterCondiString,string dateCondiString, string orderCondiString)
		{
			// An empty or null order falls back to BrPfix, Dt, Pfix, Vcno and Sfix.
			if(string.IsNullOrEmpty(orderCondiString))
			{
				orderCondiString="BrPfix,Dt,Pfix,Vcno,Sfix";
			}

			// EndDtStatus reads Till A/c Exists when ToDt is null and is empty otherwise. Only
			// unstopped instructions whose debit and credit accounts are both open are listed.
			string commandString="SELECT StInstAll.*,CASE WHEN StInstAll.ToDt IS NULL THEN 'Till A/c Exists' ELSE '' END As EndDtStatus " +
				" FROM StInstAll "+Settings.dbNoLockString+" WHERE " + filterCondiString + " AND " + dateCondiString+
				" AND IsStop = 0 AND CrIsClosed = 0 AND DrIsClosed = 0 ORDER BY " + orderCondiString;
			
			DataBase dataBase=new DataBase();
			DataSet dataSet;
			using(IDbConnection conn=dataBase.GetConnection()) 
			{
				dataSet = dataBase.ExecuteDataset(conn, CommandType.Text, commandString);
			}
			
			return dataSet;	
		}

		public DataSet getStandingInstructionPendingList(string filterCondiString, string dateCondiString,string orderCondiString)
		{
			if(string.IsNullOrEmpty(orderCondiString))
			{
				orderCondiString="BrPfix,AcPfix,acopendt,Pfix,Vcno,Sfix";
			}
			
			// Lists open sub-accounts that lack an active instruction on at least one side,
			// because of the OR. An account that is the credit side of an active instruction but
			// never its debit side is still returned.
			string commandString="select AcMastid,acopendt,acpfix,acparentname,ShortAc,Account,Name,Prelation,Pname from AcSubAll "+
				" where isclosed = 0 and (AcMastId NOT in(select StInstAll.CrAcSubId FROM StInstAll WHERE IsStop =0) " +
				" OR ACMASTID NOT IN(SELECT StInstAll.DrAcSubId FROM StInstAll WHERE IsStop =0)) " +
				" AND " + filterCondiString + " AND " +dateCondiString+
				" ORDER BY "+ orderCondiString;

			DataBase dataBase=new DataBase();
			DataSet dataSet;
			using(IDbConnection conn=dataBase.GetConnection()) 
			{
				dataSet = dataBase.ExecuteDataset(conn, CommandType.Text, commandString);
			}
			
			return dataSet;	
		}

		/// <summary>
		/// Doubles single quotes for use inside quoted SQL literals; null is returned unchanged.
		/// </summary>
		private static string escapeSqlValue(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

	}
}
