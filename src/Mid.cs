/*
 * Holds the business-layer logic for two kinds of records: bank reconciliation records, and
 * booking records stored as accounts. For each kind, insert and update first fill derived fields
 * in the typed dataset with setData, then collect errors into ErrorData with validate, and post to
 * the matching DAL class only when validate returns true. Delete skips both steps; it flags rows
 * for deletion and posts them, turning any exception into false. The remaining methods hand their
 * arguments straight to the DAL and return its data sets.
 */
using System;
using System.Data;
using SmUtils;
using BusinessRules;
using Common;
using DataAccess;
using Inventory;
using Share;
using Deposit;
using Loan;
using Asset;
namespace Mid
{
    /// <summary>
    /// Reconciliation master/detail logic that works on the BkReconcileM header row and the
    /// BkReconcileDet grid rows.
    /// </summary>
    public class BkReconcile
    {
        /// <summary>
        /// Keeps the outcome of the latest insert, update or delete on this instance; each of those
        /// calls overwrites it.
        /// </summary>
        private bool isValidated;
        /// <summary>
        /// Prepares, validates and posts the data, all in pageload mode; if validation logs an
        /// error, nothing is posted and false is returned.
        /// </summary>
        public bool insert(DS.BkReconcileDS bkRecondileDS, ErrorData errorData)
        {
            setData(bkRecondileDS, EntryEnum.pageload);
            isValidated = validate(bkRecondileDS, errorData, EntryEnum.pageload);
            if (isValidated)
            {
                DAL.BkReconcileDB bkReconcileIns = new DAL.BkReconcileDB();
                isValidated = bkReconcileIns.post(bkRecondileDS, EntryEnum.pageload);
            }

            return isValidated;
        }
        /// <summary>
        /// Prepares the data in pageload mode, but validates and posts it in pageEntry mode.
        /// </summary>
        public bool update(DS.BkReconcileDS bkReconcileDS, ErrorData errorData)
        {
            setData(bkReconcileDS, EntryEnum.pageload);
            isValidated = validate(bkReconcileDS, errorData, EntryEnum.pageEntry);
            if (isValidated)
            {
                DAL.BkReconcileDB bkReconcileDb = new DAL.BkReconcileDB();
                isValidated = bkReconcileDb.post(bkReconcileDS, EntryEnum.pageEntry);
            }

            return isValidated;
        }
        /// <summary>
        /// Runs no setData or validate; rows of BkReconcileM, keyed by BkReconcileMId, are flagged
        /// for deletion and posted, and any exception yields false.
        /// </summary>
        public bool delete(DS.BkReconcileDS bkReconcileDS, ErrorData errorData)
        {
            try
            {
                BusinessHelper.FillDeleteFlag(bkReconcileDS, "BkReconcileM", "BkReconcileMId");
                DAL.BkReconcileDB bkReconcileDb = new DAL.BkReconcileDB();
                isValidated = bkReconcileDb.post(bkReconcileDS, EntryEnum.delete);
                return isValidated;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Writes through the generic DataBase class with no preparation or validation, passing the
        /// caller's entry mode unchanged; any exception yields false.
        /// </summary>
        public bool postAnyWay(DS.BkReconcileDS bkReconcileDS, EntryEnum entry)
        {
            try
            {
                DataBase dataBase = new DataBase();
                dataBase.postanyway(bkReconcileDS, entry);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Needs at least one BkReconcileM row, otherwise Rows[0] throws. It takes noEntryType from
        /// a number configuration looked up by a fixed id and date, removes detail rows with no
        /// ReconcilDt or no Dt, and copies the header's SecID onto each detail row that is left.
        /// </summary>
        public void setData(DS.BkReconcileDS bkReconcileDS, EntryEnum entry)
        {
            DataRow bankRecRow = bkReconcileDS.Tables["BkReconcileM"].Rows[0];
            Account account = new Account();
            string NomastID = "#BRST";
            DateTime dt = DateTime.Parse("01/01/2075");
            Nomast nomast = new Nomast();
            Common.Model.Number number = nomast.getNoConfig(NomastID, dt);

            bankRecRow["noEntryType"] = number.noEntryType;

                // The filter is a DataTable.Select expression, so only the rows matching it are
                // removed; rows that do have dates are kept.
                DataRow[] removerows = bkReconcileDS.Tables["BkReconcileDet"].Select("ReconcilDt IS NULL ");
                if (removerows.Length > 0)
                {
                    TableHelper.deleteRows(removerows);
                }
                removerows = bkReconcileDS.Tables["BkReconcileDet"].Select(" Dt IS NULL ");
                if (removerows.Length > 0)
                {
                    TableHelper.deleteRows(removerows);
                }
            foreach (DataRow bkDetRow in bkReconcileDS.Tables["BkReconcileDet"].Rows)
            {
                // Reading a field of a Deleted row throws, and a Detached row is no longer part of
                // the table, so rows removed above are skipped here.
                if (bkDetRow.RowState == DataRowState.Deleted || bkDetRow.RowState == DataRowState.Detached)
                {
                    continue;
                }
                bkDetRow["SecId"] = bankRecRow["SecID"];
            }
        }

        /// <summary>
        /// Checks only that at least one grid row has a ReconcilDt. Because setData has already
        /// removed rows where it is null, this fails when the grid ends up empty. The entry
        /// argument is not used.
        /// </summary>
        public bool validate(DS.BkReconcileDS bkReconcileDS, ErrorData errorData, EntryEnum entry)
        {
            bool isvalid = true;
            DataRow[] glDr = bkReconcileDS.Tables["BkReconcileDet"].Select("ReconcilDt IS NOT NULL ");

            if (glDr.Length == 0)
            {
                isvalid = isvalid & (BusinessHelper.logerror(string.Empty, "No Recondilation Data Found in Grid", errorData));
            }

            return isvalid;
        }

        /// <summary>
        /// The account id and date strings are passed to the DAL unchanged.
        /// </summary>
        public DataSet getPendingBankReconsilationList(string strAcmastid, string strTdt)
        {
            DAL.BkReconcileDB bkReconcileDb = new DAL.BkReconcileDB();
            return bkReconcileDb.getPendingBankReconsilationList(strAcmastid, strTdt);
        }

        public void fillByID(DS.BkReconcileDS bkReconsilDS, string strBkReconcilMID)
        {
            DAL.BkReconcileDB bkReconcileDb = new DAL.BkReconcileDB();
            bkReconcileDb.fillByID(bkReconsilDS, strBkReconcilMID);
        }
        /// <summary>
        /// Both overloads forward their filter arguments to the DAL overload of the same name as
        /// they are.
        /// </summary>
        public DataSet getBkRecondilationList(string strCondi)
        {
            DAL.BkReconcileDB bkReconcileDb = new DAL.BkReconcileDB();
            return bkReconcileDb.getBkRecondilationList(strCondi);
        }
        public DataSet getBkRecondilationList(string strAcMastId,string strFromDt,string strToDt,string strLocId)
        {
            DAL.BkReconcileDB bkReconcileDb = new DAL.BkReconcileDB();
            return bkReconcileDb.getBkRecondilationList(strAcMastId, strFromDt, strToDt, strLocId);
        }
        public DataSet getBkReconcileSavedList(string bkReconcileMId)
        {
            DAL.BkReconcileDB bkReconcileDb = new DAL.BkReconcileDB();
            return bkReconcileDb.getBkReconcileSavedList(bkReconcileMId);
        }
        public DataSet getBankReconsilationedList(string filterCondiString)
        {
            DAL.BkReconcileDB bkReconcileDb = new DAL.BkReconcileDB();
            return bkReconcileDb.getBankReconsilationedList(filterCondiString);
        }
    }
    /// <summary>
    /// Booking logic where each booking is an AcMast account row, with a matching AcExtra row
    /// holding licence and payment fields.
    /// </summary>
    public class BookMast
    {
        private bool isValidated;

        
        /// <summary>
        /// Prepares, validates and posts the data in pageload mode, posting only when every check
        /// passes.
        /// </summary>
        public bool insert(DS.BookMastDS bookMastDS, ErrorData errorData)
        {
            setData(bookMastDS, EntryEnum.pageload);
            isValidated = validate(bookMastDS, errorData, EntryEnum.pageload);

            if (isValidated)
            {
                DAL.BookMastDB bookMastDb = new DAL.BookMastDB();
                isValidated = bookMastDb.post(bookMastDS, EntryEnum.pageload);
            }
            return isValidated;
        }

        /// <summary>
        /// Because setData runs in pageload mode here, the numbering branch also runs on update;
        /// validate runs in pageEntry mode, so its location check is skipped.
        /// </summary>
        public bool update(DS.BookMastDS bookMastDS, ErrorData errorData)
        {
            setData(bookMastDS, EntryEnum.pageload);
            isValidated = validate(bookMastDS, errorData, EntryEnum.pageEntry);

            if (isValidated)
            {
                DAL.BookMastDB bookMastDb = new DAL.BookMastDB();
                isValidated = bookMastDb.post(bookMastDS, EntryEnum.pageEntry);
            }
            return isValidated;
        }

        /// <summary>
        /// Flags AcMast rows, keyed by AcMastId, for deletion without validating them; an exception
        /// yields false.
        /// </summary>
        public bool delete(DS.BookMastDS bookMastDS, ErrorData errorData)
        {
            try
            {
                BusinessHelper.FillDeleteFlag(bookMastDS, "AcMast", "AcMastId");
                DAL.BookMastDB bookMastDb = new DAL.BookMastDB();
                return bookMastDb.post(bookMastDS, EntryEnum.delete);
            }
            catch
            {
                return false;
            }


        }

        public bool postAnyWay(DS.BookMastDS bookMastDS, EntryEnum entry)
        {
            try
            {
                DataBase dataBase = new DataBase();
                dataBase.postanyway(bookMastDS, entry);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Always sets Type to 3. In pageload mode it also resolves NomastId from parent, location
        /// and section, and noEntryType from the number configuration in force on AcOpenDt.
        /// DateTime.Parse throws on an empty or invalid AcOpenDt, and this happens before validate
        /// runs.
        /// </summary>
        private void setData(DS.BookMastDS bookMastDS, EntryEnum entry)
        {
            Account account = new Account();
            DataRow acRow = bookMastDS.Tables["AcMast"].Rows[0];
            acRow["Type"] = 3;
            if (entry == EntryEnum.pageload)
            {
                string nomId = account.getNomastid(acRow["AcParentId"].ToString(), acRow["LocId"].ToString(), acRow["SecId"].ToString());
                acRow["NomastId"] = nomId;
                DateTime dt = DateTime.Parse(acRow["AcOpenDt"].ToString());
                Nomast nomast = new Nomast();
                Common.Model.Number number = nomast.getNoConfig(nomId, dt);
                acRow["noEntryType"] = number.noEntryType;
            }
            // In every mode, the account's classification fields are copied from the parent
            // account's properties.
            Common.Model.Account acProperties = account.getAcProperties(acRow["AcParentId"].ToString());
            acRow["AcActId"] = acProperties.acactid;
            acRow["AcSuperId"] = acProperties.acsuperid;
            acRow["BalSheet"] = acProperties.balsheet;
            acRow["HasSubAc"] = acProperties.hassubac;
            acRow["LinkSub"] = acProperties.linksub;
            acRow["Inveffect"] = acProperties.inveffect;
        }

        /// <summary>
        /// Each check combines its result with the non-short-circuit &amp;, so logerror is reached
        /// for every failing check and all errors are collected, not just the first.
        /// </summary>
        private bool validate(DS.BookMastDS bookMastDS, ErrorData errorData, EntryEnum entry)
        {
            bool bnValid = true;
            // DataTableCollection lookup falls back to a case-insensitive match, so "Acmast" finds
            // the AcMast table used in setData.
            DataRow acRow = bookMastDS.Tables["Acmast"].Rows[0];
            if (acRow["AcOpenDt"].ToString() == string.Empty || acRow["AcOpenDt"].ToString() == null)
            {
                bnValid = bnValid & (BusinessHelper.logerror("#CMSAC1", errorData));
            }

            // When NoEntryType is "1", the number must be entered by hand: Vcno may not be null,
            // DBNull, empty or "0".
            if (acRow["NoEntryType"].ToString() == "1" )
            {
                if (acRow["Vcno"] == null || acRow["Vcno"] == DBNull.Value || acRow["Vcno"].ToString() == string.Empty || acRow["Vcno"].ToString()=="0")
                {
                    bnValid = bnValid & (BusinessHelper.logerror("#CMSUBACCOUNTNOBLANK", errorData));
                }

            }
            // In the same mode, if looking up this Account name under the same parent returns
            // another account's id, the name is already taken and #CMAC2 is logged.
            if (acRow["NoEntryType"].ToString() == "1" )
            {
                SubAccount objSubAc = new SubAccount();
                string strAcmastId = objSubAc.getByAccount(acRow["Account"].ToString(), acRow["acparentid"].ToString());
                if (strAcmastId != null && strAcmastId!=string.Empty)
                {
                    if (strAcmastId != acRow["AcmastId"].ToString())
                    {
                       bnValid = bnValid & (BusinessHelper.logerror("#CMAC2", errorData));

                    }
                }
            }
            // Applies only in pageload mode: if isFromCenter is "1" while LocId still equals PhId,
            // the location was not changed.
            if (entry == EntryEnum.pageload)
            {
                if (acRow["isFromCenter"].ToString() == "1")
                {
                    if (acRow["LocId"].Equals(acRow["PhId"]))
                    {
                        bnValid = bnValid & (BusinessHelper.logerror(string.Empty, "Get from Other Center is Selected,But Location not changed,Verify", errorData));
                    }
                }
            }
            // Needs an AcExtra row. Each value is embedded as a quoted SQL literal with single
            // quotes doubled, so O'Neil becomes O''Neil. A null cleaned date becomes an empty
            // string.
            DataRow rowExtra = bookMastDS.Tables["AcExtra"].Rows[0];
            string cleanedDate = Utility.CleanDate(rowExtra["LicExpDt"].ToString());
            string filterCondi = " AcMast.AcParentID='" + acRow["AcParentId"].ToString().Replace("'", "''") + "' and AcExtra.LicExpDt='" + (cleanedDate ?? string.Empty).Replace("'", "''") + "' and IgnorePay='" + rowExtra["IgnorePay"].ToString().Replace("'", "''") + "'";
            DAL.BookMastDB objDataBookMast = new DAL.BookMastDB();
            string acmstId = objDataBookMast.getAcMastIdByCondi(filterCondi);
            // Finding an id is an error only when it belongs to a different account; updating the
            // same booking matches itself and passes.
            if (!string.IsNullOrEmpty(acmstId))
            {
                if (acmstId != rowExtra["AcMastId"].ToString())
                {
                   bnValid= bnValid & (BusinessHelper.logerror(string.Empty, "Booking Alreday done on this Date and Shift !!!", errorData));
                }
            }
            return bnValid;
        }

        public void fillByID(DS.BookMastDS bookMastDS, string acMastId)
        {
            DAL.BookMastDB bookMastDb = new DAL.BookMastDB();
            bookMastDb.fillByID(bookMastDS, acMastId);
        }
        public DataSet getentityproperty(string acMastId)
        {
            DAL.BookMastDB bookMastDb = new DAL.BookMastDB();
            return bookMastDb.getEntityProperty(acMastId);
        }
        public DataSet getBookMastListByCondi(string strCondi)
        {
            DAL.BookMastDB bookMastDb = new DAL.BookMastDB();
            return bookMastDb.getBookMastListByCondi(strCondi);
        }
        public DataSet getBookingDateList(string strCondi)
        {
            DAL.BookMastDB bookMastDb = new DAL.BookMastDB();
            return bookMastDb.getBookingDateList(strCondi);
        }

        /// <summary>
        /// All four condition strings go to the DAL as they are; this layer does not build or check
        /// them.
        /// </summary>
        public DataSet getBookMastBalance(string condiString, string balCondiString, string dtCondiString,string orderString)
        {
            DAL.BookMastDB bookMastDb = new DAL.BookMastDB();
            return bookMastDb.getBookMastBalance(condiString, balCondiString, dtCondiString, orderString);
        }
    }
}
