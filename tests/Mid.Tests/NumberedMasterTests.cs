/*
 * Exercises the business classes of several numbered masters (notices, report formats and items,
 * the report-definition lists of MidReportHelper, document issues, interest amendments, voucher
 * transaction types and tax forms) against a database shared through the TestDatabase fixture.
 * Each test seeds reference rows with raw SQL. It then builds typed data sets with newRow and the
 * per-master builders, and calls insert, update, fillByID, delete and the list queries the way a
 * form would. A refused call is checked twice: through the ErrorData messages joined by errors,
 * and by counting rows afterwards to show nothing was written. Tests in one xUnit collection share
 * the fixture and do not run in parallel with each other, and some seed statements use ON CONFLICT
 * DO NOTHING so they become no-ops when the row already exists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Common;
using BusinessRules;
using Mid.DS;
using Xunit;

namespace Mid.Tests
{
    /// The masters of the numbered-masters issue: notices, report formats and items (and the
    /// report-definition lists of MidReportHelper), document issues, interest amendments, voucher
    /// transaction types and TDS documents, through their public classes as the user interface
    /// calls them.
    [Collection("Database")]
    public class NumberedMasterTests
    {
        /// <summary>
        /// The fixture is used both to seed rows with Execute and to read single stored values back
        /// with Scalar, so the asserts check what the business classes actually wrote.
        /// </summary>
        private readonly TestDatabase db;

        /// <summary>
        /// xUnit passes in the fixture of the Database collection here, so every test in this class
        /// works against the same TestDatabase instance.
        /// </summary>
        public NumberedMasterTests(TestDatabase db)
        {
            this.db = db;
        }

        /// A new row of the table with the stamps a form fills and the values given in pairs
        /// (column, value), added to the table.
        private static DataRow newRow(DataSet ds, string table, string idColumn, string id, params object[] values)
        {
            // The table must exist in ds and must have idColumn, LocID, PhID, EDt and TNo columns,
            // or the indexers throw. Each call takes a fresh TNo from
            // BusinessHelper.getTranNumber. The row is added before it is returned, so a caller
            // can still edit it (as the Pname edits do) and the edit stays in the same data set.
            DataRow row = ds.Tables[table].NewRow();
            row[idColumn] = id;
            row["LocID"] = TestDatabase.LocID;
            row["PhID"] = "PH01";
            row["EDt"] = DateTime.Now;
            if (row.Table.Columns.Contains("MID")) row["MID"] = "M1";
            if (row.Table.Columns.Contains("UN")) row["UN"] = "tester";
            row["TNo"] = BusinessHelper.getTranNumber();
            // values is read two at a time: an even index holds a column name and must be a
            // string, and the next index holds its value. An odd count makes values[i + 1] throw
            // IndexOutOfRangeException. A null value is written as DBNull.Value, so a null
            // argument leaves the column empty.
            for (int i = 0; i < values.Length; i += 2)
                row[(string)values[i]] = values[i + 1] ?? DBNull.Value;
            ds.Tables[table].Rows.Add(row);
            return row;
        }

        /// <summary>
        /// Joins the ErrorMsg column of the first ErrorData table with "|" in row order, so two
        /// messages compare as "first|second". An ErrorData with no rows gives an empty string.
        /// </summary>
        private static string errors(ErrorData errorData)
        {
            return string.Join("|", errorData.Tables[0].Rows.Cast<DataRow>().Select(r => r["ErrorMsg"].ToString()));
        }

        /// <summary>
        /// Returns the only row of the first table and fails the test when the query returned no
        /// rows or more than one.
        /// </summary>
        private static DataRow single(DataSet ds)
        {
            return Assert.Single(ds.Tables[0].Rows.Cast<DataRow>());
        }

        /// <summary>
        /// Reads one column of every row of the first table as strings, in the order the query
        /// returned them. DBNull becomes an empty string through ToString.
        /// </summary>
        private static string[] values(DataSet ds, string column)
        {
            return ds.Tables[0].Rows.Cast<DataRow>().Select(r => r[column].ToString()).ToArray();
        }

        #region Notices

        /// <summary>
        /// The report name is the notice name plus ".rpt", so NM1 starts with a file name that
        /// updateLocalDevLayout later replaces.
        /// </summary>
        private static NoticeMastDS newNotice(string id, string name, string actID)
        {
            NoticeMastDS ds = new NoticeMastDS();
            newRow(ds, "NoticeMast", "NoticeMastID", id, "Name", name, "NoticeActId", actID, "RepName", name + ".rpt");
            return ds;
        }

        /// <summary>
        /// Two acts are seeded, one under the loan-asset super account and one under deposit
        /// liabilities. The act a notice is given decides which list it appears in.
        /// </summary>
        [Fact]
        public void NoticesForLoansAndDepositsAreKeptAndADuplicateNameIsRefused()
        {
            db.Execute("INSERT INTO NoticeAct (NoticeActId, Name, AcSuperId) VALUES ('NAL', 'Loan notice', '#ACMASLOANSASSET'), ('NAD', 'Deposit notice', '#ACMASDEPOSITLIABILITIES')");
            db.Execute("INSERT INTO LocSec (LocSecId, Name) VALUES ('PH01', 'Head office')");
            NoticeMast notice = new NoticeMast();
            Assert.True(notice.insert(newNotice("NM1", "Overdue loan", "NAL"), new ErrorData()));
            Assert.True(notice.insert(newNotice("NM2", "Deposit maturity", "NAD"), new ErrorData()));

            ErrorData errorData = new ErrorData();
            // NM3 differs from NM1 only in id and act and is still refused with a single message,
            // so the name check covers all acts. The count afterwards shows no row was written.
            Assert.False(notice.insert(newNotice("NM3", "Overdue loan", "NAD"), errorData));
            Assert.Equal("Duplicate Notice Name,Verify", errors(errorData));
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM NoticeMast WHERE NoticeMastId = 'NM3'"));

            // The loan list holds only NM1 and the deposit list only NM2, each chosen by the super
            // account of its notice's act. getDepositNoticeAct likewise returns only the deposit
            // act.
            Assert.Equal("NM1", single(notice.getLoanNoticeList("NoticeMast.LocId = 'L01'"))["NoticeMastID"]);
            Assert.Equal("NM2", single(notice.getDepositNoticeList("NoticeMast.LocId = 'L01'"))["NoticeMastID"]);
            Assert.Equal("NAD", single(notice.getDepositNoticeAct())["NoticeActID"]);
            Assert.Equal("NM2", notice.getNoticeMastIdByName("Deposit maturity"));
            // BrName is expected to be the name of the LocSec row seeded as PH01, the value newRow
            // writes to PhID.
            Assert.Equal("Head office", notice.getNoticeListWithLoc().Tables[0].Select("NoticeMastID = 'NM1'")[0]["BrName"]);

            // The test expects updateLocalDevLayout to store the new report name and to set
            // LayoutType to 1.
            notice.updateLocalDevLayout("NM1", "overdue-local.rpt");
            DataRow layout = notice.getByNoticeMastID("NM1").Tables[0].Rows[0];
            Assert.Equal("overdue-local.rpt", layout["RepName"]);
            Assert.Equal(1, Convert.ToInt32(layout["LayoutType"]));

            // Delete is given a data set freshly filled from the database, not the one used to
            // insert. Afterwards the loan list is empty and looking up the old name returns null.
            NoticeMastDS ds = new NoticeMastDS();
            notice.fillByID(ds, "NM1");
            Assert.True(notice.delete(ds, new ErrorData()));
            Assert.Empty(notice.getLoanNoticeList("NoticeMast.LocId = 'L01'").Tables[0].Rows);
            Assert.Null(notice.getNoticeMastIdByName("Overdue loan"));
        }

        #endregion

        #region Reports

        /// <summary>
        /// The RepMast row must be added to ds first, because the line takes its RepMastID from
        /// RepMast row 0. isOwn, baseID and ownID go to IsOwnRepItem, RepItemBaseId and
        /// RepItemMastId, and order goes to PrintOrder.
        /// </summary>
        private static void newRepDet(RepMastDS ds, string id, string description, int isOwn, string baseID, string ownID, int order)
        {
            newRow(ds, "RepDet", "RepDetID", id, "RepMastID", ds.Tables["RepMast"].Rows[0]["RepMastID"], "Description", description,
                "IsOwnRepItem", isOwn, "RepItemBaseId", baseID, "RepItemMastId", ownID, "PrintOrder", order);
        }

        /// <summary>
        /// RepMastId ties the item to its format, whose lines are the ones a computed detail may
        /// point at.
        /// </summary>
        private static RepItemDS newRepItem(string id, string name, string repMastID)
        {
            RepItemDS ds = new RepItemDS();
            newRow(ds, "RepItemMast", "RepItemMastID", id, "Name", name, "RepMastId", repMastID);
            // The user interface shows the name of the report line an item is computed from.
            ds.Tables["RepItemDet"].Columns.Add("CalcRepDetName");
            return ds;
        }

        /// <summary>
        /// In these tests, sourceType 1 details name an account in acMastID and sourceType 2
        /// details name a report line in calcRepDetID. CalcRepMastId is filled only when a line is
        /// named, and then with the item's own RepMastId, so a computed detail built here points
        /// into the item's own format. CalcRepDetName receives the line id.
        /// </summary>
        private static DataRow newRepItemDet(RepItemDS ds, string id, int sourceType, string acMastID, string calcRepDetID)
        {
            return newRow(ds, "RepItemDet", "RepItemDetID", id, "RepItemMastID", ds.Tables["RepItemMast"].Rows[0]["RepItemMastID"],
                "RepSourceType", sourceType, "AcmastId", acMastID, "CalcRepMastId", calcRepDetID == null ? null : ds.Tables["RepItemMast"].Rows[0]["RepMastId"],
                "CalcRepDetId", calcRepDetID, "CalcRepDetName", calcRepDetID);
        }

        /// <summary>
        /// Seeds report names under two parents, links RN1 to RM1, and adds one account. RI1 draws
        /// on the cash account directly while RI2 is computed from line RD1, so the list checks
        /// cover both kinds of detail.
        /// </summary>
        [Fact]
        public void ReportFormatsAndTheirItemsAreKeptAndListed()
        {
            db.Execute("INSERT INTO RepName (RepNameId, Name, ParentId, RepOrder) VALUES ('RN1', 'Form IX', '#RBIREP', 1), ('RN2', 'BDP 1', '#BDPREP', 2)");
            db.Execute("INSERT INTO RepNameDet (RepNameDetId, RepNameId, RepMastId) VALUES ('RND1', 'RN1', 'RM1')");
            db.Execute("INSERT INTO AcMast (AcMastId, Account, Name, Type, AcActId, DrCr) VALUES ('AC1', 'Cash', 'Cash', 1, '#CASH', 1)");

            RepMast repMast = new RepMast();
            RepMastDS format = new RepMastDS();
            newRow(format, "RepMast", "RepMastID", "RM1", "Name", "Balance sheet");
            newRepDet(format, "RD1", "Cash in hand", 0, "RI1", null, 1);
            newRepDet(format, "RD2", "Total assets", 0, "RI2", null, 2);
            Assert.True(repMast.insert(format, new ErrorData()));
            // getRepItemMastID returns the base item of a line (RI1 for RD1) even before that item
            // has been inserted.
            Assert.Equal("RI1", repMast.getRepItemMastID("RD1"));

            RepItemMast repItem = new RepItemMast();
            RepItemDS cash = newRepItem("RI1", "Cash", "RM1");
            newRepItemDet(cash, "RID1", 1, "AC1", null);
            Assert.True(repItem.insert(cash, new ErrorData()));
            RepItemDS total = newRepItem("RI2", "Total", "RM1");
            newRepItemDet(total, "RID2", 2, null, "RD1");
            Assert.True(repItem.insert(total, new ErrorData()));

            // The lists take a SQL condition over joined tables. RM1 appears under #RBIREP through
            // RN1's RepNameDet link, and both items are found for RN1 through their format.
            Assert.Equal("Balance sheet", single(repMast.getRepMastList("RepName.ParentId = '#RBIREP'"))["Name"]);
            Assert.Equal("RN1", single(repMast.getRBIRepNames())["RepNameID"]);
            Assert.Equal(new[] { "RD1", "RD2" }, repMast.getRepDetListByRepMastID("RM1").Tables[0].Rows.Cast<DataRow>().Select(r => r["RepDetID"].ToString()));
            Assert.Equal(2, repItem.getRepItemMastList("RepName.RepNameId = 'RN1'").Tables[0].Rows.Count);
            // getRepItems reaches the account name of RI1's type-1 detail, and getCalcRepItems
            // reaches the Description of the line that RI2 is computed from.
            Assert.Equal("Cash", single(repItem.getRepItems("RI1"))["Account"]);
            Assert.Equal("Cash in hand", single(repItem.getCalcRepItems("RI2"))["Description"]);

            // The refilled set holds the header and both lines. Only the header's Remark is
            // changed before update, and getentityproperty reads it back.
            RepMastDS read = new RepMastDS();
            repMast.fillByID(read, "RM1");
            Assert.Equal(2, read.Tables["RepDet"].Rows.Count);
            read.Tables["RepMast"].Rows[0]["Remark"] = "Annual";
            Assert.True(repMast.update(read, new ErrorData()));
            Assert.Equal("Annual", repMast.getentityproperty("RM1").Tables[0].Rows[0]["Remark"]);
        }

        /// <summary>
        /// Both lines are marked as own-item lines. RDX1 gives no own item, and RDX2 gives an own
        /// item equal to its base item. The test expects one message per line, and the whole
        /// format, not just the bad lines, is left unstored.
        /// </summary>
        [Fact]
        public void AReportLineWithOwnItemNeedsAnItemOfItsOwn()
        {
            RepMastDS format = new RepMastDS();
            newRow(format, "RepMast", "RepMastID", "RMX", "Name", "Own items");
            newRepDet(format, "RDX1", "No own item", 1, "RIX", null, 1);
            newRepDet(format, "RDX2", "Own item is the base", 1, "RIX", "RIX", 2);
            ErrorData errorData = new ErrorData();
            Assert.False(new RepMast().insert(format, errorData));
            Assert.Equal(2, errorData.Tables[0].Rows.Count);
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM RepMast WHERE RepMastId = 'RMX'"));
        }

        /// <summary>
        /// Runs the item checks in sequence: blank references on a new item, then a repeated item
        /// name within a format, then a cycle created by an update.
        /// </summary>
        [Fact]
        public void ReportItemsRefuseBlankReferencesDuplicateNamesAndCycles()
        {
            RepMastDS format = new RepMastDS();
            newRow(format, "RepMast", "RepMastID", "RM1C", "Name", "Cycle");
            newRepDet(format, "RC1", "First", 0, "RIC1", null, 1);
            newRepDet(format, "RC2", "Second", 0, "RIC2", null, 2);
            Assert.True(new RepMast().insert(format, new ErrorData()));

            RepItemMast repItem = new RepItemMast();
            ErrorData errorData = new ErrorData();
            RepItemDS blank = newRepItem("RIC1", "First item", "RM1C");
            // One detail of each source type with nothing referenced gives one message per detail,
            // in the order the details were added.
            newRepItemDet(blank, "RICD1", 1, null, null);
            newRepItemDet(blank, "RICD2", 2, null, null);
            Assert.False(repItem.insert(blank, errorData));
            Assert.Equal("Blank Account ref. is found Verify|Blank Report ref. is found Verify", errors(errorData));

            RepItemDS first = newRepItem("RIC1", "First item", "RM1C");
            newRepItemDet(first, "RICD1", 1, "AC9", null);
            Assert.True(repItem.insert(first, new ErrorData()));
            // A repeated name under a new id is not reported through ErrorData. insert is expected
            // to throw, and Assert.Throws matches the exact type Exception, so a derived exception
            // type would not satisfy it.
            RepItemDS same = newRepItem("RIC9", "First item", "RM1C");
            newRepItemDet(same, "RICD9", 1, "AC9", null);
            Assert.Throws<Exception>(() => repItem.insert(same, new ErrorData()));

            // The second item is computed from the first line, whose item is the first item.
            RepItemDS second = newRepItem("RIC2", "Second item", "RM1C");
            DataRow fromFirst = newRepItemDet(second, "RICD3", 2, null, "RC1");
            Assert.True(repItem.insert(second, new ErrorData()));

            // The first item may then not be computed from the second line.
            first = new RepItemDS();
            repItem.fillByID(first, "RIC1");
            first.Tables["RepItemDet"].Columns.Add("CalcRepDetName");
            // RC2's base item is RIC2, which is computed from RC1, whose base item is RIC1. Making
            // RIC1 depend on RC2 therefore closes a loop. The message names the line that closes
            // it, and the new detail is not stored.
            newRepItemDet(first, "RICD4", 2, null, "RC2");
            errorData = new ErrorData();
            Assert.False(repItem.update(first, errorData));
            Assert.Equal("Recursively mentioned Report Item RC2", errors(errorData));
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM RepItemDet WHERE RepItemDetId = 'RICD4'"));
        }

        #endregion

        #region Report-definition lists

        /// <summary>
        /// Builds a small format whose lines form a tree through Pname paths, then checks the
        /// account lists MidReportHelper derives, including items computed from other lines and
        /// from a heading that has no item.
        /// </summary>
        [Fact]
        public void ReportItemsListTheirAccountsThroughTheLinesTheyAreComputedFrom()
        {
            db.Execute("INSERT INTO AcMast (AcMastId, Account, Name, Type, AcActId, DrCr, BalSheet, AcParentId) VALUES " +
                "('RH-CASH', 'Cash', 'Cash', 2, '#CASH', 1, 1, 'RH-GRP'), ('RH-BK1', 'Bank one', 'Bank one', 2, '#BANK', 1, 1, 'RH-GRP'), " +
                "('RH-BK2', 'Bank two', 'Bank two', 2, '#BANK', 1, 1, 'RH-GRP')");
            // A heading without an item over the cash and bank lines, a total of those two lines and
            // a total of the heading.
            RepMastDS format = new RepMastDS();
            newRow(format, "RepMast", "RepMastID", "RH", "Name", "Cash position");
            // Each entry is {RepDetID, base item, Pname}. RH0 is the heading with path RH1 and no
            // item. RH1 and RH2 sit under it as RH1.1 and RH1.2, while RH3 and RH4 carry the
            // totals.
            string[,] lines = { { "RH0", null, "RH1" }, { "RH1", "RHI1", "RH1.1" }, { "RH2", "RHI2", "RH1.2" }, { "RH3", "RHI3", "RH2" }, { "RH4", "RHI4", "RH3" } };
            for (int i = 0; i < lines.GetLength(0); i++)
            {
                newRepDet(format, lines[i, 0], lines[i, 0], 0, lines[i, 1], null, i + 1);
                // Rows[i] is the line just added, because this loop adds the only RepDet rows of
                // the set, in order.
                format.Tables["RepDet"].Rows[i]["Pname"] = lines[i, 2];
            }
            Assert.True(new RepMast().insert(format, new ErrorData()));
            RepItemMast repItem = new RepItemMast();
            RepItemDS item = newRepItem("RHI1", "Cash", "RH");
            newRepItemDet(item, "RHD1", 1, "RH-CASH", null);
            Assert.True(repItem.insert(item, new ErrorData()));
            item = newRepItem("RHI2", "Banks", "RH");
            newRepItemDet(item, "RHD2", 1, "RH-BK1", null);
            newRepItemDet(item, "RHD3", 1, "RH-BK2", null);
            Assert.True(repItem.insert(item, new ErrorData()));
            item = newRepItem("RHI3", "Cash and banks", "RH");
            // RHI3 sums lines RH1 and RH2, so its accounts arrive through two different details,
            // RHD4 and RHD5.
            newRepItemDet(item, "RHD4", 2, null, "RH1");
            newRepItemDet(item, "RHD5", 2, null, "RH2");
            Assert.True(repItem.insert(item, new ErrorData()));
            item = newRepItem("RHI4", "Under the heading", "RH");
            // RHI4 points at RH0, which has no item of its own. The test expects it to collect the
            // accounts of the lines beneath the heading.
            newRepItemDet(item, "RHD6", 2, null, "RH0");
            Assert.True(repItem.insert(item, new ErrorData()));

            MidReportHelper helper = new MidReportHelper();
            DataSet reportLines = helper.getRepItemListByReportMastID("RH");
            // Lines come back in PrintOrder, RH0 to RH4, and carry a BalRound column.
            Assert.Equal(new[] { "RH0", "RH1", "RH2", "RH3", "RH4" }, values(reportLines, "RepDetID"));
            Assert.True(reportLines.Tables[0].Columns.Contains("BalRound"));
            // 'RH1%' matches the heading path RH1 and its children RH1.1 and RH1.2. RH3 (path RH2)
            // and RH4 (path RH3) are left out.
            Assert.Equal(new[] { "RH0", "RH1", "RH2" }, values(helper.getRepItemList("Pname LIKE 'RH1%'"), "RepDetID"));

            Assert.Equal(new[] { "RH-BK1", "RH-BK2" }, values(helper.getRepItAcList("RHI2", false), "AcmastId").OrderBy(id => id));
            // Each account is tagged with the item asked for and the item line it came through.
            DataSet total = helper.getRepItAcList("RHI3", false);
            Assert.Equal(new[] { "RH-BK1 RHD5", "RH-BK2 RHD5", "RH-CASH RHD4" },
                total.Tables[0].Rows.Cast<DataRow>().Select(r => r["AcmastId"] + " " + r["RepItemDetID"]).OrderBy(v => v));
            Assert.All(values(total, "RepItemMastID"), id => Assert.Equal("RHI3", id));
            // Through the heading, RHI4 yields the cash account of RH1 and then both banks of RH2,
            // in that order.
            Assert.Equal(new[] { "RH-CASH", "RH-BK1", "RH-BK2" }, values(helper.getRepItAcList("RHI4", false), "AcmastId"));

            // The result has one row per account per item: RHI1 has one, RHI2 two, RHI3 three
            // through its two lines, and RHI4 three through the heading, nine rows in all.
            Assert.Equal(new[] { "RHI1", "RHI2", "RHI2", "RHI3", "RHI3", "RHI3", "RHI4", "RHI4", "RHI4" },
                values(helper.getRepItAcListByRepMastID("RH"), "RepItemMastID"));
            // Filtering on lines RH1 and RH2 returns their three accounts in line order.
            Assert.Equal(new[] { "RH-CASH", "RH-BK1", "RH-BK2" }, values(helper.getRepItAcListByFilterCondiString("RepDetId IN ('RH1', 'RH2')"), "AcmastId"));
        }

        #endregion

        #region Document issues

        /// <summary>
        /// Every issue is against the SHARE head account. acSubID may be null to issue on the head
        /// alone, and docType picks the kind of document.
        /// </summary>
        private static DocIssueRegDS newIssue(string id, int docType, string acSubID, string ledgerSlNo)
        {
            DocIssueRegDS ds = new DocIssueRegDS();
            newRow(ds, "DocIssueReg", "DocIssueRegID", id, "AcMastID", "SHARE", "AcHeadID", "SHARE", "AcSubID", acSubID,
                "Dt", new DateTime(2024, 6, 1), "IssueDt", new DateTime(2024, 6, 3), "DocType", docType, "LedgerSlno", ledgerSlNo);
            return ds;
        }

        [Fact]
        public void DocumentIssuesAreRegisteredAndListedPerType()
        {
            // ON CONFLICT DO NOTHING makes this a no-op when the branch row already exists.
            db.Execute("INSERT INTO LocSec (LocSecId, Name) VALUES ('L01', 'Main branch') ON CONFLICT DO NOTHING");
            db.Execute("INSERT INTO AcMast (AcMastId, Account, Name, Type) VALUES ('SHARE', 'Share capital', 'Share capital', 1), ('SH-1', 'A1', 'Member one', 3), ('SH-2', 'A2', 'Member two', 3)");
            DocumentIssueRegister register = new DocumentIssueRegister();
            Assert.True(register.insert(newIssue("DI1", 0, "SH-1", "ID-7"), new ErrorData()));
            Assert.True(register.insert(newIssue("DI2", 1, "SH-2", "SC-3"), new ErrorData()));

            // The list expands stored codes: Name comes from the subsidiary account, AcHead from
            // the head account and Branch from the location. DocType 0 is expected to show as "ID
            // CARD ISSUE" and 1 as "SHARE CERTIFICATE ISSUE".
            DataRow card = single(register.getDocIssueList("DocIssueReg.DocType = 0"));
            Assert.Equal("Member one", card["Name"]);
            Assert.Equal("Share capital", card["AcHead"]);
            Assert.Equal("Main branch", card["Branch"]);
            Assert.Equal("ID CARD ISSUE", card["DocType"]);
            Assert.Equal("SHARE CERTIFICATE ISSUE", single(register.getDocIssueList("DocIssueReg.AcSubId = 'SH-2'"))["DocType"]);
            // One issued on the head alone is listed too.
            ErrorData headErrors = new ErrorData();
            // The joined error text is passed as the assertion message, so an unexpected refusal
            // shows its reasons.
            Assert.True(register.insert(newIssue("DI3", 0, null, "ID-8"), headErrors), errors(headErrors));
            Assert.Equal("Share capital", single(register.getDocIssueList("DocIssueReg.LedgerSlNo = 'ID-8'"))["AcHead"]);

            DocIssueRegDS ds = new DocIssueRegDS();
            register.fillByID(ds, "DI2");
            ds.Tables["DocIssueReg"].Rows[0]["Remark"] = "Reissued";
            Assert.True(register.update(ds, new ErrorData()));
            Assert.Equal("Reissued", register.getentityproperty("DI2").Tables[0].Rows[0]["Remark"]);
            Assert.True(register.delete(ds, new ErrorData()));
            Assert.Empty(register.getDocIssueList("DocIssueReg.AcSubId = 'SH-2'").Tables[0].Rows);
            // DI2 went through an insert, an update and a delete, and the test expects three
            // LogMast rows for it.
            Assert.Equal(3L, db.Scalar("SELECT count(*) FROM LogMast WHERE TableName = 'DocIssueReg' AND FactId = 'DI2'"));
        }

        #endregion

        #region Interest amendments

        /// <summary>
        /// Each line gets a new id from BusinessHelper.NewPrimaryID and the parent LOANS. WefDt
        /// falls back to a fixed value when date is null, so only the header Dt is left empty. For
        /// #RBICLR the first part also becomes ElementId, and other types use INT. decimal.Parse
        /// uses the current culture, so rates are written with a period.
        /// </summary>
        private static IntAmendDS newAmendment(string id, string typeID, object date, params string[] lines)
        {
            IntAmendDS ds = new IntAmendDS();
            newRow(ds, "IntAmend", "IntAmendId", id, "AmendTypeId", typeID, "Dt", date);
            foreach (string line in lines)
            {
                // A line is "account:rate" or, for ratios, "element:rate"; an empty account is a
                // blank line of the grid.
                string[] parts = line.Split(':');
                newRow(ds, "IntTran", "IntTranId", BusinessHelper.NewPrimaryID("IntTran"), "IntAmendId", id, "AcParentId", "LOANS",
                    "AcMastId", parts[0], "ElementId", typeID == "#RBICLR" ? parts[0] : "INT", "WefDt", date ?? new DateTime(2024, 6, 1),
                    "IntRate", decimal.Parse(parts[1]));
            }
            return ds;
        }

        /// <summary>
        /// Seeds the #INTAMEND number track for L01 with LastNo 10, the element names and two
        /// loanee accounts.
        /// </summary>
        [Fact]
        public void InterestAmendmentsAreNumberedInSequenceAndListedPerType()
        {
            db.Execute("INSERT INTO NoMast (NoMastId, Name, NoEntryType) VALUES ('#INTAMEND', 'Interest amendment', 0)");
            db.Execute("INSERT INTO NoTrack (NoTrackId, NoMastId, LocId, YrStartDt, LastNo) VALUES ('#INTAMEND|L01|2024-04-01', '#INTAMEND', 'L01', '2024-04-01', 10)");
            db.Execute("INSERT INTO Element (ElementId, ElementName) VALUES ('INT', 'Interest'), ('#CRR', 'CRR')");
            db.Execute("INSERT INTO AcMast (AcMastId, Account, Name, Type) VALUES ('LN-1', 'L1', 'Loanee one', 3), ('LN-2', 'L2', 'Loanee two', 3)");
            IntAmend amend = new IntAmend();
            // The third line has an empty account, and the test expects it to be dropped, leaving
            // two IntTran rows for IA1.
            Assert.True(amend.insert(newAmendment("IA1", "#LNINT", new DateTime(2024, 6, 1), "LN-1:11.5", "LN-2:12", ":9"), new ErrorData()));
            ErrorData errorData = new ErrorData();
            // With no date and only a blank line, both messages are produced and nothing is
            // written.
            Assert.False(amend.insert(newAmendment("IA3", "#LNINT", null, ":10"), errorData));
            Assert.Equal("Enter Reference Date|Interest Amendment not found,Verify", errors(errorData));
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM IntAmend WHERE IntAmendId = 'IA3'"));
            Assert.True(amend.insert(newAmendment("IA2", "#RBICLR", new DateTime(2024, 7, 1), "#CRR:4.5"), new ErrorData()));

            // Numbering continues from LastNo 10: IA1 gets 11 and IA2 gets 12, so the refused IA3
            // consumed no number.
            Assert.Equal("11", db.Scalar("SELECT RefNo FROM IntAmend WHERE IntAmendId = 'IA1'"));
            Assert.Equal("12", db.Scalar("SELECT RefNo FROM IntAmend WHERE IntAmendId = 'IA2'"));
            Assert.Equal(2L, db.Scalar("SELECT count(*) FROM IntTran WHERE IntAmendId = 'IA1'"));
            Assert.Equal("IA1", single(amend.getLoanIntAmendMentList("IntAmend.LocId = 'L01'"))["IntAmendId"]);
            // getIntAmendStatus lists LN-2 with the element name of its line.
            Assert.Equal("Interest", single(amend.getIntAmendStatus("LN-2"))["ElementName"]);
            Assert.Equal(new[] { "Loanee one", "Loanee two" }, amend.getSubNoValuelistByIntAmendId("IA1").Tables[0].Rows.Cast<DataRow>().Select(r => r["Name"].ToString()).OrderBy(n => n));
            DataRow crr = single(amend.getCRRSLRPercentage("#CRR"));
            Assert.Equal(4.5m, Convert.ToDecimal(crr["IntRate"]));
            // The ratio amendment's line is expected to be stored with no account, even though its
            // first part was written to AcMastId.
            Assert.Equal(1L, db.Scalar("SELECT count(*) FROM IntTran WHERE IntAmendId = 'IA2' AND AcMastId IS NULL"));

            // A change that blanks every line leaves no amendment.
            IntAmendDS ds = new IntAmendDS();
            amend.fillByID(ds, "IA1");
            foreach (DataRow tran in ds.Tables["IntTran"].Rows)
                tran["AcMastId"] = "";
            // With every AcMastId empty the update is refused. The set is then refilled so the
            // blanked rows are not carried into the next update.
            Assert.False(amend.update(ds, new ErrorData()));
            ds = new IntAmendDS();
            amend.fillByID(ds, "IA1");
            // Only LN-2's rate changes, and RefNo stays 11, so an update keeps the number assigned
            // on insert.
            ds.Tables["IntTran"].Select("AcMastId = 'LN-2'")[0]["IntRate"] = 12.25m;
            Assert.True(amend.update(ds, new ErrorData()));
            Assert.Equal(12.25m, db.Scalar("SELECT IntRate FROM IntTran WHERE IntAmendId = 'IA1' AND AcMastId = 'LN-2'"));
            Assert.Equal("11", db.Scalar("SELECT RefNo FROM IntAmend WHERE IntAmendId = 'IA1'"));
            Assert.True(amend.delete(ds, new ErrorData()));
            Assert.Empty(amend.getIntAmendStatus("LN-2").Tables[0].Rows);
        }

        #endregion
        #region Voucher transaction types

        /// <summary>
        /// A VoTrAc row with id id + "A" links the type to an account act, and it is added only
        /// when acActID is given.
        /// </summary>
        private static VoTrTypeDS newTrType(string id, string name, string groupID, string acActID)
        {
            VoTrTypeDS ds = new VoTrTypeDS();
            newRow(ds, "VoTrType", "VoTrTypeId", id, "Name", name, "VoParentId", groupID);
            if (acActID != null)
                newRow(ds, "VoTrAc", "VoTrAcID", id + "A", "VoTrTypeId", id, "AcActID", acActID);
            return ds;
        }

        [Fact]
        public void VoucherTransactionTypesTakeTheirGroupsSideAndAreListedPerAccount()
        {
            // The four groups are seeded directly with Type 1, each with its own side, super id
            // and act.
            db.Execute("INSERT INTO VoTrType (VoTrTypeId, Name, Type, VoSuperId, DrCr, VoActId, PrintOrder, LocId, PhId, Mid, EDT) VALUES " +
                "('VG1', 'Receipts', 1, '#RCPT', 2, '#SBGRP', 1, 'L01', 'PH01', 'M1', now()), ('VG2', 'Payments', 1, '#PAY', 1, '#SBGRP', 2, 'L01', 'PH01', 'M1', now()), " +
                "('VG3', 'General', 1, '#GEN', 2, '#GENERAL', 3, 'L01', 'PH01', 'M1', now()), ('VG4', 'Common', 1, '#COM', 1, '#HASSUBCOMMON', 4, 'L01', 'PH01', 'M1', now())");
            db.Execute("INSERT INTO AcMast (AcMastId, Account, Name, Type, AcActId, HasSubAc) VALUES ('VT-SB', 'Savings', 'Savings', 2, '#VTSB', 1), ('VT-RENT', 'Rent', 'Rent', 2, '#VTRENT', 0)");
            VoTrType trType = new VoTrType();
            Assert.True(trType.insert(newTrType("VT1", "Cash deposit", "VG1", "#VTSB"), new ErrorData()));
            Assert.True(trType.insert(newTrType("VT2", "Member's withdrawal", "VG2", "#VTSB"), new ErrorData()));
            ErrorData errorData = new ErrorData();
            // VT3 reuses VT2's name under a different group and is refused, so the name check
            // covers all groups.
            Assert.False(trType.insert(newTrType("VT3", "Member's withdrawal", "VG1", null), errorData));
            Assert.Equal("Duplicate Name,Verify", errors(errorData));
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM VoTrType WHERE VoTrTypeId = 'VT3'"));

            // A type takes the side (DrCr) and the super id of its group.
            DataRow deposit = single(trType.getByID("VT1"));
            Assert.Equal(2, Convert.ToInt32(deposit["Type"]));
            Assert.Equal(2, Convert.ToInt32(deposit["DrCr"]));
            Assert.Equal("#RCPT", deposit["VoSuperId"]);
            Assert.Equal("VT2", trType.getVoTrTypeIdByName("Member's withdrawal"));
            Assert.Equal("VT1", single(trType.getVoTrTypeListByParentID("VG1"))["VoTrTypeId"]);
            // The filter string may end in ORDER BY, which fixes the order compared here.
            Assert.Equal(new[] { "VT1", "VT2" }, values(trType.getVoTrTypeList("VoParentId LIKE 'VG%' ORDER BY VoTrTypeId"), "VoTrTypeId"));
            // The parent list holds the groups, not the types under them. Subset still passes if
            // other groups exist.
            string[] groups = values(trType.getVoTrTypeParentList(), "VoTrTypeId");
            Assert.Subset(new HashSet<string>(groups), new HashSet<string> { "VG1", "VG2", "VG3", "VG4" });
            Assert.DoesNotContain("VT1", groups);

            // Receipts (#1) offer the credit groups of the account's kind, payments (#2) the debit
            // ones; an account with sub-accounts may add the common groups, and an account of a kind
            // no type is linked to gets the general groups.
            Assert.Equal("VG1", single(trType.getVoTrTypeGrpList("VT-SB", "#1"))["VoTrTypeId"]);
            Assert.Equal("VG2", single(trType.getVoTrTypeGrpList("VT-SB", "#2"))["VoTrTypeId"]);
            Assert.Equal(new[] { "VG1", "VG2" }, values(trType.getVoTrTypeGrpList("VT-SB", "#3"), "VoTrTypeId"));
            // With common groups included, the list for VT-SB also holds VG4.
            Assert.Contains("VG4", values(trType.getVoTrTypeGrpListWithCommon("VT-SB", "#3"), "VoTrTypeId"));
            // No type is linked to VT-RENT's act #VTRENT, so the general group VG3 is offered.
            Assert.Contains("VG3", values(trType.getVoTrTypeGrpList("VT-RENT", "#1"), "VoTrTypeId"));

            // fillByID loads the type together with its single VoTrAc link.
            VoTrTypeDS ds = new VoTrTypeDS();
            trType.fillByID(ds, "VT1");
            Assert.Single(ds.Tables["VoTrAc"].Rows);
            ds.Tables["VoTrType"].Rows[0]["Name"] = "Cash deposit at counter";
            Assert.True(trType.update(ds, new ErrorData()));
            Assert.Equal("Cash deposit at counter", single(trType.getentityproperty("VT1"))["Name"]);
            Assert.True(trType.delete(ds, new ErrorData()));
            Assert.Null(trType.getVoTrTypeIdByName("Cash deposit at counter"));
            // After VT1 is deleted, only VT2 still links #VTSB, so its group VG2 is the only one
            // left.
            Assert.Equal("VG2", single(trType.getVoTrTypeGrpList("VT-SB", "#3"))["VoTrTypeId"]);
        }

        #endregion

        #region TDS documents

        /// The customers of the TDS forms: a senior citizen who is a member, a trust, a second
        /// senior citizen, a young customer and one without a PAN.
        private void taxCustomers()
        {
            // ON CONFLICT DO NOTHING lets both tax tests run this setup. TX-P1 is tied to the
            // member account TX-SH1 under TX-SHARE with prefix A. TX-P2 has the #INSTITUTIONS org
            // type and no birth date, and TX-P5 has neither a PAN nor a birth date.
            db.Execute("INSERT INTO TDSFormType (TDSFormTypeId, IntCode, TDSFormTypeName) VALUES ('TF1', 1, 'Form 15G'), ('TF2', 2, 'Form 15H'), ('TF3', 3, 'Form 80G') ON CONFLICT DO NOTHING");
            db.Execute("INSERT INTO ConfigMast (ConfigMastId, Name, NumValue) VALUES ('#CM401', 'Senior citizen age', 60) ON CONFLICT DO NOTHING");
            db.Execute("INSERT INTO AcMast (AcMastId, Account, Name, Type, Pfix, AcParentId, PartyMastId) VALUES ('TX-SHARE', 'Share capital', 'Share capital', 2, 'A', NULL, NULL), " +
                "('TX-SH1', 'A7', 'Ravi', 3, NULL, 'TX-SHARE', 'TX-P1') ON CONFLICT DO NOTHING");
            db.Execute("INSERT INTO PartyMast (PartyMastId, PartyNo, Name, PanNo, BirthDt, MemId, OrgTypeId, Vcno) VALUES " +
                "('TX-P1', 'C1', 'Ravi', 'ABCDE1234F', '1950-05-10', 'TX-SH1', NULL, 1), ('TX-P2', 'C2', 'Temple trust', 'TRUST1234T', NULL, NULL, '#INSTITUTIONS', 2), " +
                "('TX-P3', 'C3', 'Meena', 'MEENA1234M', '1955-01-01', NULL, NULL, 3), ('TX-P4', 'C4', 'Young', 'YOUNG1234Y', '1990-01-01', NULL, NULL, 4), " +
                "('TX-P5', 'C5', 'No PAN', NULL, NULL, NULL, NULL, 5) ON CONFLICT DO NOTHING");
        }

        /// <summary>
        /// FYEdt is the day before the same date one year on, so a year starting on the first of
        /// April ends on the last day of March of the next year.
        /// </summary>
        private static TDSDocMDS newForm(string id, string partyID, int formType, string received, string yearStart, decimal amount)
        {
            TDSDocMDS ds = new TDSDocMDS();
            DateTime start = DateTime.Parse(yearStart);
            newRow(ds, "TDSDocM", "TDSDocMID", id, "PartyMastId", partyID, "FormType", formType, "Dt", DateTime.Parse(received),
                "FYSdt", start, "FYEdt", start.AddYears(1).AddDays(-1), "Amount", amount);
            return ds;
        }

        [Fact]
        public void TaxFormsAreKeptOncePerCustomerAndYearAndListed()
        {
            taxCustomers();
            TDSDocM tds = new TDSDocM();
            // TX1 and TX2 are 15H forms of the same customer in consecutive years, so both are
            // kept. TX5 repeats TX2's customer, form type and year, is expected to throw, and
            // stores nothing.
            Assert.True(tds.insert(newForm("TX1", "TX-P1", 2, "2023-06-01", "2023-04-01", 150000), new ErrorData()));
            Assert.True(tds.insert(newForm("TX2", "TX-P1", 2, "2024-05-20", "2024-04-01", 180000), new ErrorData()));
            Assert.True(tds.insert(newForm("TX3", "TX-P3", 2, "2024-05-25", "2024-04-01", 90000), new ErrorData()));
            Assert.True(tds.insert(newForm("TX4", "TX-P2", 3, "2024-05-21", "2024-04-01", 0), new ErrorData()));
            Assert.Throws<Exception>(() => tds.insert(newForm("TX5", "TX-P1", 2, "2024-07-01", "2024-04-01", 1), new ErrorData()));
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM TDSDocM WHERE TDSDocMId = 'TX5'"));

            // A 15H form counts in its own year; an 80G form in any year; the customer may be found
            // through an account.
            Assert.True(tds.isFormReceived("TX-P1", null, "2024-06-01"));
            // TX-SH1 is TX-P1's member account, so looking up by account reaches the same form.
            Assert.True(tds.isFormReceived(null, "TX-SH1", "2024-06-01"));
            Assert.False(tds.isFormReceived("TX-P1", null, "2022-06-01"));
            // TX-P2's 80G form is found even for a date outside the year it was filed for.
            Assert.True(tds.isFormReceived("TX-P2", null, "2022-06-01"));
            Assert.False(tds.isFormReceived("TX-P4", null, "2024-06-01"));

            Assert.Equal("Form 80G", single(tds.getTDSDocMList("TDSDocM.PartyMastId = 'TX-P2'"))["TDSFormTypeName"]);
            string thisYear = "TDSDocM.FormType = 2 AND TDSDocM.FYSdt = '2024-04-01'";
            DataSet received = tds.getTDSFormReceivedList(thisYear);
            // The two 15H customers of the year come back as C1 then C3. The first row carries the
            // member number and prefix from TX-P1's member account and that account's parent.
            Assert.Equal(new[] { "C1", "C3" }, values(received, "PartyNo"));
            Assert.Equal("A7", received.Tables[0].Rows[0]["MemberNo"]);
            Assert.Equal("A", received.Tables[0].Rows[0]["MemHdPfix"]);
            // TX-P1 filed in both periods, so the comparison leaves only TX-P3, which has a form
            // this year and none in the earlier period.
            Assert.Equal("TX-P3", single(tds.getTDSFormComparisonList(thisYear, "TDSDocM.FormType = 2 AND TDSDocM.FYSdt = '2023-04-01'"))["PartyMastId"]);
            // For TX-P1 the row pairs the current 180000 with the earlier year's single 150000
            // form.
            DataRow basic = single(tds.getITBasicDetails("PartyMast.PartyMastId = 'TX-P1'", 2, "2024-04-01", "2025-03-31", "2024-04-01", "2025-03-31", "2020-04-01"));
            Assert.Equal(180000m, basic["Amount"]);
            Assert.Equal(1L, basic["PvYrFormCount"]);
            Assert.Equal(150000m, basic["PvYrAmount"]);
            // The interest paid in the year on the customer's deposits (ledger #1101) beside the income declared.
            db.Execute("INSERT INTO AcMast (AcMastId, Type, Account, AcParentId, PartyMastId) VALUES ('TX-FDH', 2, 'FD', NULL, NULL), ('TX-FD1', 3, 'FD/1', 'TX-FDH', 'TX-P1')");
            db.Execute("INSERT INTO DepoMast (DepoMastId, AcMastId, AcParentId) VALUES ('TX-DM1', 'TX-FD1', 'TX-FDH')");
            db.Execute("INSERT INTO BillMast (BillMastId, Dt) VALUES ('TX-B1', '2024-06-30'), ('TX-B2', '2023-06-30')");
            db.Execute("INSERT INTO Voucher (VoucherId, BillMastId, AcMastId, AcSubId, Dt, Dr, Cr) VALUES"
                + " ('TX-V1', 'TX-B1', '#1101', 'TX-FD1', '2024-06-30', 2200, 0), ('TX-V2', 'TX-B2', '#1101', 'TX-FD1', '2023-06-30', 900, 0)");
            // Although the filter is 1=1, the test expects exactly one row, for C1.
            DataRow income = single(tds.getITIncomeDetails("1=1", 2, "2024-04-01", "2025-03-31", "2024-04-01", "2025-03-31"));
            Assert.Equal(new object[] { "C1", 180000m, 2200m }, new[] { income["PartyNo"], income["DeclaredIncome"], income["CurPaidInt"] });

            // After TX3 is deleted, TX-P3 has no form for the year.
            TDSDocMDS ds = new TDSDocMDS();
            tds.fillByID(ds, "TX3");
            ds.Tables["TDSDocM"].Rows[0]["Amount"] = 95000m;
            Assert.True(tds.update(ds, new ErrorData()));
            Assert.Equal(95000m, single(tds.getentityproperty("TX3"))["Amount"]);
            Assert.True(tds.delete(ds, new ErrorData()));
            Assert.False(tds.isFormReceived("TX-P3", null, "2024-06-01"));
        }

        /// <summary>
        /// Each refused form gathers all of its messages. TXE1 lacks both PAN and birth date, and
        /// TXE2's birth date is under the age limit. TXE3 is an 80G for a customer without the
        /// institution org type, with a year start one day late. TXE4's year is a previous one.
        /// </summary>
        [Fact]
        public void ATaxFormNeedsAPanAndTheRightCustomerAndYear()
        {
            taxCustomers();
            TDSDocM tds = new TDSDocM();
            string[] refused =
            {
                refusal(tds, newForm("TXE1", "TX-P5", 2, "2024-05-21", "2024-04-01", 0)),
                refusal(tds, newForm("TXE2", "TX-P4", 2, "2024-05-21", "2024-04-01", 0)),
                refusal(tds, newForm("TXE3", "TX-P3", 3, "2024-05-21", "2024-04-02", 0)),
                refusal(tds, newForm("TXE4", "TX-P3", 2, "2024-05-21", "2023-04-01", 0)),
            };
            Assert.Equal(new[]
            {
                "PAN NO. IS not found for this customer, So without PAN Form 15H/15G/80G Receive is restriceted|" +
                    "Form NO.15H Applicable only for Senior Citizen,In this Customer Master Date of birth not mentioned, So without DOB Form 15H Receive is restriceted",
                "Form No.15H Only for Senior Citizen,This Customer Age is not fullfilling Senior Citizen Age Limit",
                "Received for the period(Fin.Year) Start date is not valid,Verify |80G Applicable only for INSTITUTION,Verify Customer Master organisation type",
                "Previous financial period entry is restricted,Verify ",
            }, refused);
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM TDSDocM WHERE TDSDocMId LIKE 'TXE%'"));
        }

        /// <summary>
        /// Asserts that insert refuses the form and returns the joined messages, so the caller
        /// compares each refusal as one string.
        /// </summary>
        private static string refusal(TDSDocM tds, TDSDocMDS form)
        {
            ErrorData errorData = new ErrorData();
            Assert.False(tds.insert(form, errorData));
            return errors(errorData);
        }

        #endregion
    }
}
