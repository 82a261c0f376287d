using System;
using System.IO;
using OleDbSqlite;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    /// <summary>
    /// Makes a new logging database from the schema file shipped with the server (Logging.sql):
    /// the tables and the rows the server updates but never inserts.
    /// </summary>
    internal static class DatabaseSchema
    {
        private const string SCHEMA_FILE = "Logging.sql";

        /// <summary>
        /// Makes the database file when it does not exist yet. Each ? in the schema is the
        /// default overflow folder.
        /// </summary>
        public static void Create(string file)
        {
            if (File.Exists(file))
            {
                return;
            }

            try
            {
                string schema = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(DatabaseSchema).Assembly.Location), SCHEMA_FILE));
                File.Create(file).Close();
                using (OleDbConnection connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + file))
                {
                    connection.Open();
                    foreach (string statement in schema.Split(new string[] { ";" + Environment.NewLine, ";\n" }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string text = RemoveComments(statement);
                        if (text.Length > 0)
                        {
                            OleDbCommand command = new OleDbCommand(text, connection);
                            for (int index = text.IndexOf('?'); index >= 0; index = text.IndexOf('?', index + 1))
                            {
                                command.Parameters.AddWithValue("@folder", ExpirationInformation.Default.OverflowFolder);
                            }
                            command.ExecuteNonQuery();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                ServerApplication.getInstance().Log(string.Format("Failed to create the database {0}: {1}", file, exception.ToString()));
            }
        }

        private static string RemoveComments(string statement)
        {
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            foreach (string line in statement.Split('\n'))
            {
                if (!line.TrimStart().StartsWith("--"))
                {
                    text.AppendLine(line);
                }
            }
            return text.ToString().Trim();
        }
    }
}
