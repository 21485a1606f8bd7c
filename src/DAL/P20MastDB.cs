/*
 * Builds and runs SQL against the P20Mast header table, its detail tables (P20Share, P20Deposit,
 * P20Cbl, P20Loan1 to P20Loan10, P20Trade) and the account, loan and trade ledgers. The methods
 * fall into three groups. post and fillByID move a whole P20MastDS through the DataBase helper.
 * Status queries work out balances on the fly from AcSum, AcSubSum, Trig_DayItem and the SQL
 * functions named with the Settings.dbFuncPfix prefix. getRep queries sum the saved detail rows of
 * P20Mast records with a matching FDT and TDT and R = 0, T = 0. No state is shared between calls:
 * each method creates its own DataBase and opens and closes its own connection. String values
 * compared in WHERE clauses go through escapeSql, except the caller-built condition of
 * getP20MastListByCondi.
 */
using System;
using System.Data;
using Mid.DS;
using Common;
using DataAccess;

namespace Mid.DAL
{
    /// <summary>
    /// Internal class, since it has no access modifier, and it has no fields. Each method stands
    /// alone, so an instance carries no state and can be created per call.
    /// </summary>
    class P20MastDB
    {

        /// <summary>
        /// Doubles each single quote so a value can sit inside a '...' SQL literal; for example,
        /// it's becomes it''s. A null value stays null, and C# string concatenation turns null into
        /// an empty string, so a null argument ends up as the literal '' in the query.
        /// </summary>
        private static string escapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Saves a P20MastDS in one transaction. For a new entry it first asks NomastDB for a
        /// transaction number on the header row. It then runs the DataBase helper's
        /// prepareDsForUpdation, TrackUpdate, UpdateDataset and UpdateDataForHO steps on table
        /// P20Mast keyed by P20MastId, all sharing tran. It returns true after Commit and otherwise
        /// rethrows, so callers never receive false.
        /// </summary>
        public bool post(P20MastDS p20MastDS, EntryEnum entry)
        {
            DataBase db = new DataBase();
            // Declared outside the try so that finally can dispose it. It stays null if
            // GetConnection or BeginTransaction throws, which is why finally checks for null.
            IDbTransaction tran = null;
            NomastDB nomastDB = new NomastDB();

            try
            {
                using (IDbConnection conn = db.GetConnection())
                {
                    // ReadCommitted isolation; the numbering and every update below run in this
                    // single transaction.
                    tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                    // Only EntryEnum.New gets a number, taken from the first row of the P20Mast
                    // table using the RefNo and Dt column names. That table must hold at least one
                    // row here, or Rows[0] throws. Passing tran and db makes the numbering part of
                    // the same transaction as the save.
                    if (entry == EntryEnum.New)
                        nomastDB.createNewTransactionNumber(p20MastDS.Tables["P20Mast"].Rows[0], "RefNo", "Dt", tran, db);

                    // All four helper calls share tran. A failure in any of them skips Commit, so
                    // none of their writes is committed.
                    db.prepareDsForUpdation(p20MastDS, "P20Mast", entry);
                    db.TrackUpdate(p20MastDS, entry, tran, "P20Mast", "P20MastId");
                    db.UpdateDataset(p20MastDS, entry, tran, "P20Mast", "P20MastId");
                    //HO checkin
                    db.UpdateDataForHO(p20MastDS, entry, tran, "P20Mast", "P20MastId");

                    // Commit is the last database step. Any exception before it jumps to the
                    // catch, which rethrows.
                    tran.Commit();
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs after the using block has closed the connection, whether or not Commit was
                // reached.
                if (tran != null)
                    tran.Dispose();
            }
        }

        /// <summary>
        /// Fills the caller's P20MastDS in place rather than returning a new one. It passes
        /// P20MastId as the key column and p20MastID as its value to FillDatasetByID.
        /// </summary>
        public void fillByID(P20MastDS p20MastDS, string p20MastID)
        {
            DataBase db = new DataBase();
            using (IDbConnection conn = db.GetConnection())
            {
                db.FillDatasetByID(p20MastDS, conn, "P20MastId", p20MastID);
            }
        }

        /// <summary>
        /// Returns every column of the P20Mast row with the given id, with no R or T test, so the
        /// row is found whatever values those columns hold.
        /// </summary>
        public DataSet getentityproperty(string p20MastId)
        {
            string sql = "SELECT P20Mast.* FROM P20Mast"
                + " " + Settings.dbNoLockString + " WHERE P20Mast.P20MastId='" + escapeSql(p20MastId) + "'";
            DataSet ds;
            DataBase db = new DataBase();
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }
            return ds;
        }

        /// <summary>
        /// Lists id, Dt and RefNo of P20Mast rows with R = 0 and T = 0 that also match
        /// filterCondiString, highest TNO first. The condition is spliced into the SQL as written,
        /// so it must be a complete boolean SQL expression over P20Mast columns. An empty string
        /// leaves a trailing AND, and the query fails.
        /// </summary>
        public DataSet getP20MastListByCondi(string filterCondiString)
        {
            string sql = "SELECT P20Mast.P20MastId, P20Mast.Dt,P20Mast.RefNo FROM P20Mast"
                + " " + Settings.dbNoLockString + " WHERE P20Mast.R = 0 AND T = 0 AND " + filterCondiString
                + " ORDER BY P20Mast.TNO DESC ";
            DataSet ds;
            DataBase db = new DataBase();
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }
            return ds;
        }

        /// <summary>
        /// Fetches the descriptive header columns of the P20Mast row at strLocID whose Tdt equals
        /// tdate exactly, not the latest one before it; getLastP20MastId is the method that
        /// searches backwards. Several matching rows would all be returned.
        /// </summary>
        public DataSet getLastP20Mast(string tdate,string strLocID)
        {
            string sql = "SELECT  Name, CodeNo, Post, PinCode, District, PhoneNo, TotBranch, TotVlg, ManagerName, PresidentName, TotDirectors, TotWDirectors, ElectedDt,  TotStaffPT, TotStaffFT, StaffTr, EsgChgAmt, AuditClass, AuditYr, PandLAmt, PandLYr, DivPercent, DivYr, BadDebtAmt, TotLockers, TotLockersLet, Office,  Capacity, InfraStru, TotFarmerCOg, TotFarmerC, PlaceName, AuthDesig, InsurdAmtDt, GdwnDetails  FROM P20Mast " + Settings.dbNoLockString + " WHERE P20Mast.R = 0 AND P20Mast.T = 0 " 
                + " AND P20Mast.Tdt = '"+escapeSql(tdate)+"' AND P20Mast.LocId ='"+escapeSql(strLocID)+"'";
            DataSet ds;
            DataBase db = new DataBase();
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }
            return ds;
        }

        /// <summary>
        /// Returns the P20MastID of the most recent record at strLocID with R = 0 and T = 0 whose
        /// Tdt is strictly before the given date. It returns an empty string when there is none.
        /// </summary>
        public string getLastP20MastId(string date, string strLocID)
        {
            // The query compares Tdt against the output of Utility.CleanDate, not against the raw
            // date argument.
            string cleaned_date = Utility.CleanDate(date);
            // TOP 1 with ORDER BY Tdt DESC picks the nearest earlier period. Example: with records
            // for period ends P1 < P2 < P3 and a date equal to P3, the P2 record is returned,
            // because < excludes P3 itself.
            string sql = "SELECT TOP 1 P20MastID FROM P20Mast"
                + " " + Settings.dbNoLockString + " WHERE LocId ='"+escapeSql(strLocID)+"' AND Tdt <'" + escapeSql(cleaned_date) + "' " 
                + " AND P20Mast.R = 0 AND P20Mast.T = 0  ORDER BY Tdt DESC ";

            object p20MastId;
            
            DataBase db = new DataBase();
            using (IDbConnection conn = db.GetConnection())
            {
                p20MastId =  db.ExecuteScalar(conn, CommandType.Text, sql);
            }
            // A null from ExecuteScalar for an empty result becomes string.Empty, so callers
            // should test for empty rather than null.
            if (p20MastId == null)
                return string.Empty;
            return p20MastId.ToString();
        }

        #region getRepp20Mast

        /// <summary>
        /// Returns whole P20Mast rows for one period, matched exactly on Fdt and TDT. LOCID is
        /// always compared directly with locID.
        /// </summary>
        public DataSet getRepP20Mast(string fromDt, string toDt, string locID)
        {
            string sql = "SELECT P20Mast.* FROM P20Mast"
                + " " + Settings.dbNoLockString + " WHERE R = 0 AND T = 0 AND Fdt ='" + escapeSql(fromDt) + "' AND TDT ='" + escapeSql(toDt) + "' " 
                + "AND LOCID ='"+escapeSql(locID)+"'";
            DataSet ds = new DataSet();
            DataBase db = new DataBase();
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }
            return ds;
        }

        #endregion

        #region P20 Shate

        /// <summary>
        /// Reads the P20Share lines of the record whose Tdt equals tdate at locID, in PrintOrder,
        /// each tagged with its P20MastID. The master must have R = 0 and T = 0, and each line must
        /// have R = 0. The date match is exact, as in getLastP20Mast.
        /// </summary>
        public DataSet getLastP20Share(string tdate, string locID)
        {
            string sql = "SELECT  P20Mast.P20MastID, P20Share.PrintOrder, P20Share.DescriptionID, P20Share.Description, P20Share.TotFmly, P20Share.FmlyEnrold  FROM P20Share " + Settings.dbNoLockString
                + " INNER JOIN "
                + " P20Mast ON P20Share.P20MastId = P20Mast.P20MastID "
                + " WHERE P20Mast.R = 0 AND P20Mast.T = 0 AND P20Share.R = 0 "
                + " AND P20Mast.Tdt = '" + escapeSql(tdate) + "' AND P20Mast.LocId ='" + escapeSql(locID) + "'" + " Order by PrintOrder";
            DataSet ds;
            DataBase db = new DataBase();
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }
            return ds;
        }

        /// <summary>
        /// Computes movements for each ShareViewAll account under '#ACMASSHARECAPITAL' for the
        /// period. These are the opening balance at strFromDt, the debits and credits from AcSubSum
        /// between strFromDt and strToDt inclusive, and the closing balance. Caste and category
        /// AllActId codes are joined on alongside.
        /// </summary>
        public DataSet getP20ShareStatus(string strFromDt, string strToDt, string strLocID, string yrStartDt)
        {
            string dbNoLockString = Settings.dbNoLockString;

            // SHAREOPBAL holds one row per ShareViewAll account under '#ACMASSHARECAPITAL'. Its
            // opening balance comes from the SubAcOpBal function, called with account, parent,
            // strFromDt, yrStartDt and two '#ALL' arguments, and a null result becomes 0. The
            // location filter is applied in the WHERE here, not passed to the function.
            string filterConditionClOp = "(SELECT ShareViewAll.AcmastId, ISNULL(" + Settings.dbFuncPfix + "SubAcOpBal(ShareViewAll.AcmastId,ShareViewAll.AcParentId,'"+escapeSql(strFromDt)+"',"
                + "'" + escapeSql(yrStartDt) + "','#ALL','#ALL'),0) AS OPBAL "
                + " FROM ShareViewAll   "
                + dbNoLockString + "  WHERE ShareViewAll.AcSuperID ='#ACMASSHARECAPITAL'";
            // '#ALL' is the one value that skips the location test. Any other value is compared
            // with ShareViewAll.LocId and may match no rows.
            if (strLocID != "#ALL")
            {
                filterConditionClOp += " and ShareViewAll.LocId ='" + escapeSql(strLocID) + "'";
            }
            filterConditionClOp += ") AS SHAREOPBAL";

            // SHARERANDD holds Dr and Cr totals per sub-account from AcSubSum rows dated within
            // the period. It joins ShareViewAll on both sub and parent id, so only postings of
            // accounts under '#ACMASSHARECAPITAL' count. The closing GROUP BY is appended after
            // the optional location filter, because WHERE conditions must come before it.
            string filterConditionDrCr = "(SELECT AcSubSum.AcSubId, sum(AcSubSum.Dr) as Dr, sum(AcSubSum.Cr) as cr "
                + " FROM AcSubSum " + dbNoLockString
                + " INNER JOIN ShareViewAll "
                + " ON AcSubSum.AcSubId = ShareViewAll.AcMastId "
                + " AND AcSubSum.AcmastId = ShareViewAll.AcParentId "
                + " WHERE ShareViewAll.AcSuperID ='#ACMASSHARECAPITAL' AND AcSubSum.dT >='" + escapeSql(strFromDt) + "' AND AcSubSum.Dt <='" + escapeSql(strToDt) + "'";
            if (strLocID != "#ALL")
            {
                filterConditionDrCr += " and ShareViewAll.LocId ='" + escapeSql(strLocID) + "'";
            }
            filterConditionDrCr += " GROUP BY AcSubSum.AcSubId) AS SHARERANDD";


            // The INNER JOIN to SHAREOPBAL limits rows to the accounts that subquery selected, so
            // its location filter governs the whole result. The LEFT JOIN to SHARERANDD keeps
            // accounts with no postings. CLBAL = OPBAL + CR - DR; for example, OPBAL 500, CR 200
            // and DR 50 give 650. Accounts whose opening balance, DR and CR are all zero are
            // dropped.
            string sql = "SELECT ShareViewAll.AcmastId, "
                 + "ShareViewAll.AcActId, "
                 + "ShareViewAll.CasteId, "
                 + "ShareViewAll.sex, "
                 + "ShareViewAll.CategoryId, "
                 + "Caste.AllActId AS CasteActId,  "
                 + "Category.AllActId AS CategoryActId , "
                + "ISNULL(SHAREOPBAL.OPBAL,0) AS OPBAL,"
                + "ISNULL(SHARERANDD.DR,0) AS DR, "
                + "ISNULL(SHARERANDD.CR,0) AS CR ,"
                + "ISNULL(SHAREOPBAL.OPBAL,0) + ISNULL(SHARERANDD.CR,0) - ISNULL(SHARERANDD.DR,0) AS CLBAL "
                + " FROM ShareViewAll " + dbNoLockString
                + " LEFT OUTER JOIN  Category "
                + dbNoLockString + " ON ShareViewAll.CategoryId = Category.CategoryId"
                + " LEFT OUTER JOIN Caste "
                + dbNoLockString + " ON ShareViewAll.CasteId = Caste.CasteId"
                + " INNER JOIN " + filterConditionClOp
                + " ON ShareViewAll.ACMASTID = SHAREOPBAL.Acmastid "
                + " LEFT OUTER JOIN " + filterConditionDrCr
                + " ON ShareViewAll.ACMASTID = SHARERANDD.AcSubId "
                + " WHERE (SHAREOPBAL.OPBAL <> 0 OR ISNULL(SHARERANDD.DR,0) <> 0 OR ISNULL(SHARERANDD.CR,0) <> 0)";
            
          
            DataSet ds;
            DataBase db = new DataBase();
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }
            return ds;
        }

        #region getRepP20Share

        /// <summary>
        /// Sums P20Share lines over every saved record for the period, matched exactly on FDT and
        /// TDT. It returns one row per PrintOrder, DescriptionID and Description, ordered by
        /// PrintOrder. With locID '#ALL' all locations add together: lines of one description with
        /// TotFmly 10 at one location and 15 at another report 25. Only lines with R = 0 of masters
        /// with R = 0 and T = 0 are counted.
        /// </summary>
        public DataSet getRepP20Share(string fromDt, string toDt, string locID)
        {
            string sql = "SELECT P20Share.PrintOrder, P20Share.DescriptionID, "
                + " P20Share.Description, SUM(P20Share.TotFmly) AS TotFmly, "
                + " SUM(P20Share.FmlyEnrold) AS FmlyEnrold, SUM(P20Share.MemAdd) AS MemAdd,"
                + " SUM(P20Share.MemRmv) AS MemRmv, SUM(P20Share.BalNo) AS BalNo, "
                + " SUM(P20Share.BalAmt) AS BalAmt  "
                + " FROM P20Mast " + Settings.dbNoLockString + " INNER JOIN  "
                + " P20Share " + Settings.dbNoLockString + " ON P20Mast.P20MastID = P20Share.P20MastId "
                + " WHERE P20Mast.R= 0 AND P20Mast.T = 0 AND P20Share.R = 0 AND "
                + " P20Mast.FDT ='" + escapeSql(fromDt) + "' AND P20Mast.TDT ='" + escapeSql(toDt) + "'";
            // The location clause must be appended before the GROUP BY below, since WHERE
            // conditions cannot follow GROUP BY. The same order is kept in the other summing
            // report methods.
            if (locID != "#ALL")
            {
                sql += " AND P20Mast.LocId ='" + escapeSql(locID) + "'";
            }
            sql += " GROUP BY P20Share.PrintOrder, "
            + "P20Share.DescriptionID, P20Share.Description"
            + " ORDER BY P20Share.PrintOrder";
            DataSet ds = new DataSet();
            DataBase db = new DataBase();
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }
            return ds;
        }

        #endregion
        
        #endregion

        #region Deposit

        /// <summary>
        /// Returns each account linked to P20AcHdExtra with a nonzero DpInvP20Type (and R = 0, T =
        /// 0), together with that type and two balances from SQL functions. These are AcOpBal at
        /// strFromDt and AcClBal at strToDt, each given yrStartDt, strLocID and '#ALL'. strLocID
        /// goes to the functions unchanged, with no '#ALL' branch in this method. Accounts with
        /// zero balances are not filtered out.
        /// </summary>
        public DataSet getP20DepositStatus(string strFromDt, string strToDt, string strLocID, string yrStartDt)
        {
            string sql = "SELECT Account.AcMastId, Account.Account, P20AcHdExtra.DpInvP20Type, "
                + " ISNULL(" + Settings.dbFuncPfix + "AcOpBal(Account.AcmastId,'"+escapeSql(strFromDt)+"','"
                + escapeSql(yrStartDt) + "','"+escapeSql(strLocID)+"','#ALL'),0) AS OPBAL,"
                + "ISNULL(" + Settings.dbFuncPfix + "AcClBal(Account.AcmastId,'"+escapeSql(strToDt)+"','"
                + escapeSql(yrStartDt) + "','"+escapeSql(strLocID)+"','#ALL'),0) AS CLBAL " 
                + " FROM Account INNER JOIN  P20AcHdExtra ON Account.AcMastId = "
                + " P20AcHdExtra.AcmastId "
                + " WHERE P20AcHdExtra.R= 0 and P20AcHdExtra.T =0 and P20AcHdExtra.DpInvP20Type <>0";
            DataSet ds;
            DataBase db = new DataBase();

            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }
            return ds;
        }

        #region getRepP20Deposit

        /// <summary>
        /// Sums saved P20Deposit lines for the period in the same way as getRepP20Share, totalling
        /// DpOpbalAmt, DpClbalAmt and BalAmt.
        /// </summary>
        public DataSet getRepP20Deposit(string fromDt, string toDt, string locID)
        {
            string sql = "SELECT P20Deposit.PrintOrder, P20Deposit.DescriptionID, "
                + " P20Deposit.Description, SUM(P20Deposit.DpOpbalAmt) AS DpOpbalAmt, "
                + " SUM(P20Deposit.DpClbalAmt) AS DpClbalAmt, "
                + " P20Deposit.Description1ID,P20Deposit.Description1 , "
                + " SUM(P20Deposit.BalAmt) AS BalAmt "
                + " FROM P20Mast " + Settings.dbNoLockString + " INNER JOIN  "
                + " P20Deposit " + Settings.dbNoLockString + " ON P20Mast.P20MastID = P20Deposit.P20MastId "
                + " WHERE P20Mast.R= 0 AND P20Mast.T = 0 AND P20Deposit.R = 0 AND "
                + " P20Mast.FDT ='" + escapeSql(fromDt) + "' AND P20Mast.TDT ='" + escapeSql(toDt) + "'";
            if (locID != "#ALL")
            {
                sql += " AND P20Mast.LocId ='" + escapeSql(locID) + "'";
            }
            // Grouping also on Description1ID and Description1 means one PrintOrder can yield
            // several rows, one for each distinct Description1.
            sql += " GROUP BY P20Deposit.PrintOrder, "
            + "P20Deposit.DescriptionID, P20Deposit.Description, "
            + " P20Deposit.Description1ID,P20Deposit.Description1"
            + " ORDER BY P20Deposit.PrintOrder";
            DataSet ds = new DataSet();
            DataBase db = new DataBase();
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }
            return ds;
        }

        #endregion

        /// <summary>
        /// Returns the P20Deposit lines of one record, keyed on P20MastId, with no R test and no
        /// ORDER BY.
        /// </summary>
        public DataSet getP20Deposit(string p20MastId)
        {
            string sql = "SELECT DescriptionID, DpOpbalAmt, DpClbalAmt, BalAmt, P20MastId "
                + " FROM P20Deposit " + Settings.dbNoLockString + " WHERE P20MastId ='" + escapeSql(p20MastId) + "'";
            DataSet ds;
            DataBase db = new DataBase();
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }
            return ds;
        }

        #endregion

        #region Cbl

        /// <summary>
        /// Builds balances for accounts whose P20AcHdExtra.LnP20Type is in the fixed list below. It
        /// returns the opening balance at strFromDt, the period debits and credits from AcSum, the
        /// credits since yrStartDt, and a closing balance.
        /// </summary>
        public DataSet getP20CBLBalStatus(string strFromDt, string strToDt, string strLocID, string yrStartDt)
        {
            string dbNoLockString = Settings.dbNoLockString;
            // All three derived tables and the outer WHERE reuse this string, so editing it
            // changes the account set throughout the query. getP20CBLLoanStatus repeats the same
            // list in its own local.
            string filterCondiAcType = "P20AcHdExtra.LnP20Type IN(2,5,8,10,13,16,20,23)";

            // CBLOPBAL holds the opening balance per account from the AcOpBal function at
            // strFromDt, with yrStartDt and strLocID passed through and 0 for null. Its INNER JOIN
            // in the outer query decides which accounts appear at all.
            string filterConditionClOp = "(SELECT Account.AcmastId,ISNULL("
                + Settings.dbFuncPfix + "AcOpBal(Account.AcmastId,'"+escapeSql(strFromDt)+"','" + escapeSql(yrStartDt) + "','" + escapeSql(strLocID) + "','#ALL'),0) AS OPBAL "
                + " FROM Account " + dbNoLockString
                + " INNER JOIN P20AcHdExtra "
                + dbNoLockString + " ON Account.AcmastId = P20AcHdExtra.AcmastId "
                + " WHERE " + filterCondiAcType + ") AS CBLOPBAL";


          
           // CBLRANDD holds debit and credit totals from AcSum for strLocID, dated between
           // strFromDt and strToDt inclusive. Accounts without postings get no row here and show 0
           // through ISNULL in the outer query.
           string filterConditionDrCr = "(SELECT Account.AcMastId,ISNULL(SUM(AcSum.dr),0) AS Dr, "
                 + " ISNULL(SUM(AcSum.cr),0) AS Cr "
                 + " FROM Account " + dbNoLockString + " INNER JOIN AcSum " + dbNoLockString
                 + " ON Account.AcMastId = AcSum.AcmastId "
                 + " INNER JOIN P20AcHdExtra ON Account.AcMastId = P20AcHdExtra.AcmastId "
                 + " WHERE  " + filterCondiAcType +  " AND AcSum.LocId = '" + escapeSql(strLocID) + "' AND AcSum.Dt >='" + escapeSql(strFromDt) + "' AND AcSum.Dt <='" + escapeSql(strToDt)
                 + "' GROUP BY Account.AcMastId) AS CBLRANDD";

           // CBLCURYRCR sums credits only, counted from yrStartDt up to strToDt rather than from
           // strFromDt. Example: with the year starting before the period, credits of 100 before
           // strFromDt and 40 within the period give CR 40 but CurYrCr 140.
           string filterConditionCurCr = "(SELECT Account.AcMastId,ISNULL(SUM(AcSum.Cr),0) AS CurYrCr "
                + " FROM Account " + dbNoLockString + " INNER JOIN AcSum " + dbNoLockString
                + " ON Account.AcMastId = AcSum.AcmastId "
                + " INNER JOIN P20AcHdExtra ON Account.AcMastId = P20AcHdExtra.AcmastId "
                + " WHERE  " + filterCondiAcType + " AND AcSum.LocId = '" + escapeSql(strLocID) + "' AND AcSum.Dt >='" + escapeSql(yrStartDt) + "' AND AcSum.Dt <='" + escapeSql(strToDt)
                + "' GROUP BY Account.AcMastId) AS CBLCURYRCR";


            // CLBAL = OPBAL + CR - DR, so credits raise the balance here, the reverse of the loan
            // queries. Example: OPBAL 1000, CR 250 and DR 100 give 1150. An account is kept if any
            // of OPBAL, DR, CR or CurYrCr is nonzero.
            string sql = "SELECT Account.AcmastId,Account.Account,P20AcHdExtra.LnP20Type, "
               + " CBLOPBAL.OPBAL,ISNULL(CBLRANDD.DR,0) AS DR,ISNULL(CBLRANDD.CR,0) AS CR, "
               + " CBLOPBAL.OPBAL + ISNULL(CBLRANDD.CR,0) - ISNULL(CBLRANDD.DR,0) AS CLBAL, "
               + " ISNULL(CBLCURYRCR.CurYrCr,0) AS CurYrCr "
               + " FROM ACCOUNT " + dbNoLockString
               + " INNER JOIN P20AcHdExtra " + dbNoLockString
               + " ON ACCOUNT.ACMASTiD = P20AcHdExtra.AcmastId "
               + " INNER JOIN " + filterConditionClOp
               + " ON Account.AcmastId = CBLOPBAL.AcmastId "
               + " LEFT OUTER JOIN " + filterConditionDrCr
               + " ON Account.AcmastId =CBLRANDD.AcmastId "
               + " LEFT OUTER JOIN " + filterConditionCurCr
               + " ON Account.AcmastId =CBLCURYRCR.AcmastId "
               + " WHERE " + filterCondiAcType
               + " AND (CBLOPBAL.OPBAL <> 0 OR ISNULL(CBLRANDD.DR,0) <> 0 OR ISNULL(CBLRANDD.CR,0) <> 0 OR ISNULL(CBLCURYRCR.CurYrCr,0) <> 0)";

            DataSet ds;
            DataBase db = new DataBase();
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }
            return ds;
        }

        #endregion

        #region Loan

        /// <summary>
        /// Lists each LoanViewAll sub-account whose parent head has R = 0 and one of the listed
        /// LnP20Type values. BAL is the closing balance at strToDt from SubAcClBal with its sign
        /// flipped; a function result of -3000 gives BAL 3000. The function call is written twice
        /// because a column alias cannot be used in WHERE, and only nonzero balances are kept.
        /// </summary>
        public DataSet getP20CBLLoanStatus(string strToDt, string strLocID, string yrStartDt)
        {
            string dbNoLockString = Settings.dbNoLockString;
            string filterCondiAcType = "P20AcHdExtra.LnP20Type IN(2,5,8,10,13,16,20,23)";

            string sql = "SELECT LoanViewAll.*,P20AcHdExtra.LnP20Type, ISNULL("
                + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'"
                + escapeSql(strToDt) + "','" + escapeSql(yrStartDt) + "','"+escapeSql(strLocID)+"','#ALL'),0) * -1 AS BAL "
                + " FROM LoanViewAll " + dbNoLockString
                + " INNER JOIN  P20AcHdExtra " + dbNoLockString
                + " ON LoanViewAll.AcParentId = P20AcHdExtra.AcMastId AND "
                + " P20AcHdExtra.R = 0 "
                + " WHERE " + filterCondiAcType
                + " AND  ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'"
                + escapeSql(strToDt) + "','" + escapeSql(yrStartDt) + "','"+escapeSql(strLocID)+"','#ALL'),0) <> 0";
            DataSet ds;
            DataBase db = new DataBase();
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }
            return ds;
        }

        #region getRepP20Cbl

        /// <summary>
        /// Sums saved P20Cbl lines for the period per PrintOrder and description: opening, Dr, Cr
        /// and closing amounts, plus OdAmt and CurCrAmt.
        /// </summary>
        public DataSet getRepP20Cbl(string fdt, string tdt, string locID)
        {
            string sql = "SELECT P20Cbl.PrintOrder, P20Cbl.DescriptionID, "
                + " P20Cbl.Description, SUM(P20Cbl.OpBalAmt) AS OpBalAmt, SUM(P20Cbl.Dr) AS Dr, "
                + " SUM(P20Cbl.Cr) AS Cr, SUM(P20Cbl.ClBalAmt) AS ClBalAmt,SUM(P20Cbl.OdAmt) AS OdAmt, "
                + " SUM(P20Cbl.CurCrAmt) AS CurCrAmt "
                + " FROM P20Mast " + Settings.dbNoLockString + " INNER JOIN  "
                + " P20Cbl " + Settings.dbNoLockString + " ON P20Mast.P20MastID = P20Cbl.P20MastId"
                + " WHERE P20Mast.R= 0 AND P20Mast.T = 0 AND P20Cbl.R = 0 AND "
                + " P20Mast.FDT ='" + escapeSql(fdt) + "' AND P20Mast.TDT ='" + escapeSql(tdt) + "'";
            if (locID != "#ALL")
            {
                sql += " AND P20Mast.LocId ='" + escapeSql(locID) + "'";
            }
            sql += " GROUP BY P20Cbl.PrintOrder, "
            + "P20Cbl.DescriptionID, P20Cbl.Description"
            + " ORDER BY P20Cbl.PrintOrder";
            DataBase db = new DataBase();
            DataSet ds;
            using (IDbConnection conn = db.GetConnection())
            {
                 ds = db.ExecuteDataset(conn, CommandType.Text, sql);
               
            }
            return ds;
        }

        

        #endregion

        /// <summary>
        /// Returns balances for each LoanViewAll sub-account whose parent head has one of the
        /// listed LnP20Type values: opening balance, period Dr and Cr, closing BAL and year-to-date
        /// debits. It adds category, caste and loan source AllActId codes, plus the columns that
        /// LoanDALHelper.addLoanActionColsToSqlString supplies for strToDt.
        /// </summary>
        public DataSet getP20LoanBalStatus(string strFromDt, string strToDt, string strLocID, string yrStartDt)
        {
            string dbNoLockString = Settings.dbNoLockString;
            // This LnP20Type list differs from the one in the CBL methods and matches
            // getP20NonSubAcTranLoanBalStatus. It reaches every subquery and the outer WHERE
            // through this one string.
            string filterCondiAcType = "P20AcHdExtra.LnP20Type IN(1,3,4,7,9,11,12,15,17,18,19,21,14,22)";

            // LNOPBAL holds SubAcOpBal at strFromDt, called with '#ALL' for both trailing
            // arguments and multiplied by -1. Location is applied by testing LoanViewAll.LocId, so
            // only sub-accounts of strLocID appear here. The INNER JOIN on LNOPBAL carries that
            // restriction to the result.
            string filterConditionClOp = "(SELECT LoanViewAll.AcmastId, ISNULL(" + 
                Settings.dbFuncPfix + "SubAcOpBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'"+escapeSql(strFromDt)+"',"
                + "'" + escapeSql(yrStartDt) + "','#ALL','#ALL'),0) *-1 AS OPBAL " 
                + "FROM LoanViewAll " + dbNoLockString
                + " INNER JOIN P20AcHdExtra "
                + dbNoLockString + " ON LoanViewAll.AcParentId = P20AcHdExtra.AcmastId "
                + " WHERE LoanViewAll.LocId ='" + escapeSql(strLocID) + "' AND " + filterCondiAcType + ") AS LNOPBAL";


            // LNRANDD holds AcSubSum totals matched on both parent head and sub-account,
            // restricted to strLocID and the period inclusive.
            string filterConditionDrCr = "(SELECT LoanViewAll.AcMastId,ISNULL(SUM(AcSubSum.dr),0) AS Dr, "
                 + " ISNULL(SUM(AcSubSum.cr),0) AS Cr "
                 + " FROM LoanViewAll " + dbNoLockString + " INNER JOIN AcSubSum " + dbNoLockString
                 + " ON LoanViewAll.AcParentId = AcSubSum.AcmastId "
                 + " AND LoanViewAll.AcMastId = AcSubSum.AcSubId "
                 + " INNER JOIN P20AcHdExtra ON LoanViewAll.AcParentId = P20AcHdExtra.AcmastId "
                 + " WHERE  " + filterCondiAcType + " AND AcSubSum.LocId = '" + escapeSql(strLocID) + "' AND AcSubSum.Dt >='" + escapeSql(strFromDt) + "' AND AcSubSum.Dt <='" + escapeSql(strToDt)
                 + "' GROUP BY LoanViewAll.AcMastId) AS LNRANDD";

            // LNCURYRRANDD sums debits only, from yrStartDt through strToDt, and is reported as
            // CURYRDR.
            string filterConditionCurCr = "(SELECT LoanViewAll.AcMastId,ISNULL(SUM(AcSubSum.dr),0) AS Dr"
                + " FROM LoanViewAll " + dbNoLockString + " INNER JOIN AcSubSum " + dbNoLockString
                + " ON LoanViewAll.AcParentId = AcSubSum.AcmastId "
                + " AND LoanViewAll.AcMastId = AcSubSum.AcSubId "
                + " INNER JOIN P20AcHdExtra ON LoanViewAll.AcParentId = P20AcHdExtra.AcmastId "
                + " WHERE  " + filterCondiAcType + " AND AcSubSum.LocId = '" + escapeSql(strLocID) + "' AND AcSubSum.Dt >='" + escapeSql(yrStartDt) + "' AND AcSubSum.Dt <='" + escapeSql(strToDt)
                + "' GROUP BY LoanViewAll.AcMastId) AS LNCURYRRANDD";


            // BAL = OPBAL + DR - CR, so debits raise a loan balance. With OPBAL already
            // sign-flipped, a function result of -5000 gives OPBAL 5000, and DR 1000 with CR 1500
            // then gives BAL 4500. The select list before the helper call ends with a comma, so
            // the helper's string must supply at least one column. A row is kept if any of OPBAL,
            // DR, CR or CURYRDR is nonzero.
            string sql = "SELECT LoanViewAll.*,P20AcHdExtra.LnP20Type,P20AcHdExtra.LnP20AreaType, "
               + " LNOPBAL.OPBAL,ISNULL(LNRANDD.DR,0) AS DR,ISNULL(LNRANDD.CR,0) AS CR, "
               + " LNOPBAL.OPBAL + ISNULL(LNRANDD.DR,0) - ISNULL(LNRANDD.CR,0) AS BAL, "
               +" ISNULL(LNCURYRRANDD.DR,0) AS CURYRDR, Category.AllActId AS CategoryActId, " 
               +" Caste.AllActId AS CasteActId," 
               +" LoanSource.AllActId as LnSourceActID,"
               + Loan.DAL.LoanDALHelper.addLoanActionColsToSqlString("LoanViewAll.AcmastId",strToDt,null) +" "
               + " FROM LoanViewAll " + dbNoLockString
               + " INNER JOIN P20AcHdExtra "
               + dbNoLockString + " ON LoanViewAll.AcParentId = P20AcHdExtra.AcmastId "
               + " INNER JOIN " + filterConditionClOp
               + " ON LoanViewAll.AcmastId = LNOPBAL.AcmastId "
               + " LEFT OUTER JOIN " + filterConditionDrCr
               + " ON LoanViewAll.AcmastId = LNRANDD.AcmastId "
               + " LEFT OUTER JOIN " + filterConditionCurCr
               + " ON LoanViewAll.AcmastId = LNCURYRRANDD.AcmastId "
               + " LEFT OUTER JOIN Category ON LoanViewAll.CategoryId = Category.CategoryId"
               + " LEFT OUTER JOIN Caste ON LoanViewAll.CasteId = Caste.CasteId"
               + " LEFT OUTER JOIN LoanSource ON LoanViewAll.LnSourceId = LoanSource.AllmastId"
               + " WHERE " + filterCondiAcType
                + " AND (LNOPBAL.OPBAL <> 0 OR ISNULL(LNRANDD.DR,0) <> 0 OR ISNULL(LNRANDD.CR,0) <> 0 OR ISNULL(LNCURYRRANDD.DR,0) <> 0)";
            DataSet ds;
            DataBase db = new DataBase();
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }
            return ds;
        }

        /// <summary>
        /// Lists DepositViewAll accounts at locID with AcActId '#SB' and OrgTypeId '#SHG'. BAL is
        /// SubAcOpBal at date, called with yrStartDt and two '#ALL' arguments, and only nonzero
        /// balances are kept. The function is repeated in WHERE because the BAL alias is not
        /// visible there.
        /// </summary>
        public DataSet getP20LoanShgSbList(string date, string locID, string yrStartDt)
        {
            string sql = "SELECT AcMastId, OrgTypeId, GroupSexId, ShgPromoterID, " 
                + " ISNULL(" + Settings.dbFuncPfix + "SubAcOpBal(AcmastId,AcParentId,"
                + "'" + escapeSql(date) + "','" + escapeSql(yrStartDt) + "','#ALL','#ALL'),0) AS BAL "
                + " FROM DepositViewAll " + Settings.dbNoLockString 
                + " WHERE AcActId = '#SB' AND OrgTypeId ='"
                + "#SHG' and LocId ='"+escapeSql(locID)+"'  AND ISNULL("
                + Settings.dbFuncPfix + "SubAcOpBal(AcmastId,AcParentId,"
                + "'" + escapeSql(date) + "','" + escapeSql(yrStartDt) + "','#ALL','#ALL'),0) <> 0";
            DataSet ds;
            DataBase db = new DataBase();
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }
            return ds;
        }

        /// <summary>
        /// Returns LoanViewAll accounts under heads with LnP20Type 14 that have limit rows in
        /// LIMITCCLDET and a nonzero SubAcOpBal at date. TOTLIMITAMOUNT is the largest AMOUNT
        /// effective on or before date at locID, not a sum; limit rows of 50000 and 80000 give
        /// 80000. The LocId test applies to the limit rows, and LoanViewAll is limited only through
        /// that join.
        /// </summary>
        public DataSet getP20LoanKccLimitList(string date, string locID, string yrStartDt)
        {
            string sql = "SELECT LoanViewAll.AcmastId,LIMIT.TOTLIMITAMOUNT "
                + " FROM LOANVIEWALL INNER JOIN "
                + "(SELECT MAX(AMOUNT) AS TOTLIMITAMOUNT,ACMASTID FROM LIMITCCLDET "
                + " WHERE LIMITCCLDET.EFFECTDT <='"+escapeSql(date)+"' AND LocId ='"+escapeSql(locID)+"' GROUP BY ACMASTID) AS LIMIT "
                + " ON LoanViewAll.AcmastId = Limit.AcmastId " 
                + " INNER JOIN P20AcHdExtra ON LoanViewAll.ACPARENTID = "
                + " P20AcHdExtra.ACMASTID "
                + " AND P20AcHdExtra.LnP20Type = 14 "
                + " WHERE  ISNULL("
                + Settings.dbFuncPfix + "SubAcOpBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,"
                + "'" + escapeSql(date) + "','" + escapeSql(yrStartDt) + "','#ALL','#ALL'),0) <> 0";
            DataSet ds;
            DataBase db = new DataBase();
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }
            return ds;
        }

        #region getRep P20Loan

        /// <summary>
        /// Sums saved P20Loan1 lines for the period per PrintOrder and description: opening and
        /// closing amounts, issue and receipt amounts, and the counts IssueNo, ClBalNo and OdNo.
        /// Counts are summed like amounts, so with '#ALL' they add across locations.
        /// </summary>
        public DataSet getRepP20Loan1(string fdt, string tdt, string locID)
        {
            string sql = "SELECT P20Loan1.PrintOrder, P20Loan1.DescriptionID, " 
                + " P20Loan1.Description, SUM(P20Loan1.OpBalAmt) AS OpBalAmt, "
                + " SUM(P20Loan1.IssueAmt) AS IssueAmt, SUM(P20Loan1.IssueNo) AS IssueNo, "
                + " SUM(P20Loan1.RcvAmt) AS RcvAmt,SUM(P20Loan1.ClBalNo) AS ClBalNo, "
                + " SUM(P20Loan1.ClBalAmt) AS ClBalAmt,SUM(P20Loan1.OdAmt) AS OdAmt,"
                + " SUM(P20Loan1.OdNo) AS OdNo "
                + " FROM P20Mast " + Settings.dbNoLockString + " INNER JOIN  " 
                + " P20Loan1 " + Settings.dbNoLockString + " ON P20Mast.P20MastID = P20Loan1.P20MastId "
                + " WHERE P20Mast.R= 0 AND P20Mast.T = 0 AND P20Loan1.R = 0 AND "
                + " P20Mast.FDT ='" + escapeSql(fdt) + "' AND P20Mast.TDT ='" + escapeSql(tdt) + "'";
            if (locID != "#ALL")
            {
                sql += " AND P20Mast.LocId ='" + escapeSql(locID) + "'";
            }
            sql += " GROUP BY P20Loan1.PrintOrder, "
            + "P20Loan1.DescriptionID, P20Loan1.Description"
            + " ORDER BY P20Loan1.PrintOrder";
            DataBase db = new DataBase();
            DataSet ds;
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);
              
            }
            return ds;
        }

        /// <summary>
        /// Same period and location pattern over P20Loan2. It sums each St/Mt and Agri/NAgri
        /// count-and-amount pair, together with their Cur counterparts.
        /// </summary>
        public DataSet getRepP20Loan2(string fdt, string tdt, string locID)
        {
            string sql = "SELECT P20Loan2.PrintOrder, P20Loan2.DescriptionID, "
                + " P20Loan2.Description, SUM(P20Loan2.StAgriNo) AS StAgriNo,"
                + "SUM(P20Loan2.StAgriAmt) AS StAgriAmt, "
                + "SUM(P20Loan2.StNAgriNo) AS StNAgriNo, "
                + "SUM(P20Loan2.StNAgriAmt) AS StNAgriAmt, "
                + "SUM(P20Loan2.MtAgriNo) AS MtAgriNo,"
                + "SUM(P20Loan2.MtAgriAmt) AS MtAgriAmt, "
                + "SUM(P20Loan2.MtNAgriNo) AS MtNAgriNo,"
                + "SUM(P20Loan2.MtNAgriAmt) AS MtNAgriAmt, "
                + "SUM(P20Loan2.CurStAgriNo) AS CurStAgriNo, "
                + "SUM(P20Loan2.CurStAgriAmt) AS CurStAgriAmt, "
                + "SUM(P20Loan2.CurStNAgriNo) AS CurStNAgriNo ,"
                + "SUM(P20Loan2.CurStNAgriAmt) AS CurStNAgriAmt, "
                + "SUM(P20Loan2.CurMtAgriNo) AS CurMtAgriNo, "
                + "SUM(P20Loan2.CurMtAgriAmt) AS CurMtAgriAmt, "
                + "SUM(P20Loan2.CurMtNAgriNo) AS CurMtNAgriNo, "
                + "SUM(P20Loan2.CurMtNAgriAmt) AS CurMtNAgriAmt "
                + " FROM P20Mast " + Settings.dbNoLockString + " INNER JOIN  "
                + " P20Loan2 " + Settings.dbNoLockString + " ON P20Mast.P20MastID = P20Loan2.P20MastId"
                + " WHERE P20Mast.R= 0 AND P20Mast.T = 0 AND P20Loan2.R = 0 AND "
                + " P20Mast.FDT ='" + escapeSql(fdt) + "' AND P20Mast.TDT ='" + escapeSql(tdt) + "'";
            if (locID != "#ALL")
            {
                sql += " AND P20Mast.LocId ='" + escapeSql(locID) + "'";
            }
            sql += " GROUP BY P20Loan2.PrintOrder, "
            + "P20Loan2.DescriptionID, P20Loan2.Description"
            + " ORDER BY P20Loan2.PrintOrder";
            DataBase db = new DataBase();
            DataSet ds;
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);

            }

            return ds;
        }

        /// <summary>
        /// P20Loan3 version of the pattern, with the eight St/Mt and Agri/NAgri count and amount
        /// sums and no Cur columns.
        /// </summary>
        public DataSet getRepP20Loan3(string fdt, string tdt, string locID)
        {
            string sql = "SELECT P20Loan3.PrintOrder, P20Loan3.DescriptionID, "
                + " P20Loan3.Description, SUM(P20Loan3.StAgriNo) AS StAgriNo,"
                + "SUM(P20Loan3.StAgriAmt) AS StAgriAmt,  "
                + "SUM(P20Loan3.StNAgriNo) AS StNAgriNo, "
                + "SUM(P20Loan3.StNAgriAmt) AS StNAgriAmt, "
                + "SUM(P20Loan3.MtAgriNo) AS MtAgriNo,"
                + "SUM(P20Loan3.MtAgriAmt) AS MtAgriAmt, "
                + "SUM(P20Loan3.MtNAgriNo) AS MtNAgriNo,"
                + "SUM(P20Loan3.MtNAgriAmt) AS MtNAgriAmt " 
                + " FROM P20Mast " + Settings.dbNoLockString + " INNER JOIN  "
                + " P20Loan3 " + Settings.dbNoLockString + " ON P20Mast.P20MastID = P20Loan3.P20MastId "
                + " WHERE P20Mast.R= 0 AND P20Mast.T = 0 AND P20Loan3.R = 0 AND "
                + " P20Mast.FDT ='" + escapeSql(fdt) + "' AND P20Mast.TDT ='" + escapeSql(tdt) + "'";
            if (locID != "#ALL")
            {
                sql += " AND P20Mast.LocId ='" + escapeSql(locID) + "'";
            }
            sql += " GROUP BY P20Loan3.PrintOrder, "
            + "P20Loan3.DescriptionID, P20Loan3.Description"
            + " ORDER BY P20Loan3.PrintOrder";
            DataBase db = new DataBase();
            DataSet ds;
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);

            }

            return ds;
        }

        /// <summary>
        /// Same shape as getRepP20Loan3 but reads P20Loan4. Each query is its own string, so a
        /// change to one does not carry to the other.
        /// </summary>
        public DataSet getRepP20Loan4(string fdt, string tdt, string locID)
        {
            string sql = "SELECT P20Loan4.PrintOrder, P20Loan4.DescriptionID, "
                + " P20Loan4.Description, SUM(P20Loan4.StAgriNo) AS StAgriNo,"
                + "SUM(P20Loan4.StAgriAmt) AS StAgriAmt,  "
                + "SUM(P20Loan4.StNAgriNo) AS StNAgriNo, "
                + "SUM(P20Loan4.StNAgriAmt) AS StNAgriAmt, "
                + "SUM(P20Loan4.MtAgriNo) AS MtAgriNo,"
                + "SUM(P20Loan4.MtAgriAmt) AS MtAgriAmt, "
                + "SUM(P20Loan4.MtNAgriNo) AS MtNAgriNo,"
                + "SUM(P20Loan4.MtNAgriAmt) AS MtNAgriAmt " 
                + " FROM P20Mast " + Settings.dbNoLockString + " INNER JOIN  "
                + " P20Loan4 " + Settings.dbNoLockString + " ON P20Mast.P20MastID = P20Loan4.P20MastId"
                + " WHERE P20Mast.R= 0 AND P20Mast.T = 0 AND P20Loan4.R = 0 AND "
                + " P20Mast.FDT ='" + escapeSql(fdt) + "' AND P20Mast.TDT ='" + escapeSql(tdt) + "'";
            if (locID != "#ALL")
            {
                sql += " AND P20Mast.LocId ='" + escapeSql(locID) + "'";
            }
            sql += " GROUP BY P20Loan4.PrintOrder, "
            + "P20Loan4.DescriptionID, P20Loan4.Description"
            + " ORDER BY P20Loan4.PrintOrder";
            DataBase db = new DataBase();
            DataSet ds;
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }
            return ds;
        }

        /// <summary>
        /// Sums the P20Loan5 count and amount pairs TotOd, TotReg, TotArb, TotDcre and TotEp for
        /// the period, grouped and ordered like the other getRep queries.
        /// </summary>
        public DataSet getRepP20Loan5(string fdt, string tdt, string locID)
        {
            string sql = "SELECT P20Loan5.PrintOrder, P20Loan5.DescriptionID, "
                + " P20Loan5.Description, SUM(P20Loan5.TotOdNo) AS TotOdNo,"
                + "SUM(P20Loan5.TotOdAmt) AS TotOdAmt,  "
                + "SUM(P20Loan5.TotRegNo) AS TotRegNo, "
                + "SUM(P20Loan5.TotRegAmt) AS TotRegAmt, "
                + "SUM(P20Loan5.TotArbNo) AS TotArbNo,"
                + "SUM(P20Loan5.TotArbAmt) AS TotArbAmt, "
                + "SUM(P20Loan5.TotDcreNo) AS TotDcreNo,"
                + "SUM(P20Loan5.TotDcreAmt) AS TotDcreAmt," 
                + "SUM(P20Loan5.TotEpNo) AS TotEpNo," 
                + "SUM(P20Loan5.TotEpAmt) AS TotEpAmt"
                + " FROM P20Mast " + Settings.dbNoLockString + " INNER JOIN  "
                + " P20Loan5 " + Settings.dbNoLockString + " ON P20Mast.P20MastID = P20Loan5.P20MastId"
                + " WHERE P20Mast.R= 0 AND P20Mast.T = 0 AND P20Loan5.R = 0 AND "
                + " P20Mast.FDT ='" + escapeSql(fdt) + "' AND P20Mast.TDT ='" + escapeSql(tdt) + "'";
            if (locID != "#ALL")
            {
                sql += " AND P20Mast.LocId ='" + escapeSql(locID) + "'";
            }
            sql += " GROUP BY P20Loan5.PrintOrder, "
            + "P20Loan5.DescriptionID, P20Loan5.Description"
            + " ORDER BY P20Loan5.PrintOrder";
            DataBase db = new DataBase();
            DataSet ds;
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }
            return ds;
        }

        /// <summary>
        /// Sums the P20Loan6 Dmd, Col, TotOd and EpCls count and amount columns, plus DmdPercent,
        /// per description. DescriptionID, Description and PrintOrder come first in the select
        /// list, but grouping and ordering are the same as elsewhere.
        /// </summary>
        public DataSet getRepP20Loan6(string fdt, string tdt, string locID)
        {
            string sql = "SELECT P20Loan6.DescriptionID, P20Loan6.Description, P20Loan6.PrintOrder, "
                + " SUM(P20Loan6.DmdOdNo) AS DmdOdNo,SUM(P20Loan6.DmdOdAmt) AS DmdOdAmt , "
                + "SUM(P20Loan6.DmdOdIntNo) AS DmdOdIntNo,SUM(P20Loan6.DmdOdIntAmt) AS DmdOdIntAmt, "
                + "SUM(P20Loan6.TotDmdNo) AS TotDmdNo,SUM(P20Loan6.TotDmdAmt) AS TotDmdAmt, "
                + "SUM(P20Loan6.TotdmdIntNo) AS TotdmdIntNo,SUM(P20Loan6.TotdmdIntAmt) AS TotdmdIntAmt, "
                + "SUM(P20Loan6.ColOdNo) AS ColOdNo, SUM(P20Loan6.ColOdAmt) AS ColOdAmt, "
                + "SUM(P20Loan6.ColOdIntNo) AS ColOdIntNo, SUM(P20Loan6.ColOdIntAmt) AS ColOdIntAmt, "
                + "SUM(P20Loan6.TotColNo) AS TotColNo,SUM(P20Loan6.TotColAmt) AS TotColAmt, "
                + "SUM(P20Loan6.TotColIntNo) AS TotColIntNo,SUM(P20Loan6.TotColIntAmt) AS TotColIntAmt, "
                + "SUM(P20Loan6.TotOdAmt) AS TotOdAmt,SUM(DmdPercent) AS DmdPercent, "
                + "SUM(P20Loan6.Epclsno) AS Epclsno,SUM(EpClsAmt) AS EpClsAmt"
                + " FROM P20Mast " + Settings.dbNoLockString + " INNER JOIN  "
                + " P20Loan6 " + Settings.dbNoLockString + " ON P20Mast.P20MastID = P20Loan6.P20MastId"
                + " WHERE P20Mast.R= 0 AND P20Mast.T = 0 AND P20Loan6.R = 0 AND "
                + " P20Mast.FDT ='" + escapeSql(fdt) + "' AND P20Mast.TDT ='" + escapeSql(tdt) + "'";
            if (locID != "#ALL")
            {
                sql += " AND P20Mast.LocId ='" + escapeSql(locID) + "'";
            }
            sql += " GROUP BY P20Loan6.PrintOrder, "
            + "P20Loan6.DescriptionID, P20Loan6.Description"
            + " ORDER BY P20Loan6.PrintOrder";
            DataBase db = new DataBase();
            DataSet ds;
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }
            return ds;
        }

        /// <summary>
        /// P20Loan7 totals in Men, WMen, Mixed, Tot and Othr count-and-amount pairs, summed per
        /// description for the period.
        /// </summary>
        public DataSet getRepP20Loan7(string fdt, string tdt, string locID)
        {
            string sql = "SELECT P20Loan7.DescriptionID, P20Loan7.Description, P20Loan7.PrintOrder, "
                + "SUM(P20Loan7.MenNo) AS MenNo,SUM(P20Loan7.MenAmt) AS MenAmt , "
                + "SUM(P20Loan7.WMenNo) AS WMenNo,SUM(P20Loan7.WMenAmt) AS WMenAmt, "
                + "SUM(P20Loan7.MixedNo) AS MixedNo,SUM(P20Loan7.MixedAmt) AS MixedAmt, "
                + "SUM(P20Loan7.TotNo) AS TotNo,SUM(P20Loan7.TotAmt) AS TotAmt, "
                + "SUM(P20Loan7.OthrNo) AS OthrNo, SUM(P20Loan7.OthrAmt) AS OthrAmt "
                + " FROM   P20Mast " + Settings.dbNoLockString + " INNER JOIN  "
                + " P20Loan7 " + Settings.dbNoLockString + " ON P20Mast.P20MastID = P20Loan7.P20MastId"
                + " WHERE P20Mast.R= 0 AND P20Mast.T = 0 AND P20Loan7.R = 0 AND "
                + " P20Mast.FDT ='" + escapeSql(fdt) + "' AND P20Mast.TDT ='" + escapeSql(tdt) + "'";
            if (locID != "#ALL")
            {
                sql += " AND P20Mast.LocId ='" + escapeSql(locID) + "'";
            }
            sql += " GROUP BY P20Loan7.PrintOrder, "
            + "P20Loan7.DescriptionID, P20Loan7.Description"
            + " ORDER BY P20Loan7.PrintOrder";
            DataBase db = new DataBase();
            DataSet ds;
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }
            return ds;
        }

        /// <summary>
        /// Same columns and grouping as getRepP20Loan7, read from P20Loan8.
        /// </summary>
        public DataSet getRepP20Loan8(string fdt, string tdt, string locID)
        {
            string sql = "SELECT P20Loan8.DescriptionID, P20Loan8.Description, P20Loan8.PrintOrder, "
                + "SUM(P20Loan8.MenNo) AS MenNo,SUM(P20Loan8.MenAmt) AS MenAmt, "
                + "SUM(P20Loan8.WMenNo) AS WMenNo,SUM(P20Loan8.WMenAmt) AS WMenAmt, "
                + "SUM(P20Loan8.MixedNo) AS MixedNo,SUM(P20Loan8.MixedAmt) AS MixedAmt, "
                + "SUM(P20Loan8.TotNo) AS TotNo,SUM(P20Loan8.TotAmt) AS TotAmt, "
                + "SUM(P20Loan8.OthrNo) AS OthrNo, SUM(P20Loan8.OthrAmt) AS OthrAmt "
                + " FROM P20Mast " + Settings.dbNoLockString + " INNER JOIN  "
                + " P20Loan8 " + Settings.dbNoLockString + " ON P20Mast.P20MastID = P20Loan8.P20MastId"
                + " WHERE P20Mast.R= 0 AND P20Mast.T = 0 AND P20Loan8.R = 0 AND "
                + " P20Mast.FDT ='" + escapeSql(fdt) + "' AND P20Mast.TDT ='" + escapeSql(tdt) + "'";
            if (locID != "#ALL")
            {
                sql += " AND P20Mast.LocId ='" + escapeSql(locID) + "'";
            }
            sql += " GROUP BY P20Loan8.PrintOrder, "
            + "P20Loan8.DescriptionID, P20Loan8.Description"
            + " ORDER BY P20Loan8.PrintOrder";
            DataBase db = new DataBase();
            DataSet ds;
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }
            return ds;
        }

        /// <summary>
        /// P20Loan9 is summed with no GROUP BY or ORDER BY, so the result is a single row of totals
        /// over all matching lines. When nothing matches, SQL still returns that one row, with
        /// every SUM null.
        /// </summary>
        public DataSet getRepP20Loan9(string fdt, string tdt, string locID)
        {
            string sql = "SELECT SUM(P20Loan9.IssueNo) AS IssueNo, "
                + "SUM(P20Loan9.IssueAmt) AS IssueAmt, SUM(P20Loan9.TotIssueNo) AS TotIssueNo, "
                + "SUM(P20Loan9.TotLimitAmt) AS TotLimitAmt,SUM(P20Loan9.TotBalAmt) AS TotBalAmt, "
                + "SUM(P20Loan9.BalssueNo) AS BalssueNo,SUM(P20Loan9.PacsIssueNo) AS PacsIssueNo, "
                + "SUM(P20Loan9.PrevIssueNo) AS PrevIssueNo,SUM(P20Loan9.PrevIssueAmt) AS "
                + " PrevIssueAmt " 
                + " FROM P20Mast " + Settings.dbNoLockString + " INNER JOIN "
                + " P20Loan9 " + Settings.dbNoLockString + " ON dbo.P20Mast.P20MastID =  "
                + " dbo.P20Loan9.P20MastId "
                + " WHERE P20Mast.R= 0 AND P20Mast.T = 0 AND P20Loan9.R = 0 AND "
                + " P20Mast.FDT ='" + escapeSql(fdt) + "' AND P20Mast.TDT ='" + escapeSql(tdt) + "'";
            // The optional location clause is the last part of this query, since no GROUP BY
            // follows it.
            if (locID != "#ALL")
            {
                sql += " AND P20Mast.LocId ='" + escapeSql(locID) + "'";
            }
           
            DataBase db = new DataBase();
            DataSet ds;
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }
            return ds;
        }

        /// <summary>
        /// P20Loan10 opening, issue, received, balance and Od amount totals per description for the
        /// period.
        /// </summary>
        public DataSet getRepP20Loan10(string fdt, string tdt, string locID)
        {
            string sql = "SELECT P20Loan10.DescriptionID, P20Loan10.Description, P20Loan10.PrintOrder,"
                + "SUM(P20Loan10.TotOpBalAmt) AS TotOpBalAmt, SUM(P20Loan10.TotIssueAmt)"
                + " AS TotIssueAmt, SUM(P20Loan10.TotRcvdAmt) AS TotRcvdAmt,"
                + "SUM(P20Loan10.TotBalAmt) AS TotBalAmt, SUM(P20Loan10.TotOdAmt) AS TotOdAmt "
                + " FROM P20Mast " + Settings.dbNoLockString + " INNER JOIN "
                + " P20Loan10 " + Settings.dbNoLockString + " ON P20Mast.P20MastID = P20Loan10.P20MastId"
                + " WHERE P20Mast.R= 0 AND P20Mast.T = 0 AND P20Loan10.R = 0 AND "
                + " P20Mast.FDT ='" + escapeSql(fdt) + "' AND P20Mast.TDT ='" + escapeSql(tdt) + "'";
            if (locID != "#ALL")
            {
                sql += " AND P20Mast.LocId ='" + escapeSql(locID) + "'";
            }
            sql += " GROUP BY P20Loan10.PrintOrder, "
            + "P20Loan10.DescriptionID, P20Loan10.Description"
            + " ORDER BY P20Loan10.PrintOrder";
            DataBase db = new DataBase();
            DataSet ds;
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }
            return ds;
        }
        #endregion
        #endregion

        #region P20Trade

        /// <summary>
        /// Account-level version of getP20LoanBalStatus for the same LnP20Type list. It takes the
        /// sign-flipped opening balance from AcOpBal for each whole account at strLocID, and period
        /// Dr and Cr from AcSum. It has no sub-account split and no year-to-date column.
        /// </summary>
        public DataSet getP20NonSubAcTranLoanBalStatus(string strFromDt, string strToDt, string strLocID, string yrStartDt)
        {
            string dbNoLockString = Settings.dbNoLockString;
            string filterCondiAcType = "P20AcHdExtra.LnP20Type IN(1,3,4,7,9,11,12,15,17,18,19,21,14,22)";

            string filterConditionClOp = "(SELECT Account.AcmastId,ISNULL(" + 
                Settings.dbFuncPfix + "AcOpBal(Account.AcmastId,'"+escapeSql(strFromDt)+"',"
                + "'" + escapeSql(yrStartDt) + "','"+escapeSql(strLocID)+"','#ALL'),0)*-1 AS OPBAL " 
                + "FROM Account " + dbNoLockString
                + " INNER JOIN P20AcHdExtra "
                + dbNoLockString + " ON Account.AcmastId = P20AcHdExtra.AcmastId "
                + " WHERE " + filterCondiAcType + ") AS CBLOPBAL";


            // Debit and credit totals from AcSum per account, for strLocID and the period
            // inclusive.
            string filterConditionDrCr = "(SELECT Account.AcMastId,ISNULL(SUM(AcSum.dr),0) AS Dr, "
                 + " ISNULL(SUM(AcSum.cr),0) AS Cr "
                 + " FROM Account " + dbNoLockString + " INNER JOIN AcSum " + dbNoLockString
                 + " ON Account.AcMastId = AcSum.AcmastId "
                 + " INNER JOIN P20AcHdExtra ON Account.AcMastId = P20AcHdExtra.AcmastId "
                 + " WHERE  " + filterCondiAcType + " AND AcSum.LocId = '" + escapeSql(strLocID) + "' AND AcSum.Dt >='" + escapeSql(strFromDt) + "' AND AcSum.Dt <='" + escapeSql(strToDt)
                 + "' GROUP BY Account.AcMastId) AS CBLRANDD";
          // CLBAL = OPBAL + DR - CR, the loan sign convention: an AcOpBal result of -2000 gives
          // OPBAL 2000, and DR 500 with CR 300 then gives CLBAL 2200. Accounts whose three values
          // are all zero are left out.
          string sql = "SELECT Account.AcmastId,Account.Account,P20AcHdExtra.LnP20Type, "
               + " CBLOPBAL.OPBAL,ISNULL(CBLRANDD.DR,0) AS DR,ISNULL(CBLRANDD.CR,0) AS CR, "
               + " CBLOPBAL.OPBAL + ISNULL(CBLRANDD.DR,0) - ISNULL(CBLRANDD.CR,0) AS CLBAL "
               + " FROM ACCOUNT " + dbNoLockString
               + " INNER JOIN P20AcHdExtra " + dbNoLockString
               + " ON ACCOUNT.ACMASTiD = P20AcHdExtra.AcmastId "
               + " INNER JOIN " + filterConditionClOp
               + " ON Account.AcmastId = CBLOPBAL.AcmastId "
               + " LEFT OUTER JOIN " + filterConditionDrCr
               + " ON Account.AcmastId =CBLRANDD.AcmastId "
               + " WHERE " + filterCondiAcType
                + " AND (CBLOPBAL.OPBAL <> 0 OR ISNULL(CBLRANDD.DR,0) <> 0 OR ISNULL(CBLRANDD.CR,0) <> 0) ";
            DataSet ds;
            DataBase db = new DataBase();
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }
            return ds;
        }

        /// <summary>
        /// Builds trade figures per TradeP20Type from Trig_DayItem rows at locID whose item config
        /// has VcTypeId '#3' or '#4'. '#4' rows contribute their DR and '#3' rows their CR. Each
        /// PLCodeMast row with PLEntityId '#PLM634', type 2, R = 0 and T = 0 appears, joined on
        /// IntCode.
        /// </summary>
        public DataSet getP20TradeStatus(string fromdt, string toDt,string locID)
        {
            // TRADEOPBAL holds '#4' debits minus '#3' credits for all rows dated strictly before
            // fromdt.
            string filterString1 = "(SELECT  SUM(CASE TradeItConfig.VcTypeId WHEN  '#4' "
                + " THEN Trig_DayItem.DR ELSE 0.00 END )  -  SUM(CASE "
                + "TradeItConfig.VcTypeId WHEN  '#3' "
                + "THEN Trig_DayItem.CR ELSE 0.00 END ) AS OPAMT, "
                + "P20AcHdExtra.TradeP20Type "
                + " FROM Trig_DayItem INNER JOIN TradeItConfig"
                + " ON Trig_DayItem.ItmastId = TradeItConfig.ItmastId"
                + " AND TradeItConfig.VcTypeId IN('#3','#4') "
                + " INNER JOIN P20AcHdExtra ON TradeItConfig.AcmastId = P20AcHdExtra.AcmastId "
                + " WHERE Trig_DayItem.Dt <'" + escapeSql(fromdt)
                + "' AND Trig_DayItem.LocId ='" + escapeSql(locID) + "'"
                + " GROUP BY P20AcHdExtra.TradeP20Type) AS TRADEOPBAL";

            // TRADEINOUT keeps the two sums apart for rows from fromdt through toDt. The outer
            // query reports InDr as INAMT and InCr as OUTAMT.
            string filterString2 = "(SELECT  SUM(CASE TradeItConfig.VcTypeId WHEN  '#4' "
                + " THEN Trig_DayItem.DR ELSE 0.00 END ) AS InDr, "
                + " SUM(CASE TradeItConfig.VcTypeId WHEN  '#3' "
                + " THEN Trig_DayItem.CR ELSE 0.00 END ) AS InCr, "
                + "P20AcHdExtra.TradeP20Type "
                + " FROM Trig_DayItem INNER JOIN TradeItConfig"
                + " ON Trig_DayItem.ItmastId = TradeItConfig.ItmastId"
                + " AND TradeItConfig.VcTypeId IN('#3','#4') "
                + " INNER JOIN P20AcHdExtra ON TradeItConfig.AcmastId = P20AcHdExtra.AcmastId "
                + " WHERE Trig_DayItem.Dt >='" + escapeSql(fromdt) +"' "
                + " AND Trig_DayItem.Dt <='" + escapeSql(toDt) + "'"
                + " AND Trig_DayItem.LocId ='" + escapeSql(locID) + "'"
                + " GROUP BY P20AcHdExtra.TradeP20Type) AS TRADEINOUT ";

            
            // TRADEBAL holds the same difference over all rows up to and including toDt, so BALAMT
            // equals OPAMT + INAMT - OUTAMT. Example: before the period, '#4' DR 700 and '#3' CR
            // 200 give OPAMT 500; in the period, DR 100 and CR 50 then give BALAMT 550.
            string filterString3 = "(SELECT  SUM(CASE TradeItConfig.VcTypeId WHEN  '#4' "
                + " THEN Trig_DayItem.DR ELSE 0.00 END )  -  SUM(CASE "
                + "TradeItConfig.VcTypeId WHEN  '#3' "
                + "THEN Trig_DayItem.CR ELSE 0.00 END ) AS BalAmt, "
                + "P20AcHdExtra.TradeP20Type "
                + " FROM Trig_DayItem INNER JOIN TradeItConfig"
                + " ON Trig_DayItem.ItmastId = TradeItConfig.ItmastId"
                + " AND TradeItConfig.VcTypeId IN('#3','#4') "
                + " INNER JOIN P20AcHdExtra ON TradeItConfig.AcmastId = P20AcHdExtra.AcmastId "
                + " WHERE Trig_DayItem.Dt <='" + escapeSql(toDt) 
                + "' AND Trig_DayItem.LocId ='" + escapeSql(locID) + "'"
                + " GROUP BY P20AcHdExtra.TradeP20Type) AS TRADEBAL";

            // The three derived tables are LEFT JOINed to PLCodeMast, so codes with no trade rows
            // still appear, with zeros after ISNULL. Each derived table is grouped by
            // TradeP20Type, so each code matches at most one row in each.
            string sql = "SELECT PLCodeName, IntCode,ISNULL(TRADEOPBAL.OpAmt,0) AS OPAMT, " 
                + "ISNULL(TRADEBAL.BalAmt,0) AS BALAMT, ISNULL(TRADEINOUT.INDR,0) AS INAMT," 
                + "ISNULL(TRADEINOUT.INCR,0) AS OUTAMT " 
                + " FROM PLCodeMast LEFT OUTER JOIN " + filterString2
                + " ON PLCodeMast.IntCode = TRADEINOUT.TradeP20Type "
                + " LEFT OUTER JOIN " + filterString1
                + " ON PLCodeMast.IntCode = TRADEOPBAL.TradeP20Type "
                + " LEFT OUTER JOIN " + filterString3
                + " ON PLCodeMast.IntCode = TRADEBAL.TradeP20Type "
                + " WHERE Plcodemast.PLEntityId = '#PLM634' AND Plcodemast.type = 2 AND "
                + " Plcodemast.R = 0 AND Plcodemast.T = 0";

            DataSet ds = new DataSet();
            DataBase db = new DataBase();
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }

            return ds;
        }

        #region getRepP20Trade

        /// <summary>
        /// Sums saved P20Trade lines for the period per description: OpAmt, InAmt, OutAmt, BalAmt
        /// and OtherAmt.
        /// </summary>
        public DataSet getRepP20Trade(string fdt, string tdt, string locID)
        {
            string sql = "SELECT P20Trade.DescriptionID, P20Trade.Description, P20Trade.PrintOrder, "
                + "SUM(P20Trade.OpAmt) As OpAmt, SUM(P20Trade.InAmt) AS InAmt, "
                + "SUM(P20Trade.OutAmt) AS OutAmt, SUM(P20Trade.BalAmt) AS BalAmt, "
                + "SUM(P20Trade.OtherAmt) AS OtherAmt"
                + " FROM P20Mast " + Settings.dbNoLockString + " INNER JOIN  "
                + " P20Trade " + Settings.dbNoLockString + " ON P20Mast.P20MastID = P20Trade.P20MastId"
                + " WHERE P20Mast.R= 0 AND P20Mast.T = 0 AND P20Trade.R = 0 AND "
                + " P20Mast.FDT ='" + escapeSql(fdt) + "' AND P20Mast.TDT ='" + escapeSql(tdt) + "'";
            if (locID != "#ALL")
            {
                sql += " AND P20Mast.LocId ='" + escapeSql(locID) + "'";
            }
            sql += " GROUP BY P20Trade.PrintOrder, "
            + "P20Trade.DescriptionID, P20Trade.Description"
            + " ORDER BY P20Trade.PrintOrder";
            DataSet ds;
            DataBase db = new DataBase();
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }
            return ds;
        }

       

        #endregion
        #endregion

        #region 30_10_2009

        /// <summary>
        /// Returns the AcMastId of each Account linked to a P20AcHdExtra row with R = 0 and the
        /// given DpInvP20Type.
        /// </summary>
        public DataSet getAcmastIdByDpInvP20Type(int intDpInvP20Type)
        {
            // The int is written into the SQL as a bare number, so it needs no quotes and no
            // escapeSql.
            string sql = "select Account.AcMastId from Account "
                +" inner join P20AcHdExtra on Account.AcMastId = P20AcHdExtra.AcmastId "
                +" where P20AcHdExtra.R= 0 and "
                +" P20AcHdExtra.DpInvP20Type =" + intDpInvP20Type;
           

            DataSet ds;
            DataBase db = new DataBase();
            using (IDbConnection conn = db.GetConnection())
            {
                ds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }
           return ds;
           
        } 

        #endregion
    }
}
