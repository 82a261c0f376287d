namespace Oca.Occ.Proxies.Agents.Events
{
    using System;

    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Sampling;
    using Oca.Occ.Proxies.Events;

    /// <summary>
    /// Event data for OcaMediaClockTypeChanged events.
    /// </summary>
    public class OcaMediaClockTypeChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Assigned only in the constructor, so the clock type seen by handlers is fixed when the
        /// event is created.
        /// </summary>
        private OcaMediaClockType m_type;

        /// <summary>
        /// Gets the type.
        /// </summary>
        public OcaMediaClockType ClockType
        {
            get { return m_type; }
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="T:OcaMediaClockTypeChangedEventArgs"/>
        /// class.
        /// </summary>
        /// <param name="sessionID">Session identifier.</param>
        /// <param name="context">Context for the property change.</param>
        /// <param name="emitterONo">
        /// Object number of the event emitter.
        /// </param>
        /// <param name="type">The clock type.</param>
        /// <param name="changeType">
        /// The type of property change that occurred.
        /// </param>
        internal OcaMediaClockTypeChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaMediaClockType type, OcaPropertyChangeType changeType)
                : base(sessionID, context, emitterONo, changeType)
        {
            // The base class stores the shared property-change fields; only the new clock type is
            // kept here.
            m_type = type;
        }
    }
}
