/*
 * Carries the object numbers of the networks delivered with a network-manager property-change
 * event, next to the session, context, emitter and change type kept by PropertyChangedEventArgs;
 * NetworksChanged and StreamNetworksChanged both use it.
 */
namespace Oca.Occ.Proxies.Managers.Events
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.Proxies.Events;

    using System.Collections.ObjectModel;

    public class OcaNetworkManagerNetworksChangedEventArgs : PropertyChangedEventArgs
    {
        ReadOnlyCollection<OcaONo> m_networks;

        public ReadOnlyCollection<OcaONo> Networks
        {
            get { return m_networks; }
        }


        internal OcaNetworkManagerNetworksChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, ReadOnlyCollection<OcaONo> networks, OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_networks = networks;
        }
    }
}
