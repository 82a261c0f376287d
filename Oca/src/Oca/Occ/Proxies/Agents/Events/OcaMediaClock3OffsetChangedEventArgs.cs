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
    public class OcaMediaClock3OffsetChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Holds the clock's new time offset, fixed at construction and exposed read-only through
        /// Offset.
        /// </summary>
        private OcaTimeOffset m_offset;

        /// <summary>
        /// The Property Value.
        /// </summary>
        public OcaTimeOffset Offset => m_offset;

        /// <summary>
        /// Creates an OcaMediaClock3OffsetChangedEventArgs.
        /// </summary>
        internal OcaMediaClock3OffsetChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaTimeOffset offset,
            OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            // Only the offset is stored here; the other notice details are kept by the base class.
            m_offset = offset;
        }
    }
}
