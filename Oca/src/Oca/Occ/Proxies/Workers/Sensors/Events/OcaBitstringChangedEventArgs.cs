/*
 * Carries a bitstring sensor's new value to BitstringChanged subscribers, with the session,
 * context, emitter object number and change type held by the PropertyChangedEventArgs base.
 */
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.EventSubscription;

namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    /// <summary>
    /// Bitstring changed event arguments.
    /// </summary>
    public class OcaBitstringChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private Oca.Occ.DataTypes.OcaBitstring m_bitString;

        public Oca.Occ.DataTypes.OcaBitstring Bitstring { get { return m_bitString; } }

        /// <summary>
        /// Internal, so only this assembly creates these. The bitstring is kept as given and is
        /// exposed read-only through Bitstring.
        /// </summary>
        internal OcaBitstringChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, Oca.Occ.DataTypes.OcaBitstring bitString, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_bitString = bitString;
        }
    }
}
