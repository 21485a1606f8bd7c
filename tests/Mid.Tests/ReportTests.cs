using System;
using System.Data;
using System.Linq;

using Common;
using BusinessRules;
using Mid.DS;
using Xunit;

namespace Mid.Tests
{
    /// The reports: the final accounts (FinalAc), report items (MidReportHelper), the
    /// BDP formats, progress, DCB, loan transactions and fluid resources (BDPReports) and the RBI
    /// returns (RBIReports), on a year of vouchers posted here through VoucherMidWF at branch LR
    /// in the financial year 2021-22, which no other test posts in: shares 1 000, deposits 8 000
    /// (SB-1 5 000 less 1 000 taken out, SB-2 3 000), 4 000 banked, fertiliser bought for 300 and
    /// sold for 150, a loan of 2 000 with 500 repaid and 120 interest, 700 of salaries. At 31
    /// March 2022: cash 1 770, bank 4 000, loan 1 500 against shares 1 000 and deposits 7 000, a
    /// loss of 730, and 200 of fertiliser counted (50 a year before).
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

        /// The branch of these books; its day began on 31 March 2022.
        internal const string Loc = "LR";

        private static void account(TestDatabase db, string id, string name, int type, string parent, string actId, string superId, int balSheet, int drCr)
        {
            db.Execute("INSERT INTO AcMast (AcMastId, LocID, Account, Name, Type, AcParentId, AcActId, AcSuperId, BalSheet, DrCr, HasSubAc, LinkSub, Pname,"
                + " PartyMastId, sex, CasteId, AcOpenDt, IsClosed) VALUES ('" + id + "', '" + Loc + "', '" + name + "', '" + name + "', " + type + ", "
                + (parent == null ? "NULL" : "'" + parent + "'") + ", '" + actId + "', '" + superId + "', " + balSheet + ", " + drCr + ", "
                + ("RHSH RHSB RHLN".Contains(id) ? 1 : 0) + ", 0, '" + id
                + "', " + (type == 3 ? "'RP1', 'M', 'RCSC'" : "NULL, NULL, NULL") + ", '2021-04-01', 0)");
        }

        private static void books(TestDatabase db)
        {
            if (db.Scalar("SELECT count(*) FROM AcMast WHERE AcMastId = 'RCASH'").ToString() != "0")
                return;
            db.Execute("INSERT INTO LocSec (LocSecId, Name, BookBeginDT, DayBeginDt) VALUES ('" + Loc + "', 'Report branch', '2021-04-01', '2022-03-31')");
            account(db, "RCASH", "Cash", 2, null, "#ACACTCASH", "#ACMASCASH", 1, 1);
            account(db, "RBANK", "Bank", 2, null, "#ACACTBANK", "#ACMASBANKACCOUNTS", 1, 1);
            account(db, "RINT", "Interest received", 2, null, "#INCOME", "#ACMASINTINCOME", 0, 2);
            account(db, "RSAL", "Salaries", 2, null, "#EXPENSE", "#ACMASEXPENSE", 0, 1);
            account(db, "RSTK", "Stock of fertiliser", 2, null, "#STOCK", "#ACMASSTOCK", 1, 1);
            account(db, "RPUR", "Purchases", 2, null, "#EXPENSE", "#ACMASPURCHASE", 0, 1);
            account(db, "RSLS", "Sales", 2, null, "#INCOME", "#ACMASSALE", 0, 2);
            account(db, "RHSH", "Shares", 2, null, "#ACLASSSHARE", Constants.ACMASSHARECAPITAL, 1, 2);
            account(db, "RHSB", "Savings deposits", 2, null, "#SB", Constants.ACMASDEPOSITLIABILITIES, 1, 2);
            account(db, "RHLN", "Crop loans", 2, null, "#SLN", Constants.ACMASLOANSASSET, 1, 1);
            account(db, "RSH1", "M-1", 3, "RHSH", "#ACLASSSHARE", Constants.ACMASSHARECAPITAL, 1, 2);
            account(db, "RSB1", "SB-1", 3, "RHSB", "#SB", Constants.ACMASDEPOSITLIABILITIES, 1, 2);
            account(db, "RSB2", "SB-2", 3, "RHSB", "#SB", Constants.ACMASDEPOSITLIABILITIES, 1, 2);
            account(db, "RLN1", "CL-1", 3, "RHLN", "#SLN", Constants.ACMASLOANSASSET, 1, 1);
            db.Execute("INSERT INTO DepoMast (DepoMastId, LocID, AcMastId, AcParentId, IntRate) VALUES ('RDM1', '" + Loc + "', 'RSB1', 'RHSB', 4), ('RDM2', '" + Loc + "', 'RSB2', 'RHSB', 4)");
            db.Execute("INSERT INTO LoanMast (LoanMastId, LocID, AcMastId, AcParentId, SancAmt, SancDt, DueDt, IntRate, LnSourceId) VALUES ('RLM1', '" + Loc
                + "', 'RLN1', 'RHLN', 2000, '2021-07-01', '2022-06-30', 12, 'RSRC')");
            db.Execute("INSERT INTO RPayDet (RPayDetId, AcMastId, DueDt, Principal, Interest) VALUES ('RRP1', 'RLN1', '2021-12-31', 1000, 0), ('RRP2', 'RLN1', '2022-06-30', 1000, 0)");
            db.Execute("INSERT INTO DispMast (DispMastId, AcMastId, SlNo, Amount) VALUES ('RDSP1', 'RLN1', 1, 2000)");
            db.Execute("INSERT INTO Caste (CasteId, Name, AllActId) VALUES ('RCSC', 'Scheduled caste', '#SC')");
            db.Execute("INSERT INTO LoanSource (AllMastId, Name, NameK, AllActId) VALUES ('RSRC', 'Own funds', 'Own funds', '#AC25')");
            db.Execute("INSERT INTO NoMast (NoMastId, NoEntryType, Pfix) VALUES ('RNV', 0, 'RV/')");
            db.Execute("INSERT INTO AllMast (AllMastId, NoMastId, SecId) VALUES ('RVCH', 'RNV', 'S01')");
            db.Execute("INSERT INTO VoucherBillType (VoucherBillTypeId, Type, VoucherBillTypeParentId, Name, AskPayMode) SELECT '#1', 1, NULL, 'Receipt', 0"
                + " WHERE NOT EXISTS (SELECT 1 FROM VoucherBillType WHERE VoucherBillTypeId = '#1')");
            db.Execute("INSERT INTO VoucherBillType (VoucherBillTypeId, Type, VoucherBillTypeParentId, Name, AskPayMode) VALUES ('RVCH', 2, '#1', 'Report voucher', 0)");

            post("2021-04-10", v => sub(v, "RHSH", "RSH1", "#SHRCPT", 0, 1000, null));
            post("2021-05-05", v => { sub(v, "RHSB", "RSB1", "#DPDEPOSIT", 0, 5000, "VoDepoDet"); sub(v, "RHSB", "RSB2", "#DPDEPOSIT", 0, 3000, "VoDepoDet"); });
            post("2021-05-01", v => VoucherTests.line(v, "RPUR", 300, 0));
            post("2021-09-01", v => VoucherTests.line(v, "RSLS", 0, 150));
            post("2021-06-01", v => { VoucherTests.line(v, "RBANK", 4000, 0); VoucherTests.line(v, "RCASH", 0, 4000); });
            post("2021-07-01", v => {
                DataRow track = v.Tables["DispTrack"].NewRow();
                track["DispTrackId"] = BusinessHelper.NewPrimaryID("DispTrack");
                track["DispMastId"] = "RDSP1";
                track["VoMastId"] = loan(v, "#LNISSUE", 2000, 0, 0);
                track["AcMastId"] = "RLN1";
                track["FulfillAmount"] = 2000;
                v.Tables["DispTrack"].Rows.Add(track);
            });
            post("2021-10-15", v => loan(v, "#LNRECEIPT", 0, 500, 120));
            post("2022-01-20", v => VoucherTests.line(v, "RSAL", 700, 0));
            post("2022-02-10", v => sub(v, "RHSB", "RSB1", "#DPWITHDRAW", 1000, 0, "VoDepoDet"));
            // The fertiliser bought (300) and sold at cost (100), the 200 left counted on 31 March;
            // 50 was counted a year before.
            db.Execute("INSERT INTO ItMast (ItMastId, ItName, ItNameK, AcMastId) VALUES ('RIT1', 'Fertiliser', 'Fertiliser', 'RSTK')");
            db.Execute("INSERT INTO ItTran (ItTranId, ItMastId, LocID, Dt, Dr, Cr) VALUES ('RIT11', 'RIT1', '" + Loc + "', '2021-05-01', 300, 0),"
                + " ('RIT12', 'RIT1', '" + Loc + "', '2021-09-01', 0, 100)");
            db.Execute("INSERT INTO ManualStock (ManualStockId, AcMastId, LocId, Dt, Amount) VALUES ('RMS1', 'RSTK', '" + Loc + "', '2022-03-31', 200),"
                + " ('RMS0', 'RSTK', '" + Loc + "', '2021-03-31', 50)");
            // Figures in rupees for the BDP formats; the RBI returns in thousands to two places.
            db.Execute("INSERT INTO ConfigMast (ConfigMastId, NumValue) VALUES ('#CM569', 1), ('#CM593', 2), ('#CM481', 1000), ('#CM701', 2), ('#CM484', 1)");
            formats(db);
        }

        private static int printOrder;

        /// A line of a report format (RepDet) under its parent line; with an item (RepItemMast) of
        /// the sources given: an account, "head/sub" a sub-account, "=line" the accounts of
        /// another line, "-" before either to take it away.
        private static void rep(TestDatabase db, string repMastId, string repDetId, string parent, string item, params string[] sources)
        {
            db.Execute("INSERT INTO RepMast (RepMastID, Name) SELECT '" + repMastId + "', '" + repMastId + "' WHERE NOT EXISTS (SELECT 1 FROM RepMast WHERE RepMastID = '" + repMastId + "')");
            db.Execute("INSERT INTO RepDet (RepDetID, RepMastID, RepItemMastId, RepItemBaseId, Description, PrintOrder, Pname, ParentId) VALUES ('" + repDetId + "', '" + repMastId
                + "', " + (item == null ? "NULL, NULL" : "'" + item + "', '" + item + "'") + ", 'Line " + repDetId + "', " + ++printOrder + ", '" + repDetId + "', "
                + (parent == null ? "NULL" : "'" + parent + "'") + ")");
            if (item == null || db.Scalar("SELECT count(*) FROM RepItemMast WHERE RepItemMastID = '" + item + "'").ToString() != "0")
                return;
            db.Execute("INSERT INTO RepItemMast (RepItemMastID, Name, RepMastId) VALUES ('" + item + "', 'Item " + item + "', '" + repMastId + "')");
            for (int i = 0; i < sources.Length; i++)
            {
                string source = sources[i].TrimStart('-', '=');
                string[] ids = source.Split('/');
                db.Execute("INSERT INTO RepItemDet (RepItemDetID, RepItemMastID, AcmastId, AcHeadId, AcSubId, CalcOperator, RepSourceType, CalcRepMastId, CalcRepDetId) VALUES ('"
                    + item + "-" + i + "', '" + item + "', " + (sources[i].Contains("=") ? "NULL, NULL, NULL, '" + (sources[i].StartsWith("-") ? "-" : "+") + "', 2, '" + repMastId + "', '" + source + "')"
                    : "'" + ids[0] + "', " + (ids.Length > 1 ? "'" + ids[0] + "', '" + ids[1] + "'" : "NULL, NULL") + ", '" + (sources[i].StartsWith("-") ? "-" : "+") + "', 1, NULL, NULL)"));
            }
        }

        /// The report formats the reports read, each line with the accounts of these books.
        private static void formats(TestDatabase db)
        {
            // BDP formats 2 and 3: liabilities, assets, loans, loan actions, income and expense.
            rep(db, "#REPMT7", "#REPDT701", null, "RI701", "RHSH");
            rep(db, "#REPMT7", "#REPDT702", null, "RI702", "RHSB");
            rep(db, "#REPMT7", "#REPDT1301", null, "RI1301");
            rep(db, "#REPMT7", "#REPDT703", null, "RI703", "=#REPDT701", "=#REPDT702");
            rep(db, "#REPMT8", "#REPDT801", null, "RI801", "RCASH");
            rep(db, "#REPMT8", "#REPDT802", null, "RI802", "RBANK", "RHLN");
            rep(db, "#REPMT8", "#REPDT1322", null, "RI1322");
            rep(db, "#REPMT9", "#REPDT1324", null, "RI1324", "RHLN");
            rep(db, "#REPMT9", "#REPDT1325", null, "RI1325");
            rep(db, "#REPMT10", "#REPDT1001", null, "RI1324");
            rep(db, "#REPMT13", "#REPDT1244", null, "RI1244", "RINT", "RSLS");
            rep(db, "#REPMT13", "#REPDT1245", null, "RI1245", "RSAL", "RPUR");
            // BDP monthly progress: working capital, assets, loans and trading; the second form.
            rep(db, "#REPMT16", "#REPDT481", null, "RI481", "RHSH");
            rep(db, "#REPMT16", "#REPDT482", null, "RI482", "RHSB");
            rep(db, "#REPMT16", "#REPDT483", null, "RI483");
            rep(db, "#REPMT16", "#REPDT500", null, "RI500");
            rep(db, "#REPMT17", "#REPDT501", null, "RI501", "RCASH");
            rep(db, "#REPMT17", "#REPDT507", null, "RI507", "RHLN");
            rep(db, "#REPMT19", "#REPDT526", null, "RI526", "RSTK");
            rep(db, "#REPMT19", "#REPDT527", null, "RI527");
            rep(db, "#REPMT19", "#REPDT528", null, "RI528");
            rep(db, "#REPMT19", "#REPDT529", null, "RI529", "RPUR");
            rep(db, "#REPMT19", "#REPDT532", null, "RI532", "RSLS");
            rep(db, "#REPMT22", "#REPDT577", null, "RI577", "RCASH");
            rep(db, "#REPMT22", "#REPDT578", null, "RI578", "=#REPDT577");
            rep(db, "#REPMT22", "#REPDT579", null, "RI579");
            rep(db, "#REPMT22", "#REPDT580", null, "RI580");
            rep(db, "#REPMT22", "#REPDT581", null, "RI581", "RHSH", "RHSB");
            rep(db, "#REPMT22", "#REPDT588", null, "RI588", "RHLN");
            rep(db, "#REPMT22", "#REPDT593", null, null);
            rep(db, "#REPMT22", "#REPDT595", null, "RI595", "RHLN");
            // The fluid resources: deposits, the bank's current account, term deposits held.
            rep(db, "#REPMT20", "#REPDT2001", null, "#REPIM367", "RHSB");
            rep(db, "#REPMT20", "#REPDT2002", null, "#REPIM368", "RBANK");
            rep(db, "#REPMT20", "#REPDT2003", null, "#REPIM370", "RSTK");
            // RBI Form IX (its lines under the capital, deposits, cash and loans) and the items the
            // other returns read.
            foreach (string heading in new[] { "#REPDT2", "#REPDT7", "#REPDT14", "#REPDT31", "#REPDT32", "#REPDT56", "#REPDT57", "#REPDT62", "#REPDT63",
                "#REPDT75", "#REPDT76", "#REPDT103", "#REPDT104", "#REPDT105", "#REPDT106", "#REPDT114", "#REPDT145" })
                rep(db, "#REPMT1", heading, null, null);
            rep(db, "#REPMT1", "#REPDT3", "#REPDT2", "RIX3", "RHSH");
            rep(db, "#REPMT1", "#REPDT37", null, "RIX37", "RHSB/RSB2");
            rep(db, "#REPMT1", "#REPDT38", null, "RIX38", "RHSB/RSB1");
            rep(db, "#REPMT1", "#REPDT79", null, "RIX79");
            rep(db, "#REPMT1", "#REPDT152", null, "RIX152");
            rep(db, "#REPMT1", "#REPDT81", null, "RIX81", "RCASH");
            rep(db, "#REPMT1", "#REPDT129", null, "RIX129", "RHLN");
            rep(db, "#REPMT1", "#REPDT139", null, "RIX129");
            rep(db, "#REPMT1", "#REPDT140", null, null);
            rep(db, "#REPMT1", "#REPDT143", null, null);
            rep(db, "#REPMT3", "#REPDT301", null, "#44", "RHSB");
            rep(db, "#REPMT4", "#REPDT1131", null, "RIX1131", "RHLN/RLN1", "RINT");
            rep(db, "#REPMT4", "#REPDT1122", null, "RIXCRR", "RHSB");
            rep(db, "#REPMT4", "#REPDT1123", null, "RIXACT", "RCASH", "RBANK");
            rep(db, "#REPMT4", "#REPDT1125", null, "RIXCRR");
            rep(db, "#REPMT4", "#REPDT1126", null, "RIXACT");
            rep(db, "#REPMT4", "#REPDT540", null, "RIXDP", "RHSB");
            rep(db, "#REPMT2", "#REPDT1100", null, "RIXCRR");
            rep(db, "#REPMT2", "#REPDT1101", null, "RIX81");
            rep(db, "#REPMT2", "#REPDT197", null, "RIXBK", "RBANK");
            rep(db, "#REPMT2", "#REPDT1103", null, "RIXCRR");
            rep(db, "#REPMT2", "#REPDT1105", null, null);
            rep(db, "#REPMT6", "#REPDT1181", null, "RIXCRR");
            rep(db, "#REPMT6", "#REPDT1182", null, null);
            rep(db, "#REPMT6", "#REPDT1183", null, "RIXACT");
            rep(db, "#REPMT6", "#REPDT1184", null, null);
            rep(db, "#REPMT6", "#REPDT1185", null, null);
            // Deposits by the days left (all without a maturity: up to a year) and by amount.
            db.Execute("INSERT INTO PrdSlabTr (PrdSlabTrId, PrdSlabActId, Dt) VALUES ('RPS1', '#DPSTATUSPRD3', '2021-04-01'), ('RPS2', '#DPAMTSLAB', '2021-04-01')");
            db.Execute("INSERT INTO PrdSlabTrDet (PrdSlabTrDetId, PrdSlabTrId, SlNo, Name, FromDays, ToDays, FromAmt, ToAmt) VALUES"
                + " ('RPS11', 'RPS1', 1, 'Up to a year', 0, 365, 0, 0), ('RPS21', 'RPS2', 1, 'Up to 3 500', 0, 0, 0, 3500), ('RPS22', 'RPS2', 2, 'Above 3 500', 0, 0, 3500.01, 99999999)");
            db.Execute("INSERT INTO BudgetMast (BudgetMastID, LocID, RepDetId, TotAmount, YearStartDt, YearEndDt) VALUES"
                + " ('RBM1', '" + Loc + "', '#REPDT481', 1200, '2021-04-01', '2022-03-31'), ('RBM2', '" + Loc + "', '#REPDT588', 2000, '2021-04-01', '2022-03-31')");
            db.Execute("INSERT INTO BudgetDet (BudgetDetID, BudgetMastId, Dt, Amount) VALUES ('RBD1', 'RBM1', '2022-03-31', 800), ('RBD2', 'RBM2', '2022-03-31', 1500)");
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
                ds.Tables[table].Rows.Add(row);
            }
            return voMastId;
        }

        /// The loan CL-1: principal issued (dr) or received (cr), and interest received.
        private static string loan(VoucherMidDS ds, string voTrTypeId, decimal dr, decimal cr, decimal interest)
        {
            VLoanDet vLoanDet = new VLoanDet();
            vLoanDet.voMastID = VoucherTests.master(ds, "RHLN", "RLN1", voTrTypeId, dr > 0 ? 1 : 2, dr + cr + interest);
            vLoanDet.effectDt = ds.Tables["BillMast"].Rows[0]["Dt"].ToString();
            foreach (object[] part in new[] { new object[] { "RHLN", "#PRINCIPLE", dr + cr }, new object[] { "RINT", "#INT-NORMAL", interest } })
            {
                if ((decimal)part[2] == 0)
                    continue;
                VLoanDetChild child = new VLoanDetChild();
                child.acMastID = (string)part[0];
                child.acHeadID = "RHLN";
                child.acSubID = "RLN1";
                child.elementID = (string)part[1];
                child.amount = (decimal)part[2];
                child.drcrType = dr > 0 ? 1 : 2;
                vLoanDet.vLoanDetChildRows.Add(child);
            }
            vLoanDet.prepareVoLoanDet(ds, vLoanDet);
            return vLoanDet.voMastID;
        }

        /// Posts a voucher of the date at the branch with the lines given; a cash line makes up
        /// the difference.
        private static void post(string date, Action<VoucherMidDS> lines)
        {
            string errors = tryPost(date, lines);
            Assert.True(errors == null, errors);
        }

        /// As post; null where the voucher is posted, else the reasons it is refused.
        private static string tryPost(string date, Action<VoucherMidDS> lines)
        {
            VoucherMidDS ds = VoucherTests.newVoucher("#1", "RVCH", date);
            lines(ds);
            foreach (DataTable table in ds.Tables)
                foreach (DataRow row in table.Rows)
                    if (table.Columns.Contains("LocID"))
                        row["LocID"] = Loc;
            Utility.FillLink(ds, "BillMast", "BillMastId", DateTime.Now);
            ErrorData errors = new ErrorData();
            string yearStart = Settings.locationInfo.yearStartDt, yearEnd = Settings.locationInfo.yearEndDt;
            Settings.locationInfo.yearStartDt = YrStart;
            Settings.locationInfo.yearEndDt = YrEnd;
            try
            {
                if (new VoucherMidWF().insert(ds, errors, Loc, YrStart, YrEnd, date, 1, YrStart))
                    return null;
                string text = string.Empty;
                foreach (DataRow row in errors.Tables[0].Rows)
                    text += row["ErrorMsg"] + "|";
                return text;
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

        private static DataRow line(DataTable table, string repDetId)
        {
            return table.Select("RepDetId = '" + repDetId + "'")[0];
        }

        /// The column's figures on the lines given.
        private static decimal[] figures(DataTable table, string column, params string[] repDetIds)
        {
            return repDetIds.Select(id => Convert.ToDecimal(line(table, id)[column])).ToArray();
        }

        /// The row's figures in the columns given.
        private static decimal[] figures(DataRow row, params string[] columns)
        {
            return columns.Select(c => Convert.ToDecimal(row[c])).ToArray();
        }

        [Fact]
        public void TrialBalanceProfitAndLossAndBalanceSheetFigures()
        {
            // Taking 10 000 out of SB-1, which holds 4 000, is refused and leaves the books as they were.
            Assert.Contains("exceeds the balance", tryPost("2022-03-25", v => sub(v, "RHSB", "RSB1", "#DPWITHDRAW", 10000, 0, "VoDepoDet")));
            FinalAc finalAc = new FinalAc();
            DataTable trial = finalAc.getTrialBal("2022-03-31", Loc, "#ALL", "AcMastId LIKE 'R%'", "Amount <> 0").Tables[0];
            Assert.Equal(0m, sum(trial, "Amount", null));
            Assert.Equal(-1770m, sum(trial, "Amount", "AcMastId = 'RCASH'"));
            Assert.Equal(-4000m, sum(trial, "Amount", "AcMastId = 'RBANK'"));
            Assert.Equal(-1500m, sum(trial, "Amount", "AcMastId = 'RHLN'"));
            Assert.Equal(7000m, sum(trial, "Amount", "AcMastId = 'RHSB'"));
            Assert.Equal(9, trial.Rows.Count);
            // In the next year the income and expenses start again and the loss stands on the
            // profit and loss account.
            trial = finalAc.getTrialBal("2022-04-30", Loc, "#ALL", "AcMastId LIKE 'R%'", "Amount <> 0").Tables[0];
            Assert.Equal(0m, sum(trial, "Amount", null));
            Assert.Equal(-730m, sum(trial, "Amount", "AcMastId = '#ACMASPANDLAC'"));
            Assert.Equal(0m, sum(trial, "Amount", "AcMastId = 'RSAL'"));

            DataSet pl = finalAc.ProfitandLossAc("2021-04-01", "2022-03-31", Loc, "#ALL", 2, false);
            Assert.Equal(new[] { 120m, 150m }, new[] { sum(pl.Tables["Income"], "Amount", "AcMastId = 'RINT'"), sum(pl.Tables["Income"], "Amount", "AcMastId = 'RSLS'") });
            Assert.Equal(1000m, sum(pl.Tables["Expense"], "Amount", null));
            Assert.Equal(-730m, finalAc.NP("2021-04-01", "2022-03-31", Loc, "#ALL", 0));
            // The fertiliser, 50 counted before the year and 200 on its last day, makes the loss
            // one of 580; the year before shows the 50 as its profit.
            Assert.Equal(-580m, finalAc.getBalanceSheetProfitOrLoss("2021-04-01", "2022-03-31", Loc, "#ALL"));
            Assert.Equal(50m, finalAc.getBalanceSheetProfitOrLoss("2020-04-01", "2021-03-31", Loc, "#ALL"));
            Assert.Equal(200m, sum(finalAc.getMannualStockList("2022-03-31", Loc, "#ALL").Tables[0], "Amount", null));
            Assert.Equal(50m, sum(finalAc.getMannualStockList("2022-03-30", Loc, "#ALL").Tables[0], "Amount", null));
        }

        [Fact]
        public void ReportItemAmountsFromTheAccountsOfTheirLines()
        {
            MidReportHelper helper = new MidReportHelper();
            // The total line takes the accounts of the share and deposit lines.
            Assert.Equal(new[] { "RHSB", "RHSH" }, helper.getRepItAcList("RI703", false).Tables[0].Rows.Cast<DataRow>().Select(r => r["AcmastId"].ToString()).OrderBy(id => id));
            Assert.Equal(4, helper.getRepItAcListByRepMastID("#REPMT7").Tables[0].Rows.Count);
            Assert.Equal(3, helper.getRepItAcListByFilterCondiString("RepMastId = '#REPMT8'").Tables[0].Rows.Count);
            Assert.Equal(4, helper.getRepItemListByReportMastID("#REPMT7").Tables[0].Rows.Count);

            MidReportHelperProperties properties = new MidReportHelperProperties();
            properties.repItemMastID = "RI703";
            properties.toDate = "2022-03-31";
            properties.roundVal = 1000;
            properties.decimalRoundVal = 1;
            properties.sourceAcBalTbl = new FinalAc().getTrialBal("2022-03-31", Loc, "#ALL", "1=1", null).Tables[0];
            decimal amount = 0, rounded = 0;
            helper.setRepAmount(properties, ref amount, ref rounded);
            Assert.Equal(8000m, amount);
            Assert.Equal(8.0m, rounded);
            // Assets are debits: the bank and the loan come to 5 500.
            properties.repItemMastID = "RI802";
            helper.setRepAmount(properties, ref amount, ref rounded);
            Assert.Equal(5500m, amount);
            // A line that takes away another line of one account: deposits 7 000 less shares 1 000.
            rep(db, "#REPMTX", "#REPDTX1", null, "RIXNET", "RHSB", "-=#REPDT701");
            properties.repItemMastID = "RIXNET";
            helper.setRepAmount(properties, ref amount, ref rounded);
            Assert.Equal(6000m, amount);

            // Without a balance table the ledger is read on the date.
            properties.repItemMastID = "RI702";
            properties.toDate = "2021-12-31";
            Assert.Equal(8000m, helper.getRepAmountWithItAcList(properties).Tables[0].Rows[0]["Balance"]);
        }

        [Fact]
        public void BdpQuarterlyFormatsTwoAndThree()
        {
            DataSet format = new BDPReports().getFormate2("2022-03-31", Loc, Loc, "2021-04-01");
            DataTable liabilities = format.Tables["Liabilities"], assets = format.Tables["Assets"];
            Assert.Equal(new[] { 1000m, 7000m, 0, 8000m }, figures(liabilities, "Amount3", "#REPDT701", "#REPDT702", "#REPDT1301", "#REPDT703"));
            // A year before, only the 50 of stock counted, as that year's profit.
            Assert.Equal(new[] { 0m, 50m }, figures(liabilities, "Amount2", "#REPDT703", "#REPDT1301"));
            // Cash 1 770, bank and loan 5 500 and the year's loss of 580 (after the stock counted)
            // come to the 8 000 of shares and deposits with the 150 the stock grew by, which no
            // asset line holds.
            Assert.Equal(new[] { 1770m, 5500m, 580m }, figures(assets, "Amount3", "#REPDT801", "#REPDT802", "#REPDT1322"));
            DataRow loans = line(format.Tables["LoanDispRcpt"], "#REPDT1324");
            Assert.Equal(new[] { 2000m, 500m, 1500m, 1, 500m }, figures(loans, "TotIssueAmount", "TotRcptAmount", "TotBalAmount", "TotBalNo", "TotOdAmount"));
            Assert.Equal(500m, line(format.Tables["LoanActions"], "#REPDT1001")["TotOdAmount"]);
            DataRow stock = format.Tables["InvRandD"].Select("Description = 'Fertiliser'")[0];
            Assert.Equal(new[] { 300m, 100m, 200m }, figures(stock, "TotDRAmount", "TotCRAmount", "TotCLAmount"));
            Assert.Equal(270m, line(format.Tables["ExpIncome"], "#REPDT1244")["CurYrAmount"]);
            Assert.Equal(1000m, line(format.Tables["ExpIncome"], "#REPDT1245")["CurYrAmount"]);
            Assert.Equal(0m, line(format.Tables["ExpIncome"], "#REPDT1245")["CurMnAmount"]);

            format = new BDPReports().getFormate3("2022-04-10", Loc, Loc, "2021-04-01");
            Assert.Equal(8000m, line(format.Tables["Liabilities"], "#REPDT703")["CurAmount"]);
            Assert.Equal(0m, line(format.Tables["Liabilities"], "#REPDT703")["OpAmount"]);
            Assert.Equal(1500m, line(format.Tables["LoanDispRcpt"], "#REPDT1324")["TotBalAmount"]);
            Assert.Equal(0, format.Tables["KCC"].Rows.Count);
        }

        [Fact]
        public void BdpMonthlyProgressBothForms()
        {
            DataSet progress = new BDPReports().getMonthlyProgress("2022-03-15", Loc, Loc, "2021-04-01");
            DataTable capital = progress.Tables["WORKINGCAPITAL"];
            Assert.Equal(new[] { 1000m, 7000m }, figures(capital, "CLBAL", "#REPDT481", "#REPDT482"));
            Assert.Equal(new[] { 0m, 0m }, figures(capital, "OPBAL", "#REPDT481", "#REPDT482"));
            // The budget of March: 800 of 1 200 for the year, reached by 125%; the group total
            // below and the grand total take the same.
            Assert.Equal(new[] { 1200m, 800m, 125m }, figures(line(capital, "#REPDT481"), "CurYrBudget", "CurMnBudget", "Percentage"));
            Assert.Equal(new[] { 1200m, 800m, 125m }, figures(line(capital, "#REPDT483"), "CurYrBudget", "CurMnBudget", "Percentage"));
            Assert.Equal(new[] { 1200m, 800m, 125m }, figures(line(capital, "#REPDT500"), "CurYrBudget", "CurMnBudget", "Percentage"));
            Assert.Equal(1770m, line(progress.Tables["ASSETSCAPITALINV"], "#REPDT501")["CLBAL"]);
            Assert.Equal(new[] { 2000m, 500m, 1500m, 500m }, figures(line(progress.Tables["LoanDispRcpt"], "#REPDT507"), "TotIssueAmount", "TotRcptAmount", "TotBalAmount", "TotOdAmount"));
            // The fertiliser: 50 counted before the year, 300 bought and 150 sold in it, none in
            // March or the year before.
            Assert.Equal(new[] { 50m, 300m, 150m, 0m, 0m, 0m }, figures(line(progress.Tables["TRADINGACTIVITY"], "#REPDT526"), "OPAMOUNT", "PURAMT", "SALEAMT", "PREVSALEAMT", "CURMPAMT", "CURMSAMT"));

            DataTable second = new BDPReports().getMonthlyProgress1("2022-03-31", Loc, "2021-04-01").Tables[0];
            // The loss of 580 shows on its line, the year before's profit of 50 (its stock) opens
            // the profit line; the total of the current assets carries the stock counted, cash
            // does not; the funds of 8 000 less the loss leave 7 420.
            Assert.Equal(new[] { 0m, 580m, 1770m, 1970m, 7420m }, figures(second, "CLBAL", "#REPDT579", "#REPDT580", "#REPDT577", "#REPDT578", "#REPDT581"));
            Assert.Equal(new[] { 50m, 0m, 0m, 50m, 50m }, figures(second, "OPBAL", "#REPDT579", "#REPDT580", "#REPDT577", "#REPDT578", "#REPDT581"));
            // The loan of own funds (#AC25) is on the asset lines, none on the other lines.
            Assert.Equal(new[] { 1500m, 1500m, 0m }, figures(second, "CLBAL", "#REPDT588", "#REPDT593", "#REPDT595"));
            Assert.Equal(new[] { 2000m, 1500m, 100m }, figures(line(second, "#REPDT593"), "CurYrBudget", "CurMnBudget", "Percentage"));
        }

        [Fact]
        public void BdpLoanDcbMonthlyLoanTransactionsAndFluidResources()
        {
            // 1 000 fell due on 31 December, 500 came back: 500 of the demand is left.
            DataRow dcb = line(new BDPReports().getBDPLoanDCB("2022-03-31", Loc, Loc, "2021-04-01", "2021-04-01").Tables[0], "#REPDT1324");
            Assert.Equal(new[] { 1500m, 1000m, 500m, 500m, 0m }, figures(dcb, "BAL", "DMD", "COLECT", "OD", "ACTION"));
            Assert.Equal(1, dcb["BALNO"]);

            // The member of the loan is a man of a scheduled caste; its funds are the society's own.
            DataSet july = new BDPReports().getMonthlyLoanTransaction("2021-07-20", Loc);
            DataRow maleSc = july.Tables[0].Select("Particulars = 'Male-SC'")[0];
            Assert.Equal(new[] { 1m, 2000m, 0m, 0m }, figures(maleSc, "TOTDRNO", "TOTDR", "TOTCRNO", "TOTCR"));
            Assert.Equal(2000m, july.Tables[0].Select("Particulars = 'Total'")[0]["TOTDR"]);
            Assert.Equal(2000m, july.Tables[1].Select("Particulars = 'Own funds'")[0]["TOTDR"]);
            DataRow october = new BDPReports().getMonthlyLoanTransaction("2021-10-31", Loc).Tables[0].Select("Particulars = 'Male-SC'")[0];
            Assert.Equal(new[] { 0m, 1m, 500m }, figures(october, "TOTDR", "TOTCRNO", "TOTCR"));

            // 3% of the 7 000 of deposits is held in cash (1 770) and the bank (4 000); 25% is not
            // held in term deposits.
            DataSet fluid = new BDPReports().getFluidResource("2022-03-31", Loc);
            Assert.Equal(new[] { 7000m, 210m, 1770m, 4000m, 5770m, -5560m, 5560m }, figures(fluid.Tables["CRR"].Rows[0], "TotDpamt", "TotDpPrcntamt", "TotCashAmt", "TotDccCAamt", "TotAmt", "CRRDeficit", "CRRExcess"));
            Assert.Equal(new[] { 1750m, 0m, 1750m }, figures(fluid.Tables["SLR"].Rows[0], "TotDpPrcntamt", "TotSLRAmt", "SLRDeficit"));
        }

        [Fact]
        public void RbiFormIXItsAnnexureAndTheMonetaryAggregates()
        {
            RBIReports rbi = new RBIReports();
            DataTable form = rbi.getFormIX("2022-03-31", 0, 0, Loc, "2021-04-01", "2021-04-01").Tables[0];
            // Thousands to two places: shares, the two savings accounts, cash, the loan; the year's
            // loss of 730 on the loss line; the loan's 500 overdue and its 1 500 of priority type 0.
            Assert.Equal(new[] { 1000m, 3000m, 4000m, 1770m, 1500m, 0m, -730m, 500m, 1500m },
                figures(form, "Bal", "#REPDT3", "#REPDT37", "#REPDT38", "#REPDT81", "#REPDT129", "#REPDT79", "#REPDT152", "#REPDT140", "#REPDT143"));
            Assert.Equal(new[] { 1.77m, -0.73m }, figures(form, "BalRound", "#REPDT81", "#REPDT152"));
            // A profit given by hand stands in for the books' result.
            Assert.Equal(250m, line(rbi.getFormIX("2022-03-31", 0, 250, Loc, "2021-04-01", "2021-04-01").Tables[0], "#REPDT79")["Bal"]);
            // A loan line whose item maps no account leaves the overdue at 0.
            db.Execute("UPDATE RepDet SET RepItemMastId = 'RIX79' WHERE RepDetID = '#REPDT139'");
            try
            {
                Assert.Equal(0m, line(rbi.getFormIX("2022-03-31", 0, 0, Loc, "2021-04-01", "2021-04-01").Tables[0], "#REPDT140")["Bal"]);
            }
            finally
            {
                db.Execute("UPDATE RepDet SET RepItemMastId = 'RIX129' WHERE RepDetID = '#REPDT139'");
            }

            DataTable annexure = rbi.getFormIXAnnexure("2022-03-31").Tables[0];
            Assert.Equal(new[] { 120m, 1500m }, annexure.Rows.Cast<DataRow>().Select(r => (decimal)r["Balance"]).OrderBy(b => b));

            DataTable aggregates = rbi.getMonetaryAggregates("2022-03-31", 0, 0, Loc, "2021-04-01", "2021-04-01").Tables[0];
            // Savings deposits are demand liabilities; cash and the loan the assets.
            Assert.Equal(new[] { 1000m, 7000m, 7000m, 1770m, 1500m, 3270m }, figures(aggregates, "Bal", "#3", "#10", "#13", "#37", "#48", "#51"));
            Assert.Equal(3.27m, line(aggregates, "#51")["BalRound"]);
            Assert.Equal("     c)Up to a year", line(aggregates, "#19")["Description"]);
            Assert.Equal(7000m, line(aggregates, "#19")["Bal"]);
        }

        [Fact]
        public void RbiReserveReturnsCrrLrrFormIAnnexureIAndDepositInsurance()
        {
            RBIReports rbi = new RBIReports();
            // Fortnights end on 11 and 25 March 2022; each is measured on the balances of four
            // weeks before.
            DataTable fridays = rbi.getAltFriList("2022-03-31").Tables[0];
            Assert.Equal(new[] { new DateTime(2022, 3, 11), new DateTime(2022, 3, 25) }, fridays.Rows.Cast<DataRow>().Select(r => (DateTime)r["RepDt"]));
            Assert.Equal(new DateTime(2022, 2, 11), fridays.Rows[0]["AltFriDt"]);

            // The percentages: CRR 3% and LRR 25% from April 2021, nothing before; these returns
            // in rupees.
            db.Execute("UPDATE ConfigMast SET NumValue = 1 WHERE ConfigMastId = '#CM481'");
            db.Execute("INSERT INTO IntAmend (IntAmendId, AmendTypeId, RefNo) VALUES ('RIA1', '#RBICLR', 'RBI/2021')");
            db.Execute("INSERT INTO IntTran (IntTranId, IntAmendId, ElementID, WefDt, IntRate) VALUES ('RCR1', 'RIA1', '#CRR', '2021-04-01', 3), ('RLR1', 'RIA1', '#LRR', '2021-04-01', 25)");
            try
            {
                DataSet rates = new IntAmend().getCRRSLRPercentage(null);
                Assert.Equal(3, rbi.getPercentage(new DateTime(2022, 3, 1), rates, "#CRR"));
                Assert.Equal(0, rbi.getPercentage(new DateTime(2021, 3, 1), rates, "#CRR"));

                // Every day of March needs 3% of the 7 000 of deposits; cash and bank hold 5 770.
                DataTable crr = rbi.getCRR("2022-03-31").Tables[0];
                Assert.Equal(31, crr.Rows.Count);
                Assert.Equal(new[] { 7000m, 210m, 5770m }, figures(crr.Rows[30], "RequiredBal", "RequiredBalRound", "ActualBal"));
                Assert.Equal(1750m, rbi.getLRR("2022-03-31").Tables[0].Rows[0]["RequiredBalRound"]);

                // Form I: the first fortnight's CRR of 210 against cash 1 770 and bank 4 000.
                DataTable formI = rbi.getFormIBRRAct("2022-03-31", "1").Tables[0];
                Assert.Equal(new[] { 210m, 1770m, 4000m, 1750m, 5560m }, figures(formI, "BalRound1", "#REPDT1100", "#REPDT1101", "#REPDT197", "#REPDT1103", "#REPDT1105"));
                // For customer 28 the interest line takes the required CRR away in each fortnight.
                rep(db, "#REPMT2", "#REPDT1108", null, "RIXBK");
                DataRow interest = line(rbi.getFormIBRRAct("2022-03-31", "28").Tables[0], "#REPDT1108");
                Assert.Equal(new[] { 3790m, 3790m }, figures(interest, "BalRound1", "BalRound2"));

                // Annexure I, day by day: the required CRR of 210 and the cash in hand.
                DataTable daily = rbi.getAnnexureIDailyCash("2022-03-31").Tables[0];
                DataRow required = daily.Select("RepDetId = '#REPDT1182' AND Dt = #2022-03-15#")[0];
                Assert.Equal(new[] { 7000m, 210m }, figures(required, "Bal", "BalRound"));
                Assert.Equal(5770m, daily.Select("RepDetId = '#REPDT1183' AND Dt = #2022-03-15#")[0]["Bal"]);
                Assert.Equal(5560m, daily.Select("RepDetId = '#REPDT1184' AND Dt = #2022-03-15#")[0]["BalRound"]);
            }
            finally
            {
                db.Execute("DELETE FROM IntTran WHERE IntAmendId = 'RIA1'; DELETE FROM IntAmend WHERE IntAmendId = 'RIA1'");
                db.Execute("UPDATE ConfigMast SET NumValue = 1000 WHERE ConfigMastId = '#CM481'");
            }

            // The two savings accounts in their amount slabs.
            DataTable insured = rbi.getDepositInsurence("2022-03-31", "RPS2", null, Loc, "1", "2021-04-01").Tables[0];
            Assert.Equal("Above 3 500", insured.Select("AcMastId = 'RSB1'")[0]["PRDSLABNAME"]);
            Assert.Equal("Up to 3 500", insured.Select("AcMastId = 'RSB2'")[0]["PRDSLABNAME"]);
            Assert.Equal(7000m, sum(insured, "BAL", null));
        }
    }
}
