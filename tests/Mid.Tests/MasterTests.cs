/*
 * Tests the master-data business classes against a shared test database. Each test builds typed
 * DataSets in memory and passes them to insert, update or delete with a fresh ErrorData. It then
 * checks the outcome two ways: through the classes' own list and lookup methods, and through raw
 * SQL via the fixture's Scalar. Rows a test depends on but does not create through a class (slabs,
 * accounts, menu items, a known bank) are seeded first with Execute. Because the class is in the
 * "Database" xUnit collection, its tests do not run in parallel with other tests in that
 * collection.
 */
using System;
using System.Data;
using System.Linq;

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
        /// <summary>
        /// Supplied by xUnit through the constructor and shared by the whole "Database" collection,
        /// so rows written by one test stay visible to the others.
        /// </summary>
        private readonly TestDatabase db;

        public MasterTests(TestDatabase db)
        {
            this.db = db;
        }

        /// <summary>
        /// Fills the bookkeeping columns each saved row carries, with a new transaction number per
        /// row. MID and UN are only set when the table has those columns, so one helper serves
        /// every typed table.
        /// </summary>
        private static void stamp(DataRow row)
        {
            row["LocID"] = TestDatabase.LocID;
            row["PhID"] = "PH01";
            row["EDt"] = DateTime.Now;
            if (row.Table.Columns.Contains("MID")) row["MID"] = "M1";
            if (row.Table.Columns.Contains("UN")) row["UN"] = "tester";
            row["TNo"] = BusinessHelper.getTranNumber();
        }

        /// <summary>
        /// Only adds the row to the DataSet without saving it. Several banks can therefore share
        /// one DataSet and be written by a single insert call.
        /// </summary>
        private static DataRow newBank(IFSCBKMastDS ds, string id, string name)
        {
            DataRow row = ds.Tables["IFSCBKMast"].NewRow();
            row["IFSCBKMastID"] = id;
            row["BKName"] = name;
            stamp(row);
            ds.Tables["IFSCBKMast"].Rows.Add(row);
            return row;
        }

        /// <summary>
        /// Each branch gets its own DataSet, so each insert saves exactly one row. The bank key is
        /// the first four characters of the IFSC code, e.g. "WXYZ0000002" gives "WXYZ", which must
        /// match a bank row for the list to carry a bank name.
        /// </summary>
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

        /// <summary>
        /// Builds one master row and two detail rows for locations L02 and L03. The details are
        /// tied to the master by LocEntityMID and get IDs from NewPrimaryID.
        /// </summary>
        private static DataRow newLocEntity(LocEntityDS ds, string id, string code, string slabID)
        {
            DataRow row = ds.Tables["LocEntityM"].NewRow();
            row["LocEntityMID"] = id;
            row["Dt"] = "2024-06-01";
            row["EntityCode"] = code;
            row["IntSlabTrId"] = slabID;
            row["Remark"] = "Entity " + code;
            row["MID"] = "M1";
            stamp(row);
            ds.Tables["LocEntityM"].Rows.Add(row);
            foreach (string location in new[] { "L02", "L03" })
            {
                DataRow detail = ds.Tables["LocEntityD"].NewRow();
                detail["LocEntityDID"] = BusinessHelper.NewPrimaryID("LocEntityD");
                detail["LocEntityMID"] = id;
                detail["ConLocId"] = location;
                stamp(detail);
                ds.Tables["LocEntityD"].Rows.Add(detail);
            }
            return row;
        }

        [Fact]
        public void LocationEntitiesKeepTheirLocationsAndLeaveTheSlabListWhenDeleted()
        {
            db.Execute("INSERT INTO IntSlabTr (IntSlabTrId, R, Remark) VALUES ('SLAB1', 0, 'FD slab')");
            LocEntity entity = new LocEntity();
            LocEntityDS ds = new LocEntityDS();
            newLocEntity(ds, "LE1", "E1", "SLAB1");
            Assert.True(entity.insert(ds, new ErrorData()));
            ds = new LocEntityDS();
            newLocEntity(ds, "LE2", "E2", "SLAB1");
            Assert.True(entity.insert(ds, new ErrorData()));

            ds = new LocEntityDS();
            entity.fillByID(ds, "LE1");
            Assert.Equal(2, ds.Tables["LocEntityD"].Rows.Count);
            // Delete only marks the row as Deleted, so update sees it and removes it from the
            // table. The later L03 filter still expects LE1, which holds only if fillByID returns
            // the L02 detail first.
            ds.Tables["LocEntityD"].Rows[0].Delete();
            ds.Tables["LocEntityM"].Rows[0]["Remark"] = "Renamed";
            Assert.True(entity.update(ds, new ErrorData()));
            Assert.Equal(1L, db.Scalar("SELECT count(*) FROM LocEntityD WHERE LocEntityMID = 'LE1'"));

            // The filter is a SQL condition passed through as text. Both entities still have an
            // L03 detail at this point, hence two rows.
            DataSet list = entity.getDepositSlabLocEntityList("locentityd.ConLocId = 'L03'");
            Assert.Equal(2, list.Tables[0].Rows.Count);
            // The expected REMARK joins the entity remark and the slab remark with a space:
            // "Renamed" plus "FD slab".
            Assert.Contains(list.Tables[0].Rows.Cast<DataRow>(), r => r["REMARK"].ToString() == "Renamed FD slab");

            ds = new LocEntityDS();
            entity.fillByID(ds, "LE2");
            Assert.True(entity.delete(ds, new ErrorData()));
            list = entity.getDepositSlabLocEntityList("locentityd.ConLocId = 'L03'");
            Assert.Single(list.Tables[0].Rows);
            // LE2 went through two writes, an insert and a delete, and the test expects one
            // LogMast row for each.
            Assert.Equal(2L, db.Scalar("SELECT count(*) FROM LogMast WHERE TableName = 'LocEntityM' AND FactId = 'LE2'"));
        }

        [Fact]
        public void PdaLicencesAreKeptPerAgent()
        {
            PDALicense license = new PDALicense();
            // Each agent's licence is inserted from its own DataSet, so the second insert does not
            // resend the first row.
            foreach (string agent in new[] { "AG1", "AG2" })
            {
                PDALicenseDS ds = new PDALicenseDS();
                DataRow row = ds.Tables["Pig_License"].NewRow();
                row["Pig_LicenseId"] = "PL" + agent;
                row["AgentID"] = agent;
                row["AgentHeadId"] = "AGHEAD";
                row["AgentNo"] = agent;
                row["ReqCode"] = "R" + agent;
                row["IMEINo"] = "IMEI-" + agent;
                row["MID"] = "M1";
                row["LocId"] = TestDatabase.LocID;
                row["PhId"] = "PH01";
                row["UN"] = "tester";
                row["Tno"] = BusinessHelper.getTranNumber();
                row["Edt"] = DateTime.Now;
                ds.Tables["Pig_License"].Rows.Add(row);
                Assert.True(license.insert(ds, new ErrorData()));
            }
            Assert.Equal("PLAG2", license.getLastPig_LicenseID());
            // The account is added only for AG1, after both licences exist, to check how the list
            // treats a licence with no matching account.
            db.Execute("INSERT INTO AcMast (AcMastId, Type, Account, Name, AcParentId) VALUES ('AG1', 3, 'AG/1', 'Agent One', 'AGHEAD')");
            DataSet agents = license.LicenseAgentList("AcSub.R = 0");
            Assert.Equal("Agent One", agents.Tables[0].Select("Pig_LicenseID = 'PLAG1'")[0]["Name"]);
            // A licence without an account row is still listed, with Name as DBNull rather than
            // the row being dropped.
            Assert.Equal(DBNull.Value, agents.Tables[0].Select("Pig_LicenseID = 'PLAG2'")[0]["Name"]);

            PDALicenseDS changed = new PDALicenseDS();
            license.fillByID(changed, "PLAG1");
            // Only NoOfTran changes. The IMEINo check below confirms the update left the other
            // columns as they were.
            changed.Tables["Pig_License"].Rows[0]["NoOfTran"] = 10;
            Assert.True(license.update(changed, new ErrorData()));
            DataRow read = license.getentityproperty("PLAG1").Tables[0].Rows[0];
            Assert.Equal(10, Convert.ToInt32(read["NoOfTran"]));
            Assert.Equal("IMEI-AG1", read["IMEINo"]);
        }

        [Fact]
        public void BankAndBranchCodesAreKeptAndListed()
        {
            IFSCBKMast bank = new IFSCBKMast();
            IFSCBKMastDS bankDS = new IFSCBKMastDS();
            newBank(bankDS, "ABCD", "Alpha Bank");
            newBank(bankDS, "WXYZ", "Omega Bank");
            // Both banks are written by one call because newBank put them in the same DataSet.
            Assert.True(bank.insert(bankDS, new ErrorData()));
            Assert.Equal("Omega Bank", bank.getBkName("WXYZ"));

            IFSCMast ifsc = new IFSCMast();
            Assert.True(ifsc.insert(newBranch("ABCD0000001", "682001001", "Kochi"), new ErrorData()));
            Assert.True(ifsc.insert(newBranch("WXYZ0000002", "695001002", "Trivandrum"), new ErrorData()));

            // A second branch with a MICR code already in use is refused and not written.
            Assert.Throws<Exception>(() => { ifsc.insert(newBranch("ABCD0000003", "682001001", "Aluva"), new ErrorData()); });
            // Checks directly in the table that the refused row was not written.
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM IFSCMast WHERE IFSCMastID = 'ABCD0000003'"));

            // Limiting the filter to the two test banks keeps rows from other tests out of the
            // count.
            DataSet list = ifsc.getIFSCMastList("IFSCMast.R = 0 AND IFSCMast.IFSCBKMastID IN ('ABCD', 'WXYZ')");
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
            list = ifsc.getIFSCMastList("IFSCMast.R = 0 AND IFSCMast.IFSCBKMastID IN ('ABCD', 'WXYZ')");
            Assert.Single(list.Tables[0].Rows);
            // The renamed city must appear in the city list exactly once.
            Assert.Single(ifsc.getCity().Tables[0].Select("city = 'Ernakulam'"));
        }

        [Fact]
        public void ImportedIfscListAddsBranchesAndOnlyTheNewBanks()
        {
            // The menu item ties the branch form to MID 'MIFSC', which the assertion on
            // NEWB0000200 expects the import to stamp.
            db.Execute("INSERT INTO MenuItem (MenuItemID, MenuName, FormID, EntityID) VALUES ('MIFSC', 'IFSC', 'MidUI.IFSCMastDetail', '#IFSC')");
            // The bank KNOW exists before the import, so the import must reuse it rather than add
            // it again.
            db.Execute("INSERT INTO IFSCBKMast (IFSCBKMastID, BKName, TNo) VALUES ('KNOW', 'Known Bank', '1')");
            DataTable source = new DataTable();
            foreach (string column in new[] { "Bank", "Code", "Micr", "Branch", "Address", "Contact", "City", "District", "State" })
                source.Columns.Add(column);
            source.Rows.Add("Known Bank", "KNOW0000100", "111", "Known Main", "Road 1", "1", "Palakkad", "Palakkad", "Kerala");
            source.Rows.Add("New Bank", "NEWB0000200", "222", "New Main", "Road 2", "2", "Kannur", "Kannur", "Kerala");
            // Same four-letter prefix NEWB as the row above but spelled differently. It exercises
            // the rule that a bank is added once per prefix.
            source.Rows.Add("NEW BANK LTD", "NEWB0000201", "223", "New Town", "Road 3", "3", "Kannur", "Kannur", "Kerala");
            // A row with an empty Code; the import must still return true.
            source.Rows.Add("New Bank", "", "333", "No code", "", "", "", "", "");
            DataSet sourceDS = new DataSet();
            sourceDS.Tables.Add(source);

            Assert.True(new IFSCMast().importIFSCCodeList(sourceDS, TestDatabase.LocID, "PH01", "U01", "tester"));
            Assert.Equal("MIFSC", db.Scalar("SELECT MID FROM IFSCMast WHERE IFSCMastID = 'NEWB0000200'"));
            // All three rows with codes become branches, including the one under the already known
            // bank.
            Assert.Equal(3L, db.Scalar("SELECT count(*) FROM IFSCMast WHERE IFSCMastID IN ('KNOW0000100', 'NEWB0000200', 'NEWB0000201')"));
            // The bank's second spelling is not added again.
            Assert.Equal("New Bank", new IFSCBKMast().getBkName("NEWB"));
            Assert.Equal(1L, db.Scalar("SELECT count(*) FROM IFSCBKMast WHERE IFSCBKMastID = 'KNOW'"));
        }
    }
}
