/*
 * Event data for a change to the network that owns a stream connector. It holds the owner as an
 * object number next to the common property-change fields.
 */
using Oca.Occ.Proxies.Events;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network.Media;

namespace Oca.Occ.Proxies.Agents.Events
{
    public class OcaStreamConnectorOwnerNetworkChangedEventArgs: PropertyChangedEventArgs
    {
        OcaONo m_ownerNetwork;
        public OcaONo OwnerNetwork
        {
            get { return m_ownerNetwork; }
        }
        /// <summary>
        /// Only this assembly can construct it, and the owner ONo is kept unchanged.
        /// </summary>
        internal OcaStreamConnectorOwnerNetworkChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaONo ownerNetwork, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) :
        base (sessionID, context, emitterONo, changeType)
        {
            m_ownerNetwork = ownerNetwork;
        }
    }
}
