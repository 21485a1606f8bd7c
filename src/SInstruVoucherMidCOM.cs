/*
 * Posts a voucher dataset whose master table is BillMast inside one read-committed transaction.
 * post prepares the dataset and reads the locked SubAc id list from the Voucher table. It then
 * validates through VoucherMid.tranValidate on the open transaction and writes through
 * VoucherMidDB.post, committing only when both return true. postEntryMode instead marks the rows
 * as entry mode, assigns a new BillNo, throws on a duplicate and writes through DataBase directly.
 */
using System;
using System.Data;
using Common;
using DataAccess;
using Mid.DS;
using Mid.DAL;

namespace Mid
{
    public class SInstruVoucherMidCOM
    {
        /// <summary>
        /// The constructor is internal, so only code in this assembly, such as VoucherSinstruMidWF,
        /// can create an instance.
        /// </summary>
        internal SInstruVoucherMidCOM() { }

        public bool post(VoucherMidDS voucherMidDS, ErrorData errorData, EntryEnum entry, string yrStartDt, string yrEndDt, int isOnline)
        {
            // Starts true: if entry matches none of the three cases, no validation runs and the
            // write below still goes ahead.
            var returnVal = true;
            var dataBase = new DataBase();
            IDbTransaction tran = null;

            try
            {
                dataBase.prepareDsForUpdation(voucherMidDS, "BillMast", entry);

                //Retreive the locked SubAc Id List for updation.
                var tranDB = new TranDB();
                // Read from the Voucher table before the connection opens, then passed into
                // tranValidate on the transaction.
                var subAcIdList = tranDB.getSubAcLockIdList(voucherMidDS.Tables["Voucher"], entry);

                using (var dbconnection = dataBase.GetConnection())
                {
                    tran = dbconnection.BeginTransaction(IsolationLevel.ReadCommitted);
                    var voucherBal = new VoucherMid();

                    switch (entry)
                    {
                        case EntryEnum.Insert:
                            returnVal = voucherBal.tranValidate(voucherMidDS, errorData, tran, dataBase, entry, subAcIdList, yrStartDt, yrEndDt, isOnline);
                            break;
                        case EntryEnum.Edit:
                            returnVal = voucherBal.tranValidate(voucherMidDS, errorData, tran, dataBase, entry, subAcIdList, yrStartDt, yrEndDt, isOnline);
                            break;
                        case EntryEnum.Delete:
                            returnVal = voucherBal.tranValidate(voucherMidDS, errorData, tran, dataBase, entry, subAcIdList, yrStartDt, yrEndDt, isOnline);
                            // The delete flag is filled only after validation passes, so
                            // validation runs on the rows as they were given.
                            if (returnVal) BusinessRules.BusinessHelper.FillDeleteFlag(voucherMidDS, "BillMast", "BillMastId");
                            break;
                    }

                    if (returnVal)
                    {
                        var nomastDB = new VoucherMidDB();
                        returnVal = nomastDB.post(voucherMidDS, entry, tran, dataBase, errorData);
                    }

                    // An exception from validation or the write skips both Commit and Rollback;
                    // the using block disposes the connection and finally disposes the
                    // transaction.
                    if (returnVal) { tran.Commit(); }
                    else { tran.Rollback(); }
                }
            }
            finally
            {
                if (tran != null) { tran.Dispose(); }
            }

            return returnVal;
        }

        public bool postEntryMode(VoucherMidDS voucherMidDS, EntryEnum entry)
        {
            var returnVal = false;
            var dataBase = new DataBase();
            IDbTransaction tran = null;
            try
            {
                Utility.fillEntryModeFlag(voucherMidDS, 1);

                dataBase.prepareDsForUpdation(voucherMidDS, "BillMast", entry);

                using (var dbconnection = dataBase.GetConnection())
                {
                    tran = dbconnection.BeginTransaction(IsolationLevel.ReadCommitted);

                    var nomastDB = new NomastDB();
                    // Row 0 of the master table receives its new number in BillNo before the
                    // duplicate check reads that same row.
                    nomastDB.createNewTransactionNumber(voucherMidDS.Tables["Billmast"].Rows[0], "BillNo", "Dt", tran, dataBase);
                    if (!nomastDB.validateDuplicateTransactionManualNumber(voucherMidDS.Tables["Billmast"].Rows[0], voucherMidDS.Tables["BillMast"], "BillNo", "Dt", tran, dataBase))
                    {
                        // A duplicate ends the method with an exception, so postEntryMode either
                        // returns true or throws and never returns false.
                        throw new Exception("Duplicate Number");
                    }


                    dataBase.UpdateDataset(voucherMidDS, entry, tran);
                    // Runs after UpdateDataset on the same transaction, keyed by BillMast and
                    // BillMastId, so both writes commit together or not at all.
                    dataBase.UpdateDataForHO(voucherMidDS, entry, tran, "BillMast", "BillMastId");

                    (tran).Commit();
                    returnVal = true;
                }
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            finally
            {
                // tran is null when the connection or an earlier step fails, so Dispose is called
                // only when a transaction was begun.
                if (tran != null) { tran.Dispose(); }
            }
            return returnVal;
        }
    }
}
