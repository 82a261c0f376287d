using System;
using System.Collections.Generic;
using System.Linq;

using Ixdalin.Omneo.MelriRia.Domain.Helpers;
using Ixdalin.Omneo.MelriRia.Domain.Enums;

namespace Ixdalin.Omneo.MelriRia.Domain.Models
{
    /// <summary>
    /// Represents a Multicast flow with a transmit flow and zero or more receive flows having the multicast transmitter IPaddress as destination address
    /// </summary>
    public class MulticastNetworkFlowModel
    {
        /// <summary>
        /// Stays null until a transmit flow is supplied and is set back to null by
        /// RemoveTransmitFlow; IsValid and IsEmpty both read it.
        /// </summary>
        private TransmitFlowModel m_transmitFlowModel;
        private IList<ReceiveFlowModel> m_receiveFlowModels = new List<ReceiveFlowModel>();
        private string m_destinationIpAddress;
        private Guid m_referenceID;
        private string m_multicastNetworkFlowKey;
        /// <summary>
        /// Starts at construction time and is reset by every add, update or remove call, even when
        /// the call changes nothing.
        /// </summary>
        private DateTime m_lastChange = DateTime.Now;

        public IList<ReceiveFlowModel> ReceiveFlowModels
        {
            get { return m_receiveFlowModels; }
        }

        /// <summary>
        /// Returns TransmitFlowModel object
        /// </summary>
        public TransmitFlowModel TransmitFlowModel
        {
            get { return m_transmitFlowModel; }
        }

        /// <summary>
        /// returns the transmit flow's destination IP address
        /// </summary>
        public string DestinationIPAddress
        {
            get { return m_destinationIpAddress; }
        }

        /// <summary>
        /// returns the unique identifier associated with each network flow
        /// </summary>
        public Guid ReferenceID
        {
            get
            {
                return m_referenceID;
            }
        }

        /// <summary>
        /// Property to set/retrieve the last change in ago.
        /// Elapsed Milliseconds since the last change
        /// </summary>
        public double LastChange
        {
            get
            {
                // Elapsed time is measured against the local clock, so a change to the system
                // clock can make this value jump or go negative.
                return DateTime.Now.Subtract(m_lastChange).TotalMilliseconds;
            }
        }

        /// <summary>
        /// Overloaded constructor to create a multicast network flow
        /// either one or both of the flows should be valid.
        /// </summary>
        /// <param name="transmitFlowModel"></param>
        /// <param name="receiveFlowModel"></param>
        /// <exception cref="System.ArgumentException">Throws ArgumentException if both the flows are an invalid.
        /// Please provide at least a valid TransmitFlowModel or a valid ReceiveFlowModel</exception>
        /// <param name="multicastNetworkFlowKey"></param>
        public MulticastNetworkFlowModel(TransmitFlowModel transmitFlowModel, ReceiveFlowModel receiveFlowModel, string multicastNetworkFlowKey)
            : this(transmitFlowModel, receiveFlowModel, multicastNetworkFlowKey, true)
        {
        }

        /// <summary>
        /// Overloaded constructor to create a multicast network flow wherein you can specify not to update connection info on creating a new flow
        /// either one or both of the flows should be valid.
        /// </summary>
        /// <param name="transmitFlowModel"></param>
        /// <param name="receiveFlowModel"></param>
        /// <param name="flowkey"></param>
        /// <param name="bUpdateConnectionInfo">if false - The network flow connection info will not be set to success on creating a new flow</param>
        /// <exception cref="System.ArgumentException">Throws ArgumentException if both the flows are null.
        /// Please provide at least a valid TransmitFlowModel or a valid ReceiveFlowModel</exception>
        public MulticastNetworkFlowModel(TransmitFlowModel transmitFlowModel, ReceiveFlowModel receiveFlowModel, string multicastNetworkFlowKey, bool bUpdateConnectionInfo)
        {
            // At least one flow must be non-null, because the destination address below is taken
            // from whichever one is present.
            if (null == transmitFlowModel && null == receiveFlowModel)
            {
                throw new ArgumentException("Either transmitFlowModel or receiveFlowModel or both flow should be valid.");
            }

            // The transmit flow's address takes precedence; the receive flow's address is used
            // only when no transmit flow is given.
            m_destinationIpAddress = transmitFlowModel != null ? transmitFlowModel.DestinationIpAddress : receiveFlowModel.DestinationIpAddress;
            m_multicastNetworkFlowKey = multicastNetworkFlowKey;
            // Every new model gets a fresh reference ID, and each flow added to it is stamped with
            // this ID as its network flow reference.
            m_referenceID = Guid.NewGuid();
            // The receive flow is added before the transmit flow is set, so IsValid is false here
            // and the receive channels get no transmitter reference yet. UpdateNetworkFlow then
            // fills that reference in for all receive flows.
            AddReceiveFlow(receiveFlowModel, bUpdateConnectionInfo);
            UpdateNetworkFlow(transmitFlowModel, bUpdateConnectionInfo);
        }

        /// <summary>
        /// Overloaded constructor to create a multicast network flow with transmit flow
        /// </summary>
        /// <param name="transmitFlowModel"></param>
        /// <param name="flowkey"></param>
        public MulticastNetworkFlowModel(TransmitFlowModel transmitFlowModel, string multicastNetworkFlowKey)
            : this(transmitFlowModel, null, multicastNetworkFlowKey, true)
        {
        }

        /// <summary>
        /// Overloaded constructor to create a multicast network flow with transmit flow and specify not to update connection info
        /// </summary>
        /// <param name="transmitFlowModel"></param>
        /// <param name="flowkey"></param>
        public MulticastNetworkFlowModel(TransmitFlowModel transmitFlowModel, string multicastNetworkFlowKey, bool bUpdateConnectionInfo)
            : this(transmitFlowModel, null, multicastNetworkFlowKey, bUpdateConnectionInfo)
        {
        }

        /// <summary>
        /// Overloaded constructor to create a multicast network flow with receive flow
        /// </summary>
        /// <param name="receiveFlowModel"></param>
        /// <param name="flowkey"></param>
        public MulticastNetworkFlowModel(ReceiveFlowModel receiveFlowModel, string multicastNetworkFlowKey)
            : this(null, receiveFlowModel, multicastNetworkFlowKey)
        {
        }

        /// <summary>
        /// Update the multicast network flow with the given transmit flow
        /// </summary>
        /// <param name="transmitFlow"></param>
        public void UpdateNetworkFlow(TransmitFlowModel transmitFlow)
        {
            UpdateNetworkFlow(transmitFlow, true);
        }

        /// <summary>
        /// Update the multicast network flow with the given transmit flow and specify not to update connection info
        /// </summary>
        /// <param name="transmitFlow"></param>
        public void UpdateNetworkFlow(TransmitFlowModel transmitFlow, bool bUpdateConnectionInfo)
        {
            // A null transmit flow leaves the current one in place, but the last-change time is
            // still reset.
            if (null != transmitFlow)
            {
                m_transmitFlowModel = transmitFlow;

                if (bUpdateConnectionInfo)
                {
                    // The transmit flow is stamped with this model's reference ID. Then every
                    // receive channel already joined is pointed at the matching transmit channel,
                    // slot by slot.
                    m_transmitFlowModel.SetMulticastNetworkFlowConnectionInfo(m_referenceID);
                    UpdateTransmitterConnectionInfoOfReceiveChannels();
                }
            }
            m_lastChange = DateTime.Now;
        }

        /// <summary>
        /// AddReceiveFlow
        /// </summary>
        /// <param name="receiveFlow"></param>
        public void AddReceiveFlow(ReceiveFlowModel receiveFlow)
        {
            AddReceiveFlow(receiveFlow, true);
        }

        /// <summary>
        /// Add the given receive flow to the multicast network flow and specify not to update connection info
        /// </summary>
        /// <param name="receiveFlow"></param>
        public void AddReceiveFlow(ReceiveFlowModel receiveFlow, bool bUpdateConnectionInfo)
        {
            // A null or duplicate receive flow is ignored and the list stays unchanged; only the
            // timestamp moves.
            if (null != receiveFlow && !m_receiveFlowModels.Contains(receiveFlow))
            {
                m_receiveFlowModels.Add(receiveFlow);

                if (bUpdateConnectionInfo)
                {
                    // The receive flow keeps a single network flow reference, so a flow that
                    // already belongs to another network flow makes this call throw
                    // ArgumentException after the flow has been added to the list.
                    UpdateReceiverConnectionInfo(receiveFlow);
                }
            }
            m_lastChange = DateTime.Now;
        }

        /// <summary>
        /// Remove the given transmit flow from the multicast network flow.
        /// </summary>
        public void RemoveTransmitFlow()
        {
            // This assumes a transmit flow is present; with none, this line throws
            // NullReferenceException.
            m_transmitFlowModel.RemoveNetworkFlowConnectionInfo();
                       
            int slotCount = m_transmitFlowModel.SlotCount;
            int audioChannelCount = 0;
            // The loop runs over the transmit flow's slot count and indexes each receive flow's
            // Slots by that value, skipping slots that a receive flow does not have.
            for (int iSlot = 0; iSlot < slotCount; iSlot++)
            {
                foreach (ReceiveFlowModel receiveflow in m_receiveFlowModels)
                {
                    if (iSlot >= receiveflow.SlotCount)
                    {
                        continue;
                    }
                    audioChannelCount = receiveflow.Slots[iSlot].ReceiveChannels.Count;
                    for (int iChannel = 0; iChannel < audioChannelCount; iChannel++)
                    {
                        ReceiveAudioChannelModel audioChannelModel = receiveflow.Slots[iSlot].ReceiveChannels[iChannel];
                        if (audioChannelModel != null)
                        {
                            audioChannelModel.ChannelConnectionInformation.TransmitterConnectionLost();
                        }
                    }
                }
            }

            //Update last change before removing flow since RemoveTransmitFlow()
            //method will be used to update the connection status in MulticastNetworkFlowList
            m_lastChange = DateTime.Now;

            // The receive flows stay joined, which leaves a model that IsValid reports as invalid
            // but IsEmpty does not report as empty.
            m_transmitFlowModel = null;
        }

        /// <summary>
        ///  Remove the given receive flow from the multicast network flow.
        /// </summary>
        /// <param name="receiveFlow"></param>
        public void RemoveReceiveFlow(ReceiveFlowModel receiveFlow)
        {
            if (m_receiveFlowModels.Contains(receiveFlow))
            {
                RemoveReceiverConnectionInfo(receiveFlow);
                m_receiveFlowModels.Remove(receiveFlow);
            }
            m_lastChange = DateTime.Now;
        }

        /// <summary>
        ///  Remove the given receive flow from the multicast network flow.
        /// </summary>
        /// <param name="receiveFlow"></param>
        public void RemoveReceiveFlow(Guid deviceReferenceID)
        {
            // Matches are collected first because removing items from m_receiveFlowModels while
            // enumerating it would throw InvalidOperationException.
            List<ReceiveFlowModel> receiveflowModelList = new List<ReceiveFlowModel>();

            foreach (ReceiveFlowModel receiveFlow in m_receiveFlowModels)
            {
                if (receiveFlow.DeviceReferenceID.Equals(deviceReferenceID))
                {
                    receiveflowModelList.Add(receiveFlow);
                }
            }

            foreach (ReceiveFlowModel receiveFlow in receiveflowModelList)
            {
                RemoveReceiverConnectionInfo(receiveFlow);
                m_receiveFlowModels.Remove(receiveFlow);
            }

            m_lastChange = DateTime.Now;
        }

        /// <summary>
        /// Returns true if both transmit and at least one receive flow are valid
        /// </summary>
        public bool IsValid()
        {
            // Valid means a transmit flow is set and at least one receive flow is joined.
            return !((this.m_receiveFlowModels.Count == 0) || (null == this.m_transmitFlowModel));
        }

        /// <summary>
        /// Returns true if both (zero or more) receive flows and the transmit flow is null
        /// </summary>
        public bool IsEmpty()
        {
            // Empty means no transmit flow and no receive flows at all; a model with only one side
            // is neither valid nor empty.
            return (m_receiveFlowModels.Count == 0 && null == this.m_transmitFlowModel);
        }

        /// <summary>
        /// Constructor used for cloning - used in MulticastNetworkFlowList
        /// </summary>
        private MulticastNetworkFlowModel()
        {

        }

        /// <summary>
        /// Returns the clone of the MulticastNetworkFlowModel
        /// </summary>
        /// <returns></returns>
        public MulticastNetworkFlowModel Clone()
        {
            // The private constructor does not call Guid.NewGuid, so the clone keeps the same
            // reference ID that the flows' connection info points to.
            MulticastNetworkFlowModel clone = new MulticastNetworkFlowModel();

            if (null != this.m_transmitFlowModel)
            {
                // The transmit flow and every receive flow are cloned, so the clone shares no flow
                // objects with the source.
                clone.m_transmitFlowModel = this.m_transmitFlowModel.Clone();
            }

            clone.m_receiveFlowModels = new List<ReceiveFlowModel>();
            foreach (ReceiveFlowModel receiveFlowModel in this.m_receiveFlowModels)
            {
                clone.m_receiveFlowModels.Add(receiveFlowModel.Clone());
            }

            clone.m_destinationIpAddress = this.m_destinationIpAddress;
            // Guid is a value type, so this round trip yields an equal ID just as plain assignment
            // would.
            clone.m_referenceID = new Guid(m_referenceID.ToByteArray());
            clone.m_multicastNetworkFlowKey = this.m_multicastNetworkFlowKey;
            // The timestamp is copied rather than reset, so LastChange on the clone matches the
            // source.
            clone.m_lastChange = this.m_lastChange;

            return clone;
        }

        /// <summary>
        /// private method to update receiver connection info
        /// </summary>
        /// <param name="receiveFlow"></param>
        private void UpdateReceiverConnectionInfo(ReceiveFlowModel receiveFlow)
        {
            receiveFlow.SetMulticastNetworkFlowConnectionInfo(m_referenceID); //Set NetworkFlowInfo of ReceiveChannelModels

            // A transmitter reference can only be filled in once a transmit flow exists; otherwise
            // the channels are left with an empty transmitter Guid.
            if (this.IsValid())  //MulticastNetworkFlow should have atleast one receive flow and Transmit flow is valid
            {
                UpdateTransmitterConnectionInfo(receiveFlow);
            }
        }

        /// <summary>
        /// private method to update Transmitter Connection Info for ReceiverChannels
        /// </summary>
        /// <param name="receiveFlow"></param>
        private void UpdateTransmitterConnectionInfo(ReceiveFlowModel receiveFlow)
        {
            // Receive slot i is matched to transmit slot i. Receive slots beyond the transmit slot
            // count, and transmit slots with no channel, are skipped.
            int slotCount = receiveFlow.SlotCount;
            int audioChannelCount = 0;

            for (int iSlot = 0; iSlot < slotCount; iSlot++)
            {
                audioChannelCount = receiveFlow.Slots[iSlot].ReceiveChannels.Count;
                for (int iChannel = 0; iChannel < audioChannelCount; iChannel++)
                {
                    ReceiveAudioChannelModel audioChannelModel = receiveFlow.Slots[iSlot].ReceiveChannels[iChannel];
                    if (audioChannelModel != null && iSlot < (int)m_transmitFlowModel.Slots.Count)
                    {
                        if (m_transmitFlowModel.Slots[iSlot] != null && m_transmitFlowModel.Slots[iSlot].TransmitChannel != null)
                        {
                            if(m_transmitFlowModel.Slots[iSlot].TransmitChannel != null)
                            {
                                Guid taxChannelReferenceId = m_transmitFlowModel.Slots[iSlot].TransmitChannel.ReferenceId;
                                audioChannelModel.ChannelConnectionInformation.UpdateTransmitterConnectionInfo(taxChannelReferenceId);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// private method to remove receiver Connection Info
        /// </summary>
        /// <param name="receiveFlow"></param>
        private void RemoveReceiverConnectionInfo(ReceiveFlowModel receiveFlow)
        {
            // This also removes the flow from the list, so the Remove call that follows in each
            // caller finds nothing left to remove.
            if (m_receiveFlowModels.Contains(receiveFlow))
            {
                receiveFlow.RemoveNetworkFlowConnectionInfo(); //Remove NetworkFlowInfo of ReceiveChannelModels
                m_receiveFlowModels.Remove(receiveFlow);
            }
        }

        /// <summary>
        /// Method to update Transmitter's connection info for all ReceiveChannelModels
        /// </summary>
        private void UpdateTransmitterConnectionInfoOfReceiveChannels()
        {
            //Update transmitter's connection info for all receive channel models.
            foreach (ReceiveFlowModel receiveFlow in m_receiveFlowModels)
            {
                // Called after the transmit flow is replaced, so every joined receive channel is
                // pointed at the new transmit channels.
                UpdateTransmitterConnectionInfo(receiveFlow);
            }
        }

    }
}
