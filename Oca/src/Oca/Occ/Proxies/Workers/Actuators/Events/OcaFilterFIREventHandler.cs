/*
 * Delivers three kinds of property-change notification from native code to managed subscribers.
 * Each has a delegate field, an event whose add and remove accessors update that field under a
 * per-instance lock, and a protected On method. The On method turns native arguments, including a
 * native list of floats, into managed values, builds the event args and calls subscribers
 * synchronously with this handler as sender. Internal wrappers forward to the On methods, and
 * Dispose releases the native handler before running base disposal.
 */
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes;
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    /// <summary>
    /// Event handler for the OcaFilterFIR class.
    /// </summary>
    public partial class OcaFilterFIREventHandler : OcaActuatorEventHandler
    {
        /// <summary>
        /// A null field means no subscribers. Each accessor stores a newly combined delegate, so a
        /// snapshot taken by an invoking method is never altered afterwards.
        /// </summary>
        private EventHandler<OcaFilterFIRLengthChangedEventArgs> m_LengthChanged;
        private EventHandler<OcaFilterFIRCoefficientsChangedEventArgs> m_CoefficientsChanged;
        private EventHandler<OcaFilterFIRSampleRateChangedEventArgs> m_SampleRateChanged;

        /// <summary>
        /// True after Destroy has run, which is only on the Dispose(true) path. The finalizer path
        /// does not touch it.
        /// </summary>
        private bool m_bDisposed;

        /// <summary>
        /// Native unmanaged event handler.
        /// </summary>
        unsafe private global::OcaNative.OcaFilterFIRProxy.EventHandler* m_native;

        /// <summary>
        /// Releases the native resources unless this has already been done.
        /// </summary>
        private void Destroy()
        {
            // Skips the native release on a second Dispose(true), so the release runs at most once
            // through this path.
            if (!m_bDisposed)
            {
                ReleaseNative();
            }
            // Not reached when ReleaseNative throws, so the flag stays false in that case and the
            // exception propagates.
            m_bDisposed = true;
        }

        /// <summary>
        /// Raised when the emitter's Length property has changed.
        /// </summary>
        public event EventHandler<OcaFilterFIRLengthChangedEventArgs> LengthChanged
        {
            // Locks this instance, so the accessors of all three events serialize against each
            // other.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Subscribing the same handler twice makes it run twice per notification; for
                // example, adding A, A, B gives the invocation list A,A,B.
                m_LengthChanged = (EventHandler<OcaFilterFIRLengthChangedEventArgs>)Delegate.Combine(m_LengthChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // Removing A from A,A,B leaves A,B, because only the last occurrence is removed.
                // Removing a handler that was never added leaves the field as it was.
                m_LengthChanged = (EventHandler<OcaFilterFIRLengthChangedEventArgs>)Delegate.Remove(m_LengthChanged, value);
            }
        }
        
        /// <summary>
        /// Raises the LengthChanged event.
        /// </summary>
        protected void raise_LengthChanged(object sender, OcaFilterFIRLengthChangedEventArgs e)
        {
            // Takes a local snapshot so a remove that empties the field cannot cause a null
            // invocation between the check and the call.
            EventHandler<OcaFilterFIRLengthChangedEventArgs> handler = m_LengthChanged;
            if (handler != null) handler(sender, e);
        }

        /// <summary>
        /// Raised when the emitter's Coefficients property has changed.
        /// </summary>
        public event EventHandler<OcaFilterFIRCoefficientsChangedEventArgs> CoefficientsChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_CoefficientsChanged = (EventHandler<OcaFilterFIRCoefficientsChangedEventArgs>)Delegate.Combine(m_CoefficientsChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_CoefficientsChanged = (EventHandler<OcaFilterFIRCoefficientsChangedEventArgs>)Delegate.Remove(m_CoefficientsChanged, value);
            }
        }
        
        /// <summary>
        /// Raises the CoefficientsChanged event.
        /// </summary>
        protected void raise_CoefficientsChanged(object sender, OcaFilterFIRCoefficientsChangedEventArgs e)
        {
            EventHandler<OcaFilterFIRCoefficientsChangedEventArgs> handler = m_CoefficientsChanged;
            // Raises CoefficientsChanged directly with caller-supplied args, so no native list
            // conversion happens on this path.
            if (handler != null) handler(sender, e);
        }

        /// <summary>
        /// Raised when the emitter's SampleRate property has changed.
        /// </summary>
        public event EventHandler<OcaFilterFIRSampleRateChangedEventArgs> SampleRateChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_SampleRateChanged = (EventHandler<OcaFilterFIRSampleRateChangedEventArgs>)Delegate.Combine(m_SampleRateChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_SampleRateChanged = (EventHandler<OcaFilterFIRSampleRateChangedEventArgs>)Delegate.Remove(m_SampleRateChanged, value);
            }
        }
        
        /// <summary>
        /// Raises the SampleRateChanged event.
        /// </summary>
        protected void raise_SampleRateChanged(object sender, OcaFilterFIRSampleRateChangedEventArgs e)
        {
            EventHandler<OcaFilterFIRSampleRateChangedEventArgs> handler = m_SampleRateChanged;
            if (handler != null) handler(sender, e);
        }

        /// <summary>
        /// Unmanaged Native pointer.
        /// </summary>
        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get
            {
                // Reinterprets the native handler pointer as OcaRoot* for the base class. No
                // conversion is done on the address.
                return (global::OcaNative.OcaRoot*)m_native;
            }
        }

        /// <summary>
        /// Raised when the emitter's Length property has changed.
        /// </summary>
        protected unsafe void OnLengthChanged(UInt16 /* OcaSessionID */ sessionID, global::OcaNative.OcaBlob* context, UInt32 /* OcaONo */ emitterONo, ushort length, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID csessionID = (OcaSessionID)sessionID;
            Oca.Occ.DataTypes.OcaBlob ccontext = (Oca.Occ.DataTypes.OcaBlob)context;
            OcaONo cemitterONo = (OcaONo)emitterONo;
            // The 16-bit length is wrapped as OcaUint16, so values from 0 to 65535 pass through
            // unchanged.
            OcaUint16 clength = (OcaUint16)length;
            Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType cchangeType = (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType;
            OcaFilterFIRLengthChangedEventArgs ev = new OcaFilterFIRLengthChangedEventArgs(csessionID, ccontext, cemitterONo, clength, cchangeType);

            EventHandler<OcaFilterFIRLengthChangedEventArgs> handler = m_LengthChanged;
            if (handler != null)
            {
                handler(this, ev);
            }
        }

        /// <summary>
        /// Raised when the emitter's Coefficients property has changed.
        /// </summary>
        protected unsafe void OnCoefficientsChanged(UInt16 /* OcaSessionID */ sessionID, global::OcaNative.OcaBlob* context, UInt32 /* OcaONo */ emitterONo, global::OcaNative.OcaFilterFIRProxyFloat32List* coefficients, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID csessionID = (OcaSessionID)sessionID;
            Oca.Occ.DataTypes.OcaBlob ccontext = (Oca.Occ.DataTypes.OcaBlob)context;
            OcaONo cemitterONo = (OcaONo)emitterONo;
            // The coefficient list is cast to the generic native float-list pointer and converted
            // into a read-only managed collection before any subscriber runs. Subscribers receive
            // that collection, not the native pointer.
            ReadOnlyCollection<OcaFloat32> ccoefficients = Float32ListConverter.ConvertNativeToManaged((global::OcaNative.NativeFloat32List*)coefficients);
            Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType cchangeType = (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType;
            // The args object is created even when nobody is subscribed, so the list conversion
            // above also runs in that case.
            OcaFilterFIRCoefficientsChangedEventArgs ev = new OcaFilterFIRCoefficientsChangedEventArgs(csessionID, ccontext, cemitterONo, ccoefficients, cchangeType);

            EventHandler<OcaFilterFIRCoefficientsChangedEventArgs> handler = m_CoefficientsChanged;
            if (handler != null)
            {
                // Called synchronously with this handler as sender. An exception from a subscriber
                // skips the later ones and returns to the caller of OnCoefficientsChanged.
                handler(this, ev);
            }
        }

        /// <summary>
        /// Raised when the emitter's SampleRate property has changed.
        /// </summary>
        protected unsafe void OnSampleRateChanged(UInt16 /* OcaSessionID */ sessionID, global::OcaNative.OcaBlob* context, UInt32 /* OcaONo */ emitterONo, float /* OcaFrequency */ sampleRate, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID csessionID = (OcaSessionID)sessionID;
            Oca.Occ.DataTypes.OcaBlob ccontext = (Oca.Occ.DataTypes.OcaBlob)context;
            OcaONo cemitterONo = (OcaONo)emitterONo;
            // The sample rate arrives as a plain float and is wrapped as OcaFrequency, the same
            // managed type used for frequencies elsewhere.
            OcaFrequency csampleRate = (OcaFrequency)sampleRate;
            Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType cchangeType = (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType;
            OcaFilterFIRSampleRateChangedEventArgs ev = new OcaFilterFIRSampleRateChangedEventArgs(csessionID, ccontext, cemitterONo, csampleRate, cchangeType);

            EventHandler<OcaFilterFIRSampleRateChangedEventArgs> handler = m_SampleRateChanged;
            if (handler != null)
            {
                handler(this, ev);
            }
        }

        /// <summary>
        /// Raised when the emitter's Length property has changed.
        /// </summary>
        internal unsafe void InternalOnLengthChanged(UInt16 /* OcaSessionID */ sessionID, global::OcaNative.OcaBlob* context, UInt32 /* OcaONo */ emitterONo, ushort length, global::OcaNative.OcaPropertyChangeType changeType)
        {
            // Forwards unchanged to the protected OnLengthChanged, giving other types in this
            // assembly access without making the method public.
            OnLengthChanged(sessionID, context, emitterONo, length, changeType);
        }

        /// <summary>
        /// Raised when the emitter's Coefficients property has changed.
        /// </summary>
        internal unsafe void InternalOnCoefficientsChanged(UInt16 /* OcaSessionID */ sessionID, global::OcaNative.OcaBlob* context, UInt32 /* OcaONo */ emitterONo, global::OcaNative.OcaFilterFIRProxyFloat32List* coefficients, global::OcaNative.OcaPropertyChangeType changeType)
        {
            // The coefficient pointer is passed straight through, and conversion happens only
            // inside OnCoefficientsChanged.
            OnCoefficientsChanged(sessionID, context, emitterONo, coefficients, changeType);
        }

        /// <summary>
        /// Raised when the emitter's SampleRate property has changed.
        /// </summary>
        internal unsafe void InternalOnSampleRateChanged(UInt16 /* OcaSessionID */ sessionID, global::OcaNative.OcaBlob* context, UInt32 /* OcaONo */ emitterONo, float /* OcaFrequency */ sampleRate, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnSampleRateChanged(sessionID, context, emitterONo, sampleRate, changeType);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
       [HandleProcessCorruptedStateExceptions]
       protected override void Dispose(bool disposing)
        {
            // True for an explicit Dispose call, which releases through Destroy and its once-only
            // guard.
            if (disposing)
            {
                try
                {
                    Destroy();
                }
                finally
                {
                    // Runs even if the native release throws, so base disposal always happens on
                    // this path.
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    // The finalizer path calls ReleaseNative directly, without going through
                    // Destroy or the m_bDisposed flag.
                    ReleaseNative();
                }
                finally
                {
                    // Base disposal runs here whether or not the native release succeeded.
                    base.Dispose(false);
                }
            }
        }
    }
}
