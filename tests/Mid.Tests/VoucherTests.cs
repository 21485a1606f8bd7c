/*
 * Drives the voucher workflow against a shared database. books seeds ledgers, savings and loan
 * sub-accounts, tax, numbering and sub-type rows once, and the constructor resets the global
 * Settings flags before every test. The static helpers build a VoucherMidDS in memory in a fixed
 * order: newVoucher makes the BillMast and BillExtra pair, master adds a VoMast row, and line,
 * deposit and loan hang Voucher lines or detail rows off it. post then links and saves the dataset
 * through VoucherMidWF. Each test reads the outcome back through VoucherMid, raw SQL or balance
 * queries, and moved turns opening and closing sub-account balances into one period's movement.
 */
using System;
using System.Data;

using Common;
using BusinessRules;
using Mid.DS;
using Xunit;

namespace Mid.Tests
{
    /// The voucher jobs: receipts, payments and transfers with their deposit and loan
    /// lines entered, changed, deleted and read back through VoucherMidWF and VoucherMid as the
    /// user interface calls them, on books opened here: cash, bank, income and expense ledgers, a
    /// savings deposit head with the accounts VSB1, VSB2 and a loan head with the loan VLN1.
    [Collection("Database")]
    public class VoucherTests
    {
        /// <summary>
        /// The financial year handed to every insert, update and delete call. A voucher dated
        /// 2025-04-02 falls after YrEnd and is refused, as the mistakes test expects.
        /// </summary>
        private const string YrStart = "2024-04-01", YrEnd = "2025-03-31";
        /// <summary>
        /// The fixture is shared by the whole Database collection, so rows posted by one test stay
        /// visible to the others. Balance checks therefore go through moved over each test's own
        /// dates rather than reading absolute balances.
        /// </summary>
        private readonly TestDatabase db;

        /// <summary>
        /// xUnit builds a fresh instance for each test, so this runs before every test. books
        /// returns at once after the first seeding, while the Settings lines put back flags that an
        /// earlier test may have changed.
        /// </summary>
        public VoucherTests(TestDatabase db)
        {
            this.db = db;
            books(db);
            // Receipts and payments get their balancing cash line on this account; the first test
            // reads it back as the bill's AcMastId and as the VCASH voucher line.
            Settings.generalSetting.CashId = "VCASH";
            // The delete test sets a restriction date and clears it itself; clearing it here as
            // well keeps a failed run of that test from refusing every later posting.
            Settings.generalSetting.tranRestrictDate = null;
            // Only the GST test switches service tax on, so every other test posts without tax
            // lines.
            Settings.generalSetting.isServiceTaxEnabled = false;
        }

        #region The books and the vouchers

        /// <summary>
        /// Inserts a Type 2 ledger at L01 with Account and Name both set to name; balSheet and
        /// hasSubAc are 0/1 flags. The values are spliced into the SQL text, so none may contain a
        /// single quote.
        /// </summary>
        private static void ledger(TestDatabase db, string id, string name, string actId, string superId, int balSheet, int hasSubAc)
        {
            db.Execute("INSERT INTO AcMast (AcMastId, LocID, Account, Name, Type, AcActId, AcSuperId, BalSheet, HasSubAc, IsClosed) VALUES ('"
                + id + "', 'L01', '" + name + "', '" + name + "', 2, '" + actId + "', '" + superId + "', " + balSheet + ", " + hasSubAc + ", 0)");
        }

        /// <summary>
        /// Inserts a Type 3 sub-account under head, tied to the member party and opened at the year
        /// start. number becomes Account, which the list test reads back as "SB-2", and Name is
        /// "Member " plus number.
        /// </summary>
        private static void subAccount(TestDatabase db, string id, string head, string actId, string superId, string number, string party)
        {
            db.Execute("INSERT INTO AcMast (AcMastId, LocID, Account, Name, Type, AcParentId, AcActId, AcSuperId, PartyMastId, AcOpenDt, IsClosed) VALUES ('"
                + id + "', 'L01', '" + number + "', 'Member " + number + "', 3, '" + head + "', '" + actId + "', '" + superId + "', '" + party + "', '2024-04-01', 0)");
        }

        /// <summary>
        /// Seeds the books once per database. The guard checks only for VCASH, so once that row
        /// exists every insert below is taken to have been done as well.
        /// </summary>
        internal static void books(TestDatabase db)
        {
            if (db.Scalar("SELECT count(*) FROM AcMast WHERE AcMastId = 'VCASH'").ToString() != "0")
                return;
            // BalSheet is 1 for cash, bank, branch, liabilities and the three heads, and 0 for the
            // income and expense ledgers.
            ledger(db, "VCASH", "Cash", "#ACACTCASH", "#ACMASCASH", 1, 0);
            ledger(db, "VBANK", "Bank", "#ACACTBANK", "#ACMASBANK", 1, 0);
            ledger(db, "VINC", "Commission", "#INCOME", "#ACMASINCOME", 0, 0);
            ledger(db, "VINTI", "Interest received", "#INCOME", "#ACMASINCOME", 0, 0);
            ledger(db, "VEXP", "Stationery", "#EXPENSE", "#ACMASEXPENSE", 0, 0);
            // The deposit, loan and share heads have HasSubAc 1, and the sub-accounts VSB1 to
            // VSB3, VLN1 and VSH1 hang under them.
            ledger(db, "VHSB", "Savings deposits", "#SB", Constants.ACMASDEPOSITLIABILITIES, 1, 1);
            ledger(db, "VHLN", "Personal loans", "#LPL", Constants.ACMASLOANSASSET, 1, 1);
            ledger(db, "VHSH", "Shares", "#ACLASSSHARE", Constants.ACMASSHARECAPITAL, 1, 1);
            ledger(db, "VBRAC", "Branch account", "#ACACTBRANCH", "#ACMASBRANCH", 1, 0);
            ledger(db, "VRENT", "Rent received", "#INCOME", "#ACMASINCOME", 0, 0);
            ledger(db, "VINS", "Insurance premium payable", "#LIABILITY", "#ACMASLIABILITY", 1, 0);
            ledger(db, "VGSTOUT", "GST payable", "#LIABILITY", "#ACMASLIABILITY", 1, 0);
            ledger(db, "VCHG", "Service charges", "#INCOME", "#ACMASINCOME", 0, 0);
            // Links the service charges ledger to the tax activity VSAC, whose TaxCode 9971 the
            // GST test reads back from getGSTOutPutSumSAcWise.
            db.Execute("UPDATE AcMast SET TaxActId = 'VSAC' WHERE AcMastId = 'VCHG'");
            subAccount(db, "VSH1", "VHSH", "#ACLASSSHARE", Constants.ACMASSHARECAPITAL, "M-1", "VP1");
            subAccount(db, "VSB1", "VHSB", "#SB", Constants.ACMASDEPOSITLIABILITIES, "SB-1", "VP1");
            subAccount(db, "VSB2", "VHSB", "#SB", Constants.ACMASDEPOSITLIABILITIES, "SB-2", "VP2");
            subAccount(db, "VSB3", "VHSB", "#SB", Constants.ACMASDEPOSITLIABILITIES, "SB-3", "VP3");
            subAccount(db, "VLN1", "VHLN", "#LPL", Constants.ACMASLOANSASSET, "PL-1", "VP1");
            // Every savings sub-account gets a DepoMast row at rate 4. VSB3, member VP3's only
            // account, is used only by the cash-limit test, so its totals there are not mixed with
            // other tests.
            db.Execute("INSERT INTO DepoMast (DepoMastId, LocID, AcMastId, AcParentId, IntRate) VALUES ('VDM1', 'L01', 'VSB1', 'VHSB', 4), ('VDM2', 'L01', 'VSB2', 'VHSB', 4), ('VDM3', 'L01', 'VSB3', 'VHSB', 4)");
            // VLN1 is sanctioned 5 000, and the single disbursement stage VDSP1 below is also 5
            // 000. The transfer and delete tests fulfil parts of that stage through DispTrack
            // rows.
            db.Execute("INSERT INTO LoanMast (LoanMastId, LocID, AcMastId, AcParentId, SancAmt, SancDt, IntRate) VALUES ('VLM1', 'L01', 'VLN1', 'VHLN', 5000, '2024-05-01', 12)");
            db.Execute("INSERT INTO DispMast (DispMastId, AcMastId, SlNo, Amount) VALUES ('VDSP1', 'VLN1', 1, 5000)");
            // GST of 18% on the service charges, paid to the GST account.
            db.Execute("INSERT INTO TaxAct (TaxActId, TaxCode, Name) VALUES ('VSAC', '9971', 'Financial services')");
            // Rate 18 with VGSTOUT as the output account: the GST test expects 18 on a charge of
            // 100, reported as 9 SGST and 9 CGST.
            db.Execute("INSERT INTO VatClass (VatClassId, Name, TaxRate, outputTaxAcmastid) VALUES ('VGST18', 'GST 18%', 18, 'VGSTOUT')");
            // Puts the class into group VGRP from the year start for every location, with head
            // '#GSTW'. That is the ElementId under which the GST test finds the tax row in
            // VoDepoDet.
            db.Execute("INSERT INTO ItVatGrpDet (ItVatGrpDetId, ItVatGrpId, VatClassId, VatClassHeadId, WefDt, LocId) VALUES ('VIVG1', 'VGRP', 'VGST18', '#GSTW', '2024-04-01', '#ALL')");
            // Attaches VCHG to VGRP, and this is the link through which a charge posted on VCHG
            // draws the 18% tax.
            db.Execute("INSERT INTO VoServTaxAc (VoServTaxAcId, AcMastId, ItVatGrpId) VALUES ('VSTA1', 'VCHG', 'VGRP')");
            // Guarded by NOT EXISTS because the L01 branch row may already be in the database.
            db.Execute("INSERT INTO LocSec (LocSecId, Name) SELECT 'L01', 'Main branch' WHERE NOT EXISTS (SELECT 1 FROM LocSec WHERE LocSecId = 'L01')");
            // The voucher sub-types: receipt, payment, adjustment, each numbered in its series.
            db.Execute("INSERT INTO NoMast (NoMastId, NoEntryType, Pfix) VALUES ('VNR', 0, 'R/'), ('VNP', 0, 'P/'), ('VNA', 0, 'A/')");
            // Binds each sub-type to its number series. The 'R/' prefix comes back as the
            // receipt's Pfix, and 'A/' starts the branch line's RefNo in the detail test.
            db.Execute("INSERT INTO AllMast (AllMastId, NoMastId, SecId) VALUES ('VRCPT', 'VNR', 'S01'), ('VPAY', 'VNP', 'S01'), ('VADJ', 'VNA', 'S01')");
            // Type 1 rows are the voucher types #1, #2 and #7; Type 2 rows are sub-types parented
            // to them. Only VPAY has AskPayMode 1, and the entry-mode test relies on that when it
            // finds its pending payment in the posted list too.
            db.Execute("INSERT INTO VoucherBillType (VoucherBillTypeId, Type, VoucherBillTypeParentId, Name, AskPayMode) VALUES ('#1', 1, NULL, 'Receipt', 0),"
                + " ('#2', 1, NULL, 'Payment', 0), ('#7', 1, NULL, 'Adjustment', 0), ('VRCPT', 2, '#1', 'Cash receipt', 0),"
                + " ('VPAY', 2, '#2', 'Cash payment', 1), ('VADJ', 2, '#7', 'Transfer', 0)");
        }

        /// <summary>
        /// Fills the location and PhID on any row, and MID and UN only on tables that have those
        /// columns, since the voucher tables differ in their columns.
        /// </summary>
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
            // Builds the header of a voucher; date is a yyyy-MM-dd string. The lines added later
            // copy their Dt from this row.
            VoucherMidDS ds = new MidDSCollection().getVoucherMidDS();
            DataRow bill = ds.Tables["BillMast"].NewRow();
            // Each call draws a new id, so every voucher is distinct even when type and date
            // repeat across tests.
            bill["BillMastId"] = BusinessHelper.NewPrimaryID("BillMast");
            bill["VcTypeId"] = vcTypeId;
            bill["VcTypeSubId"] = vcTypeSubId;
            bill["Dt"] = date;
            bill["Tm"] = DateTime.Now;
            bill["TNo"] = BusinessHelper.getTranNumber();
            stamp(bill);
            ds.Tables["BillMast"].Rows.Add(bill);
            // Exactly one BillExtra row per bill, keyed by the same BillMastId; the loan receipt's
            // TotInt of 50 is read back from it.
            DataRow extra = ds.Tables["BillExtra"].NewRow();
            extra["BillExtraId"] = BusinessHelper.NewPrimaryID("BillExtra");
            extra["BillMastId"] = bill["BillMastId"];
            stamp(extra);
            ds.Tables["BillExtra"].Rows.Add(extra);
            return ds;
        }

        /// <summary>
        /// Assumes the dataset holds a single bill, which newVoucher and read both give.
        /// </summary>
        internal static string billId(VoucherMidDS ds)
        {
            return ds.Tables["BillMast"].Rows[0]["BillMastId"].ToString();
        }

        /// The VoMast row of an account of the voucher (drCrType 1 a debit, 2 a credit).
        internal static string master(VoucherMidDS ds, string acMastId, string acSubId, string voTrTypeId, int drCrType, decimal amount)
        {
            // Builds the VoMast row that each line or detail group hangs from. AcHeadId repeats
            // AcMastId only for sub-account rows; for plain ledgers both AcHeadId and AcSubId stay
            // null.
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
            // The id is returned so that the caller can tie Voucher lines, detail preparers or
            // DispTrack rows to this master.
            return row["VoMastId"].ToString();
        }

        /// A line on a ledger account with its VoMast row.
        internal static void line(VoucherMidDS ds, string acMastId, decimal dr, decimal cr)
        {
            // One of dr and cr is expected to be zero. For example, line(ds, "VINC", 0, 300) gives
            // a credit master of 300 (type 2), a Voucher line with Cr 300 and the #TO prefix.
            string voMastId = master(ds, acMastId, null, "#GENERAL", dr > 0 ? 1 : 2, dr + cr);
            DataRow row = ds.Tables["Voucher"].NewRow();
            row["VoucherId"] = BusinessHelper.NewPrimaryID("Voucher");
            row["BillMastId"] = billId(ds);
            row["VoMastId"] = voMastId;
            row["AcMastId"] = acMastId;
            row["Dr"] = dr;
            row["Cr"] = cr;
            // The prefix follows the same dr > 0 test as the master, so a zero-amount line is
            // treated as a credit.
            row["PrefixId"] = dr > 0 ? "#BY" : "#TO";
            row["Remark"] = "line of " + acMastId;
            stamp(row);
            ds.Tables["Voucher"].Rows.Add(row);
        }

        /// The principal of a savings deposit: a credit (paid in) or a debit (taken out).
        internal static void deposit(VoucherMidDS ds, string acSubId, decimal dr, decimal cr)
        {
            // The master sits on the head VHSB with the sub-account. A debit is entered as #DPWDL
            // and a credit as #DPRCPT, with the amount dr + cr.
            VDepoDet vDepoDet = new VDepoDet();
            vDepoDet.voMastID = master(ds, "VHSB", acSubId, dr > 0 ? "#DPWDL" : "#DPRCPT", dr > 0 ? 1 : 2, dr + cr);
            // Stored as the bill's date string. The stale case in the mistakes test shifts
            // VoDepoDet.EffectDt back a day and expects the posting to be refused.
            vDepoDet.effectDt = ds.Tables["BillMast"].Rows[0]["Dt"].ToString();
            VDepoDetChild child = new VDepoDetChild();
            child.acmastId = "VHSB";
            child.acHeadId = "VHSB";
            child.acSubId = acSubId;
            child.elementID = "#PRINCIPLE";
            child.amount = dr + cr;
            child.drCrtype = dr > 0 ? 1 : 2;
            // A single #PRINCIPLE child. The first test gets three Voucher rows back (income,
            // deposit, cash), so the deposit yields its own voucher line once it is posted.
            vDepoDet.vDepoDetChildRows.Add(child);
            vDepoDet.prepareVoDepoDet(ds, vDepoDet);
        }

        /// Loan lines of VLN1: the principal issued (dr) or received (cr), and interest received.
        internal static string loan(VoucherMidDS ds, string voTrTypeId, decimal dr, decimal cr, decimal interest)
        {
            VLoanDet vLoanDet = new VLoanDet();
            // The master carries the whole amount, so loan(receipt, "#LNRCPT", 0, 500, 50) gives a
            // credit master of 550. Its type follows dr alone.
            vLoanDet.voMastID = master(ds, "VHLN", "VLN1", voTrTypeId, dr > 0 ? 1 : 2, dr + cr + interest);
            vLoanDet.effectDt = ds.Tables["BillMast"].Rows[0]["Dt"].ToString();
            vLoanDet.vLoanDetChildRows.Add(loanLine("VHLN", "#PRINCIPLE", dr + cr, dr > 0 ? 1 : 2));
            // The interest child is always a credit on VINTI, which is how the receipt test finds
            // 50 of movement on that income ledger.
            if (interest > 0)
                vLoanDet.vLoanDetChildRows.Add(loanLine("VINTI", "#INT-NORMAL", interest, 2));
            vLoanDet.prepareVoLoanDet(ds, vLoanDet);
            // Returned so the issue tests can point a DispTrack row at this master.
            return vLoanDet.voMastID;
        }

        /// <summary>
        /// Every child sits under head VHLN and loan VLN1; only the account varies, so principal
        /// lands on VHLN and interest on VINTI.
        /// </summary>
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
            // The cleaned bill date goes in as the transaction date, the date against which the
            // year and restriction checks are judged.
            string date = Utility.CleanDate(ds.Tables["BillMast"].Rows[0]["Dt"].ToString());
            // Returns false and fills errors when a check fails. assertRefused shows that neither
            // BillMast nor Voucher rows are then written for the bill.
            return new VoucherMidWF().insert(ds, errors, TestDatabase.LocID, YrStart, YrEnd, date, 1, YrStart);
        }

        /// <summary>
        /// Loads the stored voucher into a fresh dataset; update and delete are always given this
        /// copy rather than the one that was posted.
        /// </summary>
        private static VoucherMidDS read(string billMastId)
        {
            VoucherMidDS ds = new MidDSCollection().getVoucherMidDS();
            new VoucherMid().fillByID(ds, billMastId);
            return ds;
        }

        /// <summary>
        /// Appends every ErrorMsg of the first table followed by "|". When there are no errors it
        /// gives an empty string, which makes the assertion message empty on success.
        /// </summary>
        private static string errorText(ErrorData errors)
        {
            string text = string.Empty;
            foreach (DataRow row in errors.Tables[0].Rows)
                text += row["ErrorMsg"] + "|";
            return text;
        }

        /// <summary>
        /// Posts and fails the test with the collected error messages when the workflow refuses.
        /// </summary>
        private static void posted(VoucherMidDS ds)
        {
            ErrorData errors = new ErrorData();
            Assert.True(post(ds, errors), errorText(errors));
        }

        /// What the savings account VSB1/VSB2 (the loan VLN1, the shares VSH1) moved from one day
        /// to the other.
        private static decimal moved(string acSubId, string fromDate, string toDate)
        {
            // Any id other than VLN1 or VSH1 is treated as a savings account under VHSB.
            string head = acSubId == "VLN1" ? "VHLN" : acSubId == "VSH1" ? "VHSH" : "VHSB";
            SubAccount subAccount = new SubAccount();
            // Closing balance at toDate minus opening at fromDate, so equal dates give one day's
            // movement. For example, issuing 2 000 on VLN1 (a debit) gives -2 000 under the Cr -
            // Dr sign.
            return subAccount.getAcSubClbal(acSubId, head, toDate, "#ALL", "#ALL") - subAccount.getAcSubOpbal(acSubId, head, fromDate, "#ALL", "#ALL");
        }

        #endregion

        /// <summary>
        /// Posts a receipt and a payment on consecutive days, checks the added cash lines, totals,
        /// numbering prefix and log row, then compares four ways of reading the deposit and cash
        /// balances.
        /// </summary>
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
            // 300 of commission plus 1 000 into the deposit gives 1 300 of credits, balanced by a
            // single cash debit of 1 300.
            Assert.Equal(1300m, bill["TotDr"]);
            Assert.Equal(1300m, bill["TotCr"]);
            Assert.Equal("R/", bill["Pfix"]);
            Assert.Equal("VCASH", bill["AcMastId"]);
            Assert.Equal(3, back.Tables["Voucher"].Rows.Count);
            Assert.Equal(1300m, back.Tables["Voucher"].Select("AcMastId = 'VCASH'")[0]["Dr"]);
            Assert.Equal(1000m, back.Tables["VoDepoDet"].Rows[0]["Cr"]);
            // Exactly one log row is expected per posted bill, keyed by its BillMastId.
            Assert.Equal(1L, db.Scalar("SELECT count(*) FROM LogMast WHERE FactId = '" + billId(receipt) + "'"));

            // A payment of stationery and a withdrawal from the deposit.
            VoucherMidDS payment = newVoucher("#2", "VPAY", "2024-06-11");
            line(payment, "VEXP", 150, 0);
            deposit(payment, "VSB1", 400, 0);
            posted(payment);
            // 150 of stationery plus the 400 withdrawal gives a cash credit of 550.
            Assert.Equal(550m, Convert.ToDecimal(db.Scalar("SELECT Cr FROM Voucher WHERE AcMastId = 'VCASH' AND BillMastId = '" + billId(payment) + "'")));

            // Balances are Cr - Dr: the deposit owes 600 more, the cash holds 750 more.
            Assert.Equal(600m, moved("VSB1", "2024-06-10", "2024-06-11"));
            Assert.Equal(1000m, moved("VSB1", "2024-06-10", "2024-06-10"));
            // Cash was debited 1 300 on the first day and credited 550 on the second, so the
            // movement under Cr - Dr is 550 - 1 300 = -750.
            Assert.Equal(-750m, new Account().getClbal("VCASH", "2024-06-11", "#ALL", "#ALL") - new Account().getOpbal("VCASH", "2024-06-10", "#ALL", "#ALL"));
            // The balance from SubAccount and the database function SubAcClBal must agree for the
            // same account and window from the year start.
            Assert.Equal(moved("VSB1", "2024-04-01", "2024-06-11"), Convert.ToDecimal(db.Scalar("SELECT dbo.SubAcClBal('VSB1', 'VHSB', '2024-06-11', '2024-04-01', '#ALL', '#ALL')")));
            // The two-day list for VSB1 splits the movement into 400 debit and 1 000 credit, and
            // its closing minus opening gives the same 600.
            DataRow listed = new SubAccount().getSubAcRandDWithOpBal("AcSub", "'VHSB'", "2024-06-10", "2024-06-11", "#ALL", "#ALL", "AcSub.AcMastId = 'VSB1'", null).Tables[0].Rows[0];
            Assert.Equal(400m, listed["DR"]);
            Assert.Equal(1000m, listed["CR"]);
            Assert.Equal(600m, (decimal)listed["CLBAL"] - (decimal)listed["OPBAL"]);
        }

        /// <summary>
        /// Issues part of the loan into a savings account without cash, repays part with interest
        /// in cash, and expects an over-repayment to be refused with nothing stored.
        /// </summary>
        [Fact]
        public void TransferIssuesTheLoanIntoTheDepositAndAReceiptRepaysIt()
        {
            // The loan of 2 000 is issued into the savings account, fulfilling its first stage.
            VoucherMidDS transfer = newVoucher("#7", "VADJ", "2024-07-01");
            string voMastId = loan(transfer, "#LNISSUE", 2000, 0, 0);
            // Records 2 000 of the stage VDSP1 as fulfilled by this issue's master; the value is
            // read back from the database after posting.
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
            // A transfer (#7) is expected to get no cash line.
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM Voucher WHERE AcMastId = 'VCASH' AND BillMastId = '" + billId(transfer) + "'"));

            // 500 of principal and 50 of interest come back in cash.
            VoucherMidDS receipt = newVoucher("#1", "VRCPT", "2024-07-15");
            loan(receipt, "#LNRCPT", 0, 500, 50);
            posted(receipt);
            // 500 of principal received is a credit, so the loan moves +500 that day, while the
            // cash line takes principal plus interest, 550.
            Assert.Equal(500m, moved("VLN1", "2024-07-15", "2024-07-15"));
            Assert.Equal(50m, Convert.ToDecimal(db.Scalar("SELECT TotInt FROM BillExtra WHERE BillMastId = '" + billId(receipt) + "'")));
            Assert.Equal(550m, Convert.ToDecimal(db.Scalar("SELECT Dr FROM Voucher WHERE AcMastId = 'VCASH' AND BillMastId = '" + billId(receipt) + "'")));
            Assert.Equal(50m, new Account().getClbal("VINTI", "2024-07-15", "#ALL", "#ALL") - new Account().getOpbal("VINTI", "2024-07-15", "#ALL", "#ALL"));

            // More principal than is out is refused by the loan module, and nothing is written.
            VoucherMidDS tooMuch = newVoucher("#1", "VRCPT", "2024-07-20");
            // The tests together issue at most 3 000 on VLN1, so 5 000 of principal is more than
            // is ever out.
            loan(tooMuch, "#LNRCPT", 0, 5000, 0);
            string tooMuchId = billId(tooMuch);
            ErrorData errors = new ErrorData();
            Assert.False(post(tooMuch, errors));
            Assert.Contains("exceeds the balance", errorText(errors));
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM BillMast WHERE BillMastId = '" + tooMuchId + "'"));
        }

        /// <summary>
        /// Changes the income line of a posted receipt from 200 to 250 and expects the cash line,
        /// the bill total and the ledger movement to follow.
        /// </summary>
        [Fact]
        public void UpdateChangesTheLineAndItsCash()
        {
            VoucherMidDS receipt = newVoucher("#1", "VRCPT", "2024-08-20");
            line(receipt, "VINC", 0, 200);
            posted(receipt);
            string id = billId(receipt);

            VoucherMidDS ds = read(id);
            // Only the income line is edited; the update is expected to recompute the cash line
            // from it.
            ds.Tables["Voucher"].Select("AcMastId = 'VINC'")[0]["Cr"] = 250m;
            ErrorData errors = new ErrorData();
            Assert.True(new VoucherMidWF().update(ds, errors, TestDatabase.LocID, YrStart, YrEnd, "2024-08-20", 1, YrStart), errorText(errors));

            Assert.Equal(250m, Convert.ToDecimal(db.Scalar("SELECT Dr FROM Voucher WHERE AcMastId = 'VCASH' AND BillMastId = '" + id + "'")));
            Assert.Equal(250m, Convert.ToDecimal(db.Scalar("SELECT TotCr FROM BillMast WHERE BillMastId = '" + id + "'")));
            // Still a single cash row after the update, so the cash line is replaced rather than
            // added again.
            Assert.Equal("1", db.Scalar("SELECT count(*) FROM Voucher WHERE BillMastId = '" + id + "' AND AcMastId = 'VCASH'").ToString());
            Assert.Equal(250m, new Account().getClbal("VINC", "2024-08-20", "#ALL", "#ALL") - new Account().getOpbal("VINC", "2024-08-20", "#ALL", "#ALL"));
        }

        /// <summary>
        /// Issues 1 000 of the loan into VSB1 and repays 100. It then checks that an online delete
        /// refuses the issue while the receipt stands, refuses anything inside the restriction
        /// date, and finally deletes both in order.
        /// </summary>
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
                // The receipt must go first; only then is the earlier issue free of a later
                // receipt.
                Assert.True(wf.delete(read(repayId), errors, TestDatabase.LocID, YrStart, YrEnd, "2024-08-05", 1, YrStart), errorText(errors));
                Assert.True(wf.delete(read(issueId), errors, TestDatabase.LocID, YrStart, YrEnd, "2024-08-05", 1, YrStart), errorText(errors));
            }
            finally
            {
                Settings.locationInfo.isOnline = 0;
            }
            // A deleted bill is expected to carry R 2, and none of the two bills' lines keep R 0.
            Assert.Equal("2", new VoucherMid().getRandTState(issueId).Tables[0].Rows[0]["R"].ToString());
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM Voucher WHERE R = 0 AND BillMastId IN ('" + issueId + "', '" + repayId + "')"));
            // Before the deletes the loan had moved -1 000 + 100 = -900 over these days; with both
            // bills deleted nothing counts any more.
            Assert.Equal(0m, moved("VLN1", "2024-08-01", "2024-08-05"));
            Assert.Equal(0m, moved("VSB1", "2024-08-01", "2024-08-05"));
        }

        /// <summary>
        /// Saves a payment through entry mode, where it waits for authorisation, checks it in the
        /// pending lists and the unchanged balance, then deletes it in entry mode.
        /// </summary>
        [Fact]
        public void EntryModeSavesForAuthorisationAndDeletesThere()
        {
            // A payment of a sub-type paid at the counter waits (T -1) in the pending list.
            VoucherMidDS payment = newVoucher("#2", "VPAY", "2024-09-20");
            line(payment, "VEXP", 75, 0);
            // Entry mode gets an explicit cash line here, since no cash line is expected to be
            // added on this path.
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
            Assert.Equal(1, new VoucherMid().getPostPendingListForAll("BillMast.T = -1 AND BillMast.BillMastId = '" + id + "'").Tables[0].Rows.Count);
            // Its sub-type is paid at the counter, so it is in the posted list too.
            Assert.Equal(id, new VoucherMid().getPostedList("BillMast.BillMastId = '" + id + "'").Tables[0].Rows[0]["BillMastId"]);
            // The waiting lines do not enter the balance, so the expense ledger shows no movement
            // that day.
            Assert.Equal(0m, new Account().getClbal("VEXP", "2024-09-20", "#ALL", "#ALL") - new Account().getOpbal("VEXP", "2024-09-20", "#ALL", "#ALL"));

            // After deleting in entry mode the bill carries R 2 and leaves the pending list.
            Assert.True(wf.deleteEntryMode(read(id), 1));
            Assert.Equal("2", db.Scalar("SELECT R FROM BillMast WHERE BillMastId = '" + id + "'").ToString());
            Assert.Equal(0, new VoucherMid().getPostPendingList("BillMast.T = -1 AND BillMast.BillMastId = '" + id + "'").Tables[0].Rows.Count);
        }

        /// <summary>
        /// Saves a receipt flagged for the single window, which stays unposted with T -2, and posts
        /// a wallet voucher on a connection the test opens and disposes.
        /// </summary>
        [Fact]
        public void SingleWindowAndWalletVouchers()
        {
            // Through the single window every row is marked T -2 and saved so, unposted.
            VoucherMidDS single = newVoucher("#1", "VRCPT", "2024-09-25");
            line(single, "VINC", 0, 40);
            line(single, "VCASH", 40, 0);
            Utility.FillLink(single, "BillMast", "BillMastId", DateTime.Now);
            VoucherMidWF wf = new VoucherMidWF();
            // The flag is set before saving; the overload below with the extra 0 is the one used
            // for this path.
            wf.insertSingleWindowFlag(single);
            ErrorData errors = new ErrorData();
            Assert.True(wf.insertupdateEntryMode(single, errors, EntryEnum.Insert, 0, TestDatabase.LocID, YrStart, YrEnd, "2024-09-25", YrStart), errorText(errors));
            Assert.Equal(2L, db.Scalar("SELECT count(*) FROM Voucher WHERE T = -2 AND BillMastId = '" + billId(single) + "'"));

            // A wallet voucher posts on the caller's connection.
            VoucherMidDS wallet = newVoucher("#1", "VRCPT", "2024-09-25");
            deposit(wallet, "VSB2", 0, 60);
            Utility.FillLink(wallet, "BillMast", "BillMastId", DateTime.Now);
            // The using block disposes the connection once insertWalletSet returns.
            using (IDbConnection connection = new DataAccess.DataBase().GetConnection())
            {
                Assert.True(wf.insertWalletSet(wallet, errors, TestDatabase.LocID, connection), errorText(errors));
            }
            Assert.Equal(60m, moved("VSB2", "2024-09-25", "2024-09-25"));
        }

        /// <summary>
        /// Fills the branch, rent, share, insurance and bill-wise reference tables through their
        /// preparers in one transfer, posts it, and reads every table back.
        /// </summary>
        [Fact]
        public void DetailPreparersFillTheirTablesAndLines()
        {
            // A transfer of 500 of expenses to a branch, rent, shares and insurance, with the
            // bill-wise references of the expense.
            const string date = "2024-10-03";
            VoucherMidDS ds = newVoucher("#7", "VADJ", date);
            line(ds, "VEXP", 500, 0);
            // The expense master is the first VoMast row because line created it before any other
            // master; the bill-wise references attach to it.
            string expense = ds.Tables["VoMast"].Rows[0]["VoMastId"].ToString();

            VBrVoDet branch = new VBrVoDet();
            // The credits are 200 branch, 100 net rent, 150 shares and 50 insurance, which makes
            // 500 and balances the 500 expense debit.
            branch.voMastID = master(ds, "VBRAC", null, "#BRADJ", 2, 200);
            branch.dt = date;
            VBrVoDetChild toBranch = new VBrVoDetChild();
            toBranch.acmastId = "VBRAC";
            toBranch.amount = 200;
            toBranch.drcrType = (int)DrCr.Cr;
            toBranch.connectLocId = "L02";
            toBranch.originDt = date;
            branch.vBrVoDetChildRows.Add(toBranch);
            branch.prepareBrVoDet(ds, branch);

            VRentDet rent = new VRentDet();
            rent.voMastID = master(ds, "VRENT", null, "#RENT", 2, 100);
            rent.dt = date;
            VRentDetChild rentLine = new VRentDetChild();
            rentLine.acmastId = "VRENT";
            rentLine.elementId = "#PRINCIPLE";
            rentLine.amount = 130;
            rentLine.drcrType = 2;
            rent.vRentDetChildRows.Add(rentLine);
            // A rebate of 30 on the same account: the voucher line takes the net 100.
            VRentDetChild rebate = new VRentDetChild();
            rebate.acmastId = "VRENT";
            rebate.elementId = "#REBATE";
            rebate.amount = 30;
            rebate.drcrType = 1;
            rent.vRentDetChildRows.Add(rebate);
            rent.prepareVoRentDet(ds, rent);
            // prepareVoRentDet must keep the same child object at the same index in the list.
            Assert.Same(rebate, rent.vRentDetChildRows[1]);

            VShareDet share = new VShareDet();
            share.voMastID = master(ds, "VHSH", "VSH1", "#SHRCPT", 2, 150);
            share.effectDt = date;
            VShareDetChild shareLine = new VShareDetChild();
            shareLine.acmastId = "VHSH";
            shareLine.acHeadId = "VHSH";
            shareLine.acSubId = "VSH1";
            shareLine.elementId = "#PRINCIPLE";
            shareLine.amount = 150;
            shareLine.shareNos = 15;
            shareLine.drcrType = 2;
            share.vShareDetChildRows.Add(shareLine);
            share.prepareVoShareDet(ds);

            VoInsuDet insurance = new VoInsuDet();
            insurance.voMastID = master(ds, "VINS", null, "#INSU", 2, 50);
            insurance.dt = date;
            VoInsuDetChilds premium = new VoInsuDetChilds();
            premium.acmastId = "VINS";
            premium.amount = 50;
            premium.strInsuMastId = "GROUP-POLICY";
            premium.drcrType = 2;
            insurance.voInsuDetChildRows.Add(premium);
            insurance.prepareInsuDet(ds, insurance);

            VAcRefMast refMast = new VAcRefMast();
            refMast.voMastID = expense;
            refMast.billDt = date;
            VAcRefMastChild bill = new VAcRefMastChild();
            // The reference's id is drawn here so the AcRefDet line below can point at the same
            // bill reference.
            bill.acRefMastId = BusinessHelper.NewPrimaryID("AcRefMast");
            bill.acmastId = "VEXP";
            bill.refNo = "INV-77";
            refMast.vAcRefMastChildRows.Add(bill);
            refMast.prepareAcRefMast(ds, refMast);
            VAcRefDet refDet = new VAcRefDet();
            refDet.voMastID = expense;
            refDet.dt = date;
            VAcRefDetChild against = new VAcRefDetChild();
            against.acRefMastid = bill.acRefMastId;
            against.acMastId = "VEXP";
            against.dr = 500;
            refDet.vAcRefDetChildRows.Add(against);
            refDet.prepareAcRefDet(ds, refDet);
            posted(ds);

            VoucherMidDS back = read(billId(ds));
            // Five lines come back: expense, branch, rent, shares and insurance.
            Assert.Equal(5, back.Tables["Voucher"].Rows.Count);
            Assert.Equal(500m, back.Tables["BillMast"].Rows[0]["TotCr"]);
            // The branch line takes the voucher's number as its reference: prefix, number, line.
            DataRow brVoDet = back.Tables["BrVoDet"].Rows[0];
            string slNo = back.Tables["VoMast"].Select("AcMastId = 'VBRAC'")[0]["SlNo"].ToString();
            // For example, with bill number 12 and a branch master SlNo of 2 the reference reads
            // "A/12/2", the prefix coming from the VADJ series.
            Assert.Equal("A/" + back.Tables["BillMast"].Rows[0]["BillNo"] + "/" + slNo, brVoDet["RefNo"]);
            Assert.Equal(200m, brVoDet["Cr"]);
            Assert.Equal(130m, back.Tables["VoRentDet"].Select("ElementId = '#PRINCIPLE'")[0]["Cr"]);
            Assert.Equal(100m, back.Tables["Voucher"].Select("AcMastId = 'VRENT'")[0]["Cr"]);
            Assert.Equal(15, back.Tables["VoShareDet"].Rows[0]["ShareNos"]);
            Assert.Equal("GROUP-POLICY", back.Tables["VoInsuDet"].Rows[0]["InsuMastId"]);
            Assert.Equal("INV-77", back.Tables["AcRefMast"].Rows[0]["RefNo"]);
            Assert.Equal(500m, back.Tables["AcRefDet"].Rows[0]["Dr"]);
            Assert.Equal(150m, moved("VSH1", date, date));
        }

        /// <summary>
        /// Each case is built to break one check; assertRefused then requires the expected message
        /// and no stored bill or lines.
        /// </summary>
        [Fact]
        public void MistakesComeBackInErrorDataWithNothingWritten()
        {
            // Debits of 500 against credits of 400.
            VoucherMidDS unbalanced = newVoucher("#7", "VADJ", "2024-10-10");
            line(unbalanced, "VEXP", 500, 0);
            line(unbalanced, "VINC", 0, 400);
            assertRefused(unbalanced, "Debit total 500 and credit total 400 do not tally");

            // Cash in an adjustment voucher.
            VoucherMidDS cash = newVoucher("#7", "VADJ", "2024-10-10");
            line(cash, "VEXP", 100, 0);
            line(cash, "VCASH", 0, 100);
            assertRefused(cash, "Cash account is not allowed in an adjustment voucher");

            // A receipt whose lines balance without cash or bank.
            VoucherMidDS noCash = newVoucher("#1", "VRCPT", "2024-10-10");
            line(noCash, "VEXP", 100, 0);
            line(noCash, "VINC", 0, 100);
            assertRefused(noCash, "A receipt or payment needs a Cash or Bank account");

            // A date out of the financial year, and a deposit line filled for another date.
            VoucherMidDS nextYear = newVoucher("#1", "VRCPT", "2025-04-02");
            line(nextYear, "VINC", 0, 10);
            assertRefused(nextYear, "is not in the current financial year");
            VoucherMidDS stale = newVoucher("#1", "VRCPT", "2024-10-10");
            deposit(stale, "VSB1", 0, 10);
            stale.Tables["VoDepoDet"].Rows[0]["EffectDt"] = new DateTime(2024, 10, 9);
            assertRefused(stale, "Tran.Date is modified,Verify Deposit Ref.Data");
        }

        /// <summary>
        /// Posts and expects refusal with a message containing the given text. It then checks that
        /// neither the bill nor any of its lines were stored, so a refusal leaves nothing half
        /// written.
        /// </summary>
        private void assertRefused(VoucherMidDS ds, string message)
        {
            string id = billId(ds);
            ErrorData errors = new ErrorData();
            Assert.False(post(ds, errors));
            Assert.Contains(message, errorText(errors));
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM BillMast WHERE BillMastId = '" + id + "'"));
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM Voucher WHERE BillMastId = '" + id + "'"));
        }

        /// <summary>
        /// Posts a receipt of 120 income and 80 deposit and reads it back through the list, status,
        /// summary and print queries, then through narration edits, standing-instruction reads and
        /// the invalid-deleted list.
        /// </summary>
        [Fact]
        public void VouchersReadBackThroughTheLists()
        {
            VoucherMidDS receipt = newVoucher("#1", "VRCPT", "2024-11-05");
            line(receipt, "VINC", 0, 120);
            deposit(receipt, "VSB2", 0, 80);
            posted(receipt);
            string id = billId(receipt), where = "BillMast.BillMastId = '" + id + "'";
            string depositMaster = receipt.Tables["VoMast"].Select("AcSubId = 'VSB2'")[0]["VoMastId"].ToString();
            // PmcDet and StiRefExe rows are written directly so that the queries joining them have
            // a row for this bill.
            db.Execute("INSERT INTO PmcDet (PmcDetId, BillMastId, AcMastId, AcHeadId, AcSubId, Cr, Dt) VALUES ('VPMC1', '" + id + "', 'VHSB', 'VHSB', 'VSB2', 80, '2024-11-05')");
            db.Execute("INSERT INTO StiRefExe (StiRefExeId, LocID, EDt, PhID, TNo, BillMastId, StiReason, StiSysError, StiActiontype, Remark)"
                + " VALUES ('VSTI1', 'L01', getdate(), 'PH01', '1', '" + id + "', 'standing instruction run', '', 1, '')");
            VoucherMid voucher = new VoucherMid();

            Assert.Equal(200m, voucher.getVoucherList(where).Tables[0].Rows[0]["TotDr"]);
            Assert.Equal(id, voucher.getByCondi("BillMast.VcTypeSubId = 'VRCPT' AND BillMast.Dt = '2024-11-05'").Tables[0].Rows[0]["BillMastId"]);
            Assert.Equal("#1", voucher.getentityproperty(id).Tables[0].Rows[0]["VctypeId"]);
            Assert.Equal(200m, voucher.getVoucherMastStatus(where).Tables[0].Rows[0]["TotCr"]);
            Assert.Equal("Cash receipt", voucher.getPostedAllVchList(where).Tables[0].Rows[0]["VcSubTypeName"]);
            // Counts on exactly one live #1 voucher on 2024-11-05; no other test posts a receipt
            // that day.
            Assert.Equal(1, voucher.getTotVouchers("R = 0 AND VcTypeId = '#1' AND Dt = '2024-11-05'"));
            Assert.Equal(200m, voucher.getSummaryByVcTypeID("#1", "2024-11-05").Tables[0].Rows[0]["TotDr"]);
            Assert.Equal(3, voucher.getVoucherDetailsbyVcTypeID("#1", "2024-11-05").Tables[0].Rows.Count);
            Assert.Equal(120m, voucher.getLastTranRow("AcMastId = 'VINC' AND BillMastId = '" + id + "'").Tables[0].Rows[0]["Cr"]);
            // Other tests post on VSB2 on 07-01, 09-25 and 10-20, so 11-05 is the latest date on
            // that account.
            Assert.Equal(new DateTime(2024, 11, 5), DateTime.Parse(voucher.getLastTranDate("VSB2", null)));
            Assert.Equal(id, voucher.getLastBillmastID("#1", "VRCPT", TestDatabase.LocID, null));
            DataRow master = voucher.getVomastProperties(depositMaster).Tables[0].Rows[0];
            Assert.Equal("Savings deposits", master["AcParentName"]);
            Assert.Equal("SB-2", master["Account"]);
            Assert.Equal("SB-2", voucher.getPDATranPrintData(id).Tables[0].Rows[0]["Account"]);
            Assert.Equal("SB-2", voucher.getPmcDetSubNoValuelistByBillmastId(id).Tables[0].Rows[0]["Account"]);
            Assert.Equal("0", voucher.getRandTState(id).Tables[0].Rows[0]["T"].ToString());

            string lineId = db.Scalar("SELECT VoucherId FROM Voucher WHERE AcMastId = 'VINC' AND BillMastId = '" + id + "'").ToString();
            // UpdateLineNarration takes a complete SQL statement and returns whether it ran.
            Assert.True(voucher.UpdateLineNarration("UPDATE Voucher SET Remark = 'hall rent' WHERE VoucherId = '" + lineId + "'"));
            DataSet clone = new MidDSCollection().getVoucherMidDS();
            voucher.fillByCloneBillMastID(clone, id);
            Assert.Equal("hall rent", clone.Tables["Voucher"].Select("VoucherId = '" + lineId + "'")[0]["Remark"]);

            // Only the standing instruction table is filled by fillTableByID.
            VoucherMidDS withSti = new MidDSCollection().getVoucherMidDS();
            // The StiRefExe table is not in the plain dataset, so it is added before fillTableByID
            // can fill it.
            new StInstruTranTables().addStandingInstructionTranTablesToVoucherDS(withSti);
            voucher.fillTableByID(withSti, id);
            Assert.Equal("standing instruction run", withSti.Tables["StiRefExe"].Rows[0]["StiReason"]);
            Assert.Equal(0, withSti.Tables["Voucher"].Rows.Count);

            // A bill marked deleted whose lines stayed live is listed as invalid.
            db.Execute("UPDATE BillMast SET R = 2 WHERE BillMastId = '" + id + "'");
            Assert.Equal(3, voucher.getInvalidDeletedRecList("Voucher.BillMastId = '" + id + "'").Tables[0].Rows.Count);
            db.Execute("UPDATE BillMast SET R = 0 WHERE BillMastId = '" + id + "'");
        }

        /// <summary>
        /// Member VP3 has only VSB3, so its account-wise and party-wise totals for the day match.
        /// The test then adds two configured limits and expects both to refuse.
        /// </summary>
        [Fact]
        public void CashTotalsByAccountAndPartyAndTheirLimits()
        {
            // Member VP3 pays 700 into VSB3 and takes 300 out on Monday 2 September.
            VoucherMidDS receipt = newVoucher("#1", "VRCPT", "2024-09-02");
            deposit(receipt, "VSB3", 0, 700);
            posted(receipt);
            VoucherMidDS payment = newVoucher("#2", "VPAY", "2024-09-02");
            deposit(payment, "VSB3", 300, 0);
            posted(payment);
            VoucherMid voucher = new VoucherMid();
            using (IDbConnection connection = new DataAccess.DataBase().GetConnection())
            {
                Assert.Equal(700m, voucher.getTotCashCrOneDayAcWise("VHSB", "VSB3", "2024-09-02", null, connection));
                // Passing the receipt's own id leaves it out of the sum, so the day's credit drops
                // from 700 to 0.
                Assert.Equal(0m, voucher.getTotCashCrOneDayAcWise("VHSB", "VSB3", "2024-09-02", billId(receipt), connection));
                Assert.Equal(300m, voucher.getTotCashDrOneDayAcWise("VHSB", "VSB3", "2024-09-02", null, connection));
                // 2024-09-05 falls in the same week as the 300 taken out on 09-02, and 2024-09-09
                // starts the next one, where the total is 0.
                Assert.Equal(300m, voucher.getTotCashDrOneWeekAcWise("VHSB", "VSB3", "2024-09-05", null, connection));
                Assert.Equal(0m, voucher.getTotCashDrOneWeekAcWise("VHSB", "VSB3", "2024-09-09", null, connection));
                Assert.Equal(700m, voucher.getTotCashCrOneDayPartyWise("VP3", "2024-09-02", null, connection));
                Assert.Equal(300m, voucher.getTotCashDrOneDayPartyWise("VP3", "2024-09-02", null, connection));
                Assert.Equal(700m, voucher.getTotCashCrCtrlAcPartyWise("VP3", "2024-09-02", null, connection));
                Assert.Equal(700m, voucher.getTotCashCrOneFinYearPartyWise("VP3", null, connection));
            }

            // With a daily withdrawal limit of 500 on savings, another 300 out is refused; without a
            // PAN a member may bring in no more than 1 000 in cash a day.
            db.Execute("INSERT INTO ConfigDet (ConfigDetId, ConfigMastId, AcMastId, NumValue) VALUES ('VCD639', '" + Constants._CM639 + "', 'VHSB', 500)");
            // Under the 1 000 cap, 700 already received plus 400 makes 1 100, so the further
            // receipt is refused.
            db.Execute("INSERT INTO ConfigMast (ConfigMastId, NumValue) VALUES ('" + Constants._CM788 + "', 1000)");
            try
            {
                VoucherMidDS again = newVoucher("#2", "VPAY", "2024-09-02");
                deposit(again, "VSB3", 300, 0);
                assertRefused(again, "Todays cash withdrawal limit is Rs.500");
                VoucherMidDS more = newVoucher("#1", "VRCPT", "2024-09-02");
                deposit(more, "VSB3", 0, 400);
                assertRefused(more, "Without PAN (Per day) more than Rs1000 Cash receipt is not allowed");
            }
            finally
            {
                db.Execute("DELETE FROM ConfigDet WHERE ConfigDetId = 'VCD639'");
                db.Execute("DELETE FROM ConfigMast WHERE ConfigMastId = '" + Constants._CM788 + "'");
            }
        }

        /// <summary>
        /// Posts a service charge of 100 with GST next to a plain receipt on the same day, then
        /// checks the tax lines, the cash total and the GST return queries.
        /// </summary>
        [Fact]
        public void GstOnChargesReachesTheVoucherAndTheReturns()
        {
            // A receipt of 100 of service charges on VSB2 with its GST, and a plain receipt.
            Settings.generalSetting.isServiceTaxEnabled = true;
            VoucherMidDS receipt = newVoucher("#1", "VRCPT", "2024-10-20");
            VDepoDet vDepoDet = new VDepoDet();
            vDepoDet.voMastID = master(receipt, "VHSB", "VSB2", "#DPCHG", 2, 100);
            vDepoDet.effectDt = "2024-10-20";
            VDepoDetChild charge = new VDepoDetChild();
            charge.acmastId = "VCHG";
            charge.acHeadId = "VHSB";
            charge.acSubId = "VSB2";
            charge.elementID = "#OTHER-CH";
            charge.amount = 100;
            charge.totDmd = 100;
            charge.drCrtype = 2;
            vDepoDet.vDepoDetChildRows.Add(charge);
            // The charge's totDmd of 100 is the base on which the 18% tax row is added.
            vDepoDet.prepareVoDepoDet(receipt, vDepoDet, true, true, true);
            posted(receipt);
            VoucherMidDS plain = newVoucher("#1", "VRCPT", "2024-10-20");
            line(plain, "VINC", 0, 30);
            posted(plain);

            string id = billId(receipt);
            Assert.Equal(18m, Convert.ToDecimal(db.Scalar("SELECT Cr FROM VoDepoDet WHERE ElementId = '#GSTW' AND BillMastId = '" + id + "'")));
            Assert.Equal(18m, Convert.ToDecimal(db.Scalar("SELECT Cr FROM Voucher WHERE AcMastId = 'VGSTOUT' AND BillMastId = '" + id + "'")));
            // 100 of charge plus 18 of GST makes a cash debit of 118.
            Assert.Equal(118m, Convert.ToDecimal(db.Scalar("SELECT Dr FROM Voucher WHERE AcMastId = 'VCASH' AND BillMastId = '" + id + "'")));

            GST gst = new GST();
            DataRow byAccount = gst.getGSTOutPutSumAcWise("BILLMAST.Dt = '2024-10-20'").Tables[0].Rows[0];
            Assert.Equal("VCHG", byAccount["AcMastId"]);
            Assert.Equal(100m, byAccount["totcr"]);
            // The 18 of tax is reported as two halves, 9 SGST and 9 CGST.
            Assert.Equal(9m, byAccount["TotSgst"]);
            Assert.Equal(9m, byAccount["TotCgst"]);
            Assert.Equal("9971", gst.getGSTOutPutSumSAcWise("BILLMAST.Dt = '2024-10-20'").Tables[0].Rows[0]["TaxCode"]);
            Assert.Equal(0, gst.getGSTInPutSumAcWise("BILLMAST.Dt = '2024-10-20'").Tables[0].Rows.Count);
            Assert.Equal(0, gst.getGSTInPutSumSAcWise("BILLMAST.Dt = '2024-10-20'").Tables[0].Rows.Count);

            // Two cash receipts that day, one of them with GST.
            DataRow cashReceipts = gst.getGSTTranDoc("BILLMAST.Dt = '2024-10-20'", TestDatabase.LocID).Tables[0].Select("VCTYPEID = '#1'")[0];
            // Counts on these two being the only #1 vouchers dated 2024-10-20.
            Assert.Equal(2, cashReceipts["TOTNO"]);
            Assert.Equal(1, cashReceipts["TOTGSTNO"]);
            Assert.Equal(1, cashReceipts["TOTNONGSTNO"]);
        }

        /// <summary>
        /// Checks that the clearing day-end validation fails while the day's inward cheque has no
        /// day-end vouchers, and passes once they exist. On the next day, only the member bank that
        /// presented a cheque needs an adjustment.
        /// </summary>
        [Fact]
        public void ChequeClearingDayEndNeedsItsVouchers()
        {
            // An inward cheque of 1 000 presented through the clearing house on 2 December.
            db.Execute("INSERT INTO ConfigMast (ConfigMastId, NumValue) VALUES ('#CM438', 1)");
            db.Execute("INSERT INTO ConfigMast (ConfigMastId, AnyValue) VALUES ('#CM291', 'VBANK')");
            // The Company row is added only when none has PH01 as its active id, since one may
            // already exist.
            db.Execute("INSERT INTO Company (CompanyId, Name, ActivePHID) SELECT 'VCO', 'Society', 'PH01' WHERE NOT EXISTS (SELECT 1 FROM Company WHERE ActivePHID = 'PH01')");
            db.Execute("INSERT INTO CCClHouseMast (CCClHouseMastId, Name, IsActive) VALUES ('VCH1', 'Town clearing', 1)");
            db.Execute("INSERT INTO CCTrMast (CCTrMastId, CCIN, CCClHouseMastId, Dt, Amount) VALUES ('VCC1', 1, 'VCH1', '2024-12-02', 1000)");
            try
            {
                ErrorData errors = new ErrorData();
                // With only the cheque in place, both the inward and the clearing-difference
                // day-end vouchers are reported missing.
                Assert.False(new VoucherMid().validateCCDayEndVoucher("2024-12-02", errors));
                Assert.Contains("PENDING ICROPEN CHEQUE DAY END VOUCHER", errorText(errors));
                Assert.Contains("Pending Clearing Difference Day End Voucher", errorText(errors));

                // The day-end voucher of the inward cheques and the clearing difference on the bank.
                db.Execute("INSERT INTO BillMast (BillMastId, LocID, VcTypeId, Dt, TotDr, TotCr) VALUES ('VCCB1', 'L01', '#CCICROPEN', '2024-12-02', 1000, 1000),"
                    + " ('VCCB2', 'L01', '#CLADJ', '2024-12-02', 1000, 1000)");
                // The difference voucher carries a line on VBANK, the account named in the #CM291
                // row.
                db.Execute("INSERT INTO VoMast (VoMastId, BillMastId, AcMastId) VALUES ('VCCM2', 'VCCB2', 'VBANK')");
                db.Execute("INSERT INTO Voucher (VoucherId, BillMastId, VoMastId, VcTypeId, AcMastId, Dt, Dr, Cr) VALUES ('VCCV2', 'VCCB2', 'VCCM2', '#CLADJ', 'VBANK', '2024-12-02', 0, 1000)");
                errors = new ErrorData();
                Assert.True(new VoucherMid().validateCCDayEndVoucher("2024-12-02", errors), errorText(errors));

                // On 3 December one member bank presents 300 outward, adjusted on its account; the
                // other presents nothing and needs no adjustment.
                db.Execute("UPDATE Company SET OrgBrMastId = 'VOB' WHERE ActivePHID = 'PH01'");
                db.Execute("INSERT INTO OrgBrMast (OrgBrMastId, Name, OrgBrParentId) VALUES ('VOM1', 'A member', 'VOB'), ('VOM2', 'B member', 'VOB')");
                db.Execute("INSERT INTO CCTrMast (CCTrMastId, CCIN, OrgBrMastId, Dt, Amount, AcMastId) VALUES ('VCC2', 0, 'VOM1', '2024-12-03', 300, 'VMEM1')");
                db.Execute("INSERT INTO BillMast (BillMastId, LocID, VcTypeId, Dt, TotDr, TotCr) VALUES ('VCCB3', 'L01', '#CCOCCOPEN', '2024-12-03', 300, 300),"
                    + " ('VCCB4', 'L01', '#CLADJ', '2024-12-03', 300, 300)");
                db.Execute("INSERT INTO VoMast (VoMastId, BillMastId, AcMastId) VALUES ('VCCM4', 'VCCB4', 'VMEM1')");
                // The adjustment line sits on VMEM1, the account of the outward cheque from VOM1;
                // VOM2 presented nothing and gets no adjustment.
                db.Execute("INSERT INTO Voucher (VoucherId, BillMastId, VoMastId, VcTypeId, AcMastId, Dt, Dr, Cr) VALUES ('VCCV4', 'VCCB4', 'VCCM4', '#CLADJ', 'VMEM1', '2024-12-03', 0, 300)");
                errors = new ErrorData();
                Assert.True(new VoucherMid().validateCCDayEndVoucher("2024-12-03", errors), errorText(errors));
            }
            finally
            {
                db.Execute("UPDATE Company SET OrgBrMastId = NULL WHERE ActivePHID = 'PH01'");
                db.Execute("DELETE FROM ConfigMast WHERE ConfigMastId IN ('#CM438', '#CM291')");
            }
        }
    }
}
