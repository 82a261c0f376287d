using Oca.Occ.Proxies.Agents.Events;
using System;

namespace Oca.Ocp1.Events
{
    /// <summary>
    /// Handling of Transport Network Events for OCP.1 based UDP Protocol.
    /// </summary>
    public partial class Ocp1UdpNetworkEventHandler : OcaNetworkEventHandler
    {
        #region Private Functions

        /// <summary>
        /// Performs the tasks required by the managed part of the finalize process.
        /// </summary>
        private void ManagedFinalize()
        {
            // The flag makes the managed cleanup run at most once, so repeated explicit Dispose
            // calls skip ManagedDispose.
            if(!m_bDisposed)
            {
                ManagedDispose();
            }

            m_bDisposed = true;
        }

        #endregion

        #region Protected Functions

        /// <summary>
        /// Dispose of components managed by this implementation
        /// </summary>
        /// <param name="disposing">Specifies if called manually or by the GC destructor</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {                
            if (disposing)
            {
                try
                {
                    // The base handler is disposed in the finally blocks, so its resources are
                    // released even if this class's cleanup throws.
                    ManagedFinalize();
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
                    // On the finalizer path ManagedDispose runs without checking the disposed
                    // flag.
                    ManagedDispose();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
        #endregion
    }
}
