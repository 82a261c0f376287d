/*
 * Deletes a flow on a device, choosing between two routes by FlowId. With FlowId zero the flow is
 * treated as local. On that route BeginExecute asks DeviceProxy to start the deletion by receive
 * channel position and object number, receiving a network media port proxy and a handle.
 * EndExecute then finishes with both and disposes the port proxy. With any other FlowId, both
 * steps are delegated unchanged to AsyncDeleteFlow. On the local route a zero handle completes the
 * command at once, and failed end steps use up Retries, pausing and restarting the begin step
 * until none remain.
 */
using System;
using System.Threading;

using Oca.HostInterface.Interfaces;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Workers.Networking;
using Ixdalin.Omneo.MelriRia.Domain.Models;

namespace Ixdalin.Omneo.MelriRia.Business.Helpers
{
    /// <summary>
    /// Async command to DELETE local flow
    /// </summary>
    public class AsyncDeleteLocalFlow: AsyncDeleteFlow
    {
        /// <summary>
        /// Object number and channel position of the receive channel. They are passed to
        /// BeginDeleteLocalFlow only on the local route, and ToString also reports them.
        /// </summary>
        private OcaONo  m_rxChannelONo;
        /// <summary>
        /// Filled through the out argument of BeginDeleteLocalFlow and consumed by
        /// EndDeleteLocalFlow. EndExecute disposes and clears it on each local path that reaches
        /// the device proxy: success, retry and final failure.
        /// </summary>
        private OcaNetworkMediaPortDanteProxy   m_networkMediaPortProxy;

        private ushort  m_rxChannelPosition;

        public AsyncDeleteLocalFlow(Guid deviceReferenceId, string ipAddress, ushort port, ushort flowId, OcaONo rxChannelONo, ushort rxChannelPosition)
            : base( CommandsEnum.DeleteLocalFlow, deviceReferenceId, ipAddress, port, flowId)
        {
            m_rxChannelONo          = rxChannelONo;
            m_rxChannelPosition     = rxChannelPosition;
        }

        #region AsyncCommand

        public override bool BeginExecute()
        {
            bool success = false;

            // EndExecute repeats the same FlowId test, so both steps of one command take the same
            // route as long as FlowId does not change in between.
            if (FlowId == 0)
            {
                // flow is Local
                if (DeviceProxy != null)
                {
                    OcaUint32 handle;

                    if (DeviceProxy.BeginDeleteLocalFlow(m_rxChannelPosition, m_rxChannelONo, out m_networkMediaPortProxy, out handle))
                    {
                        success = true;

                        // A zero handle means the deletion is done at once as successful, with no
                        // Handle stored. Otherwise Handle carries the request on to EndExecute.
                        if (0 == handle)
                        {
                            OcfHostInterface.LogInfo("BeginDeleteLocalFlow for DANTE");

                            OnCommandCompleted(success);
                        }
                        else
                        {
                            OcfHostInterface.LogError("BeginDeleteLocalFlow handle = {0}", handle);

                            Handle = handle;
                        }
                    }
                    else
                    {
                        OcfHostInterface.LogError("BeginDeleteLocalFlow failed on {0}, flowId {1}", DeviceProxy != null && DeviceProxy.AudioDevice != null ? DeviceProxy.AudioDevice.HostIpAddress : "Unknown", FlowId);
                    }
                }
                else
                {
                    OcfHostInterface.LogError("DeviceProxy == null. DeleteDirectFlow fails");
                }
            }
            else
            {
                success = base.BeginExecute();  // have an (S)Ip+Port so do the MRC stuff
            }

            return success;
        }

        protected override bool EndExecute()
        {
            bool success = false;

            if (FlowId == 0)
            {
                if (DeviceProxy != null)
                {
                    if (DeviceProxy.EndDeleteLocalFlow(m_networkMediaPortProxy, Handle))
                    {
                        success = true;

                        OnCommandCompleted(success);
                    }
                    else
                    {
                        Retries -= 1;

                        if (Retries > 0)
                        {
                            Thread.Sleep(250);

                            // The old port proxy is disposed first because the restarted begin
                            // step writes a new one into the same field through its out argument.
                            m_networkMediaPortProxy.Dispose();

                            m_networkMediaPortProxy = null;

                            if (!BeginExecute())
                            {
                                OnCommandCompleted(success);
                            }

                            return success;
                        }
                        else
                        {
                            OcfHostInterface.LogError("EndDeleteLocalFlow on Dev={0} failed. IPA={1}]", DeviceProxy != null && DeviceProxy.AudioDevice != null ? DeviceProxy.AudioDevice.HostIpAddress : "Unknown", IpAddress);

                            OnCommandCompleted(success);
                        }
                    }

                    // Runs after a success and after the final failure; a retry returns early, so
                    // the proxy obtained by the retried begin step stays for its own end step.
                    m_networkMediaPortProxy.Dispose();

                    m_networkMediaPortProxy = null;
                }
                else
                {
                    OcfHostInterface.LogError("DeviceProxy == null");

                    OnCommandCompleted(success);
                }
            }
            else
            {
                success = base.EndExecute();  // have an (S)Ip+Port so do the MRC stuff
            }

            return success;
        }

        public override string ToString()
        {
            return string.Format("DeleteLocalFlow Dev={0} flowId={1} IPA={2} rxChan={3} ONo={4} ChannelPos={5}", DeviceProxy != null && DeviceProxy.AudioDevice != null ? DeviceProxy.AudioDevice.HostIpAddress : "Unknown", FlowId, IpAddress, Port, m_rxChannelONo, m_rxChannelPosition);
        }
        #endregion
    }
}
