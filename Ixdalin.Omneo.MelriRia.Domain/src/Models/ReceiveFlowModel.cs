using System;
using System.Collections.Generic;

using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes;

using Ixdalin.Omneo.MelriRia.Domain.Interfaces;
using Ixdalin.Omneo.MelriRia.Domain.Enums;

namespace Ixdalin.Omneo.MelriRia.Domain.Models
{
    /// <summary>
    /// A receive stream made of slots, where each slot holds zero or more receive channels. It can
    /// belong to only one network flow at a time.
    /// </summary>
    public class ReceiveFlowModel : IFlowModel
    {
        private IList<ReceiveFlowSlotModel> m_slots;
        private Guid m_referenceID;
        private UInt16 m_flowID;
        private bool m_secure;
        private Guid m_deviceReferenceID;
        private UInt16 m_receivePort; 
        private string m_hostIpAddress;
        private string m_destinationIpAddress;
        private ConnectionType m_receiveType;
        /// <summary>
        /// Guid.Empty means the flow belongs to no network flow; the Set methods throw if this is
        /// already set. RemoveNetworkFlowConnectionInfo clears it.
        /// </summary>
        private Guid m_networkFlowReferenceID;

        public IList<ReceiveFlowSlotModel> Slots
        {
            get { return m_slots; }
        }

        public ConnectionType ReceiveType
        {
            get { return m_receiveType; }
        }

        public RxChannelsModel ReceiveChannels
        {
            get
            {
                RxChannelsModel rxChannels = null;

                // The ONo-based mapping is used only when every non-null channel has a valid ONo;
                // a single invalid ONo switches the whole flow to slot-position mapping.
                bool rxPortMapping = true;
                foreach (ReceiveFlowSlotModel receiveFlowSlotModel in Slots)
                {
                    if (null != receiveFlowSlotModel && null != receiveFlowSlotModel.ReceiveChannels && receiveFlowSlotModel.ReceiveChannels.Count > 0)
                    {
                        foreach (ReceiveAudioChannelModel receiveAudioChannelModel in receiveFlowSlotModel.ReceiveChannels)
                        {
                            if (null != receiveAudioChannelModel)
                            {
                                if (receiveAudioChannelModel.ONo == OcaONo.Invalid)
                                {
                                    rxPortMapping = false;
                                }
                            }
                        }
                    }
                }

                // The three lists run in step. Each non-null channel adds one entry to the map
                // lists, and each slot adds one count to nbChannelsList.
                List<UInt16> slotMapList = new List<UInt16>();
                List<OcaUint16> nbChannelsList = new List<OcaUint16>();
                List<OcaONo> rxPortMappingList = new List<OcaONo>();

                foreach (ReceiveFlowSlotModel receiveFlowSlotModel in Slots)
                {
                    if (null != receiveFlowSlotModel && null != receiveFlowSlotModel.ReceiveChannels && receiveFlowSlotModel.ReceiveChannels.Count > 0)
                    {
                        foreach (ReceiveAudioChannelModel receiveAudioChannelModel in receiveFlowSlotModel.ReceiveChannels)
                        {
                            if (null != receiveAudioChannelModel)
                            {
                                slotMapList.Add(receiveAudioChannelModel.ChannelPosition);
                                rxPortMappingList.Add(receiveAudioChannelModel.ONo);
                            }
                            else
                            {
                                // A null channel still takes up a position in the maps, marked by
                                // 0xffff or OcaONo.Invalid, so later positions stay aligned.
                                slotMapList.Add((UInt16)0xffff);
                                rxPortMappingList.Add(OcaONo.Invalid);
                            }
                        }
                        // Counts cover every entry, nulls included; for example, a slot holding
                        // [A, null] adds 2 here and two entries to each map.
                        nbChannelsList.Add((OcaUint16)(UInt16)receiveFlowSlotModel.ReceiveChannels.Count);
                    }
                    else
                    {
                        //Add a NULL in the hardware with an empty slot
                        nbChannelsList.Add((OcaUint16)(UInt16)1);
                        slotMapList.Add((UInt16)0xffff);
                        rxPortMappingList.Add(OcaONo.Invalid);
                    }
                }

                if (rxPortMapping)
                {
                    rxChannels = new RxChannelsModel(nbChannelsList, rxPortMappingList);
                }
                else
                {
                    rxChannels = new RxChannelsModel(nbChannelsList, slotMapList);
                }

                return rxChannels;
            }
        }

        /// <summary>
        /// Overloaded constructor to create a new ReceiveFlowModel with caller supplied ReceiveAudioChannelModel list.
        /// </summary>
        /// <param name="flowID"></param>
        /// <param name="receiveSlots"></param>
        /// <param name="secure"></param>
        /// <param name="deviceReferenceID"></param>
        /// <param name="receivePort"></param>
        /// <param name="hostIpAddress"></param>
        /// <param name="destIpAddress"></param>
        /// <param name="receiveType"></param>
        public ReceiveFlowModel(UInt16 flowID, IList<ReceiveFlowSlotModel> receiveSlots, bool secure, Guid deviceReferenceID, UInt16 receivePort, string hostIpAddress, string destIpAddress, ConnectionType receiveType)
        {
            m_flowID = flowID;
            // The caller's list is stored as-is, so later changes to that list show up in this
            // flow.
            m_slots = receiveSlots;
            m_secure = secure;
            m_deviceReferenceID = deviceReferenceID;
            m_receivePort = receivePort;
            m_receiveType = receiveType;
            m_hostIpAddress = hostIpAddress;
            m_destinationIpAddress = destIpAddress;
            m_referenceID = Guid.NewGuid(); //Every receive flow will have a unique reference ID
        }

        /// <summary>
        /// Private c'tor to create clone of existing ReceiveFlowModel in the Clone() method.
        /// </summary>
        private ReceiveFlowModel()
        {}

        /// <summary>
        /// Method to create clone of the existing ReceiveFlowModel.
        /// </summary>
        /// <returns></returns>
        public ReceiveFlowModel Clone()
        {
            // The network flow reference is not copied, so the clone is not part of any network flow.
            ReceiveFlowModel receiveFlow = new ReceiveFlowModel();
            receiveFlow.m_receiveType = m_receiveType;
            receiveFlow.m_deviceReferenceID = new Guid(m_deviceReferenceID.ToByteArray());
            receiveFlow.m_referenceID = new Guid(m_referenceID.ToByteArray());
            receiveFlow.m_flowID = m_flowID;
            receiveFlow.m_secure = m_secure;
            receiveFlow.m_receivePort = m_receivePort;
            receiveFlow.m_hostIpAddress = m_hostIpAddress;
            receiveFlow.m_destinationIpAddress = m_destinationIpAddress;
            IList<ReceiveFlowSlotModel> receiveSlots = new List<ReceiveFlowSlotModel>();
            foreach (ReceiveFlowSlotModel receiveFlowSlotModel in m_slots)
            {
                receiveSlots.Add(receiveFlowSlotModel.Clone());
            }
            receiveFlow.m_slots = receiveSlots;
            return receiveFlow;
        }

        /// <summary>
        /// Overloaded constructor to create a new ReceiveFlowModel with enough empty channels as specified by the maximum slot size.
        /// </summary>
        /// <param name="flowID"></param>
        /// <param name="maximumSlotSize"></param>
        /// <param name="secure"></param>
        /// <param name="deviceReferenceID"></param>
        /// <param name="encoding"></param>
        /// <param name="receivePort"></param>
        public ReceiveFlowModel(UInt16 flowID, UInt16 maximumSlotSize, bool secure, Guid deviceReferenceID, UInt16 receivePort, string hostIpAddress, string destIpAddress, ConnectionType receiveType) : 
                                this(flowID, null, secure, deviceReferenceID, receivePort, hostIpAddress, destIpAddress, receiveType)
        {
            // A fixed-size array is used, so Add or Remove on Slots throws NotSupportedException;
            // only the channels inside a slot can change.
            m_slots = new ReceiveFlowSlotModel[maximumSlotSize];
            for (int i = 0; i < maximumSlotSize; ++i)
            {
                m_slots[i] = new ReceiveFlowSlotModel();
            }
           
        }

        /// <summary>
        /// Method to add new ReceiveAudioChannelModel to the ReceiveFlow. 
        /// Represents the event of user dragging a channel from list of channels (headerview) to the RxMatrix.
        /// This event will update the current ReceiveFlow with empty slots with the corresponding ReceiveAudioChannelModel passed in.
        /// </summary>
        /// <param name="receiveChannelModel"></param>
        /// <returns></returns>
        public bool AddNewReceiveChannel(ReceiveAudioChannelModel receiveChannelModel)
        {
            bool addSuccessful = false;

            if (null != receiveChannelModel)
            {
                ushort availableSlotIndex = 0;

                //Get the first available empty slot from the ReceiveFlow and it represents the position to be added 
                if (GetFirstAvailableEmptySlotIndex(out availableSlotIndex))
                {
                    //Found an empty receive slot - Add the ReceiveAudioChannelModel.
                    if (Slots[availableSlotIndex].ReceiveChannels.Count == 1)
                    {
                        Slots[availableSlotIndex].ReceiveChannels[0] = receiveChannelModel;
                    }
                    else
                    {
                        Slots[availableSlotIndex].ReceiveChannels.Add(receiveChannelModel);
                    }
                    addSuccessful = true;
                }
            }
            return addSuccessful;
        }

        /// <summary>
        /// Method to add ReceiveAudioChannelModel to the ReceiveFlow at the specified position.
        /// Represents the event of user dragging a channel from one flow and drop it in another location in the RxMatrix.
        /// This event will update the current ReceiveFlow with the corresponding ReceiveAudioChannelModel passed in at the specified slot position.
        /// </summary>
        /// <param name="receiveChannel"></param>
        /// <param name="slotPosition"></param>
        /// <returns></returns>
        public bool AddReceiveChannel(ReceiveAudioChannelModel receiveChannel, ushort slotPosition)
        {
            bool addSuccessful = false;

            // The slot is only bounds-checked. Channels are appended even if the slot already
            // holds channels or a null placeholder.
            if (null != receiveChannel && slotPosition < this.SlotCount)
            {
                //Add receive Channel User Selected
                Slots[slotPosition].ReceiveChannels.Add(receiveChannel);

                addSuccessful = true;
            }

            return addSuccessful;
        }

        /// <summary>
        /// Method to remove ReceiveAudioChannelModel from the ReceiveFlow.
        /// Represents the event of user dragging a existing channel from the matrix flow to anywhere other than target slot in the RxMatrix.
        /// </summary>
        /// <param name="receiveChannel"></param>
        /// <returns>
        /// Returns true on success, false if the channel was not successfully found - removed from the receiveFlow.
        /// </returns>
        public bool RemoveReceiveChannel(ReceiveAudioChannelModel receiveChannel)
        {
            bool removeSuccessful = false;

            if (null != receiveChannel)
            {
                // Only the first channel with a matching ReferenceId is removed, which is the
                // nearest one by slot and then channel order.
                for (ushort wSlotCounter = 0; !removeSuccessful && (wSlotCounter < this.SlotCount); ++wSlotCounter)
                {
                    for (ushort wChannelCounter = 0; (!removeSuccessful && (wChannelCounter < Slots[wSlotCounter].ReceiveChannels.Count)); ++wChannelCounter)
                    {
                        if (null != Slots[wSlotCounter].ReceiveChannels[wChannelCounter])
                        {
                            if (Slots[wSlotCounter].ReceiveChannels[wChannelCounter].ReferenceId.Equals(receiveChannel.ReferenceId))
                            {
                                Slots[wSlotCounter].ReceiveChannels.RemoveAt(wChannelCounter);

                                if (Slots[wSlotCounter].ReceiveChannels.Count == 0)
                                {
                                    // A null placeholder is put back so the emptied slot still
                                    // produces an entry in the ReceiveChannels mapping and counts
                                    // as free in GetFirstAvailableEmptySlotIndex.
                                    Slots[wSlotCounter].ReceiveChannels.Add(null);
                                }
                                removeSuccessful = true;
                                // The break ends the inner loop, and the !removeSuccessful check
                                // ends the outer one.
                                break;
                            }
                        }
                    }
                }
            }
            return removeSuccessful;
        }

        /// <summary>
        /// Method to get Slot position of the given ReceiveAudioChannelModel. 
        /// First it looks up in the ReceiveFlow's ReceiveFlowSlotModel raw data by matching reference-ids and then finds the slot position to which is belong to.
        /// </summary>
        /// <param name="receiveChannelModel"></param>
        /// <returns></returns>
        public int GetSlotPosition(ReceiveAudioChannelModel receiveChannelModel)
        {
            int receiveSlotPosition = -1;
            
            for (ushort nbSlots = this.SlotCount, wCounter = 0; wCounter < nbSlots; ++wCounter)
            {
                // Contains uses the list's equality test, not the ReferenceId, unlike
                // RemoveReceiveChannel. Passing null finds the first slot that holds a
                // placeholder.
                if (Slots[wCounter].ReceiveChannels.Contains(receiveChannelModel))
                {
                    receiveSlotPosition = wCounter;
                    break;
                }
            }

            return receiveSlotPosition;
        }

        /// <summary>
        /// Method to iterate through the ReceiveFlow's ReceiveFlowSlotModel raw data matrix and return the first empty receive slot.
        /// An empty slot is either one which has no ReceiveAudioChannelModel objects in it or if its a null object.
        /// </summary>
        /// <param name="availableIndex"></param>
        /// <returns></returns>
        public bool GetFirstAvailableEmptySlotIndex(out ushort availableIndex)
        {
            bool availableEmptyReceiveSlotFound = false;
            // When no empty slot is found, the method returns false and availableIndex stays 0, so
            // callers must check the return value before using the index.
            availableIndex = 0;
            for (ushort nbSlots = this.SlotCount, wCounter = 0; wCounter < nbSlots; ++wCounter)
            {
                //An empty slot is either one which has no ReceiveAudioChannelModel objects in it or if its a null object.
                if ((Slots[wCounter].ReceiveChannels.Count == 0) ||
                    ((Slots[wCounter].ReceiveChannels.Count == 1) && (null == Slots[wCounter].ReceiveChannels[0])))
                {
                    //Found an empty slot in the ReceiveFlow
                    availableIndex = wCounter;
                    availableEmptyReceiveSlotFound = true;
                    break;
                }
            }

            return availableEmptyReceiveSlotFound;
        }

        public void RemoveConnectionInfo()
        {
            foreach(ReceiveFlowSlotModel slot in m_slots)
            {
                foreach(ReceiveAudioChannelModel channel in slot.ReceiveChannels)
                {
                    if (null != channel)
                    {
                        channel.ChannelConnectionInformation.RemoveConnection();
                    }
                }
            }
        }

        #region IFlowModel Members

        public Guid ReferenceId
        {
            get { return m_referenceID; }
        }

        public UInt16 FlowID
        {
            get { return m_flowID; }
        }

        public UInt16 SlotCount
        {
            get { return (UInt16)m_slots.Count; }
        }

        public bool Secure
        {
            get { return m_secure; }
        }

        public Guid DeviceReferenceID
        {
            get { return m_deviceReferenceID; }
        }

        public string HostIpAddress
        {
            get { return m_hostIpAddress; }
        }

        public string DestinationIpAddress
        {
            get { return m_destinationIpAddress; }
        }

        public UInt16 ReceivePort
        {
            get { return m_receivePort; }
        }

        #endregion

        #region ReceiveFlow MetaData for Multicast/Unicast network flow handling

        public void SetUnicastNetworkFlowConnectionInfo(Guid unicastNetworkFlowReferenceId)
        {
            // Joining a second network flow is refused until the current reference is cleared.
            if (Guid.Empty != m_networkFlowReferenceID)
            {
                throw new ArgumentException(string.Format("Receive flow is already part of a {0} network flow", m_receiveType.ToString()));
            }

            m_networkFlowReferenceID = unicastNetworkFlowReferenceId;
            foreach (ReceiveFlowSlotModel receiveSlot in Slots)
            {
                foreach (ReceiveAudioChannelModel receiveAudioChannelModel in receiveSlot.ReceiveChannels)
                {
                    if (null != receiveAudioChannelModel)
                    {
                        //At this point rx channel(s) in the receiveflow are not connected to transmitter. Sepcify empty Guid.
                        receiveAudioChannelModel.ChannelConnectionInformation.MakeUnicastNetworkFlowInfo(
                                                        Guid.Empty,
                                                        m_networkFlowReferenceID,
                                                        RoutingStates.Connecting,
                                                        m_secure);
                    }
                }
            }
        }

        public void SetMulticastNetworkFlowConnectionInfo(Guid multicastNetworkFlowReferenceId)
        {
            if (Guid.Empty != m_networkFlowReferenceID)
            {
                throw new ArgumentException(string.Format("Receive flow is already part of a {0} network flow", m_receiveType.ToString()));
            }

            m_networkFlowReferenceID = multicastNetworkFlowReferenceId;
            foreach (ReceiveFlowSlotModel receiveSlot in m_slots)
            {
                foreach (ReceiveAudioChannelModel receiveAudioChannelModel in receiveSlot.ReceiveChannels)
                {
                    if (null != receiveAudioChannelModel)
                    {
                        //At this point rx channel(s) in the receiveflow are not connected to transmitter. Sepcify empty Guid.
                        receiveAudioChannelModel.ChannelConnectionInformation.MakeMulticastNetworkFlowInfo(
                                                        Guid.Empty,
                                                        m_networkFlowReferenceID,
                                                        RoutingStates.Connecting,
                                                        m_secure);
                    }
                }
            }
        }

        public bool RemoveNetworkFlowConnectionInfo()
        {
            // This returns false only when the flow has no slots; it does not check whether any
            // channel was actually cleared.
            bool bRemoveSuccessful = 0 != m_slots.Count ? true : false;
            m_networkFlowReferenceID = Guid.Empty;
            foreach (ReceiveFlowSlotModel receiveSlot in m_slots)
            {
                foreach (ReceiveAudioChannelModel receiveAudioChannelModel in receiveSlot.ReceiveChannels)
                {
                    if (null != receiveAudioChannelModel)
                    {
                        receiveAudioChannelModel.RemoveConnection();
                    }
                }
            }

            return bRemoveSuccessful;
        }

        /// <summary>
        /// Unicast flow key will be used in Unicast list to find existing flows
        /// </summary>
        /// <returns></returns>
        public string GenerateUnicastNetworkFlowKey()
        {
            return HostIpAddress + ":" + this.ReceivePort;
        }

        /// <summary>
        /// Multicast flow key will be used in multicast list to find existing flows
        /// </summary>
        /// <returns></returns>
        public string GenerateMulticastNetworkFlowKey()
        {
            // All receive flows sharing a multicast destination map to one key, and so to one
            // multicast network flow.
            return m_destinationIpAddress;
        }
        #endregion
    }
}
