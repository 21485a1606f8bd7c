/*
 * Runs one-off maintenance updates through GeneralMaintenanceDB. They reset day dates and the last
 * log date, clear users' LastLogSystem, set the location section online, set a configmast row's
 * values to 0 and delete a transaction. The bool methods build a SQL string and return what post
 * returns. makeMasterAddAfterSaveNo discards that result, and deleteTran hands its arguments to
 * GeneralMaintenanceDB.deleteTran. Caller-supplied text passes through escapeSql, and the row key
 * is read from Settings.companyInfo.ActivePHID at call time.
 */
using System;
using Common;
using Mid.DAL;


using DataAccess;


namespace Mid
{
    public class GeneralMaintenance
    {
        /// <summary>
        /// Method to reset day end date in LocSec:DayEndDt of the active location section
        /// to the specified new date.
        /// Return the completion status.
        /// </summary>
        /// <param name="newDayEndDate"></param>
        /// <returns></returns>

        public bool resetDayEndDate(string newDayEndDate, ErrorData errorData)
        {
            CompanyDB companyDB = new CompanyDB();
            bool successfull = true;
            // A date such as a'b is sent as 'a''b'. A null date concatenates as an empty string,
            // giving DayEndDt =''.
            string sql = "UPDATE locsec SET DayEndDt ='" + escapeSql(newDayEndDate) + "' WHERE LocSecId ='" + Settings.companyInfo.ActivePHID + "'";
            GeneralMaintenanceDB genDB = new GeneralMaintenanceDB();
            successfull = genDB.post(sql);
            return successfull;
        }

        /// <summary>
        /// Same update as resetDayEndDate, applied to DayBeginDt on the same locsec row.
        /// </summary>
        public bool resetDayBeginDate(string newDayBeginDate, ErrorData errorData)
        {
            CompanyDB companyDB = new CompanyDB();

            bool successfull = true;
            string sql = "UPDATE locsec SET DayBeginDt ='" + escapeSql(newDayBeginDate) + "' WHERE LocSecId ='" + Settings.companyInfo.ActivePHID + "'";
            GeneralMaintenanceDB genDB = new GeneralMaintenanceDB();
            successfull = genDB.post(sql);
            return successfull;
        }

        public bool resetLastLogDate(string newLastLogDate, ErrorData errorData)
        {
            CompanyDB companyDB = new CompanyDB();

            bool successfull = true;
            // This one targets the Company table and matches its ActivePHID column, not LocSecId.
            string sql = "UPDATE Company SET LastLogDt ='" + escapeSql(newLastLogDate) + "' WHERE ActivePHID ='" + Settings.companyInfo.ActivePHID + "'";
            GeneralMaintenanceDB genDB = new GeneralMaintenanceDB();
            successfull = genDB.post(sql);
            return successfull;
        }

        public bool resetLastLogSystem(string strUserName)
        {
            // With a null or empty user name the filter stays 1=1, so LastLogSystem is cleared on
            // every AppUser row.
            string strFilter = "1=1";
            if (!String.IsNullOrEmpty(strUserName))
            {
                // For example, "ab'c" gives AppUserName='ab''c', so only that user's row is
                // matched.
                strFilter = " AppUserName='" + escapeSql(strUserName) + "' ";
            }
            CompanyDB companyDB = new CompanyDB();
            bool successfull = true;
            string sql = "UPDATE AppUser SET LastLogSystem=''" + " WHERE " + strFilter;
            GeneralMaintenanceDB genDB = new GeneralMaintenanceDB();
            successfull = genDB.post(sql);
            return successfull;

        }


        /// <summary>
        /// Method to make the active location section online
        /// by setting IsOnline as 1                         
        /// </summary>
        /// <param></param>
        /// <returns></returns>
        public bool makeOnline(ErrorData errorData)
        {
            CompanyDB companyDB = new CompanyDB();
            string sql = "UPDATE LocSec SET IsOnline = 1 WHERE LocSecId ='" + Settings.companyInfo.ActivePHID + "'";
            GeneralMaintenanceDB genDB = new GeneralMaintenanceDB();
            return genDB.post(sql);
        }

        /// <summary>
        /// Method to update configmast anyvalue to 0
        /// and also update numvalue to 0
        /// to set the master add after save as disabled        
        /// </summary>
        public void makeMasterAddAfterSaveNo()
        {
            string sql = "update configmast set anyvalue = 0," +
                         "numvalue = 0 where configmastid ='#CM375'";
            GeneralMaintenanceDB genDB = new GeneralMaintenanceDB();
            // The bool from post is discarded, so callers cannot tell whether the update
            // succeeded.
            genDB.post(sql);

        }

        public void deleteTran(string vctypesubid,string locID, string billmastid,int opdelType)
        {
 	        GeneralMaintenanceDB genDB = new GeneralMaintenanceDB();
            genDB.deleteTran(vctypesubid, locID, billmastid, opdelType);  
        }

        private static string escapeSql(string value)
        {
            // Doubles every single quote so the value stays inside a quoted SQL literal, turning
            // a'b into a''b. Null is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }
    }
   
}
