/*
 * Carries the new multicast port TTL, an unsigned 8-bit value, together with the session, context,
 * emitter object number and change type held by the base property-changed event data. Only this
 * assembly can construct it, and the value is read-only.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

namespace Ixdalin.Omneo.Events {
    public class OmneoPtpV2MulticastPortTtlEventArgs : PropertyChangedEventArgs {
        private OcaUint8 m_multicastPortTtl;

        public OcaUint8 MulticastPortTtl {
            get { return m_multicastPortTtl; }
        }

        internal OmneoPtpV2MulticastPortTtlEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaUint8 multicastPortTtl,
                                                     OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType) {
            m_multicastPortTtl = multicastPortTtl;
        }
    }
}
