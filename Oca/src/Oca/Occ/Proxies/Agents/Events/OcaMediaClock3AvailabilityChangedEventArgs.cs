using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Clocking;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Agents.Events
{
    /// <summary>
    /// Represents the event arguments raised when an event occurs from OcaMediaClock3 ONo objects.
    /// </summary>
    public class OcaMediaClock3AvailabilityChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Holds the new availability reported by the device's media clock, fixed at construction;
        /// the args expose it read-only through Availability.
        /// </summary>
        private OcaMediaClockAvailability m_availability;

        /// <summary>
        /// The Property Value.
        /// </summary>
        public OcaMediaClockAvailability Availability => m_availability;

        /// <summary>
        /// Creates an OcaMediaClock3AvailabilityChangedEventArgs.
        /// </summary>
        internal OcaMediaClock3AvailabilityChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaMediaClockAvailability availability,
            OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            // Only the availability is stored here; session, context, emitter and change type are
            // handed to the base class first.
            m_availability = availability;
        }
    }
}
