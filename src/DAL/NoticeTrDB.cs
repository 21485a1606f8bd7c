/*
 * Reads and writes notice transactions stored under Billmast bills, each a Billmast header joined
 * to NoticeTrMast and NoticeTrDet rows. The two posting methods open one connection and one
 * ReadCommitted transaction. They number the bill on create and reject a duplicate number. Then
 * they hand the same DataSet and transaction to the DataBase update helpers before committing. The
 * readers build SQL text, run it on a new connection that they dispose themselves, and return a
 * DataSet or a scalar. Several readers splice a caller-built condition string into the WHERE
 * clause, so the caller writes that filter against the table names each query uses.
 */
using System;
using System.Data;
using Mid.DS;
using DataAccess;
using Common;

namespace Mid.DAL
{
    /// <summary>
    /// Holds no fields; every method creates its own DataBase helper and connection, so instances
    /// share no state and calls need no particular order.
    /// </summary>
    public class NoticeTrDB
    {

        /// <summary>
        /// Saves the notice bill held in noticeTrDS for the given entry mode and returns true once
        /// committed; a failure reaches the caller as an exception, never as false. The first
        /// Billmast row is the bill that gets numbered and checked, so that table must hold at
        /// least one row or Rows[0] throws.
        /// </summary>
        public bool post(NoticeTrDS noticeTrDS, EntryEnum entry)
        {

            DataAccess.DataBase db = new DataAccess.DataBase();
            // Declared outside the using block so finally can reach it; it stays null when
            // GetConnection or BeginTransaction throws, which is why finally checks it before
            // disposing.
            IDbTransaction dbTran = null;
            DataAccess.NomastDB noDB = new DataAccess.NomastDB();
            try
            {
                using (IDbConnection dbCon = db.GetConnection())
                {
                    dbTran = dbCon.BeginTransaction(IsolationLevel.ReadCommitted);

                    DataRow dr = noticeTrDS.Tables["Billmast"].Rows[0];
                    // Only a new entry gets a fresh number; an edit keeps the BillNo already in
                    // the row, but both paths still go through the duplicate check below.
                    if (entry == EntryEnum.Create)
                    {
                        noDB.createNewTransactionNumber(dr, "BillNO", "Dt", dbTran, db);
                    }
                    // A false result aborts before any table is written, so Commit is never
                    // reached and the bill is not saved.
                    if (!noDB.validateDuplicateTransactionManualNumber(dr, noticeTrDS.Tables["BillMast"], "BillNo", "Dt", dbTran, db))
                    {
                        throw new Exception("Duplicate Number");
                    }
                    // Each helper receives the same transaction, so their writes become durable
                    // together at the Commit that follows; an exception in any of them skips
                    // Commit.
                    db.prepareDsForUpdation(noticeTrDS, "Billmast", entry);
                    db.TrackUpdate(noticeTrDS, entry, dbTran, "BillMast", "BillMastId");
                    db.UpdateDataset(noticeTrDS, entry, dbTran, "BillMast", "BillMastId");
                    db.UpdateDataForHO(noticeTrDS, entry, dbTran, "BillMast", "BillMastId");
                    dbTran.Commit();
                    
                    return true;
                }
            }
            catch (Exception ex)
            {
                // The exception goes back to the caller once finally has disposed the transaction.
                throw ex;
            }
            finally
            {
                // Runs whether or not Commit was reached; by this point the using block has
                // already disposed the connection.
                if (dbTran != null)
                    dbTran.Dispose();
            }
            
        }


        /// <summary>
        /// Same flow as post, with two differences: Utility.fillEntryModeFlag marks the DataSet
        /// from billTypeSecurity before any connection opens, and TrackUpdate is not called between
        /// preparing and updating.
        /// </summary>
        public bool postEntryMode(NoticeTrDS noticeTrDS, EntryEnum entry, int billTypeSecurity)
        {
            DataAccess.DataBase db = new DataAccess.DataBase();
            IDbTransaction dbTran = null;
            DataAccess.NomastDB noDB = new DataAccess.NomastDB();
            try
            {
                // Runs before the transaction exists, so if it throws no connection has been
                // opened and dbTran is still null.
                Utility.fillEntryModeFlag(noticeTrDS, billTypeSecurity);
                    using (IDbConnection dbCon = db.GetConnection())
                    {
                        dbTran = dbCon.BeginTransaction(IsolationLevel.ReadCommitted);

                        DataRow dr = noticeTrDS.Tables["Billmast"].Rows[0];
                        if (entry == EntryEnum.Create)
                        {
                            noDB.createNewTransactionNumber(dr, "BillNO", "Dt", dbTran, db);
                        }
                        if (!noDB.validateDuplicateTransactionManualNumber(dr, noticeTrDS.Tables["BillMast"], "BillNo", "Dt", dbTran, db))
                        {
                            throw new Exception("Duplicate Number");
                        }
                        db.prepareDsForUpdation(noticeTrDS, "Billmast", entry);
                        db.UpdateDataset(noticeTrDS, entry, dbTran, "BillMast", "BillMastId");
                        db.UpdateDataForHO(noticeTrDS, entry, dbTran, "BillMast", "BillMastId");
                        dbTran.Commit();
                        return true;
                    }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dbTran != null)
                    dbTran.Dispose();
            }

        }



    


        /// <summary>
        /// Fills noticeTrDS with the rows keyed by the given BillMastId through FillDatasetByID;
        /// the connection from GetConnection is passed in and disposed when the using block ends,
        /// so nothing filled here can rely on it afterwards.
        /// </summary>
        public void fillByID(NoticeTrDS noticeTrDS, string billMastID)
        {
            DataAccess.DataBase db = new DataAccess.DataBase();
            using (IDbConnection dbCon = db.GetConnection())
            {
                db.FillDatasetByID(noticeTrDS, dbCon, "BillMastId", billMastID);
            }
        }


        /// <summary>
        /// Lists the accounts on one bill's notice details whose R and T flags are both 0, renaming
        /// AcSub.AcParentId to AcHeadId and AcSub.AcmastId to AcSubId in the result. The id is
        /// quoted as a text literal with each single quote doubled, so a'b becomes 'a''b', and a
        /// null id becomes the empty literal.
        /// </summary>
        public DataSet getNoAndNameListByBillmastID(string paraBillMastId)
        {
            string strSql = "SELECT AcSub.AcParentId AS AcHeadId,AcSub.AcmastId AS AcSubId, AcSub.Account,AcSub.Name FROM NoticeTrDet " +
                           Settings.dbNoLockString +
                "" + " INNER JOIN AcSub " + Settings.dbNoLockString +
                " ON NoticeTrDet.AcSubID = AcSub.AcMastId " +
                " WHERE NoticeTrDet.R= 0 AND NoticeTrDet.T = 0 AND  NoticeTrDet.BillmastId ='" + (paraBillMastId ?? string.Empty).Replace("'", "''") + "'";

            DataBase objDB = new DataBase();
            IDbConnection dbCon = objDB.GetConnection();
            DataSet dsTrans;
            // dsTrans is assigned only inside try; if ExecuteDataset throws, the connection is
            // still disposed and the exception leaves the method without reaching return.
            try
            {
                dsTrans = objDB.ExecuteDataset(dbCon, CommandType.Text, strSql);
            }
            finally
            {
                if (dbCon != null)
                    dbCon.Dispose();
            }
            return dsTrans;
        }

        /// <summary>
        /// Returns the latest NoticeTrDet date among live rows (T and R both 0) whose NoticeTrMast
        /// is also R = 0, narrowed further by paraCondition. The condition follows a trailing AND,
        /// so it must be a complete non-empty predicate; an empty string leaves the statement
        /// ending in AND and the query fails.
        /// </summary>
        public string getPreviousNoticeDt(string paraCondition)
        {
            string strSql = " SELECT MAX(NOTICETRDET.DT) AS DT FROM NOTICETRDET " +
                Settings.dbNoLockString +
                " INNER JOIN NOTICETRMAST " + Settings.dbNoLockString +
                " ON NOTICETRDET.NOTICETRMASTID = NOTICETRMAST.NOTICETRMASTID AND NOTICETRMAST.R = 0" +
                " WHERE NOTICETRDET.T = 0 AND NOTICETRDET.R = 0  AND " + paraCondition;
            
            DataBase objDB = new DataBase();
            IDbConnection dbCon = objDB.GetConnection();
            object objRes;
            try
            {
                objRes = objDB.ExecuteScalar(dbCon, CommandType.Text, strSql);
            }
            finally
            {
                if (dbCon != null)
                    dbCon.Dispose();
            }

            // A null result becomes empty text, and a DBNull, which SQL MAX yields when no row
            // matches, also gives empty text if the helper passes it through, since
            // DBNull.ToString returns an empty string. A date value is turned into text by
            // ToString, so its format follows the current culture.
            return objRes == null ? string.Empty : objRes.ToString();
        }



        /// <summary>
        /// Builds print data for notices: one row per printable notice detail (IsPrintaply = 1) on
        /// a bill with T and R both 0, joined to the loan view, its notice master and location,
        /// with the borrower address source chosen by comAddressId. Dates meant for display are
        /// converted with SQL Server style 105, giving dd-mm-yyyy text rather than date values.
        /// </summary>
        public DataSet getNoticeTrList(string paraCondition, string comAddressId, string yrStartDt)
        {
            DataAccess.DataBase db = new DataAccess.DataBase();
            // The entry date from the DataBase helper, cleaned by Utility.CleanDate, becomes the
            // as-on date for the share balance function below; yrStartDt is the other date bound
            // and has its single quotes doubled.
            string strCurdate = Common.Utility.CleanDate(db.GetEntrydt().ToString());
            string dbNoLockStr = Settings.dbNoLockString;
            string strSql;
            // TOTALINT adds BalInt, BalPInt and BalOtherInt with nulls counted as zero, so 100,
            // NULL and 20 give 120; TOTALOTHERAMT does the same for Amount and BalOthAmt. Accounts
            // whose ACACTID is '#LCCL' take their issue date and CCLIssueAmt from the
            // balance-based functions, while every other account takes LnIssueDt and a CCLIssueAmt
            // of 0. ShareBal is 0 unless both MemHdId and memid are present, and also 0 when the
            // balance function returns null.
            strSql = "SELECT Billmast.BillmastId, CONVERT(VARCHAR(10),Billmast.Dt,105) as Dt, Billmast.BillNo, Billmast.LocId, Billmast.SecId, Billmast.UN, Billmast.AP, " +
                     " CONVERT(VARCHAR(10),NoticeTrMast.EffectDt,105) as EffectDt, NoticeTrDet.NoticeTrDetID,NoticeTrDet.NoticeTrMastID, NoticeTrDet.AcMastId, NoticeTrDet.AcHeadId, NoticeTrDet.AcSubId, NoticeTrDet.IsPrintaply, " +
                     " NoticeTrDet.Amount, NoticeTrDet.AcBalance, NoticeTrDet.TotDispAmt, NoticeTrDet.TotDmd, NoticeTrDet.TotOD, CONVERT(VARCHAR(10),NoticeTrDet.Oddt,105) as Oddt, NoticeTrDet.TotInstalment, NoticeTrDet.BalInt, NoticeTrDet.BalPInt, NoticeTrDet.BalRInt," +
                     "NoticeTrDet.BalOtherInt, NoticeTrDet.NextInstDt, NoticeTrDet.NextInstAmt, NoticeTrDet.PrvIssueDt, NoticeTrDet.BalOthAmt, ISNULL(NoticeTrDet.BalInt,0) + ISNULL(NoticeTrDet.BalPInt,0) + ISNULL(NoticeTrDet.BalOtherInt,0) AS TOTALINT, ISNULL(NoticeTrDet.AMOUNT,0) + ISNULL(NoticeTrDet.BalOthAmt,0) AS TOTALOTHERAMT, " +
                     "LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix, LoanViewAll.Account, CONVERT(VARCHAR(10),LoanViewAll.AcOpenDt,105) as AcOpenDt, LoanViewAll.Email, " +
             " LoanViewAll.AreaName, LoanViewAll.ShortAc, LoanViewAll.MemAcPfix, LoanViewAll.MemShortAc,LoanViewAll.MemberNo,LoanViewAll.AcParentName,LoanViewAll.AcParentNameK, LoanViewAll.AcPfix, CONVERT(VARCHAR(10),LoanViewAll.SancDt,105) as SancDt, LoanViewAll.LnPurpDesc, " +
                     "LoanViewAll.IntRate,LoanViewAll.PintRate, LoanViewAll.SancAmt, LoanViewAll.AreaId,LoanViewAll.VillageId,LoanViewAll.PinMastId, " +
                     " LoanViewAll.MemNoPfix, LoanViewAll.MemNoVcno, LoanViewAll.MemNoSfix,LoanViewAll.MemId, LoanViewAll.PartyNo, (CASE WHEN LoanViewAll.ACACTID = '#LCCL' THEN " + Settings.dbFuncPfix + "GetIssuedtForBal(LoanViewAll.acmastid,NoticeTrMast.StatusDt,NoticeTrDet.AcBalance,LocSec.bookbegindt) ELSE " + Settings.dbFuncPfix + "LnIssueDt(LoanViewAll.AcmastId,LoanViewAll.SancDt,NoticeTrMast.StatusDt) END) AS LnIssueDt, " +
                     " (CASE WHEN LoanViewAll.ACACTID = '#LCCL' THEN " + Settings.dbFuncPfix + "GetIssueAmtForBal(LoanViewAll.acmastid,NoticeTrMast.StatusDt,NoticeTrDet.AcBalance) ELSE 0 END) AS CCLIssueAmt, " +
                     " PledgeVL.VehicleNo,PledgeVL.VehicleName , " +
                     " CASE when MemHdId is not null and memid is not null THEN " +
                     " ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.MemId,LoanViewAll.MemHdId,'" + strCurdate + "','" + (yrStartDt ?? string.Empty).Replace("'", "''") + "','#ALL','#ALL'),0) ELSE 0 END As ShareBal";
            // The '#CA' test picks both the address columns here and the matching join further
            // down; the two tests must stay in step, or the SELECT names columns from a table that
            // was never joined.
            if (comAddressId == "#CA")
                strSql += ", AddressAll.Name, AddressAll.Prelation, AddressAll.Pname, AddressAll.DoorNo, AddressAll.Add1, AddressAll.Add2,AddressAll.Add3, AddressAll.Post, AddressAll.PinCode,AddressAll.salute, AddressAllK.NameK,AddressAllK.PNameK,AddressAllK.Add1K,AddressAllK.Add2K,AddressAllK.Add3K, AddressAllK.PostK,AddressAllK.SaluteK,AddressAll.MobileNo ";
            else
                strSql += ", LoanViewAll.Name, LoanViewAll.Prelation, LoanViewAll.Pname, LoanViewAll.DoorNo, LoanViewAll.Add1, LoanViewAll.Add2,LoanViewAll.Add3, LoanViewAll.Post, LoanViewAll.PinCode,LoanViewAll.salute, AcSubK.NameK,AcSubK.PNameK,AcSubK.Add1K,AcSubK.Add2K,AcSubK.Add3K, AcSubK.PostK,AcSubK.SaluteK,LoanViewAll.MobileNo ";

            // Settings.dbFuncPfix is placed before every scalar function name and
            // Settings.dbNoLockString after most table names, so the final SQL text depends on
            // both settings.
            strSql += ","+Settings.dbFuncPfix+"LnLastIssueDt(LoanViewAll.AcmastId,LoanViewAll.SancDt,NoticeTrMast.StatusDt) AS LnLastIssueDt, "+Settings.dbFuncPfix+"LnLastIssueAmt(LoanViewAll.AcParentId,LoanViewAll.Acmastid,NoticeTrMast.StatusDt) AS LnLastIssueAmt " +
                " FROM Billmast " + dbNoLockStr +
            " INNER JOIN " +
            " NoticeTrDet " + dbNoLockStr + " ON Billmast.BillmastId = NoticeTrDet.BillMastId AND NoticeTrDet.R = 0 " +
            " INNER JOIN NoticeTrMast ON NoticeTrMast.NoticeTrMastId = NoticeTrDet.NoticeTrMastId AND NoticeTrMast.R=0 " +
            " INNER JOIN " +
            " LoanViewAll " + dbNoLockStr + " ON NoticeTrDet.AcSubId = LoanViewAll.AcMastId " +
            " INNER JOIN LocSec ON LoanViewAll.LocId = LocSec.LocSecId AND LocSec.R = 0 " +
            " LEFT OUTER JOIN PledgeVL " + dbNoLockStr + " ON LoanViewAll.AcmastId = PledgeVL.AcmastId AND PledgeVL.R = 0 "; 

            // With '#CA', AddressAll is an inner join on party and address category, so a loan
            // with no matching address row drops out of the list; its local-language columns come
            // from AddressAllK by a left join and may be null. Otherwise address fields come from
            // LoanViewAll and only the language columns are joined, from AcSubK, which keeps every
            // loan.
            if (comAddressId == "#CA")
                strSql += " INNER JOIN AddressAll " + dbNoLockStr + " ON LoanViewAll.Partymastid = AddressAll.PartyMastId " +
                "AND  LoanViewAll.comAddressId  = AddressAll.AddCategoryId " +

                " LEFT OUTER JOIN " +
                " AddressAllK " + dbNoLockStr + " ON AddressAll.AddressId = AddressAllK.AddressId " +
                " AND  AddressAllK.Lang = '" + Common.Settings.generalSetting.lang.Trim() + "'";
            else
                 strSql += " LEFT OUTER JOIN " +
                " AcSubK " + dbNoLockStr + " ON NoticeTrDet.AcSubId = AcSubK.AcmastId " +
                " and AcSubK.Lang = '" + Common.Settings.generalSetting.lang + "' AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Common.Settings.generalSetting.lang.Trim() + "')";

            // paraCondition is appended unchanged after AND and must be a complete predicate over
            // the joined tables; rows are ordered by LocId, AcParentName, then Pfix, Vcno and
            // Sfix.
            strSql += " WHERE BillMast.T = 0 AND BillMast.R = 0 AND NOTICETRDET.IsPrintaply = 1 AND " + paraCondition + " ORDER BY LoanViewAll.LocId,LoanViewAll.AcParentName,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";

            IDbConnection dbCon = db.GetConnection();
            DataSet dsTrans;
            try
            {
                dsTrans = db.ExecuteDataset(dbCon, CommandType.Text, strSql);
            }
            finally
            {
                if (dbCon != null)
                    dbCon.Dispose();
            }
            return dsTrans;
        }


        /// <summary>
        /// Returns the surety rows of loans that appear on notice details of bills with T and R
        /// both 0. Each surety's local-language name and address come from AcSubK by a left join,
        /// so a surety without one still appears. A loan on several matching notice details repeats
        /// its sureties once per detail. filterCondiString follows a trailing AND and must be a
        /// complete predicate.
        /// </summary>
        public DataSet getNoticeTrSurityList(string filterCondiString)
        {
            string dbNoLockStr = Settings.dbNoLockString;

            string strSql = "SELECT SurityViewAll.*, AcSubK.NameK,AcSubK.PNameK,AcSubK.Add1K,AcSubK.Add2K,AcSubK.Add3K, AcSubK.PostK,AcSubK.SaluteK " +
                " FROM SurityViewAll " + dbNoLockStr + " INNER JOIN LoanViewAll " + dbNoLockStr +
                " ON SurityViewAll.AcmastId = LoanViewAll.AcmastId " +
                " INNER JOIN NoticeTrDet " + dbNoLockStr + "" +
                " ON LoanViewAll.AcmastId = NoticeTrDet.AcSubId " +
                " INNER JOIN Billmast " + dbNoLockStr + "" +
                " ON NoticeTrDet.BillmastId = Billmast.BIllmastId " +
                
                 " LEFT OUTER JOIN " +
                " AcSubK " + dbNoLockStr + " ON SurityViewAll.AcSubId = AcSubK.AcmastId " +
                " and AcSubK.Lang = '" + Common.Settings.generalSetting.lang + "' AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Common.Settings.generalSetting.lang.Trim() + "')" +
                " WHERE BillMast.T = 0 AND BillMast.R = 0 AND " + filterCondiString;

            DataBase objDB = new DataBase();
            IDbConnection dbCon = objDB.GetConnection();
            DataSet dsTrans;
            try
            {
                dsTrans = objDB.ExecuteDataset(dbCon, CommandType.Text, strSql);
            }
            finally
            {
                if (dbCon != null)
                    dbCon.Dispose();
            }
            return dsTrans;
        }

        /// <summary>
        /// Reads one NoticeTrMast row by its id, skipping rows whose R is not 0, so an id with no
        /// live row yields no rows; the id is quoted with single quotes doubled and null treated as
        /// empty.
        /// </summary>
        public DataSet getByNoticeTrMastStatusByID(string noticeTrMastId)
        {
            string strSql = "SELECT NoticeTrMast.* FROM NoticeTrMast " + Settings.dbNoLockString +
                " WHERE NoticeTrMastId ='" + (noticeTrMastId ?? string.Empty).Replace("'", "''") + "' AND R = 0";
            DataBase objDB = new DataBase();
            IDbConnection dbCon = objDB.GetConnection();
            DataSet dsTrans;
            try
            {
                dsTrans = objDB.ExecuteDataset(dbCon, CommandType.Text, strSql);
            }
            finally
            {
                if (dbCon != null)
                    dbCon.Dispose();
            }
            return dsTrans;
        }

        /// <summary>
        /// Reads the NoticeTrMast rows with R = 0 attached to one bill; the bill id is quoted and
        /// quote-doubled the same way as in the other id lookups.
        /// </summary>
        public DataSet getNoticeTrMastByBillmastID(string billmastID)
        {
            string strSql = "SELECT NoticeTrMast.* FROM NoticeTrMast " + Settings.dbNoLockString +
                " WHERE BillmastId ='" + (billmastID ?? string.Empty).Replace("'", "''") + "' AND R = 0";
            DataBase objDB = new DataBase();
            IDbConnection dbCon = objDB.GetConnection();
            DataSet dsTrans;
            try
            {
                dsTrans = objDB.ExecuteDataset(dbCon, CommandType.Text, strSql);
            }
            finally
            {
                if (dbCon != null)
                    dbCon.Dispose();
            }
            return dsTrans;
        }



        /// <summary>
        /// Lists notice bills for browsing, highest TNO first, filtered by dCondi after a trailing
        /// AND. BillExtra, NoticeTrMast and NoticeMast are inner joins, so a bill missing any of
        /// them is left out, while AcSub and narration are left joins whose columns come back null
        /// when absent. The query does not filter on T but returns BillMast.T for the caller to
        /// read.
        /// </summary>
        public DataSet getNoticeTrListByCondi(string dCondi)
        {
            DataAccess.DataBase db = new DataAccess.DataBase();
            string strSql;
            strSql = "SELECT Billmast.BillmastId, Billmast.BillNo,Billmast.VcNo, Billmast.Dt, Billmast.TotDr, Billmast.TotCr,Billmast.RefNo,BillMast.T, " +
                "BillExtra.DayBeginDt," +
                "AcSub.AcPfix, AcSub.Account, AcSub.Name , narration.narration,narration.narrationk,AcSub.BrPfix,AcSub.ShortAc, "+
                " NoticeTrMast.NoticeMastId ,NoticeMast.Name AS NOTICENAME " +
                " FROM Billmast  " + Settings.dbNoLockString +
                "" + " INNER JOIN  BillExtra " + Settings.dbNoLockString +
                " ON Billmast.BillmastId = BillExtra.BillmastId " +
                " INNER JOIN NoticeTrMast " + Settings.dbNoLockString +
                " ON Billmast.billmastid = NoticeTrMast.BillMastId " +
                " INNER JOIN NoticeMast " + Settings.dbNoLockString +
                " ON NoticeTrMast.NoticeMastId = NoticeMast.NoticeMastID " +
                " LEFT OUTER JOIN AcSub " +
                " ON Billmast.AcSubId = AcSub.Acmastid " +
                " LEFT OUTER JOIN narration " +
                " ON Billmast.BillmastId = Narration.BillmastId " +
                " WHERE Billmast.R = 0 AND BillExtra.R = 0 AND " + dCondi + " ORDER BY billmast.TNO DESC ";
            IDbConnection dbCon = db.GetConnection();
            DataSet dsTrans;
            try
            {
                dsTrans = db.ExecuteDataset(dbCon, CommandType.Text, strSql);
            }
            finally
            {
                if (dbCon != null)
                    dbCon.Dispose();
            }
            return dsTrans;
        }




        /// <summary>
        /// Same selection and order as getNoticeTrListByCondi without the narration join and
        /// columns, cut to the first ten rows; with ORDER BY TNO DESC those are the ten highest TNO
        /// values that pass dCondi.
        /// </summary>
        public DataSet getLast10NoticeTrList(string dCondi)
        {
            DataAccess.DataBase db = new DataAccess.DataBase();
            string strSql;
            strSql = "SELECT TOP 10 Billmast.BillmastId, Billmast.BillNo,Billmast.VcNo, Billmast.Dt, Billmast.TotDr, Billmast.TotCr,Billmast.RefNo,BillMast.T, " +
                "BillExtra.DayBeginDt,AcSub.AcPfix, AcSub.Account, AcSub.Name,AcSub.BrPfix,AcSub.ShortAc, "+
                " NoticeTrMast.NoticeMastId ,NoticeMast.Name AS NOTICENAME " +
                " FROM Billmast  " + Settings.dbNoLockString +
                "" + " INNER JOIN  BillExtra " + Settings.dbNoLockString +
                " ON Billmast.BillmastId = BillExtra.BillmastId " +
                " INNER JOIN NoticeTrMast " + Settings.dbNoLockString +
                " ON Billmast.billmastid = NoticeTrMast.BillMastId " +
                " INNER JOIN NoticeMast " + Settings.dbNoLockString +
                " ON NoticeTrMast.NoticeMastId = NoticeMast.NoticeMastID " +
                " LEFT OUTER JOIN AcSub " +
                " ON Billmast.AcSubId = AcSub.Acmastid " +
                " WHERE Billmast.R = 0 AND BillExtra.R = 0 AND " + dCondi + " ORDER BY billmast.TNO DESC ";
            
            IDbConnection dbCon = db.GetConnection();
            DataSet dsTrans;
            try
            {
                dsTrans = db.ExecuteDataset(dbCon, CommandType.Text, strSql);
            }
            finally
            {
                if (dbCon != null)
                    dbCon.Dispose();
            }
            return dsTrans;
        }


      

    }

}
