using System;
using System.ServiceModel;

namespace Ixdalin.PRAESENSA.LoggingApplication.Library
{
    /// <summary>
    /// Receives the callbacks of the logging server and repeats them as local events.
    /// </summary>
    [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class EventRepeater : ILoggingApplicationServerCallback
    {
        public event MultiEventChangedEventHandler EventChangedLocally;
        public event StatusChangedEventHandler StatusChangedLocally;
        public event DatabaseContentChangedEventHandler DatabaseContentChangedLocally;

        public void OnStatusChanged(StatusChangedEventArgs arguments)
        {
            StatusChangedEventHandler handler = StatusChangedLocally;
            if (handler != null)
            {
                handler(this, arguments);
            }
        }

        public void OnEventChanged(EventChangedEventArgs[] arguments)
        {
            MultiEventChangedEventHandler handler = EventChangedLocally;
            if (handler != null)
            {
                handler(this, arguments);
            }
        }

        public void OnDatabaseContentChanged()
        {
            DatabaseContentChangedEventHandler handler = DatabaseContentChangedLocally;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
