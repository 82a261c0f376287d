/*
 * Client-side proxy for a remote application network object, addressed by a session ID and target
 * object number held by the base OcaRootProxy. SetLabel, SetServiceID and Control each pass the
 * session ID, target number and argument to a native function and cast the native status it
 * returns to a managed OcaStatus. The matching End* methods pass only the session ID and a handle.
 * Dispose sets a flag and leaves the remaining cleanup to base.Dispose.
 */
namespace Oca.Occ.Proxies.Networks
{
    public class OcaApplicationNetworkProxy : OcaRootProxy
    {
        private bool m_bDisposed;
        
        /// <summary>
        /// Passes both identifiers to the base constructor, which the SessionID and TargetONo
        /// properties used below come from.
        /// </summary>
        public OcaApplicationNetworkProxy(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID,
                                   Oca.Occ.DataTypes.Framework.OcaONo targetONo)
        
            : base(sessionID, targetONo)
        {
            m_bDisposed = false;
        }        

        //methods
        public unsafe Oca.Occ.DataTypes.Framework.OcaStatus SetLabel(Oca.Occ.DataTypes.OcaString label)
        {
            // A null label throws before any native call is made.
            if (null == label)
            {
                throw new System.ArgumentNullException("label");
            }
            // TargetONo is read once into a local and cast to uint for the native call.
            Oca.Occ.DataTypes.Framework.OcaONo targetONo = TargetONo;
            global::OcaNative.OcaStatus response = global::OcaNative.OcaApplicationNetworkProxy.OcaApplicationNetworkProxy_SetLabel(
                                    (ushort)SessionID, (uint)targetONo
                                    , label//needs 'OcaString' type for this argument
                                    );
            // GC.KeepAlive keeps label reachable until the native call has returned, so the
            // garbage collector cannot reclaim it while that call is in progress.
            global::System.GC.KeepAlive(label);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)response;
        }

        /// <summary>
        /// Sends the handle with the session ID only; the target object number is not part of this
        /// call.
        /// </summary>
        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetLabel(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            global::OcaNative.OcaStatus response = global::OcaNative.OcaApplicationNetworkProxy.OcaApplicationNetworkProxy_EndSetLabel(
                                    (ushort)SessionID, (uint)handle);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)response;
        }
        
        public unsafe Oca.Occ.DataTypes.Framework.OcaStatus SetServiceID(Oca.Occ.DataTypes.Network.OcaApplicationNetworkServiceID name)
        {
            // A null name throws before any native call is made.
            if (null == name)
            {
                throw new System.ArgumentNullException("name");
            }
            Oca.Occ.DataTypes.Framework.OcaONo targetONo = TargetONo;
            global::OcaNative.OcaStatus response = global::OcaNative.OcaApplicationNetworkProxy.OcaApplicationNetworkProxy_SetServiceID(
                                    (ushort)SessionID, (uint)targetONo
                                    , name//needs 'OcaApplicationNetworkServiceID' type for this argument
                                    );
            // As in SetLabel, this keeps name reachable until the native call returns.
            global::System.GC.KeepAlive(name);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)response;
        }

        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetServiceID(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            global::OcaNative.OcaStatus response = global::OcaNative.OcaApplicationNetworkProxy.OcaApplicationNetworkProxy_EndSetServiceID(
                                    (ushort)SessionID, (uint)handle);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)response;
        }
        
        /// <summary>
        /// Performs a "control surface" command for the Application Network, or System Interface within the Application Network.
        /// </summary>
        /// <param name="command">The command to be executed targeting this Application Network.</param>
        /// <returns>An OcaStatus value indicating the success or error reason for the method call.</returns>
        public Oca.Occ.DataTypes.Framework.OcaStatus Control(Oca.Occ.DataTypes.Network.OcaApplicationNetworkCommand command)
        {
            Oca.Occ.DataTypes.Framework.OcaONo targetONo = TargetONo;
            // The command is cast to the native command type and sent with the session ID and
            // target number.
            global::OcaNative.OcaStatus response = global::OcaNative.OcaApplicationNetworkProxy.OcaApplicationNetworkProxy_Control((ushort)SessionID, (uint)targetONo, (global::OcaNative.OcaApplicationNetworkCommand)command);//needs 'OcaApplicationNetworkCommand' type for this argument
            return (Oca.Occ.DataTypes.Framework.OcaStatus)response;
        }
        
        public Oca.Occ.DataTypes.Framework.OcaStatus EndControl(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            global::OcaNative.OcaStatus response = global::OcaNative.OcaApplicationNetworkProxy.OcaApplicationNetworkProxy_EndControl(
                                    (ushort)SessionID, (uint)handle);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)response;
        }        
        
        
        
        
        
        


        private void DisposeManaged()
        {
            m_bDisposed = true;
        }


        void ReleaseNative()
        {
        }
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // disposing is true for an explicit Dispose and false from the finalizer. On both paths
            // base.Dispose runs in a finally block, so base cleanup still happens if the step
            // before it throws.
            if (disposing)
            {
                try
                {
                    // Explicit disposal only sets the flag here before calling base.Dispose(true).
                    m_bDisposed = true;
                }
                finally
                {
                    base.Dispose(true);
                }
                return;
            }
            // The finalizer path does nothing in this class beyond calling base.Dispose(false).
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
