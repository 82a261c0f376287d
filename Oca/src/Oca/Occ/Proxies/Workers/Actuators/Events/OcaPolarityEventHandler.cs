/*
 * Exposes polarity-state change notifications as the managed StateChanged event and owns the
 * native handler behind it. Assembly code passes raw native values to InternalOnStateChanged.
 * OnStateChanged wraps those values in an OcaPolarityStateChangedEventArgs and invokes the
 * subscribers synchronously. Dispose releases the native handler once on the managed path and
 * directly on the finalizer path, then defers to the base class.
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
    public partial class OcaPolarityEventHandler : OcaActuatorEventHandler
    {
        /// <summary>
        /// Lets a second managed Dispose skip ReleaseNative; it is set only once a release returns
        /// normally.
        /// </summary>
        private bool m_bDisposed;
        /// <summary>
        /// Native handler object; inherited code sees it only as an OcaRoot* through Native.
        /// </summary>
        private unsafe global::OcaNative.OcaPolarityProxy.EventHandler* m_native;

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
        public event EventHandler<OcaPolarityStateChangedEventArgs> StateChanged;

        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get
            {
                return (global::OcaNative.OcaRoot*)m_native;
            }
        }

        protected unsafe void OnStateChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaPolarityState state, OcaPropertyChangeType changeType)
        {
            System.EventHandler<OcaPolarityStateChangedEventArgs> handler;
            OcaPolarityStateChangedEventArgs args;
            OcaSessionID var_sessionID = (OcaSessionID)sessionID;
            Oca.Occ.DataTypes.OcaBlob var_context = (Oca.Occ.DataTypes.OcaBlob)context;
            OcaONo var_emitterONo = (OcaONo)emitterONo;
            // The native enum is narrowed to byte and cast to the managed OcaPolarityState, so
            // only its numeric code carries over.
            Oca.Occ.DataTypes.Worker.OcaPolarityState var_state = (Oca.Occ.DataTypes.Worker.OcaPolarityState)((byte)state);
            args = new OcaPolarityStateChangedEventArgs(var_sessionID, var_context, var_emitterONo, var_state, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)((byte)changeType));
            // The local copy of the delegate keeps a concurrent unsubscribe from nulling it
            // between the check and the call.
            handler = StateChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        internal unsafe void InternalOnStateChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaPolarityState state, OcaPropertyChangeType changeType)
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
