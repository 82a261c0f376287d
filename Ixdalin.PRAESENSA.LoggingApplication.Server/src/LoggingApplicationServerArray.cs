/*
 * Keeps the single shared list of client sessions and fans three kinds of notification out to
 * them. Its private constructor, run once by the static initializer, subscribes to event changes
 * from OpenInterfaceClientArray and to status and database-content changes from ServerApplication.
 * Each notification is raised again to every subscribed session handler one at a time, so a
 * handler that throws is logged and the rest still run. Requests to acknowledge or reset all fault
 * events are passed on to OpenInterfaceClientArray.
 */
using System;
using System.Collections;
using System.Data;
using Ixdalin.PRAESENSA.LoggingApplication.Library;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    internal sealed class LoggingApplicationServerArray : IDisposable
    {
        public event StatusChangedEventHandler StatusChanged;
        public event EventChangedEventHandler EventChanged;
        public event DatabaseContentChangedEventHandler DatabaseContentChanged;

        /// <summary>
        /// Holds LoggingApplicationServer instances; each session adds itself on construction and
        /// removes itself in its own Dispose.
        /// </summary>
        private ArrayList servers;
        private static readonly LoggingApplicationServerArray singleton = new LoggingApplicationServerArray();

        public static LoggingApplicationServerArray getInstance()
        {
            return singleton;
        }

        internal void Add(LoggingApplicationServer server)
        {
            servers.Add(server);
        }

        internal void Remove(LoggingApplicationServer server)
        {
            servers.Remove(server);
        }

        /// <summary>
        /// Returns null instead of throwing for an index outside 0 to Count - 1.
        /// </summary>
        internal LoggingApplicationServer this[int index]
        {
            get
            {
                if (index < servers.Count && index >= 0)
                {
                    return (LoggingApplicationServer)servers[index];
                }
                return null;
            }
        }

        public ushort AcknowledgeAllFaultEvents()
        {
            return OpenInterfaceClientArray.getInstance().AckAllFaults();
        }

        public ushort ResetAllFaultEvents()
        {
            return OpenInterfaceClientArray.getInstance().ResetAllFaults();
        }

        /// <summary>
        /// Lets server code publish a row change to the sessions along the same path as a change
        /// arriving from OpenInterfaceClientArray.
        /// </summary>
        public void EventChange(DataRow row, int rowNumber, EventGroup group)
        {
            OpenInterfaceClientArray_EventChanged(this, new EventChangedEventArgs(row, rowNumber, group));
        }

        /// <summary>
        /// Each server's Dispose removes it from servers, so taking index 0 again and again ends
        /// once the list is empty.
        /// </summary>
        public void Dispose()
        {
            while (servers.Count > 0)
            {
                LoggingApplicationServer server = (LoggingApplicationServer)servers[0];
                server.Dispose();
            }
        }

        /// <summary>
        /// Runs once, when the static field is initialized; from then on this instance receives all
        /// three kinds of source notification.
        /// </summary>
        private LoggingApplicationServerArray()
        {
            servers = new ArrayList();
            OpenInterfaceClientArray.getInstance().EventChanged += new EventChangedEventHandler(OpenInterfaceClientArray_EventChanged);
            ServerApplication.getInstance().StatusChanged += new Ixdalin.PRAESENSA.LoggingApplication.Library.StatusChangedEventHandler(ServerApplication_StatusChanged);
            ServerApplication.getInstance().DatabaseContentChanged += new DatabaseContentChangedEventHandler(ServerApplication_DatabaseContentChanged);
        }

        /// <summary>
        /// Each handler is invoked on its own through the invocation list, under a lock on the
        /// current delegate. A session that throws is logged and skipped without stopping the
        /// others.
        /// </summary>
        private void ServerApplication_StatusChanged(object sender, StatusChangedEventArgs arguments)
        {
            if (StatusChanged != null)
            {
                lock (StatusChanged)
                {
                    foreach (StatusChangedEventHandler item in StatusChanged.GetInvocationList())
                    {
                        try
                        {
                            item.Invoke(this, arguments);
                        }
                        catch (Exception e)
                        {
                            ServerApplication.getInstance().Log(string.Format("Failed to notify client of status change. {0}", e.ToString()));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same per-handler delivery and logging as for status changes.
        /// </summary>
        private void ServerApplication_DatabaseContentChanged(object sender, EventArgs arguments)
        {
            if (DatabaseContentChanged != null)
            {
                lock (DatabaseContentChanged)
                {
                    foreach (DatabaseContentChangedEventHandler item in DatabaseContentChanged.GetInvocationList())
                    {
                        try
                        {
                            item.Invoke(this, arguments);
                        }
                        catch (Exception e)
                        {
                            ServerApplication.getInstance().Log(string.Format("Failed to notify client of database content changed. {0}", e.ToString()));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same per-handler delivery; it also serves changes injected through EventChange.
        /// </summary>
        private void OpenInterfaceClientArray_EventChanged(object sender, EventChangedEventArgs arguments)
        {
            if (EventChanged != null)
            {
                lock (EventChanged)
                {
                    foreach (EventChangedEventHandler item in EventChanged.GetInvocationList())
                    {
                        try
                        {
                            item.Invoke(this, arguments);
                        }
                        catch (Exception e)
                        {
                            ServerApplication.getInstance().Log(string.Format("Failed to notify client of event change. {0}", e.ToString()));
                        }
                    }
                }
            }
        }
    }
}
