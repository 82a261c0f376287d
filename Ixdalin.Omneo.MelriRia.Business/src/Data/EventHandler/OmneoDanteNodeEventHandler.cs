using System;
using Ixdalin.Omneo.HostInterface.Events;
using static Ixdalin.Omneo.Helpers.ManagedThreadPool;
using Ixdalin.Omneo.MelriRia.Business.Services;
using Ixdalin.Omneo.MelriRia.Domain.Models;
using Oca.HostInterface.Interfaces;

namespace Ixdalin.Omneo.MelriRia.Business.Data.EventHandler
{
    /// <summary>
    /// Event handler on Dante node level.
    /// </summary>
    internal class OmneoDanteNodeEventHandler : IDisposable
    {
        /// <summary>
        /// Owning device proxy.
        /// </summary>
        private DeviceProxy m_owner = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="owner">Owner device.</param>
        internal OmneoDanteNodeEventHandler(DeviceProxy owner)
        {
            m_owner = owner;
        }

        /// <summary>
        /// Initializes object.
        /// </summary>
        /// <returns>True if object was initialized.</returns>
        internal bool Initialize()
        {
            bool initialized = false; 

            // Without a Dante node nothing is attached and false is returned. Terminate uses the
            // same check.
            if (m_owner.DanteNode != null)
            {
                m_owner.DanteNode.ManualTxFlowCreated += OnManualTxFlowCreated;
                m_owner.DanteNode.ManualRxFlowCreated += OnManualRxFlowCreated;
                m_owner.DanteNode.ManualFlowDeleted   += OnManualFlowDeleted;
                m_owner.DanteNode.SubscriptionAdded   += OnSubscriptionAdded;
                m_owner.DanteNode.SubscriptionDeleted += OnSubscriptionDeleted;
                m_owner.DanteNode.RxLatencyChanged    += OnRxLatencyChanged;
                m_owner.DanteNode.ConnectionLost      += OnConnectionLost;

                initialized = true;
            }

            return initialized;
        }

        /// <summary>
        /// Terminates object.
        /// </summary>
        internal void Terminate()
        {
            if (m_owner.DanteNode != null)
            {
                // This list must match the one in Initialize exactly, or a handler stays attached
                // to the node after termination.
                m_owner.DanteNode.ManualTxFlowCreated -= OnManualTxFlowCreated;
                m_owner.DanteNode.ManualRxFlowCreated -= OnManualRxFlowCreated;
                m_owner.DanteNode.ManualFlowDeleted   -= OnManualFlowDeleted;
                m_owner.DanteNode.SubscriptionAdded   -= OnSubscriptionAdded;
                m_owner.DanteNode.SubscriptionDeleted -= OnSubscriptionDeleted;
                m_owner.DanteNode.RxLatencyChanged    -= OnRxLatencyChanged;
                m_owner.DanteNode.ConnectionLost      -= OnConnectionLost;
            }
        }

        /// <summary>
        /// Dispose object.
        /// </summary>
        public void Dispose()
        {
            // Nothing is released here, and the node events are not detached; only Terminate does
            // that.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose object.
        /// </summary>
        /// <param name="disposing">True if the object should be disposed.</param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Event handler for the <see cref="OmneoDanteNode.ManualTxFlowCreated"/> event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Manual transmit flow created event parameters.</param>
        private void OnManualTxFlowCreated(object sender, OmneoDanteNodeManualTxFlowCreatedEventArgs e)
        {
            // Each raw handler only forwards its event args to the dispatcher. All model updates
            // run in the matching Internal method on the dispatcher thread.
            EventDispatcher.Instance.DispatchEvent(OnManualTxFlowCreatedInternal, e);
        }

        /// <summary>
        /// Event handler for the <see cref="OmneoDanteNode.ManualRxFlowCreated"/> event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Manual receive flow created event parameters.</param>
        private void OnManualRxFlowCreated(object sender, OmneoDanteNodeManualRxFlowCreatedEventArgs e)
        {
            EventDispatcher.Instance.DispatchEvent(OnManualRxFlowCreatedInternal, e);
        }

        /// <summary>
        /// Event handler for the <see cref="OmneoDanteNode.ManualFlowDeleted"/> event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Manual flow deleted event parameters.</param>
        private void OnManualFlowDeleted(object sender, OmneoDanteNodeManualFlowDeletedEventArgs e)
        {
            EventDispatcher.Instance.DispatchEvent(OnManualFlowDeletedInternal, e);
        }

        /// <summary>
        /// Event handler for the <see cref="OmneoDanteNode.SubscriptionAdded"/> event.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Subscription added event parameters.</param>
        private void OnSubscriptionAdded(object sender, OmneoDanteNodeSubscriptionAddedEventArgs e)
        {
            EventDispatcher.Instance.DispatchEvent(OnSubscriptionAddedInternal, e);
        }

        /// <summary>
        /// Event handler for the <see cref="OmneoDanteNode.SubscriptionDeleted"/> event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Subscription deleted event parameters.</param>
        private void OnSubscriptionDeleted(object sender, OmneoDanteNodeSubscriptionDeletedEventArgs e)
        {
            EventDispatcher.Instance.DispatchEvent(OnSubscriptionDeletedInternal, e);
        }

        /// <summary>
        /// Event handler for the <see cref="OmneoDanteNode.RxLatencyChanged"/> event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Rx latency changed event parameters.</param>
        private void OnRxLatencyChanged(object sender, OmneoDanteNodeRxLatencyChangedEventArgs e)
        {
            EventDispatcher.Instance.DispatchEvent(OnRxLatencyChangedInternal, e);
        }

        /// <summary>
        /// Event handler for the <see cref="OmneoDanteNode.ConnectionLost"/> event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Connection lost event parameters.</param>
        private void OnConnectionLost(object sender, OmneoDanteNodeConnectionLostEventArgs e)
        {
            EventDispatcher.Instance.DispatchEvent(OnConnectionLostInternal, e);
        }

        /// <summary>
        /// Event handler corresponding to <see cref="OnManualTxFlowCreated"/> for event dispatcher context.
        /// </summary>
        private void OnManualTxFlowCreatedInternal(object[] args)
        {
            OmneoDanteNodeManualTxFlowCreatedEventArgs eventArgs = args[0] as OmneoDanteNodeManualTxFlowCreatedEventArgs;
            // The event is used only when it carries at least one destination address and one
            // destination port. Only the first of each is passed on; for example, with two
            // addresses and one port, the first address is paired with that port.
            bool validEventData = eventArgs != null &&
                                  eventArgs.DestinationIpAddresses.Count > 0 &&
                                  eventArgs.DestinationPorts.Count > 0;
            if (validEventData)
            {
                m_owner.UpdateDirectTransmitFlow(eventArgs.FlowId,
                                                 eventArgs.Channels,
                                                 eventArgs.DestinationIpAddresses[0],
                                                 eventArgs.DestinationPorts[0]);
            }
            else
            {
                OcfHostInterface.LogError("Receive invalid argument on transmit flow created for device: {0}", m_owner.AudioDevice.Name);
            }
        }

        /// <summary>
        /// Event handler corresponding to <see cref="OnManualRxFlowCreated"/> for event dispatcher context.
        /// </summary>
        private void OnManualRxFlowCreatedInternal(object[] args)
        {
            OmneoDanteNodeManualRxFlowCreatedEventArgs eventArgs = args[0] as OmneoDanteNodeManualRxFlowCreatedEventArgs;
            bool validEventData = eventArgs != null &&
                                  eventArgs.DestinationIpAddresses.Count > 0 &&
                                  eventArgs.DestinationPorts.Count > 0;
            if (validEventData)
            {
                // Only receive flows pass the channels-per-slot count along with the channel list.
                m_owner.UpdateDirectReceiveFlow(eventArgs.FlowId,
                                                eventArgs.NrChannelsPerSlot,
                                                eventArgs.Channels,
                                                eventArgs.DestinationIpAddresses[0],
                                                eventArgs.DestinationPorts[0]);
            }
            else
            {
                OcfHostInterface.LogError("Receive invalid argument on receive flow created for device: {0}", m_owner.AudioDevice.Name);
            }
        }

        /// <summary>
        /// Event handler corresponding to <see cref="OnManualFlowDeleted"/> for event dispatcher context.
        /// </summary>
        private void OnManualFlowDeletedInternal(object[] args)
        {
            OmneoDanteNodeManualFlowDeletedEventArgs eventArgs = args[0] as OmneoDanteNodeManualFlowDeletedEventArgs;
            if (eventArgs != null)
            {
                // Direct flows are removed by flow id alone, whether they were created as transmit
                // or receive flows.
                m_owner.RemoveDirectFlow(eventArgs.FlowId);
            }
            else
            {
                OcfHostInterface.LogError("Receive invalid argument on direct flow deleted for device: {0}", m_owner.AudioDevice.Name);
            }
        }

        /// <summary>
        /// Event handler corresponding to <see cref="OnSubscriptionAdded"/> for event dispatcher context.
        /// </summary>
        private void OnSubscriptionAddedInternal(object[] args)
        {
            OmneoDanteNodeSubscriptionAddedEventArgs eventArgs = args[0] as OmneoDanteNodeSubscriptionAddedEventArgs;
            if (eventArgs != null)
            {
                // The subscription label has the same "txLabel@txDevice" form as a media port
                // connection label. A device part of "." means a transmit channel on this device.
                string[] connectionInfo = !string.IsNullOrWhiteSpace(eventArgs.SubscriptionLabel) ? eventArgs.SubscriptionLabel.Split('@') : null;

                if (connectionInfo != null && 2 == connectionInfo.Length)
                {
                    string txLabel = connectionInfo[0];
                    string txDeviceName = connectionInfo[1];

                    ReceiveAudioChannelModel rxChannel = m_owner.FindReceiveChannelByPosition(eventArgs.ReceiveChannelPosition);
                    if (rxChannel != null && !string.IsNullOrWhiteSpace(txLabel))
                    {
                        // A label based connection is added only when the device part is not
                        // blank.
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
                            // If no local transmit channel has that label, the subscription is
                            // dropped without a log entry.
                            if (txChannel != null)
                            {
                                m_owner.AddLocalFlow(txChannel, rxChannel);
                            }
                        }
                    }
                    else
                    {
                        // This is logged both when no receive channel exists at the position and
                        // when the transmit label part is blank.
                        OcfHostInterface.LogError("Received invalid label from receive channel: {0} with label: {1}", eventArgs.ReceiveChannelPosition, eventArgs.SubscriptionLabel);
                    }
                }
                else
                {
                    OcfHostInterface.LogError("Received invalid label from receive channel: {0} with label: {1}", eventArgs.ReceiveChannelPosition, eventArgs.SubscriptionLabel);
                }
            }
            else
            {
                OcfHostInterface.LogError("Receive invalid argument on subscription added for device: {0}", m_owner.AudioDevice.Name);
            }
        }

        /// <summary>
        /// Event handler corresponding to <see cref="OnSubscriptionDeleted"/> for event dispatcher context.
        /// </summary>
        private void OnSubscriptionDeletedInternal(object[] args)
        {
            OmneoDanteNodeSubscriptionDeletedEventArgs eventArgs = args[0] as OmneoDanteNodeSubscriptionDeletedEventArgs;
            if (eventArgs != null)
            {
                // A position of ushort.MaxValue is not treated as a channel; it is logged and
                // nothing is removed.
                if (ushort.MaxValue != eventArgs.ReceiveChannelPosition)
                {
                    // Same order as for media port deletes: a label based connection first, and
                    // otherwise the local flow on that channel.
                    bool isLabelBasedConnection = m_owner.RemoveLabelBasedConnection(eventArgs.ReceiveChannelPosition);
                    if (!isLabelBasedConnection)
                    {
                        ReceiveAudioChannelModel receiveChannel = m_owner.FindReceiveChannelByPosition(eventArgs.ReceiveChannelPosition);
                        if (receiveChannel != null)
                        {
                            m_owner.RemoveLocalFlow(receiveChannel);
                        }
                        else
                        {
                            OcfHostInterface.LogError("Received invalid channel position: {0}", eventArgs.ReceiveChannelPosition);
                        }
                    }
                }
                else
                {
                    OcfHostInterface.LogError("Received invalid channel position: {0}", eventArgs.ReceiveChannelPosition);
                }
            }
            else
            {
                OcfHostInterface.LogError("Receive invalid argument on subscription deleted for device: {0}", m_owner.AudioDevice.Name);
            }
        }

        /// <summary>
        /// Event handler corresponding to <see cref="OnRxLatencyChanged"/> for event dispatcher context.
        /// </summary>
        private void OnRxLatencyChangedInternal(object[] args)
        {
            OmneoDanteNodeRxLatencyChangedEventArgs eventArgs = args[0] as OmneoDanteNodeRxLatencyChangedEventArgs;

            if (eventArgs != null)
            {
                // The latency value is handed to the owner unchanged.
                m_owner.UpdateCurrentRxLatency(eventArgs.RxLatency);
            }
            else
            {
                OcfHostInterface.LogError("Receive invalid argument on receive(Rx) latency changed for device: {0}", m_owner.AudioDevice.Name);
            }
        }

        private void OnConnectionLostInternal(object[] args)
        {
            OmneoDanteNodeConnectionLostEventArgs eventArgs = args[0] as OmneoDanteNodeConnectionLostEventArgs;

            if (eventArgs != null)
            {
                // The event args are checked only for their type; none of their content is used
                // before the device is reconfirmed.
                m_owner.ReconfirmDanteOnlyDevice();
            }
            else
            {
                OcfHostInterface.LogError("Receive invalid argument on connection lost for device: {0}", m_owner.AudioDevice.Name);
            }
        }
    }
}
