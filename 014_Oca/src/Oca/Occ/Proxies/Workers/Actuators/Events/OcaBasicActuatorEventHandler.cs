namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    using System;
    using System.Runtime.InteropServices;
    using Interop.DataTypes;
    using Interop.DataTypes.BlockMatrix;
    using Interop.DataTypes.EventSubscription;
    using Interop.DataTypes.Framework;
    using Interop.DataTypes.Worker;
    using Oca.Occ.Proxies.Workers.Actuators.Events;
    public partial class OcaBasicActuatorEventHandler : OcaActuatorEventHandler
    {


        /// <summary>
        /// This level's own disposal flag and native pointer. Native is overridden, so the root
        /// works with the basic actuator's native event handler.
        /// </summary>
        bool m_bDisposed = false;
        unsafe global::OcaBasicActuatorProxy.EventHandler* m_native;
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
        /// Same order as the other levels: this level's release, then base.Dispose in a finally, so
        /// the base is disposed even on an exception.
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
