/*
 * Exposes mute-state change notifications as the managed StateChanged event and owns the native
 * handler behind it. InternalOnStateChanged lets assembly code pass in raw native values.
 * OnStateChanged wraps those values in an OcaMuteStateChangedEventArgs and invokes the subscribers
 * synchronously. Dispose releases the native handler once on the managed path and directly on the
 * finalizer path, then defers to the base class.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Workers.Actuators.Events;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    public partial class OcaMuteEventHandler : OcaActuatorEventHandler
    {
        /// <summary>
        /// Lets a second managed Dispose skip ReleaseNative; it is set only after a release that
        /// did not throw.
        /// </summary>
        private bool m_bDisposed;
        /// <summary>
        /// Native handler object; inherited code sees it only as an OcaRoot* through Native.
        /// </summary>
        private unsafe global::OcaNative.OcaMuteProxy.EventHandler* m_native;

        private void DisposeManaged()
        {
            if (!m_bDisposed)
            {
                ReleaseNative();
            }
            m_bDisposed = true;
        }

        /// <summary>
        /// Synchronized locks the add and remove accessors on this instance, serializing
        /// subscription changes.
        /// </summary>
        [method: MethodImplAttribute(MethodImplOptions.Synchronized)]
        public event EventHandler<OcaMuteStateChangedEventArgs> StateChanged;

        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get
            {
                return (global::OcaNative.OcaRoot*)m_native;
            }
        }

        protected unsafe void OnStateChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaMuteState state, OcaPropertyChangeType changeType)
        {
            System.EventHandler<OcaMuteStateChangedEventArgs> handler;
            OcaMuteStateChangedEventArgs args;
            OcaSessionID var_sessionID = (OcaSessionID)sessionID;
            Oca.Occ.DataTypes.OcaBlob var_context = (Oca.Occ.DataTypes.OcaBlob)context;
            OcaONo var_emitterONo = (OcaONo)emitterONo;
            // The native enum is narrowed to byte and cast again, so the managed OcaMuteState gets
            // the same numeric code.
            Oca.Occ.DataTypes.Worker.OcaMuteState var_state = (Oca.Occ.DataTypes.Worker.OcaMuteState)((byte)state);
            args = new OcaMuteStateChangedEventArgs(var_sessionID, var_context, var_emitterONo, var_state, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)((byte)changeType));
            // The delegate is copied before the null check, so an unsubscribe on another thread
            // cannot null it between the check and the call.
            handler = StateChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        internal unsafe void InternalOnStateChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaMuteState state, OcaPropertyChangeType changeType)
        {
            OnStateChanged(sessionID, context, emitterONo, state, changeType);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The finally blocks make base.Dispose run even if releasing this class's native
            // handler throws.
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
