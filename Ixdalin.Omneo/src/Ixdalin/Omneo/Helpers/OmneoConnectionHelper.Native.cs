/*
 * Releases the connection helper's native object once: OnDispose deletes it through OnFinalize,
 * decrements the shared instance count and marks the helper disposed, so repeated calls change
 * nothing.
 */
using System;

namespace Ixdalin.Omneo.Helpers
{
    /// <summary>
    /// The native half of the connection helper: releasing its native object.
    /// </summary>
    public partial class OmneoConnectionHelper
    {
        private void OnDispose()
        {
            if (!m_bDisposed)
            {
                OnFinalize();
                System.Threading.Interlocked.Decrement(ref s_instanceCount);
                m_bDisposed = true;
            }
        }

        private void OnFinalize()
        {
            if (IntPtr.Zero != m_native)
            {
                global::OcaNative.NativeMethods.OmneoConnectionHelper_delete(m_native);
                m_native = IntPtr.Zero;
            }
        }
    }
}
