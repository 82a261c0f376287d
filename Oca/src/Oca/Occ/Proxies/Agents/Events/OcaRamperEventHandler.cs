/*
 * Turns notifications from a native ramper proxy into managed .NET events, and calls FreeNative
 * when it is disposed. Each of the eight notifications has three parts: a private delegate field
 * exposed through a public event with explicit add/remove, a raise_ method that fires it with
 * arguments the caller supplies, and an On method. The On method converts raw native values into
 * an event-args object and fires it with this handler as sender. The InternalOn methods are
 * assembly-internal entry points that forward to the On methods unchanged. Dispose picks the
 * release path from its disposing flag, and m_bDisposed guards the ReleaseHandler path.
 */
using System;
using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using Oca.Occ.Proxies.Events;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Agent;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.Proxies.Agents.Events
{
    public partial class OcaRamperEventHandler: OcaAgentEventHandler
    {
        /// <summary>
        /// Set once ReleaseHandler has run, so a second Dispose(true) does not call FreeNative
        /// again.
        /// </summary>
        bool m_bDisposed;
        /// <summary>
        /// The native handler this object wraps. The Native property hands it to the base class as
        /// an OcaRoot pointer.
        /// </summary>
        unsafe global::OcaNative.OcaRamperProxy.EventHandler* m_native;
        /// <summary>
        /// Backing delegate for StateChanged; both raise_StateChanged and OnStateChanged invoke the
        /// listeners it holds. Each m_...Listeners field below plays the same role for its own
        /// event.
        /// </summary>
        private event EventHandler<OcaRamperStateChangedEventArgs> m_StateChangedListeners;
        public event EventHandler<OcaRamperStateChangedEventArgs> StateChanged
        {
            add { m_StateChangedListeners += value; }
            remove { m_StateChangedListeners -= value; }
        }
        /// <summary>
        /// Fires StateChanged with a sender and args the caller has already built, whereas
        /// OnStateChanged builds them from native values.
        /// </summary>
        protected void raise_StateChanged(object sender, OcaRamperStateChangedEventArgs e)
        {
            // Reading the field into a local first means a listener removed on another thread
            // between the null test and the call cannot leave a null delegate to invoke. The same
            // pattern recurs in each raise_ method.
            EventHandler<OcaRamperStateChangedEventArgs> StateChangedCopy = m_StateChangedListeners;
            // With no listeners the field is null and the event is skipped without error.
            if (StateChangedCopy != null)
            {
                StateChangedCopy(sender, e);
            }
        }
        private event EventHandler<OcaRamperRampedPropertyChangedEventArgs> m_RampedPropertyChangedListeners;
        public event EventHandler<OcaRamperRampedPropertyChangedEventArgs> RampedPropertyChanged
        {
            add { m_RampedPropertyChangedListeners += value; }
            remove { m_RampedPropertyChangedListeners -= value; }
        }
        protected void raise_RampedPropertyChanged(object sender, OcaRamperRampedPropertyChangedEventArgs e)
        {
            EventHandler<OcaRamperRampedPropertyChangedEventArgs> RampedPropertyChangedCopy = m_RampedPropertyChangedListeners;
            if (RampedPropertyChangedCopy != null)
            {
                RampedPropertyChangedCopy(sender, e);
            }
        }
        private event EventHandler<OcaRamperTimeModeChangedEventArgs> m_TimeModeChangedListeners;
        public event EventHandler<OcaRamperTimeModeChangedEventArgs> TimeModeChanged
        {
            add { m_TimeModeChangedListeners += value; }
            remove { m_TimeModeChangedListeners -= value; }
        }
        /// <summary>
        /// Like each raise_ method, this passes the caller's sender through rather than
        /// substituting this handler.
        /// </summary>
        protected void raise_TimeModeChanged(object sender, OcaRamperTimeModeChangedEventArgs e)
        {
            EventHandler<OcaRamperTimeModeChangedEventArgs> TimeModeChangedCopy = m_TimeModeChangedListeners;
            if (TimeModeChangedCopy != null)
            {
                TimeModeChangedCopy(sender, e);
            }
        }
        private event EventHandler<OcaRamperStartTimeChangedEventArgs> m_StartTimeChangedListeners;
        public event EventHandler<OcaRamperStartTimeChangedEventArgs> StartTimeChanged
        {
            add { m_StartTimeChangedListeners += value; }
            remove { m_StartTimeChangedListeners -= value; }
        }
        protected void raise_StartTimeChanged(object sender, OcaRamperStartTimeChangedEventArgs e)
        {
            EventHandler<OcaRamperStartTimeChangedEventArgs> StartTimeChangedCopy = m_StartTimeChangedListeners;
            if (StartTimeChangedCopy != null)
            {
                StartTimeChangedCopy(sender, e);
            }
        }
        private event EventHandler<OcaRamperDurationChangedEventArgs> m_DurationChangedListeners;
        public event EventHandler<OcaRamperDurationChangedEventArgs> DurationChanged
        {
            add { m_DurationChangedListeners += value; }
            remove { m_DurationChangedListeners -= value; }
        }
        protected void raise_DurationChanged(object sender, OcaRamperDurationChangedEventArgs e)
        {
            EventHandler<OcaRamperDurationChangedEventArgs> DurationChangedCopy = m_DurationChangedListeners;
            if (DurationChangedCopy != null)
            {
                DurationChangedCopy(sender, e);
            }
        }
        private event EventHandler<OcaRamperInterpolationLawChangedEventArgs> m_InterpolationLawChangedListeners;
        public event EventHandler<OcaRamperInterpolationLawChangedEventArgs> InterpolationLawChanged
        {
            add { m_InterpolationLawChangedListeners += value; }
            remove { m_InterpolationLawChangedListeners -= value; }
        }
        protected void raise_InterpolationLawChanged(object sender, OcaRamperInterpolationLawChangedEventArgs e)
        {
            EventHandler<OcaRamperInterpolationLawChangedEventArgs> InterpolationLawChangedCopy = m_InterpolationLawChangedListeners;
            if (InterpolationLawChangedCopy != null)
            {
                InterpolationLawChangedCopy(sender, e);
            }
        }
        private event EventHandler<OcaRamperGoalChangedEventArgs> m_GoalChangedListeners;
        public event EventHandler<OcaRamperGoalChangedEventArgs> GoalChanged
        {
            add { m_GoalChangedListeners += value; }
            remove { m_GoalChangedListeners -= value; }
        }
        protected void raise_GoalChanged(object sender, OcaRamperGoalChangedEventArgs e)
        {
            EventHandler<OcaRamperGoalChangedEventArgs> GoalChangedCopy = m_GoalChangedListeners;
            if (GoalChangedCopy != null)
            {
                GoalChangedCopy(sender, e);
            }
        }
        private event EventHandler<OcaRamperRampEndEventArgs> m_RampEndListeners;
        public event EventHandler<OcaRamperRampEndEventArgs> RampEnd
        {
            add { m_RampEndListeners += value; }
            remove { m_RampEndListeners -= value; }
        }
        protected void raise_RampEnd(object sender, OcaRamperRampEndEventArgs e)
        {
            EventHandler<OcaRamperRampEndEventArgs> RampEndCopy = m_RampEndListeners;
            if (RampEndCopy != null)
            {
                RampEndCopy(sender, e);
            }
        }
        /// <summary>
        /// Fetches the native RampEnd event ID and converts it to a managed OcaEventID on every
        /// read; nothing is cached.
        /// </summary>
        public static unsafe OcaEventID RampEndEventID
        {
            get { return OcaProxyTypeConverter.OcaEventID(global::OcaNative.OcaRamperProxy.Event.RampEndEventID); }
        }
        /// <summary>
        /// Overrides the base class's root pointer by casting m_native, so base-class code that
        /// works on OcaRoot* addresses this ramper handler.
        /// </summary>
        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get { return (global::OcaNative.OcaRoot*)m_native; }
        }
        /// <summary>
        /// Builds managed args from raw native values: the session ID, context blob pointer,
        /// emitter object number, state and change type each go through OcaProxyTypeConverter. The
        /// sender is always this handler.
        /// </summary>
        protected unsafe void OnStateChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, OcaRamperState state, OcaPropertyChangeType changeType)
        {
            // The listener list is captured before the args are built, so a listener added while
            // the conversions run is not called for this notification.
            EventHandler<OcaRamperStateChangedEventArgs> handler = m_StateChangedListeners;
            // The args object is built even when no listener is attached, so the conversions run
            // for every notification.
            OcaRamperStateChangedEventArgs args =
                new OcaRamperStateChangedEventArgs(OcaProxyTypeConverter.OcaSessionID(sessionID), OcaProxyTypeConverter.OcaBlob(context), OcaProxyTypeConverter.OcaONo(emitterONo), OcaProxyTypeConverter.OcaRamperState(state), OcaProxyTypeConverter.OcaPropertyChangeType(changeType));
            if (null != handler)
            {
                handler(this, args);
            }
        }
        /// <summary>
        /// The native property pointer is converted by OcaProxyTypeConverter.OcaProperty along with
        /// the common fields.
        /// </summary>
        protected unsafe void OnRampedPropertyChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaProperty* property, OcaPropertyChangeType changeType)
        {
            EventHandler<OcaRamperRampedPropertyChangedEventArgs> handler = m_RampedPropertyChangedListeners;
            OcaRamperRampedPropertyChangedEventArgs args =
                new OcaRamperRampedPropertyChangedEventArgs(OcaProxyTypeConverter.OcaSessionID(sessionID), OcaProxyTypeConverter.OcaBlob(context), OcaProxyTypeConverter.OcaONo(emitterONo), OcaProxyTypeConverter.OcaProperty(property), OcaProxyTypeConverter.OcaPropertyChangeType(changeType));
            if (null != handler)
            {
                handler(this, args);
            }
        }
        protected unsafe void OnTimeModeChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, OcaRamperTimeMode timeMode, OcaPropertyChangeType changeType)
        {
            EventHandler<OcaRamperTimeModeChangedEventArgs> handler = m_TimeModeChangedListeners;
            OcaRamperTimeModeChangedEventArgs args =
                new OcaRamperTimeModeChangedEventArgs(OcaProxyTypeConverter.OcaSessionID(sessionID), OcaProxyTypeConverter.OcaBlob(context), OcaProxyTypeConverter.OcaONo(emitterONo), OcaProxyTypeConverter.OcaRamperTimeMode(timeMode), OcaProxyTypeConverter.OcaPropertyChangeType(changeType));
            if (null != handler)
            {
                handler(this, args);
            }
        }
        /// <summary>
        /// The start time arrives as a raw UInt64 and becomes an OcaTimeOfDay through an explicit
        /// cast, not through OcaProxyTypeConverter.
        /// </summary>
        protected unsafe void OnStartTimeChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, UInt64 startTime, OcaPropertyChangeType changeType)
        {
            EventHandler<OcaRamperStartTimeChangedEventArgs> handler = m_StartTimeChangedListeners;
            OcaRamperStartTimeChangedEventArgs args =
                new OcaRamperStartTimeChangedEventArgs(OcaProxyTypeConverter.OcaSessionID(sessionID), OcaProxyTypeConverter.OcaBlob(context), OcaProxyTypeConverter.OcaONo(emitterONo), (OcaTimeOfDay)startTime, OcaProxyTypeConverter.OcaPropertyChangeType(changeType));
            if (null != handler)
            {
                handler(this, args);
            }
        }
        /// <summary>
        /// The duration arrives as a Single and is cast explicitly to OcaTimeInterval.
        /// </summary>
        protected unsafe void OnDurationChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, Single duration, OcaPropertyChangeType changeType)
        {
            EventHandler<OcaRamperDurationChangedEventArgs> handler = m_DurationChangedListeners;
            OcaRamperDurationChangedEventArgs args =
                new OcaRamperDurationChangedEventArgs(OcaProxyTypeConverter.OcaSessionID(sessionID), OcaProxyTypeConverter.OcaBlob(context), OcaProxyTypeConverter.OcaONo(emitterONo), (OcaTimeInterval)duration, OcaProxyTypeConverter.OcaPropertyChangeType(changeType));
            if (null != handler)
            {
                handler(this, args);
            }
        }
        /// <summary>
        /// The law goes through OcaProxyTypeConverter.OcaRamperInterpolationLaw, just as state and
        /// time mode do in their handlers.
        /// </summary>
        protected unsafe void OnInterpolationLawChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, OcaRamperInterpolationLaw law, OcaPropertyChangeType changeType)
        {
            EventHandler<OcaRamperInterpolationLawChangedEventArgs> handler = m_InterpolationLawChangedListeners;
            OcaRamperInterpolationLawChangedEventArgs args =
                new OcaRamperInterpolationLawChangedEventArgs(OcaProxyTypeConverter.OcaSessionID(sessionID), OcaProxyTypeConverter.OcaBlob(context), OcaProxyTypeConverter.OcaONo(emitterONo), OcaProxyTypeConverter.OcaRamperInterpolationLaw(law), OcaProxyTypeConverter.OcaPropertyChangeType(changeType));
            if (null != handler)
            {
                handler(this, args);
            }
        }
        /// <summary>
        /// The goal double is cast to OcaFloat64 rather than converted.
        /// </summary>
        protected unsafe void OnGoalChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, double goal, OcaPropertyChangeType changeType)
        {
            EventHandler<OcaRamperGoalChangedEventArgs> handler = m_GoalChangedListeners;
            OcaRamperGoalChangedEventArgs args =
                new OcaRamperGoalChangedEventArgs(OcaProxyTypeConverter.OcaSessionID(sessionID), OcaProxyTypeConverter.OcaBlob(context), OcaProxyTypeConverter.OcaONo(emitterONo), (OcaFloat64)goal, OcaProxyTypeConverter.OcaPropertyChangeType(changeType));
            if (null != handler)
            {
                handler(this, args);
            }
        }
        /// <summary>
        /// MarshalAs U1 treats complete as a one-byte boolean when the call crosses the native
        /// boundary. complete then selects OcaBoolean true or false, and unlike the other
        /// notifications this one carries no change type.
        /// </summary>
        protected unsafe void OnRampEnd(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, [MarshalAs(UnmanagedType.U1)] bool complete)
        {
            EventHandler<OcaRamperRampEndEventArgs> handler = m_RampEndListeners;
            OcaRamperRampEndEventArgs args =
                new OcaRamperRampEndEventArgs(OcaProxyTypeConverter.OcaSessionID(sessionID), OcaProxyTypeConverter.OcaBlob(context), OcaProxyTypeConverter.OcaONo(emitterONo), complete ? ((OcaBoolean)true) : ((OcaBoolean)false));
            if (null != handler)
            {
                handler(this, args);
            }
        }
        /// <summary>
        /// Internal forwarder so code in this assembly can reach the protected OnStateChanged. The
        /// InternalOn methods below do the same for their events, passing every argument through
        /// untouched.
        /// </summary>
        internal unsafe void InternalOnStateChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, OcaRamperState state, OcaPropertyChangeType changeType)
        {
            OnStateChanged(sessionID, context, emitterONo, state, changeType);
        }
        internal unsafe void InternalOnRampedPropertyChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaProperty* property, OcaPropertyChangeType changeType)
        {
            OnRampedPropertyChanged(sessionID, context, emitterONo, property, changeType);
        }
        internal unsafe void InternalOnTimeModeChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, OcaRamperTimeMode timeMode, OcaPropertyChangeType changeType)
        {
            OnTimeModeChanged(sessionID, context, emitterONo, timeMode, changeType);
        }
        internal unsafe void InternalOnStartTimeChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, UInt64 startTime, OcaPropertyChangeType changeType)
        {
            OnStartTimeChanged(sessionID, context, emitterONo, startTime, changeType);
        }
        internal unsafe void InternalOnDurationChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, Single duration, OcaPropertyChangeType changeType)
        {
            OnDurationChanged(sessionID, context, emitterONo, duration, changeType);
        }
        internal unsafe void InternalOnInterpolationLawChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, OcaRamperInterpolationLaw law, OcaPropertyChangeType changeType)
        {
            OnInterpolationLawChanged(sessionID, context, emitterONo, law, changeType);
        }
        internal unsafe void InternalOnGoalChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, double goal, OcaPropertyChangeType changeType)
        {
            OnGoalChanged(sessionID, context, emitterONo, goal, changeType);
        }
        internal unsafe void InternalOnRampEnd(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, [MarshalAs(UnmanagedType.U1)] bool complete)
        {
            OnRampEnd(sessionID, context, emitterONo, complete);
        }
        /// <summary>
        /// The attribute lets exceptions that signal corrupted process state, such as access
        /// violations from native code, reach this method's try/finally handling on runtimes that
        /// honour it.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // In the usual dispose pattern, disposing is true for an explicit Dispose call and
            // false from a finalizer. The two branches free the native handler differently.
            if (disposing)
            {
                try
                {
                    // ReleaseHandler frees the native handler only if it has not already done so.
                    ReleaseHandler();
                    // The return stops the explicit-dispose path from falling through to the
                    // direct FreeNative call below. The finally block still runs first.
                    return;
                }
                finally
                {
                    // Runs whether ReleaseHandler succeeds or throws, so the base class always
                    // completes its own disposal.
                    base.Dispose(true);
                }
            }
            try
            {
                // On this path FreeNative is called directly rather than through ReleaseHandler.
                FreeNative();
            }
            finally
            {
                // base.Dispose(false) runs even if FreeNative throws.
                base.Dispose(false);
            }
        }
        /// <summary>
        /// The first call frees the native handler and sets m_bDisposed, and later calls do
        /// nothing. The flag is set after FreeNative returns, so if FreeNative throws, the flag
        /// stays false.
        /// </summary>
        private void ReleaseHandler()
        {
            if (!m_bDisposed)
                FreeNative();

            m_bDisposed = true;
        }
    }
}
