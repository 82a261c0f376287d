/*
 * Deletes an existing flow, identified by FlowId, through DeviceProxy's direct-flow begin and end
 * calls. A zero handle from the begin call completes the command immediately. Otherwise EndExecute
 * finishes the delete using the stored Handle. There is no retry. Each EndExecute raises exactly
 * one completion carrying its result.
 */
using System;

namespace Ixdalin.Omneo.MelriRia.Business.Helpers
{
    public class AsyncDeleteFlow : AsyncCommand
    {
        /// <summary>
        /// Protected, so only derived classes construct it. The Rx and Tx variants differ only in
        /// the CommandsEnum value passed here.
        /// </summary>
        protected AsyncDeleteFlow( CommandsEnum cType, Guid deviceReferenceId, string ipAddress, ushort port, ushort flowId )
            : base( cType, deviceReferenceId, ipAddress, port, flowId, 0 )
        {
        }

        /// <summary>
        /// Calls Host.Control.BeginDeleteDirectFlow
        /// </summary>
        public override bool BeginExecute()
        {
            // Returns true when the delete was started or finished at once. On false no completion
            // is raised in this method.
            bool bRetVal = false;
            if(null != DeviceProxy)
            {
                Oca.Occ.DataTypes.OcaUint32 handle;
                if (DeviceProxy.BeginDeleteDirectFlow(FlowId, out handle))
                {
                    bRetVal = true;
                    // Zero handle: logged as the DANTE case and reported as a successful
                    // completion without storing the handle.
                    if ( 0 == (uint)handle ) {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo( "BeginDeleteDirectFlow for DANTE" );
                        OnCommandCompleted( bRetVal );
                    }
                    else {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo( "BeginDeleteDirectFlow handle = {0}", handle );
                        Handle = handle;
                    }
                }
                else
                {
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogError("BeginDeleteDirectFlow failed on {0}, flowId {1}",
                                                                           null != DeviceProxy && null != DeviceProxy.AudioDevice ? DeviceProxy.AudioDevice.HostIpAddress : "Unknown",
                                                                           FlowId);
                }
            }
            else {
                Oca.HostInterface.Interfaces.OcfHostInterface.LogError( "DeviceProxy == null. DeleteDirectFlow fails" );
            }
            return bRetVal;
        }

        protected override bool EndExecute()
        {
            bool bRetVal = false;
            if (null != DeviceProxy)
            {
                if (DeviceProxy.EndDeleteDirectFlow(Handle))
                {
                    bRetVal = true;
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo( "EndDeleteDirectFlow" );
                }
                else
                {
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogError("EndDeleteDirectFlow failed on {0}, flowId {1}",
                                                                           null != DeviceProxy && null != DeviceProxy.AudioDevice ? DeviceProxy.AudioDevice.HostIpAddress : "Unknown",
                                                                           FlowId);
                }
            }
            else {
                Oca.HostInterface.Interfaces.OcfHostInterface.LogError( "DeviceProxy == null. EndDeleteDirectFlow fails" );
            }
            // Reached on every path, so success, device failure and a null DeviceProxy each
            // produce one completion with bRetVal.
            OnCommandCompleted( bRetVal );
            return bRetVal;
        }

        public override string ToString()
        {
            return String.Format( "DeleteFlow Dev={0} flowId={1} IPA={2}:{3}",
                                  null != DeviceProxy && null != DeviceProxy.AudioDevice ? DeviceProxy.AudioDevice.HostIpAddress : "Unknown",
                                  FlowId, IpAddress, Port);
        }
    }
}
