/*
 * Turns numeric-observer notifications, delivered as raw native values (a ushort session, OcaBlob
 * and OcaProperty pointers, a uint object number, doubles, a float, enums), into typed .NET
 * events. Each of the eight notifications follows one path: an internal InternalOnX forwarder
 * calls the protected OnX method, which casts every argument to its Oca data type, wraps them in
 * an event-args object and invokes the matching event with this handler as sender. The raise_X
 * methods invoke the same events, but with a sender and prebuilt args chosen by the caller. Both
 * branches of Dispose(bool) end in the base Dispose, and m_bDisposed guards only the managed path.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Agent;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.EventSubscription;

namespace Oca.Occ.Proxies.Agents.Events
{
    /// <summary>
    /// Arguments for a period change: the base class keeps the session, context, emitter and change
    /// type, and this class adds only the new period, fixed at construction because there is no
    /// setter.
    /// </summary>
    public class OcaNumericObserverPeriodChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private OcaTimeInterval m_period;

        // Properties
        public OcaTimeInterval Period { get { return m_period; } }

        // Constructors
        internal OcaNumericObserverPeriodChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo,
                                                                                  OcaTimeInterval period, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            :
            base(sessionID,  context, emitterONo, changeType)
        {
            m_period = period;
        }
    }

    /// <summary>
    /// Observation arguments carry a reading but derive from OcaEventArgs, not
    /// PropertyChangedEventArgs, so they have no change type; the internal constructor means only
    /// this assembly builds them, as OnObservation does.
    /// </summary>
    public class OcaNumericObserverObservationEventArgs : Oca.Occ.Proxies.Events.OcaEventArgs
    {
        private OcaFloat64 m_reading;

        // Properties
        public OcaFloat64 Reading { get { return m_reading; } }

        // Constructors
        internal OcaNumericObserverObservationEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaFloat64 reading)
            :
            base(sessionID,  context, emitterONo)
        {
            m_reading = reading;
        }
    }
}

namespace Oca.Occ.Proxies.Agents.Events
{
    public partial class OcaNumericObserverEventHandler : OcaAgentEventHandler 
    {
        // Events
        public event System.EventHandler<OcaNumericObserverStateChangedEventArgs> StateChanged;
        /// <summary>
        /// Invokes StateChanged with whatever sender the caller passes, unlike OnStateChanged,
        /// which always passes this; with no subscribers the call does nothing.
        /// </summary>
        protected void raise_StateChanged(Object sender, Oca.Occ.Proxies.Agents.Events.OcaNumericObserverStateChangedEventArgs e)
        {
            System.EventHandler<OcaNumericObserverStateChangedEventArgs> invocationList =
                StateChanged;
            // The local copy is tested rather than the event field, so a subscriber removed on
            // another thread between the check and the call cannot cause a null invocation.
            if (invocationList != null)
            {
                // Subscribers run synchronously, in subscription order, on the calling thread; an
                // exception from one skips the rest and propagates to the caller.
                invocationList(sender, e);
            }
        }

        // Events
        public event System.EventHandler<OcaNumericObserverObservedPropertyChangedEventArgs> ObservedPropertyChanged;
        /// <summary>
        /// Same pattern as raise_StateChanged, for ObservedPropertyChanged; the remaining raise_X
        /// methods repeat it for their own events.
        /// </summary>
        protected void raise_ObservedPropertyChanged(Object sender, Oca.Occ.Proxies.Agents.Events.OcaNumericObserverObservedPropertyChangedEventArgs e)
        {
            System.EventHandler<OcaNumericObserverObservedPropertyChangedEventArgs> invocationList =
                ObservedPropertyChanged;
            if (invocationList != null)
            {
                invocationList(sender, e);
            }
        }

        // Events
        public event System.EventHandler<OcaNumericObserverThresholdChangedEventArgs> ThresholdChanged;
        protected void raise_ThresholdChanged(Object sender, Oca.Occ.Proxies.Agents.Events.OcaNumericObserverThresholdChangedEventArgs e)
        {
            System.EventHandler<OcaNumericObserverThresholdChangedEventArgs> invocationList =
                ThresholdChanged;
            if (invocationList != null)
            {
                invocationList(sender, e);
            }
        }

        // Events
        public event System.EventHandler<OcaNumericObserverOperatorChangedEventArgs> OperatorChanged;
        protected void raise_OperatorChanged(Object sender, Oca.Occ.Proxies.Agents.Events.OcaNumericObserverOperatorChangedEventArgs e)
        {
            System.EventHandler<OcaNumericObserverOperatorChangedEventArgs> invocationList =
                OperatorChanged;
            if (invocationList != null)
            {
                invocationList(sender, e);
            }
        }

        // Events
        public event System.EventHandler<OcaNumericObserverTwoWayChangedEventArgs> TwoWayChanged;
        protected void raise_TwoWayChanged(Object sender, Oca.Occ.Proxies.Agents.Events.OcaNumericObserverTwoWayChangedEventArgs e)
        {
            System.EventHandler<OcaNumericObserverTwoWayChangedEventArgs> invocationList =
                TwoWayChanged;
            if (invocationList != null)
            {
                invocationList(sender, e);
            }
        }

        // Events
        public event System.EventHandler<OcaNumericObserverHysteresisChangedEventArgs> HysteresisChanged;
        protected void raise_HysteresisChanged(Object sender, Oca.Occ.Proxies.Agents.Events.OcaNumericObserverHysteresisChangedEventArgs e)
        {
            System.EventHandler<OcaNumericObserverHysteresisChangedEventArgs> invocationList =
                HysteresisChanged;
            if (invocationList != null)
            {
                invocationList(sender, e);
            }
        }

        // Events
        public event System.EventHandler<OcaNumericObserverPeriodChangedEventArgs> PeriodChanged;
        protected void raise_PeriodChanged(Object sender, Oca.Occ.Proxies.Agents.Events.OcaNumericObserverPeriodChangedEventArgs e)
        {
            System.EventHandler<OcaNumericObserverPeriodChangedEventArgs> invocationList =
                PeriodChanged;
            if (invocationList != null)
            {
                invocationList(sender, e);
            }
        }

        // Events
        public event System.EventHandler<OcaNumericObserverObservationEventArgs> Observation;
        /// <summary>
        /// The raise method for the one event without a change type.
        /// </summary>
        protected void raise_Observation(Object sender, Oca.Occ.Proxies.Agents.Events.OcaNumericObserverObservationEventArgs e)
        {
            System.EventHandler<OcaNumericObserverObservationEventArgs> invocationList =
                Observation;
            if (invocationList != null)
            {
                invocationList(sender, e);
            }
        }

        // Declarations
        private bool m_bDisposed = false;

        // Properties
        public unsafe static Oca.Occ.DataTypes.Framework.OcaEventID ObservationEventID
        {
            // Each read calls into the native library and casts the raw result to OcaEventID; the
            // property is static, so it needs no handler instance and no native pointer.
            get { return (Oca.Occ.DataTypes.Framework.OcaEventID)global::OcaNative.OcaMessages.Native_OcaNumericObserverEventHandler_get_ObservationEventID(); }
        }

        /// <summary>
        /// Gives the base class this handler's native pointer as the common root type; it only
        /// reinterprets m_native, so it yields null while m_native is null.
        /// </summary>
        protected unsafe override global::OcaNative.OcaRoot* Native
        {
            get { return (global::OcaNative.OcaRoot*) m_native; }
        }

        /// <summary>
        /// Starts as null and is read only through Native.
        /// </summary>
        private unsafe global::OcaNative.OcaNumericObserverProxy.EventHandler* m_native = null;

        // Methods
        protected unsafe void OnStateChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaObserverState state, OcaPropertyChangeType changeType)
        {
            // Each native value is converted by an explicit cast to its Oca type, and the context
            // pointer becomes a managed OcaBlob through that type's explicit conversion before any
            // subscriber runs.
            OcaNumericObserverStateChangedEventArgs eventArgs =
                new OcaNumericObserverStateChangedEventArgs((OcaSessionID)sessionID, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (Oca.Occ.DataTypes.Agent.OcaObserverState)state, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);

            // Make a temporary copy of the EventHandler reference.
            System.EventHandler<OcaNumericObserverStateChangedEventArgs> invocationList = StateChanged;

            // With no subscribers, the args object is still built and then dropped.
            if (invocationList != null)
            {
                // The sender is always this handler, so a subscriber attached to several handlers
                // can tell which one raised the event.
                invocationList(this, eventArgs);
            }
        }
        protected unsafe void OnObservedPropertyChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaProperty* property, OcaPropertyChangeType changeType)
        {
            // The native property pointer becomes a managed OcaProperty through an explicit
            // conversion, in the same way as the context.
            OcaNumericObserverObservedPropertyChangedEventArgs eventArgs =
                new OcaNumericObserverObservedPropertyChangedEventArgs((OcaSessionID)sessionID, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (Oca.Occ.DataTypes.Framework.OcaProperty)property, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);

            // Make a temporary copy of the EventHandler reference.
            System.EventHandler<OcaNumericObserverObservedPropertyChangedEventArgs> invocationList = ObservedPropertyChanged;

            if (invocationList != null)
            {
                invocationList(this, eventArgs);
            }
        }
        protected unsafe void OnThresholdChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, double threshold, OcaPropertyChangeType changeType)
        {
            // The double threshold is wrapped as OcaFloat64; OnHysteresisChanged and OnObservation
            // convert their doubles the same way.
            OcaNumericObserverThresholdChangedEventArgs eventArgs =
                new OcaNumericObserverThresholdChangedEventArgs((OcaSessionID)sessionID, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (OcaFloat64)threshold, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);

            // Make a temporary copy of the EventHandler reference.
            System.EventHandler<OcaNumericObserverThresholdChangedEventArgs> invocationList = ThresholdChanged;

            if (invocationList != null)
            {
                invocationList(this, eventArgs);
            }
        }
        protected unsafe void OnOperatorChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaRelationalOperator oper, OcaPropertyChangeType changeType)
        {
            // The operator and the change type are cast to their enum types in the Agent and
            // EventSubscription namespaces.
            OcaNumericObserverOperatorChangedEventArgs eventArgs =
                new OcaNumericObserverOperatorChangedEventArgs((OcaSessionID)sessionID, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (Oca.Occ.DataTypes.Agent.OcaRelationalOperator)oper, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);

            // Make a temporary copy of the EventHandler reference.
            System.EventHandler<OcaNumericObserverOperatorChangedEventArgs> invocationList = OperatorChanged;

            if (invocationList != null)
            {
                invocationList(this, eventArgs);
            }
        }
        /// <summary>
        /// MarshalAs U1 makes the bool a one-byte value when marshalled, matching the declaration
        /// of InternalOnTwoWayChanged.
        /// </summary>
        protected unsafe void OnTwoWayChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, [MarshalAs(UnmanagedType.U1)] bool twoWay, OcaPropertyChangeType changeType)
        {
            // The bool is wrapped as OcaBoolean before it reaches subscribers.
            OcaNumericObserverTwoWayChangedEventArgs eventArgs =
                new OcaNumericObserverTwoWayChangedEventArgs((OcaSessionID)sessionID, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (OcaBoolean)twoWay, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);

            // Make a temporary copy of the EventHandler reference.
            System.EventHandler<OcaNumericObserverTwoWayChangedEventArgs> invocationList = TwoWayChanged;

            if (invocationList != null)
            {
                invocationList(this, eventArgs);
            }
        }
        protected unsafe void OnHysteresisChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, double hysteresis, OcaPropertyChangeType changeType)
        {
            OcaNumericObserverHysteresisChangedEventArgs eventArgs =
                new OcaNumericObserverHysteresisChangedEventArgs((OcaSessionID)sessionID, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (OcaFloat64)hysteresis, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);

            // Make a temporary copy of the EventHandler reference.
            System.EventHandler<OcaNumericObserverHysteresisChangedEventArgs> invocationList = HysteresisChanged;

            if (invocationList != null)
            {
                invocationList(this, eventArgs);
            }
        }
        protected unsafe void OnPeriodChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float period, OcaPropertyChangeType changeType)
        {
            // The period arrives as a float and is cast to OcaTimeInterval, so any unit or
            // precision handling is whatever that conversion does.
            OcaNumericObserverPeriodChangedEventArgs eventArgs =
                new OcaNumericObserverPeriodChangedEventArgs((OcaSessionID)sessionID, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (OcaTimeInterval)period, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);

            // Make a temporary copy of the EventHandler reference.
            System.EventHandler<OcaNumericObserverPeriodChangedEventArgs> invocationList = PeriodChanged;

            if (invocationList != null)
            {
                invocationList(this, eventArgs);
            }
        }
        protected unsafe void OnObservation(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, double reading)
        {
            // Unlike the property-change handlers, no change type is passed; an observation
            // reports only a reading.
            OcaNumericObserverObservationEventArgs eventArgs =
                new OcaNumericObserverObservationEventArgs((OcaSessionID)sessionID, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (OcaFloat64)reading);

            // Make a temporary copy of the EventHandler reference.
            System.EventHandler<OcaNumericObserverObservationEventArgs> invocationList = Observation;

            if (invocationList != null)
            {
                invocationList(this, eventArgs);
            }
        }

        // Interface methods for protected methods.
        internal unsafe void InternalOnStateChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaObserverState state, OcaPropertyChangeType changeType)
		{
            // These internal forwarders let other code in this assembly reach the protected OnX
            // methods, and each one passes its arguments through unchanged.
            OnStateChanged(sessionID, context, emitterONo, state, changeType);
		}
        internal unsafe void InternalOnObservedPropertyChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaProperty* property, OcaPropertyChangeType changeType)
		{
            OnObservedPropertyChanged(sessionID, context, emitterONo, property, changeType);
		}
        internal unsafe void InternalOnThresholdChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, double threshold, OcaPropertyChangeType changeType)
		{
            OnThresholdChanged(sessionID, context, emitterONo, threshold, changeType);
		}
        internal unsafe void InternalOnOperatorChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaRelationalOperator oper, OcaPropertyChangeType changeType)
		{
            OnOperatorChanged(sessionID, context, emitterONo, oper, changeType);
		}
        internal unsafe void InternalOnTwoWayChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, [MarshalAs(UnmanagedType.U1)] bool twoWay, OcaPropertyChangeType changeType)
		{
            OnTwoWayChanged(sessionID, context, emitterONo, twoWay, changeType);
		}
        internal unsafe void InternalOnHysteresisChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, double hysteresis, OcaPropertyChangeType changeType)
		{
            OnHysteresisChanged(sessionID, context, emitterONo, hysteresis, changeType);
		}
        internal unsafe void InternalOnPeriodChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float period, OcaPropertyChangeType changeType)
		{
            OnPeriodChanged(sessionID, context, emitterONo, period, changeType);
		}
        internal unsafe void InternalOnObservation(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, double reading)
		{
            OnObservation(sessionID, context, emitterONo, reading);
		}

        /// <summary>
        /// With disposing true, the managed path runs; otherwise DisposeUnmanaged is called
        /// directly. In either branch, the finally block makes sure base.Dispose still runs if the
        /// local step throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected unsafe override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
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
                    // This branch calls DisposeUnmanaged without consulting m_bDisposed.
                    DisposeUnmanaged();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }
        // Methods
        private void DisposeManaged()
        {
            // Repeated managed disposals therefore reach DisposeUnmanaged at most once.
            if (!m_bDisposed)
            {
                DisposeUnmanaged();
            }
            // The flag is set after the call, so if DisposeUnmanaged throws, it stays false and
            // the exception propagates, while the finally in Dispose still calls base.Dispose.
            m_bDisposed = true;
        }
    }
}
