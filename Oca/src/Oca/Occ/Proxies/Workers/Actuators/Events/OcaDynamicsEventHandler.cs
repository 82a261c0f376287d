/*
 * Bridges change notifications for a dynamics worker from a native OCA proxy into .NET events.
 * Native code reaches the internal InternalOn* entry points with raw values: a session number, a
 * blob pointer, an object number, the new property value and a change type. Each entry point
 * forwards to a protected On* method. That method converts every raw argument to its managed OCA
 * type, builds an event-args object and invokes the matching public event with this handler as
 * sender. The raise_* methods let a caller fire the same events with its own sender and arguments.
 * Disposal releases the native object and then hands off to the base class.
 */
namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    using System;
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Worker;

    public partial class OcaDynamicsEventHandler : OcaActuatorEventHandler
    {
        /// <summary>
        /// Guards the managed dispose path so ReleaseNative runs at most once through the
        /// parameterless Dispose. It is set after the first call whether or not the release went
        /// through.
        /// </summary>
        private bool m_bDisposed;
        /// <summary>
        /// Typed pointer to the native dynamics event-handler object. The Native property passes it
        /// to the base class as an OcaRoot pointer, so it has to stay valid for as long as the base
        /// class or the callbacks use this instance.
        /// </summary>
        unsafe private global::OcaNative.OcaDynamicsProxy.EventHandler* m_native;

        /// <summary>
        /// Managed-side release used by Dispose(true). On the first call it releases the native
        /// object, and on later calls it only sets the flag again. This keeps a double Dispose from
        /// releasing the same native pointer twice.
        /// </summary>
        private void Dispose()
        {
            if (!m_bDisposed)
            {
                ReleaseNative();
            }
            // Set outside the if so the flag is true after any call, including the first. If
            // ReleaseNative throws, the flag is not reached, and the exception goes to
            // Dispose(bool), whose finally still runs base disposal.
            m_bDisposed = true;
        }

        /// <summary>
        /// Raised when the dynamics triggered state changes. When fired from the native side
        /// through OnTriggeredChanged, the sender is this handler and the arguments carry the
        /// session, subscription context, emitting object number, new boolean value and change
        /// type.
        /// </summary>
        public event EventHandler<OcaDynamicsTriggeredChangedEventArgs> TriggeredChanged;
        /// <summary>
        /// Fires TriggeredChanged with any sender and arguments the caller supplies, without going
        /// through native conversion. With no subscribers, the call does nothing. All of the
        /// raise_* methods below follow this same pattern for their own event.
        /// </summary>
        protected void raise_TriggeredChanged(object sender, OcaDynamicsTriggeredChangedEventArgs e)
        {
            // The delegate is copied to a local before the null test. If the last subscriber
            // detaches between the test and the call, the invocation still uses the non-null
            // snapshot instead of throwing a NullReferenceException.
            EventHandler<OcaDynamicsTriggeredChangedEventArgs> handler = this.TriggeredChanged;
            if (handler != null)
            {
                handler(sender, e);
                return;
            }
        }

        /// <summary>
        /// DynamicGainChanged, DynamicGainCeilingChanged and DynamicGainFloorChanged all use
        /// OcaDynamicsDynamicGainChangedEventArgs. A subscriber can tell the three apart only by
        /// which event it attached to, not by the arguments.
        /// </summary>
        public event EventHandler<OcaDynamicsDynamicGainChangedEventArgs> DynamicGainChanged;
        protected void raise_DynamicGainChanged(object sender, OcaDynamicsDynamicGainChangedEventArgs e)
        {
            EventHandler<OcaDynamicsDynamicGainChangedEventArgs> handler = this.DynamicGainChanged;
            if (handler != null)
            {
                handler(sender, e);
                return;
            }
        }

        /// <summary>
        /// Carries the new dynamics function as a managed OcaDynamicsFunction, converted from the
        /// native enum in OnFunctionChanged.
        /// </summary>
        public event EventHandler<OcaDynamicsFunctionChangedEventArgs> FunctionChanged;
        protected void raise_FunctionChanged(object sender, OcaDynamicsFunctionChangedEventArgs e)
        {
            EventHandler<OcaDynamicsFunctionChangedEventArgs> handler = this.FunctionChanged;
            if (handler != null)
            {
                handler(sender, e);
                return;
            }
        }

        /// <summary>
        /// Carries the new ratio as OcaFloat32, converted from a plain float in OnRatioChanged.
        /// </summary>
        public event EventHandler<OcaDynamicsRatioChangedEventArgs> RatioChanged;
        protected void raise_RatioChanged(object sender, OcaDynamicsRatioChangedEventArgs e)
        {
            EventHandler<OcaDynamicsRatioChangedEventArgs> handler = this.RatioChanged;
            if (handler != null)
            {
                handler(sender, e);
                return;
            }
        }

        /// <summary>
        /// Carries the new threshold as OcaDBr. Its native value arrives by pointer rather than by
        /// value, unlike the scalar properties.
        /// </summary>
        public event EventHandler<OcaDynamicsThresholdChangedEventArgs> ThresholdChanged;
        protected void raise_ThresholdChanged(object sender, OcaDynamicsThresholdChangedEventArgs e)
        {
            EventHandler<OcaDynamicsThresholdChangedEventArgs> handler = this.ThresholdChanged;
            if (handler != null)
            {
                handler(sender, e);
                return;
            }
        }

        /// <summary>
        /// Carries the unit used to present the threshold, converted from the native
        /// OcaPresentationUnit enum.
        /// </summary>
        public event EventHandler<OcaDynamicsThresholdPresentationUnitsChangedEventArgs> ThresholdPresentationUnitsChanged;
        protected void raise_ThresholdPresentationUnitsChanged(object sender, OcaDynamicsThresholdPresentationUnitsChangedEventArgs e)
        {
            EventHandler<OcaDynamicsThresholdPresentationUnitsChangedEventArgs> handler = this.ThresholdPresentationUnitsChanged;
            if (handler != null)
            {
                handler(sender, e);
                return;
            }
        }

        /// <summary>
        /// Carries the level detection law, converted from the native OcaLevelDetectionLaw enum.
        /// </summary>
        public event EventHandler<OcaDynamicsDetectionLawChangedEventArgs> DetectionLawChanged;
        protected void raise_DetectionLawChanged(object sender, OcaDynamicsDetectionLawChangedEventArgs e)
        {
            EventHandler<OcaDynamicsDetectionLawChangedEventArgs> handler = this.DetectionLawChanged;
            if (handler != null)
            {
                handler(sender, e);
                return;
            }
        }

        /// <summary>
        /// AttackTimeChanged, ReleaseTimeChanged and HoldTimeChanged all use
        /// OcaDynamicsTimeChangedEventArgs with an OcaTimeInterval value. The event a handler is
        /// attached to is what tells it which time changed.
        /// </summary>
        public event EventHandler<OcaDynamicsTimeChangedEventArgs> AttackTimeChanged;
        protected void raise_AttackTimeChanged(object sender, OcaDynamicsTimeChangedEventArgs e)
        {
            EventHandler<OcaDynamicsTimeChangedEventArgs> handler = this.AttackTimeChanged;
            if (handler != null)
            {
                handler(sender, e);
                return;
            }
        }

        public event EventHandler<OcaDynamicsTimeChangedEventArgs> ReleaseTimeChanged;
        protected void raise_ReleaseTimeChanged(object sender, OcaDynamicsTimeChangedEventArgs e)
        {
            EventHandler<OcaDynamicsTimeChangedEventArgs> handler = this.ReleaseTimeChanged;
            if (handler != null)
            {
                handler(sender, e);
                return;
            }
        }

        public event EventHandler<OcaDynamicsTimeChangedEventArgs> HoldTimeChanged;
        protected void raise_HoldTimeChanged(object sender, OcaDynamicsTimeChangedEventArgs e)
        {
            EventHandler<OcaDynamicsTimeChangedEventArgs> handler = this.HoldTimeChanged;
            if (handler != null)
            {
                handler(sender, e);
                return;
            }
        }

        /// <summary>
        /// Same argument type as DynamicGainChanged, but raised only from
        /// OnDynamicGainCeilingChanged.
        /// </summary>
        public event EventHandler<OcaDynamicsDynamicGainChangedEventArgs> DynamicGainCeilingChanged;
        protected void raise_DynamicGainCeilingChanged(object sender, OcaDynamicsDynamicGainChangedEventArgs e)
        {
            EventHandler<OcaDynamicsDynamicGainChangedEventArgs> handler = this.DynamicGainCeilingChanged;
            if (handler != null)
            {
                handler(sender, e);
                return;
            }
        }

        /// <summary>
        /// Same argument type as DynamicGainChanged, but raised only from
        /// OnDynamicGainFloorChanged.
        /// </summary>
        public event EventHandler<OcaDynamicsDynamicGainChangedEventArgs> DynamicGainFloorChanged;
        protected void raise_DynamicGainFloorChanged(object sender, OcaDynamicsDynamicGainChangedEventArgs e)
        {
            EventHandler<OcaDynamicsDynamicGainChangedEventArgs> handler = this.DynamicGainFloorChanged;
            if (handler != null)
            {
                handler(sender, e);
                return;
            }
        }

        /// <summary>
        /// Carries the knee parameter as OcaFloat32, converted from a plain float in
        /// OnKneeParameterChanged.
        /// </summary>
        public event EventHandler<OcaDynamicsKneeParameterChangedEventArgs> KneeParameterChanged;
        protected void raise_KneeParameterChanged(object sender, OcaDynamicsKneeParameterChangedEventArgs e)
        {
            EventHandler<OcaDynamicsKneeParameterChangedEventArgs> handler = this.KneeParameterChanged;
            if (handler != null)
            {
                handler(sender, e);
                return;
            }
        }

        /// <summary>
        /// Gives the base class the native object through its root type, so shared base-class code
        /// can work on it without knowing it is a dynamics handler.
        /// </summary>
        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get
            {
                // A plain pointer cast with no null test. After the native object is released,
                // whatever m_native still holds is what the base class receives.
                return (global::OcaNative.OcaRoot*)this.m_native;
            }
        }

        /// <summary>
        /// Converts one native triggered-state notification into a TriggeredChanged event. The
        /// delegate is read first, and the arguments are always built, even when nobody is
        /// subscribed. The boolean is marshalled as a single byte (U1) to match the native
        /// callback's one-byte bool.
        /// </summary>
        protected unsafe void OnTriggeredChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] Boolean triggered, global::OcaNative.OcaPropertyChangeType changeType)
        {
            // The raw 16-bit session number becomes the managed OcaSessionID, so subscribers can
            // tell which session the notification came from.
            OcaSessionID session = (OcaSessionID)sessionID;
            global::System.EventHandler<OcaDynamicsTriggeredChangedEventArgs> handler = this.TriggeredChanged;
            OcaDynamicsTriggeredChangedEventArgs args;
            OcaBlob subscriptionContext;
            OcaONo emitter;
            OcaBoolean propertyValue;
            OcaPropertyChangeType propertyChangeType;
            // The native context pointer is converted to a managed OcaBlob through that type's
            // explicit conversion. This is the subscription context passed back to the subscriber.
            subscriptionContext = (OcaBlob)context;
            // The 32-bit emitter number becomes an OcaONo identifying the object whose property
            // changed.
            emitter = (OcaONo)emitterONo;
            // The native bool is wrapped as OcaBoolean, the property value type that the triggered
            // event arguments expect.
            propertyValue = (OcaBoolean)triggered;
            // The change type is converted and stored in the local inside the argument list, so
            // the constructor receives the converted value. The local is not read again.
            args = new OcaDynamicsTriggeredChangedEventArgs(session, subscriptionContext, emitter, propertyValue, propertyChangeType = (OcaPropertyChangeType)changeType);
            // Tests the snapshot taken at the top, so subscribers added or removed after that read
            // do not affect this notification.
            if (handler != null)
            {
                // The sender is always this handler rather than a native object, so subscribers
                // can compare it with the instance they attached to.
                handler(this, args);
                return;
            }
        }

        /// <summary>
        /// Same flow as OnTriggeredChanged. The gain arrives as a float and is wrapped as OcaDB
        /// before being passed to the dynamic gain event arguments.
        /// </summary>
        protected unsafe void OnDynamicGainChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, float gain, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID session = (OcaSessionID)sessionID;
            global::System.EventHandler<OcaDynamicsDynamicGainChangedEventArgs> handler = this.DynamicGainChanged;
            OcaDynamicsDynamicGainChangedEventArgs args;
            OcaBlob subscriptionContext;
            OcaONo emitter;
            OcaDB propertyValue;
            OcaPropertyChangeType propertyChangeType;
            subscriptionContext = (OcaBlob)context;
            emitter = (OcaONo)emitterONo;
            propertyValue = (OcaDB)gain;
            args = new OcaDynamicsDynamicGainChangedEventArgs(session, subscriptionContext, emitter, propertyValue, propertyChangeType = (OcaPropertyChangeType)changeType);
            if (handler != null)
            {
                handler(this, args);
                return;
            }
        }

        /// <summary>
        /// Same flow, but there is no property-value local. The native dynamics function enum is
        /// cast to the managed OcaDynamicsFunction directly inside the constructor call.
        /// </summary>
        protected unsafe void OnFunctionChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaDynamicsFunction dynamicsFunction, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID session = (OcaSessionID)sessionID;
            global::System.EventHandler<OcaDynamicsFunctionChangedEventArgs> handler = this.FunctionChanged;
            OcaDynamicsFunctionChangedEventArgs args;
            OcaBlob subscriptionContext;
            OcaONo emitter;
            OcaPropertyChangeType propertyChangeType;
            subscriptionContext = (OcaBlob)context;
            emitter = (OcaONo)emitterONo;
            args = new OcaDynamicsFunctionChangedEventArgs(session, subscriptionContext, emitter, (OcaDynamicsFunction)dynamicsFunction, propertyChangeType = (OcaPropertyChangeType)changeType);
            if (handler != null)
            {
                handler(this, args);
                return;
            }
        }

        /// <summary>
        /// Converts a ratio notification. The float ratio is wrapped as OcaFloat32 and delivered
        /// through RatioChanged.
        /// </summary>
        protected unsafe void OnRatioChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, float ratio, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID session = (OcaSessionID)sessionID;
            global::System.EventHandler<OcaDynamicsRatioChangedEventArgs> handler = this.RatioChanged;
            OcaDynamicsRatioChangedEventArgs args;
            OcaBlob subscriptionContext;
            OcaONo emitter;
            OcaFloat32 propertyValue;
            OcaPropertyChangeType propertyChangeType;
            subscriptionContext = (OcaBlob)context;
            emitter = (OcaONo)emitterONo;
            propertyValue = (OcaFloat32)ratio;
            args = new OcaDynamicsRatioChangedEventArgs(session, subscriptionContext, emitter, propertyValue, propertyChangeType = (OcaPropertyChangeType)changeType);
            if (handler != null)
            {
                handler(this, args);
                return;
            }
        }

        /// <summary>
        /// Converts a threshold notification. Unlike the scalar callbacks, the threshold arrives as
        /// a pointer to a native OcaDBr, and an explicit conversion turns that pointer into the
        /// managed value.
        /// </summary>
        protected unsafe void OnThresholdChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaDBr* threshold, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID session = (OcaSessionID)sessionID;
            global::System.EventHandler<OcaDynamicsThresholdChangedEventArgs> handler = this.ThresholdChanged;
            OcaDynamicsThresholdChangedEventArgs args;
            OcaBlob subscriptionContext;
            OcaONo emitter;
            OcaDBr propertyValue;
            OcaPropertyChangeType propertyChangeType;
            subscriptionContext = (OcaBlob)context;
            emitter = (OcaONo)emitterONo;
            // This conversion reads the native threshold through the pointer, so the pointer must
            // still be valid while this callback runs.
            propertyValue = (OcaDBr)threshold;
            args = new OcaDynamicsThresholdChangedEventArgs(session, subscriptionContext, emitter, propertyValue, propertyChangeType = (OcaPropertyChangeType)changeType);
            if (handler != null)
            {
                handler(this, args);
                return;
            }
        }

        /// <summary>
        /// Converts a threshold presentation-unit notification. The native enum is cast to the
        /// managed OcaPresentationUnit inline, in the same way as OnFunctionChanged.
        /// </summary>
        protected unsafe void OnThresholdPresentationUnitsChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaPresentationUnit thresholdPresentationUnits, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID session = (OcaSessionID)sessionID;
            global::System.EventHandler<OcaDynamicsThresholdPresentationUnitsChangedEventArgs> handler = this.ThresholdPresentationUnitsChanged;
            OcaDynamicsThresholdPresentationUnitsChangedEventArgs args;
            OcaBlob subscriptionContext;
            OcaONo emitter;
            OcaPropertyChangeType propertyChangeType;
            subscriptionContext = (OcaBlob)context;
            emitter = (OcaONo)emitterONo;
            args = new OcaDynamicsThresholdPresentationUnitsChangedEventArgs(session, subscriptionContext, emitter, (OcaPresentationUnit)thresholdPresentationUnits, propertyChangeType = (OcaPropertyChangeType)changeType);
            if (handler != null)
            {
                handler(this, args);
                return;
            }
        }

        /// <summary>
        /// Converts a detection-law notification. The native OcaLevelDetectionLaw is cast inline to
        /// its managed counterpart before being passed to the event arguments.
        /// </summary>
        protected unsafe void OnDetectionLawChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaLevelDetectionLaw detectionLaw, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID session = (OcaSessionID)sessionID;
            global::System.EventHandler<OcaDynamicsDetectionLawChangedEventArgs> handler = this.DetectionLawChanged;
            OcaDynamicsDetectionLawChangedEventArgs args;
            OcaBlob subscriptionContext;
            OcaONo emitter;
            OcaPropertyChangeType propertyChangeType;
            subscriptionContext = (OcaBlob)context;
            emitter = (OcaONo)emitterONo;
            args = new OcaDynamicsDetectionLawChangedEventArgs(session, subscriptionContext, emitter, (OcaLevelDetectionLaw)detectionLaw, propertyChangeType = (OcaPropertyChangeType)changeType);
            if (handler != null)
            {
                handler(this, args);
                return;
            }
        }

        /// <summary>
        /// Converts an attack-time notification. The float time becomes an OcaTimeInterval and is
        /// delivered only through AttackTimeChanged.
        /// </summary>
        protected unsafe void OnAttackTimeChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, float time, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID session = (OcaSessionID)sessionID;
            global::System.EventHandler<OcaDynamicsTimeChangedEventArgs> handler = this.AttackTimeChanged;
            OcaDynamicsTimeChangedEventArgs args;
            OcaBlob subscriptionContext;
            OcaONo emitter;
            OcaTimeInterval propertyValue;
            OcaPropertyChangeType propertyChangeType;
            subscriptionContext = (OcaBlob)context;
            emitter = (OcaONo)emitterONo;
            propertyValue = (OcaTimeInterval)time;
            args = new OcaDynamicsTimeChangedEventArgs(session, subscriptionContext, emitter, propertyValue, propertyChangeType = (OcaPropertyChangeType)changeType);
            if (handler != null)
            {
                handler(this, args);
                return;
            }
        }

        /// <summary>
        /// Same conversion as OnAttackTimeChanged, but it raises ReleaseTimeChanged.
        /// </summary>
        protected unsafe void OnReleaseTimeChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, float time, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID session = (OcaSessionID)sessionID;
            global::System.EventHandler<OcaDynamicsTimeChangedEventArgs> handler = this.ReleaseTimeChanged;
            OcaDynamicsTimeChangedEventArgs args;
            OcaBlob subscriptionContext;
            OcaONo emitter;
            OcaTimeInterval propertyValue;
            OcaPropertyChangeType propertyChangeType;
            subscriptionContext = (OcaBlob)context;
            emitter = (OcaONo)emitterONo;
            propertyValue = (OcaTimeInterval)time;
            args = new OcaDynamicsTimeChangedEventArgs(session, subscriptionContext, emitter, propertyValue, propertyChangeType = (OcaPropertyChangeType)changeType);
            if (handler != null)
            {
                handler(this, args);
                return;
            }
        }

        /// <summary>
        /// Same conversion as OnAttackTimeChanged, but it raises HoldTimeChanged.
        /// </summary>
        protected unsafe void OnHoldTimeChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, float time, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID session = (OcaSessionID)sessionID;
            global::System.EventHandler<OcaDynamicsTimeChangedEventArgs> handler = this.HoldTimeChanged;
            OcaDynamicsTimeChangedEventArgs args;
            OcaBlob subscriptionContext;
            OcaONo emitter;
            OcaTimeInterval propertyValue;
            OcaPropertyChangeType propertyChangeType;
            subscriptionContext = (OcaBlob)context;
            emitter = (OcaONo)emitterONo;
            propertyValue = (OcaTimeInterval)time;
            args = new OcaDynamicsTimeChangedEventArgs(session, subscriptionContext, emitter, propertyValue, propertyChangeType = (OcaPropertyChangeType)changeType);
            if (handler != null)
            {
                handler(this, args);
                return;
            }
        }

        /// <summary>
        /// Same gain conversion as OnDynamicGainChanged, but it reads and invokes
        /// DynamicGainCeilingChanged.
        /// </summary>
        protected unsafe void OnDynamicGainCeilingChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, float gain, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID session = (OcaSessionID)sessionID;
            global::System.EventHandler<OcaDynamicsDynamicGainChangedEventArgs> handler = this.DynamicGainCeilingChanged;
            OcaDynamicsDynamicGainChangedEventArgs args;
            OcaBlob subscriptionContext;
            OcaONo emitter;
            OcaDB propertyValue;
            OcaPropertyChangeType propertyChangeType;
            subscriptionContext = (OcaBlob)context;
            emitter = (OcaONo)emitterONo;
            propertyValue = (OcaDB)gain;
            args = new OcaDynamicsDynamicGainChangedEventArgs(session, subscriptionContext, emitter, propertyValue, propertyChangeType = (OcaPropertyChangeType)changeType);
            if (handler != null)
            {
                handler(this, args);
                return;
            }
        }

        /// <summary>
        /// Same gain conversion as OnDynamicGainChanged, but it reads and invokes
        /// DynamicGainFloorChanged.
        /// </summary>
        protected unsafe void OnDynamicGainFloorChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, float gain, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID session = (OcaSessionID)sessionID;
            global::System.EventHandler<OcaDynamicsDynamicGainChangedEventArgs> handler = this.DynamicGainFloorChanged;
            OcaDynamicsDynamicGainChangedEventArgs args;
            OcaBlob subscriptionContext;
            OcaONo emitter;
            OcaDB propertyValue;
            OcaPropertyChangeType propertyChangeType;
            subscriptionContext = (OcaBlob)context;
            emitter = (OcaONo)emitterONo;
            propertyValue = (OcaDB)gain;
            args = new OcaDynamicsDynamicGainChangedEventArgs(session, subscriptionContext, emitter, propertyValue, propertyChangeType = (OcaPropertyChangeType)changeType);
            if (handler != null)
            {
                handler(this, args);
                return;
            }
        }

        /// <summary>
        /// Converts a knee-parameter notification. The float is wrapped as OcaFloat32 and delivered
        /// through KneeParameterChanged.
        /// </summary>
        protected unsafe void OnKneeParameterChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, float kneeParameter, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID session = (OcaSessionID)sessionID;
            global::System.EventHandler<OcaDynamicsKneeParameterChangedEventArgs> handler = this.KneeParameterChanged;
            OcaDynamicsKneeParameterChangedEventArgs args;
            OcaBlob subscriptionContext;
            OcaONo emitter;
            OcaFloat32 propertyValue;
            OcaPropertyChangeType propertyChangeType;
            subscriptionContext = (OcaBlob)context;
            emitter = (OcaONo)emitterONo;
            propertyValue = (OcaFloat32)kneeParameter;
            args = new OcaDynamicsKneeParameterChangedEventArgs(session, subscriptionContext, emitter, propertyValue, propertyChangeType = (OcaPropertyChangeType)changeType);
            if (handler != null)
            {
                handler(this, args);
                return;
            }
        }

        /// <summary>
        /// Internal entry point that forwards its arguments unchanged to the protected On* method,
        /// so callers elsewhere in this assembly can deliver a notification. Each InternalOn*
        /// method below does the same for its own property, and its parameter list must match its
        /// On* counterpart exactly.
        /// </summary>
        internal unsafe void InternalOnTriggeredChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] Boolean triggered, global::OcaNative.OcaPropertyChangeType changeType)
        {
            this.OnTriggeredChanged(sessionID, context, emitterONo, triggered, changeType);
        }

        internal unsafe void InternalOnDynamicGainChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, float gain, global::OcaNative.OcaPropertyChangeType changeType)
        {
            this.OnDynamicGainChanged(sessionID, context, emitterONo, gain, changeType);
        }

        internal unsafe void InternalOnFunctionChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaDynamicsFunction dynamicsFunction, global::OcaNative.OcaPropertyChangeType changeType)
        {
            this.OnFunctionChanged(sessionID, context, emitterONo, dynamicsFunction, changeType);
        }

        internal unsafe void InternalOnRatioChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, float ratio, global::OcaNative.OcaPropertyChangeType changeType)
        {
            this.OnRatioChanged(sessionID, context, emitterONo, ratio, changeType);
        }

        /// <summary>
        /// The threshold pointer is passed through untouched, and it is dereferenced only later,
        /// during the conversion in OnThresholdChanged.
        /// </summary>
        internal unsafe void InternalOnThresholdChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaDBr* threshold, global::OcaNative.OcaPropertyChangeType changeType)
        {
            this.OnThresholdChanged(sessionID, context, emitterONo, threshold, changeType);
        }

        internal unsafe void InternalOnThresholdPresentationUnitsChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaPresentationUnit thresholdPresentationUnits, global::OcaNative.OcaPropertyChangeType changeType)
        {
            this.OnThresholdPresentationUnitsChanged(sessionID, context, emitterONo, thresholdPresentationUnits, changeType);
        }

        internal unsafe void InternalOnDetectionLawChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaLevelDetectionLaw detectionLaw, global::OcaNative.OcaPropertyChangeType changeType)
        {
            this.OnDetectionLawChanged(sessionID, context, emitterONo, detectionLaw, changeType);
        }

        internal unsafe void InternalOnAttackTimeChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, float time, global::OcaNative.OcaPropertyChangeType changeType)
        {
            this.OnAttackTimeChanged(sessionID, context, emitterONo, time, changeType);
        }

        internal unsafe void InternalOnReleaseTimeChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, float time, global::OcaNative.OcaPropertyChangeType changeType)
        {
            this.OnReleaseTimeChanged(sessionID, context, emitterONo, time, changeType);
        }

        internal unsafe void InternalOnHoldTimeChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, float time, global::OcaNative.OcaPropertyChangeType changeType)
        {
            this.OnHoldTimeChanged(sessionID, context, emitterONo, time, changeType);
        }

        internal unsafe void InternalOnDynamicGainCeilingChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, float gain, global::OcaNative.OcaPropertyChangeType changeType)
        {
            this.OnDynamicGainCeilingChanged(sessionID, context, emitterONo, gain, changeType);
        }

        internal unsafe void InternalOnDynamicGainFloorChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, float gain, global::OcaNative.OcaPropertyChangeType changeType)
        {
            this.OnDynamicGainFloorChanged(sessionID, context, emitterONo, gain, changeType);
        }

        internal unsafe void InternalOnKneeParameterChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, float kneeParameter, global::OcaNative.OcaPropertyChangeType changeType)
        {
            this.OnKneeParameterChanged(sessionID, context, emitterONo, kneeParameter, changeType);
        }

        /// <summary>
        /// Asks the runtime to deliver corrupted-state exceptions, such as access violations raised
        /// in native release code, to this method's exception handling. This lets the finally
        /// blocks below still run base disposal.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.Dispose();
                }
                finally
                {
                    // Runs in a finally so the base class is disposed even when releasing the
                    // native object throws.
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    // On this path the release happens without checking m_bDisposed.
                    this.ReleaseNative();
                }
                finally
                {
                    // Base disposal runs with false even when ReleaseNative throws, mirroring the
                    // managed path above.
                    base.Dispose(false);
                }
            }
        }
    }
}
