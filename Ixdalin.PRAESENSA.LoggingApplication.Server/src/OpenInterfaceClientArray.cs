/*
 * Process-wide singleton that owns one OpenInterfaceClient per enabled connection entry in the
 * database and puts everything those clients report into a single ordered stream. Client callbacks
 * only enqueue their arguments on a blocking queue. A dedicated checkEventsQueue thread dequeues
 * them in arrival order, stores diagnostic events through the database and passes each item on to
 * this class's own ConnectionEstablished, ConnectionBroken and EventChanged subscribers. A second
 * thread keeps retrying clients that are not connected. Both threads are created in the private
 * constructor and started by Initialize, so Initialize must run once and before Deinitialize.
 */
using System;
using System.Collections;
using System.Data;
using System.Threading;
using Ixdalin.PRAESENSA.LoggingApplication.Library;
using Ixdalin.PRAESENSA.OpenInterface;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    internal sealed class OpenInterfaceClientArray
    {
        /// <summary>
        /// Only the starting capacity of the client list; more clients can be added.
        /// </summary>
        private const int DEFAULT_CLIENT_CAPACITY = 64;

        /// <summary>
        /// Upper bound passed to each queue wait in CheckEvents.
        /// </summary>
        private const int QUEUE_TIMEOUT = 1000; // milliseconds

        /// <summary>
        /// Created eagerly, so the two worker threads exist, unstarted, from the first use of the
        /// class.
        /// </summary>
        private static readonly OpenInterfaceClientArray singleton = new OpenInterfaceClientArray();

        internal event ConnectionEventHandler ConnectionBroken;
        internal event ConnectionEventHandler ConnectionEstablished;
        internal event EventChangedEventHandler EventChanged;

        public static OpenInterfaceClientArray getInstance()
        {
            return singleton;
        }

        public void Initialize()
        {
            // Disabled entries get no client at all, so they are neither connected nor retried.
            foreach (ConnectionInformation information in LoggingApplicationDatabase.getInstance().ConnectionInformations)
            {
                if (information.Enabled)
                {
                    OpenInterfaceClient client = new OpenInterfaceClient(information.Name, information.Address, information.Port);
                    client.ConnectionBroken += new ConnectionEventHandler(this.client_ConnectionBroken);
                    client.ConnectionEstablished += new ConnectionEventHandler(this.client_ConnectionEstablished);
                    client.DiagEventChanged += new DiagEventChangedEventHandler(this.client_DiagEventChanged);
                    // Connect runs on the calling thread; a success is reported through the
                    // client's ConnectionEstablished event, which enqueues it.
                    TOIErrorCode error = client.Connect();
                    if (error != TOIErrorCode.EC_NO_ERROR)
                    {
                        ConnectionReason reason = ConnectionReason.Unknown;
                        // A wrong password is reported as BadCredentials, and every other error
                        // code as Unknown.
                        if (error == TOIErrorCode.EC_WRONG_PASSWORD)
                        {
                            reason = ConnectionReason.BadCredentials;
                        }
                        this.client_ConnectionBroken(this, new ConnectionEventArgs(information.Name, reason));
                    }

                    // Added even when the first connect failed, so CheckClients keeps retrying it.
                    clients.Add(client);
                }
            }

            // Started only after all clients exist; a Thread cannot be started twice, so a second
            // Initialize call throws.
            checkEventsQueue.Start();
            checkClientConnections.Start();
        }

        public void Deinitialize()
        {
            // The reconnect loop is stopped and joined first, so it no longer reconnects clients
            // once they are disconnected below.
            checkClients = false;
            checkClientConnections.Join();
            checkClientConnections = null;

            foreach (OpenInterfaceClient client in clients)
            {
                // Once the handlers are detached, nothing from this client is enqueued any more.
                client.ConnectionBroken -= new ConnectionEventHandler(this.client_ConnectionBroken);
                client.ConnectionEstablished -= new ConnectionEventHandler(this.client_ConnectionEstablished);
                client.DiagEventChanged -= new DiagEventChangedEventHandler(this.client_DiagEventChanged);
                if (client.Connected)
                {
                    TOIErrorCode error = client.Disconnect();
                    if (error != TOIErrorCode.EC_NO_ERROR)
                    {
                        ServerApplication.getInstance().Log(string.Format("Failed to disconnect from Open Interface ({0})", error));
                    }
                }
            }

            // Stopped last, so queued items keep being handled while the clients disconnect; once
            // the flag is false, the loop ends after its current item and anything still queued is
            // left unprocessed.
            checkEvents = false;
            checkEventsQueue.Join();
            checkEventsQueue = null;
        }

        internal OpenInterfaceClient this[int index]
        {
            get
            {
                // Out-of-range indexes, negative ones included, yield null instead of throwing.
                if (index < clients.Count && index >= 0)
                {
                    return clients[index] as OpenInterfaceClient;
                }
                return null;
            }
        }

        private BlockingQueue eventQueue = new BlockingQueue();

        /// <summary>
        /// Counts controllers whose acknowledge failed, including any that are not connected: with
        /// three clients, one offline and one returning an error, the result is 2. Zero means every
        /// client succeeded or there are no clients.
        /// </summary>
        public UInt16 AckAllFaults()
        {
            UInt16 numberOfControllersFailed = 0;

            foreach (OpenInterfaceClient client in clients)
            {
                if (!client.AckAllFaults())
                {
                    numberOfControllersFailed++;
                }
            }

            return numberOfControllersFailed;
        }

        /// <summary>
        /// Counts failures the same way as AckAllFaults, for the reset command.
        /// </summary>
        public UInt16 ResetAllFaults()
        {
            UInt16 numberOfControllersFailed = 0;

            foreach (OpenInterfaceClient client in clients)
            {
                if (!client.ResetAllFaults())
                {
                    numberOfControllersFailed++;
                }
            }

            return numberOfControllersFailed;
        }

        private OpenInterfaceClientArray()
        {
            clients = new ArrayList(DEFAULT_CLIENT_CAPACITY);

            // initialize the events queue.
            checkEvents = true;
            // Both threads are only created here; Initialize starts them.
            checkEventsQueue = new Thread(new ThreadStart(CheckEvents));
            checkEventsQueue.Name = "checkEventsQueue";

            checkClients = true;
            checkClientConnections = new Thread(new ThreadStart(CheckClients));
            checkClientConnections.Name = "CheckClientConnections";
        }

        private void CheckClients()
        {
            while (checkClients)
            {
                try
                {
                    foreach (OpenInterfaceClient client in clients)
                    {
                        // Re-testing the flag lets Deinitialize cut a pass short instead of
                        // waiting for every disconnected client to be retried.
                        if (checkClients && !client.Connected)
                        {
                            // Each retry is preceded by a three-second pause, so a pass over n
                            // disconnected clients takes at least 3n seconds plus the connect
                            // calls.
                            Thread.Sleep(3000);
                            TOIErrorCode error = client.Connect();
                            if (error != TOIErrorCode.EC_NO_ERROR)
                            {
                                ConnectionReason reason = ConnectionReason.Unknown;
                                if (error == TOIErrorCode.EC_WRONG_PASSWORD)
                                {
                                    reason = ConnectionReason.BadCredentials;
                                }
                                // Each failed retry enqueues another broken notification, so
                                // subscribers hear of it once per attempt.
                                this.client_ConnectionBroken(this, new ConnectionEventArgs(client.SystemName, reason));
                            }
                        }
                    }
                    // Pause between passes over the client list.
                    Thread.Sleep(2000);
                    GC.Collect();
                }
                catch (Exception ex)
                {
                    // An exception ends only the current pass; the loop then re-tests checkClients
                    // and continues.
                    ServerApplication.getInstance().Log(string.Format("Check clients: {0}", ex.ToString()));
                }
            }
        }

        private void CheckEvents()
        {
            while (checkEvents)
            {
                // A null item is skipped, and the loop goes back to test checkEvents.
                object item = eventQueue.Dequeue(QUEUE_TIMEOUT);
                if (item != null)
                {
                    DiagEventChangedEventArgs diagArgs = item as DiagEventChangedEventArgs;
                    if (diagArgs != null)
                    {
                        this.ProcessDiagEventChanged(diagArgs);
                    }
                    else
                    {
                        ConnectionEventArgs connectArgs = item as ConnectionEventArgs;
                        if (connectArgs != null)
                        {
                            // Only Established takes the established path; every other reason,
                            // including Unknown and BadCredentials, is treated as broken.
                            if (connectArgs.Reason == ConnectionReason.Established)
                            {
                                this.ProcessConnectionEstablished(connectArgs);
                            }
                            else
                            {
                                this.ProcessConnectionBroken(connectArgs);
                            }
                        }
                        else
                        {
                            // Anything else found on the queue is logged and discarded.
                            ServerApplication.getInstance().Log("Unexpected event type.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// All three client callbacks only enqueue, so database updates and subscriber calls happen
        /// on the checkEventsQueue thread in arrival order, not on the thread that raised them.
        /// </summary>
        private void client_ConnectionBroken(object sender, ConnectionEventArgs arguments)
        {
            eventQueue.Enqueue(arguments);
        }

        private void client_ConnectionEstablished(object sender, ConnectionEventArgs arguments)
        {
            eventQueue.Enqueue(arguments);
        }

        private void client_DiagEventChanged(object sender, DiagEventChangedEventArgs arguments)
        {
            eventQueue.Enqueue(arguments);
        }

        private void ProcessConnectionBroken(ConnectionEventArgs arguments)
        {
            // Invoke client event handlers without holding lock.  This will 
            // prevent deadlock if association caused by event handlers.
            if (ConnectionBroken != null)
            {
                // Each handler is called on its own, so one that throws is logged and the rest
                // still run.
                lock (ConnectionBroken)
                {
                    foreach (ConnectionEventHandler eventHandler in ConnectionBroken.GetInvocationList())
                    {
                        try
                        {
                            eventHandler(this, arguments);
                        }
                        catch (Exception ex)
                        {
                            ServerApplication.getInstance().Log(string.Format("Failed to notify client of connection broken. {0}", ex.ToString()));
                        }
                    }
                }
            }
        }

        private void ProcessConnectionEstablished(ConnectionEventArgs arguments)
        {
            // Invoke client event handlers without holding lock.  This will 
            // prevent deadlock if association caused by event handlers.
            if (ConnectionEstablished != null)
            {
                // Calls each handler on its own, as ProcessConnectionBroken does.
                lock (ConnectionEstablished)
                {
                    foreach (ConnectionEventHandler eventHandler in ConnectionEstablished.GetInvocationList())
                    {
                        try
                        {
                            eventHandler(this, arguments);
                        }
                        catch (Exception ex)
                        {
                            ServerApplication.getInstance().Log(string.Format("Failed to notify client of connection established. {0}", ex.ToString()));
                        }
                    }
                }
            }
        }

        private void ProcessDiagEventChanged(DiagEventChangedEventArgs arguments)
        {
            bool updated;
            // Subscribers receive Int32.MinValue when updated is false and 0 when it is true; no
            // other value is passed.
            int errorRowId = Int32.MinValue;
            // Stores the event and reports through updated whether it counted as an update; if no
            // row comes back, no subscriber is notified.
            DataRow changedRow = LoggingApplicationDatabase.getInstance().UpdateEvent(arguments.Event, out updated);

            if (updated)
            {
                errorRowId = 0;
            }

            // Invoke client event handlers without holding lock.  This will 
            // prevent deadlock if association caused by event handlers.
            if (EventChanged != null && changedRow != null)
            {
                lock (EventChanged)
                {
                    foreach (EventChangedEventHandler eventHandler in EventChanged.GetInvocationList())
                    {
                        try
                        {
                            // Each handler gets its own EventChangedEventArgs carrying the row,
                            // the errorRowId and the event group.
                            eventHandler(this, new Ixdalin.PRAESENSA.LoggingApplication.Library.EventChangedEventArgs(changedRow, errorRowId, arguments.Event.Group));
                        }
                        catch (Exception ex)
                        {
                            ServerApplication.getInstance().Log(string.Format("Failed to notify client of event change. {0}", ex.ToString()));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Read by the reconnect thread, the acknowledge and reset methods and the indexer; entries
        /// are added only in Initialize.
        /// </summary>
        private readonly System.Collections.ArrayList clients;

        private Thread checkClientConnections;
        /// <summary>
        /// Loop flag for CheckClients; Deinitialize clears it.
        /// </summary>
        private bool checkClients;

        private Thread checkEventsQueue;
        /// <summary>
        /// Loop flag for CheckEvents; Deinitialize clears it after the clients are disconnected.
        /// </summary>
        private bool checkEvents;

    }
}
