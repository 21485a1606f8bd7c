using System;
using System.Data;
using System.Linq;

using Common;
using BusinessRules;
using Mid.DS;
using Xunit;

namespace Mid.Tests
{
    /// The loan, deposit and share status that the module jobs read, on a member with a
    /// loan, a savings deposit and shares whose vouchers are written here, and a self-help group;
    /// and the jobs themselves as their forms call them: the RCS/PACS return, voter lists, loan
    /// notices, the P20 return, pass books, account-close checks and saved voucher tracks
    /// (MidBSHelper), progress reports and annexures (MISCReports), and memos filled from the loan
    /// status (MemoMid).
    [Collection("Database")]
    public class ModuleTests
    {
        private readonly TestDatabase db;

        public ModuleTests(TestDatabase db)
        {
            this.db = db;
            // The language of the local names, as a login sets it.
            Settings.generalSetting.lang = "K";
        }

        /// A head (Type 2) or a sub-account under it (Type 3) (AcMast).
        private static void account(TestDatabase db, string id, string parent, string superId, string actId, string number, string party)
        {
            db.Execute("INSERT INTO AcMast (AcMastId, LocID, Account, Name, AcParentId, AcSuperId, AcActId, PartyMastId, AcOpenDt, IsClosed, Type, HasSubAc, BalSheet) VALUES ('"
                + id + "', 'L01', '" + number + "', 'Name " + number + "', " + (parent == null ? "NULL" : "'" + parent + "'") + ", '" + superId + "', '"
                + actId + "', " + (party == null ? "NULL" : "'" + party + "'") + ", '2024-01-01', 0, " + (parent == null ? "2, 1" : "3, 0") + ", 1)");
        }

        /// A posted voucher of one line on the sub-account of the transaction type given, with its
        /// element line.
        private static void voucher(TestDatabase db, string id, string date, string head, string sub, decimal dr, decimal cr, string detTable, string element, string trType)
        {
            db.Execute("INSERT INTO BillMast (BillMastId, LocID, Dt) VALUES ('" + id + "', 'L01', '" + date + "')");
            db.Execute("INSERT INTO VoMast (VoMastId, LocID, BillMastId, AcMastId, AcHeadId, AcSubId, VoTrTypeId, Dt, Amount) VALUES ('" + id + "M', 'L01', '"
                + id + "', '" + head + "', '" + head + "', '" + sub + "', '" + trType + "', '" + date + "', " + (dr + cr) + ")");
            if (element == LnStatusPrincipal || element == null)
                db.Execute("INSERT INTO Voucher (VoucherId, LocID, BillMastId, AcMastId, AcHeadId, AcSubId, Dt, Dr, Cr) VALUES ('" + id + "V', 'L01', '"
                    + id + "', '" + head + "', '" + head + "', '" + sub + "', '" + date + "', " + dr + ", " + cr + ")");
            if (detTable != null)
                db.Execute("INSERT INTO " + detTable + " (" + detTable + "Id, LocID, BillMastId, VoMastId, AcMastId, AcHeadId, AcSubId, ElementId, EffectDt, Dr, Cr) VALUES ('"
                    + id + "D', 'L01', '" + id + "', '" + id + "M', '" + head + "', '" + head + "', '" + sub + "', '" + (element ?? LnStatusPrincipal) + "', '" + date + "', " + dr + ", " + cr + ")");
        }

        private const string LnStatusPrincipal = "#PRINCIPLE";

        /// Member P7 with shares (SH7), a loan (LN7: 12 000 issued on 1 Jan 2024 at 12%, two
        /// instalments of 6 000 due 31 Mar and 30 Jun, 2 000 repaid and 100 interest received on
        /// 15 Apr) and a savings deposit (SB7: 5 000 in, 1 500 out).
        internal static void member7(TestDatabase db)
        {
            if (db.Scalar("SELECT count(*) FROM AcMast WHERE AcMastId = 'LN7'").ToString() != "0")
                return;
            account(db, "HLN", null, Constants.ACMASLOANSASSET, "#LPL", "Personal loans", null);
            account(db, "HSB", null, Constants.ACMASDEPOSITLIABILITIES, "#SB", "Savings", null);
            account(db, "HSH", null, Constants.ACMASSHARECAPITAL, "#ACLASSSHARE", "A class shares", null);
            account(db, "SH7", "HSH", Constants.ACMASSHARECAPITAL, "#ACLASSSHARE", "M7", "P7");
            account(db, "LN7", "HLN", Constants.ACMASLOANSASSET, "#LPL", "PL7", "P7");
            account(db, "SB7", "HSB", Constants.ACMASDEPOSITLIABILITIES, "#SB", "SB7", "P7");
            db.Execute("INSERT INTO PartyMast (PartyMastId, LocID, PartyNo, Name, MemId) VALUES ('P7', 'L01', 'C7', 'Name M7', 'SH7')");
            db.Execute("INSERT INTO LoanMast (LoanMastId, LocID, AcMastId, AcParentId, SancAmt, SancDt, DueDt, IntRate, PIntRate)"
                + " VALUES ('LM7', 'L01', 'LN7', 'HLN', 12000, '2024-01-01', '2024-06-30', 12, 2)");
            db.Execute("UPDATE AcMast SET NpaLnCode = 'C' WHERE AcMastId = 'LN7'");
            db.Execute("INSERT INTO RPayDet (RPayDetId, AcMastId, DueDt, Principal, Interest) VALUES ('R71', 'LN7', '2024-03-31', 6000, 0), ('R72', 'LN7', '2024-06-30', 6000, 0)");
            db.Execute("INSERT INTO DepoMast (DepoMastId, LocID, AcMastId, AcParentId, IntRate, IntFromDt, LnAcMastId) VALUES ('DM7', 'L01', 'SB7', 'HSB', 4, '2024-01-01', 'LN7')");
            voucher(db, "B71", "2024-01-01", "HLN", "LN7", 12000, 0, "VoLoanDet", LnStatusPrincipal, "#LNISSUE");
            voucher(db, "B72", "2024-04-15", "HLN", "LN7", 0, 2000, "VoLoanDet", LnStatusPrincipal, "#LNRECEIPT");
            voucher(db, "B73", "2024-04-15", "HIN", "LN7", 0, 100, "VoLoanDet", "#INT-NORMAL", "#LNRECEIPT");
            voucher(db, "B74", "2024-01-01", "HSH", "SH7", 0, 1000, "VoShareDet", LnStatusPrincipal, "#SHARE");
            voucher(db, "B75", "2024-02-01", "HSB", "SB7", 0, 5000, "VoDepoDet", LnStatusPrincipal, "#DPRECEIPT");
            voucher(db, "B76", "2024-03-01", "HSB", "SB7", 1500, 0, "VoDepoDet", LnStatusPrincipal, "#DPPAYMENT");
            // Her area and place (in a taluk of a district), caste and category; two general body
            // meetings, the first attended.
            db.Execute("INSERT INTO AllMast (AllMastId, Name, AllParentId) VALUES ('AR7', 'Ward 7', NULL), ('PL7', 'Hosur', 'TK7'), ('TK7', 'Malur', 'DT7'), ('DT7', 'Kolar', NULL)");
            db.Execute("INSERT INTO Caste (CasteId, Name, AllActId) VALUES ('#SC', 'Scheduled caste', '#SC')");
            db.Execute("INSERT INTO Category (CategoryId, Name, AllActId) VALUES ('#SF', 'Small farmer', '#SF')");
            db.Execute("UPDATE AcMast SET AreaId = 'AR7', VillageId = 'PL7', sex = 'F', CasteId = '#SC', CategoryId = '#SF' WHERE PartyMastId = 'P7'");
            db.Execute("INSERT INTO LocSec (LocSecId, Name) VALUES ('L01', 'Main branch') ON CONFLICT DO NOTHING");
            db.Execute("UPDATE LocSec SET BrPfix = 'MB', BookBeginDT = '2024-01-01' WHERE LocSecId = 'L01'");
            db.Execute("INSERT INTO GBAtndMast (GBAtndMastId, GBDt) VALUES ('GB1', '2023-09-10'), ('GB2', '2024-03-10')");
            db.Execute("INSERT INTO GBAtndDet (GBAtndDetId, GBAtndMastId, PartyMastId, IsPresent) VALUES ('GD1', 'GB1', 'P7', 1), ('GD2', 'GB2', 'P7', 0)");
        }

        /// P8, a women's self-help group: savings (SB8: 2 000 in), a crop loan under a cash-credit
        /// limit of 5 000 from 15 Jan and 8 000 from 1 Mar (KC8: 3 000 issued on 1 Feb), and a
        /// fixed deposit of 4 000 (FD8) pledged to that loan and renewed into FD9.
        internal static void member8(TestDatabase db)
        {
            member7(db);
            if (db.Scalar("SELECT count(*) FROM AcMast WHERE AcMastId = 'KC8'").ToString() != "0")
                return;
            account(db, "HKC", null, Constants.ACMASLOANSASSET, "#LCCL", "Crop loans", null);
            account(db, "HFD", null, Constants.ACMASDEPOSITLIABILITIES, "#FD", "Fixed deposits", null);
            account(db, "KC8", "HKC", Constants.ACMASLOANSASSET, "#LCCL", "KC8", "P8");
            account(db, "SB8", "HSB", Constants.ACMASDEPOSITLIABILITIES, "#SB", "SB8", "P8");
            account(db, "FD8", "HFD", Constants.ACMASDEPOSITLIABILITIES, "#FD", "FD8", "P8");
            account(db, "FD9", "HFD", Constants.ACMASDEPOSITLIABILITIES, "#FD", "FD9", "P8");
            db.Execute("UPDATE AcMast SET KindId = '#SHG' WHERE PartyMastId = 'P8'");
            db.Execute("INSERT INTO PartyMast (PartyMastId, Name, GroupSexId, ShgPromoterId) VALUES ('P8', 'Lakshmi SHG', '#WOMEN', '#NGO')");
            db.Execute("INSERT INTO DepoMast (DepoMastId, AcMastId, AcParentId, LnAcMastId, RenewedFromId) VALUES ('DM8', 'SB8', 'HSB', NULL, NULL),"
                + " ('DF8', 'FD8', 'HFD', 'KC8', NULL), ('DF9', 'FD9', 'HFD', NULL, 'FD8')");
            db.Execute("INSERT INTO LoanMast (LoanMastId, AcMastId, AcParentId, SancAmt, SancDt) VALUES ('LMK', 'KC8', 'HKC', 8000, '2024-01-15')");
            db.Execute("INSERT INTO LimitCCLDet (LimitCCLDetId, LocID, AcMastId, EffectDt, Amount, TNo) VALUES ('LK1', 'L01', 'KC8', '2024-01-15', 5000, '1'), ('LK2', 'L01', 'KC8', '2024-03-01', 8000, '2')");
            voucher(db, "B81", "2024-02-01", "HSB", "SB8", 0, 2000, "VoDepoDet", LnStatusPrincipal, "#DPRECEIPT");
            voucher(db, "B82", "2024-02-01", "HKC", "KC8", 3000, 0, "VoLoanDet", LnStatusPrincipal, "#LNISSUE");
            voucher(db, "B84", "2024-02-01", "HFD", "FD8", 0, 4000, "VoDepoDet", LnStatusPrincipal, "#DPRECEIPT");
        }

        [Fact]
        public void LoanStatusComesFromTheVouchersAndTheSchedule()
        {
            member7(db);
            Loan.LnStatusConfig config = new Loan.LnStatusConfig();
            config.lnStatusUpToDate = "2024-05-01";
            DataRow status = new Loan.LnStatus().getLnStatusByID("LN7", config, "L01", "2024-01-01").Tables[0].Rows[0];
            Assert.Equal(12000m, status["LnIssue"]);
            Assert.Equal(10000m, status["Bal"]);
            // 6 000 fell due on 31 March; 2 000 of it is repaid: 4 000 overdue for 31 days.
            Assert.Equal(4000m, status["TOTOD"]);
            Assert.Equal(31, status["ODDays"]);
            // 12 000 for 105 days and 10 000 for 16 days at 12%: 414.25 + 52.60, less 100 received.
            Assert.Equal(466.85m, status["RunCurTotInt"]);
            Assert.Equal(366.85m, status["BalInt"]);
            Assert.Equal(6.79m, status["BalPInt"]);

            // Without interest processing no interest is shown.
            config.processInterest = false;
            Assert.Equal(0m, new Loan.LnStatus().getLnStatusByID("LN7", config, "L01", "2024-01-01").Tables[0].Rows[0]["BalInt"]);

            // Before any instalment falls due nothing is overdue.
            config.lnStatusUpToDate = "2024-03-30";
            Assert.Equal(0m, new Loan.LnStatus().getLoanTotOD("LN7", config, "L01", "2024-01-01"));
        }

        [Fact]
        public void DcbSplitsDemandAndCollectionOverThePeriod()
        {
            member7(db);
            Loan.LnStatusConfig config = new Loan.LnStatusConfig();
            config.lnStatusUpToDate = "2024-06-30";
            DataSet dcb = new Loan.LnDcB().getDCB("LoanViewAll.AcMastId = 'LN7'", "2024-04-01", "2024-06-30", "1=1", null, config, "L01", "2024-04-01", "2024-01-01");
            DataRow row = dcb.Tables[0].Rows[0];
            Assert.Equal(6000m, row["DEMANDOD"]);
            Assert.Equal(6000m, row["DEMANDCUR"]);
            Assert.Equal(2000m, row["TOTCOLLECTIONWITHADVCOL"]);
            Assert.Equal(0m, row["ADVANCECOL"]);
            Assert.Equal(10000m, row["TOTOD"]);
        }

        [Fact]
        public void DepositShareAndLienFigures()
        {
            member7(db);
            DataSet deposits = new Deposit.DpStatus().getDepositMastStatusByCondi("DepositViewAll.PartyMastId = 'P7'", "LEDGBALANCE.BAL<>0", "2024-06-01", null, false, "2024-04-01");
            Assert.Equal(3500m, deposits.Tables[0].Rows[0]["BAL"]);
            DataSet lien = new Deposit.DpStatus().getLeanedLoanAcListWithBal("SB7", "2024-06-01", "2024-04-01");
            Assert.Equal("LN7", lien.Tables[0].Rows[0]["AcMastId"]);
            Assert.Equal(10000m, lien.Tables[0].Rows[0]["Bal"]);
            // Shares of 200 a month from January: 6 instalments by June, 1 000 paid.
            Assert.Equal(200m, new Share.ShareMast().getShareInstlDueAmount("HSH", "SH7", "L01", "2024-01-01", 200, "2024-06-01"));
        }

        [Fact]
        public void LoanLineBeyondSanctionOrBalanceIsRefused()
        {
            member7(db);
            VoucherMidDS ds = new MidDSCollection().getVoucherMidDS();
            DataRow bill = ds.Tables["Billmast"].NewRow();
            bill["BillMastId"] = "B79";
            bill["Dt"] = new DateTime(2024, 5, 2);
            ds.Tables["Billmast"].Rows.Add(bill);
            DataRow line = ds.Tables["VoLoanDet"].NewRow();
            line["VoLoanDetId"] = "B79D";
            line["AcMastId"] = "HLN";
            line["AcHeadId"] = "HLN";
            line["AcSubId"] = "LN7";
            line["ElementId"] = LnStatusPrincipal;
            line["Dr"] = 0;
            line["Cr"] = 10000;
            ds.Tables["VoLoanDet"].Rows.Add(line);
            ErrorData errors = new ErrorData();
            Assert.True(new Loan.VoucherLN().voucherLoanTranValidate(ds, null, EntryEnum.Insert, errors, "2024-04-01"));

            line["Cr"] = 10001;
            Assert.False(new Loan.VoucherLN().voucherLoanTranValidate(ds, null, EntryEnum.Insert, errors, "2024-04-01"));
            line["Cr"] = 0;
            line["Dr"] = 1;
            Assert.False(new Loan.VoucherLN().voucherLoanTranValidate(ds, null, EntryEnum.Insert, errors, "2024-04-01"));
            Assert.Equal(2, errors.Tables[0].Rows.Count);
            Assert.Contains("sanctioned amount", errors.Tables[0].Rows[1]["ErrorMsg"].ToString());
        }

        /// A new row of the table with the stamps a form fills and the values given in pairs.
        private static DataRow newRow(DataSet ds, string table, params object[] values)
        {
            DataRow row = ds.Tables[table].NewRow();
            for (int i = 0; i < values.Length; i += 2)
                row[(string)values[i]] = values[i + 1] ?? DBNull.Value;
            stamp(row);
            ds.Tables[table].Rows.Add(row);
            return row;
        }

        [Fact]
        public void VoterListIsKeptProcessedAndListed()
        {
            member7(db);
            VoterMast voter = new VoterMast();
            VoterMastDS ds = new VoterMastDS();
            newRow(ds, "VoterMast", "VoterMastID", "VM1", "Dt", "2024-05-01", "AcParentId", "HSH", "MinSbAmt", 500);
            newRow(ds, "VoterDet", "VoterDetID", "VD1", "VoterMastId", "VM1", "AcmastId", "SH7");
            Assert.True(voter.insert(ds, new ErrorData()));
            Assert.Equal("VM1", voter.getVoterMastListByCondi("VoterMast.AcParentId = 'HSH'").Tables[0].Rows[0]["VoterMastId"]);

            // The voters found eligible are marked so; the list shows each with the balance of
            // the share account and the place of the member.
            DataSet processed = voter.getProcessedVoterList("VM1");
            Assert.Equal("M7", processed.Tables[0].Rows[0]["Account"]);
            processed.Tables[0].Rows[0]["EligibleType"] = 1;
            Assert.True(voter.updateVoterList(processed));
            DataRow member = voter.getVoterMemberList("VoterMast.VoterMastId = 'VM1' AND VoterDet.EligibleType = 1", "2024-05-01", "2024-04-01").Tables[0].Rows[0];
            Assert.Equal(1000m, member["BAL"]);
            Assert.Equal("C7", member["PartyNo"]);
            Assert.Equal("Ward 7", member["AreaName"]);
            Assert.Equal("Malur", member["Talukname"]);
            Assert.Equal("Kolar", member["DistrictName"]);

            VoterMastDS read = new VoterMastDS();
            voter.fillByID(read, "VM1");
            read.Tables["VoterMast"].Rows[0]["MinSbAmt"] = 800;
            Assert.True(voter.update(read, new ErrorData()));
            Assert.Equal(800m, voter.getentityproperty("VM1").Tables[0].Rows[0]["MinSbAmt"]);
            Assert.True(voter.delete(read, new ErrorData()));
            Assert.Empty(voter.getVoterMastListByCondi("VoterMast.VoterMastId = 'VM1'").Tables[0].Rows);
            Assert.Empty(voter.getProcessedVoterList("VM1").Tables[0].Rows);
        }

        [Fact]
        public void VoterEligibilityRules()
        {
            member7(db);
            VoterMast voter = new VoterMast();
            // Savings: 5 000 in on 1 Feb, 1 500 out on 1 Mar.
            DataSet sb = voter.getSBLedger("P7", "2024-01-15", "2024-05-01", "#ALL");
            Assert.Equal(5000m, sb.Tables[0].Rows[0]["Balance"]);
            Assert.Equal(3500m, sb.Tables[0].Rows[1]["Balance"]);
            Assert.True(voter.isSBMinBalMaintained(sb, 3500));
            Assert.False(voter.isSBMinBalMaintained(sb, 4000));
            Assert.True(voter.isTotTranMaintained(sb, 2));
            Assert.False(voter.isTotTranMaintained(sb, 3));
            // One transaction in each month of February and March, none in April.
            Assert.True(voter.isMinTranMaintained(sb, voter.getThareekuByInterwal("2024-02-01", "2024-03-31", 1, 2), 1));
            Assert.False(voter.isMinTranMaintained(sb, voter.getThareekuByInterwal("2024-02-01", "2024-04-30", 1, 2), 1));
            // Periods of 29 days: 1 to 29 February, then 1 to 29 March.
            Assert.True(voter.isMinTranMaintained(sb, voter.getThareekuByInterwal("2024-02-01", "2024-03-29", 29, 1), 1));
            // She attended one of the two meetings.
            Assert.True(voter.isMinAttandanceMaintained("P7", 1, "2023-04-01", "2024-03-31", null));
            Assert.False(voter.isMinAttandanceMaintained("P7", 2, "2023-04-01", "2024-03-31", null));
            // The loan: 12 000 issued, 100 interest received; the savings held as the loan's
            // security do not count as her deposits once they reach what is asked.
            Assert.Equal(12000m, voter.getTotLnDrAmount("P7", "2024-01-01", "2024-03-31"));
            Assert.Equal(100m, voter.getTotLnIntRcvdAmount("P7", "2024-04-01", "2024-06-30"));
            Assert.True(voter.isLnOpBalFound("P7", "2024-04-01", "2024-06-30", "2024-04-01"));
            Assert.False(voter.isLnOpBalFound("P7", "2023-12-01", "2023-12-31", "2023-04-01"));
            Assert.Equal(3500m, voter.getTotTermDpAmount("P7", "2024-05-01", "'HSB'", 5000, "2024-04-01"));
            Assert.Equal(0m, voter.getTotTermDpAmount("P7", "2024-05-01", "'HSB'", 3000, "2024-04-01"));
            // Deposits put in since the list's first day count; without her own, those she holds
            // jointly (the group's fixed deposit of 4 000 put in on 1 Feb) do.
            Assert.Equal(5000m, voter.getPreviousTermDpTotAmount("P7", "2024-02-01", "2024-03-31", "'HSB'", "2023-04-01"));
            member8(db);
            db.Execute("INSERT INTO AcMem (AcMemId, AcMastId, PartyMastId) VALUES ('AM7', 'FD8', 'P7') ON CONFLICT DO NOTHING");
            Assert.Equal(4000m, voter.getPreviousTermDpTotAmount("P7", "2024-02-01", "2024-03-31", "'HFD'", "2023-04-01"));
            Assert.Equal(4000m, voter.getTotTermDpAmount("P7", "2024-05-01", "'HFD'", 5000, "2024-04-01"));
        }

        /// A notice to the borrower of LN7 as the notice form makes it from the loan's status:
        /// the bill, the charge voucher (when chargeable) and the notice with its line.
        private static NoticeTrDS newNotice(string id, int chargeable, decimal charge, DataRow loan)
        {
            NoticeTrDS ds = new NoticeTrDS();
            newRow(ds, "BillMast", "BillMastId", id, "Dt", "2024-05-02", "VcTypeSubId", "#NOTICE", "VoFormType", 0);
            newRow(ds, "BillExtra", "BillExtraId", id + "E", "BillMastId", id, "DayBeginDt", "2024-05-02");
            newRow(ds, "VoMast", "VoMastId", id + "V", "BillMastId", id, "AcMastId", "HNC", "ElementId", "#NOTICECHG", "DrCrType", 1);
            newRow(ds, "NoticeTrMast", "NoticeTrMastID", id + "M", "BillMastId", id, "NoticeMastId", "NM7", "IsChargable", chargeable, "StatusDt", "2024-05-01");
            newRow(ds, "NoticeTrDet", "NoticeTrDetID", id + "D", "BillMastId", id, "AcMastId", "HLN", "AcHeadId", loan["AcParentId"], "AcSubId", loan["AcMastId"],
                "IsPrintaply", 1, "Amount", charge, "AcBalance", loan["LedgBal"], "TotOD", loan["TOTOD"], "BalInt", loan["BalInt"]);
            return ds;
        }

        [Fact]
        public void LoanNoticeIsIssuedWithItsChargeListedAndWithdrawn()
        {
            member7(db);
            db.Execute("INSERT INTO NoMast (NoMastId, NoEntryType, Pfix) VALUES ('NMN', 0, 'N/')");
            db.Execute("INSERT INTO AllMast (AllMastId, Name, NoMastId, SecId) VALUES ('#NOTICE', 'Notices', 'NMN', 'S01')");
            db.Execute("INSERT INTO NoticeMast (NoticeMastID, Name, NoticeActId) VALUES ('NM7', 'Overdue notice', 'NAL')");
            db.Execute("INSERT INTO Surity (SurityId, AcMastId, AcSubId) VALUES ('SU7', 'LN7', 'SH7')");
            NoticeTr notice = new NoticeTr();
            DataRow loan = notice.getLnNotice("LoanViewAll.AcMastId = 'LN7'", "2024-05-01", "2024-05-01", "L01", "2024-04-01", "2024-01-01").Tables[0].Rows[0];
            Assert.Equal(4000m, loan["TOTOD"]);
            Assert.Equal(366.85m, loan["BalInt"]);

            // A charge of 50 is debited to the loan as a memo line and totals the bill.
            Assert.True(notice.insert(newNotice("NB1", 1, 50, loan), new ErrorData()));
            NoticeTrDS read = new NoticeTrDS();
            notice.fillByID(read, "NB1");
            DataRow bill = read.Tables["BillMast"].Rows[0];
            Assert.Equal("N/", bill["Pfix"]);
            Assert.Equal(50m, bill["TotDr"]);
            DataRow memo = Assert.Single(read.Tables["VoLoanDet"].Rows.Cast<DataRow>());
            Assert.Equal(50m, memo["Dr"]);
            Assert.Equal(1, memo["IsMemo"]);
            Assert.Equal(memo["VoLoanDetId"], read.Tables["NoticeTrDet"].Rows[0]["VoLoanDetId"]);
            Assert.Equal(new DateTime(2024, 5, 2), read.Tables["NoticeTrMast"].Rows[0]["Dt"]);
            // The charge is now due on the loan beside its interest.
            Assert.Equal(50m, notice.getLnNotice("LoanViewAll.AcMastId = 'LN7'", "2024-05-02", "2024-05-02", "L01", "2024-04-01", "2024-01-01").Tables[0].Rows[0]["BalOthers"]);

            // The printed notice: the loan with its figures, its member's shares and sureties.
            DataRow printed = notice.getNoticeTrList("NoticeTrMast.NoticeTrMastId = 'NB1M'", null, "2024-04-01").Tables[0].Rows[0];
            Assert.Equal(4000m, printed["TotOD"]);
            Assert.Equal(1000m, printed["ShareBal"]);
            Assert.Equal("01-01-2024", printed["SancDt"]);
            Assert.Equal(new DateTime(2024, 1, 1), printed["LnIssueDt"]);
            // Sent to the address she asked letters to go to.
            db.Execute("UPDATE PartyMast SET ComAddressId = '#OFFICE' WHERE PartyMastId = 'P7'");
            db.Execute("INSERT INTO PartyAddress (AddressId, PartyMastId, AddCategoryId, Name, Add1) VALUES ('AD7', 'P7', '#HOME', 'M7', 'Temple street'), ('AD8', 'P7', '#OFFICE', 'M7', 'Market road')");
            Assert.Equal("Market road", notice.getNoticeTrList("NoticeTrMast.NoticeTrMastId = 'NB1M'", "#CA", "2024-04-01").Tables[0].Rows[0]["Add1"]);
            Assert.Equal("Name M7", notice.getNoticeTrSurityList("Billmast.BillMastId = 'NB1'").Tables[0].Rows[0]["Name"]);
            Assert.Equal("2024-05-02", Utility.CleanDate(notice.getPreviousNoticeDt("NOTICETRDET.AcSubId = 'LN7'")));
            Assert.Equal("LN7", notice.getNoAndNameListByBillmastID("NB1").Tables[0].Rows[0]["AcSubId"]);
            Assert.Equal("Overdue notice", notice.getLast10NoticeTrList("Billmast.LocId = 'L01'").Tables[0].Rows[0]["NOTICENAME"]);

            // A charge of 80 instead: the memo line is made again.
            read.Tables["NoticeTrDet"].Rows[0]["Amount"] = 80;
            Assert.True(notice.update(read, new ErrorData()));
            Assert.Equal(80m, db.Scalar("SELECT sum(Dr) FROM VoLoanDet WHERE BillMastId = 'NB1' AND R = 0"));
            Assert.Equal(1L, db.Scalar("SELECT count(*) FROM VoLoanDet WHERE BillMastId = 'NB1'"));

            // Withdrawn: nothing of it is left in the lists or on the loan.
            notice.fillByID(read, "NB1");
            Assert.True(notice.delete(read, new ErrorData()));
            Assert.Empty(notice.getNoticeTrListByCondi("Billmast.BillMastId = 'NB1'").Tables[0].Rows);
            Assert.Equal(0m, notice.getLnNotice("LoanViewAll.AcMastId = 'LN7'", "2024-05-02", "2024-05-02", "L01", "2024-04-01", "2024-01-01").Tables[0].Rows[0]["BalOthers"]);

            // Entered for authorisation: kept aside (T -1) and not printed yet.
            Assert.True(notice.insertupdateEntryMode(newNotice("NB3", 1, 30, loan), new ErrorData(), EntryEnum.Insert, 1));
            Assert.Equal(-1, Convert.ToInt32(db.Scalar("SELECT T FROM BillMast WHERE BillMastId = 'NB3'")));
            Assert.Empty(notice.getNoticeTrList("NoticeTrMast.NoticeTrMastId = 'NB3M'", null, "2024-04-01").Tables[0].Rows);

            // A notice without charge makes no voucher.
            Assert.True(notice.insert(newNotice("NB2", 0, 50, loan), new ErrorData()));
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM VoMast WHERE BillMastId = 'NB2'"));
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM VoLoanDet WHERE BillMastId = 'NB2'"));
            Assert.Equal(3, Convert.ToInt32(db.Scalar("SELECT BillNo FROM BillMast WHERE BillMastId = 'NB2'")));
        }

        /// A memo (off-book voucher) of the element on a sub-account of the head as the memo form
        /// makes it: the bill, its voucher line (debit, DrCrType 1, or credit) and the line of the
        /// account in the detail table given.
        private static MemoMidDS newMemo(string id, string date, string head, string element, int drCrType, string detTable, string sub, object amount)
        {
            MemoMidDS ds = new MemoMidDS();
            newRow(ds, "BillMast", "BillMastId", id, "Dt", date, "VcTypeId", "#102", "VcTypeSubId", "#MEMO", "VoFormType", 0);
            newRow(ds, "BillExtra", "BillExtraId", id + "E", "BillMastId", id, "DayBeginDt", date);
            newRow(ds, "VoMast", "VoMastId", id + "V", "BillMastId", id, "AcMastId", head, "AcHeadId", head, "ElementId", element, "DrCrType", drCrType, "Remark", "Interest memo");
            newRow(ds, detTable, detTable + "Id", id + "D", "BillMastId", id, "AcHeadId", head, "AcSubId", sub, "Amount", amount);
            return ds;
        }

        [Fact]
        public void MemoOfInterestIsFilledFromTheLoanStatusKeptListedAndDeleted()
        {
            member7(db);
            db.Execute("INSERT INTO NoMast (NoMastId, NoEntryType, Pfix) VALUES ('NMM', 0, 'M/')");
            db.Execute("INSERT INTO AllMast (AllMastId, Name, NoMastId, SecId) VALUES ('#MEMO', 'Memos', 'NMM', 'S01')");
            MemoMid memo = new MemoMid();
            // The loans of the head with a balance on 1 May: LN7, 10 000 out; its penal interest:
            // 4 000 overdue for 31 days at 2%.
            DataSet loans = memo.getMemoAutoFillSubAcList("AcSubAll.AcParentId = 'HLN'", "2024-05-01", "2024-04-01");
            Assert.Equal(-10000m, Assert.Single(loans.Tables[0].Rows.Cast<DataRow>())["Bal"]);
            memo.fillMemoAutoFillLoanStatus(loans, "2024-05-01", "#INT-PENAL", true);
            Assert.Equal(6.79m, loans.Tables[0].Rows[0]["Bal"]);
            // On 30 March interest is due (12 000 for 89 days at 12%) but nothing is overdue yet.
            DataSet early = memo.getMemoAutoFillSubAcList("AcSubAll.AcParentId = 'HLN'", "2024-03-30", "2023-04-01");
            memo.fillMemoAutoFillLoanStatus(early, "2024-03-30", "#INT-NORMAL", false);
            Assert.Equal(351.12m, early.Tables[0].Rows[0]["Bal"]);
            memo.fillMemoAutoFillLoanStatus(early, "2024-03-30", "#INT-NORMAL", true);
            Assert.Empty(early.Tables[0].Select());

            // The penal interest is entered as a memo on the loan; it numbers and totals the bill.
            Assert.True(memo.insert(newMemo("MB1", "2024-05-01", "HLN", "#INT-PENAL", 1, "VoLoanDet", "LN7", loans.Tables[0].Rows[0]["Bal"]), new ErrorData()));
            MemoMidDS read = new MemoMidDS();
            memo.fillByID(read, "MB1");
            Assert.Equal("M/", read.Tables["BillMast"].Rows[0]["Pfix"]);
            Assert.Equal(6.79m, read.Tables["BillMast"].Rows[0]["TotDr"]);
            DataRow line = Assert.Single(read.Tables["VoLoanDet"].Rows.Cast<DataRow>());
            Assert.Equal(6.79m, line["Dr"]);
            Assert.Equal(1, line["IsMemo"]);
            Assert.Equal("HLN", line["AcMastId"]);
            Assert.Equal(new DateTime(2024, 5, 1), line["EffectDt"]);
            // What the memo charged is not accrued again: the penal interest due on 1 May stays 6.79.
            memo.fillMemoAutoFillLoanStatus(loans, "2024-05-01", "#INT-PENAL", true);
            Assert.Equal(6.79m, loans.Tables[0].Rows[0]["Bal"]);
            // Corrected to 10.
            read.Tables["VoLoanDet"].Rows[0]["Amount"] = 10;
            Assert.True(memo.update(read, new ErrorData()));
            Assert.Equal(10m, db.Scalar("SELECT Dr FROM VoLoanDet WHERE BillMastId = 'MB1'"));

            // A negative amount on a debit memo takes back: it is credited.
            Assert.True(memo.insert(newMemo("MB2", "2024-05-02", "HLN", "#INT-PENAL", 1, "VoLoanDet", "LN7", -4), new ErrorData()));
            Assert.Equal(4m, db.Scalar("SELECT TotCr FROM BillMast WHERE BillMastId = 'MB2'"));
            // Interest on the savings is credited; the loan line the form left on it is dropped.
            MemoMidDS savings = newMemo("MB3", "2024-05-03", "HSB", "#INT-NORMAL", 2, "VoDepoDet", "SB7", 12);
            newRow(savings, "VoLoanDet", "VoLoanDetId", "MB3L", "BillMastId", "MB3", "AcHeadId", "HLN", "AcSubId", "LN7", "Amount", 5);
            Assert.True(memo.insert(savings, new ErrorData()));
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM VoLoanDet WHERE BillMastId = 'MB3'"));
            // Entered for authorisation: kept aside (T -1).
            Assert.True(memo.insertupdateEntryMode(newMemo("MB4", "2024-05-04", "HLN", "#INT-PENAL", 1, "VoLoanDet", "LN7", 3), new ErrorData(), EntryEnum.Insert, 1));
            Assert.Equal(-1, Convert.ToInt32(db.Scalar("SELECT T FROM BillMast WHERE BillMastId = 'MB4'")));

            // The ledger of the memos of the quarter: the loan's and the savings', in date order.
            DataRow[] ledger = memo.getMemoLedger("BILLMAST.LOCID = 'L01'", "BILLMAST.DT BETWEEN '2024-04-01' AND '2024-06-30'").Tables[0].Select();
            Assert.Equal(new[] { "PL7", "PL7", "SB7" }, ledger.Select(r => r["Account"].ToString()));
            Assert.Equal(new[] { 10m, 0m, 0m }, ledger.Select(r => (decimal)r["Dr"]));
            Assert.Equal(new[] { 0m, 4m, 12m }, ledger.Select(r => (decimal)r["Cr"]));
            Assert.Equal("Savings", ledger[2]["AcParentName"]);
            Assert.Equal("Interest memo", ledger[2]["Remark"]);

            // A memo dated in the next financial year is refused with nothing written.
            ErrorData errors = new ErrorData();
            Assert.False(memo.insert(newMemo("MB5", "2025-04-02", "HLN", "#INT-PENAL", 1, "VoLoanDet", "LN7", 3), errors));
            Assert.Contains("not in the current financial year", errors.Tables[0].Rows[0]["ErrorMsg"].ToString());
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM BillMast WHERE BillMastId = 'MB5'"));

            // Deleted, the memos leave the ledger and the loan: its penal interest is again that of
            // 4 000 overdue, now for 34 days.
            foreach (string id in new[] { "MB1", "MB2", "MB3", "MB4" })
            {
                memo.fillByID(read, id);
                Assert.True(memo.delete(read, new ErrorData()));
            }
            Assert.Empty(memo.getMemoLedger("BILLMAST.LOCID = 'L01'", "BILLMAST.DT BETWEEN '2024-04-01' AND '2024-06-30'").Tables[0].Rows);
            loans = memo.getMemoAutoFillSubAcList("AcSubAll.AcParentId = 'HLN'", "2024-05-04", "2024-04-01");
            memo.fillMemoAutoFillLoanStatus(loans, "2024-05-04", "#INT-PENAL", true);
            Assert.Equal(7.45m, loans.Tables[0].Rows[0]["Bal"]);

            // The interest due on 1 May (466.85 accrued less the 100 received on 15 April) booked as
            // a memo is the interest due that day; a month later 101.92 more has accrued.
            loans = memo.getMemoAutoFillSubAcList("AcSubAll.AcParentId = 'HLN'", "2024-05-01", "2024-04-01");
            memo.fillMemoAutoFillLoanStatus(loans, "2024-05-01", "#INT-NORMAL", false);
            Assert.Equal(366.85m, loans.Tables[0].Rows[0]["Bal"]);
            Assert.True(memo.insert(newMemo("MB6", "2024-05-01", "HLN", "#INT-NORMAL", 1, "VoLoanDet", "LN7", loans.Tables[0].Rows[0]["Bal"]), new ErrorData()));
            memo.fillMemoAutoFillLoanStatus(loans, "2024-05-01", "#INT-NORMAL", false);
            Assert.Equal(366.85m, loans.Tables[0].Rows[0]["Bal"]);
            loans = memo.getMemoAutoFillSubAcList("AcSubAll.AcParentId = 'HLN'", "2024-06-01", "2024-04-01");
            memo.fillMemoAutoFillLoanStatus(loans, "2024-06-01", "#INT-NORMAL", false);
            Assert.Equal(468.77m, loans.Tables[0].Rows[0]["Bal"]);
        }

        [Fact]
        public void P20ReturnIsKeptWithItsLoanSectionFromTheLoans()
        {
            member7(db);
            db.Execute("INSERT INTO NoMast (NoMastId, NoEntryType, Pfix) VALUES ('#NMT85', 0, 'P20/')");
            db.Execute("INSERT INTO P20AcHdExtra (P20AcHdExtraId, AcMastId, LnP20Type, LnP20AreaType, DpInvP20Type) VALUES ('PX1', 'HLN', 1, 2, 0)");
            db.Execute("INSERT INTO PrdSlabTr (PrdSlabTrId, PrdSlabActId, Dt) VALUES ('PS4', '#LNSTATUSPRD4', '2024-01-01')");
            db.Execute("INSERT INTO PrdSlabTrDet (PrdSlabTrDetId, PrdSlabTrId, SlNo, Name, FromDays, ToDays) VALUES ('PS41', 'PS4', 1, 'Up to 90 days', 1, 90), ('PS42', 'PS4', 2, '91 to 180 days', 91, 180)");
            P20Mast p20 = new P20Mast();

            // The quarter opens with 12 000 out, 6 000 of it overdue; 2 000 is repaid; by its end
            // the second instalment has fallen due too: 10 000 overdue since 31 March.
            DataRow loan = p20.getP20LoanStatus("2024-04-01", "2024-06-30", "L01", "2024-04-01", "2024-01-01").Tables[0].Select("AcMastId = 'LN7'")[0];
            Assert.Equal(1, loan["LnP20Type"]);
            Assert.Equal(12000m, loan["OPBAL"]);
            Assert.Equal(2000m, loan["CR"]);
            Assert.Equal(10000m, loan["BAL"]);
            Assert.Equal(10000m, loan["TOTOD"]);
            Assert.Equal("91 to 180 days", loan["PRDSLABNAME"]);
            Assert.Equal(6000m, loan["DEMANDOD"]);
            Assert.Equal(6000m, loan["DEMANDCUR"]);
            Assert.Equal(2000m, loan["TOTCOLLECTIONWITHADVCOL"]);

            P20MastDS ds = new P20MastDS();
            newRow(ds, "P20Mast", "P20MastID", "P201", "Dt", "2024-07-05", "Fdt", "2024-04-01", "Tdt", "2024-06-30", "Name", "Hosur PACS", "TotBranch", 1);
            newRow(ds, "P20Loan1", "P20Loan1ID", "P201L", "P20MastId", "P201", "PrintOrder", 1, "DescriptionID", "#1", "Description", "Short term",
                "OpBalAmt", loan["OPBAL"], "RcvAmt", loan["CR"], "ClBalAmt", loan["BAL"], "ClBalNo", 1, "OdAmt", loan["TOTOD"], "OdNo", 1);
            Assert.True(p20.insert(ds, new ErrorData()));
            Assert.Equal("1", db.Scalar("SELECT RefNo FROM P20Mast WHERE P20MastId = 'P201'"));
            Assert.Equal("P201", p20.getP20MastListByCondi("2024-04-01", "2024-06-30", "L01").Tables[0].Rows[0]["P20MastId"]);
            // The next quarter's return starts from this one.
            Assert.Equal("Hosur PACS", p20.getLastP20Mast("2024-07-01", "L01").Tables[0].Rows[0]["Name"]);
            Assert.Equal("P201", p20.getLastP20MastId("2024-07-01", "L01"));

            P20MastDS read = new P20MastDS();
            p20.fillByID(read, "P201");
            read.Tables["P20Loan1"].Rows[0]["OdAmt"] = 9000;
            Assert.True(p20.update(read, new ErrorData()));
            DataRow section = p20.getRepP20Loan1("2024-04-01", "2024-06-30", "#ALL").Tables[0].Rows[0];
            Assert.Equal(10000m, section["ClBalAmt"]);
            Assert.Equal(9000m, section["OdAmt"]);
            Assert.True(p20.delete(read, new ErrorData()));
            Assert.Empty(p20.getP20MastListByCondi("2024-04-01", "2024-06-30", "L01").Tables[0].Rows);
            Assert.Empty(p20.getRepP20Loan1("2024-04-01", "2024-06-30", "#ALL").Tables[0].Rows);
        }

        [Fact]
        public void P20SectionsOfSharesDepositsBorrowingsAndTrade()
        {
            member7(db);
            member8(db);
            // A borrowing from the district bank, and fertiliser bought and sold.
            account(db, "HBR", null, "#ACMASLOANSBORROWINGS", "#BORROW", "DCCB borrowings", null);
            voucher(db, "B83", "2024-04-10", "HBR", "HBR", 0, 50000, null, null, "#BORROW");
            db.Execute("INSERT INTO P20AcHdExtra (P20AcHdExtraId, AcMastId, LnP20Type, DpInvP20Type, TradeP20Type) VALUES"
                + " ('PX2', 'HSB', 0, 1, 0), ('PX3', 'HKC', 14, 0, 0), ('PX4', 'HBR', 2, 0, 0), ('PX5', 'HPU', 0, 0, 1), ('PX6', 'HSL', 0, 0, 1)");
            db.Execute("INSERT INTO PLCodeMast (PLCodeMastId, PLEntityId, IntCode, PlCodeName, Type) VALUES ('PLF', '#PLM634', 1, 'Fertiliser', 2)");
            db.Execute("INSERT INTO TradeItConfig (TradeItConfigId, ItMastId, VcTypeId, AcMastId) VALUES ('TC1', 'IT1', '#4', 'HPU'), ('TC2', 'IT1', '#3', 'HSL')");
            db.Execute("INSERT INTO Trig_DayItem (Trig_DayItemId, ItMastId, LocID, Dt, Dr, Cr) VALUES ('TD1', 'IT1', 'L01', '2024-03-10', 500, 0),"
                + " ('TD2', 'IT1', 'L01', '2024-04-10', 1000, 0), ('TD3', 'IT1', 'L01', '2024-05-10', 0, 700)");
            P20Mast p20 = new P20Mast();

            DataRow share = p20.getP20ShareStatus("2024-04-01", "2024-06-30", "L01", "2024-04-01").Tables[0].Select("AcMastId = 'SH7'")[0];
            Assert.Equal(1000m, share["CLBAL"]);
            Assert.Equal("#SC", share["CasteActId"]);
            DataRow deposit = p20.getP20DepositStatus("2024-04-01", "2024-06-30", "L01", "2024-04-01").Tables[0].Rows[0];
            Assert.Equal(5500m, deposit["CLBAL"]);
            Assert.Equal("HSB", p20.getAcmastIdByDpInvP20Type(1).Tables[0].Rows[0]["AcMastId"]);
            DataRow borrowing = p20.getP20CBLBalStatus("2024-04-01", "2024-06-30", "L01", "2024-04-01").Tables[0].Rows[0];
            Assert.Equal(0m, borrowing["OPBAL"]);
            Assert.Equal(50000m, borrowing["CLBAL"]);
            Assert.Equal(50000m, borrowing["CurYrCr"]);
            DataRow shg = p20.getP20LoanShgSbList("2024-04-01", "L01", "2024-04-01").Tables[0].Rows[0];
            Assert.Equal("#WOMEN", shg["GroupSexId"]);
            Assert.Equal(2000m, shg["BAL"]);
            Assert.Equal(8000m, p20.getP20LoanKccLimitList("2024-04-01", "L01", "2024-04-01").Tables[0].Rows[0]["TOTLIMITAMOUNT"]);
            // 500 in stock when the quarter opens, 1 000 bought and 700 sold in it.
            DataRow trade = p20.getP20TradeStatus("2024-04-01", "2024-06-30", "L01").Tables[0].Rows[0];
            Assert.Equal(500m, trade["OPAMT"]);
            Assert.Equal(1000m, trade["INAMT"]);
            Assert.Equal(700m, trade["OUTAMT"]);
            Assert.Equal(800m, trade["BALAMT"]);
        }

        [Fact]
        public void PassBookPrintingIsTrackedWithTheAddressesOnItsCover()
        {
            member7(db);
            // The savings account is operated by either holder; the loan is on pledged land.
            db.Execute("INSERT INTO AcExtra (AcExtraId, AcMastId, OperateType) VALUES ('AX7', 'SB7', 2)");
            db.Execute("INSERT INTO PLCodeMast (PLCodeMastId, PLEntityId, IntCode, PlCodeName, Type) VALUES ('PLO', '#MODEOPERATION', 2, 'Either or survivor', 2)");
            db.Execute("INSERT INTO AllMast (AllMastId, Name, Type, EntityId) VALUES ('LT1', 'Wet land', 2, '#LANDTYPE')");
            db.Execute("INSERT INTO PledgeLand (PledgeLandId, AcMastId, LandTypeId, SarveNo, Extent, LandAmount) VALUES ('PG7', 'LN7', 'LT1', '112/3', '2 acres', 300000)");
            db.Execute("INSERT INTO PartyAddK (PartyAddKId, PartyMastId, Lang, NameK) VALUES ('PK7', 'P7', 'K', 'Name M7 (K)')");
            PassBook passBook = new PassBook();
            DataRow cover = passBook.getPassBookAddress("AcSubAll.AcMastId = 'SB7'").Tables[0].Rows[0];
            Assert.Equal("Either or survivor", cover["ModeOfOperation"]);
            Assert.Equal("M7", cover["MemberNo"]);
            DataRow loanCover = passBook.getPassBookAddress("AcSubAll.AcMastId = 'LN7'").Tables[0].Rows[0];
            Assert.Equal("Wet land", loanCover["LndType"]);
            Assert.Equal("112/3", loanCover["SarveNo"]);
            DataRow party = passBook.getMultiColPassBookAddress("PartyAll.PartyMastId = 'P7'").Tables[0].Rows[0];
            Assert.Equal("M7", party["MemberNo"]);
            Assert.Equal("Name M7 (K)", party["NameK"]);

            // Printed up to 31 May, two lines on the first page; then a third line.
            DataSet printed = new DataSet();
            DataTable track = printed.Tables.Add("PBookTran");
            foreach (string column in new[] { "PBookTranId", "LocID", "TNo", "AcMastId", "AcHeadId", "AcSubId" })
                track.Columns.Add(column);
            track.Columns.Add("Tdt", typeof(DateTime));
            track.Columns.Add("EndTranNo", typeof(int));
            track.Columns.Add("EndPBLine", typeof(int));
            track.Rows.Add("PB7", "L01", "1", "HSB", "HSB", "SB7", new DateTime(2024, 5, 31), 2, 2);
            Assert.True(passBook.insert(printed));
            DataSet saved = passBook.getPBookTranByID("PB7");
            saved.Tables[0].TableName = "PBookTran";
            saved.Tables[0].Rows[0]["EndPBLine"] = 3;
            Assert.True(passBook.update(saved));
            DataRow last = passBook.getPbookTranList("AcSubId = 'SB7'").Tables[0].Rows[0];
            Assert.Equal(2, last["EndTranNo"]);
            Assert.Equal(3, last["EndPBLine"]);
        }

        [Fact]
        public void AccountsAreClosedOnlyWhenNothingHangsOnThem()
        {
            member8(db);
            MidBSHelper helper = new MidBSHelper();
            // Shares while the member's loan is open; the loan while interest is due on it.
            bool valid = true;
            DataSet share = helper.validateCloseAc("HSH", "SH7", "2024-05-01", 0, 0, ref valid, "L01", "2024-04-01", "2024-01-01");
            Assert.False(valid);
            Assert.Equal("LN7", share.Tables[0].Rows[0]["AcMastId"]);
            valid = true;
            DataSet loan = helper.loanAcCloseValidate("HLN", "LN7", "2024-05-01", ref valid, "L01", "2024-01-01");
            Assert.False(valid);
            Assert.Equal(367m, loan.Tables[0].Rows[0]["BalInt"]);

            // A jewel loan repaid the day it was issued closes once its jewels are released.
            account(db, "HJL", null, Constants.ACMASLOANSASSET, "#LJL", "Jewel loans", null);
            account(db, "JL8", "HJL", Constants.ACMASLOANSASSET, "#LJL", "JL8", "P8");
            db.Execute("INSERT INTO LoanMast (LoanMastId, AcMastId, AcParentId, SancAmt, SancDt, IntRate) VALUES ('LMJ', 'JL8', 'HJL', 1000, '2024-03-01', 10)");
            voucher(db, "B85", "2024-03-01", "HJL", "JL8", 1000, 0, "VoLoanDet", LnStatusPrincipal, "#LNISSUE");
            voucher(db, "B86", "2024-03-01", "HJL", "JL8", 0, 1000, "VoLoanDet", LnStatusPrincipal, "#LNRECEIPT");
            valid = true;
            Assert.Equal("Security is not released for this A/c,First release the Security And Close the A/c",
                helper.loanAcCloseValidate("HJL", "JL8", "2024-03-01", ref valid, "L01", "2024-01-01").Tables[0].Rows[0]["Remark"]);
            Assert.False(valid);
            db.Execute("INSERT INTO SecurityOut (SecurityOutId, AcMastId, IsSecuirtyOut) VALUES ('SO8', 'JL8', 1)");
            Assert.Empty(helper.validateCloseAc("HJL", "JL8", "2024-03-01", 0, 0, ref valid, "L01", "2024-04-01", "2024-01-01").Tables[0].Rows);
            Assert.True(valid);
            // Released jewels do not let a loan close while interest is due on it: 1 000 for 92
            // days at 10%.
            account(db, "JL9", "HJL", Constants.ACMASLOANSASSET, "#LJL", "JL9", "P8");
            db.Execute("INSERT INTO LoanMast (LoanMastId, AcMastId, AcParentId, SancAmt, SancDt, IntRate) VALUES ('LMJ9', 'JL9', 'HJL', 1000, '2024-03-01', 10)");
            voucher(db, "B87", "2024-03-01", "HJL", "JL9", 1000, 0, "VoLoanDet", LnStatusPrincipal, "#LNISSUE");
            db.Execute("INSERT INTO SecurityOut (SecurityOutId, AcMastId, IsSecuirtyOut) VALUES ('SO9', 'JL9', 1)");
            valid = true;
            Assert.Equal(25m, helper.loanAcCloseValidate("HJL", "JL9", "2024-06-01", ref valid, "L01", "2024-01-01").Tables[0].Rows[0]["BalInt"]);
            Assert.False(valid);

            // A fixed deposit paid out must be credited to the deposit it was renewed into; when
            // it is not, the loan it is pledged to must be repaid by the voucher.
            DataTable deposits = new DataTable();
            deposits.Columns.Add("AcMastId");
            deposits.Columns.Add("AcSubId");
            deposits.Columns.Add("Cr", typeof(decimal));
            DataTable loans = new MidDSCollection().getVoucherMidDS().Tables["VoLoanDet"].Clone();
            valid = true;
            DataSet deposit = helper.depositAcCloseValidate(deposits, loans, "HFD", "FD8", "2024-05-01", 4000, 0, ref valid, "2024-04-01");
            Assert.False(valid);
            Assert.Equal(2, deposit.Tables[0].Rows.Count);
            Assert.Contains("Leanded to Loan A/c Crop loans KC8", deposit.Tables[0].Rows[1]["Remark"].ToString());
            deposits.Rows.Add("HFD", "FD9", 4000m);
            valid = true;
            Assert.Empty(helper.depositAcCloseValidate(deposits, loans, "HFD", "FD8", "2024-05-01", 4000, 0, ref valid, "2024-04-01").Tables[0].Rows);
            Assert.True(valid);
            // Without the voucher's lines the renewal is not found.
            Assert.Contains("is Debited by renewal", helper.depositAcCloseValidate("HFD", "FD8", "2024-05-01", 4000, 0, ref valid, "2024-04-01").Tables[0].Rows[0]["Remark"].ToString());
            Assert.False(valid);
            // Collections an agent has taken and not posted hold the account open.
            db.Execute("INSERT INTO PmcDet (PmcDetId, AcMastId, AcHeadId, AcSubId, Dt, Dr, Cr) VALUES ('PM8', 'HSB', 'HSB', 'SB8', '2024-05-01', 0, 200)");
            Assert.Equal(1, helper.validateCloseAc("HSB", "SB8", "2024-05-01", 2000, 0, ref valid, "L01", "2024-04-01", "2024-01-01").Tables[0].Rows[0]["Flag"]);
            Assert.False(valid);
        }

        [Fact]
        public void ASavedVoucherLineOffersItsTracksAgainAndReceiptsFollowTheUsage()
        {
            member8(db);
            MidBSHelper helper = new MidBSHelper();
            // The crop loan is disbursed in two stages; the saved issue fulfilled 1 200 of the first.
            db.Execute("INSERT INTO DispMast (DispMastId, AcMastId, SlNo, DispName, Amount) VALUES ('DS1', 'KC8', 1, 'Seeds', 2000), ('DS2', 'KC8', 2, 'Harvest', 6000)");
            db.Execute("INSERT INTO DispTrack (DispTrackId, VoMastId, DispMastId, AcMastId, Dt, FulfillAmount) VALUES ('DT1', 'B82M', 'DS1', 'KC8', '2024-02-01', 1200)");
            DataSet pending = new Loan.LoanBase().getPendingDispTrackList("KC8", "2024-05-01");
            Assert.Equal(800m, pending.Tables[0].Rows[0]["BALANCE"]);
            helper.getSavedDispTrackData(EntryEnum.Edit, "B82M", pending);
            Assert.Equal(1200m, pending.Tables[0].Rows[2]["BALANCE"]);
            helper.getSavedDispTrackData(EntryEnum.New, "B82M", pending);
            Assert.Equal(3, pending.Tables[0].Rows.Count);

            // The saved issue was used for seeds (1 000 from two lines) and a pump set (200).
            db.Execute("INSERT INTO LnUsedMast (LnUsedMastId, Name) VALUES ('US1', 'Seeds'), ('US2', 'Irrigation')");
            db.Execute("INSERT INTO LnToolMast (LnToolMastId, Name) VALUES ('TL1', 'Pump set')");
            db.Execute("INSERT INTO VoLnUsedDet (VoLnUsedDetId, VoMastId, LnUsedMastId, LnToolMastId, AcSubId, SlNo, Cr) VALUES"
                + " ('LU1', 'B82M', 'US1', NULL, 'KC8', 1, 600), ('LU2', 'B82M', 'US1', NULL, 'KC8', 2, 400), ('LU3', 'B82M', 'US2', 'TL1', 'KC8', 3, 200),"
                + " ('LU4', 'B82M', 'US3', NULL, 'KC8', 4, NULL), ('LU5', 'B82M', 'US3', NULL, 'KC8', 5, 300)");
            DataSet usage = new DataSet();
            DataTable usageTable = usage.Tables.Add();
            foreach (string column in new[] { "LnUsedMastId", "LnToolMastId", "LnUsedMastName", "LnToolName", "LnSourceId", "LnSource" })
                usageTable.Columns.Add(column);
            usageTable.Columns.Add("Balance", typeof(decimal));
            helper.getSavedLnUsedTrackData(EntryEnum.Edit, "B82M", usage);
            Assert.Equal(3, usageTable.Rows.Count);
            Assert.Equal(new[] { 1000m, 200m, 300m }, usageTable.Rows.Cast<DataRow>().Select(r => (decimal)r["Balance"]));
            Assert.Equal("Pump set", usageTable.Rows[1]["LnToolName"]);

            // A receipt of 1 100 repays the seeds first, then 100 of the irrigation; one of 1 250
            // repays the seeds and the irrigation, then 50 of the last.
            DataTable lines = new MidDSCollection().getVoucherMidDS().Tables["VoLnUsedDet"];
            helper.autoAdjustLoanUsageWiseRcpt(usage, lines, "VR1", 1100, "HKC", "KC8");
            Assert.Equal(2, lines.Rows.Count);
            Assert.Equal(1000m, lines.Rows[0]["Cr"]);
            Assert.Equal(100m, lines.Rows[1]["Cr"]);
            Assert.Equal("US2", lines.Rows[1]["LnUsedMastId"]);
            lines.Clear();
            helper.autoAdjustLoanUsageWiseRcpt(usage, lines, "VR2", 1250, "HKC", "KC8");
            Assert.Equal(new[] { 1000m, 200m, 50m }, lines.Rows.Cast<DataRow>().Select(r => (decimal)r["Cr"]));

            // The saved withdrawal used a leaf of the savings cheque book.
            db.Execute("INSERT INTO CqMast (CqMastId, AcMastId, CqDocNo, CqType) VALUES ('CQ8', 'SB8', 'CB-81', 1)");
            db.Execute("INSERT INTO CQTrack (CQTrackId, VoMastId, CqMastId) VALUES ('CT8', 'B81M', 'CQ8')");
            DataSet leaves = new DataSet();
            DataTable leafTable = leaves.Tables.Add();
            leafTable.Columns.Add("CQMastId");
            leafTable.Columns.Add("CQDocNo");
            leafTable.Columns.Add("BalQty", typeof(decimal));
            leafTable.Columns.Add("CqType", typeof(int));
            helper.getSavedCqLeafTrackData(EntryEnum.Edit, "B81M", leaves);
            Assert.Equal("CB-81", leafTable.Rows[0]["CQDocNo"]);
            helper.getSavedCqLeafTrackData(EntryEnum.Edit, "B81M", leaves, Constants.ACMASLOANSASSET);
            Assert.Equal(1, leafTable.Rows.Count);
        }

        [Fact]
        public void VoterLoanListShowsBalanceAndOverdue()
        {
            member7(db);
            DataRow loan = new VoterMast().getLoanList("P7", "2024-05-01", null, "L01", "2024-04-01", "2024-01-01").Tables[0].Rows[0];
            Assert.Equal(10000m, loan["Bal"]);
            Assert.Equal(4000m, loan["TOTOD"]);
        }

        [Fact]
        public void RcsLoanListsOfOverdueAndOfIssuesAndRecoveries()
        {
            member7(db);
            RCSPacs rcs = new RCSPacs();
            DataRow overdue = rcs.getRCSPACSLoanODList("LoanViewAll.AcParentId = 'HLN'", "2024-05-01", "L01", "2024-04-01", "2024-01-01").Tables[0].Rows[0];
            Assert.Equal(10000m, overdue["BAL"]);
            Assert.Equal(4000m, overdue["TOTOD"]);
            // Principal issued and recovered in the half year; the interest received is not.
            DataRow issued = rcs.getRCSPACSLoanIssueRecoverList("LOANVIEWALL.ACPARENTID = 'HLN'", "2024-01-01", "2024-06-30").Tables[0].Rows[0];
            Assert.Equal(12000m, issued["DR"]);
            Assert.Equal(2000m, issued["CR"]);
            Assert.Equal("#SC", issued["CasteActId"]);
            Assert.Equal("#SF", issued["CategoryActId"]);
            Assert.Equal(2000m, rcs.getRCSPACSLoanIssueRecoverList("LOANVIEWALL.ACPARENTID = 'HLN'", "2024-04-01", "2024-06-30").Tables[0].Rows[0]["CR"]);
            Assert.Equal(0m, rcs.getRCSPACSLoanIssueRecoverList("LOANVIEWALL.ACPARENTID = 'HLN'", "2024-04-01", "2024-06-30").Tables[0].Rows[0]["DR"]);
        }

        [Fact]
        public void ProgressReportsAndAnnexuresOfSharesLoansAndDeposits()
        {
            member8(db);
            MISCReports reports = new MISCReports();
            // The quarter: 2 000 of the personal loans repaid, 10 000 overdue at its end with
            // 564.11 interest and 49.86 penal interest due; one member holding shares throughout.
            DataSet progress = reports.progressReport("2024-04-01", "2024-06-30", "L01", "#ALL", "1=1", null, "2024-04-01", "2024-01-01");
            DataRow loans = progress.Tables[0].Select("AcMastId = 'HLN'")[0];
            Assert.Equal(-12000m, loans["OpBal"]);
            Assert.Equal(2000m, loans["Cr"]);
            Assert.Equal(-10000m, loans["CLBal"]);
            Assert.Equal(10000m, loans["OD"]);
            Assert.Equal(613.97m, loans["TotIntDue"]);
            DataRow shares = progress.Tables[0].Select("AcMastId = 'HSH'")[0];
            Assert.Equal(1, Convert.ToInt32(shares["OpNo"]));
            Assert.Equal(1, Convert.ToInt32(shares["ClNo"]));
            DataRow savings = reports.progressReport1("2024-06-30", "L01", "2024-04-01").Tables[0].Select("ACMASTID = 'HSB'")[0];
            Assert.Equal(5500m, savings["TOTBAL"]);
            Assert.Equal(2m, savings["TOTNO"]);

            // Members and borrowers: P7 is a small farmer of a scheduled caste, a woman, and a
            // defaulter.
            DataSet members = reports.getAnnexure1("2024-06-30", "L01", "1=1", "L01", "2024-04-01", "2024-01-01");
            foreach (string row in new[] { "#2", "#5", "#6", "#9" })
            {
                DataRow count = members.Tables[0].Select("ID = '" + row + "'")[0];
                Assert.Equal(1, Convert.ToInt32(count["SFMF"]));
                Assert.Equal(1, Convert.ToInt32(count["SCST"]));
                Assert.Equal(1, Convert.ToInt32(count["women"]));
            }
            DataRow shareHead = reports.getAnnexure13("1=1", "L01", "2024-06-30", "2024-04-01").Tables[0].Select("Particulars = 'A class shares'")[0];
            Assert.Equal(1m, shareHead["BalNo"]);
            Assert.Equal(1m, shareHead["ClBal"]);

            // KCC: the crop loan of the self-help group gets a limit of 10 000 in June and 1 000
            // more is issued; figures in thousands.
            // An earlier limit of the month numbered later (4) does not hide the last one.
            db.Execute("INSERT INTO LimitCCLDet (LimitCCLDetId, LocID, AcMastId, EffectDt, Amount, TNo) VALUES ('LK3', 'L01', 'KC8', '2024-06-05', 10000, '3'), ('LK4', 'L01', 'KC8', '2024-06-02', 7000, '4')");
            voucher(db, "B88", "2024-06-10", "HKC", "KC8", 1000, 0, "VoLoanDet", LnStatusPrincipal, "#LNISSUE");
            DataSet kcc = reports.getAnnexure2("LoanViewAll.AcParentId = 'HKC'", "2024-06-30", "2024-04-01");
            Assert.Equal(3m, kcc.Tables[0].Select("CALCID = '#3'")[0]["SHGAMT"]);
            Assert.Equal(10m, kcc.Tables[0].Select("CALCID = '#16'")[0]["SHGAMT"]);
            Assert.Equal(1m, kcc.Tables[0].Select("CALCID = '#32'")[0]["SHGAMT"]);
            Assert.Equal(1m, kcc.Tables[0].Select("CALCID = '#37'")[0]["SHGAMT"]);
            Assert.Equal(4m, kcc.Tables[0].Select("CALCID = '#41'")[0]["SHGAMT"]);

            // Demand, collection and balance, overdue and classification of P7's loan.
            Assert.Equal(4000m, reports.getAnnexure7("LoanViewAll.PartyMastId = 'P7'", "2024-05-01", "", "L01", "2024-04-01", "2024-01-01").Tables[0].Rows[0]["TOTOD"]);
            DataRow shortTerm = reports.getAnnexure6("LoanViewAll.PartyMastId = 'P7'", "2024-06-30", "L01", "2024-04-01", "2024-01-01").Tables[0].Rows[2];
            Assert.Equal(6m, shortTerm["dmdod"]);
            Assert.Equal(2m, shortTerm["TotRcpt"]);
            DataSet npa = reports.getAnnexure8List("LoanViewAll.PartyMastId = 'P7'", "2024-05-01", true, "L01", "2024-04-01", "2024-01-01");
            Assert.Equal(10m, reports.getAnnexure8Proforma(npa).Tables[0].Rows[0]["NonAgriBal"]);

            // Deposits against what is lent out: 9 500 held, more lent, nothing left with the society.
            DataSet deposits = reports.getAnnexure12("L01", "2024-06-30", "2024-04-01", "2025-03-31");
            Assert.Equal(5.5m, deposits.Tables["DEPOSITS"].Select("Particulars = 'Savings'")[0]["CLBAL"]);
            Assert.Equal(4m, deposits.Tables["DEPOSITS"].Select("Particulars = 'Fixed deposits'")[0]["CLBAL"]);
            Assert.Equal(0m, deposits.Tables["INVESTED"].Rows[0]["CLBAL"]);
            // In the year before, the savings were all opened: the year opened at nothing.
            DataRow lastYear = reports.getAnnexure12("L01", "2024-03-31", "2023-04-01", "2024-03-31").Tables["DEPOSITS"].Select("Particulars = 'Savings'")[0];
            Assert.Equal(new[] { 0m, 5.5m }, new[] { (decimal)lastYear["OPBAL"], (decimal)lastYear["CLBAL"] });
        }

        private static void stamp(DataRow row)
        {
            foreach (string column in new[] { "LocID", "PhID", "MID", "UN", "TNo" })
                if (row.Table.Columns.Contains(column)) row[column] = column == "LocID" ? TestDatabase.LocID : "1";
            row["EDt"] = DateTime.Now;
            foreach (DataColumn column in row.Table.Columns)
                if (!column.AllowDBNull && row.IsNull(column))
                    row[column] = column.DataType == typeof(string) ? (object)string.Empty : column.DataType == typeof(DateTime) ? (object)DateTime.Today : 0;
        }

        private static RCSPacsDS newReturn(string id, string date)
        {
            RCSPacsDS ds = new RCSPacsDS();
            DataRow row = ds.Tables["RcsMast"].NewRow();
            row["RcsMastId"] = id;
            row["Dt"] = date;
            row["CEOName"] = "Secretary";
            stamp(row);
            ds.Tables["RcsMast"].Rows.Add(row);
            DataRow det = ds.Tables["RcsDet1"].NewRow();
            det["RcsDet1Id"] = id + "-1";
            det["RcsMastId"] = id;
            det["RcsGrpId"] = "#1";
            det["Description"] = "Members";
            det["TotNo1"] = 120;
            stamp(det);
            ds.Tables["RcsDet1"].Rows.Add(det);
            return ds;
        }

        [Fact]
        public void RcsReturnIsKeptListedAndDeleted()
        {
            RCSPacs rcs = new RCSPacs();
            Assert.True(rcs.insert(newReturn("RCS1", "2024-03-31"), new ErrorData()));
            Assert.Throws<Exception>(() => rcs.insert(newReturn("RCS1", "2024-03-31"), new ErrorData()));
            // A second return of the same date and place is refused.
            Assert.Equal("DUPLICATE ENTRY, ALREADY PROCESSED FOR THIS DATE", Assert.Throws<Exception>(() => rcs.insert(newReturn("RCS3", "2024-03-31"), new ErrorData())).Message);

            RCSPacsDS read = new RCSPacsDS();
            rcs.fillByID(read, "RCS1");
            Assert.Equal("Secretary", read.Tables["RcsMast"].Rows[0]["CEOName"]);
            Assert.Equal(120, Convert.ToInt32(rcs.getRcsPage2List("RcsMastId = 'RCS1'").Tables[0].Rows[0]["TotNo1"]));
            // The last return before a date is the latest one.
            Assert.True(rcs.insert(newReturn("RCS2", "2024-06-30"), new ErrorData()));
            Assert.Equal("RCS1", rcs.getLastRcsMast("2024-04-30", TestDatabase.LocID).Tables[0].Rows[0]["RcsMastId"]);
            Assert.Equal("RCS2", rcs.getLastRcsMast("2024-07-15", TestDatabase.LocID).Tables[0].Rows[0]["RcsMastId"]);

            Assert.True(rcs.delete(read, new ErrorData()));
            Assert.Empty(rcs.getRcsMastList("RcsMastId = 'RCS1' AND R = 0").Tables[0].Rows);
        }
    }
}
