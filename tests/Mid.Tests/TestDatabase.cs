using System;
using System.Data.Common;
using System.IO;

using Npgsql;
using SqlServerStandIn;
using Xunit;

namespace Mid.Tests
{
    /// Does the host's part for the tests: a fresh database loaded from the stand-in's compat.sql
    /// and db/schema.sql, the stand-in registered as the provider, Common.Settings filled as a
    /// login would.
    public class TestDatabase
    {
        public const string LocID = "L01";

        public TestDatabase()
        {
            // The value must leave out Database, because the constructor appends its own Database
            // part.
            string server = Environment.GetEnvironmentVariable("MID_TEST_SERVER")
                ?? "Host=localhost;Port=5432;Username=postgres;Password=postgres";
            string root = findRoot();
            // Connects to the postgres database, since mid_test cannot be dropped while connected
            // to itself.
            using (NpgsqlConnection connection = new NpgsqlConnection(server + ";Database=postgres"))
            {
                connection.Open();
                // FORCE ends any other sessions still open on mid_test so the drop can go ahead.
                new NpgsqlCommand("DROP DATABASE IF EXISTS mid_test WITH (FORCE)", connection).ExecuteNonQuery();
                new NpgsqlCommand("CREATE DATABASE mid_test", connection).ExecuteNonQuery();
            }
            string connectionString = server + ";Database=mid_test";
            SqlServerStandInFactory.ExecuteScript(connectionString, File.ReadAllText(Path.Combine(root, "stubs/SqlServerStandIn/compat.sql")));
            SqlServerStandInFactory.ExecuteScript(connectionString, File.ReadAllText(Path.Combine(root, "db/schema.sql")));
            // Scalar and Execute read this variable back to reach the test database.
            Environment.SetEnvironmentVariable(DataAccess.DataBase.ConnectionSetting, connectionString);
            DbProviderFactories.RegisterFactory(DataAccess.DataBase.ProviderName, SqlServerStandInFactory.Instance);

            Common.Settings.locationInfo.locationID = LocID;
            Common.Settings.locationInfo.SecID = "S01";
            Common.Settings.locationInfo.yearStartDt = "2024-04-01";
            Common.Settings.locationInfo.yearEndDt = "2025-03-31";
            Common.Settings.companyInfo.ActivePHID = "PH01";
            Common.Settings.userInfo.userId = "U01";
            Common.Settings.userInfo.userName = "tester";
            Common.Settings.userInfo.today = new DateTime(2024, 6, 1);
        }

        private static string findRoot()
        {
            string dir = AppContext.BaseDirectory;
            // Climbs from the build output toward the repository root; if no directory holds
            // db/schema.sql, GetDirectoryName finally returns null and Path.Combine throws.
            while (!File.Exists(Path.Combine(dir, "db", "schema.sql")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        /// Runs SQL on the test database directly, for setting up and reading back rows.
        public object Scalar(string sql)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(Environment.GetEnvironmentVariable(DataAccess.DataBase.ConnectionSetting)))
            {
                connection.Open();
                // Yields the first column of the first row, or null when there are no rows.
                return new NpgsqlCommand(sql, connection).ExecuteScalar();
            }
        }

        public void Execute(string sql)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(Environment.GetEnvironmentVariable(DataAccess.DataBase.ConnectionSetting)))
            {
                connection.Open();
                new NpgsqlCommand(sql, connection).ExecuteNonQuery();
            }
        }
    }

    /// <summary>
    /// Tests in the "Database" collection share one TestDatabase and do not run in parallel with
    /// each other.
    /// </summary>
    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<TestDatabase>
    {
    }
}
