/*
 * Runs the account business classes against a real database and checks what they return. Each test
 * first writes ledger heads, sub-accounts and voucher lines with plain SQL through the shared
 * TestDatabase. It then calls the class under test and checks its DataSets, its ErrorData rows and
 * the rows read back with db.Scalar. Small helpers build the input rows, so every expected figure
 * traces back to amounts given to them. Each method chooses its own sign, so a credit may read as
 * a plus in one list and a minus in another. Within a test the steps run in order, because later
 * asserts read the rows that earlier inserts, updates and deletes left.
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
    /// The account jobs (ledger and sub-account balances, sub-accounts opened, changed and listed,
    /// booking accounts, Mkt_ sub-accounts, account maintenance, other asset accounts, the
    /// miscellaneous lists, standing instructions and reminders) on ledger heads and voucher lines
    /// set up here.
    [Collection("Database")]
    public class AccountTests
    {
        /// <summary>
        /// The database fixture xUnit hands in. Most asserts go through its Execute and Scalar, and
        /// its LocID is the default location of the rows made here.
        /// </summary>
        private readonly TestDatabase db;

        /// <summary>
        /// xUnit makes a new instance for each test, so this runs before every test.
        /// </summary>
        public AccountTests(TestDatabase db)
        {
            this.db = db;
            // This language setting is static and shared. The sub-account test expects the new
            // account's Lang column to carry this value.
            Settings.generalSetting.lang = "KN";
        }

        /// <summary>
        /// Writes one AcMast row straight into the table. Account and Name both take name, and
        /// Accountk takes it with K appended, so later list asserts find accounts by their name in
        /// the Account column. The text values are put between single quotes without escaping, so
        /// none may contain a quote. parent, super, act and partyId go through q so that null
        /// becomes SQL NULL. loc defaults to the test location, partyId to none and vcno to 0.
        /// </summary>
        private void account(string id, string name, int type, string parent, string super, string act, int hasSub, int balSheet,
            string loc = TestDatabase.LocID, string partyId = null, int vcno = 0)
        {
            db.Execute("INSERT INTO AcMast (AcMastId, Account, Accountk, Name, Type, AcParentId, AcSuperId, AcActId, HasSubAc, LinkSub,"
                + " BalSheet, Inveffect, LocID, PhID, PartyMastId, Vcno, Pfix, Sfix, IsClosed, PrintOrder, DrCr) VALUES ('" + id + "', '"
                + name + "', '" + name + "K', '" + name + "', " + type + ", " + q(parent) + ", " + q(super) + ", " + q(act) + ", "
                + hasSub + ", 0, " + balSheet + ", 0, '" + loc + "', 'PH01', " + q(partyId) + ", " + vcno + ", '', '', 0, 1, 0)");
        }

        /// <summary>
        /// Writes one voucher line with a new primary id. ac goes into both AcMastId and AcHeadId,
        /// and the sub id goes into AcSubId, so a line on a head alone passes the head as its sub
        /// too. R and T are both 0. The standing-instruction test shows that a line with T = -1
        /// only counts toward a balance once it is approved to 0.
        /// </summary>
        private void voucher(string ac, string sub, string dt, decimal dr, decimal cr, string loc = TestDatabase.LocID)
        {
            db.Execute("INSERT INTO Voucher (VoucherId, AcMastId, AcHeadId, AcSubId, Dt, Dr, Cr, LocID, R, T) VALUES ('"
                + BusinessHelper.NewPrimaryID("Voucher") + "', '" + ac + "', '" + ac + "', '" + sub + "', '" + dt + "', " + dr + ", "
                + cr + ", '" + loc + "', 0, 0)");
        }

        /// <summary>
        /// Quotes a text for the SQL helpers, or gives the bare word NULL for null. So q(null)
        /// yields NULL and q("X") yields 'X'.
        /// </summary>
        private static string q(string value)
        {
            return value == null ? "NULL" : "'" + value + "'";
        }

        /// <summary>
        /// Sets up a top head, under it a savings head with one sub-account and a cash head, and a
        /// separate income head, then checks the ledger and sub-account readers against six voucher
        /// lines. Only the income head has BalSheet 0.
        /// </summary>
        [Fact]
        public void LedgerAndSubAccountBalancesComeFromTheVoucherLines()
        {
            account("AT_DEP", "Deposits", 1, null, "#ACMASDEPOSITLIABILITIES", null, 0, 1);
            account("AT_SB", "Savings", 2, "AT_DEP", "#ACMASDEPOSITLIABILITIES", "#SB", 1, 1);
            account("AT_CASH", "Cash", 2, "AT_DEP", "#ACMASCASH", "#ACACTCASHAT", 0, 1);
            account("AT_INT", "Interest", 2, null, "#ACMASINTINCOME", "#INTAT", 0, 0);
            account("AT_S1", "Ravi", 3, "AT_SB", null, null, 0, 1);
            // Last year: 500 paid in; this year 200 drawn; interest 70 last year, 30 this year.
            voucher("AT_CASH", "AT_CASH", "2024-03-10", 500, 0);
            voucher("AT_SB", "AT_S1", "2024-03-10", 0, 500);
            voucher("AT_SB", "AT_S1", "2024-05-02", 200, 0);
            voucher("AT_CASH", "AT_CASH", "2024-05-02", 0, 200);
            voucher("AT_INT", "AT_INT", "2024-03-15", 0, 70);
            voucher("AT_INT", "AT_INT", "2024-05-20", 0, 30);

            Account ledger = new Account();
            // The earlier-year credit of 500 is the whole opening, because the day's debit is not
            // yet counted.
            Assert.Equal(500m, ledger.getOpbal("AT_SB", "2024-05-02", "#ALL", "#ALL"));
            // 500 credit less 200 debit gives a close of 300.
            Assert.Equal(300m, ledger.getClbal("AT_SB", "2024-05-31", "#ALL", "#ALL"));
            // The close is 30, not 70 + 30 = 100. For this BalSheet 0 head, the earlier-year
            // credit of 70 is not carried into this year's figure.
            Assert.Equal(30m, ledger.getClbal("AT_INT", "2024-05-31", "#ALL", "#ALL"));
            // A location with no lines gives 0 rather than an error.
            Assert.Equal(0m, ledger.getClbal("AT_SB", "2024-05-31", "L99", "#ALL"));
            // The head and sub-account together come to the same 500 - 200 = 300.
            Assert.Equal(300m, ledger.getTotAcBalance("AT_SB", "AT_SB", "AT_S1", "#ALL", "#ALL"));
            Assert.True(ledger.isHasSubAc("AT_SB"));
            Assert.Equal("#ACMASDEPOSITLIABILITIES", ledger.getAcSuperIDByID("AT_SB"));

            // The period row for the savings head holds the opening 500 from before the period,
            // the 200 debit inside it, no credit, and the parent head's name as AcHead.
            DataRow row = ledger.getRandDOpCl("2024-05-01", "2024-05-31", "#ALL", "#ALL", "AT_DEP").Tables[0].Select("AcMastId = 'AT_SB'")[0];
            Assert.Equal(new object[] { 500m, 200m, 0m, "Deposits" }, new[] { row["OpBal"], row["Dr"], row["Cr"], row["AcHead"] });
            // The cash head has debit 500 and credit 200. This list gives 200 - 500 = -300, the
            // opposite sign of the savings head's +300.
            DataTable list = ledger.getClbalList("AcMastId IN ('AT_SB', 'AT_CASH')", "2024-05-31", "#ALL", "#ALL").Tables[0];
            Assert.Equal(-300m, list.Select("AcMastId = 'AT_CASH'")[0]["Amount"]);
            // The two voucher lines on the savings head inside the range give two rows.
            Assert.Equal(2, ledger.getDayWiseRandD("2024-03-01", "2024-05-31", "#ALL", "#ALL", "AT_SB", null, null).Tables[0].Rows.Count);

            SubAccount sub = new SubAccount();
            Assert.Equal(500m, sub.getAcSubOpbal("AT_S1", "AT_SB", "2024-05-02", "#ALL", "#ALL"));
            Assert.Equal(300m, sub.getAcSubClbal("AT_S1", "AT_SB", "2024-05-31", "#ALL", "#ALL"));
            // Starting at the year's opening, the row reads opening 500 + credit 0 - debit 200 =
            // closing 300.
            row = sub.getSubAcRandDWithOpBal("AcSub", "'AT_SB'", "2024-04-01", "2024-05-31", "#ALL", "#ALL", null, null).Tables[0].Rows[0];
            Assert.Equal(new object[] { 500m, 200m, 0m, 300m }, new[] { row["OPBAL"], row["DR"], row["CR"], row["CLBAL"] });
            // The common properties carry the name of the sub-account's parent head.
            Assert.Equal("Savings", sub.getSubAcCommonAcProperties("AT_S1", null).acParentName);
        }

        /// <summary>
        /// Booking accounts sit under a head with HasSubAc set. Each booking is an AcMast row plus
        /// an AcExtra row whose LicExpDt carries the booked date.
        /// </summary>
        [Fact]
        public void BookingAccountsAreNumberedKeptPerDateAndListedWithTheirBalance()
        {
            account("AT_BMH", "Hall bookings", 2, null, "#ACMASOTHERLIAB", "#BM", 1, 1);
            BookMast book = new BookMast();
            Assert.True(book.insert(newBooking("AT_BM1", "Anil", "2024-06-10"), new ErrorData()));
            Assert.True(book.insert(newBooking("AT_BM2", "Beena", "2024-06-11"), new ErrorData()));
            // Booking ids are chosen by the test, but the insert gives the account number: the
            // second booking under the head gets 2.
            Assert.Equal("2", db.Scalar("SELECT Account FROM AcMast WHERE AcMastId = 'AT_BM2'"));

            // The same date and shift again is refused.
            ErrorData errors = new ErrorData();
            // Only the first ErrorData row is read, and Contains checks part of its message.
            Assert.False(book.insert(newBooking("AT_BM3", "Chandra", "2024-06-10"), errors));
            Assert.Contains("Booking Alreday done", errors.Tables[0].Rows[0]["ErrorMsg"].ToString());

            BookMastDS ds = new BookMastDS();
            // fillByID loads the saved booking. The change made in the loaded DataSet is what
            // update writes.
            book.fillByID(ds, "AT_BM1");
            ds.Tables["AcMast"].Rows[0]["Name"] = "Anil Kumar";
            Assert.True(book.update(ds, new ErrorData()));
            Assert.Equal("Anil Kumar", book.getentityproperty("AT_BM1").Tables[0].Rows[0]["Name"]);
            // The two stored bookings are listed under the head; the refused third is not.
            Assert.Equal(2, book.getBookingDateList("AcMast.AcParentId = 'AT_BMH'").Tables[0].Rows.Count);

            voucher("AT_BMH", "AT_BM1", "2024-06-01", 0, 1500);
            // The three filters are passed as SQL text. The credit of 1500 on the first booking is
            // the only non-zero balance under the head.
            DataTable balances = book.getBookMastBalance("voucher.AcMastId = 'AT_BMH'", "LedgBalance.Bal <> 0", "1=1", null).Tables[0];
            Assert.Equal(new object[] { "AT_BM1", 1500m }, new[] { balances.Rows[0]["AcSubId"], balances.Rows[0]["Bal"] });

            ds = new BookMastDS();
            book.fillByID(ds, "AT_BM2");
            // The second booking is loaded first so that the DataSet holds its rows. After delete,
            // one booking remains in the list.
            Assert.True(book.delete(ds, new ErrorData()));
            Assert.Single(book.getBookMastListByCondi("AcMast.AcParentId = 'AT_BMH'").Tables[0].Rows);
        }

        /// <summary>
        /// Builds the two rows a booking insert is given: the AcMast row under the booking head and
        /// its AcExtra row. They are linked by AcMastId, and the AcExtra id is the account id with
        /// X appended.
        /// </summary>
        private static BookMastDS newBooking(string id, string name, string date)
        {
            BookMastDS ds = new BookMastDS();
            DataRow row = ds.Tables["AcMast"].NewRow();
            row["AcMastId"] = id;
            row["AcParentId"] = "AT_BMH";
            row["Name"] = name;
            // Every booking shares this opening date, so only LicExpDt tells the bookings' dates
            // apart.
            row["AcOpenDt"] = "2024-06-01";
            row["LocID"] = TestDatabase.LocID;
            row["PhID"] = "PH01";
            ds.Tables["AcMast"].Rows.Add(row);
            DataRow extra = ds.Tables["AcExtra"].NewRow();
            extra["AcExtraId"] = id + "X";
            extra["AcMastId"] = id;
            extra["LicExpDt"] = date;
            extra["IgnorePay"] = 0;
            ds.Tables["AcExtra"].Rows.Add(extra);
            return ds;
        }

        /// <summary>
        /// The head's number series in NoMast has prefix M. The customer row supplies the address
        /// that the insert copies onto the account.
        /// </summary>
        [Fact]
        public void MktSubAccountsKeepTheirDetailsAndTakeTheirCustomersFields()
        {
            account("AT_MKT", "Market customers", 2, null, "#ACMASSUNDRYDEBTORS", "#MKT", 1, 1);
            db.Execute("INSERT INTO NoMast (NoMastId, NoEntryType, Pfix, Sfix) VALUES ('AT_MKT', 0, 'M', '')");
            db.Execute("INSERT INTO PartyMast (PartyMastId, Name, Add1, PanNo) VALUES ('AT_P1', 'Meera Traders', 'Main Road', 'ABCDE1234F')");
            // A handler of the typed AcmastK table hears a row added.
            Mkt_SubAcDS.AcmastKDataTable kTable = (Mkt_SubAcDS.AcmastKDataTable)new Mkt_SubAcDS().Tables["AcmastK"];
            string heard = null;
            // The handler records the added row's id and its DataRowAction, so the expected text
            // is the id, a space and Add.
            kTable.AcmastKRowChanged += (sender, e) => heard = e.Row["AcMastKId"] + " " + e.Action;
            // Rows.Add with a single value fills only the table's first column.
            kTable.Rows.Add("AT_K0");
            Assert.Equal("AT_K0 Add", heard);
            Mkt_SubAc mkt = new Mkt_SubAc();
            Mkt_SubAcDS ds = newMktAccount("AT_P1");
            Assert.True(mkt.insert(ds, new ErrorData()));
            // The insert replaces the first id given in the row and writes the new one back into
            // the DataSet, so the id is read from ds after the call.
            string id = ds.Tables["AcMast"].Rows[0]["AcMastId"].ToString();
            // The id is the head id with -1 appended, and the account number is the series prefix
            // M followed by 1.
            Assert.Equal(new object[] { "AT_MKT-1", "M1" }, new[] { id, db.Scalar("SELECT Account FROM AcMast WHERE AcMastId = 'AT_MKT-1'") });
            // The test never sets Add1; it comes from the customer's PartyMast row.
            Assert.Equal("Main Road", db.Scalar("SELECT Add1 FROM AcMast WHERE AcMastId = 'AT_MKT-1'"));

            ds = new Mkt_SubAcDS();
            mkt.fillByID(ds, id);
            // The reloaded module is the one inserted, and AcExtra's AcSubBaseId points at the
            // account itself.
            Assert.Equal(new object[] { "ERP", "AT_MKT-1" }, new[] { ds.Tables["Mkt_Module"].Rows[0]["ModuleID"], ds.Tables["AcExtra"].Rows[0]["AcSubBaseId"] });
            // The same module twice is refused.
            DataRow module = ds.Tables["Mkt_Module"].NewRow();
            module["Mkt_ModuleId"] = "AT_MOD2";
            module["ModuleID"] = "ERP";
            ds.Tables["Mkt_Module"].Rows.Add(module);
            ErrorData errors = new ErrorData();
            // update returns false and puts the duplicate message in the first ErrorData row.
            Assert.False(mkt.update(ds, errors));
            Assert.Equal("Duplicate...Modules are Repeated !", errors.Tables[0].Rows[0]["ErrorMsg"]);
            // The same added row, now with a different module, passes, and two module rows end up
            // stored for the account.
            module["ModuleID"] = "PAYROLL";
            Assert.True(mkt.update(ds, new ErrorData()));
            // count(*) comes back from PostgreSQL as bigint, hence the long 2L.
            Assert.Equal(2L, db.Scalar("SELECT count(*) FROM Mkt_Module WHERE AcMastId = 'AT_MKT-1'"));

            // This delete keeps the row and sets R to 2. The delete mark in the maintenance test
            // sets R to 1 instead.
            Assert.True(mkt.delete(ds, new ErrorData()));
            Assert.Equal(2, Convert.ToInt32(db.Scalar("SELECT R FROM AcMast WHERE AcMastId = 'AT_MKT-1'")));
        }

        /// <summary>
        /// Builds an account row that satisfies the typed table's not-null columns. Every column
        /// refusing DBNull first gets an empty string, today's date or a zero of its type, because
        /// Rows.Add throws on a missing required value. Unlike newInstruction, this also overwrites
        /// any default the typed table had already put in.
        /// </summary>
        private static Mkt_SubAcDS newMktAccount(string partyId)
        {
            Mkt_SubAcDS ds = new Mkt_SubAcDS();
            DataRow row = ds.Tables["AcMast"].NewRow();
            foreach (DataColumn column in row.Table.Columns)
            {
                if (!column.AllowDBNull)
                    row[column] = column.DataType == typeof(string) ? (object)string.Empty
                        : column.DataType == typeof(DateTime) ? (object)DateTime.Today : Convert.ChangeType(0, column.DataType);
            }
            // The insert replaces AT_NEW with the account's real id.
            row["AcMastId"] = "AT_NEW";
            row["AcParentId"] = "AT_MKT";
            row["PartyMastId"] = partyId;
            row["AcOpenDt"] = "2024-06-01";
            row["LocId"] = TestDatabase.LocID;
            row["PhId"] = "PH01";
            ds.Tables["AcMast"].Rows.Add(row);
            // The AcmastK row is given only its own id.
            DataRow k = ds.Tables["AcmastK"].NewRow();
            k["AcMastKId"] = "AT_NEWK";
            ds.Tables["AcmastK"].Rows.Add(k);
            // A single value fills only the first column of the AcExtra row.
            ds.Tables["AcExtra"].Rows.Add("AT_NEWX");
            // One module, ERP, goes in with the account; the update step later adds a second.
            DataRow module = ds.Tables["Mkt_Module"].NewRow();
            module["Mkt_ModuleId"] = "AT_MOD1";
            module["ModuleID"] = "ERP";
            ds.Tables["Mkt_Module"].Rows.Add(module);
            return ds;
        }

        /// <summary>
        /// Every account except one sits at the active location read from the company settings,
        /// with Vcno 1, 2 and 5. The account at L77 also has Vcno 1.
        /// </summary>
        [Fact]
        public void AccountMaintenanceRenumbersRevokesAndMarksDeletedOnlyWhereAllowed()
        {
            string here = Settings.companyInfo.ActivePHID;
            account("AT_FD", "Fixed deposits", 2, null, "#ACMASDEPOSITLIABILITIES", "#FD", 1, 1, here);
            account("AT_F1", "One", 3, "AT_FD", null, null, 0, 1, here, null, 1);
            account("AT_F2", "Two", 3, "AT_FD", null, null, 0, 1, here, null, 2);
            account("AT_F5", "Five", 3, "AT_FD", null, null, 0, 1, here, null, 5);
            account("AT_FX", "Elsewhere", 3, "AT_FD", null, null, 0, 1, "L77", null, 1);
            // Sets each sub-account's number text to its Vcno, so the numbers read 1, 2, 5 and 1.
            db.Execute("UPDATE AcMast SET Account = CAST(Vcno AS varchar) WHERE AcParentId = 'AT_FD'");
            SubAcMaintenance maintenance = new SubAcMaintenance();

            ErrorData errors = new ErrorData();
            // The three refused calls below add to one ErrorData, so their messages read back in
            // call order. This successful renumbering to 3 adds no row, since exactly three
            // messages are expected.
            Assert.True(maintenance.changeAccountNumber("AT_FD", "AT_F1", number(3), errors));
            Assert.Equal("3", db.Scalar("SELECT Account FROM AcMast WHERE AcMastId = 'AT_F1'"));
            // 3 is now taken by the account renumbered just above.
            Assert.False(maintenance.changeAccountNumber("AT_FD", "AT_F2", number(3), errors));
            // 9 lies above 5, the highest Vcno under the head, so it is refused.
            Assert.False(maintenance.changeAccountNumber("AT_FD", "AT_F2", number(9), errors));
            // The L77 account is not at the active location.
            Assert.False(maintenance.changeAccountNumber("AT_FD", "AT_FX", number(4), errors));
            Assert.Equal(new[] { "This Account Number already found", "Account Number Greater than 5 is not allowed",
                "Other Branches Account number modifications is not allowed" },
                errors.Tables[0].Rows.Cast<DataRow>().Select(r => r["ErrorMsg"].ToString()));

            // An account with a balance stays; one without is marked deleted.
            voucher("AT_FD", "AT_F2", "2024-05-05", 0, 1000, here);
            // The refused delete mark below also adds its message; only the return values are
            // checked.
            errors = new ErrorData();
            Assert.False(maintenance.setDeleteMarkForAccount("AT_FD", "AT_F2", errors));
            Assert.True(maintenance.setDeleteMarkForAccount("AT_FD", "AT_F5", errors));
            // The marked account stays in the table with R set to 1.
            Assert.Equal(1, Convert.ToInt32(db.Scalar("SELECT R FROM AcMast WHERE AcMastId = 'AT_F5'")));

            // Closes the account by hand with a bill id, so that revoking has something to undo.
            // The count then checks that both fields are cleared.
            db.Execute("UPDATE AcMast SET IsClosed = 1, BillMastId = 'AT_BILL' WHERE AcMastId = 'AT_F2'");
            Assert.True(maintenance.revokeClosedAccount("AT_F2", new ErrorData()));
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM AcMast WHERE AcMastId = 'AT_F2' AND (IsClosed <> 0 OR BillMastId IS NOT NULL)"));

            // A caste changed on the accounts and on the members of groups.
            db.Execute("UPDATE AcMast SET CasteId = 'AT_CA1' WHERE AcMastId = 'AT_F1'");
            db.Execute("INSERT INTO PartyMem (PartyMemId, Code, Name, CasteId) VALUES ('AT_PM1', '01', 'Group member', 'AT_CA1')");
            // The "#cast" type changes the caste id both in AcMast and in PartyMem. The single
            // scalar reads both values joined by |.
            Assert.True(maintenance.changeCustomerAllmastReference("#cast", "AT_CA1", "AT_CA2"));
            Assert.Equal("AT_CA2|AT_CA2", db.Scalar("SELECT CasteId || '|' || (SELECT CasteId FROM PartyMem WHERE PartyMemId = 'AT_PM1') FROM AcMast WHERE AcMastId = 'AT_F1'"));
        }

        /// <summary>
        /// Builds a Number with no prefix or suffix, so its text is just the digits. number(3)
        /// gives vcNo 3 and no "3", which matches the Account text set from Vcno.
        /// </summary>
        private static Common.Model.Number number(int vcNo)
        {
            return new Common.Model.Number { pPfix = string.Empty, sPfix = string.Empty, vcNo = vcNo, no = vcNo.ToString() };
        }

        /// <summary>
        /// Only the head with the other-assets super id is listed; the loan head is not, though
        /// both have sub-accounts and BalSheet 1.
        /// </summary>
        [Fact]
        public void OtherAssetAccountsLeaveOutDepositsLoansAndShares()
        {
            account("AT_OA", "Sundry debtors", 2, null, "#ACMASOTHERASSETS", "#OA", 1, 1);
            account("AT_LN", "Loans", 2, null, "#ACMASLOANSASSET", "#LN", 1, 1);
            DataTable list = new MidAccount().getPartyOtherAssetLiabiltyAcList().Tables[0];
            Assert.Single(list.Select("AcMastId = 'AT_OA'"));
            Assert.Empty(list.Select("AcMastId = 'AT_LN'"));
        }

        /// <summary>
        /// The savings head has NoEntryType 0 and prefix SB. The current-account head has
        /// NoEntryType 1 and prefix C, and its rows below carry their own number.
        /// </summary>
        [Fact]
        public void SubAccountsAreOpenedNumberedChangedAndDeleted()
        {
            account("AT_SBH", "Savings bank", 2, null, "#ACMASDEPOSITLIABILITIES", "#SB", 1, 1);
            account("AT_CAH", "Current accounts", 2, null, "#ACMASDEPOSITLIABILITIES", "#CA", 1, 1);
            db.Execute("INSERT INTO NoMast (NoMastId, NoEntryType, Pfix, Sfix) VALUES ('AT_SBH', 0, 'SB', ''), ('AT_CAH', 1, 'C', '')");
            db.Execute("INSERT INTO PartyMast (PartyMastId, Name, Add1) VALUES ('AT_P3', 'Kamala', 'Temple Street')");
            MidSubAc sub = new MidSubAc();

            // Numbered from the head's series, with the customer's address and the opening debit.
            SubAccountDS ds = newSubAccount("AT_SBH", "Kamala", "AT_P3");
            Assert.True(sub.insert(ds, new ErrorData()));
            // The new id is read back from the DataSet after the insert.
            string id = ds.Tables["AcMast"].Rows[0]["AcMastId"].ToString();
            // A second account without a customer takes the next number, SB2.
            Assert.True(sub.insert(newSubAccount("AT_SBH", "Girija", null), new ErrorData()));
            // The joined row shows SB1, the customer's Add1, Type 3, the opening debit of 250
            // stored as OpAmt -250.00, AcSubBaseId pointing at the account itself, and the
            // language set in the constructor.
            Assert.Equal("SB1|Temple Street|3|-250.00|" + id + "|KN", db.Scalar("SELECT Account || '|' || Add1 || '|' || Type || '|' || OpAmt"
                + " || '|' || AcSubBaseId || '|' || Lang FROM AcMast JOIN AcOp USING (AcMastId) JOIN AcExtra USING (AcMastId)"
                + " JOIN AcmastK USING (AcMastId) WHERE AcMastId = '" + id + "'"));
            Assert.Equal(2L, db.Scalar("SELECT count(*) FROM AcMast WHERE AcParentId = 'AT_SBH' AND Account IN ('SB1', 'SB2')"));

            // A number given by hand stays; the same number again, or an unknown customer, is refused and nothing is written.
            SubAccountDS manual = newSubAccount("AT_CAH", "Hari", null);
            // Account text and Vcno are set together, as C7 and 7.
            manual.Tables["AcMast"].Rows[0]["Account"] = "C7";
            manual.Tables["AcMast"].Rows[0]["Vcno"] = 7;
            Assert.True(sub.insert(manual, new ErrorData()));
            // The same C7 again, now with a customer id that has no PartyMast row.
            manual = newSubAccount("AT_CAH", "Hari again", "AT_NOPE");
            manual.Tables["AcMast"].Rows[0]["Account"] = "C7";
            manual.Tables["AcMast"].Rows[0]["Vcno"] = 7;
            ErrorData errors = new ErrorData();
            Assert.False(sub.insert(manual, errors));
            // One insert returns both refusals: the customer message first, then the code #CMAC2
            // as it stands.
            Assert.Equal(new[] { "Customer ID AT_NOPE not found, verify", "#CMAC2" },
                errors.Tables[0].Rows.Cast<DataRow>().Select(r => r["ErrorMsg"].ToString()));
            Assert.Equal(1L, db.Scalar("SELECT count(*) FROM AcMast WHERE AcParentId = 'AT_CAH'"));

            // Changed as loaded (the customer's name stays the account's); an entry-mode account waits for approval (T = -1).
            ds = new SubAccountDS();
            // Loaded through the data-access class directly, giving the DataSet that update takes.
            new Mid.DAL.MidSubAcDB().fillByID(ds, id);
            ds.Tables["AcMast"].Rows[0]["Name"] = "Kamala Devi";
            ds.Tables["AcMast"].Rows[0]["Contactperson"] = "Ravi";
            Assert.True(sub.update(ds, new ErrorData()));
            // Name, contact person and number are read back in one string.
            Assert.Equal("Kamala|Ravi|SB1", db.Scalar("SELECT Name || '|' || Contactperson || '|' || Account FROM AcMast WHERE AcMastId = '" + id + "'"));
            // The entry-mode insert numbers in the same series, so after SB1 and SB2 it takes SB3.
            Assert.True(sub.insertupdateEntryMode(newSubAccount("AT_SBH", "Mohan", null), new ErrorData(), EntryEnum.Insert));
            Assert.Equal(-1, Convert.ToInt32(db.Scalar("SELECT T FROM AcMast WHERE AcParentId = 'AT_SBH' AND Account = 'SB3'")));
            // ds still holds the first account as loaded, so that account goes. The list ordered
            // by Vcno keeps SB2 and SB3.
            Assert.True(sub.delete(ds, new ErrorData()));
            Assert.Equal(new object[] { "SB2", "SB3" }, sub.getSubAcMastList("AcParentId = 'AT_SBH'", "Vcno").Tables[0].Rows.Cast<DataRow>().Select(r => r["Account"]));
        }

        /// <summary>
        /// Starts from the blank rows the business helpers create. After Clear, SetPrimaryId and
        /// CreateBlank, the code reads Rows[0] of both AcMast and AcOp without adding them, so
        /// those calls must leave a row in each. A null partyId becomes DBNull, and the opening
        /// debit is 250.
        /// </summary>
        private static SubAccountDS newSubAccount(string head, string name, string partyId)
        {
            SubAccountDS ds = new SubAccountDS();
            ds.Clear();
            BusinessHelper.SetPrimaryId(ds);
            BusinessHelper.CreateBlank(ds, "AcMast", BusinessHelper.getTranNumber());
            DataRow row = ds.Tables["AcMast"].Rows[0];
            row["AcParentId"] = head;
            row["Name"] = name;
            row["PartyMastId"] = (object)partyId ?? DBNull.Value;
            row["AcOpenDt"] = "2024-06-01";
            row["LocId"] = TestDatabase.LocID;
            row["SecId"] = "S01";
            row["PhId"] = "PH01";
            ds.Tables["AcOp"].Rows[0]["OpDr"] = 250m;
            return ds;
        }

        /// <summary>
        /// Builds a deposit head with two sub-accounts: one with a customer, and one without that
        /// is later closed by a bill. It adds a sub-account whose head does not exist and a voucher
        /// line on a sub id with no account.
        /// </summary>
        [Fact]
        public void SubAccountListsAndBalancesComeFromTheVoucherLines()
        {
            account("AT_RD", "Recurring deposits", 2, null, "#ACMASDEPOSITLIABILITIES", "#RD", 1, 1);
            account("AT_IP", "Interest payable", 2, null, "#ACMASOTHERLIAB", "#INTP", 0, 1);
            account("AT_OTH", "Other dues", 2, null, "#ACMASOTHERLIAB", "#OTH", 1, 1);
            db.Execute("INSERT INTO PartyMast (PartyMastId, PartyNo, Name) VALUES ('AT_P2', 'P-2', 'Suma')");
            account("AT_R1", "Suma RD", 3, "AT_RD", null, null, 0, 1, TestDatabase.LocID, "AT_P2", 1);
            account("AT_R2", "Ganga RD", 3, "AT_RD", null, null, 0, 1, TestDatabase.LocID, null, 2);
            account("AT_ORPH", "Orphan", 3, "AT_GONE", null, null, 0, 1);
            voucher("AT_RD", "AT_R1", "2024-05-01", 0, 600);
            voucher("AT_RD", "AT_R2", "2024-05-01", 0, 40);
            voucher("AT_RD", "AT_LOST", "2024-05-01", 0, 1);
            // This line is written by hand. It is booked to the interest-payable account with the
            // deposit head in AcHeadId and the first deposit account as sub. The linked lists
            // below find its 25 through it.
            db.Execute("INSERT INTO Voucher (VoucherId, AcMastId, AcHeadId, AcSubId, Dt, Dr, Cr, LocID, R, T) VALUES"
                + " ('AT_VIP', 'AT_IP', 'AT_RD', 'AT_R1', '2024-05-31', 0, 25, 'L01', 0, 0)");
            db.Execute("INSERT INTO BillMast (BillMastId, Dt) VALUES ('AT_CLOSE', '2024-06-15')");
            // The second account is closed by a bill dated before the cut-off used later.
            db.Execute("UPDATE AcMast SET IsClosed = 1, BillMastId = 'AT_CLOSE' WHERE AcMastId = 'AT_R2'");
            db.Execute("UPDATE AcMast SET AcOpenDt = '2023-04-01', QuickAdd = 1 WHERE AcMastId = 'AT_R1'");
            db.Execute("UPDATE AcMast SET LinkSub = 1 WHERE AcMastId = 'AT_IP'");
            // The AcOp row gives the first account an opening credit of 600, separate from its
            // voucher line.
            db.Execute("INSERT INTO AcOp (AcOpId, AcMastId, OpCr, OpAmt) VALUES ('AT_OP1', 'AT_R1', 600, 600)");
            MidSubAc lists = new MidSubAc();

            // This list gives a credit as a minus: the 600 credit reads -600.
            DataTable bal = lists.getAcBalList("AT_RD", TestDatabase.LocID, "2024-06-30").Tables[0];
            Assert.Equal(-600m, bal.Select("AcSubId = 'AT_R1'")[0]["Bal"]);
            // The opening list reads OpAmt 600 from the AcOp row.
            Assert.Equal(600m, lists.getAcSubOpBalList("AT_RD", TestDatabase.LocID, "2024-04-01", "1=1").Tables[0].Rows[0]["OpAmt"]);
            // Only the 25 on the interest account comes back. It appears under the first deposit
            // account, with the deposit head's name as AcParentName.
            DataRow linked = lists.getLinkedSubAcBalListByPartyMastID("AT_IP", "AT_P2", "2024-06-30").Tables[0].Rows[0];
            Assert.Equal(new object[] { "AT_R1", 25m, "Recurring deposits" }, new[] { linked["AcSubId"], linked["Bal"], linked["AcParentName"] });
            // The same 25 appears with Cr as its status.
            DataRow other = lists.getOtherAssetLiabiltyByPartyMastID("AT_P2", "2024-06-30").Tables[0].Select("LinkAcMastid = 'AT_IP'")[0];
            Assert.Equal(new object[] { "AT_R1", 25m, "Cr" }, new[] { other["AcMastId"], other["Balance"], other["BalStatus"] });
            // The closed account is listed because its closing bill's date meets the second
            // filter.
            Assert.Equal("AT_R2", lists.getCloseAccountList("AcSub.AcParentId = 'AT_RD'", "BillMast.Dt <= '2024-06-30'").Tables[0].Rows[0]["AcMastId"]);
            // The balance filter keeps only balances above 100: the 600 passes and the 40 does
            // not.
            DataTable status = lists.getShortSubAcBalStatus("AcSub.AcParentId = 'AT_RD'", "2024-06-30", "LEDGBALANCE.BAL > 100", "2024-04-01").Tables[0];
            Assert.Equal(new object[] { "AT_R1", 600m }, new[] { status.Rows[0]["AcMastId"], status.Rows[0]["Bal"] });

            // Customers whose accounts come to 500 or more: the account rows, or one total per customer.
            DataTable party = lists.getPartyWiseLedgeBalance("AcSub.AcParentId = 'AT_RD'", "2024-06-30", 500, 0).Tables[0];
            Assert.Equal(new object[] { "AT_P2", "AT_R1", 600m }, new[] { party.Rows[0]["PartyMastId"], party.Rows[0]["AcMastId"], party.Rows[0]["Bal"] });
            // A last argument of 1 gives one row per customer, and the single customer here gives
            // one row.
            Assert.Single(lists.getPartyWiseLedgeBalance("AcSub.AcParentId = 'AT_RD'", "2024-06-30", 500, 1).Tables[0].Rows);
            // 700 is above the 600 total, so no customer qualifies.
            Assert.Empty(lists.getPartyWiseLedgeBalance("AcSub.AcParentId = 'AT_RD'", "2024-06-30", 700, 0).Tables[0].Rows);

            // The customers' accounts with their permanent address and balance.
            db.Execute("INSERT INTO PartyAddress (AddressId, PartyMastId, AddCategoryId, Name, Add1) VALUES ('AT_AD2', 'AT_P2', '#PA', 'Suma', 'Lake road')");
            // The fifth argument names the address category #PA. The row brings that address's
            // Add1 with the balance of 600.
            DataRow address = lists.getCommonddQueryByCondi("AcMast.AcParentId = 'AT_RD'", "1=1", "#ALL", "", "#PA").Tables[0].Rows[0];
            Assert.Equal(new object[] { "AT_R1", "Lake road", 600m }, new[] { address["AcMastId"], address["Add1"], address["BAL"] });

            // Ids that point nowhere: a sub-account without its head, a voucher line on no account.
            Assert.Single(lists.getInvalidGroupIdSubAcList().Tables[0].Select("AcMastId = 'AT_ORPH'"));
            // The voucher line on AT_LOST is reported with the table named VOUCHER.
            Assert.Single(lists.getInvalidAcSubIdList().Tables[0].Select("TableName = 'VOUCHER' AND AcSubId = 'AT_LOST'"));

            // Balances taken over from the earlier book, nominees missing, a minor's account under its guardian.
            db.Execute("INSERT INTO AcExtra (AcExtraId, AcMastId, ExtCode) VALUES ('AT_XR1', 'AT_R1', 'OLD-7'), ('AT_XR2', 'AT_R2', DEFAULT)");
            // Two migrated lines: OLD-7 matches the first account's ExtCode, and OLD-9 matches
            // none.
            db.Execute("INSERT INTO Mig_Voucher (Mig_VoucherId, U_AcmastId, U_Account, Cr) VALUES ('AT_MG1', 'OLD-7', '7', 450), ('AT_MG2', 'OLD-9', '9', 80)");
            // The matched 450 is the amount brought in.
            Assert.Equal(450m, lists.getAcsubImportAmountList("AcSub.AcParentId = 'AT_RD'").Tables[0].Rows[0]["Amount"]);
            // The unmatched OLD-9 heads the not-imported list.
            Assert.Equal("OLD-9", lists.getAcsubNonImportAmountList("AcSub.AcParentId = 'AT_RD'").Tables[0].Rows[0]["U_AcmastId"]);
            // The account is pending while it has no Nominee row; once one is added it drops out.
            Assert.Single(lists.getSubAcNomineeDetailsPendingList("AcSubAll.AcParentId = 'AT_RD'").Tables[0].Select("AcMastId = 'AT_R1'"));
            db.Execute("INSERT INTO Nominee (NomineeId, AcMastId, Name) VALUES ('AT_NM1', 'AT_R1', 'Ramu')");
            Assert.Empty(lists.getSubAcNomineeDetailsPendingList("AcSubAll.AcParentId = 'AT_RD'").Tables[0].Select("AcMastId = 'AT_R1'"));
            // A minor customer with the earlier customer as guardian. The credit of 100 on the
            // minor's account appears when the guardian is asked for.
            db.Execute("INSERT INTO PartyMast (PartyMastId, Name, Minor, GnPartyMastId) VALUES ('AT_P4', 'Chinnu', 1, 'AT_P2')");
            account("AT_M4", "Chinnu RD", 3, "AT_OTH", null, null, 0, 1, TestDatabase.LocID, "AT_P4", 9);
            voucher("AT_OTH", "AT_M4", "2024-05-01", 0, 100);
            Assert.Equal(100m, lists.getMinorLinkedPartyAcBalList("AT_P2", "2024-06-30", "2024-04-01").Tables[0].Rows[0]["Bal"]);

            // A customer's further account opened from one of his accounts.
            DataRow source = new Mid.DAL.MidSubAcDB().cmdStringRun("SELECT AcSub.*, '' AS NewAcNo FROM AcSub WHERE AcMastId = 'AT_R1'").Tables[0].Rows[0];
            string newId = null;
            // The new account's id comes back through the ref argument.
            Assert.True(lists.createNewOtherSubAcMaster(source, "AT_OTH", "2024-06-20", 0, new ErrorData(), ref newId));
            // The new account sits under the other head with number 1. It keeps the source's
            // customer and name and records the source head in AcSubParentId.
            Assert.Equal("AT_OTH|1|AT_P2|Suma|AT_RD", db.Scalar("SELECT AcParentId || '|' || Account || '|' || PartyMastId || '|' || Name || '|' || AcSubParentId"
                + " FROM AcSub WHERE AcMastId = '" + newId + "'"));
        }

        /// <summary>
        /// All lines are at a new branch. The bank credit of 3000 falls after the cut-off and is
        /// left out.
        /// </summary>
        [Fact]
        public void CashBankInvestmentAndDirectorListsComeFromTheVoucherLines()
        {
            db.Execute("INSERT INTO LocSec (LocSecId, Name, BrPfix) VALUES ('AT_L2', 'Town branch', 'TB')");
            account("#C", "Cash", 2, null, "#ACMASCASH", "#ACACTCASHAT", 0, 1);
            account("AT_BK", "SBI savings", 2, null, "#ACMASBANKACCOUNTS", "#ACACTBANK", 0, 1);
            account("AT_IFD", "SBI deposit", 2, null, "#ACMASINVESTMENTS", "#IFD", 0, 1);
            db.Execute("UPDATE AcMast SET Grade = 'A' WHERE AcMastId IN ('AT_BK', 'AT_IFD')");
            voucher("#C", "#C", "2024-05-10", 5000, 0, "AT_L2");
            voucher("AT_BK", "AT_BK", "2024-05-10", 20000, 0, "AT_L2");
            voucher("AT_IFD", "AT_IFD", "2024-05-10", 100000, 0, "AT_L2");
            voucher("AT_BK", "AT_BK", "2024-07-05", 0, 3000, "AT_L2");
            MidSubAc lists = new MidSubAc();

            DataRow cash = lists.getCashAndBankBalanceList("2024-06-30").Tables[0].Select("LocId = 'AT_L2'")[0];
            // The branch appears by its name, with cash 5000 and bank 20000.
            Assert.Equal(new object[] { "Town branch", 5000m, 20000m }, new[] { cash["Name"], cash["Bal"], cash["BankBal"] });
            // Grade A picks both graded accounts: bank 20000 and deposit 100000.
            DataTable investments = lists.getInvestmentBalanceList("2024-06-30", "A").Tables[0];
            Assert.Equal(new object[] { 20000m, 100000m }, new[] { investments.Select("Account = 'SBI savings'")[0]["Bal"], investments.Select("Account = 'SBI deposit'")[0]["Bal"] });

            // A director in office, with the loan of his customer (member P7's).
            ModuleTests.member7(db);
            account("AT_DIR", "Directors", 2, null, "#ACMASOTHERLIAB", "#DIRECTORS", 1, 1);
            account("AT_D7", "Director P7", 3, "AT_DIR", null, null, 0, 1, TestDatabase.LocID, "P7", 1);
            // An HrAcExtra row for the director account with a ServEntryDt inside the date range.
            db.Execute("INSERT INTO HrAcExtra (HrAcExtraId, AcMastId, ServEntryDt) VALUES ('AT_HR7', 'AT_D7', '2023-01-01')");
            DataSet directors = lists.getDirectorsList("2020-01-01", "2024-06-30", TestDatabase.LocID, false, false, false, "2024-04-01", "2024-04-01");
            Assert.Equal("AT_D7", directors.Tables[0].Rows[0]["AcMastId"]);
            // The second table ties loan PL7 with balance 10000 to the director account through
            // BaseAcmastId.
            Assert.Equal(new object[] { "AT_D7", "PL7", 10000m }, new[] { directors.Tables[1].Rows[0]["BaseAcmastId"], directors.Tables[1].Rows[0]["LNACCOUNT"], directors.Tables[1].Rows[0]["LNBAL"] });
            // With the fifth argument true, the second table is empty.
            Assert.Empty(lists.getDirectorsList("2020-01-01", "2024-06-30", TestDatabase.LocID, false, true, false, "2024-04-01", "2024-04-01").Tables[1].Rows);
        }

        /// <summary>
        /// The number series AT_NCL has prefix CL/ and is reached through the AllMast row AT_ACCL,
        /// which newClosing puts in VcTypeSubId.
        /// </summary>
        [Fact]
        public void AccountsAreClosedByTheirClosingEntryAndOpenAgainWhenItGoes()
        {
            account("AT_CLH", "Closing deposits", 2, null, "#ACMASDEPOSITLIABILITIES", "#SB", 1, 1);
            account("AT_CL1", "Gopal", 3, "AT_CLH", null, null, 0, 1);
            account("AT_CL2", "Leela", 3, "AT_CLH", null, null, 0, 1);
            db.Execute("INSERT INTO NoMast (NoMastId, NoEntryType, Pfix, Sfix) VALUES ('AT_NCL', 0, 'CL/', '')");
            db.Execute("INSERT INTO AllMast (AllMastId, NoMastId, SecId) VALUES ('AT_ACCL', 'AT_NCL', 'S01')");
            AcCloseMast closing = new AcCloseMast();
            // Filter text for the open accounts under the head, used before and after each change.
            string open = "AcParentId = 'AT_CLH' AND IsClosed = 0";
            Assert.Equal(new object[] { "AT_CL1", "AT_CL2" }, closing.getNonTranAcmastList(open).Tables[0].Rows.Cast<DataRow>().Select(r => r["AcSubId"]));

            // Gopal's account closed on 20 June: the entry numbered and kept, the account closed by it.
            Assert.True(closing.insert(newClosing("AT_ACB1", "2024-06-20", "AT_CL1"), new ErrorData()));
            // V.Dt::date drops any time part so the date reads as plain text. The four rows share
            // BillMastId.
            Assert.Equal("CL/1|2024-06-20|Account closed|AT_ACB1E", db.Scalar("SELECT B.Pfix || B.BillNo || '|' || V.Dt::date || '|' || N.Narration || '|' || E.BillExtraId"
                + " FROM BillMast B JOIN VoMast V USING (BillMastId) JOIN Narration N USING (BillMastId) JOIN BillExtra E USING (BillMastId) WHERE B.BillMastId = 'AT_ACB1'"));
            Assert.Equal("1|AT_ACB1", db.Scalar("SELECT IsClosed || '|' || BillMastId FROM AcMast WHERE AcMastId = 'AT_CL1'"));
            // Assert.Single also returns the single row, which is then checked.
            DataRow closed = Assert.Single(closing.getSubNoValuelistByBillmastId("AT_ACB1").Tables[0].Rows.Cast<DataRow>());
            Assert.Equal(new object[] { "Gopal", "AT_CLH", "AT_CL1" }, new[] { closed["Account"], closed["AcHeadId"], closed["AcSubId"] });
            // The closed account drops out of the open list.
            Assert.Equal(new object[] { "AT_CL2" }, closing.getNonTranAcmastList(open).Tables[0].Rows.Cast<DataRow>().Select(r => r["AcSubId"]));

            // Changed to Leela's account: Gopal's opens again and hers is closed.
            AcCloseMastDS ds = new AcCloseMastDS();
            closing.fillByID(ds, "AT_ACB1");
            // Only the VoMast sub id changes, and update then moves the closing from one account
            // to the other.
            ds.Tables["VoMast"].Rows[0]["AcSubId"] = "AT_CL2";
            Assert.True(closing.update(ds, new ErrorData()));
            // string_agg shows exactly one account now tied to the bill.
            Assert.Equal("AT_CL2|1", db.Scalar("SELECT string_agg(AcMastId || '|' || IsClosed, ',') FROM AcMast WHERE BillMastId = 'AT_ACB1'"));
            Assert.Equal(0, Convert.ToInt32(db.Scalar("SELECT IsClosed FROM AcMast WHERE AcMastId = 'AT_CL1'")));

            // Deleted: the entry is marked deleted and Leela's account opens again.
            Assert.True(closing.delete(ds, new ErrorData()));
            // Each of the four rows is kept with R = 2.
            Assert.Equal("2|2|2|2", db.Scalar("SELECT B.R || '|' || V.R || '|' || N.R || '|' || E.R FROM BillMast B JOIN VoMast V USING (BillMastId)"
                + " JOIN Narration N USING (BillMastId) JOIN BillExtra E USING (BillMastId) WHERE B.BillMastId = 'AT_ACB1'"));
            // No account keeps the bill id, and none under the head stays closed.
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM AcMast WHERE BillMastId = 'AT_ACB1' OR (AcParentId = 'AT_CLH' AND IsClosed <> 0)"));
            Assert.Empty(closing.getSubNoValuelistByBillmastId("AT_ACB1").Tables[0].Rows);

            // A closing dated in the next financial year is refused and nothing is written.
            ErrorData errors = new ErrorData();
            // The message ties the refusal to the financial year.
            Assert.False(closing.insert(newClosing("AT_ACB2", "2025-04-02", "AT_CL1"), errors));
            Assert.Contains("not in the current financial year", errors.Tables[0].Rows[0]["ErrorMsg"].ToString());
            // Zero bills with that id plus zero closed accounts under the head sum to 0.
            Assert.Equal(0L, db.Scalar("SELECT (SELECT count(*) FROM BillMast WHERE BillMastId = 'AT_ACB2') + (SELECT count(*) FROM AcMast WHERE IsClosed <> 0 AND AcParentId = 'AT_CLH')"));
        }

        /// A closing entry of the account as the form makes it: the bill, its extra row, the
        /// account's VoMast line and the narration.
        private static AcCloseMastDS newClosing(string id, string date, string acSubId)
        {
            // Each row is built by closingRow from column and value pairs. The bill id gives the
            // other rows their ids by appending E, V or N.
            AcCloseMastDS ds = new AcCloseMastDS();
            // VcTypeSubId points at the AllMast row whose NoMast series numbers the bill.
            ds.Tables["BillMast"].Rows.Add(closingRow(ds, "BillMast", id, "Dt", date, "VcTypeId", "#7", "VcTypeSubId", "AT_ACCL", "MID", "M1", "UN", "tester"));
            ds.Tables["BillExtra"].Rows.Add(closingRow(ds, "BillExtra", id + "E", "BillMastId", id));
            ds.Tables["VoMast"].Rows.Add(closingRow(ds, "VoMast", id + "V", "BillMastId", id, "AcMastId", "AT_CLH", "AcHeadId", "AT_CLH", "AcSubId", acSubId));
            ds.Tables["Narration"].Rows.Add(closingRow(ds, "Narration", id + "N", "BillMastId", id, "Narration", "Account closed"));
            return ds;
        }

        /// <summary>
        /// Sets the id column named after the table (BillMastId for BillMast) plus location and
        /// PhID. It then reads values two at a time as a column name and its value. An odd count
        /// makes values[i + 1] run past the end and throw.
        /// </summary>
        private static DataRow closingRow(DataSet ds, string table, string id, params object[] values)
        {
            DataRow row = ds.Tables[table].NewRow();
            row[table + "Id"] = id;
            row["LocID"] = TestDatabase.LocID;
            row["PhID"] = "PH01";
            for (int i = 0; i < values.Length; i += 2)
                row[(string)values[i]] = values[i + 1];
            return row;
        }

        [Fact]
        public void MiscListsAndUpdatesWorkOnTheirMasters()
        {
            // A loan in credit and a deposit in debit; the loan head's NPA class passed to its loans.
            account("AT_LNH", "Gold loans", 2, null, "#ACMASLOANSASSET", "#LJL", 1, 1);
            account("AT_DPH", "Fixed deposits", 2, null, "#ACMASDEPOSITLIABILITIES", "#FD", 1, 1);
            account("AT_L1", "L-1", 3, "AT_LNH", null, null, 0, 1);
            account("AT_DP1", "D-1", 3, "AT_DPH", null, null, 0, 1);
            db.Execute("INSERT INTO LoanMast (LoanMastId, AcMastId, AcParentId) VALUES ('AT_LM1', 'AT_L1', 'AT_LNH')");
            db.Execute("INSERT INTO DepoMast (DepoMastId, AcMastId, AcParentId) VALUES ('AT_DM1', 'AT_DP1', 'AT_DPH')");
            voucher("AT_LNH", "AT_L1", "2024-05-01", 1000, 0);
            voucher("AT_LNH", "AT_L1", "2024-06-01", 0, 1300);
            voucher("AT_DPH", "AT_DP1", "2024-06-01", 50, 0);
            MIScClass misc = new MIScClass();
            // The loan has a debit of 1000 and then a credit of 1300, leaving a credit of 300 that
            // is listed as 300.
            Assert.Equal(300m, misc.getLoanMinusBalList(TestDatabase.LocID, "2024-06-30", "2024-04-01").Tables[0].Select("Account = 'L-1'")[0]["Bal"]);
            // The deposit's debit of 50 reads -50.
            Assert.Equal(-50m, misc.getDepositMinusBalList(TestDatabase.LocID, "2024-06-30", "2024-04-01").Tables[0].Select("Account = 'D-1'")[0]["Bal"]);
            // At the earlier cut-off the loan has only its 1000 debit, so it is not listed.
            Assert.Empty(misc.getLoanMinusBalList(TestDatabase.LocID, "2024-05-31", "2024-04-01").Tables[0].Select("Account = 'L-1'"));
            db.Execute("UPDATE AcMast SET NpaLnCode = 'B' WHERE AcMastId = 'AT_LNH'");
            // The head's NpaLnCode is passed to its loans, so LoanViewAll shows B for the loan.
            misc.updateNpaLnCode("AT_LNH");
            Assert.Equal("B", db.Scalar("SELECT NpaLnCode FROM LoanViewAll WHERE AcMastId = 'AT_L1'"));

            // Local-language names kept, one master merged into another, undo rules and documents listed.
            DataTable names = new DataTable();
            // A table of id and AccountK pairs. Select() with no filter hands all of its rows to
            // langUpdate.
            names.Columns.Add("AcMastId");
            names.Columns.Add("AccountK");
            names.Rows.Add("AT_LNH", "Chinnada saala");
            Assert.True(misc.langUpdate("AcMast", names.Select()));
            Assert.Equal("Chinnada saala", misc.getByMISCTableID("#ACMAST").Tables[0].Select("AcMastId = 'AT_LNH'")[0]["AccountK"]);
            db.Execute("INSERT INTO AllMast (AllMastId, Type, Name, PhId) VALUES ('AT_OC8', 2, 'Farmer', 'PH01'), ('AT_OC9', 2, 'Agriculturist', 'PH01')");
            db.Execute("UPDATE AcMast SET CasteId = 'AT_OC8' WHERE AcMastId = 'AT_DP1'");
            db.Execute("INSERT INTO PartyMem (PartyMemId, Code, Name, CasteId) VALUES ('AT_PM2', '02', 'Group member', 'AT_OC8')");
            DataTable merge = new DataTable();
            merge.Columns.Add("OldmastId");
            merge.Columns.Add("NewmastId");
            merge.Rows.Add("AT_OC8", "AT_OC9");
            DataSet changes = new DataSet();
            changes.Tables.Add(merge);
            // Merges AT_OC8 into AT_OC9. AcMast and PartyMem move to the new id, and the old
            // AllMast row gets R = 2.
            Assert.True(misc.mergeMastId(changes, "#CASTE"));
            Assert.Equal("AT_OC9|AT_OC9|2", db.Scalar("SELECT CasteId || '|' || (SELECT CasteId FROM PartyMem WHERE PartyMemId = 'AT_PM2') || '|' || (SELECT R FROM AllMast WHERE AllMastId = 'AT_OC8') FROM AcMast WHERE AcMastId = 'AT_DP1'"));
            // The merged-away master no longer appears in the #ALLMAST list.
            Assert.Empty(misc.getByMISCTableID("#ALLMAST").Tables[0].Select("AllMastId = 'AT_OC8'"));
            db.Execute("INSERT INTO MenuItem (MenuItemID, MenuName) VALUES ('AT_MI1', 'Cash receipt')");
            db.Execute("INSERT INTO UndoRule (UndoRuleId, FactId, mid, Reason, EDT) VALUES ('AT_U1', 'AT_B1', 'AT_MI1', 'Wrong amount', '2024-06-01')");
            // The rule's mid joins the menu item, giving its MenuName.
            Assert.Equal("Cash receipt", misc.getUndoRuleList("UndoRule.FactId = 'AT_B1'").Tables[0].Rows[0]["MenuName"]);
            db.Execute("INSERT INTO LocSec (LocSecId, Name) VALUES ('AT_L3', 'Hill branch')");
            db.Execute("INSERT INTO DocMast (DocMastId, Type, PhId, DocName) VALUES ('AT_DOC1', 2, 'AT_L3', 'Pass book'), ('AT_DOC2', 1, 'AT_L3', 'Ledger')");
            DataTable docs = misc.getDocItemsWithLoc().Tables[0];
            // The Type 2 document at the new branch is listed with the branch name; the Type 1
            // document is not.
            Assert.Equal("Hill branch", docs.Select("DocMastId = 'AT_DOC1'")[0]["BrName"]);
            Assert.Empty(docs.Select("DocMastId = 'AT_DOC2'"));
        }

        /// <summary>
        /// Three heads with one sub-account each. The savings account gets a credit of 2000, and
        /// both deposit accounts get an AcExtra row with IsStndInstuYN 0.
        /// </summary>
        [Fact]
        public void StandingInstructionsAreKeptListedWhilePendingAndStopped()
        {
            account("AT_SIS", "SI savings", 2, null, "#ACMASDEPOSITLIABILITIES", "#SB", 1, 1);
            account("AT_SIR", "SI recurring", 2, null, "#ACMASDEPOSITLIABILITIES", "#RD", 1, 1);
            account("AT_SIL", "SI loans", 2, null, "#ACMASLOANSASSET", "#LPL", 1, 1);
            account("AT_S11", "SB-11", 3, "AT_SIS", null, null, 0, 1);
            account("AT_R11", "RD-11", 3, "AT_SIR", null, null, 0, 1);
            account("AT_L11", "LN-11", 3, "AT_SIL", null, null, 0, 1);
            db.Execute("INSERT INTO AcExtra (AcExtraId, AcMastId, IsStndInstuYN) VALUES ('AT_X11', 'AT_S11', 0), ('AT_X12', 'AT_R11', 0)");
            // ON CONFLICT DO NOTHING keeps this insert from failing when #SINTRU already exists.
            db.Execute("INSERT INTO NoMast (NoMastId, NoEntryType, Pfix, Sfix) VALUES ('#SINTRU', 0, 'SI', '') ON CONFLICT DO NOTHING");
            voucher("AT_SIS", "AT_S11", "2024-05-01", 0, 2000);
            StInstMast si = new StInstMast();

            // 500 a month from the savings account into the recurring deposit from 5 June: numbered,
            // both accounts marked, pending on 30 June (not on 1 June) with the debit account's balance.
            StInstMastDS ds = newInstruction("AT_SIS", "AT_S11", "AT_SIR", "AT_R11", 0, 1);
            Assert.True(si.insert(ds, new ErrorData(), "2024-04-01"));
            // The instruction's id is read back from the DataSet after the insert.
            string id = ds.Tables["StInstMast"].Rows[0]["StInstMastId"].ToString();
            // Prefix SI, number 1 and the debit head, followed by 2: the insert set each account's
            // flag to 1.
            Assert.Equal("SI|1|AT_SIS|2", db.Scalar("SELECT Pfix || '|' || StInstNo || '|' || DrAcHeadId || '|' || (SELECT sum(IsStndInstuYN) FROM AcExtra"
                + " WHERE AcMastId IN ('AT_S11', 'AT_R11')) FROM StInstMast WHERE StInstMastId = '" + id + "'"));
            Assert.Equal(id, si.getLastStInstMastID("LocId = 'L01'"));
            string pendingCondition = "StInstRefSum.StInstMastId = '" + id + "'";
            DataRow pending = si.getPendingSInstruList(pendingCondition, "StInstAll.IsStop = 0", "2024-06-30", "2024-04-01").Tables[0].Rows[0];
            // The debit account's balance of 2000 comes back with BalInOut 1.
            Assert.Equal(new object[] { "SB-11", "RD-11", 2000m, 1 }, new[] { pending["DrAccount"], pending["CrAccount"], pending["DRSUBBAL"], Convert.ToInt32(pending["BalInOut"]) });
            // On a date before its FromDt the instruction is not yet pending.
            Assert.Equal(0, si.getTotPendingSInstrutions(pendingCondition, "StInstAll.IsStop = 0", "2024-06-01", "2024-04-01"));
            // The pending row's reference leads back to this instruction.
            Assert.Equal(id, si.getStIRefMastByID(pending["StIRefMastID"].ToString()).Tables[0].Rows[0]["FactStInstMastId"]);
            DataRow register = si.getStandingInstructionRegister("StInstAll.DrAcmastId = 'AT_SIS'", "StInstAll.FromDt <= '2024-06-30'", null).Tables[0].Rows[0];
            // StInstNo reads as text, and EndDtStatus is empty.
            Assert.Equal(new object[] { "1", string.Empty }, new[] { register["StInstNo"], register["EndDtStatus"] });

            // A loan account may not pay, nor an account pay itself; a due amount is not a fixed instalment.
            ErrorData errors = new ErrorData();
            // Debit and credit are the same loan account and AmountType is 0, so three checks fail
            // at once, in the order asserted.
            Assert.False(si.insert(newInstruction("AT_SIL", "AT_L11", "AT_SIL", "AT_L11", 0, 0), errors, "2024-04-01"));
            Assert.Equal(new[] { "Both Debit And Credit Account same is not allowed", "Debit Account Should not be Loan Account", "Amount type should be Fixed" },
                errors.Tables[0].Rows.Cast<DataRow>().Select(r => r["ErrorMsg"].ToString()));
            // Only the first instruction is listed; the refused one wrote no row.
            Assert.Single(si.getStInstMastListByCondi("DrAcmastId IN ('AT_SIS', 'AT_SIL')").Tables[0].Rows);
            // Two ledger accounts with no sub-accounts are not the same account.
            account("AT_SIG1", "SI rent", 2, null, "#ACMASOTHERLIAB", null, 0, 1);
            account("AT_SIG2", "SI suspense", 2, null, "#ACMASOTHERLIAB", null, 0, 1);
            errors = new ErrorData();
            // Both sub ids are null and the insert passes. If it fails, the joined messages show
            // in the assert's text.
            Assert.True(si.insert(newInstruction("AT_SIG1", null, "AT_SIG2", null, 0, 1), errors, "2024-04-01"), string.Join("|", errors.Tables[0].Rows.Cast<DataRow>().Select(r => r["ErrorMsg"])));

            // Changed as loaded; stopped; deleted with its references.
            ds = new StInstMastDS();
            si.fillByID(ds, id);
            // Both loads run before update.
            si.fillExtraTablesByID(ds, id);
            ds.Tables["StInstMast"].Rows[0]["Amount"] = 600m;
            Assert.True(si.update(ds, new ErrorData(), "2024-04-01"));
            Assert.Equal(600m, si.getentityproperty(id).Tables[0].Rows[0]["Amount"]);
            // Stops by the flag call with a later date. Nothing is then pending a month later, and
            // the stop reason is written.
            Assert.True(si.updateIsStopFlag(si.getentityproperty(id).Tables[0].Select(), "2024-07-01"));
            Assert.Equal(0, si.getTotPendingSInstrutions(pendingCondition, "StInstAll.IsStop = 0", "2024-07-31", "2024-04-01"));
            Assert.Equal("AUTO-NOT APPLICABLE", db.Scalar("SELECT StopReason FROM StInstMast WHERE StInstMastId = '" + id + "'"));
            // A second one stopped through its entry: stopped, its pending reference closed.
            StInstMastDS second = newInstruction("AT_SIS", "AT_S11", "AT_SIR", "AT_R11", 0, 1);
            Assert.True(si.insert(second, new ErrorData(), "2024-04-01"));
            string secondId = second.Tables["StInstMast"].Rows[0]["StInstMastId"].ToString();
            second = new StInstMastDS();
            si.fillByID(second, secondId);
            si.fillExtraTablesByID(second, secondId);
            // Stopping through update: IsStop and StopDt are set on the loaded row.
            second.Tables["StInstMast"].Rows[0]["IsStop"] = 1;
            second.Tables["StInstMast"].Rows[0]["StopDt"] = "2024-06-20";
            Assert.True(si.update(second, new ErrorData(), "2024-04-01"));
            // The live tracking rows sum to one in and one out.
            Assert.Equal("1|1|1", db.Scalar("SELECT IsStop || '|' || (SELECT sum(StiIn) || '|' || sum(StiOut) FROM StIRefTrack WHERE R = 0 AND StInstMastId = '" + secondId
                + "') FROM StInstMast WHERE StInstMastId = '" + secondId + "'"));
            Assert.Equal(0, si.getTotPendingSInstrutions("StInstRefSum.StInstMastId = '" + secondId + "'", "1=1", "2024-06-30", "2024-04-01"));
            // ds is still the first instruction as loaded. Its master, reference and track rows
            // are marked R = 2, three rows in all.
            Assert.True(si.delete(ds, new ErrorData()));
            Assert.Equal(3L, db.Scalar("SELECT (SELECT count(*) FROM StInstMast WHERE R = 2 AND StInstMastId = '" + id + "') + (SELECT count(*) FROM StIRefMast"
                + " WHERE R = 2 AND StInstMastId = '" + id + "') + (SELECT count(*) FROM StIRefTrack WHERE R = 2 AND StInstMastId = '" + id + "')"));

            // Vouchers the instructions left waiting are approved, except by the one who entered them.
            db.Execute("INSERT INTO BillMast (BillMastId, Dt, T, UN) VALUES ('AT_SIB1', '2024-06-05', -1, 'clerk'), ('AT_SIB2', '2024-06-05', -1, 'tester')");
            // Two waiting bills with T = -1, one entered by clerk and one by tester. Only the
            // first has a voucher line.
            db.Execute("INSERT INTO Voucher (VoucherId, BillMastId, AcMastId, AcHeadId, AcSubId, Dt, Dr, Cr, LocID, R, T) VALUES"
                + " ('AT_SIV1', 'AT_SIB1', 'AT_SIS', 'AT_SIS', 'AT_S11', '2024-06-05', 500, 0, 'L01', 0, -1)");
            DataSet bills = new DataSet();
            // Only BillMastId, UCID and UN go into the table handed over. Copy detaches the table
            // from its first DataSet, since a table may belong to one DataSet only.
            bills.Tables.Add(new Mid.DAL.MidSubAcDB().cmdStringRun("SELECT BillMastId, UCID, UN FROM BillMast WHERE BillMastId LIKE 'AT_SIB%' ORDER BY 1").Tables[0].Copy());
            Assert.True(si.bulkAuthonticateStandingInstruction(bills));
            // The first bill and its line move to T = 0 with approver U01. The second bill,
            // entered by tester, stays at -1.
            Assert.Equal("0|U01|0|-1", db.Scalar("SELECT B1.T || '|' || B1.UCID || '|' || V.T || '|' || B2.T FROM BillMast B1, Voucher V, BillMast B2"
                + " WHERE B1.BillMastId = 'AT_SIB1' AND V.VoucherId = 'AT_SIV1' AND B2.BillMastId = 'AT_SIB2'"));
            // The approved 500 debit now counts: 2000 - 500 = 1500.
            Assert.Equal(1500m, new SubAccount().getAcSubClbal("AT_S11", "AT_SIS", "2024-06-30", "#ALL", "#ALL"));
        }

        /// <summary>
        /// Reminders use the same StInstMastDS as standing instructions, with StEntityID set to
        /// #RMD instead of #STI.
        /// </summary>
        [Fact]
        public void RemindersComeDueToTheirUserUntilStopped()
        {
            db.Execute("INSERT INTO NoMast (NoMastId, NoEntryType, Pfix, Sfix) VALUES ('#REMINDER', 0, 'RM', '') ON CONFLICT DO NOTHING");
            ReminderMast reminders = new ReminderMast();
            // Insurance renewal due on 10 June, shown to user U02 three days before.
            StInstMastDS ds = newInstruction(null, null, null, null, 0, 0);
            DataRow row = ds.Tables["StInstMast"].Rows[0];
            row["FromDt"] = "2024-06-10";
            row["ToUserId"] = "U02";
            row["IsRemind"] = 1;
            row["ReminDays"] = 3;
            row["DrRemark"] = "Renew the locker insurance";
            row["StEntityID"] = "#RMD";
            Assert.True(reminders.insert(ds, new ErrorData()));
            string id = row["StInstMastId"].ToString();
            Assert.Equal(id, reminders.getLastReminderMastID("LocId = 'L01'"));
            DataRow listed = reminders.getReminderMastListByCondi("StInstMastId = '" + id + "'").Tables[0].Rows[0];
            // IsUserLevel is compared as a short, because Assert.Equal on object arrays compares
            // boxed values and a boxed int would differ.
            Assert.Equal(new object[] { "1", "Renew the locker insurance", (short)1 }, new[] { listed["StInstNo"], listed["DrRemark"], reminders.getentityproperty(id).Tables[0].Rows[0]["IsUserLevel"] });
            string mine = "RemindMastALL.StInstMastId = '" + id + "'";
            Assert.Empty(reminders.getPendingReminderList("StInstRefSum.ToUserId = 'U02' AND StInstRefSum.Dt <= '2024-06-06'", mine).Tables[0].Rows);
            // Due on day 10 with ReminDays 3, the reminder first shows at day 7; a cut-off at day
            // 6 shows nothing.
            Assert.Equal(new DateTime(2024, 6, 10), reminders.getPendingReminderList("StInstRefSum.ToUserId = 'U02' AND StInstRefSum.Dt <= '2024-06-07'", mine).Tables[0].Rows[0]["DueDt"]);
            // The reminder stays out of the standing-instruction list.
            Assert.Empty(new StInstMast().getStInstMastListByCondi("StInstMastId = '" + id + "'").Tables[0].Rows);

            // Stopped through its entry: a closing track goes out and nothing is due any more.
            ds = new StInstMastDS();
            reminders.fillByID(ds, id);
            reminders.fillExtraTablesByID(ds, id);
            ds.Tables["StInstMast"].Rows[0]["IsStop"] = 1;
            ds.Tables["StInstMast"].Rows[0]["StopDt"] = "2024-06-08";
            Assert.True(reminders.update(ds, new ErrorData()));
            // Stopping through update adds a closing track, giving one in and one out.
            Assert.Equal("1|1", db.Scalar("SELECT sum(StiIn) || '|' || sum(StiOut) FROM StIRefTrack WHERE StInstMastId = '" + id + "'"));
            Assert.Empty(reminders.getPendingReminderList("StInstRefSum.ToUserId = 'U02'", mine).Tables[0].Rows);
            Assert.True(reminders.delete(ds, new ErrorData()));
            // After delete the reminder is no longer listed.
            Assert.Empty(reminders.getReminderMastListByCondi("StInstMastId = '" + id + "'").Tables[0].Rows);
        }

        /// <summary>
        /// Makes one instruction row. Each not-null column still null after NewRow gets an empty
        /// string, today's date or zero, so defaults from the typed table are kept. The fields an
        /// instruction needs are then set, with amount 500 and StEntityID #STI, which the reminder
        /// test overwrites.
        /// </summary>
        internal static StInstMastDS newInstruction(string drHead, string drSub, string crHead, string crSub, int trType, int amountType)
        {
            StInstMastDS ds = new StInstMastDS();
            DataRow row = ds.Tables["StInstMast"].NewRow();
            foreach (DataColumn column in row.Table.Columns)
            {
                if (!column.AllowDBNull && row.IsNull(column))
                    row[column] = column.DataType == typeof(string) ? (object)string.Empty
                        : column.DataType == typeof(DateTime) ? (object)DateTime.Today : Convert.ChangeType(0, column.DataType);
            }
            // A fresh id on every call, so two rows made with the same accounts do not clash.
            row["StInstMastId"] = BusinessHelper.NewPrimaryID("StInstMast");
            row["LocID"] = TestDatabase.LocID;
            row["SecID"] = "S01";
            row["PhID"] = "PH01";
            row["MID"] = "M1";
            row["UN"] = "tester";
            // A fresh transaction number from the helper for each row.
            row["TNo"] = BusinessHelper.getTranNumber();
            row["Dt"] = "2024-06-01";
            row["FromDt"] = "2024-06-05";
            row["ToDt"] = "2025-03-31";
            row["SInstPrdType"] = 1;
            row["IntwlPrd"] = 1;
            row["DrAcmastId"] = drHead;
            row["DrAcSubId"] = drSub;
            row["CrAcmastId"] = crHead;
            row["CrAcSubId"] = crSub;
            row["SInstTrType"] = trType;
            row["AmountType"] = amountType;
            row["Amount"] = 500m;
            row["StEntityID"] = "#STI";
            ds.Tables["StInstMast"].Rows.Add(row);
            return ds;
        }
    }
}
