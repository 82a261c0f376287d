/*
 * Managed event handler for OcaNetworkSignalChannelProxy property changes. Native code calls the
 * internal InternalOn methods, and each one forwards to a protected On method. That On method
 * converts the native session ID, context blob, emitter object number, new value and change type
 * into managed types. It then builds the matching event-args object and raises the event with this
 * handler as the sender. The raise_ methods raise the same events with a sender and args supplied
 * by the caller. The native handler pointer is exposed through Native and released through
 * DisposeNative on both disposal paths. OcaNetworkSignalChannelDanteEventHandler derives from this
 * class and adds its own pointer and event.
 */
namespace Oca.Occ.Proxies.Workers.Networking.Events
{
	using System;
	using System.Collections.Generic;
	using Oca.Occ.DataTypes;
	using Oca.Occ.DataTypes.Framework;
	using Oca.Occ.DataTypes.EventSubscription;
	using Oca.Occ.DataTypes.Network;
	using Oca.Occ.DataTypes.Network.Media;
	using Proxies.Workers.Events;

	[global::System.Reflection.ObfuscationAttribute (ApplyToMembers=false, Exclude=true, Feature="renaming")]
	public partial class OcaNetworkSignalChannelEventHandler : OcaWorkerEventHandler
	{
		/// <summary>
		/// Native handler for this class. It is separate from the pointer a derived class holds; a
		/// derived class overrides Native to expose its own.
		/// </summary>
		private unsafe global::OcaNative.OcaNetworkSignalChannelProxy.EventHandler* m_native;

		/// <summary>
		/// Base-class code reaches the native handler through this property, cast to OcaRoot*; a
		/// derived override replaces it.
		/// </summary>
		protected override unsafe global::OcaNative.OcaRoot* Native
		{
			get
			{
				return (global::OcaNative.OcaRoot*)m_native;
			}
		}
		
		/// <summary>
		/// Set after the first parameterless Dispose call so that later calls skip DisposeNative;
		/// the finalizer path in Dispose(bool) does not consult it.
		/// </summary>
		bool m_bDisposed;

		void Dispose ()
		{
			if( !m_bDisposed)
				DisposeNative();

			m_bDisposed = true;
		}

		/// <summary>
		/// Raised when the channel's network changes; the new network arrives as an object number.
		/// </summary>
		public event EventHandler< OcaNetworkSignalChannelNetworkChangedEventArgs> NetworkChanged;

		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected void raise_NetworkChanged(object sender, OcaNetworkSignalChannelNetworkChangedEventArgs e)
		{
			global::System.EventHandler< OcaNetworkSignalChannelNetworkChangedEventArgs> handler;
			
			// Reading the event into a local first keeps the null check and the invocation on the
			// same delegate, even if subscribers change in between. Every raise_ and On method
			// here follows this pattern.
			handler = NetworkChanged;

			if (null != handler)
				handler(sender,e);
		}
		/// <summary>
		/// Raised when the advertised channel ID changes; the args carry a managed
		/// OcaNetworkSignalChannelID.
		/// </summary>
		public event EventHandler< OcaNetworkSignalChannelIDAdvertisedChangedEventArgs> IDAdvertisedChanged;

		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected void raise_IDAdvertisedChanged(object sender, OcaNetworkSignalChannelIDAdvertisedChangedEventArgs e)
		{
			global::System.EventHandler< OcaNetworkSignalChannelIDAdvertisedChangedEventArgs> handler;
			
			handler = IDAdvertisedChanged;

			if (null != handler)
				handler(sender,e);
		}
		/// <summary>
		/// Raised when the channel's source-or-sink setting changes.
		/// </summary>
		public event EventHandler< OcaNetworkSignalChannelSourceOrSinkChangedEventArgs> SourceOrSinkChanged;

		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected void raise_SourceOrSinkChanged(object sender, OcaNetworkSignalChannelSourceOrSinkChangedEventArgs e)
		{
			global::System.EventHandler< OcaNetworkSignalChannelSourceOrSinkChangedEventArgs> handler;
			
			handler = SourceOrSinkChanged;

			if (null != handler)
				handler(sender,e);
		}
		/// <summary>
		/// Raised when the connector-pin map changes; the args carry a dictionary from object
		/// number to OcaStreamConnectorPinIndex.
		/// </summary>
		public event EventHandler<OcaNetworkSignalChannelConnectorPinsChangedEventArgs> ConnectorPinsChanged;

		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected void raise_ConnectorPinsChanged(object sender, OcaNetworkSignalChannelConnectorPinsChangedEventArgs e)
		{
			global::System.EventHandler<OcaNetworkSignalChannelConnectorPinsChangedEventArgs> handler;

			handler = ConnectorPinsChanged;

			if (null != handler)
				handler(sender, e);
		}
		/// <summary>
		/// Raised by OnRemoteChannelIdChanged; the event name is spelled with ID, while its args
		/// type and the On and Internal methods use Id.
		/// </summary>
		public event EventHandler< OcaNetworkSignalChannelRemoteChannelIdChangedEventArgs> RemoteChannelIDChanged;

		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected void raise_RemoteChannelIDChanged(object sender, OcaNetworkSignalChannelRemoteChannelIdChangedEventArgs e)
		{
			global::System.EventHandler< OcaNetworkSignalChannelRemoteChannelIdChangedEventArgs> handler;
			

			handler = RemoteChannelIDChanged;

			if (null != handler)
				handler(sender,e);
		}
		/// <summary>
		/// Raised when the channel's status changes.
		/// </summary>
		public event EventHandler< OcaNetworkSignalChannelStatusChangedEventArgs> StatusChanged;

		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected void raise_StatusChanged(object sender, OcaNetworkSignalChannelStatusChangedEventArgs e)
		{
			global::System.EventHandler< OcaNetworkSignalChannelStatusChangedEventArgs> handler;
			

			handler = StatusChanged;

			if (null != handler)
				handler(sender,e);
		}
		
		/// <summary>
		/// Builds the args and raises NetworkChanged. The conversions and the args object are
		/// created even when nobody is subscribed.
		/// </summary>
		unsafe protected void OnNetworkChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, uint network, global::OcaNative.OcaPropertyChangeType changeType)
		{
			EventHandler<OcaNetworkSignalChannelNetworkChangedEventArgs> handler;
			OcaNetworkSignalChannelNetworkChangedEventArgs eventArgs;

			OcaSessionID sessionID_0;
			OcaBlob context_1;
			OcaONo emitterONo_2;
			OcaONo network_3;
			OcaPropertyChangeType changeType_4;

			// The session ID arrives as a ushort and is wrapped as OcaSessionID, and the context
			// arrives as a native OcaBlob pointer; all On methods convert these the same way.
			sessionID_0 = (OcaSessionID)sessionID;
			context_1 = (OcaBlob)context;
			emitterONo_2 = (OcaONo)emitterONo;
			// The network arrives as a plain uint and is wrapped as an OcaONo, the same type used
			// for the emitter.
			network_3 = (OcaONo)network;
			changeType_4 = (OcaPropertyChangeType)changeType;
			
			eventArgs = new OcaNetworkSignalChannelNetworkChangedEventArgs( sessionID_0,context_1,emitterONo_2,network_3,changeType_4);
			
			handler = NetworkChanged;

			if (null != handler)
				handler(this,eventArgs);
		}
		unsafe protected void OnIDAdvertisedChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkSignalChannelID* idAdvertised, global::OcaNative.OcaPropertyChangeType changeType)
		{
			EventHandler<OcaNetworkSignalChannelIDAdvertisedChangedEventArgs> handler;
			OcaNetworkSignalChannelIDAdvertisedChangedEventArgs eventArgs;

			OcaSessionID sessionID_0;
			OcaBlob context_1;
			OcaONo emitterONo_2;
			Oca.Occ.DataTypes.Network.Media.OcaNetworkSignalChannelID idAdvertised_3;
			OcaPropertyChangeType changeType_4;

			sessionID_0 = (OcaSessionID)sessionID;
			context_1 = (OcaBlob)context;
			emitterONo_2 = (OcaONo)emitterONo;
			// Explicit conversion from the native ID pointer to the managed
			// OcaNetworkSignalChannelID.
			idAdvertised_3 = (Oca.Occ.DataTypes.Network.Media.OcaNetworkSignalChannelID)idAdvertised;
			changeType_4 = (OcaPropertyChangeType)changeType;
			
			eventArgs = new OcaNetworkSignalChannelIDAdvertisedChangedEventArgs( sessionID_0,context_1,emitterONo_2,idAdvertised_3,changeType_4);
			
			handler = IDAdvertisedChanged;

			if (null != handler)
				handler(this,eventArgs);
		}
		unsafe protected void OnSourceOrSinkChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkMediaSourceOrSink sourceOrSink, global::OcaNative.OcaPropertyChangeType changeType)
		{
			EventHandler<OcaNetworkSignalChannelSourceOrSinkChangedEventArgs> handler;
			OcaNetworkSignalChannelSourceOrSinkChangedEventArgs eventArgs;

			OcaSessionID sessionID_0;
			OcaBlob context_1;
			OcaONo emitterONo_2;
			Oca.Occ.DataTypes.Network.Media.OcaNetworkMediaSourceOrSink sourceOrSink_3;
			OcaPropertyChangeType changeType_4;

			sessionID_0 = (OcaSessionID)sessionID;
			context_1 = (OcaBlob)context;
			emitterONo_2 = (OcaONo)emitterONo;
			// An enum-to-enum cast carries the numeric value across, so native and managed members
			// correspond by number, not by name.
			sourceOrSink_3 = (Oca.Occ.DataTypes.Network.Media.OcaNetworkMediaSourceOrSink)sourceOrSink;
			changeType_4 = (OcaPropertyChangeType)changeType;
			
			eventArgs = new OcaNetworkSignalChannelSourceOrSinkChangedEventArgs( sessionID_0,context_1,emitterONo_2,sourceOrSink_3,changeType_4);
			
			handler = SourceOrSinkChanged;

			if (null != handler)
				handler(this,eventArgs);
		}
		unsafe protected void OnConnectorPinsChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo,  global::OcaNative.OcaNetworkSignalChannelProxyConnectorPinIndexMap* connectorPins, global::OcaNative.OcaPropertyChangeType changeType)
		{
			EventHandler<OcaNetworkSignalChannelConnectorPinsChangedEventArgs> handler;
			OcaNetworkSignalChannelConnectorPinsChangedEventArgs eventArgs;

			OcaSessionID sessionID_0;
			OcaBlob context_1;
			OcaONo emitterONo_2;
			IDictionary<OcaONo, OcaStreamConnectorPinIndex> connectorPins_3;
			OcaPropertyChangeType changeType_4;

			sessionID_0 =(OcaSessionID)sessionID;
			context_1 = (OcaBlob)context;
			emitterONo_2 = (OcaONo)emitterONo;
			// The native map pointer is reinterpreted as NativeConnectorPinIndexMap* so that
			// PinIndexMapConverter can turn it into an IDictionary keyed by OcaONo with
			// OcaStreamConnectorPinIndex values.
			connectorPins_3 = PinIndexMapConverter.ConvertNativeToManaged((global::OcaNative.NativeConnectorPinIndexMap*)connectorPins);
			changeType_4 = (OcaPropertyChangeType)changeType;
			eventArgs = new OcaNetworkSignalChannelConnectorPinsChangedEventArgs(sessionID_0, context_1, emitterONo_2, connectorPins_3, changeType_4);

			handler = ConnectorPinsChanged;

			if (null != handler)
				handler(this, eventArgs);
		}
		unsafe protected void OnRemoteChannelIdChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkSignalChannelID* remoteChannelId, global::OcaNative.OcaPropertyChangeType changeType)
		{
			EventHandler<OcaNetworkSignalChannelRemoteChannelIdChangedEventArgs> handler;
			OcaNetworkSignalChannelRemoteChannelIdChangedEventArgs eventArgs;

			OcaSessionID sessionID_0;
			OcaBlob context_1;
			OcaONo emitterONo_2;
			Oca.Occ.DataTypes.Network.Media.OcaNetworkSignalChannelID remoteChannelId_3;
			OcaPropertyChangeType changeType_4;

			sessionID_0 = (OcaSessionID)sessionID;
			context_1 = (OcaBlob)context;
			emitterONo_2 = (OcaONo)emitterONo;
			// Same pointer conversion as in OnIDAdvertisedChanged, applied to the remote channel
			// ID.
			remoteChannelId_3 = (Oca.Occ.DataTypes.Network.Media.OcaNetworkSignalChannelID)remoteChannelId;
			changeType_4 = (OcaPropertyChangeType)changeType;
			
			eventArgs = new OcaNetworkSignalChannelRemoteChannelIdChangedEventArgs( sessionID_0,context_1,emitterONo_2,remoteChannelId_3,changeType_4);
			
			handler = RemoteChannelIDChanged;

			if (null != handler)
				handler(this,eventArgs);
		}
		unsafe protected void OnStatusChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkSignalChannelStatus status, global::OcaNative.OcaPropertyChangeType changeType)
		{
			EventHandler<OcaNetworkSignalChannelStatusChangedEventArgs> handler;
			OcaNetworkSignalChannelStatusChangedEventArgs eventArgs;

			OcaSessionID sessionID_0;
			OcaBlob context_1;
			OcaONo emitterONo_2;
			Oca.Occ.DataTypes.Network.OcaNetworkSignalChannelStatus status_3;
			OcaPropertyChangeType changeType_4;

			sessionID_0 = (OcaSessionID)sessionID;
			context_1 = (OcaBlob)context;
			emitterONo_2 = (OcaONo)emitterONo;
			// Numeric enum cast from the native status to OcaNetworkSignalChannelStatus.
			status_3 = (Oca.Occ.DataTypes.Network.OcaNetworkSignalChannelStatus)status;
			changeType_4 = (OcaPropertyChangeType)changeType;
			
			eventArgs = new OcaNetworkSignalChannelStatusChangedEventArgs( sessionID_0,context_1,emitterONo_2,status_3,changeType_4);
			
			handler = StatusChanged;

			if (null != handler)
				handler(this,eventArgs);
		}

		/// <summary>
		/// Entry points for native callbacks. Each forwards its arguments unchanged to the
		/// protected On method of the same name, so all conversion logic lives in the On methods.
		/// </summary>
		unsafe internal void InternalOnNetworkChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, uint network, global::OcaNative.OcaPropertyChangeType changeType)
		{
			OnNetworkChanged( sessionID,context,emitterONo,network,changeType);
		}
		unsafe internal void InternalOnIDAdvertisedChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkSignalChannelID* idAdvertised, global::OcaNative.OcaPropertyChangeType changeType)
		{
			OnIDAdvertisedChanged( sessionID,context,emitterONo,idAdvertised,changeType);
		}
		unsafe internal void InternalOnSourceOrSinkChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkMediaSourceOrSink sourceOrSink, global::OcaNative.OcaPropertyChangeType changeType)
		{
			OnSourceOrSinkChanged( sessionID,context,emitterONo,sourceOrSink,changeType);
		}
		unsafe internal void InternalOnConnectorPinsChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkSignalChannelProxyConnectorPinIndexMap* connectorPins, global::OcaNative.OcaPropertyChangeType changeType)
		{
			OnConnectorPinsChanged(sessionID, context, emitterONo, connectorPins, changeType);
		}
		unsafe internal void InternalOnRemoteChannelIdChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkSignalChannelID* remoteChannelId, global::OcaNative.OcaPropertyChangeType changeType)
		{
			OnRemoteChannelIdChanged( sessionID,context,emitterONo,remoteChannelId,changeType);
		}
		unsafe internal void InternalOnStatusChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkSignalChannelStatus status, global::OcaNative.OcaPropertyChangeType changeType)
		{
			OnStatusChanged( sessionID,context,emitterONo,status,changeType);
		}
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]global::System.Boolean disposing)
		{
			// Managed disposal runs the guarded parameterless Dispose first. It then calls
			// base.Dispose(true) in a finally block, so the base is released even if the native
			// release throws.
			if (disposing)
			{
				try
				{
					Dispose();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				try
				{

					// Finalizer path: DisposeNative runs directly, then base.Dispose(false) runs
					// in a finally block.
					DisposeNative();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
	}
}
