using System;
using System.Collections.Generic;
using Ixdalin.Omneo.MelriRia.Domain.Enums;
using Ixdalin.Omneo.MelriRia.Domain.Interfaces;
using Ixdalin.Omneo.MelriRia.Domain.Helpers;
using System.Linq;

namespace Ixdalin.Omneo.MelriRia.Domain.Models
{
    /// <summary>
    /// The Transmit Flow Model cover the current functionality we have to set all the objects in the flow.
    /// We have the slot management inside this model.
    /// </summary>
    public class TransmitFlowModel : IFlowModel
    {
        #region Members
        /// <summary>
        /// The transmit flow slots.
        /// </summary>
        private IList<TransmitFlowSlotModel> m_slots;
        /// <summary>
        /// The unique reference id.
        /// </summary>
        private Guid m_referenceID;
        /// <summary>
        /// The flow id.
        /// </summary>
        private ushort m_flowID;
        /// <summary>
        /// Indicates whether the flow if secure or not.
        /// </summary>
        private bool m_secure;
        /// <summary>
        /// The device reference id.
        /// </summary>
        private Guid m_deviceReferenceID;
        /// <summary>
        /// The transmit port.
        /// </summary>
        private ushort m_receivePort;
        /// <summary>
        /// The device destination ip address.
        /// </summary>
        private string m_destinationIpAddress;
        /// <summary>
        /// The host ip address.
        /// </summary>
        private string m_hostIpAddress;
        /// <summary>
        /// The connection type.
        /// </summary>
        private ConnectionType m_transmitType;
        /// <summary>
        /// The network flow reference id.
        /// </summary>
        private Guid m_networkFlowReferenceID;
        /// <summary>
        /// Network flow latency
        /// </summary>
        private uint m_latency;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the slots.
        /// </summary>
        /// <value>The slot dictionary.</value>
        public IList<TransmitFlowSlotModel> Slots
        {
            get
            {
                return this.m_slots;
            }
        }
        /// <summary>
        /// Gets the type of the transmit.
        /// </summary>
        /// <value>The type of the transmit.</value>
        public ConnectionType TransmitType
        {
            get { return m_transmitType; }
        }
        /// <summary>
        /// Gets the Channel Numbers belonging to Slots in Flow
        /// </summary>
        /// <value>The channel numbers.</value>
        public TxChannelsModel TransmitChannels
        {
            get
            {
                TxChannelsModel txChannels = null;
                bool isOmneo = true;

                // A single slot whose channel has no valid ONo switches the whole list to channel
                // positions; null slots and empty channels do not count against ONo mode.
                foreach (TransmitFlowSlotModel slotModel in this.Slots)
                {
                    if (slotModel != null &&
                        slotModel.TransmitChannel != null &&
                        slotModel.TransmitChannel.ONo == Oca.Occ.DataTypes.Framework.OcaONo.Invalid)
                    {
                        isOmneo = false; //The TxChannels list contains ONos only if no channel in the flow lacks an ONo
                    }
                }

                // Both lists are built in slot order with one entry per slot, so an index in the
                // result is the slot index; empty slots hold the matching empty marker.
                List<Oca.Occ.DataTypes.Framework.OcaONo> omneoChannels = new List<Oca.Occ.DataTypes.Framework.OcaONo>();
                List<ushort> danteChannels = new List<ushort>();

                foreach (TransmitFlowSlotModel slotModel in this.Slots)
                {
                    if (slotModel != null && slotModel.TransmitChannel != null)
                    {
                        omneoChannels.Add(slotModel.TransmitChannel.ONo);
                        danteChannels.Add(slotModel.TransmitChannel.ChannelPosition);
                    }
                    else
                    {
                        omneoChannels.Add(Oca.Occ.DataTypes.Framework.OcaONo.Invalid);
                        danteChannels.Add(FlowConstants.EMPTY_CHANNEL_NUMBER);
                    }
                }
                
                // With no channels at all, isOmneo stays true and the result is an ONo list made
                // only of OcaONo.Invalid entries.
                if (isOmneo)
                {
                    txChannels = new TxChannelsModel(omneoChannels);
                }
                else
                {
                    txChannels = new TxChannelsModel(danteChannels);
                }

                return txChannels;
            }
        }

        /// <summary>
        /// Gets the network flow latency
        /// </summary>
        public uint Latency
        {
            get { return m_latency; }
        }
        #endregion

        #region constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TransmitFlowModel"/> class.
        /// </summary>
        /// <param name="flowID">The flow id.</param>
        /// <param name="transmitSlots">The transmit slots.</param>
        /// <param name="secure">if set to <c>true</c> [secure].</param>
        /// <param name="deviceReferenceID">The device reference ID.</param>
        /// <param name="receivePort">The transmit port.</param>
        /// <param name="hostIpAddress">The host IP address.</param>
        /// <param name="destinationIpAddress">The destination IP address.</param>
        /// <param name="transmitType">Type of the transmit.</param>
        public TransmitFlowModel(ushort flowID, IList<TransmitFlowSlotModel> transmitSlots, bool secure,
            Guid deviceReferenceID, ushort receivePort, string hostIpAddress, string destinationIpAddress,
            ConnectionType transmitType)
        {
            this.m_flowID = flowID;
            // The list is kept as given, not copied, so later changes by the caller show through
            // here; a null list makes SlotCount and every slot loop throw.
            this.m_slots = transmitSlots;
            this.m_secure = secure;
            this.m_deviceReferenceID = deviceReferenceID;
            this.m_receivePort = receivePort;
            this.m_transmitType = transmitType;
            this.m_hostIpAddress = hostIpAddress;
            this.m_destinationIpAddress = destinationIpAddress;
            this.m_referenceID = Guid.NewGuid();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TransmitFlowModel"/> class.
        /// </summary>
        /// <param name="flowID">The flow id.</param>
        /// <param name="maximumSlotSize">Maximum size of the slot.</param>
        /// <param name="secure">if set to <c>true</c> [secure].</param>
        /// <param name="deviceReferenceID">The device reference ID.</param>
        /// <param name="receivePort">The transmit port.</param>
        /// <param name="hostIpAddress">The host IP address.</param>
        /// <param name="destinationIpAddress">The destination IP address.</param>
        /// <param name="transmitType">Type of the transmit.</param>
        /// <param name="latency">The network flow latency.</param>
        public TransmitFlowModel(ushort flowID, ushort maximumSlotSize, bool secure,
            Guid deviceReferenceID, ushort receivePort, string hostIpAddress, string destinationIpAddress, ConnectionType transmitType, uint latency)
            : this(flowID, null, secure, deviceReferenceID, receivePort, hostIpAddress, destinationIpAddress, transmitType)
        {
            // A fixed-size array: slots can be filled and emptied but never added or removed, so
            // Add or Remove on Slots would throw.
            this.m_slots = new TransmitFlowSlotModel[maximumSlotSize];

            for (int slotIndex = 0; slotIndex < maximumSlotSize; slotIndex++)
            {
                // Every slot gets an object, so slot loops can read TransmitChannel without a null
                // check on the slot itself.
                this.m_slots[slotIndex] = new TransmitFlowSlotModel();
            }

            this.m_latency = latency;
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="TransmitFlowModel"/> class from being created.
        /// </summary>
        private TransmitFlowModel()
        {
        }
        #endregion

        #region Interface Implemenation

        /// <summary>
        /// Performs a type safe clone that clones only the data.
        /// </summary>
        /// <returns></returns>
        public TransmitFlowModel Clone()
        {
            // The private constructor skips Guid.NewGuid, so the clone keeps this flow's
            // ReferenceId.
            TransmitFlowModel model = new TransmitFlowModel();
            model.m_deviceReferenceID = new Guid(this.m_deviceReferenceID.ToByteArray());
            model.m_referenceID = new Guid(this.m_referenceID.ToByteArray());
            model.m_flowID = this.m_flowID;
            model.m_secure = this.m_secure;
            model.m_receivePort = this.m_receivePort;
            model.m_hostIpAddress = this.m_hostIpAddress;
            model.m_destinationIpAddress = this.m_destinationIpAddress;
            model.m_transmitType = this.m_transmitType;
            // The clone's slots are a growable List even when the source used a fixed array, and
            // m_latency and m_networkFlowReferenceID are not copied, so the clone has zero latency
            // and belongs to no network flow.
            model.m_slots = new List<TransmitFlowSlotModel>();
            foreach (TransmitFlowSlotModel slotModel in this.m_slots)
            {
                // Throws if any slot entry is null; slots made by the sized constructor are never
                // null.
                model.m_slots.Add(slotModel.Clone());
            }

            return model;
        }

        /// <summary>
        /// This method adds the new transmit channel model to the first available slot
        /// inside the flow.
        /// </summary>
        /// <param name="transmitChannelModel">The transmit channel model.</param>
        /// <returns>true if the transmit channel model was inserted, false in rest of cases</returns>
        public bool AddNewTransmitChannel(TransmitAudioChannelModel transmitChannelModel)
        {
            bool bAdded = false;

            if (transmitChannelModel != null)
            {
                ushort slotIndex = 0;
                // The slot index is only valid when this returns true; on false it is left at 0.
                if (this.GetFirstAvailableEmptySlotIndex(out slotIndex))
                {
                    //set the transmit channel model into the list
                    this.Slots[slotIndex].TransmitChannel = transmitChannelModel;
                    bAdded = true;
                }
            }

            return bAdded;
        }

        /// <summary>
        /// Adds the transmit channel into the flow
        /// </summary>
        /// <param name="transmitChannelOld">The transmit channel old.</param>
        /// <param name="transmitChannelNew">The transmit channel new.</param>
        /// <returns>true if the channel was added, false otherwise</returns>
        public bool AddTransmitChannel(TransmitAudioChannelModel transmitChannelOld, TransmitAudioChannelModel transmitChannelNew)
        {
            bool bAdded = false;

            if (transmitChannelOld != null && transmitChannelNew != null)
            {
                ushort slotCount = this.SlotCount;
                for (ushort index = 0; index < slotCount; index++)
                {
                    // Matching is by object reference here, unlike RemoveTransmitChannel and
                    // GetSlotPosition, which match by ReferenceId; a clone of the old channel will
                    // not be found.
                    if (transmitChannelOld == this.Slots[index].TransmitChannel)
                    {
                        this.Slots[index].TransmitChannel = transmitChannelNew;
                        bAdded = true;
                        break;
                    }
                }
            }
            return bAdded;
        }

        /// <summary>
        /// Removes the transmit channel from the flow.
        /// </summary>
        /// <param name="transmitChannel">The transmit channel.</param>
        /// <returns>true if the transmit channel was removed, false in rest of the cases</returns>
        public bool RemoveTransmitChannel(TransmitAudioChannelModel transmitChannel)
        {
            bool bremoved = false;

            if (transmitChannel != null)
            {
                ushort slotCount = this.SlotCount;
                for (ushort index = 0; index < slotCount; index++)
                {
                    if (null != this.Slots[index].TransmitChannel)
                    {
                        // Only the first matching slot is cleared; a channel present in two slots
                        // stays in the second.
                        if (transmitChannel.ReferenceId.Equals(this.Slots[index].TransmitChannel.ReferenceId))
                        {
                            this.Slots[index].TransmitChannel = null;
                            bremoved = true;
                            break;
                        }
                    }
                }
            }

            return bremoved;
        }

        /// <summary>
        /// Determines whether [contains] [the specified transmit channel].
        /// </summary>
        /// <param name="transmitChannel">The transmit channel.</param>
        /// <returns>
        ///   <c>true</c> if [contains] [the specified transmit channel]; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(TransmitAudioChannelModel transmitChannel)
        {
            // GetSlotPosition throws on null, so this overload throws too rather than returning
            // false.
            bool contains = (FlowConstants.INVALID_SLOT_POSITION == GetSlotPosition(transmitChannel));

            return !contains;
        }

        /// <summary>
        /// Determines whether [contains] [the specified transmit channel].
        /// </summary>
        /// <param name="transmitChannel">The transmit channel.</param>
        /// <returns>
        ///   <c>true</c> if [contains] [the specified transmit channel]; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(Guid transmitChannel)
        {
            bool contains = false;

            ushort slotCount = this.SlotCount;
            for (ushort index = 0; index < slotCount; index++)
            {
                if (null != this.Slots[index].TransmitChannel)
                {
                    if (this.Slots[index].TransmitChannel.ReferenceId.Equals(transmitChannel))
                    {
                        contains = true;
                        break;
                    }
                }
            }

            return contains;
        }

        /// <summary>
        /// Gets the index of the transmit channel inside the flow.
        /// </summary>
        /// <param name="transmitChannel">The transmit channel.</param>
        /// <returns> the index in the flow where the transmit channel was found</returns>
        public int GetSlotPosition(TransmitAudioChannelModel transmitChannel)
        {
            if (transmitChannel == null)
            {
                throw new ArgumentNullException("transmitChannel");
            }

            // -1 when the channel is not in any slot; callers compare against this value.
            int index = FlowConstants.INVALID_SLOT_POSITION;

            ushort slotSize = this.SlotCount;
            for (ushort i = 0; i < slotSize; i++)
            {
                if (null != this.Slots[i].TransmitChannel)
                {
                    if (transmitChannel.ReferenceId.Equals(this.Slots[i].TransmitChannel.ReferenceId))
                    {
                        index = i;
                        break;
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// This method returns the first available empty slot index inside the flow
        /// </summary>
        /// <returns>true if an index could be found, false in rest of cases</returns>
        public bool GetFirstAvailableEmptySlotIndex(out ushort availableIndex)
        {
            bool bIndex = false;
            availableIndex = 0;
            ushort slotSize = this.SlotCount;
            for (ushort i = 0; i < slotSize; i++)
            {
                if (this.Slots[i].TransmitChannel == null)
                {
                    availableIndex = i;
                    bIndex = true;
                    break;
                }
            }
            return bIndex;

        }

        /// <summary>
        /// This method compares two transmit flows
        /// </summary>
        /// <param name="tfm">The tfm.</param>
        /// <returns>true if the flows are the same</returns>
        public bool Compare(TransmitFlowModel tfm)
        {
            bool bEqual = false;

            // Throws NullReferenceException if tfm is not null but its DestinationIpAddress is
            // null; host address, secure flag and type are not compared.
            if (tfm != null &&
                tfm.FlowID == this.FlowID &&
                tfm.DestinationIpAddress.Equals(this.DestinationIpAddress) &&
                tfm.ReceivePort == this.ReceivePort &&
                tfm.SlotCount == this.SlotCount)
            {

                bEqual = true;
                for (int index = 0; bEqual && index < this.SlotCount; index++)
                {
                    // If a slot entry is null here, the next line throws, since only one side's
                    // slot is known to be non-null.
                    if (this.Slots[index] != null || tfm.Slots[index] != null)
                    {
                        if (this.Slots[index].TransmitChannel != null || tfm.Slots[index].TransmitChannel != null)
                        {
                            if (this.Slots[index] != null && tfm.Slots[index] != null &&
                                this.Slots[index].TransmitChannel != null && tfm.Slots[index].TransmitChannel != null)
                            {
                                //Compare the ONos also
                                bEqual = this.Slots[index].TransmitChannel.ChannelPosition == tfm.Slots[index].TransmitChannel.ChannelPosition &&
                                         this.Slots[index].TransmitChannel.ONo == tfm.Slots[index].TransmitChannel.ONo;
                            }
                            else
                            {
                                bEqual = false;
                            }
                        }
                    }
                    // else both slots are empty i.e index both the transmit channels are null.
                }
            }
            return bEqual;
        }
        #endregion

        #region IFlowModel Implementation
        /// <summary>
        /// Gets the unique reference id.
        /// </summary>
        /// <value>The reference id.</value>
        public Guid ReferenceId
        {
            get { return m_referenceID; }
        }

        /// <summary>
        /// Gets the flow ID.
        /// </summary>
        /// <value>The flow ID.</value>
        public ushort FlowID
        {
            get { return m_flowID; }
        }

        /// <summary>
        /// Gets the slot count.
        /// </summary>
        /// <value>The slot count.</value>
        public ushort SlotCount
        {
            get
            {
                // The cast truncates counts above 65535; the sized constructor can never exceed
                // that because it takes a ushort.
                return (ushort)m_slots.Count;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is [secure].
        /// </summary>
        /// <value><c>true</c> if [secure]; otherwise, <c>false</c>.</value>
        public bool Secure
        {
            get { return m_secure; }
        }

        /// <summary>
        /// Gets the device reference ID.
        /// </summary>
        /// <value>The device reference ID.</value>
        public Guid DeviceReferenceID
        {
            get { return m_deviceReferenceID; }
        }

        /// <summary>
        /// Gets the host IP address.
        /// </summary>
        /// <value>The host IP address.</value>
        public string HostIpAddress
        {
            get { return m_hostIpAddress; }
        }

        /// <summary>
        /// Gets the destination IP address.
        /// </summary>
        /// <value>The destination IP address.</value>
        public string DestinationIpAddress
        {
            get { return m_destinationIpAddress; }
        }

        /// <summary>
        /// Gets the transmit port.
        /// </summary>
        /// <value>The transmit port.</value>
        public ushort ReceivePort
        {
            get { return m_receivePort; }
        }

        /// <summary>
        /// Sets the unicast network flow connection info.
        /// </summary>
        /// <param name="unicastNetworkFlowReferenceId">The unicast network flow reference id.</param>
        public void SetUnicastNetworkFlowConnectionInfo(Guid unicastNetworkFlowReferenceId)
        {
            // A transmit flow can join only one unicast network flow; it must be removed before a
            // second Set call, or this throws.
            if (Guid.Empty != m_networkFlowReferenceID)
            {
                throw new ArgumentException(string.Format("Transmit flow is already part of a {0} network flow", m_transmitType.ToString()));
            }
            m_networkFlowReferenceID = unicastNetworkFlowReferenceId;
            foreach (TransmitFlowSlotModel slotModel in this.Slots)
            {
                TransmitAudioChannelModel channel = slotModel.TransmitChannel;
                if (channel != null)
                {
                    // Channels start as Connecting; UnicastNetworkFlowModel moves them to
                    // Connected once a matching receive flow is present.
                    channel.ChannelConnectionInformation.AddUnicastNetworkFlowInfo(m_networkFlowReferenceID, RoutingStates.Connecting, m_secure);
                }
            }
        }
        /// <summary>
        /// Sets the multicast network flow connection info.
        /// </summary>
        /// <param name="multicastNetworkFlowReferenceId">The multicast network flow reference id.</param>
        public void SetMulticastNetworkFlowConnectionInfo(Guid multicastNetworkFlowReferenceId)
        {
            // No guard here, unlike the unicast call, so a second call replaces the stored id and
            // adds info to the channels again.
            m_networkFlowReferenceID = multicastNetworkFlowReferenceId;
            foreach (TransmitFlowSlotModel slotModel in this.m_slots)
            {
                TransmitAudioChannelModel channel = slotModel.TransmitChannel;
                if (channel != null)
                {
                    channel.ChannelConnectionInformation.AddMulticastNetworkFlowInfo(m_networkFlowReferenceID, m_secure);
                }
            }
        }
        /// <summary>
        /// Removes the multicast network flow connection info.
        /// </summary>
        /// <returns></returns>
        public bool RemoveNetworkFlowConnectionInfo()
        {
            // An empty flow reports false; otherwise any channel whose removal fails makes the
            // whole result false.
            bool networkFlowRemoved = m_slots.Count > 0 ? true : false;
            foreach (TransmitFlowSlotModel slotModel in this.m_slots)
            {
                TransmitAudioChannelModel channel = slotModel.TransmitChannel;
                if (channel != null)
                {
                    // Once the result is false, the && skips RemoveConnection for the remaining
                    // channels, leaving their connection info in place.
                    networkFlowRemoved = networkFlowRemoved && channel.ChannelConnectionInformation.RemoveConnection(m_networkFlowReferenceID);
                }
            }
            // m_networkFlowReferenceID is cleared, so the flow can join a network flow again.
            m_networkFlowReferenceID = Guid.Empty;
            return networkFlowRemoved;
        }
        /// <summary>
        /// Generates the unicast network flow key.
        /// </summary>
        /// <returns></returns>
        public string GenerateUnicastNetworkFlowKey()
        {
            return DestinationIpAddress + ":" + ReceivePort.ToString();
        }
        /// <summary>
        /// Generates the multicast network flow key.
        /// </summary>
        /// <returns></returns>
        public string GenerateMulticastNetworkFlowKey()
        {
            return m_destinationIpAddress;
        }
        #endregion
    }
}
