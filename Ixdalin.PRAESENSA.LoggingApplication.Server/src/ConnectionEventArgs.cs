namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    using System;

    /// <summary>
    /// A connection to a system controller was established or broken, and why.
    /// </summary>
    class ConnectionEventArgs : EventArgs
    {
        private string systemName;
        private ConnectionReason reason;

        public ConnectionEventArgs(string systemName)
            : this(systemName, ConnectionReason.Unknown)
        {
        }

        public ConnectionEventArgs(string systemName, ConnectionReason reason)
        {
            this.systemName = systemName;
            this.reason = reason;
        }

        public string SystemName
        {
            get { return this.systemName; }
        }

        public ConnectionReason Reason
        {
            get { return this.reason; }
        }
    }

    /// <summary>
    /// The database or the overflow file reached its critical size.
    /// </summary>
    class CriticalSizeReachedEventArgs : EventArgs
    {
        private CriticalSizeSource source;

        public CriticalSizeReachedEventArgs(CriticalSizeSource source)
        {
            this.source = source;
        }

        public CriticalSizeSource Source
        {
            get { return this.source; }
        }
    }

    /// <summary>
    /// The database can not be used, and why.
    /// </summary>
    class DatabaseAccessEventArgs : EventArgs
    {
        private DatabaseAccessError cause;

        public DatabaseAccessEventArgs(DatabaseAccessError cause)
        {
            this.cause = cause;
        }

        public DatabaseAccessError Cause
        {
            get { return this.cause; }
        }
    }
}
