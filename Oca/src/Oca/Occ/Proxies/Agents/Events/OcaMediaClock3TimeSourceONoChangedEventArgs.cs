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
    public class OcaMediaClock3TimeSourceONoChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Holds the object number of the clock's new time source, fixed at construction and
        /// exposed read-only through TimeSourceONo.
        /// </summary>
        private OcaONo m_timeSourceONo;

        /// <summary>
        /// The Property Value.
        /// </summary>
        public OcaONo TimeSourceONo => m_timeSourceONo;

        /// <summary>
        /// Creates an OcaMediaClock3TimeSourceONoChangedEventArgs.
        /// </summary>
        internal OcaMediaClock3TimeSourceONoChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaONo timeSourceONo,
            OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            // Both the emitter and the new time source are OcaONo values; emitterONo goes to the
            // base class and timeSourceONo is stored here.
            m_timeSourceONo = timeSourceONo;
        }
    }
}
