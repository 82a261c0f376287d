/*
 * Creates a receive (sink) flow on a device in two steps. BeginExecute passes the stored address,
 * port, receive channels and latency to DeviceProxy and keeps the returned handle. EndExecute
 * later uses that handle to fetch the flow id. A zero handle means nothing is left to wait for, so
 * completion is raised at once. A failed end step restarts the begin step after a pause while
 * Retries stays above zero.
 */
using System;
using Ixdalin.Omneo.MelriRia.Domain.Models;

namespace Ixdalin.Omneo.MelriRia.Business.Helpers
{
    public class AsyncCreateSinkFlow : AsyncCommand
    {
        /// <summary>
        /// Kept private; the ReceiveChannels getter never hands this instance out.
        /// </summary>
        RxChannelsModel m_rxChannels;
        public RxChannelsModel ReceiveChannels
        {
            // Every read constructs a new RxChannelsModel from the stored one, so callers never
            // hold the field itself.
            get { return new RxChannelsModel(m_rxChannels); }
        }

        public AsyncCreateSinkFlow( Guid deviceReferenceId, string ipAddress, ushort port, RxChannelsModel rxChannels, uint latency )
            : base( CommandsEnum.CreateSinkFlow, deviceReferenceId, ipAddress, port, latency, (ushort)0, 3 )
        {
            // The command stores a model built from the argument here, not the caller's reference.
            m_rxChannels = new RxChannelsModel(rxChannels);
        }

        /// <summary>
        /// Calls Host.Control.BeginCreateSinkFlow
        /// </summary>
        public override bool BeginExecute()
        {
            // Returns true when the device accepted the begin call, even if completion is still
            // pending. On false no completion event is raised here, so the caller must deal with
            // the failure.
            bool bRetVal = false;
            if(null != DeviceProxy)
            {
                Oca.Occ.DataTypes.OcaUint32 handle;
                if (DeviceProxy.BeginCreateSinkFlow(IpAddress, Port, m_rxChannels, Latency, out handle))
                {
                    bRetVal = true;
                    // A zero handle is logged as the DANTE case and completes the command
                    // successfully right away. Handle is left unchanged because no end step
                    // follows.
                    if ( 0 == (uint)handle ) {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo( "BeginCreateSinkFlow for DANTE" );
                        OnCommandCompleted( bRetVal );
                    }
                    else {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo( "BeginCreateSinkFlow handle = {0}", handle );
                        Handle = handle;
                    }
                }
                else
                {
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Create sink flow on {0} failed. {1}:{2} Rx=[{3}] Latency=[{4}]",
                                                                           null != DeviceProxy && null != DeviceProxy.AudioDevice ? DeviceProxy.AudioDevice.HostIpAddress : "Unknown",
                                                                           IpAddress, Port, m_rxChannels, Latency);
                }
            }
            else {
                Oca.HostInterface.Interfaces.OcfHostInterface.LogError("DeviceProxy == null. CreateSinkFlow fails" );
            }
            return bRetVal;
        }

        protected override bool EndExecute()
        {
            bool bRetVal = false;
            if (null != DeviceProxy)
            {
                Oca.Occ.DataTypes.OcaUint16 flowId;
                if (DeviceProxy.EndCreateSinkFlow(Handle, out flowId))
                {
                    // FlowId is set before completion is raised, so completion handlers can read
                    // it.
                    FlowId = (ushort)flowId;
                    bRetVal = true;
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo( "EndCreateSinkFlow flowId = {0}", flowId );
                    OnCommandCompleted( bRetVal );
                }
                else
                {
                    // Example: with Retries at 3 when the first end fails, it becomes 2 and the
                    // begin step is retried. A second failure makes it 1 and retries again. A
                    // third failure makes it 0, logs an error and raises a failed completion.
                    --Retries;
                    if (Retries > 0)
                    {
                        // Blocks the calling thread for 250 ms. If the restarted begin succeeds
                        // with a nonzero handle, this call returns false without raising
                        // completion; the result comes from a later EndExecute.
                        System.Threading.Thread.Sleep(250);
                        // If the restarted begin step fails, a failed completion is raised on
                        // this path.
                        if (!BeginExecute())
                        {
                            OnCommandCompleted(bRetVal);
                        }
                    }
                    else
                    {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogError("EndCreateSinkFlow on Dev={0} failed. {1}:{2} Rx=[{3}] Latency=[{4}]",
                                                                               null != DeviceProxy && null != DeviceProxy.AudioDevice ? DeviceProxy.AudioDevice.HostIpAddress : "Unknown",
                                                                               IpAddress, Port, m_rxChannels, Latency);
                        OnCommandCompleted(bRetVal);
                    }
                }
            }
            else {
                Oca.HostInterface.Interfaces.OcfHostInterface.LogError( "DeviceProxy == null" );
                OnCommandCompleted( bRetVal );
            }
            return bRetVal;
        }

        public override string ToString()
        {
            return String.Format( "CreateSinkFlow Dev={0} flowId={1} IPA={2}:{3} Rx=[{4}] Latency=[{5}]",
                                  null != DeviceProxy && null != DeviceProxy.AudioDevice ? DeviceProxy.AudioDevice.HostIpAddress : "Unknown",
                                  FlowId, IpAddress, Port, m_rxChannels, Latency);
        }
    }
}
