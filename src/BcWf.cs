/*
 * Entry point for voucher insert, update and delete, each ending in BCMidCOM.post, which runs the
 * database work inside one transaction. Insert and update call VoucherMid.setData and then
 * validate. Post is reached only when validate returns true; otherwise false is returned without
 * calling post.
 */
using System;
using Common;
using Mid.DS;

namespace Mid
{
    public class BcWf
    {
        public Boolean insert(VoucherMidDS voucherMidDS, ErrorData errorData, string strLocID, string yrStartDt, string yrEndDt, string dayBeginDt, int isOnline, string bookBeginDT)
        {
            VoucherMid voucherMid = new VoucherMid();
            voucherMid.setData(voucherMidDS, EntryEnum.Insert, strLocID, dayBeginDt);
            if (voucherMid.validate(voucherMidDS, errorData, EntryEnum.Insert, yrStartDt, yrEndDt, bookBeginDT))
            {
                BCMidCOM bccom = new BCMidCOM();
                // Returns post's own result, which is true only when the transaction was
                // committed.
                return bccom.post(voucherMidDS, errorData, EntryEnum.Insert, strLocID, yrStartDt, yrEndDt,dayBeginDt, isOnline, bookBeginDT);
            }
            else
            {
                return false;
            }
        }
        public Boolean update(VoucherMidDS voucherMidDS, ErrorData errorData, string strLocId, string yrStartDt, string yrEndDt, string dayBeginDt, int isOnline, string bookBeginDT)
        {
            VoucherMid voucherMid = new VoucherMid();
            voucherMid.setData(voucherMidDS, EntryEnum.Update, strLocId, dayBeginDt);
            if (voucherMid.validate(voucherMidDS, errorData, EntryEnum.Update, yrStartDt, yrEndDt, bookBeginDT))
            {
                BCMidCOM bccom = new BCMidCOM();
                return bccom.post(voucherMidDS, errorData, EntryEnum.Update, strLocId, yrStartDt, yrEndDt, dayBeginDt, isOnline, bookBeginDT);
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Delete skips setData and validate and posts directly. The delete path in post does not
        /// use strLocID, dayBeginDt or bookBeginDT.
        /// </summary>
        public Boolean delete(VoucherMidDS voucherMidDS, ErrorData errorData, string strLocID, string yrStartDt, string yrEndDt, string dayBeginDt, int isOnline, string bookBeginDT)
        {
            BCMidCOM bccom = new BCMidCOM();
            return bccom.post(voucherMidDS, errorData, EntryEnum.Delete, strLocID, yrStartDt, yrEndDt, dayBeginDt, isOnline, bookBeginDT);
        }
    }
}
