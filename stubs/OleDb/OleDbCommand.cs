// Stand-in for System.Data.OleDb.OleDbCommand (Jet provider): runs the Jet SQL, turned into
// SQLite SQL by JetSql, on the SQLite connection; ? markers are bound by position. Like a Jet
// Date/Time field, a date and time value keeps whole seconds.
using System;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace OleDbSqlite
{
    public sealed class OleDbCommand : DbCommand
    {
        private string commandText;
        private OleDbConnection connection;
        private OleDbParameterCollection parameters = new OleDbParameterCollection();

        public OleDbCommand()
        {
        }

        public OleDbCommand(string commandText)
        {
            this.commandText = commandText;
        }

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            this.commandText = commandText;
            this.connection = connection;
        }

        public override string CommandText
        {
            get { return commandText; }
            set { commandText = value; }
        }

        /// <summary>
        /// Defaults to 0 here and is never passed to SQLite, whereas in System.Data.OleDb it
        /// defaults to 30 seconds.
        /// </summary>
        public override int CommandTimeout { get; set; }

        /// <summary>
        /// Always Text, and a set is ignored, unlike OleDbCommand, which keeps StoredProcedure or
        /// TableDirect.
        /// </summary>
        public override CommandType CommandType
        {
            get { return CommandType.Text; }
            set { }
        }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new OleDbConnection Connection
        {
            get { return connection; }
            set { connection = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { connection = (OleDbConnection)value; }
        }

        public new OleDbParameterCollection Parameters
        {
            get { return parameters; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return parameters; }
        }

        /// <summary>
        /// Stored but never handed to the SQLite command, so it has no effect here.
        /// </summary>
        protected override DbTransaction DbTransaction { get; set; }

        /// <summary>
        /// Does nothing, unlike OleDbCommand, which tries to cancel a running command.
        /// </summary>
        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new OleDbParameter();
        }

        private SqliteCommand CreateSqliteCommand()
        {
            if (connection == null || connection.State != ConnectionState.Open)
            {
                throw new InvalidOperationException("The connection is not open.");
            }
            SqliteCommand command = connection.Sqlite.CreateCommand();
            command.CommandText = JetSql.ToSqlite(commandText);
            foreach (OleDbParameter parameter in parameters)
            {
                SqliteParameter sqliteParameter = command.CreateParameter();
                object value = parameter.Value ?? DBNull.Value;
                if (value is DateTime)
                {
                    DateTime time = (DateTime)value;
                    value = time.AddTicks(-(time.Ticks % TimeSpan.TicksPerSecond));
                }
                sqliteParameter.Value = value;
                command.Parameters.Add(sqliteParameter);
            }
            return command;
        }

        public override int ExecuteNonQuery()
        {
            try
            {
                using (SqliteCommand command = CreateSqliteCommand())
                {
                    return command.ExecuteNonQuery();
                }
            }
            catch (SqliteException exception)
            {
                throw new OleDbException(exception.Message, exception);
            }
        }

        public override object ExecuteScalar()
        {
            using (OleDbDataReader reader = ExecuteReader())
            {
                return reader.Read() ? reader.GetValue(0) : null;
            }
        }

        public new OleDbDataReader ExecuteReader()
        {
            return (OleDbDataReader)ExecuteDbDataReader(CommandBehavior.Default);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            try
            {
                SqliteCommand command = CreateSqliteCommand();
                return new OleDbDataReader(command.ExecuteReader(behavior), command);
            }
            catch (SqliteException exception)
            {
                throw new OleDbException(exception.Message, exception);
            }
        }
    }
}
