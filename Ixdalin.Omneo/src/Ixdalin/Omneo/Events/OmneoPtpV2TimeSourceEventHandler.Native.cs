/*
 * Wraps a native PTPv2 time-source event handler and turns its property-change notifications into
 * managed events. The constructor builds the native object from the object number, lockable flag
 * and role. The Native property hands that object to the base class as an OcaRoot pointer, and
 * CleanUp deletes it. Each On…Changed method converts the native session id, context blob and
 * emitter object number into their managed types. It packs them with the new value and the change
 * type into an event-args object and passes that to the matching raise_ method.
 */
using System;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Ixdalin.Omneo.DataTypes;

namespace Ixdalin.Omneo.Events
{
	/// <summary>
	/// The native half of the PTPv2 time source event handler: its native object and the
	/// conversion of the native notifications into the managed events.
	/// </summary>
	public unsafe partial class OmneoPtpV2TimeSourceEventHandler
	{
		private bool m_bDisposed;

		/// <summary>
		/// Owned native handler; it is null before construction finishes and after CleanUp, and
		/// Native reinterprets it as an OcaRoot pointer.
		/// </summary>
		private global::OcaNative.OmneoPtpV2TimeSourceProxy.EventHandler* m_native;

		public OmneoPtpV2TimeSourceEventHandler(OcaONo objectNumber, OcaBoolean lockable, OcaString role)
			: base(objectNumber, lockable, role)
		{
			m_native = (global::OcaNative.OmneoPtpV2TimeSourceProxy.EventHandler*)global::OcaNative.ManagedAdditionsNative.EventHandler_Construct((uint)objectNumber, (bool)lockable, role.op_Implicit());
			// Keeps the managed role reachable until the native constructor has returned, so
			// whatever its implicit conversion handed over stays valid during the call.
			GC.KeepAlive(role);
		}

		/// <summary>
		/// The base class reaches the native object only through this, so after CleanUp it sees
		/// null.
		/// </summary>
		protected override global::OcaNative.OcaRoot* Native => (global::OcaNative.OcaRoot*)m_native;

		private void CleanUp()
		{
			// The null check makes CleanUp idempotent, and clearing the pointer afterwards means a
			// second call deletes nothing.
			if (null != m_native)
			{
				global::OcaNative.Module1.delete(m_native);
				m_native = null;
			}
		}

		protected virtual void OnModeChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OmneoPtpv2Mode mode, OcaPropertyChangeType changeType)
		{
			raise_ModeChanged(this, new OmneoPtpV2ModeEventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, mode, changeType));
		}

		protected virtual void OnSlaveOnlyChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, bool slaveOnly, OcaPropertyChangeType changeType)
		{
			raise_SlaveOnlyChanged(this, new OmneoPtpV2SlaveOnlyEventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, slaveOnly, changeType));
		}

		protected virtual void OnPriority1Changed(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, byte priority1, OcaPropertyChangeType changeType)
		{
			raise_Priority1Changed(this, new OmneoPtpV2Priority1EventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, priority1, changeType));
		}

		protected virtual void OnPriority2Changed(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, byte priority2, OcaPropertyChangeType changeType)
		{
			raise_Priority2Changed(this, new OmneoPtpV2Priority2EventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, priority2, changeType));
		}

		protected virtual void OnDomainNumberChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, byte domainNumber, OcaPropertyChangeType changeType)
		{
			raise_DomainNumberChanged(this, new OmneoPtpV2DomainNumberEventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, domainNumber, changeType));
		}

		/// <summary>
		/// The interval travels as sbyte, so negative values reach the event args unchanged.
		/// </summary>
		protected virtual void OnSyncIntervalChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, sbyte syncInterval, OcaPropertyChangeType changeType)
		{
			raise_SyncIntervalChanged(this, new OmneoPtpV2SyncIntervalEventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, syncInterval, changeType));
		}

		protected virtual void OnAnnounceIntervalChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, sbyte announceInterval, OcaPropertyChangeType changeType)
		{
			raise_AnnounceIntervalChanged(this, new OmneoPtpV2AnnounceIntervalEventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, announceInterval, changeType));
		}

		protected virtual void OnMulticastPortTtlChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, byte ttl, OcaPropertyChangeType changeType)
		{
			raise_MulticastPortTtlChanged(this, new OmneoPtpV2MulticastPortTtlEventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, ttl, changeType));
		}
	}
}
