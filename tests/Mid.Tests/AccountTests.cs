using System;
using System.Data;
using System.Linq;

using Common;
using BusinessRules;
using Mid.DS;
using Xunit;

namespace Mid.Tests
{
    /// The account jobs (ledger and sub-account balances, booking accounts, Mkt_ sub-accounts,
    /// account maintenance, other asset accounts) on ledger heads and voucher lines set up here.
    [Collection("Database")]
    public class AccountTests
    {
        private readonly TestDatabase db;

        public AccountTests(TestDatabase db)
        {
            this.db = db;
            Settings.generalSetting.lang = "KN";
        }

        private void account(string id, string name, int type, string parent, string super, string act, int hasSub, int balSheet,
            string loc = TestDatabase.LocID, string partyId = null, int vcno = 0)
        {
            db.Execute("INSERT INTO AcMast (AcMastId, Account, Accountk, Name, Type, AcParentId, AcSuperId, AcActId, HasSubAc, LinkSub,"
                + " BalSheet, Inveffect, LocID, PhID, PartyMastId, Vcno, Pfix, Sfix, IsClosed, PrintOrder, DrCr) VALUES ('" + id + "', '"
                + name + "', '" + name + "K', '" + name + "', " + type + ", " + q(parent) + ", " + q(super) + ", " + q(act) + ", "
                + hasSub + ", 0, " + balSheet + ", 0, '" + loc + "', 'PH01', " + q(partyId) + ", " + vcno + ", '', '', 0, 1, 0)");
        }

        private void voucher(string ac, string sub, string dt, decimal dr, decimal cr, string loc = TestDatabase.LocID)
        {
            db.Execute("INSERT INTO Voucher (VoucherId, AcMastId, AcHeadId, AcSubId, Dt, Dr, Cr, LocID, R, T) VALUES ('"
                + BusinessHelper.NewPrimaryID("Voucher") + "', '" + ac + "', '" + ac + "', '" + sub + "', '" + dt + "', " + dr + ", "
                + cr + ", '" + loc + "', 0, 0)");
        }

        private static string q(string value)
        {
            return value == null ? "NULL" : "'" + value + "'";
        }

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
            Assert.Equal(500m, ledger.getOpbal("AT_SB", "2024-05-02", "#ALL", "#ALL"));
            Assert.Equal(300m, ledger.getClbal("AT_SB", "2024-05-31", "#ALL", "#ALL"));
            Assert.Equal(30m, ledger.getClbal("AT_INT", "2024-05-31", "#ALL", "#ALL"));
            Assert.Equal(0m, ledger.getClbal("AT_SB", "2024-05-31", "L99", "#ALL"));
            Assert.Equal(300m, ledger.getTotAcBalance("AT_SB", "AT_SB", "AT_S1", "#ALL", "#ALL"));
            Assert.True(ledger.isHasSubAc("AT_SB"));
            Assert.Equal("#ACMASDEPOSITLIABILITIES", ledger.getAcSuperIDByID("AT_SB"));

            DataRow row = ledger.getRandDOpCl("2024-05-01", "2024-05-31", "#ALL", "#ALL", "AT_DEP").Tables[0].Select("AcMastId = 'AT_SB'")[0];
            Assert.Equal(new object[] { 500m, 200m, 0m, "Deposits" }, new[] { row["OpBal"], row["Dr"], row["Cr"], row["AcHead"] });
            DataTable list = ledger.getClbalList("AcMastId IN ('AT_SB', 'AT_CASH')", "2024-05-31", "#ALL", "#ALL").Tables[0];
            Assert.Equal(-300m, list.Select("AcMastId = 'AT_CASH'")[0]["Amount"]);
            Assert.Equal(2, ledger.getDayWiseRandD("2024-03-01", "2024-05-31", "#ALL", "#ALL", "AT_SB", null, null).Tables[0].Rows.Count);

            SubAccount sub = new SubAccount();
            Assert.Equal(500m, sub.getAcSubOpbal("AT_S1", "AT_SB", "2024-05-02", "#ALL", "#ALL"));
            Assert.Equal(300m, sub.getAcSubClbal("AT_S1", "AT_SB", "2024-05-31", "#ALL", "#ALL"));
            row = sub.getSubAcRandDWithOpBal("AcSub", "'AT_SB'", "2024-04-01", "2024-05-31", "#ALL", "#ALL", null, null).Tables[0].Rows[0];
            Assert.Equal(new object[] { 500m, 200m, 0m, 300m }, new[] { row["OPBAL"], row["DR"], row["CR"], row["CLBAL"] });
            Assert.Equal("Savings", sub.getSubAcCommonAcProperties("AT_S1", null).acParentName);
        }

        [Fact]
        public void BookingAccountsAreNumberedKeptPerDateAndListedWithTheirBalance()
        {
            account("AT_BMH", "Hall bookings", 2, null, "#ACMASOTHERLIAB", "#BM", 1, 1);
            BookMast book = new BookMast();
            Assert.True(book.insert(newBooking("AT_BM1", "Anil", "2024-06-10"), new ErrorData()));
            Assert.True(book.insert(newBooking("AT_BM2", "Beena", "2024-06-11"), new ErrorData()));
            Assert.Equal("2", db.Scalar("SELECT Account FROM AcMast WHERE AcMastId = 'AT_BM2'"));

            // The same date and shift again is refused.
            ErrorData errors = new ErrorData();
            Assert.False(book.insert(newBooking("AT_BM3", "Chandra", "2024-06-10"), errors));
            Assert.Contains("Booking Alreday done", errors.Tables[0].Rows[0]["ErrorMsg"].ToString());

            BookMastDS ds = new BookMastDS();
            book.fillByID(ds, "AT_BM1");
            ds.Tables["AcMast"].Rows[0]["Name"] = "Anil Kumar";
            Assert.True(book.update(ds, new ErrorData()));
            Assert.Equal("Anil Kumar", book.getentityproperty("AT_BM1").Tables[0].Rows[0]["Name"]);
            Assert.Equal(2, book.getBookingDateList("AcMast.AcParentId = 'AT_BMH'").Tables[0].Rows.Count);

            voucher("AT_BMH", "AT_BM1", "2024-06-01", 0, 1500);
            DataTable balances = book.getBookMastBalance("voucher.AcMastId = 'AT_BMH'", "LedgBalance.Bal <> 0", "1=1", null).Tables[0];
            Assert.Equal(new object[] { "AT_BM1", 1500m }, new[] { balances.Rows[0]["AcSubId"], balances.Rows[0]["Bal"] });

            ds = new BookMastDS();
            book.fillByID(ds, "AT_BM2");
            Assert.True(book.delete(ds, new ErrorData()));
            Assert.Single(book.getBookMastListByCondi("AcMast.AcParentId = 'AT_BMH'").Tables[0].Rows);
        }

        private static BookMastDS newBooking(string id, string name, string date)
        {
            BookMastDS ds = new BookMastDS();
            DataRow row = ds.Tables["AcMast"].NewRow();
            row["AcMastId"] = id;
            row["AcParentId"] = "AT_BMH";
            row["Name"] = name;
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

        [Fact]
        public void MktSubAccountsKeepTheirDetailsAndTakeTheirCustomersFields()
        {
            account("AT_MKT", "Market customers", 2, null, "#ACMASSUNDRYDEBTORS", "#MKT", 1, 1);
            db.Execute("INSERT INTO NoMast (NoMastId, NoEntryType, Pfix, Sfix) VALUES ('AT_MKT', 0, 'M', '')");
            db.Execute("INSERT INTO PartyMast (PartyMastId, Name, Add1, PanNo) VALUES ('AT_P1', 'Meera Traders', 'Main Road', 'ABCDE1234F')");
            Mkt_SubAc mkt = new Mkt_SubAc();
            Mkt_SubAcDS ds = newMktAccount("AT_P1");
            Assert.True(mkt.insert(ds, new ErrorData()));
            string id = ds.Tables["AcMast"].Rows[0]["AcMastId"].ToString();
            Assert.Equal(new object[] { "AT_MKT-1", "M1" }, new[] { id, db.Scalar("SELECT Account FROM AcMast WHERE AcMastId = 'AT_MKT-1'") });
            Assert.Equal("Main Road", db.Scalar("SELECT Add1 FROM AcMast WHERE AcMastId = 'AT_MKT-1'"));

            ds = new Mkt_SubAcDS();
            mkt.fillByID(ds, id);
            Assert.Equal(new object[] { "ERP", "AT_MKT-1" }, new[] { ds.Tables["Mkt_Module"].Rows[0]["ModuleID"], ds.Tables["AcExtra"].Rows[0]["AcSubBaseId"] });
            // The same module twice is refused.
            DataRow module = ds.Tables["Mkt_Module"].NewRow();
            module["Mkt_ModuleId"] = "AT_MOD2";
            module["ModuleID"] = "ERP";
            ds.Tables["Mkt_Module"].Rows.Add(module);
            ErrorData errors = new ErrorData();
            Assert.False(mkt.update(ds, errors));
            Assert.Equal("Duplicate...Modules are Repeated !", errors.Tables[0].Rows[0]["ErrorMsg"]);
            module["ModuleID"] = "PAYROLL";
            Assert.True(mkt.update(ds, new ErrorData()));
            Assert.Equal(2L, db.Scalar("SELECT count(*) FROM Mkt_Module WHERE AcMastId = 'AT_MKT-1'"));

            Assert.True(mkt.delete(ds, new ErrorData()));
            Assert.Equal(2, Convert.ToInt32(db.Scalar("SELECT R FROM AcMast WHERE AcMastId = 'AT_MKT-1'")));
        }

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
            row["AcMastId"] = "AT_NEW";
            row["AcParentId"] = "AT_MKT";
            row["PartyMastId"] = partyId;
            row["AcOpenDt"] = "2024-06-01";
            row["LocId"] = TestDatabase.LocID;
            row["PhId"] = "PH01";
            ds.Tables["AcMast"].Rows.Add(row);
            DataRow k = ds.Tables["AcmastK"].NewRow();
            k["AcMastKId"] = "AT_NEWK";
            ds.Tables["AcmastK"].Rows.Add(k);
            ds.Tables["AcExtra"].Rows.Add("AT_NEWX");
            DataRow module = ds.Tables["Mkt_Module"].NewRow();
            module["Mkt_ModuleId"] = "AT_MOD1";
            module["ModuleID"] = "ERP";
            ds.Tables["Mkt_Module"].Rows.Add(module);
            return ds;
        }

        [Fact]
        public void AccountMaintenanceRenumbersRevokesAndMarksDeletedOnlyWhereAllowed()
        {
            string here = Settings.companyInfo.ActivePHID;
            account("AT_FD", "Fixed deposits", 2, null, "#ACMASDEPOSITLIABILITIES", "#FD", 1, 1, here);
            account("AT_F1", "One", 3, "AT_FD", null, null, 0, 1, here, null, 1);
            account("AT_F2", "Two", 3, "AT_FD", null, null, 0, 1, here, null, 2);
            account("AT_F5", "Five", 3, "AT_FD", null, null, 0, 1, here, null, 5);
            account("AT_FX", "Elsewhere", 3, "AT_FD", null, null, 0, 1, "L77", null, 1);
            db.Execute("UPDATE AcMast SET Account = CAST(Vcno AS varchar) WHERE AcParentId = 'AT_FD'");
            SubAcMaintenance maintenance = new SubAcMaintenance();

            ErrorData errors = new ErrorData();
            Assert.True(maintenance.changeAccountNumber("AT_FD", "AT_F1", number(3), errors));
            Assert.Equal("3", db.Scalar("SELECT Account FROM AcMast WHERE AcMastId = 'AT_F1'"));
            Assert.False(maintenance.changeAccountNumber("AT_FD", "AT_F2", number(3), errors));
            Assert.False(maintenance.changeAccountNumber("AT_FD", "AT_F2", number(9), errors));
            Assert.False(maintenance.changeAccountNumber("AT_FD", "AT_FX", number(4), errors));
            Assert.Equal(new[] { "This Account Number already found", "Account Number Greater than 5 is not allowed",
                "Other Branches Account number modifications is not allowed" },
                errors.Tables[0].Rows.Cast<DataRow>().Select(r => r["ErrorMsg"].ToString()));

            // An account with a balance stays; one without is marked deleted.
            voucher("AT_FD", "AT_F2", "2024-05-05", 0, 1000, here);
            errors = new ErrorData();
            Assert.False(maintenance.setDeleteMarkForAccount("AT_FD", "AT_F2", errors));
            Assert.True(maintenance.setDeleteMarkForAccount("AT_FD", "AT_F5", errors));
            Assert.Equal(1, Convert.ToInt32(db.Scalar("SELECT R FROM AcMast WHERE AcMastId = 'AT_F5'")));

            db.Execute("UPDATE AcMast SET IsClosed = 1, BillMastId = 'AT_BILL' WHERE AcMastId = 'AT_F2'");
            Assert.True(maintenance.revokeClosedAccount("AT_F2", new ErrorData()));
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM AcMast WHERE AcMastId = 'AT_F2' AND (IsClosed <> 0 OR BillMastId IS NOT NULL)"));

            db.Execute("UPDATE AcMast SET OccupationId = 'AT_OC1' WHERE AcMastId = 'AT_F1'");
            Assert.True(maintenance.changeCustomerAllmastReference("#occupation", "AT_OC1", "AT_OC2"));
            Assert.Equal("AT_OC2", db.Scalar("SELECT OccupationId FROM AcMast WHERE AcMastId = 'AT_F1'"));
        }

        private static Common.Model.Number number(int vcNo)
        {
            return new Common.Model.Number { pPfix = string.Empty, sPfix = string.Empty, vcNo = vcNo, no = vcNo.ToString() };
        }

        [Fact]
        public void OtherAssetAccountsLeaveOutDepositsLoansAndShares()
        {
            account("AT_OA", "Sundry debtors", 2, null, "#ACMASOTHERASSETS", "#OA", 1, 1);
            account("AT_LN", "Loans", 2, null, "#ACMASLOANSASSET", "#LN", 1, 1);
            DataTable list = new MidAccount().getPartyOtherAssetLiabiltyAcList().Tables[0];
            Assert.Single(list.Select("AcMastId = 'AT_OA'"));
            Assert.Empty(list.Select("AcMastId = 'AT_LN'"));
        }

        [Fact]
        public void SubAccountListsReadTheAccountViewsAndBalances()
        {
            // MidSubAc waits for the loan module; its lists are those of its DAL, read here.
            account("AT_RD", "Recurring deposits", 2, null, "#ACMASDEPOSITLIABILITIES", "#RD", 1, 1);
            account("AT_IP", "Interest payable", 2, null, "#ACMASOTHERLIAB", "#INTP", 0, 1);
            db.Execute("INSERT INTO PartyMast (PartyMastId, PartyNo, Name) VALUES ('AT_P2', 'P-2', 'Suma')");
            account("AT_R1", "Suma RD", 3, "AT_RD", null, null, 0, 1, TestDatabase.LocID, "AT_P2", 1);
            account("AT_R2", "Ganga RD", 3, "AT_RD", null, null, 0, 1, TestDatabase.LocID, null, 2);
            voucher("AT_RD", "AT_R1", "2024-05-01", 0, 600);
            voucher("AT_RD", "AT_R2", "2024-05-01", 0, 40);
            db.Execute("INSERT INTO Voucher (VoucherId, AcMastId, AcHeadId, AcSubId, Dt, Dr, Cr, LocID, R, T) VALUES"
                + " ('AT_VIP', 'AT_IP', 'AT_RD', 'AT_R1', '2024-05-31', 0, 25, 'L01', 0, 0)");
            db.Execute("INSERT INTO BillMast (BillMastId, Dt) VALUES ('AT_CLOSE', '2024-06-15')");
            db.Execute("UPDATE AcMast SET IsClosed = 1, BillMastId = 'AT_CLOSE' WHERE AcMastId = 'AT_R2'");
            Mid.DAL.MidSubAcDB lists = new Mid.DAL.MidSubAcDB();

            DataTable bal = lists.getAcBalList("AT_RD", TestDatabase.LocID, "2024-06-30").Tables[0];
            Assert.Equal(-600m, bal.Select("AcSubId = 'AT_R1'")[0]["Bal"]);
            DataRow linked = lists.getLinkedSubAcBalListByPartyMastID("AT_IP", "AT_P2", "2024-06-30").Tables[0].Rows[0];
            Assert.Equal(new object[] { "AT_R1", 25m, "Recurring deposits" }, new[] { linked["AcSubId"], linked["Bal"], linked["AcParentName"] });
            Assert.Equal("AT_R2", lists.getCloseAccountList("AcSub.AcParentId = 'AT_RD'", "BillMast.Dt <= '2024-06-30'").Tables[0].Rows[0]["AcMastId"]);
            DataTable status = lists.getShortSubAcBalStatus("AcSub.AcParentId = 'AT_RD'", "2024-06-30", "LEDGBALANCE.BAL > 100", "2024-04-01").Tables[0];
            Assert.Equal(new object[] { "AT_R1", 600m }, new[] { status.Rows[0]["AcMastId"], status.Rows[0]["Bal"] });

            // Customers whose accounts come to 500 or more: the account rows, or one total per customer.
            DataTable party = lists.getPartyWiseLedgeBalance("AcSub.AcParentId = 'AT_RD'", "2024-06-30", 500, 0).Tables[0];
            Assert.Equal(new object[] { "AT_P2", "AT_R1", 600m }, new[] { party.Rows[0]["PartyMastId"], party.Rows[0]["AcMastId"], party.Rows[0]["Bal"] });
            Assert.Single(lists.getPartyWiseLedgeBalance("AcSub.AcParentId = 'AT_RD'", "2024-06-30", 500, 1).Tables[0].Rows);
            Assert.Empty(lists.getPartyWiseLedgeBalance("AcSub.AcParentId = 'AT_RD'", "2024-06-30", 700, 0).Tables[0].Rows);
        }
    }
}
