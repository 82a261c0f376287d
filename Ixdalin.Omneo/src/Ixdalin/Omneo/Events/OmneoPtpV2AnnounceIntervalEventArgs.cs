/*
 * Carries the new announce interval, a signed 8-bit value, together with the session, context,
 * emitter object number and change type held by the base property-changed event data. Only code in
 * this assembly can construct it, and the value cannot change afterwards.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

namespace Ixdalin.Omneo.Events {
    public class OmneoPtpV2AnnounceIntervalEventArgs : PropertyChangedEventArgs {
        private OcaInt8 m_announceInterval;

        public OcaInt8 AnnounceInterval {
            get { return m_announceInterval; }
        }

        internal OmneoPtpV2AnnounceIntervalEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaInt8 announceInterval,
                                                    OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType) {
            m_announceInterval = announceInterval;
        }
    }
}
