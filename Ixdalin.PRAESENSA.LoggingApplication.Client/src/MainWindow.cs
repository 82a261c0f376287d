namespace Ixdalin.PRAESENSA.LoggingApplication.Client
{
    using System;
    using System.Drawing;
    using System.Collections;
    using System.Windows.Forms;
    using System.Data;
    using System.Threading;
    using System.Text;
    using System.ServiceModel;
    using Ixdalin.PRAESENSA.LoggingApplication.Library;

    /// <summary>
    /// Main window that shows the logged events.
    /// </summary>
    public partial class MainWindow : Form
    {
        #region Constants

        private const int COUNT_QUERY_FACTOR = 40;
        /// <summary>
        /// These indexes must match the position of CH_EVENTTIME, or CH_STATUS for the status
        /// column, in the matching row of columns. Moving a column there means changing the index
        /// here.
        /// </summary>
        private const int FAULT_EVENT_TIME_COLUMN = 3;
        private const int FAULT_EVENT_STATUS_COLUMN = 1;
        private const int GENERAL_EVENT_TIME_COLUMN = 2;
        private const int CALL_EVENT_TIME_COLUMN = 3;

        // Message string constants
        private const string STATUS_RESET = "StatusReset";
        /// <summary>
        /// These are resource names looked up through GetResourceString, not display text.
        /// </summary>
        private const string ACKNOWLEDGE_FAILED = "AcknowledgeFailed";
        private const string RESET_FAILED = "ResetFailed";
        private const string EXPORT_FAILED = "ExportFailed";
        private const string GENERAL_SERVER_ERROR = "GeneralServerError";

        // Action panel constants
        private const string NROF_HISTORICAL_EVENTS = "NrOfHistoricalEvents";
        private const string HISTORICAL_BLOCK_VIEW = "HistoricalBlockView";
        private const string SELECTED_EVENT = "SelectedEvent";

        // Block panel constants
        private const string RECENT_EVENTS = "RecentEvents";
        /// <summary>
        /// DataView sort syntax. The brackets are needed because the column name contains a space.
        /// ID breaks ties between equal event times, so newest rows come first in a fixed order.
        /// </summary>
        private const string DEFAULT_SORT = "[Event Time] DESC, [ID] DESC";

        // Grids constants
        private const int GRID_BORDER_WIDTH = 2; // pixels
        private const int ROW_HEADERS_WIDTH = 15; // pixels

        // Print constants
        private const float TOP_MARGIN = 30f; // document pixels

        // Constants
        private const int DEFAULT_PORT_NUMBER = 19451;

        // Status value constants
        private const string GET_RECENT_EVENTS = "GetRecentEvents";
        /// <summary>
        /// Status bar texts are also resource names, passed to UpdateStatusBar.
        /// </summary>
        private const string GET_HISTORICAL_EVENTS = "GetHistoricalEvents";
        private const string CONNECTING_TO_SERVER = "ConnectingToServer";
        private const string LOGGING_SERVER_VIEWER_OK = "LoggingServerViewerOk";
        private const string NO_CONTACT_WITH_LOGGING_SERVER = "NoContactWithLoggingServer";
        private const string FAILED_EVENT_HANDLING = "FailedEventHandling";
        private const string VIEWING_RECENT_EVENTS = "ViewingRecentEvents";
        private const string VIEWING_HISTORICAL_EVENTS = "ViewingHistoricalEvents";
        /// <summary>
        /// Base name of the embedded string resources. It must match the namespace and file name of
        /// the .resx, or every lookup returns null.
        /// </summary>
        private const string RESOURCE_FILE = "Ixdalin.PRAESENSA.LoggingApplication.Client.LoggingApplicationClient";

        // Field names and label texts
        private const string SYSTEM_NAME = "System Name";
        /// <summary>
        /// Must stay equal to the column name used in DEFAULT_SORT.
        /// </summary>
        private const string EVENT_TIME = "Event Time";

        // Utility Constants
        private const string CH_SYSTEMNAME = "ColumnHeader_SystemName";
        private const string CH_STATUS = "ColumnHeader_Status";
        private const string CH_EVENTTYPE = "ColumnHeader_EventType";
        private const string CH_CALLID = "ColumnHeader_CallID";
        private const string CH_EVENTTIME = "ColumnHeader_EventTime";
        private const string CH_EVENTORIGINATOR = "ColumnHeader_EventOriginator";
        private const string CH_ACKNOWLEDGETIME = "ColumnHeader_AcknowledgeTime";
        private const string CH_ACKNOWLEDGEORIGINATOR = "ColumnHeader_AcknowledgeOriginator";
        private const string CH_RESOLVETIME = "ColumnHeader_ResolveTime";
        private const string CH_RESOLVEORIGINATOR = "ColumnHeader_ResolveOriginator";
        private const string CH_RESETTIME = "ColumnHeader_ResetTime";
        private const string CH_RESETORIGINATOR = "ColumnHeader_ResetOriginator";
        private const string CH_EXTRAINFORMATION = "ColumnHeader_ExtraInformation";
        private const string CH_EMPTY = "ColumnHeader_Empty";

        private const string SHOW_ACTIVE_FAULTS = "ShowActiveFaults";
        private const string SHOW_ALL_FAULTS = "ShowAllFaults";

        #endregion
        #region Internal structure

        internal sealed class HistoryData
        {
            /* start date of block */
            public DateTime startDate;
            /* end date of block */
            public DateTime endDate;
            /* number of events in block */
            public int nrEvents;

            /// <summary>
            /// This is an ordinary method, not a constructor. A new HistoryData has
            /// DateTime.MinValue dates and zero events until it is called.
            /// </summary>
            public void HistoryDate()
            {
                startDate = DateTime.Now;
                endDate = DateTime.Now;
                nrEvents = 0;
            }
        }

        /// <summary>
        /// In columns, each row's widthPercentage values sum to 100. For faults that is
        /// 6+7+9+7+9+7+9+7+9+7+9+14; for calls it is 20+15+5+15+15+30. Rows are padded to 14
        /// entries with zero-width CH_EMPTY because a rectangular array needs equal row lengths.
        /// </summary>
        internal struct ColumnInformation
        {
            public int widthPercentage;
            public int minimumColumnWidthForWrapping;
            public string resourceHeaderString;

            public ColumnInformation(int percentage, int wrappingWidth, string resourceString)
            {
                widthPercentage = percentage;
                minimumColumnWidthForWrapping = wrappingWidth;
                resourceHeaderString = resourceString;
            }
        }

        /// <summary>
        /// Column layout per event group (fault, general, call).
        /// </summary>
        private static ColumnInformation[,] columns = new ColumnInformation[,]
        {
            // Fault events
            {
                new ColumnInformation(6, 0, CH_SYSTEMNAME),
                new ColumnInformation(7, 0, CH_STATUS),
                new ColumnInformation(9, 16, CH_EVENTTYPE),
                new ColumnInformation(7, 6, CH_EVENTTIME),
                new ColumnInformation(9, 0, CH_EVENTORIGINATOR),
                new ColumnInformation(7, 6, CH_ACKNOWLEDGETIME),
                new ColumnInformation(9, 0, CH_ACKNOWLEDGEORIGINATOR),
                new ColumnInformation(7, 6, CH_RESOLVETIME),
                new ColumnInformation(9, 0, CH_RESOLVEORIGINATOR),
                new ColumnInformation(7, 6, CH_RESETTIME),
                new ColumnInformation(9, 0, CH_RESETORIGINATOR),
                new ColumnInformation(14, 16, CH_EXTRAINFORMATION),
                new ColumnInformation(0, 0, CH_EMPTY),
                new ColumnInformation(0, 0, CH_EMPTY)
            },
            // General events
            {
                new ColumnInformation(20, 0, CH_SYSTEMNAME),
                new ColumnInformation(20, 16, CH_EVENTTYPE),
                new ColumnInformation(15, 6, CH_EVENTTIME),
                new ColumnInformation(15, 0, CH_EVENTORIGINATOR),
                new ColumnInformation(30, 16, CH_EXTRAINFORMATION),
                new ColumnInformation(0, 0, CH_EMPTY),
                new ColumnInformation(0, 0, CH_EMPTY),
                new ColumnInformation(0, 0, CH_EMPTY),
                new ColumnInformation(0, 0, CH_EMPTY),
                new ColumnInformation(0, 0, CH_EMPTY),
                new ColumnInformation(0, 0, CH_EMPTY),
                new ColumnInformation(0, 0, CH_EMPTY),
                new ColumnInformation(0, 0, CH_EMPTY),
                new ColumnInformation(0, 0, CH_EMPTY)
            },
            // Call events
            {
                new ColumnInformation(20, 0, CH_SYSTEMNAME),
                new ColumnInformation(15, 16, CH_EVENTTYPE),
                new ColumnInformation(5, 6, CH_CALLID),
                new ColumnInformation(15, 6, CH_EVENTTIME),
                new ColumnInformation(15, 0, CH_EVENTORIGINATOR),
                new ColumnInformation(30, 16, CH_EXTRAINFORMATION),
                new ColumnInformation(0, 0, CH_EMPTY),
                new ColumnInformation(0, 0, CH_EMPTY),
                new ColumnInformation(0, 0, CH_EMPTY),
                new ColumnInformation(0, 0, CH_EMPTY),
                new ColumnInformation(0, 0, CH_EMPTY),
                new ColumnInformation(0, 0, CH_EMPTY),
                new ColumnInformation(0, 0, CH_EMPTY),
                new ColumnInformation(0, 0, CH_EMPTY)
            }
        };

        #endregion
        #region Class variables

        private int[][] primaryKeys = new int[3][];
        
        /// <summary> 
        /// The singleton window that represents the main application view. 
        /// </summary>
        private static MainWindow singleton;
       
        /// <summary> 
        /// Dialog for the logging status overview
        /// </summary>
        private LoggingStatusWindow logStatus;     

        /// <summary>
        /// For printing (index of page)
        /// </summary>
        private int currentPrintPage = 1;

        /// <summary>
        /// For printing (total number of pages to print)
        /// </summary>
        private int numberOfPagesToPrint;

        /// <summary>
        /// For printing (current position on page)
        /// </summary>
        private float printerYPosition;

        /// <summary>
        /// False indicates that we are in Historical events 
        /// state; true indicates that we are in a Recent events
        /// state.
        /// </summary>
        private bool recentEvents;

        /// <summary>
        /// Maximum number of recent events
        /// </summary>
        private int maxNumberRecentEvents;

        /// <summary>
        /// Historical count from date
        /// </summary>
        private DateTime historicalStartDate;

        /// <summary>
        /// Historical count to date
        /// </summary>
        private DateTime historicalEndDate;

        private bool showResetEvent = true;

        /// <summary>
        /// Resource manager to get resources
        /// </summary>
        private System.Resources.ResourceManager resourceManager;
        #region General Events Members
        /// <summary>
        /// General events.
        /// </summary>
        private DataSet dataGeneralEvents;

        /// <summary>
        /// Current general historical events block
        /// </summary>
        private int historicalGeneralEventsBlock;

        /// <summary>
        /// Number of historical general events
        /// </summary>
        private int countHistoricalGeneralEvents;
        #endregion
        #region Call Events Members
        /// <summary>
        /// Call events.
        /// </summary>
        private DataSet dataCallEvents;

        /// <summary>
        /// Current call historical events block
        /// </summary>
        private int historicalCallEventsBlock;

        /// <summary>
        /// Number of historical call events
        /// </summary>
        private int countHistoricalCallEvents;

        private int historicalBlockSize;
        #endregion
        #region Fault Events Members
        /// <summary>
        /// Fault events.
        /// </summary>
        private DataSet dataFaultEvents;

        /// <summary>
        /// Current fault historical events block
        /// </summary>
        private int historicalFaultEventsBlock;

        /// <summary>
        /// Number of historical fault events
        /// </summary>
        private int countHistoricalFaultEvents;
        #endregion
        #region History trace
        /// <summary>
        /// Hash table containing all historical call events blocks
        /// </summary>
        private Hashtable historicalCallData;

        /// <summary>
        /// Hash table containing all historical event blocks
        /// </summary>
        private Hashtable historicalFaultData;

        /// <summary>
        /// Hash table containing all historical general event blocks
        /// </summary>
        private Hashtable historicalGeneralData;
        #endregion
        #region Current Block
        /// <summary>
        /// Current block start for call events that we are currently looking at
        /// </summary>
        private int currentHistoricalCallBlockStart;

        /// <summary>
        /// Current block start for fault events that we are currently looking at
        /// </summary>
        private int currentHistoricalFaultBlockStart;

        /// <summary>
        /// Current block start for general events that we are currently looking at
        /// </summary>
        private int currentHistoricalGeneralBlockStart;
        #endregion
        #region Tab pages
        /// <summary>
        /// Fault events page
        /// </summary>
        private EventGrid viewFaultEvents;

        /// <summary>
        /// Call events page
        /// </summary>
        private EventGrid viewCallEvents;

        /// <summary>
        /// General events page
        /// </summary>
        private EventGrid viewGeneralEvents;
        #endregion
        #region Client server connection
        /// <summary>
        /// Thread for getting historical count and events 
        /// asynchronously
        /// </summary>
        private Thread getHistoricalEvents;

        /// <summary>
        /// Temporary start date for historical retrieval purposes
        /// </summary>
        private DateTime startDate;

        /// <summary>
        /// Temporary end date for historical retrieval purposes
        /// </summary>
        private DateTime endDate;

        /// <summary>
        /// Dialog that shows the progress of the historical retrieval
        /// </summary>
        private ProgressWindow progress;

        /// <summary>
        /// Proxy for the server. Used to invoke methods.
        /// </summary>
        private ILoggingApplicationServer server;

        /// <summary>
        /// Duplex channel factory that contains the duplex connection channel
        /// </summary>
        private DuplexChannelFactory<ILoggingApplicationServer> channelFactory;

        /// <summary>
        /// Callback object through which callbacks come in. 
        /// </summary>
        private EventRepeater eventRepeater;

        /// <summary>
        /// Flag indicating whether this client has logged on to 
        /// the logging server.
        /// </summary>
        private bool loggedOn;

        /// <summary>
        /// Indicates whether there is a connection with the 
        /// logging server.
        /// </summary>
        private bool serverOk;

        /// <summary>
        /// Indicates that the application is running or is shutting down
        /// </summary>
        private bool appRunning;

        /// <summary>
        /// Keeps track of whether the Logging Server is still 
        /// alive.
        /// </summary>
        private Thread keepAlive;

        #endregion
        #region Logging status
        /// <summary>
        /// Logging status changed information
        /// </summary>
        private ArrayList status = new ArrayList();
        #endregion

        #endregion

        #region Instantiation

        /// <summary>
        /// Creates the main window and starts the connection timer.
        /// </summary>
        private MainWindow()
        {
            // Created before the component setup calls, so GetResourceString works from then on.
            this.resourceManager = new System.Resources.ResourceManager(RESOURCE_FILE, typeof(MainWindow).Assembly);
            // Set before InitializeComponent, which may replace it through resources applied to
            // the form.
            this.Icon = OkIcon;
            InitializeComponent();
            InitializeAddOnComponent();
            // Size and Location are applied before WindowState, so a window restored as maximized
            // keeps the saved normal bounds.
            this.Size = PersistentSettings.getInstance().WindowSize;
            this.Location = PersistentSettings.getInstance().WindowLocation;
            this.WindowState = PersistentSettings.getInstance().WindowState;
            // The first tick comes about one second after construction. Windows Forms timers tick
            // on the UI thread.
            this.timerStart.Interval = 1000;
            this.timerStart.Enabled = true;
        }

        /// <summary>
        /// Returns the application window that accesses to the 
        /// logging server.
        /// </summary>
        public static MainWindow getInstance()
        {
            // No lock guards this check. The form belongs to the thread that made the first call,
            // so later calls must come from that same thread.
            if (singleton == null)
            {
                singleton = new MainWindow();
            }

            // Every later call returns this same instance.
            return singleton;
        }

        /// <summary>
        /// Logs in.
        /// </summary>
        public bool LogOn(string userName, string password)
        {
            // Each char is narrowed to its low byte by this cast, so characters above U+00FF lose
            // their high byte. The hash covers these bytes, not UTF-8 or UTF-16 text, so encoding
            // the same password any other way gives a different hash.
            byte[] passwordAsBytes = new byte[password.Length];
            char[] passwordAsTempCharArray = password.ToCharArray();
            for (int i = 0; i < passwordAsTempCharArray.Length; i++)
            {
                passwordAsBytes[i] = (byte) passwordAsTempCharArray[i];
            }
            System.Security.Cryptography.SHA1CryptoServiceProvider sha1Instance = 
                new System.Security.Cryptography.SHA1CryptoServiceProvider();

            // Only the 20-byte SHA-1 digest is passed to the server; the plain password never
            // leaves this method.
            byte[] hashedPassword = sha1Instance.ComputeHash(passwordAsBytes);
            // This local shadows the loggedOn field, so LogOn reports the result but never changes
            // the field.
            bool loggedOn = false;
            try
            {
                // Every failure path returns false. Socket, timeout and communication errors also
                // mark the server as not OK.
                loggedOn = server.LogOn(userName, hashedPassword);
            }
            catch (System.Net.Sockets.SocketException /*ex*/)
            {
                ServerNotOk();
            }
            catch (System.TimeoutException /*ex*/)
            {
                ServerNotOk();
            }
            catch (CommunicationException /*ex*/)
            {
                ServerNotOk();
            }
            catch (System.Exception /*ex*/)
            {
                // Any other exception only shows a warning and leaves the connection state as it
                // was.
                ShowMessageBox(GetResourceString(GENERAL_SERVER_ERROR), MessageBoxIcon.Warning);
            }
            return loggedOn;
        }

        /// <summary>
        /// Normal application icon
        /// </summary>
        public System.Drawing.Icon OkIcon
        {
            get { return global::Ixdalin.PRAESENSA.LoggingApplication.Client.Resources.App; }
        }

        /// <summary>
        /// Error application icon
        /// </summary>
        public System.Drawing.Icon ErrorIcon
        {
            get { return global::Ixdalin.PRAESENSA.LoggingApplication.Client.Resources.Log_Viewer_Disc; }
        }

        /// <summary>
        /// Returns a string resource from the string resource file
        /// for the specified resource string name.
        /// </summary>
        public string GetResourceString(string resource)
        {
            // ResourceManager.GetString uses the current UI culture and returns null for an
            // unknown name. String.Format then throws when given that null as its format.
            return this.resourceManager.GetString(resource);
        }

        /// <summary>
        /// Changes the action panel only when the grid belongs to the tab that is selected. An
        /// eventNr of zero or less clears the text.
        /// </summary>
        public void SetSelectedEventNr(string gridName, int eventNr)
        {
            bool update = false;
          
            // Grids and tabs are matched by their Name, so these names must stay unique.
            if ((gridName == this.viewFaultEvents.Name) && (this.mainPage.SelectedTab.Name == this.faultEventsPage.Name))
            {
                update = true;
            }
            else if ((gridName == this.viewCallEvents.Name) && (this.mainPage.SelectedTab.Name == this.callEventsPage.Name))
            {
                update = true;
            }
            else if ((gridName == this.viewGeneralEvents.Name) && (this.mainPage.SelectedTab.Name == this.generalEventsPage.Name)) 
            {
                update = true;
            } 

            if (update)  
            {
                if (eventNr > 0) 
                {
                    // The SELECTED_EVENT resource must contain a {0} placeholder for the event
                    // number.
                    this.actionPanel.Text = String.Format(GetResourceString(SELECTED_EVENT), eventNr.ToString());
                } 
                else 
                {
                    this.actionPanel.Text = "";
                }
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Invoked when events have changed.
        /// </summary>
        public void eventRepeater_EventChanged(object sender, EventChangedEventArgs[] arguments)
        {
            // We may get called after the grid went to Historical mode
            if (this.recentEvents)
            {
                // Invoke this method on the thread on which
                // our GUI components were created.
                if (InvokeRequired)
                {
                    // The re-invoked call starts again from the top on the UI thread, so
                    // recentEvents is checked a second time there. A switch to historical mode in
                    // between drops the update.
                    MultiEventChangedEventHandler d = new MultiEventChangedEventHandler(eventRepeater_EventChanged);
                    // Invoke is synchronous: the callback thread waits here until the UI thread
                    // has handled the whole batch.
                    this.Invoke(d, new object[] { sender, arguments });
                }
                else
                {
                    try
                    {
                        // Some data is send two rows at a time, so we need this lock here also
                        // otherwise the set functions might fail when filtering the datagrid 
                        lock (this)
                        {
                            // The flags make RemoveExcessRows run once per group after the whole
                            // batch, instead of once per row.
                            bool faultEventsUpdated = false;
                            bool generalEventsUpdated = false;
                            bool callEventsUpdated = false;

                            // All three grids are suspended for the batch because one batch can
                            // touch any mix of groups.
                            this.viewCallEvents.SuspendLayout();
                            this.viewGeneralEvents.SuspendLayout();
                            this.viewFaultEvents.SuspendLayout();

                            // Insert updates in data grids
                            foreach (EventChangedEventArgs argument in arguments)
                            {
                                // Groups other than these three are ignored.
                                switch (argument.Group)
                                {
                                    case EventGroup.Fault:
                                        {
                                            UpdateRow(this.viewFaultEvents, this.dataFaultEvents, argument.Group, argument.ItemArray);
                                            // Set even when UpdateRow changes nothing, so trimming
                                            // still runs for that group.
                                            faultEventsUpdated = true;
                                        } 
                                        break;

                                    case EventGroup.General:
                                        {
                                            UpdateRow(this.viewGeneralEvents, this.dataGeneralEvents, argument.Group, argument.ItemArray);
                                            generalEventsUpdated = true;
                                        } 
                                        break;

                                    case EventGroup.Call:
                                        {
                                            UpdateRow(this.viewCallEvents, this.dataCallEvents, argument.Group, argument.ItemArray);
                                            callEventsUpdated = true;
                                        } 
                                        break;
                                }
                            }

                            // Remove oldest rows
                            if (faultEventsUpdated)
                            {
                                // Trimming runs only after every row of the batch is inserted, so
                                // rows that are new in this batch count toward the limit.
                                RemoveExcessRows(this.dataFaultEvents, EventGroup.Fault);
                            }

                            if (generalEventsUpdated)
                            {
                                RemoveExcessRows(this.dataGeneralEvents, EventGroup.General);
                            }

                            if (callEventsUpdated)
                            {
                                RemoveExcessRows(this.dataCallEvents, EventGroup.Call);
                            }

                            // Only the selected tab's count is shown. DefaultView.Count counts the
                            // rows that pass the view's filter, not every row in the table.
                            if (this.mainPage.SelectedTab.Name == this.faultEventsPage.Name)
                            {
                                int numberOfFaultEvents = 0;
                                numberOfFaultEvents = this.dataFaultEvents.Tables[0].DefaultView.Count;
                                // Uses the same RECENT_EVENTS format for every tab; only the count
                                // differs.
                                this.blockPanel.Text = String.Format(GetResourceString(RECENT_EVENTS), numberOfFaultEvents);

                            }

                            if (this.mainPage.SelectedTab.Name == this.generalEventsPage.Name)
                            {
                                int numberOfGeneralEvents = 0;
                                numberOfGeneralEvents = this.dataGeneralEvents.Tables[0].DefaultView.Count;
                                this.blockPanel.Text = String.Format(GetResourceString(RECENT_EVENTS), numberOfGeneralEvents);
                            }

                            if (this.mainPage.SelectedTab.Name == this.callEventsPage.Name)
                            {
                                int numberOfCallEvents = 0;
                                numberOfCallEvents = this.dataCallEvents.Tables[0].DefaultView.Count;
                                this.blockPanel.Text = String.Format(GetResourceString(RECENT_EVENTS), numberOfCallEvents);
                            }

                            // Layout resumes only after the counts are updated, so each grid lays
                            // out once per batch.
                            this.viewCallEvents.ResumeLayout(true);
                            this.viewGeneralEvents.ResumeLayout(true);
                            this.viewFaultEvents.ResumeLayout(true);
                        }
                    }
                    catch (System.Exception /*x*/)
                    {
                        // An exception ends the whole batch, so the arguments after the failing
                        // one are not applied.
                        ShowMessageBox(GetResourceString(FAILED_EVENT_HANDLING), MessageBoxIcon.Warning);
                    }
                }
            }
        }

        public void eventRepeater_StatusChanged(object sender, StatusChangedEventArgs arguments)
        {
            if (InvokeRequired)
            {
                StatusChangedEventHandler d = new StatusChangedEventHandler(eventRepeater_StatusChanged);
                // The trailing comma in the array initializer is legal C# and adds no third
                // element.
                this.Invoke(d, new object[] { sender, arguments, });
            }
            else
            {
                // Building up status panel information
                this.status.Clear();
                if (arguments.Error)
                {
                    this.status.AddRange(arguments.Status);
                    this.loggingStatus.BackColor = Color.Red;
                    // The window icon follows the logging status: red button and error icon on
                    // error, normal ones otherwise.
                    this.Icon = ErrorIcon;
                }
                else
                {
                    this.loggingStatus.BackColor = SystemColors.Control;
                    this.Icon = OkIcon;
                }

                // The status window is only refreshed while it exists; it is expected to read its
                // contents through GetCurrentStatus when it is opened.
                if (this.logStatus != null)
                {
                    ArrayList statusItems = GetCurrentStatus();
                    this.logStatus.SetLoggingStatus(statusItems);
                }
            }
        }

        public void eventRepeater_DatabaseContentChanged(object sender, EventArgs arguments)
        {
            // Invoke this method on the thread on which
            // our GUI components were created.
            if (InvokeRequired)
            {
                DatabaseContentChangedEventHandler d = new DatabaseContentChangedEventHandler(eventRepeater_DatabaseContentChanged);
                this.Invoke(d, new object[] { sender, arguments });
            }
            else
            {
                // Repaints at once, before the possibly slow reload below.
                this.Refresh();
                // While the server is marked not OK, content changes are ignored.
                if (this.serverOk)
                {
                    // On recent events we automatically refresh
                    if (this.recentEvents)
                    {
                        this.Cursor = Cursors.WaitCursor;
                        UpdateStatusBar(GET_RECENT_EVENTS);
                        // Re-get recents events
                        try
                        {
                            GetRecentEventsFromServer();
                        }
                        catch (System.Net.Sockets.SocketException /*ex*/)
                        {
                            ServerNotOk();
                        }
                        catch (System.TimeoutException /*ex*/)
                        {
                            ServerNotOk();
                        }
                        catch (CommunicationException /*ex*/)
                        {
                            ServerNotOk();
                        }
                        catch (System.Exception /*ex*/)
                        {
                            // Unlike the other handlers, an unknown exception here also marks the
                            // server not OK.
                            ServerNotOk();
                            ShowMessageBox(GetResourceString(GENERAL_SERVER_ERROR), MessageBoxIcon.Warning);
                        }
                        // Refresh Filters
                        ClearStatusBar();
                        this.Cursor = Cursors.Default; 

                        // Called with null sender and arguments, so the handler must not use
                        // either of them. It reapplies the tab-specific filter and status text to
                        // the reloaded data.
                        mainPage_SelectedIndexChanged(null, null);

                        // Forces a full collection after the recent-event data sets have been
                        // replaced.
                        GC.Collect();
                    }
                    else
                    {
                        // any new events means that the most we need is the last block, 
                        // which includes the newly added events
                        historicalEventsRefresh();
                    }
                }
            }
        }
        #endregion
    }
}
