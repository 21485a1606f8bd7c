// SQL Server stand-in: PostgreSQL stands in for SQL Server, which cannot be had here.
// The ADO.NET provider factory that the host registers under the SQL Server provider name: its
// connections, commands and data adapters wrap Npgsql's, and every command text is rewritten
// from T-SQL by TSqlRewriter before it runs.
using System.Data.Common;
using Npgsql;

namespace SqlServerStandIn
{
    public sealed class SqlServerStandInFactory : DbProviderFactory
    {
        public static readonly SqlServerStandInFactory Instance = new SqlServerStandInFactory();

        private SqlServerStandInFactory()
        {
        }

        public override bool CanCreateDataAdapter
        {
            get { return true; }
        }

        public override DbConnection CreateConnection()
        {
            return new StandInConnection();
        }

        public override DbCommand CreateCommand()
        {
            return new StandInCommand();
        }

        public override DbParameter CreateParameter()
        {
            return new NpgsqlParameter();
        }

        public override DbDataAdapter CreateDataAdapter()
        {
            return new StandInDataAdapter();
        }

        public override DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new NpgsqlConnectionStringBuilder();
        }

        /// Runs a PostgreSQL script (compat.sql, a schema) as it is, without the T-SQL rewrite.
        public static void ExecuteScript(string connectionString, string script)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(connectionString))
            {
                connection.Open();
                using (NpgsqlCommand command = new NpgsqlCommand(script, connection))
                {
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
