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
    /// Notification data for a change of the owning network, given as that network's object number.
    /// </summary>
    public class OcaStreamConnectorOwnerNetworkChangedEventArgs: PropertyChangedEventArgs
    {
        OcaONo m_ownerNetwork;
        public OcaONo OwnerNetwork
        {
            get { return m_ownerNetwork; }
        }
        /// <summary>
        /// Internal constructor. The owner network is stored as given, and the other values go to
        /// the base.
        /// </summary>
        internal OcaStreamConnectorOwnerNetworkChangedEventArgs(OcaSessionID sessionID, Interop.DataTypes.OcaBlob context, OcaONo emitterONo, OcaONo ownerNetwork, Interop.DataTypes.EventSubscription.OcaPropertyChangeType changeType) :
        base (sessionID, context, emitterONo, changeType)
        {
            m_ownerNetwork = ownerNetwork;
        }
    }
}
