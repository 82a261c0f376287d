/*
 * Carries the new sync interval, a signed 8-bit value, together with the session, context, emitter
 * object number and change type held by the base property-changed event data. Only this assembly
 * can construct it, and the value is read-only.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

namespace Ixdalin.Omneo.Events {
    public class OmneoPtpV2SyncIntervalEventArgs : PropertyChangedEventArgs {
        private OcaInt8 m_syncInterval;

        public OcaInt8 SyncInterval {
            get { return m_syncInterval; }
        }
        internal OmneoPtpV2SyncIntervalEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaInt8 syncInterval,
                                                 OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType) {
            m_syncInterval = syncInterval;
        }
    }
}
