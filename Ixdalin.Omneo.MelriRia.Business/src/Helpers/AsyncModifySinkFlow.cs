/*
 * Changes the receive channels of an existing sink flow identified by FlowId. BeginExecute sends
 * the flow id and the stored channels to DeviceProxy. A zero handle completes the command at once;
 * any other handle is kept for EndExecute. EndExecute confirms the change and always raises one
 * completion with its result. Unlike the create commands, a failed end step is not retried.
 */
using System;
using Ixdalin.Omneo.MelriRia.Domain.Models;

namespace Ixdalin.Omneo.MelriRia.Business.Helpers
{
    /// <summary>
    /// Allows modify of only the receive channels of a sink flow
    /// </summary>
    public class AsyncModifySinkFlow : AsyncCommand
    {
        RxChannelsModel m_rxChannels;
        /// <summary>
        /// Unlike the create commands, this getter returns the stored model itself, so changes made
        /// through it alter what later logging and ToString show.
        /// </summary>
        public RxChannelsModel RxChannels
        {
            get{ return m_rxChannels; }
        }

        public AsyncModifySinkFlow( Guid deviceReferenceId, string ipAddress, ushort port, ushort flowId, RxChannelsModel rxChannels )
            : base( CommandsEnum.ModifySinkFlow, deviceReferenceId, ipAddress, port, flowId, 0 )
        {
            // The stored model is built from the argument, not the caller's instance.
            m_rxChannels = new RxChannelsModel(rxChannels);
        }

        /// <summary>
        /// Calls Host.Control.BeginModifySinkFlow
        /// </summary>
        public override bool BeginExecute()
        {
            // A true result only means the device accepted the begin call; the change may still be
            // pending until EndExecute runs.
            bool bRetVal = false;
            if(null != DeviceProxy)
            {
                Oca.Occ.DataTypes.OcaUint32 handle;
                if (DeviceProxy.BeginModifySinkFlow(FlowId, m_rxChannels, out handle))
                {
                    bRetVal = true;
                    // Handle 0 means nothing is left to wait for, so the command completes
                    // successfully here without setting Handle.
                    if ( 0 == (uint)handle ) {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo( "ModifySource for DANTE" );
                        OnCommandCompleted( bRetVal );
                    }
                    else {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo( "BeginModifySinkFlow handle = {0}", handle );
                        Handle = handle;
                    }
                }
                else
                {
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogError("BeginModifySinkFlow failed on device {0}. Flowid = {1} Rx=[{2}]",
                                                                           null != DeviceProxy && null != DeviceProxy.AudioDevice ? DeviceProxy.AudioDevice.HostIpAddress : "Unknown",
                                                                           FlowId, m_rxChannels);
                }
            }
            else {
                Oca.HostInterface.Interfaces.OcfHostInterface.LogError("DeviceProxy == null. BeginModifySinkFlow failed" );
            }
            return bRetVal;
        }

        protected override bool EndExecute()
        {
            bool bRetVal = false;
            if (null != DeviceProxy)
            {
                if (DeviceProxy.EndModifySinkFlow(Handle))
                {
                    bRetVal = true;
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo( "EndModifySinkFlow" );
                }
                else
                {
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogError("EndModifySinkFlow failed on device {0}. Flowid = {1} Rx=[{2}]",
                                                                           null != DeviceProxy && null != DeviceProxy.AudioDevice ? DeviceProxy.AudioDevice.HostIpAddress : "Unknown",
                                                                           FlowId, m_rxChannels);
                }
            }
            else {
                Oca.HostInterface.Interfaces.OcfHostInterface.LogError( "DeviceProxy == null" );
            }
            // Raised on every path of EndExecute: success, device failure or missing proxy.
            OnCommandCompleted( bRetVal );
            return bRetVal;
        }

        public override string ToString()
        {
            return String.Format( "ModifySinkFlow Dev={0} flowId={1} Rx=[{2}]",
                                  null != DeviceProxy && null != DeviceProxy.AudioDevice ? DeviceProxy.AudioDevice.HostIpAddress : "Unknown",
                                  FlowId, m_rxChannels);
        }
    }
}
