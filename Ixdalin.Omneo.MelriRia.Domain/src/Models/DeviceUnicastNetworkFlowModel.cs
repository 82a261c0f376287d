using System.Collections.Generic;
using Ixdalin.Omneo.MelriRia.Domain.Helpers;
using Ixdalin.Omneo.MelriRia.Domain.Interfaces;

namespace Ixdalin.Omneo.MelriRia.Domain.Models
{
    /// <summary>
    /// Model for store flows corresponding to a device.
    /// </summary>
    public class DeviceUnicastNetworkFlowModel
    {
        #region Properties

        /// <summary>
        /// Gets all flows.
        /// </summary>
        /// <value>The flows.</value>
        public IList<UnicastNetworkFlowModel> UnicastNetworkFlows
        {
            // This exposes the live list, so callers' additions and removals change this model.
            get { return m_unicastNetworkFlows; }
        }

        private List<UnicastNetworkFlowModel> m_unicastNetworkFlows = new List<UnicastNetworkFlowModel>();
        #endregion


        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceUnicastNetworkFlowModel"/> class.
        /// </summary>
        /// <param name="unicastNetworkFlowModel">The flow.</param>
        public DeviceUnicastNetworkFlowModel(UnicastNetworkFlowModel unicastNetworkFlowModel)
        {
            // The flow is added without a null check; a null entry makes HasEmptySlot throw.
            m_unicastNetworkFlows.Add(unicastNetworkFlowModel);
        }

        /// <summary>
        /// Determines whether this instance has empty flow.
        /// </summary>
        /// <returns>true, if has empty flow; otherwise false.</returns>
        public bool HasEmptySlot()
        {
            // Returns true as soon as any flow reports a free slot; a model with no flows returns
            // false.
            bool isEmptyFlowFound = false;
            foreach (UnicastNetworkFlowModel flowInfo in m_unicastNetworkFlows)
            {
                if (flowInfo.HasEmptySlot())
                {
                    isEmptyFlowFound = true;
                    break;
                }
            }

            return isEmptyFlowFound;
        }

        /// <summary>
        /// Checks whether it contains flows.
        /// </summary>
        public bool ContainsFlows()
        {
            if (m_unicastNetworkFlows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Does not add the receive channel; always returns false.
        /// </summary>
        public bool AddNewReceiveChannel(ReceiveAudioChannelModel receiveChannel)
        {
            bool channelAdded = false;
            return channelAdded;
        }

        /// <summary>
        /// Does not remove the receive channel; always returns false.
        /// </summary>
        public bool RemoveReceiveChannel(ReceiveAudioChannelModel receiveChannel)
        {
            bool channelRemoved = false;
            return channelRemoved;
        }
    }
}
