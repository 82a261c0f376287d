/*
 * Keeps an in-memory DataSet of recent events per connected system in step with a database table,
 * and ages old events out, optionally appending them to a CSV overflow file first. Callers add
 * events with UpdateEvent or ServerEvent under a lock on dataSet. A background thread started by
 * Initialize wakes each second, takes the pending changes, trims each system to the configured
 * maximum and writes the changes through dataAdapter. Queries for history, counts and expired
 * events are built by editing the text of the shared selectCommand, swapping the result into
 * dataAdapter under a lock on dataAdapter, and restoring it afterwards. During hour 0 the thread
 * removes events older than the retention period carried in by ExpirationInformation.
 */
using System;
using System.IO;
using System.Data;
using OleDbSqlite;
using System.Text;
using System.Threading;
using System.Globalization;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    /// <summary>
    /// Base class for logging and messaging
    /// </summary>
    internal class EventsAccess : DataAccess, IDisposable
    {
        /// <summary>
        /// Values follow the column order of tableDef, so each value is the index of its column in
        /// a row's ItemArray. EventTime reads index 2, and the filters use tableDef[0] and
        /// tableDef[2] in the same way.
        /// </summary>
        public enum EventColumns
        {
            SystemName          = 0,
            EventType           = 1,
            EventTime           = 2,
            EventOriginator     = 3,
            ExtraInformation    = 4,
            ID                  = 5
        }

        /// <summary>
        /// Upper bound on rows fetched per pass by GetExpiredEvents. RemoveExpiredEvents loops pass
        /// after pass, so a backlog larger than this is handled in several batches.
        /// </summary>
        protected const int REMOVE_EXPIRED_EVENTS_NUMBER = 100000;

        // Operator used to order events
        protected const string ORDER_BY_TEXT = " ORDER BY"; // order by text
        /// <summary>
        /// Initialize(string) appends the descending clause to selectCommand, and GetExpiredEvents
        /// swaps it for the ascending one. Several queries locate ORDER_BY_TEXT in the command text
        /// to insert a WHERE clause just before it.
        /// </summary>
        protected const string ORDER_DESCENDING_TEXT = " ORDER BY [Event Time] DESC";
        protected const string ORDER_ASCENDING_TEXT = " ORDER BY [Event Time] ASC";

        // Information on how old events should be handled
        protected bool overflowEnabled;
        /// <summary>
        /// InitializeOverflowFile makes this end with a separator. RemoveExpiredEvents joins it to
        /// overflowFile by plain concatenation, so the separator is required.
        /// </summary>
        protected string overflowFolder;
        protected string overflowFile;

        /// <summary>
        /// The unit and period together set the cut-off computed in RemoveExpiredEvents().
        /// </summary>
        protected ExpirationUnit expirationUnit;

        protected int expirationPeriod;

        /// <summary>
        /// Runs Update. stopUpdate ends its loop; Dispose sets it, and so does a failed first read.
        /// </summary>
        protected Thread updateThread;
        protected bool stopUpdate;

        protected bool synchronized;

        /// <summary>
        /// Static, so it is shared by every EventsAccess instance. Once one instance captures an
        /// error through the probe write in Update, every instance's CheckForErrors uses it and
        /// later probes are skipped.
        /// </summary>
        protected static OleDbError duplicateError = null;
        public static string OVERFLOW_FILE_EXTENSION = "csv";

        /// <summary>
        /// Assigned as given. The trailing separator added by InitializeOverflowFile is not
        /// reapplied and no file is created, so a value set here must already end with a separator.
        /// </summary>
        public string OverflowFolder
        {
            set { overflowFolder = value; }
        }
        /// <summary>
        /// Table's definition
        /// </summary>
        protected new ColumnInformation[] tableDef = new ColumnInformation[] 
        {
            new ColumnInformation( "System Name",       OleDbType.VarWChar,     50,     true,    false ),
            new ColumnInformation( "Event Type",        OleDbType.VarWChar,     80,     false,   false ),
            new ColumnInformation( "Event Time",        OleDbType.DBTimeStamp,   0,     true,    false ),
            new ColumnInformation( "Event Originator",  OleDbType.VarWChar,     50,     false,   true ),
            new ColumnInformation( "Extra Information", OleDbType.VarWChar,      0,     false,   true ),
            new ColumnInformation( "ID",                OleDbType.Integer,       0,     true,    false )
        };

        /// <summary>
        /// Matches the three values GetPrimaryKeyValues returns (System Name, Event Time, ID).
        /// These are also the three columns whose fourth tableDef argument is true.
        /// </summary>
        protected const int PRIMARY_KEY_NUMBER_OF_ITEMS = 3;

        /// <summary>
        /// Systems passed to Initialize; the update thread's first read loads the recent events of
        /// exactly these systems.
        /// </summary>
        private string[] m_systems;

        /// <summary>
        /// Multiplier that TableSize applies to the row count.
        /// </summary>
        private const int EVENT_RECORD_SIZE = 215;

        /// <summary>
        /// Order matters here: overflowFolder must be assigned before InitializeOverflowFile runs,
        /// because that method reads its last character. An eventsType of "X" gives the overflow
        /// file name "X.csv".
        /// </summary>
        public EventsAccess( string eventsType, ExpirationInformation expirationInfo )
        : base( )
        {
            stopUpdate = false;
            synchronized = false;

            overflowFile = string.Format( "{0}.{1}", eventsType, OVERFLOW_FILE_EXTENSION );

            // Added initialization for expiration information
            overflowEnabled = expirationInfo.OverflowEnabled;
            overflowFolder = expirationInfo.OverflowFolder;
            expirationPeriod = expirationInfo.Period;
            expirationUnit = expirationInfo.PeriodUnit;

            InitializeOverflowFile();
        }

        /// <summary>
        /// Sets stopUpdate and waits at most 2000 ms for the update thread. The loop sleeps 1000 ms
        /// per pass, so it normally sees the flag within that wait; it then leaves the loop and
        /// writes remaining changes through base.UpdateData().
        /// </summary>
        public void Dispose()
        {
            base.Dispose();
            stopUpdate = true;

            if( updateThread != null )
            {
                if( updateThread.IsAlive )
                {
                    updateThread.Join( 2000 );
                }
            }
        }

        #region Functions

        /// <summary>
        /// Adds the event to the in-memory table only when no row with the same System Name, Event
        /// Time and ID exists, so a resend does not duplicate it. Returns the new row, or null for
        /// a duplicate or when adding throws (the exception is logged). The database write happens
        /// later on the update thread, which finds the row through dataSet.HasChanges.
        /// </summary>
        public virtual DataRow UpdateEvent( DiagEvent eventInfo, out bool existingEventChanged )
        {
            DataRow updatedDataRow = null;
            existingEventChanged = false;

            lock( dataSet )
            {
                try
                {
                    // Check if event is already in the dataset to avoid duplication, e.g. when reconnecting
                    object[] keys = GetPrimaryKeyValues( eventInfo );

                    // if event is not found, add it to the dataset
                    if( dataSet.Tables[ tableName ].Rows.Find( keys ) == null )
                    {
                        // The type code is translated to text before it is stored; the order of
                        // the values must follow tableDef.
                        updatedDataRow = dataSet.Tables[ tableName ].Rows.Add(new object[]{ eventInfo.SystemName,
                                                                                                            TranslateEventItem.Type( eventInfo.Type ),
                                                                                                            eventInfo.Time,
                                                                                                            eventInfo.Originator,
                                                                                                            eventInfo.ExtraInformation,
                                                                                                            eventInfo.Id});
                    }
                }
                catch( Exception ex )
                {
                    ServerApplication.getInstance().Log( ex.ToString() );
                }
            }
            return updatedDataRow;
        }

        /// <summary>
        /// With DateTime.MaxValue, GetExpiredEvents selects every event dated before midnight of
        /// the last representable day, so practically all stored events are removed, and archived
        /// first when overflow is enabled. The in-memory set is then reloaded for the connected
        /// systems after pending changes are saved.
        /// </summary>
        public virtual void FlushEvents()
        {
            RemoveExpiredEvents( DateTime.MaxValue );
            ReadDataSet( LoggingApplicationDatabase.getInstance().ConnectionsSystemNames, true );
        }

        /// <summary>
        /// Computes the cut-off from the unit and period, removes older events, then reloads the
        /// recent set. For example, unit Week with period 2 gives now minus 14 days;
        /// GetExpiredEvents truncates that to midnight, so only events from days before the cut-off
        /// day go. A unit not listed leaves the cut-off at now, which removes everything before
        /// today.
        /// </summary>
        public virtual void RemoveExpiredEvents()
        {
            DateTime expirationTime = DateTime.Now;
            DateTime currentTime = DateTime.Now;

            switch( expirationUnit )
            {
                case ExpirationUnit.Year:
                    expirationTime = currentTime.AddYears( -expirationPeriod );
                    break;
                case ExpirationUnit.Month:
                    expirationTime = currentTime.AddMonths( -expirationPeriod );
                    break;
                case ExpirationUnit.Week:
                    expirationTime = currentTime.AddDays( -7 * expirationPeriod );
                    break;
                case ExpirationUnit.Day:
                    expirationTime = currentTime.AddDays( -expirationPeriod );
                    break;
                default:
                    break;
            }

            RemoveExpiredEvents( expirationTime );
            ReadDataSet( LoggingApplicationDatabase.getInstance().ConnectionsSystemNames, true );
        }

        /// <summary>
        /// The copy is taken under the lock, so the caller can read it while the update thread
        /// keeps changing dataSet.
        /// </summary>
        public virtual DataSet GetRecentEvents()
        {
            lock( dataSet )
            {
                return dataSet.Copy();
            }
        }

        /// <summary>
        /// Builds a RowFilter that ORs one equality per system and doubles single quotes so that
        /// names containing them stay valid. For systems A and B the filter reads [System Name] =
        /// 'A' OR [System Name] = 'B'. An empty list filters on the empty name rather than leaving
        /// the filter blank, which would match every row.
        /// </summary>
        public virtual DataSet GetRecentEvents( string[] selectedSystems )
        {
            // Only select items from the current dataset for the given selected systems
            StringBuilder defaultView = new StringBuilder( "" );
            for( int i = 0; i < selectedSystems.Length; i++ )
            {
                defaultView.Append( "[" + tableDef[0].Name + "] = '" + selectedSystems[i].Replace( "'", "''" ) + "'" );
                if( i < selectedSystems.Length - 1 )
                {
                    defaultView.Append( " OR " );
                }
            }

            // No selected systems are sent so return empty filter
            if( selectedSystems.Length == 0 )
            {
                defaultView.Append( "[" + tableDef[0].Name + "] = ''" );
            }

            lock( dataSet )
            {
                // DefaultView is shared with RemoveOldestRowsPerSystem, which also rewrites its
                // filter and sort. Both do this under the dataSet lock, so the view must only be
                // used inside that lock.
                DataView filteredView = dataSet.Tables[ 0 ].DefaultView;

                filteredView.RowFilter = defaultView.ToString();
                // Newest first; ID orders events that have the same time.
                filteredView.Sort = "[" + tableDef[2].Name + "] DESC, [" + tableDef[5].Name + "] DESC";

                // Create the new dataset which must be returned
                DataSet eventsSet = dataSet.Clone();
                DataTable history = eventsSet.Tables[ tableName ];

                // Rows are copied through ItemArray into new rows of the clone, because a DataRow
                // belongs to one table and cannot be added to another.
                for( int i = 0; i < filteredView.Count; i++ )
                {
                    DataRow row = filteredView[ i ].Row;
                    DataRow cloneRow = history.NewRow();
                    cloneRow.ItemArray = row.ItemArray;
                    eventsSet.Tables[ tableName ].Rows.Add( cloneRow );
                }

                return eventsSet;
            }
        }

        /// <summary>
        /// Returns at most maxHistoricalEvents events between startDate and endDate inclusive for
        /// the selected systems, oldest first. It rewrites the TOP-limited select, flipping the
        /// sort to ascending and inserting a WHERE clause before ORDER BY. Dates become
        /// #month/day/year HH:mm:ss# literals, so day 5 of month 3 at 14:07:09 becomes #3/5/YYYY
        /// 14:07:09#.
        /// </summary>
        public virtual DataSet GetHistoricalEvents( int maxHistoricalEvents, DateTime startDate, DateTime endDate, string[] selectedSystems )
        {
            // Select maxHistoricalEvents rows
            OleDbCommand command = CreateSelectCommand( maxHistoricalEvents );

            // Add order command with changes direction
            StringBuilder commandBuilder = new StringBuilder( command.CommandText );
            // The insertion point is found before DESC is swapped for ASC. The swap shortens the
            // text by one character, and the index stays valid while the swapped text lies after
            // that position.
            int commandIndex = commandBuilder.ToString().IndexOf( ORDER_BY_TEXT );
            commandBuilder.Replace( "DESC", "ASC" );

            StringBuilder dateFilter = new StringBuilder( " WHERE ([" + tableDef[2].Name + "] >= #" + startDate.Month.ToString() + "/" + startDate.Day.ToString()
                                                            + "/" + startDate.Year.ToString() + " " + startDate.ToString( "HH:mm:ss", CultureInfo.InvariantCulture ) + "#)"
                                                            + " AND ([" + tableDef[2].Name + "] <= #" + endDate.Month.ToString() + "/" + endDate.Day.ToString()
                                                            + "/" + endDate.Year.ToString() + " " + endDate.ToString( "HH:mm:ss", CultureInfo.InvariantCulture ) + "#)" );

            dateFilter.Append( " AND (" );
            if( selectedSystems.Length != 0 )
            {
                for( int i = 0; i < selectedSystems.Length; i++ )
                {
                    dateFilter.Append( "([" + tableDef[0].Name + "] = '" + selectedSystems[i].Replace( "'", "''" ) + "')" );
                    if( i < selectedSystems.Length - 1 )
                    {
                        dateFilter.Append( " OR " );
                    }
                }
            }
            else
            {
                dateFilter.Append( "([" + tableDef[0].Name + "] = '')" );
            }
            dateFilter.Append( ")" );

            commandBuilder = commandBuilder.Insert( commandIndex, dateFilter );
            command.CommandText = commandBuilder.ToString();

            DataSet eventsSet = null;

            // SelectCommand is shared by every query. It is swapped in and restored to
            // selectCommand inside the lock, so no other thread fills with this temporary command.
            lock( dataAdapter )
            {
                // Fill Eventsset with setting the main controller as datasource
                dataAdapter.SelectCommand = command;
                eventsSet = GetDataCopy();

                dataAdapter.SelectCommand = selectCommand;
            }
            return eventsSet;
        }

        // Overload to get all events from all systems
        public virtual DataSet GetHistoricalEventsForAllSystems( int maxHistoricalEvents, DateTime startDate, DateTime endDate )
        {
            // Select maxHistoricalEvents rows
            OleDbCommand command = CreateSelectCommand( maxHistoricalEvents );

            // Add order command with changes direction
            StringBuilder commandBuilder = new StringBuilder( command.CommandText );
            // Same rewrite as GetHistoricalEvents but without the system clause, so events of
            // every system in the date range are returned, up to maxHistoricalEvents, oldest
            // first.
            int commandIndex = commandBuilder.ToString().IndexOf( ORDER_BY_TEXT );
            commandBuilder.Replace( "DESC", "ASC" );

            StringBuilder dateFilter = new StringBuilder( " WHERE ([" + tableDef[2].Name + "] >= #" + startDate.Month.ToString() + "/" + startDate.Day.ToString()
                                                            + "/" + startDate.Year.ToString() + " " + startDate.ToString( "HH:mm:ss", CultureInfo.InvariantCulture ) + "#)"
                                                            + " AND ([" + tableDef[2].Name + "] <= #" + endDate.Month.ToString() + "/" + endDate.Day.ToString()
                                                            + "/" + endDate.Year.ToString() + " " + endDate.ToString( "HH:mm:ss", CultureInfo.InvariantCulture ) + "#)" );

            commandBuilder = commandBuilder.Insert( commandIndex, dateFilter );
            command.CommandText = commandBuilder.ToString();

            DataSet eventsSet = null;

            lock( dataAdapter )
            {
                // Fill Eventsset with setting the main controller as datasource
                dataAdapter.SelectCommand = command;
                eventsSet = GetDataCopy();

                dataAdapter.SelectCommand = selectCommand;
            }
            return eventsSet;
        }

        /// <summary>
        /// Counts events in the date range for the selected systems. CreateSelectCommand() supplies
        /// only the connection here, since the command text is replaced by an aggregate query. The
        /// count is read from the first cell of the first result row and cast to int.
        /// </summary>
        public virtual int GetHistoricalCount( DateTime startDate, DateTime endDate, string[] selectedSystems )
        {
            OleDbCommand command = CreateSelectCommand();

            StringBuilder commandBuilder = new StringBuilder( "SELECT Count([" + tableDef[2].Name + "]) AS CountOfEvents FROM [" + tableName + "] "
                                                                + "HAVING (" + "[" + tableDef[2].Name + "]" + ">=#"
                                                                + startDate.Month.ToString() + "/" + startDate.Day.ToString() + "/" + startDate.Year.ToString() + " "
                                                                + startDate.ToString( "HH:mm:ss", CultureInfo.InvariantCulture ) + "#"
                                                                + " AND " + "[" + tableDef[2].Name + "]" + "<=#" + endDate.Month.ToString() + "/" + endDate.Day.ToString()
                                                                + "/" + endDate.Year.ToString() + " " + endDate.ToString( "HH:mm:ss", CultureInfo.InvariantCulture ) + "#"
                                                                + " AND (" );

            if( selectedSystems.Length != 0 )
            {
                for( int i = 0; i < selectedSystems.Length; i++ )
                {
                    commandBuilder.Append( "([" + tableDef[0].Name + "] = '" + selectedSystems[i].Replace( "'", "''" ) + "')" );
                    if( i < selectedSystems.Length - 1 )
                    {
                        commandBuilder.Append( " OR " );
                    }
                }
            }
            else
            {
                commandBuilder.Append( "([" + tableDef[0].Name + "] = '')" );
            }
            commandBuilder.Append( "))" );
            command.CommandText = commandBuilder.ToString();

            DataSet eventsSet = new DataSet();

            lock( dataAdapter )
            {
                dataAdapter.SelectCommand = command;
                dataAdapter.Fill( eventsSet, tableName );

                dataAdapter.SelectCommand = selectCommand;
            }

            return ( int )eventsSet.Tables[ 0 ].Rows[ 0 ].ItemArray[ 0 ];
        }

        /// <summary>
        /// Same count without the system clause, so every system in the range is counted.
        /// </summary>
        public virtual int GetHistoricalCount( DateTime startDate, DateTime endDate )
        {
            OleDbCommand command = CreateSelectCommand();

            StringBuilder commandBuilder = new StringBuilder( "SELECT Count([" + tableDef[2].Name + "]) AS CountOfEvents FROM [" + tableName + "] "
                                                                + "HAVING (" + "[" + tableDef[2].Name + "]" + ">=#"
                                                                + startDate.Month.ToString() + "/" + startDate.Day.ToString() + "/" + startDate.Year.ToString() + " "
                                                                + startDate.ToString( "HH:mm:ss", CultureInfo.InvariantCulture ) + "#"
                                                                + " AND " + "[" + tableDef[2].Name + "]" + "<=#" + endDate.Month.ToString() + "/" + endDate.Day.ToString()
                                                                + "/" + endDate.Year.ToString() + " " + endDate.ToString( "HH:mm:ss", CultureInfo.InvariantCulture ) + "#)" );

            command.CommandText = commandBuilder.ToString();

            DataSet eventsSet = new DataSet();

            lock( dataAdapter )
            {
                dataAdapter.SelectCommand = command;
                dataAdapter.Fill( eventsSet, tableName );

                dataAdapter.SelectCommand = selectCommand;
            }

            return ( int )eventsSet.Tables[ 0 ].Rows[ 0 ].ItemArray[ 0 ];
        }

        /// <summary>
        /// Empty here, so calls made through this class, such as the one in ServerEvent, do
        /// nothing. Where a write is needed, the code calls base.UpdateData explicitly.
        /// </summary>
        public override void UpdateData()
        {
        }

        /// <summary>
        /// Adds an event raised by the server itself, stamped with the current time, unless a row
        /// with the same system name, time and ID is already present. Failures while adding and
        /// while calling UpdateData are logged separately, so a failed add still lets the update
        /// step run. UpdateData is empty in this class, so the row reaches the database on the
        /// update thread's next pass unless a derived class overrides it.
        /// </summary>
        public void ServerEvent( string systemName, string eventType, string originator, string information, int id )
        {
            try
            {
                lock( dataSet )
                {
                    // Check if event is already in the dataset to avoid duplication, e.g. when reconnecting
                    object[] keys = { systemName, DateTime.Now, id };

                    // if event is not found, add it to the dataset
                    if( dataSet.Tables[ tableName ].Rows.Find( keys ) == null )
                    {
                        dataSet.Tables[ tableName ].Rows.Add( systemName, eventType, DateTime.Now.ToString( "G" ), originator, information, id );
                    }
                }
            }
            catch( Exception e )
            {
                ServerApplication.getInstance().Log( e.ToString() );
            }

            // Update the source immediately for server events
            try
            {
                UpdateData();
            }
            catch( Exception e )
            {
                ServerApplication.getInstance().Log( e.ToString() );
            }
        }

        /// <summary>
        /// Counts rows on a connection of its own, opened and closed here, so it neither touches
        /// the shared connection nor takes the adapter lock. The result is the count times
        /// EVENT_RECORD_SIZE: 1000 rows give 215000. Exceptions from Open or ExecuteScalar go to
        /// the caller.
        /// </summary>
        public virtual int TableSize
        {
            get
            {
                int res = 0;

                string selectCount = "SELECT COUNT(*) FROM [" + tableName + "]";

                OleDbConnection conn = new OleDbConnection( connection.ConnectionString );
                OleDbCommand commandCount = new OleDbCommand( selectCount, conn );

                conn.Open();

                res = ( int )commandCount.ExecuteScalar();

                conn.Close();

                return res * EVENT_RECORD_SIZE;
            }
        }

        #endregion // Functions

        public virtual void Synchronize( string systemName )
        {
        }

        public bool Synchronized
        {
            get { return synchronized; }
            set { synchronized = true; }
        }

        /// <summary>
        /// Trims each connected system to DatabaseMaxRecentEvents rows in the in-memory table,
        /// oldest first, passing over rows that IsActive reports as active. Rows.Remove discards a
        /// row without leaving a pending deletion, so the trimmed events stay in the database and
        /// only the recent set shrinks. The update thread calls this right after AcceptChanges.
        /// </summary>
        public virtual void RemoveOldestRowsPerSystem()
        {
            // Check if the number of events per switch is exceeded, in that situation remove the oldest rows
            LoggingApplicationDatabase database = LoggingApplicationDatabase.getInstance();
            int maxDatabaseEvents = database.DatabaseMaxRecentEvents;

            string[] systemNames = database.ConnectionsSystemNames;

            lock( dataSet )
            {
                for( int systemNameIndex = 0; systemNameIndex < systemNames.Length; systemNameIndex++ )
                {
                    // Retrieve the ordered rows for this systemname
                    DataView systemView = dataSet.Tables[ 0 ].DefaultView;
                    // Filter and sort are rewritten on the shared DefaultView for each system.
                    // Ascending time puts the oldest row at index 0.
                    systemView.RowFilter = "[" + tableDef[ 0 ].Name + "] = '" + systemNames[ systemNameIndex ].Replace( "'", "''" ) + "'";
                    systemView.Sort = "[" + tableDef[ 2 ].Name + "]";

                    if( systemView.Count > maxDatabaseEvents )
                    {
                        // If the number of events of a switch is bigger than the allowed number per switch,
                        // remove the oldest rows for that switch
                        int rowToRemoveCount = systemView.Count - maxDatabaseEvents;
                        // With 1003 rows and a maximum of 1000, three removals are needed. After a
                        // removal the next row slides into the same view position, so index
                        // advances only past active rows. If index reaches the end, setting
                        // rowLoop ends the outer loop and the remaining removals for this system
                        // are skipped.
                        int index = 0;
                        for( int rowLoop = 0; rowLoop < rowToRemoveCount; rowLoop++ )
                        {
                            bool removed = false;

                            // Keep on looking from the last retrieved index for the first non-active row
                            do
                            {
                                // Index can not exceed the number of rows (and never should be allowed to reach that number)
                                if( index < systemView.Count )
                                {
                                    DataRowView currentRow = systemView[ index ];
                                    DataRow datarow = currentRow.Row;

                                    // If the current row is not active then remove the event
                                    if( IsActive( datarow ) == false )
                                    {
                                        dataSet.Tables[ 0 ].Rows.Remove( datarow );
                                        removed = true;
                                    }
                                    else
                                    {
                                        index ++;
                                    }
                                }
                                else
                                {
                                    rowLoop = rowToRemoveCount;
                                    break;
                                }
                            } while( removed == false );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The systems are stored before the thread starts, because Update reads m_systems first.
        /// ContinueUpdateOnError makes dataAdapter.Update mark failed rows with RowError instead of
        /// throwing, and CheckForErrors inspects those marks. A failure to start the thread is only
        /// logged.
        /// </summary>
        public virtual void Initialize( string[] systems )
        {
            // Save the systems list
            m_systems = systems;

            try
            {
                updateThread = new Thread( new ThreadStart( this.Update ) );
                updateThread.Name = "Update " + tableName;
                updateThread.Priority = ThreadPriority.BelowNormal;
                updateThread.Start();
            }
            catch( Exception e )
            {
                ServerApplication.getInstance().Log( e.ToString() );
            }

            dataAdapter.ContinueUpdateOnError = true;
        }

        /// <summary>
        /// Appends descending time order to the base select after the base initialisation. Every
        /// later edit of the command text depends on this suffix: finding ORDER_BY_TEXT, swapping
        /// DESC for ASC, and inserting WHERE before it. A failure in the base initialisation is
        /// logged.
        /// </summary>
        protected void Initialize( string dataSource )
        {
            try
            {
                Initialize( dataSource, tableDef );
            }
            catch( Exception e )
            {
                ServerApplication.getInstance().Log( string.Format( "Failed to initialize the events. {0}", e.ToString() ) );
            }

            // Define order by descending modification-date
            selectCommand.CommandText += ORDER_DESCENDING_TEXT;
        }

        /// <summary>
        /// The folder must be non-empty, because its last character is read outside the try block
        /// and an empty value throws to the caller. An ending of '/' or '\\' is kept; any other
        /// ending gets the platform separator appended. The file is created empty if absent and
        /// then given extra access rules, and failures in that part are logged.
        /// </summary>
        protected void InitializeOverflowFile()
        {
            // Check if overflow folder has a trailing slash, and if not add one
            char lastChar = overflowFolder[ overflowFolder.Length - 1 ];
            switch( lastChar )
            {
                case '/':
                case '\\':
                    break;
                default:
                    overflowFolder = overflowFolder + Path.DirectorySeparatorChar;
                    break;
            }
            string filename = overflowFolder + overflowFile;

            // Create the file if it does not already exist
            try
            {
                if( File.Exists( filename ) == false )
                {
                    // The using block disposes the new stream at once, so creating the file leaves
                    // no handle open.
                    using( FileStream fileStream = File.Create( filename ) )
                    {
                    }
                }

                UpdateAccessControl( filename );
            }
            catch( Exception e )
            {
                ServerApplication.getInstance().Log( string.Format( "Failed to initialize overflow file {0}: {1}", filename, e.ToString() ) );
            }

        }

        /// <summary>
        /// Repeats passes until a batch comes back empty or ends with the same row as the previous
        /// batch. Each pass fetches up to REMOVE_EXPIRED_EVENTS_NUMBER events older than midnight
        /// of dateTime, oldest first, marks them deleted and sends the deletion to the database.
        /// With overflow enabled, the file is opened once for append; if it cannot be opened,
        /// nothing is removed on this call. Every exception is logged.
        /// </summary>
        protected virtual void RemoveExpiredEvents( DateTime dateTime )
        {
            try
            {
                // Check if an overflow file needs to be prepared
                bool isOverflowFileOpen = false;
                FileStream overflowFileStream = null;
                StreamWriter overflowFileStreamWriter = null;

                if( overflowEnabled == true )
                {
                    try
                    {
                        // FileShare.Read lets other processes read the archive while it is being
                        // appended to.
                        overflowFileStream = File.Open( overflowFolder + overflowFile, FileMode.Append, FileAccess.Write, FileShare.Read );
                        overflowFileStreamWriter = new StreamWriter( overflowFileStream );
                        isOverflowFileOpen = true;
                    }
                    catch( Exception e )
                    {
                        ServerApplication.getInstance().Log( e.ToString() );
                    }
                }

                // If overflow is disabled, remove events
                // If overflow file is prepared, remove events
                if( ( overflowEnabled == false ) || ( ( overflowEnabled == true ) && ( isOverflowFileOpen == true ) ) )
                {
                    // Remove expired event one at a time, this will bother the operator 
                    // but will save the database (Sorry operators...)
                    bool removeExpiredEvents;
                    object[] lastEventItems = null;
                    do
                    {
                        // Each pass queries the database afresh, so rows deleted in the previous
                        // pass do not appear again unless their deletion failed.
                        DataSet expiredEvents = GetExpiredEvents( dateTime );
                        DateTime lastExpiredEventDateTime = DateTime.MinValue;

                        int numberOfExpiredEvents = expiredEvents.Tables[ tableName ].Rows.Count;
                        int numberOfArchived = 0;

                        if( numberOfExpiredEvents > 0 )
                        {
                            removeExpiredEvents = true;

                            numberOfExpiredEvents = expiredEvents.Tables[ tableName ].Rows.Count;
                            // The batch is ascending, so its last row holds its newest time, which
                            // later bounds BatchDeleteEventsFromDB.
                            DataRow lastViewRow = expiredEvents.Tables[ tableName ].Rows[ numberOfExpiredEvents - 1 ];
                            lastExpiredEventDateTime = EventTime( lastViewRow );

                            // Check if the last expired event is the same as last event in the previous set of expired events, 
                            // this would indicate that the number of expired events is more than REMOVE_EXPIRED_EVENTS_NUMBER,
                            // so stop the removal of events to avoid an endless loop
                            if( lastEventItems != null )
                            {
                                object[] lastViewItems = lastViewRow.ItemArray;
                                // Every field matching the previous batch's last row means this
                                // batch ends where the last one did, so the loop stops rather than
                                // fetching the same rows again.
                                if( lastViewItems.Length == lastEventItems.Length )
                                {
                                    bool equalArray = true;
                                    for( int j = 0; j < lastViewItems.Length; j++ )
                                    {
                                        if( ( lastEventItems[ j ].Equals( lastViewItems[ j ] ) ) == false )
                                        {
                                            equalArray = false;
                                            break;
                                        }
                                    }

                                    if( equalArray == true )
                                    {
                                        removeExpiredEvents = false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            removeExpiredEvents = false;
                        }

                        // Remove expired event and send them to the overflow file
                        if( ( removeExpiredEvents == true ) && ( overflowEnabled == true ) )
                        {
                            try
                            {
                                foreach( DataRow expiredEvent in expiredEvents.Tables[ tableName ].Rows )
                                {
                                    try
                                    {
                                        // A row is marked deleted only after its line was written
                                        // and flushed, so a row that did not reach the file is not
                                        // deleted by this step. numberOfArchived counts the
                                        // successes.
                                        if( WriteToFile( expiredEvent, overflowFileStreamWriter ) )
                                        {
                                            // Event removed from the dataset must also be removed from the database
                                            // The events will be deleted that are passed in expiredEvents parameter.
                                            // In case not all expiredEvents are written to the file, only the rows that
                                            // are to be written should be deleted
                                            expiredEvent.Delete();
                                            numberOfArchived++;
                                        }
                                    }
                                    catch( Exception ex )
                                    {
                                        ServerApplication.getInstance().Log( ex.ToString() );
                                    }
                                }

                                // Flush the file after all events are written and catch possible write exceptions
                                try
                                {
                                    overflowFileStreamWriter.Flush();
                                }
                                catch( IOException ex )
                                {
                                    ServerApplication.getInstance().Log( ex.ToString() );
                                }
                            }
                            catch( Exception ex )
                            {
                                ServerApplication.getInstance().Log( ex.ToString() );
                            }
                        }
                        else
                        {
                            // Marks every fetched row deleted and counts all of them as handled.
                            RemoveEvents( expiredEvents );
                            numberOfArchived = numberOfExpiredEvents;
                        }

                        // If this is block of events is too big then use the batch removal instead
                        if( ( numberOfArchived == numberOfExpiredEvents ) && ( numberOfArchived > 0 ) )
                        {
                            // When every row in the batch was handled, a single DELETE by time
                            // removes them in the database, bounded by the newest time in the
                            // batch. Otherwise the individual pending deletions go through
                            // base.UpdateData.
                            BatchDeleteEventsFromDB( lastExpiredEventDateTime, expiredEvents );
                        }
                        else
                        {
                            // The target events of the adapter are the datasets changed or added events
                            base.UpdateData( expiredEvents );
                        }

                        // Set the last event items to the last event from the last retrieve of expired events
                        numberOfExpiredEvents = expiredEvents.Tables[ tableName ].Rows.Count;
                        // After BatchDeleteEventsFromDB accepts the deletions the table holds no
                        // rows, so lastEventItems becomes null and the repeat check is skipped on
                        // the next pass.
                        if( numberOfExpiredEvents > 0 )
                        {
                            lastEventItems = expiredEvents.Tables[ tableName ].Rows[ numberOfExpiredEvents - 1 ].ItemArray;
                        }
                        else
                        {
                            lastEventItems = null;
                        }

                        expiredEvents.Dispose();

                        // A batch can hold up to REMOVE_EXPIRED_EVENTS_NUMBER rows, so a
                        // collection is forced after disposing it and before the next fetch.
                        System.GC.Collect();
                    }
                    while( removeExpiredEvents == true );
                }

                // The writer is closed before the stream it wraps; both are non-null only when the
                // open above succeeded.
                if( overflowEnabled == true )
                {
                    if( overflowFileStreamWriter != null )
                        overflowFileStreamWriter.Close();

                    if( overflowFileStream != null )
                        overflowFileStream.Dispose();
                }

            }
            catch( Exception e )
            {
                ServerApplication.getInstance().Log( e.ToString() );
            }
        }

        /// <summary>
        /// Writes one CSV line: each field's text in double quotes, joined by the current thread
        /// culture's list separator, so the delimiter follows regional settings (a comma under
        /// en-US, a semicolon under many European cultures). Flushing after each row makes true
        /// mean the line reached the stream. An IOException on flush returns false; one from
        /// WriteLine goes to the caller's per-row handler.
        /// </summary>
        protected virtual bool WriteToFile( DataRow row, StreamWriter streamWriter )
        {
            StringBuilder rowToAdd = new StringBuilder( "" );
            for( int outputLoop = 0; outputLoop < row.ItemArray.Length; outputLoop++ )
            {
                rowToAdd.Append( "\"" + row[ outputLoop ].ToString() + "\"" );
                if( outputLoop < ( row.ItemArray.Length - 1 ) )
                {
                    string listSeparator = Thread.CurrentThread.CurrentCulture.TextInfo.ListSeparator;
                    rowToAdd.Append( listSeparator );
                }
            }

            streamWriter.WriteLine( rowToAdd.ToString() );

            // Flush the file after all events are written and catch possible write exceptions
            try
            {
                streamWriter.Flush();
            }
            catch( IOException ex )
            {
                ServerApplication.getInstance().Log( ex.ToString() );
                return false;
            }

            return true;
        }

        /// <summary>
        /// Marks rows deleted rather than removing them, so the deletions stay pending for the next
        /// database update.
        /// </summary>
        protected virtual void RemoveEvents( DataSet events )
        {
            foreach( DataRow expiredRow in events.Tables[ tableName ].Rows )
            {
                expiredRow.Delete();
            }
        }

        /// <summary>
        /// Every row counts as inactive here, so RemoveOldestRowsPerSystem may remove any row.
        /// Because the method is virtual, a derived class can override it to keep rows.
        /// </summary>
        protected virtual bool IsActive( DataRow row )
        {
            return false;
        }

        /// <summary>
        /// The order must match the key used by Rows.Find: system name, time, ID.
        /// </summary>
        protected object[] GetPrimaryKeyValues( DiagEvent eventInfo )
        {
            object[] keys = { eventInfo.SystemName, eventInfo.Time, eventInfo.Id };

            return keys;
        }

        // Overload to get the data without TOP clause in the select statement
        protected OleDbCommand CreateSelectCommand()
        {
            // Copies the base select with the SELECT_TOP fragment replaced by a space, so no row
            // limit remains; the command uses the shared connection.
            OleDbCommand command = new OleDbCommand();
            command.Connection = connection;

            StringBuilder select = new StringBuilder( selectCommand.CommandText );
            select = select.Replace( SELECT_TOP, " " );

            command.CommandText = select.ToString();

            return command;
        }

        /// <summary>
        /// Within the SELECT_TOP fragment, the text of SELECT_TOP_MAXIMUM_NUMBER is replaced by
        /// maxRecentEvents; the rest of the select, including its ORDER BY, is kept. selectCommand
        /// itself is left unchanged.
        /// </summary>
        protected OleDbCommand CreateSelectCommand( int maxRecentEvents )
        {
            OleDbCommand command = new OleDbCommand();
            command.Connection = connection;

            // Can not set wildcards directly to Parameter collection so replace in string
            string select = selectCommand.CommandText;
            string newtopString = SELECT_TOP.Replace( SELECT_TOP_MAXIMUM_NUMBER.ToString(), maxRecentEvents.ToString() );
            select = select.Replace( SELECT_TOP, newtopString );


            command.CommandText = select;
            return command;
        }

        /// <summary>
        /// Index 2 is Event Time in both tableDef and EventColumns; a null value there makes the
        /// cast throw.
        /// </summary>
        protected virtual DateTime EventTime( DataRow row )
        {
            return ( DateTime )row[ 2 ];
        }

        /// <summary>
        /// Deletes, in one statement, every database row with a time up to and including dateTime,
        /// using the shared connection under the adapter lock. The comparison is &lt;= against the
        /// newest time in the batch, so rows stamped with that exact second are deleted as well. It
        /// is called only when every fetched row was marked deleted, so AcceptChanges drops them
        /// all and the remaining-rows block finds nothing.
        /// </summary>
        protected virtual void BatchDeleteEventsFromDB( DateTime dateTime, DataSet expiredEvents )
        {
            OleDbCommand command = new OleDbCommand( "DELETE FROM [" + tableName + "] "
                                                        + "WHERE ([" + tableDef[2].Name + "] <= #" + dateTime.Month.ToString() + "/" + dateTime.Day.ToString()
                                                        + "/" + dateTime.Year.ToString() + " " + dateTime.ToString( "HH:mm:ss", CultureInfo.InvariantCulture ) + "#)", connection );

            lock( dataAdapter )
            {
                if( connection.State != ConnectionState.Open )
                {
                    // Opened only if not already open, and closed afterwards whatever its earlier
                    // state.
                    connection.Open();
                }

                command.ExecuteNonQuery();

                connection.Close();

                // In this case the data inside the expiredEvents are all marked as deleted (therefore we have to accept them)
                // And we remove those changes and remove the changes to the database
                expiredEvents.AcceptChanges();

                int numberOfRemainingEvents = expiredEvents.Tables[ tableName ].Rows.Count;
                if( numberOfRemainingEvents > 0 )
                {
                    DataRowCollection rows = expiredEvents.Tables[ tableName ].Rows;
                    DataSet remainingEvents = new DataSet();
                    remainingEvents.Tables.Add( tableName );
                    for( int i = 0; i < numberOfRemainingEvents; i++ )
                    {
                        remainingEvents.Tables[ tableName ].Rows.Add( rows[ i ] );
                    }

                    base.UpdateData( remainingEvents );
                }
            }
        }

        /// <summary>
        /// Builds an ascending, REMOVE_EXPIRED_EVENTS_NUMBER-limited select filtered on times
        /// before midnight of dateTime's date. The time of day is dropped, so a cut-off at 14:30 on
        /// some day selects only events from earlier days. Ascending order returns the oldest rows
        /// first, so each pass takes the next oldest batch.
        /// </summary>
        protected virtual DataSet GetExpiredEvents( DateTime dateTime )
        {
            DataSet expiredEvents = new DataSet();

            // Retrieve the old events
            OleDbCommand command = new OleDbCommand();
            command.Connection = connection;

            // Can not set wildcards directly to Parameter collection so replace in string
            StringBuilder select = new StringBuilder( selectCommand.CommandText );
            string newtopString = SELECT_TOP.Replace( SELECT_TOP_MAXIMUM_NUMBER.ToString(), REMOVE_EXPIRED_EVENTS_NUMBER.ToString() );
            select = select.Replace( SELECT_TOP, newtopString );

            // Change the direction of the sort to a ascending. 
            // This will definitely impact the performance but this is necessary 
            // to avoid getting two times the first sub-set of events
            select = select.Replace( ORDER_DESCENDING_TEXT, ORDER_ASCENDING_TEXT );

            // Find the index of the orderby clause
            int index = select.ToString().IndexOf( ORDER_BY_TEXT );

            // Replace the filter on the delete time of the diagnostics
            string dateFilter = " WHERE ([" + tableDef[ 2 ].Name + "] < #" + dateTime.Month.ToString() + "/" + dateTime.Day.ToString()
                                + "/" + dateTime.Year.ToString() + " 00:00:00#)";

            // Add the DateFilter before the OrderByClause
            select = select.Insert( index, dateFilter );

            command.CommandText = select.ToString();

            // Clear the given dataset
            expiredEvents.Clear();

            lock( dataAdapter )
            {
                // Fill the overload dataset with setting the main controller as datasource
                dataAdapter.SelectCommand = command;
                dataAdapter.Fill( expiredEvents, tableName );

                dataAdapter.SelectCommand = selectCommand;
            }

            return expiredEvents;
        }

        /// <summary>
        /// Body of the background thread. It loads the recent events once and stops if that load
        /// fails. While no duplicate error has been captured, it runs a probe write. It then loops
        /// every second, writing pending changes, trimming the recent set and running the daily
        /// expiry. When stopUpdate is set, it leaves the loop and writes remaining changes through
        /// base.UpdateData().
        /// </summary>
        private void Update()
        {
            bool checkExpired = true;

            try
            {
                ReadDataSet( m_systems, false );
            }
            catch( OleDbException oleDbException )
            {
                ServerApplication.getInstance().Log( "UpdateThread: " + oleDbException.ToString() );
                stopUpdate = true;
            }
            catch( InvalidOperationException iex )
            {
                ServerApplication.getInstance().Log( "Failed to read data set: " + iex.ToString() );
                stopUpdate = true;
            }

            if( stopUpdate == false )
            {
                // Put the duplicate error test before the main to make sure it doesnt 
                // try to remove the changes it cannot write anyways

                DataSet dataChanged;
                lock( dataSet )
                {
                    if( duplicateError == null )
                    {
                        try
                        {
                            if( dataSet.Tables[ tableName ].Rows.Count > 0 )
                            {
                                // The first in-memory row is copied into a clone and written to
                                // the database again. If that write throws an OleDbException
                                // carrying errors, the first error is kept in duplicateError for
                                // CheckForErrors to recognise. A write that does not throw leaves
                                // duplicateError null.
                                DataSet dataTest = dataSet.Clone();
                                DataRow row = dataTest.Tables[ tableName ].NewRow();
                                DataRow rowChanged = dataSet.Tables[ tableName ].Rows[ 0 ];
                                row.ItemArray = rowChanged.ItemArray;
                                dataTest.Tables[ tableName ].Rows.Add( row );

                                lock( dataAdapter )
                                {
                                    base.UpdateData( dataTest );
                                }
                            }
                        }
                        catch( OleDbException oleDbException )
                        {
                            if( oleDbException.Errors.Count > 0 )
                            {
                                duplicateError = oleDbException.Errors[ 0 ];
                            }
                        }
                    }
                }

                // LoggingApplicationDatabase instance does not need to be saved
                // but this will protect the object from being disposed while we are running.
                LoggingApplicationDatabase database = LoggingApplicationDatabase.getInstance();

                dataChanged = null;
                while( stopUpdate == false )
                {
                    try
                    {
                        // Update only once every second
                        Thread.Sleep( 1000 );

                        // Check first for new data added to the dataSet
                        lock( dataSet )
                        {
                            // GetChanges copies the pending rows and AcceptChanges clears them
                            // from dataSet, both inside the lock, so events added meanwhile wait
                            // for the next pass. The trim runs after AcceptChanges so that its
                            // removals are not sent as deletions.
                            if( dataSet.HasChanges() )
                            {
                                dataChanged = dataSet.GetChanges();
                                dataSet.AcceptChanges();
                                this.RemoveOldestRowsPerSystem();
                            }
                            else
                            {
                                dataChanged = null;
                            }
                        }

                        // Changed data available so sycn up
                        if( dataChanged != null )
                        {
                            try
                            {
                                lock( dataAdapter )
                                {
                                    // With ContinueUpdateOnError set, this update finishes with
                                    // failing rows marked by RowError, which CheckForErrors then
                                    // logs.
                                    dataAdapter.Update( dataChanged, tableName );
                                }

                                // Check if the data written was correct
                                CheckForErrors( dataChanged );
                            }
                            catch( Exception e )
                            {
                                ServerApplication.getInstance().Log( string.Format( "{0}: Failed to update {1} changed/new events\n{2}",
                                        tableName, dataChanged.Tables[ 0 ].Rows.Count.ToString(), e.ToString() ) );
                            }

                            dataChanged.Clear();
                            dataChanged = null;
                        }

                        // Check if the oldest events need to be removed
                        if( DateTime.Now.Hour == 0 )
                        {
                            // checkExpired is cleared after the run and set again once the hour is
                            // no longer 0. Expiry therefore runs once per day, on the first pass
                            // during the midnight hour, and not on a day when the thread is not
                            // running during that hour.
                            if( checkExpired == true )
                            {
                                RemoveExpiredEvents();
                                checkExpired = false;
                            }
                        }
                        else
                        {
                            if( checkExpired == false )
                            {
                                checkExpired = true;
                            }
                        }

                    }
                    catch( Exception e )
                    {
                        ServerApplication.getInstance().Log( "UpdateThread: " + e.ToString() );
                    }
                }

                // Save changes to the source
                base.UpdateData();
            }
        }

        /// <summary>
        /// Logs each row that carries a RowError, with all its field values, except rows whose
        /// error text equals the captured duplicate message. When no duplicate error was captured,
        /// every failed row is logged.
        /// </summary>
        private void CheckForErrors( DataSet input )
        {
            // Log every row that failed to update, except rows that failed
            // because of the known duplicate error
            for( int rowIndex = 0; rowIndex < input.Tables[ 0 ].Rows.Count; rowIndex++ )
            {
                DataRow newRow = input.Tables[ 0 ].Rows[ rowIndex ];

                StringBuilder eventText = new StringBuilder( "" );
                if( newRow.RowError != string.Empty )
                {
                    if( ( duplicateError == null ) || ( ( duplicateError != null ) && ( newRow.RowError != duplicateError.Message ) ) )
                    {
                        for( int strIndex = 0; strIndex < newRow.ItemArray.Length; strIndex++ )
                        {
                            eventText.Append( string.Format( "'{0}' ", newRow[ strIndex ] ) );
                        }
                        ServerApplication.getInstance().Log( string.Format( "{0}: error updating record:{1}\n{2}", tableName, eventText.ToString(), newRow.RowError ) );
                    }
                }
            }
        }

        /// <summary>
        /// Reads the dataset and updates it.
        /// </summary>
        /// <param name="systems">a list of connected systems, these should be the systems for which
        /// the events will be retrieved for</param>
        private void ReadDataSet( string[] systems, bool saveChanges )
        {
            // With saveChanges set, pending changes are written first, because Clear discards
            // them. Then, for each system, the TOP-limited descending query gets a WHERE on the
            // system name, so each system contributes its newest DatabaseMaxRecentEvents rows,
            // which are merged into dataSet. A ConstraintException during a merge is logged.
            lock( dataSet )
            {
                if( ( saveChanges == true ) && ( dataSet.HasChanges() ) )
                {
                    lock( dataAdapter )
                    {
                        // flush only the changes
                        dataAdapter.Update( dataSet.GetChanges(), tableName );
                    }
                }

                // Clear the current events
                dataSet.Clear();

                // Get the max number of records
                int maxRecentEvents = LoggingApplicationDatabase.getInstance().DatabaseMaxRecentEvents;

                // Loop through all the systems and retrieve the events
                for( int i = 0; i < systems.Length; i++ )
                {
                    DataSet tempSet = new DataSet( tableName );

                    // Get the query command with the max number of events to retrieve defined
                    OleDbCommand command = CreateSelectCommand( maxRecentEvents );

                    // Add order command with changes direction
                    StringBuilder commandBuilder = new StringBuilder( command.CommandText );
                    int commandIndex = commandBuilder.ToString().IndexOf( ORDER_BY_TEXT );

                    // Add the system names to the command string
                    StringBuilder defaultView = new StringBuilder( " WHERE (" );
                    defaultView.Append( "[" + tableDef[0].Name + "] = '" +  systems[ i ].Replace( "'", "''" ) + "')" );

                    commandBuilder = commandBuilder.Insert( commandIndex, defaultView );

                    command.CommandText = commandBuilder.ToString();

                    lock( dataAdapter )
                    {
                        dataAdapter.SelectCommand = command;
                        // Fill runs into a new temporary set under the adapter lock, and the
                        // shared SelectCommand is restored before the lock is released.
                        dataAdapter.Fill( tempSet, tableName );
                        try
                        {
                            dataSet.Merge( tempSet );
                        }
                        catch( ConstraintException e )
                        {
                            ServerApplication.getInstance().Log( "Failed to merge data set: " + e.ToString() );
                        }

                        dataAdapter.SelectCommand = selectCommand;
                    }

                    tempSet.Dispose();

                    System.GC.Collect();
                }
            }
        }

        /// <summary>
        /// Adds an Allow rule for the World well-known SID, granting read, write and append of data
        /// plus reading and writing of attributes and reading of permissions, then writes the rule
        /// set back to the file. An UnauthorizedAccessException is ignored without logging; any
        /// other failure is logged.
        /// </summary>
        private void UpdateAccessControl( string filename )
        {
            try
            {
                // Setup the access control for the file (default is not accessible by normal users)
                // so we allow everyone write access to this file 
                FileSecurity fileSecurity = File.GetAccessControl( filename );

                SecurityIdentifier sid = new SecurityIdentifier( WellKnownSidType.WorldSid, null );
                FileSystemAccessRule rule = new FileSystemAccessRule( sid
                    , FileSystemRights.ReadData | FileSystemRights.WriteData | FileSystemRights.AppendData
                    | FileSystemRights.ReadExtendedAttributes | FileSystemRights.WriteExtendedAttributes | FileSystemRights.ReadAttributes
                    | FileSystemRights.WriteAttributes | FileSystemRights.ReadPermissions
                    , AccessControlType.Allow );
                fileSecurity.AddAccessRule( rule );

                File.SetAccessControl( filename, fileSecurity );
            }
            catch( UnauthorizedAccessException )
            {
                // We do not have access to this file, and we could not gain it, therefore nothing we can do about this
            }
            catch( Exception e )
            {
                ServerApplication.getInstance().Log( e.ToString() );
            }
        }
    }

    /// <summary>
    /// Immutable holder of the retention settings read by the EventsAccess constructor: period and
    /// unit for the cut-off, whether and where expired events are archived, and a critical size.
    /// The unit is stored as an int and cast to ExpirationUnit when read.
    /// </summary>
    internal class ExpirationInformation
    {
        private int period;
        private int periodUnit;

        private bool overflowEnabled;
        private string overflowFolder;

        private int criticalSize;

        private const int DEFAULT_PERIOD = 1;
        private const int DEFAULT_UNIT = 0;
        private const bool DEFAULT_OVERFLOW = true;
        /// <summary>
        /// Directory of the running executable with the Program Files path replaced by the common
        /// application data path. When the Program Files path is empty, the executable directory is
        /// used unchanged. A directory separator is always appended.
        /// </summary>
        private static string DEFAULT_FOLDER = ( Environment.GetFolderPath( Environment.SpecialFolder.ProgramFiles ) == "" ? System.IO.Path.GetDirectoryName( System.Windows.Forms.Application.ExecutablePath ) : System.IO.Path.GetDirectoryName( System.Windows.Forms.Application.ExecutablePath ).Replace( Environment.GetFolderPath( Environment.SpecialFolder.ProgramFiles ), Environment.GetFolderPath( Environment.SpecialFolder.CommonApplicationData ) ) ) + System.IO.Path.DirectorySeparatorChar;
        private const int DEFAULT_CRITICAL_SIZE = 1000;

        public ExpirationInformation( int period, int periodUnit, bool overflowEnabled, string overflowFolder, int criticalSize )
        {
            this.period = period;
            this.periodUnit = periodUnit;
            this.overflowEnabled = overflowEnabled;
            this.overflowFolder = overflowFolder;
            this.criticalSize = criticalSize;
        }

        public int Period
        {
            get { return period; }
        }

        public ExpirationUnit PeriodUnit
        {
            get
            {
                // There is no range check: an int outside the defined values still casts, and it
                // reaches the default case in RemoveExpiredEvents, which leaves the cut-off at
                // now.
                return ( ExpirationUnit )periodUnit;
            }
        }

        public bool OverflowEnabled
        {
            get { return overflowEnabled; }
        }

        public string OverflowFolder
        {
            get { return overflowFolder; }
        }

        public int CriticalSize
        {
            get { return criticalSize; }
        }

        /// <summary>
        /// Returns the default expiration information to use if checked not checked 
        /// in the registry settings
        /// </summary>
        public static ExpirationInformation Default
        {
            // Each read builds a new instance with period 1, unit 0, overflow on, DEFAULT_FOLDER
            // and critical size 1000.
            get { return new ExpirationInformation( DEFAULT_PERIOD, DEFAULT_UNIT, DEFAULT_OVERFLOW, DEFAULT_FOLDER, DEFAULT_CRITICAL_SIZE ); }
        }
    }
}
