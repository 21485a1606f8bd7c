/*
 * Maintains bank branch records keyed by IFSC code through IFSCMastDB. Insert and update run
 * setData and then validate, and post only when validation passes. Delete flags the rows before
 * posting, and the lookup and list methods pass straight through to IFSCMastDB. importIFSCCodeList
 * builds branch rows from a source table and derives bank rows from the first four characters of
 * each code. It then posts both sets in one postBulk call. The isValidated field is overwritten by
 * every insert and update, so an instance keeps only the outcome of its latest call.
 */
using System;
using System.Data;
using SmUtils;
using Common;
using DataAccess;
using BusinessRules;
using Mid.DAL;
using Mid.DS;


namespace Mid
{
    /// IFSCMast table maintenance

    public class IFSCMast
    {
        /// Is it in validated status?
        private bool isValidated = false;

        #region Insert 

        /// Insert a record into IFSCMast table
        public bool insert(IFSCMastDS iFSCMastDS, ErrorData errorData)
        {
            // setData has an empty body, so the dataset reaches validate unchanged; a false result
            // from validate skips the database write entirely.
            setData(iFSCMastDS, EntryEnum.InsertAsNew);

            //Validate this record
            isValidated = validate(iFSCMastDS, errorData, EntryEnum.InsertAsNew);

            if (isValidated)
            {
                IFSCMastDB iFSCMastDB = new IFSCMastDB();
                // The return value is the post result, so false can come from validation or from
                // the post, and the return alone does not tell which.
                isValidated = iFSCMastDB.post(iFSCMastDS, EntryEnum.InsertAsNew);
            }
            return isValidated;
        }

        #endregion

        #region Update 

        /// Update a record in IFSCMast table
        public bool update(IFSCMastDS iFSCMastDS, ErrorData errorData)
        {
            // The entry value passed to setData has no effect because its body is empty;
            // validation and posting both use EntryEnum.Update.
            setData(iFSCMastDS, EntryEnum.InsertAsNew);

            //Validate this record
            isValidated = validate(iFSCMastDS, errorData, EntryEnum.Update);

            if (isValidated)
            {
                IFSCMastDB iFSCMastDB = new IFSCMastDB();
                isValidated = iFSCMastDB.post(iFSCMastDS, EntryEnum.Update);
            }
            return isValidated;
        }
        #endregion

        #region Delete 

        /// Delete a record from IFSCMast table
        public bool delete(IFSCMastDS iFSCMastDS, ErrorData errorData)
        {
            try
            {
                // The table name and key column passed here tell FillDeleteFlag which rows to
                // prepare before the post with EntryEnum.Delete. Any exception from flagging or
                // posting is turned into false, and errorData is never written by this method.
                BusinessHelper.FillDeleteFlag(iFSCMastDS, "IFSCMast", "IFSCMastId");
                IFSCMastDB iFSCMastDB = new IFSCMastDB();

                return iFSCMastDB.post(iFSCMastDS, EntryEnum.Delete);
            }
            catch
            {
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Posts through the generic DataBase.postanyway, with no setData, validate or IFSCMastDB
        /// step. True means only that no exception was thrown, and any exception becomes false.
        /// </summary>
        public bool postAnyWay(IFSCMastDS iFSCMastDS, EntryEnum entry)
        {
            try
            {
                DataBase dataBase = new DataBase();
                dataBase.postanyway(iFSCMastDS, entry);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void setData(IFSCMastDS iFSCMastDS, EntryEnum entry)
        {
        }

        /// Validate the record based on user entry
        private bool validate(IFSCMastDS iFSCMastDS, ErrorData errorData, EntryEnum entry)
        {
            // No checks are made, so insert and update always reach the post and errorData stays
            // empty.
            bool isValidated = true;
            return isValidated;
        }

        #region Fill ByID 

        /// Fill the IFSCMast Dataset based on IFSCMastId
        public void fillByID(IFSCMastDS iFSCMastDS, string ifscMastId)
        {
            IFSCMastDB iFSCMastDB = new IFSCMastDB();
            iFSCMastDB.fillByID(iFSCMastDS, ifscMastId);
        }

        #endregion 
    
        public DataSet getentityproperty(string ifscMastId)
        {
            IFSCMastDB iFSCMastDB = new IFSCMastDB();
            return iFSCMastDB.getentityproperty(ifscMastId);
        }
        /// This method is used to fill grid in IFSCMastList form

        public DataSet getIFSCMastList(string filterString)
        {
            //Get the IFSCMastList from the database
            IFSCMastDB iFSCMastDB = new IFSCMastDB();
            return iFSCMastDB.getIFSCMastList(filterString);
        }

        /// <summary>
        /// Source columns are read by position: 0 bank name, 1 IFSC code, 2 MICR, 3 branch, 4
        /// address, 5 contact, 6 city, 7 district, 8 state. The result is the postBulk result for
        /// branch and new bank rows together.
        /// </summary>
        public bool importIFSCCodeList(DataSet sourceds,string strLocID , string strPhId , string strUserID , string strUserName)
        {
            IFSCMastDB iFSCMastDB = new IFSCMastDB();
            bool blnPrepareDate = iFSCMastDB.isIFSCRecFound();
            IFSCMastDS ifscMastds = new IFSCMastDS();
            DataColumn col = new DataColumn();
            col.DataType = System.Type.GetType("System.String");
            col.ColumnName = "BankName";
            col.DefaultValue = string.Empty;
            // BankName is added only to this dataset instance. It carries source column 0 so the
            // bank rows can be built from the branch rows later.
            ifscMastds.Tables["IFSCMast"].Columns.Add(col);
            ifscMastds.Clear();
            BusinessHelper.SetPrimaryId(ifscMastds);
            DataRow drNew;
            MenuMast mMast = new MenuMast();
            // Menu id stamped on every branch row; the bank rows get the fixed value set further
            // down instead.
            string strMID = mMast.getMenuItemIdByFormIDEntityID("MidUI.IFSCMastDetail", "#IFSC");
            // DataTableCollection lookup by name ignores case when only one table matches, so
            // "IfSCMast" reaches the IFSCMast table.
            TableHelper.deleteRows(ifscMastds.Tables["IfSCMast"]);
            // The date is computed once, so every row of one import shares the same EDt.
            string strtranDate =Common.Utility.CleanDateTime( BusinessHelper.getEntryDt().ToString());
            foreach (DataRow drSource in sourceds.Tables[0].Rows)
            {
                // Source rows with a null or empty code in column 1 are skipped, since the code is
                // both the branch key and the source of the bank key.
                if (drSource[sourceds.Tables[0].Columns[1]] == System.DBNull.Value || drSource[sourceds.Tables[0].Columns[1]].ToString() == string.Empty )
                { continue; }

                drNew = ifscMastds.Tables["IFSCMast"].NewRow();
                drNew["IFSCMastId"] = drSource[sourceds.Tables[0].Columns[1]].ToString();
                // The bank key is the first four characters of the code: "ABCD0123456" gives
                // "ABCD". A code shorter than four characters makes Substring throw, and nothing
                // in this method catches it.
                drNew["IFSCBKMastId"] = drSource[sourceds.Tables[0].Columns[1]].ToString().Substring(0,4);
                drNew["MICRCODE"] = drSource[sourceds.Tables[0].Columns[2]].ToString();
                drNew["BranchName"] = drSource[sourceds.Tables[0].Columns[3]].ToString();
                drNew["BranchAdd"] = drSource[sourceds.Tables[0].Columns[4]].ToString();
                drNew["ContactNo"] = drSource[sourceds.Tables[0].Columns[5]].ToString();
                drNew["City"] = drSource[sourceds.Tables[0].Columns[6]].ToString();
                drNew["District"] = drSource[sourceds.Tables[0].Columns[7]].ToString();
                drNew["State"] = drSource[sourceds.Tables[0].Columns[8]].ToString();
                drNew["MID"] = strMID;
                drNew["LocId"] = strLocID;
                drNew["EDt"] =strtranDate;
                drNew["PhID"] = strPhId;
                drNew["OID"] =strUserID;
                drNew["UN"] = strUserName;
                drNew["TNo"] = BusinessHelper.getTranNumber();
                drNew["BankName"] = drSource[sourceds.Tables[0].Columns[0]].ToString();
                ifscMastds.Tables["IFSCMast"].Rows.Add(drNew);

            }
            ifscMastds.Tables["IFSCMast"].Columns["BankName"].ReadOnly = true;
            // Reduces the imported rows to one row per BankName and bank key pair. If one key
            // appears with two spellings of the name, the first is kept below.
            DataTable distinctDt = getDistinctRecords(ifscMastds.Tables["IfSCmast"], new string[] { "BankName", "IFSCBKMastID"});
            IFSCBKMastDS ifscBKMastds = new IFSCBKMastDS();
            ifscBKMastds.Clear();
            BusinessHelper.SetPrimaryId(ifscBKMastds);
            // Bank rows carry this fixed menu id rather than the one looked up for the branch
            // form.
            strMID = "#MT2";
            TableHelper.deleteRows(ifscBKMastds.Tables["IfSCBKMast"]);
            IFSCBKMastDB iFsCBKMastDB = new IFSCBKMastDB();
            // Existing bank names are read once before the loop, so the check covers the database
            // as it was at that moment plus the banks added during this loop.
            DataSet dsbkMast = iFsCBKMastDB.getIFSBankNames();
            foreach (DataRow drSource in distinctDt.Rows)
            {
                // A bank is added only when its key is not already among the existing bank names
                // or the banks added by this import, so no duplicate is created for a known bank.
                if (dsbkMast.Tables[0].Select("IFSCBKMastID ='" + drSource["IFSCBKMastID"] + "'").Length == 0
                    && ifscBKMastds.Tables["IFSCBKMast"].Select("IFSCBKMastID ='" + drSource["IFSCBKMastID"] + "'").Length == 0)
                {
                    drNew = ifscBKMastds.Tables["IFSCBKMast"].NewRow();
                    drNew["IFSCBKMastId"] = drSource["IFSCBKMastID"];
                    drNew["BKName"] = drSource["BankName"];
                    drNew["LocID"] = strLocID;
                    drNew["EDt"] = strtranDate;
                    drNew["PhID"] = strPhId;
                    drNew["MID"] = strMID;
                    drNew["OID"] = strUserID;
                    drNew["UN"] = strUserName;
                    drNew["TNo"] = BusinessHelper.getTranNumber();
                    ifscBKMastds.Tables["IFSCBKMast"].Rows.Add(drNew);
                }
            }
            // Branch and bank rows go to postBulk in one call, both as new entries.
            return iFSCMastDB.postBulk(ifscMastds, ifscBKMastds, EntryEnum.InsertAsNew);
         }

        /// <summary>
        /// DataView.ToTable(true, columns) returns a new table with only the listed columns and
        /// rows that are distinct on their combined values. For example, (X Bank, ABCD) twice plus
        /// (X Bnk, ABCD) gives two rows.
        /// </summary>
        private DataTable getDistinctRecords(DataTable dt, string[] Columns)
        {
            DataTable dtUniqRecords = new DataTable();
            dtUniqRecords = dt.DefaultView.ToTable(true, Columns);
            return dtUniqRecords;
        }

        /// <summary>
        /// getDistrict, getCity and getState pass straight through to IFSCMastDB with no filter.
        /// </summary>
        public DataSet getDistrict()
        {
            IFSCMastDB iFSCMastDB = new IFSCMastDB();
            return iFSCMastDB.getDistrict();
        }
        public DataSet getCity()
        {
            IFSCMastDB iFSCMastDB = new IFSCMastDB();
            return iFSCMastDB.getCity();
        }
        public DataSet getState()
        {
            IFSCMastDB iFSCMastDB = new IFSCMastDB();
            return iFSCMastDB.getState();
        }
}
}
