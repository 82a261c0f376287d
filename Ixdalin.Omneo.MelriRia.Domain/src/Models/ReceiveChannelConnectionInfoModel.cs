using System;
using Oca.Occ.DataTypes.Framework;
using Ixdalin.Omneo.MelriRia.Domain.Interfaces;
using Ixdalin.Omneo.MelriRia.Domain.Enums;
using Ixdalin.Omneo.MelriRia.Domain.Helpers;

namespace Ixdalin.Omneo.MelriRia.Domain.Models
{
    /// <summary>
    /// Connection information of a receive channel.
    /// </summary>
    public class ReceiveChannelConnectionInfoModel : BaseDomainModel, IChannelConnectionInfoModel
    {
        /// <summary>
        /// Tracks one receive channel's connection: its source transmitter, owning flow, type,
        /// routing state and security.
        /// </summary>
        private Guid m_transmitterChannelReferenceId;
        private Guid m_networkFlowReferenceId;
        private RoutingStates m_routingState;
        private ConnectionType m_connectionType;
        private bool m_secureConnection;

        #region Properties

        /// <summary>
        /// Gets the transmitter connection reference id. Transmitter channel might be 
        /// a unicast channel or a multicasting channel.
        /// </summary>
        /// <value>The transmitter connection reference id.</value>
        public Guid TransmitterConnectionReferenceId
        {
            get { return m_transmitterChannelReferenceId; }
        }

        /// <summary>
        /// Gets the reference id of the flow to which receive channel belongs.
        /// </summary>
        /// <value>The flow reference id.</value>
        /// <remarks> unicast flow reference Id, if ConnectionType is Unicast
        /// or multicast flow reference Id.</remarks>
        public Guid NetworkFlowReferenceId
        {
            get { return m_networkFlowReferenceId; }
        }

        /// <summary>
        /// Gets the state of the routing.
        /// </summary>
        /// <value>The state of the routing.</value>
        public RoutingStates RoutingState
        {
            get { return m_routingState; }
        }

        /// <summary>
        /// Gets the type of the connection.
        /// </summary>
        /// <value>The type of the connection.</value>
        public ConnectionType ConnectionType
        {
            get { return m_connectionType; }
        }

        /// <summary>
        /// Gets a value indicating whether secure connection.
        /// </summary>
        /// <value><c>true</c> if secure connection; otherwise, <c>false</c>.</value>
        public bool SecureConnection
        {
            get { return m_secureConnection; }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ReceiveChannelConnectionInfoModel"/> class.
        /// </summary>
        public ReceiveChannelConnectionInfoModel()
        {
            // A new instance starts with no connection, so IsChannelReceiving is false.
            ResetToDefaultConnectionInfo();
        }

        /// <summary>
        /// Check whether receive channel is receiving.
        /// </summary>
        /// <returns></returns>
        public bool IsChannelReceiving()
        {
            bool isChannelReceiving = true;
            // All three must be at their defaults for the channel to count as not receiving; any
            // change, such as a label-based connection with an empty flow id, counts as receiving.
            if ((Guid.Empty == m_networkFlowReferenceId) && (ConnectionType.None == m_connectionType)
                && (RoutingStates.NoConnection == m_routingState))
            {
                isChannelReceiving = false;
            }

            return isChannelReceiving;
        }

        /// <summary>
        /// Updates the transmitter connection info.
        /// </summary>
        /// <param name="transmitChannelId">The transmit channel reference id <see cref="TransmitterConnectionReferenceId"/>.</param>
        public void UpdateTransmitterConnectionInfo(Guid transmitChannelId)
        {
            m_transmitterChannelReferenceId = transmitChannelId;
            m_routingState = RoutingStates.Connected;
            // Every change raises the same "ChannelConnectionChanged" name rather than the changed
            // property's name; listeners depend on that name.
            OnPropertyChanged("ChannelConnectionChanged");
        }

        /// <summary>
        /// Resets transmitter reference ID when the transmitter connection is lost.
        /// </summary>
        public void TransmitterConnectionLost()
        {
            m_transmitterChannelReferenceId = Guid.Empty;
            // Only the transmitter is cleared; the type and flow stay, so the channel still counts
            // as receiving while it waits.
            m_routingState = RoutingStates.Connecting;
            OnPropertyChanged("ChannelConnectionChanged");
        }


        /// <summary>
        /// Removes the connection.
        /// </summary>
        public void RemoveConnection()
        {
            // The reset does not clear the transmitter id or the secure flag, so they are cleared
            // here after a disconnect.
            ResetToDefaultConnectionInfo();
            m_transmitterChannelReferenceId = Guid.Empty;
            m_secureConnection = false;
            OnPropertyChanged("ChannelConnectionChanged");
        }

        /// <summary>
        /// Makes the unicast flow info.
        /// </summary>
        /// <param name="transmitChannelReferenceId">The transmit channel reference id.</param>
        /// <param name="unicastNetworkFlowReferenceId">The unicast network flow reference id.</param>
        public void MakeUnicastNetworkFlowInfo(Guid transmitChannelReferenceId, Guid unicastNetworkFlowReferenceId, RoutingStates currentRoutingState, bool secureConnection)
        {
            m_transmitterChannelReferenceId = transmitChannelReferenceId;
            m_networkFlowReferenceId = unicastNetworkFlowReferenceId;
            m_connectionType = ConnectionType.Unicast;
            m_routingState = currentRoutingState;
            m_secureConnection = secureConnection;
            OnPropertyChanged("ChannelConnectionChanged");
        }

        /// <summary>
        /// Makes the multicast flow info.
        /// </summary>
        /// <param name="transmitChannelReferenceId">The transmit channel reference id.</param>
        /// <param name="multicastReceiveFlowReferenceId">The multicast receive flow reference id.</param>
        public void MakeMulticastNetworkFlowInfo(Guid transmitChannelReferenceId, Guid multicastReceiveFlowReferenceId, RoutingStates currentRoutingState, bool secureConnection)
        {
            m_transmitterChannelReferenceId = transmitChannelReferenceId;
            m_networkFlowReferenceId = multicastReceiveFlowReferenceId;
            m_connectionType = ConnectionType.Multicast;
            m_routingState = currentRoutingState;
            m_secureConnection = secureConnection;
            OnPropertyChanged("ChannelConnectionChanged");
        }

        public void MakeLabelBasedConnectionInfo(Guid transmitChannelReferenceId, RoutingStates currentRoutingState)
        {
            // The flow reference id is not set here, so one left from an earlier connection stays.
            m_connectionType = ConnectionType.LabelBased;
            m_routingState = currentRoutingState;
            m_secureConnection = false;
            m_transmitterChannelReferenceId = transmitChannelReferenceId;
            OnPropertyChanged("ChannelConnectionChanged");
        }

        public void MakeLocalFlowInfo(Guid transmitChannelReferenceId, Guid localFlowReferenceId, RoutingStates currentRoutingState)
        {
            m_connectionType = ConnectionType.Local;
            m_networkFlowReferenceId = localFlowReferenceId;
            m_routingState = currentRoutingState;
            m_secureConnection = false;
            m_transmitterChannelReferenceId = transmitChannelReferenceId;
            OnPropertyChanged("ChannelConnectionChanged");

        }

        /// <summary>
        /// Resets the connection info.
        /// </summary>
        private void ResetToDefaultConnectionInfo()
        {
            // The constructor relies on these defaults for IsChannelReceiving to return false.
            m_connectionType = ConnectionType.None;
            m_routingState = RoutingStates.NoConnection;
            m_networkFlowReferenceId = Guid.Empty;
        }
    }
}
