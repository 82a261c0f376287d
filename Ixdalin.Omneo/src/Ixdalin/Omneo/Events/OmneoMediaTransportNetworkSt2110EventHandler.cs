/*
 * Adds five ST 2110 property-change events to the media transport network event handler. Each
 * event has a synchronized add and remove and a protected raise method that invokes the current
 * subscribers. The internal InternalOn… methods forward their arguments unchanged to the matching
 * On… methods: session ID, context blob pointer, emitter object number, new value and change type.
 * On the disposing path Dispose goes through _destructor, which guards _dispose with m_bDisposed;
 * on the finalizer path it calls _dispose directly. base.Dispose runs afterwards in both cases.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Oca;
using Oca.Occ;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network;
using Oca.Occ.Proxies.Networks.Events;

namespace Ixdalin.Omneo.Events
{
    public partial class OmneoMediaTransportNetworkSt2110EventHandler : OcaMediaTransportNetworkEventHandler
    {
		/// <summary>
		/// m_bDisposed is set only after _dispose returns, so if _dispose throws, the flag stays
		/// false and a later call tries again.
		/// </summary>
		void _destructor(){
			if ( !m_bDisposed ){
				_dispose();
			}
			m_bDisposed = true;
		}
		public event EventHandler<OmneoSt2110EnabledEventArgs> St2110EnabledChanged
		{
			// Synchronized locks on this instance, so concurrent add and remove calls cannot lose
			// each other's update to the field; Delegate.Combine builds a new delegate and leaves
			// the old one untouched.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_St2110EnabledChanged = (EventHandler<OmneoSt2110EnabledEventArgs>)Delegate.Combine(m_St2110EnabledChanged, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				// Delegate.Remove drops the last matching occurrence of value; removing a handler
				// that was never added leaves the field unchanged.
				m_St2110EnabledChanged = (EventHandler<OmneoSt2110EnabledEventArgs>)Delegate.Remove(m_St2110EnabledChanged, value);
				GC.KeepAlive(this);
			}
		}
		[SpecialName]
		protected void raise_St2110EnabledChanged(object sender, OmneoSt2110EnabledEventArgs e)
		{
			// Copying the field to a local first means a handler removed on another thread after
			// the null check cannot turn the call into a null invocation.
			EventHandler<OmneoSt2110EnabledEventArgs> eventHandler = m_St2110EnabledChanged;
			if (eventHandler != null)
			{
				// Handlers run synchronously on the raising thread in subscription order, and an
				// exception from one stops the rest from running.
				eventHandler(sender, e);
			}
		}

		public event EventHandler<OmneoSt2110DestinationPortEventArgs> DestinationPortChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_DestinationPortChanged = (EventHandler<OmneoSt2110DestinationPortEventArgs>)Delegate.Combine(m_DestinationPortChanged, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_DestinationPortChanged = (EventHandler<OmneoSt2110DestinationPortEventArgs>)Delegate.Remove(m_DestinationPortChanged, value);
				GC.KeepAlive(this);
			}
		}
		[SpecialName]
		protected void raise_DestinationPortChanged(object sender, OmneoSt2110DestinationPortEventArgs e)
		{
			// Same copy-then-invoke pattern as raise_St2110EnabledChanged; it applies equally to
			// the three raise methods below.
			EventHandler<OmneoSt2110DestinationPortEventArgs> eventHandler = m_DestinationPortChanged;
			if (eventHandler != null)
			{
				eventHandler(sender, e);
			}
		}

		public event EventHandler<OmneoSt2110AddressPrefixEventArgs> AddressPrefixChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_AddressPrefixChanged = (EventHandler<OmneoSt2110AddressPrefixEventArgs>)Delegate.Combine(m_AddressPrefixChanged, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_AddressPrefixChanged = (EventHandler<OmneoSt2110AddressPrefixEventArgs>)Delegate.Remove(m_AddressPrefixChanged, value);
				GC.KeepAlive(this);
			}
		}
		[SpecialName]
		protected void raise_AddressPrefixChanged(object sender, OmneoSt2110AddressPrefixEventArgs e)
		{
			EventHandler<OmneoSt2110AddressPrefixEventArgs> eventHandler = m_AddressPrefixChanged;
			if (eventHandler != null)
			{
				eventHandler(sender, e);
			}
		}

		public event EventHandler<OmneoSt2110TransmitPacketTimeEventArgs> TransmitPacketTimeChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_TransmitPacketTimeChanged = (EventHandler<OmneoSt2110TransmitPacketTimeEventArgs>)Delegate.Combine(m_TransmitPacketTimeChanged, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_TransmitPacketTimeChanged = (EventHandler<OmneoSt2110TransmitPacketTimeEventArgs>)Delegate.Remove(m_TransmitPacketTimeChanged, value);
				GC.KeepAlive(this);
			}
		}
		[SpecialName]
		protected void raise_TransmitPacketTimeChanged(object sender, OmneoSt2110TransmitPacketTimeEventArgs e)
		{
			EventHandler<OmneoSt2110TransmitPacketTimeEventArgs> eventHandler = m_TransmitPacketTimeChanged;
			if (eventHandler != null)
			{
				eventHandler(sender, e);
			}
		}

		public event EventHandler<OmneoSt2110ReceiveLatencyEventArgs> ReceiveLatencyChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_ReceiveLatencyChanged = (EventHandler<OmneoSt2110ReceiveLatencyEventArgs>)Delegate.Combine(m_ReceiveLatencyChanged, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_ReceiveLatencyChanged = (EventHandler<OmneoSt2110ReceiveLatencyEventArgs>)Delegate.Remove(m_ReceiveLatencyChanged, value);
				GC.KeepAlive(this);
			}
		}
		[SpecialName]
		protected void raise_ReceiveLatencyChanged(object sender, OmneoSt2110ReceiveLatencyEventArgs e)
		{
			EventHandler<OmneoSt2110ReceiveLatencyEventArgs> eventHandler = m_ReceiveLatencyChanged;
			if (eventHandler != null)
			{
				eventHandler(sender, e);
			}
		}

		/// <summary>
		/// The context pointer is passed through without being read or freed here.
		/// </summary>
		internal unsafe void InternalOnSt2110EnabledChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, [MarshalAs(UnmanagedType.I1)] bool enabled, OcaPropertyChangeType changeType)
		{
			OnSt2110EnabledChanged(sessionID, context, emitterONo, enabled, changeType);
		}
		internal unsafe void InternalOnAddressPrefixChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, UInt32 prefix, OcaPropertyChangeType changeType)
		{
			OnAddressPrefixChanged(sessionID, context, emitterONo, prefix, changeType);
		}
		internal unsafe void InternalOnDestinationPortChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, UInt16 port, OcaPropertyChangeType changeType)
		{
			OnDestinationPortChanged(sessionID, context, emitterONo, port, changeType);
		}
		/// <summary>
		/// The method is named TransmitFlowPacketTime while the public event is
		/// TransmitPacketTimeChanged; the value forwarded is a frames-per-packet count.
		/// </summary>
		internal unsafe void InternalOnTransmitFlowPacketTimeChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, UInt16 framesPerPacket, OcaPropertyChangeType changeType)
		{
			OnTransmitFlowPacketTimeChanged(sessionID, context, emitterONo, framesPerPacket, changeType);
		}
		internal unsafe void InternalOnReceiveLatencyChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, UInt32 latency, OcaPropertyChangeType changeType)
		{
			OnReceiveLatencyChanged(sessionID, context, emitterONo, latency, changeType);
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.I1)] bool disposing)
		{
			// The managed path uses _destructor so the m_bDisposed guard applies.
			if (disposing)
			{
				try
				{
					_destructor();
				}
				finally
				{
					// The finally makes base cleanup run even if _destructor throws.
					base.Dispose(true);
				}
			}
			else
			{
				try
				{
					// The finalizer path calls _dispose directly, without checking or setting
					// m_bDisposed.
					_dispose();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
	}
}
