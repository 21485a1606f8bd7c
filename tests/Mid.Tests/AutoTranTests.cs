using System;
using System.Data;

using Common;
using BusinessRules;
using Mid.DS;
using Xunit;

namespace Mid.Tests
{
    /// The automatic transactions (issue 9): wallet and pigmy collection sets, salary deductions
    /// and TDS, on the books of VoucherTests (cash, the savings head VHSB with VSB1..VSB3, the
    /// loan VLN1, the shares VSH1) and a pigmy head with its agent opened here.
    [Collection("Database")]
    public class AutoTranTests
    {
        private readonly TestDatabase db;

        public AutoTranTests(TestDatabase db)
        {
            this.db = db;
            new VoucherTests(db);
            if (db.Scalar("SELECT count(*) FROM AcMast WHERE AcMastId = 'APG'").ToString() != "0")
                return;
            db.Execute("INSERT INTO AcMast (AcMastId, LocID, Account, Name, Type, AcActId, AcSuperId, BalSheet, HasSubAc, IsClosed) VALUES"
                + " ('APG', 'L01', 'Pigmy deposits', 'Pigmy deposits', 2, '#PIGMY', '" + Constants.ACMASDEPOSITLIABILITIES + "', 1, 1, 0),"
                + " ('AAGT', 'L01', 'Agents collection', 'Agents collection', 2, '#LIABILITY', '#ACMASLIABILITY', 1, 1, 0),"
                + " ('AREC', 'L01', 'Recharge payable', 'Recharge payable', 2, '#LIABILITY', '#ACMASLIABILITY', 1, 0, 0)");
            db.Execute("INSERT INTO AcMast (AcMastId, LocID, Account, Name, Type, AcParentId, AcActId, AcSuperId, PartyMastId, AcOpenDt, IsClosed) VALUES"
                + " ('APG1', 'L01', 'PG-1', 'Pigmy one', 3, 'APG', '#PIGMY', '" + Constants.ACMASDEPOSITLIABILITIES + "', 'VP1', '2024-04-01', 0),"
                + " ('APG2', 'L01', 'PG-2', 'Pigmy two', 3, 'APG', '#PIGMY', '" + Constants.ACMASDEPOSITLIABILITIES + "', 'VP2', '2024-04-01', 0),"
                + " ('AAG1', 'L01', 'AG-1', 'Agent one', 3, 'AAGT', '#LIABILITY', '#ACMASLIABILITY', 'VP3', '2024-04-01', 0)");
            db.Execute("INSERT INTO DepoMast (DepoMastId, LocID, AcMastId, AcParentId, IntRate, DpAmt) VALUES ('ADM1', 'L01', 'APG1', 'APG', 3, 0), ('ADM2', 'L01', 'APG2', 'APG', 3, 0)");
        }

        private static decimal balance(string acSubId, string head, string date)
        {
            return new SubAccount().getAcSubClbal(acSubId, head, date, "#ALL", "#ALL");
        }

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
            VoucherMidDS funding = VoucherTests.newVoucher("#1", "VRCPT", "2024-11-01");
            VoucherTests.deposit(funding, "VSB3", 0, 500);
            Assert.True(VoucherTests.post(funding, new ErrorData()));
            VoucherMidDS ds = new MidDSCollection().getVoucherMidDS();
            new DigiTranTables().addDigiTranTablesToVoucherDS(ds);
            decimal before = balance("VSB3", "VHSB", date);
            string billMastId;
            using (IDbConnection connection = new DataAccess.DataBase().GetConnection())
            {
                billMastId = helper.beginBillMastWalletSet(ds, date, "#7", "VADJ", TestDatabase.LocID, "M1", 22, connection);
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
                Assert.True(helper.postBillMastWalletSet(ds, errors, connection), errorText(errors));
            }
            Assert.Equal(before - 100, balance("VSB3", "VHSB", date));
            Assert.Equal(100m, new Account().getClbal("AREC", date, "#ALL", "#ALL"));
            Assert.Equal(billMastId, db.Scalar("SELECT BillMastId FROM DigiTran WHERE ExtCode = 'RCH-1'"));
            Assert.Equal(100m, db.Scalar("SELECT TotDr FROM BillMast WHERE BillMastId = '" + billMastId + "'"));

            // The reversal posts the mirror set and names the original's reference.
            string reversal;
            using (IDbConnection connection = new DataAccess.DataBase().GetConnection())
            {
                reversal = helper.postReverseBillmastWalletSet(new ErrorData(), "RCH-1", "2024-11-06", connection);
                Assert.StartsWith("ERROR!", helper.postReverseBillmastWalletSet(new ErrorData(), "NO-SUCH", "2024-11-06", connection));
            }
            Assert.NotEqual(string.Empty, reversal);
            Assert.Equal("RCH-1", db.Scalar("SELECT FactTableId FROM BillMast WHERE BillMastId = '" + reversal + "'"));
            Assert.Equal(before, balance("VSB3", "VHSB", "2024-11-06"));
            Assert.Equal(0m, new Account().getClbal("AREC", "2024-11-06", "#ALL", "#ALL"));
        }
        [Fact]
        public void PigmyCollectionOfTheDayPostsOneSetAndTheAgentCounterMoves()
        {
            // The agent AG-1 collected 300 from PG-1 and 200 from PG-2 on the day, as the web
            // server hands them over; his collection account is debited with the total.
            const string date = "2024-11-12";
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
                helper.updateDataToVoucherMidDs(collected, ds, false, TestDatabase.LocID, date, connection);
                Assert.Equal(2, ds.Tables["VoDepoDet"].Rows.Count);
                helper.addVoGeneralSetForPigmy(ds, "AAGT", "AAGT", "AAG1", TestDatabase.LocID, "#GENPAYMENT", date, "Agent collection", 500, connection);
                Assert.True(helper.postBillMastWalletSet(ds, new ErrorData(), connection));

                // The terminal's counter is set; a counter the society does not keep is named back.
                db.Execute("INSERT INTO Control (ControlId, LastNo) VALUES ('AG1', 10)");
                DataTable control = new DataTable();
                control.Columns.Add("ControlId");
                control.Columns.Add("LastNo", typeof(decimal));
                control.Rows.Add("AG1", 12m);
                control.Rows.Add("AG9", 3m);
                Assert.Equal("AG9", helper.updateAgentControl(control, connection));
            }
            Assert.Equal(12m, db.Scalar("SELECT LastNo FROM Control WHERE ControlId = 'AG1'"));
            Assert.Equal(300m, balance("APG1", "APG", date));
            Assert.Equal(200m, balance("APG2", "APG", date));
            Assert.Equal(-500m, balance("AAG1", "AAGT", date));
            Assert.Equal(500m, db.Scalar("SELECT TotCr FROM BillMast WHERE BillMastId = '" + billMastId + "'"));
            Assert.Equal("Pigmy Deposit via Web Server", db.Scalar("SELECT Remark FROM VoMast WHERE AcSubId = 'APG1'"));

        }
    }
}
