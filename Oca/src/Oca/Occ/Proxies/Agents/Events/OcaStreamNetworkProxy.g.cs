using System.Collections.ObjectModel;

using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network;
using Oca.Occ.DataTypes.Network.Media;

namespace Oca.Occ.Proxies.Agents.Events
{
	public class OcaStreamNetworkIDAdvertisedChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
	{
		Oca.Occ.DataTypes.Network.OcaNetworkNodeID m_idAdvertised;
		public Oca.Occ.DataTypes.Network.OcaNetworkNodeID IDAdvertised { get { return m_idAdvertised; } }

		internal OcaStreamNetworkIDAdvertisedChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, Oca.Occ.DataTypes.Network.OcaNetworkNodeID idAdvertised, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
			: base (sessionID, context, emitterONo, changeType) {
			m_idAdvertised = idAdvertised;
		}
	}

	public class OcaStreamNetworkSystemInterfacesChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
	{
		ReadOnlyCollection<Oca.Occ.DataTypes.Network.OcaNetworkSystemInterfaceID> m_interfaces;
		public ReadOnlyCollection<Oca.Occ.DataTypes.Network.OcaNetworkSystemInterfaceID> Interfaces { get { return m_interfaces; } }

		internal OcaStreamNetworkSystemInterfacesChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, ReadOnlyCollection<Oca.Occ.DataTypes.Network.OcaNetworkSystemInterfaceID> interfaces, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
			: base (sessionID, context, emitterONo, changeType) {
			m_interfaces = interfaces;
		}
	}

	public class OcaStreamNetworkStreamConnectorsChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
	{
		ReadOnlyCollection<OcaONo> m_streamConnectors;
		public ReadOnlyCollection<OcaONo> StreamConnectors { get { return m_streamConnectors; } }

		internal OcaStreamNetworkStreamConnectorsChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, ReadOnlyCollection<OcaONo> streamConnectors, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
			: base (sessionID, context, emitterONo, changeType) {
			m_streamConnectors = streamConnectors;
		}
	}

	public class OcaStreamNetworkSignalChannelsChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
	{
		ReadOnlyCollection<OcaONo> m_signalChannels;
		public ReadOnlyCollection<OcaONo> SignalChannels { get { return m_signalChannels; } }

		internal OcaStreamNetworkSignalChannelsChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, ReadOnlyCollection<OcaONo> signalChannels, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
			: base (sessionID, context, emitterONo, changeType) {
			m_signalChannels = signalChannels;
		}
	}

	public class OcaStreamNetworkStatisticsChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
	{
		Oca.Occ.DataTypes.Network.OcaNetworkStatistics m_statistics;
		public Oca.Occ.DataTypes.Network.OcaNetworkStatistics Statistics { get { return m_statistics; } }

		internal OcaStreamNetworkStatisticsChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, Oca.Occ.DataTypes.Network.OcaNetworkStatistics statistics, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
			: base (sessionID, context, emitterONo, changeType) {
			m_statistics = statistics;
		}
	}
}
