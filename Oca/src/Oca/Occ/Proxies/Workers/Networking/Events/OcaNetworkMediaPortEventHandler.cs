/*
 * Turns raw callbacks from the native layer into managed events for a network media port event
 * handler. The InternalOnXxx methods forward to protected OnXxx callers. Each caller wraps the
 * native session id, context pointer, emitter number and payload in managed types, builds an
 * event-args object, and raises the matching public event with this as sender. The raise_Xxx
 * methods fire the same events but use a sender and args supplied by the caller. Disposal runs
 * DeleteNative on the handler that m_native points to, and m_bDisposed records when Cleanup has
 * done so.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Oca.Occ.DataTypes.Network.Media;
using Oca.Occ.DataTypes.BlockMatrix;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.Proxies.Workers.Events;

namespace Oca.Occ.Proxies.Workers.Networking.Events
{
	public partial class OcaNetworkMediaPortEventHandler :
		OcaWorkerEventHandler
	{
		#region Methods

		/// <summary>
		/// DeleteNative runs at most once through this path: the flag is set only after the call,
		/// so a repeat Cleanup skips it. If DeleteNative throws, the flag stays false and the
		/// exception passes up to Dispose.
		/// </summary>
		private void Cleanup() {
			if (!m_bDisposed) {
				DeleteNative();
			}
			m_bDisposed = true;
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing) {
			// When disposing is true, Cleanup is used so the disposed flag is checked. When it is false,
			// DeleteNative is called directly without that check. In both paths the finally block
			// still runs the base Dispose with the same flag, even if deletion throws.
			if (disposing) {
				try {
					Cleanup();
				}
				finally {
					base.Dispose(true);
				}
			}
			else {
				try {
					DeleteNative();
				}
				finally {
					base.Dispose(false);
				}
			}
		}

		#endregion

		#region OcaNetworkMediaPortProxy

		public event EventHandler<OcaNetworkMediaPortNetworkChangedEventArgs> NetworkChanged;
		/// <summary>
		/// Unlike the OnXxx callers below, this passes the caller's sender through rather than
		/// always using this.
		/// </summary>
		protected void raise_NetworkChanged(Object sender, OcaNetworkMediaPortNetworkChangedEventArgs e) {
			// The delegate is copied to a local before the null check. A handler removed on
			// another thread between the check and the call therefore cannot cause a null
			// invocation. Every raiser and caller below uses the same pattern.
			EventHandler<OcaNetworkMediaPortNetworkChangedEventArgs> _evHandler = NetworkChanged;
			if (_evHandler != null) {
				_evHandler(sender, e);
			}
		}

		public event EventHandler<OcaNetworkMediaPortIDAdvertisedChangedEventArgs> IDAdvertisedChanged;
		protected void raise_IDAdvertisedChanged(Object sender, OcaNetworkMediaPortIDAdvertisedChangedEventArgs e) {
			EventHandler<OcaNetworkMediaPortIDAdvertisedChangedEventArgs> _evHandler = IDAdvertisedChanged;
			if (_evHandler != null) {
				_evHandler(sender, e);
			}
		}

		public event EventHandler<OcaNetworkMediaPortSourceOrSinkChangedEventArgs> SourceOrSinkChanged;
		protected void raise_SourceOrSinkChanged(Object sender, OcaNetworkMediaPortSourceOrSinkChangedEventArgs e) {
			EventHandler<OcaNetworkMediaPortSourceOrSinkChangedEventArgs> _evHandler = SourceOrSinkChanged;
			if (_evHandler != null) {
				_evHandler(sender, e);
			}
		}

		public event EventHandler<OcaNetworkMediaPortMapChangedEventArgs> MapChanged;
		protected void raise_MapChanged(Object sender, OcaNetworkMediaPortMapChangedEventArgs e) {
			EventHandler<OcaNetworkMediaPortMapChangedEventArgs> _evHandler = MapChanged;
			if (_evHandler != null) {
				_evHandler(sender, e);
			}
		}

		public event EventHandler<OcaNetworkMediaPortConnectionsChangedEventArgs> ConnectionsChanged;
		protected void raise_ConnectionsChanged(Object sender, OcaNetworkMediaPortConnectionsChangedEventArgs e) {
			EventHandler<OcaNetworkMediaPortConnectionsChangedEventArgs> _evHandler = ConnectionsChanged;
			if (_evHandler != null) {
				_evHandler(sender, e);
			}
		}

		public event EventHandler<OcaNetworkMediaPortStatusChangedEventArgs> StatusChanged;
		protected void raise_StatusChanged(Object sender, OcaNetworkMediaPortStatusChangedEventArgs e) {
			EventHandler<OcaNetworkMediaPortStatusChangedEventArgs> _evHandler = StatusChanged;
			if (_evHandler != null) {
				_evHandler(sender, e);
			}
		}


		#region Native

		/// <summary>
		/// Reinterprets the stored handler pointer as the root type the base class works with.
		/// Nothing is converted or checked, so this is a null pointer whenever m_native holds one.
		/// </summary>
		protected override unsafe global::OcaNative.OcaRoot* Native {
			get {
				return (global::OcaNative.OcaRoot*)m_native;
			}
		}

		#endregion

		#region Callers

		/// <summary>
		/// The network value arrives as a raw UInt32 and is wrapped as an object number, the same
		/// type as the emitter. The args constructor takes the emitter (_arg4) before the network
		/// (_arg2), so the local names do not follow argument order.
		/// </summary>
		protected unsafe void OnNetworkChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, UInt32 network, OcaPropertyChangeType changeType) {
			Oca.Occ.DataTypes.Framework.OcaSessionID _arg0 = (Oca.Occ.DataTypes.Framework.OcaSessionID)sessionID;
			EventHandler<OcaNetworkMediaPortNetworkChangedEventArgs> _evHandler;
			OcaNetworkMediaPortNetworkChangedEventArgs _args;
			Oca.Occ.DataTypes.Framework.OcaONo _arg2, _arg4;
			Oca.Occ.DataTypes.OcaBlob _arg1 = (Oca.Occ.DataTypes.OcaBlob)context;
			_arg4 = (Oca.Occ.DataTypes.Framework.OcaONo)emitterONo;
			_arg2 = (Oca.Occ.DataTypes.Framework.OcaONo)network;
			// changeType goes through Int32 and is then cut to byte before it becomes the managed
			// enum. Only values 0 to 255 survive unchanged: a raw 256 would arrive as 0.
			_args = new OcaNetworkMediaPortNetworkChangedEventArgs(_arg0, _arg1, _arg4, _arg2, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)(Int32)changeType);
			_evHandler = NetworkChanged;
			if (_evHandler != null) {
				// Handlers run synchronously on the thread that called this method, with this as
				// sender. An exception thrown by a handler propagates back to that caller.
				_evHandler(this, _args);
			}
		}

		/// <summary>
		/// The idAdvertised pointer is turned into a managed port ID by the explicit conversion on
		/// that type, and a new args object is built for every callback.
		/// </summary>
		protected unsafe void OnIDAdvertisedChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaNetworkMediaPortID* idAdvertised, OcaPropertyChangeType changeType) {
			Oca.Occ.DataTypes.Framework.OcaSessionID _arg0 = (Oca.Occ.DataTypes.Framework.OcaSessionID)sessionID;
			EventHandler<OcaNetworkMediaPortIDAdvertisedChangedEventArgs> _evHandler;
			OcaNetworkMediaPortIDAdvertisedChangedEventArgs _args;
			Oca.Occ.DataTypes.Network.Media.OcaNetworkMediaPortID _arg2;
			Oca.Occ.DataTypes.Framework.OcaONo _arg4;
			Oca.Occ.DataTypes.OcaBlob _arg1 = (Oca.Occ.DataTypes.OcaBlob)context;
			_arg4 = (Oca.Occ.DataTypes.Framework.OcaONo)emitterONo;
			_arg2 = (Oca.Occ.DataTypes.Network.Media.OcaNetworkMediaPortID)idAdvertised;
			_args = new OcaNetworkMediaPortIDAdvertisedChangedEventArgs(_arg0, _arg1, _arg4, _arg2, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)(Int32)changeType);
			_evHandler = IDAdvertisedChanged;
			if (_evHandler != null) {
				_evHandler(this, _args);
			}
		}

		protected unsafe void OnSourceOrSinkChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, OcaNetworkMediaSourceOrSink sourceOrSink, OcaPropertyChangeType changeType) {
			Oca.Occ.DataTypes.Framework.OcaSessionID _arg0 = (Oca.Occ.DataTypes.Framework.OcaSessionID)sessionID;
			EventHandler<OcaNetworkMediaPortSourceOrSinkChangedEventArgs> _evHandler;
			OcaNetworkMediaPortSourceOrSinkChangedEventArgs _args;
			Oca.Occ.DataTypes.Framework.OcaONo _arg2;
			Oca.Occ.DataTypes.OcaBlob _arg1 = (Oca.Occ.DataTypes.OcaBlob)context;
			_arg2 = (Oca.Occ.DataTypes.Framework.OcaONo)emitterONo;
			// There is no separate object-number payload here, so the emitter goes into _arg2.
			// sourceOrSink passes through the same Int32-to-byte narrowing as changeType before it
			// becomes the managed enum.
			_args = new OcaNetworkMediaPortSourceOrSinkChangedEventArgs(_arg0, _arg1, _arg2, (Oca.Occ.DataTypes.Network.Media.OcaNetworkMediaSourceOrSink)(byte)(Int32)sourceOrSink, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)(Int32)changeType);
			_evHandler = SourceOrSinkChanged;
			if (_evHandler != null) {
				_evHandler(this, _args);
			}
		}

		protected unsafe void OnMapChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaNetworkMediaPortProxyPortIDMap* theMap, OcaPropertyChangeType changeType) {
			Oca.Occ.DataTypes.Framework.OcaSessionID _arg0 = (Oca.Occ.DataTypes.Framework.OcaSessionID)sessionID;
			EventHandler<OcaNetworkMediaPortMapChangedEventArgs> _evHandler;
			OcaNetworkMediaPortMapChangedEventArgs _args;
			System.Collections.Generic.IDictionary<Oca.Occ.DataTypes.OcaUint16, Oca.Occ.DataTypes.BlockMatrix.OcaPortID> _arg2;
			Oca.Occ.DataTypes.Framework.OcaONo _arg4;
			Oca.Occ.DataTypes.OcaBlob _arg1 = (Oca.Occ.DataTypes.OcaBlob)context;
			_arg4 = (Oca.Occ.DataTypes.Framework.OcaONo)emitterONo;
			// The native map pointer is reinterpreted as NativePortIDMap* and handed to
			// PortIDMapConverter. The converter yields a dictionary from OcaUint16 keys to
			// OcaPortID values, and that dictionary becomes the args payload.
			_arg2 = Oca.Occ.DataTypes.PortIDMapConverter.ConvertNativeToManaged((global::OcaNative.NativePortIDMap*)theMap);
			_args = new OcaNetworkMediaPortMapChangedEventArgs(_arg0, _arg1, _arg4, _arg2, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)(Int32)changeType);
			_evHandler = MapChanged;
			if (_evHandler != null) {
				_evHandler(this, _args);
			}
		}

		protected unsafe void OnConnectionsChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaNetworkMediaPortProxyNetworkMediaConnectionList* connections, OcaPropertyChangeType changeType) {
			Oca.Occ.DataTypes.Framework.OcaSessionID _arg0 = (Oca.Occ.DataTypes.Framework.OcaSessionID)sessionID;
			EventHandler<OcaNetworkMediaPortConnectionsChangedEventArgs> _evHandler;
			OcaNetworkMediaPortConnectionsChangedEventArgs _args;
			System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Network.Media.OcaNetworkMediaConnection> _arg2;
			Oca.Occ.DataTypes.Framework.OcaONo _arg4;
			Oca.Occ.DataTypes.OcaBlob _arg1 = (Oca.Occ.DataTypes.OcaBlob)context;
			_arg4 = (Oca.Occ.DataTypes.Framework.OcaONo)emitterONo;
			// The connection list pointer is reinterpreted as NativeConnectionArray* and converted
			// to a read-only collection of managed connections before the args are built.
			_arg2 = Oca.Occ.DataTypes.NetworkMediaConnectionConverter.ConvertNativeToManaged((global::OcaNative.NativeConnectionArray*)connections);
			_args = new OcaNetworkMediaPortConnectionsChangedEventArgs(_arg0, _arg1, _arg4, _arg2, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)(Int32)changeType);
			_evHandler = ConnectionsChanged;
			if (_evHandler != null) {
				_evHandler(this, _args);
			}
		}

		protected unsafe void OnStatusChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, OcaNetworkMediaPortStatus status, OcaPropertyChangeType changeType) {
			Oca.Occ.DataTypes.Framework.OcaSessionID _arg0 = (Oca.Occ.DataTypes.Framework.OcaSessionID)sessionID;
			EventHandler<OcaNetworkMediaPortStatusChangedEventArgs> _evHandler;
			OcaNetworkMediaPortStatusChangedEventArgs _args;
			Oca.Occ.DataTypes.Framework.OcaONo _arg2;
			Oca.Occ.DataTypes.OcaBlob _arg1 = (Oca.Occ.DataTypes.OcaBlob)context;
			_arg2 = (Oca.Occ.DataTypes.Framework.OcaONo)emitterONo;
			// status is cut to byte the same way as changeType, so it lands on the managed status
			// enum only for values 0 to 255.
			_args = new OcaNetworkMediaPortStatusChangedEventArgs(_arg0, _arg1, _arg2, (Oca.Occ.DataTypes.Network.Media.OcaNetworkMediaPortStatus)(byte)(Int32)status, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)(Int32)changeType);
			_evHandler = StatusChanged;
			if (_evHandler != null) {
				_evHandler(this, _args);
			}
		}

		/// <summary>
		/// These internal entry points let other code in this assembly reach the protected callers.
		/// Each one passes its arguments through untouched, so all conversion and dispatch happens
		/// in the OnXxx methods.
		/// </summary>
		internal unsafe void InternalOnNetworkChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, UInt32 network, OcaPropertyChangeType changeType) {
			OnNetworkChanged(sessionID, context, emitterONo, network, changeType);
		}

		internal unsafe void InternalOnIDAdvertisedChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaNetworkMediaPortID* idAdvertised, OcaPropertyChangeType changeType) {
			OnIDAdvertisedChanged(sessionID, context, emitterONo, idAdvertised, changeType);
		}

		internal unsafe void InternalOnSourceOrSinkChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, OcaNetworkMediaSourceOrSink sourceOrSink, OcaPropertyChangeType changeType) {
			OnSourceOrSinkChanged(sessionID, context, emitterONo, sourceOrSink, changeType);
		}

		internal unsafe void InternalOnMapChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaNetworkMediaPortProxyPortIDMap* theMap, OcaPropertyChangeType changeType) {
			OnMapChanged(sessionID, context, emitterONo, theMap, changeType);
		}

		internal unsafe void InternalOnConnectionsChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaNetworkMediaPortProxyNetworkMediaConnectionList* connections, OcaPropertyChangeType changeType) {
			OnConnectionsChanged(sessionID, context, emitterONo, connections, changeType);
		}

		internal unsafe void InternalOnStatusChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, OcaNetworkMediaPortStatus status, OcaPropertyChangeType changeType) {
			OnStatusChanged(sessionID, context, emitterONo, status, changeType);
		}

		#endregion

		#endregion

		#region Variables

		/// <summary>
		/// Set only by Cleanup. The Dispose(false) path neither reads nor sets it.
		/// </summary>
		private Boolean m_bDisposed;

		/// <summary>
		/// Native exposes this handler pointer as a root pointer, and the Dispose paths call
		/// DeleteNative for it.
		/// </summary>
		private unsafe global::OcaNative.OcaNetworkMediaPortProxy.EventHandler* m_native;

		#endregion
	}
} // namespace Oca.Occ.Proxies.Workers.Networking.Events
