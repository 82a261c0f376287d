using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.Omneo.MelriRia.Domain.Helpers;
using Ixdalin.Omneo.MelriRia.Domain.Enums;
using Ixdalin.Omneo.MelriRia.Domain.Interfaces;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Ixdalin.Omneo.MelriRia.Domain.Models
{
    /// <summary>
    /// Domain model for storing transmit channels and receive channels.
    /// </summary>
    public class LocalFlowModel
    {
        private IList<TransmitAudioChannelModel> m_transmitChannels;
        private IList<ReceiveAudioChannelModel> m_receiveChannels;
        private IList<ushort> m_noOfReceiveChannelsPerSlot;
        private Guid m_referenceID;
        private ushort m_flowID;
        private Guid m_deviceReferenceID;

        /// <summary>
        /// Returns null until Initialize has run; all receive channels use object numbers only if
        /// none of them has an invalid object number.
        /// </summary>
        public RxChannelsModel RxChannelsModel
        {
            get 
            {
                RxChannelsModel rxModel = null;
                // Check all the rx channels and return the corresponding rx channel model, only if the rx information is available.    
                if (null != m_receiveChannels && null != m_noOfReceiveChannelsPerSlot)
                {
                    bool bIsONo = true;
                    foreach (ReceiveAudioChannelModel receiveChannel in this.m_receiveChannels)
                    {
                        // A single invalid object number switches the whole model to channel
                        // positions.
                        if (null != receiveChannel && OcaONo.Invalid == receiveChannel.ONo)
                        {
                            // cannot use ONO, we rely on channel numbers for the OCA calls.
                            bIsONo = false;
                        }
                    }

                    List<OcaUint16> noOfReceiveChannelsPerSlot = new List<OcaUint16>();
                    List<ushort> slots = new List<ushort>();
                    List<OcaONo> mediaPorts = new List<OcaONo>();

                    // ReceiveChannels model may contain even the empty receive channels, so iterate through
                    // this and pick the available mediaports from this and store this in the list.
                    foreach (ReceiveAudioChannelModel receiveChannel in m_receiveChannels)
                    {
                        if (null != receiveChannel)
                        {
                            // Null placeholder channels are skipped, so both lists hold only real
                            // channels in the same order.
                            slots.Add(receiveChannel.ChannelPosition);
                            mediaPorts.Add(receiveChannel.ONo);
                        }
                    }
                    
                    foreach (ushort slot in m_noOfReceiveChannelsPerSlot)
                    {
                        noOfReceiveChannelsPerSlot.Add((OcaUint16)slot);
                    }

                    if (bIsONo)
                    {
                        rxModel = new RxChannelsModel(noOfReceiveChannelsPerSlot, mediaPorts);
                    }
                    else
                    {
                        rxModel = new RxChannelsModel(noOfReceiveChannelsPerSlot, slots);
                    }
                }     
                return rxModel; 
            }
        }

        /// <summary>
        /// Returns null until Initialize has run, and chooses object numbers or positions as the
        /// receive side does.
        /// </summary>
        public TxChannelsModel TxChannelsModel
        {
            get 
            {
                TxChannelsModel txModel = null;
                // Check all the tx channels and return the corresponding tx channel model, only if the tx information is available.    
                if (null != m_transmitChannels)
                {
                    bool bIsONo = true;
                    foreach (TransmitAudioChannelModel transmitChannel in this.m_transmitChannels)
                    {
                        if (null != transmitChannel && OcaONo.Invalid == transmitChannel.ONo)
                        {
                            // cannot use ONO, we rely on channel numbers for the OCA calls.
                            bIsONo = false;
                        }
                    }

                    List<ushort> slots = new List<ushort>();
                    List<OcaONo> mediaPorts = new List<OcaONo>();

                    // TransmitChannels model may contain even the empty transmit channels, so iterate through
                    // this and pick the available mediaports from this and store this in the list.
                    foreach (TransmitAudioChannelModel receiveChannel in m_transmitChannels)
                    {
                        if (null != receiveChannel)
                        {
                            slots.Add(receiveChannel.ChannelPosition);
                            mediaPorts.Add(receiveChannel.ONo);
                        }
                    }

                    if (bIsONo)
                    {
                        txModel = new TxChannelsModel(mediaPorts);
                    }
                    else
                    {
                        txModel = new TxChannelsModel(slots);
                    }
                }     
                return txModel; 
            }
        }
             
        #region Properties

        /// <summary>
        /// Gets all transmit channels associated with the corresponding flow.
        /// </summary>
        /// <value>The transmit channels.</value>
        public IList<TransmitAudioChannelModel> TransmitChannels
        {
            get { return m_transmitChannels; }
        }

        /// <summary>
        /// Gets all receive channels associated with the corresponding flow.
        /// </summary>
        /// <value>The receive channels.</value>
        public IList<ReceiveAudioChannelModel> ReceiveChannels
        {
            get { return m_receiveChannels; }
        }

        /// <summary>
        /// Gets the reference ID of the corresponding flow.
        /// </summary>
        /// <value>The reference ID.</value>
        public Guid ReferenceID
        {
            get { return m_referenceID; }
        }
        
        /// <summary>
        /// Gets the flow ID of the corresponding flow.
        /// </summary>
        /// <value>The flow ID.</value>
        public ushort FlowID
        {
            get { return m_flowID; }
        }

        public Guid DeviceReferenceID
        {
            get { return m_deviceReferenceID; }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalFlowModel"/> class.
        /// </summary>
        public LocalFlowModel()
        {
            m_referenceID = Guid.NewGuid();
        }

        /// <summary>
        /// Clones this instance or an exact copy of the same instance.
        /// </summary>
        public LocalFlowModel Clone()
        {
            // A new LocalFlowModel gets a new id, which is overwritten below so the clone keeps
            // the source's identity.
            LocalFlowModel clonedObject = new LocalFlowModel();
          
            if (null != m_transmitChannels)
            {
                clonedObject.m_transmitChannels = new List<TransmitAudioChannelModel>();
                foreach (TransmitAudioChannelModel transmitChannel in m_transmitChannels)
                {
                    // Null placeholder entries are kept as null so the channel order is preserved.
                    clonedObject.m_transmitChannels.Add(null != transmitChannel ? transmitChannel.Clone() : null);
                }
            }

            if(null != m_receiveChannels)
            {
                clonedObject.m_receiveChannels = new List<ReceiveAudioChannelModel>();
                foreach (ReceiveAudioChannelModel receiveChannel in m_receiveChannels)
                {
                    clonedObject.m_receiveChannels.Add(null != receiveChannel ? receiveChannel.Clone() : null);
                }
            }

            if (null != m_noOfReceiveChannelsPerSlot)
            {
                clonedObject.m_noOfReceiveChannelsPerSlot = new List<ushort>();
                foreach (ushort noOfReceiveChannels in m_noOfReceiveChannelsPerSlot)
                {
                    clonedObject.m_noOfReceiveChannelsPerSlot.Add(noOfReceiveChannels);
                }
            }
            clonedObject.m_referenceID = new Guid(this.m_referenceID.ToByteArray());
            clonedObject.m_flowID = this.m_flowID;

            clonedObject.m_deviceReferenceID = new Guid(this.m_deviceReferenceID.ToByteArray());

            return clonedObject;
        }

        /// <summary>
        /// Initializes the specified transmit channels, receive channels, media ports per flow slots
        /// and the corresponding flow ID.
        /// </summary>
        /// <param name="transmitChannels">The transmit channels.</param>
        /// <param name="receiveChannels">The receive channels.</param>
        /// <param name="mediaPortPerSlots">The media ports per slot.</param>
        /// <param name="flowId">The flow id.</param>
        public bool Initialize(IList<TransmitAudioChannelModel> transmitChannels, IList<ReceiveAudioChannelModel> receiveChannels, IList<ushort> mediaPortPerSlots, ushort flowId)
        {
            if (null == transmitChannels)
            {
                throw new ArgumentNullException("transmitChannels");
            }

            if (null == receiveChannels)
            {
                throw new ArgumentNullException("receiveChannels");
            }

            if (null == mediaPortPerSlots)
            {
                throw new ArgumentNullException("mediaPortPerSlots");
            }

            bool isInitialized = false;
            // If any list is empty, nothing is stored and false is returned; earlier state, if
            // any, stays in place.
            if (transmitChannels.Count > 0 && receiveChannels.Count > 0 && mediaPortPerSlots.Count > 0)
            {
                // Get the number of rx channels count.
                ushort noOfReceiveChannels = 0;
                for (ushort loopIndex = 0; loopIndex < mediaPortPerSlots.Count; loopIndex++)
                {
                    // This ushort total can wrap around and is not used after the loop.
                    noOfReceiveChannels += mediaPortPerSlots[loopIndex];
                }

                this.m_transmitChannels = transmitChannels;
                m_receiveChannels = receiveChannels;
                this.m_noOfReceiveChannelsPerSlot = mediaPortPerSlots;
                m_flowID = flowId;
                // The device is taken from the first transmit channel; a null first entry leaves
                // it empty.
                m_deviceReferenceID = (transmitChannels[0] != null) ? transmitChannels[0].DeviceReferenceId : Guid.Empty;
                // The lists must be stored before this call, which reads them.
                UpdateChannelConnectionsInfo();
                isInitialized = true;
            }

            return isInitialized;
        }

        /// <summary>
        /// set all channels disconnected 
        /// </summary>
        public void RemoveConnection()
        {
            // Throws if Initialize never succeeded, because both lists are still null.
            foreach( TransmitAudioChannelModel txChannel in m_transmitChannels)
            {
                if (null != txChannel)
                {
                    txChannel.ChannelConnectionInformation.RemoveConnection(m_referenceID);
                }
            }

            foreach (ReceiveAudioChannelModel rxChannel in m_receiveChannels )
            {
                if (null != rxChannel)
                {
                    rxChannel.ChannelConnectionInformation.RemoveConnection();
                }
            }
        }

        /// <summary>
        /// The instance of transmit channels and the corresponding receive channesl that contain this instance 
        /// will now update connection information as it contains the reference of this transmit channels
        /// and also the reference of this instance.
        /// </summary>
        private void UpdateChannelConnectionsInfo()
        {
            // Receive channels are used up in order across slots: with counts [2,1], transmit
            // channel 0 feeds receive channels 0 and 1, and channel 1 feeds channel 2.
            int rxChannelIndex = 0;
            for (int txChannelIndex = 0; txChannelIndex < this.m_transmitChannels.Count; txChannelIndex++)
            {
                TransmitAudioChannelModel transmitChannel = m_transmitChannels[txChannelIndex];
                if (null != transmitChannel)
                {
                    transmitChannel.ChannelConnectionInformation.AddLocalFlowInfo(this.m_referenceID);
                    // Indexes the counts by transmit index; fewer counts than transmit channels
                    // throws.
                    int noOfReceiveChannelsInSlot = m_noOfReceiveChannelsPerSlot[txChannelIndex];
                    while (noOfReceiveChannelsInSlot != 0 && rxChannelIndex < m_receiveChannels.Count)
                    {
                        ReceiveAudioChannelModel receiveChannel = m_receiveChannels[rxChannelIndex];
                        // Null receive entries move the index forward without counting toward the
                        // slot.
                        if (null != receiveChannel)
                        {
                            receiveChannel.ChannelConnectionInformation.MakeLocalFlowInfo(transmitChannel.ReferenceId, this.m_referenceID, RoutingStates.Connected);
                            noOfReceiveChannelsInSlot--;
                        }
                        rxChannelIndex++;
                    }
                }
            }
        }
    }
}
