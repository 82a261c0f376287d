/*
 * Deletes the label-based flow for the given receive channels as a two-step command with retries.
 * BeginExecute asks DeviceProxy to start the deletion, which also hands back a network media port
 * proxy that is kept in a field. EndExecute passes that proxy, together with Handle, back to the
 * device proxy to finish. A zero handle from the begin step completes the command at once, while a
 * non-zero one is kept in Handle. Failed end steps decrement Retries and restart through
 * BeginExecute after a pause until none remain.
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
    /// Async command to Delete label based flow
    /// </summary>
    public class AsyncDeleteLabelBased: AsyncCommand
    {
        /// <summary>
        /// Set by BeginDeleteLabelBased through its out argument and read by EndDeleteLabelBased,
        /// so a retry that re-runs BeginExecute replaces it before the next end step.
        /// </summary>
        private RxChannelsModel     m_rxChannels;
        private OcaNetworkMediaPortDanteProxy   m_networkMediaPortProxy;

        public RxChannelsModel  ReceiveChannels 
        { 
            get { return new RxChannelsModel( m_rxChannels); }
        }
 
        public AsyncDeleteLabelBased(Guid deviceReferenceId, string ipAddress, RxChannelsModel rxChannels)
            : base(CommandsEnum.DeleteLabelBased, deviceReferenceId, ipAddress, 0, 0, 3)
        {
            m_rxChannels            = new RxChannelsModel(rxChannels);
        }

        #region AsyncCommand

        public override bool BeginExecute()
        {
            bool success = false;

            if (DeviceProxy != null)
            {
                OcaUint32 resultHandle;

                if (DeviceProxy.BeginDeleteLabelBased(m_rxChannels, out m_networkMediaPortProxy, out resultHandle))
                {
                    success = true;

                    // A zero handle completes the command immediately as successful, without
                    // storing a handle.
                    if (0 == resultHandle)
                    {
                        OcfHostInterface.LogInfo("BeginDeleteLabelBased for DANTE");

                        OnCommandCompleted(success);
                    }
                    else
                    {
                        OcfHostInterface.LogInfo("BeginDeleteLabelBased handle = {0}", resultHandle);

                        Handle = resultHandle;
                    }
                }
                else
                {
                    // A failed begin only logs and returns false. When reached from the retry in
                    // EndExecute, that false result makes EndExecute complete the command as
                    // failed.
                    OcfHostInterface.LogError("Delete label based on {0} failed. {1} Rx=[{2}]", DeviceProxy != null && DeviceProxy.AudioDevice != null ? DeviceProxy.AudioDevice.HostIpAddress : "Unknown", IpAddress, m_rxChannels);
                }
            }
            else
            {
                OcfHostInterface.LogError("DeviceProxy == null. DeleteLabelBased fails");
            }

            return success;
        }

        protected override bool EndExecute()
        {
            bool success = false;

            if (DeviceProxy != null)
            {
                if (DeviceProxy.EndDeleteLabelBased(m_networkMediaPortProxy, Handle))
                {
                    success = true;

                    OnCommandCompleted(success);
                }
                else
                {
                    // Retries is decremented before the test, so retrying stops once it reaches
                    // zero. Each retry pauses 250 ms before restarting the begin step.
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
                        OcfHostInterface.LogError("EndDeleteLabelBased on Dev={0} failed. IPA={1} Rx=[{2}]", DeviceProxy != null && DeviceProxy.AudioDevice != null ? DeviceProxy.AudioDevice.HostIpAddress : "Unknown", IpAddress, m_rxChannels);

                        OnCommandCompleted(success);
                    }
                }
 
                // Clears the proxy field without disposing it, unless a retried BeginExecute has
                // just set it.
                if (success || Retries <= 0)
                {
                    m_networkMediaPortProxy = null;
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
            return string.Format("DeleteLabelBased Dev={0} IPA={1} Rx=[{2}]", (DeviceProxy != null && DeviceProxy.AudioDevice != null ? DeviceProxy.AudioDevice.HostIpAddress : "Unknown"), (IpAddress), (m_rxChannels));
        }

        #endregion
        }
}
