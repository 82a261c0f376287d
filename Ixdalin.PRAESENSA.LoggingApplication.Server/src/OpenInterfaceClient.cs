/*
 * Connects to one network controller over the Open Interface, using the NetworkController
 * credentials from the database security store, and turns its notifications into this
 * application's events. Connect subscribes to the fault, call and general event groups and raises
 * ConnectionEstablished. Incoming diagnostic events are converted to DiagEvent objects tagged with
 * the system name and raised as DiagEventChanged, and a broken link raises ConnectionBroken. The
 * connected flag is used under lock(this), so Connected, AckAllFaults, ResetAllFaults and
 * Disconnect see one consistent value across threads.
 */
using System;
using Ixdalin.PRAESENSA.OpenInterface;
using Ixdalin.PRAESENSA.LoggingApplication.Library;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    class OpenInterfaceClient
    {
        public event ConnectionEventHandler ConnectionBroken;
        public event ConnectionEventHandler ConnectionEstablished;
        public event DiagEventChangedEventHandler DiagEventChanged;

        public OpenInterfaceClient(string name, string address, int port)
        {
            this.systemName = name;
            this.address = address;
            this.port = port;
            // Credentials are read once here, so a later change in the security store is not seen
            // by this instance.
            userName = LoggingApplicationDatabase.getInstance().getSecurity().GetUserName(UserType.NetworkController);
            password = LoggingApplicationDatabase.getInstance().getSecurity().GetPassword(UserType.NetworkController);
            client = new OpenInterfaceNetClient();
            client.DiagEventNotification += new System.EventHandler<OIDiagEventEventArgs>(this.client_diagEvent);
            client.ConnectionBroken += new EventHandler(this.client_connectionBroken);
            // Starts disconnected; only OnConnectionEstablished sets it to true.
            connected = false;
        }

        public TOIErrorCode Connect()
        {
            // Removing and then adding leaves exactly one registration of each handler, whether
            // they are still attached from the constructor or were removed by an earlier
            // Disconnect.
            client.DiagEventNotification -= new System.EventHandler<OIDiagEventEventArgs>(this.client_diagEvent);
            client.ConnectionBroken -= new EventHandler(this.client_connectionBroken);
            client.DiagEventNotification += new System.EventHandler<OIDiagEventEventArgs>(this.client_diagEvent);
            client.ConnectionBroken += new EventHandler(this.client_connectionBroken);
            TOIErrorCode error = client.Connect(address, userName, password, true, false);
            if (error == TOIErrorCode.EC_NO_ERROR)
            {
                // Raised before the subscriptions, so listeners hear of the connection, and
                // Connected reads true, even if a subscription below fails.
                OnConnectionEstablished(new ConnectionEventArgs(systemName, ConnectionReason.Established));

                // A failed subscription is only logged; Connect still returns EC_NO_ERROR and
                // still tries the remaining groups.
                if (client.SetSubscriptionEvents(true, TOIDiagEventGroup.DEG_FAULTS) != TOIErrorCode.EC_NO_ERROR)
                {
                    ServerApplication.getInstance().Log(string.Format("Failed to subscribe to fault events {0}", address));
                }

                if (client.SetSubscriptionEvents(true, TOIDiagEventGroup.DEG_CALLS) != TOIErrorCode.EC_NO_ERROR)
                {
                    ServerApplication.getInstance().Log(string.Format("Failed to subscribe to call events {0}", address));
                }

                if (client.SetSubscriptionEvents(true, TOIDiagEventGroup.DEG_NORMALEVENTS) != TOIErrorCode.EC_NO_ERROR)
                {
                    ServerApplication.getInstance().Log(string.Format("Failed to subscribe to general events {0}", address));
                }
            }
            else
            {
                // On failure the connected flag is left as it was and the caller gets the error
                // code.
                ServerApplication.getInstance().Log(string.Format("Connection to {0} failed ({1})", address, error));
            }
            return error;
        }

        public TOIErrorCode Disconnect()
        {
            // Returned unchanged when not connected, so calling Disconnect twice yields
            // EC_GENERAL_ERROR the second time.
            TOIErrorCode error = TOIErrorCode.EC_GENERAL_ERROR;
            // Handlers are detached first so no notification from the underlying client reaches
            // this object during or after teardown.
            client.DiagEventNotification -= new System.EventHandler<OIDiagEventEventArgs>(this.client_diagEvent);
            client.ConnectionBroken -= new EventHandler(this.client_connectionBroken);

            lock (this)
            {
                if (connected)
                {
                    if (client.SetSubscriptionEvents(false, TOIDiagEventGroup.DEG_CALLS) != TOIErrorCode.EC_NO_ERROR)
                    {
                        ServerApplication.getInstance().Log(string.Format("Failed to unsubscribe from call events {0}", address));
                    }

                    if (client.SetSubscriptionEvents(false, TOIDiagEventGroup.DEG_FAULTS) != TOIErrorCode.EC_NO_ERROR)
                    {
                        ServerApplication.getInstance().Log(string.Format("Failed to unsubscribe from fault events {0}", address));
                    }

                    if (client.SetSubscriptionEvents(false, TOIDiagEventGroup.DEG_NORMALEVENTS) != TOIErrorCode.EC_NO_ERROR)
                    {
                        ServerApplication.getInstance().Log(string.Format("Failed to unsubscribe from general events {0}", address));
                    }

                    error = client.Disconnect();
                    // Cleared whatever client.Disconnect returned.
                    connected = false;
                }
            }

            return error;
        }

        public bool AckAllFaults()
        {
            bool success = false;
            lock (this)
            {
                if (connected)
                {
                    // Returns false both when not connected and when the controller reports an
                    // error.
                    success = client.AckAllFaults() == TOIErrorCode.EC_NO_ERROR;
                }
            }
            return success;
        }

        public bool ResetAllFaults()
        {
            bool success = false;
            lock (this)
            {
                if (connected)
                {
                    success = client.ResetAllFaults() == TOIErrorCode.EC_NO_ERROR;
                }
            }
            return success;
        }

        public bool Connected
        {
            get
            {
                bool isConnected = false;

                lock (this)
                {
                    isConnected = connected;
                }

                return isConnected;
            }
        }

        public string SystemName { get { return systemName; } }


        /// <summary>
        /// Sets connected under the lock before notifying, so handlers see Connected as true.
        /// </summary>
        protected virtual void OnConnectionEstablished(ConnectionEventArgs arguments)
        {
            lock (this) { connected = true; }
            ServerApplication.getInstance().LogInfo(string.Format("OnConnectionEstablished: {0}", this.systemName));

            if (ConnectionEstablished != null)
                ConnectionEstablished(this, arguments);
        }

        protected virtual void OnConnectionBroken(ConnectionEventArgs arguments)
        {
            ServerApplication.getInstance().LogInfo(string.Format("OnConnectionBroken: {0}", this.systemName));

            // Listeners run while connected is still true, and the flag is cleared only after they
            // return; their exceptions are not caught here.
            if (ConnectionBroken != null)
                ConnectionBroken(this, arguments);

            lock (this) { connected = false; }
        }

        protected virtual void OnDiagEventChanged(DiagEventChangedEventArgs arguments)
        {
            if (DiagEventChanged != null)
            {
                try
                {
                    // Listener exceptions are logged instead of being passed back into the
                    // underlying client's notification callback.
                    DiagEventChanged(this, arguments);
                }
                catch (Exception ex)
                {
                    ServerApplication.getInstance().Log(string.Format("OnDiagEventChanged: {0}", ex.ToString()));
                }
            }
        }

        private void client_connectionBroken(object sender, EventArgs e)
        {
            OnConnectionBroken(new ConnectionEventArgs(systemName));
        }

        private void client_diagEvent(object sender, OIDiagEventEventArgs args)
        {
            try
            {
                Ixdalin.PRAESENSA.OpenInterface.DiagEvent sourceEvent = args.Event;
                TOIActionType action = args.ActionType;
                // Converts the Open Interface event, together with its action, into this
                // application's event model.
                DiagEvent eventInstance = DiagEvent.Create(sourceEvent, action);

                eventInstance.SystemName = systemName;
                // Reset actions are forwarded only for fault events not already in the Reset
                // state, with the status set to Reset first; resets in other groups are dropped.
                if (action == TOIActionType.EA_RESET)
                {
                    if (eventInstance.Group == LoggingApplication.Library.EventGroup.Fault)
                    {
                        FaultEvent faultEvent = eventInstance as FaultEvent;
                        if (faultEvent.Status != EventState.Reset)
                        {
                            faultEvent.Status = EventState.Reset;
                            this.OnDiagEventChanged(new DiagEventChangedEventArgs(eventInstance));
                        }
                    }
                }
                else
                {
                    // Every action other than reset is forwarded as converted.
                    this.OnDiagEventChanged(new DiagEventChangedEventArgs(eventInstance));
                }
            }
            catch (Exception failure)
            {
                // A conversion failure drops only that event and is logged, so the notification
                // callback returns normally.
                ServerApplication.getInstance().Log(string.Format("Failed to parse diagnostic event: {0}", failure.ToString()));
            }
        }

        private readonly OpenInterfaceNetClient client;

        private string systemName;
        private string address;
        private int port;
        private string userName;
        private string password;

        /// <summary>
        /// After construction, guarded by lock(this) wherever it is read or written.
        /// </summary>
        private bool connected;
    }
}
