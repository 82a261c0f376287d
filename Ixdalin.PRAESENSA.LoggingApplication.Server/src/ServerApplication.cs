using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Resources;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using System.Globalization;
using System.Collections;
using System.Runtime.Versioning;
using System.ServiceModel;


using Ixdalin.PRAESENSA.LoggingApplication.Library;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    /// <summary>
    /// The global logging server application object.
    /// </summary>
    sealed class ServerApplication : System.ServiceProcess.ServiceBase
    {
        #region Properties
        /// <summary>
        /// Status of all server components.
        /// </summary>
        [FlagsAttribute]
        private enum Status
        {
            OK = 0x00,
            SettingsChanged = 0x01,
            ConnectionLost = 0x02,
            DatabaseCriticalSize = 0x04,
            OverflowCriticalSize = 0x08,
            DatabaseNotAccessible = 0x10,
            DatabaseVersionNotCompatible = 0x20,
            DatabaseConversionSuccess = 0x40,
            DatabaseConversionFailed = 0x80
        };
        const string OPEN_INTERFACE_MISSING_OR_WRONG_VERSION = "OpenInterfaceMissingOrIncompatibleVersion";

        // Singleton application object
        private static readonly ServerApplication singleton = new ServerApplication();

        // Consumer server and their interface sockets
        private LoggingApplicationServerArray servers;

        // Producer clients and their interface communicators
        private OpenInterfaceClientArray clients;

        // Status of all server components
        private Status status;

        // List of lost connections indexed by client name
        private Hashtable connectionLost;

        // The main user interface
        private MainWindow mainWindow;

        // The log-on window
        private LogOnWindow logOn;

        // Resource manager for all resources
        private ResourceManager resourceManager;

        // The Windows system tray notify icon
        private NotifyIcon notifyIcon;

        // Size of systray icon to display
        private const int SYSTRAYICONSIZE = 16;

        // COntainer for all objects owned by the server application
        private IContainer components = null;

        // Host of the logging server service
        private ServiceHost loggingApplicationServerHost;

        // Host of the server detector service
        private ServiceHost loggingApplicationServerDetectorHost;
        #endregion

        #region Public Types

        /// <summary>
        /// Raised whenever the stored settings or status messages change.
        /// </summary>
        public event StatusChangedEventHandler StatusChanged;

        /// <summary>
        /// Raised whenever the logging database content change.
        /// </summary>
        public event DatabaseContentChangedEventHandler DatabaseContentChanged;

        private string m_previousLogMessage;
        #endregion

        #region Public Constants
        /// <summary>
        /// Storing the name of the resource file containing resource strings.
        /// </summary>
        public const string RESOURCE_FILE = "Ixdalin.PRAESENSA.LoggingApplication.Server.LoggingApplicationServerStrings";

        public const string LOGGING_SERVER_NAME = "PRAESENSA Logging Server";

        public const string SERVICE_NAME = "PRAESENSA Logging Server";

        private const string SERVER_STARTED = "ServerStarted";
        private const string SERVER_STOPPED = "ServerStopped";
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets a global logging server application object.
        /// </summary>
        /// <returns>Logging server application object.</returns>
        public static ServerApplication getInstance()
        {
            return singleton;
        }

        /// <summary>
        /// Exit the application.
        /// </summary>
        public void Exit()
        {
            DeInitialize();
            Application.Exit();
        }

        /// <summary>
        /// Restart the application.
        /// </summary>
        public void Restart()
        {
            DeInitialize();
            Application.Restart();
        }

        /// <summary>
        /// Log a server message.
        /// </summary>
        /// <param name="message">Message to log.</param>
        public void Log(string message)
        {   
            WriteToEventLog(message, EventLogEntryType.Error);
        }

        /// <summary>
        /// Log a server message.
        /// </summary>
        /// <param name="message">Message to log.</param>
        public void LogInfo(string message)
        {
            WriteToEventLog(message, EventLogEntryType.Information);
        }

        private void WriteToEventLog(string message, EventLogEntryType eventLogEntryType)
        {
            if (m_previousLogMessage != message)
            {
                try
                {
                    EventLog.WriteEntry(message, eventLogEntryType);
                    
                    m_previousLogMessage = message;
                }
                catch (Exception)
                {
                    //nothing to do
                }
            }
        }

        /// <summary>
        /// Retrieve all current status messages of all server components.
        /// </summary>
        /// <param name="currentStatus">Status reports of all server components.</param>
        /// <param name="error">True if any component has a status message that corresponds to an error status.</param>
        public void GetStatus(out string[] currentStatus, out bool error)
        {
            CultureInfo cultureInfo;

            if (mainWindow == null)
            {
                cultureInfo = Thread.CurrentThread.CurrentUICulture;
            }
            else
            {
                cultureInfo = mainWindow.MainCulture;
            }

            // Prepare the status message array
            ArrayList statusMessages = new ArrayList();

            error = true;

            if ((status & Status.ConnectionLost) == Status.ConnectionLost)
            {
                foreach (DictionaryEntry entry in connectionLost)
                {
                    if((ConnectionReason)entry.Value == ConnectionReason.BadCredentials)
                    {
                        statusMessages.Add(string.Format(resourceManager.GetString(StatusMessage.SM_BadUserNamePassword.ToString(), cultureInfo), entry.Key.ToString()));
                    }
                    else
                    {
                        statusMessages.Add(string.Format(resourceManager.GetString(StatusMessage.SM_ConnectionLostPrefix.ToString(), cultureInfo), entry.Key.ToString()));
                    }
                }
            }
            if ((status & Status.SettingsChanged) == Status.SettingsChanged)
            {
                statusMessages.Add(resourceManager.GetString(StatusMessage.SM_OptionsChanged.ToString(), cultureInfo));
            }
            if ((status & Status.DatabaseCriticalSize) == Status.DatabaseCriticalSize)
            {
                statusMessages.Add(resourceManager.GetString(StatusMessage.SM_DatabaseCriticalSize.ToString(), cultureInfo));
            }
            if ((status & Status.OverflowCriticalSize) == Status.OverflowCriticalSize)
            {
                statusMessages.Add(resourceManager.GetString(StatusMessage.SM_OverflowFileCriticalSize.ToString(), cultureInfo));
            }
            if ((status & Status.DatabaseNotAccessible) == Status.DatabaseNotAccessible)
            {
                statusMessages.Add(resourceManager.GetString(StatusMessage.SM_DatabaseNotAccessible.ToString(), cultureInfo));
            }
            if ((status & Status.DatabaseVersionNotCompatible) == Status.DatabaseVersionNotCompatible)
            {
                statusMessages.Add(resourceManager.GetString(StatusMessage.SM_DatabaseVersionNotCompatible.ToString(), cultureInfo));
            }
            if ((status & Status.DatabaseConversionSuccess) == Status.DatabaseConversionSuccess)
            {
                statusMessages.Add(string.Format(resourceManager.GetString(StatusMessage.SM_DatabaseConversionSuccess.ToString(), cultureInfo),
                    LoggingApplicationDatabase.getInstance().DatabaseFilenameBackup, LoggingApplicationDatabase.getInstance().DatabaseFilenameOriginal));
            }
            if ((status & Status.DatabaseConversionFailed) == Status.DatabaseConversionFailed)
            {
                statusMessages.Add(resourceManager.GetString(StatusMessage.SM_DatabaseConversionFailed.ToString(), cultureInfo));
            }
            if (status == Status.OK)
            {
                error = false;
                statusMessages.Add(resourceManager.GetString(StatusMessage.SM_LoggingServerOk.ToString(), cultureInfo));
            }

            // Copy to the result array
            currentStatus = new string[statusMessages.Count];
            statusMessages.CopyTo(currentStatus);
        }

        /// <summary>
        /// Returns the resource string identified by the given resource key.
        /// </summary>
        /// <param name="resource">Key to the resource string.</param>
        /// <returns>Resource string dependent on configured language.</returns>
        public string GetResourceString(string resource)
        {
            CultureInfo cultureInfo;

            if (mainWindow == null)
            {
                cultureInfo = Thread.CurrentThread.CurrentUICulture;
            }
            else
            {
                cultureInfo = mainWindow.MainCulture;
            }
            return resourceManager.GetString(resource, cultureInfo);
        }

        public System.Drawing.Icon OkIcon
        {
            get
            {
                return Ixdalin.PRAESENSA.LoggingApplication.Server.Resources.App;
            }
        }

        public System.Drawing.Icon OkIconSystray
        {
            get
            {
                return Icon.FromHandle(new Icon(OkIcon, SYSTRAYICONSIZE, SYSTRAYICONSIZE).ToBitmap().GetHicon());
            }
        }

        public System.Drawing.Icon ErrorIcon
        {
            get
            {
                return Ixdalin.PRAESENSA.LoggingApplication.Server.Resources.Log_Server_Disc;
            }
        }

        public System.Drawing.Icon ErrorIconSystray
        {
            get
            {
                return Icon.FromHandle(new Icon(ErrorIcon, SYSTRAYICONSIZE, SYSTRAYICONSIZE).ToBitmap().GetHicon());
            }
        }
        #endregion

        /// <summary>
        /// Free all used resources.
        /// </summary>
        public new void Dispose()
        {

            // Call Component's Dispose method
            components.Dispose();
        }

        /// <summary>
        /// Intialize the server application.
        /// </summary>
        public void Initialize()
        {
           // Check OpenInterface version
            if (!CheckOpenInterfaceVersion())
            {
                // Dispose the application
                Dispose();
                return;
            }
            
            // Instantiate the underlying database
            LoggingApplicationDatabase database = LoggingApplicationDatabase.getInstance();

            // Instantiate the main window
            mainWindow = new MainWindow();

            // Show logging server status
            SetLoggingStatus();

            // Instantiate consumer server and their interface sockets
            servers = LoggingApplicationServerArray.getInstance();

            // Register as logging database event handler
            database.SettingsChanged += LoggingApplicationDatabase_SettingsChanged;
            database.CriticalSizeReached += LoggingApplicationDatabase_CriticalSizeReached;
            database.DatabaseAccess += LoggingApplicationDatabase_DatabaseAccess;

            // Initialize the logging database
            database.Initialize();
            
            database.WriteGeneralEvent(LOGGING_SERVER_NAME, getInstance().GetResourceString(SERVER_STARTED), "", "");

            // Instantiate producer clients and their interface communicators
            clients = OpenInterfaceClientArray.getInstance();

            // Register as open interface client event handler
            clients.ConnectionBroken += clients_ConnectionBroken;
            clients.ConnectionEstablished += clients_ConnectionEstablished;

            // Initialize the open interface clients
            clients.Initialize();

            // Host the services and go into message pump loop
            try
            {
                loggingApplicationServerHost = new ServiceHost(typeof(LoggingApplicationServer));
                loggingApplicationServerHost.Open();
                loggingApplicationServerDetectorHost = new ServiceHost(typeof(LoggingApplicationServerDetector));
                loggingApplicationServerDetectorHost.Open();
                Application.Run();
            }
            catch (Exception exception)
            {
                // Report it
                Log(string.Format("Failed to initialize server: {0}", exception.ToString()));
                MessageBox.Show(null, getInstance().GetResourceString("RemotingError"),
                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Dispose the application
                DeInitialize();
                Dispose();
            }
        }

        /// <summary>
        /// Notify the UI about changes of the logging database content
        /// </summary>
        public void DatabaseContentHasChanged()
        {
            OnDatabaseContentChanged();
        }

        /// <summary>
        /// The conversion of the Rev5 Log database has succeeded
        /// </summary>
        public void DatabaseConversionSuccess()
        {
            LoggingApplicationDatabase_DatabaseConversionComplete(this, false);
        }

        /// <summary>
        /// The conversion of the Rev5 Log database is started but failed
        /// </summary>
        public void DatabaseConversionFailed()
        {
            LoggingApplicationDatabase_DatabaseConversionComplete(this, true);
        }

        protected override void OnStart(string[] args)
        {
            Log("Starting service");
            base.OnStart(args);

            Thread serviceThread = new Thread(Initialize);
            serviceThread.SetApartmentState(ApartmentState.STA);
            serviceThread.IsBackground = true;
            serviceThread.Start();
        }

        protected override void OnStop()
        {
            Log("Stopping service");
            DeInitialize();
            base.OnStop();
        }

        #region Private Methods

        /// <summary>
        /// Constructor is private to enforce use of singleton only
        /// </summary>
        private ServerApplication()
        {
            // Instantiate resource manager
            resourceManager = new ResourceManager(ServerApplication.RESOURCE_FILE, Assembly.GetExecutingAssembly());

            // Set initial status
            status = Status.OK;

            // Set intial list of lost connections
            connectionLost = new Hashtable();

            InitializeComponent();

            this.ServiceName = SERVICE_NAME;
        }

        /// <summary>
        /// De-initialize the server application.
        /// </summary>
        private void DeInitialize()
        {
            LoggingApplicationDatabase database = LoggingApplicationDatabase.getInstance();

            // Unregister as logging database event handler
            database.SettingsChanged -= LoggingApplicationDatabase_SettingsChanged;
            database.CriticalSizeReached -= LoggingApplicationDatabase_CriticalSizeReached;
            database.DatabaseAccess -= LoggingApplicationDatabase_DatabaseAccess;

            database.WriteGeneralEvent(LOGGING_SERVER_NAME, getInstance().GetResourceString(SERVER_STOPPED),"","");
            database.Dispose();

            // Close the service hosts
            if (loggingApplicationServerHost != null && loggingApplicationServerHost.State == CommunicationState.Opened)
            {
                loggingApplicationServerHost.Close();
                loggingApplicationServerHost = null;
            }

            if (loggingApplicationServerDetectorHost != null && loggingApplicationServerDetectorHost.State == CommunicationState.Opened)
            {
                loggingApplicationServerDetectorHost.Close();
                loggingApplicationServerDetectorHost = null;
            }

            // De-initialize open interface clients
            clients.Deinitialize();
            servers.Dispose();

            // Cleanup Windows resources
            components.Dispose();
            mainWindow.Dispose(); // Mono: the hidden window would cancel the application exit in its Closing handler
        }
        #region EventHandlers
        /// <summary>
        /// The LoggingApplicationDatabase.SettingsChanged EventHandler.<BR/>
        /// Stored configuration options have changed. Invoked by the logging database in the context
        /// of a database background thread.<BR/>
        /// See MSDN help for further details: "Events to follow (Part 1)" (Build Block 15 Events, C# Programmer's Reference).
        /// </summary>
        /// <param name="sender">The original object which raised the event.</param>
        /// <param name="arguments">The event data as an instance of System.EventArgs (unused).</param>
        private void LoggingApplicationDatabase_SettingsChanged(object sender, EventArgs arguments)
        {
            lock (this)
            {
                Status newStatus = status | Status.SettingsChanged;
                if (status != newStatus)
                {
                    status = newStatus;
                    SetLoggingStatus();
                }
            }
        }

        /// <summary>
        /// The LoggingApplicationDatabase.DatabaseAccess EventHandler.<BR/>
        /// Database access error. Invoked by the logging database in the context of the initiating thread.<BR/>
        /// See MSDN help for further details: "Events to follow (Part 1)" (Build Block 15 Events, C# 
        /// Programmer's Reference).
        /// </summary>
        /// <param name="sender">The original object which raised the event.</param>
        /// <param name="arguments">The event data as an instance of DatabaseAccessEventArgs.</param>
        private void LoggingApplicationDatabase_DatabaseAccess(object sender, DatabaseAccessEventArgs arguments)
        {
            lock (this)
            {
                Status newStatus = status;
                switch (arguments.Cause)
                {
                    case DatabaseAccessError.DatabaseNotAccessible:
                        newStatus = status | Status.DatabaseNotAccessible;
                        break;

                    case DatabaseAccessError.VersionNotCompatible:
                        newStatus = status | Status.DatabaseVersionNotCompatible;
                        break;
                }
                if (status != newStatus)
                {
                    status = newStatus;
                    SetLoggingStatus();
                }
            }
        }

        /// <summary>
        /// The LoggingApplicationDatabase.CriticalSizeReached EventHandler.<BR/>
        /// Database or overflow file have reached critical size. Invoked by the logging database in the
        /// context of a database background thread or the initiating thread.<BR/>
        /// See MSDN help for further details: "Events to follow (Part 1)" (Build Block 15 Events, C# 
        /// Programmer's Reference).
        /// </summary>
        /// <param name="sender">The original object which raised the event.</param>
        /// <param name="arguments">The event data as an instance of CriticalSizeReachedEventArgs.</param>
        private void LoggingApplicationDatabase_CriticalSizeReached(object sender, CriticalSizeReachedEventArgs arguments)
        {
            lock (this)
            {
                Status newStatus = status;
                switch (arguments.Source)
                {
                    case CriticalSizeSource.Database:
                        newStatus = status | Status.DatabaseCriticalSize;
                        break;

                    case CriticalSizeSource.OverflowFile:
                        newStatus = status | Status.OverflowCriticalSize;
                        break;
                }
                if (status != newStatus)
                {
                    status = newStatus;
                    SetLoggingStatus();
                }
            }
        }

        private void LoggingApplicationDatabase_DatabaseConversionComplete(object sender, bool conversionError)
        {
            lock (this)
            {
                Status newStatus = Status.OK;
                if (conversionError == false)
                {
                    newStatus = Status.DatabaseConversionSuccess;
                }
                else
                {
                    newStatus = Status.DatabaseConversionFailed;
                }
                if (status != newStatus)
                {
                    status = newStatus;
                    SetLoggingStatus();
                }
            }
        }
        #endregion
        /// <summary>
        /// Init the components of this application.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.notifyIcon = new NotifyIcon(components);

            // 
            // notifyIcon
            // 

            this.notifyIcon.Text = "";
            this.notifyIcon.Visible = true;

            this.notifyIcon.DoubleClick += new System.EventHandler(this.notifyIcon_DoubleClick);
        }


        /// <summary>
        /// The OpenInterfaceClientArray.ConnectionBroken EventHandler.<BR/>
        /// Connection to client lost. Invoked by the client array in the context of the equipment connection
        /// background thread.<BR/>
        /// See MSDN help for further details: "Events to follow (Part 1)" (Build Block 15 Events, C# 
        /// Programmer's Reference).
        /// </summary>
        /// <param name="sender">The original object which raised the event.</param>
        /// <param name="arguments">The event data as an instance of ConnectionEventArgs.</param>
        private void clients_ConnectionBroken(object sender, ConnectionEventArgs arguments)
        {
            lock (this)
            {
                // Add lost connection if it does not exist
                if (!connectionLost.Contains(arguments.SystemName))
                {
                    connectionLost.Add(arguments.SystemName, arguments.Reason);
                    status |= Status.ConnectionLost;
                    SetLoggingStatus();
                }
                else
                {
                    if ((ConnectionReason)(connectionLost[arguments.SystemName]) != arguments.Reason)
                    {
                        connectionLost[arguments.SystemName] = arguments.Reason;
                        status |= Status.ConnectionLost;
                        SetLoggingStatus();
                    }
                }
            }
        }

        /// <summary>
        /// The OpenInterfaceClientArray.ConnectionEstablished EventHandler.<BR/>
        /// Connection to client established. Invoked by the client array in the context of the equipment 
        /// connection background thread.<BR/>
        /// See MSDN help for further details: "Events to follow (Part 1)" (Build Block 15 Events, C# 
        /// Programmer's Reference).
        /// </summary>
        /// <param name="sender">The original object which raised the event.</param>
        /// <param name="arguments">The event data as an instance of ConnectionEventArgs.</param>
        private void clients_ConnectionEstablished(object sender, ConnectionEventArgs arguments)
        {
            lock (this)
            {
                // Remove lost connection if it does exist
                connectionLost.Remove(arguments.SystemName);

                // Clear lost connection status if list is empty
                if (connectionLost.Count == 0)
                {
                    status = status & ~Status.ConnectionLost;
                }
                SetLoggingStatus();
            }
        }

        /// <summary>
        /// Set the current logging status with all server components.<BR/>
        /// Sets the system tray icon and the menu item status values too.<BR/>
        /// Calling this function may raise a LoggingStatusEvent.
        /// </summary>
        private void SetLoggingStatus()
        {
            bool error;
            string[] currentStatus;

            GetStatus(out currentStatus, out error);

            Icon icon;
            Icon systrayIcon;

            if (error)
            {
                systrayIcon = ErrorIconSystray;
                icon = ErrorIcon;
            }
            else
            {
                systrayIcon = OkIconSystray;
                icon = OkIcon;
            }

            notifyIcon.Icon = systrayIcon;

            bool destroyed = false;
            try { destroyed = ServerApplication.DestroyIcon(systrayIcon.Handle); } catch (TypeLoadException) { } // no user32.dll under Mono

            if (mainWindow.InvokeRequired)
            {
                LoggingStatusEventHandler handler = new LoggingStatusEventHandler(mainWindow.SetLoggingStatus);
                mainWindow.BeginInvoke(handler, new object[] { this, currentStatus, icon });
            }
            else
            {
                mainWindow.SetLoggingStatus(this, currentStatus, icon);
            }

            OnStatusChanged(new Ixdalin.PRAESENSA.LoggingApplication.Library.StatusChangedEventArgs(currentStatus, error));
        }

        /// <summary>
        /// Raise the StatusChanged event.
        /// </summary>
        /// <param name="arguments">Event arguments.</param>
        private void OnStatusChanged(Ixdalin.PRAESENSA.LoggingApplication.Library.StatusChangedEventArgs arguments)
        {
            if (StatusChanged != null)
            {
                StatusChanged(this, arguments);
            }
        }

        /// <summary>
        /// Raise the DatabaseContentChanged event.
        /// </summary>
        private void OnDatabaseContentChanged()
        {
            if (DatabaseContentChanged != null)
            {
                DatabaseContentChanged(this, null);
            }
        }

        // Destroys the char icon handle (to prevent GDI resource leak)
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        extern static bool DestroyIcon(IntPtr handle);

        /// <summary>
        /// The NotifyIcon.DoubleClick EventHandler.<BR/>
        /// Control was double clicked. Invoked in the context of the main thread.<BR/>
        /// See MSDN help for further details: "Events to follow (Part 1)" (Build Block 15 Events, C# 
        /// Programmer's Reference).
        /// </summary>
        /// <param name="sender">The original object which raised the event.</param>
        /// <param name="e">The event data as an instance of EventArgs.</param>
        private void notifyIcon_DoubleClick(object sender, EventArgs e)
        {
            if (mainWindow.Visible)
            {
                mainWindow.WindowState = FormWindowState.Normal;
                mainWindow.Activate();
            }
            else
            {
                if (logOn != null)
                {
                    // Bring up the log-on window to the top
                    logOn.Activate();
                }
                else if (LoggingApplicationDatabase.getInstance().getSecurity().GetUserName(UserType.LoggingServer) == "")
                {
                    // No credentials available so display the window without authentication
                    mainWindow.Visible = true;
                    mainWindow.Activate();
                }
                else
                {
                    logOn = new LogOnWindow();
                    if (logOn.ShowDialog(mainWindow) == DialogResult.OK)
                    {
                        mainWindow.Visible = true;
                        mainWindow.Show();
                    }
                    logOn.Dispose();
                    logOn = null;
                }
            }
        }

        /// <summary>
        /// Checks if the correct OpenInterface version is available.
        /// </summary>
        /// <returns>true if correct OpenInterface version is available, otherwise false</returns>
        private Boolean CheckOpenInterfaceVersion()
        {
            bool result = false;
            // Check OpenInterface version
            AssemblyName openInterfaceLibraryName = Array.Find(Assembly.GetExecutingAssembly().GetReferencedAssemblies(), delegate(AssemblyName x) { return x.Name == "OpenInterfaceNetLibrary"; });
            try
            {
                // Force the loading of the assembly object
                Assembly.Load(openInterfaceLibraryName);
                result = true;
            }
            catch (Exception)
            {
                // OpenInterface is not available or has wrong version
                MessageBox.Show(null, string.Format(getInstance().GetResourceString(OPEN_INTERFACE_MISSING_OR_WRONG_VERSION), openInterfaceLibraryName.Version),
                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return result;
        }

        #endregion
    }
}
