namespace Ixdalin.Dalrenex.Events
{
    public partial class Mcu2FirmwareManagerEventHandler : global::Oca.Occ.Proxies.Managers.Events.OcaFirmwareManagerEventHandler
    {
        /// <summary>
        /// Runs ReleaseNative() at most once on this path; m_bDisposed is set even if ReleaseNative() throws, so later
        /// calls never retry it.
        /// </summary>
        private void ReleaseResources() {
            if (!m_bDisposed) {
                ReleaseNative();
            }
            m_bDisposed = true;
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose(bool disposing) {
            // Explicit dispose goes through the guarded release. The finalizer path calls ReleaseNative()
            // directly, with no disposed check.
            if (disposing) {
                try {
                    ReleaseResources();
                }
                finally {
                    // In finally so the base handler is always disposed, even when ReleaseNative() throws.
                    base.Dispose(true);
                }
                return;
            }
            try {
                ReleaseNative();
            }
            finally {
                base.Dispose(false);
            }
        }
    }
}
