using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Oca.Occ.Proxies.Agents.Events
{
    // OcaStreamNetworkDanteEventHandler
    public partial class OcaStreamNetworkDanteEventHandler : OcaStreamNetworkEventHandler
    {
        /// <summary>
        /// Backs LatencyChanged. It is replaced only inside the synchronized accessors below.
        /// </summary>
        private EventHandler<OcaLatencyChangedEventArgs> m_latencyChanged;
        /// <summary>
        /// These fields are separate from the base class fields of the same names. Each level
        /// tracks and releases its own native handler.
        /// </summary>
        private bool m_bDisposed;
        /// <summary>
        /// Native below returns this pointer, so the base class works on this handler rather than
        /// its own.
        /// </summary>
        private unsafe global::OcaStreamNetworkDanteProxy.EventHandler* m_native;

        private void Destroy()
        {
            if (!m_bDisposed)
            {
                ReleaseNative();
            }
            m_bDisposed = true;
        }

        public event EventHandler<OcaLatencyChangedEventArgs> LatencyChanged
        {
            // Synchronized locks on this instance, so concurrent subscribe and unsubscribe calls
            // cannot lose a delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_latencyChanged = (EventHandler<OcaLatencyChangedEventArgs>)Delegate.Combine(m_latencyChanged, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_latencyChanged = (EventHandler<OcaLatencyChangedEventArgs>)Delegate.Remove(m_latencyChanged, value); }
        }

        [SpecialName]
        protected void raise_LatencyChanged(object value0, OcaLatencyChangedEventArgs value1)
        {
            // Copy the field before the null check, so a concurrent unsubscribe cannot cause a
            // null call.
            EventHandler<OcaLatencyChangedEventArgs> handler = m_latencyChanged;
            if (handler != null)
                handler(value0, value1);
        }

        protected override unsafe OcaRoot* Native
        {
            get
            {
                return (OcaRoot*)m_native;
            }
        }

        /// <summary>
        /// Latency arrives as a plain float and is wrapped as an OcaTimeInterval for subscribers.
        /// </summary>
        protected unsafe void OnLatencyChanged(ushort sessionID, OcaBlob* context, uint emitterONo, float latency, OcaPropertyChangeType changeType)
        {
            Interop.DataTypes.Framework.OcaSessionID session = (Interop.DataTypes.Framework.OcaSessionID)sessionID;
            EventHandler<OcaLatencyChangedEventArgs> handler;
            OcaLatencyChangedEventArgs evt;
            Interop.DataTypes.Worker.OcaTimeInterval value;
            Interop.DataTypes.Framework.OcaONo emitter;
            Interop.DataTypes.OcaBlob blob;
            blob = (Interop.DataTypes.OcaBlob)context;
            emitter = (Interop.DataTypes.Framework.OcaONo)emitterONo;
            value = (Interop.DataTypes.Worker.OcaTimeInterval)latency;
            evt = new OcaLatencyChangedEventArgs(session, blob, emitter, value, (Interop.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)changeType);
            handler = m_latencyChanged;
            if (handler != null)
                handler(this, evt);
        }

        internal unsafe void InternalOnLatencyChanged(ushort sessionID, OcaBlob* context, uint emitterONo, float latency, OcaPropertyChangeType changeType)
        {
            OnLatencyChanged(sessionID, context, emitterONo, latency, changeType);
        }

        /// <summary>
        /// Releases this level's handler first, then the base's. The finally blocks make sure the
        /// base still runs if this release throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Destroy();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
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
