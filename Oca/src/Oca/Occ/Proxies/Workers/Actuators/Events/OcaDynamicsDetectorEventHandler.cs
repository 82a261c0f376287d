using System;
using System.Runtime;
using System.Runtime.ExceptionServices;

using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    #region OcaDynamicsDetectorLawChangedEventArgs
    /// <summary>
    /// A class that represents event arguments for the OnLawChanged class derived by Oca.Occ.Proxies.Workers.Actuators.Events.OcaDynamicsDetectorEventHandler.
    /// </summary>
    public class OcaDynamicsDetectorLawChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Only the internal constructor sets this field, so the law cannot change after the args
        /// are built.
        /// </summary>
        private Oca.Occ.DataTypes.Worker.OcaLevelDetectionLaw m_law;

        /// <summary>
        /// DynamicsDetectorLawChanged event member: Law
        /// </summary>
        public Oca.Occ.DataTypes.Worker.OcaLevelDetectionLaw Law { get { return m_law; } }

        /// <summary>
        /// Internal, so only code in this assembly can create these args. Session, context, emitter
        /// and change type are stored by the base class.
        /// </summary>
        internal OcaDynamicsDetectorLawChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, Oca.Occ.DataTypes.Worker.OcaLevelDetectionLaw law, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_law = law;
        }
    }

    #endregion
    #region OcaDynamicsDetectorTimeChangedEventArgs
    /// <summary>
    /// A class that represents event arguments for the OnAttackTimeChanged, OnReleaseTimeChanged and OnHoldTimeChanged events of Oca.Occ.Proxies.Workers.Actuators.Events.OcaDynamicsDetectorEventHandler.
    /// </summary>
    public class OcaDynamicsDetectorTimeChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// One args type serves the attack, release and hold events. The event that was raised, not
        /// this object, tells which time changed.
        /// </summary>
        private OcaTimeInterval m_time;

        /// <summary>
        /// DynamicsDetectorTimeChanged event member: Time
        /// </summary>
        public OcaTimeInterval Time { get { return m_time; } }

        /// <summary>
        /// Stores a time that was already converted from the native float by the raiser.
        /// </summary>
        internal OcaDynamicsDetectorTimeChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaTimeInterval time, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_time = time;
        }
    }

    #endregion
    #region OcaDynamicsDetectorEventHandler
    /// <summary>
    /// A class that represents an event handler for the Oca.Occ.Proxies.Workers.Actuators.DynamicsDetector class.
    /// </summary>
    public partial class OcaDynamicsDetectorEventHandler : OcaActuatorEventHandler
    {


        // Events
        #region Events
        /// <summary>
        /// Occurs when the <see cref="Oca.Occ.Proxies.Workers.Actuators.Events.OcaDynamicsDetectorEventHandler.OnLawChanged" /> event is triggered. 
        /// </summary>
        /// <remarks>
        /// <para>
        /// The event handler receives an argument of type <see cref="Oca.Occ.Proxies.Workers.Actuators.Events.OcaDynamicsDetectorLawChangedEventArgs" />. 
        /// </para>
        /// </remarks>
        public event EventHandler<OcaDynamicsDetectorLawChangedEventArgs> LawChanged;        
        /// <summary>
        /// Occurs when the <see cref="Oca.Occ.Proxies.Workers.Actuators.Events.OcaDynamicsDetectorEventHandler.OnAttackTimeChanged" /> event is triggered. 
        /// </summary>
        /// <remarks>
        /// <para>
        /// The event handler receives an argument of type <see cref="Oca.Occ.Proxies.Workers.Actuators.Events.OcaDynamicsDetectorTimeChangedEventArgs" />. 
        /// </para>
        /// </remarks>
        public event EventHandler<OcaDynamicsDetectorTimeChangedEventArgs> AttackTimeChanged;        
        /// <summary>
        /// Occurs when the <see cref="Oca.Occ.Proxies.Workers.Actuators.Events.OcaDynamicsDetectorEventHandler.OnReleaseTimeChanged" /> event is triggered. 
        /// </summary>
        /// <remarks>
        /// <para>
        /// The event handler receives an argument of type <see cref="Oca.Occ.Proxies.Workers.Actuators.Events.OcaDynamicsDetectorTimeChangedEventArgs" />. 
        /// </para>
        /// </remarks>
        public event EventHandler<OcaDynamicsDetectorTimeChangedEventArgs> ReleaseTimeChanged;        
        /// <summary>
        /// Occurs when the <see cref="Oca.Occ.Proxies.Workers.Actuators.Events.OcaDynamicsDetectorEventHandler.OnHoldTimeChanged" /> event is triggered. 
        /// </summary>
        /// <remarks>
        /// <para>
        /// The event handler receives an argument of type <see cref="Oca.Occ.Proxies.Workers.Actuators.Events.OcaDynamicsDetectorTimeChangedEventArgs" />. 
        /// </para>
        /// </remarks>
        public event EventHandler<OcaDynamicsDetectorTimeChangedEventArgs> HoldTimeChanged;
        #endregion


        #region Dispose Pattern
        /// <summary>
        /// Guards the explicit-dispose path so that doDispose calls CloseDownUnmanagedStuff at most
        /// once.
        /// </summary>
        bool m_bDisposed;

        private void doDispose()
        {
            // If the shutdown throws, the flag is not set, so a later Dispose(true) tries again.
            if (!m_bDisposed)
                CloseDownUnmanagedStuff();
            // Setting the flag again on a repeat call does nothing, so repeat calls are harmless.
            m_bDisposed = true;
        }

        #endregion
        #region Event Handling
        /// <summary>
        /// The native event handler this object wraps. The base class reaches it only through the
        /// Native property.
        /// </summary>
        unsafe global::OcaNative.OcaDynamicsDetectorProxy.EventHandler* m_native;

        /// <summary>
        /// Returns the root object associated with this proxy object.
        /// </summary>
        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get
            {
                // The base class works in terms of OcaRoot, so the handler pointer is given to it
                // as that root type.
                return (global::OcaNative.OcaRoot*)m_native;
            }
        }

        /// <summary>
        /// Raises the <see cref="Oca.Occ.Proxies.Workers.Actuators.Events.OcaDynamicsDetectorEventHandler.LawChanged" /> event. 
        /// </summary>
        /// <remarks>
        /// <para>
        /// Notifies the worker that the value of law has changed..
        /// </para>
        /// <para>
        /// This method is the OcaDynamicsDetectorProxy.LawChanged event pass through for native code to call.
        /// It constructs event specific arguments and performs the standard .NET event swizzle.
        /// </para>
        /// </remarks>
        protected unsafe void OnLawChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaLevelDetectionLaw law, OcaPropertyChangeType changeType)
        {
            // The native callback passes a 16-bit session number, and it is turned into the
            // managed session type here.
            OcaSessionID session = (OcaSessionID)sessionID;
            // The args are built before the subscriber check, so the context pointer is converted
            // to a managed blob even when nobody is listening. Handlers only ever see managed
            // values.
            OcaDynamicsDetectorLawChangedEventArgs args = new OcaDynamicsDetectorLawChangedEventArgs(session, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (Oca.Occ.DataTypes.Worker.OcaLevelDetectionLaw)law, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);

            // Copying the delegate first means that a handler removed on another thread after the
            // null check cannot leave a null to invoke.
            EventHandler<OcaDynamicsDetectorLawChangedEventArgs> eventHandler = LawChanged;
            if (eventHandler != null)
                eventHandler(this, args);
        }
        /// <summary>
        /// Raises the <see cref="Oca.Occ.Proxies.Workers.Actuators.Events.OcaDynamicsDetectorEventHandler.AttackTimeChanged" /> event. 
        /// </summary>
        /// <remarks>
        /// <para>
        /// Notifies the worker that the value of attackTime has changed..
        /// </para>
        /// <para>
        /// This method is the OcaDynamicsDetectorProxy.AttackTimeChanged event pass through for native code to call.
        /// It constructs event specific arguments and performs the standard .NET event swizzle.
        /// </para>
        /// </remarks>
        protected unsafe void OnAttackTimeChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float time, OcaPropertyChangeType changeType)
        {
            OcaSessionID session = (OcaSessionID)sessionID;
            // The native float time becomes an OcaTimeInterval before any handler sees it.
            OcaDynamicsDetectorTimeChangedEventArgs args = new OcaDynamicsDetectorTimeChangedEventArgs(session, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (OcaTimeInterval)time, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);

            // Snapshot of the subscribers, for the same reason as in OnLawChanged.
            EventHandler<OcaDynamicsDetectorTimeChangedEventArgs> eventHandler = AttackTimeChanged;
            if (eventHandler != null)
                eventHandler(this, args);
        }
        /// <summary>
        /// Raises the <see cref="Oca.Occ.Proxies.Workers.Actuators.Events.OcaDynamicsDetectorEventHandler.ReleaseTimeChanged" /> event. 
        /// </summary>
        /// <remarks>
        /// <para>
        /// Notifies the worker that the value of releaseTime has changed..
        /// </para>
        /// <para>
        /// This method is the OcaDynamicsDetectorProxy.ReleaseTimeChanged event pass through for native code to call.
        /// It constructs event specific arguments and performs the standard .NET event swizzle.
        /// </para>
        /// </remarks>
        protected unsafe void OnReleaseTimeChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float time, OcaPropertyChangeType changeType)
        {
            OcaSessionID session = (OcaSessionID)sessionID;
            OcaDynamicsDetectorTimeChangedEventArgs args = new OcaDynamicsDetectorTimeChangedEventArgs(session, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (OcaTimeInterval)time, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);

            // Snapshot of the subscribers, so removal on another thread cannot null the delegate
            // between the check and the call.
            EventHandler<OcaDynamicsDetectorTimeChangedEventArgs> eventHandler = ReleaseTimeChanged;
            if (eventHandler != null)
                eventHandler(this, args);
        }
        /// <summary>
        /// Raises the <see cref="Oca.Occ.Proxies.Workers.Actuators.Events.OcaDynamicsDetectorEventHandler.HoldTimeChanged" /> event. 
        /// </summary>
        /// <remarks>
        /// <para>
        /// Notifies the worker that the value of holdTime has changed..
        /// </para>
        /// <para>
        /// This method is the OcaDynamicsDetectorProxy.HoldTimeChanged event pass through for native code to call.
        /// It constructs event specific arguments and performs the standard .NET event swizzle.
        /// </para>
        /// </remarks>
        protected unsafe void OnHoldTimeChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float time, OcaPropertyChangeType changeType)
        {
            OcaSessionID session = (OcaSessionID)sessionID;
            OcaDynamicsDetectorTimeChangedEventArgs args = new OcaDynamicsDetectorTimeChangedEventArgs(session, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (OcaTimeInterval)time, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);

            // Snapshot of the subscribers, so removal on another thread cannot null the delegate
            // between the check and the call.
            EventHandler<OcaDynamicsDetectorTimeChangedEventArgs> eventHandler = HoldTimeChanged;
            if (eventHandler != null)
                eventHandler(this, args);
        }

        /// <summary>
        /// Internal pass-through, so native-callback code in this assembly can reach the protected
        /// raiser. It adds no checks or conversions of its own.
        /// </summary>
        internal unsafe void InternalOnLawChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaLevelDetectionLaw law, OcaPropertyChangeType changeType)
        {
            OnLawChanged(sessionID, context, emitterONo, law, changeType);
        }
        internal unsafe void InternalOnAttackTimeChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float time, OcaPropertyChangeType changeType)
        {
            OnAttackTimeChanged(sessionID, context, emitterONo, time, changeType);
        }
        internal unsafe void InternalOnReleaseTimeChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float time, OcaPropertyChangeType changeType)
        {
            OnReleaseTimeChanged(sessionID, context, emitterONo, time, changeType);
        }
        internal unsafe void InternalOnHoldTimeChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float time, OcaPropertyChangeType changeType)
        {
            OnHoldTimeChanged(sessionID, context, emitterONo, time, changeType);
        }
        /// <summary>
        /// This overridden Dispose method is called by the parent's finalizer. 
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // The try/finally makes sure base.Dispose runs even if shutting down the native
            // handler throws.
            try
            {
                // Explicit disposal goes through doDispose and records completion. The finalizer
                // path calls CloseDownUnmanagedStuff directly and does not read or set the flag.
                if (disposing)
                    doDispose();
                else
                    CloseDownUnmanagedStuff();
            }
            finally
            {
                // Runs last, after this class's unmanaged shutdown, whichever way the dispose was
                // reached.
                base.Dispose(disposing);
            }
        }
        #endregion
    }

    #endregion
}
