/*
 * Changes the transmit channels of an existing source flow identified by FlowId. BeginExecute
 * passes the flow id and stored channels to DeviceProxy. A zero handle ends the command
 * immediately. A nonzero handle is saved in Handle for EndExecute, which confirms the change and
 * always raises one completion. No retry is made when either step fails.
 */
using System;
using Ixdalin.Omneo.MelriRia.Domain.Models;
using Oca.Occ.DataTypes.Framework;

namespace Ixdalin.Omneo.MelriRia.Business.Helpers
{
    /// <summary>
    /// Allows modify of only the transmit channels of a source flow
    /// </summary>
    public class AsyncModifySourceFlow : AsyncCommand
    {
        TxChannelsModel m_txChannels;
        /// <summary>
        /// Returns the stored instance directly, unlike the create commands' getters, which build a
        /// new model each time.
        /// </summary>
        public TxChannelsModel TxChannels
        {
            get{ return m_txChannels; }
        }

        public AsyncModifySourceFlow( Guid deviceReferenceId, string ipAddress, ushort port, ushort flowId, TxChannelsModel txChannels )
            : base( CommandsEnum.ModifySourceFlow, deviceReferenceId, ipAddress, port, flowId, 0 )
        {
            // The command keeps a model constructed from the argument.
            m_txChannels = new TxChannelsModel(txChannels);
        }

        /// <summary>
        /// Calls Host.Control.BeginModifySourceFlow
        /// </summary>
        public override bool BeginExecute()
        {
            // On false, nothing signals completion from here, so the caller must react to the
            // return value.
            bool bRetVal = false;
            if(null != DeviceProxy)
            {
                Oca.Occ.DataTypes.OcaUint32 handle;
                if (DeviceProxy.BeginModifySourceFlow(FlowId, m_txChannels, out handle))
                {
                    bRetVal = true;
                    // Zero handle: the change is treated as done, logged as the DANTE case, and
                    // completion is raised successfully.
                    if ( 0 == (uint)handle ) {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo( "ModifySourceFlow for DANTE" );
                        OnCommandCompleted( bRetVal );
                    }
                    else {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo( "BeginModifySourceFlow handle = {0}", handle );
                        Handle = handle;
                    }
                }
                else
                {
                    // Channel list is comma-joined from OmneoObjects when IsOmneo is set,
                    // otherwise from DanteChannels.
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogError("BeginModifySourceFlow failed on {0} flowId={1} mports=[{2}]",
                                                                           null != DeviceProxy && null != DeviceProxy.AudioDevice ? DeviceProxy.AudioDevice.HostIpAddress : "Unknown",
                                                                           FlowId, m_txChannels.IsOmneo ? string.Join(",", m_txChannels.OmneoObjects.ToArray()) : string.Join(",",m_txChannels.DanteChannels.ToArray()));
                }
            }
            else {
                Oca.HostInterface.Interfaces.OcfHostInterface.LogError("DeviceProxy == null. BeginModifySourceFlow failed" );
            }
            return bRetVal;
        }

        protected override bool EndExecute()
        {
            bool bRetVal = false;
            if (null != DeviceProxy)
            {
                if (DeviceProxy.EndModifySourceFlow(Handle))
                {
                    bRetVal = true;
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo( "EndModifySourceFlow" );

                }
                else
                {
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogError("EndModifySourceFlow failed on {0} flowId={1} mports=[{2}]",
                                                                           null != DeviceProxy && null != DeviceProxy.AudioDevice ? DeviceProxy.AudioDevice.HostIpAddress : "Unknown",
                                                                           FlowId, m_txChannels.IsOmneo ? string.Join(",", m_txChannels.OmneoObjects.ToArray()) : string.Join(",",m_txChannels.DanteChannels.ToArray()));
                }
            }
            else {
                Oca.HostInterface.Interfaces.OcfHostInterface.LogError( "DeviceProxy == null" );
            }
            // Every EndExecute call reports its result here exactly once, including when
            // DeviceProxy is null.
            OnCommandCompleted( bRetVal );
            return bRetVal;
        }

        public override string ToString()
        {
            // The device shows as "Unknown" when DeviceProxy or its AudioDevice is null.
            return String.Format( "ModifySrceFlow Dev={0} flowId={1} [{2}]",
                                  null != DeviceProxy && null != DeviceProxy.AudioDevice ? DeviceProxy.AudioDevice.HostIpAddress : "Unknown",
                                  FlowId, m_txChannels.IsOmneo ? string.Join(",", m_txChannels.OmneoObjects.ToArray()) : string.Join(",",m_txChannels.DanteChannels.ToArray()));
        }
    }
}
