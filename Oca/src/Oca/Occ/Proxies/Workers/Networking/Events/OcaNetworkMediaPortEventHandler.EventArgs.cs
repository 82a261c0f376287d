/*
 * Defines the event-argument classes for network media port property changes. Each class extends
 * PropertyChangedEventArgs, hands the session ID, context, emitter object number and change type
 * to its base, and keeps one new property value behind a read-only getter. The constructors are
 * internal, so only code in this assembly can create these objects.
 */
namespace Oca.Occ.Proxies.Workers.Networking.Events
{
	using Oca.Occ.DataTypes;
	using Oca.Occ.DataTypes.Framework;
	using Oca.Occ.DataTypes.Network.Media;
	using Oca.Occ.DataTypes.EventSubscription;
	using Oca.Occ.DataTypes.BlockMatrix;
	using System.Collections.Generic;
	using Oca.Occ.Proxies.Events;
	/// <summary>
	/// Event args for networkMediaPort changed events.
	/// </summary>
	public class OcaNetworkMediaPortNetworkChangedEventArgs : PropertyChangedEventArgs
	{
		/// <summary>
		/// Object number of the network carried by the notification, set once in the constructor.
		/// </summary>
		private OcaONo m_network;

		public OcaONo Network
		{
			get { return this.m_network; }
		}

		/// <summary>
		/// The base constructor stores the fields every property notification shares; this class
		/// adds only the network value.
		/// </summary>
		internal OcaNetworkMediaPortNetworkChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaONo network, OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
		{
			this.m_network = network;
		}
	}

	/// <summary>
	/// Event args for networkMediaPort changed events.
	/// </summary>
	public class OcaNetworkMediaPortIDAdvertisedChangedEventArgs : PropertyChangedEventArgs
	{
		/// <summary>
		/// Port ID value carried by the notification. It is stored as given, and the constructor
		/// does no null check.
		/// </summary>
		private OcaNetworkMediaPortID m_idAdvertised;

		public OcaNetworkMediaPortID IDAdvertised
		{
			get { return this.m_idAdvertised; }
		}

		internal OcaNetworkMediaPortIDAdvertisedChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaNetworkMediaPortID idAdvertised, OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
		{
			this.m_idAdvertised = idAdvertised;
		}
	}

	/// <summary>
	/// Event args for networkMediaPort changed events.
	/// </summary>
	public class OcaNetworkMediaPortSourceOrSinkChangedEventArgs : PropertyChangedEventArgs
	{
		/// <summary>
		/// Source-or-sink value carried by the notification, fixed at construction.
		/// </summary>
		private OcaNetworkMediaSourceOrSink m_sourceOrSink;

		public OcaNetworkMediaSourceOrSink SourceOrSink
		{
			get { return this.m_sourceOrSink; }
		}

		internal OcaNetworkMediaPortSourceOrSinkChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaNetworkMediaSourceOrSink sourceOrSink, OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
		{
			this.m_sourceOrSink = sourceOrSink;
		}
	}

	/// <summary>
	/// Event args for NetworkMediaPort changed events.
	/// </summary>
	public class OcaNetworkMediaPortMapChangedEventArgs : PropertyChangedEventArgs
	{
		/// <summary>
		/// Holds the dictionary reference it was given, not a copy, so later changes made through
		/// that reference show up here. The getter hands out the same mutable dictionary.
		/// </summary>
		private IDictionary<OcaUint16, OcaPortID> m_map;

		public IDictionary<OcaUint16, OcaPortID> Map
		{
			get { return this.m_map; }
		}

		internal OcaNetworkMediaPortMapChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, IDictionary<OcaUint16, OcaPortID> theMap, OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
		{
			this.m_map = theMap;
		}
	}

	/// <summary>
	/// Event args for networkMediaPort changed events.
	/// </summary>
	public class OcaNetworkMediaPortConnectionsChangedEventArgs : PropertyChangedEventArgs
	{
		/// <summary>
		/// The ReadOnlyCollection blocks changes through this reference, but it reflects any later
		/// change to the list it wraps.
		/// </summary>
		private System.Collections.ObjectModel.ReadOnlyCollection<OcaNetworkMediaConnection> m_connections;

		public System.Collections.ObjectModel.ReadOnlyCollection<OcaNetworkMediaConnection> Connections
		{
			get { return this.m_connections; }
		}

		internal OcaNetworkMediaPortConnectionsChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, System.Collections.ObjectModel.ReadOnlyCollection<OcaNetworkMediaConnection> connections, OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
		{
			this.m_connections = connections;
		}
	}

	/// <summary>
	/// Event args for networkMediaPort changed events.
	/// </summary>
	public class OcaNetworkMediaPortStatusChangedEventArgs : PropertyChangedEventArgs
	{
		/// <summary>
		/// Port status carried by the notification, fixed at construction like the other values.
		/// </summary>
		private OcaNetworkMediaPortStatus m_status;

		public OcaNetworkMediaPortStatus Status
		{
			get { return this.m_status; }
		}

		internal OcaNetworkMediaPortStatusChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaNetworkMediaPortStatus status, OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
		{
			this.m_status = status;
		}
	}
}
