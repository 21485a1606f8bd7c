/*
 * Entry points for saving a voucher with its CCTrack and CCClBillAdd rows. Insert and update first
 * let VoucherMid's setData fill in the DataSet. They then drop CCTrack rows with no CCBaseId and
 * CCClBillAdd rows whose clTrType is 0 or null, and copy the section and date of the first
 * BillMast row onto the rows left. They post through CCMidCOM only if VoucherMid's validate
 * passes. Delete skips all of that and posts at once.
 */
using System;
using System.Data;
using Mid.DS;
using Mid.DAL;
using DataAccess;
using Common;

namespace Mid
{
    public class CcWF
    {

        #region insert :

        /// <summary>
        /// Returns false without posting when validation fails.
        /// </summary>
        public bool insert(VoucherMidDS voucherMidDS, ErrorData errorData, string strLocID,
                        string yrStartDt, string yrEndDt, string dayBeginDt, int isOnline, string bookBeginDT)
        {
            VoucherMid voucherMid = new VoucherMid();
            voucherMid.setData(voucherMidDS, EntryEnum.INSERT, strLocID, dayBeginDt);
            // The two helpers run after setData and before validate, so validation sees the pruned
            // and filled CCTrack and CCClBillAdd rows.
            setDataToCCTrack(voucherMidDS, EntryEnum.INSERT);
            setDataToCCCLBillAdd(voucherMidDS, EntryEnum.INSERT);
            
            if (voucherMid.validate(voucherMidDS, errorData, EntryEnum.INSERT, yrStartDt, yrEndDt, bookBeginDT))
            {
                CCMidCOM ccMidCOM = new CCMidCOM();
                return ccMidCOM.post(voucherMidDS, errorData, EntryEnum.INSERT, strLocID, 
                    yrStartDt, yrEndDt, dayBeginDt, isOnline, bookBeginDT);
            }
            return false;
        }

        #endregion insert :

        #region update :

        public bool update(VoucherMidDS voucherMidDS, ErrorData errorData, string strLocID,
                     string yrStartDt, string yrEndDt, string dayBeginDt, int isOnline, string bookBeginDT)
        {
            VoucherMid voucherMid = new VoucherMid();
            voucherMid.setData(voucherMidDS, EntryEnum.UPDATE, strLocID, dayBeginDt);
            setDataToCCTrack(voucherMidDS, EntryEnum.UPDATE);
            setDataToCCCLBillAdd(voucherMidDS, EntryEnum.UPDATE);

            if (voucherMid.validate(voucherMidDS, errorData, EntryEnum.UPDATE, yrStartDt, yrEndDt, bookBeginDT))
            {
                CCMidCOM ccMidCOM = new CCMidCOM();
                return ccMidCOM.post(voucherMidDS, errorData, EntryEnum.UPDATE, strLocID, 
                    yrStartDt, yrEndDt, dayBeginDt, isOnline, bookBeginDT);
            }
            return false;
        }

        #endregion update :

        #region delete :

        /// <summary>
        /// Runs no setData, helper or validate step, unlike insert and update; dayBeginDt and
        /// bookBeginDT are passed to post, but post does not hand them on to VoucherMid.delete.
        /// </summary>
        public bool delete(VoucherMidDS voucherMidDS, ErrorData errorData,string strLocID,
                        string yrStartDt, string yrEndDt, string dayBeginDt, int isOnline, string bookBeginDT)
        { 
           
            
            CCMidCOM ccMidCOM = new CCMidCOM();
            return ccMidCOM.post(voucherMidDS, errorData, EntryEnum.DELETE, strLocID, 
                yrStartDt, yrEndDt, dayBeginDt, isOnline, bookBeginDT);
        }

        #endregion delete :

        #region  < helper>

        /// <summary>
        /// Both helpers index BillMast row 0, so any CCTrack or CCClBillAdd rows left after pruning
        /// need at least one BillMast row.
        /// </summary>
        private void setDataToCCTrack(VoucherMidDS voucherMidDS, EntryEnum entry)
        {
            DataRow[] NodeRowS = voucherMidDS.Tables["CCTrack"].Select("(ccBaseId IS NULL OR CCBaseId ='') ");
            if (NodeRowS.Length > 0)
            {
                foreach (DataRow ccTrackRow in NodeRowS)
                {
                    // Delete on a newly added row removes it from the table, while a loaded row
                    // stays with state Deleted. The loop below skips such rows because reading or
                    // writing fields of a deleted row throws.
                    ccTrackRow.Delete();
                }
            }
            foreach (DataRow ccTrackRow in voucherMidDS.Tables["CCTrack"].Rows)
            {
                if (ccTrackRow.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                ccTrackRow["SecId"] = voucherMidDS.Tables["BillMast"].Rows[0]["SecId"];
                ccTrackRow["dt"] = voucherMidDS.Tables["BillMast"].Rows[0]["dt"];
            }


        }

        private void setDataToCCCLBillAdd(VoucherMidDS voucherMidDS, EntryEnum entry)
        {
              // Example: of rows with clTrType 0, null and 2, only the clTrType 2 row is left to
              // be filled below.
              DataRow[] NodeRowS = voucherMidDS.Tables["CCClBillAdd"].Select("clTrType = 0 OR clTrType IS NULL");
            if (NodeRowS.Length > 0)
            {
                foreach (DataRow ccclbilladdRow in NodeRowS)
                {
                    ccclbilladdRow.Delete();
                }
            }
            foreach (DataRow ccclbilladdRow in voucherMidDS.Tables["CCClBillAdd"].Rows)
            {
                if (ccclbilladdRow.RowState == DataRowState.Deleted || ccclbilladdRow.RowState == DataRowState.Detached)
                {
                    continue;
                }
                ccclbilladdRow["SecId"] = voucherMidDS.Tables["BillMast"].Rows[0]["SecId"];
                ccclbilladdRow["dt"] = voucherMidDS.Tables["BillMast"].Rows[0]["dt"];
                // Each remaining row's Totamt takes the voucher's debit total TotDR from BillMast.
                ccclbilladdRow["Totamt"] = voucherMidDS.Tables["BillMast"].Rows[0]["TotDR"];
            }


        }




        #endregion  </ helper>
    }
}
