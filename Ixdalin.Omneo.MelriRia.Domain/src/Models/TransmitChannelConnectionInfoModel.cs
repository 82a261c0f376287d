using System;
using System.Collections.Generic;
using Ixdalin.Omneo.MelriRia.Domain.Enums;
using Ixdalin.Omneo.MelriRia.Domain.Helpers;
using Ixdalin.Omneo.MelriRia.Domain.Interfaces;
using Oca.HostInterface.Interfaces;

namespace Ixdalin.Omneo.MelriRia.Domain.Models
{
    /// <summary>
    /// This class represents the channel connection information model.
    /// </summary>
    public class TransmitChannelConnectionInfoModel : BaseDomainModel, IChannelConnectionInfoModel
    {
        /// <summary>
        /// Gets the RoutingState.
        /// </summary>
        public RoutingStates RoutingState
        {
            get
            {
                RoutingStates state = RoutingStates.NoConnection;
                // Reads take the same lock as writes, so callers never see a preferred state while
                // it is being recomputed.
                lock (m_connectionInfoLocker)
                {
                    state = m_preferredRoutingState;
                }
                return state;
            }
        }

        /// <summary>
        /// Gets the ConnectionType.
        /// </summary>
        public ConnectionType ConnectionType
        {
            get
            {
                ConnectionType connectionType = ConnectionType.None;
                lock (m_connectionInfoLocker)
                {
                    connectionType = m_preferredConnectionType;
                }
                return connectionType;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is secure.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is secure; otherwise, <c>false</c>.
        /// </value>
        public bool SecureConnection
        {
            // This is read without the lock, and it holds whatever value the most recent unicast
            // or multicast add wrote.
            get { return m_secureConnection; }
        }

        /// <summary>
        /// Gets the UnicastNetworkFlowReferenceIds.
        /// </summary>
        public List<Guid> UnicastNetworkFlowReferenceIds
        {
            get
            {
                var referenceIds = new List<Guid>();
                lock (m_connectionInfoLocker)
                {
                    foreach (Guid referenceId in m_consolidatedConnectionStatus.Keys)
                    {
                        if (ConnectionType.Unicast == m_consolidatedConnectionStatus[referenceId].ConnectionType)
                        {
                            referenceIds.Add(referenceId);
                        }
                    }
                }
                return referenceIds;
            }
        }

        /// <summary>
        /// Gets the MulticastNetworkFlowReferenceId.
        /// </summary>
        public Guid MulticastNetworkFlowReferenceId
        {
            get
            {
                Guid referenceId = Guid.Empty;
                lock (m_connectionInfoLocker)
                {
                    // If more than one multicast entry exists, the first one in dictionary order
                    // is returned; Guid.Empty means there is none.
                    foreach (Guid key in m_consolidatedConnectionStatus.Keys)
                    {
                        if (ConnectionType.Multicast == m_consolidatedConnectionStatus[key].ConnectionType)
                        {
                            referenceId = key;
                            break;
                        }
                    }
                }
                return referenceId;
            }
        }

        /// <summary>
        /// Gets the LocalConnectionFlowReferenceId.
        /// </summary>
        public List<Guid> LocalConnectionFlowReferenceId
        {
            get
            {
                List<Guid> referenceId = new List<Guid>();
                lock (m_connectionInfoLocker)
                {
                    foreach (Guid key in m_consolidatedConnectionStatus.Keys)
                    {
                        if (ConnectionType.Local == m_consolidatedConnectionStatus[key].ConnectionType)
                        {
                            referenceId.Add((key));
                        }
                    }
                }
                return referenceId;
            }
        }

        /// <summary>
        /// Gets the LabelBasedConnectionReferenceIds.
        /// </summary>
        public List<Guid> LabelBasedConnectionReferenceIds
        {
            get
            {
                List<Guid> referenceId = new List<Guid>();
                lock (m_connectionInfoLocker)
                {
                    foreach (Guid key in m_consolidatedConnectionStatus.Keys)
                    {
                        if (ConnectionType.LabelBased == m_consolidatedConnectionStatus[key].ConnectionType)
                        {
                            referenceId.Add((key));
                        }
                    }
                }
                return referenceId;
            }
        }

        #region Private variables

        /// <summary>
        /// Connection status per connection reference id.
        /// </summary>
        private IDictionary<Guid, TransmitChannelConnectionStatusModel> m_consolidatedConnectionStatus;

        /// <summary>
        /// Preferred connection type.
        /// </summary>
        private ConnectionType m_preferredConnectionType;

        /// <summary>
        /// Preferred routing state.
        /// </summary>
        private RoutingStates m_preferredRoutingState;

        /// <summary>
        /// Is the connection secure?
        /// </summary>
        private bool m_secureConnection;

        /// <summary>
        /// Object to lock connectioninfo read/write on.
        /// </summary>
        private object m_connectionInfoLocker = new object();

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="TransmitChannelConnectionInfoModel"/> class.
        /// </summary>
        public TransmitChannelConnectionInfoModel()
        {
            m_preferredRoutingState = RoutingStates.NoConnection;
            m_preferredConnectionType = ConnectionType.None;
            m_consolidatedConnectionStatus = new Dictionary<Guid, TransmitChannelConnectionStatusModel>();
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        public TransmitChannelConnectionInfoModel Clone()
        {
            var connectionInfoModel = new TransmitChannelConnectionInfoModel();
            connectionInfoModel.m_preferredRoutingState = m_preferredRoutingState;
            connectionInfoModel.m_preferredConnectionType = m_preferredConnectionType;
            connectionInfoModel.m_consolidatedConnectionStatus = new Dictionary<Guid, TransmitChannelConnectionStatusModel>();
            foreach (var connection in m_consolidatedConnectionStatus)
            {
                // Each status is cloned, so changes to the clone do not affect this instance. The
                // secure flag and the event subscribers are not carried over.
                connectionInfoModel.m_consolidatedConnectionStatus.Add(connection.Key, connection.Value.Clone());
            }

            return connectionInfoModel;
        }

        /// <summary>
        /// Determines whether channel is transmitting.
        /// </summary>
        /// <returns></returns>
        public bool IsChannelTransmitting()
        {
            bool isChannelTransmitting = false;

            lock (m_connectionInfoLocker)
            {
                // All three conditions must hold. An entry in the ConnectionFailed state still
                // counts as transmitting if the preferred connection type is not None.
                isChannelTransmitting = 0 < m_consolidatedConnectionStatus.Count
                    && ConnectionType.None != m_preferredConnectionType
                    && RoutingStates.NoConnection != m_preferredRoutingState;
            }

            return isChannelTransmitting;
        }

        /// <summary>
        /// Adds the unicast network flow info.
        /// </summary>
        /// <param name="unicastNetworkFlowReferenceId">The unicast network flow reference id.</param>
        /// <param name="routingState">State of the routing.</param>
        /// <param name="secure">if set to <c>true</c> [secure].</param>
        public void AddUnicastNetworkFlowInfo(Guid unicastNetworkFlowReferenceId, RoutingStates routingState, bool secure)
        {
            lock (m_connectionInfoLocker)
            {
                if (m_consolidatedConnectionStatus.Keys.Contains(unicastNetworkFlowReferenceId))
                {
                    // A duplicate add is only logged; the call then updates the existing entry and
                    // continues.
                    OcfHostInterface.LogError(string.Format("Unicast network flow reference id: {0} has already been added.", unicastNetworkFlowReferenceId));
                }

                UpdateConnectionStatus(unicastNetworkFlowReferenceId, ConnectionType.Unicast, routingState);
                // The secure flag is channel-wide, and the latest add wins.
                m_secureConnection = secure;
            }
        }

        /// <summary>
        /// Updates the unicast network flow info.
        /// </summary>
        /// <param name="unicastNetworkFlowReferenceId">The unicast network flow reference id.</param>
        /// <param name="routingState">State of the routing.</param>
        /// <exception cref="System.ArgumentException">Unicast network flow reference id not added yet.</exception>
        public void UpdateUnicastNetworkFlowInfo(Guid unicastNetworkFlowReferenceId, RoutingStates routingState)
        {
            lock (m_connectionInfoLocker)
            {
                if (!m_consolidatedConnectionStatus.Keys.Contains(unicastNetworkFlowReferenceId))
                {
                    // Updating a flow requires that it was added first, whereas an add with an
                    // existing id only logs a message.
                    throw new ArgumentException(string.Format("Unicast network flow reference id not added yet."));
                }

                UpdateConnectionStatus(unicastNetworkFlowReferenceId, ConnectionType.Unicast, routingState);
            }
        }

        /// <summary>
        /// Adds the multicast network flow info.
        /// </summary>
        /// <param name="multicastNetworkFlowReferenceId">The multicast network flow reference id.</param>
        /// <param name="secure">if set to <c>true</c> [secure].</param>
        public void AddMulticastNetworkFlowInfo(Guid multicastNetworkFlowReferenceId, bool secure)
        {
            lock (m_connectionInfoLocker)
            {
                m_consolidatedConnectionStatus.Keys.Contains(multicastNetworkFlowReferenceId);
                m_secureConnection = secure;
                // A multicast flow is always recorded as Connected. A duplicate id simply
                // overwrites the entry and does not raise an error.
                UpdateConnectionStatus(multicastNetworkFlowReferenceId, ConnectionType.Multicast, RoutingStates.Connected);
            }
        }

        /// <summary>
        /// Adds the local flow info.
        /// </summary>
        /// <param name="localFlowReferenceId">The local flow reference id.</param>
        /// <exception cref="System.ArgumentException">Local flow reference id:  + localFlowReferenceId +  has already been added.</exception>
        public void AddLocalFlowInfo(Guid localFlowReferenceId)
        {
            lock (m_connectionInfoLocker)
            {
                if (m_consolidatedConnectionStatus.Keys.Contains(localFlowReferenceId))
                {
                    // A duplicate local flow id throws, and nothing is changed.
                    throw new ArgumentException("Local flow reference id: " + localFlowReferenceId + " has already been added.");
                }

                UpdateConnectionStatus(localFlowReferenceId, ConnectionType.Local, RoutingStates.Connected);
            }
        }

        /// <summary>
        /// Adds the label based connected info.
        /// </summary>
        /// <param name="labelBasedConnectionReferenceId">The label based connection reference id.</param>
        /// <exception cref="System.ArgumentException">Label based connection reference id:  + labelBasedConnectionReferenceId +  has already been added.</exception>
        public void AddLabelBasedConnectedInfo(Guid labelBasedConnectionReferenceId)
        {
            lock (m_connectionInfoLocker)
            {
                if (m_consolidatedConnectionStatus.Keys.Contains(labelBasedConnectionReferenceId))
                {
                    throw new ArgumentException("Label based connection reference id: " + labelBasedConnectionReferenceId + " has already been added.");
                }

                UpdateConnectionStatus(labelBasedConnectionReferenceId, ConnectionType.LabelBased, RoutingStates.Connected);
            }
        }

        /// <summary>
        /// Removes the specified connection reference id.
        /// </summary>
        /// <param name="connectionReferenceId">The connection reference id.</param>
        /// <returns></returns>
        public bool RemoveConnection(Guid connectionReferenceId)
        {
            bool removed = false;

            lock (m_connectionInfoLocker)
            {
                // This returns false when the id is unknown, and in that case no change event is
                // raised.
                removed = RemoveConnectionStatus(connectionReferenceId);
            }

            return removed;
        }

        /// <summary>
        /// Updates the connection status.
        /// </summary>
        /// <param name="referenceId">The reference id.</param>
        /// <param name="connectionType">Type of the connection.</param>
        /// <param name="routingState">State of the routing.</param>
        private void UpdateConnectionStatus(Guid referenceId, ConnectionType connectionType, RoutingStates routingState)
        {
            if (!m_consolidatedConnectionStatus.ContainsKey(referenceId))
            {
                m_consolidatedConnectionStatus.Add(referenceId, new TransmitChannelConnectionStatusModel(connectionType, routingState));
            }
            else
            {
                // The existing status object is changed in place, so its type can switch, for
                // example from Local to Unicast, under the same id.
                m_consolidatedConnectionStatus[referenceId].ConnectionType = connectionType;
                m_consolidatedConnectionStatus[referenceId].RoutingState = routingState;
            }

            // The preferred state is recomputed on every change, and listeners are notified only
            // when the state or type actually changes.
            UpdatePreferredConnectionStatus();
        }

        /// <summary>
        /// Removes the connection status.
        /// </summary>
        /// <param name="referenceId">The reference id.</param>
        /// <returns></returns>
        private bool RemoveConnectionStatus(Guid referenceId)
        {
            var removed = false;
            if (m_consolidatedConnectionStatus.ContainsKey(referenceId))
            {
                removed = m_consolidatedConnectionStatus.Remove(referenceId);
                UpdatePreferredConnectionStatus();
            }
            return removed;
        }

        /// <summary>
        /// Updates the preferred connection status.
        /// </summary>
        private void UpdatePreferredConnectionStatus()
        {
            // The routing state must be recomputed first, because the connection-type pass filters
            // entries against the new preferred routing state.
            bool routingStateChanged = UpdatePreferredRoutingState();
            bool connectionTypeChanged = UpdatePreferredConnectionType();

            if (routingStateChanged || connectionTypeChanged)
            {
                OnPropertyChanged("ChannelConnectionChanged");
            }
        }

        /// <summary>
        /// Updates the preferred state of the routing.
        /// </summary>
        /// <returns></returns>
        private bool UpdatePreferredRoutingState()
        {
            // Priority is Connected over Connecting over ConnectionFailed, and NoConnection is
            // overridden by any entry. For example, the states Failed, Connecting and Connected
            // give Connected. The result does not depend on dictionary order except through this
            // ranking.
            RoutingStates routingState = m_preferredRoutingState;
            m_preferredRoutingState = RoutingStates.NoConnection;
            foreach (TransmitChannelConnectionStatusModel connection in m_consolidatedConnectionStatus.Values)
            {
                RoutingStates newRoutingState = connection.RoutingState;
                switch (m_preferredRoutingState)
                {
                    case RoutingStates.Connecting:
                        m_preferredRoutingState = RoutingStates.Connected == newRoutingState ? newRoutingState : m_preferredRoutingState;
                        break;
                    case RoutingStates.ConnectionFailed:
                        m_preferredRoutingState = RoutingStates.Connected == newRoutingState || RoutingStates.Connecting == newRoutingState
                            ? newRoutingState : m_preferredRoutingState;
                        break;
                    case RoutingStates.NoConnection:
                        m_preferredRoutingState = newRoutingState;
                        break;
                    case RoutingStates.Connected:
                        break;
                }
            }

            // With no entries, the loop leaves NoConnection in place anyway, so this is a guard
            // only.
            if (0 == m_consolidatedConnectionStatus.Count)
            {
                m_preferredRoutingState = RoutingStates.NoConnection;
            }

            // True only when the recomputed state differs from the previous one.
            return !routingState.Equals(m_preferredRoutingState);
        }

        /// <summary>
        /// Updates the type of the preferred connection.
        /// </summary>
        private bool UpdatePreferredConnectionType()
        {
            ConnectionType connectionType = m_preferredConnectionType;
            m_preferredConnectionType = ConnectionType.None;

            foreach (TransmitChannelConnectionStatusModel connection in m_consolidatedConnectionStatus.Values)
            {
                // Only entries whose routing state matches the preferred one take part, so a
                // Connecting unicast flow cannot set the type while another entry is Connected.
                // Multicast entries always take part.
                if (!m_preferredRoutingState.Equals(connection.RoutingState) && !ConnectionType.Multicast.Equals(connection.ConnectionType))
                {
                    //--------------------------------------------------------------------------------------------------------------
                    // No need to check further as Connection type and preferred routing state should match, and till then keep
                    // waiting. Multicast connection type should always be shown as it is not an indication of a connection.
                    //--------------------------------------------------------------------------------------------------------------
                    continue;
                }

                ConnectionType newConnectionType = connection.ConnectionType;
                // Type priority is Multicast over Unicast over LabelBased over Local. For example,
                // a connected Local entry and a connected Unicast entry give Unicast.
                switch (m_preferredConnectionType)
                {
                    case ConnectionType.Multicast:
                        continue;
                    case ConnectionType.Unicast:
                        m_preferredConnectionType = ConnectionType.Multicast.Equals(newConnectionType) ? newConnectionType : m_preferredConnectionType;
                        continue;
                    case ConnectionType.LabelBased:
                        m_preferredConnectionType = ConnectionType.Multicast.Equals(newConnectionType) || ConnectionType.Unicast.Equals(newConnectionType)
                            ? newConnectionType : m_preferredConnectionType;
                        continue;
                    case ConnectionType.Local:
                        m_preferredConnectionType = ConnectionType.Multicast.Equals(newConnectionType) || ConnectionType.Unicast.Equals(newConnectionType)
                            || ConnectionType.LabelBased.Equals(newConnectionType) ? newConnectionType : m_preferredConnectionType;
                        continue;
                    case ConnectionType.None:
                        break;
                    default:
                        continue;
                }
                // This is reached only from None, so the first entry that qualifies sets the type.
                // A type outside the listed values is adopted here too.
                m_preferredConnectionType = newConnectionType;
            }
            return !connectionType.Equals(m_preferredConnectionType);
        }
    }
}
