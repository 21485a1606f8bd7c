/*
 * Runs the voucher workflows end to end against the shared test database. Each test builds data
 * sets in memory with the helpers here and those of VoucherTests, then passes them to a workflow
 * or business class to insert, update and delete. The outcome is checked by reading back through
 * the same classes and by direct SQL on the tables. The constructor adds the bank account WBANK
 * and the #BRST number series once per database. The tests do not remove what they post, so most
 * checks look at movements of their own accounts over chosen days, or at figures read before and
 * after.
 */
using System;
using System.Data;

using Common;
using BusinessRules;
using Mid.DS;
using Xunit;

using static Mid.Tests.VoucherTests;

namespace Mid.Tests
{
    /// The voucher workflows: bills and cheque collection, bank and branch
    /// reconciliation, revoking a voucher, asset rectification, the core import, budgets and
    /// money transfers, on the books that VoucherTests opens.
    [Collection("Database")]
    public class WorkflowTests
    {
        /// <summary>
        /// Bounds of the financial year, passed as year start and end to every workflow call in
        /// this class; every date the tests post falls between them.
        /// </summary>
        private const string YrStart = "2024-04-01", YrEnd = "2025-03-31";
        /// <summary>
        /// Fixture shared through the Database collection; the tests use it to add setup rows with
        /// raw SQL and to check the tables directly.
        /// </summary>
        private readonly TestDatabase db;

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test. The rows it
        /// adds stay in the shared database, and the WBANK check below makes them go in only once.
        /// </summary>
        public WorkflowTests(TestDatabase db)
        {
            this.db = db;
            // Runs VoucherTests' own setup first, since the accounts below and the helpers
            // imported from it post on the books that class opens.
            new VoucherTests(db);
            // The count comes back as an object and is compared as text, so the check does not
            // depend on which numeric type the provider returns.
            if (db.Scalar("SELECT count(*) FROM AcMast WHERE AcMastId = 'WBANK'").ToString() != "0")
                return;
            // A balance-sheet bank account without sub-accounts. The reconciliation, money
            // transfer, revoke and interest tests post through it, so their entries stay apart
            // from those on VBANK.
            db.Execute("INSERT INTO AcMast (AcMastId, LocID, Account, Name, Type, AcActId, AcSuperId, BalSheet, HasSubAc, IsClosed)"
                + " VALUES ('WBANK', 'L01', 'District bank', 'District bank', 2, '#ACACTBANK', '#ACMASBANK', 1, 0, 0)");
            // Number series for bank statements; the first statement saved on it gets bill number
            // 1, as the reconciliation test checks.
            db.Execute("INSERT INTO NoMast (NoMastId, NoEntryType, Pfix) VALUES ('#BRST', 0, 'BR/')");
        }

        /// <summary>
        /// Joins the ErrorMsg of every row of the first table, each followed by a bar: two messages
        /// a and b give "a|b|". With no rows it returns an empty string. It is passed as the
        /// message of Assert.True so a refused call shows why, and searched with Assert.Contains.
        /// </summary>
        private static string errorText(ErrorData errors)
        {
            string text = string.Empty;
            foreach (DataRow row in errors.Tables[0].Rows)
                text += row["ErrorMsg"] + "|";
            return text;
        }

        /// <summary>
        /// Loads a saved voucher by BillMastId into a new VoucherMidDS. The callback runs before
        /// fillByID, so the extra tables a workflow needs (bills, cheques, branch lines) are there
        /// when the voucher is read, and the tests then read those tables back filled.
        /// </summary>
        private static VoucherMidDS read(string billMastId, Action<VoucherMidDS> addTables = null)
        {
            VoucherMidDS ds = new MidDSCollection().getVoucherMidDS();
            if (addTables != null)
                addTables(ds);
            new VoucherMid().fillByID(ds, billMastId);
            return ds;
        }

        /// A new row of the table with the values given; the other columns that take no null get
        /// a blank, as the form leaves them.
        private static DataRow addRow(DataTable table, params object[] values)
        {
            DataRow row = table.NewRow();
            // Values come as name, value pairs: indexes 0, 2, 4… hold column names and the next
            // index holds the value. An odd count of arguments fails on the last name.
            for (int i = 0; i < values.Length; i += 2)
                row[(string)values[i]] = values[i + 1];
            // Then each column that takes no null and was not given gets a default, so the row can
            // be added.
            foreach (DataColumn column in table.Columns)
            {
                // A first column whose name ends in Id is taken as the key and gets a new primary
                // id of the table. Any other string gets a blank, a date the current time, and
                // anything else 0. For BkReconcileM this makes the BkReconcileMID that statement
                // reads from the returned row to link its lines.
                if (!column.AllowDBNull && row.IsNull(column))
                    row[column] = column.ColumnName.EndsWith("Id", StringComparison.OrdinalIgnoreCase) && column.Ordinal == 0 ? BusinessHelper.NewPrimaryID(table.TableName)
                        : column.DataType == typeof(string) ? "" : column.DataType == typeof(DateTime) ? (object)DateTime.Now : 0;
            }
            // The row is added only after the defaults, because Rows.Add rejects a null in a
            // column that takes none.
            table.Rows.Add(row);
            // Returned so callers can read the key made above.
            return row;
        }

        /// What the savings account moved from one day to the other (Cr - Dr).
        private static decimal moved(string acSubId, string fromDate, string toDate)
        {
            SubAccount subAccount = new SubAccount();
            // Closing balance on toDate less opening balance on fromDate for the sub-account under
            // VHSB, so one day is given by passing the same date twice. A bill crediting VSB1 980
            // on a day gives 980 for that day, and a withdrawal comes out negative, as the -700 of
            // the money transfer test shows.
            return subAccount.getAcSubClbal(acSubId, "VHSB", toDate, "#ALL", "#ALL") - subAccount.getAcSubOpbal(acSubId, "VHSB", fromDate, "#ALL", "#ALL");
        }

        /// A bill of 1 000 collected for member VP1: the bank gets the proceeds, 980 go to VSB1
        /// and 20 of commission to VINC.
        private static VoucherMidDS collectedBill(string date, string drawnOn)
        {
            VoucherMidDS ds = newVoucher("#7", "VADJ", date);
            // The bills collection tables are added before BcExtra, BcTrack and
            // BcUtilisationCharge are filled below, since those tables exist only after this call.
            new BcTranTables().addBcCloseTranTables(ds);
            // The debit of 1 000 equals the credits 980 + 20, so the voucher balances.
            line(ds, "VBANK", 1000, 0);
            deposit(ds, "VSB1", 0, 980);
            line(ds, "VINC", 0, 20);
            // The bill's terms: its debit and credit accounts and TotalProceeds match the voucher
            // lines above, and TotalUtilisation is the 20 of commission. DrawnOn is what the test
            // reads back to tell the two bills apart.
            addRow(ds.Tables["BcExtra"], "BillMastId", billId(ds), "BillDate", date, "ProceedsAmount", 1000, "IsFormReceived", 1, "DrawnOn", drawnOn,
                "AcMastIdCr", "VHSB", "AcSubIdCr", "VSB1", "AcMastIdDr", "VBANK", "InstrumentTypeCr", "#TRANSFER", "InstrumentTypeDr", "#CHEQUE",
                "TotalProceeds", 1000, "TotalUtilisation", 20, "LocID", TestDatabase.LocID, "PhID", "PH01");
            // A tracking row realising the bill on the same date. BCBaseId is built from the
            // drawee bank, so the two bills of the test get different ones.
            addRow(ds.Tables["BcTrack"], "BillMastId", billId(ds), "Dt", date, "RealisationDT", date, "BCBaseId", "BC-" + drawnOn, "BcMastFactId", "BC-" + drawnOn,
                "ActionType", 2, "BCIN", 1, "BCOUT", 0, "Remark", "realised", "LocID", TestDatabase.LocID, "PhID", "PH01");
            // The commission charge; its Amount is the 20 credited to VINC, and the test changes
            // both together.
            addRow(ds.Tables["BcUtilisationCharge"], "BcUtilisationChargeId", BusinessHelper.NewPrimaryID("BcUtilisationCharge"), "BillMastId", billId(ds),
                "BcChargeMastID", "COMMISSION", "Amount", 20, "AcMastID", "VINC", "LocID", TestDatabase.LocID, "PhID", "PH01");
            // Runs once every row is in place, as each builder here does before its voucher is
            // posted.
            Utility.FillLink(ds, "BillMast", "BillMastId", DateTime.Now);
            return ds;
        }

        [Fact]
        public void BillsCollectionVouchersPostChangeAndGo()
        {
            // Two bills are posted so the later checks show that changing and deleting one leaves
            // the other alone: both together credit VSB1 980 + 980 = 1 960.
            BcWf wf = new BcWf();
            ErrorData errors = new ErrorData();
            VoucherMidDS first = collectedBill("2024-06-12", "Canara Bank");
            VoucherMidDS second = collectedBill("2024-06-13", "State Bank");
            // Each workflow call takes the location, the year bounds, the voucher's date and the
            // year start; the 1 is the same in every call of this class.
            Assert.True(wf.insert(first, errors, TestDatabase.LocID, YrStart, YrEnd, "2024-06-12", 1, YrStart), errorText(errors));
            Assert.True(wf.insert(second, errors, TestDatabase.LocID, YrStart, YrEnd, "2024-06-13", 1, YrStart), errorText(errors));
            string id = billId(first);

            // Reloaded with the bills tables, since the update below changes BcUtilisationCharge
            // through this data set.
            VoucherMidDS back = read(id, ds => new BcTranTables().addBcCloseTranTables(ds));
            Assert.Equal("Canara Bank", back.Tables["BcExtra"].Rows[0]["DrawnOn"]);
            Assert.Equal(20m, back.Tables["BcUtilisationCharge"].Rows[0]["Amount"]);
            // TotDr of the bill is the 1 000 of the bank line.
            Assert.Equal(1000m, back.Tables["BillMast"].Rows[0]["TotDr"]);
            Assert.Equal(1960m, Convert.ToDecimal(db.Scalar("SELECT sum(Cr) FROM Voucher WHERE AcSubId = 'VSB1' AND BillMastId IN ('" + id + "', '" + billId(second) + "')")));

            // The commission of the first bill becomes 30, taken from the deposit.
            back.Tables["Voucher"].Select("AcMastId = 'VINC'")[0]["Cr"] = 30m;
            // The VSB1 line and its VoDepoDet row both go to 970, so 970 + 30 still matches the 1
            // 000 debit.
            back.Tables["Voucher"].Select("AcSubId = 'VSB1'")[0]["Cr"] = 970m;
            back.Tables["VoDepoDet"].Rows[0]["Cr"] = 970m;
            // The charge row moves with the VINC line, so the bill and its voucher keep the same
            // commission.
            back.Tables["BcUtilisationCharge"].Rows[0]["Amount"] = 30m;
            Assert.True(wf.update(back, errors, TestDatabase.LocID, YrStart, YrEnd, "2024-06-12", 1, YrStart), errorText(errors));
            // Read straight from the tables to show the change was written, not only held in the
            // data set.
            Assert.Equal(30m, Convert.ToDecimal(db.Scalar("SELECT Cr FROM Voucher WHERE AcMastId = 'VINC' AND BillMastId = '" + id + "'")));
            Assert.Equal(30m, Convert.ToDecimal(db.Scalar("SELECT Amount FROM BcUtilisationCharge WHERE BillMastId = '" + id + "'")));

            // Deleted from a fresh read rather than from back, so the data set holds what update
            // wrote.
            Assert.True(wf.delete(read(id, ds => new BcTranTables().addBcCloseTranTables(ds)), errors, TestDatabase.LocID, YrStart, YrEnd, "2024-06-12", 1, YrStart), errorText(errors));
            // The BcExtra row is kept with R set to 2, and no Voucher row of the bill is left with
            // R = 0.
            Assert.Equal("2", db.Scalar("SELECT R FROM BcExtra WHERE BillMastId = '" + id + "'").ToString());
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM Voucher WHERE R = 0 AND BillMastId = '" + id + "'"));
        }

        /// A cheque of 500 on another bank, paid in by member VP2 and realised through the
        /// clearing into VSB2.
        private static VoucherMidDS collectedCheque(string date, string chequeNo)
        {
            VoucherMidDS ds = newVoucher("#7", "VADJ", date);
            // Cheque collection tables are added before CCTrack and CCClBillAdd are filled.
            new CCTranTables().addCcTranTables(ds);
            line(ds, "VBANK", 500, 0);
            deposit(ds, "VSB2", 0, 500);
            DataTable track = ds.Tables["CCTrack"];
            // The cheque line: ccOut 1, realised into VSB2 on the date, with the cheque number in
            // both CCBaseId and DDPOCQNo.
            addRow(track, "BillMastID", billId(ds), "CCBaseId", chequeNo, "CCIN", 0, "ccOut", 1, "Amount", 500, "NetAmount", 500,
                "DDPOCQNo", chequeNo, "DrawnOn", "Federal Bank", "RealisationDt", date, "CrAcMastID", "VHSB", "CrAcSubId", "VSB2", "DrAcMastId", "VBANK",
                "ActionType", 2, "LOCID", TestDatabase.LocID, "PHID", "PH01");
            // A line the form left without a cheque is dropped.
            addRow(track, "BillMastID", billId(ds), "Amount", 99, "LOCID", TestDatabase.LocID, "PHID", "PH01");
            // Two clearing bill rows, one with clTrType 1 and a remark and one left bare; only one
            // of them is read back after the insert.
            addRow(ds.Tables["CCClBillAdd"], "BillMastId", billId(ds), "clTrType", 1, "Remark", "clearing of " + date, "LocID", TestDatabase.LocID, "PhID", "PH01");
            addRow(ds.Tables["CCClBillAdd"], "BillMastId", billId(ds), "clTrType", 0, "LocID", TestDatabase.LocID, "PhID", "PH01");
            Utility.FillLink(ds, "BillMast", "BillMastId", DateTime.Now);
            return ds;
        }

        [Fact]
        public void ChequeCollectionVouchersPostChangeAndGo()
        {
            // Two cheques on following days, so the movement of the second day shows that changing
            // and deleting the first leaves the second's 500.
            CcWF wf = new CcWF();
            ErrorData errors = new ErrorData();
            VoucherMidDS first = collectedCheque("2024-06-14", "CQ-101");
            VoucherMidDS second = collectedCheque("2024-06-15", "CQ-102");
            Assert.True(wf.insert(first, errors, TestDatabase.LocID, YrStart, YrEnd, "2024-06-14", 1, YrStart), errorText(errors));
            Assert.True(wf.insert(second, errors, TestDatabase.LocID, YrStart, YrEnd, "2024-06-15", 1, YrStart), errorText(errors));
            string id = billId(first);

            // The cheque and its clearing bill take the voucher's date, section and total.
            VoucherMidDS back = read(id, ds => new CCTranTables().addCcTranTables(ds));
            DataRow track = back.Tables["CCTrack"].Rows[0];
            // One CCTrack row comes back: the line without a cheque was not saved.
            Assert.Equal(1, back.Tables["CCTrack"].Rows.Count);
            Assert.Equal("CQ-101", track["CCBaseId"]);
            Assert.Equal(new DateTime(2024, 6, 14), track["dt"]);
            Assert.Equal("S01", track["SEcID"]);
            Assert.Equal(1, back.Tables["CCClBillAdd"].Rows.Count);
            // Compared with an int, so Assert.Equal's object comparison passes only if Totamt
            // comes back as that type.
            Assert.Equal(500, back.Tables["CCClBillAdd"].Rows[0]["Totamt"]);
            // The realised cheque credits VSB2 500 on its day.
            Assert.Equal(500m, moved("VSB2", "2024-06-14", "2024-06-14"));

            // Bank line, deposit line and its VoDepoDet row all go to 450, keeping the voucher
            // balanced.
            back.Tables["Voucher"].Select("AcMastId = 'VBANK'")[0]["Dr"] = 450m;
            back.Tables["Voucher"].Select("AcSubId = 'VSB2'")[0]["Cr"] = 450m;
            back.Tables["VoDepoDet"].Rows[0]["Cr"] = 450m;
            Assert.True(wf.update(back, errors, TestDatabase.LocID, YrStart, YrEnd, "2024-06-14", 1, YrStart), errorText(errors));
            Assert.Equal(450m, moved("VSB2", "2024-06-14", "2024-06-14"));

            Assert.True(wf.delete(read(id, ds => new CCTranTables().addCcTranTables(ds)), errors, TestDatabase.LocID, YrStart, YrEnd, "2024-06-14", 1, YrStart), errorText(errors));
            // After the delete the first day shows no movement at all.
            Assert.Equal(0m, moved("VSB2", "2024-06-14", "2024-06-14"));
            // The CCTrack row is kept, with R = 2.
            Assert.Equal("2", db.Scalar("SELECT R FROM CCTrack WHERE BillMastID = '" + id + "'").ToString());
            // The second cheque still moves its 500 on its own day.
            Assert.Equal(500m, moved("VSB2", "2024-06-15", "2024-06-15"));
        }

        [Fact]
        public void StandingInstructionVouchersPostChangeGoAndWaitForAuthorisation()
        {
            // 500 a month from SB-9, which holds 1 500, into RD-1 from 5 August.
            new AutoTranTests(db).instructions();
            // WSB9 is a savings sub-account under VHSB opened at the year start, with a DepoMast
            // row giving it a deposit record at rate 4.
            db.Execute("INSERT INTO AcMast (AcMastId, LocID, Account, Name, Type, AcParentId, AcActId, AcSuperId, PartyMastId, AcOpenDt, IsClosed)"
                + " VALUES ('WSB9', 'L01', 'SB-9', 'Member SB-9', 3, 'VHSB', '#SB', '" + Constants.ACMASDEPOSITLIABILITIES + "', 'WP9', '2024-04-01', 0)");
            db.Execute("INSERT INTO DepoMast (DepoMastId, LocID, AcMastId, AcParentId, IntRate) VALUES ('WDM9', 'L01', 'WSB9', 'VHSB', 4)");
            // Funds WSB9 with 1 500 from VBANK first, so the refusal and the balances below work
            // from a known figure.
            VoucherMidDS funding = newVoucher("#7", "VADJ", "2024-08-01");
            line(funding, "VBANK", 1500, 0);
            deposit(funding, "WSB9", 0, 1500);
            Assert.True(post(funding, new ErrorData()));
            // The instruction's id, used below to limit the pending list to this instruction.
            string id = AutoTranTests.instruction("#STI", "2024-08-05", 1, "WSB9", "ARD", "ARD1");
            // Pending instalments of this instruction, among those not stopped, as at the date
            // given.
            Func<string, DataTable> pending = date => new StInstMast().getPendingSInstruList("StInstRefSum.StInstMastId = '" + id + "'", "StInstAll.IsStop = 0", date, YrStart).Tables[0];
            // Closing balance of ARD1 under ARD at month end, read before and after the payments
            // to see what reached it.
            Func<decimal> rd = () => new SubAccount().getAcSubClbal("ARD1", "ARD", "2024-08-31", "#ALL", "#ALL");
            // Builds a new voucher on each call, withdrawing the amount from WSB9 and paying it
            // into the RD, so each attempt has its own bill.
            Func<decimal, VoucherMidDS> paying = amount =>
            {
                VoucherMidDS ds = AutoTranTests.siVoucher("2024-08-05");
                deposit(ds, "WSB9", amount, 0);
                AutoTranTests.intoRd(ds, amount);
                Utility.FillLink(ds, "BillMast", "BillMastId", DateTime.Now);
                return ds;
            };
            decimal rdBefore = rd();
            VoucherSinstruMidWF wf = new VoucherSinstruMidWF();
            // The due instalment chosen from the list; every workflow call below is given this
            // row.
            DataRow due = AutoTranTests.chosen(pending("2024-08-05"), 0, "paid");

            // Four instalments at once take more than SB-9 holds: refused, nothing of it written.
            VoucherMidDS tooMuch = paying(2000);
            ErrorData errors = new ErrorData();
            // A withdrawal of 2 000 against the 1 500 in WSB9 is refused, and the message names
            // both figures.
            Assert.False(wf.insert(tooMuch, errors, due, TestDatabase.LocID, YrStart, YrEnd, "2024-08-05", 1, YrStart));
            Assert.Contains("withdrawal 2000 exceeds the balance 1500", errorText(errors));
            // A full join counts the bill in either BillMast or StiRefExe, so 0 shows that neither
            // table kept a row of the refused voucher.
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM BillMast B FULL JOIN StiRefExe E ON E.BillMastId = B.BillMastId WHERE '" + billId(tooMuch) + "' IN (B.BillMastId, E.BillMastId)"));

            // One instalment: August's reference closes, September's opens, the money moves.
            VoucherMidDS paid = paying(500);
            errors = new ErrorData();
            Assert.True(wf.insert(paid, errors, due, TestDatabase.LocID, YrStart, YrEnd, "2024-08-05", 1, YrStart), errorText(errors));
            string paidId = billId(paid);
            // The 1 500 paid in less the 500 paid out gives 1 000 moved over the month.
            Assert.Equal(1000m, moved("WSB9", "2024-08-01", "2024-08-31"));
            Assert.Equal(rdBefore + 500, rd());
            // Nothing is pending at month end once the instalment is paid.
            Assert.Empty(pending("2024-08-31").Rows);
            // The next instalment falls due one month after the first.
            Assert.Equal(new DateTime(2024, 9, 5), pending("2024-09-05").Rows[0]["Dt"]);

            // Changed to two instalments, reloaded without the references it made, which the
            // workflow makes again.
            VoucherMidDS changed = AutoTranTests.readSiVoucher(paidId);
            // Select() returns an array, so the deletes do not change the collection being looped
            // over.
            foreach (string table in new[] { "StIRefTrack", "StIRefMast" })
                foreach (DataRow row in changed.Tables[table].Select())
                    row.Delete();
            // Whichever side of each line is positive becomes 1 000. The cast needs Dr to hold a
            // value on every row.
            foreach (string table in new[] { "Voucher", "VoDepoDet" })
                foreach (DataRow row in changed.Tables[table].Rows)
                    row[(decimal)row["Dr"] > 0 ? "Dr" : "Cr"] = 1000m;
            // The VoMast amount follows the lines.
            foreach (DataRow row in changed.Tables["VoMast"].Rows)
                row["Amount"] = 1000m;
            Assert.True(wf.update(changed, errors, due, TestDatabase.LocID, YrStart, YrEnd, "2024-08-05", 1, YrStart), errorText(errors));
            // 1 500 less the 1 000 now paid leaves 500 moved over the month.
            Assert.Equal(500m, moved("WSB9", "2024-08-01", "2024-08-31"));
            Assert.Equal(rdBefore + 1000, rd());
            // Among live rows, the references made again sum to one in and one out.
            Assert.Equal("1|1", db.Scalar("SELECT sum(StiIn) || '|' || sum(StiOut) FROM StIRefTrack WHERE R = 0 AND BillMastId = '" + paidId + "'"));
            Assert.Single(pending("2024-09-05").Rows);

            // Deleted: the money goes back and August's instruction is due again.
            Assert.True(wf.delete(AutoTranTests.readSiVoucher(paidId), errors, YrStart, YrEnd, 1), errorText(errors));
            // BillMast and StiRefExe rows of the deleted voucher are both kept with R = 2.
            Assert.Equal("2|2", db.Scalar("SELECT B.R || '|' || E.R FROM BillMast B JOIN StiRefExe E ON E.BillMastId = B.BillMastId WHERE B.BillMastId = '" + paidId + "'"));
            Assert.Equal(1500m, moved("WSB9", "2024-08-01", "2024-08-31"));
            Assert.Equal(rdBefore, rd());
            // The instalment is due again on its first date, and it is the only one pending.
            Assert.Equal(new DateTime(2024, 8, 5), pending("2024-09-05").Rows[0]["Dt"]);
            Assert.Single(pending("2024-09-05").Rows);

            // Entered for authorisation (T = -1): numbered, it moves no money and the instruction waits.
            VoucherMidDS entered = paying(500);
            // insertEntryMode saves the voucher for authorisation instead of posting it.
            Assert.True(wf.insertEntryMode(entered, errors, due, TestDatabase.LocID, YrStart, YrEnd, "2024-08-05", 1, YrStart), errorText(errors));
            // The BillNo check shows the voucher was numbered. The joins tie the bill, its
            // execution row and its tracking rows, and all three report T = -1.
            Assert.Equal("-1|-1|-1", db.Scalar("SELECT B.T || '|' || E.T || '|' || min(K.T) FROM BillMast B JOIN StiRefExe E ON E.BillMastId = B.BillMastId"
                + " JOIN StIRefTrack K ON K.BillMastId = B.BillMastId WHERE B.BillNo IS NOT NULL AND B.BillMastId = '" + billId(entered) + "' GROUP BY B.T, E.T"));
            // WSB9 still shows the full 1 500: the entered voucher moved nothing.
            Assert.Equal(1500m, moved("WSB9", "2024-08-01", "2024-08-31"));
            // The instalment stays pending at month end with its first due date.
            Assert.Equal(new DateTime(2024, 8, 5), pending("2024-08-31").Rows[0]["Dt"]);
        }

        /// A transfer voucher of two ledger lines.
        private static string transfer(string date, string drAcMastId, string crAcMastId, decimal amount)
        {
            // Posts at once through VoucherTests' post and returns the bill id, so a test can
            // revoke or look up the voucher.
            VoucherMidDS ds = newVoucher("#7", "VADJ", date);
            line(ds, drAcMastId, amount, 0);
            line(ds, crAcMastId, 0, amount);
            ErrorData errors = new ErrorData();
            Assert.True(post(ds, errors), errorText(errors));
            return billId(ds);
        }

        /// A bank statement of the date: the pending entries of the bank account cleared on the
        /// dates given by their amount.
        private static BkReconcileDS statement(string date, DataTable pending, params object[] clearedOn)
        {
            // The statement master on WBANK, numbered on #BRST; addRow gives it the BkReconcileMID
            // the lines link to.
            BkReconcileDS ds = new BkReconcileDS();
            DataRow master = addRow(ds.Tables["BkReconcileM"], "Dt", date, "AcMastId", "WBANK", "NoMastId", "#BRST", "SecID", "S01",
                "LocID", TestDatabase.LocID, "PhID", "PH01", "UN", "tester");
            foreach (DataRow entry in pending.Rows)
            {
                // Finds the entry's amount among clearedOn, given as amount, date pairs; one of Dr
                // or Cr is zero, so their sum is the amount. With (800m, d1, 300m, d2), a credit
                // of 300 matches at index 2 and takes the date at index 3. IndexOf compares boxed
                // values, so amounts must be passed as decimals to match.
                int i = Array.IndexOf(clearedOn, (decimal)entry["Dr"] + (decimal)entry["Cr"]);
                // A line whose amount is not listed gets no date and IsReconcil 0. A listed one
                // gets its date and IsReconcil 1.
                addRow(ds.Tables["BkReconcileDet"], "BkReconcileMID", master["BkReconcileMID"], "BillMastID", entry["BillMastId"], "VoucherID", entry["voucherId"],
                    "Dt", entry["Dt"], "Dr", entry["Dr"], "CR", entry["Cr"], "ReconcilDt", i < 0 ? DBNull.Value : clearedOn[i + 1], "IsReconcil", i < 0 ? 0 : 1,
                    "LocID", TestDatabase.LocID, "PhID", "PH01");
            }
            return ds;
        }

        [Fact]
        public void BankEntriesReconcileAgainstTwoStatements()
        {
            // WBANK is debited 800, credited 300 and debited 200; only the first two fall before
            // the first statement.
            transfer("2024-06-03", "WBANK", "VINC", 800);
            transfer("2024-06-05", "VEXP", "WBANK", 300);
            transfer("2024-06-20", "WBANK", "VINC", 200);
            BkReconcile bkReconcile = new BkReconcile();
            ErrorData errors = new ErrorData();

            // The statement of 10 June shows the first two; a statement with nothing cleared is refused.
            DataTable pending = bkReconcile.getPendingBankReconsilationList("WBANK", "2024-06-10").Tables[0];
            Assert.Equal(2, pending.Rows.Count);
            // With no pairs given, every line has IsReconcil 0, and the statement is refused.
            Assert.False(bkReconcile.insert(statement("2024-06-10", pending), errors));
            Assert.Contains("No Recondilation Data Found in Grid", errorText(errors));
            BkReconcileDS june10 = statement("2024-06-10", pending, 800m, "2024-06-04", 300m, "2024-06-08");
            Assert.True(bkReconcile.insert(june10, new ErrorData()));
            string firstId = june10.Tables["BkReconcileM"].Rows[0]["BkReconcileMID"].ToString();
            // The first statement on the #BRST series.
            Assert.Equal("1", june10.Tables["BkReconcileM"].Rows[0]["BillNo"].ToString());

            // By 30 June only the entry of the 20th is pending; it cleared on the 25th, not the 24th.
            pending = bkReconcile.getPendingBankReconsilationList("WBANK", "2024-06-30").Tables[0];
            Assert.Equal(1, pending.Rows.Count);
            Assert.Equal(200m, pending.Rows[0]["Dr"]);
            // Saved with the wrong day, then corrected through fillByID and update.
            BkReconcileDS june30 = statement("2024-06-30", pending, 200m, "2024-06-24");
            Assert.True(bkReconcile.insert(june30, new ErrorData()));
            string secondId = june30.Tables["BkReconcileM"].Rows[0]["BkReconcileMID"].ToString();
            BkReconcileDS saved = new BkReconcileDS();
            bkReconcile.fillByID(saved, secondId);
            saved.Tables["BkReconcileDet"].Rows[0]["ReconcilDt"] = new DateTime(2024, 6, 25);
            Assert.True(bkReconcile.update(saved, new ErrorData()));
            // With the last entry reconciled, nothing is pending on WBANK.
            Assert.Equal(0, bkReconcile.getPendingBankReconsilationList("WBANK", "2024-06-30").Tables[0].Rows.Count);

            DataTable reconciled = bkReconcile.getBankReconsilationedList("BkReconcileM.AcMastId = 'WBANK'").Tables[0];
            // Three reconciled lines over both statements, the third carrying the corrected day.
            Assert.Equal(3, reconciled.Rows.Count);
            Assert.Equal(new DateTime(2024, 6, 25), reconciled.Rows[2]["ReconcilDt"]);
            // Two statements of WBANK. The overload with a date range over the first days of the
            // month also returns two rows.
            Assert.Equal(2, bkReconcile.getBkRecondilationList("BkReconcileM.AcMastId = 'WBANK'").Tables[0].Rows.Count);
            Assert.Equal(2, bkReconcile.getBkRecondilationList("WBANK", "2024-06-01", "2024-06-10", TestDatabase.LocID).Tables[0].Rows.Count);
            // The two saved lines of the first statement.
            Assert.Equal(2, bkReconcile.getBkReconcileSavedList(firstId).Tables[0].Rows.Count);

            // The first statement withdrawn, its two entries are pending again.
            BkReconcileDS first = new BkReconcileDS();
            bkReconcile.fillByID(first, firstId);
            Assert.True(bkReconcile.delete(first, new ErrorData()));
            // Deleting the first statement makes its two entries pending again.
            Assert.Equal(2, bkReconcile.getPendingBankReconsilationList("WBANK", "2024-06-30").Tables[0].Rows.Count);
        }

        [Fact]
        public void RevokedVoucherLeavesTheBalances()
        {
            Account account = new Account();
            // The balance before the vouchers. The figures below show it falling when WBANK is
            // debited, so it is read as credit less debit.
            decimal before = account.getClbal("WBANK", "2024-07-31", "#ALL", "#ALL");
            string kept = transfer("2024-07-02", "WBANK", "VINC", 150);
            string revoked = transfer("2024-07-03", "WBANK", "VINC", 400);
            // Two debits of 150 + 400 = 550.
            Assert.Equal(before - 550, account.getClbal("WBANK", "2024-07-31", "#ALL", "#ALL"));

            // Only the second voucher is revoked.
            Assert.True(new RevokePostVoucher().revokePostedVoucher(revoked));
            // Only the kept 150 still counts in the balance.
            Assert.Equal(before - 150, account.getClbal("WBANK", "2024-07-31", "#ALL", "#ALL"));
            // The revoked bill's T becomes -2, as do both of its Voucher lines.
            Assert.Equal("-2", new VoucherMid().getRandTState(revoked).Tables[0].Rows[0]["T"].ToString());
            Assert.Equal(2L, db.Scalar("SELECT count(*) FROM Voucher WHERE T = -2 AND BillMastId = '" + revoked + "'"));
            // The kept voucher's two lines stay at T = 0.
            Assert.Equal(2L, db.Scalar("SELECT count(*) FROM Voucher WHERE T = 0 AND BillMastId = '" + kept + "'"));
        }

        /// An asset rectification entry of the date: the item's book value and depreciation set
        /// right by the amounts given.
        private static AssetRectificationDS rectifying(string date, int vcNo, string assetItemId, decimal bookValue, decimal depreciation)
        {
            AssetRectificationDS ds = new AssetRectificationDS();
            // One bill of type #AR with the given VcNo, also used as its BillNo. Its BillMastId is
            // read from the row addRow returns and links the detail lines.
            DataRow bill = addRow(ds.Tables["BillMast"], "VcTypeId", "#AR", "VcTypeSubId", "#AR", "Dt", date, "VcNo", vcNo, "BillNo", vcNo.ToString(),
                "TNo", BusinessHelper.getTranNumber(), "LocID", TestDatabase.LocID, "SecID", "S01", "PhID", "PH01");
            addRow(ds.Tables["VoAssetDet"], "BillmastID", bill["BillMastId"], "AssetItemID", assetItemId, "BookValue", bookValue, "DepAmount", depreciation,
                "Amount", bookValue, "DepUpToDt", date, "LocID", TestDatabase.LocID, "PhID", "PH01");
            // A line left without an item is dropped.
            addRow(ds.Tables["VoAssetDet"], "BillmastID", bill["BillMastId"], "BookValue", 5m, "LocID", TestDatabase.LocID, "PhID", "PH01");
            return ds;
        }

        [Fact]
        public void AssetRectificationEntries()
        {
            AssetRectification rectification = new AssetRectification();
            // Two entries for WAST1: book value -1 200 with depreciation -100, then -300 with -25.
            AssetRectificationDS first = rectifying("2024-08-01", 1, "WAST1", -1200, -100);
            Assert.True(rectification.insert(first, new ErrorData()));
            Assert.True(rectification.insert(rectifying("2024-08-02", 2, "WAST1", -300, -25), new ErrorData()));
            string id = first.Tables["BillMast"].Rows[0]["BillMastId"].ToString();

            AssetRectificationDS back = new AssetRectificationDS();
            rectification.fillByID(back, id);
            // The line without an item was not saved. AssetAtId, never given, comes back as #NA.
            Assert.Equal(1, back.Tables["VoAssetDet"].Rows.Count);
            Assert.Equal("#NA", back.Tables["VoAssetDet"].Rows[0]["AssetAtId"]);
            DataRow summary = rectification.getAssetSummaryByAssetItemID("WAST1").Tables[0].Rows[0];
            // The summary shows the two book values as 1 200 + 300 = 1 500 and depreciation as 100
            // + 25 = 125, without the minus of the entries.
            Assert.Equal(1500m, summary["BookValue"]);
            Assert.Equal(125m, summary["DepAmount"]);

            // -1 000 in place of -1 200 makes 1 000 + 300 = 1 300.
            back.Tables["VoAssetDet"].Rows[0]["BookValue"] = -1000m;
            Assert.True(rectification.update(back, new ErrorData()));
            Assert.Equal(1300m, rectification.getAssetSummaryByAssetItemID("WAST1").Tables[0].Rows[0]["BookValue"]);
            // Both entries fall in the date filter.
            Assert.Equal(2, rectification.getAssetRectificationList("Dt >= '2024-08-01'").Tables[0].Rows.Count);

            // Refilled before the delete, so back holds what update wrote.
            rectification.fillByID(back, id);
            Assert.True(rectification.delete(back, new ErrorData()));
            // Only the second entry's 300 remains, and one entry is left in the list.
            Assert.Equal(300m, rectification.getAssetSummaryByAssetItemID("WAST1").Tables[0].Rows[0]["BookValue"]);
            Assert.Equal(1, rectification.getAssetRectificationList("Dt >= '2024-08-01'").Tables[0].Rows.Count);
        }

        [Fact]
        public void CoreImportRenumbersTheAccountsOfAPrefixedSeries()
        {
            // W02 is marked as a core section; the test location is not.
            db.Execute("INSERT INTO LocSec (LocSecId, Name, IsCore) VALUES ('W02', 'Core branch', 1)");
            db.Execute("INSERT INTO NoMast (NoMastId, NoEntryType, Pfix) VALUES ('WNSB', 0, 'CB-')");
            // Two accounts on series WNSB with prefix CB-, still numbered with the SB/ prefix as
            // SB/5 and SB/6.
            db.Execute("INSERT INTO AcMast (AcMastId, LocID, Account, Name, Type, AcParentId, NomastId, Pfix, Vcno, IsClosed) VALUES"
                + " ('WSB5', 'L01', 'SB/5', 'Member SB/5', 3, 'VHSB', 'WNSB', 'SB/', 5, 0), ('WSB6', 'L01', 'SB/6', 'Member SB/6', 3, 'VHSB', 'WNSB', 'SB/', 6, 0)");
            CoreImport coreImport = new CoreImport();
            Assert.Equal(1, coreImport.getIsCoreByLocSecID("W02"));
            Assert.Equal(0, coreImport.getIsCoreByLocSecID(TestDatabase.LocID));
            // ECCNO is among the fields of ACMAST; it is where the old number ends up.
            Assert.Contains(coreImport.getFieldList("ACMAST").Tables[0].Select(), row => row["Name"].ToString() == "ECCNO");

            // Accounts that still carry a prefix; both test accounts qualify before the
            // renumbering.
            DataSet accounts = coreImport.getPfixSfixAccounts("Acmast.AcMastId IN ('WSB5', 'WSB6')");
            Assert.Equal(2, accounts.Tables[0].Rows.Count);
            Assert.Equal("Savings deposits", accounts.Tables[0].Rows[0]["AcGroup"]);
            // Renumbered on WNSB in turn, as CB-1 and CB-2. The old number moves to EccNo, and
            // nothing follows the last bar where Pfix was.
            Assert.True(coreImport.updateNewAcNo(accounts));
            Assert.Equal("CB-1|SB/5|", db.Scalar("SELECT Account || '|' || EccNo || '|' || Pfix FROM AcMast WHERE AcMastId = 'WSB5'"));
            Assert.Equal("CB-2", db.Scalar("SELECT Account FROM AcMast WHERE AcMastId = 'WSB6'"));
            // Once renumbered, the accounts no longer qualify.
            Assert.Equal(0, coreImport.getPfixSfixAccounts("Acmast.AcMastId IN ('WSB5', 'WSB6')").Tables[0].Rows.Count);

            // post runs the SQL it is given as it stands.
            Assert.True(coreImport.post("UPDATE AcMast SET EccNo = 'CORE-77' WHERE AcMastId = 'WSB6'"));
            Assert.Equal("CORE-77", db.Scalar("SELECT EccNo FROM AcMast WHERE AcMastId = 'WSB6'"));
        }

        /// The budget of a line of the monthly progress report for the year, kept by the head
        /// office, with the amounts of its months.
        private static BudgetMastDS budget(string repDetId, decimal total, params object[] months)
        {
            BudgetMastDS ds = new BudgetMastDS();
            // LocID and PhID are both PH01, the head office that keeps budgets. TNo is a new
            // transaction number for each budget.
            DataRow master = addRow(ds.Tables["BudgetMast"], "RepDetId", repDetId, "TotAmount", total, "YearStartDt", YrStart, "YearEndDt", YrEnd,
                "LocID", "PH01", "PhID", "PH01", "TNo", BusinessHelper.getTranNumber());
            // Months come as date, amount pairs, one BudgetDet row each; ("2024-04-30", 10000m)
            // gives one line of 10 000.
            for (int i = 0; i < months.Length; i += 2)
                addRow(ds.Tables["BudgetDet"], "BudgetMastId", master["BudgetMastID"], "Dt", months[i], "Amount", months[i + 1], "LocID", "PH01", "PhID", "PH01");
            return ds;
        }

        [Fact]
        public void BudgetsOfTheReportLines()
        {
            // Two report lines of #REPMT16.
            db.Execute("INSERT INTO RepDet (RepDetID, RepMastID, Description) VALUES ('WRD1', '#REPMT16', 'Deposits'), ('WRD2', '#REPMT16', 'Loans')");
            BudgetMast budgetMast = new BudgetMast();
            // WRD1 gets two months and WRD2 one, which makes three detail lines in the report.
            BudgetMastDS deposits = budget("WRD1", 120000, "2024-04-30", 10000m, "2024-05-31", 12000m);
            Assert.True(budgetMast.insert(deposits, new ErrorData()));
            Assert.True(budgetMast.insert(budget("WRD2", 60000, "2024-04-30", 5000m), new ErrorData()));
            string id = deposits.Tables["BudgetMast"].Rows[0]["BudgetMastID"].ToString();
            // The current budget of WRD1 for the year is the one just saved.
            Assert.Equal(id, budgetMast.getCurBudgetMastID("WRD1", YrStart, YrEnd));
            Assert.Equal(120000m, budgetMast.getentityproperty(id).Tables[0].Rows[0]["TotAmount"]);

            // A second budget of the same line and year is refused.
            Exception refused = Assert.ThrowsAny<Exception>(() => budgetMast.insert(budget("WRD1", 1, "2024-04-30", 1m), new ErrorData()));
            Assert.Contains("DUPLICATE BUDGET ENTRY IS NOT ALLOWED", refused.Message);

            BudgetMastDS back = new BudgetMastDS();
            budgetMast.fillByID(back, id);
            Assert.Equal(2, back.Tables["BudgetDet"].Rows.Count);
            // The 12 000 month is raised to 15 000.
            back.Tables["BudgetDet"].Select("Amount = 12000")[0]["Amount"] = 15000m;
            Assert.True(budgetMast.update(back, new ErrorData()));
            DataTable lines = budgetMast.getBudgetDetList("#REPMT16", YrStart, YrEnd).Tables[0];
            // Two lines of WRD1 and one of WRD2.
            Assert.Equal(3, lines.Rows.Count);
            Assert.Equal(15000m, lines.Select("RepDetId = 'WRD1' AND Dt = '2024-05-31'")[0]["Amount"]);

            budgetMast.fillByID(back, id);
            Assert.True(budgetMast.delete(back, new ErrorData()));
            // Deleting WRD1's budget leaves WRD2's single line.
            Assert.Equal(1, budgetMast.getBudgetDetList("#REPMT16", YrStart, YrEnd).Tables[0].Rows.Count);
        }

        /// A money transfer of the amount from VSB1 to an account at another bank, with the
        /// voucher that takes it out of VSB1 and through the bank account.
        private static MTMastDS moneyTransfer(string date, decimal amount, VoucherMidDS voucher)
        {
            // Adds the savings debit and the bank credit of the amount to the voucher before the
            // transfer is built to point at the voucher's bill.
            deposit(voucher, "VSB1", amount, 0);
            line(voucher, "WBANK", 0, amount);
            Utility.FillLink(voucher, "BillMast", "BillMastId", DateTime.Now);
            MTMastDS ds = new MTMastDS();
            // Type #NEFT with sub-type WNEFT, whose series WNMT numbers the transfers. StatusCode
            // starts at S.
            DataRow master = addRow(ds.Tables["MTMast"], "Dt", date, "MTTypeId", "#NEFT", "MTTypeSubId", "WNEFT", "BillMastId", billId(voucher),
                "StatusCode", "S", "LocID", TestDatabase.LocID, "SecID", "S01", "PhID", "PH01", "TNo", BusinessHelper.getTranNumber());
            // MTAccountNo is built from the amount, so the two transfers of the test differ.
            addRow(ds.Tables["MTDet"], "DrAcmastId", "VHSB", "DrAcSubId", "VSB1", "Dr", amount, "CrAcmastId", "WBANK", "IFSCMastId", "SBIN0001234",
                "MTAccountNo", "3004-" + amount, "Remark", "rent", "LocID", TestDatabase.LocID, "PhID", "PH01");
            return ds;
        }

        [Fact]
        public void MoneyTransfersWithTheirVouchersAndAReturn()
        {
            // The test adds its own number series and transfer sub-type.
            db.Execute("INSERT INTO NoMast (NoMastId, NoEntryType, Pfix) VALUES ('WNMT', 0, 'MT/')");
            db.Execute("INSERT INTO AllMast (AllMastId, Name, NoMastId, SecId) VALUES ('WNEFT', 'NEFT out', 'WNMT', 'S01')");
            // 5 000 goes into VSB1 first, so the withdrawals have money behind them.
            VoucherMidDS paidIn = newVoucher("#7", "VADJ", "2024-09-01");
            line(paidIn, "WBANK", 5000, 0);
            deposit(paidIn, "VSB1", 0, 5000);
            ErrorData errors = new ErrorData();
            Assert.True(post(paidIn, errors), errorText(errors));
            MTMast mtMast = new MTMast();
            VoucherMidDS firstVoucher = newVoucher("#7", "VADJ", "2024-09-10");
            MTMastDS first = moneyTransfer("2024-09-10", 700, firstVoucher);
            // insert takes the transfer and its voucher together.
            Assert.True(mtMast.insert(first, firstVoucher, errors, TestDatabase.LocID, YrStart, YrEnd, "2024-09-10", 1, YrStart), errorText(errors));
            VoucherMidDS secondVoucher = newVoucher("#7", "VADJ", "2024-09-11");
            Assert.True(mtMast.insert(moneyTransfer("2024-09-11", 250, secondVoucher), secondVoucher, errors, TestDatabase.LocID, YrStart, YrEnd, "2024-09-11", 1, YrStart), errorText(errors));
            string id = first.Tables["MTMast"].Rows[0]["MTMastID"].ToString();
            // The first transfer takes 700 out of VSB1 on its day.
            Assert.Equal(-700m, moved("VSB1", "2024-09-10", "2024-09-10"));

            DataRow property = mtMast.getEntityProperty(id).Tables[0].Rows[0];
            // The first transfer is numbered 1 on the MT/ series.
            Assert.Equal("1", property["MTNo"].ToString());
            Assert.Equal("MT/", property["Pfix"]);
            Assert.Equal(2, mtMast.getMTMastList("MTMAST.Dt >= '2024-09-10' AND MTMAST.Dt <= '2024-09-11'").Tables[0].Rows.Count);
            DataRow listed = mtMast.getMTMastAllList("MTMastAll.MTMastId = '" + id + "'").Tables[0].Rows[0];
            // The listing names the sub-type from AllMast.
            Assert.Equal("NEFT out", listed["MTSubTypeName"]);

            // The first transfer came back: the money returns to VSB1 and the transfer is marked so.
            VoucherMidDS back = newVoucher("#7", "VADJ", "2024-09-12");
            deposit(back, "VSB1", 0, 700);
            line(back, "WBANK", 700, 0);
            Utility.FillLink(back, "BillMast", "BillMastId", DateTime.Now);
            Assert.True(mtMast.insertReturnEntry(id, back, errors, TestDatabase.LocID, YrStart, YrEnd, "2024-09-12", 1, YrStart), errorText(errors));
            // Status goes from S to R.
            Assert.Equal("R", mtMast.getEntityProperty(id).Tables[0].Rows[0]["StatusCode"]);
            // Over the three days VSB1 moved -700 - 250 + 700 = -250, so adding 250 gives 0.
            Assert.Equal(0m, moved("VSB1", "2024-09-10", "2024-09-12") + 250);

            // The second transfer is changed to 300, then withdrawn with its voucher.
            string secondId = secondVoucher.Tables["BillMast"].Rows[0]["BillMastId"].ToString();
            MTMastDS second = new MTMastDS();
            // The transfer is found through the bill of its voucher.
            mtMast.fillByID(second, db.Scalar("SELECT MTMastId FROM MTMast WHERE BillMastId = '" + secondId + "'").ToString());
            VoucherMidDS secondBack = read(secondId);
            // Transfer detail, savings line, its VoDepoDet row and the bank line all go to 300.
            second.Tables["MTDet"].Rows[0]["Dr"] = 300m;
            secondBack.Tables["Voucher"].Select("AcSubId = 'VSB1'")[0]["Dr"] = 300m;
            secondBack.Tables["VoDepoDet"].Rows[0]["Dr"] = 300m;
            secondBack.Tables["Voucher"].Select("AcMastId = 'WBANK'")[0]["Cr"] = 300m;
            Assert.True(mtMast.update(second, secondBack, errors, TestDatabase.LocID, YrStart, YrEnd, "2024-09-11", 1, YrStart), errorText(errors));
            Assert.Equal(-300m, moved("VSB1", "2024-09-11", "2024-09-11"));
            // Deleted with a fresh read of the voucher.
            Assert.True(mtMast.delete(second, read(secondId), errors, TestDatabase.LocID, YrStart, YrEnd, "2024-09-11", 1, YrStart), errorText(errors));
            Assert.Equal(0m, moved("VSB1", "2024-09-11", "2024-09-11"));
            // Only the first transfer is left in the list.
            Assert.Equal(1, mtMast.getMTMastList("MTMAST.Dt >= '2024-09-10' AND MTMAST.Dt <= '2024-09-11'").Tables[0].Rows.Count);
        }

        /// A voucher of this branch on the branch account VBRAC against the bank: a line for the
        /// head office L02 of the kind (0 an origin, 2 the answer to the other office's origin
        /// F, with its reference and date), debited or credited.
        private static VoucherMidDS branchVoucher(string date, int drCrType, decimal amount, int brVoType, DataRow answered)
        {
            // drCrType uses master's codes as subLine does: 1 debits VBRAC and credits WBANK, 2
            // credits VBRAC and debits WBANK, as the bank line below shows.
            VoucherMidDS ds = newVoucher("#7", "VADJ", date);
            new BReconcilTranTables().addBReconcilTranTables(ds);
            // VBrVoDet builds the BrVoDet rows from its child lines, so prepareBrVoDet runs only
            // after the child is added.
            VBrVoDet branch = new VBrVoDet();
            branch.voMastID = master(ds, "VBRAC", null, "#BRADJ", drCrType, amount);
            branch.dt = date;
            VBrVoDetChild child = new VBrVoDetChild();
            child.acmastId = "VBRAC";
            child.amount = amount;
            child.drcrType = drCrType;
            child.brVoType = brVoType;
            child.trLocId = TestDatabase.LocID;
            child.connectLocId = "L02";
            child.tranModeType = 3;
            // An answer keeps the origin's date and reference. An origin uses its own date and no
            // reference, and the workflow then gives it one starting with A/.
            child.originDt = answered == null ? date : Utility.CleanDate(answered["OriginDt"].ToString());
            child.refNo = answered == null ? null : answered["RefNo"].ToString();
            branch.vBrVoDetChildRows.Add(child);
            branch.prepareBrVoDet(ds, branch);
            // The bank line on the other side of VBRAC, for the same amount.
            line(ds, "WBANK", drCrType == 2 ? amount : 0, drCrType == 1 ? amount : 0);
            // An answer also links the origin line F to this voucher's new line T in BrVoCon,
            // closed, with the origin's Dr and Cr swapped.
            if (answered != null)
                addRow(ds.Tables["BrVoCon"], "BillMastId", billId(ds), "VoMastId", branch.voMastID, "FBrVoDetId", answered["BrVoDetId"], "TBrVoDetId", ds.Tables["BrVoDet"].Rows[0]["BrVoDetId"],
                    "Dr", answered["Cr"], "Cr", answered["Dr"], "IsClosed", 1, "LocID", TestDatabase.LocID, "PhID", "PH01");
            Utility.FillLink(ds, "BillMast", "BillMastId", DateTime.Now);
            return ds;
        }

        /// A line that the head office L02 posted for this branch: an origin (0) or a pending
        /// entry (1), with its reference and date.
        private void headOfficeLine(string id, string date, int brVoType, string refNo, string originDt, decimal dr, decimal cr)
        {
            // Written straight to the tables as L02's own voucher. BrVoDetId is the id followed by
            // D, so WHO1 gives the WHO1D that the pending list names.
            db.Execute("INSERT INTO BillMast (BillMastId, LocID, VcTypeId, Dt, BillNo, Pfix, VcNo, TotDr, TotCr) VALUES ('" + id + "', 'L02', '#7', '" + date + "', '" + id + "', 'HO/', 1, " + (dr + cr) + ", " + (dr + cr) + ")");
            // TrLocId L02 and ConnectLocId L01 mark a line posted by the head office for this
            // branch.
            db.Execute("INSERT INTO BrVoDet (BrVoDetId, LocID, BillMastId, AcMastId, BrVoType, TrLocId, ConnectLocId, RefNo, Dt, OriginDt, Amount, Dr, Cr, TranModeType)"
                + " VALUES ('" + id + "D', 'L02', '" + id + "', 'VBRAC', " + brVoType + ", 'L02', 'L01', '" + refNo + "', '" + date + "', '" + originDt + "', " + (dr + cr) + ", " + dr + ", " + cr + ", 3)");
        }

        [Fact]
        public void BranchEntriesAreAnsweredMatchedAndReconciled()
        {
            // Head office L02 with prefix HO, transfer mode 3 as branchVoucher uses it, and the
            // series and type for branch reconciliation.
            db.Execute("INSERT INTO LocSec (LocSecId, Name, BrPfix) VALUES ('L02', 'Head office', 'HO')");
            db.Execute("INSERT INTO HoBranchTranMode (IntCode, BrTranModeName) VALUES (3, 'Transfer')");
            db.Execute("INSERT INTO NoMast (NoMastId, NoEntryType, Pfix) VALUES ('WNBR', 0, 'BRR/')");
            db.Execute("INSERT INTO AllMast (AllMastId, Name, NoMastId, SecId, Pfix) VALUES ('WBRREC', 'Branch reconciliation', 'WNBR', 'S01', 'BRR/')");
            VoucherBReconcilMidWF wf = new VoucherBReconcilMidWF();
            ErrorData errors = new ErrorData();

            // This branch sends 1 000 and 300 to the head office; the head office made a pending entry
            // for the first and an origin of its own for the second, and sends 400 of its own.
            VoucherMidDS sent = branchVoucher("2024-10-01", 1, 1000, 0, null);
            Assert.True(wf.insert(sent, errors, TestDatabase.LocID, YrStart, YrEnd, "2024-10-01", 1, YrStart), errorText(errors));
            VoucherMidDS sentToo = branchVoucher("2024-10-02", 1, 300, 0, null);
            Assert.True(wf.insert(sentToo, errors, TestDatabase.LocID, YrStart, YrEnd, "2024-10-02", 1, YrStart), errorText(errors));
            DataRow sentLine = sent.Tables["BrVoDet"].Rows[0], sentTooLine = sentToo.Tables["BrVoDet"].Rows[0];
            // The reference the workflow made starts with A/, the bill number and a slash.
            Assert.StartsWith("A/" + sent.Tables["BillMast"].Rows[0]["BillNo"] + "/", sentLine["RefNo"].ToString());
            // WHO1 is a pending entry (1) on sent's reference, WHO2 an origin (0) on sentToo's,
            // and WHO3 an origin with a reference of its own.
            headOfficeLine("WHO1", "2024-10-01", 1, sentLine["RefNo"].ToString(), "2024-10-01", 0, 1000);
            headOfficeLine("WHO2", "2024-10-02", 0, sentTooLine["RefNo"].ToString(), "2024-10-02", 0, 300);
            headOfficeLine("WHO3", "2024-10-03", 0, "HO/9/1", "2024-10-03", 0, 400);

            BReconcilTran bReconcilTran = new BReconcilTran();
            DataTable pending = bReconcilTran.getBReconcilationPendingList().Tables[0];
            // sent pairs with the pending entry WHO1D as #AGAINST, and sentToo with the origin
            // WHO2D, which is listed as #MATCH. WHO3D has nothing against it and is the only #NEW.
            Assert.Equal("#AGAINST", pending.Select("BrVoDetId = '" + sentLine["BrVoDetId"] + "'")[0]["ProcessType"]);
            Assert.Equal("WHO1D", pending.Select("BrVoDetId = '" + sentLine["BrVoDetId"] + "'")[0]["AgainstBrVoDetId"]);
            Assert.Equal("WHO2D", pending.Select("BrVoDetId = '" + sentTooLine["BrVoDetId"] + "'")[0]["AgainstBrVoDetId"]);
            Assert.Equal("#MATCH", pending.Select("BrVoDetId = 'WHO2D'")[0]["ProcessType"]);
            Assert.Equal("#NEW", pending.Select("BrVoDetId = 'WHO3D'")[0]["ProcessType"]);
            Assert.Single(pending.Select("ProcessType = '#NEW'"));

            // This branch answers the head office's 400 with a voucher of its own.
            VoucherMidDS answer = branchVoucher("2024-10-04", 2, 400, 2, pending.Select("BrVoDetId = 'WHO3D'")[0]);
            Assert.True(wf.insert(answer, errors, TestDatabase.LocID, YrStart, YrEnd, "2024-10-04", 1, YrStart), errorText(errors));
            Assert.Empty(bReconcilTran.getBReconcilationPendingList().Tables[0].Select("ProcessType = '#NEW'"));
            // Debits of 1 000 + 300 and a credit of 400 give 400 - 1 300 = -900, read as credit
            // less debit.
            Assert.Equal(-900m, bReconcilTran.getAcBalanceByCondi("Voucher.AcMastId = 'VBRAC' AND Voucher.Dt BETWEEN '2024-10-01' AND '2024-10-04'"));

            // The pending entry and the matching origins are reconciled without a voucher.
            VoucherMidDS reconciled = newVoucher("WBRREC", "WBRREC", "2024-10-05");
            new BReconcilTranTables().addBReconcilTranTables(reconciled);
            reconciled.Tables["BillMast"].Rows[0]["SecId"] = "S01";
            reconciled.Tables["BillMast"].Rows[0]["VoFormType"] = 0;
            reconciled.Tables["BillExtra"].Rows[0]["DataPostType"] = 1;
            // One BrVoCon row for each pair, linking the line to the one listed against it.
            foreach (DataRow row in new[] { pending.Select("BrVoDetId = '" + sentLine["BrVoDetId"] + "'")[0], pending.Select("BrVoDetId = 'WHO2D'")[0] })
                addRow(reconciled.Tables["BrVoCon"], "FBrVoDetId", row["BrVoDetId"], "TBrVoDetId", row["AgainstBrVoDetId"], "Dr", row["Dr"], "Cr", row["Cr"], "IsClosed", 1,
                    "LocID", TestDatabase.LocID, "PhID", "PH01");
            Utility.FillLink(reconciled, "BillMast", "BillMastId", DateTime.Now);
            Assert.True(bReconcilTran.insert(reconciled, errors));
            // Nothing is pending once both pairs are closed.
            Assert.Equal(0, bReconcilTran.getBReconcilationPendingList().Tables[0].Rows.Count);
            DataRow processed = bReconcilTran.getProcessedBrReconcilTrans("Billmast.Dt = '2024-10-05'").Tables[0].Rows[0];
            Assert.Equal("Branch reconciliation", processed["VcTypeName"]);
            // The first bill on the WNBR series.
            Assert.Equal("1", processed["BillNo"].ToString());
            reconciled.Tables["BillMast"].Rows[0]["RefNo"] = "statement 5 Oct";
            // The update writes the new RefNo to BillMast.
            Assert.True(bReconcilTran.update(reconciled, errors));
            Assert.Equal("statement 5 Oct", db.Scalar("SELECT RefNo FROM BillMast WHERE BillMastId = '" + billId(reconciled) + "'"));

            // The lists of the offices' lines.
            Assert.Equal(2, bReconcilTran.getHoBranchOriginTranList(billId(sent)).Tables[0].Rows.Count + bReconcilTran.getHoBranchOriginTranList(billId(sentToo)).Tables[0].Rows.Count);
            Assert.Equal("Transfer", bReconcilTran.getHoBranchOriginTranList(billId(sent)).Tables[0].Rows[0]["BrTranModeName"]);
            // The pending entry on sent's reference is WHO1D.
            Assert.Equal("WHO1D", bReconcilTran.getBrVoDetID("BrVoType = 1 AND RefNo = '" + sentLine["RefNo"] + "'"));
            DataTable ledger = bReconcilTran.getHoBranchTransactionLedger("Billmast.Dt BETWEEN '2024-10-01' AND '2024-10-04'").Tables[0];
            Assert.Equal(3, ledger.Rows.Count);
            Assert.Equal("Head office", ledger.Rows[0]["CONLOCSECName"]);
            // Nothing is left among processed pending entries while the reconciliation stands.
            Assert.Equal(0, bReconcilTran.getProcessedPendingList("Billmast.Dt >= '2024-10-01'", "BrPendingTrans.OriginDt >= '2024-10-01'").Tables[0].Rows.Count);

            // Taking the reconciliation back makes the pending entry wait again.
            Assert.True(bReconcilTran.delete(reconciled, errors));
            DataRow waiting = bReconcilTran.getProcessedPendingList("Billmast.Dt >= '2024-10-01'", "BrPendingTrans.OriginDt >= '2024-10-01'").Tables[0].Rows[0];
            Assert.Equal("Pending", waiting["BrVoTypeName"]);
            Assert.Equal("Main branch", waiting["ConLocSecName"]);
            Assert.Equal(3, bReconcilTran.getBReconcilationPendingList().Tables[0].Rows.Count);

            // An answered voucher is changed, then deleted.
            VoucherMidDS back = read(billId(sentToo), ds => new BReconcilTranTables().addBReconcilTranTables(ds));
            string billNo = back.Tables["BillMast"].Rows[0]["BillNo"].ToString();
            back.Tables["Voucher"].Rows[0]["Remark"] = "sent by transfer";
            // The update keeps the bill's number.
            Assert.True(wf.update(back, errors, TestDatabase.LocID, YrStart, YrEnd, "2024-10-02", 1, YrStart), errorText(errors));
            Assert.Equal(billNo, db.Scalar("SELECT BillNo FROM BillMast WHERE BillMastId = '" + billId(sentToo) + "'"));
            // Deleted from a plain read, and the bill is kept with R = 2.
            Assert.True(wf.delete(read(billId(sentToo)), errors, YrStart, YrEnd, 1), errorText(errors));
            Assert.Equal("2", db.Scalar("SELECT R FROM BillMast WHERE BillMastId = '" + billId(sentToo) + "'").ToString());
        }

        [Fact]
        public void HeadOfficeAccountInterestRunsOnItsDailyBalance()
        {
            // The head office lends 10 000 on 1 June at 6% and takes 4 000 back on 11 June.
            db.Execute("INSERT INTO AcMast (AcMastId, LocID, Account, Name, Type, AcActId, AcSuperId, BalSheet, HasSubAc, IsClosed)"
                + " VALUES ('WHOAC', 'L01', 'Head office account', 'Head office account', 2, '#HOAC', '#ACMASBRANCH', 1, 0, 0)");
            db.Execute("INSERT INTO IntSlab (IntSlabId, AcMastId, Dt, DrIntRate, CrIntRate, IntRate) VALUES ('WIS1', 'WHOAC', '2024-04-01', 9, 6, 6)");
            transfer("2024-06-01", "WBANK", "WHOAC", 10000);
            transfer("2024-06-11", "WHOAC", "WBANK", 4000);

            // Interest status of WHOAC over the month, one row for each balance period and a total
            // in HoBrTable.
            DataSet status = new BReconcilTran().getHoBranchIntStatus("WHOAC", "2024-06-01", "2024-06-30");
            // 10 000 for 10 days and 6 000 for 20 days at 6%.
            DataRow june1 = status.Tables[0].Select("Dt = '2024-06-01'")[0];
            // 10 000 × 6% × 10 / 365 = 16.438, rounded to 16.44. The row runs to the day before
            // the repayment.
            Assert.Equal(16.44m, june1["CrIntAmount"]);
            Assert.Equal(new DateTime(2024, 6, 10), june1["RepToDt"]);
            // After the repayment of 4 000 the balance is 6 000.
            Assert.Equal(6000m, status.Tables[0].Select("Dt = '2024-06-11'")[0]["Balance"]);
            DataRow total = status.Tables["HoBrTable"].Rows[0];
            Assert.Equal("Head office account", total["BranchName"]);
            // 16.44 + 6 000 × 6% × 20 / 365 = 16.44 + 19.73 = 36.17.
            Assert.Equal(36.17m, total["IntAmount"]);
            // No debit interest: the balance stays in credit all month.
            Assert.Equal(0m, total["DrIntAmount"]);

            // A branch under the branch division takes 10 000 on the first day: 30 days at 6%.
            db.Execute("INSERT INTO AcMast (AcMastId, LocID, Account, Name, Type, AcActId, AcSuperId, AcParentId, BalSheet, HasSubAc, IsClosed) VALUES"
                + " ('WBRD', 'L01', 'Branches', 'Branches', 2, '#BRDIV', '#ACMASBRANCH', NULL, 1, 1, 0),"
                + " ('WBR1', 'L01', 'BR-1', 'Town branch', 3, '#BRDIV', '#ACMASBRANCH', 'WBRD', 0, 0, 0)");
            db.Execute("INSERT INTO IntSlab (IntSlabId, AcMastId, Dt, DrIntRate, CrIntRate, IntRate) VALUES ('WIS2', 'WBRD', '2024-04-01', 9, 6, 6)");
            VoucherMidDS toBranch = newVoucher("#7", "VADJ", "2024-06-01");
            subLine(toBranch, "WBRD", "WBR1", "#GENERAL", 0, 10000);
            line(toBranch, "WBANK", 10000, 0);
            ErrorData errors = new ErrorData();
            Assert.True(post(toBranch, errors), errorText(errors));
            // 10 000 × 6% × 30 / 365 = 49.315, rounded to 49.32, reported for the head WBRD with
            // its sub-account's balance.
            Assert.Equal(49.32m, new BReconcilTran().getHoBranchIntStatus("WBRD", "2024-06-01", "2024-06-30").Tables["HoBrTable"].Rows[0]["IntAmount"]);
        }

        /// A line of a sub-account under its head, with its VoMast row of the transaction type.
        private static void subLine(VoucherMidDS ds, string head, string acSubId, string voTrTypeId, decimal dr, decimal cr)
        {
            // dr > 0 gives code 1, otherwise 2. The VoMast amount is dr + cr, one of which is
            // zero.
            string voMastId = master(ds, head, acSubId, voTrTypeId, dr > 0 ? 1 : 2, dr + cr);
            // PrefixId is #BY for a debit and #TO for a credit.
            addRow(ds.Tables["Voucher"], "VoucherId", BusinessHelper.NewPrimaryID("Voucher"), "BillMastId", billId(ds), "VoMastId", voMastId, "AcMastId", head,
                "AcHeadId", head, "AcSubId", acSubId, "VoTrTypeId", voTrTypeId, "Dr", dr, "Cr", cr, "PrefixId", dr > 0 ? "#BY" : "#TO", "LocID", TestDatabase.LocID, "PhID", "PH01");
        }

        [Fact]
        public void AnAccountIsClosedOnlyWithItsWholeBalance()
        {
            // An advance of 500 to a supplier's account under sundry debtors.
            db.Execute("INSERT INTO AcMast (AcMastId, LocID, Account, Name, Type, AcActId, AcSuperId, AcParentId, BalSheet, HasSubAc, IsClosed) VALUES"
                + " ('WHSUN', 'L01', 'Sundry debtors', 'Sundry debtors', 2, '#SUNDRY', '#ACMASASSETS', NULL, 1, 1, 0),"
                + " ('WSD1', 'L01', 'SD-1', 'Supplier one', 3, '#SUNDRY', '#ACMASASSETS', 'WHSUN', 0, 0, 0)");
            VoucherMidDS advance = newVoucher("#7", "VADJ", "2024-11-04");
            // Debits WSD1 500 against WBANK.
            subLine(advance, "WHSUN", "WSD1", "#GENERAL", 500, 0);
            line(advance, "WBANK", 0, 500);
            ErrorData errors = new ErrorData();
            Assert.True(post(advance, errors), errorText(errors));

            // Closing it with 300 would leave 200 and is refused; with 500 it closes the account.
            VoucherMidDS closing = newVoucher("#7", "VADJ", "2024-11-05");
            // VoFormType 1 together with the #ACCLOSE line makes this a closing voucher.
            closing.Tables["BillMast"].Rows[0]["VoFormType"] = 1;
            subLine(closing, "WHSUN", "WSD1", "#ACCLOSE", 0, 300);
            line(closing, "WBANK", 300, 0);
            // 300 of the 500 would leave 200, so the post fails with the account's message.
            Assert.False(post(closing, errors));
            Assert.Contains("#CM326 A/c No.SD-1", errorText(errors));
            // The account stays open after the refusal.
            Assert.Equal("0", db.Scalar("SELECT IsClosed FROM AcMast WHERE AcMastId = 'WSD1'").ToString());
            // Both sides go to 500, the whole balance.
            closing.Tables["Voucher"].Select("AcSubId = 'WSD1'")[0]["Cr"] = 500m;
            closing.Tables["Voucher"].Select("AcMastId = 'WBANK'")[0]["Dr"] = 500m;
            // A fresh ErrorData, so errorText below shows no message left from the refusal.
            errors = new ErrorData();
            Assert.True(post(closing, errors), errorText(errors));
            // The full closing marks the account closed.
            Assert.Equal("1", db.Scalar("SELECT IsClosed FROM AcMast WHERE AcMastId = 'WSD1'").ToString());
        }
    }
}
