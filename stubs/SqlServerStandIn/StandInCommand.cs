// SQL Server stand-in: PostgreSQL stands in for SQL Server, which cannot be had here.
// A DbCommand around an NpgsqlCommand. CommandText keeps the T-SQL as written; what runs is
// TSqlRewriter.Rewrite of it. A stored procedure (a PostgreSQL function returning a table in the
// stand-in) runs as SELECT * FROM name(param => @param, ...).
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn
{
    public sealed class StandInCommand : DbCommand
    {
        private readonly NpgsqlCommand inner = new NpgsqlCommand();
        private string commandText = "";
        private CommandType commandType = CommandType.Text;
        private StandInConnection connection;
        private StandInTransaction transaction;
        private string lastSql, lastPostgres;   // the last rewrite, for a command run many times

        public StandInCommand()
        {
        }

        public StandInCommand(string commandText, StandInConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public NpgsqlCommand Inner
        {
            get { return inner; }
        }

        /// The T-SQL as written.
        public override string CommandText
        {
            get { return commandText; }
            set { commandText = value ?? ""; }
        }

        /// The PostgreSQL text that runs for CommandText.
        public string PostgresText
        {
            get
            {
                string sql = commandType == CommandType.StoredProcedure ? ProcedureCall() : commandText;
                if (sql != lastSql)
                {
                    lastPostgres = TSqlRewriter.Rewrite(sql);
                    lastSql = sql;
                }
                return lastPostgres;
            }
        }

        public override CommandType CommandType
        {
            get { return commandType; }
            set { commandType = value; }
        }

        public override int CommandTimeout
        {
            get { return inner.CommandTimeout; }
            set { inner.CommandTimeout = value; }
        }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return inner.UpdatedRowSource; }
            set { inner.UpdatedRowSource = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set
            {
                connection = (StandInConnection)value;
                inner.Connection = connection == null ? null : connection.Inner;
            }
        }

        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set
            {
                transaction = (StandInTransaction)value;
                inner.Transaction = transaction == null ? null : transaction.Inner;
            }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return inner.Parameters; }
        }

        protected override DbParameter CreateDbParameter()
        {
            return new NpgsqlParameter();
        }

        public override void Cancel()
        {
            inner.Cancel();
        }

        public override void Prepare()
        {
            Ready();
            inner.Prepare();
        }

        public override int ExecuteNonQuery()
        {
            Ready();
            return inner.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            Ready();
            return inner.ExecuteScalar();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            Ready();
            return inner.ExecuteReader(behavior);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                inner.Dispose();
            base.Dispose(disposing);
        }

        /// Sets the inner command to run the rewritten text. A string (or null) value is sent
        /// untyped, so that PostgreSQL takes it as SQL Server would: as the date, number or
        /// string that the place it stands in wants. A DateTime is a datetime without time zone,
        /// whatever its Kind, as SqlClient sends it.
        private void Ready()
        {
            inner.CommandText = PostgresText;
            inner.CommandType = CommandType.Text;
            foreach (NpgsqlParameter parameter in inner.Parameters)
            {
                object value = parameter.Value;
                if (value == null || value is DBNull || value is string)
                    parameter.NpgsqlDbType = NpgsqlDbType.Unknown;
                else if (value is DateTime)
                {
                    parameter.NpgsqlDbType = NpgsqlDbType.Timestamp;
                    if (((DateTime)value).Kind == DateTimeKind.Utc)
                        parameter.Value = DateTime.SpecifyKind((DateTime)value, DateTimeKind.Unspecified);
                }
                else if (parameter.NpgsqlDbType == NpgsqlDbType.Unknown || parameter.NpgsqlDbType == NpgsqlDbType.Timestamp)
                    parameter.ResetDbType();
            }
        }

        /// EXEC name @p = @p, ... for a stored procedure; TSqlRewriter makes it a function call.
        /// sp_msForEachTable takes its command as text, so its values are written in.
        private string ProcedureCall()
        {
            string name = commandText.Trim();
            bool inline = name.EndsWith("sp_msForEachTable", StringComparison.OrdinalIgnoreCase);
            StringBuilder sql = new StringBuilder("EXEC ").Append(name);
            string separator = " ";
            foreach (NpgsqlParameter parameter in inner.Parameters)
            {
                if (parameter.Direction == ParameterDirection.ReturnValue || parameter.Direction == ParameterDirection.Output)
                    continue;
                string param = parameter.ParameterName.TrimStart('@', ':');
                sql.Append(separator).Append('@').Append(param).Append(" = ");
                if (inline)
                    sql.Append("'").Append(Convert.ToString(parameter.Value).Replace("'", "''")).Append("'");
                else
                    sql.Append('@').Append(param);
                separator = ", ";
            }
            return sql.ToString();
        }
    }
}
