using System;
using System.Data;

using Common;
using BusinessRules;
using Mid.DS;
using Xunit;

namespace Mid.Tests
{
    /// The voucher jobs (issue 6): receipts, payments and transfers with their deposit and loan
    /// lines entered, changed, deleted and read back through VoucherMidWF and VoucherMid as the
    /// user interface calls them, on books opened here: cash, bank, income and expense ledgers, a
    /// savings deposit head with the accounts VSB1, VSB2 and a loan head with the loan VLN1.
    [Collection("Database")]
    public class VoucherTests
    {
        private const string YrStart = "2024-04-01", YrEnd = "2025-03-31";
        private readonly TestDatabase db;

        public VoucherTests(TestDatabase db)
        {
            this.db = db;
            books(db);
            Settings.generalSetting.CashId = "VCASH";
            Settings.generalSetting.tranRestrictDate = null;
            Settings.generalSetting.isServiceTaxEnabled = false;
        }

        #region The books and the vouchers

        private static void ledger(TestDatabase db, string id, string name, string actId, string superId, int balSheet, int hasSubAc)
        {
            db.Execute("INSERT INTO AcMast (AcMastId, LocID, Account, Name, Type, AcActId, AcSuperId, BalSheet, HasSubAc, IsClosed) VALUES ('"
                + id + "', 'L01', '" + name + "', '" + name + "', 2, '" + actId + "', '" + superId + "', " + balSheet + ", " + hasSubAc + ", 0)");
        }

        private static void subAccount(TestDatabase db, string id, string head, string actId, string superId, string number, string party)
        {
            db.Execute("INSERT INTO AcMast (AcMastId, LocID, Account, Name, Type, AcParentId, AcActId, AcSuperId, PartyMastId, AcOpenDt, IsClosed) VALUES ('"
                + id + "', 'L01', '" + number + "', 'Member " + number + "', 3, '" + head + "', '" + actId + "', '" + superId + "', '" + party + "', '2024-04-01', 0)");
        }

        private static void books(TestDatabase db)
        {
            if (db.Scalar("SELECT count(*) FROM AcMast WHERE AcMastId = 'VCASH'").ToString() != "0")
                return;
            ledger(db, "VCASH", "Cash", "#ACACTCASH", "#ACMASCASH", 1, 0);
            ledger(db, "VBANK", "Bank", "#ACACTBANK", "#ACMASBANK", 1, 0);
            ledger(db, "VINC", "Commission", "#INCOME", "#ACMASINCOME", 0, 0);
            ledger(db, "VINTI", "Interest received", "#INCOME", "#ACMASINCOME", 0, 0);
            ledger(db, "VEXP", "Stationery", "#EXPENSE", "#ACMASEXPENSE", 0, 0);
            ledger(db, "VHSB", "Savings deposits", "#SB", Constants.ACMASDEPOSITLIABILITIES, 1, 1);
            ledger(db, "VHLN", "Personal loans", "#LPL", Constants.ACMASLOANSASSET, 1, 1);
            subAccount(db, "VSB1", "VHSB", "#SB", Constants.ACMASDEPOSITLIABILITIES, "SB-1", "VP1");
            subAccount(db, "VSB2", "VHSB", "#SB", Constants.ACMASDEPOSITLIABILITIES, "SB-2", "VP2");
            subAccount(db, "VLN1", "VHLN", "#LPL", Constants.ACMASLOANSASSET, "PL-1", "VP1");
            db.Execute("INSERT INTO DepoMast (DepoMastId, LocID, AcMastId, AcParentId, IntRate) VALUES ('VDM1', 'L01', 'VSB1', 'VHSB', 4), ('VDM2', 'L01', 'VSB2', 'VHSB', 4)");
            db.Execute("INSERT INTO LoanMast (LoanMastId, LocID, AcMastId, AcParentId, SancAmt, SancDt, IntRate) VALUES ('VLM1', 'L01', 'VLN1', 'VHLN', 5000, '2024-05-01', 12)");
            db.Execute("INSERT INTO DispMast (DispMastId, AcMastId, SlNo, Amount) VALUES ('VDSP1', 'VLN1', 1, 5000)");
            // The voucher sub-types: receipt, payment, adjustment, each numbered in its series.
            db.Execute("INSERT INTO NoMast (NoMastId, NoEntryType, Pfix) VALUES ('VNR', 0, 'R/'), ('VNP', 0, 'P/'), ('VNA', 0, 'A/')");
            db.Execute("INSERT INTO AllMast (AllMastId, NoMastId, SecId) VALUES ('VRCPT', 'VNR', 'S01'), ('VPAY', 'VNP', 'S01'), ('VADJ', 'VNA', 'S01')");
            db.Execute("INSERT INTO VoucherBillType (VoucherBillTypeId, Type, VoucherBillTypeParentId, Name, AskPayMode) VALUES ('#1', 1, NULL, 'Receipt', 0),"
                + " ('#2', 1, NULL, 'Payment', 0), ('#7', 1, NULL, 'Adjustment', 0), ('VRCPT', 2, '#1', 'Cash receipt', 0),"
                + " ('VPAY', 2, '#2', 'Cash payment', 1), ('VADJ', 2, '#7', 'Transfer', 0)");
        }

        private static void stamp(DataRow row)
        {
            row["LocID"] = TestDatabase.LocID;
            row["PhID"] = "PH01";
            if (row.Table.Columns.Contains("MID")) row["MID"] = "M1";
            if (row.Table.Columns.Contains("UN")) row["UN"] = "tester";
        }

        /// A new voucher of the type and sub-type on the date: its BillMast and BillExtra rows.
        internal static VoucherMidDS newVoucher(string vcTypeId, string vcTypeSubId, string date)
        {
            VoucherMidDS ds = new MidDSCollection().getVoucherMidDS();
            DataRow bill = ds.Tables["BillMast"].NewRow();
            bill["BillMastId"] = BusinessHelper.NewPrimaryID("BillMast");
            bill["VcTypeId"] = vcTypeId;
            bill["VcTypeSubId"] = vcTypeSubId;
            bill["Dt"] = date;
            bill["Tm"] = DateTime.Now;
            bill["TNo"] = BusinessHelper.getTranNumber();
            stamp(bill);
            ds.Tables["BillMast"].Rows.Add(bill);
            DataRow extra = ds.Tables["BillExtra"].NewRow();
            extra["BillExtraId"] = BusinessHelper.NewPrimaryID("BillExtra");
            extra["BillMastId"] = bill["BillMastId"];
            stamp(extra);
            ds.Tables["BillExtra"].Rows.Add(extra);
            return ds;
        }

        internal static string billId(VoucherMidDS ds)
        {
            return ds.Tables["BillMast"].Rows[0]["BillMastId"].ToString();
        }

        /// The VoMast row of an account of the voucher (drCrType 1 a debit, 2 a credit).
        internal static string master(VoucherMidDS ds, string acMastId, string acSubId, string voTrTypeId, int drCrType, decimal amount)
        {
            DataRow row = ds.Tables["VoMast"].NewRow();
            row["VoMastId"] = BusinessHelper.NewPrimaryID("VoMast");
            row["BillMastId"] = billId(ds);
            row["AcMastId"] = acMastId;
            row["AcHeadId"] = acSubId == null ? null : acMastId;
            row["AcSubId"] = acSubId;
            row["VoTrTypeId"] = voTrTypeId;
            row["DrCrType"] = drCrType;
            row["Amount"] = amount;
            row["Dt"] = ds.Tables["BillMast"].Rows[0]["Dt"];
            stamp(row);
            ds.Tables["VoMast"].Rows.Add(row);
            return row["VoMastId"].ToString();
        }

        /// A line on a ledger account with its VoMast row.
        internal static void line(VoucherMidDS ds, string acMastId, decimal dr, decimal cr)
        {
            string voMastId = master(ds, acMastId, null, "#GENERAL", dr > 0 ? 1 : 2, dr + cr);
            DataRow row = ds.Tables["Voucher"].NewRow();
            row["VoucherId"] = BusinessHelper.NewPrimaryID("Voucher");
            row["BillMastId"] = billId(ds);
            row["VoMastId"] = voMastId;
            row["AcMastId"] = acMastId;
            row["Dr"] = dr;
            row["Cr"] = cr;
            row["PrefixId"] = dr > 0 ? "#BY" : "#TO";
            row["Remark"] = "line of " + acMastId;
            stamp(row);
            ds.Tables["Voucher"].Rows.Add(row);
        }

        /// The principal of a savings deposit: a credit (paid in) or a debit (taken out).
        internal static void deposit(VoucherMidDS ds, string acSubId, decimal dr, decimal cr)
        {
            VDepoDet vDepoDet = new VDepoDet();
            vDepoDet.voMastID = master(ds, "VHSB", acSubId, dr > 0 ? "#DPWDL" : "#DPRCPT", dr > 0 ? 1 : 2, dr + cr);
            vDepoDet.effectDt = ds.Tables["BillMast"].Rows[0]["Dt"].ToString();
            VDepoDetChild child = new VDepoDetChild();
            child.acmastId = "VHSB";
            child.acHeadId = "VHSB";
            child.acSubId = acSubId;
            child.elementID = "#PRINCIPLE";
            child.amount = dr + cr;
            child.drCrtype = dr > 0 ? 1 : 2;
            vDepoDet.vDepoDetChildRows.Add(child);
            vDepoDet.prepareVoDepoDet(ds, vDepoDet);
        }

        /// Loan lines of VLN1: the principal issued (dr) or received (cr), and interest received.
        internal static string loan(VoucherMidDS ds, string voTrTypeId, decimal dr, decimal cr, decimal interest)
        {
            VLoanDet vLoanDet = new VLoanDet();
            vLoanDet.voMastID = master(ds, "VHLN", "VLN1", voTrTypeId, dr > 0 ? 1 : 2, dr + cr + interest);
            vLoanDet.effectDt = ds.Tables["BillMast"].Rows[0]["Dt"].ToString();
            vLoanDet.vLoanDetChildRows.Add(loanLine("VHLN", "#PRINCIPLE", dr + cr, dr > 0 ? 1 : 2));
            if (interest > 0)
                vLoanDet.vLoanDetChildRows.Add(loanLine("VINTI", "#INT-NORMAL", interest, 2));
            vLoanDet.prepareVoLoanDet(ds, vLoanDet);
            return vLoanDet.voMastID;
        }

        private static VLoanDetChild loanLine(string acMastId, string elementId, decimal amount, int drCrType)
        {
            VLoanDetChild child = new VLoanDetChild();
            child.acMastID = acMastId;
            child.acHeadID = "VHLN";
            child.acSubID = "VLN1";
            child.elementID = elementId;
            child.amount = amount;
            child.drcrType = drCrType;
            return child;
        }

        /// Links the lines to the voucher as the form does, then posts it.
        internal static bool post(VoucherMidDS ds, ErrorData errors)
        {
            Utility.FillLink(ds, "BillMast", "BillMastId", DateTime.Now);
            string date = Utility.CleanDate(ds.Tables["BillMast"].Rows[0]["Dt"].ToString());
            return new VoucherMidWF().insert(ds, errors, TestDatabase.LocID, YrStart, YrEnd, date, 1, YrStart);
        }

        private static VoucherMidDS read(string billMastId)
        {
            VoucherMidDS ds = new MidDSCollection().getVoucherMidDS();
            new VoucherMid().fillByID(ds, billMastId);
            return ds;
        }

        private static string errorText(ErrorData errors)
        {
            string text = string.Empty;
            foreach (DataRow row in errors.Tables[0].Rows)
                text += row["ErrorMsg"] + "|";
            return text;
        }

        private static void posted(VoucherMidDS ds)
        {
            ErrorData errors = new ErrorData();
            Assert.True(post(ds, errors), errorText(errors));
        }

        /// What the savings account VSB1/VSB2 (or the loan VLN1) moved from one day to the other.
        private static decimal moved(string acSubId, string fromDate, string toDate)
        {
            string head = acSubId == "VLN1" ? "VHLN" : "VHSB";
            SubAccount subAccount = new SubAccount();
            return subAccount.getAcSubClbal(acSubId, head, toDate, "#ALL", "#ALL") - subAccount.getAcSubOpbal(acSubId, head, fromDate, "#ALL", "#ALL");
        }

        #endregion

        [Fact]
        public void ReceiptAndPaymentPostWithTheirCashLine()
        {
            // A receipt of commission and a savings deposit: the cash line is added for the total.
            VoucherMidDS receipt = newVoucher("#1", "VRCPT", "2024-06-10");
            line(receipt, "VINC", 0, 300);
            deposit(receipt, "VSB1", 0, 1000);
            posted(receipt);

            VoucherMidDS back = new MidDSCollection().getVoucherMidDS();
            new VoucherMid().fillByID(back, billId(receipt));
            DataRow bill = back.Tables["BillMast"].Rows[0];
            Assert.Equal(1300m, bill["TotDr"]);
            Assert.Equal(1300m, bill["TotCr"]);
            Assert.Equal("R/", bill["Pfix"]);
            Assert.Equal("VCASH", bill["AcMastId"]);
            Assert.Equal(3, back.Tables["Voucher"].Rows.Count);
            Assert.Equal(1300m, back.Tables["Voucher"].Select("AcMastId = 'VCASH'")[0]["Dr"]);
            Assert.Equal(1000m, back.Tables["VoDepoDet"].Rows[0]["Cr"]);
            Assert.Equal(1L, db.Scalar("SELECT count(*) FROM LogMast WHERE FactId = '" + billId(receipt) + "'"));

            // A payment of stationery and a withdrawal from the deposit.
            VoucherMidDS payment = newVoucher("#2", "VPAY", "2024-06-11");
            line(payment, "VEXP", 150, 0);
            deposit(payment, "VSB1", 400, 0);
            posted(payment);
            Assert.Equal(550m, Convert.ToDecimal(db.Scalar("SELECT Cr FROM Voucher WHERE AcMastId = 'VCASH' AND BillMastId = '" + billId(payment) + "'")));

            // Balances are Cr - Dr: the deposit owes 600 more, the cash holds 750 more.
            Assert.Equal(600m, moved("VSB1", "2024-06-10", "2024-06-11"));
            Assert.Equal(1000m, moved("VSB1", "2024-06-10", "2024-06-10"));
            Assert.Equal(-750m, new Account().getClbal("VCASH", "2024-06-11", "#ALL", "#ALL") - new Account().getOpbal("VCASH", "2024-06-10", "#ALL", "#ALL"));
            Assert.Equal(moved("VSB1", "2024-04-01", "2024-06-11"), Convert.ToDecimal(db.Scalar("SELECT dbo.SubAcClBal('VSB1', 'VHSB', '2024-06-11', '2024-04-01', '#ALL', '#ALL')")));
        }

        [Fact]
        public void TransferIssuesTheLoanIntoTheDepositAndAReceiptRepaysIt()
        {
            // The loan of 2 000 is issued into the savings account, fulfilling its first stage.
            VoucherMidDS transfer = newVoucher("#7", "VADJ", "2024-07-01");
            string voMastId = loan(transfer, "#LNISSUE", 2000, 0, 0);
            DataRow track = transfer.Tables["DispTrack"].NewRow();
            track["DispTrackId"] = BusinessHelper.NewPrimaryID("DispTrack");
            track["DispMastId"] = "VDSP1";
            track["VoMastId"] = voMastId;
            track["AcMastId"] = "VLN1";
            track["FulfillAmount"] = 2000;
            transfer.Tables["DispTrack"].Rows.Add(track);
            deposit(transfer, "VSB2", 0, 2000);
            posted(transfer);
            Assert.Equal(-2000m, moved("VLN1", "2024-07-01", "2024-07-01"));
            Assert.Equal(2000m, moved("VSB2", "2024-07-01", "2024-07-01"));
            Assert.Equal(2000m, Convert.ToDecimal(db.Scalar("SELECT FulfillAmount FROM DispTrack WHERE VoMastId = '" + voMastId + "'")));
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM Voucher WHERE AcMastId = 'VCASH' AND BillMastId = '" + billId(transfer) + "'"));

            // 500 of principal and 50 of interest come back in cash.
            VoucherMidDS receipt = newVoucher("#1", "VRCPT", "2024-07-15");
            loan(receipt, "#LNRCPT", 0, 500, 50);
            posted(receipt);
            Assert.Equal(500m, moved("VLN1", "2024-07-15", "2024-07-15"));
            Assert.Equal(50m, Convert.ToDecimal(db.Scalar("SELECT TotInt FROM BillExtra WHERE BillMastId = '" + billId(receipt) + "'")));
            Assert.Equal(550m, Convert.ToDecimal(db.Scalar("SELECT Dr FROM Voucher WHERE AcMastId = 'VCASH' AND BillMastId = '" + billId(receipt) + "'")));
            Assert.Equal(50m, new Account().getClbal("VINTI", "2024-07-15", "#ALL", "#ALL") - new Account().getOpbal("VINTI", "2024-07-15", "#ALL", "#ALL"));

            // More principal than is out is refused by the loan module, and nothing is written.
            VoucherMidDS tooMuch = newVoucher("#1", "VRCPT", "2024-07-20");
            loan(tooMuch, "#LNRCPT", 0, 5000, 0);
            string tooMuchId = billId(tooMuch);
            ErrorData errors = new ErrorData();
            Assert.False(post(tooMuch, errors));
            Assert.Contains("exceeds the balance", errorText(errors));
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM BillMast WHERE BillMastId = '" + tooMuchId + "'"));
        }

        [Fact]
        public void UpdateChangesTheLineAndItsCash()
        {
            VoucherMidDS receipt = newVoucher("#1", "VRCPT", "2024-08-20");
            line(receipt, "VINC", 0, 200);
            posted(receipt);
            string id = billId(receipt);

            VoucherMidDS ds = read(id);
            ds.Tables["Voucher"].Select("AcMastId = 'VINC'")[0]["Cr"] = 250m;
            ErrorData errors = new ErrorData();
            Assert.True(new VoucherMidWF().update(ds, errors, TestDatabase.LocID, YrStart, YrEnd, "2024-08-20", 1, YrStart), errorText(errors));

            Assert.Equal(250m, Convert.ToDecimal(db.Scalar("SELECT Dr FROM Voucher WHERE AcMastId = 'VCASH' AND BillMastId = '" + id + "'")));
            Assert.Equal(250m, Convert.ToDecimal(db.Scalar("SELECT TotCr FROM BillMast WHERE BillMastId = '" + id + "'")));
            Assert.Equal("1", db.Scalar("SELECT count(*) FROM Voucher WHERE BillMastId = '" + id + "' AND AcMastId = 'VCASH'").ToString());
            Assert.Equal(250m, new Account().getClbal("VINC", "2024-08-20", "#ALL", "#ALL") - new Account().getOpbal("VINC", "2024-08-20", "#ALL", "#ALL"));
        }

        [Fact]
        public void DeleteMarksTheVoucherDeletedUnlessLaterTransactionsOrTheRestrictionStandInTheWay()
        {
            VoucherMidDS issue = newVoucher("#7", "VADJ", "2024-08-01");
            string voMastId = loan(issue, "#LNISSUE", 1000, 0, 0);
            DataRow track = issue.Tables["DispTrack"].NewRow();
            track["DispTrackId"] = BusinessHelper.NewPrimaryID("DispTrack");
            track["DispMastId"] = "VDSP1";
            track["VoMastId"] = voMastId;
            track["AcMastId"] = "VLN1";
            track["FulfillAmount"] = 1000;
            issue.Tables["DispTrack"].Rows.Add(track);
            deposit(issue, "VSB1", 0, 1000);
            posted(issue);
            VoucherMidDS repay = newVoucher("#1", "VRCPT", "2024-08-05");
            loan(repay, "#LNRCPT", 0, 100, 0);
            posted(repay);
            string issueId = billId(issue), repayId = billId(repay);
            VoucherMidWF wf = new VoucherMidWF();
            ErrorData errors = new ErrorData();

            // Online, an issue with a receipt after it stays.
            Settings.locationInfo.isOnline = 1;
            try
            {
                Assert.False(wf.delete(read(issueId), errors, TestDatabase.LocID, YrStart, YrEnd, "2024-08-05", 1, YrStart));
                Assert.Contains("already receipt Transaction found after this transaction", errorText(errors));

                // Nor can anything on or before the restriction date go.
                Settings.generalSetting.tranRestrictDate = "2024-08-31";
                errors = new ErrorData();
                Assert.False(wf.delete(read(repayId), errors, TestDatabase.LocID, YrStart, YrEnd, "2024-08-05", 1, YrStart));
                Assert.Contains("Transaction is Restricted", errorText(errors));
                Settings.generalSetting.tranRestrictDate = null;

                // The receipt goes, then the issue.
                errors = new ErrorData();
                Assert.True(wf.delete(read(repayId), errors, TestDatabase.LocID, YrStart, YrEnd, "2024-08-05", 1, YrStart), errorText(errors));
                Assert.True(wf.delete(read(issueId), errors, TestDatabase.LocID, YrStart, YrEnd, "2024-08-05", 1, YrStart), errorText(errors));
            }
            finally
            {
                Settings.locationInfo.isOnline = 0;
            }
            Assert.Equal("2", new VoucherMid().getRandTState(issueId).Tables[0].Rows[0]["R"].ToString());
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM Voucher WHERE R = 0 AND BillMastId IN ('" + issueId + "', '" + repayId + "')"));
            Assert.Equal(0m, moved("VLN1", "2024-08-01", "2024-08-05"));
            Assert.Equal(0m, moved("VSB1", "2024-08-01", "2024-08-05"));
        }

        [Fact]
        public void EntryModeSavesForAuthorisationAndDeletesThere()
        {
            // A payment of a sub-type paid at the counter waits (T -1) in the pending list.
            VoucherMidDS payment = newVoucher("#2", "VPAY", "2024-09-20");
            line(payment, "VEXP", 75, 0);
            line(payment, "VCASH", 0, 75);
            Utility.FillLink(payment, "BillMast", "BillMastId", DateTime.Now);
            string id = billId(payment);
            ErrorData errors = new ErrorData();
            VoucherMidWF wf = new VoucherMidWF();
            Assert.True(wf.insertupdateEntryMode(payment, errors, EntryEnum.Insert, TestDatabase.LocID, YrStart, YrEnd, "2024-09-20", YrStart), errorText(errors));
            Assert.Equal("-1", db.Scalar("SELECT T FROM Voucher WHERE AcMastId = 'VEXP' AND BillMastId = '" + id + "'").ToString());
            DataRow pending = new VoucherMid().getPostPendingList("BillMast.T = -1 AND BillMast.BillMastId = '" + id + "'").Tables[0].Rows[0];
            Assert.Equal("Cash payment", pending["VcSubTypeName"]);
            Assert.Equal(75m, pending["TotDr"]);
            Assert.Equal(0m, new Account().getClbal("VEXP", "2024-09-20", "#ALL", "#ALL") - new Account().getOpbal("VEXP", "2024-09-20", "#ALL", "#ALL"));

            Assert.True(wf.deleteEntryMode(read(id), 1));
            Assert.Equal("2", db.Scalar("SELECT R FROM BillMast WHERE BillMastId = '" + id + "'").ToString());
            Assert.Equal(0, new VoucherMid().getPostPendingList("BillMast.T = -1 AND BillMast.BillMastId = '" + id + "'").Tables[0].Rows.Count);
        }

        [Fact]
        public void SingleWindowAndWalletVouchers()
        {
            // Through the single window every row is marked T -2 and saved so, unposted.
            VoucherMidDS single = newVoucher("#1", "VRCPT", "2024-09-25");
            line(single, "VINC", 0, 40);
            line(single, "VCASH", 40, 0);
            Utility.FillLink(single, "BillMast", "BillMastId", DateTime.Now);
            VoucherMidWF wf = new VoucherMidWF();
            wf.insertSingleWindowFlag(single);
            ErrorData errors = new ErrorData();
            Assert.True(wf.insertupdateEntryMode(single, errors, EntryEnum.Insert, 0, TestDatabase.LocID, YrStart, YrEnd, "2024-09-25", YrStart), errorText(errors));
            Assert.Equal(2L, db.Scalar("SELECT count(*) FROM Voucher WHERE T = -2 AND BillMastId = '" + billId(single) + "'"));

            // A wallet voucher posts on the caller's connection.
            VoucherMidDS wallet = newVoucher("#1", "VRCPT", "2024-09-25");
            deposit(wallet, "VSB2", 0, 60);
            Utility.FillLink(wallet, "BillMast", "BillMastId", DateTime.Now);
            using (IDbConnection connection = new DataAccess.DataBase().GetConnection())
            {
                Assert.True(wf.insertWalletSet(wallet, errors, TestDatabase.LocID, connection), errorText(errors));
            }
            Assert.Equal(60m, moved("VSB2", "2024-09-25", "2024-09-25"));
        }
    }
}
