using System;
using System.Data;
using System.Data.Common;

using Common;
using BusinessRules;
using Mid;
using Mid.DS;

// The host's part: register the database provider (here the SQL Server stand-in on PostgreSQL),
// fill Common.Settings as a login would, then run a job: keep a bank's IFSC code and one of its
// branches, and list what was written.
DbProviderFactories.RegisterFactory(DataAccess.DataBase.ProviderName, SqlServerStandIn.SqlServerStandInFactory.Instance);
Settings.locationInfo.locationID = "L01";
Settings.locationInfo.yearStartDt = "2024-04-01";
Settings.companyInfo.ActivePHID = "PH01";
Settings.userInfo.userId = "U01";
Settings.userInfo.userName = "admin";

string bankID = "EX" + DateTime.Now.ToString("mmss");
IFSCBKMastDS bankDS = new IFSCBKMastDS();
DataRow bank = bankDS.Tables["IFSCBKMast"].NewRow();
bank["IFSCBKMastID"] = bankID;
bank["BKName"] = "Example Co-operative Bank";
stamp(bank);
bankDS.Tables["IFSCBKMast"].Rows.Add(bank);
ErrorData errorData = new ErrorData();
Console.WriteLine("Bank saved: " + new IFSCBKMast().insert(bankDS, errorData));

IFSCMastDS branchDS = new IFSCMastDS();
DataRow branch = branchDS.Tables["IFSCMast"].NewRow();
stamp(branch);
branch["IFSCMastID"] = bankID + DateTime.Now.ToString("HHmmssf");
branch["IFSCBKMastId"] = bankID;
branch["MICRCode"] = DateTime.Now.ToString("HHmmssfff");
branch["BranchName"] = "Main Branch";
branch["City"] = "Thrissur";
branchDS.Tables["IFSCMast"].Rows.Add(branch);
Console.WriteLine("Branch saved: " + new IFSCMast().insert(branchDS, errorData));

foreach (DataRow row in new IFSCMast().getIFSCMastList("IFSCMast.IFSCBKMastID = '" + bankID + "'").Tables[0].Rows)
    Console.WriteLine(row["IFSCMastID"] + "  " + row["BKName"] + "  " + row["BranchName"] + ", " + row["City"] + "  MICR " + row["MICRCode"]);

static void stamp(DataRow row)
{
    row["LocID"] = Settings.locationInfo.locationID;
    row["PhID"] = Settings.companyInfo.ActivePHID;
    row["MID"] = "#MT2";
    row["UN"] = Settings.userInfo.userName;
    row["EDt"] = DateTime.Now;
    row["TNo"] = BusinessHelper.getTranNumber();
}
