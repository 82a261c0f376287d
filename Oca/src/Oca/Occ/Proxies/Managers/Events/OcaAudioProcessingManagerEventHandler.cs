/*
 * Provides a native-backed event handler for the audio processing manager that adds no events of
 * its own. It exposes its native pointer through Native and releases it on disposal before
 * chaining to the manager handler's Dispose.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Oca.Occ.Proxies.Managers.Events
{
    // OcaAudioProcessingManagerEventHandler
    public partial class OcaAudioProcessingManagerEventHandler : OcaManagerEventHandler
    {
        private bool m_bDisposed;
        private unsafe global::OcaNative.OcaAudioProcessingManagerProxy.EventHandler* m_native;

        private void Destroy()
        {
            if (!m_bDisposed)
            {
                ReleaseNative();
            }
            m_bDisposed = true;
        }

        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get
            {
                return (global::OcaNative.OcaRoot*)m_native;
            }
        }

        /// <summary>
        /// Disposing runs Destroy, which is guarded by m_bDisposed, while the finalizer path calls
        /// ReleaseNative directly. In both paths the finally keeps the base Dispose running if the
        /// release throws.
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
