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
    }
}
