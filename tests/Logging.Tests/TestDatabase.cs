using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using Ixdalin.PRAESENSA.LoggingApplication.Server;
using OleDbSqlite;

namespace Logging.Tests
{
    /// <summary>
    /// A logging database made from the server's schema file in a folder of its own.
    /// </summary>
    sealed class TestDatabase : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "logging-tests-" + Guid.NewGuid().ToString("N"));

        public TestDatabase()
        {
            Directory.CreateDirectory(Folder);
            DatabaseSchema.Create(File);
        }

        public string File { get { return Path.Combine(Folder, "Logging.mdb"); } }

        private static readonly string ServerFolder = Path.Combine(Path.GetTempPath(), "logging-tests-server-" + Process.GetCurrentProcess().Id);

        /// <summary>
        /// The server's own database (the one its options name) exists, as after a first start: the options
        /// (in the isolated storage below the XDG config folder) and the database are in a temporary folder.
        /// </summary>
        public static void EnsureServerDatabase()
        {
            if (Environment.GetEnvironmentVariable("XDG_CONFIG_HOME") != ServerFolder)
            {
                Directory.CreateDirectory(ServerFolder);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ServerFolder);
                // Written before the server reads them, so that it never makes a database at its default location.
                DatabaseOptions options = (DatabaseOptions)FormatterServices.GetUninitializedObject(typeof(DatabaseOptions));
                options.File = Path.Combine(ServerFolder, "Logging.mdb");
                options.CriticalSize = 1536;
                options.MaxRecentEvents = 2000;
            }
            DatabaseSchema.Create(new DatabaseOptions().File);
        }

        public ExpirationInformation Expiration(int days)
        {
            return new ExpirationInformation(days, (int)ExpirationUnit.Day, true, Folder + Path.DirectorySeparatorChar, 1000);
        }

        public int Execute(string sql, params object[] values)
        {
            using (OleDbConnection connection = new OleDbConnection("Data Source=" + File))
            {
                connection.Open();
                OleDbCommand command = new OleDbCommand(sql, connection);
                foreach (object value in values)
                {
                    command.Parameters.AddWithValue("?", value);
                }
                return Convert.ToInt32(command.ExecuteScalar() ?? 0);
            }
        }

        public void AddGeneralEvent(string system, DateTime time, int id)
        {
            Execute("INSERT INTO [General Events] VALUES (?, 'Test', ?, '', '', ?)", system, time, id);
        }

        public void Dispose()
        {
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
