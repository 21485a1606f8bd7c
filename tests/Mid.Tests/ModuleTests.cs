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

        /// A head and a sub-account under it (AcMast).
        private static void account(TestDatabase db, string id, string parent, string superId, string actId, string number, string party)
        {
            db.Execute("INSERT INTO AcMast (AcMastId, LocID, Account, Name, AcParentId, AcSuperId, AcActId, PartyMastId, AcOpenDt, IsClosed) VALUES ('"
                + id + "', 'L01', '" + number + "', 'Name " + number + "', " + (parent == null ? "NULL" : "'" + parent + "'") + ", '" + superId + "', '"
                + actId + "', " + (party == null ? "NULL" : "'" + party + "'") + ", '2024-01-01', 0)");
        }

        /// A posted voucher of one line on the sub-account, with its element line.
        private static void voucher(TestDatabase db, string id, string date, string head, string sub, decimal dr, decimal cr, string detTable, string element)
        {
            db.Execute("INSERT INTO BillMast (BillMastId, LocID, Dt) VALUES ('" + id + "', 'L01', '" + date + "')");
            if (element == LnStatusPrincipal || element == null)
                db.Execute("INSERT INTO Voucher (VoucherId, LocID, BillMastId, AcMastId, AcHeadId, AcSubId, Dt, Dr, Cr) VALUES ('" + id + "V', 'L01', '"
                    + id + "', '" + head + "', '" + head + "', '" + sub + "', '" + date + "', " + dr + ", " + cr + ")");
            if (detTable != null)
                db.Execute("INSERT INTO " + detTable + " (" + detTable + "Id, LocID, BillMastId, AcMastId, AcHeadId, AcSubId, ElementId, Dr, Cr) VALUES ('"
                    + id + "D', 'L01', '" + id + "', '" + head + "', '" + head + "', '" + sub + "', '" + (element ?? LnStatusPrincipal) + "', " + dr + ", " + cr + ")");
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
            db.Execute("INSERT INTO LoanMast (LoanMastId, LocID, AcMastId, AcParentId, MemId, SancAmt, SancDt, DueDt, IntRate, PIntRate)"
                + " VALUES ('LM7', 'L01', 'LN7', 'HLN', 'SH7', 12000, '2024-01-01', '2024-06-30', 12, 2)");
            db.Execute("INSERT INTO RPayDet (RPayDetId, AcMastId, DueDt, Principal, Interest) VALUES ('R71', 'LN7', '2024-03-31', 6000, 0), ('R72', 'LN7', '2024-06-30', 6000, 0)");
            db.Execute("INSERT INTO DepoMast (DepoMastId, LocID, AcMastId, AcParentId, IntRate, IntFromDt, LnAcMastId) VALUES ('DM7', 'L01', 'SB7', 'HSB', 4, '2024-01-01', 'LN7')");
            voucher(db, "B71", "2024-01-01", "HLN", "LN7", 12000, 0, "VoLoanDet", LnStatusPrincipal);
            voucher(db, "B72", "2024-04-15", "HLN", "LN7", 0, 2000, "VoLoanDet", LnStatusPrincipal);
            voucher(db, "B73", "2024-04-15", "HIN", "LN7", 0, 100, "VoLoanDet", "#INT-NORMAL");
            voucher(db, "B74", "2024-01-01", "HSH", "SH7", 0, 1000, "VoShareDet", LnStatusPrincipal);
            voucher(db, "B75", "2024-02-01", "HSB", "SB7", 0, 5000, "VoDepoDet", LnStatusPrincipal);
            voucher(db, "B76", "2024-03-01", "HSB", "SB7", 1500, 0, "VoDepoDet", LnStatusPrincipal);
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
