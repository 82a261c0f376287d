/*
 * Owns the one shared logging database for the server and routes every read, write and setting
 * change through it. A private constructor, run by the static initializer, builds the settings,
 * connection, expiration and security accessors, plus three event-table accessors (fault, general,
 * call) that all receive the same database file name. Callers get the instance and call
 * Initialize, which prepares the event tables, checks that the file is reachable and at the
 * required version, and starts file watchers. Size checks run at start and again whenever a
 * watched file changes size, raising CriticalSizeReached, while writers of settings raise
 * SettingsChanged.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Ixdalin.PRAESENSA.LoggingApplication.Library;
using System.IO;
using System.ServiceModel;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    internal sealed class LoggingApplicationDatabase : IDisposable
    {
        private ConnectionsAccess connections;
        private ExpirationsAccess expirations;
        private DatabaseOptions database;
        private SecurityAccess security;
        /// <summary>
        /// Reports size changes of the database file; it stays null when the folder or file is
        /// missing at start-up or when watcher setup throws first.
        /// </summary>
        private FileSystemWatcher databaseWatcher;
        /// <summary>
        /// Watches files by the overflow extension in the configured overflow folder, or in the
        /// default folder when the configured one does not exist.
        /// </summary>
        private FileSystemWatcher overflowFilesWatcher;
        /// <summary>
        /// This and the backup name are set only by a successful DatabaseVersionUpgrade and stay
        /// null until then; they are read back through the matching read-only properties.
        /// </summary>
        private string databaseFilenameOriginal;
        private string databaseFilenameBackup;
        /// <summary>
        /// Compared by exact string equality with the version the file reports, so "1.10" or " 1.1"
        /// counts as incompatible.
        /// </summary>
        private const string requiredDatabaseVersion = "1.1";
        /// <summary>
        /// Resource key looked up through ServerApplication to get the text of the not-accessible
        /// message box.
        /// </summary>
        private const string DATABASE_NOT_ACCESSIBLE = "SM_DatabaseNotAccessible";

        /// <summary>
        /// Raised after a setting held in the database changes: connections, expirations, file
        /// options or credentials.
        /// </summary>
        public event EventHandler SettingsChanged;
        internal event DatabaseAccessEventHandler DatabaseAccess;
        /// <summary>
        /// Raised with its source (database or overflow file) whenever a size check finds a limit
        /// exceeded, at start-up or from a watcher thread.
        /// </summary>
        internal event CriticalSizeReachedEventHandler CriticalSizeReached;
        internal event FlushFailedEventHandler FlushFailed;

        /// <summary>
        /// Returns the same instance every time, so every session shares one set of accessors.
        /// </summary>
        public static LoggingApplicationDatabase getInstance()
        {
            return singleton;
        }

        /// <summary>
        /// Disposes the three event accessors in slot order.
        /// </summary>
        public void Dispose()
        {
            for (int i = 0; i < 3; ++i)
            {
                events[i].Dispose();
            }
            
        }

        /// <summary>
        /// The group is cast to an index into events, so slots 0, 1 and 2 must match the groups as
        /// the constructor fills them; a group whose value falls outside 0 to 2 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public DataSet GetRecentEvents(EventGroup group, string[] selectedSystems)
        {
            return events[(int)group].GetRecentEvents(selectedSystems);
        }

        public DataSet GetRecentEvents(EventGroup group)
        {
            return events[(int)group].GetRecentEvents();
        }

        /// <summary>
        /// Results are fetched in blocks of the configured HistoricalBlockSize, the same value that
        /// GetHistoricalBlockSize reports.
        /// </summary>
        public DataSet GetHistoricalEvents(EventGroup group, DateTime startDate, DateTime endDate, string[] selectedSystems)
        {
            return events[(int)group].GetHistoricalEvents(database.HistoricalBlockSize, startDate, endDate, selectedSystems);
        }

        public DataSet GetHistoricalEvents(EventGroup group, DateTime startDate, DateTime endDate)
        {
            return events[(int)group].GetHistoricalEventsForAllSystems(database.HistoricalBlockSize, startDate, endDate);
        }

        /// <summary>
        /// Returns only the number of rows in the range, without fetching them.
        /// </summary>
        public int GetHistoricalCount(EventGroup group, DateTime startDate, DateTime endDate, string[] selectedSystems)
        {
            return events[(int)group].GetHistoricalCount(startDate, endDate, selectedSystems);
        }

        public int GetHistoricalCount(EventGroup group, DateTime startDate, DateTime endDate)
        {
            return events[(int)group].GetHistoricalCount(startDate, endDate);
        }

        public int GetHistoricalBlockSize()
        {
            return database.HistoricalBlockSize;
        }

        /// <summary>
        /// Gets the next unique id from the general-events accessor, then writes the server event
        /// with that id. The cast relies on the GeneralEvents slot holding the GeneralEventsAccess
        /// built in the constructor.
        /// </summary>
        public void WriteGeneralEvent(string systemName, string eventType, string originator, string information)
        {
            GeneralEventsAccess generalEventsAccess = (GeneralEventsAccess)events[(int)EventGroup.GeneralEvents];
            int uniqueId = generalEventsAccess.getNextUniqueId();
            events[(int)EventGroup.GeneralEvents].ServerEvent(systemName, eventType, originator, information, uniqueId);
        }

        /// <summary>
        /// Applies the change to the table of the event's own group and returns the row it
        /// produced; existingEventChanged is set by that accessor.
        /// </summary>
        internal DataRow UpdateEvent(DiagEvent eventInfo, out bool existingEventChanged)
        {
            DataRow result = events[(int)eventInfo.Group].UpdateEvent(eventInfo, out existingEventChanged);
            
            // For ExistingLast, each of the other two event tables gets Synchronize for that
            // system name; the event's own group is skipped because it was just updated.
            if (eventInfo.Action == EventAction.ExistingLast)
            {
                EventGroup group;
                // Walks FaultEvents through CallEvents inclusive; the +1 puts CallEvents inside
                // the range.
                for (group = EventGroup.FaultEvents; group < EventGroup.CallEvents + 1; ++group)
                {
                    if (group != eventInfo.Group)
                    {
                        events[(int)group].Synchronize(eventInfo.SystemName);
                    }
                }
            }

            return result;
        }

        public string DataSource
        {
            get { return database.File; }
        }

        public DataSet Connections
        {
            get { return connections.GetData(); }
        }

        /// <summary>
        /// Writes the connection data back, then notifies SettingsChanged subscribers on this
        /// thread.
        /// </summary>
        public void UpdateConnections()
        {
            connections.UpdateData();
            OnSettingsChanged(new EventArgs());
        }

        public string[] ConnectionsSystemNames
        {
            get { return connections.SystemNames; }
        }

        internal ConnectionInformation[] ConnectionInformations
        {
            get { return connections.ConnectionInformations; }
        }

        public DataSet Expirations
        {
            get { return expirations.GetData(); }
        }

        internal ExpirationInformation GetExpirationInformation(EventGroup group)
        {
            return expirations.GetExpirationInformation(group);
        }

        /// <summary>
        /// A value whose text is empty is ignored and raises no event. newValue must not be null,
        /// because ToString is called on it.
        /// </summary>
        internal void UpdateExpirationValue(EventGroup group, ExpirationsAccess.ExpirationColumns column, object newValue)
        {
            // Prevent updating to empty string
            if (newValue.ToString().Length > 0)
            {
                expirations.UpdateValue(group, column, newValue);
                OnSettingsChanged(new EventArgs());
            }
        }

        public int OverflowCriticalSize
        {
            get { return expirations.OverflowCriticalSize; }
        }

        /// <summary>
        /// The setter stores the new path in DatabaseOptions and raises SettingsChanged; it does
        /// not rebuild the accessors.
        /// </summary>
        public string DatabaseFile
        {
            get { return database.File; }
            set
            {
                database.File = value;
                OnSettingsChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Limit in units of 1048576 bytes, used by DatabaseLargerThanCriticalSize.
        /// </summary>
        public int DatabaseCriticalSize
        {
            get { return database.CriticalSize; }
            set
            {
                database.CriticalSize = value;
                OnSettingsChanged(new EventArgs());
            }
        }

        public int DatabaseMaxRecentEvents
        {
            get { return database.MaxRecentEvents; }
            set
            {
                database.MaxRecentEvents = value;
                OnSettingsChanged(new EventArgs());
            }
        }

        /// <summary>
        /// SettingsChanged fires only when the security accessor reports that it stored a change.
        /// </summary>
        public void UpdateUserNamePassword(UserType userType, string userName, string password)
        {
            if (getSecurity().UpdateUserNamePassword(userType, userName, password))
            {
                OnSettingsChanged(new EventArgs());
            }
        }

        public SecurityAccess getSecurity()
        {
            return security;
        }

        /// <summary>
        /// Getter with side effects. It is true only if the file exists, is not read-only, and a
        /// scratch file with a random name can be created in the database folder; DeleteOnClose
        /// removes that file when the empty using block closes the stream. Any failure, including
        /// an exception from these checks, yields false and shows a service-notification message
        /// box.
        /// </summary>
        public bool DatabaseFileAccessible
        {
            get
            {
                bool accessible = true;
                try
                {
                    FileInfo info = new FileInfo(database.File);
                    if (!info.Exists)
                    {
                        accessible = false;
                    }
                    if ((info.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        accessible = false;
                    }
                    if (accessible)
                    {
                        string testFile = Path.Combine(database.Path, Path.GetRandomFileName());
                        using (FileStream stream = File.Create(testFile, 1, FileOptions.DeleteOnClose))
                        {
                        }
                    }
                }
                catch (Exception)
                {
                    accessible = false;
                }
                if (!accessible)
                {
                    MessageBox.Show(null, ServerApplication.getInstance().GetResourceString(DATABASE_NOT_ACCESSIBLE), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                }
                return accessible;
            }
        }

        /// <summary>
        /// Opens the file through DatabaseConvert and compares its reported version with
        /// requiredDatabaseVersion. An exception while opening or reading counts as incompatible
        /// and does not propagate.
        /// </summary>
        public bool DatabaseVersionCompatible
        {
            get
            {
                bool compatible = true;

                try
                {
                    DatabaseConvert databaseConvert = new DatabaseConvert(database.File);
                    if (string.Equals(databaseConvert.DatabaseVersion, requiredDatabaseVersion))
                    {
                        compatible = true;
                    }
                    else
                    {
                        compatible = false;
                    }
                }
                catch (Exception)
                {
                    compatible = false;
                }

                return compatible;
            }
        }

        /// <summary>
        /// Runs under a lock on this instance, so two upgrades cannot overlap. On success the
        /// original and backup file names reported by DatabaseConvert are kept and
        /// ServerApplication is told of the success. Otherwise only the failure is reported and the
        /// stored names stay unchanged.
        /// </summary>
        public void DatabaseVersionUpgrade()
        {
            lock (this)
            {
                DatabaseConvert databaseConvert = new DatabaseConvert(getInstance().DatabaseFile);
                if (databaseConvert.Convert(requiredDatabaseVersion) == !true) // === return code false means no error
                {
                    databaseFilenameOriginal = databaseConvert.DatabaseOriginalFilename;
                    databaseFilenameBackup = databaseConvert.DatabaseBackupFilename;
                    ServerApplication.getInstance().DatabaseConversionSuccess();
                }
                else
                {
                    ServerApplication.getInstance().DatabaseConversionFailed();
                }
            }
        }

        public string DatabaseFilenameOriginal
        {
            get { return databaseFilenameOriginal; }
        }

        public string DatabaseFilenameBackup
        {
            get { return databaseFilenameBackup; }
        }

        /// <summary>
        /// Adds the TableSize of the three event tables and compares the sum with CriticalSize
        /// times 1048576. For example, CriticalSize 50 gives a limit of 52428800: a sum of 52428801
        /// returns true, while a sum exactly at the limit returns false.
        /// </summary>
        public bool DatabaseLargerThanCriticalSize
        {
            get 
            {
               int size = 0;
                EventGroup group;
                for (group = EventGroup.FaultEvents; group < EventGroup.CallEvents + 1; ++group)
                {
                    size += events[(int)group].TableSize;
                }
                if (size > 1048576 * database.CriticalSize)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// For each of the three groups, looks in the overflow folder for the file named after the
        /// group and the overflow extension, and compares the first match with that group's own
        /// CriticalSize times 1048576. Any one group over its limit makes the result true. An
        /// exception is logged, and the result found up to that point is returned.
        /// </summary>
        public bool OverflowFilesLargerThanCriticalSize
        {
            get
            {
                bool result = false;

                try
                {
                    DirectoryInfo directory = new DirectoryInfo(expirations.OverflowFolder);
                    for (int i = 0; i < 3; ++i)
                    {
                        EventGroup group = (EventGroup)i;
                        ExpirationInformation expirationInformation = expirations.GetExpirationInformation(group);
                        FileInfo[] fileInfos = directory.GetFiles(string.Format("{0}.{1:D2}", group.ToString(), EventsAccess.OVERFLOW_FILE_EXTENSION));
                        if (fileInfos.Length > 0)
                        {
                            long criticalSize = expirationInformation.CriticalSize;
                            criticalSize *= 1048576;
                            if (fileInfos[0].Length > criticalSize)
                            {
                                result = true;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    ServerApplication.getInstance().Log(e.ToString());
                }

                return result;
            }
        }

        /// <summary>
        /// Slots 0, 1 and 2 are the fault, general and call accessors, in that order, as set up in
        /// the constructor.
        /// </summary>
        public void FlushEvents(bool flushFaultEvents, bool flushGeneralEvents, bool flushCallEvents)
        {
            if (flushFaultEvents)
            {
                events[0].FlushEvents();
            }
            if (flushGeneralEvents)
            {
                events[1].FlushEvents();
            }
            if (flushCallEvents)
            {
                events[2].FlushEvents();
            }
        }

        /// <summary>
        /// InitializeEvents runs first and regardless of the checks, so the event tables are set up
        /// even when the file turns out to be unusable. Watchers start only for an accessible file.
        /// The version check, and after it the database size check, run only if the check before
        /// them passed, while the overflow size check runs in every case.
        /// </summary>
        public void Initialize()
        {
            InitializeEvents();
            if (!DatabaseFileAccessible)
            {
                OnDatabaseAccess(new DatabaseAccessEventArgs(DatabaseAccessError.DatabaseNotAccessible));
            }
            else
            {
                InitializeWatchers();
                if (!DatabaseVersionCompatible)
                {
                    OnDatabaseAccess(new DatabaseAccessEventArgs(DatabaseAccessError.VersionNotCompatible));
                }
                else
                {
                    if (DatabaseLargerThanCriticalSize)
                    {
                        OnCriticalSizeReached(new CriticalSizeReachedEventArgs(CriticalSizeSource.Database));
                    }
                }
            }
            if (OverflowFilesLargerThanCriticalSize)
            {
                OnCriticalSizeReached(new CriticalSizeReachedEventArgs(CriticalSizeSource.OverflowFile));
            }
        }

        /// <summary>
        /// Indexed by the integer value of EventGroup. As an instance field initializer it runs
        /// before the constructor body, which fills all three slots.
        /// </summary>
        private EventsAccess[] events = new EventsAccess[3];

        /// <summary>
        /// Each accessor receives the database file name as it is now, and each event accessor also
        /// gets the expiration settings of its own group.
        /// </summary>
        private LoggingApplicationDatabase()
        {
            database = new DatabaseOptions();
            connections = new ConnectionsAccess(database.File);
            expirations = new ExpirationsAccess(database.File);
            security = new SecurityAccess(database.File);
            ExpirationInformation expirationInformation = expirations.GetExpirationInformation(EventGroup.FaultEvents);
            events[0] = new FaultEventsAccess(database.File, expirationInformation);
            expirationInformation = expirations.GetExpirationInformation(EventGroup.GeneralEvents);
            events[1] = new GeneralEventsAccess(database.File, expirationInformation);
            expirationInformation = expirations.GetExpirationInformation(EventGroup.CallEvents);
            events[2] = new CallEventsAccess(database.File, expirationInformation);
        }

        /// <summary>
        /// Handlers run synchronously on the caller's thread while a lock is held on the current
        /// delegate, so raises through the same delegate instance run one at a time.
        /// </summary>
        private void OnSettingsChanged(EventArgs arguments)
        {
            if (SettingsChanged != null)
            {
                lock (SettingsChanged)
                {
                    SettingsChanged(this, arguments);
                }
            }
        }

        /// <summary>
        /// Same pattern as OnSettingsChanged; when called from a watcher handler it runs on that
        /// watcher's thread-pool thread.
        /// </summary>
        private void OnCriticalSizeReached(CriticalSizeReachedEventArgs arguments)
        {
            if (CriticalSizeReached != null)
            {
                lock (CriticalSizeReached)
                {
                    CriticalSizeReached(this, arguments);
                }
            }
        }

        private void OnDatabaseAccess(DatabaseAccessEventArgs arguments)
        {
            if (DatabaseAccess != null)
            {
                lock (DatabaseAccess)
                {
                    DatabaseAccess(this, arguments);
                }
            }
        }

        /// <summary>
        /// Passes the current connection system names to each event accessor.
        /// </summary>
        private void InitializeEvents()
        {
            string[] systemNames = connections.SystemNames;
            for (int i = 0; i < 3; ++i)
            {
                events[i].Initialize(systemNames);
            }
        }

        private void InitializeWatchers()
        {
            try
            {
                // Database file
                DirectoryInfo directory = new DirectoryInfo(database.Path);
                FileInfo file = new FileInfo(database.File);
                // The database watcher is created only if both the folder and the file exist, and
                // it follows that single file name.
                if (directory.Exists && file.Exists)
                {
                    databaseWatcher = new FileSystemWatcher(database.Path, database.FileShort);
                    databaseWatcher.NotifyFilter = NotifyFilters.Size;
                    databaseWatcher.Changed += new FileSystemEventHandler(databaseWatcher_Changed);
                    databaseWatcher.EnableRaisingEvents = true;
                }

                // Overflow files
                directory = new DirectoryInfo(expirations.OverflowFolder);
                // A missing overflow folder is replaced by the default one. The watcher uses the
                // default, the setting is stored for all groups, and each event accessor is
                // pointed at it.
                if (directory.Exists)
                {
                    overflowFilesWatcher = new FileSystemWatcher(expirations.OverflowFolder, string.Format("*.{0}", EventsAccess.OVERFLOW_FILE_EXTENSION));
                }
                else
                {
                    overflowFilesWatcher = new FileSystemWatcher(ExpirationInformation.Default.OverflowFolder, string.Format("*.{0}", EventsAccess.OVERFLOW_FILE_EXTENSION));
                    expirations.UpdateValue(EventGroup.AllEvents, ExpirationsAccess.ExpirationColumns.OverflowFileFolder, ExpirationInformation.Default.OverflowFolder);
                    events[0].OverflowFolder = ExpirationInformation.Default.OverflowFolder;
                    events[1].OverflowFolder = ExpirationInformation.Default.OverflowFolder;
                    events[2].OverflowFolder = ExpirationInformation.Default.OverflowFolder;
                }
                // Only size changes raise Changed. A failure anywhere in this method is logged,
                // and any watcher not yet started stays inactive.
                overflowFilesWatcher.NotifyFilter = NotifyFilters.Size;
                overflowFilesWatcher.Changed += new FileSystemEventHandler(overflowFilesWatcher_Changed);
                overflowFilesWatcher.EnableRaisingEvents = true;
            }
            catch (Exception e)
            {
                ServerApplication.getInstance().Log(e.ToString());
            }
        }

        /// <summary>
        /// Runs on a watcher thread for every size change and reruns the full table-size check, so
        /// the event can fire again and again while the database stays over its limit.
        /// </summary>
        private void databaseWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            if (DatabaseLargerThanCriticalSize)
            {
                OnCriticalSizeReached(new CriticalSizeReachedEventArgs(CriticalSizeSource.Database));
            }
        }

        /// <summary>
        /// Reruns the overflow check for all three groups on any size change of a matching file.
        /// </summary>
        private void overflowFilesWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            if (OverflowFilesLargerThanCriticalSize)
            {
                OnCriticalSizeReached(new CriticalSizeReachedEventArgs(CriticalSizeSource.OverflowFile));
            }
        }

        private void OnFlushFailed(FlushFailedEventArgs arguments) 
        {
            if (FlushFailed != null)
            {
                lock (FlushFailed)
                {
                    FlushFailed(this, arguments);
                }
            }
        }

        private static readonly LoggingApplicationDatabase singleton = new LoggingApplicationDatabase();
    }
}
