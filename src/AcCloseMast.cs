/*
 * Runs add, modify and delete of account-closing entries held in an AcCloseMastDS. insert and
 * update first fill header data through setData, then check the first BillMast and BillExtra rows
 * with the shared voucher validation, and post through AcCloseMastDB only when that check passes.
 * delete and postAnyWay skip validation and turn any exception into false. The lookup methods pass
 * their arguments straight to AcCloseMastDB.
 */
using System.Data;
using SmUtils;
using BusinessRules;
using Common;
using Mid.BS;
using Mid.DS;
using Mid.DAL;
using DataAccess;

namespace Mid
{
    /// <summary>
    /// Summary description for Account Closing.
    /// </summary>
    public class AcCloseMast
    {
        /// <summary>
        /// Set by insert and update, first to the validation result and then to the post result;
        /// nothing else in this class reads it.
        /// </summary>
        private bool isValidated;

        public bool insert(AcCloseMastDS acCloseMastDS, ErrorData errorData)
        {
            // setData runs first so every live VoMast row already carries the BillMast date when
            // the set is checked and posted.
            setData(acCloseMastDS, EntryEnum.Add);
            isValidated = this.validate(acCloseMastDS, errorData, EntryEnum.Add);
            if (isValidated == true)
            {
                AcCloseMastDB acCloseMastDB = new AcCloseMastDB();
                // When validation fails, post is never called and false is returned, with whatever
                // commonValidateBillmast wrote into errorData.
                isValidated = acCloseMastDB.post(acCloseMastDS, EntryEnum.Add);
            }
            return isValidated;
        }

        public bool update(AcCloseMastDS acCloseMastDS, ErrorData errorData)
        {
            setData(acCloseMastDS, EntryEnum.Add);
            isValidated = this.validate(acCloseMastDS, errorData, EntryEnum.Modify);
            if (isValidated == true)
            {
                AcCloseMastDB acCloseMastDB = new AcCloseMastDB();
                isValidated = acCloseMastDB.post(acCloseMastDS, EntryEnum.Modify);
            }
            return isValidated;
        }

        /// <summary>
        /// Marks the BillMast rows for deletion by BillMastID, then posts them. The result of post
        /// is returned. An exception also gives false, and in that case ErrorData is not filled.
        /// </summary>
        public bool delete(AcCloseMastDS acCloseMastDS, ErrorData errorData)
        {
            try
            {
                BusinessHelper.FillDeleteFlag((DataSet)acCloseMastDS, DataBaseDefn.BillMast, DataBaseDefn.BillMast_Fld.BillMastID);
                AcCloseMastDB acCloseMastDB = new AcCloseMastDB();
                return acCloseMastDB.post(acCloseMastDS, EntryEnum.Delete);
            }
            catch { return false; }
        }

        /// <summary>
        /// Posts the whole data set through DataBase.postanyway with no validation. Any exception
        /// becomes false, and no ErrorData is filled.
        /// </summary>
        public bool postAnyWay(AcCloseMastDS acCloseMastDS, EntryEnum entry)
        {
            try
            {
                DataBase database = new DataBase();
                database.postanyway((DataSet)acCloseMastDS, entry);
                return true;
            }
            catch { return false; }
        }
        /// <summary>
        /// Fills BillMast fields through MidBSHelper, then copies the date of the first BillMast
        /// row onto each VoMast row. BillMast must hold at least one row, or Rows[0] throws.
        /// </summary>
        private void setData(AcCloseMastDS acCloseMastDS, EntryEnum entry)
        {
            MidBSHelper midHelper = new MidBSHelper();
            midHelper.setDataToBillmast(acCloseMastDS.Tables[ClosingHelper.BillMastTable], entry);
           
            foreach(DataRow row in acCloseMastDS.Tables[ClosingHelper.VoMastTable].Rows)
            {
                // Deleted rows are skipped because writing to a row in Deleted state throws.
                if (row.RowState == DataRowState.Deleted)
                    continue;
                row[DataBaseDefn.VoMast_Fld.Dt] = acCloseMastDS.Tables[ClosingHelper.BillMastTable].Rows[0][DataBaseDefn.VoMast_Fld.Dt];
            }
        }

        /// <summary>
        /// Checks only the first BillMast row and the first BillExtra row, passing null as the
        /// second argument of commonValidateBillmast. Both tables need a row.
        /// </summary>
        public bool validate(AcCloseMastDS acCloseMastDS, ErrorData errorData, EntryEnum entry)
        {
            bool ret = true;


            DataRow billRow = acCloseMastDS.Tables[ClosingHelper.BillMastTable].Rows[0];
            string acTranDate= Utility.CleanDate(billRow[BillMastVar.Dt].ToString());
           
            Voucher vouMastObj = new Voucher();

            ret &= vouMastObj.commonValidateBillmast(billRow, null, acCloseMastDS.Tables[TableName.BillExtraTable].Rows[0], errorData, entry);
            return ret;
        }

        public void fillByID(AcCloseMastDS acCloseMastDS, string billmastId)
        {
            AcCloseMastDB acCloseMastDB = new AcCloseMastDB();
            acCloseMastDB.fillByID(acCloseMastDS, billmastId);
        }
        public System.Data.DataSet getSubNoValuelistByBillmastId(string billmastID)
        {
             AcCloseMastDB acCloseMastDB = new AcCloseMastDB();
           return acCloseMastDB.getSubNoValuelistByBillmastId(billmastID);
           
        }
        public System.Data.DataSet getNonTranAcmastList(string paraCondiString)
        {
            AcCloseMastDB acCloseMastDB = new AcCloseMastDB();
            return acCloseMastDB.getNonTranAcmastList(paraCondiString);
        }
    }
}
