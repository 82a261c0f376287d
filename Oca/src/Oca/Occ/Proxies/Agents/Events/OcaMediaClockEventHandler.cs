/*
 * Turns media-clock property-change notifications that arrive as native values into managed .NET
 * events. The internal InternalOn... methods forward to the protected On... methods. When the
 * matching event has at least one subscriber, an On... method converts the session ID, context
 * blob, emitter object number, new value and change type into managed types, packs them into an
 * event-args object and raises the event with this handler as sender. The raise_... helpers let
 * derived code raise the same events with prebuilt arguments. Disposal detaches the event handlers
 * before base cleanup runs.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;

using Oca.Occ.DataTypes;

using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Sampling;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.Proxies.Agents.Events;
using Oca.Occ.Proxies.Events;




namespace Oca.Occ.Proxies.Agents.Events
{
	public partial class OcaMediaClockEventHandler : OcaAgentEventHandler
	{
		public event EventHandler<OcaMediaClockTypeChangedEventArgs> TypeChanged;
		/// <summary>
		/// Reads the event into a local before the null test, so an unsubscribe on another thread
		/// between the test and the call cannot leave a null delegate to invoke. With no
		/// subscribers nothing happens. The other raise_ helpers follow the same pattern.
		/// </summary>
		protected void raise_TypeChanged(Object sender, OcaMediaClockTypeChangedEventArgs e)
		{
			EventHandler<OcaMediaClockTypeChangedEventArgs> handler = this.TypeChanged;
			if (null != handler) 
			{
				handler(sender, e); // dispatch event 
			}
		}
		
		public event EventHandler<OcaMediaClockDomainIDChangedEventArgs> DomainIDChanged;
		protected void raise_DomainIDChanged(Object sender, OcaMediaClockDomainIDChangedEventArgs e)
		{
			EventHandler<OcaMediaClockDomainIDChangedEventArgs> handler = this.DomainIDChanged;
			if (null != handler) 
			{
				handler(sender, e); // dispatch event 
			}
		}
		
		public event EventHandler<OcaMediaClockCurrentRateChangedEventArgs> CurrentRateChanged;
		protected void raise_CurrentRateChanged(Object sender, OcaMediaClockCurrentRateChangedEventArgs e)
		{
			EventHandler<OcaMediaClockCurrentRateChangedEventArgs> handler = this.CurrentRateChanged;
			if (null != handler) 
			{
				handler(sender, e); // dispatch event 
			}
		}
		
		public event EventHandler<OcaMediaClockLockStateChangedEventArgs> LockStateChanged;
		protected void raise_LockStateChanged(Object sender, OcaMediaClockLockStateChangedEventArgs e)
		{
			EventHandler<OcaMediaClockLockStateChangedEventArgs> handler = this.LockStateChanged;
			if (null != handler) 
			{
				handler(sender, e); // dispatch event 
			}
		}

		/// <summary>
		/// Native media-clock event-handler object. Native upcasts it to OcaRoot* so the base class
		/// can work with it without knowing the concrete native type.
		/// </summary>
		private unsafe global::OcaNative.OcaMediaClockProxy.EventHandler* m_native;
		
		protected unsafe override global::OcaNative.OcaRoot* Native
		{
			get
			{
				return (global::OcaNative.OcaRoot*) m_native;
			}
		}

		/// <summary>
		/// The subscriber check comes before any pointer is dereferenced, so with no subscribers
		/// context is never read. With subscribers, context must point to a valid native blob for
		/// the duration of the call. Both enum arguments are narrowed to Byte and taken as the
		/// managed enums by numeric value, so the native and managed enumerations must share their
		/// numbering.
		/// </summary>
		protected unsafe void OnTypeChanged(
			ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaMediaClockType type, OcaPropertyChangeType changeType)
		{
			OcaSessionID managedSessionID = ((OcaSessionID)((UInt16) sessionID));
			EventHandler<OcaMediaClockTypeChangedEventArgs> eh = this.TypeChanged;
			if (null != eh)
			{
				OcaMediaClockTypeChangedEventArgs args = new OcaMediaClockTypeChangedEventArgs(managedSessionID
					, (Oca.Occ.DataTypes.OcaBlob)(*context)
					, (OcaONo)((UInt32) emitterONo)
					, (Oca.Occ.DataTypes.Sampling.OcaMediaClockType) ((Byte) type)
					, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType) ((Byte) changeType));

				// The sender is this managed handler, not the native object that produced the
				// notification.
				eh(this, args); // dispatch event
			}
		}

		/// <summary>
		/// The domain ID arrives by value and is wrapped in OcaUint16 directly, so only context is
		/// dereferenced here.
		/// </summary>
		protected unsafe void OnDomainIDChanged(
			ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, ushort id, OcaPropertyChangeType changeType)
		{
			OcaSessionID managedSessionID = ((OcaSessionID)((UInt16) sessionID));
			EventHandler<OcaMediaClockDomainIDChangedEventArgs> eh = this.DomainIDChanged;
			if (null != eh)
			{
				OcaMediaClockDomainIDChangedEventArgs args = new OcaMediaClockDomainIDChangedEventArgs(managedSessionID
					, (Oca.Occ.DataTypes.OcaBlob)(*context)
					, (OcaONo)((UInt32) emitterONo)
					, (Oca.Occ.DataTypes.OcaUint16) id
					, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType) ((Byte) changeType));

				eh(this, args); // dispatch event
			}
		}

		/// <summary>
		/// Unlike the other handlers, the new rate arrives as a pointer. It is dereferenced and
		/// converted to the managed OcaMediaClockRate, so rate must be non-null whenever a
		/// subscriber is attached.
		/// </summary>
		protected unsafe void OnCurrentRateChanged(
			ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaMediaClockRate* rate, OcaPropertyChangeType changeType)
		{
			OcaSessionID managedSessionID = ((OcaSessionID)((UInt16) sessionID));
			EventHandler<OcaMediaClockCurrentRateChangedEventArgs> eh = this.CurrentRateChanged;
			if (null != eh)
			{
				OcaMediaClockCurrentRateChangedEventArgs args = new OcaMediaClockCurrentRateChangedEventArgs(managedSessionID
					, (Oca.Occ.DataTypes.OcaBlob)(*context)
					, (OcaONo)((UInt32) emitterONo)
					, (Oca.Occ.DataTypes.Sampling.OcaMediaClockRate)(*rate)
					, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType) ((Byte) changeType));

				eh(this, args); // dispatch event
			}
		}

		protected unsafe void OnLockStateChanged(
			ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaMediaClockLockState lockState, OcaPropertyChangeType changeType)
		{
			OcaSessionID managedSessionID = ((OcaSessionID)((UInt16) sessionID));
			EventHandler<OcaMediaClockLockStateChangedEventArgs> eh = this.LockStateChanged;
			if (null != eh)
			{
				OcaMediaClockLockStateChangedEventArgs args = new OcaMediaClockLockStateChangedEventArgs(managedSessionID
					, (Oca.Occ.DataTypes.OcaBlob)(*context)
					, (OcaONo)((UInt32) emitterONo)
					, (Oca.Occ.DataTypes.Sampling.OcaMediaClockLockState) ((Byte) lockState)
					, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType) ((Byte) changeType));

				eh(this, args); // dispatch event
			}
		}

		/// <summary>
		/// These wrappers let other code in the same assembly reach the protected On... methods
		/// without widening their access for outside callers.
		/// </summary>
		internal unsafe void InternalOnTypeChanged(
			ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaMediaClockType type, OcaPropertyChangeType changeType)
		{
			this.OnTypeChanged(sessionID, context, emitterONo, type, changeType);
		}
		internal unsafe void InternalOnDomainIDChanged(
			ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, ushort id, OcaPropertyChangeType changeType)
		{
			this.OnDomainIDChanged(sessionID, context, emitterONo, id, changeType);
		}
		internal unsafe void InternalOnCurrentRateChanged(
			ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaMediaClockRate* rate, OcaPropertyChangeType changeType)
		{
			this.OnCurrentRateChanged(sessionID, context, emitterONo, rate, changeType);
		}
		internal unsafe void InternalOnLockStateChanged(
			ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaMediaClockLockState lockState, OcaPropertyChangeType changeType)
		{
			this.OnLockStateChanged(sessionID, context, emitterONo, lockState, changeType);
		}

		/// <summary>
		/// Set by DisposeWorker so that repeated Dispose(true) calls remove the event handlers only
		/// once.
		/// </summary>
		private bool m_bDisposed = false;

		/// <summary>
		/// Both branches call base.Dispose inside finally, so base cleanup runs even if removing
		/// handlers throws. Only the disposing branch goes through DisposeWorker and its flag; the
		/// other branch calls RemoveAllEventHandlers directly every time.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.DisposeWorker();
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
					this.RemoveAllEventHandlers();
				}
				finally
				{
					base.Dispose(disposing);
				}
			}
		}

		/// <summary>
		/// The flag is set after removal. If RemoveAllEventHandlers throws, m_bDisposed stays false
		/// and a later Dispose(true) tries again.
		/// </summary>
		private void DisposeWorker()
		{
			if (false == m_bDisposed)
			{
				this.RemoveAllEventHandlers();
			}
			m_bDisposed = true;
		}
	}
}
