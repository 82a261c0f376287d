using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Network.Media;
using System.Runtime.ExceptionServices;

namespace Oca.Occ.Proxies.Agents.Events
{
	public partial class OcaStreamConnectorEventHandler : OcaAgentEventHandler {
		private EventHandler<OcaStreamConnectorIDAdvertisedChangedEventArgs> IDAdvertisedChangedImpl;
		private EventHandler<OcaStreamConnectorOwnerNetworkChangedEventArgs> OwnerNetworkChangedImpl;
		private EventHandler<OcaStreamConnectorSourceOrSinkChangedEventArgs> SourceOrSinkChangedImpl;
		private EventHandler<OcaStreamConnectorStreamsChangedEventArgs> StreamsChangedImpl;
		private EventHandler<OcaStreamConnectorPinsChangedEventArgs> PinsChangedImpl;
		private EventHandler<OcaStreamConnectorStatusChangedEventArgs> StatusChangedImpl;
		private bool m_bDisposed = false;
		unsafe private global::OcaNative.OcaStreamConnectorProxy.EventHandler* m_native = (global::OcaNative.OcaStreamConnectorProxy.EventHandler*)0;

		private void OnShutdown() {
			if (!m_bDisposed) {
				ShutdownPinvoke ();
			}
			m_bDisposed = true;
		}

		public event EventHandler<OcaStreamConnectorIDAdvertisedChangedEventArgs> IDAdvertisedChanged {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				this.IDAdvertisedChangedImpl += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				this.IDAdvertisedChangedImpl -= value;
			}
		}
		protected void raise_IDAdvertisedChanged(object sender, OcaStreamConnectorIDAdvertisedChangedEventArgs e) {
			EventHandler<OcaStreamConnectorIDAdvertisedChangedEventArgs> handler = this.IDAdvertisedChangedImpl;
			if (handler != null) {
				handler(sender, e);
			}
		}

		public event EventHandler<OcaStreamConnectorOwnerNetworkChangedEventArgs> OwnerNetworkChanged {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				this.OwnerNetworkChangedImpl += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				this.OwnerNetworkChangedImpl -= value;
			}
		}
		protected void raise_OwnerNetworkChanged(object sender, OcaStreamConnectorOwnerNetworkChangedEventArgs e) {
			EventHandler<OcaStreamConnectorOwnerNetworkChangedEventArgs> handler = this.OwnerNetworkChangedImpl;
			if (handler != null) {
				handler(sender, e);
			}
		}

		public event EventHandler<OcaStreamConnectorSourceOrSinkChangedEventArgs> SourceOrSinkChanged {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				this.SourceOrSinkChangedImpl += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				this.SourceOrSinkChangedImpl -= value;
			}
		}
		protected void raise_SourceOrSinkChanged(object sender, OcaStreamConnectorSourceOrSinkChangedEventArgs e) {
			EventHandler<OcaStreamConnectorSourceOrSinkChangedEventArgs> handler = this.SourceOrSinkChangedImpl;
			if (handler != null) {
				handler(sender, e);
			}
		}

		public event EventHandler<OcaStreamConnectorStreamsChangedEventArgs> StreamsChanged {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				this.StreamsChangedImpl += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				this.StreamsChangedImpl -= value;
			}
		}
		protected void raise_StreamsChanged(object sender, OcaStreamConnectorStreamsChangedEventArgs e) {
			EventHandler<OcaStreamConnectorStreamsChangedEventArgs> handler = this.StreamsChangedImpl;
			if (handler != null) {
				handler(sender, e);
			}
		}

		public event EventHandler<OcaStreamConnectorPinsChangedEventArgs> PinsChanged {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				this.PinsChangedImpl += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				this.PinsChangedImpl -= value;
			}
		}
		protected void raise_PinsChanged(object sender, OcaStreamConnectorPinsChangedEventArgs e) {
			EventHandler<OcaStreamConnectorPinsChangedEventArgs> handler = this.PinsChangedImpl;
			if (handler != null) {
				handler(sender, e);
			}
		}

		public event EventHandler<OcaStreamConnectorStatusChangedEventArgs> StatusChanged {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				this.StatusChangedImpl += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				this.StatusChangedImpl -= value;
			}
		}
		protected void raise_StatusChanged(object sender, OcaStreamConnectorStatusChangedEventArgs e) {
			EventHandler<OcaStreamConnectorStatusChangedEventArgs> handler = this.StatusChangedImpl;
			if (handler != null) {
				handler(sender, e);
			}
		}

		protected override unsafe global::OcaNative.OcaRoot* Native { get { return (global::OcaNative.OcaRoot*)m_native; } }

		protected unsafe void OnIDAdvertisedChanged (ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaStreamConnectorID* idAdvertised, OcaPropertyChangeType changeType) {
			OcaSessionID ocasessionID = (OcaSessionID)sessionID;
			OcaONo ocaemitterONo = (OcaONo)emitterONo;
			Oca.Occ.DataTypes.Network.Media.OcaStreamConnectorID ocaidAdvertised = (Oca.Occ.DataTypes.Network.Media.OcaStreamConnectorID)idAdvertised;
			Oca.Occ.DataTypes.OcaBlob ocacontext = (Oca.Occ.DataTypes.OcaBlob)context;
			OcaStreamConnectorIDAdvertisedChangedEventArgs eventArgs = new OcaStreamConnectorIDAdvertisedChangedEventArgs (ocasessionID, ocacontext, ocaemitterONo, ocaidAdvertised, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
			EventHandler<OcaStreamConnectorIDAdvertisedChangedEventArgs> eventHandler = System.Threading.Interlocked.CompareExchange(ref this.IDAdvertisedChangedImpl, null, null);
			if (eventHandler != null) {
				eventHandler (this, eventArgs);
			}
		}

		protected unsafe void OnOwnerNetworkChanged (ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, uint ownerNetwork, OcaPropertyChangeType changeType) {
			OcaSessionID ocasessionID = (OcaSessionID)sessionID;
			OcaONo ocaemitterONo = (OcaONo)emitterONo;
			OcaONo ocaownerNetwork = (OcaONo)ownerNetwork;
			Oca.Occ.DataTypes.OcaBlob ocacontext = (Oca.Occ.DataTypes.OcaBlob)context;
			OcaStreamConnectorOwnerNetworkChangedEventArgs eventArgs = new OcaStreamConnectorOwnerNetworkChangedEventArgs (ocasessionID, ocacontext, ocaemitterONo, ocaownerNetwork, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
			EventHandler<OcaStreamConnectorOwnerNetworkChangedEventArgs> eventHandler = System.Threading.Interlocked.CompareExchange(ref this.OwnerNetworkChangedImpl, null, null);
			if (eventHandler != null) {
				eventHandler (this, eventArgs);
			}
		}

		protected unsafe void OnSourceOrSinkChanged (ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaNetworkMediaSourceOrSink sourceOrSink, OcaPropertyChangeType changeType) {
			OcaSessionID ocasessionID = (OcaSessionID)sessionID;
			OcaONo ocaemitterONo = (OcaONo)emitterONo;
			Oca.Occ.DataTypes.Network.Media.OcaNetworkMediaSourceOrSink ocasourceOrSink = (Oca.Occ.DataTypes.Network.Media.OcaNetworkMediaSourceOrSink)sourceOrSink;
			Oca.Occ.DataTypes.OcaBlob ocacontext = (Oca.Occ.DataTypes.OcaBlob)context;
			OcaStreamConnectorSourceOrSinkChangedEventArgs eventArgs = new OcaStreamConnectorSourceOrSinkChangedEventArgs (ocasessionID, ocacontext, ocaemitterONo, ocasourceOrSink, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
			EventHandler<OcaStreamConnectorSourceOrSinkChangedEventArgs> eventHandler = System.Threading.Interlocked.CompareExchange(ref this.SourceOrSinkChangedImpl, null, null);
			if (eventHandler != null) {
				eventHandler (this, eventArgs);
			}
		}

		protected unsafe void OnStreamsChanged (ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaStreamConnectorProxyOcaStreamList* streams, OcaPropertyChangeType changeType) {
			OcaSessionID ocasessionID = (OcaSessionID)sessionID;
			OcaONo ocaemitterONo = (OcaONo)emitterONo;
			ReadOnlyCollection<Oca.Occ.DataTypes.Network.Media.OcaStream> ocastreams = StreamConverter.ConvertNativeToManaged ((global::OcaNative.NativeStreamList*)streams);
			Oca.Occ.DataTypes.OcaBlob ocacontext = (Oca.Occ.DataTypes.OcaBlob)context;
			OcaStreamConnectorStreamsChangedEventArgs eventArgs = new OcaStreamConnectorStreamsChangedEventArgs (ocasessionID, ocacontext, ocaemitterONo, ocastreams, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
			EventHandler<OcaStreamConnectorStreamsChangedEventArgs> eventHandler = System.Threading.Interlocked.CompareExchange(ref this.StreamsChangedImpl, null, null);
			if (eventHandler != null) {
				eventHandler (this, eventArgs);
			}
		}

		protected unsafe void OnPinsChanged (ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaStreamConnectorProxyPinIndexONoMap* pins, OcaPropertyChangeType changeType) {
			OcaSessionID ocasessionID = (OcaSessionID)sessionID;
			OcaONo ocaemitterONo = (OcaONo)emitterONo;
			IDictionary<Oca.Occ.DataTypes.Network.Media.OcaStreamConnectorPinIndex, OcaONo> ocapins = PinMapConverter.ConvertNativeToManaged ((global::OcaNative.NativePinIndexONoMap*)pins);
			Oca.Occ.DataTypes.OcaBlob ocacontext = (Oca.Occ.DataTypes.OcaBlob)context;
			OcaStreamConnectorPinsChangedEventArgs eventArgs = new OcaStreamConnectorPinsChangedEventArgs (ocasessionID, ocacontext, ocaemitterONo, ocapins, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
			EventHandler<OcaStreamConnectorPinsChangedEventArgs> eventHandler = System.Threading.Interlocked.CompareExchange(ref this.PinsChangedImpl, null, null);
			if (eventHandler != null) {
				eventHandler (this, eventArgs);
			}
		}

		protected unsafe void OnStatusChanged (ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaStreamConnectorStatus status, OcaPropertyChangeType changeType) {
			OcaSessionID ocasessionID = (OcaSessionID)sessionID;
			OcaONo ocaemitterONo = (OcaONo)emitterONo;
			Oca.Occ.DataTypes.OcaBlob ocacontext = (Oca.Occ.DataTypes.OcaBlob)context;
			OcaStreamConnectorStatusChangedEventArgs eventArgs = new OcaStreamConnectorStatusChangedEventArgs (ocasessionID, ocacontext, ocaemitterONo, (Oca.Occ.DataTypes.Network.Media.OcaStreamConnectorStatus)status, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
			EventHandler<OcaStreamConnectorStatusChangedEventArgs> eventHandler = System.Threading.Interlocked.CompareExchange(ref this.StatusChangedImpl, null, null);
			if (eventHandler != null) {
				eventHandler (this, eventArgs);
			}
		}

		internal unsafe void InternalOnIDAdvertisedChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaStreamConnectorID* idAdvertised, OcaPropertyChangeType changeType) {
			OnIDAdvertisedChanged(sessionID, context, emitterONo, idAdvertised, changeType);
		}
		internal unsafe void InternalOnOwnerNetworkChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, uint ownerNetwork, OcaPropertyChangeType changeType) {
			OnOwnerNetworkChanged(sessionID, context, emitterONo, ownerNetwork, changeType);
		}
		internal unsafe void InternalOnSourceOrSinkChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaNetworkMediaSourceOrSink sourceOrSink, OcaPropertyChangeType changeType) {
			OnSourceOrSinkChanged(sessionID, context, emitterONo, sourceOrSink, changeType);
		}
		internal unsafe void InternalOnStreamsChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaStreamConnectorProxyOcaStreamList* streams, OcaPropertyChangeType changeType) {
			OnStreamsChanged(sessionID, context, emitterONo, streams, changeType);
		}
		internal unsafe void InternalOnPinsChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaStreamConnectorProxyPinIndexONoMap* pins, OcaPropertyChangeType changeType) {
			OnPinsChanged(sessionID, context, emitterONo, pins, changeType);
		}
		internal unsafe void InternalOnStatusChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaStreamConnectorStatus status, OcaPropertyChangeType changeType) {
			OnStatusChanged(sessionID, context, emitterONo, status, changeType);
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose ([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				try {
					OnShutdown ();
				}
				finally {
					base.Dispose (true);
				}
			}
			else {
				try {
					ShutdownPinvoke ();
				}
				finally {
					base.Dispose (false);
				}
			}
		}
	}
}
