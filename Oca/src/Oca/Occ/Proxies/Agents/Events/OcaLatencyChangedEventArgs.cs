namespace Oca.Occ.Proxies.Agents.Events
{
    using System;

    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Worker;
    using Oca.Occ.Proxies.Events;

    /// <summary>
    /// Event data for OcaLatencyChanged events.
    /// </summary>
    public class OcaLatencyChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Assigned only in the constructor, so the reported latency cannot change after the event
        /// is raised.
        /// </summary>
        private OcaTimeInterval m_latency;

        /// <summary>
        /// Gets the latency.
        /// </summary>
        public OcaTimeInterval Latency
        {
            get { return m_latency; }
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="T:OcaLatencyChangedEventArgs"/>
        /// class.
        /// </summary>
        /// <param name="sessionID">Session identifier.</param>
        /// <param name="context">Context for the property change.</param>
        /// <param name="emitterONo">
        /// Object number of the event emitter.
        /// </param>
        /// <param name="latency">The latency.</param>
        /// <param name="changeType">
        /// The type of property change that occurred.
        /// </param>
        internal OcaLatencyChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaTimeInterval latency, OcaPropertyChangeType changeType)
                : base(sessionID, context, emitterONo, changeType)
        {
            // Session, context, emitter and change type are stored by the base class; only the
            // latency is kept here.
            m_latency = latency;
        }
    }
}
