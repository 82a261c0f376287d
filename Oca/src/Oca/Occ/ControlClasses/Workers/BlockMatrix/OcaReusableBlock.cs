/*
 * Holds the native reusable-block pointer and exposes it under the root type through Native.
 * Dispose is overridden so the release at this level always comes before the base block's own
 * disposal. Both paths put the base call in a finally block, so base.Dispose runs with the same
 * disposing value even if the release here throws.
 */
namespace Oca.Occ.ControlClasses.Workers.BlockMatrix
{
    using System.Runtime.ExceptionServices;
    using Oca.Occ.DataTypes.BlockMatrix;
    using Oca.Occ.DataTypes.Framework;

    public partial class OcaReusableBlock : OcaBlock
    {
        private bool m_bDisposed = false;
        private unsafe global::OcaNative.OcaReusableBlock* m_native;


        private void Cleanup()
        {
            if (!m_bDisposed)
            {
                ReleaseNative();
            }
            m_bDisposed = true;
        }

        // properties
        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get { return (global::OcaNative.OcaRoot*)m_native; }
        }

        // methods
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // For disposing, the return inside try still runs the finally, so base.Dispose(true)
            // runs and the code below is skipped.
            if (disposing)
            {
                try
                {
                    Cleanup();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            // Reached only when disposing is false; the native object is released directly,
            // without the m_bDisposed check that Cleanup makes.
            try
            {
                ReleaseNative();
            }
            finally
            {
                base.Dispose(false);
            }
            return;
        }
    }
}
