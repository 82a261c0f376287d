namespace Oca.Occ.Proxies.Agents.Events
{
    using System;

    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Library;
    using Oca.Occ.Proxies.Events;

    /// <summary>
    /// Event data for OcaLibraryAccessChanged events.
    /// </summary>
    public class OcaLibraryAccessChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Assigned only in the constructor, so the access level seen by handlers is fixed when the
        /// event is created.
        /// </summary>
        private OcaLibAccess m_access;

        /// <summary>
        /// Gets the access.
        /// </summary>
        public OcaLibAccess Access
        {
            get { return m_access; }
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="T:OcaLibraryAccessChangedEventArgs"/>
        /// class.
        /// </summary>
        /// <param name="sessionID">Session identifier.</param>
        /// <param name="context">Context for the property change.</param>
        /// <param name="emitterONo">
        /// Object number of the event emitter.
        /// </param>
        /// <param name="access">The level of library access.</param>
        /// <param name="changeType">
        /// The type of property change that occurred.
        /// </param>
        internal OcaLibraryAccessChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaLibAccess access, OcaPropertyChangeType changeType)
                : base(sessionID, context, emitterONo, changeType)
        {
            // The base class holds the shared property-change fields; only the access level is
            // stored here.
            m_access = access;
        }
    }
}
