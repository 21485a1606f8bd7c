/*
 * Saves voucher datasets (VoucherMidDS) in two stages. For insert and update,
 * VoucherBReconcilMidWF first runs VoucherMid.setData and validate outside any transaction, then
 * hands the dataset to BReconcilVoucherMidCOM.post. delete goes straight to post. post prepares
 * the BillMast table and computes sub-account lock ids from the Voucher table, then runs
 * VoucherMid.tranValidate and VoucherMidDB.post inside one ReadCommitted transaction. It commits
 * only when both succeed.
 */
using Mid.DS;
using Common;
using System.Data;
using DataAccess;
using Mid.DAL;

namespace Mid
{
    public class VoucherBReconcilMidWF
    {
        public bool insert(VoucherMidDS voucherMidDS, ErrorData errorData, string strLocID, string yrStartDt, string yrEndDt, string dayBeginDt, int isOnline, string bookBeginDT)
        {

            // The initial true is overwritten by validate, so a failed check skips the post
            // entirely.
            bool Isvalidated = true;

            VoucherMid voucherMid = new VoucherMid();
            voucherMid.setData(voucherMidDS, EntryEnum.New,  strLocID, dayBeginDt);
            Isvalidated = voucherMid.validate(voucherMidDS, errorData, EntryEnum.New, yrStartDt, yrEndDt, bookBeginDT);
            if (Isvalidated)
            {
                BReconcilVoucherMidCOM voucherMidCOM = new BReconcilVoucherMidCOM();
                Isvalidated = voucherMidCOM.post(voucherMidDS, errorData, EntryEnum.New, yrStartDt, yrEndDt, isOnline);

            }

            return Isvalidated;
        }

        public bool update(VoucherMidDS voucherMidDS, ErrorData errorData, string strLocID, string yrStartDt, string yrEndDt, string dayBeginDt, int isOnline, string bookBeginDT)
        {
            bool Isvalidated = true;

            VoucherMid voucherMid = new VoucherMid();
            // Edit is passed to setData and validate here, matching the Edit post below.
            voucherMid.setData(voucherMidDS, EntryEnum.Edit,  strLocID, dayBeginDt);
            Isvalidated = voucherMid.validate(voucherMidDS, errorData, EntryEnum.Edit, yrStartDt, yrEndDt, bookBeginDT);

            if (Isvalidated)
            {
                BReconcilVoucherMidCOM voucherMidCOM = new BReconcilVoucherMidCOM();
                return voucherMidCOM.post(voucherMidDS, errorData, EntryEnum.Edit, yrStartDt, yrEndDt, isOnline);

            }

            return false;
        }

        public bool delete(VoucherMidDS voucherMidDS, ErrorData errorData,string yrStartDt, string yrEndDt, int isOnline)
        {

            // delete runs no setData or validate, so only the transactional checks inside post
            // apply.
            BReconcilVoucherMidCOM voucherMidCOM = new BReconcilVoucherMidCOM();
            return voucherMidCOM.post(voucherMidDS, errorData, EntryEnum.Delete, yrStartDt, yrEndDt, isOnline);
           
        }
    }

    public class BReconcilVoucherMidCOM
            {
                /// <summary>
                /// The internal constructor limits creation to code in this assembly.
                /// </summary>
                internal BReconcilVoucherMidCOM()
                {

                }

                public bool post(VoucherMidDS voucherMidDS, ErrorData errorData, EntryEnum entry, string yrStartDt, string yrEndDt, int isOnline)
                {
                    // 1. preparing the datas
                    // 2. insert the voucher into the db using the single connection and transaction
                    // 3. loggin erros
                    // 4. if everything is valid commit or else rollback

                    bool isValid = true;
                    DataBase dataBase = new DataBase();
                    System.Data.IDbTransaction trans = null;

                    try
                    {
                        // This preparation happens before the connection opens, so it runs outside
                        // the transaction.
                        dataBase.prepareDsForUpdation(voucherMidDS, "BillMast", entry);


                        TranDB tranDB = new TranDB();

                        // Lock ids are derived from the Voucher table and the entry kind, and are
                        // then handed to tranValidate.
                        string subAcLockIdList = tranDB.getSubAcLockIdList(voucherMidDS.Tables["Voucher"], entry);

                        using (System.Data.IDbConnection conn = dataBase.GetConnection())
                        {
                            // tranValidate and VoucherMidDB.post both receive this transaction, so
                            // a failure in either is undone by the rollback below.
                            trans = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);

                            VoucherMid voucherMid = new VoucherMid();
                            switch (entry)
                            {
                                case EntryEnum.New:
                                    isValid = voucherMid.tranValidate(voucherMidDS, errorData, trans, dataBase, entry, subAcLockIdList, yrStartDt, yrEndDt, isOnline);
                                    break;
                                case EntryEnum.Edit:
                                    isValid = voucherMid.tranValidate(voucherMidDS, errorData, trans, dataBase, entry, subAcLockIdList, yrStartDt, yrEndDt, isOnline);
                                    break;
                                case EntryEnum.Delete:
                                    isValid = voucherMid.tranValidate(voucherMidDS, errorData, trans, dataBase, entry, subAcLockIdList, yrStartDt, yrEndDt, isOnline);
                                    // Delete flags are set only after validation passes, so a
                                    // rejected delete leaves the dataset unmarked.
                                    if (isValid) BusinessRules.BusinessHelper.FillDeleteFlag(voucherMidDS, "BillMast", "BillMastId");
                                    break;
                            }

                            if (isValid)
                            {
                                VoucherMidDB voucherMidDB = new VoucherMidDB();
                                isValid = voucherMidDB.post(voucherMidDS, entry, trans, dataBase, errorData);


                            }


                            // Commit requires both validation and the write to succeed; otherwise
                            // everything done in the transaction is rolled back.
                            if (isValid)
                            {
                                trans.Commit();
                            }
                            else
                            {
                                trans.Rollback();
                            }

                        }

                    }
                    finally
                    {
                        // There is no catch, so an exception propagates to the caller after the
                        // transaction is disposed, with no explicit commit or rollback.
                        if (trans != null)
                        {
                            trans.Dispose();
                        }
                    }


                    return isValid;

                }
            }
}
