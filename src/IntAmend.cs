/*
 * Maintains interest amendments, an IntAmend header row with IntTran detail rows, through
 * IntAmendDB. Insert and update first run setData, which deletes incomplete detail rows, and then
 * validate. Validate needs a reference date and at least one detail row that is still current. The
 * list methods join a fixed AmendTypeId filter to the caller's condition before querying, and the
 * remaining methods pass straight through. isValidated keeps the outcome of the latest insert or
 * update.
 */
using System;
using System.Data;
using Common;
using DataAccess;
using BusinessRules;
using SmUtils;
using Deposit;
using Share;
using Inventory;
using Loan;
using Mid.DAL;
using Mid.DS;

namespace Mid
{
    /// IntAmend table maintenance

    public class IntAmend
    {
        /// Is it in validated status?
        private bool isValidated = false;

        #region Insert 

        /// Insert a record into IntAmend table
        public bool insert(IntAmendDS intAmendDS, ErrorData errorData)
        {
            // setData must run before validate, because validate counts only the IntTran rows that
            // setData leaves undeleted.
            setData(intAmendDS, EntryEnum.InsertAsNew);

            //Validate this record
            isValidated = validate(intAmendDS, errorData, EntryEnum.InsertAsNew);

            if (isValidated)
            {
                IntAmendDB intAmendDB = new IntAmendDB();
                isValidated = intAmendDB.post(intAmendDS, EntryEnum.InsertAsNew);
            }
            return isValidated;
        }

        #endregion

        #region Update 

        /// Update a record in IntAmend table
        public bool update(IntAmendDS intAmendDS, ErrorData errorData)
        {
            setData(intAmendDS, EntryEnum.InsertAsNew);

            //Validate this record
            isValidated = validate(intAmendDS, errorData, EntryEnum.Update);

            if (isValidated)
            {
                IntAmendDB intAmendDB = new IntAmendDB();
                isValidated = intAmendDB.post(intAmendDS, EntryEnum.Update);
            }
            return isValidated;
        }
        #endregion

        #region Delete 

        /// Delete a record from IntAmend table
        public bool delete(IntAmendDS intAmendDS, ErrorData errorData)
        {
            try
            {
                // The IntAmend table and its IntAmendId key tell FillDeleteFlag which rows to
                // prepare. Any exception is returned as false, and errorData is not written.
                BusinessHelper.FillDeleteFlag(intAmendDS, "IntAmend", "IntAmendId");
                IntAmendDB intAmendDB = new IntAmendDB();

                return intAmendDB.post(intAmendDS, EntryEnum.Delete);
            }
            catch
            {
                return false;
            }
        }

        #endregion
        /// <summary>
        /// Posts through the generic DataBase.postanyway without setData or validate. True means no
        /// exception was thrown.
        /// </summary>
        public bool postAnyWay(IntAmendDS intAmendDS, EntryEnum entry)
        {
            try
            {
                DataBase dataBase = new DataBase();
                dataBase.postanyway(intAmendDS, entry);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Only row 0 of IntAmend is read, so at least one header row must exist or Rows[0] throws.
        /// The amendment type decides which IntTran rows count as incomplete and are deleted.
        /// </summary>
        private void setData(IntAmendDS intAmendDS, EntryEnum entry)
        {
            DataRow[] foundRow = null;
            if (intAmendDS.Tables["IntAmend"].Rows[0]["AmendTypeId"].ToString() == "#RBICLR")
            {
                // For '#RBICLR', detail rows with no ElementId or a zero IntRate are incomplete.
                // DataTable.Select with only a filter searches current rows, so rows already
                // deleted are not matched again.
                foundRow = intAmendDS.Tables["IntTran"].Select("ElementId IS NULL OR ElementId = '' OR IntRate =0");
                foreach (DataRow dr in intAmendDS.Tables["IntTran"].Rows)
                {
                    // Writing to a row in Deleted state throws DeletedRowInaccessibleException, so
                    // such rows are passed over.
                    if (dr.RowState == DataRowState.Deleted)
                        continue;
                    // Every remaining '#RBICLR' row has both account columns cleared to null.
                    dr["AcParentId"] = System.DBNull.Value;
                    dr["AcmastId"] = System.DBNull.Value;
                }
            }
            else
            {
                // For every other amendment type, a detail row counts as incomplete when it has no
                // account.
                foundRow = intAmendDS.Tables["IntTran"].Select("AcmastId IS NULL OR AcMastId = ''");
            }
            if (foundRow.Length > 0)
                TableHelper.deleteRows(foundRow);

        }
        /// Validate the record based on user entry
        private bool validate(IntAmendDS intAmendDS, ErrorData errorData, EntryEnum entry)
        {
            bool isValidated = true;

            // DBNull.ToString() returns an empty string, so a null Dt is reported as missing in
            // the same way as a blank one.
            DataRow dr = intAmendDS.Tables["IntAmend"].Rows[0];
            if (dr["Dt"].ToString() == string.Empty)
                isValidated &= BusinessHelper.logerror(string.Empty, "Enter Reference Date", errorData);
            // Rows marked deleted by setData do not count.
            if (intAmendDS.Tables["IntTran"].Select(null, null, DataViewRowState.CurrentRows).Length == 0)
                isValidated &= BusinessHelper.logerror(string.Empty, "Interest Amendment not found,Verify", errorData);

            return isValidated;
        }

        #region Fill ByID 

        /// Fill the IntAmend Dataset based on IntAmendId
        public void fillByID(IntAmendDS intAmendDS, string intAmendId)
        {
            IntAmendDB intAmendDB = new IntAmendDB();
            intAmendDB.fillByID(intAmendDS, intAmendId);
        }

        #endregion
        public DataSet getSubNoValuelistByIntAmendId(string intAmendID)
        {
            IntAmendDB intAmendDB = new IntAmendDB();
            return intAmendDB.getSubNoValuelistByIntAmendId(intAmendID);
        }
        /// <summary>
        /// The type filter is joined with AND, so the caller must pass a complete condition. For
        /// example, "IntAmend.Dt &gt; '...'" becomes "IntAmend.Dt &gt; '...' AND
        /// IntAmend.AmendTypeId = '#LNINT'". The same holds for the three sibling list methods.
        /// </summary>
        public DataSet getLoanIntAmendMentList(string condiString)
        {
            condiString += " AND IntAmend.AmendTypeId = '#LNINT'";
            IntAmendDB intAmendDB = new IntAmendDB();
            return intAmendDB.getIntAmendList(condiString);
        }
        public DataSet getDepositIntAmendMentList(string condiString)
        {
            condiString += " AND IntAmend.AmendTypeId = '#DPINT'";
            IntAmendDB intAmendDB = new IntAmendDB();
            return intAmendDB.getIntAmendList(condiString);
        }
        public DataSet getRBICRRLRRRatioAmendMentList(string condiString)
        {
            condiString += " AND IntAmend.AmendTypeId ='#RBICLR'";
            IntAmendDB intAmendDB = new IntAmendDB();
            return intAmendDB.getIntAmendList(condiString);
        }

        public DataSet getDepositInstallmentAmendMentList(string condiString)
        {
            condiString += " AND IntAmend.AmendTypeId = '#DPINSTL'";
            IntAmendDB intAmendDB = new IntAmendDB();
            return intAmendDB.getIntAmendList(condiString);
        }

        public DataSet getentityproperty(string intAmendID)
        {
            IntAmendDB intAmendDB = new IntAmendDB();
            return intAmendDB.getentityproperty(intAmendID);
        }
        public DataSet getIntAmendStatus(string acmastID)
        {
            IntAmendDB intAmendDB = new IntAmendDB();
            return intAmendDB.getIntAmendStatus(acmastID);
        }
        /// <summary>
        /// A null or empty elementID leaves the filter null. Otherwise single quotes are doubled so
        /// the id stays inside its quoted literal.
        /// </summary>
        public DataSet getCRRSLRPercentage(string elementID)
        {
            string filterString = null;
            if(elementID!=null && elementID!=string.Empty)
            filterString = "IntTran.ElementID ='" + elementID.Replace("'", "''") + "'";
            IntAmendDB intAmendDB = new IntAmendDB();
            return intAmendDB.getCRRSLRPercentage(filterString);
        }
    }
}
