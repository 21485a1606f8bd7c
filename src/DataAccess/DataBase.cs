/*
 * Reads from the database into disconnected DataSets through adapters made by a DbProviderFactory,
 * and writes the changed DataSet rows back as generated INSERT, UPDATE and DELETE statements. Most
 * instance methods build a command on a connection or transaction that the caller supplies. Query,
 * FillDataset(command, ...), GetEntrydt and postanyway open and dispose a connection of their own.
 * A post runs prepareDsForUpdation, which stamps EDt and keeps the old stamps in the DataSet's
 * ExtendedProperties for rivertUpdateDs. TrackUpdate must add its LogMast row before UpdateDataset
 * for that row to be written. The only shared state is a static, lock-guarded cache of each
 * table's database columns, which decides which tables and columns get written.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;

using Common;

namespace DataAccess
{
    /// The one gate to the database. Connections, commands and adapters come from the
    /// DbProviderFactory that the host registers under ProviderName; the connection string comes
    /// from the environment variable MID_CONNECTION, else from DefaultConnectionString.
    /// Each table of a DataSet is written to the database table of the same name; a row is keyed
    /// by the table's primary key, else by the column named after the table plus "Id".
    public class DataBase
    {
        /// <summary>
        /// DbProviderFactories.GetFactory throws if the host has not registered a factory under
        /// this invariant name.
        /// </summary>
        public const string ProviderName = "System.Data.SqlClient";
        /// <summary>
        /// The variable is read again on every ConnectionString access, so a change to it applies
        /// to the next connection opened.
        /// </summary>
        public const string ConnectionSetting = "MID_CONNECTION";
        public const string DefaultConnectionString = "Host=localhost;Port=5432;Database=mid;Username=postgres;Password=postgres";

        /// <summary>
        /// Filled lazily by getTableColumns and keyed without regard to case. The cache is static,
        /// so all DataBase instances share it, and it is never refreshed.
        /// </summary>
        private static readonly Dictionary<string, List<string>> tableColumns = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        public static string ConnectionString
        {
            get { return Environment.GetEnvironmentVariable(ConnectionSetting) ?? DefaultConnectionString; }
        }

        /// <summary>
        /// Looked up on every use. Connections, adapters and the commands from getSqlStringCommand
        /// and getStoredProcCommand come from it, while createCommand uses
        /// IDbConnection.CreateCommand instead.
        /// </summary>
        private DbProviderFactory factory
        {
            get { return DbProviderFactories.GetFactory(ProviderName); }
        }

        #region Connection and commands

        /// An open connection.
        public IDbConnection GetConnection()
        {
            DbConnection connection = factory.CreateConnection();
            connection.ConnectionString = ConnectionString;
            // The connection is opened here and the caller owns it; Query, FillDataset and
            // GetEntrydt wrap it in using.
            connection.Open();
            return connection;
        }

        public DbCommand getSqlStringCommand(string commandText)
        {
            // The command has no connection yet; ExecuteDataset(connection, command) or
            // FillDataset(command, ...) attaches one.
            DbCommand command = factory.CreateCommand();
            command.CommandType = CommandType.Text;
            command.CommandText = commandText;
            return command;
        }

        public DbCommand getStoredProcCommand(string procedureName)
        {
            DbCommand command = factory.CreateCommand();
            command.CommandType = CommandType.StoredProcedure;
            // Only the ends are trimmed, so "[SaveBill]" becomes "SaveBill" but brackets inside a
            // name stay.
            command.CommandText = procedureName.Trim('[', ']');
            return command;
        }

        public void addInParameter(DbCommand command, string name, DbType dbType, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.DbType = dbType;
            // Null becomes DBNull.Value so that the provider sends SQL NULL instead of treating
            // the parameter as having no value.
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }

        private IDbCommand createCommand(IDbConnection connection, IDbTransaction transaction, CommandType commandType, string commandText)
        {
            IDbCommand command = connection.CreateCommand();
            // The transaction may be null. When a transaction is given, its callers pass
            // transaction.Connection so that the command and the transaction share one connection.
            command.Transaction = transaction;
            command.CommandType = commandType;
            command.CommandText = commandText;
            return command;
        }

        private DataSet fill(IDbCommand command, DataSet dataSet, string tableName)
        {
            DbDataAdapter adapter = factory.CreateDataAdapter();
            // The cast requires a DbCommand; any other IDbCommand throws InvalidCastException.
            adapter.SelectCommand = (DbCommand)command;
            // Without a table name the results get the adapter's default names (Table, Table1,
            // ...). With a name, they go to that table, which Fill creates if it is absent.
            if (tableName == null)
                adapter.Fill(dataSet);
            else
                adapter.Fill(dataSet, tableName);
            return dataSet;
        }

        #endregion

        #region Reading

        public DataSet ExecuteDataset(IDbConnection connection, CommandType commandType, string commandText)
        {
            // Each overload fills a fresh DataSet; Fill opens a closed connection itself and
            // closes it afterwards.
            return fill(createCommand(connection, null, commandType, commandText), new DataSet(), null);
        }

        public DataSet ExecuteDataset(IDbTransaction transaction, CommandType commandType, string commandText)
        {
            return fill(createCommand(transaction.Connection, transaction, commandType, commandText), new DataSet(), null);
        }

        public DataSet ExecuteDataset(IDbConnection connection, DbCommand command)
        {
            // Replaces any connection the command already had. Query sets the command's
            // transaction before it calls this.
            command.Connection = (DbConnection)connection;
            return fill(command, new DataSet(), null);
        }

        public object ExecuteScalar(IDbConnection connection, CommandType commandType, string commandText)
        {
            // Unlike Fill, ExecuteScalar and ExecuteNonQuery need a connection that is already
            // open.
            return createCommand(connection, null, commandType, commandText).ExecuteScalar();
        }

        public object ExecuteScalar(IDbTransaction transaction, CommandType commandType, string commandText)
        {
            return createCommand(transaction.Connection, transaction, commandType, commandText).ExecuteScalar();
        }

        public int ExecuteNonQuery(IDbConnection connection, CommandType commandType, string commandText)
        {
            return createCommand(connection, null, commandType, commandText).ExecuteNonQuery();
        }

        public int ExecuteNonQuery(IDbTransaction transaction, CommandType commandType, string commandText)
        {
            return createCommand(transaction.Connection, transaction, commandType, commandText).ExecuteNonQuery();
        }

        /// Runs SQL with the values as parameters @p0, @p1, ...: inside the caller's transaction or
        /// on its connection where it gives one, else on a connection of its own.
        internal static DataSet Query(IDbConnection connection, IDbTransaction transaction, string sql, params object[] values)
        {
            DataBase dataBase = new DataBase();
            // With neither a connection nor a transaction, it opens a connection of its own and
            // calls itself once with it. The DataSet is disconnected, so it stays usable after
            // using disposes that connection.
            if (connection == null && transaction == null)
            {
                using (IDbConnection ownConnection = dataBase.GetConnection())
                {
                    return Query(ownConnection, null, sql, values);
                }
            }
            DbCommand command = dataBase.getSqlStringCommand(sql);
            for (int i = 0; i < values.Length; i++)
            {
                object value = values[i];
                // The DbType follows each value's runtime type: DateTime, decimal, int and short
                // map to their own types, and anything else, null included, is sent as String. For
                // example, Query(null, null, "... BillMastId = @p0 AND R = @p1", "B1", 0) binds
                // @p0 as String "B1" and @p1 as Int32 0.
                DbType type = value is DateTime ? DbType.DateTime : value is decimal ? DbType.Decimal
                    : value is int ? DbType.Int32 : value is short ? DbType.Int16 : DbType.String;
                dataBase.addInParameter(command, "@p" + i, type, value);
            }
            // Set even when null, so a command run without a transaction carries none.
            command.Transaction = (DbTransaction)transaction;
            // When both are passed, the transaction's connection is used rather than the
            // connection argument.
            return dataBase.ExecuteDataset(transaction != null ? transaction.Connection : connection, command);
        }

        /// Fills one table of the DataSet from a command made by getSqlStringCommand.
        public void FillDataset(IDbCommand command, DataSet dataSet, string tableName)
        {
            // Any connection the command had is replaced by a new one, which is disposed once the
            // fill is done.
            using (IDbConnection connection = GetConnection())
            {
                command.Connection = connection;
                fill(command, dataSet, tableName);
            }
        }

        /// Fills the named tables of the DataSet from the result sets of the command text.
        public void FillDataset(IDbConnection connection, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames)
        {
            DbDataAdapter adapter = factory.CreateDataAdapter();
            adapter.SelectCommand = (DbCommand)createCommand(connection, null, commandType, commandText);
            for (int i = 0; i < tableNames.Length; i++)
                adapter.TableMappings.Add(i == 0 ? "Table" : "Table" + i, tableNames[i]);
            adapter.Fill(dataSet);
        }

        /// Fills every table of the DataSet that holds the id column with its rows of that id.
        public void FillDatasetByID(DataSet dataSet, IDbConnection connection, string idColumn, string id)
        {
            // fillTableByID skips tables that lack the id column or that the database does not
            // hold.
            foreach (DataTable table in dataSet.Tables)
                fillTableByID(table, connection, idColumn, id);
        }

        /// As above, for the tables named (include = 1) or for every table but those
        /// (include = 0).
        public void FillDatasetByID(DataSet dataSet, IDbConnection connection, string idColumn, string id, int include, params string[] tableNames)
        {
            List<string> names = new List<string>(tableNames);
            foreach (DataTable table in dataSet.Tables)
            {
                bool named = names.Exists(name => string.Equals(table.TableName, name, StringComparison.OrdinalIgnoreCase));
                // Table names are compared without regard to case. With include 1 only the named
                // tables are filled, and any other value of include fills every table not named.
                // For example, include 0 with "LogMast" fills all tables but LogMast.
                if (named == (include == 1))
                    fillTableByID(table, connection, idColumn, id);
            }
        }

        /// Fills the table from the command; where the command finds no row, one blank row
        /// carrying the id is added.
        public void FillDataSetByIDWithBlank(IDbCommand command, DataSet dataSet, string tableName, string idColumn, string id)
        {
            DataTable table = dataSet.Tables[tableName];
            // Cleared first, so the blank row is added only when the command itself returns no
            // row.
            table.Clear();
            FillDataset(command, dataSet, tableName);
            if (table.Rows.Count == 0)
            {
                DataRow row = table.NewRow();
                row[idColumn] = id;
                table.Rows.Add(row);
                // AcceptChanges leaves the blank row Unchanged, so updateDataSetDirect does not
                // insert it. An edit later makes it Modified, and it is then written as an UPDATE
                // on the id.
                row.AcceptChanges();
            }
        }

        private void fillTableByID(DataTable table, IDbConnection connection, string idColumn, string id)
        {
            // Tables that are skipped are also not cleared, so DataSet-only tables keep their
            // rows.
            if (!table.Columns.Contains(idColumn) || getTableColumns(table.TableName, connection, null) == null)
                return;
            // Cleared first so that rows of an earlier id do not remain. The table and column
            // names are placed in the SQL text, and only the id goes in as a parameter.
            table.Clear();
            IDbCommand command = createCommand(connection, null, CommandType.Text,
                "SELECT * FROM " + table.TableName + " WHERE " + idColumn + " = @id");
            addParameter(command, "@id", id);
            fill(command, table.DataSet, table.TableName);
        }

        /// The date and time of the database server.
        public DateTime GetEntrydt()
        {
            using (IDbConnection connection = GetConnection())
            {
                // The time comes from the server, whereas prepareDsForUpdation and the log stamps
                // use the client's DateTime.Now.
                return Convert.ToDateTime(ExecuteScalar(connection, CommandType.Text, "SELECT getdate()"));
            }
        }

        #endregion

        #region Writing

        /// Stamps the changed rows with the entry time before they are written; the stamps
        /// replaced are kept for rivertUpdateDs.
        public void prepareDsForUpdation(DataSet dataSet, string tableName, EntryEnum entry)
        {
            // One time is taken for the whole call, so all rows stamped together get the same EDt.
            DateTime entryDt = DateTime.Now;
            List<KeyValuePair<DataRow, object>> stamped = new List<KeyValuePair<DataRow, object>>();
            foreach (DataTable table in dataSet.Tables)
            {
                // Tables without an EDt column, or where it is read-only, are left as they are.
                if (!table.Columns.Contains("EDt") || table.Columns["EDt"].ReadOnly)
                    continue;
                foreach (DataRow row in table.Rows)
                {
                    // Only added and modified rows are stamped; deleted and unchanged rows keep
                    // what they have.
                    if (row.RowState == DataRowState.Added || row.RowState == DataRowState.Modified)
                    {
                        // The previous value, DBNull where a new row had none, is kept per row so
                        // that rivertUpdateDs can restore it.
                        stamped.Add(new KeyValuePair<DataRow, object>(row, row["EDt"]));
                        row["EDt"] = entryDt;
                    }
                }
            }
            // Kept on the DataSet itself so that rivertUpdateDs needs nothing but the DataSet;
            // calling this again replaces the earlier list.
            dataSet.ExtendedProperties[PreparedStamps] = stamped;
        }

        private const string PreparedStamps = "DataBase.PreparedStamps";

        public void prepareDsForUpdation(DataSet dataSet, string tableName, EntryEnum entry, IDbConnection connection)
        {
            prepareDsForUpdation(dataSet, tableName, entry);
        }

        /// Adds the log row of this change to the DataSet's LogMast table, written with the rest.
        public void TrackUpdate(DataSet dataSet, EntryEnum entry, IDbTransaction transaction, string tableName, string idColumn)
        {
            DataTable logTable = dataSet.Tables["LogMast"];
            DataTable table = dataSet.Tables[tableName];
            // Nothing is logged when the DataSet has no LogMast table or the named table is absent
            // or empty.
            if (logTable == null || table == null || table.Rows.Count == 0)
                return;
            // Only the first row is logged. A deleted row's id is read from its Original version,
            // because reading the Current version of a deleted row throws.
            DataRow row = table.Rows[0];
            DataRowVersion version = row.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Current;

            // Clearing removes any earlier unwritten log row outright, so LogMast holds only this
            // row and no deletion is written for the old one.
            logTable.Clear();
            DataRow logRow = logTable.NewRow();
            logRow["LogMastId"] = BusinessRules.BusinessHelper.NewPrimaryID("LogMast");
            logRow["TableName"] = table.TableName;
            logRow["FactId"] = row[idColumn, version];
            logRow["EntryType"] = (int)entry;
            logRow["LocId"] = Settings.locationInfo.locationID;
            logRow["UserId"] = Settings.userInfo.userId;
            logRow["UN"] = Settings.userInfo.userName;
            logRow["EDt"] = DateTime.Now;
            logTable.Rows.Add(logRow);
        }

        /// Writes every table of the DataSet inside the caller's transaction.
        public void UpdateDataset(DataSet dataSet, EntryEnum entry, IDbTransaction transaction)
        {
            updateDataSetDirect(dataSet, entry, transaction);
        }

        /// Writes every table of the DataSet; tableName and idColumn name its master table.
        public void UpdateDataset(DataSet dataSet, EntryEnum entry, IDbTransaction transaction, string tableName, string idColumn)
        {
            updateDataSetDirect(dataSet, entry, transaction);
        }

        /// Writes the added, changed and deleted rows of every table that the database holds.
        public void updateDataSetDirect(DataSet dataSet, EntryEnum entry, IDbTransaction transaction)
        {
            // Tables are written in the DataSet's order, with all rows of one table written before
            // the next table starts.
            foreach (DataTable table in dataSet.Tables)
            {
                // The transaction must not be null, because its connection also serves the column
                // lookup. Tables the database lacks get null and are never written.
                List<string> columns = getTableColumns(table.TableName, transaction.Connection, transaction);
                if (columns == null)
                    continue;
                string keyColumn = getKeyColumn(table);
                // This selection returns added, modified and deleted rows, and leaves out
                // unchanged rows.
                foreach (DataRow row in table.Select(null, null, DataViewRowState.Added | DataViewRowState.ModifiedCurrent | DataViewRowState.Deleted))
                    writeRow(row, columns, keyColumn, transaction);
                // Each table is accepted right after its rows are written, before the caller
                // commits. If the transaction later rolls back, tables already passed still show
                // as unchanged in memory.
                table.AcceptChanges();
            }
        }

        /// Records the changed master rows for the head office to take.
        public void UpdateDataForHO(DataSet dataSet, EntryEnum entry, IDbTransaction transaction, string tableName, string idColumn)
        {
            // A missing table does nothing. Otherwise each row of the table, whatever its
            // RowState, gives one DataForHO insert.
            DataTable table = dataSet.Tables[tableName];
            if (table == null)
                return;
            foreach (DataRow row in table.Rows)
            {
                IDbCommand command = createCommand(transaction.Connection, transaction, CommandType.Text,
                    "INSERT INTO DataForHO (DataForHOId, TableName, FactId, EntryType, LocId, EDt) VALUES (@id, @table, @fact, @entry, @loc, @edt)");
                // Each record gets its own new id, and EDt takes the client's clock.
                addParameter(command, "@id", BusinessRules.BusinessHelper.NewPrimaryID("DataForHO"));
                addParameter(command, "@table", table.TableName);
                addParameter(command, "@fact", row[idColumn].ToString());
                addParameter(command, "@entry", (int)entry);
                addParameter(command, "@loc", Settings.locationInfo.locationID);
                addParameter(command, "@edt", DateTime.Now);
                command.ExecuteNonQuery();
            }
        }

        /// Writes the DataSet in a transaction of its own, without any check.
        public void postanyway(DataSet dataSet, EntryEnum entry)
        {
            using (IDbConnection connection = GetConnection())
            {
                // If updateDataSetDirect throws, Commit is skipped and the transaction is not
                // committed when the connection is disposed.
                IDbTransaction transaction = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                updateDataSetDirect(dataSet, entry, transaction);
                transaction.Commit();
            }
        }

        /// Takes back what prepareDsForUpdation did to the DataSet, when the post is refused.
        public void rivertUpdateDs(DataSet dataSet)
        {
            // Nothing to restore when prepareDsForUpdation was not called or the stamps were
            // already restored.
            List<KeyValuePair<DataRow, object>> stamped = dataSet.ExtendedProperties[PreparedStamps] as List<KeyValuePair<DataRow, object>>;
            if (stamped == null)
                return;
            foreach (KeyValuePair<DataRow, object> stamp in stamped)
            {
                // Deleted and detached rows are skipped because their values can no longer be set.
                // A DBNull stamp is restored only where the column allows nulls; otherwise the new
                // stamp stays.
                if (stamp.Key.RowState != DataRowState.Deleted && stamp.Key.RowState != DataRowState.Detached
                    && (stamp.Value != DBNull.Value || stamp.Key.Table.Columns["EDt"].AllowDBNull))
                    stamp.Key["EDt"] = stamp.Value;
            }
            // Removed so that a second call does nothing.
            dataSet.ExtendedProperties.Remove(PreparedStamps);
        }

        private void writeRow(DataRow row, List<string> columns, string keyColumn, IDbTransaction transaction)
        {
            IDbCommand command = createCommand(transaction.Connection, transaction, CommandType.Text, null);
            StringBuilder sql = new StringBuilder();
            string table = row.Table.TableName;
            if (row.RowState == DataRowState.Deleted)
            {
                sql.Append("DELETE FROM ").Append(table).Append(" WHERE ").Append(keyColumn).Append(" = @key");
                // A deleted row is keyed on its Original value, the only version such a row still
                // has.
                addParameter(command, "@key", row[keyColumn, DataRowVersion.Original]);
            }
            else
            {
                List<string> names = new List<string>();
                foreach (DataColumn column in row.Table.Columns)
                {
                    // Only DataSet columns that the database table also has are written, compared
                    // in lower case.
                    if (columns.Contains(column.ColumnName.ToLowerInvariant()))
                    {
                        names.Add(column.ColumnName);
                        // Parameters are numbered from @p1 in the order of the kept columns, so
                        // the column list and the @p list line up. For example, with BillMastId
                        // and Dt kept, an insert becomes INSERT INTO BillMast (BillMastId, Dt)
                        // VALUES (@p1, @p2).
                        addParameter(command, "@p" + names.Count, row[column]);
                    }
                }
                if (row.RowState == DataRowState.Added)
                {
                    sql.Append("INSERT INTO ").Append(table).Append(" (").Append(string.Join(", ", names)).Append(") VALUES (");
                    for (int i = 1; i <= names.Count; i++)
                        sql.Append(i > 1 ? ", " : "").Append("@p").Append(i);
                    sql.Append(")");
                }
                else
                {
                    sql.Append("UPDATE ").Append(table).Append(" SET ");
                    for (int i = 1; i <= names.Count; i++)
                        sql.Append(i > 1 ? ", " : "").Append(names[i - 1]).Append(" = @p").Append(i);
                    sql.Append(" WHERE ").Append(keyColumn).Append(" = @key");
                    // The key is matched on its Original value, so an update that changes the key
                    // still finds the stored row, and the new key goes out among the SET columns.
                    addParameter(command, "@key", row[keyColumn, DataRowVersion.Original]);
                }
            }
            command.CommandText = sql.ToString();
            // A row that matches nothing affects zero rows without an error, since the returned
            // count is not checked.
            command.ExecuteNonQuery();
        }

        private static string getKeyColumn(DataTable table)
        {
            // The key is a single-column primary key if there is one. Otherwise it is a column
            // named after the table plus "Id", matched without regard to case and returned in the
            // column's own spelling, so BillMast finds BillmastId. Failing both, it is the first
            // column.
            if (table.PrimaryKey.Length == 1)
                return table.PrimaryKey[0].ColumnName;
            if (table.Columns.Contains(table.TableName + "Id"))
                return table.Columns[table.TableName + "Id"].ColumnName;
            return table.Columns[0].ColumnName;
        }

        /// The lower-case column names of a database table, or null where there is no such table.
        private List<string> getTableColumns(string tableName, IDbConnection connection, IDbTransaction transaction)
        {
            // The lock covers only the cache itself. Two threads may both query a table that is
            // not cached yet, and the later store wins with the same list.
            lock (tableColumns)
            {
                if (tableColumns.ContainsKey(tableName))
                    return tableColumns[tableName];
            }
            IDbCommand command = createCommand(connection, transaction, CommandType.Text,
                "SELECT column_name FROM information_schema.columns WHERE lower(table_name) = lower(@table) AND table_schema NOT IN ('pg_catalog', 'information_schema')");
            addParameter(command, "@table", tableName);
            List<string> columns = new List<string>();
            using (IDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                    columns.Add(reader.GetString(0).ToLowerInvariant());
            }
            // An empty result is cached as null, which callers read as no such table, and that
            // null stays cached for as long as the process runs.
            if (columns.Count == 0)
                columns = null;
            lock (tableColumns)
            {
                tableColumns[tableName] = columns;
            }
            return columns;
        }

        /// <summary>
        /// Unlike addInParameter, this sets no DbType, so the provider infers the type from the
        /// value.
        /// </summary>
        private static void addParameter(IDbCommand command, string name, object value)
        {
            IDbDataParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }

        #endregion
    }
}
