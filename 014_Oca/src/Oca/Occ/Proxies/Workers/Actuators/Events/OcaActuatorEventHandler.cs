namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    using System;
    using System.Runtime.InteropServices;
    using Interop.DataTypes;
    using Interop.DataTypes.BlockMatrix;
    using Interop.DataTypes.EventSubscription;
    using Interop.DataTypes.Framework;
    using Interop.DataTypes.Worker;
    using Oca.Occ.Proxies.Workers.Events;
    public partial class OcaActuatorEventHandler : OcaWorkerEventHandler
    {


        /// <summary>
        /// This level's own disposal flag and native pointer. Native is overridden again, so the
        /// root works with the actuator's native event handler.
        /// </summary>
        bool m_bDisposed = false;
        unsafe global::OcaActuatorProxy.EventHandler* m_native;
        protected override unsafe global::OcaRoot* Native
        {
            get { return (global::OcaRoot*)m_native; }
        }


        private void DisposeManagedResources()
        {
            if (!m_bDisposed)
            {
                DisposeUnmanagedResources();
            }
            m_bDisposed = true;
        }


        /// <summary>
        /// Releases this level first, then calls base.Dispose in a finally. Disposal therefore runs
        /// from the most derived handler down to the root, even if this level throws.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeManagedResources();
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
                    DisposeUnmanagedResources();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
