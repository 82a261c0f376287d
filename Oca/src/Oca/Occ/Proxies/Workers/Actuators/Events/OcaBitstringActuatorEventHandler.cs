/*
 * Routes native bitstring-change notifications to managed subscribers. A native callback supplies
 * raw session, context, emitter, bitstring and change-type values. OnBitstringChanged converts
 * them into an OcaBitstringChangedEventArgs and invokes the BitstringChanged delegate with this
 * handler as the sender. Subscriptions are kept in one delegate field that is updated under a
 * lock. The handler owns a native event-handler pointer that it exposes to the base as Native and
 * releases through the Dispose chain.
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
    /// Event data for a bitstring change: the new bitstring plus the session, context, emitter and
    /// change type kept by the base class.
    /// </summary>
    public class OcaBitstringChangedEventArgs : Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private Oca.Occ.DataTypes.OcaBitstring m_bitString;

        public Oca.Occ.DataTypes.OcaBitstring Bitstring
        {
            get { return m_bitString; }
        }

        internal OcaBitstringChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, Oca.Occ.DataTypes.OcaBitstring bitString, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_bitString = bitString;
        }
    }

    unsafe public partial class OcaBitstringActuatorEventHandler : OcaBasicActuatorEventHandler
    {
        // Define the event.
        private EventHandler<OcaBitstringChangedEventArgs> m_BitstringChangedEvent;

        /// <summary>
        /// Custom accessors keep the delegate in m_BitstringChangedEvent so the raise and handler
        /// methods can read it directly.
        /// </summary>
        public event EventHandler<OcaBitstringChangedEventArgs> BitstringChanged
        {
            // Synchronized locks on this instance, so concurrent add and remove calls cannot lose
            // an update to the combined delegate.
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add
            {
                m_BitstringChangedEvent = (EventHandler<OcaBitstringChangedEventArgs>)System.Delegate.Combine(m_BitstringChangedEvent, value);
            }

            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove
            {
                m_BitstringChangedEvent = (EventHandler<OcaBitstringChangedEventArgs>)System.Delegate.Remove(m_BitstringChangedEvent, value);
            }
        }

        [SpecialName()]
        protected void raise_BitstringChanged(System.Object sender, OcaBitstringChangedEventArgs e)
        {
            // Copying the delegate to a local first means a concurrent unsubscribe cannot make it
            // null between the check and the call.
            EventHandler<OcaBitstringChangedEventArgs> eventHandler = m_BitstringChangedEvent;
            if (null != eventHandler)
            {
                eventHandler(sender, e);
            }
        }

        /// <summary>
        /// Presents the owned native event-handler pointer to the base class as its root pointer.
        /// </summary>
        unsafe protected override global::OcaNative.OcaRoot* Native
        {
            get
            {
                return (global::OcaNative.OcaRoot*)m_native;
            }
        }

        /// <summary>
        /// Converts each native argument into its managed type, packages them as event args and
        /// raises BitstringChanged with this handler as the sender.
        /// </summary>
        unsafe protected void OnBitstringChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaBitstring* bitString, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID CSSessionID = (OcaSessionID)sessionID;
            // The delegate is captured once, so subscribers added while the arguments are being
            // converted are not called for this event.
            EventHandler<OcaBitstringChangedEventArgs> eventHandler = m_BitstringChangedEvent;
            Oca.Occ.DataTypes.OcaBlob CScontext = (Oca.Occ.DataTypes.OcaBlob)context;

            OcaONo CSemitterONo = (OcaONo)emitterONo;
            Oca.Occ.DataTypes.OcaBitstring CSbitString = (Oca.Occ.DataTypes.OcaBitstring)bitString;
            // The arguments are built even when no one is subscribed, so the conversions run on
            // every callback.
            OcaBitstringChangedEventArgs CSEventArgs = new OcaBitstringChangedEventArgs(CSSessionID, CScontext, CSemitterONo, CSbitString, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);

            if (null != eventHandler)
            {
                eventHandler(this, CSEventArgs);
            }
        }

        /// <summary>
        /// Internal entry point that lets code in this assembly reach the protected handler.
        /// </summary>
        internal void InternalOnBitstringChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaBitstring* bitString, global::OcaNative.OcaPropertyChangeType changeType)
        {
            unsafe
            {
                OnBitstringChanged(sessionID, context, emitterONo, bitString, changeType);
            }
        }

        /// <summary>
        /// Set once SafeDispose has run, so the explicit dispose path releases native resources at
        /// most once.
        /// </summary>
        private bool m_bDisposed = false;
        private unsafe global::OcaNative.OcaBitstringActuatorProxy.EventHandler* m_native;

        // Dispose method.
        [HandleProcessCorruptedStateExceptions]
        unsafe protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // On both paths base.Dispose runs in a finally block, so the base class is disposed
            // even if releasing this handler's native part throws.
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
                // The finalizer path calls UnsafeDispose directly, without checking the disposed
                // flag.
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
        /// Calls UnsafeDispose unless the flag is already set.
        /// </summary>
        void SafeDispose()
        {
            if (false == m_bDisposed)
            {
                UnsafeDispose();
            }
            // The flag is set only after UnsafeDispose returns, so if it throws the flag stays
            // false and a later call tries again.
            m_bDisposed = true;
         }
    }
}
