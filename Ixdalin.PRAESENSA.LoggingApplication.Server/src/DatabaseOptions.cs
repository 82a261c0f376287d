/*
 * Holds the logging database's location and three sizing settings, and persists them as four text
 * lines in a per-user, per-assembly isolated storage file. The constructor first picks a default
 * folder: a company-named folder under the common application data directory if it exists,
 * otherwise the executable's directory. It then reads the stored lines. If any line is missing or
 * unreadable, defaults fill the gaps, DatabaseSchema.Create runs on the resulting file path and
 * the full set is written back. After that, each of the three property setters rewrites the whole
 * storage file as soon as its value is assigned.
 */
namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    using System;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Windows.Forms;
    using Ixdalin.PRAESENSA.LoggingApplication.Library;

    /// <summary>
    /// Contain options for DatabaseManager.
    /// </summary>
    class DatabaseOptions
    {
        private string m_defaultDatabaseLocation;
        /// <summary>
        /// Formatted with the common application data folder and the brand's short company name,
        /// giving a path of the form {common data folder}\{company}\ followed by the fixed folder
        /// name.
        /// </summary>
        private const string DEFAULT_DATABASE_PATH = "{0}\\{1}\\PRAESENSA Logging Server";
        private const string DEFAULT_DATABASE_FILE = "Logging.mdb";
        /// <summary>
        /// Name of the isolated storage file that both ReadOptions and WriteOptions use.
        /// </summary>
        private const string STORAGE_NAME = "db";
        private const int DEFAULT_CRITICAL_SIZE = 1536;
        /// <summary>
        /// Location and name of the database.
        /// </summary>
        private string file;
        /// <summary>
        /// When the size of the database reach this number, it will be optimized to save time.
        /// </summary>
        private int criticalSize;

        private const int DEFAULT_MAX_RECENT_EVENTS = 2000;
        private int maxRecentEvents;

        private const int DEFAULT_HISTORICAL_BLOCK_SIZE = 10000;
        private int historicalBlockSize;

        public DatabaseOptions()
        {
            m_defaultDatabaseLocation = string.Format(DEFAULT_DATABASE_PATH,Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),BrandInfo.getInstance().CompanyShort);

            // The default folder is used only if it already exists; it is never created here, so
            // without it the directory holding the executable is used instead.
            if (Directory.Exists(m_defaultDatabaseLocation) == false)
            {
                m_defaultDatabaseLocation = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
            }
            // After a false return, all four fields hold stored or default values. False means at
            // least one default was used, so the schema is created at the chosen path before the
            // settings are saved.
            if (!ReadOptions())
            {
                DatabaseSchema.Create(this.file);
                WriteOptions();
            }
        }

        /// <summary>
        /// Returns the short name of the file.
        /// </summary>
        /// <value>The short name of the file.</value>
        public string FileShort
        {
            get
            {
                // Separators are normalised to backslashes first, so a/b/Logging.mdb and
                // a\b\Logging.mdb both yield Logging.mdb. A value with no separator yields an
                // empty string rather than the value itself.
                string path = this.File.Replace("/", "\\");

                int index = path.LastIndexOf("\\");

                if (index >= 0)
                {
                    path = path.Substring(index + 1);
                }
                else
                {
                    path = string.Empty;
                }

                return path;
            }
        }

        public string Path
        {
            get
            {
                string file = this.File;
                string fileShort = this.FileShort;
                string path = string.Empty;

                // Cuts the short name off File and keeps the trailing separator:
                // C:\Data\Logging.mdb gives C:\Data\. When FileShort is empty, the whole File
                // value is returned.
                if (!string.IsNullOrEmpty(fileShort))
                {
                    // Searching the unnormalised File still finds the short name, because the
                    // short name itself contains no separator.
                    int index = file.LastIndexOf(fileShort);
                    path = file.Substring(0, index);
                }
                else
                {
                    path = file;
                }
                return path;
            }
        }

        /// <summary>
        /// Gets or sets the location and name of the database.
        /// </summary>
        /// <value>The location and name of the database.</value>
        public string File
        {
            get
            {
                return this.file;
            }
            set
            {
                this.file = value;

                // Assigning persists immediately, and WriteOptions rewrites all four values, not
                // just this one; the same holds for the other two setters.
                this.WriteOptions();
            }
        }

        /// <summary>
        /// Gets or sets the critical size.
        /// </summary>
        /// <value>The critical size.</value>
        public int CriticalSize
        {
            get
            {
                return this.criticalSize;
            }
            set
            {
                this.criticalSize = value;

                this.WriteOptions();
            }
        }

        public int MaxRecentEvents
        {
            get
            {
                return this.maxRecentEvents;
            }
            set
            {
                this.maxRecentEvents = value;

                this.WriteOptions();
            }
        }

        public int HistoricalBlockSize
        {
            // Has no setter, so it changes only through the fourth stored line read at
            // construction.
            get
            {
                return this.historicalBlockSize;
            }
        }

        /// <summary>
        /// Reads the options.
        /// </summary>
        /// <remarks>Use of isolated storage safeguards against incompatible code activation (different settings from different machines)</remarks>
        private bool ReadOptions()
        {
            // Cleared whenever any value falls back to its default, which tells the constructor to
            // create the schema and rewrite storage.
            bool success = true;

            try
            {
                using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForAssembly())
                {
                    IsolatedStorageFileStream file = null;
                    StreamReader reader = null;

                    try
                    {
                        file = new IsolatedStorageFileStream(DatabaseOptions.STORAGE_NAME, FileMode.Open, FileAccess.Read, isoStore);
                        reader = new StreamReader(file);

                        string item = reader.ReadLine();
                        // Lines are read in the fixed order path, critical size, max recent
                        // events, historical block size, the same order WriteOptions uses. A short
                        // file keeps what it has and defaults the rest; one holding only a path
                        // keeps that path and defaults all three numbers.
                        if (item != null)
                        {
                            this.file = item;
                        }
                        else
                        {
                            this.file = System.IO.Path.Combine(this.m_defaultDatabaseLocation, DatabaseOptions.DEFAULT_DATABASE_FILE);
                            success = false;
                        }
                        item = reader.ReadLine();
                        if (item != null)
                        {
                            // A non-numeric line throws FormatException. The handler below resets
                            // every value, including a path that was already read.
                            this.criticalSize = int.Parse(item);
                        }
                        else
                        {
                            this.criticalSize = DEFAULT_CRITICAL_SIZE;
                            success = false;
                        }

                        item = reader.ReadLine();
                        if (item != null)
                        {
                            this.maxRecentEvents = int.Parse(item);
                        }
                        else
                        {
                            this.maxRecentEvents = DatabaseOptions.DEFAULT_MAX_RECENT_EVENTS;
                            success = false;
                        }

                        item = reader.ReadLine();
                        if (item != null)
                        {
                            this.historicalBlockSize = int.Parse(item);
                        }
                        else
                        {
                            this.historicalBlockSize = DatabaseOptions.DEFAULT_HISTORICAL_BLOCK_SIZE;
                            success = false;
                        }
                    }
                    catch (FileNotFoundException)
                    {
                        // No stored options exist yet, the first-run case, so every value takes
                        // its default.
                        this.file = System.IO.Path.Combine(this.m_defaultDatabaseLocation, DatabaseOptions.DEFAULT_DATABASE_FILE);
                        this.criticalSize = DEFAULT_CRITICAL_SIZE;
                        this.maxRecentEvents = DatabaseOptions.DEFAULT_MAX_RECENT_EVENTS;
                        this.historicalBlockSize = DatabaseOptions.DEFAULT_HISTORICAL_BLOCK_SIZE;
                        success = false;
                    }
                    catch (FormatException)
                    {
                        this.file = System.IO.Path.Combine(this.m_defaultDatabaseLocation, DatabaseOptions.DEFAULT_DATABASE_FILE);
                        this.criticalSize = DEFAULT_CRITICAL_SIZE;
                        this.maxRecentEvents = DatabaseOptions.DEFAULT_MAX_RECENT_EVENTS;
                        this.historicalBlockSize = DatabaseOptions.DEFAULT_HISTORICAL_BLOCK_SIZE;
                        success = false;
                    }
                    finally
                    {
                        if (reader != null)
                        {
                            // Closing the reader also closes its underlying stream, so the stream
                            // reference is cleared to avoid closing it a second time.
                            reader.Close();
                            file = null;
                        }

                        // The stream is still non-null here only when it opened but the reader was
                        // never created.
                        if (file != null)
                        {
                            file.Close();
                        }
                    }
                }
            }
            catch (IsolatedStorageException)
            {
                // Isolated storage itself could not be used, so the options run on defaults.
                this.file = System.IO.Path.Combine(this.m_defaultDatabaseLocation, DatabaseOptions.DEFAULT_DATABASE_FILE);
                this.criticalSize = DEFAULT_CRITICAL_SIZE;
                this.maxRecentEvents = DatabaseOptions.DEFAULT_MAX_RECENT_EVENTS;
                this.historicalBlockSize = DatabaseOptions.DEFAULT_HISTORICAL_BLOCK_SIZE;
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Writes the options.
        /// </summary>
        /// <remarks>Use of isolated storage safeguards against incompatible code activation (different settings from different machines)</remarks>
        private void WriteOptions()
        {
            IsolatedStorageFile isoStore = null;
            IsolatedStorageFileStream file = null;
            StreamWriter writer = null;

            try
            {
                isoStore = IsolatedStorageFile.GetUserStoreForAssembly();

                // OpenOrCreate lets the first save create the file and later saves write into the
                // existing one from its start.
                file = new IsolatedStorageFileStream(DatabaseOptions.STORAGE_NAME, FileMode.OpenOrCreate, FileAccess.Write, isoStore);

                writer = new StreamWriter(file);

                // Same order in which ReadOptions reads the lines; changing one of the two methods
                // requires changing the other.
                writer.WriteLine(this.file);
                writer.WriteLine(this.criticalSize.ToString());
                writer.WriteLine(this.maxRecentEvents.ToString());
                writer.WriteLine(this.historicalBlockSize.ToString());
            }
            catch (IsolatedStorageException exc)
            {
                // Only isolated storage errors are logged and swallowed, and then the changed
                // values stay in memory without being saved. Any other exception leaves the method
                // after the finally block releases the resources.
                ServerApplication.getInstance().Log(String.Format("WriteOptions: {0}", exc.ToString()));
            }
            finally
            {
                if (writer != null)
                {
                    // Closing the writer flushes the buffered lines and closes the stream; without
                    // this the values might not reach storage.
                    writer.Close();
                    file = null;
                }
                if (file != null)
                {
                    file.Close();
                }
                if (isoStore != null)
                {
                    isoStore.Dispose();
                    isoStore.Close();
                }
            }
        }
    }
}
