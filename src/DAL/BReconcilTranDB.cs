/*
 * Saves branch reconciliation bills in BillMast and runs read queries over the BillMast, BrVoDet,
 * BrPendingTrans and Voucher tables. post writes a VoucherMidDS inside one read-committed
 * transaction, numbering new bills first. Every other method opens its own connection, appends the
 * caller's SQL fragment after fixed conditions and returns a DataSet or a single value. Each call
 * creates its own DataBase, so no state is shared between calls, and most queries add
 * Settings.dbNoLockString after each table name.
 */
using System;
using System.Data;
using Common;
using DataAccess;
using Mid.DS;


namespace Mid.DAL
{
    public class BReconcilTranDB
    {
        /// <summary>
        /// Saves the first BillMast row of the dataset and everything DataBase updates with it,
        /// then returns true once the transaction commits; it never returns false, because every
        /// failure ends in an exception.
        /// </summary>
        public bool post(VoucherMidDS voucherMidDS, EntryEnum entry)
        {            
            DataBase dataBase = new DataBase();
            IDbTransaction tran = null;
            NomastDB nomastDB = new NomastDB();
            // This read is outside the try, so a missing BillMast table or an empty one throws
            // directly rather than as a DALException.
            DataRow billMastRow = voucherMidDS.Tables["BillMast"].Rows[0];
            try
            {
                using (IDbConnection cn = dataBase.GetConnection())
                {
                    // Every later step takes tran, so numbering and all updates commit together;
                    // if any step throws, Commit is skipped and disposing the transaction in
                    // finally leaves nothing written.
                    tran = cn.BeginTransaction(IsolationLevel.ReadCommitted);
                    // Only new bills get a number, and it goes into the row's BillNO column before
                    // the update calls, so the saved row carries it; modified bills keep the
                    // number they have.
                    if (entry == EntryEnum.Added)
                    {
                        nomastDB.createNewTransactionNumber(billMastRow, "BillNO",
                            "Dt", tran, dataBase);
                    }
                    // These four calls run in this fixed order on the same transaction, using the
                    // table name "BillMast" and the key column "BillMastId".
                    dataBase.prepareDsForUpdation(voucherMidDS, "BillMast", entry);
                    dataBase.TrackUpdate(voucherMidDS, entry, tran, "BillMast", "BillMastId");
                    dataBase.UpdateDataset(voucherMidDS, entry, tran, "BillMast", "BillMastId");
                    dataBase.UpdateDataForHO(voucherMidDS, entry, tran, "BillMast", "BillMastId");
                    tran.Commit();
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a failed Commit, reaches the caller as a DALException
                // with the original exception inside and the dataset attached.
                throw new DALException("Updataion failure", ex, voucherMidDS);
            }
            finally
            {
                // tran is still null when GetConnection or BeginTransaction throws, so this check
                // stops a null dereference in that case.
                if (tran != null)
                    tran.Dispose();
            }
        }
        /// <summary>
        /// Loads into the caller's dataset the rows whose BillmastId key matches billmastID, using
        /// a short-lived connection.
        /// </summary>
        public void fillByID(VoucherMidDS voucherMidDS, string billmastID)
        {
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                dataBase.FillDatasetByID(voucherMidDS, cn, "BillmastId", billmastID);
            }
        }
        /// <summary>
        /// filterExpr goes in as written after WHERE, so it must be a complete SQL condition; an
        /// empty string leaves WHERE with nothing before ORDER BY and the query fails.
        /// </summary>
        public DataSet getBrReconsilTrans(string filterExpr)
        {
            string sql = "SELECT BrReconsilTrans.* " +
                                " FROM BrReconsilTrans " + Settings.dbNoLockString +
                                " WHERE " + filterExpr + " Order By Dt,Pfix,Vcno,Sfix";
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(cn, CommandType.Text, sql);
            }
        }
        /// <summary>
        /// Same pattern as getBrReconsilTrans, but rows come back in no set order.
        /// </summary>
        public DataSet getBrPendingTrans(string filterExpr)
        {
            string sql = "SELECT BrPendingTrans.*" + 
                " FROM BrPendingTrans " + Settings.dbNoLockString +
                " WHERE " + filterExpr;
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(cn, CommandType.Text, sql);
            }
        }
        /// <summary>
        /// Lists live bills (R = 0, T = 0) whose unflagged BillExtra row has DataPostType 1, with
        /// voucher type name and prefix from Allmast. The inner joins drop any bill that has no
        /// such BillExtra row or no matching Allmast row.
        /// </summary>
        public DataSet getProcessedBrReconcilTrans(string filterCondition)
        {
            string sql = "SELECT " +
                " Billmast.BillmastId, " +
                " Billmast.Dt," +
                " Billmast.BillNo," +
                " Billmast.TotDr, " +
                " Billmast.UN," +
                " Billmast.AP," +
                " Billmast.UC," +
                " Billmast.VctypeId, " +
                " Allmast.Name AS VcTypeName, " +
                " Allmast.Pfix As VcTyepPfix, " +
                " BillExtra.DataPostType " +
                " FROM Billmast " + Settings.dbNoLockString + 
                " INNER JOIN  BillExtra " + Settings.dbNoLockString +
                " ON Billmast.BillmastId = BillExtra.BillMastId" +
                " AND BillExtra.R = 0" +
                " INNER JOIN Allmast " + Settings.dbNoLockString +
                " ON Billmast.VcTypeId = Allmast.AllmastId AND Allmast.R = 0 " +
                " WHERE Billmast.R = 0 AND Billmast.T = 0 AND " + filterCondition +
                " AND BillExtra.DataPostType = 1 " +
                " ORDER BY Billmast.dT,Billmast.pFIX,Billmast.VCNO,Billmast.SFIX";
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(cn, CommandType.Text, sql);
            }
        }
        /// <summary>
        /// Returns the BrVoDetID of the first matching live BrVoDet row, or an empty string when
        /// there is none. With several matches and no ORDER BY, which one is returned is not fixed.
        /// </summary>
        public string getBrVoDetID(string filterConditions)
        {
            string sql = "SELECT BrVoDetID FROM BrVoDet " + Settings.dbNoLockString +
                " WHERE R = 0 AND T = 0 AND " + filterConditions;
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                object val = dataBase.ExecuteScalar(cn, CommandType.Text, sql);
                return val == null || val == DBNull.Value ? string.Empty : val.ToString();
            }
        }
        /// <summary>
        /// Joins each pending branch transaction to its bill, to both locations (LocSec aliased as
        /// ConLocSec for the connected location and TrLocSec for the transaction location) and to
        /// its branch voucher type name. Account is left-joined, so rows without a home account
        /// stay in the result with a null Account.
        /// </summary>
        public DataSet getProcessedPendingList(string filterCondiString)
        {
            string dbno = Settings.dbNoLockString;
            string sql = "SELECT Billmast.Billmastid,Billmast.mid,Billmast.VcTypeId,BrPendingTrans.BrVoDetID, " +
                " BrPendingTrans.BrVoType,BrPendingTrans.Dr, BrPendingTrans.Cr, BrPendingTrans.RefNo, " +
                " BrPendingTrans.OriginDt, BrPendingTrans.Remark, Billmast.Dt, Billmast.BillNo, " +
                " TrLocSec.name AS TrLocSecName, " +
                " ConLocSec.name AS ConLocSecName, Account.Account,BranchVoType.BrVoTypeName " +
                " FROM BrPendingTrans " + dbno + 
                " INNER JOIN  Billmast " + dbno +
                " ON BrPendingTrans.BillmastId = Billmast.BillmastId " +
                " INNER JOIN  LocSec ConLocSec " + dbno +
                " ON BrPendingTrans.ConnectLocId = ConLocSec.LocSecId " +
                " INNER JOIN  LocSec TrLocSec " + dbno +
                " ON BrPendingTrans.TrLocId = TrLocSec.LocSecId " +
                " LEFT OUTER JOIN  Account " + dbno +
                " ON BrPendingTrans.HomeAcmastId = Account.AcMastId " +
                " INNER JOIN BranchVoType " + dbno +
                " ON BrPendingTrans.BrVoType = BranchVoType.IntCode " +
                " WHERE Billmast.R = 0 And Billmast.T = 0 AND " + filterCondiString +
                " ORDER BY Billmast.Dt,Billmast.TNo";
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(cn, CommandType.Text, sql);
            }
        }
        /// <summary>
        /// Returns one row per live BrVoDet line of each live bill, with account, sub-account, home
        /// account, connected location and voucher group names. The AcSub, home account and
        /// transaction mode joins are outer, so their columns may be null.
        /// </summary>
        public DataSet getHoBranchTransactionList(string filterCondiString)
        {
            string dbno = Settings.dbNoLockString;
            string sql = "SELECT Billmast.BillmastId,Billmast.LocId,Billmast.Dt," +
                " Billmast.BillNo, Billmast.Totdr, Billmast.Totcr,BrVoDet.BrVoDetID," +
                "BrVoDet.Amount,BrVoDet.Dr, BrVoDet.Cr, BrVoDet.RefNo, BrVoDet.OriginDt, " +
                " BrVoDet.TranModeType, BrVoDet.TranRefNo,BrVoDet.TranRefDt, BrVoDet.Remark," +
                "HoBranchTranMode.BrTranModeName AS BrTranModeName, " +
                " Account.Account, AcSub.Account AS AcSubNo, AcSub.Name AS AcSubName, " +
                " Account_1.Account AS HomeAccount, AcSub_1.Account AS HomeAcSubNo, " +
                " AcSub_1.AcPfix AS HomeAcPfix, AcSub_1.Name AS HomeAcName, " +
                " LocSec.name AS ConLocName,  VoucherBillTypeGrp.Name As VoucherBillTypeGrpName " +
                " FROM Billmast " + dbno +
                " INNER JOIN  BrVoDet " + dbno +
                " ON Billmast.BillmastId = BrVoDet.BillmastId AND BrVoDet.R = 0 " +
                " INNER JOIN  Account " + dbno +
                " ON BrVoDet.AcmastId = Account.AcMastId " +
                " INNER JOIN  LocSec " + dbno +
                " ON BrVoDet.ConnectLocId = LocSec.LocSecId " +
                " AND LocSec.R = 0 " +
                " INNER JOIN  VoucherBillTypeGrp " + dbno +
                " ON Billmast.VcTypeId = VoucherBillTypeGrp.VoucherbilltypeId " +
                " LEFT OUTER JOIN  AcSub AcSub_1 " + dbno +
                " ON BrVoDet.HomeAcSubId = AcSub_1.AcMastId " +
                " LEFT OUTER JOIN  Account Account_1 " + dbno +
                " ON BrVoDet.HomeAcmastId = Account_1.AcMastId " +
                " LEFT OUTER JOIN  AcSub " + dbno +
                " ON BrVoDet.AcSubId = AcSub.AcMastId " +
                " LEFT OUTER JOIN  HoBranchTranMode " + dbno +
                " ON BrVoDet.TranModeType = HoBranchTranMode.Intcode " +
                " WHERE Billmast.R = 0 AND Billmast.T = 0 AND " + filterCondiString +
                " ORDER BY Billmast.Dt,Billmast.Pfix,Billmast.Vcno,Billmast.Sfix";
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(cn, CommandType.Text, sql);
            }
        }
        /// <summary>
        /// Returns total credit minus total debit over live Voucher rows. For example, Cr 500 and
        /// Dr 200 give 300. When no row matches, SUM yields NULL, which comes back as DBNull, so
        /// the method returns 0.
        /// </summary>
        public decimal getAcBalanceByCondi(string filterCondiString)
        {
            string dbno = Settings.dbNoLockString;
            string sql = " SELECT sum(Voucher.Cr)-Sum(voucher.Dr) as Bal " +
                " FROM Voucher " + dbno +
                " WHERE Voucher.R = 0 AND Voucher.T = 0 AND " + filterCondiString;
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                object val = dataBase.ExecuteScalar(cn, CommandType.Text, sql);
                // The value is parsed from its string form with decimal.Parse, which uses the
                // current culture's number format.
                return val == null || val == DBNull.Value ? 0.0M : decimal.Parse(val.ToString());
            }
        }
        /// <summary>
        /// Pairs each live voucher line with its BrVoDet row by bill, VoMastId and VoucherId, then
        /// adds voucher group, account, sub-account and two locations: CONLOCSEC for the connected
        /// location and LocSec for the bill's own location. Unlike the other queries here,
        /// Settings.dbNoLockString is not added to this one.
        /// </summary>
        public DataSet getHoBranchTransactionLedger(string filterCondiString)
        {
            string sql = "SELECT Billmast.BillmastId, Billmast.Dt, Billmast.BillNo, Billmast.VcTypeId, Billmast.UN, " +
                "Billmast.UC, voucher.VoucherId, voucher.AcMastId, voucher.AcHeadId, voucher.AcSubId, " +
                " voucher.Dr, voucher.Cr, voucher.remark, " +
                " BrVoDet.BrVoDetID, " +
                " BrVoDet.HomeAcmastId, BrVoDet.HomeAcHeadId,BrVoDet.HomeAcSubId, " +
                "BrVoDet.HomeAcNo, BrVoDet.OriginDt, " +
                "BrVoDet.TranModeType, BrVoDet.TranRefNo, " +
                "BrVoDet.TranRefDt, BrVoDet.ConnectLocId, " +
                " BrVoDet.TrLocId " +
                " , VoucherBillTypeGrp.Name AS VoucherBillTypeGrpName," +
                "VoucherBillTypeGrp.Pfix AS VoucherBillTypeGrpPfix, Account.Account," +
                "Account.Pfix AS AcPfix," +
                "CONLOCSEC.name AS CONLOCSECName,CONLOCSEC.BrPfix AS CONLOCSECbrpfix, " +
                " LocSec.Name AS LocSecName,Locsec.BrPfix as LocSecBrpfix, " +
                " AcSub.ShortAc,AcSub.Name " +
                " FROM Billmast" +
                " INNER JOIN  voucher" +
                " ON Billmast.BillmastId = voucher.BillMastId  " +
                " INNER JOIN  BrVoDet" +
                " ON Billmast.BillmastId = BrVoDet.BillmastId AND voucher.VoMastId = BrVoDet.VomastId" +
                " AND  voucher.VoucherId = BrVoDet.VoucherId " +
                " INNER JOIN VoucherBillTypeGrp" +
                " ON Billmast.VcTypeId = VoucherBillTypeGrp.VoucherbilltypeId " +
                " INNER JOIN Account" +
                " ON Voucher.AcmastId = Account.AcmastId " +
                " INNER JOIN LocSec CONLOCSEC" +
                " ON BrVoDet.ConnectLocId = CONLOCSEC.LocSecId " +
                " INNER JOIN LocSec" +
                " ON Billmast.LocId = LocSec.LocSecId " +
                " LEFT OUTER JOIN AcSub" +
                " ON VOUCHER.AcSubId = ACSUB.ACMASTID " +
                " WHERE Billmast.R = 0 AND Billmast.T = 0 AND Voucher.R = 0 AND BrVoDet.R= 0 " +
                " AND " + filterCondiString + " ORDER BY Billmast.Dt,Billmast.TNO";
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(cn, CommandType.Text, sql);
            }
        }
    }
}
