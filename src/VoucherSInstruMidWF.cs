/*
 * Posts a voucher together with a StInstTran record built from a current process row. insert,
 * insertEntryMode and update each run two checks in order, VoucherMid and then StInstTran, each
 * after its own setData call. Only when both checks pass is the dataset handed to
 * SInstruVoucherMidCOM. delete goes straight to the poster.
 */
using System.Data;
using Common;
using Mid.DS;
using Mid.DAL;

namespace Mid
{
    public class VoucherSinstruMidWF
    {
        public bool insert(VoucherMidDS voucherMidDS, ErrorData errorData, DataRow stInstruCurProcessRow
            , string strLocID, string yrStartDt, string yrEndDt, string dayBeginDt, int isOnline, string bookBeginDT)
        {
            var b = true;
            var voucher = new VoucherMid();
            voucher.setData(voucherMidDS, EntryEnum.Insert, strLocID, dayBeginDt);
            // b is overwritten at each step, so a failed VoucherMid check skips the StInstTran
            // setup and the post, and false is returned.
            b = voucher.validate(voucherMidDS, errorData, EntryEnum.Insert, yrStartDt, yrEndDt, bookBeginDT);
            if (b)
            {
                var stInstTran = new StInstTran();
                // The process row is used only by StInstTran, never by VoucherMid.
                stInstTran.setDataFromOutSide(voucherMidDS, EntryEnum.Insert, stInstruCurProcessRow);
                b = stInstTran.validate(voucherMidDS, errorData, EntryEnum.Insert, stInstruCurProcessRow);
            }

            if (b)
            {
                var voucherCom = new SInstruVoucherMidCOM();
                b = voucherCom.post(voucherMidDS, errorData, EntryEnum.Insert, yrStartDt, yrEndDt, isOnline);
            }

            return b;
        }

        public bool insertEntryMode(VoucherMidDS voucherMidDS, ErrorData errorData, DataRow stInstruCurProcessRow, string strLocId, string yrStartDt, string yrEndDt, string dayBeginDt, int isOnline, string bookBeginDT)
        {
            var voucher = new VoucherMid();
            voucher.setData(voucherMidDS, EntryEnum.Insert, strLocId, dayBeginDt);
            var b = voucher.validate(voucherMidDS, errorData, EntryEnum.Insert, yrStartDt, yrEndDt, bookBeginDT);
            if (b)
            {
                var stInstTran = new StInstTran();
                stInstTran.setDataFromOutSide(voucherMidDS, EntryEnum.Insert, stInstruCurProcessRow);
                b = stInstTran.validate(voucherMidDS, errorData, EntryEnum.Insert, stInstruCurProcessRow);
            }

            if (b)
            {
                var voucherCom = new SInstruVoucherMidCOM();
                // postEntryMode takes neither errorData, the year range nor isOnline, and it
                // throws on failure, such as a duplicate BillNo, instead of returning false.
                b = voucherCom.postEntryMode(voucherMidDS, EntryEnum.Insert);
            }

            return b;
        }

        public bool update(VoucherMidDS voucherMidDS, ErrorData errorData, DataRow stInstruCurProcessRow, string strLocID, string yrStartDt, string yrEndDt, string dayBeginDt, int isOnline, string bookBeginDT)
        {
            var b = true;
            var voucher = new VoucherMid();
            voucher.setData(voucherMidDS, EntryEnum.Edit, strLocID, dayBeginDt);
            b = voucher.validate(voucherMidDS, errorData, EntryEnum.Edit, yrStartDt, yrEndDt, bookBeginDT);
            if (b)
            {
                var stInstTran = new StInstTran();
                stInstTran.setDataFromOutSide(voucherMidDS, EntryEnum.Edit, stInstruCurProcessRow);
                // Edit runs the same two checks as insert, both with EntryEnum.Edit.
                b = stInstTran.validate(voucherMidDS, errorData, EntryEnum.Edit, stInstruCurProcessRow);
            }

            if (b)
            {
                var voucherCom = new SInstruVoucherMidCOM();
                b = voucherCom.post(voucherMidDS, errorData, EntryEnum.Edit, yrStartDt, yrEndDt, isOnline);
            }

            return b;
        }

        public bool delete(VoucherMidDS voucherMidDS, ErrorData errorData, string yrStartDt, string yrEndDt, int isOnline)
        {
            // No checks run here; SInstruVoucherMidCOM.post validates with tranValidate inside the
            // transaction and fills the delete flag only when that passes.
            var voucherCom = new SInstruVoucherMidCOM();
            var b = voucherCom.post(voucherMidDS, errorData, EntryEnum.Delete, yrStartDt, yrEndDt, isOnline);

            return b;
        }

    }
}
