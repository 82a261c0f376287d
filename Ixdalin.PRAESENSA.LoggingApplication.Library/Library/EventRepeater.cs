using System;
using System.ServiceModel;
using System.Threading.Tasks;

namespace Ixdalin.PRAESENSA.LoggingApplication.Library
{
    /// <summary>
    /// Receives the callbacks of the logging server and repeats them as local events, in their order and off
    /// the receive thread: a handler may wait for the window's thread while that one waits for a server reply.
    /// </summary>
    [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class EventRepeater : ILoggingApplicationServerCallback
    {
        public event MultiEventChangedEventHandler EventChangedLocally;
        public event StatusChangedEventHandler StatusChangedLocally;
        public event DatabaseContentChangedEventHandler DatabaseContentChangedLocally;
        private Task raised = Task.FromResult(0);

        private void Raise(Action raise)
        {
            lock (this)
            {
                raised = raised.ContinueWith(delegate { raise(); });
            }
        }

        public void OnStatusChanged(StatusChangedEventArgs arguments)
        {
            StatusChangedEventHandler handler = StatusChangedLocally;
            if (handler != null)
            {
                Raise(delegate { handler(this, arguments); });
            }
        }

        public void OnEventChanged(EventChangedEventArgs[] arguments)
        {
            MultiEventChangedEventHandler handler = EventChangedLocally;
            if (handler != null)
            {
                Raise(delegate { handler(this, arguments); });
            }
        }

        public void OnDatabaseContentChanged()
        {
            DatabaseContentChangedEventHandler handler = DatabaseContentChangedLocally;
            if (handler != null)
            {
                Raise(delegate { handler(this, EventArgs.Empty); });
            }
        }
    }
}
