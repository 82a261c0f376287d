/*
 * Runs the event viewer. It connects to the logging server over a duplex WCF channel and checks
 * the link from a background thread. It fills three grids (fault, call, general) either with a
 * live set of recent events that server callbacks update in place, or with date-bounded historical
 * events fetched one block at a time. The recentEvents and serverOk flags steer most handlers, and
 * ServerOk and ServerNotOk keep the menus in step with serverOk. Historical fetches run on a
 * worker thread behind a modal progress window; timerGetHistoricalEvents polls that thread, binds
 * the results through SetTableStyles and closes the dialog. Dataset swaps and row edits happen
 * under lock(this), the lock the event callback also takes while it edits rows.
 */
namespace Ixdalin.PRAESENSA.LoggingApplication.Client
{
    using System;
    using System.Drawing;
    using System.Collections;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Data;
    using System.Threading;
    using System.IO;
    using System.Globalization;
    using System.Text;
    using System.ServiceModel;
    using Ixdalin.PRAESENSA.LoggingApplication.Library;

    public partial class MainWindow
    {
        #region Handling recent events

        /// <summary>
        /// Initializes the application.
        /// </summary>
        private void Initialize() 
        {
            // Called from timerStart_Tick, both at launch and after the options dialog reconnects.
            // appRunning must be true first, because ServerNotOk does nothing and the KeepAlive
            // loop stops while it is false.
            this.appRunning = true;
            this.Cursor = Cursors.WaitCursor;
            UpdateStatusBar(CONNECTING_TO_SERVER);

            // Try to connect to the Logging server.
            try 
            {
                // recentEvents is set before connecting because InitializeSystemMenu ends by
                // clicking Refresh. With a live server and recentEvents true, menuRefresh_Click
                // clicks Recent events, which registers for event callbacks and loads the first
                // recent data. The start-up view therefore comes up in recent mode without a
                // separate call.
                this.recentEvents = true;
                this.menuAction.Enabled = true;
                InitializeServer();
                InitializeSystemMenu();
                ServerOk();
            } 
            catch 
            {
                // The logging viewer cannot be started.
                lock (this)
                {
                    // Any failure while connecting or building the System menu lands here. The
                    // datasets are emptied under the same lock the event callback uses, and the
                    // window is put into its disconnected state.
                    ClearDataSet(dataCallEvents);
                    ClearDataSet(dataFaultEvents);
                    ClearDataSet(dataGeneralEvents);
                }
                ServerNotOk();
            }

            // Start the keepAlive thread if it is not running yet.
            if (this.keepAlive == null)
            {
                // The KeepAlive thread is started even when the first connection failed, because
                // that thread is what retries the connection. The null check stops a second thread
                // from starting when menuOptions_Click restarts Initialize; that method sets the
                // field to null only after joining the old thread.
                this.keepAlive = new Thread(KeepAlive);
                this.keepAlive.Name = "KeepAlive";
                this.keepAlive.Start();
            }
            ClearStatusBar();
            this.Cursor = Cursors.Default;
        }

        // Regularly calls KeepAlive to make sure
        // the logging server is still running.
        private void KeepAlive() 
        {
            // Runs on its own thread until appRunning turns false, which menuOptions_Click and
            // MainWindow_FormClosing do. While connected it pings the server once a second; while
            // disconnected it counts one-second sleeps and triggers a reconnect when the count
            // passes 10.
            int timeout = 0;

            while (this.appRunning)
            {
                try 
                {
                    if (this.serverOk)
                    {
                        // A ping that throws sends control to the catch blocks below, which mark
                        // the server lost; the following passes then take the reconnect branch.
                        server.KeepAlive();
                        Thread.Sleep(1000);
                    } 
                    else 
                    {
                        Thread.Sleep(1000);
                        timeout++;
                        // timeout is incremented after each one-second sleep, so the test first
                        // passes when it reaches 11; with the server down a reconnect is tried
                        // about every 11 seconds.
                        if (timeout > 10) 
                        {
                            timeout = 0;
                            // appRunning is checked again because it may have turned false during
                            // the sleep. ReInitializeServer creates channels and menu items, so it
                            // runs on the UI thread through Invoke, which also blocks this thread
                            // until the attempt ends.
                            if (appRunning)
                            {
                                // Mono's Invoke wraps the error of ReInitializeServer; the catches below want it unwrapped.
                                try { getInstance().Invoke(new MethodInvoker(ReInitializeServer)); }
                                catch (System.Reflection.TargetInvocationException ex) { throw ex.InnerException; }
                            }
                        }
                    }
                }
                catch (System.Net.Sockets.SocketException /*ex*/)
                {
                    // Communication failures only switch the window to its disconnected state; the
                    // loop keeps running and later passes retry the connection.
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
                    // Any other error also marks the server lost and shows a warning.
                    // ShowMessageBox uses Invoke, which is synchronous, so this thread waits until
                    // the user closes the box before the loop continues.
                    ServerNotOk();
                    ShowMessageBox(GetResourceString(GENERAL_SERVER_ERROR), MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Reconnects and rebuilds the System menu. KeepAlive calls it on the UI thread, and
        /// menuRefresh_Click calls it when the server is down. InitializeServer rethrows its
        /// failure, so InitializeSystemMenu runs only after a successful connect and callers must
        /// catch.
        /// </summary>
        private void ReInitializeServer()
        {
            InitializeServer();
            InitializeSystemMenu();
        }

        /// <summary>
        /// Connects to the Logging Server through a WCF duplex channel.
        /// </summary>
        private void InitializeServer() 
        {
            // Builds a new EventRepeater and channel on every call, so a reconnect replaces the
            // previous proxy and repeater in these fields. The address comes from
            // OptionsWindow.ServerName.
            this.Cursor = Cursors.WaitCursor;

            // Try to connect to the Logging Server.
            try 
            {
                OptionsWindow options = new OptionsWindow();
                string serverName = options.ServerName;
                // A trailing port is split off at the last colon: 'host:19500' gives host 'host'
                // and port 19500, while 'host' alone keeps DEFAULT_PORT_NUMBER (19451). A
                // non-numeric port makes Int32.Parse throw; the catch below turns that into a
                // disconnected state and rethrows.
                int idx = serverName.LastIndexOf(":");
                int port = DEFAULT_PORT_NUMBER;
                if (idx >= 0)
                {
                    port = Int32.Parse(serverName.Substring(idx + 1));
                    serverName = serverName.Substring(0, idx);
                }

                // Create EventRepeater that answers call backs from the server. 
                this.eventRepeater = new EventRepeater();
                // The three handlers are attached before the channel opens, so callbacks delivered
                // through the InstanceContext reach this window as soon as registration succeeds.
                // Each handler checks InvokeRequired and marshals itself onto the UI thread.
                this.eventRepeater.EventChangedLocally += new MultiEventChangedEventHandler(eventRepeater_EventChanged);
                this.eventRepeater.StatusChangedLocally += new StatusChangedEventHandler(eventRepeater_StatusChanged);
                this.eventRepeater.DatabaseContentChangedLocally += new DatabaseContentChangedEventHandler(eventRepeater_DatabaseContentChanged);

                // Setup Duplex connection
                DuplexChannelFactory<ILoggingApplicationServer> channelFactory = new DuplexChannelFactory<ILoggingApplicationServer>(new InstanceContext(this.eventRepeater), "LoggingApplicationServerEndpoint");
                channelFactory.Endpoint.Address = new EndpointAddress(new Uri(string.Format("net.tcp://{0}:{1}/loggingapplicationserver", serverName, port.ToString())), EndpointIdentity.CreateDnsIdentity("loggingserver.example"));
                channelFactory.Credentials.UserName.UserName = "dummy";
                channelFactory.Credentials.UserName.Password = "dummy";

                // Create a channel.
                this.server = channelFactory.CreateChannel();
                // Opening goes through OpenChannel, so an open that does not finish within the
                // binding's OpenTimeout is reported as EndpointNotFoundException.
                OpenChannel((ICommunicationObject)this.server, channelFactory.Endpoint.Binding.OpenTimeout);

                // Register for changes and get current logging status
                this.server.RegisterStatusChanged();
                // Only status and database-content notifications are registered here. Per-event
                // callbacks are registered by menuRecentEvents_Click and dropped again when the
                // historical view is chosen.
                this.server.RegisterDatabaseContentChanged();

                // serverOk is set before GetStatus because GetCurrentStatus checks serverOk; the
                // status built from the reply therefore already treats the server as reachable.
                ServerOk(); 

                // Get current status
                string[] status;
                bool error;
                this.server.GetStatus(
                    out status, 
                    out error);
                // The reply is passed through the same handler that server pushes use, so the
                // status list, button colour and icon are set the same way on connect as on later
                // changes.
                eventRepeater_StatusChanged(this, new StatusChangedEventArgs(status, error));
            }
            catch 
            {
                // On any failure the half-built proxy and repeater are dropped and the window is
                // marked disconnected. The exception is rethrown so Initialize, KeepAlive or
                // menuRefresh_Click can react to its type.
                this.server = null;
                this.eventRepeater = null;
                ServerNotOk();
                this.Cursor = Cursors.Default;
                throw;
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Called from menuOptions_Click before reconnecting to a new address. Server calls are
        /// made only while serverOk is true; when the link is already down the proxy is simply
        /// dropped.
        /// </summary>
        private void DeinitializeServer() 
        {
            // Unregister at the Logging Server.
            if (this.server != null) 
            {
                if (this.serverOk) 
                {
                    // Errors from any step in this block are swallowed by the empty catch, so a
                    // partly failed teardown still ends with server null.
                    try 
                    {
                        if (this.channelFactory != null && this.channelFactory.State == CommunicationState.Opened) 
                        {
                            this.channelFactory.Close();
                        }
                        this.server.UnregisterStatusChanged();
                        this.server.UnregisterDatabaseContentChanged();
                        // UnregisterEventChanged is sent only in recent mode, because only recent
                        // mode holds that registration; menuHistoricalEvents_Click already removes
                        // it when switching to historical mode.
                        if (recentEvents)
                        {
                            this.server.UnregisterEventChanged();
                        }
                        // Removing with new delegate instances detaches the originals, because
                        // delegate removal compares the target and the method, not the delegate
                        // instance.
                        this.eventRepeater.StatusChangedLocally -= new StatusChangedEventHandler(eventRepeater_StatusChanged);
                        this.eventRepeater.EventChangedLocally -= new MultiEventChangedEventHandler(eventRepeater_EventChanged);
                        this.eventRepeater.DatabaseContentChangedLocally -= new DatabaseContentChangedEventHandler(eventRepeater_DatabaseContentChanged);
                        this.eventRepeater = null;
                        ((IDisposable)this.server).Dispose();
                    }
                    catch (System.Exception /*ex*/)
                    {
                        // We may not actually be connected, so any exception may not matter.
                    }
                }

                // No longer have a connection.
                this.server = null;
                // Reached whether or not the unregister calls ran. When menuOptions_Click calls
                // this method, appRunning is already false, so ServerNotOk changes nothing and the
                // following Initialize sets the menus again.
                ServerNotOk();
            }
        }

        /// <summary>
        /// Starts the asynchronous open and waits on its handle for at most timeout. If the wait
        /// runs out, EndpointNotFoundException is thrown; otherwise EndOpen completes the open and
        /// rethrows any error the open itself hit.
        /// </summary>
        private void OpenChannel(ICommunicationObject channel, TimeSpan timeout)
        {
            IAsyncResult result = channel.BeginOpen(null, null);
            if (!(result.AsyncWaitHandle.WaitOne(timeout, true)))
            { 
                throw new EndpointNotFoundException("Channel is not available");
            }
            channel.EndOpen(result); 
        }

        /// <summary>
        /// Forces the creation of this component.
        /// </summary>
        private void InitializeAddOnComponent() 
        {
            // 
            // viewFaultEvents
            // 
            this.viewFaultEvents = new EventGrid();
            ((System.ComponentModel.ISupportInitialize)(this.viewFaultEvents)).BeginInit();
            // Runs from the constructor right after InitializeComponent, because the grids go onto
            // tab pages that InitializeComponent creates. All three grids get the same settings:
            // each is read-only, starts at (1,1) on its page and is anchored on all four sides, so
            // it resizes with the tab.
            this.faultEventsPage.SuspendLayout();
            this.faultEventsPage.Controls.Add(this.viewFaultEvents);
            this.viewFaultEvents.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
            this.viewFaultEvents.DataMember = "";
            this.viewFaultEvents.HeaderForeColor = SystemColors.ControlText;
            this.viewFaultEvents.Location = new Point(1, 1);
            this.viewFaultEvents.Name = "viewFaultEvents";
            this.viewFaultEvents.ReadOnly = true;
            this.viewFaultEvents.RowHeadersVisible = false;
            this.viewFaultEvents.Size = new Size(679, 318);
            this.viewFaultEvents.TabIndex = 0;
            ((System.ComponentModel.ISupportInitialize)(this.viewFaultEvents)).EndInit();
            // 
            // viewCallEvents
            // 
            this.viewCallEvents = new EventGrid();
            ((System.ComponentModel.ISupportInitialize)(this.viewCallEvents)).BeginInit();
            this.callEventsPage.SuspendLayout();
            this.callEventsPage.Controls.Add(this.viewCallEvents);
            this.viewCallEvents.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
            this.viewCallEvents.DataMember = "";
            this.viewCallEvents.HeaderForeColor = SystemColors.ControlText;
            this.viewCallEvents.Location = new Point(1, 1);
            this.viewCallEvents.Name = "viewCallEvents";
            this.viewCallEvents.ReadOnly = true;
            this.viewCallEvents.RowHeadersVisible = false;
            this.viewCallEvents.Size = new Size(679, 318);
            this.viewCallEvents.TabIndex = 0;
            ((System.ComponentModel.ISupportInitialize)(this.viewCallEvents)).EndInit();
            // 
            // viewGeneralEvents
            // 
            this.viewGeneralEvents = new EventGrid();
            ((System.ComponentModel.ISupportInitialize)(this.viewGeneralEvents)).BeginInit();
            this.generalEventsPage.SuspendLayout();
            this.generalEventsPage.Controls.Add(this.viewGeneralEvents);
            this.viewGeneralEvents.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
            this.viewGeneralEvents.DataMember = "";
            this.viewGeneralEvents.HeaderForeColor = SystemColors.ControlText;
            this.viewGeneralEvents.Location = new Point(1, 1);
            this.viewGeneralEvents.Name = "viewGeneralEvents";
            this.viewGeneralEvents.ReadOnly = true;
            this.viewGeneralEvents.RowHeadersVisible = false;
            this.viewGeneralEvents.RowHeaderWidth = 0;
            this.viewGeneralEvents.Size = new Size(679, 318);
            this.viewGeneralEvents.TabIndex = 0;
            ((System.ComponentModel.ISupportInitialize)(this.viewGeneralEvents)).EndInit();
            // 
            // printDocument
            // 
            this.printDocument.DocumentName = System.Windows.Forms.Application.ProductName;
            this.faultEventsPage.ResumeLayout(false);
            this.callEventsPage.ResumeLayout(false);
            this.generalEventsPage.ResumeLayout(false);

            this.Text = String.Format("{0}", System.Windows.Forms.Application.ProductName);

            // Initialize variables
            this.historicalStartDate = DateTime.MinValue;
            // Both historical dates at MinValue mean that no range has been chosen yet;
            // menuHistoricalEvents_Click pre-fills the date dialog only when both differ from it.
            this.historicalEndDate = DateTime.MinValue;
            this.logStatus = null;
        }
        #endregion

        #region Retrieving historical events

        /// <summary>
        /// Reads the System menu from the top down to the first separator, where
        /// InitializeSystemMenu inserts one item per server system; All systems below the separator
        /// is not included. Item texts look like '&amp;2 North Hall', so everything after the first
        /// space is the system name ('North Hall'), and a text without a space is used whole. The
        /// result is empty when nothing is checked.
        /// </summary>
        private string[] GetCheckedSystems
        {
            get
            {
                ArrayList systemNames = new ArrayList();
                foreach (ToolStripItem item in this.menuSystem.DropDownItems)
                {
                    if (item is ToolStripSeparator)
                    {
                        break;
                    }

                    ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                    if (menuItem != null && menuItem.Checked)
                    {
                        int idx = item.Text.IndexOf(" ");
                        if (idx >= 0)
                        {
                            systemNames.Add(item.Text.Substring(idx + 1));
                        }
                        else
                        {
                            systemNames.Add(item.Text);
                        }
                    }
                }
                string[] names = new string[systemNames.Count];
                systemNames.CopyTo(names);

                return names;
            }
        }

        /// <summary>
        /// Thread body started by historicalEventsRefresh. It counts the events in the chosen range
        /// for all three groups, then loads the first block of each. The count calls fill the three
        /// count fields and historicalBlockSize by reference; each call may overwrite the block
        /// size, so the value from the Fault call is the one kept.
        /// </summary>
        private void CountAndRetrieveHistoricalEvents()
        {
            try
            {
                // The time the count queries take is measured here to size the progress bar.
                DateTime historicalCountStart = DateTime.Now;
                if (this.menuAllSystems.Checked)
                {
                    this.server.GetHistoricalCountForAllSystems(
                        historicalStartDate,
                        historicalEndDate,
                        EventGroup.General,
                        ref this.countHistoricalGeneralEvents,
                        ref this.historicalBlockSize);

                    this.server.GetHistoricalCountForAllSystems(
                        historicalStartDate, 
                        historicalEndDate,
                        EventGroup.Call,
                        ref this.countHistoricalCallEvents,
                        ref this.historicalBlockSize);

                    this.server.GetHistoricalCountForAllSystems(
                        historicalStartDate,
                        historicalEndDate,
                        EventGroup.Fault,
                        ref this.countHistoricalFaultEvents,
                        ref this.historicalBlockSize);
                }
                else
                {
                    // The checked list is read once and reused for all three counts, so every
                    // group is counted over the same set of systems.
                    string[] checkedSystemNames = GetCheckedSystems;
                    this.server.GetHistoricalCount(
                        historicalStartDate,
                        historicalEndDate,
                        checkedSystemNames, 
                        EventGroup.General,
                        ref this.countHistoricalGeneralEvents,
                        ref this.historicalBlockSize);

                    this.server.GetHistoricalCount(
                        historicalStartDate,
                        historicalEndDate,
                        checkedSystemNames,
                        EventGroup.Call,
                        ref this.countHistoricalCallEvents,
                        ref this.historicalBlockSize);

                    this.server.GetHistoricalCount(
                        historicalStartDate,
                        historicalEndDate,
                        checkedSystemNames,
                        EventGroup.Fault,
                        ref this.countHistoricalFaultEvents,
                        ref this.historicalBlockSize);
                }

                if (this.progress != null)
                {
                    TimeSpan diff = DateTime.Now - historicalCountStart;
                    // This code runs on the worker thread, so the progress window is updated
                    // through Invoke. Example: counts that took 2.5 s give a maximum of 2.5 * 40 =
                    // 100, and the timer then advances the bar one step per tick until retrieval
                    // ends.
                    this.Invoke(new EventHandler(delegate(object sender, EventArgs args)
                    {
                        progress.ProgressMaximum = (int) (diff.TotalSeconds * COUNT_QUERY_FACTOR);
                    }));
                }

                // Loads block 1 of every group over the full range; the block tables were reset
                // just before this thread started.
                GetHistoricalEvents();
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
            catch (ThreadAbortException /*ex*/)
            {
                // Thrown when the user presses the cancel or the X button 
                // on the progress dialog. Can be safely ignored.
            }
            catch (System.Exception /*ex*/)
            {
                ServerNotOk();
                ShowMessageBox(GetResourceString(GENERAL_SERVER_ERROR), MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Per-group variant used by GetCurrentBlock when one tab is paged or refreshed. count is
        /// zeroed first, so a failed count leaves 0 rather than an older value. Callers pass the
        /// group's count field as the out argument, so that field is written directly.
        /// </summary>
        private void CountAndRetrieveHistoricalEvents(EventGroup group, out int count)
        {
            count = 0;
            try
            {
                DateTime historicalCountStart = DateTime.Now;
                if (this.menuAllSystems.Checked)
                {
                    this.server.GetHistoricalCountForAllSystems(
                        historicalStartDate, 
                        historicalEndDate,
                        group, 
                        ref count,
                        ref this.historicalBlockSize);
                }
                else
                {
                    this.server.GetHistoricalCount(
                        historicalStartDate, 
                        historicalEndDate,
                        GetCheckedSystems, 
                        group, 
                        ref count,
                        ref this.historicalBlockSize);
                }

                // Unlike the parameterless version, this sets ProgressMaximum directly. For the
                // Call group the whole method already runs on the UI thread, as
                // CountAndRetrieveHistoricalCallEvents arranges.
                if (this.progress != null)
                {
                    TimeSpan diff = DateTime.Now - historicalCountStart;
                    this.progress.ProgressMaximum = (int)(diff.TotalSeconds * COUNT_QUERY_FACTOR);
                }

                // Only the requested group's block is fetched, using the startDate and endDate
                // that NextBlock, PreviousBlock or menuRefresh_Click prepared.
                switch (group)
                {
                    case EventGroup.Call:
                        GetHistoricalCallEvents();
                        break;

                    case EventGroup.Fault:
                        GetHistoricalFaultEvents();
                        break;

                    case EventGroup.General:
                        GetHistoricalGeneralEvents();
                        break;

                    default:
                        break;
                }
            }
            catch (System.Net.Sockets.SocketException/* ex*/)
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
            catch (ThreadAbortException /*ex*/)
            {
                // Thrown when the user presses the cancel or the X button 
                // on the progress dialog. Can be safely ignored.
            }
            catch (System.Exception /*ex*/)
            {
                ServerNotOk();
                ShowMessageBox(GetResourceString(GENERAL_SERVER_ERROR), MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Invokes itself on the UI thread when called from the worker thread. For the Call group
        /// the count and the fetch therefore run on the UI thread while the worker waits in Invoke;
        /// the General and Fault variants below run directly on the worker thread.
        /// </summary>
        private void CountAndRetrieveHistoricalCallEvents()
        {
            if (InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate
                {
                    this.CountAndRetrieveHistoricalCallEvents();
                }));
            }
            else
            {
                CountAndRetrieveHistoricalEvents(EventGroup.Call, out this.countHistoricalCallEvents);
            }
        }

        /// <summary>
        /// Thread body for GetCurrentBlock; the result is written straight into the group's count
        /// field.
        /// </summary>
        private void CountAndRetrieveHistoricalGeneralEvents()
        {
            CountAndRetrieveHistoricalEvents(EventGroup.General, out this.countHistoricalGeneralEvents);
        }

        /// <summary>
        /// Fault counterpart of the general thread body above.
        /// </summary>
        private void CountAndRetrieveHistoricalFaultEvents()
        {
            CountAndRetrieveHistoricalEvents(EventGroup.Fault, out this.countHistoricalFaultEvents);
        }

        /// <summary>
        /// Reinitializes the historical view. It is called at startup
        /// or whenever the system selection changes.
        /// </summary>
        private void historicalEventsRefresh()
        {
            // Switches to historical mode and reloads everything from block 1. It runs after a new
            // date range is chosen, after a change to the system selection in historical mode, and
            // when the server reports new database content in historical mode.
            this.Cursor = Cursors.WaitCursor;

            // Reset block counter.
            this.historicalGeneralEventsBlock = 1;
            // Block numbers and record start positions are 1-based: block 1 begins at record 1.
            this.historicalFaultEventsBlock = 1;
            this.historicalCallEventsBlock = 1;
            this.currentHistoricalCallBlockStart = 1;
            this.currentHistoricalFaultBlockStart = 1;
            this.currentHistoricalGeneralBlockStart = 1;

            // Reset block tables.
            this.historicalCallData = new Hashtable();
            // New tables drop every cached block; the GetHistorical*Events methods store block 1
            // again when the worker finishes.
            this.historicalFaultData = new Hashtable();
            this.historicalGeneralData = new Hashtable();

            try
            {
                // The datasets are emptied and recentEvents is cleared inside the lock the event
                // callback holds while it edits rows. Callbacks that arrive later see recentEvents
                // false and return without editing. Acknowledge and Reset are switched off with
                // the Action menu while historical data is shown.
                lock (this)
                {
                    ClearDataSet(dataCallEvents);
                    ClearDataSet(dataFaultEvents);
                    ClearDataSet(dataGeneralEvents);
                    this.recentEvents = false;
                    this.menuAction.Enabled = false;
                }
                this.Refresh();

                // Get the total count of each type of 
                // historical event and the first block 
                // of events in each type

                UpdateStatusBar(GET_HISTORICAL_EVENTS);
                this.viewFaultEvents.CaptionText = "";
                this.viewCallEvents.CaptionText = "";
                this.viewGeneralEvents.CaptionText = "";

                // The worker thread runs the server queries while ShowDialog keeps this method
                // waiting and the UI responsive. timerGetHistoricalEvents_Tick notices when the
                // thread ends, binds the data and closes the dialog. If the user closes the
                // progress window first, ShowDialog returns early and Abort stops the query, which
                // the worker catches as ThreadAbortException.
                getHistoricalEvents = new Thread(new ThreadStart(CountAndRetrieveHistoricalEvents));
                getHistoricalEvents.Start();
                timerGetHistoricalEvents.Start();
                progress = new ProgressWindow();
                progress.ShowDialog(this);

                // Stop timer
                this.timerGetHistoricalEvents.Stop();
                // Now that the progress screen is done we can stop the thread too
                getHistoricalEvents.Abort();
                getHistoricalEvents = null;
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
                ServerNotOk();
                ShowMessageBox(GetResourceString(GENERAL_SERVER_ERROR), MessageBoxIcon.Warning);
            }
            ClearStatusBar();

            this.Cursor = Cursors.Default;
        }
        #endregion

        #region Common code

        /// <summary>
        /// Replaces all three datasets with the server's recent events, under the lock the event
        /// callback uses, so callbacks cannot edit the old tables while they are swapped. The
        /// server fills the datasets through ref parameters and returns how many recent events it
        /// keeps per system.
        /// </summary>
        private void GetRecentEventsFromServer()
        {
            lock (this)
            {
                int numberOfEventsPerSystem = 0;

                ClearDataSet(dataCallEvents);
                ClearDataSet(dataFaultEvents);
                ClearDataSet(dataGeneralEvents);

                this.Refresh();

                this.server.GetRecentEventsForAllSystems(
                    ref dataGeneralEvents, 
                    ref dataCallEvents, 
                    ref dataFaultEvents,
                    ref numberOfEventsPerSystem);

                string[] systemNames = ConfiguredSystems;
                // The in-memory cap covers every configured system: 200 per system with 3 systems
                // in the System menu gives 600. RemoveExcessRows divides it back into a per-system
                // share.
                this.maxNumberRecentEvents = numberOfEventsPerSystem * systemNames.Length;
 
                // Key column positions are recorded only the first time. UpdateRow needs them to
                // find a row from the plain item array a callback delivers.
                SetPrimaryKeyIndices(EventGroup.Call, dataCallEvents.Tables[0].PrimaryKey);
                SetPrimaryKeyIndices(EventGroup.Fault, dataFaultEvents.Tables[0].PrimaryKey);
                SetPrimaryKeyIndices(EventGroup.General, dataGeneralEvents.Tables[0].PrimaryKey);

                // Set up general events grid
                SetTableStyles(viewGeneralEvents, dataGeneralEvents, EventGroup.General);
                // Each new dataset's default view gets its own ListChanged handler, which passes
                // rows added by callbacks on to the grid.
                dataGeneralEvents.Tables[0].DefaultView.ListChanged +=new ListChangedEventHandler(GeneralDefaultView_ListChanged);

                // Set up call events grid
                SetTableStyles(viewCallEvents, dataCallEvents, EventGroup.Call);
                dataCallEvents.Tables[0].DefaultView.ListChanged += new ListChangedEventHandler(CallDefaultView_ListChanged);

                // Set up fault events grid
                SetTableStyles(viewFaultEvents, dataFaultEvents, EventGroup.Fault);
                dataFaultEvents.Tables[0].DefaultView.ListChanged += new ListChangedEventHandler(FaultDefaultView_ListChanged);

                // Filter out the event type we currently want to show
                UpdateFilterForRecentEvents();
            }
        }

        /// <summary>
        /// Retrieves the systems configured for the viewer, not the checked 
        /// ones in the system menu. This is used to get out primary keys in 
        /// the recent event group.
        /// </summary>
        private string[] ConfiguredSystems
        {
            // Unlike GetCheckedSystems, this ignores the Checked state, so the result's length is
            // the number of systems listed in the menu. The same first-space rule strips the '&n '
            // prefix. The result is empty until the server's systems have been added.
            get
            {
                ArrayList systemNames = new ArrayList();
                foreach (ToolStripItem item in this.menuSystem.DropDownItems)
                {
                    if (item is ToolStripSeparator)
                    {
                        // We've reached the end of the dynamically created
                        // system menu
                        break;
                    }

                    int idx;
                    if ((idx = item.Text.IndexOf(" ")) >= 0)
                    {
                        systemNames.Add(item.Text.Substring(idx + 1));
                    } 
                    else
                    {
                        systemNames.Add(item.Text);
                    }
                }
                string[] names = new string[systemNames.Count];
                systemNames.CopyTo(names);

                return names;
            }
        }

        /// <summary>
        /// Builds the list for the logging status window from a copy of the last pushed status
        /// lines, so the stored list is left unchanged. When connected with no error lines, one OK
        /// line is shown; when disconnected, the no-contact line is appended after any lines still
        /// held from before.
        /// </summary>
        private ArrayList GetCurrentStatus()
        {
            ArrayList statusItems = new ArrayList(status);
            if (this.serverOk)
            {
                if (statusItems.Count == 0) 
                {
                    statusItems.Add(this.resourceManager.GetString(LOGGING_SERVER_VIEWER_OK));
                }
            }
            else
            {
                statusItems.Add(this.resourceManager.GetString(NO_CONTACT_WITH_LOGGING_SERVER));
            }
            return statusItems;
        }

        /// <summary>
        /// Rebuilds the dynamic part of the System menu: everything above the first separator is
        /// removed and replaced by one checked item per system name the server returns. When no
        /// separator is found, nothing is changed and no refresh happens.
        /// </summary>
        private void InitializeSystemMenu()
        {
            // Remove current systems from systems menu
            List<ToolStripItem> systems = new List<ToolStripItem>();
            ToolStripSeparator seperator = null;
            foreach (ToolStripItem item in this.menuSystem.DropDownItems)
            {
                seperator = item as ToolStripSeparator;
                if (seperator != null)
                {
                    break;
                }
                systems.Add(item);
            }

            if (seperator != null)
            {
                foreach (ToolStripItem item in systems)
                {
                    this.menuSystem.DropDownItems.Remove(item); 
                }

                // Add new systems to systems menu
                if (this.serverOk) 
                {
                    string[] systemNames = this.server.GetSystemNames();
                    for (int i=0; i<systemNames.Length; i++) 
                    {
                        string menuName;
                        // Only the first nine items get an access key: i = 0 gives '&1 Name', so
                        // Alt+1 works, while i = 9 gives '10 Name' without one.
                        if (i<9) 
                        {
                            menuName = String.Format("&{0} {1}", (i+1).ToString(), systemNames[i]);
                        } 
                        else 
                        {
                            menuName = String.Format("{0} {1}", (i+1).ToString(), systemNames[i]);
                        }

                        ToolStripMenuItem newMenu =
                            new ToolStripMenuItem(menuName, null, new EventHandler(menuSystemX_Click));
                        newMenu.Checked = true;
                        newMenu.Enabled = !this.menuAllSystems.Checked;
                        // Inserting at the separator's current index keeps the server's order,
                        // because each new item lands just above the separator.
                        this.menuSystem.DropDownItems.Insert(this.menuSystem.DropDownItems.IndexOf(seperator), newMenu);
                    }
                }

                // Restore system item states from persistent storage
                PersistentSettings.getInstance().GetSystemMenuValues(this.menuSystem.DropDownItems);
                // Saved check states are applied after the items exist. The loop then enables
                // every item except the last two (the separator and All systems), so the system
                // items are greyed while All systems is checked.
                for (int i=0; i<this.menuSystem.DropDownItems.Count-2; ++i)
                {
                    this.menuSystem.DropDownItems[i].Enabled = !this.menuAllSystems.Checked;
                }
                // Force reinitialization of grid
                this.menuRefresh.PerformClick();
            }
        }

        /// <summary>
        /// Puts the window into its disconnected state and may be called from any thread; off the
        /// UI thread it re-enters itself through Invoke. While appRunning is false it does nothing,
        /// so calls made during shutdown or during the options reconnect leave the window
        /// untouched.
        /// </summary>
        private void ServerNotOk() 
        {
            if (appRunning) 
            {
                if (InvokeRequired)
                {
                    this.Invoke(
                        new EventHandler(
                            delegate(object sender, EventArgs args)
                            {
                                ServerNotOk();
                            }
                        )
                    );
                }
                else
                {
                    // Set roles
                    this.loggedOn = false;
                    // Losing the server also ends the logon, so Acknowledge or Reset will ask for
                    // a logon again through LogOn.
                    this.menuLogOff.Enabled = this.loggedOn;

                    // Set up server connection
                    this.serverOk = false;

                    this.loggingStatus.BackColor = Color.Red;
                    this.Icon = ErrorIcon;

                    // Enable menu items
                    this.menuRecentEvents.Enabled = this.serverOk;
                    this.menuHistoricalEvents.Enabled = this.serverOk;
                    this.menuAcknowledge.Enabled = this.serverOk;
                    this.menuReset.Enabled = this.serverOk;

                    // Refresh status window
                    if (logStatus != null)
                    {
                        ArrayList statusItems = GetCurrentStatus();
                        this.logStatus.SetLoggingStatus(statusItems);
                    }
                }
            }
        }

        /// <summary>
        /// Counterpart of ServerNotOk that sets only the flag and the menus. The status button
        /// colour and the icon are left to eventRepeater_StatusChanged, which InitializeServer
        /// calls right after. It is called only from Initialize and InitializeServer, on the UI
        /// thread.
        /// </summary>
        private void ServerOk() 
        {
            this.serverOk = true;
            // Enable menu items
            this.menuRecentEvents.Enabled = this.serverOk;
            this.menuHistoricalEvents.Enabled = this.serverOk;
            this.menuAcknowledge.Enabled = this.serverOk;
            this.menuReset.Enabled = this.serverOk;
        }

        /// <summary>
        /// Marshals to the UI thread in the same way as ServerNotOk. Invoke is synchronous, so a
        /// worker thread that shows a message waits until the user closes the box.
        /// </summary>
        private void ShowMessageBox(string errorText, MessageBoxIcon icon)
        {
            if (InvokeRequired)
            {
                this.Invoke(
                    new EventHandler(
                        delegate(object sender, EventArgs args)
                        {
                            ShowMessageBox(errorText, icon);
                        }
                    )
                );
            }
            else
            {
                MessageBox.Show(this, errorText, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, icon);
            }
        }

        /// <summary>
        /// Creates the table and column styles of a grid the first time
        /// it is filled and binds the grid to the data set.
        /// </summary>
        private void SetTableStyles(EventGrid grid, DataSet dataSet, EventGroup group)
        {
            // Runs after every reload, from GetRecentEventsFromServer and from
            // timerGetHistoricalEvents_Tick. Column styles are built only while the grid has none,
            // on its first fill, so later datasets must keep the same table name and column layout
            // to map onto those styles.
            if (grid != null && dataSet != null && dataSet.Tables.Count > 0)
            {
                lock (grid)
                {
                    if (grid.TableStyles.Count == 0)
                    {
                        foreach (DataTable table in dataSet.Tables)
                        {
                            DataGridTableStyle tableStyle = new DataGridTableStyle();
                            tableStyle.MappingName = table.TableName;
                            tableStyle.RowHeadersVisible = false;
                            tableStyle.RowHeaderWidth = ROW_HEADERS_WIDTH;

                            for (int i = 0; i < table.Columns.Count; i++)
                            {
                                MultiLineColumn columnStyle = new MultiLineColumn();
                                columnStyle.AutoAdjustHeight = true;
                                columnStyle.HeaderText = table.Columns[i].ColumnName;
                                columnStyle.MappingName = table.Columns[i].ColumnName;
                                // DateTime columns use the general 'G' format of the current
                                // culture (short date plus long time) and show nothing for DBNull.
                                if (table.Columns[i].DataType == typeof(DateTime))
                                {
                                    columnStyle.Format = "G";
                                    columnStyle.NullText = String.Empty;
                                }
                                // The row index into columns is the group's integer value, so the
                                // array's row order (fault, general, call) must match EventGroup,
                                // and a table cannot have more than the 14 columns each row
                                // defines.
                                columnStyle.MinimumColumnWidthForWrapping = columns[(int)group, i].minimumColumnWidthForWrapping;
                                tableStyle.GridColumnStyles.Add(columnStyle);
                            }

                            tableStyle.AllowSorting = false;
                            grid.TableStyles.Add(tableStyle);
                            SetColumnStyles(grid, table.TableName, dataSet, group);
                        }
                        // A newly styled set starts newest first: Event Time descending, then ID
                        // descending for equal times.
                        dataSet.Tables[0].DefaultView.Sort = DEFAULT_SORT;
                    }

                    // Keep the sort order of the currently shown view
                    DataView currentView = (DataView)grid.DataSource;
                    // When the grid already shows an earlier view, that view's Sort string is
                    // carried over to the new dataset, so the sort survives reloads; on the first
                    // bind DEFAULT_SORT is used.
                    string sort = DEFAULT_SORT;
                    if (currentView != null)
                    {
                        sort = currentView.Sort;
                    }
                    dataSet.Tables[0].DefaultView.Sort = sort;
                    grid.DataSource = dataSet.Tables[0].DefaultView;
                }
            }
        }

        /// <summary>
        /// Sets the column header texts and restores the column widths, or
        /// divides the grid width over the columns when none were stored.
        /// </summary>
        private void SetColumnStyles(EventGrid grid, string tableName, DataSet dataSet, EventGroup group)
        {
            // Header texts always come from the resource strings named in columns, replacing the
            // raw column names set by SetTableStyles. Widths come from PersistentSettings when it
            // has them; otherwise they are computed here and stored, so the next start reuses
            // them.
            GridColumnStylesCollection columnStyles = grid.TableStyles[tableName].GridColumnStyles;
            int columnCount = columnStyles.Count;
            for (int i = 0; i < columnCount; i++)
            {
                columnStyles[i].HeaderText = GetResourceString(columns[(int)group, i].resourceHeaderString);
            }

            PersistentSettings settings = PersistentSettings.getInstance();
            if (!settings.GetGridColumnValues(group, columnStyles))
            {
                // Width split example: a grid 679 pixels wide minus two 2-pixel borders leaves
                // 675, and a fault column with 6 % gets 675*6/100 = 40 after integer division. Row
                // headers are hidden by SetTableStyles, so usually only a visible vertical scroll
                // bar reduces the width further. Each group's percentages add up to 100, and
                // CH_EMPTY columns get 0.
                int availableWidth = grid.Width - 2 * GRID_BORDER_WIDTH;
                if (grid.TableStyles[tableName].RowHeadersVisible)
                {
                    availableWidth -= grid.TableStyles[tableName].RowHeaderWidth;
                }
                if (grid.VertScrollBar.Visible)
                {
                    availableWidth -= grid.VertScrollBar.Width;
                }

                for (int i = 0; i < columnCount; i++)
                {
                    columnStyles[i].Width = availableWidth * columns[(int)group, i].widthPercentage / 100;
                }
                settings.SetGridColumnValues(group, columnStyles);
            }
        }

        /// <summary>
        /// Shows the logon dialog modally. Only an OK result counts as logged on and enables Log
        /// off; on cancel loggedOn stays false, so the acknowledge and reset handlers send nothing.
        /// </summary>
        private void LogOn()
        {
            // Log on to the server.
            LogOnWindow logOnWindow = new LogOnWindow();

            // ShowDialog does not return until the window is closed.
            if (logOnWindow.ShowDialog(this) == DialogResult.OK)
            {
                this.loggedOn = true;
                this.menuLogOff.Enabled = this.loggedOn;
            }
        }

        /// <summary>
        /// The local flag is cleared before the server call, so the client counts as logged off
        /// even when the call fails.
        /// </summary>
        private void LogOff()
        {
            this.loggedOn = false;
            this.menuLogOff.Enabled = this.loggedOn;
            try 
            {
                this.server.LogOff();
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
                ServerNotOk();
                ShowMessageBox(GetResourceString(GENERAL_SERVER_ERROR), MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Fetches one block of call events between startDate and endDate (the working dates, not
        /// the user's range) into dataCallEvents through a ref parameter. The block's HistoryData
        /// is stored under the current block number; Remove before Add lets a refetched block
        /// replace its old entry instead of Hashtable.Add throwing on a duplicate key.
        /// </summary>
        private void GetHistoricalCallEvents()
        {
            if (this.menuAllSystems.Checked)
            {
                this.server.GetHistoricalEventsForAllSystems(
                    EventGroup.Call,
                    this.startDate, 
                    this.endDate,
                    ref dataCallEvents);
            }
            else
            {
                this.server.GetHistoricalEvents(
                    EventGroup.Call,
                    this.startDate, 
                    this.endDate, 
                    GetCheckedSystems, 
                    ref dataCallEvents);
            }
            HistoryData hData;
            FillHistoricalData(out hData, dataCallEvents, CALL_EVENT_TIME_COLUMN);

            // Store hData in hash with block number as key
            this.historicalCallData.Remove(this.historicalCallEventsBlock.ToString());
            this.historicalCallData.Add(this.historicalCallEventsBlock.ToString(), hData);
        }

        /// <summary>
        /// Same as the call variant, for general events, whose Event Time is column 2.
        /// </summary>
        private void GetHistoricalGeneralEvents()
        {
            if (this.menuAllSystems.Checked)
            {
                this.server.GetHistoricalEventsForAllSystems(
                    EventGroup.General,
                    this.startDate, 
                    this.endDate, 
                    ref dataGeneralEvents);
            }
            else
            {
                this.server.GetHistoricalEvents(
                    EventGroup.General,
                    this.startDate,
                    this.endDate,
                    GetCheckedSystems,
                    ref dataGeneralEvents);
            }
            HistoryData hData;
            FillHistoricalData(out hData, dataGeneralEvents, GENERAL_EVENT_TIME_COLUMN);

            // Store hData in hash with block number as key
            this.historicalGeneralData.Remove(this.historicalGeneralEventsBlock.ToString());
            this.historicalGeneralData.Add(this.historicalGeneralEventsBlock.ToString(), hData);
        }

        /// <summary>
        /// Same as the call variant, for fault events, whose Event Time is column 3.
        /// </summary>
        private void GetHistoricalFaultEvents()
        {
            if (this.menuAllSystems.Checked)
            {
                this.server.GetHistoricalEventsForAllSystems(
                    EventGroup.Fault,
                    this.startDate, 
                    this.endDate, 
                    ref dataFaultEvents);
            }
            else
            {
                this.server.GetHistoricalEvents(
                    EventGroup.Fault,
                    this.startDate, 
                    this.endDate,
                    GetCheckedSystems, 
                    ref dataFaultEvents);
            }
            HistoryData hData;
            FillHistoricalData(out hData, dataFaultEvents, FAULT_EVENT_TIME_COLUMN);

            // Store hData in hash with block number as key
            this.historicalFaultData.Remove(this.historicalFaultEventsBlock.ToString());
            this.historicalFaultData.Add(this.historicalFaultEventsBlock.ToString(), hData);
        }
        /// <summary>
        /// Used only for the first load: the working dates are reset to the user's full range, so
        /// every group starts at block 1.
        /// </summary>
        private void GetHistoricalEvents()
        {
            this.startDate = this.historicalStartDate;
            this.endDate = this.historicalEndDate;

            GetHistoricalCallEvents();
            GetHistoricalFaultEvents();
            GetHistoricalGeneralEvents();
        }

        /// <summary>
        /// Records a block's time span and row count. startDate takes the time in the table's first
        /// row and endDate the time in its last row. NextBlock starts the next query one second
        /// after endDate, and PreviousBlock queries again from startDate. An empty block gets the
        /// current time for both and 0 events.
        /// </summary>
        private void FillHistoricalData(out HistoryData hData, DataSet dSet, int column)
        {
            hData = new HistoryData();

            if (dSet.Tables[0].Rows.Count > 0)
            {
                DataRow firstRow = dSet.Tables[0].Rows[0];
                DataRow lastRow = dSet.Tables[0].Rows[dSet.Tables[0].Rows.Count - 1];

                // column is the group's Event Time position (fault 3, general 2, call 3); the cast
                // needs that cell to hold a DateTime, not DBNull.
                DateTime firstDate = (DateTime) lastRow.ItemArray[column];
                DateTime lastDate = (DateTime) firstRow.ItemArray[column];

                hData.startDate = lastDate;
                hData.endDate = firstDate;
                hData.nrEvents = dSet.Tables[0].Rows.Count;
            }
            else
            { 
                hData.startDate = DateTime.Now;
                hData.endDate = DateTime.Now;
                hData.nrEvents = 0;
            }
        }

        /// <summary>
        /// status is a resource key, not display text; its localized string is shown in the
        /// left-hand panel.
        /// </summary>
        private void UpdateStatusBar(string status)
        {
            this.positionPanel.Text = this.resourceManager.GetString(status);
        }

        private void ClearStatusBar()
        {
            this.positionPanel.Text = "";
        }
        #endregion

        #region Utilities

        /// <summary>
        /// This method updates the data in a row (i.e. a pending or a current event) 
        /// in the passed DataSet.
        /// </summary>
        /// <param name="grid">The name of the data grid</param>
        /// <param name="dataSet">The DataSet to update.</param>
        /// <param name="group">The EventGroup to update.</param>
        /// <param name="items">The Items[] to update with.</param>
        private void UpdateRow(EventGrid grid, DataSet dataSet, EventGroup group, object[] items)
        {
            // Needs SetPrimaryKeyIndices to have run for the group. The key values are taken out
            // of items by column position and matched with Rows.Find, so a repeated callback for
            // the same event updates the row in place instead of adding a second one.
            if (dataSet != null)
            {
                object[] keyValues = GetPrimaryKeyValues(group, items);
                DataRow row = dataSet.Tables[0].Rows.Find(keyValues);
                if (row != null)
                {
                    // Update the existing event
                    row.ItemArray = items;
                    // Mono's currency manager passes a changed item on to the grid only while it edits
                    // the current row, which the read-only grid stops at its first row change.
                    grid.Invalidate();
                }
                else
                {
                    // Add the new event
                    dataSet.Tables[0].Rows.Add(items);
                }
            }
        }

        /// <summary>
        /// This method makes sure that only a limited number of events are in memory.
        /// </summary>
        /// <param name="dataSet">The DataSet including all rows</param>
        /// <param name="group">The EventGroup to operate on</param>
        private void RemoveExcessRows(DataSet dataSet, EventGroup group)
        {
            // Trims each configured system to its share of the recent-event cap, oldest first,
            // while keeping active fault events. Example: a cap of 600 with 3 systems gives 200
            // each; a system with 205 rows loses its 5 oldest rows that are not active.
            if (dataSet != null)
            {
                int maxNrEvents = 0;

                string[] systemNames = ConfiguredSystems;

                // With no systems in the menu the share stays 0 and the loop below has nothing to
                // walk.
                if (systemNames.Length > 0)
                {
                    maxNrEvents = this.maxNumberRecentEvents / systemNames.Length;
                }
                foreach (string system in systemNames)
                {
                    // A per-system view sorted ascending by Event Time puts the oldest row at
                    // index 0. Single quotes in a system name are doubled for the filter
                    // expression, so Bay's becomes 'Bay''s'.
                    DataView view = new DataView(dataSet.Tables[0], 
                        String.Format("[{0}] = '{1}'", SYSTEM_NAME, system.Replace("'", "''")),
                        String.Format("[{0}]", EVENT_TIME), 
                        DataViewRowState.CurrentRows);
                    int searchRow = 0;
                    // Each outer pass removes one row. searchRow skips active rows, which must
                    // stay; after a removal the live view shrinks, so the same index then points
                    // at the next row in time order. When searchRow passes the end, only active
                    // rows are left, and setting i to 0 ends the loop early.
                    for (int i = view.Count - maxNrEvents; i > 0; --i)
                    {
                        bool removeRows = false;
                        do
                        {
                            if (searchRow < view.Count)
                            {
                                // Get top row and remove if it is a non active alarm
                                DataRow row = view[searchRow].Row;
                                if (!IsEventActive(group, row))
                                {
                                    dataSet.Tables[0].Rows.Remove(row);
                                    removeRows = true;
                                }
                                else
                                {
                                    ++searchRow;
                                }
                            }
                            else
                            {
                                i = 0;
                                break;
                            }
                        } while (!removeRows);
                    }
                }
            }
        }

        /// <summary>
        /// Empties and disposes the set, but the field still refers to it until the next server
        /// call replaces it through a ref parameter. A null set is skipped, though a full
        /// collection is still forced.
        /// </summary>
        private void ClearDataSet(DataSet dataSet)
        {
            if (dataSet != null)
            {
                dataSet.Clear();
                dataSet.Dispose();
            }
            GC.Collect();
        }

        /// <summary>
        /// Only fault rows can be active: a fault row is active when its status text in column 1
        /// differs from the localized StatusReset string. General and call rows are never active,
        /// so RemoveExcessRows drops them strictly oldest first.
        /// </summary>
        private bool IsEventActive(EventGroup group, DataRow row)
        {
            bool active = false;
            // Event is active when it is a fault event whose status is not reset
            if (group == EventGroup.Fault && (string)row[FAULT_EVENT_STATUS_COLUMN] != GetResourceString(STATUS_RESET))
            {
                active = true;
            }
            return active;
        }

        /// <summary>
        /// Converts the table's primary key columns to ordinals, once per group, indexed by the
        /// group's integer value (0 to 2). Later datasets reuse the first result, so their key
        /// columns must stay in the same positions. Example: a key on the columns at positions 0
        /// and 4 stores {0, 4}.
        /// </summary>
        private void SetPrimaryKeyIndices(EventGroup group, DataColumn[] primary)
        {
            if (primary != null && primaryKeys[(int) group] == null)
            {
                primaryKeys[(int) group] = new int[primary.Length];
                for (int i=0; i<primary.Length; i++)
                {
                    primaryKeys[(int) group][i] = primary[i].Ordinal;
                }
            }
        }

        /// <summary>
        /// Sets RowFilter on all three default views from the System menu and the show/hide-reset
        /// choice, then refreshes the counters; it does nothing unless all three datasets exist.
        /// resetShowFaultEvent_Click calls it in either mode, and it then filters whatever data the
        /// views hold.
        /// </summary>
        private void UpdateFilterForRecentEvents()
        {
            if (this.dataCallEvents != null && this.dataFaultEvents != null && this.dataGeneralEvents != null)
            {
                try
                {
                    if (this.menuAllSystems.Checked)
                    {
                        // View all
                        dataCallEvents.Tables[0].DefaultView.RowFilter = String.Empty;
                        dataGeneralEvents.Tables[0].DefaultView.RowFilter = String.Empty;
                        if (showResetEvent)
                        {
                            dataFaultEvents.Tables[0].DefaultView.RowFilter = String.Empty;
                        }
                        else
                        {
                            // Hiding reset faults asks the server for its text of the reset status
                            // and excludes rows whose status equals it; quotes are doubled for the
                            // filter syntax.
                            dataFaultEvents.Tables[0].DefaultView.RowFilter = "(status <> '" + server.TranslateResetStatus().Replace("'", "''") + "')";
                        }
                    }
                    else
                    {
                        // only filter systems
                        StringBuilder filter = new StringBuilder("");
                        // The filter is a bracketed OR list: systems A and B give ([System Name] =
                        // 'A' OR [System Name] = 'B'). The Length > 1 test skips the OR before the
                        // first term, while the builder still holds only '('. With nothing checked
                        // the filter matches an empty name, which hides every row that has a
                        // system name.
                        string[] systems = GetCheckedSystems;

                        // Check if we have something to do
                        filter.Append("(");
                        for (int i = 0; i < systems.Length; i++)
                        {
                            if (filter.Length > 1)
                                filter.Append(" OR ");
                            filter.Append(String.Format("[{0}] = '{1}'", SYSTEM_NAME, systems[i].Replace("'", "''")));
                        }
                        if (systems.Length == 0)
                        {
                            filter.Append(String.Format("[{0}] = ''", SYSTEM_NAME));
                        }
                        filter.Append(')');

                        // Set the filters
                        dataCallEvents.Tables[0].DefaultView.RowFilter = filter.ToString();
                        dataGeneralEvents.Tables[0].DefaultView.RowFilter = filter.ToString();

                        if (!this.showResetEvent)
                        {
                            // The hide-reset condition is appended only after the call and general
                            // filters have been set, so just the fault view gets it.
                            filter.Append(" AND (status <> '" + server.TranslateResetStatus().Replace("'", "''") + "')");
                        }
                        dataFaultEvents.Tables[0].DefaultView.RowFilter = filter.ToString();
                    }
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
                    ServerNotOk();
                    ShowMessageBox(GetResourceString(GENERAL_SERVER_ERROR), MessageBoxIcon.Warning);
                }
                // Update counter
                mainPage_SelectedIndexChanged(null, null);
            }
        }

        /// <summary>
        /// Picks the key values out of a callback's item array using the stored ordinals: with {0,
        /// 4} the key is {items[0], items[4]}, in the key column order that Rows.Find expects.
        /// </summary>
        private object[] GetPrimaryKeyValues(EventGroup group, object[] items)
        {
            int length = primaryKeys[(int) group].Length;
            object[] key = new Object[length];

            for (int i=0; i<length; i++)
            {
                key[i] = items[primaryKeys[(int) group][i]];
            }
            return key;
        }

        /// <summary>
        /// Refetches one group's block on a worker thread behind the progress window, the same way
        /// historicalEventsRefresh does for all groups. The count is queried again each time, so
        /// the total follows the database. An unknown group does nothing.
        /// </summary>
        private void GetCurrentBlock(EventGroup group)
        {
            ThreadStart threadMethod = null;
            switch (group)
            {
                case EventGroup.Call:
                    threadMethod = CountAndRetrieveHistoricalCallEvents;
                    break;

                case EventGroup.Fault:
                    threadMethod = CountAndRetrieveHistoricalFaultEvents;
                    break;

                case EventGroup.General:
                    threadMethod = CountAndRetrieveHistoricalGeneralEvents;
                    break;
            }

            if (threadMethod != null)
            {
                getHistoricalEvents = new Thread(threadMethod);
                getHistoricalEvents.Start();
                this.timerGetHistoricalEvents.Start();
                this.progress = new ProgressWindow();
                this.progress.ShowDialog(this);

                // Stop timer
                this.timerGetHistoricalEvents.Stop();
                // Now that the progress screen is done we can stop the thread too
                getHistoricalEvents.Abort();
                getHistoricalEvents = null;
            }
        }

        /// <summary>
        /// Moves one group to its next block. The query starts one second after the current block's
        /// endDate and runs to the user's end date, and the record start advances by the current
        /// block's size: block 1 holding 100 events from record 1 leads to block 2 starting at
        /// record 101. If the current block has no cached data, the full range is queried.
        /// </summary>
        private void NextBlock(DataSet dataSet, EventGroup group, ref int historicalEventsBlock, ref int currentHistoricalBlockStart, Hashtable historicalData)
        {
            // Get next (older) block
            lock (this)
            {
                ClearDataSet(dataSet);
            }

            this.Refresh();

            // Start setting up new historical events query
            this.startDate = this.historicalStartDate;
            this.endDate = this.historicalEndDate;

            // Get current data
            HistoryData hDataCurrent = (HistoryData)historicalData[historicalEventsBlock.ToString()];

            // Get all block data
            if (hDataCurrent != null)
            {
                // Set start date for next historical events query
                this.startDate = hDataCurrent.endDate.AddSeconds(1);

                // Increment current events block record counter start;
                currentHistoricalBlockStart += hDataCurrent.nrEvents;
            }

            // Set block counter
            historicalEventsBlock = ++historicalEventsBlock;

            // Get records
            GetCurrentBlock(group);
        }

        /// <summary>
        /// Moves one group back a block. The current block's cache entry is removed, so only blocks
        /// up to the one shown stay cached. Going back to block 1 restarts at the user's start date
        /// and record 1. Otherwise the previous block is queried from its stored startDate and the
        /// start drops by its size: at block 3 from record 201, with block 2 holding 100 events,
        /// block 2 shows from record 101.
        /// </summary>
        private void PreviousBlock(DataSet dataSet, EventGroup group, ref int historicalEventsBlock, ref int currentHistoricalBlockStart, Hashtable historicalData)
        {
            // Get all block data
            lock (this)
            {
                ClearDataSet(dataSet);
            }
            this.Refresh();

            this.startDate = this.historicalStartDate;
            this.endDate = this.historicalEndDate;

            // Remove current hash entry
            historicalData.Remove(historicalEventsBlock.ToString());

            // Get previous block data
            historicalEventsBlock = --historicalEventsBlock;
            if (historicalEventsBlock <= 1)
            {
                // at start of the list
                historicalEventsBlock = 1;
                currentHistoricalBlockStart = 1;
            }
            else
            {
                // Get previous block data
                HistoryData hDataNext = (HistoryData)historicalData[historicalEventsBlock.ToString()];
                if (hDataNext != null)
                {
                    // Set start date for current historical events query
                    this.startDate = hDataNext.startDate;

                    // Decrement current events block record counter start;
                    currentHistoricalBlockStart -= hDataNext.nrEvents;
                }
            }

            // Get records
            GetCurrentBlock(group);
        }
        #endregion

        #region Menu event methods
        // File menu.
        private void menuExit_Click(object sender, EventArgs e)
        {
            // Exits the application.
            Close();
        }

        /// <summary>
        /// Toggles All systems and greys or enables the individual system items to match, stopping
        /// at the separator like the other menu walks. The selection is saved at once and then
        /// applied: recent mode only refilters data already in memory, while historical mode
        /// queries again from block 1, because counts and blocks depend on the selection.
        /// </summary>
        private void menuAllSystems_Click(object sender, System.EventArgs e)
        {
            this.Refresh();
            this.menuAllSystems.Checked = !this.menuAllSystems.Checked;
            foreach (ToolStripItem item in this.menuSystem.DropDownItems)
            {
                if (item is ToolStripSeparator)
                {
                    break;
                }

                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (menuItem != null)
                {
                    menuItem.Enabled = !this.menuAllSystems.Checked;
                }
            }

            // Save values in persistent storage
            PersistentSettings.getInstance().SetSystemMenuValues(this.menuSystem.DropDownItems);

            // Set filter after changing selected system
            if (this.recentEvents)
            {
                // Just do this, recent events are already in memory
                UpdateFilterForRecentEvents();
            }
            else
            {
                // Have to fetch new count and query
                this.historicalEventsRefresh();
            }
        }

        /// <summary>
        /// Shared click handler of the system items that InitializeSystemMenu creates; the sender
        /// is the clicked item, whose check state is flipped here. The new selection is saved and
        /// applied as in menuAllSystems_Click.
        /// </summary>
        private void menuSystemX_Click(object sender, EventArgs e)
        {
            this.Refresh();
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            item.Checked = !item.Checked;

            // Save values in persistent storage
            PersistentSettings.getInstance().SetSystemMenuValues(this.menuSystem.DropDownItems);

            // Set filter after changing selected system
            if (this.recentEvents)
            {
                UpdateFilterForRecentEvents();
            }
            else
            {
                this.historicalEventsRefresh();
            }
        }

        // Help menu.
        private void menuAbout_Click(object sender, EventArgs e)
        {
            // The about box is shown modally with the normal application icon.
            AboutWindow about = new AboutWindow();
            about.SetIcon(global::Ixdalin.PRAESENSA.LoggingApplication.Client.Resources.App);
            // Shows the modal about window about box.
            about.ShowDialog(this);
        }
        #endregion

        #region Toolbar event methods
        /// <summary>
        /// After OK the connection is rebuilt in a fixed order: stop KeepAlive, close the old
        /// connection, save the window placement, drop the data, then let timerStart call
        /// Initialize. KeepAlive is joined before DeinitializeServer, so it cannot reconnect in
        /// between, and clearing appRunning makes ServerNotOk do nothing until Initialize sets
        /// appRunning again.
        /// </summary>
        private void menuOptions_Click(object sender, EventArgs e)
        {
            // Shows the modal options window, reconnects if OK was pressed.
            OptionsWindow options = new OptionsWindow();

            DialogResult result = options.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                // Stop keepAlive thread.
                this.appRunning = false;
                this.keepAlive.Join();
                this.keepAlive = null;

                // Deregister with logging server.
                DeinitializeServer();

                // Save choices in Settings.
                PersistentSettings settings = PersistentSettings.getInstance();
                settings.WindowSize = this.Size;
                settings.WindowLocation = this.Location;
                settings.WindowState = this.WindowState;

                lock (this)
                {
                    ClearDataSet(dataCallEvents);
                    ClearDataSet(dataFaultEvents);
                    ClearDataSet(dataGeneralEvents);
                }
                // timerStart still has the 1000 ms interval set in the constructor; its tick
                // disables the timer and calls Initialize, which connects using
                // OptionsWindow.ServerName again.
                this.timerStart.Enabled = true;
            }
        }

        // View menu.
        private void menuHistoricalEvents_Click(object sender, EventArgs e)
        {
            // Open the date selection window.
            DateSelectionWindow dateSelectionWindow = new DateSelectionWindow();
            // Pre-fills the date dialog with the last range used, but only after both dates have
            // been set once.
            if (this.historicalStartDate != DateTime.MinValue &&
                this.historicalEndDate != DateTime.MinValue)
            {
                dateSelectionWindow.StartDate = this.historicalStartDate;
                dateSelectionWindow.EndDate = this.historicalEndDate;
            }

            if (dateSelectionWindow.ShowDialog(this) == DialogResult.OK)
            {
                this.Refresh();

                // Unregister for changes.
                if (this.server != null)
                {
                    // Leaving recent mode: the server is asked to stop sending per-event
                    // callbacks. A failure here is handled but does not stop the switch to
                    // historical mode.
                    try
                    {
                        this.server.UnregisterEventChanged();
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
                        ShowMessageBox(GetResourceString(GENERAL_SERVER_ERROR), MessageBoxIcon.Warning);
                    }
                }

                DateTime startTime = dateSelectionWindow.StartDate;
                DateTime endTime = dateSelectionWindow.EndDate;

                // check if dates are in chronological order
                if (startTime > endTime)
                {
                    // The range is put in order: a start of 10:00 and an end of 09:00 become 09:00
                    // to 10:00.
                    DateTime tempTime = endTime;
                    endTime = startTime;
                    startTime = tempTime;
                }

                this.historicalStartDate = startTime;
                this.historicalEndDate = endTime;
                // historicalEventsRefresh waits on the progress dialog, so the counters refreshed
                // next already reflect the loaded blocks.
                historicalEventsRefresh();
                mainPage_SelectedIndexChanged(null, null);
            }
            GC.Collect();
        }

        /// <summary>
        /// Switches to recent mode and reloads. recentEvents is set and callbacks are registered
        /// before the fetch. Events that arrive during the fetch are marshalled to the UI thread
        /// and handled after this method returns, against the new tables.
        /// </summary>
        private void menuRecentEvents_Click(object sender, EventArgs e)
        {
            this.Refresh();
            this.Cursor = Cursors.WaitCursor;

            // Get the maximum NumberOfRecentEvents value 
            // from the settings file and the current events 
            // for each type.
            UpdateStatusBar(GET_RECENT_EVENTS);
            string recentEventsCaption = GetResourceString(VIEWING_RECENT_EVENTS);
            this.viewFaultEvents.CaptionText = recentEventsCaption;
            this.viewCallEvents.CaptionText = recentEventsCaption;
            this.viewGeneralEvents.CaptionText = recentEventsCaption;

            this.recentEvents = true;
            // Acknowledge and Reset are available only in recent mode; historicalEventsRefresh
            // disables the Action menu again.
            this.menuAction.Enabled = true;
            // Register for changes.
            try
            {
                // server is null after a failed connect; the fetch below then throws and lands in
                // the general catch, which shows the server error message.
                if (this.server != null)
                {
                    this.server.RegisterEventChanged();
                }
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
                ShowMessageBox(GetResourceString(GENERAL_SERVER_ERROR), MessageBoxIcon.Warning);
            }
            ClearStatusBar();

            this.Cursor = Cursors.Default;

            mainPage_SelectedIndexChanged(null, null);
            GC.Collect();
        }

        /// <summary>
        /// The status window is kept in logStatus only while it is open, so status pushes and
        /// ServerNotOk can update it live. After the modal dialog closes it is disposed and the
        /// field cleared, so later updates skip it.
        /// </summary>
        private void loggingStatus_Click(object sender, EventArgs e)
        {
            this.logStatus = new LoggingStatusWindow();
            ArrayList statusItems = GetCurrentStatus();
            this.logStatus.SetLoggingStatus(statusItems);
            this.logStatus.ShowDialog(this);
            this.logStatus.Dispose();
            this.logStatus = null;
        }
        #endregion
        #region Menu event methods
        // File menu.
        private void menuPrint_Click(object sender, EventArgs e)
        {
            EventGrid view = null;

            // Get the data grid
            if (this.mainPage.SelectedTab.Name == this.faultEventsPage.Name)
            {
                view = this.viewFaultEvents;
            }
            else if (this.mainPage.SelectedTab.Name == this.generalEventsPage.Name)
            {
                view = this.viewGeneralEvents;
            }
            else if (this.mainPage.SelectedTab.Name == this.callEventsPage.Name)
            {
                view = this.viewCallEvents;
            }

            // printerYPosition is reset before every print job. printDocument_PrintPage then runs
            // once per page and picks the selected tab's grid itself.
            printDialog.Document = printDocument;
            if (printDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.printerYPosition = 0f;
                printDialog.Document.Print();
            }
        }

        /// <summary>
        /// Writes the rows of the selected tab's default view to a CSV file, so the export follows
        /// the current filter and sort. The tab is matched by its caption text, and the call events
        /// view is used when neither fault nor general matches.
        /// </summary>
        private void menuExport_Click(object sender, EventArgs e)
        {
            Stream myStream;
            StreamWriter streamWriter = null;

            SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog.Filter = "csv files (*.csv)|*.csv|All files (*.*)|*.*";
            saveFileDialog.RestoreDirectory = true;

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    if ((myStream = saveFileDialog.OpenFile()) != null)
                    {
                        streamWriter = new StreamWriter(myStream);

                        DataView dataView = null;
                        EventGroup group = EventGroup.Fault;
                        string caption = mainPage.SelectedTab.Text;

                        // Get the data grid
                        if (caption.Equals(this.faultEventsPage.Text) && (this.dataFaultEvents != null))
                        {
                            dataView = this.dataFaultEvents.Tables[0].DefaultView;
                            group = EventGroup.Fault;
                        }
                        else if (caption.Equals(this.generalEventsPage.Text) && (this.dataGeneralEvents != null))
                        {
                            dataView = this.dataGeneralEvents.Tables[0].DefaultView;
                            group = EventGroup.General;
                        }
                        else if (this.dataCallEvents != null)
                        {
                            dataView = this.dataCallEvents.Tables[0].DefaultView;
                            group = EventGroup.Call;
                        }

                        if (dataView != null)
                        {
                            foreach (DataRowView row in dataView)
                            {
                                StringBuilder csvRow = new StringBuilder("");
                                // firstColumn stays false until a value has been written, so no
                                // separator comes before the first value. Only columns with a
                                // nonzero width percentage are written, which drops the CH_EMPTY
                                // slots, and each value is wrapped in double quotes.
                                bool firstColumn = false;
                                for (int i = 0; i < dataView.Table.Columns.Count; i++)
                                {
                                    if (columns[(int)group, i].widthPercentage != 0)
                                    {
                                        if (firstColumn == true)
                                        {
                                            // The field separator is the list separator of the
                                            // current culture, a comma or a semicolon for example,
                                            // so a spreadsheet set to the same culture splits the
                                            // columns.
                                            string separator = Thread.CurrentThread.CurrentCulture.TextInfo.ListSeparator;
                                            csvRow.Append(separator);
                                        }
                                        csvRow.Append("\"" + row[i].ToString() + "\"");
                                        firstColumn = true;
                                    }
                                }
                                streamWriter.WriteLine(csvRow.ToString());
                                streamWriter.Flush();
                            }
                        }
                        streamWriter.Flush();
                        streamWriter.Close();
                    }
                    return;
                }
                catch (IOException ex)
                {
                    // Failed to open save file.
                    string errorMessage = String.Format(GetResourceString(EXPORT_FAILED), ex.Message);
                    // Only IO errors are reported, with the exception message filled into the
                    // ExportFailed text.
                    ShowMessageBox(errorMessage, MessageBoxIcon.Warning);
                    return;
                }
                catch(Exception)
                {
                    // Any other error ends the export without a message; the finally block still
                    // closes the writer.
                    return;
                }
                finally
                {
                    if (streamWriter != null)
                    {
                        try
                        {
                            streamWriter.Close();
                        }
                        catch (Exception /*x*/)
                        {
                        }
                        finally
                        {
                            streamWriter = null;
                        }
                    }
                }
            }
        }

        // View menu.
        private void menuRefresh_Click(object sender, EventArgs e)
        {
            // With the server down it tries to reconnect. Timeouts and communication errors are
            // ignored there, because InitializeServer has already marked the server lost before
            // rethrowing and KeepAlive keeps retrying. With a live server it reloads recent events
            // through the Recent events command, or in historical mode refetches only the selected
            // tab's current block.
            this.Refresh();
            if (!this.serverOk)
            {
                try
                {
                    ReInitializeServer();
                }
                catch (System.Net.Sockets.SocketException /*ex*/)
                {
                    ServerNotOk();
                }
                catch (TimeoutException /*ex*/)
                {
                    // Assume the error concerns an already open connection
                }
                catch (CommunicationException /*ex*/)
                {
                    // Assume the error concerns an already open connection
                }
                catch (System.Exception /*ex*/)
                {
                    ShowMessageBox(GetResourceString(GENERAL_SERVER_ERROR), MessageBoxIcon.Warning);
                }
            }
            else
            {
                if (this.recentEvents)
                {
                    this.menuRecentEvents.PerformClick();
                }
                else
                {
                    EventGroup group = EventGroup.Fault;
                    DataSet dataSet = null;
                    int blockNumber = 0;
                    Hashtable hashData = null;

                    // Get the type of events in the current grid
                    if (this.mainPage.SelectedTab.Name == this.faultEventsPage.Name)
                    {
                        group = EventGroup.Fault;
                        dataSet = this.dataFaultEvents;
                        blockNumber = this.historicalFaultEventsBlock;
                        hashData = this.historicalFaultData;
                    }
                    else if (this.mainPage.SelectedTab.Name == this.callEventsPage.Name)
                    {
                        group = EventGroup.Call;
                        dataSet = this.dataCallEvents;
                        blockNumber = this.historicalCallEventsBlock;
                        hashData = this.historicalCallData;
                    }
                    else if (this.mainPage.SelectedTab.Name == this.generalEventsPage.Name)
                    {
                        group = EventGroup.General;
                        dataSet = this.dataGeneralEvents;
                        blockNumber = this.historicalGeneralEventsBlock;
                        hashData = this.historicalGeneralData;
                    }

                    if (dataSet != null)
                    {
                        lock (this)
                        {
                            ClearDataSet(dataSet);
                        }
                        this.Refresh();

                        // Start setting up new historical events query
                        this.startDate = this.historicalStartDate;
                        // The current block is fetched again from its stored startDate to the end
                        // of the user's range under the same block number, so the record start
                        // stays as it was. Without cached data the full range is used.
                        this.endDate = this.historicalEndDate;

                        // Get current data
                        HistoryData hDataCurrent = (HistoryData)hashData[blockNumber.ToString()];

                        // Get all block data
                        if (hDataCurrent != null)
                        {
                            // Set start date for current historical events query
                            this.startDate = hDataCurrent.startDate;
                        }

                        // Get all block data
                        GetCurrentBlock(group);
                    }
                }
            }
        }

        // Action menu.
        private void menuAcknowledge_Click(object sender, EventArgs e)
        {
            // Log on if we need to, stop after that if we fail.
            if (!this.loggedOn)
            {
                // Acknowledging needs a logon; if the logon dialog is cancelled, loggedOn stays
                // false and nothing is sent.
                LogOn();
            }

            // We may now be logged on.
            if (this.loggedOn)
            {
                try
                {
                    int errorCode = (int) this.server.AcknowledgeAllFaultEvents();
                    // The server's result is read as an integer: 0 means success, a negative value
                    // shows the general server error, and a positive value shows the acknowledge
                    // failure text.
                    if (errorCode != 0)
                    {
                        string messageKey = (errorCode < 0) ? GENERAL_SERVER_ERROR : ACKNOWLEDGE_FAILED;
                        string message = GetResourceString(messageKey);
                        ShowMessageBox(message, MessageBoxIcon.Warning);
                    }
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
                    ServerNotOk();
                    ShowMessageBox(GetResourceString(GENERAL_SERVER_ERROR), MessageBoxIcon.Warning);
                }
            }
        }

        private void menuReset_Click(object sender, EventArgs e)
        {
            // Log on if we need to, stop after that if we fail.
            if (!this.loggedOn)
            {
                // Same logon rule and result codes as acknowledge, with the reset failure text for
                // positive codes.
                LogOn();
            }

            // We may now be logged on.
            if (this.loggedOn)
            {
                try
                {
                    int errorCode = (int) this.server.ResetAllFaultEvents();
                    if (errorCode != 0)
                    {
                        string messageKey = (errorCode < 0) ? GENERAL_SERVER_ERROR : RESET_FAILED;
                        string message = GetResourceString(messageKey);
                        ShowMessageBox(message, MessageBoxIcon.Warning);
                    }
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
                    ServerNotOk();
                    ShowMessageBox(GetResourceString(GENERAL_SERVER_ERROR), MessageBoxIcon.Warning);
                }
            }
        }

        private void menuLogOff_Click(object sender, EventArgs e)
        {
            LogOff();
        }

        private void timerStart_Tick(object sender, EventArgs e)
        {
            // timerStart is used as a one-shot: it disables itself first, so Initialize runs once
            // per enable, either from the constructor or from menuOptions_Click. The saved window
            // placement is applied again before connecting.
            this.timerStart.Enabled = false;
            this.Size = PersistentSettings.getInstance().WindowSize;
            this.Location = PersistentSettings.getInstance().WindowLocation;
            this.WindowState = PersistentSettings.getInstance().WindowState;
            Initialize();
        }
        #endregion

        #region DefaultView event methods
        private void GeneralDefaultView_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            // Attached in GetRecentEventsFromServer, and only additions are handled. NewIndex is
            // the row's position in the sorted, filtered view, and it is passed to the grid's
            // SelectRow.
            if (ListChangedType.ItemAdded == e.ListChangedType)
            {
                viewGeneralEvents.SelectRow(e.NewIndex, true, true);
            }
        }

        private void CallDefaultView_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            // Same as the general handler, for the call grid.
            if (ListChangedType.ItemAdded == e.ListChangedType)
            {
                viewCallEvents.SelectRow(e.NewIndex, true, true);
            }
        }

        private void FaultDefaultView_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            // Same as the general handler, for the fault grid.
            if (ListChangedType.ItemAdded == e.ListChangedType)
            {
                viewFaultEvents.SelectRow(e.NewIndex, true, true);
            }
        }
        #endregion

        #region Form event methods
        private void printDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Called once per printed page, with currentPrintPage counting from 1 across calls.
            // Page 1 adds the title line and the grid caption and works out how many pages the
            // grid needs; every page then draws its share of the grid through PrinterHelper.
            PrinterHelper helper = new PrinterHelper(e.Graphics, TOP_MARGIN, this.printerYPosition);

            Font headerFont = new Font("Arial", 8, FontStyle.Bold | FontStyle.Underline);
            Font dataFont = new Font("Arial", 8, FontStyle.Regular);

            DataGrid view = null;
            string caption = "";

            // Get the data grid
            if (this.mainPage.SelectedTab.Name == this.faultEventsPage.Name)
            {
                view = this.viewFaultEvents;
                caption = this.faultEventsPage.Text;
            }
            else if (this.mainPage.SelectedTab.Name == this.generalEventsPage.Name)
            {
                view = this.viewGeneralEvents;
                caption = this.generalEventsPage.Text;
            }
            else if (this.mainPage.SelectedTab.Name == this.callEventsPage.Name)
            {
                view = this.viewCallEvents;
                caption = this.callEventsPage.Text;
            }
            Font pageNumberFont = new Font("Arial", 12, FontStyle.Italic);

            helper.PrintPageNumber(this.currentPrintPage, pageNumberFont);
            pageNumberFont.Dispose();

            // printerYPosition keeps the y offset below the title block. It is saved only on page
            // 1 and passed to PrinterHelper's constructor on every later page.
            if (this.currentPrintPage == 1)
            {
                Font vendorFont = new Font("Arial", 18, FontStyle.Bold);
                float[] vendorTabStopArray = { 1.0f };
                string vendorString = String.Format("{0} - {1}", System.Windows.Forms.Application.ProductName, caption);
                helper.DrawStringToPrinter(vendorString, vendorFont, 0, vendorTabStopArray, true);
                vendorFont.Dispose();

                helper.IncrementYPosition(20);

                Font captionFont = new Font("Arial", 12, FontStyle.Regular);
                float[] captionTabStopArray = { 1.0f };
                helper.DrawStringArrayToPrinter(new string[] { view.CaptionText }, captionFont, captionTabStopArray, true);
                captionFont.Dispose();

                helper.IncrementYPosition(20);

                this.printerYPosition = helper.YPosition;

                // Without table styles, before any data was loaded, one page is assumed.
                if (view.TableStyles.Count != 0)
                {
                    numberOfPagesToPrint = helper.CalculateGridRequiredPages(view, headerFont, dataFont, view.TableStyles[0], printDocument.PrinterSettings.PrintRange);
                }
                else
                {
                    numberOfPagesToPrint = 1;
                }
            }

            // A grid without a bound view prints only the headings; otherwise the table style
            // matching the view's table name lays out the rows.
            if (view.DataSource != null)
            {
                DataView dataView = (DataView)view.DataSource;
                helper.DrawGridToPrinter(view, headerFont, dataFont, view.TableStyles[dataView.Table.TableName], this.currentPrintPage, printDocument.PrinterSettings.PrintRange);
            }

            headerFont.Dispose();
            dataFont.Dispose();

            this.currentPrintPage++;
            // HasMorePages asks for another PrintPage call. With 3 pages, the counter reaches 4
            // after the third call, which ends the job and resets the counter to 1 for the next
            // print.
            if (this.currentPrintPage > numberOfPagesToPrint)
            {
                e.HasMorePages = false;
                this.currentPrintPage = 1;
            }
            else
            {
                e.HasMorePages = true;
            }
        }

        private void mainPage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Get currently selected tab
            EventGrid view = null;
            // Also called with null arguments after every reload, as a general refresh of the
            // status bar and block buttons for the selected tab. The hide/show reset button is
            // enabled only on the fault tab.
            Hashtable historicalData = null;
            int historicalCount = 0;
            int currentHistoricalBlockStart = 0;
            int currentHistoricalBlockCounter = 0;
            if (this.mainPage.SelectedTab.Name == this.faultEventsPage.Name)
            {
                view = this.viewFaultEvents;
                historicalData = this.historicalFaultData;
                historicalCount = this.countHistoricalFaultEvents;
                currentHistoricalBlockStart = this.currentHistoricalFaultBlockStart;
                currentHistoricalBlockCounter = this.historicalFaultEventsBlock;
                this.hideShowEventButton.Enabled = true;
            }
            else if (this.mainPage.SelectedTab.Name == this.callEventsPage.Name)
            {
                view = this.viewCallEvents;
                historicalData = this.historicalCallData;
                historicalCount = this.countHistoricalCallEvents;
                currentHistoricalBlockStart = this.currentHistoricalCallBlockStart;
                currentHistoricalBlockCounter = this.historicalCallEventsBlock;
                this.hideShowEventButton.Enabled = false;
            }
            else if (this.mainPage.SelectedTab.Name == this.generalEventsPage.Name)
            {
                view = this.viewGeneralEvents;
                historicalData = this.historicalGeneralData;
                historicalCount = this.countHistoricalGeneralEvents;
                currentHistoricalBlockStart = this.currentHistoricalGeneralBlockStart;
                currentHistoricalBlockCounter = this.historicalGeneralEventsBlock;
                this.hideShowEventButton.Enabled = false;
            }

            if (view != null)
            {
                view.Focus();
                if (this.recentEvents)
                {
                    this.previousBlockButton.Enabled = false;
                    this.nextBlockButton.Enabled = false;
                    int count = 0;
                    if (view.DataSource != null)
                    {
                        // Recent mode counts the rows in the table's default view, after the
                        // system and reset filters, and paging is disabled.
                        count = ((DataView)view.DataSource).Table.DefaultView.Count;
                    }
                    this.recordsPanel.Text = "";
                    this.blockPanel.Text = String.Format(GetResourceString(RECENT_EVENTS), count);
                }
                else
                {
                    // Historical mode reads the cached data of the block shown. Example: block 2
                    // starting at record 101 with 50 events shows records 101 to 150.
                    HistoryData hData = (HistoryData)historicalData[currentHistoricalBlockCounter.ToString()];
                    int nrEvents = 0;
                    if (hData != null)
                    {
                        nrEvents = hData.nrEvents;
                        // Update count there are less events than what we determined
                        if (nrEvents + currentHistoricalBlockStart - 1 >= historicalCount)
                        {
                            // When the block ends at or beyond the counted total, the total is
                            // raised to the block's last record: start 101, 50 events and a count
                            // of 140 give 150, so the total shown is at least the last record
                            // number.
                            historicalCount = currentHistoricalBlockStart + nrEvents - 1;
                        }
                    }
                    this.recordsPanel.Text = String.Format(GetResourceString(NROF_HISTORICAL_EVENTS), historicalCount).ToString();

                    if (nrEvents == 0)
                    {
                        this.blockPanel.Text = "";
                    }
                    else
                    {
                        this.blockPanel.Text = String.Format(GetResourceString(HISTORICAL_BLOCK_VIEW),
                            currentHistoricalBlockStart, nrEvents + currentHistoricalBlockStart - 1);
                    }

                    if (currentHistoricalBlockCounter <= 1)
                    {
                        this.previousBlockButton.Enabled = false;
                    }
                    else
                    {
                        this.previousBlockButton.Enabled = true;
                    }

                    // Next is disabled when the block is smaller than historicalBlockSize or when
                    // its last record reaches the total. With a block size of 100, start 1, 100
                    // events and a total of 250, Next stays enabled.
                    if (nrEvents < this.historicalBlockSize || (nrEvents + currentHistoricalBlockStart - 1 >= historicalCount))
                    {
                        this.nextBlockButton.Enabled = false;
                    }
                    else
                    {
                        this.nextBlockButton.Enabled = true;
                    }
                }

                if (view.CurrentRowIndex >= 0)
                {
                    // The selected row is shown 1-based: CurrentRowIndex 0 displays as event 1.
                    this.actionPanel.Text = String.Format(GetResourceString(SELECTED_EVENT), (view.CurrentRowIndex + 1));
                }
                else
                {
                    this.actionPanel.Text = "";
                }
            }
        }

        private void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Clearing appRunning first ends the KeepAlive loop and makes later ServerNotOk calls
            // do nothing. Column widths are saved only for grids that have table styles, that is,
            // grids filled at least once.
            this.appRunning = false;
            PersistentSettings settings = PersistentSettings.getInstance();
            // Store system selection and grid column widths
            settings.SetSystemMenuValues(this.menuSystem.DropDownItems);
            if (this.viewCallEvents.TableStyles.Count > 0)
            {
                settings.SetGridColumnValues(EventGroup.Call, this.viewCallEvents.TableStyles[0].GridColumnStyles);
            }
            if (this.viewFaultEvents.TableStyles.Count > 0)
            {
                settings.SetGridColumnValues(EventGroup.Fault, this.viewFaultEvents.TableStyles[0].GridColumnStyles);
            }
            if (this.viewGeneralEvents.TableStyles.Count > 0)
            {
                settings.SetGridColumnValues(EventGroup.General, this.viewGeneralEvents.TableStyles[0].GridColumnStyles);
            }

            // Store form location and size
            settings.WindowSize = this.Size;
            settings.WindowLocation = this.Location;
            settings.WindowState = this.WindowState;
        }
        #endregion

        #region Timers
        private void timerGetHistoricalEvents_Tick(object sender, EventArgs e)
        {
            // Polls the worker thread: Join(100) waits at most 100 ms on the UI thread and returns
            // true once the thread has ended. Each tick moves the progress bar one step towards
            // the maximum estimated from the count time.
            this.Refresh();

            // Check if historical retrieval method is done.
            bool historicalRetrievalDone = getHistoricalEvents.Join(100);
            if (this.progress != null)
                this.progress.ProgressValue++;

            if (historicalRetrievalDone)
            {
                // Stop the timer.
                if (this.progress != null)
                    this.progress.ProgressValue = this.progress.ProgressMaximum;
                // On completion the bar is filled, the timer stopped and all three grids rebound
                // to their current datasets, even when only one group was fetched.
                this.timerGetHistoricalEvents.Stop();

                // The caption shows the user's full range in 'G' format, not the dates of the
                // block shown.
                string historicalCaption = String.Format("{0} {1} - {2}", GetResourceString(VIEWING_HISTORICAL_EVENTS),
                    this.historicalStartDate.ToString("G"), this.historicalEndDate.ToString("G"));
                this.viewFaultEvents.CaptionText = historicalCaption;
                this.viewCallEvents.CaptionText = historicalCaption;
                this.viewGeneralEvents.CaptionText = historicalCaption;

                SetTableStyles(this.viewCallEvents, dataCallEvents, EventGroup.Call);
                SetTableStyles(this.viewFaultEvents, dataFaultEvents, EventGroup.Fault);
                SetTableStyles(this.viewGeneralEvents, dataGeneralEvents, EventGroup.General);

                ClearStatusBar();

                this.Cursor = Cursors.Default;
                mainPage_SelectedIndexChanged(null, null);

                // The UI thread pauses half a second with the bar full. Closing the progress
                // window then returns ShowDialog in historicalEventsRefresh or GetCurrentBlock,
                // which stop the timer and abort the finished thread.
                Thread.Sleep(500);

                if (this.progress != null)
                    this.progress.Close();
                this.Cursor = Cursors.Default;      
           }
        }
        #endregion

        #region Buttons
        private void nextBlock_Click(object sender, EventArgs e)
        {
            // Pages only the selected tab; the other groups keep their blocks. A communication
            // failure marks the server lost, other errors only show a message, and the cursor,
            // status bar and counters are restored either way.
            this.Cursor = Cursors.WaitCursor;
            UpdateStatusBar(GET_HISTORICAL_EVENTS);
            try
            {
                if (this.mainPage.SelectedTab.Name == this.faultEventsPage.Name)
                {
                    NextBlock(dataFaultEvents, EventGroup.Fault, ref this.historicalFaultEventsBlock, ref this.currentHistoricalFaultBlockStart, this.historicalFaultData);
                }
                else if (this.mainPage.SelectedTab.Name == this.callEventsPage.Name)
                {
                    NextBlock(dataCallEvents, EventGroup.Call, ref this.historicalCallEventsBlock, ref this.currentHistoricalCallBlockStart, this.historicalCallData);
                }
                else if (this.mainPage.SelectedTab.Name == this.generalEventsPage.Name)
                {
                    NextBlock(dataGeneralEvents, EventGroup.General, ref this.historicalGeneralEventsBlock, ref this.currentHistoricalGeneralBlockStart, this.historicalGeneralData);
                }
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
                ShowMessageBox(GetResourceString(GENERAL_SERVER_ERROR), MessageBoxIcon.Warning);
            }
            GC.Collect();
            ClearStatusBar();
            this.Cursor = Cursors.Default;
            mainPage_SelectedIndexChanged(null, null);
        }

        private void previousBlock_Click(object sender, EventArgs e)
        {
            // Mirror of nextBlock_Click that calls PreviousBlock, with the same error handling and
            // clean-up.
            this.Cursor = Cursors.WaitCursor;
            UpdateStatusBar(GET_HISTORICAL_EVENTS);
            try
            {
                if (this.mainPage.SelectedTab.Name == this.faultEventsPage.Name)
                {
                    PreviousBlock(dataFaultEvents, EventGroup.Fault, ref this.historicalFaultEventsBlock, ref this.currentHistoricalFaultBlockStart, this.historicalFaultData);
                }
                else if (this.mainPage.SelectedTab.Name == this.callEventsPage.Name)
                {
                    PreviousBlock(dataCallEvents, EventGroup.Call, ref this.historicalCallEventsBlock, ref this.currentHistoricalCallBlockStart, this.historicalCallData);
                }
                else if (this.mainPage.SelectedTab.Name == this.generalEventsPage.Name)
                {
                    PreviousBlock(dataGeneralEvents, EventGroup.General, ref this.historicalGeneralEventsBlock, ref this.currentHistoricalGeneralBlockStart, this.historicalGeneralData);
                }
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
                ShowMessageBox(GetResourceString(GENERAL_SERVER_ERROR), MessageBoxIcon.Warning);
            }
            GC.Collect();
            ClearStatusBar();
            this.Cursor = Cursors.Default;
            mainPage_SelectedIndexChanged(null, null);
        }

        private void resetShowFaultEvent_Click(object sender, System.EventArgs e)
        {
            // Get the data grid
            EventGrid view = null;
            // Toggles whether reset fault events are shown, but only while the fault tab is
            // selected. The button then names the other choice: after reset faults are hidden, it
            // shows the ShowAllFaults text. The filters are reapplied in either case.
            if (this.mainPage.SelectedTab.Name == this.faultEventsPage.Name)
            {
                view = this.viewFaultEvents;
            }

            if (view != null)
            {
                if (this.showResetEvent == true)
                {
                    this.showResetEvent = false;
                    this.hideShowEventButton.Text = this.resourceManager.GetString(SHOW_ALL_FAULTS);
                }
                else
                {
                    this.showResetEvent = true;
                    this.hideShowEventButton.Text = this.resourceManager.GetString(SHOW_ACTIVE_FAULTS);
                }
            }
            UpdateFilterForRecentEvents();
        }
        #endregion
    }
}
