/*
 * Ties the managed ST 2110 network event handler to a native event handler object. The constructor
 * builds the native handler for the same object number, lock flag and role as the base, Native
 * exposes it to the base class, and _dispose deletes it. Each On method takes the raw values of
 * one native notification, wraps the session ID, context blob and emitter object number in OCA
 * types, and raises the matching managed event with the new value and change type.
 */
using System;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;

namespace Ixdalin.Omneo.Events
{
	/// <summary>
	/// The native half of the ST 2110 network event handler: its native object, the event fields and
	/// the conversion of the native notifications into the managed events.
	/// </summary>
	public partial class OmneoMediaTransportNetworkSt2110EventHandler
	{
		private bool m_bDisposed;

		private unsafe global::OcaNative.OmneoMediaTransportNetworkSt2110Proxy.EventHandler* m_native;

		/// <summary>
		/// Backing delegates of the five events, marked volatile so a thread raising an event reads
		/// the most recently stored handler.
		/// </summary>
		private volatile EventHandler<OmneoSt2110EnabledEventArgs> m_St2110EnabledChanged;
		private volatile EventHandler<OmneoSt2110DestinationPortEventArgs> m_DestinationPortChanged;
		private volatile EventHandler<OmneoSt2110AddressPrefixEventArgs> m_AddressPrefixChanged;
		private volatile EventHandler<OmneoSt2110TransmitPacketTimeEventArgs> m_TransmitPacketTimeChanged;
		private volatile EventHandler<OmneoSt2110ReceiveLatencyEventArgs> m_ReceiveLatencyChanged;

		public unsafe OmneoMediaTransportNetworkSt2110EventHandler(OcaONo objectNumber, OcaBoolean lockable, OcaString role)
			: base(objectNumber, lockable, role)
		{
			// Passes the same object number, lock flag and role as the base constructor, so the
			// managed and native sides describe one object.
			m_native = (global::OcaNative.OmneoMediaTransportNetworkSt2110Proxy.EventHandler*)global::OcaNative.ManagedAdditionsNative.EventHandler_Construct((uint)objectNumber, (bool)lockable, role.op_Implicit());
			// Keeps role reachable until the native constructor has returned, so it cannot be
			// collected while the value taken from it is still in use.
			GC.KeepAlive(role);
		}

		protected override unsafe global::OcaNative.OcaRoot* Native => (global::OcaNative.OcaRoot*)m_native;

		/// <summary>
		/// Deletes the native handler once; a later call finds null and does nothing.
		/// </summary>
		private unsafe void _dispose()
		{
			if (null != m_native)
			{
				global::OcaNative.Module1.delete(m_native);
				m_native = null;
			}
		}

		/// <summary>
		/// Virtual, so a subclass can handle or change the notification before the event is raised.
		/// </summary>
		protected virtual unsafe void OnSt2110EnabledChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, bool enabled, OcaPropertyChangeType changeType)
		{
			raise_St2110EnabledChanged(this, new OmneoSt2110EnabledEventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, enabled, changeType));
		}

		protected virtual unsafe void OnAddressPrefixChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, uint prefix, OcaPropertyChangeType changeType)
		{
			raise_AddressPrefixChanged(this, new OmneoSt2110AddressPrefixEventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, prefix, changeType));
		}

		protected virtual unsafe void OnDestinationPortChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, ushort port, OcaPropertyChangeType changeType)
		{
			raise_DestinationPortChanged(this, new OmneoSt2110DestinationPortEventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, port, changeType));
		}

		/// <summary>
		/// The native frames-per-packet count is passed on as the packet time value of the event.
		/// </summary>
		protected virtual unsafe void OnTransmitFlowPacketTimeChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, ushort framesPerPacket, OcaPropertyChangeType changeType)
		{
			raise_TransmitPacketTimeChanged(this, new OmneoSt2110TransmitPacketTimeEventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, framesPerPacket, changeType));
		}

		protected virtual unsafe void OnReceiveLatencyChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, uint latency, OcaPropertyChangeType changeType)
		{
			raise_ReceiveLatencyChanged(this, new OmneoSt2110ReceiveLatencyEventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, latency, changeType));
		}
	}
}
