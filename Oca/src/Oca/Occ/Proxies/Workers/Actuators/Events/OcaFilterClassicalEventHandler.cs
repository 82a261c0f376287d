/*
 * Carries five kinds of property-change notification from native code to managed subscribers. Each
 * notification has a private delegate field, a public event whose add and remove accessors update
 * that field under a lock, and a protected On method. The On method converts the native arguments
 * into managed wrapper types, builds the matching event-args object and calls the current
 * subscribers synchronously. Internal wrappers forward to each On method. Dispose releases the
 * native handler, reaching it either through Destroy or directly from the finalizer path, and then
 * always runs base disposal.
 */
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    /// <summary>
    /// Event handler for the OcaFilterClassical class.
    /// </summary>
    public partial class OcaFilterClassicalEventHandler : OcaActuatorEventHandler
    {
        /// <summary>
        /// Each field holds the multicast delegate behind one public event. It is null while nobody
        /// is subscribed, and the accessors below replace it with a new delegate rather than
        /// changing it in place.
        /// </summary>
        private EventHandler<OcaFilterClassicalFrequencyChangedEventArgs> m_FrequencyChanged;
        private EventHandler<OcaFilterClassicalPassbandChangedEventArgs> m_PassbandChanged;
        private EventHandler<OcaFilterClassicalShapeChangedEventArgs> m_ShapeChanged;
        private EventHandler<OcaFilterClassicalOrderChangedEventArgs> m_OrderChanged;
        private EventHandler<OcaFilterClassicalParameterChangedEventArgs> m_ParameterChanged;

        /// <summary>
        /// Set only by Destroy, which is reached from Dispose(true). The finalizer branch of
        /// Dispose neither reads nor sets it.
        /// </summary>
        private bool m_bDisposed;

        /// <summary>
        /// Native unmanaged event handler.
        /// </summary>
        unsafe private global::OcaNative.OcaFilterClassicalProxy.EventHandler* m_native;

        /// <summary>
        /// Releases the native resources unless this has already been done.
        /// </summary>
        private void Destroy()
        {
            // With this guard, repeated Dispose(true) calls release the native handler only once.
            if (!m_bDisposed)
            {
                ReleaseNative();
            }
            // Reached only if ReleaseNative returned normally or was skipped. If it throws, the
            // flag stays false and the exception leaves through Dispose, whose finally still runs
            // base.Dispose(true).
            m_bDisposed = true;
        }

        /// <summary>
        /// Raised when the emitter's Frequency property has changed.
        /// </summary>
        public event EventHandler<OcaFilterClassicalFrequencyChangedEventArgs> FrequencyChanged
        {
            // Synchronized locks on this instance, so all add and remove calls for every event of
            // this handler are serialized and no read-modify-write update of a field is lost.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Delegate.Combine treats a null field as empty. Subscribing A then B takes the
                // field from null to A to the list A,B, and subscribing A a second time appends it
                // again so it is called twice.
                m_FrequencyChanged = (EventHandler<OcaFilterClassicalFrequencyChangedEventArgs>)Delegate.Combine(m_FrequencyChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // Delegate.Remove drops the last matching occurrence and returns the field
                // unchanged when value is not subscribed. Removing the only handler leaves null,
                // which every invoking method treats as having no subscribers.
                m_FrequencyChanged = (EventHandler<OcaFilterClassicalFrequencyChangedEventArgs>)Delegate.Remove(m_FrequencyChanged, value);
            }
        }
        
        /// <summary>
        /// Raises the FrequencyChanged event.
        /// </summary>
        protected void raise_FrequencyChanged(object sender, OcaFilterClassicalFrequencyChangedEventArgs e)
        {
            // Reading the field once into a local means a remove that nulls the field after the
            // check cannot cause a null invocation. This read is not taken under the accessor
            // lock.
            EventHandler<OcaFilterClassicalFrequencyChangedEventArgs> handler = m_FrequencyChanged;
            // Handlers run synchronously on the caller's thread in subscription order, and an
            // exception from one skips the rest and reaches the caller. Unlike OnFrequencyChanged,
            // the sender is whatever the caller passes, and a null e is passed on as is.
            if (handler != null) handler(sender, e);
        }

        /// <summary>
        /// Raised when the emitter's Passband property has changed.
        /// </summary>
        public event EventHandler<OcaFilterClassicalPassbandChangedEventArgs> PassbandChanged
        {
            // Same per-instance lock as the other accessors, so a PassbandChanged subscription can
            // also wait on a FrequencyChanged one.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_PassbandChanged = (EventHandler<OcaFilterClassicalPassbandChangedEventArgs>)Delegate.Combine(m_PassbandChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_PassbandChanged = (EventHandler<OcaFilterClassicalPassbandChangedEventArgs>)Delegate.Remove(m_PassbandChanged, value);
            }
        }
        
        /// <summary>
        /// Raises the PassbandChanged event.
        /// </summary>
        protected void raise_PassbandChanged(object sender, OcaFilterClassicalPassbandChangedEventArgs e)
        {
            EventHandler<OcaFilterClassicalPassbandChangedEventArgs> handler = m_PassbandChanged;
            // Same snapshot-then-invoke pattern; with no subscribers the call does nothing.
            if (handler != null) handler(sender, e);
        }

        /// <summary>
        /// Raised when the emitter's Shape property has changed.
        /// </summary>
        public event EventHandler<OcaFilterClassicalShapeChangedEventArgs> ShapeChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // A handler added while an invocation is running is not called by that invocation,
                // because the running code holds the earlier delegate.
                m_ShapeChanged = (EventHandler<OcaFilterClassicalShapeChangedEventArgs>)Delegate.Combine(m_ShapeChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_ShapeChanged = (EventHandler<OcaFilterClassicalShapeChangedEventArgs>)Delegate.Remove(m_ShapeChanged, value);
            }
        }
        
        /// <summary>
        /// Raises the ShapeChanged event.
        /// </summary>
        protected void raise_ShapeChanged(object sender, OcaFilterClassicalShapeChangedEventArgs e)
        {
            EventHandler<OcaFilterClassicalShapeChangedEventArgs> handler = m_ShapeChanged;
            if (handler != null) handler(sender, e);
        }

        /// <summary>
        /// Raised when the emitter's Order property has changed.
        /// </summary>
        public event EventHandler<OcaFilterClassicalOrderChangedEventArgs> OrderChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_OrderChanged = (EventHandler<OcaFilterClassicalOrderChangedEventArgs>)Delegate.Combine(m_OrderChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_OrderChanged = (EventHandler<OcaFilterClassicalOrderChangedEventArgs>)Delegate.Remove(m_OrderChanged, value);
            }
        }
        
        /// <summary>
        /// Raises the OrderChanged event.
        /// </summary>
        protected void raise_OrderChanged(object sender, OcaFilterClassicalOrderChangedEventArgs e)
        {
            EventHandler<OcaFilterClassicalOrderChangedEventArgs> handler = m_OrderChanged;
            // Raises OrderChanged with a caller-chosen sender and arguments, bypassing any
            // conversion from native types.
            if (handler != null) handler(sender, e);
        }

        /// <summary>
        /// Raised when the emitter's Parameter property has changed.
        /// </summary>
        public event EventHandler<OcaFilterClassicalParameterChangedEventArgs> ParameterChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_ParameterChanged = (EventHandler<OcaFilterClassicalParameterChangedEventArgs>)Delegate.Combine(m_ParameterChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_ParameterChanged = (EventHandler<OcaFilterClassicalParameterChangedEventArgs>)Delegate.Remove(m_ParameterChanged, value);
            }
        }
        
        /// <summary>
        /// Raises the ParameterChanged event.
        /// </summary>
        protected void raise_ParameterChanged(object sender, OcaFilterClassicalParameterChangedEventArgs e)
        {
            EventHandler<OcaFilterClassicalParameterChangedEventArgs> handler = m_ParameterChanged;
            if (handler != null) handler(sender, e);
        }

        /// <summary>
        /// Unmanaged Native pointer.
        /// </summary>
        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get
            {
                // Hands the base class the native handler as an OcaRoot pointer. The cast only
                // reinterprets the address, so a null m_native gives a null pointer.
                return (global::OcaNative.OcaRoot*)m_native;
            }
        }

        /// <summary>
        /// Raised when the emitter's Frequency property has changed.
        /// </summary>
        protected unsafe void OnFrequencyChanged(UInt16 /* OcaSessionID */ sessionID, global::OcaNative.OcaBlob* context, UInt32 /* OcaONo */ emitterONo, float /* OcaFrequency */ frequency, global::OcaNative.OcaPropertyChangeType changeType)
        {
            // Every native argument is converted to its managed wrapper before the subscriber
            // check, so the event-args object is built even when no handler is attached.
            OcaSessionID csessionID = (OcaSessionID)sessionID;
            // The context pointer is turned into a managed OcaBlob while this method runs, and the
            // event args carry that managed value rather than the pointer.
            Oca.Occ.DataTypes.OcaBlob ccontext = (Oca.Occ.DataTypes.OcaBlob)context;
            OcaONo cemitterONo = (OcaONo)emitterONo;
            OcaFrequency cfrequency = (OcaFrequency)frequency;
            Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType cchangeType = (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType;
            OcaFilterClassicalFrequencyChangedEventArgs ev = new OcaFilterClassicalFrequencyChangedEventArgs(csessionID, ccontext, cemitterONo, cfrequency, cchangeType);

            EventHandler<OcaFilterClassicalFrequencyChangedEventArgs> handler = m_FrequencyChanged;
            if (handler != null)
            {
                // In every On method the sender is this handler instance, not the emitting object;
                // subscribers identify the emitter through the object number in the args.
                handler(this, ev);
            }
        }

        /// <summary>
        /// Raised when the emitter's Passband property has changed.
        /// </summary>
        protected unsafe void OnPassbandChanged(UInt16 /* OcaSessionID */ sessionID, global::OcaNative.OcaBlob* context, UInt32 /* OcaONo */ emitterONo, OcaFilterPassband passband, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID csessionID = (OcaSessionID)sessionID;
            Oca.Occ.DataTypes.OcaBlob ccontext = (Oca.Occ.DataTypes.OcaBlob)context;
            OcaONo cemitterONo = (OcaONo)emitterONo;
            // Converts the incoming passband value explicitly to the fully qualified worker type
            // expected by the event-args constructor.
            Oca.Occ.DataTypes.Worker.OcaFilterPassband cpassband = (Oca.Occ.DataTypes.Worker.OcaFilterPassband)passband;
            Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType cchangeType = (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType;
            OcaFilterClassicalPassbandChangedEventArgs ev = new OcaFilterClassicalPassbandChangedEventArgs(csessionID, ccontext, cemitterONo, cpassband, cchangeType);

            EventHandler<OcaFilterClassicalPassbandChangedEventArgs> handler = m_PassbandChanged;
            if (handler != null)
            {
                handler(this, ev);
            }
        }

        /// <summary>
        /// Raised when the emitter's Shape property has changed.
        /// </summary>
        protected unsafe void OnShapeChanged(UInt16 /* OcaSessionID */ sessionID, global::OcaNative.OcaBlob* context, UInt32 /* OcaONo */ emitterONo, OcaClassicalFilterShape shape, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID csessionID = (OcaSessionID)sessionID;
            Oca.Occ.DataTypes.OcaBlob ccontext = (Oca.Occ.DataTypes.OcaBlob)context;
            OcaONo cemitterONo = (OcaONo)emitterONo;
            // The shape arrives already as an enum-typed value, not a raw integer, and is cast to
            // the worker data type here.
            Oca.Occ.DataTypes.Worker.OcaClassicalFilterShape cshape = (Oca.Occ.DataTypes.Worker.OcaClassicalFilterShape)shape;
            Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType cchangeType = (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType;
            OcaFilterClassicalShapeChangedEventArgs ev = new OcaFilterClassicalShapeChangedEventArgs(csessionID, ccontext, cemitterONo, cshape, cchangeType);

            EventHandler<OcaFilterClassicalShapeChangedEventArgs> handler = m_ShapeChanged;
            if (handler != null)
            {
                handler(this, ev);
            }
        }

        /// <summary>
        /// Raised when the emitter's Order property has changed.
        /// </summary>
        protected unsafe void OnOrderChanged(UInt16 /* OcaSessionID */ sessionID, global::OcaNative.OcaBlob* context, UInt32 /* OcaONo */ emitterONo, ushort order, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID csessionID = (OcaSessionID)sessionID;
            Oca.Occ.DataTypes.OcaBlob ccontext = (Oca.Occ.DataTypes.OcaBlob)context;
            OcaONo cemitterONo = (OcaONo)emitterONo;
            // The 16-bit order is wrapped as OcaUint16, so the full 0 to 65535 range passes
            // through unchanged in value.
            OcaUint16 corder = (OcaUint16)order;
            Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType cchangeType = (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType;
            OcaFilterClassicalOrderChangedEventArgs ev = new OcaFilterClassicalOrderChangedEventArgs(csessionID, ccontext, cemitterONo, corder, cchangeType);

            EventHandler<OcaFilterClassicalOrderChangedEventArgs> handler = m_OrderChanged;
            if (handler != null)
            {
                handler(this, ev);
            }
        }

        /// <summary>
        /// Raised when the emitter's Parameter property has changed.
        /// </summary>
        protected unsafe void OnParameterChanged(UInt16 /* OcaSessionID */ sessionID, global::OcaNative.OcaBlob* context, UInt32 /* OcaONo */ emitterONo, float parameter, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID csessionID = (OcaSessionID)sessionID;
            Oca.Occ.DataTypes.OcaBlob ccontext = (Oca.Occ.DataTypes.OcaBlob)context;
            OcaONo cemitterONo = (OcaONo)emitterONo;
            // The single-precision parameter is wrapped as OcaFloat32, not as OcaFrequency as in
            // OnFrequencyChanged.
            OcaFloat32 cparameter = (OcaFloat32)parameter;
            Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType cchangeType = (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType;
            OcaFilterClassicalParameterChangedEventArgs ev = new OcaFilterClassicalParameterChangedEventArgs(csessionID, ccontext, cemitterONo, cparameter, cchangeType);

            EventHandler<OcaFilterClassicalParameterChangedEventArgs> handler = m_ParameterChanged;
            if (handler != null)
            {
                handler(this, ev);
            }
        }

        /// <summary>
        /// Raised when the emitter's Frequency property has changed.
        /// </summary>
        internal unsafe void InternalOnFrequencyChanged(UInt16 /* OcaSessionID */ sessionID, global::OcaNative.OcaBlob* context, UInt32 /* OcaONo */ emitterONo, float /* OcaFrequency */ frequency, global::OcaNative.OcaPropertyChangeType changeType)
        {
            // Forwards its arguments unchanged to the protected On method, which gives other types
            // in this assembly a way to raise the event without widening its access.
            OnFrequencyChanged(sessionID, context, emitterONo, frequency, changeType);
        }

        /// <summary>
        /// Raised when the emitter's Passband property has changed.
        /// </summary>
        internal unsafe void InternalOnPassbandChanged(UInt16 /* OcaSessionID */ sessionID, global::OcaNative.OcaBlob* context, UInt32 /* OcaONo */ emitterONo, OcaFilterPassband passband, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnPassbandChanged(sessionID, context, emitterONo, passband, changeType);
        }

        /// <summary>
        /// Raised when the emitter's Shape property has changed.
        /// </summary>
        internal unsafe void InternalOnShapeChanged(UInt16 /* OcaSessionID */ sessionID, global::OcaNative.OcaBlob* context, UInt32 /* OcaONo */ emitterONo, OcaClassicalFilterShape shape, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnShapeChanged(sessionID, context, emitterONo, shape, changeType);
        }

        /// <summary>
        /// Raised when the emitter's Order property has changed.
        /// </summary>
        internal unsafe void InternalOnOrderChanged(UInt16 /* OcaSessionID */ sessionID, global::OcaNative.OcaBlob* context, UInt32 /* OcaONo */ emitterONo, ushort order, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnOrderChanged(sessionID, context, emitterONo, order, changeType);
        }

        /// <summary>
        /// Raised when the emitter's Parameter property has changed.
        /// </summary>
        internal unsafe void InternalOnParameterChanged(UInt16 /* OcaSessionID */ sessionID, global::OcaNative.OcaBlob* context, UInt32 /* OcaONo */ emitterONo, float parameter, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnParameterChanged(sessionID, context, emitterONo, parameter, changeType);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
       [HandleProcessCorruptedStateExceptions]
       protected override void Dispose(bool disposing)
        {
            // On an explicit Dispose the release goes through Destroy, so it happens at most once
            // however often Dispose is called.
            if (disposing)
            {
                try
                {
                    Destroy();
                }
                finally
                {
                    // The finally ensures base disposal runs even when releasing the native
                    // handler throws.
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    // In the finalizer branch ReleaseNative is called directly, without the
                    // m_bDisposed check that Destroy performs.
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
