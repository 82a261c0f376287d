/*
 * Creates a transmit (source) flow on a device as a begin/end pair over DeviceProxy. It follows
 * the same pattern as the sink-flow command but sends transmit channels. A zero handle from the
 * begin call completes the command immediately. A nonzero handle is stored in Handle for
 * EndExecute, which reads the new flow id into FlowId. When the end step fails, Retries is
 * decremented and the begin step is re-run after 250 ms until Retries reaches zero. Only then is a
 * failed completion raised.
 */
using System;
using Ixdalin.Omneo.MelriRia.Domain.Models;
using Oca.Occ.DataTypes.Framework;

namespace Ixdalin.Omneo.MelriRia.Business.Helpers
{
    public class AsyncCreateSourceFlow : AsyncCommand
    {
        /// <summary>
        /// Exposed only through TransmitChannels, whose getter builds a new TxChannelsModel on each
        /// read.
        /// </summary>
        TxChannelsModel m_txChannels;
        public TxChannelsModel TransmitChannels
        {
            get { return new TxChannelsModel(m_txChannels); }
        }

        public AsyncCreateSourceFlow( Guid deviceReferenceId, string ipAddress, ushort port, TxChannelsModel txChannels, uint latency )
            : base( CommandsEnum.CreateSourceFlow, deviceReferenceId, ipAddress, port, latency, (ushort)0, 3 )
        {
            // Stores a model constructed from the argument rather than the caller's instance.
            m_txChannels = new TxChannelsModel(txChannels);
        }

        /// <summary>
        /// Calls Host.Control.BeginCreateSourceFlow
        /// </summary>
        public override bool BeginExecute()
        {
            // True means the begin call was accepted, not that the flow exists yet. No completion
            // is raised on the false paths here.
            bool bRetVal = false;
            if(null != DeviceProxy)
            {
                Oca.Occ.DataTypes.OcaUint32 handle;
                if (DeviceProxy.BeginCreateSourceFlow(IpAddress, Port, m_txChannels, Latency, out handle))
                {
                    bRetVal = true;
                    // Handle 0 means the device finished without an end step. The command
                    // completes successfully here and Handle keeps its previous value.
                    if ( 0 == (uint)handle ) {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo( "BeginCreateSourceFlow for DANTE" );
                        OnCommandCompleted( bRetVal );
                    }
                    else {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo( "BeginCreateSourceFlow handle = {0}", handle );
                        Handle = handle;
                    }
                }
                else
                {
                    // Channels are logged as a comma-separated list: OmneoObjects when IsOmneo is
                    // set, DanteChannels otherwise.
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogError("BeginCreateSourceFlow failure on {0}. {1}:{2} mediaports={3} latency={4}",
                                                                           null != DeviceProxy && null != DeviceProxy.AudioDevice ? DeviceProxy.AudioDevice.HostIpAddress : "Unknown",
                                                                           IpAddress, Port, m_txChannels.IsOmneo ? string.Join(",", m_txChannels.OmneoObjects.ToArray()) : string.Join(",",m_txChannels.DanteChannels.ToArray()), Latency);
                }
            }
            else {
                Oca.HostInterface.Interfaces.OcfHostInterface.LogError("DeviceProxy == null. CreateSourceFlow fails" );
            }
            return bRetVal;
        }

        protected override bool EndExecute()
        {
            bool bRetVal = false;
            if (null != DeviceProxy)
            {
                Oca.Occ.DataTypes.OcaUint16 flowId;
                if (DeviceProxy.EndCreateSourceFlow(Handle, out flowId))
                {
                    // The flow id is stored before OnCommandCompleted so handlers see it.
                    FlowId = (ushort)flowId;
                    bRetVal = true;
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo( "EndCreateSourceFlow flowId = {0}", flowId );
                    OnCommandCompleted( bRetVal );
                }
                else
                {
                    // Example: Retries at 2 on the first failure becomes 1 and restarts the begin
                    // step. The next failure brings it to 0, which takes the else branch: error
                    // log and failed completion.
                    --Retries;
                    if (Retries > 0)
                    {
                        // Pauses the calling thread. A successful restart with a nonzero handle
                        // leaves this call returning false with no completion yet; a later
                        // EndExecute reports the outcome.
                        System.Threading.Thread.Sleep(250);
                        // If the begin step fails, a failed completion is raised on this path.
                        if (!BeginExecute())
                        {
                            OnCommandCompleted(bRetVal);
                        }
                    }
                    else
                    {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogError("EndCreateSourceFlow failure on {0}. {1}:{2} mediaports={3} latency={4}",
                                                                               null != DeviceProxy && null != DeviceProxy.AudioDevice ? DeviceProxy.AudioDevice.HostIpAddress : "Unknown",
                                                                               IpAddress, Port, m_txChannels.IsOmneo ? string.Join(",", m_txChannels.OmneoObjects.ToArray()) : string.Join(",",m_txChannels.DanteChannels.ToArray()), Latency);
                        OnCommandCompleted(bRetVal);
                    }
                }
            }
            else {
                Oca.HostInterface.Interfaces.OcfHostInterface.LogError( "DeviceProxy == null. EndCreateSourceFlow failes" );
                // Completion is still raised so waiters are not left without an outcome when no
                // proxy exists.
                OnCommandCompleted( bRetVal );
            }
            return bRetVal;
        }

        public override string ToString()
        {
            // Shows "Unknown" for the device when DeviceProxy or its AudioDevice is null. Channels
            // use the same comma-joined form as the error logs.
            return String.Format( "CreateSrceFlow Dev={0} flowId={1} IPA={2}:{3} mediaports={4} latency={5}",
                                  null != DeviceProxy && null != DeviceProxy.AudioDevice ? DeviceProxy.AudioDevice.HostIpAddress : "Unknown",
                                  FlowId, IpAddress, Port, m_txChannels.IsOmneo ? string.Join(",", m_txChannels.OmneoObjects.ToArray()) : string.Join(",",m_txChannels.DanteChannels.ToArray()), Latency);
        }
    }
}
