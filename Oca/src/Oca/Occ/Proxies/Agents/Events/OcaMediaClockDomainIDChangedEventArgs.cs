namespace Oca.Occ.Proxies.Agents.Events
{
    using System;

    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.Proxies.Events;

    /// <summary>
    /// Event data for OcaMediaClockDomainIDChanged events.
    /// </summary>
    public class OcaMediaClockDomainIDChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Assigned only in the constructor, so handlers all see the same domain id for one event.
        /// </summary>
        private OcaUint16 m_domainId;

        /// <summary>
        /// Gets the domain identifier.
        /// </summary>
        public OcaUint16 DomainID
        {
            get { return m_domainId; }
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="T:OcaMediaClockDomainIDChangedEventArgs"/>
        /// class.
        /// </summary>
        /// <param name="sessionID">Session identifier.</param>
        /// <param name="context">Context for the property change.</param>
        /// <param name="emitterONo">
        /// Object number of the event emitter.
        /// </param>
        /// <param name="id">The clock domain identifier.</param>
        /// <param name="changeType">
        /// The type of property change that occurred.
        /// </param>
        internal OcaMediaClockDomainIDChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaUint16 id, OcaPropertyChangeType changeType)
                : base(sessionID, context, emitterONo, changeType)
        {
            // The base class stores the shared property-change fields; only the new domain id is
            // kept here.
            m_domainId = id;
        }
    }
}
