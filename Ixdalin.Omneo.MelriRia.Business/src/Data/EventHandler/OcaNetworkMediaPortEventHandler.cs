using System;
using System.Linq;
using Oca.Occ.ControlClasses;
using Oca.Occ.ControlClasses.Agents;
using Oca.Occ.ControlClasses.Workers.BlockMatrix;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network;
using Oca.Occ.DataTypes.Network.Media;
using Oca.Occ.Proxies.Events;
using Oca.Occ.Proxies.Managers;
using Oca.Occ.Proxies.Workers.BlockMatrix;
using Oca.Occ.Proxies.Workers.Networking;
using Oca.Occ.Proxies.Workers.Networking.Events;
using static Ixdalin.Omneo.Helpers.ManagedThreadPool;
using Ixdalin.Omneo.MelriRia.Business.Services;
using Ixdalin.Omneo.MelriRia.Domain.Models;
using Oca.HostInterface.Interfaces;

namespace Ixdalin.Omneo.MelriRia.Business.Data.EventHandler
{
    /// <summary>
    /// Parent block for all network media port handling.
    /// </summary>
    internal class OcaNetworkMediaPortEventHandler : IDisposable
    {
        /// <summary>
        /// Event handler for all media ports.
        /// </summary>
        private OcaNetworkMediaPortDanteEventHandler m_mediaPortEventHandler = null;

        /// <summary>
        /// Owner device.
        /// </summary>
        private DeviceProxy m_owner = null;

        /// <summary>
        /// Lock used by updates on label based connections.
        /// </summary>
        private readonly object m_labelBasedConnectionLocker = new object();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="owner">Owner device</param>
        internal OcaNetworkMediaPortEventHandler(DeviceProxy owner)
        {
           // The owner is used by every later call, so it must not be null when Initialize or any
           // event handling runs.
           m_owner = owner;
        }

        /// <summary>
        /// Initializes event handler. It is using the parent device block to subscribe to all devices.
        /// </summary>
        /// <param name="name">Name of event handler for debug purposes</param>
        /// <returns>True on success.</returns>
        internal bool Initialize(string name)
        {
            bool retVal = true;

            if (m_mediaPortEventHandler == null)
            {
                // The handler is created only once. While m_mediaPortEventHandler is set, a
                // repeated Initialize returns true without doing anything.
                m_mediaPortEventHandler = new OcaNetworkMediaPortDanteEventHandler
                                                        (
                                                            OcaBlock.GetNewObjectNumber()
                                                            , false
                                                            , new OcaString(name)
                                                        );
                if (m_mediaPortEventHandler != null)
                {
                    // Events are attached before the object is added to the root block. If adding
                    // fails, they are detached and the object is disposed, so a failed Initialize
                    // leaves the field null and returns false.
                    SubscribeMediaPortEvents();

                    if (!OcaBlock.RootBlock.AddObject(m_mediaPortEventHandler))
                    {
                        // Clean up
                        UnSubscribeMediaPortEvents();
                        m_mediaPortEventHandler.Dispose();
                        m_mediaPortEventHandler = null;

                        retVal = false;
                    }
                }
                else
                {
                    retVal = false;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Terminates event handler.
        /// </summary>
        internal void Terminate()
        {
            if (m_mediaPortEventHandler != null)
            {
                UnSubscribeMediaPortEvents();

                // This removes the handler from the root block but leaves the field assigned; only
                // Dispose releases the object.
                OcaBlock.RootBlock.RemoveObject(m_mediaPortEventHandler.ObjectNumber);
            }
        }

        /// <summary>
        /// Adds a subscription on a receive media port. 
        /// </summary>
        /// <param name="sessionId">Session identifier.</param>
        /// <param name="sinkChannel">Receive channel.</param>
        /// <returns>True on success.</returns>
        internal bool AddReceiveChannelSubscription(OcaSessionID sessionId, ReceiveAudioChannelModel sinkChannel)
        {
            bool retVal = true;

            using (OcaSubscriptionManagerProxy subMgr = new OcaSubscriptionManagerProxy(sessionId))
            {
                // Subscribes the shared handler to property-changed events of the channel's media
                // port object. The handler's object number is used, so Initialize must have
                // succeeded before this is called.
                OcaStatus status = subMgr.AddSubscription(new OcaEvent(sinkChannel.ONo, OcaRootEventHandler.PropertyChangedEventID),
                                                         new OcaMethod(m_mediaPortEventHandler.ObjectNumber, OcaEventHandler.OnEventMethodID),
                                                         null,
                                                         OcaNotificationDeliveryMode.Reliable,
                                                         null);

                if (OcaStatus.OK != status)
                {
                    OcfHostInterface.LogError("Failed to add subscription for channel {0} at device {1}. Channel won't be monitored.", sinkChannel.Label, sinkChannel.DeviceName);
                    retVal = false;
                }
                else
                {
                    // Storing the handler on the channel is what lets
                    // RemoveReceiveChannelSubscription find it later. On failure the channel's
                    // handler is left untouched.
                    sinkChannel.EventHandler = m_mediaPortEventHandler;
                }
            }

            return retVal;

        }

        /// <summary>
        /// Removes a subscription on a receive media port.
        /// </summary>
        /// <param name="receiveChannel">Receive channel.</param>
        internal void RemoveReceiveChannelSubscription(ReceiveAudioChannelModel receiveChannel)
        {
            if (receiveChannel != null && receiveChannel.EventHandler != null)
            {
                OcaNetworkMediaPortDanteEventHandler evtHandler = receiveChannel.EventHandler as OcaNetworkMediaPortDanteEventHandler;
                // With an invalid session no remote call is made, but the channel's handler link
                // below is still cleared.
                if (m_owner.SessionID != OcaSessionID.Invalid)
                {
                    using (OcaSubscriptionManagerProxy subMgr = new OcaSubscriptionManagerProxy(m_owner.SessionID))
                    {
                        subMgr.RemoveSubscription(new OcaEvent(receiveChannel.ONo, OcaRootEventHandler.PropertyChangedEventID),
                                                       new OcaMethod(evtHandler.ObjectNumber, OcaEventHandler.OnEventMethodID));
                    }
                }

                receiveChannel.EventHandler = null;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Dispose object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose object.
        /// </summary>
        /// <param name="disposing">True if the object should be disposed.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_mediaPortEventHandler != null)
                {
                    // Disposing neither detaches the events nor removes the object from the root
                    // block; Terminate does both of those.
                    m_mediaPortEventHandler.Dispose();
                    m_mediaPortEventHandler = null;
                }
            }
        }

        #endregion

        /// <summary>
        /// Subscription to media port events.
        /// </summary>
        private void SubscribeMediaPortEvents()
        {
            if (m_mediaPortEventHandler != null)
            {
                // Every handler attached here must also be detached in UnSubscribeMediaPortEvents,
                // or the dispatcher keeps delivering to this object.
                m_mediaPortEventHandler.ConnectionsChanged += OnMediaPortConnectionsChanged;
                m_mediaPortEventHandler.StatusChanged      += OnRxStatusChanged;
            }
        }

        /// <summary>
        /// Unsubscribe from media port events.
        /// </summary>
        private void UnSubscribeMediaPortEvents()
        {
            if (m_mediaPortEventHandler != null)
            {
                m_mediaPortEventHandler.ConnectionsChanged -= OnMediaPortConnectionsChanged;
                m_mediaPortEventHandler.StatusChanged      -= OnRxStatusChanged;
            }
        }

        /// <summary>
        /// Event handler which gets called when connection change event is received.
        /// </summary>
        private void OnMediaPortConnectionsChanged(object sender, OcaNetworkMediaPortConnectionsChangedEventArgs e)
        {
            // Receiver callback context is the monitoring thread of Ocf/Avdecc/Dante.
            // This is more or less the same context as the network manager is using 
            // and access to Omneo is protected in Omneo itself. But we will use our 
            // own thread to avoid all potential troubles.

            EventDispatcher.Instance.DispatchEvent(OnMediaPortConnectionsChangedInternal, e);
        }


        /// <summary>
        /// Event handler which gets called when status change event is received.
        /// </summary>
        private void OnRxStatusChanged(object sender, OcaNetworkMediaPortStatusChangedEventArgs e)
        {
            // Receiver callback context is the monitoring thread of Ocf/Avdecc/Dante.
            // This is more or less the same context as the network manager is using 
            // and access to Omneo is protected in Omneo itself. But we will use our 
            // own thread to avoid all potential troubles.

            EventDispatcher.Instance.DispatchEvent(OnRxStatusChangedInternal, e);
        }

        /// <summary>
        /// Event handler corresponding to <see cref="OnMediaPortConnectionsChanged"/> for event dispatcher context.
        /// </summary>
        private void OnMediaPortConnectionsChangedInternal(object[] args)
        {
            // One lock covers both adding and removing, so two connection change events never
            // update the label based connections at the same time, even if the dispatcher runs
            // them concurrently.
            lock (m_labelBasedConnectionLocker)
            {
                OcaNetworkMediaPortConnectionsChangedEventArgs eventArg = args[0] as OcaNetworkMediaPortConnectionsChangedEventArgs;

                // Only add and delete are meaningful for connections; any other change type is
                // logged and ignored.
                switch (eventArg.ChangeType)
                {
                    case OcaPropertyChangeType.ItemAdded:
                        AddLabelBasedConnections(eventArg);
                        break;

                    case OcaPropertyChangeType.ItemDeleted:
                        RemoveLabelBasedConnection(eventArg);
                        break;

                    default:
                        OcfHostInterface.LogError("Invalid property change type for SessionId={0}, EmitteroOno={1}, ChangeType={2}, ConnectionCount={3}"
                            , eventArg.SessionID, eventArg.EmitterONo, eventArg.ChangeType, eventArg.Connections.Count);
                        break;
                }
            }
        }

        private void OnRxStatusChangedInternal(object[] args)
        {
        }

        private void AddLabelBasedConnections(OcaNetworkMediaPortConnectionsChangedEventArgs eventArg)
        {
            // An add event is processed only when it carries exactly one connection. Zero or
            // several connections are dropped without a log entry.
            if (1 == eventArg.Connections.Count)
            {
                OcaNetworkMediaConnection connection = eventArg.Connections[0];
                // The label has the form "txLabel@txDevice". For example, "Out1@Stage" splits into
                // ["Out1", "Stage"]. A label with no '@' or with more than one '@' does not give
                // two parts and is ignored.
                string[] connectionInfo = !string.IsNullOrWhiteSpace(connection.Label.ToString()) ? connection.Label.ToString().Split('@') : null; // Label returns OcaString which needs to be cast to string!

                if (connectionInfo != null && 2 == connectionInfo.Length)
                {
                    string txLabel = connectionInfo[0];
                    string txDeviceName = connectionInfo[1];

                    ReceiveAudioChannelModel rxChannel = m_owner.FindReceiveChannelByMediaPortNo(eventArg.EmitterONo);
                    if (rxChannel != null && !string.IsNullOrWhiteSpace(txLabel))
                    {
                        // A device part of "." marks a transmit channel on this same device. That
                        // case becomes a local flow rather than a label based connection.
                        if (!connectionInfo[1].Equals("."))
                        {
                            if (!string.IsNullOrWhiteSpace(txDeviceName))
                            {
                                // In a label based connection, the tx device is the currently selected.
                                // Otherwise there would be no connection option in the first place.
                                LabelBasedConnectionModel labelBasedConnection = new LabelBasedConnectionModel(rxChannel, txLabel, txDeviceName);
                                m_owner.AddLabelBasedConnection(labelBasedConnection);
                            }
                        }
                        else
                        {
                            TransmitAudioChannelModel txChannel = m_owner.FindTransmitChannelByLabel(txLabel);
                            // If this device has no transmit channel with that label, the event is
                            // dropped without a log entry.
                            if (txChannel != null)
                            {
                                m_owner.AddLocalFlow(txChannel, rxChannel);
                            }
                        }
                    }
                }
            }
        }

        private void RemoveLabelBasedConnection(OcaNetworkMediaPortConnectionsChangedEventArgs eventArg)
        {
            // A delete event must carry no connections; the port number alone identifies what to
            // remove.
            if (eventArg.Connections.Count == 0)
            {
                if (OcaONo.Invalid != eventArg.EmitterONo)
                {
                    // Label based connections are tried first. A local flow is removed only when
                    // no label based connection was found for this port.
                    bool isLabelBasedConnection = m_owner.RemoveLabelBasedConnection(eventArg.EmitterONo);
                    if (!isLabelBasedConnection)
                    {
                        ReceiveAudioChannelModel receiveChannel = m_owner.FindReceiveChannelByMediaPortNo(eventArg.EmitterONo);
                        if (receiveChannel != null)
                        {
                            m_owner.RemoveLocalFlow(receiveChannel);
                        }
                        else
                        {
                            OcfHostInterface.LogError("Received invalid media port no: {0}", eventArg.EmitterONo);
                        }
                    }
                }
                else
                {
                    OcfHostInterface.LogError("Received invalid media port no: {0}", eventArg.EmitterONo);
                }
            }
            else
            {
                OcfHostInterface.LogError("Received invalid connection deleted event");
            }
        }
    }
}
