using System;
using System.Data;

using Common;
using BusinessRules;
using Mid.DS;
using Xunit;

namespace Mid.Tests
{
    /// The loan, deposit and share status that the jobs of issue 7 read, on a member with a
    /// loan, a savings deposit and shares whose vouchers are written here; and the RCS/PACS
    /// return master.
    [Collection("Database")]
    public class ModuleTests
    {
        private readonly TestDatabase db;

        public ModuleTests(TestDatabase db)
        {
            this.db = db;
        }

        /// A head (Type 2) or a sub-account under it (Type 3) (AcMast).
        internal static void account(TestDatabase db, string id, string parent, string superId, string actId, string number, string party)
        {
            db.Execute("INSERT INTO AcMast (AcMastId, LocID, Account, Name, AcParentId, AcSuperId, AcActId, PartyMastId, AcOpenDt, IsClosed, Type, HasSubAc, BalSheet) VALUES ('"
                + id + "', 'L01', '" + number + "', 'Name " + number + "', " + (parent == null ? "NULL" : "'" + parent + "'") + ", '" + superId + "', '"
                + actId + "', " + (party == null ? "NULL" : "'" + party + "'") + ", '2024-01-01', 0, " + (parent == null ? "2, 1" : "3, 0") + ", 1)");
        }

        /// A posted voucher of one line on the sub-account of the transaction type given, with its
        /// element line.
        internal static void voucher(TestDatabase db, string id, string date, string head, string sub, decimal dr, decimal cr, string detTable, string element, string trType)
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
            db.Execute("INSERT INTO LoanMast (LoanMastId, LocID, AcMastId, AcParentId, SancAmt, SancDt, DueDt, IntRate, PIntRate, NpaLnCode)"
                + " VALUES ('LM7', 'L01', 'LN7', 'HLN', 12000, '2024-01-01', '2024-06-30', 12, 2, 'C')");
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
            db.Execute("UPDATE AcMast SET AreaId = 'AR7', VillageId = 'PL7', sex = 'F', CasteId = '#SC', CategoryId = '#SF' WHERE PartyMastId = 'P7'");
            db.Execute("INSERT INTO GBAtndMast (GBAtndMastId, GBDt) VALUES ('GB1', '2023-09-10'), ('GB2', '2024-03-10')");
            db.Execute("INSERT INTO GBAtndDet (GBAtndDetId, GBAtndMastId, PartyMastId, IsPresent) VALUES ('GD1', 'GB1', 'P7', 1), ('GD2', 'GB2', 'P7', 0)");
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
            Settings.generalSetting.lang = "K";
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

            RCSPacsDS read = new RCSPacsDS();
            rcs.fillByID(read, "RCS1");
            Assert.Equal("Secretary", read.Tables["RcsMast"].Rows[0]["CEOName"]);
            Assert.Equal(120, Convert.ToInt32(rcs.getRcsPage2List("RcsMastId = 'RCS1'").Tables[0].Rows[0]["TotNo1"]));
            Assert.Equal("RCS1", rcs.getLastRcsMast("2024-04-30", TestDatabase.LocID).Tables[0].Rows[0]["RcsMastId"]);

            Assert.True(rcs.delete(read, new ErrorData()));
            Assert.Empty(rcs.getRcsMastList("RcsMastId = 'RCS1' AND R = 0").Tables[0].Rows);
        }
    }
}
