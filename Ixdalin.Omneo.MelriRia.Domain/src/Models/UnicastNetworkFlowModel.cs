using System;
using System.Linq;
using Oca.HostInterface.Interfaces;
using Ixdalin.Omneo.MelriRia.Domain.Helpers;
using Ixdalin.Omneo.MelriRia.Domain.Enums;

namespace Ixdalin.Omneo.MelriRia.Domain.Models
{
    /// <summary>
    /// The unicast network flow model contains exactly one transmit flow and one receive flow which are interconnected
    /// </summary>
    /// <remarks>It should be possible to create partially empty unicast network flow which does not contain  any flow (Transmit or Receive)</remarks>
    /// <remarks>Some of the code of the unicast network flow model might have to be updated once multicast flows are introduced</remarks>
    public class UnicastNetworkFlowModel
    {
        #region Fields

        /// <summary>
        /// Latest structural change of the device
        /// </summary>
        private DateTime m_lastChange = DateTime.Now;

        /// <summary>
        /// Time since latest structural change to the device
        /// </summary>
        public double LastChange
        {
            get
            {
                // Milliseconds since the last structural change; in the constructor this starts
                // from field initialisation time.
                return DateTime.Now.Subtract(m_lastChange).TotalMilliseconds;
            }
        }
        #endregion
        
        #region Properties
        private ReceiveFlowModel m_receiveFlowModel;
        /// <summary>
        /// The receive flow contained by the current unicast network flow (could be null)
        /// </summary>
        public ReceiveFlowModel ReceiveFlowModel
        {
            get
            {
                return m_receiveFlowModel;
            }
        }

        private TransmitFlowModel m_transmitFlowModel;
        /// <summary>
        /// The transmit flow contained by the current unicast network flow (could be null)
        /// </summary>
        public TransmitFlowModel TransmitFlowModel
        {
            get
            {
                return m_transmitFlowModel;
            }
        }

        private Guid m_referenceID;

        /// <summary>
        /// Ip address of the destination device 
        /// </summary>
        public string DestinationIPAddress
        {
            get
            {
                // Returns null while no receive flow is attached.
                return m_receiveFlowModel != null ? m_receiveFlowModel.HostIpAddress : null;
            }
        }

        private string m_unicastNetworkFlowKey;
        /// <summary>
        /// The KEY field generated when the unicast network flow is created
        /// </summary>
        public string UnicastNetworkFlowKey
        {
            get { return m_unicastNetworkFlowKey; }
        }

        /// <summary>
        /// A unique reference ID associated with the unicast network flow
        /// </summary>
        public Guid ReferenceID
        {
            get { return m_referenceID; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Private constructor of the unicast network flow model
        /// </summary>
        private UnicastNetworkFlowModel()
        {

        }
        /// <summary>
        /// Constructor of the unicast network flow model, it creates a reference guid and assigns the references 
        /// to the flows which contains the flow.
        /// </summary>
        /// <param name="transmitFlowModel">The transmit flow model used to create the unicast network flow (could be null)</param>
        /// <param name="receiveFlowModel">The receive flow model used to create the unicast network flow (could be null)</param>
        /// <param name="unicastNetworkFlowKey">A key which identifies the current unicast network flow</param>
        public UnicastNetworkFlowModel(TransmitFlowModel transmitFlowModel, ReceiveFlowModel receiveFlowModel, string unicastNetworkFlowKey)
            : this(transmitFlowModel, receiveFlowModel, unicastNetworkFlowKey, true)
        {
        }
        /// <summary>
        /// Constructor of the unicast network flow model, it creates a reference guid and assigns the references 
        /// to the flows which contains the flow.
        /// </summary>
        /// <param name="transmitFlowModel">The transmit flow model used to create the unicast network flow (could be null)</param>
        /// <param name="receiveFlowModel">The receive flow model used to create the unicast network flow (could be null)</param>
        /// <param name="unicastNetworkFlowKey">A key which identifies the current unicast network flow</param>
        /// <param name="bUpdateConnectionInfo">true if the connection info of the flows has to be updated</param>
        public UnicastNetworkFlowModel(TransmitFlowModel transmitFlowModel, ReceiveFlowModel receiveFlowModel, string unicastNetworkFlowKey, bool bUpdateConnectionInfo)
        {
            m_receiveFlowModel = receiveFlowModel;
            m_transmitFlowModel = transmitFlowModel;
            m_unicastNetworkFlowKey = unicastNetworkFlowKey;
            m_referenceID = Guid.NewGuid();
            //Update the connection info if we are needed
            if (bUpdateConnectionInfo)
            {
                // The receiver and transmitter each get Connecting state first;
                // UpdateConnectedConnectionInfo then raises the pair to Connected, so this order
                // must hold.
                if (receiveFlowModel != null) UpdateReceiverConnectionInfo();
                if (transmitFlowModel != null) UpdateTransmitterConnectionInfo();
                UpdateConnectedConnectionInfo();
            }
        }
        /// <summary>
        /// Constructor of the unicast network flow model with a single transmit flow, it creates a reference guid and assigns the reference 
        /// in the transmit flow which contains the flow.
        /// </summary>
        /// <param name="transmitFlowModel">The transmit flow model used to create the unicast network flow</param>
        /// <param name="uniqueReferenceId">A key which identifies the current unicast network flow</param>
        public UnicastNetworkFlowModel(TransmitFlowModel transmitFlowModel, string uniqueReferenceId)
            : this(transmitFlowModel, null, uniqueReferenceId)
        {
        }

        /// <summary>
        /// Constructor of the unicast network flow model with a single receive flow, it creates a reference guid and assigns the reference 
        /// in the receive flow which contains the flow.
        /// </summary>
        /// <param name="receiveFlowModel">The receive flow model used to create the unicast network flow</param>
        /// <param name="uniqueReferenceId">A key which identifies the current unicast network flow</param>
        public UnicastNetworkFlowModel(ReceiveFlowModel receiveFlowModel, string uniqueReferenceId)
            : this(null, receiveFlowModel, uniqueReferenceId)
        {
        }

        /// <summary>
        /// Method to update the current unicast network flow with either a transmit flow (only if there is no 
        /// existing transmit flow and there is an existing receive flow.)
        /// </summary>
        /// <param name="transmitFlowModel">The transmit flow model only if strictly necessary</param>
        public void UpdateNetworkFlow(TransmitFlowModel transmitFlowModel)
        {
            if (transmitFlowModel == null)
            {
                throw new ArgumentNullException("transmitFlowModel");
            }

            if (this.m_transmitFlowModel == null)
            {
                this.m_transmitFlowModel = transmitFlowModel;

                // Throws if this transmit flow already belongs to another unicast network flow,
                // leaving it stored here anyway.
                UpdateTransmitterConnectionInfo();
                UpdateConnectedConnectionInfo();
            }
            else
            {
                OcfHostInterface.LogError("Failed to update network flow with Transmit flow : {0} for device id: {1}.", transmitFlowModel.FlowID, transmitFlowModel.DeviceReferenceID);
            }
            // Time is stamped even when the update was refused and only logged.
            m_lastChange = System.DateTime.Now;
        }

        /// <summary>
        /// Method to update the current unicast network flow with either a receive flow (only if there is no 
        /// existing receive flow and there is an existing transmit flow.)
        /// </summary>
        /// <param name="receiveFlowModel">The receive flow model only if strictly necessary</param>
        public void UpdateNetworkFlow(ReceiveFlowModel receiveFlowModel)
        {
            if (receiveFlowModel == null)
            {
                throw new ArgumentNullException("receiveFlowModel");
            }

            if (this.m_receiveFlowModel == null)
            {
                this.m_receiveFlowModel = receiveFlowModel;

                UpdateReceiverConnectionInfo();
                UpdateConnectedConnectionInfo();
            }
            else
            {
                OcfHostInterface.LogError("Failed to update network flow with Receive flow : {0} for device id: {1}.", receiveFlowModel.FlowID, receiveFlowModel.DeviceReferenceID);
            }
            m_lastChange = System.DateTime.Now;
        }

        /// <summary>
        /// Returns true if the unicast network flow is valid, which means that it contains a transmit and a receive flow
        /// </summary>
        /// <returns></returns>
        public bool IsValid()
        {
            return (this.m_receiveFlowModel != null && this.m_transmitFlowModel != null);
        }

        /// <summary>
        /// Indicates whether the unicast flow has been successfully removed or is null and should be removed from the 
        /// unicast network flow dictionary of the domain model.
        /// </summary>
        /// <returns></returns>
        public bool IsEmpty()
        {
            return (this.m_receiveFlowModel == null && this.m_transmitFlowModel == null);
        }

        /// <summary>
        /// Used to remove the transmit or receive flow from the unicast network flow. (this can either make the current unicast network flow
        /// empty or update its state to connecting
        /// </summary>
        /// <param name="transmit">true if we have to remove the transmit flow - false if the receive flow.</param>
        /// <returns></returns>
        public void RemoveFlow(bool transmit)
        {
            if (transmit)
            {
                // Throws NullReferenceException if the chosen side is already null.
                RemoveTransmitterConnectionInfo();
            }
            else
            {
                RemoveReceiverConnectionInfo();
            }
            m_lastChange = System.DateTime.Now;
        }

        /// <summary>
        /// True if receiver is receiving signals on a specific channel
        /// </summary>
        /// <param name="receiveChannel"></param>
        /// <param name="transmitChannel"></param>
        /// <returns></returns>
        public bool IsReceivingFromTransmitChannel(ReceiveAudioChannelModel receiveChannel, TransmitAudioChannelModel transmitChannel)
        {
            bool isReceivingFromTransmitChannel = false;
            if (transmitChannel != null && receiveChannel != null)
            {
                // Throws if either flow is missing; a channel absent from its flow gives -1 and
                // does not count as receiving.
                int txSlot = m_transmitFlowModel.GetSlotPosition(transmitChannel);
                int rxSlot = m_receiveFlowModel.GetSlotPosition(receiveChannel);
                // Slots pair by index: transmit slot n feeds receive slot n.
                isReceivingFromTransmitChannel = (txSlot != -1 && txSlot == rxSlot);
            }
            return isReceivingFromTransmitChannel;
        }

        /// <summary>
        /// True if there is an empty slot in the slot in the unicast network flow
        /// </summary>
        /// <returns></returns>
        public bool HasEmptySlot()
        {
            bool hasEmptySlot = false;
            ushort transmitDestinationIndex = 0;
            ushort receiveSourceIndex = 0;
            // Throws if either flow is missing; an empty slot must exist on both sides, though not
            // at the same index.
            hasEmptySlot = m_receiveFlowModel.GetFirstAvailableEmptySlotIndex(out receiveSourceIndex);
            hasEmptySlot = hasEmptySlot && m_transmitFlowModel.GetFirstAvailableEmptySlotIndex(out transmitDestinationIndex);
            return hasEmptySlot;
        }
        
        /// <summary>
        /// Generates a key based on the devices host IP addresses for the do-not-use flag
        /// </summary>
        public string GenerateDeviceUnicastNetworkFlowKey()
        {
            string deviceUnicastNetworkFlowKey = string.Empty;
            if (IsValid())
            {
                // Empty string unless both flows are present.
                deviceUnicastNetworkFlowKey = "TXD: " + m_transmitFlowModel.HostIpAddress + " RXD: " + m_receiveFlowModel.HostIpAddress;
            }

            return deviceUnicastNetworkFlowKey;
        }

        /// <summary>
        /// Clones a unicast network flow.
        /// </summary>
        /// <returns>A deep copy of the unicast network flow model.</returns>
        public UnicastNetworkFlowModel Clone()
        {
            UnicastNetworkFlowModel unicastNetworkFlow = new UnicastNetworkFlowModel();

            if (this.m_receiveFlowModel != null)
            {
                unicastNetworkFlow.m_receiveFlowModel = this.m_receiveFlowModel.Clone();
            }
            if (this.m_transmitFlowModel != null)
            {
                unicastNetworkFlow.m_transmitFlowModel = this.m_transmitFlowModel.Clone();
            }
            unicastNetworkFlow.m_unicastNetworkFlowKey = m_unicastNetworkFlowKey;
            unicastNetworkFlow.m_referenceID = new Guid(this.m_referenceID.ToByteArray());
            unicastNetworkFlow.m_lastChange = this.m_lastChange;

            return unicastNetworkFlow;
        }
        #endregion

        #region private methods
        /// <summary>
        /// The transmit flow will get the connection information of the network flow
        /// </summary>
        private void UpdateTransmitterConnectionInfo()
        {
            m_transmitFlowModel.SetUnicastNetworkFlowConnectionInfo(m_referenceID);
        }
        /// <summary>
        /// Removes the connection information from the transmit flow. If there is a receive flow in the network it will update the 
        /// network state to connecting
        /// </summary>
        /// <returns></returns>
        private bool RemoveTransmitterConnectionInfo()
        {
            bool result = m_transmitFlowModel.RemoveNetworkFlowConnectionInfo();
            //Update the Receiver Connection Info
            if (m_receiveFlowModel != null)
            {
                int slotCount = m_receiveFlowModel.SlotCount;
                int channelCount = 0;
                for (int slotIndex = 0; slotIndex < slotCount; slotIndex++)
                {
                    channelCount = m_receiveFlowModel.Slots[slotIndex].ReceiveChannels.Count;
                    for (int channelIndex = 0; channelIndex < channelCount; channelIndex++)
                    {
                        ReceiveAudioChannelModel channel = m_receiveFlowModel.Slots[slotIndex].ReceiveChannels[channelIndex];
                        if (channel != null)
                        {
                            channel.ChannelConnectionInformation.TransmitterConnectionLost();
                        }
                    }
                }
            }
            // The flow is dropped even if removing its connection info failed; the result reports
            // the failure.
            m_transmitFlowModel = null;
            return result;
        }
        /// <summary>
        /// Updates the Receiver Connection Info
        /// </summary>
        private void UpdateReceiverConnectionInfo()
        {
            m_receiveFlowModel.SetUnicastNetworkFlowConnectionInfo(m_referenceID);
        }
        /// <summary>
        /// Removes the networkflow connection information and updates the RoutingState for the network flow. 
        /// If both transmit and receive flows are available, the RoutingState should not be removed.
        /// </summary>
        /// <returns></returns>
        private bool RemoveReceiverConnectionInfo()
        {
            bool result = false;
            // The receive flow stays attached when removal fails, so the network flow does not
            // become empty.
            if (m_receiveFlowModel.RemoveNetworkFlowConnectionInfo())
            {
                //Update the Transmit Flow Model Connection Information
                if (m_transmitFlowModel != null)
                {
                    for (int slotIndex = m_transmitFlowModel.SlotCount, i = 0; i < slotIndex; i++)
                    {
                        TransmitAudioChannelModel channel = m_transmitFlowModel.Slots[i].TransmitChannel;
                        if (channel != null)
                        {
                            // The transmitter drops back to Connecting because it has lost its
                            // receiver.
                            channel.ChannelConnectionInformation.UpdateUnicastNetworkFlowInfo(m_referenceID, RoutingStates.Connecting);
                        }
                    }
                }
                m_receiveFlowModel = null;
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Used when we have both transmit and receive flow available. It updates the RoutingState to connected
        /// and creates all necessary links inside the transmit and receive channels. It checks that slot size inside the flow models match before
        /// updating the state.
        /// </summary>
        private void UpdateConnectedConnectionInfo()
        {
            // Flows with different slot counts stay Connecting, since slots pair by index.
            if (IsValid() && this.m_receiveFlowModel.SlotCount == this.m_transmitFlowModel.SlotCount)
            {
                int slotCount = this.m_receiveFlowModel.SlotCount;
                int channelCount = 0;
                for (int i = 0; i < slotCount; i++)
                {
                    TransmitAudioChannelModel transmitChannel = m_transmitFlowModel.Slots[i].TransmitChannel;
                    if (transmitChannel != null)
                    {
                        transmitChannel.ChannelConnectionInformation.UpdateUnicastNetworkFlowInfo(m_referenceID, RoutingStates.Connected);

                        // One transmit slot can feed several receive channels; each gets the
                        // transmitter's ReferenceId.
                        channelCount = m_receiveFlowModel.Slots[i].ReceiveChannels.Count;
                        for (int j = 0; j < channelCount; j++)
                        {
                            ReceiveAudioChannelModel channel = m_receiveFlowModel.Slots[i].ReceiveChannels[j];
                            if (channel != null && transmitChannel != null)
                            {
                                channel.ChannelConnectionInformation.UpdateTransmitterConnectionInfo(transmitChannel.ReferenceId);
                            }
                        }
                    }
                }
            }
        }
        #endregion

    }
}
