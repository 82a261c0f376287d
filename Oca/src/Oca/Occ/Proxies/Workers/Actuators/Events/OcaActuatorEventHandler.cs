/*
 * Gives the actuator level of the event-handler chain its own native handler pointer and disposal
 * step. Native returns that pointer cast to the common root pointer type. Dispose releases this
 * level's native resources before passing disposal on to the worker handler base.
 */
namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    using System;
    using System.Runtime.InteropServices;
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.BlockMatrix;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Worker;
    using Oca.Occ.Proxies.Workers.Events;
    public partial class OcaActuatorEventHandler : OcaWorkerEventHandler
    {


        /// <summary>
        /// Private to this class, so each shown handler level keeps its own flag. The explicit path
        /// therefore releases this level only once.
        /// </summary>
        bool m_bDisposed = false;
        unsafe global::OcaNative.OcaActuatorProxy.EventHandler* m_native;
        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get { return (global::OcaNative.OcaRoot*)m_native; }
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
        /// The non-disposing path frees native resources directly. Both paths end by calling the
        /// worker handler's Dispose in a finally block, so a throw here cannot skip the parent's
        /// cleanup.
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
