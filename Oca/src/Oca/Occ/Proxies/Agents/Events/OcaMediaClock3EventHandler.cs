/*
 * Turns native media-clock property-change notifications into managed .NET events. There are four
 * events: availability, time-source object number, offset and current rate. Each event is stored
 * in a private delegate field, and its add and remove accessors are synchronized. A notification
 * arrives through an Internal* method and is forwarded to the matching protected On* method. That
 * method converts the native arguments into managed types and calls the subscribers. Disposal
 * releases the native handler, and the m_bDisposed flag makes the managed path do this at most
 * once.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Oca.Occ;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Clocking;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Agents.Events;

namespace Oca.Occ.Proxies.Agents.Events
{
	public partial class OcaMediaClock3EventHandler : OcaAgentEventHandler
	{
		/// <summary>
		/// Handler lists behind the four events. Each is null until a first subscriber is added and
		/// becomes null again when the last one is removed, which the null checks below rely on.
		/// </summary>
		private EventHandler<OcaMediaClock3AvailabilityChangedEventArgs> m_availabilityChanged;

		private EventHandler<OcaMediaClock3TimeSourceONoChangedEventArgs> m_timeSourceONoChanged;

		private EventHandler<OcaMediaClock3OffsetChangedEventArgs> m_offsetChanged;

		private EventHandler<OcaMediaClock3CurrentRateChangedEventArgs> m_currentRateChanged;

		/// <summary>
		/// Set by DisposeManaged once ReleaseNative has returned. The finalizer path in Dispose
		/// does not consult it.
		/// </summary>
		private bool m_bDisposed;

		/// <summary>
		/// Native event handler object, which the base class sees only through Native.
		/// </summary>
		private unsafe global::OcaNative.OcaMediaClock3Proxy.EventHandler* m_native;

		public event EventHandler<OcaMediaClock3AvailabilityChangedEventArgs> AvailabilityChanged
		{
			// Synchronized locks on this instance, so concurrent adds and removes on any of the
			// four events run one at a time and no combination is lost.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
                // Delegate.Combine builds a new delegate, so adding the same handler twice makes
                // it run twice per notification.
                m_availabilityChanged = (EventHandler<OcaMediaClock3AvailabilityChangedEventArgs>)Delegate.Combine(m_availabilityChanged, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
                // Delegate.Remove drops the last matching occurrence. Removing a handler that is
                // not subscribed leaves the list unchanged, and removing the only handler sets the
                // field to null.
                m_availabilityChanged = (EventHandler<OcaMediaClock3AvailabilityChangedEventArgs>)Delegate.Remove(m_availabilityChanged, value);
			}
		}

		/// <summary>
		/// Raises the event with a caller-chosen sender and ready-made arguments, unlike
		/// OnAvailabilityChanged, which always passes this and builds the arguments itself.
		/// </summary>
		[SpecialName]
		protected void raise_AvailabilityChanged(object sender, OcaMediaClock3AvailabilityChangedEventArgs e)
		{
			// Copying the field to a local first means a concurrent remove that nulls the field
			// between the check and the call cannot cause a NullReferenceException. A handler
			// removed meanwhile may still receive this one call.
			EventHandler<OcaMediaClock3AvailabilityChangedEventArgs> availabilityChanged = m_availabilityChanged;
			if (availabilityChanged != null)
			{
				availabilityChanged(sender, e);
			}
		}

		public event EventHandler<OcaMediaClock3TimeSourceONoChangedEventArgs> TimeSourceONoChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
                m_timeSourceONoChanged = (EventHandler<OcaMediaClock3TimeSourceONoChangedEventArgs>)Delegate.Combine(m_timeSourceONoChanged, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
                m_timeSourceONoChanged = (EventHandler<OcaMediaClock3TimeSourceONoChangedEventArgs>)Delegate.Remove(m_timeSourceONoChanged, value);
			}
		}

		[SpecialName]
		protected void raise_TimeSourceONoChanged(object sender, OcaMediaClock3TimeSourceONoChangedEventArgs e)
		{
			EventHandler<OcaMediaClock3TimeSourceONoChangedEventArgs> timeSourceONoChanged = m_timeSourceONoChanged;
			if (timeSourceONoChanged != null)
			{
				timeSourceONoChanged(sender, e);
			}
		}

		public event EventHandler<OcaMediaClock3OffsetChangedEventArgs> OffsetChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
                m_offsetChanged = (EventHandler<OcaMediaClock3OffsetChangedEventArgs>)Delegate.Combine(m_offsetChanged, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
                m_offsetChanged = (EventHandler<OcaMediaClock3OffsetChangedEventArgs>)Delegate.Remove(m_offsetChanged, value);
			}
		}

		[SpecialName]
		protected void raise_OffsetChanged(object sender, OcaMediaClock3OffsetChangedEventArgs e)
		{
			EventHandler<OcaMediaClock3OffsetChangedEventArgs> offsetChanged = m_offsetChanged;
			if (offsetChanged != null)
			{
				offsetChanged(sender, e);
			}
		}

		public event EventHandler<OcaMediaClock3CurrentRateChangedEventArgs> CurrentRateChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
                m_currentRateChanged = (EventHandler<OcaMediaClock3CurrentRateChangedEventArgs>)Delegate.Combine(m_currentRateChanged, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
                m_currentRateChanged = (EventHandler<OcaMediaClock3CurrentRateChangedEventArgs>)Delegate.Remove(m_currentRateChanged, value);
			}
		}

		[SpecialName]
		protected void raise_CurrentRateChanged(object sender, OcaMediaClock3CurrentRateChangedEventArgs e)
		{
			EventHandler<OcaMediaClock3CurrentRateChangedEventArgs> currentRateChanged = m_currentRateChanged;
			if (currentRateChanged != null)
			{
				currentRateChanged(sender, e);
			}
		}

		protected unsafe override global::OcaNative.OcaRoot* Native => (global::OcaNative.OcaRoot*)m_native;

		/// <summary>
		/// Invokes subscribers synchronously on the calling thread, with this as sender. All
		/// argument conversion sits inside the null check, so no blob or event-args objects are
		/// built when nobody listens.
		/// </summary>
		protected unsafe void OnAvailabilityChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaMediaClockAvailability availability, OcaPropertyChangeType changeType)
		{
			OcaSessionID sessionID2 = (OcaSessionID)sessionID;
			EventHandler<OcaMediaClock3AvailabilityChangedEventArgs> availabilityChanged = m_availabilityChanged;
			if (availabilityChanged != null)
			{
				Oca.Occ.DataTypes.OcaBlob context2 = (Oca.Occ.DataTypes.OcaBlob)context;
				OcaONo emitterONo2 = (OcaONo)emitterONo;
				// Native enum values are carried over through their byte value: a native value of
				// 2 becomes managed value 2, whether or not the managed enum names it.
				Oca.Occ.DataTypes.Clocking.OcaMediaClockAvailability availability2 = (Oca.Occ.DataTypes.Clocking.OcaMediaClockAvailability)(byte)availability;
				Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType2 = (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)changeType;
				OcaMediaClock3AvailabilityChangedEventArgs oca = new OcaMediaClock3AvailabilityChangedEventArgs(sessionID2, context2, emitterONo2, availability2, changeType2);
				availabilityChanged(this, oca);
			}
		}

		/// <summary>
		/// Same path as availability. Both the emitter and the new time source are wrapped as
		/// OcaONo from raw uints.
		/// </summary>
		protected unsafe void OnTimeSourceONoChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, uint timeSourceONo, OcaPropertyChangeType changeType)
		{
			OcaSessionID sessionID2 = (OcaSessionID)sessionID;
			EventHandler<OcaMediaClock3TimeSourceONoChangedEventArgs> timeSourceONoChanged = m_timeSourceONoChanged;
			if (timeSourceONoChanged != null)
			{
				Oca.Occ.DataTypes.OcaBlob context2 = (Oca.Occ.DataTypes.OcaBlob)context;
				OcaONo emitterONo2 = (OcaONo)emitterONo;
				OcaONo timeSourceONo2 = (OcaONo)timeSourceONo;
				Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType2 = (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)changeType;
				OcaMediaClock3TimeSourceONoChangedEventArgs oca = new OcaMediaClock3TimeSourceONoChangedEventArgs(sessionID2, context2, emitterONo2, timeSourceONo2, changeType2);
				timeSourceONoChanged(this, oca);
			}
		}

		protected unsafe void OnOffsetChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, ulong offset, OcaPropertyChangeType changeType)
		{
			OcaSessionID sessionID2 = (OcaSessionID)sessionID;
			EventHandler<OcaMediaClock3OffsetChangedEventArgs> offsetChanged = m_offsetChanged;
			if (offsetChanged != null)
			{
				Oca.Occ.DataTypes.OcaBlob context2 = (Oca.Occ.DataTypes.OcaBlob)context;
				OcaONo emitterONo2 = (OcaONo)emitterONo;
				// The raw 64-bit offset is wrapped as OcaTimeOffset without change.
				Oca.Occ.DataTypes.Clocking.OcaTimeOffset offset2 = (Oca.Occ.DataTypes.Clocking.OcaTimeOffset)offset;
				Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType2 = (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)changeType;
				OcaMediaClock3OffsetChangedEventArgs oca = new OcaMediaClock3OffsetChangedEventArgs(sessionID2, context2, emitterONo2, offset2, changeType2);
				offsetChanged(this, oca);
			}
		}

		protected unsafe void OnCurrentRateChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaMediaClockRate* currentRate, OcaPropertyChangeType changeType)
		{
			OcaSessionID sessionID2 = (OcaSessionID)sessionID;
			EventHandler<OcaMediaClock3CurrentRateChangedEventArgs> currentRateChanged = m_currentRateChanged;
			if (currentRateChanged != null)
			{
				Oca.Occ.DataTypes.OcaBlob context2 = (Oca.Occ.DataTypes.OcaBlob)context;
				OcaONo emitterONo2 = (OcaONo)emitterONo;
				// The rate arrives as a pointer to a native struct and is converted by an explicit
				// cast before any handler runs.
				Oca.Occ.DataTypes.Sampling.OcaMediaClockRate currentRate2 = (Oca.Occ.DataTypes.Sampling.OcaMediaClockRate)currentRate;
				Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType2 = (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)changeType;
				OcaMediaClock3CurrentRateChangedEventArgs oca = new OcaMediaClock3CurrentRateChangedEventArgs(sessionID2, context2, emitterONo2, currentRate2, changeType2);
				currentRateChanged(this, oca);
			}
		}

		/// <summary>
		/// Internal entry points let other code in this assembly reach the protected On* methods,
		/// passing every argument through unchanged.
		/// </summary>
		internal unsafe void InternalOnAvailabilityChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaMediaClockAvailability availability, OcaPropertyChangeType changeType)
		{
			OnAvailabilityChanged(sessionID, context, emitterONo, availability, changeType);
		}

		internal unsafe void InternalOnTimeSourceONoChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, uint timeSourceONo, OcaPropertyChangeType changeType)
		{
			OnTimeSourceONoChanged(sessionID, context, emitterONo, timeSourceONo, changeType);
		}

		internal unsafe void InternalOnOffsetChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, ulong offset, OcaPropertyChangeType changeType)
		{
			OnOffsetChanged(sessionID, context, emitterONo, offset, changeType);
		}

		internal unsafe void InternalOnCurrentRateChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaMediaClockRate* currentRate, OcaPropertyChangeType changeType)
		{
			OnCurrentRateChanged(sessionID, context, emitterONo, currentRate, changeType);
		}

		/// <summary>
		/// With disposing true, DisposeManaged releases native state, and base.Dispose runs in the
		/// finally even if that release throws. With disposing false, the finalizer path of the
		/// dispose pattern, ReleaseNative is called directly without checking m_bDisposed.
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

		/// <summary>
		/// If ReleaseNative throws, the flag stays false, so a later Dispose(true) that reaches
		/// this method calls ReleaseNative again.
		/// </summary>
		private void DisposeManaged()
		{
			if (!m_bDisposed)
			{
				ReleaseNative();
			}
			m_bDisposed = true;
		}
	}
}
