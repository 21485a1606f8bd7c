/*
 * Dispatches a voucher dataset whose master table is BillMast to VoucherMid.insert, update or
 * delete inside one read-committed transaction, committing only when that call returns true. post
 * opens and owns its own connection, while postWallet runs on a connection the caller supplies and
 * leaves it open. Both read the locked SubAc id list from the Voucher table before the transaction
 * starts, and both dispose the transaction in finally.
 */
using System.Collections.Generic;
using System.Data;
using Common;
using DataAccess;
using Mid.DS;
using Mid.DAL;
using static System.Data.IsolationLevel;

namespace Mid
{
    public class VoucherMidCOM
    {
        internal VoucherMidCOM() { }

        public bool post(VoucherMidDS voucherMidDS, ErrorData errorData, EntryEnum entry, string strLocId, string yrStartDt, string yrEndDt, string dayBeginDt, int isOnline, string bookBeginDT)
        {
            // Starts false, so an entry value outside the three cases is rolled back and reported
            // as failure.
            var b = false;
            var dataBase = new DataBase();
            IDbTransaction tran = null;

            try
            {
                dataBase.prepareDsForUpdation(voucherMidDS, "BillMast", entry);

                //Retreive the locked SubAc Id List for updation.
                var tranDB = new TranDB();
                var subAcIdList = tranDB.getSubAcLockIdList(voucherMidDS.Tables["Voucher"], entry);

                using (var dbconnection = dataBase.GetConnection())
                {
                    tran = dbconnection.BeginTransaction(ReadCommitted);
                    var voucherBal = new VoucherMid();
                    
                    switch (entry)
                    {
                        case EntryEnum.Insert:
                            // The true argument is passed in every case; insert and update also
                            // get the location and date strings, while delete gets only the year
                            // range.
                            b = voucherBal.insert(voucherMidDS, errorData, true, tran, dataBase,
                                subAcIdList, strLocId, yrStartDt, yrEndDt, dayBeginDt, isOnline, bookBeginDT);
                            break;
                        case EntryEnum.Edit:
                            b = voucherBal.update(voucherMidDS, errorData, true, tran, dataBase, subAcIdList,
                                strLocId, yrStartDt, yrEndDt, dayBeginDt, isOnline, bookBeginDT);
                            break;
                        case EntryEnum.Delete:
                            b = voucherBal.delete(voucherMidDS, errorData, true, tran, dataBase, subAcIdList, yrStartDt, yrEndDt, isOnline);
                            break;
                    }
                    // An exception inside the switch skips both Commit and Rollback and leaves
                    // cleanup to the using and finally blocks.
                    if (b)
                    {
                        tran.Commit();
                    }
                    else { tran.Rollback(); }
                }
            }
            finally
            {
                // tran is still null if an exception is thrown before BeginTransaction, so
                // Dispose is only called when a transaction was begun.
                tran?.Dispose();
            }
            return b;
        }

        public bool postWallet(VoucherMidDS voucherMidDS, ErrorData errorData, EntryEnum entry, string strLocId, string yrStartDt,
           string yrEndDt, string dayBeginDt, int isOnline, string bookBeginDT, IDbConnection myconnection)
        {
            var b = false;
            var dataBase = new DataBase();
            IDbTransaction tran = null;
            try
            {
                // The caller's connection is passed so the dataset is prepared on the same
                // connection the transaction uses.
                dataBase.prepareDsForUpdation(voucherMidDS, "BillMast", entry, myconnection);

                //Retreive the locked SubAc Id List for updation.
                var tranDB = new TranDB();
                var subAcIdList = tranDB.getSubAcLockIdList(voucherMidDS.Tables["Voucher"], entry);

                // There is no using block here: the connection belongs to the caller and stays
                // open after the method returns.
                tran = myconnection.BeginTransaction(ReadCommitted);
                var voucherBal = new VoucherMid();
                // Only Insert is handled; Edit or Delete leave b false, so the transaction is
                // rolled back and false is returned.
                if (entry == EntryEnum.Insert)
                {
                    b = voucherBal.insertWalletSet(voucherMidDS, errorData, tran, dataBase, subAcIdList, strLocId,
                        yrStartDt, yrEndDt, dayBeginDt, isOnline, bookBeginDT, myconnection);
                }
                if (b)
                {
                    tran.Commit();
                }
                else { tran.Rollback(); }

            }
            finally
            {
                tran?.Dispose();
            }
            return b;
        }
    }
}
