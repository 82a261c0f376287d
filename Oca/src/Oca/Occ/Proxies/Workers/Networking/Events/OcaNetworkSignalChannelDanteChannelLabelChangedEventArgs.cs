/*
 * Event data for a channel-label property change. It carries the new label together with the
 * session, context, emitter object number and change type that the PropertyChangedEventArgs base
 * stores.
 */
namespace Oca.Occ.Proxies.Workers.Networking.Events
{
	using Oca.Occ.DataTypes;
	using Oca.Occ.DataTypes.EventSubscription;
	using Oca.Occ.DataTypes.Framework;
	using Proxies.Events;
	using System.Reflection;

	[global::System.Reflection.ObfuscationAttribute (ApplyToMembers=false, Exclude=true, Feature="renaming")]
	public class OcaNetworkSignalChannelDanteChannelLabelChangedEventArgs : PropertyChangedEventArgs
	{
		OcaString m_channelLabel;

		public OcaString ChannelLabel
		{
			get
			{
				return m_channelLabel;
			}
		}

		internal OcaNetworkSignalChannelDanteChannelLabelChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaString channelLabel, OcaPropertyChangeType changeType)
			: base(sessionID, context, emitterONo, changeType)
		{
			// Stored as given, with no null check.
			m_channelLabel = channelLabel;
		}
	}
}
