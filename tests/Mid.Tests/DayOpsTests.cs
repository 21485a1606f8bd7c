/*
 * Runs the day-operation and data-exchange classes against a shared test database. Each test seeds
 * rows with raw SQL through the injected TestDatabase, calls the public method, then reads the
 * tables back to check what was written or refused. All tests in the "Database" collection use one
 * database, so seeding helpers such as pdaBranch and dayEndBranch skip rows that already exist,
 * and record ids differ from test to test. The day-end tests build their ledger and vouchers with
 * the VoucherTests and AccountTests helpers. Several tests set static Settings fields, and some of
 * them put the old value back afterwards.
 */
using System;
using System.Data;
using System.Linq;
using System.Security.Cryptography;

using Common;
using Mid.DS;
using Xunit;

namespace Mid.Tests
{
    /// The day operations and data exchange jobs: day begin, inventory day end, maintenance,
    /// data checks, head-office data, PDA download and upload, the remote-login log and
    /// encryption, through their public classes as the user interface calls them.
    [Collection("Database")]
    public class DayOpsTests
    {
        /// <summary>
        /// Shared fixture that xUnit supplies for the collection. Every test instance reads and
        /// writes the same database, so ids inserted here must not clash with other tests.
        /// </summary>
        private readonly TestDatabase db;

        /// <summary>
        /// xUnit builds a new instance for each test and passes in the collection's single fixture.
        /// </summary>
        public DayOpsTests(TestDatabase db)
        {
            this.db = db;
        }

        [Fact]
        public void DayBeginSetsTheLocationsDayAndRecordsItForTheHeadOffice()
        {
            // The location starts with an earlier day-begin date, so the update shows as a change
            // of value.
            db.Execute("INSERT INTO LocSec (LocSecId, Name, DayBeginDt) VALUES ('D01', 'Day branch', '2024-06-01')");
            Assert.True(new DayBegin().update("D01", "2024-06-03"));
            Assert.Equal(new DateTime(2024, 6, 3), db.Scalar("SELECT DayBeginDt FROM LocSec WHERE LocSecId = 'D01'"));
            // The name is checked as well, to confirm the update changes only the day column.
            Assert.Equal("Day branch", db.Scalar("SELECT Name FROM LocSec WHERE LocSecId = 'D01'"));
            // The change is queued for the head office as one DataForHO row, keyed by table name
            // and location id.
            Assert.Equal(1L, db.Scalar("SELECT count(*) FROM DataForHO WHERE TableName = 'LocSec' AND FactId = 'D01'"));

            // An unknown location raises DALException instead of returning false.
            Assert.Throws<DALException>(() => new DayBegin().update("NOLOC", "2024-06-03"));
        }

        [Fact]
        public void DataCheckListsTableSizesAndTheTablesWhoseEntryDateHasNoDescription()
        {
            // Seeds one row so the row count for DataFromHo is above zero.
            db.Execute("INSERT INTO DataFromHo (DataFromHoId, DataSetType, LastDt) VALUES ('CHK1', '#CHECK', '2024-06-01')");
            // The status table has lower-case table names in "name" and their row counts in
            // "rows".
            DataTable sizes = new DataCheck().getDataTableStatus().Tables[0];
            DataRow row = sizes.Rows.Cast<DataRow>().Single(r => r["name"].ToString() == "datafromho");
            // Both counts are compared as text, so the check does not depend on which numeric type
            // each query returns.
            Assert.Equal(db.Scalar("SELECT count(*) FROM DataFromHo").ToString(), row["rows"].ToString());

            // Giving LogMast's EDt column a description takes LogMast off the list that the next
            // call returns.
            db.Execute("COMMENT ON COLUMN LogMast.EDt IS 'Entry time'");
            // The invalid-description list gives upper-case table names in the tblname column.
            string[] tables = new DataCheck().getInvalidEDTDescTableList().Tables[0].Rows.Cast<DataRow>()
                .Select(r => r["tblname"].ToString()).ToArray();
            Assert.Contains("DATAFORHO", tables);
            Assert.DoesNotContain("LOGMAST", tables);
            Assert.DoesNotContain("DATAFROMHO", tables);
        }

        [Fact]
        public void DataFromHeadOfficeStatusShowsTheLastDateOfEachDataSet()
        {
            db.Execute("INSERT INTO DataFromHo (DataFromHoId, DataSetType, LastDt) VALUES ('HO1', '#MASTERS', '2024-05-31'), ('HO2', '#RATES', '2024-06-02')");
            DataTable status = new DataFromHo().GetDataFromHoStatus().Tables[0];
            // Each data set type has its own row, and LastDt comes back as a DateTime.
            DataRow rates = status.Rows.Cast<DataRow>().Single(r => r["DataSetType"].ToString() == "#RATES");
            Assert.Equal(new DateTime(2024, 6, 2), rates["LastDt"]);
            // DataRow lookup by column name falls back to a case-insensitive match, so
            // "DataFromHoID" finds the id column.
            Assert.Contains(status.Rows.Cast<DataRow>(), r => r["DataFromHoID"].ToString() == "HO1");
        }

        [Fact]
        public void RemoteLoginIsLoggedWithItsPasswordOnACloudHostOnly()
        {
            Settings.companyInfo.isCloudHost = false;
            Assert.Equal("", new MobWebConnectBL().postRemoteLogDet("U9", "4711", "not logged"));

            Settings.companyInfo.isCloudHost = true;
            // The apostrophe in the remarks checks that the text is stored exactly as given.
            string first = new MobWebConnectBL().postRemoteLogDet("U9", "4711", "O'Brien's login");
            string second = new MobWebConnectBL().postRemoteLogDet("U9", "5822", "again");
            // The static flag is switched off before the assertions run, so a failed assertion
            // does not leave later tests on a cloud host.
            Settings.companyInfo.isCloudHost = false;

            // Log ids are consecutive numbers returned as text. If the first call returns "12",
            // the second returns "13".
            Assert.Equal((int.Parse(first) + 1).ToString(), second);
            Assert.Equal("4711", db.Scalar("SELECT PassKey FROM RemoteLog WHERE RemoteLogId = '" + first + "'"));
            Assert.Equal("O'Brien's login", db.Scalar("SELECT Remarks FROM RemoteLog WHERE RemoteLogId = '" + first + "'"));
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM RemoteLog WHERE Remarks = 'not logged'"));
            // The expiry lies about ten minutes after the call. The window of 9 to 11 minutes
            // allows for the time the test takes to run.
            TimeSpan valid = (DateTime)db.Scalar("SELECT ExpiryDt FROM RemoteLog WHERE RemoteLogId = '" + second + "'") - DateTime.Now;
            Assert.InRange(valid.TotalMinutes, 9, 11);
        }

        /// Agent PAG1 at branch PD1 collects for deposits PDA1 (500 posted, 100 collected on
        /// 1 June and not yet posted; pledged for loan PLN1 of 300) and PDA2; PDA3 has another
        /// collector.
        private void pdaBranch()
        {
            // Several tests call this helper on the same database, so it returns at once if PD1
            // already exists.
            if (db.Scalar("SELECT count(*) FROM LocSec WHERE LocSecId = 'PD1'").ToString() != "0")
                return;
            // The branch prefix PB is what getAuthList reports later.
            db.Execute("INSERT INTO LocSec (LocSecId, Name, BrPfix) VALUES ('PD1', 'PDA branch', 'PB')");
            // Three heads of Type 2 (deposits, agents, deposit loans) hang under super heads. Each
            // Type 3 sub account points to its head through AcParentId.
            db.Execute("INSERT INTO AcMast (AcMastId, LocID, Account, Name, Type, AcParentId, AcSuperId, AcActId, AcOpenDt, IsClosed) VALUES"
                + " ('PHD', 'PD1', 'Daily deposits', 'Daily deposits', 2, NULL, '#ACMASDEPOSITLIABILITIES', '#PIGMY', NULL, 0),"
                + " ('PHA', 'PD1', 'Agents', 'Agents', 2, NULL, '#ACMASDEPOSITLIABILITIES', '#AGENT', NULL, 0),"
                + " ('PHL', 'PD1', 'Deposit loans', 'Deposit loans', 2, NULL, '#ACMASLOANSASSET', '#DPLOAN', NULL, 0),"
                + " ('PLN1', 'PD1', 'DL1', 'Depositor One', 3, 'PHL', NULL, NULL, '2024-05-01', 0),"
                + " ('PAG1', 'PD1', 'AG1', 'Agent One', 3, 'PHA', NULL, NULL, '2024-01-01', 0),"
                + " ('PAG2', 'PD1', 'AG2', 'Agent Two', 3, 'PHA', NULL, NULL, '2024-01-01', 0),"
                + " ('PDA1', 'PD1', 'DD1', 'Depositor One', 3, 'PHD', NULL, NULL, '2024-02-01', 0),"
                + " ('PDA2', 'PD1', 'DD2', 'Depositor Two', 3, 'PHD', NULL, NULL, '2024-03-01', 0),"
                + " ('PDA3', 'PD1', 'DD3', 'Depositor Three', 3, 'PHD', NULL, NULL, '2024-03-01', 0)");
            // AcExtra links each deposit to its collector. PDA1 and PDA2 belong to PAG1 and PDA3
            // to PAG2, so a filter on PAG1 yields two accounts.
            db.Execute("INSERT INTO AcExtra (AcExtraId, AcMastId, CollectorAcId, CollectorSubId) VALUES"
                + " ('PX1', 'PDA1', 'PHA', 'PAG1'), ('PX2', 'PDA2', 'PHA', 'PAG1'), ('PX3', 'PDA3', 'PHA', 'PAG2')");
            // PDA1 has an instalment of 100 and a link to loan PLN1. PDA2 has 50 and no loan,
            // which is why its loan columns come back empty.
            db.Execute("INSERT INTO DepoMast (DepoMastId, LocID, AcMastId, AcParentId, DpAmt, LnAcMastId) VALUES ('PDM1', 'PD1', 'PDA1', 'PHD', 100, 'PLN1'), ('PDM2', 'PD1', 'PDA2', 'PHD', 50, NULL)");
            // PBM0 is an ordinary posted bill. PBM1 is the device collection bill with MID 'MPDA',
            // which isAlredyReceived looks for.
            db.Execute("INSERT INTO BillMast (BillMastId, LocID, Dt, BillNo, MID, VoFormType) VALUES ('PBM0', 'PD1', '2024-05-10', '7', 'MCASH', 1), ('PBM1', 'PD1', '2024-06-01', '8', 'MPDA', 11)");
            // Posted ledger lines: a credit of 500 on deposit PDA1 and a debit of 300 on loan
            // PLN1, which becomes lnbal 300.
            db.Execute("INSERT INTO Voucher (VoucherId, LocID, BillMastId, AcMastId, AcHeadId, AcSubId, Dt, Dr, Cr) VALUES ('PV0', 'PD1', 'PBM0', 'PHD', 'PHD', 'PDA1', '2024-05-10', 0, 500),"
                + " ('PV1', 'PD1', 'PBM0', 'PHL', 'PHL', 'PLN1', '2024-05-10', 300, 0)");
            // Records PAG1 as the collector on the collection bill PBM1.
            db.Execute("INSERT INTO BillExtra (BillExtraId, BillMastId, CollectorSubId) VALUES ('PBX1', 'PBM1', 'PAG1')");
            // A collection of 100 held only in PmcDet and absent from Voucher. It raises the sent
            // balance to 500 + 100 = 600 and is the shadow balance of 100.
            db.Execute("INSERT INTO PmcDet (PmcDetId, LocID, BillMastId, AcMastId, AcHeadId, AcSubId, CollectorSubId, Dt, CollectionDt, Dr, Cr) VALUES"
                + " ('PPM1', 'PD1', 'PBM1', 'PHD', 'PHD', 'PDA1', 'PAG1', '2024-06-01', '2024-06-01', 0, 100)");
            db.Execute("INSERT INTO HrAcExtra (HrAcExtraId, AcMastId) VALUES ('PHR1', 'PAG1')");
            db.Execute("INSERT INTO PdaVendor (PdaVendorId, Name) VALUES ('PV1', 'Handheld Co')");
            // PF1 is sent to the device (ToPDA 1) with query code #MAST. PF2 comes back to the PC
            // (ToPc 1) with query code #U.
            db.Execute("INSERT INTO PdaVendorFile (PdaVendorFileId, PdaVendorId, FileName, DeliChar, QueryCode, LineLength, ToPDA, ToPc) VALUES"
                + " ('PF1', 'PV1', 'MAST.TXT', ',', '#MAST', 80, 1, 0), ('PF2', 'PV1', 'COLL.TXT', ',', '#U', 40, 0, 1)");
            db.Execute("INSERT INTO PdaVendorDet (PdaVendorDetId, PdaVendorId, PdaVendorFileId, PdaFieldName, QueryField, FldTotLength, FldOrder) VALUES"
                + " ('PFD2', 'PV1', 'PF1', 'BAL', 'BALANCE', 12, 2), ('PFD1', 'PV1', 'PF1', 'ACNO', 'ShortAc', 10, 1)");
            // The device counter starts at 5; updatePdaControl later overwrites it with 9.
            db.Execute("INSERT INTO Control (ControlId, LastNo) VALUES ('PDAAG1', 5)");
        }

        [Fact]
        public void PdaVendorsAndTheirFiles()
        {
            pdaBranch();
            PDAUpDn pda = new PDAUpDn();
            Assert.Contains(pda.getPDAVendorsNameList().Tables[0].Rows.Cast<DataRow>(), r => r["Name"].ToString() == "Handheld Co");
            Assert.Equal("Handheld Co", pda.getPDAVendorName("PV1"));
            // Only PF2 is flagged ToPc, so its file name is returned.
            Assert.Equal("COLL.TXT", pda.getToPcVendorFileName("PV1"));
            Assert.Equal("#MAST", pda.getToPDAVendorFiles("PV1").Tables[0].Rows.Cast<DataRow>().Single()["QueryCode"]);
            Assert.Equal("PF2", pda.getToPCVendorFiles("PV1").Tables[0].Rows.Cast<DataRow>().Single()["PdaVendorFileID"]);
            DataTable fields = pda.getPDAFileStructure("PV1", "PF1").Tables[0];
            Assert.Equal(new[] { "ACNO", "BAL" }, fields.Rows.Cast<DataRow>().Select(r => r["PdaFieldName"].ToString()));
            // The vendor's status query returns exactly one row.
            Assert.Single(pda.getPdaVendorStatus("PV1").Tables[0].Rows);
        }

        [Fact]
        public void PdaDownloadAndUploadOfACollectorsAccounts()
        {
            pdaBranch();
            PDAUpDn pda = new PDAUpDn();
            // The filter is a raw SQL WHERE fragment over the AcSubCollector view. Both agents
            // match, and sorting picks AG1 first.
            Assert.Equal("AG1", pda.getPDACollectorList("AcSubCollector.LocID = 'PD1' AND AcSubCollector.AcParentId = 'PHA'").Tables[0].Rows.Cast<DataRow>()
                .Select(r => r["Account"].ToString()).OrderBy(a => a).First());
            // Looks up the collector from the deposit's AcExtra row.
            Assert.Equal("PAG1", pda.getCollectorConnectedAcList("PDA1").Tables[0].Rows[0]["CollectorSubId"]);
            // Combines the location's branch prefix with the agent's short account number.
            DataRow auth = pda.getAuthList("PD1", "PAG1").Tables[0].Rows[0];
            Assert.Equal("PB", auth["BrPfix"]);
            Assert.Equal("AG1", auth["ShortAc"]);

            // The accounts sent to the agent's PDA, with the balance and the collections not yet posted.
            DataTable up = pda.getUploadSourceData("#MAST", "AcSubAll.CollectorSubId = 'PAG1'", "2024-06-01", "AcSubAll.Account", "U01", "2024-04-01", "PV1", 1).Tables[0];
            // PDA3 is left out because its collector is PAG2. The rows follow the order-by
            // argument, the account number.
            Assert.Equal(new[] { "DD1", "DD2" }, up.Rows.Cast<DataRow>().Select(r => r["Account"].ToString()));
            Assert.Equal(600m, up.Rows[0]["BALANCE"]);
            Assert.Equal(100m, up.Rows[0]["DpAmt"]);
            Assert.Equal("AG1", up.Rows[0]["AgentShortAc"]);
            // PDA1 has a collection, so its last device date is the collection date. PDA2 has none
            // and shows the date its account was opened.
            Assert.Equal(new DateTime(2024, 6, 1), up.Rows[0]["LastPdaTrnDate"]);
            Assert.Equal(new DateTime(2024, 3, 1), up.Rows[1]["LastPdaTrnDate"]);
            // Query code #D with vendor #PDAV6 adds the linked loan. DD1 carries loan DL1 with its
            // debit balance of 300, and DD2 has DBNull because it has no loan.
            DataTable withLoans = pda.getUploadSourceData("#D", "AcSubAll.CollectorSubId = 'PAG1'", "2024-06-01", "AcSubAll.Account", "U01", "2024-04-01", "#PDAV6", 1).Tables[0];
            Assert.Equal("DL1", withLoans.Rows[0]["LnShortAc"]);
            Assert.Equal(300m, withLoans.Rows[0]["lnbal"]);
            Assert.Equal(DBNull.Value, withLoans.Rows[1]["LnShortAc"]);
            // getPDAUPList with a final argument of 0 reports the same 600 balance as the upload
            // source data.
            Assert.Equal(600m, pda.getPDAUPList("AcSubAll.CollectorSubId = 'PAG1'", "2024-06-01", "AcSubAll.Account", "U01", "2024-04-01", "PV1", 0).Tables[0].Rows[0]["BALANCE"]);
            // The #SMPD query runs over DepositViewAll and is filtered by deposit head, not by
            // collector. It still counts the unposted 100 in DD1's balance.
            DataTable deposits = pda.getUploadSourceData("#SMPD", "DepositViewAll.AcParentId = 'PHD'", "2024-06-01", "DepositViewAll.Account", "U01", "2024-04-01", "PV1", 1).Tables[0];
            Assert.Equal(600m, deposits.Rows.Cast<DataRow>().Single(r => r["Account"].ToString() == "DD1")["BALANCE"]);
            // A query code with no match returns a DataSet with no tables at all.
            Assert.Empty(pda.getUploadSourceData("#NONE", "1=1", "2024-06-01", "", "U01", "2024-04-01", "PV1", 1).Tables);
            // The #U download query gives both of PAG1's accounts.
            Assert.Equal(2, pda.getDownLoadSourceData("#U", "AcSubAll.CollectorSubId = 'PAG1'", "AcSubAll.Account").Tables[0].Rows.Count);

            // The collections brought back from the PDA.
            DataRow tran = pda.getPDATranList("PDA1", "2024-06-01", "1=1").Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal(100m, tran["Cr"]);
            Assert.Equal("AG1", tran["AgentAccount"]);
            // There was no collection on the previous day, so the result is empty.
            Assert.Empty(pda.getPDATranList("PDA1", "2024-05-31", "1=1").Tables[0].Rows);
            // Only PDA1 has an unposted collection, so it is the one shadow row, at 100.
            DataRow shadow = pda.getPDAShadowBalanceList("acsub.LocID = 'PD1'", "2024-06-01").Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal("PDA1", shadow["acmastid"]);
            Assert.Equal(100m, shadow["shadowbal"]);
            // Matches the collector, the MID and the bill date. The same collector and MID on the
            // next day give false.
            Assert.True(pda.isAlredyReceived("PAG1", "MPDA", "2024-06-01"));
            Assert.False(pda.isAlredyReceived("PAG1", "MPDA", "2024-06-02"));
            // Of the branch's two bills, only the device collection bill PBM1 is listed.
            Assert.Equal("PBM1", pda.getPDAAutoTranList("Billmast.LocId = 'PD1'").Tables[0].Rows.Cast<DataRow>().Single()["BillmastId"]);

            // Export date and the device's counters.
            Assert.Equal(string.Empty, pda.getLastPDAExportDate("PAG1"));
            Assert.True(pda.updatePDAExportDate("PAG1", "2024-06-01"));
            // The date is returned as text, so it is parsed before comparing.
            Assert.Equal(new DateTime(2024, 6, 1), DateTime.Parse(pda.getLastPDAExportDate("PAG1")));
            // updatePdaControl writes each row's LastNo to the Control row with the same
            // ControlId. The columns hold text, yet "9" is stored as the number 9.
            DataTable control = new DataTable();
            control.Columns.Add("ControlId");
            control.Columns.Add("LastNo");
            control.Rows.Add("PDAAG1", "9");
            Assert.True(pda.updatePdaControl(control));
            Assert.Equal(9m, db.Scalar("SELECT LastNo FROM Control WHERE ControlId = 'PDAAG1'"));
        }

        [Fact]
        public void InventoryDayEndClosesTheDayAndPassesTheMemosLeftUnauthenticated()
        {
            // The previous day is already closed, and the test ends the next one.
            db.Execute("INSERT INTO LocSec (LocSecId, Name, DayEndDt) VALUES ('IV1', 'Stores', '2024-05-31')");
            // IB1 is on the day and unauthenticated. IB2 falls after the day, IB3 is already
            // authenticated, and IB4 is in entry mode (T -1) with a user.
            db.Execute("INSERT INTO BillMast (BillMastId, LocID, SecID, Dt, T, UCID) VALUES ('IB1', 'IV1', 'IV1', '2024-06-01', 0, NULL),"
                + " ('IB2', 'IV1', 'IV1', '2024-06-05', 0, NULL), ('IB3', 'IV1', 'IV1', '2024-06-01', 0, 'U02'), ('IB4', 'IV1', 'IV1', '2024-06-01', -1, 'U02')");
            // A cashier check for IB1 with no verifying user, which blocks the day until UCID is
            // set.
            db.Execute("INSERT INTO CashierVerify (CashierVerifyId, LocID, Dt, BillMastId, Amount, UCID) VALUES ('CV1', 'IV1', '2024-06-01', 'IB1', 100, NULL)");
            InventoryDayEnd dayEnd = new InventoryDayEnd();

            // With bills on the day, the post-pending check fails; the previous day has none and
            // passes.
            Assert.False(dayEnd.validatePostPending("IV1", "2024-06-01", "IV1", "2024-04-01"));
            Assert.True(dayEnd.validatePostPending("IV1", "2024-05-31", "IV1", "2024-04-01"));
            Assert.False(dayEnd.validateCashierVerification("IV1", "2024-06-01"));
            db.Execute("UPDATE CashierVerify SET UCID = 'U03' WHERE CashierVerifyId = 'CV1'");
            Assert.True(dayEnd.validateCashierVerification("IV1", "2024-06-01"));
            Assert.True(dayEnd.validateBillS("IV1", "2024-06-01"));

            // The day closes even though IB1 was never authenticated.
            Assert.True(dayEnd.update("IV1", "2024-06-01"));
            Assert.Equal(new DateTime(2024, 6, 1), db.Scalar("SELECT DayEndDt FROM LocSec WHERE LocSecId = 'IV1'"));
            // Day end marks IB1 with UCID '#P'. IB2 lies outside the day and stays null, and IB3
            // keeps the user who authenticated it.
            Assert.Equal("#P", db.Scalar("SELECT UCID FROM BillMast WHERE BillMastId = 'IB1'"));
            Assert.Equal(DBNull.Value, db.Scalar("SELECT UCID FROM BillMast WHERE BillMastId = 'IB2'"));
            Assert.Equal("U02", db.Scalar("SELECT UCID FROM BillMast WHERE BillMastId = 'IB3'"));
            // The passed bill is queued for the head office under the table name 'Billmast'.
            Assert.Equal(1L, db.Scalar("SELECT count(*) FROM DataForHO WHERE TableName = 'Billmast' AND FactId = 'IB1'"));
            Assert.Throws<DALException>(() => dayEnd.update("NOLOC", "2024-06-01"));
        }

        /// Branch DE1 of the voucher books (VoucherTests): its books began on 1 April 2024 and its
        /// last day ended on 30 June.
        private void dayEndBranch()
        {
            // Builds the shared ledger and sets static settings: cash account VCASH, no
            // transaction restriction date and service tax off. These settings remain set for
            // later tests.
            VoucherTests.books(db);
            Settings.generalSetting.CashId = "VCASH";
            Settings.generalSetting.tranRestrictDate = null;
            Settings.generalSetting.isServiceTaxEnabled = false;
            // INSERT … WHERE NOT EXISTS adds DE1 only on the first call, since both day-end tests
            // call this helper.
            db.Execute("INSERT INTO LocSec (LocSecId, Name, BookBeginDT, DayEndDt) SELECT 'DE1', 'Day end branch', '2024-04-01', '2024-06-30'"
                + " WHERE NOT EXISTS (SELECT 1 FROM LocSec WHERE LocSecId = 'DE1')");
        }

        /// A voucher of branch DE1 on 1 July with its lines on the ledger accounts, linked as the
        /// form links it.
        private static VoucherMidDS branchVoucher(string vcTypeId, string vcTypeSubId, params (string acMastId, decimal dr, decimal cr)[] lines)
        {
            VoucherMidDS ds = VoucherTests.newVoucher(vcTypeId, vcTypeSubId, "2024-07-01");
            // Each tuple adds one ledger line with its debit and credit amounts.
            foreach (var line in lines)
                VoucherTests.line(ds, line.acMastId, line.dr, line.cr);
            // Every row of every table that has a LocID column is moved to DE1. This happens
            // before FillLink, so all linked rows carry the branch.
            foreach (DataTable table in ds.Tables)
                foreach (DataRow row in table.Rows)
                    if (table.Columns.Contains("LocID"))
                        row["LocID"] = "DE1";
            // The current time is passed to FillLink as the link time for the BillMast key.
            Utility.FillLink(ds, "BillMast", "BillMastId", DateTime.Now);
            return ds;
        }

        [Fact]
        public void DayEndClosesTheDayOnceNothingWaitsAndTheBooksBalance()
        {
            dayEndBranch();
            // The financial year bounds are passed to every insert and check below.
            const string day = "2024-07-01", yrStart = "2024-04-01", yrEnd = "2025-03-31";
            // The day is begun first, so the vouchers fall on an open day.
            Assert.True(new DayBegin().update("DE1", day));
            VoucherMidWF wf = new VoucherMidWF();
            // Posts a receipt that credits income with 300 and a payment that debits expense with
            // 120, both through the normal insert path.
            Assert.True(wf.insert(branchVoucher("#1", "VRCPT", ("VINC", 0, 300)), new ErrorData(), "DE1", yrStart, yrEnd, day, 1, yrStart));
            Assert.True(wf.insert(branchVoucher("#2", "VPAY", ("VEXP", 120, 0)), new ErrorData(), "DE1", yrStart, yrEnd, day, 1, yrStart));
            // A balanced payment of 75 saved only in entry mode, so it waits as unposted.
            VoucherMidDS waiting = branchVoucher("#2", "VPAY", ("VEXP", 75, 0), ("VCASH", 0, 75));
            Assert.True(wf.insertupdateEntryMode(waiting, new ErrorData(), EntryEnum.Insert, "DE1", yrStart, yrEnd, day, yrStart));
            DayEnd dayEnd = new DayEnd();

            // No voucher is authenticated yet (from the main branch the book-begin date is DE1's
            // own): the day stays open.
            Assert.False(dayEnd.validateAuthonticationPending("DE1", day, "L01", null));
            Assert.False(dayEnd.update("DE1", day, "CS1", false, "DE1", yrStart));

            // A second user authenticates the posted vouchers; the payment saved in entry mode
            // (T -1) still waits and keeps the day open.
            db.Execute("UPDATE BillMast SET UCID = 'U02' WHERE LocID = 'DE1' AND T = 0");
            Assert.False(dayEnd.validatePostPending("DE1", day, "DE1", yrStart));
            Assert.False(dayEnd.update("DE1", day, "CS1", false, "DE1", yrStart));
            // The refused update leaves the earlier day-end date in place.
            Assert.Equal(new DateTime(2024, 6, 30), db.Scalar("SELECT DayEndDt FROM LocSec WHERE LocSecId = 'DE1'"));

            // The waiting payment is dropped.
            VoucherMidDS saved = new MidDSCollection().getVoucherMidDS();
            new VoucherMid().fillByID(saved, waiting.Tables["BillMast"].Rows[0]["BillMastId"].ToString());
            Assert.True(wf.deleteEntryMode(saved, 1));
            Assert.True(dayEnd.validatePostPending("DE1", day, "L01", null));
            Assert.True(dayEnd.validateAuthonticationPending("DE1", day, "DE1", yrStart));

            // A line written without its other side unbalances the trial balance.
            db.Execute("INSERT INTO Voucher (VoucherId, LocID, AcMastId, AcHeadId, AcSubId, Dt, Dr, Cr) VALUES ('DEV1', 'DE1', 'VEXP', 'VEXP', 'VEXP', '2024-07-01', 10, 0)");
            Assert.False(dayEnd.validateTrialBalance("DE1", day));
            Assert.False(dayEnd.update("DE1", day, "CS1", false, "DE1", yrStart));
            // Once R is 2, the line is no longer counted and the books balance again.
            db.Execute("UPDATE Voucher SET R = 2 WHERE VoucherId = 'DEV1'");
            Assert.True(dayEnd.validateTrialBalance("DE1", day));

            // Day end sets both the day-begin and day-end dates to the day and stores the checksum
            // id CS1.
            Assert.True(dayEnd.update("DE1", day, "CS1", false, "DE1", yrStart));
            Assert.Equal("2024-07-01|2024-07-01|CS1", db.Scalar("SELECT to_char(DayBeginDt, 'YYYY-MM-DD') || '|' || to_char(DayEndDt, 'YYYY-MM-DD') || '|' || ChkSumId FROM LocSec WHERE LocSecId = 'DE1'"));
            // Two queued rows for DE1: one from DayBegin and one from DayEnd.
            Assert.Equal(2L, db.Scalar("SELECT count(*) FROM DataForHO WHERE TableName = 'LocSec' AND FactId = 'DE1'"));
            // An unknown location throws even when the flag argument is true.
            Assert.Throws<DALException>(() => dayEnd.update("NOLOC", day, null, true, "DE1", yrStart));
        }

        [Fact]
        public void DayEndChecksRefuseWhatIsLeftUndone()
        {
            dayEndBranch();
            const string day = "2024-07-02";
            DayEnd dayEnd = new DayEnd();

            // Cash entries of the day that the cashier has not verified.
            db.Execute("INSERT INTO CashierVerify (CashierVerifyId, LocID, Dt, BillMastId, Amount) VALUES ('DCV1', 'DE1', '2024-07-02', 'DB1', 300)");
            Assert.False(dayEnd.validateCashierVerification("DE1", day));
            // The next day has no cashier entries, so it passes.
            Assert.True(dayEnd.validateCashierVerification("DE1", "2024-07-03"));
            db.Execute("UPDATE CashierVerify SET UCID = 'U02' WHERE CashierVerifyId = 'DCV1'");
            Assert.True(dayEnd.validateCashierVerification("DE1", day));

            // Accounts, customers, photos and signatures entered and not yet authenticated.
            db.Execute("INSERT INTO AcMast (AcMastId, LocID, Account, Name, Type, AcParentId, AcActId, AcSuperId, AcOpenDt, IsClosed) VALUES"
                + " ('DES1', 'DE1', 'SB-D1', 'Saver one', 3, 'VHSB', '#SB', '#ACMASDEPOSITLIABILITIES', '2024-07-02', 0),"
                + " ('DES2', 'DE1', 'SB-D2', 'Saver two', 3, 'VHSB', '#SB', '#ACMASDEPOSITLIABILITIES', '2024-07-02', 0)");
            db.Execute("INSERT INTO PartyMast (PartyMastId, LocID, Dt) VALUES ('DEP1', 'DE1', '2024-07-02')");
            db.Execute("INSERT INTO PhotoMast (PhotoMastId, LocID, AcMastId) VALUES ('DEPH1', 'DE1', 'DES1')");
            // Checking up to the day finds the new accounts. Checking up to the previous day
            // passes, since they were opened after it.
            Assert.False(dayEnd.validateAcMastAuthonticationPending("DE1", "2024-04-01", day));
            Assert.True(dayEnd.validateAcMastAuthonticationPending("DE1", "2024-04-01", "2024-07-01"));
            Assert.False(dayEnd.validatePartyMastAuthonticationPending("DE1", "2024-04-01", day));
            // The photo and signature check takes only the location, not a date.
            Assert.False(dayEnd.validatePhotoSignAuthonticationPending("DE1"));
            foreach (string table in new[] { "AcMast", "PartyMast", "PhotoMast" })
                db.Execute("UPDATE " + table + " SET UCID = 'U02' WHERE LocID = 'DE1'");
            Assert.True(dayEnd.validateAcMastAuthonticationPending("DE1", "2024-04-01", day));
            Assert.True(dayEnd.validatePartyMastAuthonticationPending("DE1", "2024-04-01", day));
            Assert.True(dayEnd.validatePhotoSignAuthonticationPending("DE1"));

            // A standing instruction of the branch due from 5 June and not carried out, till it is stopped.
            StInstMastDS instruction = AccountTests.newInstruction("VHSB", "DES1", "VHSB", "DES2", 0, 1);
            instruction.Tables["StInstMast"].Rows[0]["LocID"] = "DE1";
            // Adds the numbering row the instruction insert needs; ON CONFLICT DO NOTHING lets
            // reruns on the same database go through.
            db.Execute("INSERT INTO NoMast (NoMastId, NoEntryType, Pfix, Sfix) VALUES ('#SINTRU', 0, 'SI', '') ON CONFLICT DO NOTHING");
            StInstMast stInstMast = new StInstMast();
            Assert.True(stInstMast.insert(instruction, new ErrorData(), "2024-04-01"));
            Assert.True(dayEnd.validatePendingStandingInstrucitons("DE1", "2024-06-04", "2024-04-01"));
            Assert.False(dayEnd.validatePendingStandingInstrucitons("DE1", day, "2024-04-01"));
            // Stops the instruction by passing updateIsStopFlag the rows fetched for its id.
            Assert.True(stInstMast.updateIsStopFlag(stInstMast.getentityproperty(instruction.Tables["StInstMast"].Rows[0]["StInstMastId"].ToString()).Tables[0].Select(), day));
            Assert.True(dayEnd.validatePendingStandingInstrucitons("DE1", day, "2024-04-01"));

            // An entry another office made for this branch that no voucher here has answered; once
            // that office takes it back the check is as before (other tests' entries may still wait).
            bool before = dayEnd.validatePendingNewBranchReconcilationTrans();
            db.Execute("INSERT INTO BillMast (BillMastId, LocID, VcTypeId, Dt, BillNo) VALUES ('DEHO1', 'DE9', '#7', '2024-07-02', 'HO/1')");
            // The entry comes from DE9 and names DE1 as the connected location, with 250 on the
            // credit side.
            db.Execute("INSERT INTO BrVoDet (BrVoDetId, LocID, BillMastId, AcMastId, BrVoType, TrLocId, ConnectLocId, RefNo, Dt, OriginDt, Amount, Dr, Cr)"
                + " VALUES ('DEHO1D', 'DE9', 'DEHO1', 'VBRAC', 0, 'DE9', 'DE1', 'HO/1/1', '2024-07-02', '2024-07-02', 250, 0, 250)");
            // The finally block takes the entry back even if the assertion fails, so the
            // pending-branch check of later tests is not changed by it.
            try
            {
                Assert.False(dayEnd.validatePendingNewBranchReconcilationTrans());
            }
            finally
            {
                db.Execute("UPDATE BillMast SET R = 2 WHERE BillMastId = 'DEHO1'");
            }
            Assert.Equal(before, dayEnd.validatePendingNewBranchReconcilationTrans());

            // The day must lie in the financial year the user works in.
            Assert.True(dayEnd.validateDateBelongsToFinPeriod("DE1", "2025-03-31"));
            Assert.False(dayEnd.validateDateBelongsToFinPeriod("DE1", "2025-04-01"));
            Assert.False(dayEnd.validateDateBelongsToFinPeriod("DE1", "2024-03-31"));
        }

        [Fact]
        public void MaintenanceResetsTheActiveLocationsDatesAndFlags()
        {
            // Maintenance works on the active location, so the old value is saved here and
            // restored in the finally block.
            string activePH = Settings.companyInfo.ActivePHID;
            Settings.companyInfo.ActivePHID = "GM1";
            try
            {
                db.Execute("INSERT INTO LocSec (LocSecId, Name, DayBeginDt, DayEndDt, IsOnline) VALUES ('GM1', 'Maintained', '2024-06-10', '2024-06-09', 0)");
                db.Execute("INSERT INTO Company (CompanyId, Name, ActivePHID, LastLogDt) VALUES ('GMC', 'Society', 'GM1', '2024-06-10')");
                db.Execute("INSERT INTO AppUser (AppUserId, AppUserName, LastLogSystem) VALUES ('GU1', 'anna', 'PC-1'), ('GU2', 'ben', 'PC-2')");
                // The upsert makes the setting start at 1 whatever an earlier run left.
                db.Execute("INSERT INTO ConfigMast (ConfigMastId, Name, NumValue, AnyValue) VALUES ('#CM375', 'Add after save', 1, '1') ON CONFLICT (ConfigMastId) DO UPDATE SET NumValue = 1, AnyValue = '1'");
                GeneralMaintenance maintenance = new GeneralMaintenance();

                Assert.True(maintenance.resetDayBeginDate("2024-06-03", new ErrorData()));
                Assert.True(maintenance.resetDayEndDate("2024-06-02", new ErrorData()));
                Assert.True(maintenance.resetLastLogDate("2024-06-03", new ErrorData()));
                Assert.True(maintenance.makeOnline(new ErrorData()));
                Assert.Equal(new DateTime(2024, 6, 3), db.Scalar("SELECT DayBeginDt FROM LocSec WHERE LocSecId = 'GM1'"));
                Assert.Equal(new DateTime(2024, 6, 2), db.Scalar("SELECT DayEndDt FROM LocSec WHERE LocSecId = 'GM1'"));
                // IsOnline is read back as a short, and makeOnline sets it to 1.
                Assert.Equal((short)1, db.Scalar("SELECT IsOnline FROM LocSec WHERE LocSecId = 'GM1'"));
                Assert.Equal(new DateTime(2024, 6, 3), db.Scalar("SELECT LastLogDt FROM Company WHERE CompanyId = 'GMC'"));

                // Given a user name, only that user's last log system is cleared to an empty
                // string.
                Assert.True(maintenance.resetLastLogSystem("anna"));
                Assert.Equal("", db.Scalar("SELECT LastLogSystem FROM AppUser WHERE AppUserId = 'GU1'"));
                Assert.Equal("PC-2", db.Scalar("SELECT LastLogSystem FROM AppUser WHERE AppUserId = 'GU2'"));
                // With null, every user's last log system is cleared.
                Assert.True(maintenance.resetLastLogSystem(null));
                Assert.Equal("", db.Scalar("SELECT LastLogSystem FROM AppUser WHERE AppUserId = 'GU2'"));

                // Sets both the numeric and the text value of the setting to zero.
                maintenance.makeMasterAddAfterSaveNo();
                Assert.Equal(0m, db.Scalar("SELECT NumValue FROM ConfigMast WHERE ConfigMastId = '#CM375'"));
                Assert.Equal("0", db.Scalar("SELECT AnyValue FROM ConfigMast WHERE ConfigMastId = '#CM375'"));
                // Assert.Throws needs the exact type, so a bad date raises a plain Exception, not
                // a subclass of it.
                Assert.Throws<Exception>(() => maintenance.resetDayBeginDate("not a date", new ErrorData()));
            }
            finally
            {
                Settings.companyInfo.ActivePHID = activePH;
            }
        }

        /// A bill of the voucher sub-type at the location with a row in each of the tables named.
        private void bill(string id, string subType, string locId, string mid, params string[] tables)
        {
            // The values are concatenated into the SQL. Each child row gets the id of the bill
            // followed by the table name, and the same BillMastId.
            db.Execute("INSERT INTO BillMast (BillMastId, LocID, VcTypeSubId, MID, Dt) VALUES ('" + id + "', '" + locId + "', '" + subType + "', '" + mid + "', '2024-06-01')");
            foreach (string table in tables)
                db.Execute("INSERT INTO " + table + " (" + table + "Id, BillMastId) VALUES ('" + id + table + "', '" + id + "')");
        }

        private long rows(string billMastId, params string[] tables)
        {
            // Counts the bill's BillMast row plus its rows in each table named. A bill with one
            // child table counts 2, and a fully deleted one counts 0.
            long count = (long)db.Scalar("SELECT count(*) FROM BillMast WHERE BillMastId = '" + billMastId + "'");
            foreach (string table in tables)
                count += (long)db.Scalar("SELECT count(*) FROM " + table + " WHERE BillMastId = '" + billMastId + "'");
            return count;
        }

        [Fact]
        public void DeleteTranRemovesTheTransactionsOfASubTypeWithEveryTableTheyWrote()
        {
            // Maps each test sub-type to its parent voucher type, which decides how deleteTran
            // deletes it.
            db.Execute("INSERT INTO AllMast (AllMastId, AllParentId) VALUES ('GRCPT', '#1'), ('GOPB', '#30'), ('GPROV', '#401'), ('GMEMO', '#102'), ('GBR', '#26'), ('GSALE', '#3'), ('GPUR', '#4')");
            string[] voucherTables = { "Voucher", "VoMast", "Narration", "BillExtra", "VoDepoDet", "VoLoanDet", "PmcDet", "VoAssetDet", "VoAssetExtra", "LimitCCLMast", "LimitCCLDet", "StinstTr", "StiRefExe", "VoSalDet", "PaySalTrDet" };
            // GD1 has a row in every voucher table, so its count of zero proves all of them are
            // cleared.
            bill("GD1", "GRCPT", "GL1", "M1", voucherTables);
            bill("GD2", "GRCPT", "GL1", "M1", "Voucher");
            bill("GD3", "GRCPT", "GL2", "M1", "Voucher");
            GeneralMaintenance maintenance = new GeneralMaintenance();

            // Given a bill id, only that bill is removed; GD2 keeps its 2 rows.
            maintenance.deleteTran("GRCPT", "GL1", "GD1", 0);
            Assert.Equal(0L, rows("GD1", voucherTables));
            Assert.Equal(2L, rows("GD2", "Voucher"));
            // A null bill id removes every bill of the sub-type at GL1, while GD3 at GL2 is kept.
            maintenance.deleteTran("GRCPT", "GL1", null, 0);
            Assert.Equal(0L, rows("GD2", "Voucher"));
            Assert.Equal(2L, rows("GD3", "Voucher"));

            // Opening balances (#30): type 1 only those entered as opening balances, type 2 the rest.
            bill("GO1", "GOPB", "GL1", "#BLNOPBAL", "Voucher");
            bill("GO2", "GOPB", "GL1", "M1", "Voucher");
            maintenance.deleteTran("GOPB", "GL1", null, 1);
            Assert.Equal(0L, rows("GO1", "Voucher"));
            Assert.Equal(2L, rows("GO2", "Voucher"));
            maintenance.deleteTran("GOPB", "GL1", null, 2);
            Assert.Equal(0L, rows("GO2", "Voucher"));

            // Provisions, memos, branch vouchers, sales and purchase bills.
            db.Execute("INSERT INTO ProvTrMast (ProvTrMastId, LocID, VcTypeSubId) VALUES ('GP1', 'GL1', 'GPROV')");
            db.Execute("INSERT INTO ProvTrDet (ProvTrDetId, ProvTrMastId) VALUES ('GP1D', 'GP1')");
            maintenance.deleteTran("GPROV", "GL1", null, 0);
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM ProvTrMast WHERE ProvTrMastId = 'GP1'"));
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM ProvTrDet WHERE ProvTrMastId = 'GP1'"));
            bill("GM1", "GMEMO", "GL1", "M1", "VoMast", "VoLoanDet");
            bill("GB1", "GBR", "GL1", "M1", "Voucher", "BrVoDet");
            bill("GS1", "GSALE", "GL1", "M1", "Voucher", "BillExtra");
            bill("GU1", "GPUR", "GL1", "M1", "Voucher", "Narration");
            foreach (string subType in new[] { "GMEMO", "GBR", "GSALE", "GPUR" })
                maintenance.deleteTran(subType, "GL1", null, 0);
            // The sum is zero only if every bill and every child row of the four sub-types is
            // gone.
            Assert.Equal(0L, rows("GM1", "VoMast", "VoLoanDet") + rows("GB1", "Voucher", "BrVoDet") + rows("GS1", "Voucher", "BillExtra") + rows("GU1", "Voucher", "Narration"));
        }

        [Fact]
        public void EncryptedTextComesBackWithTheSecretOnly()
        {
            // The ciphertext must differ from the input, and decrypting with the same secret
            // restores it. ThrowsAny also accepts subclasses of CryptographicException for the
            // wrong secret.
            string cipher = EncDec.Encrypt("Account 1001: 2500.00", "branch-secret");
            Assert.NotEqual("Account 1001: 2500.00", cipher);
            Assert.Equal("Account 1001: 2500.00", EncDec.Decrypt(cipher, "branch-secret"));
            Assert.ThrowsAny<CryptographicException>(() => EncDec.Decrypt(cipher, "wrong-secret"));
        }
    }
}
