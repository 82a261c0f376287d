using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Managers.Events {
    /// <summary>
    /// Implements the audio processing manager headroom changed event argument class.
    /// </summary>
    public class OcaAudioProcessingManagerHeadroomChangedEventArgs : PropertyChangedEventArgs {
        /// <summary>
        /// Set only in the constructor, so every handler sees the same value.
        /// </summary>
        private OcaDB m_headroom = default(OcaDB);
        /// <summary>
        /// Gets the headroom property.
        /// </summary>
        public OcaDB Headroom{
            get{
                return m_headroom;
            }
        }
        /// <summary>
        /// Internal, so only this library creates it; the base class keeps session, context,
        /// emitter and change type.
        /// </summary>
        internal OcaAudioProcessingManagerHeadroomChangedEventArgs(OcaSessionID sessionID, OcaBlob context,
        OcaONo emitterONo, OcaDB headroom, OcaPropertyChangeType changeType) : 
                base(sessionID, context, emitterONo, changeType) {
            m_headroom = headroom;
        }
    }
}
