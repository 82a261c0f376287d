/*
 * Ties the managed OMNEO network event handler to its native event handler and turns native
 * notifications into managed events. Each On method wraps the session ID, context blob and emitter
 * object number in OCA types, converts the payload and raises the matching event. Flow maps go
 * through ConvertFlows, which reads the native map as parallel key and pointer arrays and wraps
 * each pointer as a direct or local flow; the receive error map is read the same way into a count
 * per key. The event argument classes at the end hold the converted values for subscribers.
 */
using System;
using System.Collections.Generic;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.Proxies.Events;
using Ixdalin.Omneo.DataTypes.Network;
using HostInterfaceNative = OcaNative.HostInterfaceNative;

namespace Ixdalin.Omneo.Events
{
	/// <summary>
	/// The native half of the OMNEO network (Dante) event handler: its native object and the
	/// conversion of the native notifications into the managed events.
	/// </summary>
	public partial class OmneoNetworkDanteEventHandler
	{
		private bool m_bDisposed;

		/// <summary>
		/// Untyped pointer to the native handler; Native casts it to OcaRoot for the base class and
		/// ReleaseNative deletes it.
		/// </summary>
		private unsafe void* m_native;

		public unsafe OmneoNetworkDanteEventHandler(OcaONo objectNumber, OcaBoolean lockable, OcaString role)
			: base(objectNumber, lockable, role)
		{
			// Builds the native handler for the same object number, lock flag and role as the base
			// constructor.
			m_native = global::OcaNative.ManagedAdditionsNative.EventHandler_Construct((uint)objectNumber, (bool)lockable, role.op_Implicit());
			// Keeps role reachable until the native constructor has returned, so it is not
			// collected while the value taken from it is in use.
			GC.KeepAlive(role);
		}

		protected override unsafe global::OcaNative.OcaRoot* Native => (global::OcaNative.OcaRoot*)m_native;

		/// <summary>
		/// The null check and the cleared field make this free the native handler at most once.
		/// </summary>
		private unsafe void ReleaseNative()
		{
			if (null != m_native)
			{
				global::OcaNative.Module1.delete(m_native);
				m_native = null;
			}
		}

		/// <summary>
		/// Reads the native map into parallel arrays where key i belongs to value i and wraps each
		/// pointer with wrap: keys {1, 2} with pointers {p1, p2} give {1: wrap(p1), 2: wrap(p2)}.
		/// An empty map gives an empty dictionary, and a repeated key keeps its last entry because
		/// the indexer overwrites.
		/// </summary>
		private static unsafe IDictionary<OcaUint16, T> ConvertFlows<T>(void* flows, Func<IntPtr, T> wrap)
		{
			Dictionary<OcaUint16, T> result = new Dictionary<OcaUint16, T>();
			ushort[] keys;
			IntPtr[] values;
			HostInterfaceNative.DanteFlowMap_GetEntries(flows, out keys, out values);
			// The loop runs over keys, so values must have at least as many entries as keys.
			for (int i = 0; i < keys.Length; i++)
			{
				result[keys[i]] = wrap(values[i]);
			}
			return result;
		}

		private unsafe void OnDirectFlowsChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.NativeDirectFlowMap* flows, OcaPropertyChangeType changeType)
		{
			// Each native pointer is cast to the managed direct flow wrapper, so the event carries
			// managed flows under the native map's keys.
			IDictionary<OcaUint16, OmneoNetworkDanteFlow> managedFlows = ConvertFlows(flows, p => (OmneoNetworkDanteFlow)(global::OcaNative.OmneoNetworkDanteFlow*)p);
			raise_DirectFlowsChanged(this, new OmneoDirectFlowsChangedEventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, managedFlows, changeType));
		}

		private unsafe void OnRxFramesPerPacketChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, ushort rxFramesPerPacket, OcaPropertyChangeType changeType)
		{
			raise_RxFramesPerPacketChanged(this, new OmneoFramesPerPacketChangedEventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, rxFramesPerPacket, changeType));
		}

		private unsafe void OnTxFramesPerPacketChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, ushort txFramesPerPacket, OcaPropertyChangeType changeType)
		{
			raise_TxFramesPerPacketChanged(this, new OmneoFramesPerPacketChangedEventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, txFramesPerPacket, changeType));
		}

		private unsafe void OnTxLatencyChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float latency, OcaPropertyChangeType changeType)
		{
			// The native latency arrives as a float and is converted to OcaTimeInterval before the
			// event is raised.
			raise_TxLatencyChanged(this, new OmneoLatencyChangedEventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, (OcaTimeInterval)latency, changeType));
		}

		/// <summary>
		/// Reads the error map the same way as ConvertFlows but stores the counts directly; a
		/// repeated key keeps its last count. It carries no change type, so its arguments derive
		/// from OcaEventArgs.
		/// </summary>
		private unsafe void OnReceiveErrors(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.NativeReceiveErrorMap* receiveErrors)
		{
			Dictionary<OcaUint16, OcaUint32> errors = new Dictionary<OcaUint16, OcaUint32>();
			ushort[] keys;
			uint[] counts;
			HostInterfaceNative.ReceiveErrorMap_GetEntries(receiveErrors, out keys, out counts);
			for (int i = 0; i < keys.Length; i++)
			{
				errors[keys[i]] = counts[i];
			}
			raise_ReceiveErrors(this, new OmneoReceiveErrorsChangedEventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, errors));
		}

		private unsafe void OnManualTxFlowDeleted(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OmneoNetworkDanteFlow* deletedFlow)
		{
			// The single deleted flow is wrapped by a cast from its native pointer before the
			// event is raised.
			raise_ManualTxFlowDeleted(this, new OmneoManualTxFlowDeletedEventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, (OmneoNetworkDanteFlow)deletedFlow));
		}

		private unsafe void OnManualRxFlowAdded(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OmneoNetworkDanteFlow* addedFlow)
		{
			raise_ManualRxFlowAdded(this, new OmneoManualRxFlowAddedEventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, (OmneoNetworkDanteFlow)addedFlow));
		}

		private unsafe void OnLocalFlowsChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.NativeLocalFlowMap* flows, OcaPropertyChangeType changeType)
		{
			// Same conversion as OnDirectFlowsChanged, but each pointer is wrapped as a local
			// flow.
			IDictionary<OcaUint16, OmneoNetworkDanteLocalFlow> managedFlows = ConvertFlows(flows, p => (OmneoNetworkDanteLocalFlow)(global::OcaNative.OmneoNetworkDanteLocalFlow*)p);
			raise_LocalFlowsChanged(this, new OmneoLocalFlowsChangedEventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, managedFlows, changeType));
		}

		private unsafe void OnAudioLineInputMuxChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OmneoAudioLineInputMux mux, OcaPropertyChangeType changeType)
		{
			raise_AudioLineInputMuxChanged(this, new OmneoAudioLineInputMuxChangedEventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, mux, changeType));
		}
	}

	public partial class OmneoDirectFlowsChangedEventArgs
	{
		/// <summary>
		/// Converted direct flows under the native map's keys, as built in OnDirectFlowsChanged.
		/// </summary>
		private IDictionary<OcaUint16, OmneoNetworkDanteFlow> m_directFlows;
	}

	public partial class OmneoLocalFlowsChangedEventArgs
	{
		/// <summary>
		/// Converted local flows under the native map's keys, as built in OnLocalFlowsChanged.
		/// </summary>
		private IDictionary<OcaUint16, OmneoNetworkDanteLocalFlow> m_LocalFlows;
	}

	public partial class OmneoManualRxFlowAddedEventArgs
	{
		/// <summary>
		/// The added flow, wrapped from its native pointer in OnManualRxFlowAdded.
		/// </summary>
		private OmneoNetworkDanteFlow m_addedFlow;
	}

	public partial class OmneoManualTxFlowDeletedEventArgs
	{
		private OmneoNetworkDanteFlow m_deletedFlow;
	}

	/// <summary>
	/// The input an audio line takes its signal from.
	/// </summary>
	public enum OmneoAudioLineInputMux : byte
	{
	}

	/// <summary>
	/// Carries the new number of audio frames per packet of the receive or transmit flows.
	/// </summary>
	public class OmneoFramesPerPacketChangedEventArgs : PropertyChangedEventArgs
	{
		/// <summary>
		/// The same arguments type serves both the receive and the transmit frames-per-packet
		/// events.
		/// </summary>
		private OcaUint16 m_framesPerPacket;

		public OcaUint16 FramesPerPacket => m_framesPerPacket;

		/// <summary>
		/// Internal, so only code in this assembly, such as the handler above, creates these
		/// arguments.
		/// </summary>
		internal OmneoFramesPerPacketChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaUint16 framesPerPacket, OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
		{
			m_framesPerPacket = framesPerPacket;
		}
	}

	/// <summary>
	/// Carries the new transmit latency.
	/// </summary>
	public class OmneoLatencyChangedEventArgs : PropertyChangedEventArgs
	{
		private OcaTimeInterval m_latency;

		public OcaTimeInterval Latency => m_latency;

		internal OmneoLatencyChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaTimeInterval latency, OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
		{
			m_latency = latency;
		}
	}

	/// <summary>
	/// Carries the receive error counts per receive flow.
	/// </summary>
	public class OmneoReceiveErrorsChangedEventArgs : OcaEventArgs
	{
		/// <summary>
		/// Receive error count for each key of the native error map.
		/// </summary>
		private IDictionary<OcaUint16, OcaUint32> m_receiveErrors;

		public IDictionary<OcaUint16, OcaUint32> ReceiveErrors => m_receiveErrors;

		/// <summary>
		/// Keeps the given dictionary itself, not a copy, so subscribers see the one built in
		/// OnReceiveErrors.
		/// </summary>
		internal OmneoReceiveErrorsChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, IDictionary<OcaUint16, OcaUint32> receiveErrors) : base(sessionID, context, emitterONo)
		{
			m_receiveErrors = receiveErrors;
		}
	}

	/// <summary>
	/// Carries the new input of an audio line.
	/// </summary>
	public class OmneoAudioLineInputMuxChangedEventArgs : PropertyChangedEventArgs
	{
		/// <summary>
		/// The new input of the audio line, passed through unchanged from the native notification.
		/// </summary>
		private OmneoAudioLineInputMux m_audioLineInputMux;

		public OmneoAudioLineInputMux AudioLineInputMux => m_audioLineInputMux;

		internal OmneoAudioLineInputMuxChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OmneoAudioLineInputMux audioLineInputMux, OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
		{
			m_audioLineInputMux = audioLineInputMux;
		}
	}
}
