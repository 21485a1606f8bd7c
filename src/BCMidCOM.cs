using System;
using System.Data;
using Common;
using DataAccess;
using Mid.DS;

namespace Mid
{
    public class BCMidCOM
    {
        internal BCMidCOM() { }

        //All database manipulations are included in database transaction
        public Boolean post(VoucherMidDS voucherMidDS, ErrorData errorData, EntryEnum entry, string strLocId, string yrStartDt, string yrEndDt, string dayBeginDt, int isOnline, string bookBeginDT)
        {
            Boolean acceptB = false;

            //Create database connection.
            DataBase db = new DataBase();

            //Create transaction.
            IDbTransaction tran = null;
            
            try
            {

                //Prepare dataset for updation.
                db.prepareDsForUpdation(voucherMidDS, "BillMast", entry);

                //Create an instance of financial transaction class.
                TranDB tran_DB = new TranDB();
                // The sub-account lock list is built from the Voucher table before the connection
                // opens, so it reflects the data as passed in.
                string subAcLockIDL = tran_DB.getSubAcLockIdList(voucherMidDS.Tables["Voucher"], entry);

                //Create transaction and set isolation level.
                using (IDbConnection conn = db.GetConnection())
                {
                    // ReadCommitted means rows read here can change under this transaction before
                    // commit.
                    tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                    //Create an instance of voucher mid class.
                    VoucherMid vm = new VoucherMid();

                    //Depending on the entry call method.
                    switch (entry)
                    {
                        case EntryEnum.Insert:
                            acceptB = vm.insert(voucherMidDS, errorData,true, tran, db, subAcLockIDL, strLocId, yrStartDt, yrEndDt, dayBeginDt, isOnline, bookBeginDT);
                            break;
                        case EntryEnum.Update:
                            acceptB = vm.update(voucherMidDS, errorData,true, tran, db, subAcLockIDL, strLocId, yrStartDt, yrEndDt, dayBeginDt, isOnline, bookBeginDT);
                            break;
                        case EntryEnum.Delete:
                            // Delete takes neither location nor day-begin and book-begin dates,
                            // unlike insert and update.
                            acceptB = vm.delete(voucherMidDS, errorData,true, tran, db, subAcLockIDL, yrStartDt, yrEndDt, isOnline);
                            break;
                    }

                    // Commit runs only when acceptB is true; a false from the call above rolls
                    // back any work it did. If the call throws, the finally block disposes the
                    // transaction without committing.
                    if (acceptB)
                        tran.Commit();
                    else
                        tran.Rollback();
                }
            }
            finally
            {
                if (tran != null)
                    tran.Dispose();
            }
            //return value of insert, update or delete
            return acceptB;
        }        
    }
}
