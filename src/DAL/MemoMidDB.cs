/*
 * Saves and queries memo vouchers held as a BillMast header row with VoLoanDet and VoDepoDet
 * detail tables. Both save paths first recompute the header TotDr and TotCr from the detail sums.
 * They then assign a new BillNo for new entries inside the transaction, and prepare and write the
 * dataset on that same transaction. post also calls TrackUpdate, while postEntryMode instead sets
 * entry-mode flags first. The query methods build SQL text: a memo ledger that joins headers to
 * deposit and loan memo lines, and a sub-account list that can carry closing balances.
 */
namespace Mid.DAL
{
    using System;
    using System.Data;
    using DataAccess;
    using Common;

    using Mid.DS;

    public class MemoMidDB
    {
        /// <summary>
        /// This method is used to save the data.
        /// </summary>
        /// <param name="memoMidDS"></param>
        /// <param name="entry"></param>
        /// <returns></returns>
        public bool post(Mid.DS.MemoMidDS memoMidDS, Common.EntryEnum entry)
        {
            //Before save, we will calculate Total Dr & Cr
            setTotalDrCr(memoMidDS);

            // setTotalDrCr has already run outside the try, so a missing detail table or header
            // row throws straight to the caller before any connection is opened.
            DataBase db = new DataBase();
            IDbTransaction dbTrans = null;
            NomastDB nomastDB = new NomastDB();

            try
            {
                using (IDbConnection dbCon = db.GetConnection())
                {
                    dbTrans = dbCon.BeginTransaction(IsolationLevel.ReadCommitted);

                    if (entry == EntryEnum.New)
                    {
                        // Only new vouchers get a BillNo here, from the header row with the BillNo
                        // and Dt column names passed along. This runs inside dbTrans, so the
                        // number is committed together with the voucher; edits keep their existing
                        // number.
                        nomastDB.createNewTransactionNumber(memoMidDS.Tables["Billmast"].Rows[0],
                                    "BillNo", "Dt", dbTrans, db);
                    }


                    // The dataset is prepared before the tracked, main and HO writes, which all
                    // run on dbTrans and become durable only at Commit.
                    db.prepareDsForUpdation(memoMidDS, "BillMast", entry);
                    db.TrackUpdate(memoMidDS, entry, dbTrans, "Billmast", "BillmastId");
                    db.UpdateDataset(memoMidDS, entry, dbTrans, "BillMast", "BillMastId");
                    db.UpdateDataForHO(memoMidDS, entry, dbTrans, "BillMast", "BillMastId");
                    dbTrans.Commit();
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dbTrans != null) dbTrans.Dispose();
            }
        }

        /// <summary>
        /// Same save as post, except that entry-mode flags are first filled from billTypeSecurity
        /// and no TrackUpdate call is made.
        /// </summary>
        public bool postEntryMode(Mid.DS.MemoMidDS memoMidDS, Common.EntryEnum entry, int billTypeSecurity)
        {
            //Before save, we will calculate Total Dr & Cr
            setTotalDrCr(memoMidDS);


            DataBase db = new DataBase();
            IDbTransaction dbTrans = null;
            NomastDB nomastDB = new NomastDB();

            try
            {

                // Runs inside the try but before the connection opens, so the flags are already on
                // the dataset when it is written.
                Utility.fillEntryModeFlag(memoMidDS, billTypeSecurity);

                using (IDbConnection dbCon = db.GetConnection())
                {
                    dbTrans = dbCon.BeginTransaction(IsolationLevel.ReadCommitted);

                    if (entry == EntryEnum.New)
                    {
                        nomastDB.createNewTransactionNumber(memoMidDS.Tables["Billmast"].Rows[0],
                                    "BillNo", "Dt", dbTrans, db);
                    }

                    db.prepareDsForUpdation(memoMidDS, "BillMast", entry);
                    db.UpdateDataset(memoMidDS, entry, dbTrans, "BillMast", "BillMastId");
                    db.UpdateDataForHO(memoMidDS, entry, dbTrans, "BillMast", "BillMastId");
                    dbTrans.Commit();
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dbTrans != null) dbTrans.Dispose();
            }
        }

        /// <summary>
        /// This method is used to set the total debit & credit of the voucher.
        /// </summary>
        /// <param name="memoMidDS"></param>
        private void setTotalDrCr(Mid.DS.MemoMidDS memoMidDS)
        {
            // The 1=1 filter matches every row; SUM over no rows gives DBNull, which becomes 0
            // below.
            object drSum = memoMidDS.Tables["VoLoanDet"].Compute("SUM(Dr)", "1=1");
            object crSum = memoMidDS.Tables["VoLoanDet"].Compute("SUM(Cr)", "1=1");


            decimal drTotal = (drSum == System.DBNull.Value) ? 0 : decimal.Parse(drSum.ToString());
            decimal crTotal = (crSum == System.DBNull.Value) ? 0 : decimal.Parse(crSum.ToString());

            object drSumDep = memoMidDS.Tables["VoDepoDet"].Compute("SUM(Dr)", "1=1");
            object crSumDep = memoMidDS.Tables["VoDepoDet"].Compute("SUM(Cr)", "1=1");


            decimal drTotalDep = (drSumDep == System.DBNull.Value) ? 0 : decimal.Parse(drSumDep.ToString());
            decimal crTotalDep = (crSumDep == System.DBNull.Value) ? 0 : decimal.Parse(crSumDep.ToString());


            // Header totals are loan sums plus deposit sums: loan Dr 100 and 50 with deposit Dr 25
            // give TotDr 175. Rows[0] requires the header row to exist.
            memoMidDS.Tables["Billmast"].Rows[0]["TotDr"] = drTotal + drTotalDep;
            memoMidDS.Tables["Billmast"].Rows[0]["TotCr"] = crTotal + crTotalDep;
        }

        /// <summary>
        ///  This method helps in retrieving the records from database for supplied primary key value as record Id
        /// </summary>
        /// <param name="memoMidDS"></param>
        /// <param name="billMastID"></param>

        public void fillByID(Mid.DS.MemoMidDS memoMidDS, string billMastID)
        {
            DataBase db = new DataBase();

            using (IDbConnection dbConn = db.GetConnection())
            {
                db.FillDatasetByID(memoMidDS, dbConn, "BillmastId", billMastID);

            }
        }

        /// <summary>
        /// This method is used to create the Memo Ledger. The criteria is VcType = #102 
        /// </summary>
        /// <param name="filterString"></param>
        /// <returns></returns>
        public DataSet getMemoLedger(string filterString)
        {
            // Replace is case-sensitive, so only uppercase BILLMAST and DT are rewritten:
            // BILLMAST.DT becomes VoDepoDetAll.EFFECTDT or VoLoanDetAll.EFFECTDT. Every uppercase
            // DT substring is replaced, not just the column, so other names in the filter must
            // allow for that.
            string strSubDepoFilter = filterString.Replace("BILLMAST", "VoDepoDetAll");
            strSubDepoFilter = strSubDepoFilter.Replace("DT", "EFFECTDT");
            string strSubLoanFilter = filterString.Replace("BILLMAST", "VoLoanDetAll");
            strSubLoanFilter = strSubLoanFilter.Replace("DT", "EFFECTDT");

            // Derived table of memo lines (ismemo = 1) from the deposit and loan details, each
            // joined to Account for the parent account name; UNION ALL keeps duplicate lines.
            string memoCalc =
                "(SELECT  VoDepoDetAll.BillMastId, VoDepoDetAll.Cr, VoDepoDetAll.Dr, VoDepoDetAll.Remark, VoDepoDetAll.AcParentName AS CtrlAcParentName, " +
                " VoDepoDetAll.AcPfix AS CtrlAcPfix, VoDepoDetAll.AcParentNameK AS CtrlAcParentNameK, VoDepoDetAll.Account ,Account.Account AS AcParentname " +
                " FROM VoDepoDetAll " + Settings.dbNoLockString + " INNER JOIN " +
                " Account ON VoDepoDetAll.AcmastId = Account.AcMastId " +
                " WHERE VoDepoDetAll.ismemo = 1 AND " + strSubDepoFilter +

                " UNION ALL " +

                " SELECT  VoLoanDetAll.BillMastId, VoLoanDetAll.Cr, VoLoanDetAll.Dr, VoLoanDetAll.Remark, " +
                " VoLoanDetAll.AcParentName AS CtrlAcParentName, " +
                " VoLoanDetAll.AcPfix AS CtrlAcPfix, VoLoanDetAll.AcParentNameK AS CtrlAcParentNameK, VoLoanDetAll.Account ,Account.Account AS AcParentname " +
                "  FROM    VoLoanDetAll INNER JOIN " +
                " Account ON VoLoanDetAll.AcmastId = Account.AcMastId " +
                " WHERE VoLoanDetAll.ismemo = 1 AND " + strSubLoanFilter + ") AS MemoLedger";


            // The unaltered filterString is applied again to the header, together with the '#102'
            // voucher type and R = 0, T = 0. A header appears once per memo line, and rows are
            // ordered by Dt, then TNo.
            string filter =
                "SELECT Dt, BillNo, RefNo, UN, AP, UC, AID, MemoLedger.*  FROM Billmast " + Settings.dbNoLockString + " INNER JOIN " + memoCalc +
                " ON Billmast.BillmastId = MemoLedger.BillmastId " +
                " WHERE BILLMAST.VCTYPEID = '#102' AND Billmast.R = 0 AND Billmast.T = 0  AND " + filterString + " ORDER BY Billmast.Dt,Billmast.TNo";
            DataBase db = new DataBase();

            IDbConnection dbConn = db.GetConnection();
            try
            {
                return db.ExecuteDataset(dbConn, CommandType.Text, filter);
            }
            finally
            {
                if (dbConn != null) dbConn.Dispose();
            }
        }



        //This method is used to get the list of sub accounts matching the filter.
        //If the date parameter is specified then it gives only those subAccount whose balance is <> 0.
        public DataSet getMemoAutoFillSubAcList(string filterstring, string date, string yrStartDt)
        {


            string strSql = "SELECT  AcMastId, AcParentId, Account, Name ";

            // When a date is given, it is cleaned, and each sub-account's closing balance from the
            // SubAcClBal database function is returned as BAL, with NULL read as 0. yrStartDt is
            // escaped but not cleaned.
            if (date != null)
            {
                date = Utility.CleanDate(date);
                strSql = strSql + ",ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(AcmastId,AcParentId,'" + MidDBHelper.escapeSqlValue(date) + "','" + MidDBHelper.escapeSqlValue(yrStartDt) + "','#ALL','#ALL'),0) AS BAL ";
            }

            // filterstring is inserted unchanged and must be a valid condition over AcSubAll.
            strSql = strSql + " FROM AcSubAll " +
                        " WHERE " + filterstring;


            // Without a date, only open sub-accounts (IsClosed = 0) are listed. With a date,
            // closed sub-accounts stay in and only zero balances are dropped. The function call is
            // repeated in WHERE because a SELECT alias cannot be used there.
            if (date == null)
            {
                strSql += " AND AcSubAll.IsClosed = 0";
            }
            else
            {
                strSql = strSql + " AND ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(AcmastId,AcParentId,'" + MidDBHelper.escapeSqlValue(date) + "','" + MidDBHelper.escapeSqlValue(yrStartDt) + "','#ALL','#ALL'),0) <> 0";
            }

            strSql += " ORDER BY Pfix,Vcno,Sfix";
            DataBase db = new DataBase();

            IDbConnection dbConn = db.GetConnection();
            try
            {
                return db.ExecuteDataset(dbConn, CommandType.Text, strSql);
            }
            finally
            {
                if (dbConn != null) dbConn.Dispose();
            }
        }

    }
}
