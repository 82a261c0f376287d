/*
 * Event data for a stream connector status change, pairing the new OcaStreamConnectorStatus with
 * the common property-change fields held by PropertyChangedEventArgs.
 */
using Oca.Occ.Proxies.Events;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network.Media;

namespace Oca.Occ.Proxies.Agents.Events
{
    public class OcaStreamConnectorStatusChangedEventArgs: PropertyChangedEventArgs
    {
        OcaStreamConnectorStatus m_status;
        public OcaStreamConnectorStatus Status
        {
            get { return m_status; }
        }
        /// <summary>
        /// Internal constructor; the status is stored as given and exposed read-only through
        /// Status.
        /// </summary>
        internal OcaStreamConnectorStatusChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaStreamConnectorStatus status, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) :
        base (sessionID, context, emitterONo, changeType)
        {
            m_status = status;
        }
    }
}
