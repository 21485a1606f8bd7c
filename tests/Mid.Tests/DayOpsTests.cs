using System;
using System.Data;
using System.Linq;
using System.Security.Cryptography;

using Common;
using Xunit;

namespace Mid.Tests
{
    /// The day operations and data exchange jobs: day begin, data checks, head-office data,
    /// the remote-login log and encryption, through their public classes as the user interface
    /// calls them.
    [Collection("Database")]
    public class DayOpsTests
    {
        private readonly TestDatabase db;

        public DayOpsTests(TestDatabase db)
        {
            this.db = db;
        }

        [Fact]
        public void DayBeginSetsTheLocationsDayAndRecordsItForTheHeadOffice()
        {
            db.Execute("INSERT INTO LocSec (LocSecId, Name, DayBeginDt) VALUES ('D01', 'Day branch', '2024-06-01')");
            Assert.True(new DayBegin().update("D01", "2024-06-03"));
            Assert.Equal(new DateTime(2024, 6, 3), db.Scalar("SELECT DayBeginDt FROM LocSec WHERE LocSecId = 'D01'"));
            Assert.Equal("Day branch", db.Scalar("SELECT Name FROM LocSec WHERE LocSecId = 'D01'"));
            Assert.Equal(1L, db.Scalar("SELECT count(*) FROM DataForHO WHERE TableName = 'LocSec' AND FactId = 'D01'"));

            Assert.Throws<DALException>(() => new DayBegin().update("NOLOC", "2024-06-03"));
        }

        [Fact]
        public void DataCheckListsTableSizesAndTheTablesWhoseEntryDateHasNoDescription()
        {
            db.Execute("INSERT INTO DataFromHo (DataFromHoId, DataSetType, LastDt) VALUES ('CHK1', '#CHECK', '2024-06-01')");
            DataTable sizes = new DataCheck().getDataTableStatus().Tables[0];
            DataRow row = sizes.Rows.Cast<DataRow>().Single(r => r["name"].ToString() == "datafromho");
            Assert.Equal(db.Scalar("SELECT count(*) FROM DataFromHo").ToString(), row["rows"].ToString());

            db.Execute("COMMENT ON COLUMN LogMast.EDt IS 'Entry time'");
            string[] tables = new DataCheck().getInvalidEDTDescTableList().Tables[0].Rows.Cast<DataRow>()
                .Select(r => r["tblname"].ToString()).ToArray();
            Assert.Contains("DATAFORHO", tables);
            Assert.DoesNotContain("LOGMAST", tables);
            Assert.DoesNotContain("DATAFROMHO", tables);
        }

        [Fact]
        public void DataFromHeadOfficeStatusShowsTheLastDateOfEachDataSet()
        {
            db.Execute("INSERT INTO DataFromHo (DataFromHoId, DataSetType, LastDt) VALUES ('HO1', '#MASTERS', '2024-05-31'), ('HO2', '#RATES', '2024-06-02')");
            DataTable status = new DataFromHo().GetDataFromHoStatus().Tables[0];
            DataRow rates = status.Rows.Cast<DataRow>().Single(r => r["DataSetType"].ToString() == "#RATES");
            Assert.Equal(new DateTime(2024, 6, 2), rates["LastDt"]);
            Assert.Contains(status.Rows.Cast<DataRow>(), r => r["DataFromHoID"].ToString() == "HO1");
        }

        [Fact]
        public void RemoteLoginIsLoggedWithItsPasswordOnACloudHostOnly()
        {
            Settings.companyInfo.isCloudHost = false;
            Assert.Equal("", new MobWebConnectBL().postRemoteLogDet("U9", "4711", "not logged"));

            Settings.companyInfo.isCloudHost = true;
            string first = new MobWebConnectBL().postRemoteLogDet("U9", "4711", "O'Brien's login");
            string second = new MobWebConnectBL().postRemoteLogDet("U9", "5822", "again");
            Settings.companyInfo.isCloudHost = false;

            Assert.Equal((int.Parse(first) + 1).ToString(), second);
            Assert.Equal("4711", db.Scalar("SELECT PassKey FROM RemoteLog WHERE RemoteLogId = '" + first + "'"));
            Assert.Equal("O'Brien's login", db.Scalar("SELECT Remarks FROM RemoteLog WHERE RemoteLogId = '" + first + "'"));
            Assert.Equal(0L, db.Scalar("SELECT count(*) FROM RemoteLog WHERE Remarks = 'not logged'"));
            TimeSpan valid = (DateTime)db.Scalar("SELECT ExpiryDt FROM RemoteLog WHERE RemoteLogId = '" + second + "'") - DateTime.Now;
            Assert.InRange(valid.TotalMinutes, 9, 11);
        }

        [Fact]
        public void EncryptedTextComesBackWithTheSecretOnly()
        {
            string cipher = EncDec.Encrypt("Account 1001: 2500.00", "branch-secret");
            Assert.NotEqual("Account 1001: 2500.00", cipher);
            Assert.Equal("Account 1001: 2500.00", EncDec.Decrypt(cipher, "branch-secret"));
            Assert.ThrowsAny<CryptographicException>(() => EncDec.Decrypt(cipher, "wrong-secret"));
        }
    }
}
