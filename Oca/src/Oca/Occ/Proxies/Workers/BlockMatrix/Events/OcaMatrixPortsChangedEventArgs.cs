/*
 * Carries the OcaUint8 ports value reported by a matrix property-change event. Session, context,
 * emitter and change type are passed through to the base event arguments.
 */
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes;

namespace Oca.Occ.Proxies.Workers.BlockMatrix.Events
{
    public class OcaMatrixPortsChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private OcaUint8 m_ports;
        public OcaUint8 Ports
        {
            get { return m_ports; }
        }

        internal OcaMatrixPortsChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo,
            OcaUint8 ports, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_ports = ports;
        }
    }
}
