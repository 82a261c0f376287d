/*
 * Exposes eight matrix property-change notifications (X, Y, XSize, YSize, Members, Proxy,
 * PortsPerRow, PortsPerColumn) as .NET events over a native matrix event handler. Each
 * notification takes the same path: an internal InternalOn method forwards to a protected On
 * method. That method converts the native session ID, context blob, emitter object number, new
 * value and change type into a managed event-args object, then invokes the subscribers with this
 * handler as the sender. Subscriptions live in private backing delegates whose add and remove
 * accessors lock the instance. The raise_ methods are a second way to fire the same delegates,
 * with a sender the caller chooses. Disposal releases the native handler before handing over to
 * the base class.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.BlockMatrix;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.Proxies.Workers.Events;
using System.Collections.Generic;

namespace Oca.Occ.Proxies.Workers.BlockMatrix.Events
{

	/// <summary>
	/// Matrix event handler.
	/// </summary>
	public partial class OcaMatrixEventHandler : OcaWorkerEventHandler
	{
		/// <summary>
		/// Backing delegate for XChanged. It is null while nobody is subscribed, which both
		/// raise_XChanged and OnXChanged check before invoking.
		/// </summary>
		private event EventHandler<OcaMatrixCoordinateChangedEventArgs> XChangedEvent;

		/// <summary>
		/// The new modifier hides any same-named event inherited from the base handler, so only
		/// code that sees this class's type reaches this subscription list.
		/// </summary>
		public new event EventHandler<OcaMatrixCoordinateChangedEventArgs> XChanged
		{
			// Synchronized on an instance accessor locks on this object, so concurrent add and
			// remove calls can't overwrite each other's read-modify-write of the backing delegate.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				// Delegate.Combine returns a new multicast delegate and leaves the old one
				// unchanged. Adding the same handler twice makes it run twice per notification.
				this.XChangedEvent = (EventHandler<OcaMatrixCoordinateChangedEventArgs>)EventHandler<OcaMatrixCoordinateChangedEventArgs>.Combine(this.XChangedEvent, value);			
			}
		
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				// Delegate.Remove drops the last matching entry from the invocation list and
				// yields null once none remain. Removing a handler that was never added leaves the
				// list as it was.
				this.XChangedEvent = (EventHandler<OcaMatrixCoordinateChangedEventArgs>)EventHandler<OcaMatrixCoordinateChangedEventArgs>.Remove(this.XChangedEvent, value);
			}
		}

		/// <summary>
		/// Raises the XChanged event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The event data.</param>
		[System.Runtime.CompilerServices.SpecialName]
		protected void raise_XChanged(object sender, OcaMatrixCoordinateChangedEventArgs e)
		{
		
			// The field is copied to a local first, so an unsubscribe on another thread between
			// the null check and the call can't turn the call into a null dereference. A handler
			// removed after the copy may still get this one notification.
			EventHandler<OcaMatrixCoordinateChangedEventArgs> ev = this.XChangedEvent;
			
			if (ev != null)
			{
				// Handlers run in subscription order on the calling thread. An exception from one
				// handler stops the remaining ones and propagates to the caller.
				ev.Invoke(sender, e);
			}
		}

		/// <summary>
		/// Backing delegate for YChanged, kept and locked exactly like the X one.
		/// </summary>
		private event EventHandler<OcaMatrixCoordinateChangedEventArgs> YChangedEvent;

		public new event EventHandler<OcaMatrixCoordinateChangedEventArgs> YChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.YChangedEvent = (EventHandler<OcaMatrixCoordinateChangedEventArgs>)EventHandler<OcaMatrixCoordinateChangedEventArgs>.Combine(this.YChangedEvent, value);			
			}
		
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.YChangedEvent = (EventHandler<OcaMatrixCoordinateChangedEventArgs>)EventHandler<OcaMatrixCoordinateChangedEventArgs>.Remove(this.YChangedEvent, value);
			}
		}

		/// <summary>
		/// Raises the YChanged event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The event data.</param>
		[System.Runtime.CompilerServices.SpecialName]
		protected void raise_YChanged(object sender, OcaMatrixCoordinateChangedEventArgs e)
		{
		
			EventHandler<OcaMatrixCoordinateChangedEventArgs> ev = this.YChangedEvent;
			
			if (ev != null)
			{
				ev.Invoke(sender, e);
			}
		}

		/// <summary>
		/// XSizeChanged and YSizeChanged reuse the coordinate args type, so a size arrives in the
		/// same shape as an X or Y position.
		/// </summary>
		private event EventHandler<OcaMatrixCoordinateChangedEventArgs> XSizeChangedEvent;

		public new event EventHandler<OcaMatrixCoordinateChangedEventArgs> XSizeChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.XSizeChangedEvent = (EventHandler<OcaMatrixCoordinateChangedEventArgs>)EventHandler<OcaMatrixCoordinateChangedEventArgs>.Combine(this.XSizeChangedEvent, value);			
			}
		
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.XSizeChangedEvent = (EventHandler<OcaMatrixCoordinateChangedEventArgs>)EventHandler<OcaMatrixCoordinateChangedEventArgs>.Remove(this.XSizeChangedEvent, value);
			}
		}

		/// <summary>
		/// Raises the XSizeChanged event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The event data.</param>
		[System.Runtime.CompilerServices.SpecialName]
		protected void raise_XSizeChanged(object sender, OcaMatrixCoordinateChangedEventArgs e)
		{
		
			EventHandler<OcaMatrixCoordinateChangedEventArgs> ev = this.XSizeChangedEvent;
			
			if (ev != null)
			{
				ev.Invoke(sender, e);
			}
		}

		private event EventHandler<OcaMatrixCoordinateChangedEventArgs> YSizeChangedEvent;

		public new event EventHandler<OcaMatrixCoordinateChangedEventArgs> YSizeChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.YSizeChangedEvent = (EventHandler<OcaMatrixCoordinateChangedEventArgs>)EventHandler<OcaMatrixCoordinateChangedEventArgs>.Combine(this.YSizeChangedEvent, value);			
			}
		
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.YSizeChangedEvent = (EventHandler<OcaMatrixCoordinateChangedEventArgs>)EventHandler<OcaMatrixCoordinateChangedEventArgs>.Remove(this.YSizeChangedEvent, value);
			}
		}

		/// <summary>
		/// Raises the YSizeChanged event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The event data.</param>
		[System.Runtime.CompilerServices.SpecialName]
		protected void raise_YSizeChanged(object sender, OcaMatrixCoordinateChangedEventArgs e)
		{
		
			EventHandler<OcaMatrixCoordinateChangedEventArgs> ev = this.YSizeChangedEvent;
			
			if (ev != null)
			{
				ev.Invoke(sender, e);
			}
		}

		/// <summary>
		/// MembersChanged carries a converted member list rather than a single coordinate, hence
		/// its own args type.
		/// </summary>
		private event EventHandler<OcaMatrixMembersChangedEventArgs> MembersChangedEvent;

		public new event EventHandler<OcaMatrixMembersChangedEventArgs> MembersChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.MembersChangedEvent = (EventHandler<OcaMatrixMembersChangedEventArgs>)EventHandler<OcaMatrixMembersChangedEventArgs>.Combine(this.MembersChangedEvent, value);			
			}
		
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.MembersChangedEvent = (EventHandler<OcaMatrixMembersChangedEventArgs>)EventHandler<OcaMatrixMembersChangedEventArgs>.Remove(this.MembersChangedEvent, value);
			}
		}

		/// <summary>
		/// Raises the MembersChanged event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The event data.</param>
		[System.Runtime.CompilerServices.SpecialName]
		protected void raise_MembersChanged(object sender, OcaMatrixMembersChangedEventArgs e)
		{
		
			EventHandler<OcaMatrixMembersChangedEventArgs> ev = this.MembersChangedEvent;
			
			if (ev != null)
			{
				ev.Invoke(sender, e);
			}
		}

		/// <summary>
		/// ProxyChanged reports an object number, so its args wrap an OcaONo rather than a
		/// coordinate.
		/// </summary>
		private event EventHandler<OcaMatrixProxyChangedEventArgs> ProxyChangedEvent;

		public new event EventHandler<OcaMatrixProxyChangedEventArgs> ProxyChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.ProxyChangedEvent = (EventHandler<OcaMatrixProxyChangedEventArgs>)EventHandler<OcaMatrixProxyChangedEventArgs>.Combine(this.ProxyChangedEvent, value);			
			}
		
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.ProxyChangedEvent = (EventHandler<OcaMatrixProxyChangedEventArgs>)EventHandler<OcaMatrixProxyChangedEventArgs>.Remove(this.ProxyChangedEvent, value);
			}
		}

		/// <summary>
		/// Raises the ProxyChanged event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The event data.</param>
		[System.Runtime.CompilerServices.SpecialName]
		protected void raise_ProxyChanged(object sender, OcaMatrixProxyChangedEventArgs e)
		{
		
			EventHandler<OcaMatrixProxyChangedEventArgs> ev = this.ProxyChangedEvent;
			
			if (ev != null)
			{
				ev.Invoke(sender, e);
			}
		}

		/// <summary>
		/// Both ports-per events share OcaMatrixPortsChangedEventArgs and carry a one-byte count.
		/// </summary>
		private event EventHandler<OcaMatrixPortsChangedEventArgs> PortsPerRowChangedEvent;

		public new event EventHandler<OcaMatrixPortsChangedEventArgs> PortsPerRowChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.PortsPerRowChangedEvent = (EventHandler<OcaMatrixPortsChangedEventArgs>)EventHandler<OcaMatrixPortsChangedEventArgs>.Combine(this.PortsPerRowChangedEvent, value);			
			}
		
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.PortsPerRowChangedEvent = (EventHandler<OcaMatrixPortsChangedEventArgs>)EventHandler<OcaMatrixPortsChangedEventArgs>.Remove(this.PortsPerRowChangedEvent, value);
			}
		}

		/// <summary>
		/// Raises the PortsPerRowChanged event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The event data.</param>
		[System.Runtime.CompilerServices.SpecialName]
		protected void raise_PortsPerRowChanged(object sender, OcaMatrixPortsChangedEventArgs e)
		{
		
			EventHandler<OcaMatrixPortsChangedEventArgs> ev = this.PortsPerRowChangedEvent;
			
			if (ev != null)
			{
				ev.Invoke(sender, e);
			}
		}

		private event EventHandler<OcaMatrixPortsChangedEventArgs> PortsPerColumnChangedEvent;

		public new event EventHandler<OcaMatrixPortsChangedEventArgs> PortsPerColumnChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.PortsPerColumnChangedEvent = (EventHandler<OcaMatrixPortsChangedEventArgs>)EventHandler<OcaMatrixPortsChangedEventArgs>.Combine(this.PortsPerColumnChangedEvent, value);			
			}
		
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.PortsPerColumnChangedEvent = (EventHandler<OcaMatrixPortsChangedEventArgs>)EventHandler<OcaMatrixPortsChangedEventArgs>.Remove(this.PortsPerColumnChangedEvent, value);
			}
		}

		/// <summary>
		/// Raises the PortsPerColumnChanged event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The event data.</param>
		[System.Runtime.CompilerServices.SpecialName]
		protected void raise_PortsPerColumnChanged(object sender, OcaMatrixPortsChangedEventArgs e)
		{
		
			EventHandler<OcaMatrixPortsChangedEventArgs> ev = this.PortsPerColumnChangedEvent;
			
			if (ev != null)
			{
				ev.Invoke(sender, e);
			}
		}

		/// <summary>
		/// Set once the managed dispose path has released the native handler, so repeated Dispose
		/// calls release it only once.
		/// </summary>
		private bool m_bDisposed;

		/// <summary>
		/// Pointer to the native matrix event handler behind this wrapper. The base class reaches
		/// it only through Native.
		/// </summary>
		private unsafe global::OcaNative.OcaMatrixProxy.EventHandler* m_native;

        /// <summary>
        /// Gives the base class the native object typed as its root type. The pointer cast keeps
        /// the same address.
        /// </summary>
        unsafe protected override global::OcaNative.OcaRoot* Native
    	{
            get { return (global::OcaNative.OcaRoot*)m_native; }
        }

/// <summary>
/// Entry point for an X-coordinate change. The native arguments are turned into managed types
/// before any subscriber check, so the conversion runs even when nobody listens.
/// </summary>
unsafe protected void OnXChanged(ushort sessionID, global::OcaNative.OcaBlob * context, uint emitterONo, ushort x, OcaPropertyChangeType changeType)
		{
            OcaSessionID sessionIDManaged = (OcaSessionID)sessionID;
			// Snapshot of the subscriber list, taken before the args are built. A subscription
			// added during the conversion misses this notification.
			EventHandler<OcaMatrixCoordinateChangedEventArgs> ev = this.XChangedEvent;
			// The 16-bit X value becomes an OcaMatrixCoordinate, the emitter's 32-bit number
			// becomes an OcaONo, and the context pointer goes through the explicit conversion to
			// the managed OcaBlob type.
			OcaMatrixCoordinateChangedEventArgs eventArgs = new OcaMatrixCoordinateChangedEventArgs(sessionIDManaged, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (OcaMatrixCoordinate)x, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);

			if (ev != null)
			{
				// Unlike raise_XChanged, the sender here is always this handler, so subscribers
				// see which handler object delivered the change.
				ev.Invoke(this, eventArgs);
			}
		}

/// <summary>
/// Same conversion as OnXChanged, carrying the new Y value.
/// </summary>
unsafe protected void OnYChanged(ushort sessionID, global::OcaNative.OcaBlob * context, uint emitterONo, ushort y, OcaPropertyChangeType changeType)
		{
            OcaSessionID sessionIDManaged = (OcaSessionID)sessionID;
			EventHandler<OcaMatrixCoordinateChangedEventArgs> ev = this.YChangedEvent;
			OcaMatrixCoordinateChangedEventArgs eventArgs = new OcaMatrixCoordinateChangedEventArgs(sessionIDManaged, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (OcaMatrixCoordinate)y, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);

			if (ev != null)
			{
				ev.Invoke(this, eventArgs);
			}
		}

/// <summary>
/// Same conversion again; the new size travels as an OcaMatrixCoordinate, just like a position.
/// </summary>
unsafe protected void OnXSizeChanged(ushort sessionID, global::OcaNative.OcaBlob * context, uint emitterONo, ushort xSize, OcaPropertyChangeType changeType)
		{
            OcaSessionID sessionIDManaged = (OcaSessionID)sessionID;
			EventHandler<OcaMatrixCoordinateChangedEventArgs> ev = this.XSizeChangedEvent;
			OcaMatrixCoordinateChangedEventArgs eventArgs = new OcaMatrixCoordinateChangedEventArgs(sessionIDManaged, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (OcaMatrixCoordinate)xSize, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);

			if (ev != null)
			{
				ev.Invoke(this, eventArgs);
			}
		}

unsafe protected void OnYSizeChanged(ushort sessionID, global::OcaNative.OcaBlob * context, uint emitterONo, ushort ySize, OcaPropertyChangeType changeType)
		{
            OcaSessionID sessionIDManaged = (OcaSessionID)sessionID;
			EventHandler<OcaMatrixCoordinateChangedEventArgs> ev = this.YSizeChangedEvent;
			OcaMatrixCoordinateChangedEventArgs eventArgs = new OcaMatrixCoordinateChangedEventArgs(sessionIDManaged, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (OcaMatrixCoordinate)ySize, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);

			if (ev != null)
			{
				ev.Invoke(this, eventArgs);
			}
		}

/// <summary>
/// Members arrive as a pointer to a native list. NativeListConverter turns it into a managed
/// collection before the args are created, and that conversion also runs when there are no
/// subscribers.
/// </summary>
unsafe protected void OnMembersChanged(ushort sessionID, global::OcaNative.OcaBlob * context, uint emitterONo, global::OcaNative.NativeMatrixMembers * members, OcaPropertyChangeType changeType)
		{
            OcaSessionID sessionIDManaged = (OcaSessionID)sessionID;
			EventHandler<OcaMatrixMembersChangedEventArgs> ev = this.MembersChangedEvent;
			OcaMatrixMembersChangedEventArgs eventArgs = new OcaMatrixMembersChangedEventArgs(sessionIDManaged, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, NativeListConverter.ConvertNativeToManaged(members, true), (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);

			if (ev != null)
			{
				ev.Invoke(this, eventArgs);
			}
		}

/// <summary>
/// The proxy value is a 32-bit object number, cast to OcaONo like the emitter.
/// </summary>
unsafe protected void OnProxyChanged(ushort sessionID, global::OcaNative.OcaBlob * context, uint emitterONo, uint proxy, OcaPropertyChangeType changeType)
		{
            OcaSessionID sessionIDManaged = (OcaSessionID)sessionID;
			EventHandler<OcaMatrixProxyChangedEventArgs> ev = this.ProxyChangedEvent;
			OcaMatrixProxyChangedEventArgs eventArgs = new OcaMatrixProxyChangedEventArgs(sessionIDManaged, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (OcaONo)proxy, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);

			if (ev != null)
			{
				ev.Invoke(this, eventArgs);
			}
		}

/// <summary>
/// The byte count is wrapped as OcaUint8, so the reported value lies between 0 and 255.
/// </summary>
unsafe protected void OnPortsPerRowChanged(ushort sessionID, global::OcaNative.OcaBlob * context, uint emitterONo, byte portsPerRow, OcaPropertyChangeType changeType)
		{
            OcaSessionID sessionIDManaged = (OcaSessionID)sessionID;
			EventHandler<OcaMatrixPortsChangedEventArgs> ev = this.PortsPerRowChangedEvent;
			OcaMatrixPortsChangedEventArgs eventArgs = new OcaMatrixPortsChangedEventArgs(sessionIDManaged, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (OcaUint8)portsPerRow, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);

			if (ev != null)
			{
				ev.Invoke(this, eventArgs);
			}
		}

unsafe protected void OnPortsPerColumnChanged(ushort sessionID, global::OcaNative.OcaBlob * context, uint emitterONo, byte portsPerColumn, OcaPropertyChangeType changeType)
		{
            OcaSessionID sessionIDManaged = (OcaSessionID)sessionID;
			EventHandler<OcaMatrixPortsChangedEventArgs> ev = this.PortsPerColumnChangedEvent;
			OcaMatrixPortsChangedEventArgs eventArgs = new OcaMatrixPortsChangedEventArgs(sessionIDManaged, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (OcaUint8)portsPerColumn, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);

			if (ev != null)
			{
				ev.Invoke(this, eventArgs);
			}
		}

/// <summary>
/// Internal forwarder that lets other code in the assembly deliver a native X notification without
/// access to the protected method. OnXChanged isn't virtual, so this always runs the version
/// defined in this class.
/// </summary>
unsafe internal void InternalOnXChanged(ushort sessionID, global::OcaNative.OcaBlob * context, uint emitterONo, ushort x, OcaPropertyChangeType changeType)
		{
			OnXChanged(sessionID, context, emitterONo, x, changeType);
		}

unsafe internal void InternalOnYChanged(ushort sessionID, global::OcaNative.OcaBlob * context, uint emitterONo, ushort y, OcaPropertyChangeType changeType)
		{
			OnYChanged(sessionID, context, emitterONo, y, changeType);
		}

unsafe internal void InternalOnXSizeChanged(ushort sessionID, global::OcaNative.OcaBlob * context, uint emitterONo, ushort xSize, OcaPropertyChangeType changeType)
		{
			OnXSizeChanged(sessionID, context, emitterONo, xSize, changeType);
		}

unsafe internal void InternalOnYSizeChanged(ushort sessionID, global::OcaNative.OcaBlob * context, uint emitterONo, ushort ySize, OcaPropertyChangeType changeType)
		{
			OnYSizeChanged(sessionID, context, emitterONo, ySize, changeType);
		}

/// <summary>
/// Passes the native members pointer through unchanged; the conversion to a managed list happens in
/// OnMembersChanged.
/// </summary>
unsafe internal void InternalOnMembersChanged(ushort sessionID, global::OcaNative.OcaBlob * context, uint emitterONo, global::OcaNative.NativeMatrixMembers * members, OcaPropertyChangeType changeType)
		{
			OnMembersChanged(sessionID, context, emitterONo, members, changeType);
		}

unsafe internal void InternalOnProxyChanged(ushort sessionID, global::OcaNative.OcaBlob * context, uint emitterONo, uint proxy, OcaPropertyChangeType changeType)
		{
			OnProxyChanged(sessionID, context, emitterONo, proxy, changeType);
		}

unsafe internal void InternalOnPortsPerRowChanged(ushort sessionID, global::OcaNative.OcaBlob * context, uint emitterONo, byte portsPerRow, OcaPropertyChangeType changeType)
		{
			OnPortsPerRowChanged(sessionID, context, emitterONo, portsPerRow, changeType);
		}

unsafe internal void InternalOnPortsPerColumnChanged(ushort sessionID, global::OcaNative.OcaBlob * context, uint emitterONo, byte portsPerColumn, OcaPropertyChangeType changeType)
		{
			OnPortsPerColumnChanged(sessionID, context, emitterONo, portsPerColumn, changeType);
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// The attribute above opts this method into handling corrupted-state exceptions, which
			// the runtime otherwise withholds from its exception blocks. The try/finally makes
			// base.Dispose run even when releasing the native handler throws.
			try
			{
				// A true flag goes through the flag-guarded private Dispose. A false flag calls
				// DisposeNative directly, without reading or setting m_bDisposed.
				if (disposing)
				{
					Dispose();
				}
				else
				{
					DisposeNative();
				}
			}
			finally
			{
				// Runs last, so the base class tears down its own state only after this class has
				// released its native handler.
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// Releases managed and unmanaged resources held by an instance of this class
		/// </summary>
		private void Dispose()
		{
			// With the guard, a second call on the managed path skips DisposeNative.
			if (!m_bDisposed)
			{
				DisposeNative();
			}
			// Reached only after DisposeNative returns. If it throws, the flag stays false and a
			// later dispose tries the release again.
			m_bDisposed = true;
		}
    }
}
