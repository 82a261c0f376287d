/*
 * Carries native gain-change notifications to managed subscribers. The native callback values are
 * converted into OcaGainChangedEventArgs and GainChanged is raised with this handler as the
 * sender. Subscriptions are kept in one delegate field that is changed under a lock. The handler
 * owns a native event-handler pointer that the base class sees as Native and that the Dispose
 * chain releases.
 */
using System;
using System.Collections.Generic;

using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Worker;

using Oca.Occ.Proxies.Workers.Actuators;

namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    /// <summary>
    /// Event data for a gain change: the new gain in dB together with the base class's session,
    /// context, emitter and change type.
    /// </summary>
    public class OcaGainChangedEventArgs : Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private OcaDB m_gain;

        public OcaDB Gain
        {
            get { return m_gain; }
        }

        internal OcaGainChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaDB gain, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_gain = gain;
        }
    }

    unsafe public partial class OcaGainEventHandler : OcaActuatorEventHandler
    {
        // Define the event.
        private EventHandler<OcaGainChangedEventArgs> m_GainChangedEvent;

        /// <summary>
        /// Explicit accessors store subscribers in m_GainChangedEvent, which the raise and callback
        /// methods read.
        /// </summary>
        public event EventHandler<OcaGainChangedEventArgs> GainChanged
        {
            // Synchronized locks on this instance, so concurrent add and remove calls cannot lose
            // an update to the combined delegate.
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add
            {
                m_GainChangedEvent = (EventHandler<OcaGainChangedEventArgs>)System.Delegate.Combine(m_GainChangedEvent, value);
            }

            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove
            {
                m_GainChangedEvent = (EventHandler<OcaGainChangedEventArgs>)System.Delegate.Remove(m_GainChangedEvent, value);
            }
        }

        [SpecialName()]
        protected void raise_GainChanged(System.Object sender, OcaGainChangedEventArgs e)
        {
            // The local copy protects the call from a concurrent unsubscribe that sets the field
            // to null.
            EventHandler<OcaGainChangedEventArgs> eventHandler = m_GainChangedEvent;
            if (null != eventHandler)
            {
                eventHandler(sender, e);
            }
        }

        /// <summary>
        /// Hands the owned native event-handler pointer to the base class as its root pointer.
        /// </summary>
        unsafe protected override global::OcaNative.OcaRoot* Native
        {
            get
            {
                return (global::OcaNative.OcaRoot*)m_native;
            }
        }

        /// <summary>
        /// The native float gain becomes an OcaDB and the other raw values their managed types,
        /// then GainChanged is raised with this handler as the sender.
        /// </summary>
        unsafe protected void OnGainChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float gain, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID CSSessionID = (OcaSessionID)sessionID;
            // The delegate is read once, before conversion, and that snapshot is the one invoked.
            EventHandler<OcaGainChangedEventArgs> eventHandler = m_GainChangedEvent;
            Oca.Occ.DataTypes.OcaBlob CScontext = (Oca.Occ.DataTypes.OcaBlob)context;

            OcaONo CSemitterONo = (OcaONo)emitterONo;
            OcaDB CSgain = (OcaDB)gain;
            OcaGainChangedEventArgs CSEventArgs = new OcaGainChangedEventArgs(CSSessionID, CScontext, CSemitterONo, CSgain, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);

            if (null != eventHandler)
            {
                eventHandler(this, CSEventArgs);
            }
        }

        /// <summary>
        /// Lets code in this assembly call the protected gain callback.
        /// </summary>
        internal void InternalOnGainChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float gain, global::OcaNative.OcaPropertyChangeType changeType)
        {
            unsafe
            {
                OnGainChanged(sessionID, context, emitterONo, gain, changeType);
            }
        }

        /// <summary>
        /// Makes the explicit dispose path release the native part at most once.
        /// </summary>
        private bool m_bDisposed = false;
        private unsafe global::OcaNative.OcaGainProxy.EventHandler* m_native;

        // Dispose method.
        [HandleProcessCorruptedStateExceptions]
        unsafe protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Either branch finishes with base.Dispose inside a finally block, so the base class
            // is disposed even when this class's own release throws.
            if (disposing)
            {
                try
                {
                    SafeDispose();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                // On the finalizer path UnsafeDispose is called without the flag check.
                try
                {
                    UnsafeDispose();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }

        /// <summary>
        /// Runs UnsafeDispose only when the handler has not been disposed yet.
        /// </summary>
        void SafeDispose()
        {
            if (false == m_bDisposed)
            {
                UnsafeDispose();
            }
            // The flag is written after the call, so an exception in UnsafeDispose leaves it
            // false.
            m_bDisposed = true;
         }
    }
}
