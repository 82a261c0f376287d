/*
 * Ties one receive channel to a transmitter named by a port@node label and keeps both channels'
 * connection information in step. The receive-channel constructor marks that channel as a
 * label-based connection in the Connecting state. Supplying a transmit channel, at construction or
 * later through UpdateTransmitChannel, marks the receiver Connected and registers this
 * connection's reference ID on the transmitter. TransmitterConnectionLost drops only the
 * transmitter side, while RemoveConnection detaches both sides.
 */
using System;
using Ixdalin.Omneo.MelriRia.Domain.Enums;

namespace Ixdalin.Omneo.MelriRia.Domain.Models
{
    public class LabelBasedConnectionModel
    {
        private ReceiveAudioChannelModel m_receiveChannelModel;
        private TransmitAudioChannelModel m_transmitChannelModel;
        private Guid m_deviceReferenceID;
        private Guid m_transmitDeviceReferenceID;
        private string m_portID;
        private string m_nodeID;
        private Guid m_referenceId;

        public ReceiveAudioChannelModel ReceiveChannelModel
        {
            get { return m_receiveChannelModel; }
        }

        public TransmitAudioChannelModel TransmitChannelModel
        {
            get { return m_transmitChannelModel; }
        }

        public Guid DeviceReferenceID
        {
            get { return m_deviceReferenceID; }
        }

        public Guid TransmitDeviceReferenceID
        {
            get { return m_transmitDeviceReferenceID; }
        }

        public string PortID
        {
            get { return m_portID; }
        }

        public string NodeID
        {
            get { return m_nodeID; }
        }

        /// <summary>
        /// Port "Ch1" and node "Amp" give "Ch1@Amp"; after the parameterless constructor both
        /// fields are null and the label is "@".
        /// </summary>
        public string ConnectionLabel
        {
            get { return m_portID + "@" + m_nodeID; }
        }

        public Guid ReferenceId
        {
            get { return m_referenceId; }
        }

        /// <summary>
        /// Leaves every field at its default and touches no channel connection information, which
        /// lets Clone fill fields without re-registering anything.
        /// </summary>
        public LabelBasedConnectionModel()
        {
        }

        /// <param name="receiveChannel"></param>
        /// <param name="portID"></param>
        /// <param name="nodeID"></param>
        public LabelBasedConnectionModel(ReceiveAudioChannelModel receiveChannel, string portID, string nodeID)
        {
            if (receiveChannel == null)
            {
                throw new ArgumentNullException("receiveChannel");
            }
            m_portID = portID;
            m_nodeID = nodeID;
            m_deviceReferenceID = receiveChannel.DeviceReferenceId;
            // The transmitter records this ID, and RemoveConnection uses it to remove just this
            // entry there.
            m_referenceId = Guid.NewGuid();
            m_receiveChannelModel = receiveChannel;
            UpdateReceiverConnectionInfo();
        }

        /// <summary>
        /// The conditionals let the chained constructor run before the null check below, so a null
        /// receive channel fails there first and a null transmit channel fails here.
        /// </summary>
        public LabelBasedConnectionModel(ReceiveAudioChannelModel receiveChannel, TransmitAudioChannelModel transmitChannel)
            : this(receiveChannel, (transmitChannel != null) ? transmitChannel.Label : string.Empty, (transmitChannel != null) ? transmitChannel.DeviceName : string.Empty)
        {
            if (transmitChannel == null)
            {
                throw new ArgumentNullException("transmitChannel");
            }
            m_transmitDeviceReferenceID = transmitChannel.DeviceReferenceId;
            // The receive channel is already set, so the private update finds both sides and marks
            // the receiver Connected.
            UpdateTransmitChannel(transmitChannel);
        }

        /// <summary>
        /// Channels are copied through their own Clone and the GUIDs by value, so the copy keeps
        /// the original's reference ID and nothing is re-registered on either channel.
        /// </summary>
        public LabelBasedConnectionModel Clone()
        {
            LabelBasedConnectionModel clonedObject = new LabelBasedConnectionModel();

            if (m_receiveChannelModel != null)
            {
                clonedObject.m_receiveChannelModel = m_receiveChannelModel.Clone();
            }

            if (m_transmitChannelModel != null)
            {
                clonedObject.m_transmitChannelModel = m_transmitChannelModel.Clone();
            }

            clonedObject.m_deviceReferenceID = new Guid(this.m_deviceReferenceID.ToByteArray());
            clonedObject.m_transmitDeviceReferenceID = new Guid(this.m_transmitDeviceReferenceID.ToByteArray());
            clonedObject.m_portID = this.m_portID;
            clonedObject.m_nodeID = this.m_nodeID;
            clonedObject.m_referenceId = new Guid(this.m_referenceId.ToByteArray());

            return clonedObject;
        }

        public void UpdateTransmitChannel(TransmitAudioChannelModel transmitChannel)
        {
            if (transmitChannel == null)
            {
                throw new ArgumentNullException("transmitChannel");
            }
            this.m_transmitChannelModel = transmitChannel;
            this.m_transmitDeviceReferenceID = transmitChannel.DeviceReferenceId;
            UpdateTransmitterConnectionInfo();
        }

        /// <summary>
        /// The receive channel stays attached and returns to Connecting with an empty transmitter
        /// ID, so a later UpdateTransmitChannel can restore the link.
        /// </summary>
        public void TransmitterConnectionLost()
        {
            this.m_transmitChannelModel = null;
            this.m_transmitDeviceReferenceID = Guid.Empty;
            if (m_receiveChannelModel != null)
            {
                m_receiveChannelModel.ChannelConnectionInformation.TransmitterConnectionLost();
            }
        }


        /// <summary>
        /// The port must equal the label exactly, while the node only has to occur within the
        /// device name: port "Ch1" and node "Amp" match label "Ch1" on device "Amp-2". A null
        /// transmit channel never matches.
        /// </summary>
        public bool IsReceivingFrom(TransmitAudioChannelModel transmitChannel)
        {
            bool isMatch = false;
            if (transmitChannel != null)
            {
                isMatch = m_portID.Equals(transmitChannel.Label);
                isMatch = isMatch && transmitChannel.DeviceName.Contains(m_nodeID);
            }
            return isMatch;
        }

        /// <summary>
        /// The transmitter drops only the entry under this reference ID; both channels are then
        /// cleared, so IsValid returns false afterwards.
        /// </summary>
        public void RemoveConnection()
        {
            if (m_transmitChannelModel != null)
            {
                m_transmitChannelModel.ChannelConnectionInformation.RemoveConnection(m_referenceId);
                m_transmitChannelModel = null;
                m_transmitDeviceReferenceID = Guid.Empty;
            }

            if (m_receiveChannelModel != null)
            {
                m_receiveChannelModel.RemoveConnection();
                m_receiveChannelModel = null;
                m_deviceReferenceID = Guid.Empty;
            }
        }

        public bool IsValid()
        {
            return m_receiveChannelModel != null && null != m_transmitChannelModel;
        }

        /// <summary>
        /// Does nothing until both channels are set; the receiver then takes the transmitter's
        /// reference ID, and the transmitter records this connection.
        /// </summary>
        private void UpdateTransmitterConnectionInfo()
        {
            if (IsValid())
            {
                m_receiveChannelModel.ChannelConnectionInformation.UpdateTransmitterConnectionInfo(m_transmitChannelModel.ReferenceId);
                this.m_transmitChannelModel.ChannelConnectionInformation.AddLabelBasedConnectedInfo(this.m_referenceId);
            }
        }

        private void UpdateReceiverConnectionInfo()
        {
            if (m_receiveChannelModel != null)
            {
                m_receiveChannelModel.ChannelConnectionInformation.MakeLabelBasedConnectionInfo(Guid.Empty, RoutingStates.Connecting);
            }
        }
    }
}
