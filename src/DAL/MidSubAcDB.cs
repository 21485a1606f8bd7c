/*
 * Reads and writes sub-account records through a shared DataBase helper. Two save paths take a
 * SubAccountDS, fill its link, base and flag fields, and write its Acmast-keyed tables inside one
 * ReadCommitted transaction. Many report queries build a SQL text by joining fixed clauses with
 * caller fragments and escaped values, then run it through ExecuteDataset. Each read opens its own
 * connection in a using block, so it is disposed before the DataSet is returned, and no state is
 * kept between calls. Balance columns come either from summing AcSubSum or voucher rows, or from
 * the SubAcClBal database function named with Settings.dbFuncPfix.
 */
using System;
using System.Data;
using System.Data.Common;
using DataAccess;
using Common;

namespace Mid.DAL{
public class MidSubAcDB{ 

 /// <summary>
 /// Doubles each single quote so the value can sit inside a single-quoted SQL literal: AB'C becomes
 /// AB''C. A null input comes back as null, and C# string concatenation turns that null into
 /// nothing, so the literal in the query becomes ''.
 /// </summary>
 private static string EscapeSqlValue(string value)
 {
     return value == null ? null : value.Replace("'", "''");
 }

 /// <summary>
 /// Saves one sub-account and returns true once the transaction commits. Every failure is thrown
 /// instead of returned, so false is never produced. The dataset must hold at least one row in each
 /// of the Acmast, AcExtra and LogMast tables, and only row 0 of each is read or set. The table is
 /// looked up as both "Acmast" and "AcMast". That works because the DataSet table indexer falls
 /// back to a case-insensitive match when no name matches exactly.
 /// </summary>
 public Boolean post(SubAccountDS subAccountDS, EntryEnum entry){

    // Holds the connection and the transaction helpers used by every later step, so it has to be
    // the same instance for each of them.
    DataBase dataBase = new DataBase();
        // Declared outside the try so the finally block can dispose the transaction even when a
        // step inside the using block throws.
        IDbTransaction idbTransaction = null;
        NomastDB nomastDB = new NomastDB();

        try{
			// Grabbed before any database work, because the new account number is written into
			// this row and the duplicate check then reads it back.
			DataRow acMastRow=subAccountDS.Tables["Acmast"].Rows[0];

			//We allways suffix Updation, in case we are persiting suffix
            dataBase.prepareDsForUpdation(subAccountDS,"Acmast", entry);

           	// Opening the connection, starting the transaction and all writes share this block.
           	// Leaving the block by an exception skips Commit, so none of the writes made on this
           	// transaction are committed.
           	using(IDbConnection idbConnection=dataBase.GetConnection()){

              //This starts a new transaction on the connection
              idbTransaction= idbConnection.BeginTransaction(IsolationLevel.ReadCommitted);

			  //Create Account Number if Entry Flag is Save
			  if(entry==EntryEnum.Save)nomastDB.createNewAccountNumber(acMastRow,idbTransaction,dataBase);

			  // Runs after a new number has been made on Save, so a freshly made number is checked
			  // too. The check runs inside the same transaction, so it sees rows already written
			  // on it.
			  if (!(nomastDB.validateDuplicateAccountNumber(acMastRow,entry,idbTransaction, dataBase))) {
				// Aborts the save before anything is written for this account; the message carries
				// the account number.
				throw new Exception("DUPLICATE ACCOUNT NUMBER: " + acMastRow["Account"].ToString());
			  }

              //Fill in the Link and Base fields
              Utility.FillLink(subAccountDS,"Acmast","AcmastId",dataBase.GetEntrydt());
              // The AcExtra row gets the same AcmastId as the Acmast row, read after FillLink has
              // run. Moving this line above FillLink would copy whatever value the row held
              // before.
              subAccountDS.Tables["AcExtra"].Rows[0]["AcSubBaseId"]=subAccountDS.Tables["Acmast"].Rows[0]["AcmastId"];
              // TrackUpdate runs before UpdateDataset, on the same transaction, with the same
              // table and key names.
              dataBase.TrackUpdate(subAccountDS,entry,idbTransaction,"AcMast","AcMastId");

              // The log row's description is the account number, taken after it may have been
              // created for a Save.
              subAccountDS.Tables["LogMast"].Rows[0]["LogDesc"]=subAccountDS.Tables["AcMast"].Rows[0]["Account"];

              // The main write is done first, then the head-office write, and both happen before
              // Commit. A failure in either one leaves the whole save uncommitted.
              dataBase.UpdateDataset(subAccountDS,entry,idbTransaction,"AcMast","AcMastId");
              dataBase.UpdateDataForHO(subAccountDS,entry,idbTransaction,"AcMast","AcMastId");
              idbTransaction.Commit();
            return(true);
			}
		}catch (Exception e){
			// Rethrows the caught exception to the caller unchanged, so failures still reach the
			// caller. The finally block still runs.
			throw e;
		}finally{
		  // Runs on both success and failure; after a successful Commit, disposing only releases
		  // the transaction object.
		  if (idbTransaction != null) idbTransaction.Dispose();
		}


 }

    /// <summary>
    /// Entry-mode save: it keeps the Save-only numbering and the duplicate check, then the two
    /// writes and Commit. It differs from post in three ways. FillLink and fillEntryModeFlag run
    /// before prepareDsForUpdation and outside the transaction. It makes no TrackUpdate call. It
    /// does not set the LogMast description. billTypeSecurity is passed only to fillEntryModeFlag.
    /// </summary>
    public bool postEntryMode(SubAccountDS subAccountDS, EntryEnum entry,int billTypeSecurity)
    {

        DataBase dataBase = new DataBase();
        IDbTransaction idbTransaction = null;
        NomastDB nomastDB = new NomastDB();

        try
        {
            // Only row 0 of Acmast is used; an empty Acmast table fails here before any connection
            // is opened.
            DataRow acMastRow = subAccountDS.Tables["Acmast"].Rows[0];

            //Fill in the Link and Base fields
            Utility.FillLink(subAccountDS, "Acmast", "AcmastId", dataBase.GetEntrydt());

            // Runs before prepareDsForUpdation, so the flags it sets are already in the dataset
            // when it is prepared.
            Utility.fillEntryModeFlag(subAccountDS,billTypeSecurity);
            
            //We allways suffix Updation, in case we are persiting suffix
            dataBase.prepareDsForUpdation(subAccountDS, "Acmast", entry);

            using (IDbConnection idbConnection = dataBase.GetConnection())
            {

                //This starts a new transaction on the connection
                idbTransaction = idbConnection.BeginTransaction(IsolationLevel.ReadCommitted);

                //Create Account Number if Entry Flag is Save
                if (entry == EntryEnum.Save) nomastDB.createNewAccountNumber(acMastRow, idbTransaction, dataBase);

                // Same rule as in post: a false result stops the save with an exception carrying
                // the account number.
                if (!(nomastDB.validateDuplicateAccountNumber(acMastRow, entry, idbTransaction, dataBase)))
                {
                    throw new Exception("DUPLICATE ACCOUNT NUMBER: " + acMastRow["Account"].ToString());
                }

               
                // FillLink already ran above the transaction, so AcmastId is copied here only
                // after the Save-only numbering step.
                subAccountDS.Tables["AcExtra"].Rows[0]["AcSubBaseId"] = subAccountDS.Tables["Acmast"].Rows[0]["AcmastId"];
               

                // Order matters: the dataset is written first, then the head-office data, and
                // Commit comes after both.
                dataBase.UpdateDataset(subAccountDS, entry, idbTransaction, "AcMast", "AcMastId");
                dataBase.UpdateDataForHO(subAccountDS, entry, idbTransaction, "AcMast", "AcMastId");
                idbTransaction.Commit();
                return (true);
            }
        }
        catch (Exception e)
        {
            throw e;
        }
        finally
        {
            if (idbTransaction != null) idbTransaction.Dispose();
        }


    }


 /// <summary>
 /// Fills the caller's dataset with the records whose AcMastId equals acMastId. The result is
 /// returned through the passed-in object, not as a new DataSet.
 /// </summary>
 public  void fillByID( SubAccountDS subAccountDS, string acMastId){

    DataBase dataBase = new DataBase();
    using(IDbConnection idbConnection=dataBase.GetConnection()){
        dataBase.FillDatasetByID(subAccountDS,idbConnection,"AcMastId", acMastId);
    }

}

/// <summary>
/// paraCondiString and orderString are inserted into the WHERE and ORDER BY clauses exactly as
/// given, so each must be a complete SQL fragment. Passing empty text leaves "WHERE" or "ORDER BY"
/// with nothing after it, and the query fails. ContactPerson is returned under the column name
/// Branch.
/// </summary>
public  DataSet getSubAcMastList(string paraCondiString, string orderString)
{

    // Settings.dbNoLockString is placed right after the view name, as a table hint, the same way
    // every read in this class uses it.
    string paraCommandString = "SELECT  AcParentId, AcParentName, AcParentNameK,AcPfix, AcMastId, Account, AcParentId,AcActId,AcSuperId, Vcno, salute, Name, ContactPerson as Branch, ShortAc , T, IsClosed,PRelation,Pname,add1,ADD2,ADD3   FROM AcSubALL " + Settings.dbNoLockString + " WHERE " + paraCondiString + " ORDER BY " + orderString; 
    DataSet dS; 
    DataBase db = new DataBase();
    using (IDbConnection conn =db.GetConnection())
    {
        dS = db.ExecuteDataset(conn, CommandType.Text, paraCommandString);
    }

    return dS;
 }


  /// <summary>
  /// Returns, for one linked account, the summed AcSubSum balance of each head and sub-account up
  /// to date, with the sub-account's name fields. partyMastID may be null, in which case no party
  /// filter is added at either level.
  /// </summary>
  public DataSet getLinkedSubAcBalListByPartyMastID(string linkedAcmastID, string partyMastID, string date)
{

   string dbNoLock = Settings.dbNoLockString; 

   // Starts the inner derived table. Its opening parenthesis is closed, and the table is named
   // LinkedLedgBalance, in the GROUP BY step further down.
   string paraCommandString = "(SELECT AcSubSum.AcMastId, AcSubSum.AcHeadId, AcSubSum.AcSubId,  SUM(AcSubSum.bal) As Bal"; 

   paraCommandString = paraCommandString + " FROM AcSubSum " + dbNoLock + " INNER JOIN AcSub " + dbNoLock + " ON AcSubSum.AcsubId = AcSub.AcmastId"; 

   // The date is compared as text inside quotes, so it must be in a form the database can convert
   // for the comparison with Dt.
   paraCommandString = paraCommandString + " WHERE AcSubSum.AcmastId = '" + EscapeSqlValue(linkedAcmastID) + "' AND AcSubSum.Dt <='" + EscapeSqlValue(date) + "'";
        if (partyMastID != null)
        {
            // The party filter is applied here so that only that party's sub-accounts are summed.
            // The outer WHERE below then restricts the joined rows as well.
            paraCommandString = paraCommandString + " AND AcSub.PartyMastId ='" + EscapeSqlValue(partyMastID) + "'";
        }
	// Groups by the three ids, so a sub-account with AcSubSum rows of 100 and -40 under one head
	// yields a single row with Bal 60.
	paraCommandString=paraCommandString + " GROUP BY AcSubSum.AcMastId,AcSubSum.AcHeadId, AcSubSum.AcSubId) AS LinkedLedgBalance";
       

   // The outer SELECT is prefixed to the finished derived table. The inner string therefore has to
   // be complete, including its alias, before this line runs.
   paraCommandString = "SELECT LinkedLedgBalance.AcMastId,LinkedLedgBalance.AcHeadId,LinkedLedgBalance.AcSubId,  ISNULL(LinkedLedgBalance.Bal,0) AS Bal, AcParentId, AcParentName, AcParentNameK,AcSub.Acpfix, AcSub.Account, AcSub.ShortAc,  AcSub.salute, AcSub.Name,AcSub.AcactId,AcSub.AcSuperId FROM " + paraCommandString;
   
    // The inner join keeps only grouped rows whose AcSubId is found as an AcSub.AcmastId.
    paraCommandString = paraCommandString + " INNER JOIN AcSub " + dbNoLock + " ON LinkedLedgBalance.AcSubId = AcSub.AcmastId";
    if (partyMastID != null)
    {
        paraCommandString = paraCommandString + " WHERE AcSub.PartyMastId ='" + EscapeSqlValue(partyMastID) + "'";
    }
	
	// Sorted by the sub-account's Pfix, Vcno and Sfix, so rows come out in account-number order.
	paraCommandString=paraCommandString + " ORDER BY AcSub.Pfix,AcSub.Vcno,AcSub.Sfix";

    DataSet dS; 
    DataBase db = new DataBase();
    using (IDbConnection conn =db.GetConnection())
    {
        dS = db.ExecuteDataset(conn, CommandType.Text, paraCommandString);
    }


    return dS;
}

  /// <summary>
  /// Same shape as the party version, but it reads the AcSubALL view and the member filter is
  /// always applied. A null memID escapes to null and becomes the empty literal, so the query looks
  /// for MemId = ''.
  /// </summary>
  public DataSet getLinkedSubAcBalListByMemID(string linkedAcmastID, string memID, string date)
  {

      string dbNoLock = Settings.dbNoLockString;

      string paraCommandString = "(SELECT AcSubSum.AcMastId, AcSubSum.AcHeadId, AcSubSum.AcSubId,  SUM(AcSubSum.bal) As Bal";

      paraCommandString = paraCommandString + " FROM AcSubSum " + dbNoLock + " INNER JOIN AcSubALL " + dbNoLock + " ON AcSubSum.AcsubId = AcSubALL.AcmastId";

      // The member filter is applied inside the sum as well as in the outer WHERE, so only that
      // member's sub-accounts are summed and returned.
      paraCommandString = paraCommandString + " WHERE AcSubSum.AcmastId = '" + EscapeSqlValue(linkedAcmastID) + "' AND AcSubALL.MemId ='" + EscapeSqlValue(memID) + "' AND AcSubSum.Dt <='" + EscapeSqlValue(date) + "' GROUP BY AcSubSum.AcMastId,AcSubSum.AcHeadId, AcSubSum.AcSubId) AS LinkedLedgBalance";


      // Column names without a prefix come from AcSubALL, the only other source in the outer FROM.
      paraCommandString = "SELECT LinkedLedgBalance.AcMastId,LinkedLedgBalance.AcHeadId,LinkedLedgBalance.AcSubId,  ISNULL(LinkedLedgBalance.Bal,0) AS Bal, AcParentId, AcParentName, AcParentNameK,Acpfix, Account, ShortAc,  salute, Name,AcactId,AcSuperId FROM " + paraCommandString;

      paraCommandString = paraCommandString + " INNER JOIN AcSubALL " + dbNoLock + " ON LinkedLedgBalance.AcSubId = AcSubALL.AcmastId";
      paraCommandString = paraCommandString + " WHERE AcSubALL.MemId ='" + EscapeSqlValue(memID) + "'";
     
     
      paraCommandString = paraCommandString + " ORDER BY AcSubALL.Pfix,AcSubALL.Vcno,AcSubALL.Sfix";

      DataSet dS;
      DataBase db = new DataBase();
      using (IDbConnection conn = db.GetConnection())
      {
          dS = db.ExecuteDataset(conn, CommandType.Text, paraCommandString);
      }


      return dS;
  }


 /// <summary>
 /// Lists AcSub rows with TYPE = 3, further narrowed by the caller's condition. Results are ordered
 /// by parent, then Pfix, Vcno and Sfix.
 /// </summary>
 public  DataSet getInvalidSubACList(string paraCondiString)
 {

     string paraCommandString = "SELECT AcMastId, Account, Name, AcParentId, Type,R,T  FROM AcSub " + Settings.dbNoLockString + " WHERE TYPE = 3 AND " + paraCondiString + " ORDER BY AcParentId,Pfix,Vcno,Sfix"; 

    DataSet dS; 
    DataBase db = new DataBase();
    using (IDbConnection conn =db.GetConnection())
    {
        dS = db.ExecuteDataset(conn, CommandType.Text, paraCommandString);
    }


    return dS;
 }

 /// <summary>
 /// Returns every FIELDLIST row with TBLTYPE 'U' and NAME 'ACMASTID', leaving out the ACMAST table.
 /// The two sibling methods below do the same for ACHEADID and ACSUBID.
 /// </summary>
 public DataSet getAcmastIdTblList()
 {

     string cmdString = "SELECT * FROM FIELDLIST " + 
     					" WHERE TBLTYPE = 'U' AND NAME = 'ACMASTID' AND TBLNAME <> 'ACMAST'";
	
	DataSet dS;
     DataBase db = new DataBase();
    using (IDbConnection conn =db.GetConnection())
    {
        dS = db.ExecuteDataset(conn, CommandType.Text, cmdString);
    }


     return dS;
 }

  public DataSet getAcHeadTblList()
 {

     string cmdString = "SELECT * FROM FIELDLIST WHERE TBLTYPE = 'U' AND NAME = 'ACHEADID' AND TBLNAME <> 'ACMAST'";

     DataSet dS;
     DataBase db = new DataBase();
     using (IDbConnection conn =db.GetConnection())
    {
        dS = db.ExecuteDataset(conn, CommandType.Text, cmdString);
    }


     return dS;
 }

   public DataSet getAcSubIdTblList()
 {

     string cmdString = "SELECT * FROM FIELDLIST WHERE TBLTYPE = 'U' AND NAME = 'ACSUBID' AND TBLNAME <> 'ACMAST'";
	
	DataSet dS;
     DataBase db = new DataBase();
    using (IDbConnection conn =db.GetConnection())
    {
        dS = db.ExecuteDataset(conn, CommandType.Text, cmdString);
    }


     return dS;
 }


 /// <summary>
 /// Runs the given text as it is, with no escaping or added clauses.
 /// </summary>
 public DataSet cmdStringRun(string paraCommandString)
 {
    DataSet dS; 
    DataBase db = new DataBase();
    using (IDbConnection conn =db.GetConnection())
    {
        dS = db.ExecuteDataset(conn, CommandType.Text, paraCommandString);
    }


    return dS;
 }

 /// <summary>
 /// A LEFT OUTER JOIN keeps every AcSub row that matches condiString. Because AcOp.R = 0 is part of
 /// the ON clause, an account without such an AcOp row still appears, with null opening columns.
 /// Moving that test into WHERE would drop those accounts.
 /// </summary>
 public DataSet getAcSubOpBalList(string condiString, string orderString){


	string paraCommandString = "SELECT AcSub.AcMastId, AcSub.Account, AcSub.Name, AcSub.AcParentId, AcSub.AcOpenDt,AcOp.OpAmt, AcOp.OpCr, AcOp.OpDr, AcOp.OpInt, AcOp.OpProduct, AcOp.OpIntDt, AcOp.OpActualInt, AcOp.OpPaidInt, AcOp.OpIntDiff, AcOp.BookBeginDT, AcOp.DivDue,  AcOp.LastTranDt, AcOp.AcOpId  FROM AcSub " + Settings.dbNoLockString + " LEFT OUTER JOIN AcOp " + Settings.dbNoLockString + " ON AcSub.AcMastId = AcOp.AcMastId AND AcOp.R = 0 WHERE " + condiString + " ORDER BY " + orderString;
	
	

        DataSet dS; 
        DataBase db = new DataBase();
        using (IDbConnection conn =db.GetConnection())
    {
        dS = db.ExecuteDataset(conn, CommandType.Text, paraCommandString);
    }


        return dS;
 
  }

 /// <summary>
 /// Lists the open (IsClosed = 0) AcSub rows of one party, ordered by PrintOrder.
 /// </summary>
 public  DataSet getSubAcListByPartyMastID(string partyMastID)
 {

    string paraCommandString = "SELECT AcMastId, AcParentName ,Account,AcParentId,AcSuperId  FROM AcSub "+ Settings.dbNoLockString + " WHERE PartymastId ='" + EscapeSqlValue(partyMastID) + "' AND IsClosed = 0 ORDER BY PrintOrder";

    DataSet dS; 
        DataBase db = new DataBase();
        using (IDbConnection conn =db.GetConnection())
    {
        dS = db.ExecuteDataset(conn, CommandType.Text, paraCommandString);
    }



    return dS;
 }

  /// <summary>
  /// Sums dr minus cr for each head and sub-account of one account at one location, up to strDt,
  /// using voucher rows where r = 0 and t = 0. For example, dr 500 and cr 200 give Bal 300.
  /// </summary>
  public  DataSet getAcBalList(string strAcMastId,string strLocId,string strDt)
 {
     
	// The left join keeps voucher rows whose AcSubId has no AcSub row; those rows get a null
	// account and name. Rows where AcMastId equals AcSubID are excluded.
	string paraCommandString = " SELECT voucher.AcMAstID,voucher.AcHeadID,voucher.AcSubId, AcSub.account," +
								" AcSub.Name,sum(dr)-Sum(cr) as Bal" + 
								" from voucher left join AcSub " +
								" on voucher.acsubid = AcSub.acmastid" +
								" where voucher.r = 0 and voucher.t = 0 and voucher.AcMastId = '" + EscapeSqlValue(strAcMastId) + "' and Voucher.LocId = '" + EscapeSqlValue(strLocId) + "' and Voucher.Dt <='" + EscapeSqlValue(strDt) + "'" +
								" and Voucher.AcMAstId <> Voucher.AcSubID" +
								" group by  voucher.AcMAstID,voucher.AcHeadID,voucher.AcSubId, AcSub.account, AcSub.name ";

        DataSet dS; 
        DataBase db = new DataBase();
        using (IDbConnection conn =db.GetConnection())
		{
			dS = db.ExecuteDataset(conn, CommandType.Text, paraCommandString);
		}
    

		return dS;
 }


	/// <summary>
	/// The inner join on BillMastId returns only closed accounts that have a matching Billmast row,
	/// and it adds that bill's Dt. Both caller conditions are joined with AND and must be valid
	/// SQL.
	/// </summary>
	public DataSet getCloseAccountList(string filterCondiString, string dateFilterCondistring)
	{
		string paraCommandString = "SELECT AcSub.*,BillMast.Dt FROM AcSub " + Settings.dbNoLockString + " INNER JOIN " +
						" Billmast ON AcSub.BillMastId = Billmast.BillmastId " +
						" WHERE AcSub.IsClosed = 1 AND " + filterCondiString + " AND " + dateFilterCondistring + " ORDER BY AcSub.LocId,AcSub.Pfix,AcSub.Vcno,AcSub.Sfix"; 

		DataSet dS; 
        DataBase db = new DataBase();
        using (IDbConnection conn =db.GetConnection())
		{
			dS = db.ExecuteDataset(conn, CommandType.Text, paraCommandString);
		}
    
 
		return dS;
	}

	/// <summary>
	/// Matches AcSub to Mig_Voucher through ExtCode = U_AcmastId. Cr is returned as Amount. bal is
	/// always 0 and lineremark is always an empty string.
	/// </summary>
	public DataSet getAcsubImportAmountList(string filterCondistring)
	{
		string paraCommandString = "SELECT AcSub.Acpfix,AcSub.Pfix,AcSub.Vcno,AcSub.Sfix, AcSub.AcMastId, AcSub.Account, " + 
									"AcSub.AcParentId, AcSub.Name,AcSub.AcSuperId, Mig_Voucher.Dr, Mig_Voucher.Cr As Amount,0 as bal,'' as lineremark " +
									" FROM AcSub INNER JOIN  Mig_Voucher ON AcSub.ExtCode = Mig_Voucher.U_AcmastId " +
									" WHERE " + filterCondistring + " ORDER BY AcSub.Pfix,AcSub.Vcno,AcSub.Sfix";;

        DataSet dS; 
        DataBase db = new DataBase();
        using (IDbConnection conn =db.GetConnection())
		{
			dS = db.ExecuteDataset(conn, CommandType.Text, paraCommandString);
		}
    
		return dS;
	}

	/// <summary>
	/// Returns the Mig_Voucher rows whose U_ACMASTID is not an ExtCode of any AcSub row selected by
	/// filterCondistring, sorted by U_Account.
	/// </summary>
	public DataSet getAcsubNonImportAmountList(string filterCondistring)
	{
		string paraCommandString = "SELECT * FROM MIG_VOUCHER " +
									" WHERE U_ACMASTID NOT IN (SELECT EXTCODE FROM AcSub WHERE " + filterCondistring + ") ORDER BY MIG_VOUCHER.U_Account";

		DataSet dS; 
        DataBase db = new DataBase();
        using (IDbConnection conn =db.GetConnection())
		{
			dS = db.ExecuteDataset(conn, CommandType.Text, paraCommandString);
		}
    
		return dS;
	}

	/// <summary>
	/// Both dates go through Utility.CleanDate before they are quoted. A person is listed when
	/// their ServEntryDt falls between fromDt and toDt inclusive. They must also have no ServLveDt,
	/// or one later than toDt. Only AcSub rows with AcActId '#DIRECTORS', Type 3 and T 0 qualify.
	/// </summary>
	public DataSet getDirectorsList(string fromDt, string toDt,string locID)
	{

        fromDt = Utility.CleanDate(fromDt);
        toDt = Utility.CleanDate(toDt);

		// The AcSubK join is limited to the configured language. PartyLang must be null or equal
		// to it, so each account picks up only that language's name and address columns.
		string paraCommandString = "SELECT AcSub.*, HrAcExtra.HrAcExtraID , HrAcExtra.ServEntryDt, HrAcExtra.ServLveDt ,HrAcExtra.EmpType, HrAcExtra.EmpDesigID,HrAcExtra.ElectPlace , HrAcExtra.ElectPlaceK , HrAcExtra.Period , HrAcExtra.PeriodType, EmpDesig.Name as EmpDesigName,EmpDesig.NameK as EmpDesigNameK ,EmpType.EmpTypeName,EmpType.EmpTypeNameK, AcSubK.SaluteK,AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK  " +
								" FROM AcSub " + Settings.dbNoLockString + " INNER JOIN  HrAcExtra " + Settings.dbNoLockString + " ON AcSub.AcMastId = HrAcExtra.AcmastId " +
								" LEFT OUTER JOIN EmpDesig " + Settings.dbNoLockString + " ON HrAcExtra.EmpDesigID = EmpDesig.EmpDesigID " +
								" LEFT OUTER JOIN EmpType " + Settings.dbNoLockString + " ON HrAcExtra.EmpType = EmpType.IntCode " +
                                " LEFT OUTER JOIN AcSubK " + Settings.dbNoLockString + " ON AcSub.AcMastId = AcSubK.AcMastId " +
                                " AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "' AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() + "')" +
								" WHERE AcSub.AcActId = '#DIRECTORS' And AcSub.Type = 3  And AcSub.T = 0  and " +
								" HrAcExtra.ServEntryDt >='" + EscapeSqlValue(fromDt) + "' and HrAcExtra.ServEntryDt <='" + EscapeSqlValue(toDt) + "' and (ServLveDt is null or ServLveDt > '" + EscapeSqlValue(toDt) + "')";

		// A null, empty or "#ALL" locID adds no location filter; any other value limits the rows
		// to that LocId.
		if((locID!=null)&&(locID!=string.Empty)&&(locID!="#ALL"))
		{
			paraCommandString = paraCommandString + " AND AcSub.LocId ='" + EscapeSqlValue(locID) + "'";
		}
		
		paraCommandString = paraCommandString + " ORDER BY EmpDesig.PrintOrder, HrAcExtra.ServEntryDt";
		
		
		
		
		
        DataSet dS; 
        DataBase db = new DataBase();
        using (IDbConnection conn =db.GetConnection())
		{
			dS = db.ExecuteDataset(conn, CommandType.Text, paraCommandString);
		}

        return dS;
	}

	 /// <summary>
	 /// Lists AcSub rows with AcActId '#STAFFAC', Type 3 and T 0 whose service began on or before
	 /// asOnDt. ServLveDt must be null or after asOnDt. Qualification is the AllMast name linked
	 /// through EduId, and is null when there is no match.
	 /// </summary>
	 public DataSet getStaffList(string asOnDt, string locID)
	{

        asOnDt = Utility.CleanDate(asOnDt);

        string paraCommandString = "SELECT AcSub.*, HrAcExtra.HrAcExtraID , HrAcExtra.ServEntryDt, HrAcExtra.ServLveDt ,HrAcExtra.EmpType, HrAcExtra.Basic, HrAcExtra.EmpDesigID,HrAcExtra.ElectPlace , HrAcExtra.ElectPlaceK , HrAcExtra.Period , HrAcExtra.PeriodType, EmpDesig.Name as EmpDesigName,EmpDesig.NameK as EmpDesigNameK ,EmpType.EmpTypeName,EmpType.EmpTypeNameK, AcSubK.SaluteK,AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK, AllMast.Name as Qualification  " +
								" FROM AcSub " + Settings.dbNoLockString + " INNER JOIN  HrAcExtra " + Settings.dbNoLockString + " ON AcSub.AcMastId = HrAcExtra.AcmastId " +
								" LEFT OUTER JOIN EmpDesig " + Settings.dbNoLockString + " ON HrAcExtra.EmpDesigID = EmpDesig.EmpDesigID " +
								" LEFT OUTER JOIN EmpType " + Settings.dbNoLockString + " ON HrAcExtra.EmpType = EmpType.IntCode " +
                                " LEFT OUTER JOIN AcSubK " + Settings.dbNoLockString + " ON AcSub.AcMastId = AcSubK.AcMastId " +
                                " AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "' AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() + "')" +
                                " left  Join AllMast " + Settings.dbNoLockString + " on AcSub.EduId = AllMast.AllMastId " +
								" WHERE AcSub.AcActId = '#STAFFAC' And AcSub.Type = 3  And AcSub.T = 0  and " +
								" HrAcExtra.ServEntryDt <='" + EscapeSqlValue(asOnDt) + "'  and (ServLveDt is null or ServLveDt > '" + EscapeSqlValue(asOnDt) + "')";

		// Same location rule as the directors list: null, empty or "#ALL" means every location.
		if((locID!=null)&&(locID!=string.Empty)&&(locID!="#ALL"))
		{
			paraCommandString = paraCommandString + " AND AcSub.LocId ='" + EscapeSqlValue(locID) + "'";
		}

        paraCommandString = paraCommandString + " order by vcno ";
	
        DataSet dS; 
        DataBase db = new DataBase();
        using (IDbConnection conn =db.GetConnection())
		{
			dS = db.ExecuteDataset(conn, CommandType.Text, paraCommandString);
		}

        return dS;
	}

	
	

	/// <summary>
	/// Builds two per-location totals of dr minus cr up to strDt, from voucher rows with r = 0 and
	/// T = 0. One total covers account '#C' and the other covers accounts with acactid
	/// '#ACACTBANK'. The left join keeps every location that has a '#C' total; its BankBal is null
	/// when it has no bank rows. A location with only bank rows does not appear. For example, dr
	/// 1000 and cr 400 give 600.
	/// </summary>
	public DataSet getCashAndBankBalanceList(string strDt)
	{

		string paraCommandString = "  select CashBal.*,BankBal.Bal as BankBal from " +
									" (select voucher.locid,locsec.name, sum(dr)- sum( cr) as bal ,locsec.BrPfix from voucher " + 
									" inner join LocSec on voucher.LocId= locsec.LocSecId " +
									" inner join acmast on voucher.acmastid = acmast.acmastid " +
									" where acmast.AcMastId ='#C' and voucher.r = 0 and voucher.T = 0 and voucher.dt<='" + EscapeSqlValue(strDt) + "'" + 
									" group by voucher.LocId, locsec.name,locsec.BrPfix ) as CashBal " +
									" left join  " +

									" (select voucher.locid,locsec.name, sum(dr)- sum( cr) as bal,locsec.BrPfix from voucher " + 
									" inner join LocSec on voucher.LocId= locsec.LocSecId " +
									" inner join acmast on voucher.acmastid = acmast.acmastid " +
									" where acmast.acactid ='#ACACTBANK' and voucher.r = 0 and voucher.T = 0 and voucher.dt<='" + EscapeSqlValue(strDt) + "'" + 
									" group by voucher.LocId, locsec.name,locsec.BrPfix  " + 
									"  ) as BankBal " +
									" on CashBal.locid = BankBal.locid order by CashBal.BrPfix ";

		DataSet dS; 
        DataBase db = new DataBase();
        using (IDbConnection conn =db.GetConnection())
		{
			dS = db.ExecuteDataset(conn, CommandType.Text, paraCommandString);
		}
    

		return dS;
	}

	/// <summary>
	/// Same as the cash-and-bank list, except that the second total counts only accounts with grade
	/// 'A' and acactid '#ACACTBANKCA'.
	/// </summary>
	public DataSet getCashAndCABalanceList(string strDt)
	{

		string paraCommandString = "  select CashBal.*,BankBal.Bal as BankBal from " +
									" (select voucher.locid,locsec.name, sum(dr)- sum( cr) as bal ,locsec.BrPfix from voucher " + 
									" inner join LocSec on voucher.LocId= locsec.LocSecId " +
									" inner join acmast on voucher.acmastid = acmast.acmastid " +
									" where acmast.AcMastId ='#C' and voucher.r = 0 and voucher.T = 0 and voucher.dt<='" + EscapeSqlValue(strDt) + "'" + 
									" group by voucher.LocId, locsec.name,locsec.BrPfix ) as CashBal " +
									" left join  " +

									" (select voucher.locid,locsec.name, sum(dr)- sum( cr) as bal,locsec.BrPfix from voucher " + 
									" inner join LocSec on voucher.LocId= locsec.LocSecId " +
									" inner join acmast on voucher.acmastid = acmast.acmastid " +
									" where acmast.grade = 'A' and  acmast.acactid ='#ACACTBANKCA' and voucher.r = 0 and voucher.T = 0 and voucher.dt<='" + EscapeSqlValue(strDt) + "'" + 
									" group by voucher.LocId, locsec.name,locsec.BrPfix  " + 
									"  ) as BankBal " +
									" on CashBal.locid = BankBal.locid order by CashBal.BrPfix ";

		DataSet dS; 
        DataBase db = new DataBase();
        using (IDbConnection conn =db.GetConnection())
		{
			dS = db.ExecuteDataset(conn, CommandType.Text, paraCommandString);
		}
    

		return dS;
	}


	/// <summary>
	/// Two grouped totals of dr minus cr are built, one for '#ACACTBANK' and one for '#IFD'
	/// accounts of the given grade. Each is taken per location and account, and a HAVING clause
	/// drops zero totals. A full join on location and account keeps rows found on either side. Each
	/// output column takes the '#ACACTBANK' side when present, so if both sides hold 100 and 50 for
	/// the same pair, Bal is 100.
	/// </summary>
	public DataSet getInvestmentBalanceList(string strDt,string strGrade)
	{

		string paraCommandString = "  select  isnull(SBBal.locid,invFdBal.LocID) as LocId,isnull(SBBal.Name,invFdBal.Name) as LocName, " +
									" isnull(SBBal.Account,invFdBal.Account) as  Account ,isnull(SBBal.BrPfix,invFdBal.BrPfix) as BrPfix,isnull(SBBal.bal,invFdBal.bal) as  Bal," +
									" isnull(SBBal.PrintOrder,invFdBal.PrintOrder) as  PrintOrder  from " +

									" (select voucher.locid,locsec.name,AcMast.Account,AcMast.PrintOrder, sum(dr)- sum( cr) as bal ,locsec.BrPfix from voucher " + 
									" inner join LocSec on voucher.LocId= locsec.LocSecId " +
									" inner join acmast on voucher.acmastid = acmast.acmastid " +
									" where acmast.Grade = '" + EscapeSqlValue(strGrade) + "' and  acmast.AcActId ='#ACACTBANK' and voucher.r = 0 and voucher.T = 0 and voucher.dt<='" + EscapeSqlValue(strDt) + "'" + 
									" group by voucher.LocId, locsec.name,locsec.BrPfix,AcMast.Account,AcMast.PrintOrder " + 
									" having  sum(dr)- sum( cr)<>0 ) as SBBal " +
									" full  join  " +

									" (select voucher.locid,locsec.name,AcMast.Account,AcMast.PrintOrder, sum(dr)- sum( cr) as bal,locsec.BrPfix from voucher " + 
									" inner join LocSec on voucher.LocId= locsec.LocSecId " +
									" inner join acmast on voucher.acmastid = acmast.acmastid " +
									" where acmast.Grade = '" + EscapeSqlValue(strGrade) + "' and acmast.acactid ='#IFD' and voucher.r = 0 and voucher.T = 0 and voucher.dt<='" + EscapeSqlValue(strDt) + "'" + 
									" group by voucher.LocId, locsec.name,locsec.BrPfix,AcMast.Account,AcMast.PrintOrder " + 
									" having  sum(dr)- sum( cr)<>0  " +
									"  ) as INVFDBal " +
									" on SbBal.locid = InvFdBal.locid and SbBal.account = InvFdBal.account " +
									" order by isnull(SBBal.BrPfix,invFdBal.BrPfix) , isnull(SBBal.PrintOrder,invFdBal.PrintOrder) ";

		DataSet dS; 
        DataBase db = new DataBase();
        using (IDbConnection conn =db.GetConnection())
		{
			dS = db.ExecuteDataset(conn, CommandType.Text, paraCommandString);
		}
    

		return dS;
	}

	/// <summary>
	/// Returns one row per voucher date between strFDt and strTDt inclusive, with summed dr and cr.
	/// Only rows with r = 0 and T = 0 and VcTypeId '#1' or '#2' count. strCondiString comes first
	/// in the WHERE and must be a valid condition.
	/// </summary>
	public DataSet getCashInwardOutwardRegister(string strCondiString,string strFDt, string strTDt)
	{
		string paraCommandString = "select voucher.Dt, sum(dr) as Dr, sum( cr) as Cr " +
									" from voucher " +
									" where " + strCondiString + "  and voucher.r = 0 and voucher.T = 0 " +
									" and voucher.dt>='" + EscapeSqlValue(strFDt) + "'" + 
									" and Voucher.dt<='" + EscapeSqlValue(strTDt) + "'" +
									" and (VcTypeId = '#1' or VctypeId = '#2') group by Voucher.Dt order by Voucher.Dt";

		DataSet dS; 
        DataBase db = new DataBase();
        using (IDbConnection conn =db.GetConnection())
		{
			dS = db.ExecuteDataset(conn, CommandType.Text, paraCommandString);
		}
    

		return dS;
	}


	/// <summary>
	/// Per location up to strTDt, three totals are built. The deposit total is cr minus dr, with
	/// the opposite sign to the others; the loan and '#LJL' totals are dr minus cr. Loans are
	/// left-joined to deposits, and the '#LJL' total is joined on LoanTran.locid. As a result,
	/// Jlbal is null for a location that has no loan total.
	/// </summary>
	public DataSet getDepositandLoanGroupTranList(string strTDt)
	{

		string paraCommandString = "  select DepositTran.*,LoanTran.bal as Loanbal,jlTran.bal as Jlbal from " +
									" (select voucher.locid,locsec.name, sum(cr)-  sum( dr) as bal ,locsec.BrPfix from voucher " + 
									" inner join LocSec on voucher.LocId= locsec.LocSecId " +
									" inner join acmast on voucher.acmastid = acmast.acmastid " +
									" where acmast.RefAcMAstId ='#ACMASDEPOSITLIABILITIES' and voucher.r = 0 and voucher.T = 0 and  voucher.dt<='" + EscapeSqlValue(strTDt) + "'" + 
									" group by voucher.LocId, locsec.name,locsec.BrPfix ) as DepositTran " +
									" left join  " +

									" (select voucher.locid,locsec.name, sum(dr)- sum( cr) as bal ,locsec.BrPfix from voucher " + 
									" inner join LocSec on voucher.LocId= locsec.LocSecId " +
									" inner join acmast on voucher.acmastid = acmast.acmastid " +
									" where acmast.RefAcMastID ='#ACMASLOANSASSET' and voucher.r = 0 and voucher.T = 0 and  Voucher.Dt <='" + EscapeSqlValue(strTDt) + "'" + 
									" group by voucher.LocId, locsec.name,locsec.BrPfix  " + 
									"  ) as LoanTran " +
									" on DepositTran.locid = LoanTran.locid " +
									" left join  " +

									" (select voucher.locid,locsec.name, sum(dr)  -  sum( cr) as bal ,locsec.BrPfix from voucher " + 
									" inner join LocSec on voucher.LocId= locsec.LocSecId " +
									" inner join acmast on voucher.acmastid = acmast.acmastid " +
									" where acmast.AcActId ='#LJL' and voucher.r = 0 and voucher.T = 0 and   Voucher.Dt <='" + EscapeSqlValue(strTDt) + "'" + 
									" group by voucher.LocId, locsec.name,locsec.BrPfix  " + 
									"  ) as JlTran " +
									" on LoanTran.locid = JlTran.locid " +
									" order by DepositTran.BrPfix ";

		DataSet dS; 
        DataBase db = new DataBase();
        using (IDbConnection conn =db.GetConnection())
		{
			dS = db.ExecuteDataset(conn, CommandType.Text, paraCommandString);
		}

		return dS;
	}

	/// <summary>
	/// BAL comes from the SubAcClBal database function at date, counted from yrStartDt. The two
	/// trailing arguments are always '#ALL'. The value is 0 when the function returns null. The
	/// rows are ordered by PrintOrder and then by account number.
	/// </summary>
	public DataSet getShortSubAcBalStatus(string filterCondi,string date,string balCondi,string yrStartDt)
	{
		string orderByString="AcSub.PrintOrder,AcSub.Pfix,AcSub.Vcno,AcSub.Sfix";
		
		string paraCommandString = "SELECT  AcMastId, Account, AcParentId, LocId, Name, AcActId, AcParentName,AcPfix, AcParentNameK , ISNULL(" + Settings.dbFuncPfix +
							"SubAcClBal(AcSub.AcmastId,AcSub.AcParentId,'" + EscapeSqlValue(date) + "','" + EscapeSqlValue(yrStartDt) + "','#ALL','#ALL'),0) AS BAL ,PartyMastID,  AcSub.AcSuperId" +
							" FROM AcSub WHERE " + filterCondi;

		// "#ALL" means no balance filter. Any other value is treated as a SQL condition and may
		// name LEDGBALANCE.BAL.
		if(balCondi!="#ALL")
		{
			// The condition is uppercased so the search below finds the token written in any case.
			// This also uppercases any text literal inside the condition.
			balCondi=balCondi.ToUpper();
			// A column alias such as BAL cannot be used in WHERE, so the token is replaced by the
			// full function call. For example, "LedgBalance.Bal > 0" becomes
			// "ISNULL(...SubAcClBal(AcSub.AcmastId,...),0) > 0".
			balCondi = balCondi.Replace("LEDGBALANCE.BAL","ISNULL(" + Settings.dbFuncPfix +
							"SubAcClBal(AcSub.AcmastId,AcSub.AcParentId,'" + EscapeSqlValue(date) + "','" + EscapeSqlValue(yrStartDt) + "','#ALL','#ALL'),0)");
			
			paraCommandString=paraCommandString + " AND " + balCondi;
		}
				
		
		paraCommandString=paraCommandString+ " ORDER BY " + orderByString; 

        
        DataSet dS; 
        DataBase db = new DataBase();
        using (IDbConnection conn =db.GetConnection())
		{
			dS = db.ExecuteDataset(conn, CommandType.Text, paraCommandString);
		}
   
		return dS;

	}

	/// <summary>
	/// Returns accounts that have a referring party in PartyList, with their closing balance and
	/// referrer name and number. The LEFT JOIN to AcExtra is followed by an INNER JOIN on
	/// AcExtra.ReferPartyId. As a result, accounts without a matching referrer are dropped.
	/// </summary>
	public DataSet getRefererWiseMastStatusByCondi(string filterCondiString, string balCondiString, string strToDt, string orderString,string yrStartDt)
	{
		// An empty order, a null order, or the no-op "1=1" is replaced by sorting on referrer
		// number, then account print order and number.
		if ((orderString == null) || (orderString == string.Empty) || (orderString == "") || orderString == "1=1")
		{
			orderString = " PartyList.Pfix,PartyList.Vcno,PartyList.Sfix,AcMast.PrintOrder,AcMast.Pfix,AcMast.Vcno,AcMast.Sfix";
		}

		string paraCommandString = "SELECT AcMast.Salute,AcMast.Account,AcMast.Name,AcMast.AcOpenDt, Account.Account as AcHead, ISNULL(" + Settings.dbFuncPfix +
							"SubAcClBal(AcMast.AcmastId,AcMast.AcParentId,'" + EscapeSqlValue(strToDt) + "','" + EscapeSqlValue(yrStartDt) + "','#ALL','#ALL'),0) AS BAL,  AcSubK.SaluteK, AcSubK.NameK, PartyList.Name AS ReferedCustName, PartyList.PartyNo AS ReferedPartyNo " +
							" FROM AcMast "  + Settings.dbNoLockString +  
							" inner join account on acmast.acparentid = account.acmastid " +							

							" LEFT OUTER JOIN  AcExtra on AcMast.AcMastId = AcExtra.AcMastId " +

							" LEFT OUTER JOIN  AcSubK "  + Settings.dbNoLockString + " ON AcMast.AcMastId = AcSubK.AcMastId "
							+ " AND AcSubK.Lang ='"+Settings.generalSetting.lang.Trim()+"' AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='"+Settings.generalSetting.lang.Trim()+"')"  +
							" INNER JOIN PartyList " + Settings.dbNoLockString + " ON AcExtra.ReferPartyId = PartyList.PartyMastId" +
							" WHERE " + filterCondiString;

		if (balCondiString == "#ALL")
		{
			paraCommandString = paraCommandString + " ORDER BY " + orderString;
		}
        else
        {
			// Uses the same LEDGBALANCE.BAL replacement as getShortSubAcBalStatus. Here it is
			// built on AcMast's ids, so the filter uses the balance shown in the BAL column.
			balCondiString = balCondiString.ToUpper();
			balCondiString = balCondiString.Replace("LEDGBALANCE.BAL","ISNULL(" + Settings.dbFuncPfix +
							"SubAcClBal(AcMAst.AcmastId,AcMast.AcParentId,'" + EscapeSqlValue(strToDt) + "','" + EscapeSqlValue(yrStartDt) + "','#ALL','#ALL'),0)");
			paraCommandString=paraCommandString + " AND " + balCondiString +" ORDER BY " + orderString; 
		}
        
        DataSet dS;
        DataBase db = new DataBase(); 
        using (IDbConnection conn =db.GetConnection()) {
            dS = db.ExecuteDataset(conn, CommandType.Text, paraCommandString);
        }

        return dS;
	}

    /// <summary>
    /// Sends one batch with two statements. The first copies the filtered account, party and
    /// address rows into the temporary table #FULLADDRESS. The second reads that table back with a
    /// balance joined per sub-account. Both statements run on one connection, so the temporary
    /// table is visible to the second one.
    /// </summary>
    public DataSet getCommonddQueryByCondi(string condiString, string balCondition, string dtCondiString, string orderString, string addCatergory)
	{

        
        // When addCatergory is "#PA", the address-category filter is added to the caller's
        // condition. When it is "#CA", the join at the next branch is narrowed instead. Any other
        // value adds neither.
        if (addCatergory=="#PA") condiString = condiString + " AND AddressAll. AddcategoryId ='" + addCatergory + "'"; 

        string paraCommandString = " SELECT AcMAst.AcMastId, AcMast.Account,AcMast.drCr, AcMast.Type, AcMast.AcSuperId, AcMast.AcActId, AcMast.AcParentId,AcMast.PrintOrder, AcMast.Pfix, AcMast.Pzero, AcMast.Vcno, AcMast.Sfix, AcMast.PartyMastId, "
                + " PartyAll.MemNoPfix,PartyAll.MemNoVcno,PartyAll.MemNoSfix,PartyAll.MemHdPfix, PartyAll.Pfix AS PartyNoPfix, PartyAll.Vcno As PartyNoVcno, PartyAll.Sfix As PartyNoSfix, PartyAll.PartyNo,PartyAll.sex, PartyAll.BirthDt, PartyAll.AreaName, PartyAll.Dt, PartyAll.AreaNameK,PartyAll.VillageName,PartyAll.PlaceNameK,PartyAll.Talukname, "
                + " PartyAll.TaluknameK,PartyAll.DistrictName,PartyAll.DistrictNameK,PartyAll.StateName, PartyAll.StateNameK,PartyAll.CountryName, PartyAll.CountryNameK,PartyAll.MemberNo, PartyAll.MemId,PartyAll.Minor,PartyAll.R,"

                //Address Detail from here
                +" AddressAll.Name, AddressAll.Pname,AddressAll.DoorNo, AddressAll.Add1, AddressAll.Add2, AddressAll.Add3,AddressAll.post, AddressAll.PinCode, "
                +" AddressAll.Prelation, AddressAll.salute,AddressAll.OrgSaluteId,AddressAll.OrgSaluteName, AddressAll.OrgSaluteNameK, "
                +" AddressK.saluteK,AddressK.NameK, AddressK.PnameK, AddressK.DoorNoK, AddressK.Add1K,AddressK.Add3K, AddressK.PostK, AddressK.Add2K " 

                + " into #FULLADDRESS FROM AcMAst " + Settings.dbNoLockString
                + " LEFT OUTER JOIN PartyAll " + Settings.dbNoLockString + " ON ACMAST.PartyMastId = PartyAll.PartyMastId"
                + " INNER JOIN AddressAll " + Settings.dbNoLockString + " ON PartyAll.PartyMastId = AddressAll.PartyMastId ";

                // Appended right after the AddressAll ON clause, so with "#CA" only the party's
                // ComAddressId address is joined.
                if (addCatergory == "#CA") paraCommandString += " AND PartyAll.ComAddressId = AddressAll.AddCategoryId ";

                paraCommandString += " LEFT OUTER JOIN AddressK " + Settings.dbNoLockString + " ON AddressAll.AddressId = AddressK.AddressId AND AddressK.R = 0 "
                +" AND AddressK.Lang ='" + Settings.generalSetting.lang.Trim() + "'";

                paraCommandString = paraCommandString + " WHERE " + condiString
                + " SELECT #FULLADDRESS.*,ISNULL(bal.bal,0) AS BAL from #FULLADDRESS ";

                // With dtCondiString "#ALL", a LEFT JOIN keeps accounts that have no ACSUBSUM
                // rows, and their BAL is 0. Any other value gives an INNER JOIN and adds a WHERE
                // inside the subquery, so accounts without qualifying rows are dropped.
                if (dtCondiString == "#ALL") paraCommandString += " LEFT JOIN "; else paraCommandString += " INNER JOIN ";
                // The sign is flipped when DRCR = 1: rows of 100 and 50 for such an account sum to
                // -150. Otherwise they sum to 150. The rows are matched on both the sub-account
                // and its parent.
                paraCommandString += " (select ACSUBSUM.acsubid,sum(ACSUBSUM.bal * (CASE WHEN #FULLADDRESS.DRCR = 1 THEN -1 ELSE 1 END))  AS bal from #FULLADDRESS inner join ACSUBSUM " + Settings.dbNoLockString + " ON #FULLADDRESS.acmastid=ACSUBSUM.acsubid and #FULLADDRESS.acparentid = ACSUBSUM.acmastid ";
                if (dtCondiString != "#ALL") paraCommandString = paraCommandString + " WHERE " +dtCondiString;
                paraCommandString = paraCommandString + " GROUP BY ACSUBSUM.ACsubID) as bal ON #FULLADDRESS.ACMASTID = BAL.ACsubID";
                // balCondition is always added, so the caller must pass a valid condition on the
                // second SELECT's columns even when no filter is wanted.
                paraCommandString = paraCommandString + " WHERE " + balCondition;
                paraCommandString = paraCommandString + " ORDER BY #FULLADDRESS.PrintOrder,#FULLADDRESS.Pfix,#FULLADDRESS.Vcno,#FULLADDRESS.Sfix";

           
        DataSet dS; 
        DataBase db = new DataBase();
        using (IDbConnection conn =db.GetConnection())
		{
			dS = db.ExecuteDataset(conn, CommandType.Text, paraCommandString);
		}
        
        return dS;
	}

	/// <summary>
	/// Self-joins AcSub to the account named by DpAcmastId and returns its fields with the Con
	/// prefix. Only accounts whose own closing balance at dt is not zero are kept. The function is
	/// written twice, once for the BAL column and once for the WHERE filter.
	/// </summary>
	public DataSet getSubAcListWithConAcRef(string filterString, string dt,string yrStartDt)
	{
        dt = Utility.CleanDate(dt);

		string paraCommandString = "SELECT  AcSub.AcMastId, AcSub.Account, AcSub.AcParentId, AcSub.PartyMastId, AcSub.LocId, AcSub.ShortAc, AcSub.Name, AcSub.CollectorAcId, AcSub.CollectorSubId,  AcSub.DpAcParentId, AcSub.DpAcmastId, AcSub.AcSuperId,AcSub.AcActId ,"+
			" AcSub_1.Account AS ConAccount, AcSub_1.Name AS ConName, AcSub_1.AcParentName AS ConAcParentName,  AcSub_1.AcSuperId As ConAcSuperId,AcSub_1.AcActId As ConAcActId, ISNULL(" + Settings.dbFuncPfix +
							"SubAcClBal(AcSub.AcmastId,AcSub.AcParentId,'" + EscapeSqlValue(dt) + "','" + EscapeSqlValue(yrStartDt) + "','#ALL','#ALL'),0) AS BAL" +
							" FROM AcSub INNER JOIN AcSub AS AcSub_1 ON AcSub.DpAcmastId = AcSub_1.AcMastId " +
							" WHERE " + filterString + " AND " + " ISNULL(" + Settings.dbFuncPfix +
							"SubAcClBal(AcSub.AcmastId,AcSub.AcParentId,'" + EscapeSqlValue(dt) + "','" + EscapeSqlValue(yrStartDt) + "','#ALL','#ALL'),0) <> 0 ORDER BY AcSub.Pfix,AcSub.Vcno,AcSub.Sfix"; 


		DataSet dS; 
        DataBase db = new DataBase();
        using (IDbConnection conn =db.GetConnection())
		{
			dS = db.ExecuteDataset(conn, CommandType.Text, paraCommandString);
		}
     
		return dS;
	}

	/// <summary>
	/// Like the ConAcRef list, but BAL and the non-zero filter use the balance of the
	/// DpAcmastId/DpAcParentId account. Only rows with T = 0 are kept.
	/// </summary>
	public DataSet getSubAcListWithGroupInsuDetail(string filterString, string dt,string yrStartDt)
	{
        dt = Utility.CleanDate(dt);

		string paraCommandString = "SELECT  AcSub.AcMastId, AcSub.Account, AcSub.AcParentId, AcSub.PartyMastId, AcSub.LocId, AcSub.ShortAc, AcSub.Name, AcSub.CollectorAcId, AcSub.CollectorSubId,  "+
			"AcSub.DpAcParentId, AcSub.DpAcmastId, AcSub.AcSuperId,AcSub.AcActId ,"+
			" AcSub_1.Account AS ConAccount, AcSub_1.Name AS ConName, AcSub_1.AcParentName AS ConAcParentName,  AcSub_1.AcSuperId As ConAcSuperId,AcSub_1.AcActId As ConAcActId,AcSub_1.LocID as ConLocId, ISNULL(" + Settings.dbFuncPfix +
							"SubAcClBal(AcSub.DpAcmastId,AcSub.DpAcParentId,'" + EscapeSqlValue(dt) + "','" + EscapeSqlValue(yrStartDt) + "','#ALL','#ALL'),0) AS BAL" +
							" FROM AcSub INNER JOIN AcSub AS AcSub_1 ON AcSub.DpAcmastId = AcSub_1.AcMastId " +
							" WHERE  AcSub.T = 0 and " + filterString + " AND " + " ISNULL(" + Settings.dbFuncPfix +
							"SubAcClBal(AcSub.DpAcmastId,AcSub.DpAcParentId,'" + EscapeSqlValue(dt) + "','" + EscapeSqlValue(yrStartDt) + "','#ALL','#ALL'),0) <> 0 ORDER BY AcSub.Pfix,AcSub.Vcno,AcSub.Sfix"; 


		DataSet dS; 
        DataBase db = new DataBase();
        using (IDbConnection conn =db.GetConnection())
		{
			dS = db.ExecuteDataset(conn, CommandType.Text, paraCommandString);
		}

		return dS;
	}

	/// <summary>
	/// Lists accounts whose parent has a userconfig entry with configmastid '#CM627', r = 0 and
	/// AnyValue = 1. The referring party must be found in staffall. The deposit amount comes from a
	/// left join. Points and pointAmt are always 0.00. Both caller conditions must be valid SQL.
	/// </summary>
	public DataSet getPAlistbyCondi(string strCondi, string strDtCondiString)
	{

		string paraCommandString = "select  staffall.Account as EmpNo,StaffAll.Name as EmployeeName," +
                                   	"  account.Account,Account.AcActID,acmast.Acparentid, acmast.account as AcNo,deposit.DpAmt," +
									"acmast.acopendt,acmast.name, acextra.Referpartyid," +
									"0.00 as Points, 0.00 as pointAmt" +
                                    " from acmast" +
                                    "  inner join acextra on acmast.acmastid = acextra.acmastid" +
                                    "  inner  join account on acmast.acparentid =  account.acmastid" +
                                    "   inner join staffall  on acextra.ReferPartyId = staffall.PartyMastId" +
                                    "  left join deposit on acmast.AcMastId = deposit.AcmastId" +
                                    "  where acmast.acparentid in" +
                                    "  (Select acmastid from userconfig where configmastid = '#CM627' and r = 0  and AnyValue = 1)  and "
						+ strCondi + " and " + strDtCondiString +
									" order by StaffAll.Account";

		DataSet dS; 
        DataBase db = new DataBase();
        using (IDbConnection conn =db.GetConnection())
		{
			dS = db.ExecuteDataset(conn, CommandType.Text, paraCommandString);
		}
    

		return dS;
	}

	
    /// <summary>
    /// The BAL column is added only when showBal is true, and date is cleaned only in that case. A
    /// non-empty sarveNo also keeps accounts that have a live PLEDGECROP or PLEDGELAND row with
    /// that SARVENO. The same applies to parties with a live PARTYLAND row for it. The ORDER BY is
    /// added when the command is executed.
    /// </summary>
    public DataSet getSubAcSearchList(string filtercondiString,bool showBal,string date,string yrStartDt, string sarveNo)
	{
        string paraCommandString = "SELECT PartyMastId, PartyNo,acopendt,salute,Name,Prelation,Pname,DoorNo, Add1, Add2, Add3, post,PinCode, AreaName,AadharIdNo,ResPhoneCode,ResPhoneNo, "
		+ " OfficePhoneCode,OfficePhoneNo,MobileCode,MobileNo,Email,MemberNo,sex,BirthDt,OccupationName,DesignationName, PanNo, FaxNo, RationCrdNo, VoterIdNo, IdNtMark1, IdNtMark2, "+
		" LocId,SecId,Vcno,T,IsExpired ,UN, "
		+" MobileNo,PinMastID ,Isclosed,AcPfix,AcParentName,ShortAc,MemShortAc, "
		+"	AcmastId,AcSuperId,AcParentId ";
		if(showBal==true)
		{
			date=Utility.CleanDate(date);
			paraCommandString = paraCommandString + ",ISNULL(" + Settings.dbFuncPfix +
							"SubAcClBal(AcmastId,AcParentId,'" + EscapeSqlValue(date) + "','" + EscapeSqlValue(yrStartDt) + "','#ALL','#ALL'),0) AS BAL ";

		}
		paraCommandString = paraCommandString + " FROM AcSubALL " + Settings.dbNoLockString + " WHERE " + filtercondiString;
        if (!string.IsNullOrEmpty(sarveNo))
        {
            paraCommandString = paraCommandString + " AND (AcmastId IN(SELECT ACMASTID FROM PLEDGECROP WHERE SARVENO ='" + EscapeSqlValue(sarveNo) + "' AND R = 0 AND T=0)" +
                                          " OR ACMASTID IN(SELECT ACMASTID FROM PLEDGELAND WHERE SARVENO ='" + EscapeSqlValue(sarveNo) + "' AND R = 0 AND T = 0) " + 
                                          " OR PARTYMASTID IN(SELECT PARTYMASTID FROM PARTYLAND WHERE SARVENO ='" + EscapeSqlValue(sarveNo) + "' AND R = 0 AND T=0))";
        }
		DataSet dS;
        DataBase db = new DataBase();
        using (IDbConnection conn =db.GetConnection())
		{
			dS = db.ExecuteDataset(conn, CommandType.Text, paraCommandString + " ORDER BY Partymastid,AcPrintOrder,Pfix,Vcno,Sfix,Name");
		}
    

		return dS;
	}

	/// <summary>
	/// Lists open AcSubAll accounts matching filterstring that have no Nominee row with R = 0 and T
	/// = 0. The filter is used twice, once on the outer query and once inside the NOT IN subquery,
	/// so it must be valid in both.
	/// </summary>
	public DataSet getSubAcNomineeDetailsPendingList(string filterstring)
	{
		string paraCommandString = "select * from AcSubAll where AcSubAll.IsClosed = 0  AND " + filterstring + 
									" and AcSubAll.acmastid not in(select Nominee.AcmastId from AcSubAll  " +
									" INNER JOIN Nominee  ON AcSubAll.AcmastId = Nominee.AcmastId  WHERE Nominee.R = 0 " +
									" AND Nominee.T = 0 AND " + filterstring + ") ORDER BY AcSubAll.LocId,AcSubAll.Pfix,AcSubAll.Vcno,AcSubAll.Sfix";
		DataSet dS;
        DataBase db = new DataBase();
        using (IDbConnection conn =db.GetConnection())
		{
			dS = db.ExecuteDataset(conn, CommandType.Text, paraCommandString);
		}

		return dS;
	}

	/// <summary>
	/// Lists AcSubAll rows with minor = 1 that match the filter, each with its SubAcClBal balance
	/// at toDate. Results are ordered by parent name and account number.
	/// </summary>
	public DataSet getMinorLinkedPartyAcBalList(string filterCondiString,string toDate,string yrStartDt)
	{
		string paraCommandString = "select ACPARENTNAME,ACCOUNT,Name,PARTYNO,MemAcPfix,MemberNo,minor,GnPartyMastId " +
									" , ISNULL(" + Settings.dbFuncPfix +
									"SubAcClBal(AcSubAll.AcmastId,AcSubAll.AcParentId,'" + EscapeSqlValue(toDate) + "','" + EscapeSqlValue(yrStartDt) + "','#ALL','#ALL'),0) AS BAL" +
									" ,AcSubAll.AcSuperId ,AcSubAll.AcmastId,AcSubAll.AcParentId from acsuball " + Settings.dbNoLockString + " where minor = 1 and " + 
									filterCondiString + " ORDER BY AcSubAll.ACPARENTNAME, AcSubAll.PFIX,AcSubAll.VCNO,AcSubAll.SFIX";

		DataSet dS;
        DataBase db = new DataBase();
        using (IDbConnection conn =db.GetConnection())
		{
			dS = db.ExecuteDataset(conn, CommandType.Text, paraCommandString);
		}
    

		return dS;
	}

	/// <summary>
	/// Runs the getPartyWiseLBal stored procedure with its parameters. tdt is a string sent as
	/// DbType.DateTime, so it must convert to a date. The year start always comes from
	/// Settings.locationInfo, not from the caller.
	/// </summary>
	public DataSet getPartyWiseLedgeBalance(string strMastCondi,string tdt, decimal ctrLimitAmount,int issummerised)
	{
		DataBase dataBase = new DataBase();
		DataSet dataSet = null;

		using(IDbConnection dbConnection=dataBase.GetConnection())
		{
			DbCommand dbCommand=dataBase.getStoredProcCommand("[getPartyWiseLBal]");
			dbCommand.CommandType = CommandType.StoredProcedure;

			dataBase.addInParameter(dbCommand,"@wheremastcondi", DbType.String, strMastCondi);
			dataBase.addInParameter(dbCommand,"@tdt", DbType.DateTime, tdt);
			dataBase.addInParameter(dbCommand,"@ctrlimitamount", DbType.Decimal, ctrLimitAmount);
			dataBase.addInParameter(dbCommand,"@issummerised", DbType.Int16, issummerised);
			dataBase.addInParameter(dbCommand, "@yrstartdt", DbType.DateTime, Settings.locationInfo.yearStartDt);

			try 
			{
				dataSet = dataBase.ExecuteDataset(dbConnection, dbCommand);
			}
			catch (System.Exception e)
			{
				// A failing call is thrown again as a plain System.Exception that carries only the
				// original message. Callers therefore see neither the original exception type nor
				// the inner exception.
				throw new System.Exception(e.Message);
			}
		}
		return dataSet;
	}




	}
}
