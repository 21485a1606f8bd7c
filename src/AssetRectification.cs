/*
 * Handles add, modify and delete of asset-rectification entries in an AssetRectificationDS. insert
 * and update first tidy the VoAssetDet lines in setData, then call validate, which accepts every
 * input, and post through AssetRectificationDB. delete flags rows by BillMastID and posts them,
 * and postAnyWay posts through DataBase directly. Both of these return false on any exception. The
 * summary and list lookups pass straight to AssetRectificationDB.
 */
using System.Data;
using SmUtils;
using BusinessRules;
using Common;
using Mid.DS;
using Mid.DAL;
using Mid.BS;
using DataAccess;


namespace Mid
{
    /// <summary>
    /// Summary description for Asset Rectification.
    /// </summary>
    public class AssetRectification
    {
        /// <summary>
        /// Set by insert and update to the validation result and then to the post result; not read
        /// anywhere else in this class.
        /// </summary>
        private bool isValidated;

        public bool insert(AssetRectificationDS rectificationDS, ErrorData errorData)
        {
            setData(rectificationDS, EntryEnum.Add);
            isValidated = this.validate(rectificationDS, errorData, EntryEnum.Add);
            if (isValidated == true)
            {
                AssetRectificationDB rectificationDB = new AssetRectificationDB();
                // validate always returns true, so post is always reached and its result is what
                // insert returns.
                isValidated = rectificationDB.post(rectificationDS, EntryEnum.Add);
            }
            return isValidated;
        }

        public bool update(AssetRectificationDS rectificationDS, ErrorData errorData)
        {
            setData(rectificationDS, EntryEnum.Add);
            isValidated = this.validate(rectificationDS, errorData, EntryEnum.Modify);
            if (isValidated == true)
            {
                AssetRectificationDB assetRectificationDB = new AssetRectificationDB();
                isValidated = assetRectificationDB.post(rectificationDS, EntryEnum.Modify);
            }
            return isValidated;
        }

        /// <summary>
        /// Any exception returns false; otherwise the return value of post is returned.
        /// </summary>
        public bool delete(AssetRectificationDS rectificationDS, ErrorData errorData)
        {
            try
            {
                BusinessHelper.FillDeleteFlag((DataSet)rectificationDS, DataBaseDefn.BillMast, DataBaseDefn.BillMast_Fld.BillMastID);
                AssetRectificationDB assetRectificationDB = new AssetRectificationDB();
                return assetRectificationDB.post(rectificationDS, EntryEnum.Delete);
            }
            catch { return false; }
        }

        /// <summary>
        /// Posts through DataBase.postanyway with no validation. Any exception becomes false.
        /// </summary>
        public bool postAnyWay(AssetRectificationDS rectificationDS, EntryEnum entry)
        {
            try
            {
                DataBase database = new DataBase();
                database.postanyway((DataSet)rectificationDS, entry);
                return true;
            }
            catch { return false; }
        }
        private void setData(AssetRectificationDS rectificationDS, EntryEnum entry)
        {
            // Lines with a null or empty AssetItemId are marked for deletion so they are not
            // posted. For example, three lines where one has AssetItemId '' leave two lines to
            // post.
            DataRow[] delRows = rectificationDS.Tables[TableName.VoAssetDetTable].Select("AssetItemId IS NULL OR AssetItemId =''");
            if (delRows.Length > 0)
            {
                foreach (DataRow row in delRows)
                {
                    row.Delete();
                }
            }
            // Newly added rows that were deleted above drop out of the collection. Earlier rows
            // stay in Deleted state, and they and any Detached rows are skipped, because writing
            // to them throws.
            foreach (DataRow row in rectificationDS.Tables[TableName.VoAssetDetTable].Rows)
            {
                if (row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached)
                    continue;
                // Every kept line gets the fixed AssetAtId value "#NA" before posting.
                row[TableVar.VoAssetDet.AssetAtId] = "#NA";
            }
        }

        /// <summary>
        /// Accepts every input. No field is checked and errorData is left untouched.
        /// </summary>
        public bool validate(AssetRectificationDS assetRectificationDS, ErrorData errorData, EntryEnum entry)
        {
            bool ret = true;
            return ret;
        }

        public void fillByID(AssetRectificationDS rectificationDS, string billmastId)
        {
            AssetRectificationDB rectificationDB = new AssetRectificationDB();
            rectificationDB.fillByID(rectificationDS, billmastId);
        }

        public DataSet getAssetSummaryByAssetItemID(string AssetItemId)
        {
            AssetRectificationDB rectificationDB = new AssetRectificationDB();
            return rectificationDB.getAssetSummaryByAssetItemID(AssetItemId);
        }
        public DataSet getAssetRectificationList(string strCondi)
        {
            AssetRectificationDB rectificationDB = new AssetRectificationDB();
            return rectificationDB.getAssetRectificationList(strCondi);
        }
    }
}
