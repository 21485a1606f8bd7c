using System;

namespace Common
{
    /// What a login fills in: the company, the location, the user and the settings in force.
    /// The host fills these objects; nothing here reads them from a file.
    public static class Settings
    {
        public static CompanyInfo companyInfo = new CompanyInfo();
        public static LocationInfo locationInfo = new LocationInfo();
        public static UserInfo userInfo = new UserInfo();
        public static GeneralSetting generalSetting = new GeneralSetting();
        public static SoftwareInfo softwareInfo = new SoftwareInfo();

        /// Table hint appended after a table name in a SELECT.
        public static string dbNoLockString = " WITH (NOLOCK) ";

        /// Schema prefix of the database's scalar functions.
        public static string dbFuncPfix = "dbo.";
    }

    public class CompanyInfo
    {
        public string ActivePHID;
        public string aiscustomerID;
        public int mastSecurity;
        public bool isCoreBank;
        public bool isCloudHost;
    }

    public class LocationInfo
    {
        public string locationID;
        public string SecID;
        public string brPfix;
        public string statecode;
        public string yearStartDt;
        public string yearEndDt;
        public string bookBeginDT;
        public int isOnline;
        public int isCore;
    }

    public class UserInfo
    {
        public string userId;
        public string userName;
        public DateTime today = DateTime.Today;
    }

    public class GeneralSetting
    {
        public string lang;
        public string CashId;
        public string tranRestrictDate;
        public bool isTDSEnabled;
        public bool isServiceTaxEnabled;
        public bool isGSTInputEnabled;
    }

    public class SoftwareInfo
    {
        public int IsPDataInSameDB = 1;
    }
}
