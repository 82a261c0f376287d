// Stand-in for System.Data.OleDb.OleDbConnection (Jet provider): opens the file named by
// "Data Source=" in the Jet connection string as a SQLite database through Mono.Data.Sqlite.
using System;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace OleDbSqlite
{
    public sealed class OleDbConnection : DbConnection
    {
        private string connectionString;
        private SqliteConnection sqlite;

        public OleDbConnection()
        {
        }

        public OleDbConnection(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }

        public override string DataSource
        {
            get
            {
                foreach (string part in (connectionString ?? "").Split(';'))
                {
                    int equals = part.IndexOf('=');
                    if (equals > 0 && part.Substring(0, equals).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                    {
                        return part.Substring(equals + 1).Trim().Trim('"');
                    }
                }
                return "";
            }
        }

        public override string Database
        {
            get { return DataSource; }
        }

        public override string ServerVersion
        {
            get { return "SQLite " + SqliteConnection.SQLiteVersion; }
        }

        public override ConnectionState State
        {
            get { return sqlite == null ? ConnectionState.Closed : sqlite.State; }
        }

        internal SqliteConnection Sqlite
        {
            get { return sqlite; }
        }

        /// <summary>
        /// Like Jet, a database file that does not exist is not created.
        /// </summary>
        public override void Open()
        {
            if (!System.IO.File.Exists(DataSource))
            {
                throw new OleDbException(string.Format("Could not find file '{0}'.", DataSource), null);
            }
            sqlite = new SqliteConnection("Data Source=" + DataSource + ";Version=3;Pooling=False;Enlist=N;Default Timeout=30");
            sqlite.Open();
        }

        public override void Close()
        {
            if (sqlite != null)
            {
                sqlite.Close();
                sqlite.Dispose();
                sqlite = null;
            }
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // Before Open, sqlite is null and this throws NullReferenceException, whereas OleDb
            // throws InvalidOperationException for a connection that is not open.
            return sqlite.BeginTransaction(isolationLevel);
        }

        protected override DbCommand CreateDbCommand()
        {
            return new OleDbCommand(null, this);
        }

        /// <summary>
        /// The "Columns" collection with the restrictions catalog, schema, table, column.
        /// </summary>
        public override DataTable GetSchema(string collectionName, string[] restrictionValues)
        {
            // This stub ignores collectionName and always builds three string columns for the
            // table in restrictionValues[2]. OleDb gives each named schema collection its own,
            // fuller set of columns.
            DataTable columns = new DataTable(collectionName);
            columns.Columns.Add("TABLE_NAME", typeof(string));
            columns.Columns.Add("COLUMN_NAME", typeof(string));
            columns.Columns.Add("DATA_TYPE", typeof(string));
            using (SqliteCommand command = sqlite.CreateCommand())
            {
                command.CommandText = "PRAGMA table_info([" + restrictionValues[2] + "])";
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string name = reader.GetString(1);
                        if (restrictionValues.Length < 4 || restrictionValues[3] == null || restrictionValues[3] == name)
                        {
                            columns.Rows.Add(restrictionValues[2], name, reader.GetString(2));
                        }
                    }
                }
            }
            return columns;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
            base.Dispose(disposing);
        }
    }
}
