/*
 * Serves one client session of the logging service over WCF, with calls from the session allowed
 * to run concurrently. Each instance registers itself with the shared
 * LoggingApplicationServerArray and subscribes to its status, event and database-content events,
 * while queries go straight to the LoggingApplicationDatabase singleton. Status and content
 * changes are pushed to the client's callback as soon as they arrive. Event changes are queued
 * instead, and a dedicated thread sends them in batches every 250 ms. Acknowledging and resetting
 * fault events need a prior successful LogOn in the same session, and Dispose undoes the
 * registration and stops the sending thread.
 */
using System;
using System.Collections;
using System.Data;
using System.ServiceModel;
using System.Threading;
using Ixdalin.PRAESENSA.LoggingApplication.Library;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    [System.ServiceModel.ServiceBehavior(
        InstanceContextMode = InstanceContextMode.PerSession, 
        ConcurrencyMode = ConcurrencyMode.Multiple
        )]
    internal class LoggingApplicationServer : ILoggingApplicationServer, IDisposable
    {
        /// <summary>
        /// Largest number of queued event changes sent in one callback; the rest wait for the next
        /// 250 ms tick.
        /// </summary>
        private const int EVENT_CHANGES_LIMIT = 200;
        
        /// <summary>
        /// Queue of EventChangedEventArgs, filled by the EventChanged handler and drained by
        /// SendEventChanges; every access takes a lock on this list.
        /// </summary>
        private ArrayList eventChanges;
        /// <summary>
        /// Cleared by Dispose to end the sending loop, which checks it once per tick.
        /// </summary>
        private bool alive;
        /// <summary>
        /// Per-session flag, set by a matching LogOn and cleared by LogOff.
        /// </summary>
        private bool loggedOn;
        private Thread eventChangeThread;

        /// <summary>
        /// Each callback field is null until the client registers for that kind of notice. It
        /// returns to null when the client unregisters or when a push to it throws.
        /// </summary>
        private ILoggingApplicationServerCallback statusChangedCallback;
        private ILoggingApplicationServerCallback eventChangedCallback;
        private ILoggingApplicationServerCallback databasedContentChangedCallback;

        /// <summary>
        /// The subscriptions are made before the fields are assigned, so an event can arrive early.
        /// The handlers test the callback fields first, which are still null at that point, so such
        /// an event is ignored.
        /// </summary>
        public LoggingApplicationServer()
        {
            LoggingApplicationServerArray server = LoggingApplicationServerArray.getInstance();
            server.Add(this);
            server.StatusChanged += new StatusChangedEventHandler(LoggingApplicationServerArray_StatusChanged);
            server.EventChanged += new EventChangedEventHandler(LoggingApplicationServerArray_EventChanged);
            server.DatabaseContentChanged += new DatabaseContentChangedEventHandler(LoggingApplicationServerArray_DatabaseContentChanged);

            eventChanges = new ArrayList();
            statusChangedCallback = null;
            eventChangedCallback = null;
            databasedContentChangedCallback = null;

            alive = true;
            loggedOn = false;
            // The thread starts at once and runs until Dispose sets alive to false.
            eventChangeThread = new Thread(new ThreadStart(SendEventChanges));
            eventChangeThread.Start();
        }

        /// <summary>
        /// Must be called from inside a client operation, because OperationContext.Current supplies
        /// the session's callback channel.
        /// </summary>
        public void RegisterStatusChanged()
        {
            statusChangedCallback = OperationContext.Current.GetCallbackChannel<ILoggingApplicationServerCallback>();
        }

        public void UnregisterStatusChanged()
        {
            statusChangedCallback = null;
        }

        public void RegisterEventChanged()
        {
            eventChangedCallback = OperationContext.Current.GetCallbackChannel<ILoggingApplicationServerCallback>();
        }

        public void UnregisterEventChanged()
        {
            eventChangedCallback = null;
        }

        public void RegisterDatabaseContentChanged()
        {
            databasedContentChangedCallback = OperationContext.Current.GetCallbackChannel<ILoggingApplicationServerCallback>();
        }

        public void UnregisterDatabaseContentChanged()
        {
            databasedContentChangedCallback = null;
        }

        /// <summary>
        /// Fills one data set per group for the chosen systems and also reports
        /// DatabaseMaxRecentEvents in the same call.
        /// </summary>
        public void GetRecentEvents(string[] selectedSystems, ref DataSet generalEvents, ref DataSet callEvents, ref DataSet faultEvents, ref int maxRecentEvents)
        {
            LoggingApplicationDatabase database = LoggingApplicationDatabase.getInstance();
            faultEvents = database.GetRecentEvents(EventGroup.FaultEvents, selectedSystems);
            generalEvents = database.GetRecentEvents(EventGroup.GeneralEvents, selectedSystems);
            callEvents = database.GetRecentEvents(EventGroup.CallEvents, selectedSystems);
            maxRecentEvents = database.DatabaseMaxRecentEvents;
        }

        public void GetRecentEventsForAllSystems(ref DataSet generalEvents, ref DataSet callEvents, ref DataSet faultEvents, ref int maxRecentEvents)
        {
            LoggingApplicationDatabase database = LoggingApplicationDatabase.getInstance();
            string[] systemNames = LoggingApplicationDatabase.getInstance().ConnectionsSystemNames;
            faultEvents = database.GetRecentEvents(EventGroup.FaultEvents);
            generalEvents = database.GetRecentEvents(EventGroup.GeneralEvents);
            callEvents = database.GetRecentEvents(EventGroup.CallEvents);
            maxRecentEvents = database.DatabaseMaxRecentEvents;
        }

        public void GetHistoricalEvents(EventGroup group, DateTime startDate, DateTime endDate, string[] selectedSystems, ref DataSet events)
        {
            LoggingApplicationDatabase database = LoggingApplicationDatabase.getInstance();
            events = database.GetHistoricalEvents(group, startDate, endDate, selectedSystems);
        }
        public void GetHistoricalEventsForAllSystems(EventGroup group, DateTime startDate, DateTime endDate, ref DataSet events)
        {
            LoggingApplicationDatabase database = LoggingApplicationDatabase.getInstance();
            events = database.GetHistoricalEvents(group, startDate, endDate);
        }

        /// <summary>
        /// Returns the row count together with the block size that GetHistoricalEvents uses, so the
        /// client gets both in one call.
        /// </summary>
        public void GetHistoricalCount(DateTime startDate, DateTime endDate, string[] selectedSystems, EventGroup group, ref int count, ref int blockSize)
        {
            LoggingApplicationDatabase database = LoggingApplicationDatabase.getInstance();
            count = database.GetHistoricalCount(group, startDate, endDate, selectedSystems);
            blockSize = database.GetHistoricalBlockSize();
        }
        public void GetHistoricalCountForAllSystems(DateTime startDate, DateTime endDate, EventGroup group, ref int count, ref int blockSize)
        {
            LoggingApplicationDatabase database = LoggingApplicationDatabase.getInstance();
            count = database.GetHistoricalCount(group, startDate, endDate);
            blockSize = database.GetHistoricalBlockSize();
        }

        /// <summary>
        /// Returns -1 when this session has not logged on. Otherwise it returns the ushort result
        /// from the array widened to int, which can never be -1.
        /// </summary>
        public int AcknowledgeAllFaultEvents()
        {
             if (loggedOn)
            {
                return LoggingApplicationServerArray.getInstance().AcknowledgeAllFaultEvents();
            }
            else {
                return -1;
            }
        }

        public int ResetAllFaultEvents()
        {
             if (loggedOn)
            {
                return LoggingApplicationServerArray.getInstance().ResetAllFaultEvents();
            }
            else
            {
                return -1;
            }
        }

        public string[] GetSystemNames()
        {
            return LoggingApplicationDatabase.getInstance().ConnectionsSystemNames;
        }

        public void GetStatus(out string[] status, out bool error)
        {
            ServerApplication.getInstance().GetStatus(out status, out error);
        }

        /// <summary>
        /// Does nothing; a call gives the client a cheap round trip on the session.
        /// </summary>
        public void KeepAlive()
        {
        }

        /// <summary>
        /// A session that is already logged on gets true without its arguments being checked.
        /// Otherwise the user name must equal the stored network-controller name (userName must not
        /// be null), and each password byte becomes the char with the same code, so 0x41 becomes
        /// 'A', before an ordinal comparison with the stored password hash string. A mismatch
        /// leaves loggedOn false and returns false.
        /// </summary>
        public bool LogOn(string userName, byte[] password)
        {
            if (!loggedOn)
            {
                if (userName.Equals(LoggingApplicationDatabase.getInstance().getSecurity().GetUserName(UserType.NetworkController)))
                {
                    string passwordAscii = "";
                    for (int i = 0; i < password.Length; i++)
                    {
                        passwordAscii += ((char)password[i]).ToString();
                    }
                    if (passwordAscii.Equals(LoggingApplicationDatabase.getInstance().getSecurity().GetPasswordHash(UserType.NetworkController)))
                    {
                        loggedOn = true;
                    }
                }
            }
            return loggedOn;
        }

        public void LogOff()
        {
            loggedOn = false;
        }

        /// <summary>
        /// Runs on the thread that raised the change and only queues it, and only while a callback
        /// is registered, so changes that arrive before RegisterEventChanged are dropped.
        /// </summary>
        public void LoggingApplicationServerArray_EventChanged(object sender, EventChangedEventArgs arguments)
        {
            if (eventChangedCallback != null)
            {
                lock (eventChanges)
                {
                    eventChanges.Add(arguments);
                }
            }
        }

        /// <summary>
        /// Pushes at once on the raising thread, under a lock on the callback. If the push throws,
        /// the session unregisters itself and logs, so it gets no more status changes until the
        /// client registers again.
        /// </summary>
        public void LoggingApplicationServerArray_StatusChanged(object sender, StatusChangedEventArgs arguments)
        {
            if (statusChangedCallback != null)
            {
                lock (statusChangedCallback)
                {
                    try
                    {
                        statusChangedCallback.OnStatusChanged(arguments);
                    }
                    catch (Exception e)
                    {
                        UnregisterStatusChanged();
                        ServerApplication.getInstance().Log(string.Format("Failed to notify client of status change. {0}", e.ToString()));
                    }
                }
            }
        }

        /// <summary>
        /// Same immediate push and unregister-on-failure pattern as for status changes.
        /// </summary>
        public void LoggingApplicationServerArray_DatabaseContentChanged(object sender, EventArgs arguments)
        {
            if (databasedContentChangedCallback != null)
            {
                lock (databasedContentChangedCallback)
                {
                    try
                    {
                        databasedContentChangedCallback.OnDatabaseContentChanged();
                    }
                    catch (Exception e)
                    {
                        UnregisterDatabaseContentChanged();
                        ServerApplication.getInstance().Log(string.Format("Failed to notify client of database content changed. {0}", e.ToString()));
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribes from the array, then stops the sender by clearing alive and waits up to one
        /// second for the thread to finish its current tick.
        /// </summary>
        public void Dispose()
        {
            LoggingApplicationServerArray server = LoggingApplicationServerArray.getInstance();
            server.Remove(this);
            server.StatusChanged -= new StatusChangedEventHandler(LoggingApplicationServerArray_StatusChanged);
            server.DatabaseContentChanged -= new DatabaseContentChangedEventHandler(LoggingApplicationServerArray_DatabaseContentChanged);
            server.EventChanged -= new EventChangedEventHandler(LoggingApplicationServerArray_EventChanged);

            if (eventChangeThread != null)
            {
                alive = false;
                eventChangeThread.Join(1000);
            }
        }

        /// <summary>
        /// Returns the display text that TranslateEventItem gives for EventState.Reset.
        /// </summary>
        public string TranslateResetStatus()
        {
            return TranslateEventItem.Status(EventState.Reset);
        }

        /// <summary>
        /// Every 250 ms it copies the callback to a local, so a concurrent unregister cannot null
        /// it mid-send. It then removes up to EVENT_CHANGES_LIMIT of the oldest queued changes and
        /// sends them in one call. For example, with 450 queued, three ticks send 200, 200 and 50;
        /// a count of exactly 200 takes the else branch and still sends all 200.
        /// </summary>
        private void SendEventChanges()
        {
            while (alive)
            {
                Thread.Sleep(250);
                ILoggingApplicationServerCallback callback = eventChangedCallback;
                if (callback != null)
                {
                    lock (callback)
                    {
                        EventChangedEventArgs[] changes = null;
                        lock (eventChanges)
                        {
                            int count = eventChanges.Count;
                            if (count > 0)
                            {
                                if (count < EVENT_CHANGES_LIMIT)
                                {
                                    changes = new EventChangedEventArgs[count];
                                    eventChanges.CopyTo(changes);
                                    eventChanges.Clear();
                                }
                                else
                                {
                                    changes = new EventChangedEventArgs[EVENT_CHANGES_LIMIT];
                                    eventChanges.CopyTo(0, changes, 0, EVENT_CHANGES_LIMIT);
                                    eventChanges.RemoveRange(0, EVENT_CHANGES_LIMIT);
                                }
                            }
                        }
                        // The queue lock is released before the send, so handlers can keep queuing
                        // during a slow send. If the send throws, that batch is not requeued and
                        // the session stops receiving event changes.
                        if (changes != null)
                        {
                            try
                            {
                                callback.OnEventChanged(changes);
                            }
                            catch (Exception e)
                            {
                                UnregisterEventChanged();
                                ServerApplication.getInstance().Log(string.Format("Failed to notify client of event change. {0}", e.ToString()));
                            }
                        }
                    }
                }
            }
        }
    }
}
