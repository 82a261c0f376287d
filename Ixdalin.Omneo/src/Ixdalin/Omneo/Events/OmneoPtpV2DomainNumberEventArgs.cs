/*
 * Carries the new domain number, an unsigned 8-bit value, together with the session, context,
 * emitter object number and change type held by the base property-changed event data. Only this
 * assembly can construct it, and the value is read-only.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

namespace Ixdalin.Omneo.Events {
    public class OmneoPtpV2DomainNumberEventArgs : PropertyChangedEventArgs {
        private OcaUint8 m_domainNumber;
        
        public OcaUint8 DomainNumber {
            get { return m_domainNumber; }
        }
        
        internal OmneoPtpV2DomainNumberEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaUint8 domainNumber,
                                                 OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_domainNumber = domainNumber;
        }
    }
}
