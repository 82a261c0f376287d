/*
 * Adds nine notifications to the network event handler it derives from. Native callbacks enter
 * through the internal InternalOn methods, which pass their raw arguments unchanged to the
 * matching On methods. Raising goes through the protected raise_ methods, each of which invokes
 * the subscribers held in one private delegate field. Subscriptions change those fields under the
 * instance lock. The disposing path of Dispose releases native state at most once by way of
 * m_bDisposed, and the other path releases it directly.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.Proxies.Agents.Events;
using Ixdalin.Omneo.DataTypes.Network;

namespace Ixdalin.Omneo.Events
{
	public partial class OmneoNetworkDanteEventHandler : OcaNetworkDanteEventHandler
	{
		/// <summary>
		/// Each of these fields holds the combined subscriber list for one event; null means no
		/// subscribers.
		/// </summary>
		private EventHandler<OmneoDirectFlowsChangedEventArgs> m_directFlowsChanged;

		/// <summary>
		/// Receive and transmit frames-per-packet changes share one argument type but keep separate
		/// lists, so a handler sees only the direction it subscribed to.
		/// </summary>
		private EventHandler<OmneoFramesPerPacketChangedEventArgs> m_rxFramesPerPacketChanged;

		private EventHandler<OmneoFramesPerPacketChangedEventArgs> m_txFramesPerPacketChanged;

		private EventHandler<OmneoLatencyChangedEventArgs> m_txLatencyChanged;

		private EventHandler<OmneoReceiveErrorsChangedEventArgs> m_receiveErrors;

		private EventHandler<OmneoManualTxFlowDeletedEventArgs> m_manualTxFlowDeleted;

		private EventHandler<OmneoManualRxFlowAddedEventArgs> m_manualRxFlowAdded;

		private EventHandler<OmneoLocalFlowsChangedEventArgs> m_localFlowsChanged;

		private EventHandler<OmneoAudioLineInputMuxChangedEventArgs> m_audioLineInputMuxChanged;

		/// <summary>
		/// Releases native state only on the first call. The flag is set after ReleaseNative
		/// returns, so if that call throws, the flag stays false and a later call tries again.
		/// </summary>
		private void DisposeOnce()
		{
			if (!m_bDisposed)
			{
				ReleaseNative();
			}
			m_bDisposed = true;
		}

		/// <summary>
		/// Synchronized takes the instance lock, so concurrent add and remove calls cannot
		/// overwrite each other's change to the combined delegate. Removing a handler that was
		/// never added leaves the list unchanged.
		/// </summary>
		public event EventHandler<OmneoDirectFlowsChangedEventArgs> DirectFlowsChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_directFlowsChanged = (EventHandler<OmneoDirectFlowsChangedEventArgs>)Delegate.Combine(m_directFlowsChanged, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_directFlowsChanged = (EventHandler<OmneoDirectFlowsChangedEventArgs>)Delegate.Remove(m_directFlowsChanged, value);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Copies the field into a local before the null check, so a subscriber removed on another
		/// thread between the check and the call cannot cause a null invocation. Handlers run
		/// synchronously on the caller's thread, and an exception from one stops the rest.
		/// </summary>
		[SpecialName]
		protected void raise_DirectFlowsChanged(object sender, OmneoDirectFlowsChangedEventArgs e)
		{
			EventHandler<OmneoDirectFlowsChangedEventArgs> handler = m_directFlowsChanged;
			if (null != handler)
			{
				handler(sender, e);
			}
		}

		/// <summary>
		/// Same locked add and remove as DirectFlowsChanged, over the receive-side list.
		/// </summary>
		public event EventHandler<OmneoFramesPerPacketChangedEventArgs> RxFramesPerPacketChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_rxFramesPerPacketChanged = (EventHandler<OmneoFramesPerPacketChangedEventArgs>)Delegate.Combine(m_rxFramesPerPacketChanged, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_rxFramesPerPacketChanged = (EventHandler<OmneoFramesPerPacketChangedEventArgs>)Delegate.Remove(m_rxFramesPerPacketChanged, value);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Reads the receive-side list once into a local, then invokes it if any handler is
		/// present.
		/// </summary>
		[SpecialName]
		protected void raise_RxFramesPerPacketChanged(object sender, OmneoFramesPerPacketChangedEventArgs e)
		{
			EventHandler<OmneoFramesPerPacketChangedEventArgs> handler = m_rxFramesPerPacketChanged;
			if (null != handler)
			{
				handler(sender, e);
			}
		}

		/// <summary>
		/// Same locked add and remove, over the transmit-side list, which is kept separate from the
		/// receive side.
		/// </summary>
		public event EventHandler<OmneoFramesPerPacketChangedEventArgs> TxFramesPerPacketChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_txFramesPerPacketChanged = (EventHandler<OmneoFramesPerPacketChangedEventArgs>)Delegate.Combine(m_txFramesPerPacketChanged, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_txFramesPerPacketChanged = (EventHandler<OmneoFramesPerPacketChangedEventArgs>)Delegate.Remove(m_txFramesPerPacketChanged, value);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Reads the transmit-side list once, so a concurrent unsubscribe cannot null it mid-call.
		/// </summary>
		[SpecialName]
		protected void raise_TxFramesPerPacketChanged(object sender, OmneoFramesPerPacketChangedEventArgs e)
		{
			EventHandler<OmneoFramesPerPacketChangedEventArgs> handler = m_txFramesPerPacketChanged;
			if (null != handler)
			{
				handler(sender, e);
			}
		}

		/// <summary>
		/// Same locked add and remove, for transmit latency subscribers.
		/// </summary>
		public event EventHandler<OmneoLatencyChangedEventArgs> TxLatencyChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_txLatencyChanged = (EventHandler<OmneoLatencyChangedEventArgs>)Delegate.Combine(m_txLatencyChanged, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_txLatencyChanged = (EventHandler<OmneoLatencyChangedEventArgs>)Delegate.Remove(m_txLatencyChanged, value);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Copy-then-check raise for latency changes.
		/// </summary>
		[SpecialName]
		protected void raise_TxLatencyChanged(object sender, OmneoLatencyChangedEventArgs e)
		{
			EventHandler<OmneoLatencyChangedEventArgs> handler = m_txLatencyChanged;
			if (null != handler)
			{
				handler(sender, e);
			}
		}

		/// <summary>
		/// Same locked add and remove; the event is named ReceiveErrors, and its argument type ends
		/// in ChangedEventArgs.
		/// </summary>
		public event EventHandler<OmneoReceiveErrorsChangedEventArgs> ReceiveErrors
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_receiveErrors = (EventHandler<OmneoReceiveErrorsChangedEventArgs>)Delegate.Combine(m_receiveErrors, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_receiveErrors = (EventHandler<OmneoReceiveErrorsChangedEventArgs>)Delegate.Remove(m_receiveErrors, value);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Copy-then-check raise for receive-error notifications.
		/// </summary>
		[SpecialName]
		protected void raise_ReceiveErrors(object sender, OmneoReceiveErrorsChangedEventArgs e)
		{
			EventHandler<OmneoReceiveErrorsChangedEventArgs> handler = m_receiveErrors;
			if (null != handler)
			{
				handler(sender, e);
			}
		}

		/// <summary>
		/// Same locked add and remove, for deleted manual transmit flows.
		/// </summary>
		public event EventHandler<OmneoManualTxFlowDeletedEventArgs> ManualTxFlowDeleted
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_manualTxFlowDeleted = (EventHandler<OmneoManualTxFlowDeletedEventArgs>)Delegate.Combine(m_manualTxFlowDeleted, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_manualTxFlowDeleted = (EventHandler<OmneoManualTxFlowDeletedEventArgs>)Delegate.Remove(m_manualTxFlowDeleted, value);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Copy-then-check raise; each subscriber receives the same argument object.
		/// </summary>
		[SpecialName]
		protected void raise_ManualTxFlowDeleted(object sender, OmneoManualTxFlowDeletedEventArgs e)
		{
			EventHandler<OmneoManualTxFlowDeletedEventArgs> handler = m_manualTxFlowDeleted;
			if (null != handler)
			{
				handler(sender, e);
			}
		}

		/// <summary>
		/// Same locked add and remove, for added manual receive flows.
		/// </summary>
		public event EventHandler<OmneoManualRxFlowAddedEventArgs> ManualRxFlowAdded
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_manualRxFlowAdded = (EventHandler<OmneoManualRxFlowAddedEventArgs>)Delegate.Combine(m_manualRxFlowAdded, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_manualRxFlowAdded = (EventHandler<OmneoManualRxFlowAddedEventArgs>)Delegate.Remove(m_manualRxFlowAdded, value);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Copy-then-check raise for added manual receive flows.
		/// </summary>
		[SpecialName]
		protected void raise_ManualRxFlowAdded(object sender, OmneoManualRxFlowAddedEventArgs e)
		{
			EventHandler<OmneoManualRxFlowAddedEventArgs> handler = m_manualRxFlowAdded;
			if (null != handler)
			{
				handler(sender, e);
			}
		}

		/// <summary>
		/// Same locked add and remove, for changes to the local flow map.
		/// </summary>
		public event EventHandler<OmneoLocalFlowsChangedEventArgs> LocalFlowsChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_localFlowsChanged = (EventHandler<OmneoLocalFlowsChangedEventArgs>)Delegate.Combine(m_localFlowsChanged, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_localFlowsChanged = (EventHandler<OmneoLocalFlowsChangedEventArgs>)Delegate.Remove(m_localFlowsChanged, value);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Copy-then-check raise for local flow map changes.
		/// </summary>
		[SpecialName]
		protected void raise_LocalFlowsChanged(object sender, OmneoLocalFlowsChangedEventArgs e)
		{
			EventHandler<OmneoLocalFlowsChangedEventArgs> handler = m_localFlowsChanged;
			if (null != handler)
			{
				handler(sender, e);
			}
		}

		/// <summary>
		/// Same locked add and remove, for audio line input mux changes.
		/// </summary>
		public event EventHandler<OmneoAudioLineInputMuxChangedEventArgs> AudioLineInputMuxChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_audioLineInputMuxChanged = (EventHandler<OmneoAudioLineInputMuxChangedEventArgs>)Delegate.Combine(m_audioLineInputMuxChanged, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_audioLineInputMuxChanged = (EventHandler<OmneoAudioLineInputMuxChangedEventArgs>)Delegate.Remove(m_audioLineInputMuxChanged, value);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Copy-then-check raise for mux changes.
		/// </summary>
		[SpecialName]
		protected void raise_AudioLineInputMuxChanged(object sender, OmneoAudioLineInputMuxChangedEventArgs e)
		{
			EventHandler<OmneoAudioLineInputMuxChangedEventArgs> handler = m_audioLineInputMuxChanged;
			if (null != handler)
			{
				handler(sender, e);
			}
		}

		/// <summary>
		/// Entry point for native direct-flow notifications. It passes the native map pointer
		/// through untouched and does no conversion of its own.
		/// </summary>
		internal unsafe void InternalOnDirectFlowsChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.NativeDirectFlowMap* flows, OcaPropertyChangeType changeType)
		{
			OnDirectFlowsChanged(sessionID, context, emitterONo, flows, changeType);
		}

		/// <summary>
		/// Frames per packet arrives as a plain ushort and is passed on unchanged.
		/// </summary>
		internal unsafe void InternalOnRxFramesPerPacketChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, ushort rxFramesPerPacket, OcaPropertyChangeType changeType)
		{
			OnRxFramesPerPacketChanged(sessionID, context, emitterONo, rxFramesPerPacket, changeType);
		}

		internal unsafe void InternalOnTxFramesPerPacketChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, ushort txFramesPerPacket, OcaPropertyChangeType changeType)
		{
			OnTxFramesPerPacketChanged(sessionID, context, emitterONo, txFramesPerPacket, changeType);
		}

		/// <summary>
		/// Latency arrives as a plain float and is passed on unchanged.
		/// </summary>
		internal unsafe void InternalOnTxLatencyChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float latency, OcaPropertyChangeType changeType)
		{
			OnTxLatencyChanged(sessionID, context, emitterONo, latency, changeType);
		}

		/// <summary>
		/// Unlike the other property notifications, receive errors carry no change type.
		/// </summary>
		internal unsafe void InternalOnReceiveErrors(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.NativeReceiveErrorMap* receiveErrors)
		{
			OnReceiveErrors(sessionID, context, emitterONo, receiveErrors);
		}

		/// <summary>
		/// Passes the raw pointer to the deleted native flow record on to OnManualTxFlowDeleted.
		/// </summary>
		internal unsafe void InternalOnManualTxFlowDeleted(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OmneoNetworkDanteFlow* deletedFlow)
		{
			OnManualTxFlowDeleted(sessionID, context, emitterONo, deletedFlow);
		}

		/// <summary>
		/// Passes the raw pointer to the added native flow record on to OnManualRxFlowAdded.
		/// </summary>
		internal unsafe void InternalOnManualRxFlowAdded(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OmneoNetworkDanteFlow* addedFlow)
		{
			OnManualRxFlowAdded(sessionID, context, emitterONo, addedFlow);
		}

		internal unsafe void InternalOnLocalFlowsChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.NativeLocalFlowMap* flows, OcaPropertyChangeType changeType)
		{
			OnLocalFlowsChanged(sessionID, context, emitterONo, flows, changeType);
		}

		/// <summary>
		/// The mux value is already a managed type, so only the session context stays native.
		/// </summary>
		internal unsafe void InternalOnAudioLineInputMuxChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OmneoAudioLineInputMux mux, OcaPropertyChangeType changeType)
		{
			OnAudioLineInputMuxChanged(sessionID, context, emitterONo, mux, changeType);
		}

		/// <summary>
		/// With disposing true, release goes through DisposeOnce and its m_bDisposed guard; with
		/// false, ReleaseNative is called directly without the guard. In each branch, the finally
		/// block makes the base Dispose run with the same flag even if releasing throws.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					DisposeOnce();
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
					ReleaseNative();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
	}
}
