/*
 * Base type for the manager proxies: it passes construction straight to OcpRootProxy and chains
 * disposal to it. Its own cleanup steps have no body, so its Dispose only forwards the disposing
 * flag to the base.
 */
using Ixdalin.CAP.OCP.Data;

namespace Ixdalin.CAP.OCP.Proxies
{
    public class OcpManagerProxy : global::Ixdalin.CAP.OCP.Proxies.OcpRootProxy
    {
        /// <summary>
        /// The protected constructor lets a subclass decide whether a native event handler is
        /// created; the public one below always passes true.
        /// </summary>
        protected OcpManagerProxy(SessionID sessionID, OcpONo targetONo, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool registerEvents, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool createNativeEventHandler)
        : base(sessionID, targetONo, registerEvents, createNativeEventHandler)
        {
        }

        public OcpManagerProxy(SessionID sessionID, OcpONo targetONo, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool registerEvents)
          : base(sessionID, targetONo, registerEvents, true)
        {
        }

        /// <summary>
        /// Has no body, so neither disposal path does any work of its own before the base cleanup.
        /// </summary>
        private void Dispose_Unmanaged()
        {
        }

        private void Dispose_Finalizer()
        {
        }

        /// <summary>
        /// Picks the managed or finalizer step from the disposing flag, then always runs the base
        /// Dispose with the same flag in a finally block, even if that step throws.
        /// </summary>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.Dispose_Unmanaged();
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
                    this.Dispose_Finalizer();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
