/*
 * Posts a voucher DataSet in one database transaction. It marks the BillMast table for the entry,
 * collects the sub-account lock ids from the Voucher lines, and opens a connection with a
 * read-committed transaction. VoucherMid's insert, update or delete then runs inside it, and the
 * transaction commits when that call returns true and rolls back otherwise.
 */
using System;
using System.Data;
using Mid.DS;
using Mid.DAL;
using DataAccess;
using Common;

namespace Mid
{
    public class CCMidCOM
    {
        /// <summary>
        /// The constructor is internal, so only code in the same assembly, such as CcWF, can create
        /// this class.
        /// </summary>
        internal CCMidCOM() { }

        #region Main Function
        /// <summary>
        /// Returns the VoucherMid result; for an entry other than INSERT, UPDATE or DELETE it stays
        /// false and the transaction is rolled back.
        /// </summary>
        public bool post(VoucherMidDS voucherMidDS, ErrorData errorData, EntryEnum entry, string strLocID,
                        string yrStartDt, string yrEndDt, string dayBeginDt, int isOnline, string bookBeginDT)
        {
            bool blnReturn = false;

            DataBase database = new DataBase();
            IDbTransaction cDReAppTran = null;
            try
            {

                database.prepareDsForUpdation(voucherMidDS, "BillMast", entry);
                TranDB tranDB = new TranDB();
                string subac = tranDB.getSubAcLockIdList(voucherMidDS.Tables["Voucher"], entry);

                using (IDbConnection cDReAppCon = database.GetConnection())
                {
                    cDReAppTran = cDReAppCon.BeginTransaction(IsolationLevel.ReadCommitted);
                    VoucherMid voucherMid = new VoucherMid();
                    switch (entry)
                    {
                        case EntryEnum.INSERT:
                            blnReturn = voucherMid.insert(voucherMidDS, errorData, true, cDReAppTran, database, subac, strLocID, 
                                yrStartDt, yrEndDt, dayBeginDt, isOnline, bookBeginDT);
                            break;
                        case EntryEnum.UPDATE:
                            blnReturn = voucherMid.update(voucherMidDS, errorData, true, cDReAppTran, database, subac, strLocID, 
                                yrStartDt, yrEndDt, dayBeginDt, isOnline, bookBeginDT);
                            break;
                        case EntryEnum.DELETE:
                            // Delete is not given the location, day-begin date or book-begin date.
                            blnReturn = voucherMid.delete(voucherMidDS, errorData, true, cDReAppTran, database, subac,
                                yrStartDt, yrEndDt, isOnline);
                            break;
                    }
                    if (blnReturn)
                        cDReAppTran.Commit();
                    else
                        cDReAppTran.Rollback();
                }

            }
            finally
            {
                // The transaction is assigned only after the connection opens, so it is still null
                // if an earlier step threw.
                if (cDReAppTran != null)
                {
                    cDReAppTran.Dispose();
                }
            }
            return blnReturn;
        }

        #endregion Main Function
    }
}
