/*
 * Upgrades a Jet (.mdb) logging database in place from schema version 1.0 to 1.1. The constructor
 * only builds an OLE DB connection string and stores the file path. Convert then reads the stored
 * version and copies the file to a numbered backup. It opens the connection, adds a CallID column
 * to the Call Events table and rewrites the version row, stopping at the first failure. Helpers
 * that use the shared connection either open and close it themselves or run while Convert holds it
 * open. The bool helpers catch their own exceptions and return true to signal failure.
 */
using System;
using System.Text;
using OleDbSqlite;
using System.Data;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    class DatabaseConvert
    {
        /// <summary>
        /// Single connection used by getDatabaseVersion and by Convert; it is closed between calls,
        /// so each user has to open it first.
        /// </summary>
        private OleDbConnection connection;

        private string databaseOriginalFilename;
        private string databaseBackupFilename;

        /// <summary>
        /// Cached version string: null until Convert or the DatabaseVersion property reads it, and
        /// empty when that read fails.
        /// </summary>
        private string databaseVersion;
        private const string databaseVersion_V100 = "1.0";
        private const string databaseVersion_V110 = "1.1";

        public DatabaseConvert(string databasePath)
        {
            // Each local becomes one Jet OLE DB property value in the connection string built
            // below; the empty ones produce properties with no value.
            string write_buffer_size = "2";
            string registry_path = "";
            string locking_mode = "1";
            string database_password = "";
            string engine_type = "5";
            string bulk_transactions = "1";
            string provider = "Microsoft.Jet.OLEDB.4.0";
            string system_database = "";
            string extended_properties = "";
            string mode = "Share Deny None";
            string new_database_password = "";
            string create_system_database = "False";
            string locale_on_compact = "False";
            string compact_without_replica = "False";
            string user_id = "Admin";
            string encrypt_database = "False";

            // Build connection string.
            string connectionProperties = "Jet OLEDB:Global Partial Bulk Ops=" + write_buffer_size +
                ";Jet OLEDB:Registry Path=" + registry_path +
                ";Jet OLEDB:Database Locking Mode=" + locking_mode +
                ";Jet OLEDB:Database Password=" + ";Password=" + database_password +
                ";Jet OLEDB:Engine Type=" + engine_type +
                ";Jet OLEDB:Global Bulk Transactions=" + bulk_transactions +
                ";Provider=\"" + provider +
                "\";Jet OLEDB:System database=" + system_database +
                ";Jet OLEDB:SFP=False;Extended Properties=" + extended_properties +
                ";Mode=" + mode +
                ";Jet OLEDB:New Database Password=" + new_database_password +
                ";Jet OLEDB:Create System Database=" + create_system_database +
                ";Jet OLEDB:Don't Copy Locale on Compact=" + locale_on_compact +
                ";Jet OLEDB:Compact Without Replica Repair=" + compact_without_replica +
                ";User ID=" + user_id +
                ";Jet OLEDB:Encrypt Database=" + encrypt_database + ";";

            // Data Source is appended after the trailing semicolon of the property list, so the
            // string ends with ...;Jet OLEDB:Encrypt Database=False;Data Source=<path>.
            StringBuilder connectionString = new StringBuilder(string.Format("{0}Data Source={1}", connectionProperties, databasePath));

            connection = new OleDbConnection(connectionString.ToString());
            // Kept so createDatabaseBackup can copy the file and DatabaseOriginalFilename can
            // report its name.
            databaseOriginalFilename = databasePath;
        }

        ~DatabaseConvert()
        {
        }

        /// <summary>
        /// Returns true on failure and false on success. Only the 1.0 to 1.1 step is handled: any
        /// other pair returns true without touching the file, including a file already at 1.1 or
        /// one whose version read back empty.
        /// </summary>
        public bool Convert(string toVersion)
        {
            bool bHasError = false;

            databaseVersion = getDatabaseVersion();

            try
            {
                if (toVersion == databaseVersion_V110 && databaseVersion == databaseVersion_V100)
                {
                    // The backup is taken before the connection opens, so the copy is of the
                    // unmodified file. If the copy fails, the connection is still opened and
                    // closed, but no schema change runs.
                    bHasError = createDatabaseBackup();

                    connection.Open();

                    if (bHasError == false)
                    {
                        bHasError = addColumnToTable(ref connection, "Call Events", "CallID", "LONG");
                    }
                    if (bHasError == false)
                    {
                        bHasError = updateDatabaseVersion(ref connection, databaseVersion, toVersion);
                    }
                    // Skipped when Open throws; the catch below then only sets the error flag.
                    connection.Close();
                }
                else
                {
                    bHasError = true;
                }
            }
            catch (Exception)
            {
                bHasError = true;
            }

            return bHasError;
        }

        // Accessors.
        public string DatabaseVersion
        {
            get
            {
                // Read on first access only; an empty result from a failed read is not null, so
                // later accesses return it again without retrying.
                if (databaseVersion == null)
                {
                    databaseVersion = getDatabaseVersion();
                }
                
                return databaseVersion;
            }
        }

        // Get database version.
        private string getDatabaseVersion()
        {
            // Stays empty when the table has no rows, when the first value is DBNull, or when any
            // exception occurs, so callers cannot tell these cases apart.
            string strDatabaseVersion = "";

            try
            {
                connection.Open();

                // TOP 1 yields a single row; if the table holds several version rows, which one is
                // returned depends on the engine's row order.
                OleDbCommand command = new OleDbCommand("SELECT TOP 1 [Database Version] FROM [Database Version]", connection);

                OleDbDataReader reader = command.ExecuteReader();

                if (reader.Read())
                {
                    if (reader[0] != System.DBNull.Value)
                    {
                        strDatabaseVersion = reader[0].ToString();
                    }
                }

                reader.Dispose();
                command.Dispose();

                connection.Close();
            }
            catch (Exception)
            {
            }
            
            return strDatabaseVersion;
        }

        // Accessors.
        public string DatabaseOriginalFilename
        {
            get
            {
                return System.IO.Path.GetFileName(databaseOriginalFilename);
            }
        }

        // Accessors.
        public string DatabaseBackupFilename
        {
            get
            {
                // The field is null until a backup succeeds, and Path.GetFileName passes null
                // through, so this returns null before then.
                return System.IO.Path.GetFileName(databaseBackupFilename);
            }
        }

        /// <summary>
        /// Copy the database into a file so we could restore it later if something went wrong with the conversion process.
        /// </summary>
        private bool createDatabaseBackup()
        {
            // Probes numbered names until one is free: for C:\Data\Logging.mdb it tries
            // C:\Data\Logging0.old.mdb, then C:\Data\Logging1.old.mdb, and so on.
            ushort count = 0;
            string filename = "";
            do
            {
                filename = System.IO.Path.ChangeExtension(databaseOriginalFilename, null) + count + ".old" + System.IO.Path.GetExtension(databaseOriginalFilename);
                ++count;
            }
            while (System.IO.File.Exists(filename) == true);

            try
            {
                // File.Copy without overwrite; a failed copy returns true and leaves
                // databaseBackupFilename unset.
                System.IO.File.Copy(databaseOriginalFilename, filename);
            }
            catch (Exception)
            {
                return true;
            }

            databaseBackupFilename = filename;

            return false;
        }

        /// <summary>
        /// Returns true only when the schema query or the ALTER TABLE throws. When a matching
        /// column is found, the ALTER is skipped and the method still returns false, so repeating
        /// the step counts as success.
        /// </summary>
        private bool addColumnToTable(ref OleDbConnection connection, string tableName, string columnName, string fieldType)
        {
            bool bHasError = false;

            try
            {
                // Check if field exists first.
                string[] restrictions = { null, null, "Call Events", null };
                // Only the third restriction is set, which filters the returned column list by
                // table name.
                DataTable columns = connection.GetSchema("Columns", restrictions);

                foreach (DataRow column in columns.Rows)
                {
                    if (column["COLUMN_NAME"].ToString() == columnName)
                    {
                        // Used here as a found flag rather than as an error; it only decides
                        // whether the ALTER runs.
                        bHasError = true;
                        break;
                    }
                }

                if (bHasError == false)
                {
                    // Brackets let names contain spaces, e.g. ALTER TABLE [Call Events] ADD COLUMN
                    // [CallID] LONG NULL.
                    OleDbCommand command = new OleDbCommand("ALTER TABLE [" + tableName + "] ADD COLUMN [" + columnName + "] " + fieldType + " NULL", connection);

                    command.ExecuteNonQuery();

                    command.Dispose();
                }
            }
            catch (Exception)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Changes only rows whose version equals fromVersion, so a repeated run after success
        /// changes nothing. Returns true only if the command throws.
        /// </summary>
        private bool updateDatabaseVersion(ref OleDbConnection connection, string fromVersion, string toVersion)
        {
            // Let's update the database version number.
            string command = "UPDATE [Database Version] SET [Database Version] = ? WHERE [Database Version] = ?";
            try
            {
                OleDbCommand updateCmd = new OleDbCommand(command, connection);
                // The ? placeholders are filled in the order the parameters are added: the new
                // version first for SET, then the old version for WHERE.
                updateCmd.Parameters.AddWithValue("@toVersion", toVersion);
                updateCmd.Parameters.AddWithValue("@fromVersion", fromVersion);
                updateCmd.ExecuteNonQuery();
                updateCmd.Dispose();
            }
            catch (Exception)
            {
                return true;
            }

            return false;
        }
    }
}
