/*
 * Wraps a native summing-point object for the actuator hierarchy, giving base-class code its
 * pointer through the Native override and releasing it through the dispose pattern. Dispose()
 * calls Dispose(true), which goes through Cleanup, where the m_bDisposed flag lets ReleaseNative
 * run only on the first call, and then suppresses finalization. The false path calls ReleaseNative
 * directly without checking the flag.
 */
namespace Oca.Occ.ControlClasses.Workers.Actuators
{
    using System;
    using System.Runtime.ExceptionServices;
    using Oca.Occ.DataTypes.Worker;

    public partial class OcaSummingPoint : OcaActuator, System.IDisposable
    {
        /// <summary>
        /// Set by Cleanup after the first release, so a later Dispose(true) skips ReleaseNative.
        /// </summary>
        private bool m_bDisposed = false;
        /// <summary>
        /// Typed pointer to the native object; Native returns it cast to the root type.
        /// </summary>
        private unsafe global::OcaNative.OcaSummingPoint* m_native;


        /// <summary>
        /// Sets no native pointer itself; m_native stays as it was before this constructor ran.
        /// </summary>
        protected OcaSummingPoint()
            : base()
        {
            return;
        }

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
            // Casting to the root pointer type lets base-class members work with the native object
            // without knowing its concrete type.
            get { return (global::OcaNative.OcaRoot*)m_native; }
        }

        // methods
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // True when called through the public Dispose(); false is the finalizer-style path.
            if (disposing)
            {
                Cleanup();
            }
            else
            {
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Tells the runtime not to finalize this object, because the native object has already
            // been released.
            System.GC.SuppressFinalize(this);
        }
    }
}
