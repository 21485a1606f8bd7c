// SQL Server stand-in: PostgreSQL stands in for SQL Server, which cannot be had here.
// A DbConnection around an NpgsqlConnection; its commands are StandInCommands.
using System;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace SqlServerStandIn
{
    public sealed class StandInConnection : DbConnection
    {
        private readonly NpgsqlConnection inner;

        public StandInConnection() : this(new NpgsqlConnection())
        {
        }

        public StandInConnection(string connectionString) : this(new NpgsqlConnection(connectionString))
        {
        }

        private StandInConnection(NpgsqlConnection inner)
        {
            this.inner = inner;
            inner.StateChange += (sender, e) => OnStateChange(e);
        }

        public NpgsqlConnection Inner
        {
            get { return inner; }
        }

        public override string ConnectionString
        {
            get { return inner.ConnectionString; }
            set { inner.ConnectionString = value; }
        }

        public override int ConnectionTimeout
        {
            get { return inner.ConnectionTimeout; }
        }

        public override string Database
        {
            get { return inner.Database; }
        }

        public override string DataSource
        {
            get { return inner.DataSource; }
        }

        public override string ServerVersion
        {
            get { return inner.ServerVersion; }
        }

        public override ConnectionState State
        {
            get { return inner.State; }
        }

        protected override DbProviderFactory DbProviderFactory
        {
            get { return SqlServerStandInFactory.Instance; }
        }

        public override void Open()
        {
            inner.Open();
        }

        public override void Close()
        {
            inner.Close();
        }

        /// The data lives in one database; moving to another is not supported. Moving to the
        /// database the connection is on changes nothing, as on SQL Server.
        public override void ChangeDatabase(string databaseName)
        {
            if (string.Equals(databaseName, Database, StringComparison.OrdinalIgnoreCase))
                return;
            // SqlConnection.ChangeDatabase switches to the named database. This stub throws
            // NotSupportedException for any name other than the current one, compared ignoring
            // case.
            throw new NotSupportedException("The SQL Server stand-in does not change databases on an open connection.");
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new StandInTransaction(this, inner.BeginTransaction(isolationLevel));
        }

        public override void EnlistTransaction(System.Transactions.Transaction transaction)
        {
            inner.EnlistTransaction(transaction);
        }

        protected override DbCommand CreateDbCommand()
        {
            StandInCommand command = new StandInCommand();
            command.Connection = this;
            return command;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
