/*
 * Turns native physical-position notifications into two managed events: one for position and
 * rotation, one for their flags. Subscribers are kept in delegate fields whose add and remove
 * accessors lock on the instance. A notification comes in through an Internal* method, which
 * forwards to a protected On* method. That method converts the native values and calls the
 * handlers synchronously with this as sender. Disposal releases the native handler once on the
 * managed path and unconditionally on the finalizer path.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Oca.Occ;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Agent;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Agents.Events;

namespace Oca.Occ.Proxies.Agents.Events
{
	public partial class OcaPhysicalPositionEventHandler : OcaAgentEventHandler
	{
		/// <summary>
		/// Null until the first subscriber is added, and null again after the last is removed.
		/// </summary>
		private EventHandler<OcaPhysicalPositionPositionAndRotationChangedEventArgs> m_positionAndRotationChanged;

		private EventHandler<OcaPhysicalPositionPositionAndRotationFlagsChangedEventArgs> m_positionAndRotationFlagsChanged;

		/// <summary>
		/// Records that DisposeManaged has released the native handler.
		/// </summary>
		private bool m_bDisposed;

		private unsafe global::OcaNative.OcaPhysicalPositionProxy.EventHandler* m_native;

		public event EventHandler<OcaPhysicalPositionPositionAndRotationChangedEventArgs> PositionAndRotationChanged
		{
			// Locking on this instance serializes add and remove across both events.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
                m_positionAndRotationChanged = (EventHandler<OcaPhysicalPositionPositionAndRotationChangedEventArgs>)Delegate.Combine(m_positionAndRotationChanged, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
                m_positionAndRotationChanged = (EventHandler<OcaPhysicalPositionPositionAndRotationChangedEventArgs>)Delegate.Remove(m_positionAndRotationChanged, value);
			}
		}

		[SpecialName]
		protected void raise_PositionAndRotationChanged(object sender, OcaPhysicalPositionPositionAndRotationChangedEventArgs e)
		{
			// The local copy guards against a concurrent removal nulling the field between the
			// check and the call.
			EventHandler<OcaPhysicalPositionPositionAndRotationChangedEventArgs> positionAndRotationChanged = m_positionAndRotationChanged;
			if (positionAndRotationChanged != null)
			{
				positionAndRotationChanged(sender, e);
			}
		}

		public event EventHandler<OcaPhysicalPositionPositionAndRotationFlagsChangedEventArgs> PositionAndRotationFlagsChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
                m_positionAndRotationFlagsChanged = (EventHandler<OcaPhysicalPositionPositionAndRotationFlagsChangedEventArgs>)Delegate.Combine(m_positionAndRotationFlagsChanged, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
                m_positionAndRotationFlagsChanged = (EventHandler<OcaPhysicalPositionPositionAndRotationFlagsChangedEventArgs>)Delegate.Remove(m_positionAndRotationFlagsChanged, value);
			}
		}

		[SpecialName]
		protected void raise_PositionAndRotationFlagsChanged(object sender, OcaPhysicalPositionPositionAndRotationFlagsChangedEventArgs e)
		{
			EventHandler<OcaPhysicalPositionPositionAndRotationFlagsChangedEventArgs> positionAndRotationFlagsChanged = m_positionAndRotationFlagsChanged;
			if (positionAndRotationFlagsChanged != null)
			{
				positionAndRotationFlagsChanged(sender, e);
			}
		}

		protected unsafe override global::OcaNative.OcaRoot* Native => (global::OcaNative.OcaRoot*)m_native;

		/// <summary>
		/// The position and rotation arrive as a pointer to a native struct and are turned into the
		/// managed OcaPositionAndRotation by an explicit cast. This happens only when at least one
		/// handler is subscribed.
		/// </summary>
		protected unsafe void OnPositionAndRotationChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaPositionAndRotation* positionAndRotation, OcaPropertyChangeType changeType)
		{
			OcaSessionID sessionID2 = (OcaSessionID)sessionID;
			EventHandler<OcaPhysicalPositionPositionAndRotationChangedEventArgs> positionAndRotationChanged = m_positionAndRotationChanged;
			if (positionAndRotationChanged != null)
			{
				Oca.Occ.DataTypes.OcaBlob context2 = (Oca.Occ.DataTypes.OcaBlob)context;
				OcaONo emitterONo2 = (OcaONo)emitterONo;
				Oca.Occ.DataTypes.Agent.OcaPositionAndRotation positionAndRotation2 = (Oca.Occ.DataTypes.Agent.OcaPositionAndRotation)positionAndRotation;
				Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType2 = (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)changeType;
				OcaPhysicalPositionPositionAndRotationChangedEventArgs oca = new OcaPhysicalPositionPositionAndRotationChangedEventArgs(sessionID2, context2, emitterONo2, positionAndRotation2, changeType2);
				positionAndRotationChanged(this, oca);
			}
		}

		protected unsafe void OnPositionAndRotationFlagsChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaPositionAndRotationFlags positionAndRotationFlags, OcaPropertyChangeType changeType)
		{
			OcaSessionID sessionID2 = (OcaSessionID)sessionID;
			EventHandler<OcaPhysicalPositionPositionAndRotationFlagsChangedEventArgs> positionAndRotationFlagsChanged = m_positionAndRotationFlagsChanged;
			if (positionAndRotationFlagsChanged != null)
			{
				Oca.Occ.DataTypes.OcaBlob context2 = (Oca.Occ.DataTypes.OcaBlob)context;
				OcaONo emitterONo2 = (OcaONo)emitterONo;
				// Flags are carried over through a 16-bit value, so combined bits pass through
				// unchanged: native 0x0003 stays managed 0x0003.
				Oca.Occ.DataTypes.Agent.OcaPositionAndRotationFlags positionAndRotationFlags2 = (Oca.Occ.DataTypes.Agent.OcaPositionAndRotationFlags)(ushort)positionAndRotationFlags;
				Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType2 = (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)changeType;
				OcaPhysicalPositionPositionAndRotationFlagsChangedEventArgs oca = new OcaPhysicalPositionPositionAndRotationFlagsChangedEventArgs(sessionID2, context2, emitterONo2, positionAndRotationFlags2, changeType2);
				positionAndRotationFlagsChanged(this, oca);
			}
		}

		/// <summary>
		/// Forwards unchanged so other code in this assembly can reach the protected handler.
		/// </summary>
		internal unsafe void InternalOnPositionAndRotationChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaPositionAndRotation* positionAndRotation, OcaPropertyChangeType changeType)
		{
			OnPositionAndRotationChanged(sessionID, context, emitterONo, positionAndRotation, changeType);
		}

		internal unsafe void InternalOnPositionAndRotationFlagsChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaPositionAndRotationFlags positionAndRotationFlags, OcaPropertyChangeType changeType)
		{
			OnPositionAndRotationFlagsChanged(sessionID, context, emitterONo, positionAndRotationFlags, changeType);
		}

		/// <summary>
		/// The managed path goes through DisposeManaged and still runs base.Dispose if release
		/// throws. The finalizer path calls ReleaseNative directly.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					DisposeManaged();
				}
				finally
				{
					base.Dispose(disposing);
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

		private void DisposeManaged()
		{
			// Guards against releasing twice when Dispose(true) is called repeatedly.
			if (!m_bDisposed)
			{
				ReleaseNative();
			}
			m_bDisposed = true;
		}
	}
}
