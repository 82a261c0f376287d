/*
 * Forms the basic actuator level of the handler chain, built the same way as its parent. It stores
 * a pointer to the native basic actuator event handler and exposes it through Native, cast to the
 * root pointer type. On Dispose it frees this level's native side first. It then runs the actuator
 * handler's Dispose in a finally block, so an exception here cannot skip the parent's cleanup.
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
    using Oca.Occ.Proxies.Workers.Actuators.Events;
    public partial class OcaBasicActuatorEventHandler : OcaActuatorEventHandler
    {


        bool m_bDisposed = false;
        unsafe global::OcaNative.OcaBasicActuatorProxy.EventHandler* m_native;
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
        /// When disposing is false, DisposeUnmanagedResources is called directly, without reading
        /// m_bDisposed.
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
