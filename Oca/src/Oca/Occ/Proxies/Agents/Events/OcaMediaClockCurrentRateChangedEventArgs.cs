namespace Oca.Occ.Proxies.Agents.Events
{
    using System;

    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Sampling;
    using Oca.Occ.Proxies.Events;

    /// <summary>
    /// Event data for OcaMediaClockCurrentRateChanged events.
    /// </summary>
    public class OcaMediaClockCurrentRateChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Stored by reference; the rate object is not copied and stays shared with whoever created
        /// the event.
        /// </summary>
        private OcaMediaClockRate m_rate;

        /// <summary>
        /// Gets the rate.
        /// </summary>
        public OcaMediaClockRate ClockRate
        {
            get { return m_rate; }
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="T:OcaMediaClockCurrentRateChangedEventArgs"/>
        /// class.
        /// </summary>
        /// <param name="sessionID">Session identifier.</param>
        /// <param name="context">Context for the property change.</param>
        /// <param name="emitterONo">
        /// Object number of the event emitter.
        /// </param>
        /// <param name="rate">The clock rate.</param>
        /// <param name="changeType">
        /// The type of property change that occurred.
        /// </param>
        internal OcaMediaClockCurrentRateChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaMediaClockRate rate, OcaPropertyChangeType changeType)
                : base(sessionID, context, emitterONo, changeType)
        {
            // The base class stores the shared property-change fields; only the new clock rate is
            // kept here.
            m_rate = rate;
        }
    }
}
