/*
 * Entry points for voucher insert, edit and delete. Each one checks the dataset through VoucherMid
 * and then hands it to a poster, returning false as soon as a check fails. Normal posts go through
 * VoucherMidCOM.post, and the wallet insert goes through postWallet on the caller's connection.
 * Entry-mode saves and deletes go through VoucherMidDB.postEntryMode.
 */
using System;
using System.Data;
using Common;
using DataAccess;
using Mid.DAL;
using Mid.DS;
using static System.DateTime;
using static System.String;
using static Common.Utility;
using static Common.EntryEnum;

namespace Mid
{
	#region VoucherWF Class
	public class VoucherMidWF
	{
        public bool insert(VoucherMidDS voucherMidDS, ErrorData errorData,
            string strLocID, string yrStartDt, string yrEndDt, string dayBeginDt, int isOnline, string bookBeginDT)
        {
            var voucher = new VoucherMid();
            // setData runs before validate on the same dataset; the caller's location and
            // day-begin date are passed both to setData and to the later post.
            voucher.setData(voucherMidDS, Insert, strLocID, dayBeginDt);

            if (voucher.validate(voucherMidDS, errorData, Insert, yrStartDt, yrEndDt, bookBeginDT))
            {
                var voucherCom = new VoucherMidCOM();
                return voucherCom.post(voucherMidDS, errorData, Insert, strLocID, yrStartDt, yrEndDt, dayBeginDt, isOnline, bookBeginDT);
            }

            return false;
        }

        public bool insertWalletSet(VoucherMidDS voucherMidDS, ErrorData errorData, string strLocID, IDbConnection connection)
        {
            var voucher = new VoucherMid();
            // The wallet path has no year range, day-begin date or book-begin date, so nulls go to
            // setData, validate and postWallet, and isOnline is fixed at 1.
            voucher.setData(voucherMidDS, Insert, strLocID, null, connection);

            if (voucher.validate(voucherMidDS, errorData, Insert, null, null, null, false, connection))
            {
                var voucherCom = new VoucherMidCOM();
                return voucherCom.postWallet(voucherMidDS, errorData, Insert, strLocID, null, null, null, 1,  null, connection);
            }

            return false;
        }

	    public bool update(VoucherMidDS voucherMidDS, ErrorData errorData, string strLcoId, string yrStartDt, string yrEndDt, string dayBeginDt, int isOnline, string bookBeginDT)
        {
            var voucher = new VoucherMid();
            voucher.setData(voucherMidDS, Edit, strLcoId, dayBeginDt);

            if (voucher.validate(voucherMidDS, errorData, Edit, yrStartDt, yrEndDt, bookBeginDT))
            {
                var voucherCom = new VoucherMidCOM();
                return voucherCom.post(voucherMidDS, errorData, Edit, strLcoId, yrStartDt, yrEndDt, dayBeginDt, isOnline, bookBeginDT);
            }
            
            return false;
		}

        public bool delete(VoucherMidDS voucherMidDS, ErrorData errorData,
            string strLocId, string yrStartDt, string yrEndDt, string dayBeginDt, int isOnline, string bookBeginDT)
        {
            bool retVal = false;
            var voucher = new VoucherMid();

            // Delete skips setData and calls validateDel, which takes only the dataset, the error
            // holder and isOnline.
            retVal = voucher.validateDel(voucherMidDS, errorData, isOnline);
            if (retVal)
            {
                var voucherCom = new VoucherMidCOM();
                return voucherCom.post(voucherMidDS, errorData, Delete, strLocId, yrStartDt, yrEndDt, dayBeginDt, isOnline, bookBeginDT);
            }

            return retVal;
		}

        public bool deleteEntryMode(VoucherMidDS voucherMidDS, int billtypeSecurity)
        {
            try
            {
                // Rows are flagged for deletion with no validation step; any exception, including
                // one from flagging, is swallowed and reported as false.
                BusinessRules.BusinessHelper.FillDeleteFlag(voucherMidDS, "BillMast", "BillMastId");
                VoucherMidDB voucher = new VoucherMidDB();
                return voucher.postEntryMode(voucherMidDS, Delete, billtypeSecurity);
            }
            catch
            {
                return false;
            }
        }

        public bool insertupdateEntryMode(VoucherMidDS voucherMidDS, ErrorData errorData, EntryEnum entry, int billTypeSecurity, string strLocId,
            string yrStartDt, string yrEndDt, string dayBeginDt, string bookBeginDT)
        {

            VoucherMid voucherMid = new VoucherMid();
            voucherMid.setData(voucherMidDS, entry, strLocId, dayBeginDt);
            // The extra true argument to validate is passed only on this entry-mode path;
            // billTypeSecurity goes to postEntryMode, not to validation.
            if (voucherMid.validate(voucherMidDS, errorData, entry, yrStartDt, yrEndDt, bookBeginDT, true))
            {
                VoucherMidDB voucherMidDB = new VoucherMidDB();
                return voucherMidDB.postEntryMode(voucherMidDS, entry, billTypeSecurity);
            }
            
            return false;
        }
        
        //for backward compatibility
        public bool insertupdateEntryMode(VoucherMidDS voucherMidDS, ErrorData errorData, EntryEnum entry, string strLocId,
            string yrStartDt, string yrEndDt, string dayBeginDt, string bookBeginDT)
        {
            // Older callers get a billTypeSecurity of 1.
            return insertupdateEntryMode(voucherMidDS, errorData, entry, 1, strLocId, yrStartDt, yrEndDt, dayBeginDt, bookBeginDT);
        }
        public void insertSingleWindowFlag(VoucherMidDS voucherMidDS)
        {
            // Only sets the flag in the dataset through Utility; nothing is validated or saved
            // here.
            Utility.fillSingleWindowFlag(voucherMidDS);
        }
        #endregion		
    }
}
