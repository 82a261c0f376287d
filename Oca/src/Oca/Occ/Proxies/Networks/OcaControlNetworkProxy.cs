/*
 * Proxy for a control network object, built on OcaApplicationNetworkProxy. It passes the session
 * ID and target object number straight to the base constructor and inherits SetLabel, SetServiceID
 * and Control. Its own Dispose only sets a flag on explicit disposal and then calls base.Dispose.
 */
namespace Oca.Occ.Proxies.Networks
{
    public class OcaControlNetworkProxy : OcaApplicationNetworkProxy
    {
        private bool m_bDisposed;
        
        public OcaControlNetworkProxy(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID,
                                   Oca.Occ.DataTypes.Framework.OcaONo targetONo)
        
            : base(sessionID, targetONo)
        {
            m_bDisposed = false;
        }        

        


        private void DisposeManaged()
        {
            m_bDisposed = true;
        }


        void ReleaseNative()
        {
        }
        /// <summary>
        /// Both branches end in the base Dispose inside a finally block, so the base cleanup runs
        /// whichever way disposal is entered.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    m_bDisposed = true;
                }
                finally
                {
                    base.Dispose(true);
                }
                return;
            }
            try
            {
            }
            finally
            {
                base.Dispose(false);
            }
        }
    }
}
