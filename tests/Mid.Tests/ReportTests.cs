using System;
using System.Data;

using Common;
using BusinessRules;
using Mid.DS;
using Xunit;

namespace Mid.Tests
{
    /// The reports (issue 10) on a year of vouchers posted here through VoucherMidWF, in the
    /// financial year 2021-22 that no other test posts in: shares 1 000, deposits 8 000 (SB1
    /// 5 000 less 1 000 taken out, SB2 3 000), 4 000 banked, a loan of 2 000 with 500 repaid and
    /// 120 interest received, 700 of salaries. At 31 March 2022: cash 1 920, bank 4 000, loan
    /// 1 500 against shares 1 000 and deposits 7 000, and a loss of 580.
    [Collection("Database")]
    public class ReportTests
    {
        private const string YrStart = "2021-04-01", YrEnd = "2022-03-31";
        private readonly TestDatabase db;

        public ReportTests(TestDatabase db)
        {
            this.db = db;
            Settings.generalSetting.CashId = "RCASH";
            Settings.generalSetting.tranRestrictDate = null;
            Settings.generalSetting.isServiceTaxEnabled = false;
            books(db);
        }

        #region The books and the year of vouchers

        private static void account(TestDatabase db, string id, string name, int type, string parent, string actId, string superId, int balSheet, int drCr)
        {
            db.Execute("INSERT INTO AcMast (AcMastId, LocID, Account, Name, Type, AcParentId, AcActId, AcSuperId, BalSheet, DrCr, HasSubAc, Pname, PartyMastId, AcOpenDt, IsClosed)"
                + " VALUES ('" + id + "', 'L01', '" + name + "', '" + name + "', " + type + ", " + (parent == null ? "NULL" : "'" + parent + "'") + ", '" + actId
                + "', '" + superId + "', " + balSheet + ", " + drCr + ", " + (type == 2 && actId.StartsWith("#S") ? 1 : 0) + ", '" + id + "', "
                + (type == 3 ? "'RP1'" : "NULL") + ", '2021-04-01', 0)");
        }

        private static void books(TestDatabase db)
        {
            if (db.Scalar("SELECT count(*) FROM AcMast WHERE AcMastId = 'RCASH'").ToString() != "0")
                return;
            account(db, "RCASH", "Cash", 2, null, "#ACACTCASH", "#ACMASCASH", 1, 1);
            account(db, "RBANK", "Bank", 2, null, "#ACACTBANK", "#ACMASBANKACCOUNTS", 1, 1);
            account(db, "RINT", "Interest received", 2, null, "#INCOME", "#ACMASINTINCOME", 0, 2);
            account(db, "RSAL", "Salaries", 2, null, "#EXPENSE", "#ACMASEXPENSE", 0, 1);
            account(db, "RSTK", "Stock of fertiliser", 2, null, "#STOCK", "#ACMASSTOCK", 1, 1);
            account(db, "RHSH", "Shares", 2, null, "#SHARE", Constants.ACMASSHARECAPITAL, 1, 2);
            account(db, "RHSB", "Savings deposits", 2, null, "#SB", Constants.ACMASDEPOSITLIABILITIES, 1, 2);
            account(db, "RHLN", "Crop loans", 2, null, "#SLN", Constants.ACMASLOANSASSET, 1, 1);
            account(db, "RSH1", "M-1", 3, "RHSH", "#SHARE", Constants.ACMASSHARECAPITAL, 1, 2);
            account(db, "RSB1", "SB-1", 3, "RHSB", "#SB", Constants.ACMASDEPOSITLIABILITIES, 1, 2);
            account(db, "RSB2", "SB-2", 3, "RHSB", "#SB", Constants.ACMASDEPOSITLIABILITIES, 1, 2);
            account(db, "RLN1", "CL-1", 3, "RHLN", "#SLN", Constants.ACMASLOANSASSET, 1, 1);
            db.Execute("INSERT INTO DepoMast (DepoMastId, LocID, AcMastId, AcParentId, IntRate) VALUES ('RDM1', 'L01', 'RSB1', 'RHSB', 4), ('RDM2', 'L01', 'RSB2', 'RHSB', 4)");
            db.Execute("INSERT INTO LoanMast (LoanMastId, LocID, AcMastId, AcParentId, SancAmt, SancDt, DueDt, IntRate) VALUES ('RLM1', 'L01', 'RLN1', 'RHLN', 2000, '2021-07-01', '2022-06-30', 12)");
            db.Execute("INSERT INTO DispMast (DispMastId, AcMastId, SlNo, Amount) VALUES ('RDSP1', 'RLN1', 1, 2000)");
            db.Execute("INSERT INTO LocSec (LocSecId, Name) SELECT 'L01', 'Main branch' WHERE NOT EXISTS (SELECT 1 FROM LocSec WHERE LocSecId = 'L01')");
            db.Execute("INSERT INTO NoMast (NoMastId, NoEntryType, Pfix) VALUES ('RNV', 0, 'RV/')");
            db.Execute("INSERT INTO AllMast (AllMastId, NoMastId, SecId) VALUES ('RVCH', 'RNV', 'S01')");
            db.Execute("INSERT INTO VoucherBillType (VoucherBillTypeId, Type, VoucherBillTypeParentId, Name, AskPayMode) SELECT '#1', 1, NULL, 'Receipt', 0"
                + " WHERE NOT EXISTS (SELECT 1 FROM VoucherBillType WHERE VoucherBillTypeId = '#1')");
            db.Execute("INSERT INTO VoucherBillType (VoucherBillTypeId, Type, VoucherBillTypeParentId, Name, AskPayMode) VALUES ('RVCH', 2, '#1', 'Report voucher', 0)");

            post("2021-04-10", v => sub(v, "RHSH", "RSH1", "#SHRCPT", 0, 1000, null));
            post("2021-05-05", v => { sub(v, "RHSB", "RSB1", "#DPRCPT", 0, 5000, "VoDepoDet"); sub(v, "RHSB", "RSB2", "#DPRCPT", 0, 3000, "VoDepoDet"); });
            post("2021-06-01", v => { VoucherTests.line(v, "RBANK", 4000, 0); VoucherTests.line(v, "RCASH", 0, 4000); });
            post("2021-07-01", v => {
                DataRow track = v.Tables["DispTrack"].NewRow();
                track["DispTrackId"] = BusinessHelper.NewPrimaryID("DispTrack");
                track["DispMastId"] = "RDSP1";
                track["VoMastId"] = sub(v, "RHLN", "RLN1", "#LNISSUE", 2000, 0, "VoLoanDet");
                track["AcMastId"] = "RLN1";
                track["FulfillAmount"] = 2000;
                v.Tables["DispTrack"].Rows.Add(track);
                VoucherTests.line(v, "RCASH", 0, 2000);
            });
            post("2021-10-15", v => { sub(v, "RHLN", "RLN1", "#LNRCPT", 0, 500, "VoLoanDet"); VoucherTests.line(v, "RINT", 0, 120); });
            post("2022-01-20", v => VoucherTests.line(v, "RSAL", 700, 0));
            post("2022-02-10", v => sub(v, "RHSB", "RSB1", "#DPWDL", 1000, 0, "VoDepoDet"));
        }

        /// A line on a sub-account with its VoMast row and, where given, its principal line in
        /// the module's table.
        private static string sub(VoucherMidDS ds, string head, string acSubId, string voTrTypeId, decimal dr, decimal cr, string detTable)
        {
            string voMastId = VoucherTests.master(ds, head, acSubId, voTrTypeId, dr > 0 ? 1 : 2, dr + cr);
            foreach (string table in detTable == null ? new[] { "Voucher" } : new[] { "Voucher", detTable })
            {
                DataRow row = ds.Tables[table].NewRow();
                row[table + "Id"] = BusinessHelper.NewPrimaryID(table);
                row["BillMastId"] = VoucherTests.billId(ds);
                row["VoMastId"] = voMastId;
                row["AcMastId"] = head;
                row["AcHeadId"] = head;
                row["AcSubId"] = acSubId;
                row["Dr"] = dr;
                row["Cr"] = cr;
                if (table == "Voucher")
                    row["PrefixId"] = dr > 0 ? "#BY" : "#TO";
                else
                    row["ElementId"] = "#PRINCIPLE";
                row["LocID"] = TestDatabase.LocID;
                row["PhID"] = "PH01";
                ds.Tables[table].Rows.Add(row);
            }
            return voMastId;
        }

        /// Posts a voucher of the date with the lines given; the cash line makes up the difference.
        private static void post(string date, Action<VoucherMidDS> lines)
        {
            VoucherMidDS ds = VoucherTests.newVoucher("#1", "RVCH", date);
            lines(ds);
            Utility.FillLink(ds, "BillMast", "BillMastId", DateTime.Now);
            ErrorData errors = new ErrorData();
            string yearStart = Settings.locationInfo.yearStartDt, yearEnd = Settings.locationInfo.yearEndDt;
            Settings.locationInfo.yearStartDt = YrStart;
            Settings.locationInfo.yearEndDt = YrEnd;
            try
            {
                bool posted = new VoucherMidWF().insert(ds, errors, TestDatabase.LocID, YrStart, YrEnd, date, 1, YrStart);
                string text = string.Empty;
                foreach (DataRow row in errors.Tables[0].Rows)
                    text += row["ErrorMsg"] + "|";
                Assert.True(posted, text);
            }
            finally
            {
                Settings.locationInfo.yearStartDt = yearStart;
                Settings.locationInfo.yearEndDt = yearEnd;
            }
        }

        private static decimal sum(DataTable table, string column, string filter)
        {
            object value = table.Compute("SUM(" + column + ")", filter);
            return value == DBNull.Value ? 0 : Convert.ToDecimal(value);
        }

        #endregion

        [Fact]
        public void TrialBalanceProfitAndLossAndBalanceSheetFigures()
        {
            FinalAc finalAc = new FinalAc();
            DataTable trial = finalAc.getTrialBal("2022-03-31", TestDatabase.LocID, "#ALL", "AcMastId LIKE 'R%'", "Amount <> 0").Tables[0];
            Assert.Equal(0m, sum(trial, "Amount", null));
            Assert.Equal(-1920m, sum(trial, "Amount", "AcMastId = 'RCASH'"));
            Assert.Equal(-4000m, sum(trial, "Amount", "AcMastId = 'RBANK'"));
            Assert.Equal(-1500m, sum(trial, "Amount", "AcMastId = 'RHLN'"));
            Assert.Equal(7000m, sum(trial, "Amount", "AcMastId = 'RHSB'"));
            Assert.Equal(7, trial.Rows.Count);
            // In the next year the income and expense start again and the loss stands on the
            // profit and loss account.
            trial = finalAc.getTrialBal("2022-04-30", TestDatabase.LocID, "#ALL", "AcMastId LIKE 'R%'", "Amount <> 0").Tables[0];
            Assert.Equal(0m, sum(trial, "Amount", null));
            Assert.Equal(-580m, sum(trial, "Amount", "AcMastId = '#ACMASPANDLAC'"));
            Assert.Equal(0m, sum(trial, "Amount", "AcMastId = 'RSAL'"));

            DataSet pl = finalAc.ProfitandLossAc("2021-04-01", "2022-03-31", TestDatabase.LocID, "#ALL", 2, false);
            Assert.Equal(120m, sum(pl.Tables["Income"], "Amount", "AcMastId = 'RINT'"));
            Assert.Equal(-700m, sum(pl.Tables["Expense"], "Amount", "AcMastId = 'RSAL'"));
            Assert.Equal(-580m, finalAc.NP("2021-04-01", "2022-03-31", TestDatabase.LocID, "#ALL", 0));
            // Stock counted at 300 on the last day turns the loss into one of 280.
            db.Execute("INSERT INTO ManualStock (ManualStockId, AcMastId, LocId, Dt, Amount) SELECT 'RMS1', 'RSTK', 'L01', '2022-03-31', 300"
                + " WHERE NOT EXISTS (SELECT 1 FROM ManualStock WHERE ManualStockId = 'RMS1')");
            Assert.Equal(-280m, finalAc.getBalanceSheetProfitOrLoss("2021-04-01", "2022-03-31", TestDatabase.LocID, "#ALL"));
            Assert.Equal(300m, sum(finalAc.getMannualStockList("2022-03-31", TestDatabase.LocID, "#ALL").Tables[0], "Amount", null));
            Assert.Equal(0, finalAc.getMannualStockList("2022-03-30", TestDatabase.LocID, "#ALL").Tables[0].Rows.Count);
        }
    }
}
