/*
 * Saves bank reconciliation headers and reads the vouchers around them. post writes the
 * BkReconcileM table in one transaction, requesting a number for new entries, and wraps any
 * failure in a DALException that carries the dataset. getPendingBankReconsilationList lists a bank
 * account's vouchers up to a date that no live BkReconcileDet row references yet, while
 * getBkReconcileSavedList and getBankReconsilationedList list vouchers already linked. The
 * getBkRecondilationList overloads list headers by condition, or detail amounts by account, period
 * and location. Every list query builds its SQL as text, quoting values through SqlText.
 */
using System;
using System.Data;
using Mid.DS;

namespace Mid.DAL
{
    /// <summary>
    /// Declared without an access modifier, so only code in the same assembly can use it.
    /// </summary>
    class BkReconcileDB
    {
        /// <summary>
        /// This Method Used For Submit And Approve
        /// </summary>
        /// <param name="bkReconcileDS">BkReconcile DataSet</param>
        /// <param name="entry">Entry status For Save or Approve</param>
        /// <returns>Success or Failure status</returns>
        public bool post(BkReconcileDS bkReconcileDS, Common.EntryEnum entry)
        {
            DataAccess.DataBase dataBase = new DataAccess.DataBase();
            IDbTransaction trn = null;
            DataAccess.NomastDB noMastDB = new DataAccess.NomastDB();
            // The first BkReconcileM row, the header being saved; it is read before the try block,
            // so an empty table throws an exception that is not wrapped in DALException.
            System.Data.DataRow provVendormastRow = bkReconcileDS.Tables["BkReconcileM"].Rows[0];
            try
            {
                using (IDbConnection conn = dataBase.GetConnection())
                {
                    // trn ties number generation and all table writes together; nothing is
                    // committed until every call returns.
                    trn = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                    //If Fresh Row Identify New Transaction Number
                    if (entry == Common.EntryEnum.New)
                        noMastDB.createNewTransactionNumber(provVendormastRow, "BillNo", "Dt", trn, dataBase);

                    // Same order as the other post methods: prepare the dataset, then TrackUpdate,
                    // then UpdateDataset, then the HO copy, all keyed on BkReconcileMId.
                    dataBase.prepareDsForUpdation(bkReconcileDS, "BkReconcileM", entry);
                    dataBase.TrackUpdate(bkReconcileDS, entry, trn, "BkReconcileM", "BkReconcileMId");
                    dataBase.UpdateDataset(bkReconcileDS, entry, trn, "BkReconcileM", "BkReconcileMId");
                    
                    dataBase.UpdateDataForHO(bkReconcileDS, entry, trn, "BkReconcileM", "BkReconcileMId");

                    trn.Commit();
                    
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from number generation, is rethrown as a
                // DALException built from the original exception and the dataset, so the caller
                // receives the rows that failed.
                throw new Common.DALException("Updataion failure", ex , bkReconcileDS);                
            }
            finally
            {
                // Runs on success and failure; after a failure the transaction was never
                // committed.
                if (trn != null)
                    trn.Dispose();
            }

        }

        /// <summary>
        /// Method to Fill Bank Reconcilation transaction by MasterId
        /// </summary>
        /// <param name="bkReconcileDS">BkReconcile Dataset</param>
        /// <param name="bkReconcileMID">Bank Reconcilation ID</param>
        public void fillByID(BkReconcileDS bkReconcileDS, string bkReconcileMID)
        {
            // Loads the dataset's tables for one BkReconcileMId; the connection closes when the
            // using block ends.
            DataAccess.DataBase dataBase = new DataAccess.DataBase();
            using (IDbConnection conn = dataBase.GetConnection())
            {
                // Filling Customization
                dataBase.FillDatasetByID(bkReconcileDS, conn, "BkReconcileMId", bkReconcileMID);
            }
        }

        public DataSet getPendingBankReconsilationList(string strAcMastId, string strToDt)
        {
            // A voucher is pending when its bill is live, dated on or before strToDt, posts to the
            // given account, and its VoucherId is in no BkReconcileDet row with R = 0 and T = 0;
            // there is no lower date bound, so older unmatched vouchers keep appearing.
            // PARTICULARS joins the DescACMast account, BillAdd name, voucher remark and narration
            // with no separator, a missing part adding nothing: Cash and Chq 12 give CashChq 12.
            // The inner join on VoucherBillType drops bills without a live type row.
            string qry = "SELECT Billmast.BillNo,Billmast.RefNo,Billmast.Dt,Billmast.BillMastId,Billmast.MId, Billmast.TNO,voucher.voucherId,voucher.Dr,voucher.Cr,AcHead.Pfix As AcHeadPfix, "
                         + " VoucherBillType.Pfix as VcPfix, AcSub.account as Acsubno, LTRIM(ISNULL(DescACMast.Account,''))+ LTRIM(ISNULL(BillAdd.Name,'')) "
                         + " + LTRIM(ISNULL(Voucher.Remark,''))+LTRIM(ISNULL(Narration.Narration,'')) AS PARTICULARS "
                         + " FROM Billmast  " + Common.Settings.dbNoLockString + " INNER JOIN Voucher " + Common.Settings.dbNoLockString + " ON Billmast.BillmastId = voucher.BillMastId "
                         + " AND Voucher.R = 0   LEFT JOIN Narration " + Common.Settings.dbNoLockString + "  ON Billmast.BillmastId = Narration.BillmastId AND  Narration.R = 0 "
                         + " LEFT JOIN DescACMast " + Common.Settings.dbNoLockString + "  ON  voucher.DescAcMastId = DescACMast.acmastid AND DescACMast.R = 0   "
                         + " LEFT JOIN Achead " + Common.Settings.dbNoLockString + "  ON Voucher.AcHeadId = Achead.AcmastId AND Achead.R = 0  "
                         + " LEFT JOIN AcSub " + Common.Settings.dbNoLockString + "  ON Voucher.AcSubId = AcSub.AcmastId AND AcSub.R = 0   INNER JOIN VoucherBillType " + Common.Settings.dbNoLockString + "  "
                         + " ON Billmast.VcTypeSubId = VoucherBillType.VoucherbilltypeId  AND VoucherBillType.R = 0  LEFT JOIN BillAdd " + Common.Settings.dbNoLockString + "  ON Billmast.BillmastId = BillAdd.BillmastId "
                         + " AND BillAdd.R = 0  WHERE Billmast.R = 0 AND Billmast.T = 0 AND  Billmast.dt <= '" + SqlText(strToDt) + "' "
                         + " AND Voucher.acmastid ='" + SqlText(strAcMastId) + "' AND VoucherId NOT IN(SELECT VoucherID FROM BkReconcileDet WHERE R = 0 AND T=0)"
                         + " ORDER BY Billmast.Dt,Billmast.TNo";

            DataAccess.DataBase dataBase = new DataAccess.DataBase();
            using (IDbConnection conn = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(conn, System.Data.CommandType.Text, qry);
            }
        }

        public DataSet getBkRecondilationList(string strCondi)
        {
            // strCondi is appended verbatim after the last and, so it must be a complete SQL
            // condition; headers come back with the account's Account text and in no set order.
            string qry = "select  BkReconcileMID, Dt, BillNo,Account.Account " 
                        +" from BkReconcileM " 
                        +" inner join Account on BkReconcileM.acmastid = account.Acmastid " 
                        +" where BkReconcileM.R = 0 and BkReconcileM.T = 0 and "
                        +strCondi;

            DataAccess.DataBase dataBase = new DataAccess.DataBase();
            using (IDbConnection conn = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(conn, System.Data.CommandType.Text, qry);
            }
        }

        /// <summary>
        /// get BkReconcilation list for bk total 
        /// </summary>
        /// <param name="strAcMastId">Bank account id</param>
        /// <param name="strFromDt">From date</param>
        /// <param name="strToDt">To date</param>
        /// <param name="strLocID">Location id</param>
        /// <returns>Reconciled bank entries</returns>
        public DataSet getBkRecondilationList(string strAcMastId,string strFromDt,string strToDt, string strLocID)
        {
            // The R, T, account, date and location tests sit in the inner join's ON clause, so
            // they filter rows as a WHERE would. Dates are inclusive at both ends, and strLocID is
            // matched literally, with no "#ALL" case as in the report queries.
            string qry = " select acmastid,BkReconcileDet.dt,Dr,Cr,ReconcilDt from BkReconcileM "
             + " inner join BkReconcileDet " + " on BkReconcileM.BkReconcileMID = BkReconcileDet.BkReconcileMID " 
             + " and BkReconcileDet.R = 0 and BkReconcileDet.T = 0 and BkReconcileM.AcMastId = '" + SqlText(strAcMastId) + "' and "  
             + "  BkReconcileDet.Dt >='" + SqlText(strFromDt) + "' and BkReconcileDet.dt<='" + SqlText(strToDt) + "' and BkReconcileM.LocId = '" + SqlText(strLocID) + "'";
                       
            DataAccess.DataBase dataBase = new DataAccess.DataBase();
            using (IDbConnection conn = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(conn, System.Data.CommandType.Text, qry);
            }
        }

        public DataSet getBkReconcileSavedList(string bkReconcileMId)
        {
            // Lists the vouchers linked to one reconciliation header; the voucher join matches on
            // both bill id and voucher id, so each detail row picks its own voucher line, and rows
            // are ordered by bill date and TNo.
            string qry = "SELECT BkReconcileM.BkReconcileMId,BkReconcileDet.BkReconcileDetId,BkReconcileDet.BillMastID,Billmast.BillNo, Billmast.MId as TranMID,VoucherBillType.Pfix as VcPfix, "
                         + " LTRIM(ISNULL(DescACMast.Account,''))+ LTRIM(ISNULL(BillAdd.Name,'')) + LTRIM(ISNULL(Voucher.Remark,''))+LTRIM(ISNULL(Narration.Narration,'')) AS PARTICULARS"
                         + " FROM BkReconcileM " + Common.Settings.dbNoLockString + " INNER JOIN BkReconcileDet "  + Common.Settings.dbNoLockString + " ON BkReconcileM.BkReconcileMId = BkReconcileDet.BkReconcileMId "    
                         + "  INNER JOIN BILLMAST "  + Common.Settings.dbNoLockString + " ON BkReconcileDet.BILLMASTID = BILLMAST.BillmastId "    
                         + " INNER JOIN VOUCHER "  + Common.Settings.dbNoLockString + "  ON BkReconcileDet.BILLMASTID = VOUCHER.BillmastId AND BkReconcileDet.VOUCHERID = VOUCHER.VOUCHERID "  
                         + " LEFT OUTER JOIN Narration "  + Common.Settings.dbNoLockString + " ON BkReconcileDet.BillmastId = Narration.BillmastId AND Narration.R = 0 "  
                         + " LEFT JOIN DescACMast "  + Common.Settings.dbNoLockString + " ON voucher.DescAcMastId = DescACMast.acmastid AND DescACMast.R = 0   "
                         + " INNER JOIN VoucherBillType "  + Common.Settings.dbNoLockString + " ON Billmast.VcTypeSubId = VoucherBillType.VoucherbilltypeId AND VoucherBillType.R = 0 "
                         + " LEFT JOIN BillAdd "  + Common.Settings.dbNoLockString + " ON Billmast.BillmastId = BillAdd.BillmastId AND BillAdd.R = 0 " 
                         + " WHERE BkReconcileM.R=0 AND BkReconcileM.T = 0 AND BkReconcileDet.R = 0 AND BILLMAST.R=0 "
                         + " AND BILLMAST.T = 0 AND VOUCHER.R=0 AND BkReconcileM.BkReconcileMId ='" + SqlText(bkReconcileMId) + "' ORDER BY Billmast.Dt,Billmast.TNo";

            DataSet dbDS = new DataSet();
            DataAccess.DataBase dataBase = new DataAccess.DataBase();
            using (IDbConnection conn = dataBase.GetConnection())
            {
                dbDS= dataBase.ExecuteDataset(conn, System.Data.CommandType.Text, qry);
            }
            return dbDS;

        }

        public DataSet getBankReconsilationedList(string filterCondiString)
        {
            // Mirrors the pending query, but inner joins BkReconcileDet and its live header
            // instead of excluding them, so only reconciled vouchers appear, with the reconcile
            // date and the header's UN and UC columns; filterCondiString follows AND verbatim and
            // must be a complete SQL condition.
            string qry = "SELECT Billmast.BillNo,Billmast.RefNo,Billmast.Dt,Billmast.BillMastId,Billmast.MId, Billmast.TNO,voucher.voucherId,voucher.Dr,voucher.Cr,AcHead.Pfix As AcHeadPfix, "
                         + " VoucherBillType.Pfix as VcPfix, AcSub.account as Acsubno, LTRIM(ISNULL(DescACMast.Account,''))+ LTRIM(ISNULL(BillAdd.Name,'')) "
                         + " + LTRIM(ISNULL(Voucher.Remark,''))+LTRIM(ISNULL(Narration.Narration,'')) AS PARTICULARS, BkReconcileDet.ReconcilDt,BkReconcileM.UN,BkReconcileM.UC "
                         + " FROM Billmast  " + Common.Settings.dbNoLockString + " INNER JOIN Voucher " + Common.Settings.dbNoLockString + " ON Billmast.BillmastId = voucher.BillMastId "
                         + " AND Voucher.R = 0   INNER JOIN BkReconcileDet ON Billmast.BillmastId = BkReconcileDet.BillmastID AND BkReconcileDet.VOUCHERID = VOUCHER.VOUCHERID " 
                         + " AND BkReconcileDet.R = 0 INNER JOIN BkReconcileM ON BkReconcileDet.BkReconcileMId = BkReconcileM.BkReconcileMId " 
                         + " LEFT JOIN Narration " + Common.Settings.dbNoLockString + "  ON Billmast.BillmastId = Narration.BillmastId AND  Narration.R = 0 "
                         + " LEFT JOIN DescACMast " + Common.Settings.dbNoLockString + "  ON  voucher.DescAcMastId = DescACMast.acmastid AND DescACMast.R = 0   "
                         + " LEFT JOIN Achead " + Common.Settings.dbNoLockString + "  ON Voucher.AcHeadId = Achead.AcmastId AND Achead.R = 0  "
                         + " LEFT JOIN AcSub " + Common.Settings.dbNoLockString + "  ON Voucher.AcSubId = AcSub.AcmastId AND AcSub.R = 0   INNER JOIN VoucherBillType " + Common.Settings.dbNoLockString + "  "
                         + " ON Billmast.VcTypeSubId = VoucherBillType.VoucherbilltypeId  AND VoucherBillType.R = 0  LEFT JOIN BillAdd " + Common.Settings.dbNoLockString + "  ON Billmast.BillmastId = BillAdd.BillmastId "
                         + " AND BillAdd.R = 0 WHERE Billmast.R = 0 AND Billmast.T = 0 AND  BkReconcileM.R = 0 AND BkReconcileM.T = 0 " 
                         + " AND " + filterCondiString
                         + " ORDER BY Billmast.Dt,Billmast.TNo";

            DataAccess.DataBase dataBase = new DataAccess.DataBase();
            using (IDbConnection conn = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(conn, System.Data.CommandType.Text, qry);
            }

        }

        /// <summary>
        /// Doubles single quotes so values can go inside quoted SQL literals; null stays null and
        /// adds nothing when concatenated.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
