/*
 * Exercises the automatic postings of the business layer against the database that the Database
 * collection shares. Each test builds DataSets the way a screen or feed would, posts them through
 * helper or business classes, and reads the results back through balances, list queries and raw
 * SQL via db.Scalar. The constructor and the setup methods payOrganisation, depositors and
 * instructions insert their masters only when a marker row is missing, because xUnit makes a new
 * instance for every test while the rows stay. Several checks read a balance before posting and
 * compare only the change. The TDS test switches a static setting on and turns it back off in a
 * finally block.
 */
using System;
using System.Data;

using Common;
using BusinessRules;
using Mid.DS;
using Xunit;

namespace Mid.Tests
{
    /// The automatic transactions: wallet and pigmy collection sets, salary deductions,
    /// TDS, standing instructions and reminders executed, on the books of VoucherTests (cash, the
    /// savings head VHSB with VSB1..VSB3, the loan VLN1, the shares VSH1) and a pigmy head with
    /// its agent and a recurring deposit opened here.
    [Collection("Database")]
    public class AutoTranTests
    {
        private readonly TestDatabase db;

        public AutoTranTests(TestDatabase db)
        {
            this.db = db;
            // Running the VoucherTests constructor first sets up the books this class posts on.
            // The rows below name the parties VP1 to VP3 and the location L01, which nothing here
            // creates.
            new VoucherTests(db);
            // APG is the first row inserted, so its presence means the whole block has already
            // run. Without this check a second test in the class would insert the same keys again.
            if (db.Scalar("SELECT count(*) FROM AcMast WHERE AcMastId = 'APG'").ToString() != "0")
                return;
            // Three heads of Type 2: the pigmy deposits head with sub accounts, the agents'
            // collection head with sub accounts, and the recharge payable head. The recharge head
            // takes postings directly (HasSubAc 0), as the wallet test's general set does.
            db.Execute("INSERT INTO AcMast (AcMastId, LocID, Account, Name, Type, AcActId, AcSuperId, BalSheet, HasSubAc, IsClosed) VALUES"
                + " ('APG', 'L01', 'Pigmy deposits', 'Pigmy deposits', 2, '#PIGMY', '" + Constants.ACMASDEPOSITLIABILITIES + "', 1, 1, 0),"
                + " ('AAGT', 'L01', 'Agents collection', 'Agents collection', 2, '#LIABILITY', '#ACMASLIABILITY', 1, 1, 0),"
                + " ('AREC', 'L01', 'Recharge payable', 'Recharge payable', 2, '#LIABILITY', '#ACMASLIABILITY', 1, 0, 0)");
            // Sub accounts of Type 3 under those heads, each tied to a party by PartyMastId: PG-1
            // and PG-2 under APG, and the agent's account AG-1 under AAGT.
            db.Execute("INSERT INTO AcMast (AcMastId, LocID, Account, Name, Type, AcParentId, AcActId, AcSuperId, PartyMastId, AcOpenDt, IsClosed) VALUES"
                + " ('APG1', 'L01', 'PG-1', 'Pigmy one', 3, 'APG', '#PIGMY', '" + Constants.ACMASDEPOSITLIABILITIES + "', 'VP1', '2024-04-01', 0),"
                + " ('APG2', 'L01', 'PG-2', 'Pigmy two', 3, 'APG', '#PIGMY', '" + Constants.ACMASDEPOSITLIABILITIES + "', 'VP2', '2024-04-01', 0),"
                + " ('AAG1', 'L01', 'AG-1', 'Agent one', 3, 'AAGT', '#LIABILITY', '#ACMASLIABILITY', 'VP3', '2024-04-01', 0)");
            db.Execute("INSERT INTO DepoMast (DepoMastId, LocID, AcMastId, AcParentId, IntRate, DpAmt) VALUES ('ADM1', 'L01', 'APG1', 'APG', 3, 0), ('ADM2', 'L01', 'APG2', 'APG', 3, 0)");
        }

        /// <summary>
        /// Closing balance of one sub account under its head on the date, read through SubAccount.
        /// A credit to a deposit reads positive and a debit to the agent's collection account reads
        /// negative, as the pigmy test's 300 and -500 show.
        /// </summary>
        private static decimal balance(string acSubId, string head, string date)
        {
            return new SubAccount().getAcSubClbal(acSubId, head, date, "#ALL", "#ALL");
        }

        /// <summary>
        /// Each error message is followed by '|', so an assertion's failure text lists every error
        /// the business layer returned. It is empty when there are none.
        /// </summary>
        private static string errorText(ErrorData errors)
        {
            string text = string.Empty;
            foreach (DataRow row in errors.Tables[0].Rows)
                text += row["ErrorMsg"] + "|";
            return text;
        }

        [Fact]
        public void WalletSetPostsAndItsReversalTakesItBack()
        {
            // A recharge of 100 paid from the savings account VSB3: the wallet set withdraws it and
            // credits the recharge payable; the channel's reference is kept in DigiTran.
            const string date = "2024-11-05";
            AutoTranHelper helper = new AutoTranHelper();
            // The funding voucher of 500 on 1 November comes first, so VSB3 has money before the
            // 100 is withdrawn on the 5th.
            VoucherMidDS funding = VoucherTests.newVoucher("#1", "VRCPT", "2024-11-01");
            VoucherTests.deposit(funding, "VSB3", 0, 500);
            Assert.True(VoucherTests.post(funding, new ErrorData()));
            VoucherMidDS ds = new MidDSCollection().getVoucherMidDS();
            // The DigiTran table is added to the DataSet so that the channel's row below has a
            // table to go into and is posted with the set.
            new DigiTranTables().addDigiTranTablesToVoucherDS(ds);
            // Read after the funding and before the set, so the later check holds whatever earlier
            // tests left in VSB3: the balance must end 100 below this figure.
            decimal before = balance("VSB3", "VHSB", date);
            string billMastId;
            // The begin, add and post calls all take this one connection. Begin comes first
            // because it returns the bill id that the DigiTran row refers to.
            using (IDbConnection connection = new DataAccess.DataBase().GetConnection())
            {
                billMastId = helper.beginBillMastWalletSet(ds, date, "#7", "VADJ", TestDatabase.LocID, "M1", 22, connection);
                // The withdrawal and the receipt are both 100, so the set's debits and credits
                // balance.
                helper.addVoSbCASet(ds, "VHSB", "VSB3", TestDatabase.LocID, "#DPWITHDRAW", date, "WALLET DR", 100, connection);
                helper.addVoGeneralSet(ds, "AREC", TestDatabase.LocID, "#GENRECEIPT", date, "WALLET TRAN", 100, connection);
                DataRow digi = ds.Tables["DigiTran"].NewRow();
                digi["DigiTranID"] = BusinessHelper.NewPrimaryID("DigiTran");
                digi["ExtCode"] = "RCH-1";
                digi["Amount"] = 100;
                digi["Dt"] = date;
                digi["AcSubId"] = "VSB3";
                digi["PartyMastId"] = "VP3";
                digi["OSId"] = "MOBILE";
                digi["SubscriptionId"] = "98450";
                digi["BillMastId"] = billMastId;
                digi["LocId"] = TestDatabase.LocID;
                digi["PhID"] = "PH01";
                digi["SlNo"] = 1;
                digi["R"] = 0;
                digi["T"] = 0;
                ds.Tables["DigiTran"].Rows.Add(digi);
                ErrorData errors = new ErrorData();
                // errorText serves as the assertion message, so a refused set shows its reasons in
                // the failure.
                Assert.True(helper.postBillMastWalletSet(ds, errors, connection), errorText(errors));
            }
            Assert.Equal(before - 100, balance("VSB3", "VHSB", date));
            // In this class only this test posts to AREC, so its balance is the 100 credited here.
            Assert.Equal(100m, new Account().getClbal("AREC", date, "#ALL", "#ALL"));
            Assert.Equal(billMastId, db.Scalar("SELECT BillMastId FROM DigiTran WHERE ExtCode = 'RCH-1'"));
            // The bill's debit total is the single withdrawal of 100.
            Assert.Equal(100m, db.Scalar("SELECT TotDr FROM BillMast WHERE BillMastId = '" + billMastId + "'"));

            // The reversal posts the mirror set and names the original's reference.
            string reversal;
            using (IDbConnection connection = new DataAccess.DataBase().GetConnection())
            {
                // The reversal is found by the channel's reference, not by the bill id. It is
                // dated the next day, so balances on the 5th still show the posting.
                reversal = helper.postReverseBillmastWalletSet(new ErrorData(), "RCH-1", "2024-11-06", connection);
                // A reference that was never posted gives text starting with ERROR! in place of a
                // bill id.
                Assert.StartsWith("ERROR!", helper.postReverseBillmastWalletSet(new ErrorData(), "NO-SUCH", "2024-11-06", connection));
            }
            Assert.NotEqual(string.Empty, reversal);
            // The reversal's bill keeps the original reference in FactTableId.
            Assert.Equal("RCH-1", db.Scalar("SELECT FactTableId FROM BillMast WHERE BillMastId = '" + reversal + "'"));
            // On the 6th VSB3 is back to the figure read before the set, and AREC is back to zero.
            Assert.Equal(before, balance("VSB3", "VHSB", "2024-11-06"));
            Assert.Equal(0m, new Account().getClbal("AREC", "2024-11-06", "#ALL", "#ALL"));
        }
        [Fact]
        public void PigmyCollectionOfTheDayPostsOneSetAndTheAgentCounterMoves()
        {
            // The agent AG-1 collected 300 from PG-1 and 200 from PG-2 on the day, as the web
            // server hands them over; his collection account is debited with the total.
            const string date = "2024-11-12";
            // The feed gives one row per deposit account with its head and amount; 300 + 200 = 500
            // is what the agent's line must carry for the set to balance.
            DataSet collected = new DataSet();
            DataTable rows = collected.Tables.Add("Collection");
            rows.Columns.Add("AcParentId");
            rows.Columns.Add("AcMastId");
            rows.Columns.Add("Amount", typeof(decimal));
            rows.Rows.Add("APG", "APG1", 300m);
            rows.Rows.Add("APG", "APG2", 200m);
            AutoTranHelper helper = new AutoTranHelper();
            VoucherMidDS ds = new MidDSCollection().getVoucherMidDS();
            string billMastId;
            using (IDbConnection connection = new DataAccess.DataBase().GetConnection())
            {
                billMastId = helper.beginBillMastWalletSet(ds, date, "#7", "VADJ", TestDatabase.LocID, "M1", 22, connection);
                // Turns each collection row into a deposit line of the voucher DataSet, hence the
                // two VoDepoDet rows.
                helper.updateDataToVoucherMidDs(collected, ds, false, TestDatabase.LocID, date, connection);
                Assert.Equal(2, ds.Tables["VoDepoDet"].Rows.Count);
                // The agent's line of 500, the sum of the two collections, is the debit that
                // balances the set. AAGT is passed as both the master and the head.
                helper.addVoGeneralSetForPigmy(ds, "AAGT", "AAGT", "AAG1", TestDatabase.LocID, "#GENPAYMENT", date, "Agent collection", 500, connection);
                Assert.True(helper.postBillMastWalletSet(ds, new ErrorData(), connection));

                // The terminal's counter is set; a counter the society does not keep is named back.
                db.Execute("INSERT INTO Control (ControlId, LastNo) VALUES ('AG1', 10)");
                DataTable control = new DataTable();
                control.Columns.Add("ControlId");
                control.Columns.Add("LastNo", typeof(decimal));
                control.Rows.Add("AG1", 12m);
                control.Rows.Add("AG9", 3m);
                // updateAgentControl writes the counters it finds and returns the id it could not
                // find, here AG9.
                Assert.Equal("AG9", helper.updateAgentControl(control, connection));
            }
            Assert.Equal(12m, db.Scalar("SELECT LastNo FROM Control WHERE ControlId = 'AG1'"));
            // The collections credit the two pigmy accounts, and the agent's account is debited
            // with their sum, so it reads -500.
            Assert.Equal(300m, balance("APG1", "APG", date));
            Assert.Equal(200m, balance("APG2", "APG", date));
            Assert.Equal(-500m, balance("AAG1", "AAGT", date));
            Assert.Equal(500m, db.Scalar("SELECT TotCr FROM BillMast WHERE BillMastId = '" + billMastId + "'"));
            // The deposit lines carry the fixed remark of the web-server route.
            Assert.Equal("Pigmy Deposit via Web Server", db.Scalar("SELECT Remark FROM VoMast WHERE AcSubId = 'APG1'"));

        }
        /// The salary demand APD1 of the pay organisation ORG1 on its employees E1 (customer VP1)
        /// and E2 (VP2): 250 to the savings account, 100 to the shares, the loan's principal due.
        /// E2's loan ALN2 of 900 was issued on 2024-07-01 and falls due in thirds quarterly.
        private void payOrganisation()
        {
            // APD1 guards all the rows below, which are inserted only together with it.
            if (db.Scalar("SELECT count(*) FROM PaySalDmdMast WHERE PaySalDmdMastId = 'APD1'").ToString() != "0")
                return;
            db.Execute("INSERT INTO PaySalDmdMast (PaySalDmdMastId, PayOrgMastId, Name, PMFieldName) VALUES ('APD1', 'ORG1', 'Town office', 'EmpNo')");
            db.Execute("INSERT INTO AllMast (AllMastId, Name) VALUES ('ACOLSB', 'Savings'), ('ACOLSH', 'Shares'), ('ACOLLN', 'Loan')");
            // The AmountType 1 lines take the fixed 250 and 100. The loan line has AmountType 0
            // and no amount, so its demand comes from the loan's dues: 600 for ALN2 on 31
            // December.
            db.Execute("INSERT INTO PaySalDmdDet (PaySalDmdDetId, PaySalDmdMastId, AcMastId, DmdElementCode, AmountType, Amount, RcptAdjOrder, PaySalDmdColId, PrintOrder) VALUES"
                + " ('APDD1', 'APD1', 'VHSB', 'P', 1, 250, 1, 'ACOLSB', 1), ('APDD2', 'APD1', 'VHSH', 'P', 1, 100, 2, 'ACOLSH', 2), ('APDD3', 'APD1', 'VHLN', 'P', 0, 0, 3, 'ACOLLN', 3)");
            db.Execute("INSERT INTO PayDepartMent (PayDepartMentId, Name) VALUES ('DEP1', 'Accounts')");
            db.Execute("INSERT INTO PaySubDepartMent (PaySubDepartMentId, Name) VALUES ('SUB1', 'Payroll')");
            db.Execute("INSERT INTO Designation (DesignationId, Name) VALUES ('DSG1', 'Clerk')");
            // The two employees' EmpNo values are what the demand's PMFieldName 'EmpNo' points to,
            // and what the demand lines report.
            db.Execute("INSERT INTO PayOrgEmp (PayOrgEmpId, PayOrgMastId, PartyMastId, PayDeptId, PaySubDeptId, DesignationId, EmpNo) VALUES"
                + " ('E1', 'ORG1', 'VP1', 'DEP1', 'SUB1', 'DSG1', 'EMP-1'), ('E2', 'ORG1', 'VP2', 'DEP1', 'SUB1', 'DSG1', 'EMP-2')");
            db.Execute("INSERT INTO AcMast (AcMastId, LocID, Account, Name, Type, AcParentId, AcActId, AcSuperId, PartyMastId, AcOpenDt, IsClosed)"
                + " VALUES ('ALN2', 'L01', 'PL-2', 'Member PL-2', 3, 'VHLN', '#LPL', '" + Constants.ACMASLOANSASSET + "', 'VP2', '2024-07-01', 0)");
            db.Execute("INSERT INTO LoanMast (LoanMastId, LocID, AcMastId, AcParentId, SancAmt, SancDt, IntRate) VALUES ('ALM2', 'L01', 'ALN2', 'VHLN', 900, '2024-07-01', 12)");
            // Three dues of 300 each. By 31 December the first two have fallen due, which is the
            // 600 the demand asks of ALN2.
            db.Execute("INSERT INTO RPayDet (RPayDetId, AcMastId, DueDt, Principal) VALUES ('ARP1', 'ALN2', '2024-09-30', 300), ('ARP2', 'ALN2', '2024-12-31', 300), ('ARP3', 'ALN2', '2025-03-31', 300)");
            // The loan's issue debits ALN2 with 900 against the bank, so the loan has a balance to
            // recover.
            db.Execute("INSERT INTO BillMast (BillMastId, LocID, VcTypeId, VcTypeSubId, Dt, TotDr, TotCr) VALUES ('ALNISS', 'L01', '#7', 'VADJ', '2024-07-01', 900, 900)");
            db.Execute("INSERT INTO Voucher (VoucherId, BillMastId, LocID, AcMastId, AcHeadId, AcSubId, Dt, Dr, Cr) VALUES"
                + " ('ALNISS1', 'ALNISS', 'L01', 'VHLN', 'VHLN', 'ALN2', '2024-07-01', 900, 0), ('ALNISS2', 'ALNISS', 'L01', 'VBANK', NULL, NULL, '2024-07-01', 0, 900)");
        }

        /// The tables the demand screen keeps what each demand was computed from in.
        private static DataSet statusTables()
        {
            DataSet ds = new DataSet();
            DataTable dp = ds.Tables.Add("TableDpStatus");
            foreach (string column in new[] { "PaySalTrDetID", "AcmastId", "AcSubId", "Tilldt", "DmdDt" })
                dp.Columns.Add(column);
            foreach (string column in new[] { "AcSubBal", "MinBal", "MinBalDmd", "DmdOD", "DmdCur", "TotDmd" })
                dp.Columns.Add(column, typeof(decimal));
            ds.Tables.Add("TableLnOthChgStatus");
            return ds;
        }

        [Fact]
        public void SalaryDemandOfTwoEmployeesIsSavedListedChangedAndDeleted()
        {
            // payOrganisation runs first because it adds the demand and the second loan that the
            // lines are built from.
            payOrganisation();
            const string date = "2024-12-31";
            PaySalTrDS ds = new PaySalTrDS();
            new PaySalAdjTables().addPaySalTrDetDummyCols(ds.Tables["PaySalTrDet"]);
            ds.Tables["PaySalTrDet"].Columns.Add("MemAcPfix");
            ds.Tables["PaySalTrDet"].Columns.Add("MemberNo");
            // The demand's bill is dated 2 April 2025, after the year that ends on 31 March 2025,
            // so the first insert is refused. It is redated before the second insert.
            DataRow bill = ds.Tables["BillMast"].NewRow();
            bill["BillMastId"] = BusinessHelper.NewPrimaryID("BillMast");
            bill["VcTypeId"] = "#7";
            bill["VcTypeSubId"] = "VADJ";
            bill["NoMastId"] = "VNA";
            bill["Dt"] = "2025-04-02";
            bill["LocId"] = TestDatabase.LocID;
            bill["PhId"] = "PH01";
            bill["TNo"] = BusinessHelper.getTranNumber();
            ds.Tables["BillMast"].Rows.Add(bill);
            string id = bill["BillMastId"].ToString();
            DataRow extra = ds.Tables["BillExtra"].NewRow();
            extra["BillExtraId"] = BusinessHelper.NewPrimaryID("BillExtra");
            extra["BillMastId"] = id;
            ds.Tables["BillExtra"].Rows.Add(extra);
            // The screen stamps its rows with the location, the head office, the time and its
            // transaction.
            ds.Tables["PaySalTrDet"].Columns["LocID"].DefaultValue = TestDatabase.LocID;
            ds.Tables["PaySalTrDet"].Columns["PhID"].DefaultValue = "PH01";
            ds.Tables["PaySalTrDet"].Columns["EDt"].DefaultValue = DateTime.Now;
            ds.Tables["PaySalTrDet"].Columns["Dt"].DefaultValue = date;
            ds.Tables["PaySalTrDet"].Columns["BillmastId"].DefaultValue = id;
            DataSet status = statusTables();
            // Interest is processed up to the demand date, so VLN1's TotDmd is the amount the VLN1
            // demand line must carry.
            Loan.LnStatusConfig config = new Loan.LnStatusConfig();
            config.processInterest = true;
            config.lnStatusUpToDate = date;
            DataTable loanStatus = new Loan.LnStatus().getLnStatusByID("VLN1", config, TestDatabase.LocID, "2024-04-01").Tables[0];
            // A copy of the loan status columns only, renamed TableLnStatus and given
            // PaySalTrDetID. processPayDemandList records one row in it for each of the two loan
            // lines.
            DataTable loanXml = loanStatus.Clone();
            loanXml.TableName = "TableLnStatus";
            loanXml.Columns.Add("PaySalTrDetID");
            status.Tables.Add(loanXml);

            PaySalTr paySalTr = new PaySalTr();
            // '1 = 1' is the employee filter, and it lets both employees through.
            paySalTr.processPayDemandList(ds, "APD1", date, status, "1 = 1", null, TestDatabase.LocID, "2024-04-01", "2024-04-01");
            DataTable lines = ds.Tables["PaySalTrDet"];
            // Five lines: savings, shares and loan VLN1 for E1, and savings and ALN2 for E2. The
            // books hold only one share account, VSH1.
            Assert.Equal(5, lines.Rows.Count);
            Assert.Equal(600m, lines.Select("AcSubId = 'ALN2'")[0]["Amount"]);
            Assert.Equal(250m, lines.Select("AcSubId = 'VSB1'")[0]["Amount"]);
            Assert.Equal(250m, lines.Select("AcSubId = 'VSB2' AND PayOrgEmpId = 'E2'")[0]["TotDmd"]);
            Assert.Equal(100m, lines.Select("AcSubId = 'VSH1'")[0]["Amount"]);
            Assert.Equal(Convert.ToDecimal(loanStatus.Rows[0]["TotDmd"]), lines.Select("AcSubId = 'VLN1'")[0]["Amount"]);
            Assert.Equal("EMP-1", lines.Select("AcSubId = 'VLN1'")[0]["EmpNo"]);
            Assert.Equal(2, status.Tables["TableDpStatus"].Rows.Count);
            Assert.Equal(2, status.Tables["TableLnStatus"].Rows.Count);


            Utility.FillLink(ds, "BillMast", "BillMastId", DateTime.Now);

            // Dated after the financial year it is refused.
            ErrorData errors = new ErrorData();
            // The bill dated after the year is refused with the financial-year message, and no
            // line reaches PaySalTrDet.
            Assert.False(paySalTr.insert(ds, errors, status));
            Assert.Contains("not in the current financial year", errorText(errors));
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM PaySalTrDet WHERE BillMastId = '" + id + "'"));

            // Redated to 31 December, inside the year, the same DataSet is inserted again.
            bill["Dt"] = date;
            Assert.True(paySalTr.insert(ds, new ErrorData(), status));
            Assert.Equal(5L, db.Scalar("SELECT count(*) FROM PaySalTrDet WHERE R = 0 AND BillMastId = '" + id + "'"));
            Assert.Equal(date, Convert.ToDateTime(db.Scalar("SELECT Dt FROM PaySalTrDet WHERE AcSubId = 'VSB1' AND BillMastId = '" + id + "'")).ToString("yyyy-MM-dd"));
            // The status DataSet is logged as XML with the bill, so the log holds the
            // TableDpStatus table name.
            Assert.Contains("TableDpStatus", paySalTr.getLastXMLLog(id).Tables[0].Rows[0]["XmlDs"].ToString());
            Assert.Equal(id, paySalTr.getPaySalTrDetList("Billmast.BillmastId = '" + id + "'").Tables[0].Rows[0]["BillmastId"]);
            Assert.Equal(1, paySalTr.getLast10PaySalTrDetList("Billmast.BillmastId = '" + id + "'").Tables[0].Rows.Count);
            Assert.Equal(5, paySalTr.getPaySalTrDetListByBillmastID(id).Tables[0].Rows.Count);
            Assert.Equal(5, paySalTr.getPaySalTrTranByBillmastID(id).Tables[0].Rows.Count);
            Assert.Equal(5, paySalTr.getPaySalAdjTrTranListByBillMastID(id).Tables[0].Rows.Count);
            Assert.Equal(id, paySalTr.getLastPaySalTrBillmastID("Billmast.BillmastId = '" + id + "'"));
            Assert.Equal("EmpNo", paySalTr.getPayDmdPKFielNameById("APD1"));
            Assert.Equal("Savings", paySalTr.getPayDmdColListById("APD1").Tables[0].Rows[0]["Name"]);
            // Until a transfer refers to it, the demand is listed as pending adjustment.
            Assert.Equal(1, paySalTr.getAdjPendingPayTrList("Billmast.BillmastId = '" + id + "'").Tables[0].Rows.Count);

            // The demand read back and changed: the savings of E2 is cut to 200.
            PaySalTrDS back = new PaySalTrDS();
            // Read back by bill id. The changed line is found by its account because each account
            // has one line in this demand.
            paySalTr.fillByID(back, id);
            Assert.Equal(5, back.Tables["PaySalTrDet"].Rows.Count);
            back.Tables["PaySalTrDet"].Select("AcSubId = 'VSB2'")[0]["Amount"] = 200m;
            Assert.True(paySalTr.update(back, new ErrorData(), status));
            Assert.Equal(200m, db.Scalar("SELECT Amount FROM PaySalTrDet WHERE AcSubId = 'VSB2' AND BillMastId = '" + id + "'"));

            // The salaries paid into the bank are adjusted to the accounts by a transfer that
            // refers to the demand: the demand is no longer pending and the savings grow.
            decimal vsb1 = balance("VSB1", "VHSB", date), vsb2 = balance("VSB2", "VHSB", date);
            VoucherMidDS recovery = VoucherTests.newVoucher("#7", "VADJ", date);
            // RefBillMastId ties the transfer to the demand, and that is what takes the demand off
            // the pending list.
            recovery.Tables["BillExtra"].Rows[0]["RefBillMastId"] = id;
            VoucherTests.deposit(recovery, "VSB1", 0, 250);
            VoucherTests.deposit(recovery, "VSB2", 0, 200);
            // The bank is debited 450, which is 250 + 200, the two credits to savings.
            VoucherTests.line(recovery, "VBANK", 450, 0);
            Assert.True(VoucherTests.post(recovery, new ErrorData()));
            Assert.Equal(0, paySalTr.getAdjPendingPayTrList("Billmast.BillmastId = '" + id + "'").Tables[0].Rows.Count);
            Assert.Equal(vsb1 + 250, balance("VSB1", "VHSB", date));
            Assert.Equal(vsb2 + 200, balance("VSB2", "VHSB", date));

            // Deleted, it leaves the lists, and so does its XML log.
            paySalTr.fillByID(back, id);
            Assert.True(paySalTr.delete(back, new ErrorData(), null));
            Assert.Equal(0, paySalTr.getPaySalTrDetListByBillmastID(id).Tables[0].Rows.Count);
            // The demand's XML log stays in XMLlog with R set to 2 rather than being removed.
            Assert.Equal("2", db.Scalar("SELECT R FROM XMLlog WHERE FactId = '" + id + "'").ToString());
        }
        /// Fixed deposits of three customers under the head AHFD, whose interest (paid from #1101)
        /// bears TDS of the group ATDSG: 10%, 20% without a PAN. Interest paid so far this year:
        /// 6 000 to C-1 (with a PAN), 2 000 to C-2, 9 500 to the society C-3.
        private void depositors()
        {
            // AHFD guards every row this method inserts.
            if (db.Scalar("SELECT count(*) FROM AcMast WHERE AcMastId = 'AHFD'").ToString() != "0")
                return;
            // #1101 is the expense head the interest is paid from, and #TD is the liability that
            // TDS is credited to. Both take postings directly (HasSubAc 0).
            db.Execute("INSERT INTO AcMast (AcMastId, LocID, Account, Name, Type, AcActId, AcSuperId, BalSheet, HasSubAc, IsClosed) VALUES"
                + " ('AHFD', 'L01', 'Fixed deposits', 'Fixed deposits', 2, '#FD', '" + Constants.ACMASDEPOSITLIABILITIES + "', 1, 1, 0),"
                + " ('#1101', 'L01', 'Interest on deposits', 'Interest on deposits', 2, '#EXPENSE', '#ACMASEXPENSE', 0, 0, 0),"
                + " ('#TD', 'L01', 'TDS payable', 'TDS payable', 2, '#LIABILITY', '#ACMASLIABILITY', 1, 0, 0)");
            // C-2 has no PAN (PanNo NULL). C-3's org type is the co-operative society type that
            // isValidOrgType rejects.
            db.Execute("INSERT INTO PartyMast (PartyMastId, PartyNo, Name, PanNo, OrgTypeId) VALUES ('AP1', 'C-1', 'Asha', 'ABCDE1234F', '#INDIVIDUAL'),"
                + " ('AP2', 'C-2', 'Basu', NULL, '#INDIVIDUAL'), ('AP3', 'C-3', 'Milk society', 'SOCPN1234Q', '#COOPSOCIETIES')");
            for (int i = 1; i <= 3; i++)
            {
                db.Execute("INSERT INTO AcMast (AcMastId, LocID, Account, Name, Type, AcParentId, AcActId, AcSuperId, PartyMastId, AcOpenDt, IsClosed) VALUES"
                    + " ('AFD" + i + "', 'L01', 'FD-" + i + "', 'FD " + i + "', 3, 'AHFD', '#FD', '" + Constants.ACMASDEPOSITLIABILITIES + "', 'AP" + i + "', '2024-04-01', 0)");
                db.Execute("INSERT INTO DepoMast (DepoMastId, LocID, AcMastId, AcParentId, IntRate, DpAmt) VALUES ('ADF" + i + "', 'L01', 'AFD" + i + "', 'AHFD', 8, 100000)");
            }
            // VoTDSAC ties interest paid from #1101 on the head AHFD to the TDS group ATDSG.
            db.Execute("INSERT INTO VoTDSAC (VoTDSACId, AcMastId, AcHeadId, ItVatGrpId) VALUES ('ATA1', '#1101', 'AHFD', 'ATDSG')");
            // TaxRate 10 and NPTaxRate 20 are the two rates named in the summary, and the class
            // credits #TD.
            db.Execute("INSERT INTO VatClass (VatClassId, Name, VatParentId, TaxRate, NPTaxRate) VALUES ('ATD10', 'TDS on interest', '#TD', 10, 20)");
            db.Execute("INSERT INTO ItVatGrpDet (ItVatGrpDetId, ItVatGrpId, VatClassId, VatClassHeadId, WefDt, LocId) VALUES ('AIVG1', 'ATDSG', 'ATD10', '#TD', '2024-04-01', '#ALL')");
            // The interest paid on 30 September, by voucher line and deposit line.
            string[] paid = { "6000", "2000", "9500" };
            for (int i = 1; i <= 3; i++)
            {
                // Each payment is a balanced bill: #1101 is debited on the deposit's account and
                // the bank is credited. A #INT-NORMAL deposit line of the same amount goes with
                // it.
                db.Execute("INSERT INTO BillMast (BillMastId, LocID, VcTypeId, VcTypeSubId, Dt, TotDr, TotCr) VALUES ('AINT" + i + "', 'L01', '#7', 'VADJ', '2024-09-30', " + paid[i - 1] + ", " + paid[i - 1] + ")");
                db.Execute("INSERT INTO Voucher (VoucherId, BillMastId, LocID, AcMastId, AcHeadId, AcSubId, Dt, Dr, Cr) VALUES ('AINT" + i + "D', 'AINT" + i + "', 'L01', '#1101', 'AHFD', 'AFD" + i + "', '2024-09-30', " + paid[i - 1] + ", 0),"
                    + " ('AINT" + i + "C', 'AINT" + i + "', 'L01', 'VBANK', NULL, NULL, '2024-09-30', 0, " + paid[i - 1] + ")");
                db.Execute("INSERT INTO VoDepoDet (VoDepoDetId, BillMastId, LocID, AcMastId, AcHeadId, AcSubId, ElementId, Dr, Cr) VALUES ('AINT" + i + "P', 'AINT" + i + "', 'L01', '#1101', 'AHFD', 'AFD" + i + "', '#INT-NORMAL', " + paid[i - 1] + ", 0)");
            }
        }

        [Fact]
        public void TdsFallsOnInterestThatCrossesTheLimitAndIsPostedWithTheInterest()
        {
            depositors();
            const string date = "2024-12-31";
            TDS tds = new TDS();
            // Settings.generalSetting is static and shared by every test. TDS is therefore
            // switched on only inside try, and finally turns it off again even when an assertion
            // fails.
            Settings.generalSetting.isTDSEnabled = true;
            try
            {
                // The 6 000 paid to C-1 on 30 September.
                Assert.Equal(6000m, tds.getTotalCurYrPaidIntByCustomerID("AP1", date, null));
                Assert.Equal(2, tds.getTDSRateList().Tables[0].Rows.Count);
                // The society's org type is not one TDS applies to, which is why C-3 bears none
                // below.
                Assert.False(tds.isValidOrgType("#COOPSOCIETIES"));

                // C-1 crosses 10 000 with 5 000 more: 10% of the 11 000 of the year.
                DataRow c1 = tds.getTDS("AP1", "#1101", "AHFD", date, 5000, 0, false).Tables[0].Rows[0];
                // 6 000 + 5 000 = 11 000 is over the 10 000 limit, so TDS is 10% of the whole 11
                // 000, which is 1 100. OPDRCR holds the 6 000 paid before.
                Assert.Equal(1100m, c1["amt"]);
                Assert.Equal(10m, c1["RATE"]);
                Assert.Equal(6000m, c1["OPDRCR"]);
                Assert.Equal("C-1-Asha", c1["TDSRemark"]);
                // C-2 stays below it; the society bears none however much it is paid.
                Assert.Null(tds.getTDS("AP2", "#1101", "AHFD", date, 3000, 0, false));
                Assert.Null(tds.getTDS("AP3", "#1101", "AHFD", date, 5000, 0, false));

                // The quarter's interest of the three, as the interest run hands it over.
                DataSet interest = new DataSet();
                // Columns as the interest run fills them; TOTINTAMT is each deposit's interest for
                // the quarter.
                DataTable rows = interest.Tables.Add("IntTrPrince");
                foreach (string column in new[] { "PartyMastId", "PriPartyMastId", "AcParentId", "AcMastId" })
                    rows.Columns.Add(column);
                rows.Columns.Add("TOTINTAMT", typeof(decimal));
                rows.Rows.Add("AP1", null, "AHFD", "AFD1", 5000m);
                rows.Rows.Add("AP2", null, "AHFD", "AFD2", 3000m);
                rows.Rows.Add("AP3", null, "AHFD", "AFD3", 5000m);
                // Fills Tdsamt, TotIntPay and TDSFlag on each row. C-1 bears 1 100 and is paid 5
                // 000 - 1 100 = 3 900, C-2 bears nothing, and C-3 is flagged 0.
                tds.fillAndAdjustTDStoIntTrPrinceDs(interest, date, null);
                Assert.Equal(1100m, rows.Rows[0]["Tdsamt"]);
                Assert.Equal(3900m, rows.Rows[0]["TotIntPay"]);
                Assert.Equal(0m, rows.Rows[1]["Tdsamt"]);
                Assert.Equal(0, rows.Rows[2]["TDSFlag"]);
                // C-1 paid 100 on one deposit and 5 000 on another: the TDS beyond the 100 moves
                // to the other, and each keeps its interest less its TDS.
                DataSet twoDeposits = interest.Clone();
                twoDeposits.Tables[0].Rows.Add("AP1", null, "AHFD", "AFD1", 100m);
                twoDeposits.Tables[0].Rows.Add("AP1", null, "AHFD", "AFD1", 5000m);
                tds.fillAndAdjustTDStoIntTrPrinceDs(twoDeposits, date, null);
                // The year comes to 6 000 + 100 + 5 000 = 11 100, so TDS is 1 110. The deposit of
                // 100 gives all its 100 and is paid 0; the other bears 1 010 and is paid 5 000 - 1
                // 010 = 3 990.
                Assert.Equal(new object[] { 100m, 0m, 1010m, 3990m }, new[] { twoDeposits.Tables[0].Rows[0]["Tdsamt"], twoDeposits.Tables[0].Rows[0]["TotIntPay"], twoDeposits.Tables[0].Rows[1]["Tdsamt"], twoDeposits.Tables[0].Rows[1]["TotIntPay"] });
                DataTable detail = new MidDSCollection().getVoucherMidDS().Tables["VoTDSDet"];
                // C-1's adjusted row becomes a credit TDS line of 1 100 in the voucher's VoTDSDet
                // table, under the group ATDSG.
                tds.insertVoTDSDet(detail, "VM1", "AP1", "#1101", "AHFD", "AFD1", rows.Rows[0]);
                Assert.Equal(1100m, detail.Rows[0]["TdsCr"]);
                Assert.Equal("ATDSG", detail.Rows[0]["ItVatGrpId"]);

                // C-1's interest paid into the bank: the TDS is worked out on the voucher, posted
                // to #TD and kept as the deposit's TDS line.
                VoucherMidDS ds = VoucherTests.newVoucher("#7", "VADJ", date);
                string voMastId = VoucherTests.master(ds, "#1101", "AFD1", "#GENPAYMENT", 1, 5000);
                ds.Tables["VoMast"].Rows[0]["AcHeadId"] = "AHFD";
                DataRow line = ds.Tables["Voucher"].NewRow();
                line["VoucherId"] = BusinessHelper.NewPrimaryID("Voucher");
                line["VoMastId"] = voMastId;
                line["AcMastId"] = "#1101";
                line["AcHeadId"] = "AHFD";
                line["AcSubId"] = "AFD1";
                line["MandiMastId"] = "AP1";
                line["Dr"] = 5000m;
                line["Cr"] = 0m;
                line["PrefixId"] = "#BY";
                ds.Tables["Voucher"].Rows.Add(line);
                // calcAndUpdateTDStoVoucher works out the 1 100 from the voucher lines and returns
                // it. The bank then takes 3 900, so the 5 000 of debit meets 3 900 + 1 100 of
                // credit.
                Assert.Equal(1100m, tds.calcAndUpdateTDStoVoucher(VoucherTests.billId(ds), "AP1", ds.Tables["Voucher"], ds.Tables["VoMast"], ds.Tables["VoTDSDet"], date));
                VoucherTests.line(ds, "VBANK", 0, 3900);
                ErrorData errors = new ErrorData();
                Assert.True(VoucherTests.post(ds, errors), errorText(errors));
                // Nothing else in this class posts to #TD, so its balance is this voucher's 1 100.
                Assert.Equal(1100m, new Account().getClbal("#TD", date, "#ALL", "#ALL"));
                Assert.Equal(10m, tds.getLastTDSCrRate("AFD1", date));
                // The statement line carries C-1's PAN with the 1 100.
                DataRow statement = tds.getTDSStatement("VoTDS.AcSubId = 'AFD1'", null, date, "2024-04-01").Tables[0].Rows[0];
                Assert.Equal(1100m, statement["TdsCr"]);
                Assert.Equal("ABCDE1234F", statement["PanNo"]);
                Assert.Equal(1100m, tds.getTDSQuery("AP1", "2024-04-01", date).Tables[0].Rows[0]["TDSAmt"]);

                // Once TDS has been deducted in the year, the next interest bears it in full.
                Assert.Equal(100m, tds.getTDS("AP1", "#1101", "AHFD", "2025-01-31", 1000, 0, false).Tables[0].Rows[0]["amt"]);

                // A premature closure gives TDS back: a debit TDS line at the last rate.
                tds.insertupdateTDSRiverseEntry(detail, "VM2", date, TestDatabase.LocID, "AHFD", "AFD1", null, null, 0, 200);
                // The reverse entry is found by the voucher master id VM2 it was given. Its rate
                // is 10, the last credit rate of FD-1 read above.
                DataRow back = detail.Select("VoMastId = 'VM2'")[0];
                Assert.Equal(200m, back["TdsDr"]);
                Assert.Equal(10m, back["Rate"]);
                Assert.Equal("AP1", back["PartyMastId"]);
            }
            finally
            {
                Settings.generalSetting.isTDSEnabled = false;
            }
        }

        /// The recurring deposit RD-1 of VP1 (head ARD), the coded names of what an execution did
        /// and the number series of instructions, reminders and reminder actions. The masters
        /// are entered on 30 March 2024, so they take numbers of the year 2023-24.
        internal void instructions()
        {
            // ARD guards the rows below. The NoMast rows may already exist, so their insert uses
            // ON CONFLICT DO NOTHING.
            if (db.Scalar("SELECT count(*) FROM AcMast WHERE AcMastId = 'ARD'").ToString() != "0")
                return;
            db.Execute("INSERT INTO AcMast (AcMastId, LocID, Account, Name, Type, AcActId, AcSuperId, BalSheet, HasSubAc, IsClosed) VALUES"
                + " ('ARD', 'L01', 'Recurring deposits', 'Recurring deposits', 2, '#RD', '" + Constants.ACMASDEPOSITLIABILITIES + "', 1, 1, 0)");
            db.Execute("INSERT INTO AcMast (AcMastId, LocID, Account, Name, Type, AcParentId, AcActId, AcSuperId, PartyMastId, AcOpenDt, IsClosed) VALUES"
                + " ('ARD1', 'L01', 'RD-1', 'Member RD-1', 3, 'ARD', '#RD', '" + Constants.ACMASDEPOSITLIABILITIES + "', 'VP1', '2024-04-01', 0)");
            db.Execute("INSERT INTO DepoMast (DepoMastId, LocID, AcMastId, AcParentId, IntRate, DpAmt, InstAmt, NoOfInst) VALUES ('ARDM1', 'L01', 'ARD1', 'ARD', 6, 500, 500, 12)");
            // Status names by code (0 Executed, 1 Forwarded, 2 Discarded), which the run list
            // reports as StatusName.
            db.Execute("INSERT INTO PLCodeMast (PLCodeMastId, PLEntityId, IntCode, PlCodeName) VALUES ('ASTS0', '#STINSTSTATUS', 0, 'Executed'),"
                + " ('ASTS1', '#STINSTSTATUS', 1, 'Forwarded'), ('ASTS2', '#STINSTSTATUS', 2, 'Discarded')");
            db.Execute("INSERT INTO NoMast (NoMastId, NoEntryType, Pfix, Sfix) VALUES ('#SINTRU', 0, 'SI', ''), ('#REMINDER', 0, 'RM', ''),"
                + " ('#REMINDERTR', 0, 'RT', '') ON CONFLICT DO NOTHING");
        }

        /// An instruction (StEntityID #STI) or a reminder (#RMD) kept through its master, monthly
        /// from fromDt to the year end; dueDtType says how an action carries it (1 a day, 2 a week).
        internal static string instruction(string entity, string fromDt, int dueDtType, string drSub, string crHead, string crSub)
        {
            StInstMastDS ds = new StInstMastDS();
            DataRow row = ds.Tables["StInstMast"].NewRow();
            // Every column that may not be null and has no value gets a default by type (empty
            // string, today or zero) so the row can be added. The named columns below then
            // overwrite their own.
            foreach (DataColumn column in row.Table.Columns)
            {
                if (!column.AllowDBNull && row.IsNull(column))
                    row[column] = column.DataType == typeof(string) ? (object)string.Empty
                        : column.DataType == typeof(DateTime) ? (object)DateTime.Today : Convert.ChangeType(0, column.DataType);
            }
            // values and columns pair by position, so both must keep the same length and order. A
            // null is written as DBNull, as for a reminder without accounts; DrAcmastId is VHSB
            // only when a debit sub account is given.
            object[] values = { BusinessHelper.NewPrimaryID("StInstMast"), TestDatabase.LocID, "S01", "PH01", "M1", "tester", BusinessHelper.getTranNumber(),
                "2024-03-30", fromDt, "2025-03-31", 3, 1, 1, dueDtType, drSub == null ? null : "VHSB", drSub, crHead, crSub, 1, 500m, entity, "U02" };
            string[] columns = { "StInstMastId", "LocID", "SecID", "PhID", "MID", "UN", "TNo", "Dt", "FromDt", "ToDt", "SInstPrdType", "IntwlPrd",
                "IntwlPrdType", "DueDtType", "DrAcmastId", "DrAcSubId", "CrAcmastId", "CrAcSubId", "AmountType", "Amount", "StEntityID", "ToUserId" };
            for (int i = 0; i < columns.Length; i++)
                row[columns[i]] = values[i] ?? DBNull.Value;
            ds.Tables["StInstMast"].Rows.Add(row);
            // A reminder is stored through ReminderMast, with its reminder flag and the three days
            // it is shown early. An instruction is stored through StInstMast, given the year's
            // first day.
            if (entity == "#RMD")
            {
                row["IsRemind"] = 1;
                row["ReminDays"] = 3;
                Assert.True(new ReminderMast().insert(ds, new ErrorData()));
            }
            else
                Assert.True(new StInstMast().insert(ds, new ErrorData(), "2024-04-01"));
            return row["StInstMastId"].ToString();
        }

        /// The first pending row, with what the user chose to do with it, as the screen adds it.
        internal static DataRow chosen(DataTable pending, int action, string reason)
        {
            // DataTable.Columns.Add throws on a name that is already there, so each call needs a
            // freshly fetched table, as the pending lambdas give.
            foreach (string column in new[] { "SInstToDoAct", "StiReason", "StiSysError", "TrUserId" })
                pending.Columns.Add(column);
            // Only the first pending row is marked. The tests use 1 to forward or put off, and 0
            // to execute or mark as done.
            DataRow row = pending.Rows[0];
            row["SInstToDoAct"] = action;
            row["StiReason"] = reason;
            row["StiSysError"] = string.Empty;
            return row;
        }

        /// The execution's own rows (StinstTr, StiRefExe) in the DataSet of its voucher or action.
        private static void executionRows(DataSet ds)
        {
            // Each of the two tables gets one row with a new id, the location, the head office and
            // the time stamp.
            foreach (string table in new[] { "StinstTr", "StiRefExe" })
            {
                DataRow row = ds.Tables[table].NewRow();
                row[table + "Id"] = BusinessHelper.NewPrimaryID(table);
                row["LocID"] = TestDatabase.LocID;
                row["PhID"] = "PH01";
                row["EDt"] = DateTime.Now;
                ds.Tables[table].Rows.Add(row);
            }
        }

        internal static VoucherMidDS siVoucher(string date)
        {
            VoucherMidDS ds = VoucherTests.newVoucher("#7", "VADJ", date);
            // The standing-instruction tables must be in the DataSet before executionRows fills
            // them.
            new StInstruTranTables().addStandingInstructionTranTablesToVoucherDS(ds);
            executionRows(ds);
            return ds;
        }

        internal static VoucherMidDS readSiVoucher(string billMastId)
        {
            VoucherMidDS ds = new MidDSCollection().getVoucherMidDS();
            // The same tables are added before fillByID, so the stored execution and reference
            // rows are read back with the voucher.
            new StInstruTranTables().addStandingInstructionTranTablesToVoucherDS(ds);
            new VoucherMid().fillByID(ds, billMastId);
            return ds;
        }

        /// The checks of VoucherSinstruMidWF on an instruction's voucher before it is executed.
        private static bool voucherChecked(VoucherMidDS ds, ErrorData errors)
        {
            // FillLink runs once all the rows are in, before setData and validate. The year bounds
            // passed are 2024-04-01 to 2025-03-31.
            Utility.FillLink(ds, "BillMast", "BillMastId", DateTime.Now);
            VoucherMid voucher = new VoucherMid();
            voucher.setData(ds, EntryEnum.Insert, TestDatabase.LocID, Utility.CleanDate(ds.Tables["BillMast"].Rows[0]["Dt"].ToString()));
            return voucher.validate(ds, errors, EntryEnum.Insert, "2024-04-01", "2025-03-31", "2024-04-01");
        }

        /// A payment into RD-1 on the voucher.
        internal static void intoRd(VoucherMidDS ds, decimal amount)
        {
            VDepoDet lines = new VDepoDet();
            lines.voMastID = VoucherTests.master(ds, "ARD", "ARD1", "#DPRCPT", 2, amount);
            lines.effectDt = ds.Tables["BillMast"].Rows[0]["Dt"].ToString();
            // drCrtype 2 on the RD principal element is the credit that balances the SB debit.
            lines.vDepoDetChildRows.Add(new VDepoDetChild { acmastId = "ARD", acHeadId = "ARD", acSubId = "ARD1", elementID = "#PRINCIPLE", amount = amount, drCrtype = 2 });
            lines.prepareVoDepoDet(ds, lines);
        }

        [Fact]
        public void StandingInstructionFallsDueIsForwardedThenPaidAndThePaymentDeleted()
        {
            instructions();
            // 500 a month from SB-1 into RD-1 from 5 June; short of money it is carried a day.
            string id = instruction("#STI", "2024-06-05", 1, "VSB1", "ARD", "ARD1");
            StInstMast si = new StInstMast();
            StInstTran run = new StInstTran();
            // Pending instructions of this id as of a date, fetched anew at each call so that
            // chosen can add its columns.
            Func<string, DataTable> pending = date => si.getPendingSInstruList("StInstRefSum.StInstMastId = '" + id + "'", "StInstAll.IsStop = 0", date, "2024-04-01").Tables[0];

            // 5 June: forwarded. Its reference closes; it is due again on 6 June and, as the first
            // of the month, sets the next month's due on 5 July.
            DataRow due = chosen(pending("2024-06-05"), 1, "balance short");
            VoucherMidDS forward = siVoucher("2024-06-05");
            Utility.FillLink(forward, "BillMast", "BillMastId", DateTime.Now);
            // The forwarding voucher has no money lines; the chosen row gives the action and the
            // reason.
            Assert.True(run.insert(forward, new ErrorData(), due));
            string forwardId = VoucherTests.billId(forward);
            Assert.Equal("1|FORWARDED Ref.No.:" + due["STINSTNO"] + " Dr: -SB-1 TO Cr -RD-1 [Member SB-1]", db.Scalar("SELECT StiActiontype || '|' || Remark FROM StiRefExe WHERE BillMastId = '" + forwardId + "'"));
            // One in and one out on the reference: the forward opened it and closed it.
            Assert.Equal("1|1", db.Scalar("SELECT sum(StiIn) || '|' || sum(StiOut) FROM StIRefTrack WHERE R = 0 AND StIRefMastID = '" + due["StIRefMastID"] + "'"));
            Assert.Empty(pending("2024-06-05").Rows);
            Assert.Equal(new DateTime(2024, 6, 6), pending("2024-06-06").Rows[0]["Dt"]);
            // Two on 5 July: the instruction carried to 6 June, still unpaid, and July's own.
            Assert.Equal(2, pending("2024-07-05").Rows.Count);

            // Its reason corrected on the screen that still holds the row: reloaded without the
            // references it made, which setData makes again.
            VoucherMidDS changed = readSiVoucher(forwardId);
            foreach (string table in new[] { "StIRefTrack", "StIRefMast" })
                foreach (DataRow row in changed.Tables[table].Select())
                    row.Delete();
            due["StiReason"] = "no balance on the day";
            // The same chosen row is passed again, now carrying the new reason.
            Assert.True(run.update(changed, new ErrorData(), due));
            Assert.Equal("no balance on the day", db.Scalar("SELECT StiReason FROM StiRefExe WHERE BillMastId = '" + forwardId + "'"));
            // Still one due on 6 June and two on 5 July, so the update made no second set of
            // references.
            Assert.Single(pending("2024-06-06").Rows);
            Assert.Equal(2, pending("2024-07-05").Rows.Count);

            // 6 June: paid by a transfer checked as the workflow checks it; one that does not
            // balance is refused and nothing of it is written.
            decimal sb = balance("VSB1", "VHSB", "2024-06-30");
            DataRow carried = chosen(pending("2024-06-06"), 0, "paid");
            VoucherMidDS wrong = siVoucher("2024-06-06");
            VoucherTests.deposit(wrong, "VSB1", 500, 0);
            // 500 is debited but only 400 credited, so validate refuses it.
            intoRd(wrong, 400);
            ErrorData errors = new ErrorData();
            Assert.False(voucherChecked(wrong, errors));
            Assert.Contains("credit total 400", errorText(errors));
            // The refused voucher never reached insert, so its bill id is not in BillMast.
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM BillMast WHERE BillMastId = '" + VoucherTests.billId(wrong) + "'"));
            VoucherMidDS paid = siVoucher("2024-06-06");
            VoucherTests.deposit(paid, "VSB1", 500, 0);
            intoRd(paid, 500);
            errors = new ErrorData();
            Assert.True(voucherChecked(paid, errors), errorText(errors));
            Assert.True(run.insert(paid, errors, carried));
            string paidId = VoucherTests.billId(paid);
            Assert.Equal(sb - 500, balance("VSB1", "VHSB", "2024-06-30"));
            // ARD1 was opened here and gets only this 500, so its balance is exactly 500.
            Assert.Equal(500m, balance("ARD1", "ARD", "2024-06-30"));
            // Both the SB master and the RD master carry the execution's StinstTr id.
            Assert.Equal(2L, db.Scalar("SELECT count(*) FROM VoMast WHERE BillMastId = '" + paidId + "' AND StinstTrID = '" + paid.Tables["StinstTr"].Rows[0]["StinstTrId"] + "'"));
            Assert.Empty(pending("2024-06-30").Rows);
            // Once paid, the June reference is closed and only July's, due on the 5th, is left.
            Assert.Equal(new DateTime(2024, 7, 5), pending("2024-07-05").Rows[0]["Dt"]);
            Assert.Single(pending("2024-07-05").Rows);
            DataTable runs = run.getStInstTranList("Billmast.BillmastId IN ('" + forwardId + "', '" + paidId + "')").Tables[0];
            // Forwarded first, then executed, by the PLCodeMast names.
            Assert.Equal(new[] { "Forwarded", "Executed" }, new[] { runs.Rows[0]["StatusName"], runs.Rows[1]["StatusName"] });

            // The payment deleted: the money goes back and the day's instruction is due again.
            Assert.True(run.delete(readSiVoucher(paidId), new ErrorData()));
            Assert.Equal(sb, balance("VSB1", "VHSB", "2024-06-30"));
            // The due of 6 June comes back as pending as of 30 June.
            Assert.Equal(new DateTime(2024, 6, 6), pending("2024-06-30").Rows[0]["Dt"]);
            // Only the forward stays in the run list.
            Assert.Single(run.getStInstTranList("Billmast.BillmastId IN ('" + forwardId + "', '" + paidId + "')").Tables[0].Rows);
        }

        /// An action on a reminder (StiRemTrMast) on the date, with its execution rows.
        private static ReminderTRDS reminderAction(string date)
        {
            ReminderTRDS ds = new ReminderTRDS();
            new StInstruTranTables().addStandingInstructionTranTablesToOther(ds);
            DataRow row = ds.Tables["StiRemTrMast"].NewRow();
            row["StiRemTrMastID"] = BusinessHelper.NewPrimaryID("StiRemTrMast");
            row["LocID"] = TestDatabase.LocID;
            row["SecID"] = "S01";
            row["PhID"] = "PH01";
            row["MID"] = "M1";
            row["UN"] = "tester";
            row["EDt"] = DateTime.Now;
            row["TNo"] = BusinessHelper.getTranNumber();
            row["Dt"] = date;
            ds.Tables["StiRemTrMast"].Rows.Add(row);
            executionRows(ds);
            // FillLink runs once the action master and its execution rows are all in.
            Utility.FillLink(ds, "StiRemTrMast", "StiRemTrMastID", DateTime.Now);
            return ds;
        }

        [Fact]
        public void ReminderIsPutOffAWeekThenDoneAndTheActionDeleted()
        {
            instructions();
            // The locker rent, due on the 10th of each month from June, is shown to U02 three days
            // before; put off, it comes back a week later.
            string id = instruction("#RMD", "2024-06-10", 2, null, null, null);
            ReminderMast reminders = new ReminderMast();
            ReminderTran run = new ReminderTran();
            // Reminders for U02 shown up to the date, for this master only, fetched anew at each
            // call.
            Func<string, DataTable> pending = date => reminders.getPendingReminderList("StInstRefSum.ToUserId = 'U02' AND StInstRefSum.Dt <= '" + date + "'",
                "RemindMastALL.StInstMastId = '" + id + "'").Tables[0];

            // 8 June: put off. The reminder closes and comes back on 15 June; as the month's
            // first it sets July's, due on the 10th and shown from the 7th. A track row that
            // neither opens nor closes is not kept.
            ReminderTRDS putOff = reminderAction("2024-06-08");
            DataRow blank = putOff.Tables["StIRefTrack"].NewRow();
            blank["StIRefTrackID"] = BusinessHelper.NewPrimaryID("StIRefTrack");
            blank["LocID"] = TestDatabase.LocID;
            blank["PhID"] = "PH01";
            blank["EDt"] = DateTime.Now;
            putOff.Tables["StIRefTrack"].Rows.Add(blank);
            string blankId = blank["StIRefTrackID"].ToString();
            Assert.True(run.insert(putOff, new ErrorData(), chosen(pending("2024-06-08"), 1, "after the holidays")));
            string putOffId = putOff.Tables["StiRemTrMast"].Rows[0]["StiRemTrMastID"].ToString();
            // RT is the prefix of the #REMINDERTR series. The action number 1, action type 1 and
            // user U02 come from the put-off.
            Assert.Equal("RT|1|1|U02", db.Scalar("SELECT M.Pfix || '|' || M.RemTrNo || '|' || E.StiActiontype || '|' || E.ToUserId FROM StiRemTrMast M"
                + " JOIN StiRefExe E ON E.StiRemTrMastID = M.StiRemTrMastID WHERE M.StiRemTrMastID = '" + putOffId + "'"));
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM StIRefTrack WHERE StIRefTrackID = '" + blankId + "'"));
            // Put off on the 8th, nothing shows until the 15th, a week later.
            Assert.Empty(pending("2024-06-14").Rows);
            DataRow back = pending("2024-06-15").Rows[0];
            // The carried reminder is shown on 15 June but still names its due date of 10 June.
            Assert.Equal(new object[] { new DateTime(2024, 6, 15), new DateTime(2024, 6, 10) }, new[] { back["Dt"], back["DueDt"] });
            // July's reminder is due on 10 July and shown from the 7th, since ReminDays is 3. It
            // is the row with the other reference.
            Assert.Equal(new DateTime(2024, 7, 10), pending("2024-07-07").Select("StIRefMastID <> '" + back["StIRefMastID"] + "'")[0]["DueDt"]);

            // 15 June: done. It closes and makes no other; July's stays.
            ReminderTRDS done = reminderAction("2024-06-15");
            Assert.True(run.insert(done, new ErrorData(), chosen(pending("2024-06-15"), 0, "paid")));
            // Nothing shows on 6 July: June's reminder is closed and July's is not shown yet.
            Assert.Empty(pending("2024-07-06").Rows);
            Assert.Equal(new DateTime(2024, 7, 10), pending("2024-07-07").Rows[0]["DueDt"]);
            Assert.Single(pending("2024-07-07").Rows);

            // The action deleted: the reminder put off is due again.
            Assert.True(run.delete(done, new ErrorData()));
            // Two again: the June reminder that was put off, and July's.
            Assert.Equal(2, pending("2024-07-07").Rows.Count);
            // The deleted action stays in StiRemTrMast with R set to 2.
            Assert.Equal("2", db.Scalar("SELECT R FROM StiRemTrMast WHERE StiRemTrMastID = '" + done.Tables["StiRemTrMast"].Rows[0]["StiRemTrMastID"] + "'").ToString());
        }
    }
}
