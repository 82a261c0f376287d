using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.ControlClasses.Workers.Actuators
{
    /// <summary>
    /// Copy from OCACommon.h
    /// </summary>
    public partial class OcaSignalOutput : OcaActuator, IDisposable
    {
        /// <summary>
        /// Set once Destroy has run, so a second explicit Dispose does not free the native object
        /// again.
        /// </summary>
        private bool m_bDisposed = false;
        unsafe global::OcaNative.OcaSignalOutput* m_native;


        protected OcaSignalOutput ()
        {
        }

        /// <summary>
        /// Frees only on the first call. Later calls just leave the flag set.
        /// </summary>
        private void Destroy ()
        {
            if (!m_bDisposed)
            {
                FreeNative();
            }
            m_bDisposed = true;
        }

        /// <summary>
        /// Exposes the wrapped pointer as the base root type that the inherited setters cast from.
        /// </summary>
        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get
            {
                return (global::OcaNative.OcaRoot*)m_native;
            }
        }

        /// <summary>
        /// True comes from Dispose() and goes through the flag guard. False frees directly, without
        /// checking the flag.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose ([param: MarshalAs(UnmanagedType.U1)]
 bool disposing)
        {
            if (disposing)
            {
                this.Destroy();
            }
            else
            {
                FreeNative();
            }
        }

        /// <summary>
        /// Releases all resources used by this <see cref="T:System.Object"/>.
        /// </summary>
        /// <remarks>Call <see cref="Dispose()"/> when you
        /// are finished using the <see cref="T:System.Object"/>. The<see cref="Dispose()"/> method leaves the
        /// <see cref="T:System.Object"/> in an unusable state. After calling
        /// <see cref="Dispose()"/>, you must release all references to the
        /// <see cref="T:System.Object"/> so the garbage collector can reclaim the memory
        /// that the<see cref="T:System.Object"/> was occupying.</remarks>
        public void Dispose ()
        {
            // The native object is freed first. If that throws, SuppressFinalize is skipped and
            // the finalizer still runs.
            this.Dispose(true);
            GC.SuppressFinalize((object)this);
        }
    }
}
