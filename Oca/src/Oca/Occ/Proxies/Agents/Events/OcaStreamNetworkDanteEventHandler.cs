/*
 * Raises a managed LatencyChanged event from native latency notifications, on top of the stream
 * network event handler. A native callback enters through InternalOnLatencyChanged, which forwards
 * to OnLatencyChanged. That method converts each native argument to its managed type, builds the
 * event args and invokes the delegates attached through the event accessors. Disposal releases the
 * native handler pointer and then chains to the base class Dispose.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Oca.Occ.Proxies.Agents.Events
{
    // OcaStreamNetworkDanteEventHandler
    public partial class OcaStreamNetworkDanteEventHandler : OcaStreamNetworkEventHandler
    {
        private EventHandler<OcaLatencyChangedEventArgs> m_latencyChanged;
        private bool m_bDisposed;
        private unsafe global::OcaNative.OcaStreamNetworkDanteProxy.EventHandler* m_native;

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
            // cannot lose each other's update to m_latencyChanged.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_latencyChanged = (EventHandler<OcaLatencyChangedEventArgs>)Delegate.Combine(m_latencyChanged, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_latencyChanged = (EventHandler<OcaLatencyChangedEventArgs>)Delegate.Remove(m_latencyChanged, value); }
        }

        [SpecialName]
        protected void raise_LatencyChanged(object sender, OcaLatencyChangedEventArgs e)
        {
            // Copied to a local first, so an unsubscribe on another thread between the check and
            // the call cannot leave a null delegate to invoke.
            EventHandler<OcaLatencyChangedEventArgs> handler = m_latencyChanged;
            if (handler != null)
                handler(sender, e);
        }

        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get
            {
                return (global::OcaNative.OcaRoot*)m_native;
            }
        }

        protected unsafe void OnLatencyChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float latency, global::OcaNative.OcaPropertyChangeType changeType)
        {
            Oca.Occ.DataTypes.Framework.OcaSessionID session = (Oca.Occ.DataTypes.Framework.OcaSessionID)sessionID;
            EventHandler<OcaLatencyChangedEventArgs> handler;
            OcaLatencyChangedEventArgs evt;
            Oca.Occ.DataTypes.Worker.OcaTimeInterval value;
            Oca.Occ.DataTypes.Framework.OcaONo emitter;
            Oca.Occ.DataTypes.OcaBlob blob;
            blob = (Oca.Occ.DataTypes.OcaBlob)context;
            emitter = (Oca.Occ.DataTypes.Framework.OcaONo)emitterONo;
            value = (Oca.Occ.DataTypes.Worker.OcaTimeInterval)latency;
            // changeType is narrowed to byte before the managed enum cast, so a native value of 2
            // becomes the managed member numbered 2.
            evt = new OcaLatencyChangedEventArgs(session, blob, emitter, value, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)changeType);
            handler = m_latencyChanged;
            if (handler != null)
                handler(this, evt);
        }

        /// <summary>
        /// Lets native dispatch code inside the assembly reach the protected OnLatencyChanged.
        /// </summary>
        internal unsafe void InternalOnLatencyChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float latency, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnLatencyChanged(sessionID, context, emitterONo, latency, changeType);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Disposing runs Destroy, which releases at most once through m_bDisposed. The
            // finalizer path calls ReleaseNative directly. In both cases the finally keeps the
            // base Dispose running if the release throws.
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
