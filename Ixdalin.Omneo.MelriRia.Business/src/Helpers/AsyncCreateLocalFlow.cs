/*
 * Creates a local flow between the given receive and transmit channels on a device as a two-step
 * command, retrying on failure. BeginExecute asks DeviceProxy to start the creation. If the device
 * returns a zero handle, the command finishes at once; otherwise the handle is stored for
 * EndExecute. EndExecute uses that handle to read the new flow id into FlowId. On failure it
 * spends one retry, waits and starts again through BeginExecute. BeginExecute reports its own
 * failure only through its return value and a log entry. EndExecute calls OnCommandCompleted on
 * every path except a retry whose restart succeeds, which leaves completion to that restart.
 */
using System;
using System.Threading;

using Oca.HostInterface.Interfaces;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Ixdalin.Omneo.MelriRia.Domain.Models;

namespace Ixdalin.Omneo.MelriRia.Business.Helpers
{
    /// <summary>
    /// Async command to Create Local flow
    /// </summary>
    public class AsyncCreateLocalFlow: AsyncCommand
    {
        /// <summary>
        /// Both fields are new models built from the constructor arguments, so the proxy calls and
        /// log lines use the values given at construction. The getters below hand out further new
        /// models rather than these fields.
        /// </summary>
        private RxChannelsModel     m_rxChannels;
        private TxChannelsModel     m_txChannels;

        public RxChannelsModel  ReceiveChannels 
        { 
            get { return new RxChannelsModel( m_rxChannels); }
        }
        public TxChannelsModel  TransmitChannels 
        { 
            get { return new TxChannelsModel( m_txChannels); }
        }

        public AsyncCreateLocalFlow(Guid deviceReferenceId, string ipAddress, RxChannelsModel rxChannels, TxChannelsModel txChannels)
            : base(CommandsEnum.CreateLocalFlow, deviceReferenceId, ipAddress, 0, 0, 3)
        {
            m_rxChannels = new RxChannelsModel(rxChannels);
            m_txChannels = new TxChannelsModel(txChannels);
        }

        #region AsyncCommand

        public override bool BeginExecute()
        {
            bool success = false;

            if (DeviceProxy != null)
            {
                OcaUint32 resultHandle;

                if (DeviceProxy.BeginCreateLocalFlow(m_rxChannels, m_txChannels, out resultHandle))
                {
                    success = true;

                    // A zero handle leaves nothing to wait for, so the command completes here as
                    // successful. Any other value is kept in Handle so that EndExecute can collect
                    // the result with it.
                    if (0 == resultHandle)
                    {
                        OcfHostInterface.LogInfo("BeginCreateLocalFlow for DANTE");

                        OnCommandCompleted(success);
                    }
                    else
                    {
                        OcfHostInterface.LogInfo("BeginCreateLocalFlow handle = {0}", resultHandle);

                        Handle = resultHandle;
                    }
                }
                else
                {
                    OcfHostInterface.LogError("Create local flow on {0} failed. {1} Rx=[{2}] Tx=[{3}]", DeviceProxy != null && DeviceProxy.AudioDevice != null ? DeviceProxy.AudioDevice.HostIpAddress : "Unknown", IpAddress, m_rxChannels, m_txChannels);
                }
            }
            else
            {
                OcfHostInterface.LogError("DeviceProxy == null. CreateLocalFlow fails");
            }

            return success;
        }

        protected override bool EndExecute()
        {
            bool success = false;

            if (DeviceProxy != null)
            {
                OcaUint16 resultFlowId;

                if (DeviceProxy.EndCreateLocalFlow(Handle, out resultFlowId))
                {
                    FlowId = resultFlowId;
                    success = true;

                    OcfHostInterface.LogInfo("EndCreateLocalFlow flowId = {0}", resultFlowId);

                    OnCommandCompleted(success);
                }
                else
                {
                    // Each failed end step uses up one retry. With Retries at 2, the first failure
                    // leaves 1 and starts over after a 250 ms pause; the second leaves 0, logs and
                    // completes as failed.
                    Retries -= 1;

                    if (Retries > 0)
                    {
                        Thread.Sleep(250);

                        if (!BeginExecute())
                        {
                            OnCommandCompleted(success);
                        }
                    }
                    else
                    {
                        OcfHostInterface.LogError("EndCreateLocalFlow on Dev={0} failed. {1}Rx=[{2}] Tx=[{3}]", DeviceProxy != null && DeviceProxy.AudioDevice != null ? DeviceProxy.AudioDevice.HostIpAddress : "Unknown", IpAddress, m_rxChannels, m_txChannels);

                        OnCommandCompleted(success);
                    }
                }
            }
            else
            {
                OcfHostInterface.LogError("DeviceProxy == null");

                OnCommandCompleted(success);
            }

            return success;
        }

        public override string ToString()
        {
            return string.Format("CreateLocalFlow Dev={0} IPA={1} Rx=[{2}] Tx={3}", DeviceProxy != null && DeviceProxy.AudioDevice != null ? DeviceProxy.AudioDevice.HostIpAddress : "Unknown", IpAddress, m_rxChannels, m_txChannels);
        }
        #endregion
    }
}
