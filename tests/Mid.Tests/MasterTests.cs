using System;
using System.Data;

using Common;
using BusinessRules;
using Mid.DS;
using Xunit;

namespace Mid.Tests
{
    /// The master jobs of the database issue: location entities, IFSC codes, bank IFSC codes and
    /// PDA licences, through their public classes as the user interface calls them.
    [Collection("Database")]
    public class MasterTests
    {
        private readonly TestDatabase db;

        public MasterTests(TestDatabase db)
        {
            this.db = db;
        }

        private static void stamp(DataRow row)
        {
            row["LocID"] = TestDatabase.LocID;
            row["PhID"] = "PH01";
            row["EDt"] = DateTime.Now;
            if (row.Table.Columns.Contains("MID")) row["MID"] = "M1";
            if (row.Table.Columns.Contains("UN")) row["UN"] = "tester";
            row["TNo"] = BusinessHelper.getTranNumber();
        }

        private static DataRow newBank(IFSCBKMastDS ds, string id, string name)
        {
            DataRow row = ds.Tables["IFSCBKMast"].NewRow();
            row["IFSCBKMastID"] = id;
            row["BKName"] = name;
            stamp(row);
            ds.Tables["IFSCBKMast"].Rows.Add(row);
            return row;
        }

        private static IFSCMastDS newBranch(string id, string micr, string city)
        {
            IFSCMastDS ds = new IFSCMastDS();
            DataRow row = ds.Tables["IFSCMast"].NewRow();
            row["IFSCMastID"] = id;
            row["IFSCBKMastId"] = id.Substring(0, 4);
            row["MICRCode"] = micr;
            row["BranchName"] = "Branch " + city;
            row["City"] = city;
            row["District"] = city + " District";
            row["State"] = "Kerala";
            stamp(row);
            ds.Tables["IFSCMast"].Rows.Add(row);
            return ds;
        }

        [Fact]
        public void BankAndBranchCodesAreKeptAndListed()
        {
            IFSCBKMast bank = new IFSCBKMast();
            IFSCBKMastDS bankDS = new IFSCBKMastDS();
            newBank(bankDS, "ABCD", "Alpha Bank");
            newBank(bankDS, "WXYZ", "Omega Bank");
            Assert.True(bank.insert(bankDS, new ErrorData()));
            Assert.Equal("Omega Bank", bank.getBkName("WXYZ"));

            IFSCMast ifsc = new IFSCMast();
            Assert.True(ifsc.insert(newBranch("ABCD0000001", "682001001", "Kochi"), new ErrorData()));
            Assert.True(ifsc.insert(newBranch("WXYZ0000002", "695001002", "Trivandrum"), new ErrorData()));

            // A second branch with a MICR code already in use is refused and not written.
            Assert.Throws<Exception>(() => { ifsc.insert(newBranch("ABCD0000003", "682001001", "Aluva"), new ErrorData()); });
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM IFSCMast WHERE IFSCMastID = 'ABCD0000003'"));

            DataSet list = ifsc.getIFSCMastList("IFSCMast.R = 0");
            Assert.Equal(2, list.Tables[0].Rows.Count);
            Assert.Equal("Omega Bank", list.Tables[0].Select("IFSCMastID = 'WXYZ0000002'")[0]["BKName"]);

            // Change a branch, then delete the other one.
            IFSCMastDS ds = new IFSCMastDS();
            ifsc.fillByID(ds, "ABCD0000001");
            ds.Tables["IFSCMast"].Rows[0]["City"] = "Ernakulam";
            Assert.True(ifsc.update(ds, new ErrorData()));
            Assert.Equal("Ernakulam", ifsc.getentityproperty("ABCD0000001").Tables[0].Rows[0]["City"]);

            ds = new IFSCMastDS();
            ifsc.fillByID(ds, "WXYZ0000002");
            Assert.True(ifsc.delete(ds, new ErrorData()));
            list = ifsc.getIFSCMastList("IFSCMast.R = 0");
            Assert.Single(list.Tables[0].Rows);
            Assert.Equal(2, ifsc.getCity().Tables[0].Rows.Count);
        }
    }
}
