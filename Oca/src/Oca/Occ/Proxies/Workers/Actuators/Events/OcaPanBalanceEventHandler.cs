/*
 * Bridges pan-balance notifications to two managed events, PositionChanged and
 * MidpointGainChanged, and owns the native handler behind both. Each property has its own path: an
 * internal InternalOn method receives raw native values, and the matching protected On method
 * wraps them, builds the event arguments and invokes the subscribers synchronously. Both events
 * live on one instance, so their synchronized accessors share that instance's lock. Dispose
 * releases the native handler once on the managed path and directly on the finalizer path, then
 * defers to the base class.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.Proxies.Workers.Actuators.Events;

namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    public partial class OcaPanBalanceEventHandler : OcaActuatorEventHandler
    {
        /// <summary>
        /// Lets a repeated managed Dispose skip ReleaseNative; it stays false if the release
        /// throws.
        /// </summary>
        private bool m_bDisposed;
        /// <summary>
        /// Native handler object; inherited code reaches it only as an OcaRoot* through Native.
        /// </summary>
        private unsafe global::OcaNative.OcaPanBalanceProxy.EventHandler* m_native;

        private void DisposeManaged()
        {
            if (!m_bDisposed)
            {
                ReleaseNative();
            }
            m_bDisposed = true;
        }

        /// <summary>
        /// Synchronized locks the accessors on this instance; MidpointGainChanged uses the same
        /// lock.
        /// </summary>
        [method: MethodImplAttribute(MethodImplOptions.Synchronized)]
        public event EventHandler<OcaPositionChangedEventArgs> PositionChanged;

        [method: MethodImplAttribute(MethodImplOptions.Synchronized)]
        public event EventHandler<OcaMidpointGainChangedEventArgs> MidpointGainChanged;

        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get
            {
                return (global::OcaNative.OcaRoot*)m_native;
            }
        }

        protected unsafe void OnPositionChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float position, OcaPropertyChangeType changeType)
        {
            System.EventHandler<OcaPositionChangedEventArgs> handler;
            OcaPositionChangedEventArgs args;
            OcaSessionID var_sessionID = (OcaSessionID)sessionID;
            Oca.Occ.DataTypes.OcaBlob var_context = (Oca.Occ.DataTypes.OcaBlob)context;
            OcaONo var_emitterONo = (OcaONo)emitterONo;
            // The native float is wrapped through OcaFloat32's explicit conversion, and no range
            // is enforced here.
            OcaFloat32 var_position = (OcaFloat32)position;
            args = new OcaPositionChangedEventArgs(var_sessionID, var_context, var_emitterONo, var_position, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)((byte)changeType));
            // Copying the delegate first protects the invocation from a concurrent unsubscribe.
            handler = PositionChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        protected unsafe void OnMidpointGainChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float midpointGain, OcaPropertyChangeType changeType)
        {
            System.EventHandler<OcaMidpointGainChangedEventArgs> handler;
            OcaMidpointGainChangedEventArgs args;
            OcaSessionID var_sessionID = (OcaSessionID)sessionID;
            Oca.Occ.DataTypes.OcaBlob var_context = (Oca.Occ.DataTypes.OcaBlob)context;
            OcaONo var_emitterONo = (OcaONo)emitterONo;
            // The same native float type arrives here but is wrapped as OcaDB, so subscribers
            // receive a gain rather than a plain number.
            OcaDB var_midpointGain = (OcaDB)midpointGain;
            args = new OcaMidpointGainChangedEventArgs(var_sessionID, var_context, var_emitterONo, var_midpointGain, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)((byte)changeType));
            handler = MidpointGainChanged;
            if (handler != null)
            {
                // Runs the subscribers synchronously; an exception from one stops the rest and
                // reaches the caller of InternalOnMidpointGainChanged.
                handler(this, args);
            }
        }

        /// <summary>
        /// The forwarders let assembly code raise either event while the On methods stay protected;
        /// they only pass the values through.
        /// </summary>
        internal unsafe void InternalOnPositionChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float position, OcaPropertyChangeType changeType)
        {
            OnPositionChanged(sessionID, context, emitterONo, position, changeType);
        }

        internal unsafe void InternalOnMidpointGainChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float midpointGain, OcaPropertyChangeType changeType)
        {
            OnMidpointGainChanged(sessionID, context, emitterONo, midpointGain, changeType);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The native handler is released before base.Dispose, and the finally block still runs
            // the base cleanup if that release throws.
            if ((disposing))
            {
                // Normal managed Dispose()
                try
                {
                    DisposeManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // Finalizer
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
    }
}
