/*
 * Carries the proxy object number reported by a matrix property-change event. Session, context,
 * emitter and change type are passed through to the base event arguments.
 */
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes;

namespace Oca.Occ.Proxies.Workers.BlockMatrix.Events
{
    public class OcaMatrixProxyChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private OcaONo m_proxy;
        public OcaONo Proxy
        {
            get { return m_proxy; }
        }

        internal OcaMatrixProxyChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo,
           OcaONo proxy, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_proxy = proxy;
        }
    }
}
