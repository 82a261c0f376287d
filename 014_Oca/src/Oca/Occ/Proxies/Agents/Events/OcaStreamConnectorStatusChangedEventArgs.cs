using Oca.Occ.Proxies.Events;
using Interop.DataTypes;
using Interop.DataTypes.EventSubscription;
using Interop.DataTypes.Framework;
using Interop.DataTypes.Collections;
using Interop.DataTypes.Network.Media;
using Interop.DataTypes.Device;

namespace Oca.Occ.Proxies.Agents.Events
{
    /// <summary>
    /// Notification data for a change of the connector's status. The status is stored as passed and
    /// exposed read-only.
    /// </summary>
    public class OcaStreamConnectorStatusChangedEventArgs: PropertyChangedEventArgs
    {
        OcaStreamConnectorStatus m_status;
        public OcaStreamConnectorStatus Status
        {
            get { return m_status; }
        }
        /// <summary>
        /// Internal constructor. The status is stored, and the other values go to the
        /// property-change base.
        /// </summary>
        internal OcaStreamConnectorStatusChangedEventArgs(OcaSessionID sessionID, Interop.DataTypes.OcaBlob context, OcaONo emitterONo, OcaStreamConnectorStatus status, Interop.DataTypes.EventSubscription.OcaPropertyChangeType changeType) :
        base (sessionID, context, emitterONo, changeType)
        {
            m_status = status;
        }
    }
}
