#region Namespaces

using System;
using System.Diagnostics.CodeAnalysis;
using Ixdalin.Omneo.MelriRia.Business.Services;
using Ixdalin.Omneo.MelriRia.Domain.Enums;
using Ixdalin.Omneo.MelriRia.Domain.EventArgs;
using Ixdalin.Omneo.MelriRia.Domain.Interfaces;
using Ixdalin.Omneo.MelriRia.Domain.Models;
using Ixdalin.Omneo.MelriRia.ViewModel.Enums;

#endregion Namespaces

namespace Ixdalin.Omneo.MelriRia.ViewModel.ViewModels
{
    /// <summary>
    /// View model for receive channels.
    /// </summary>
    public class ReceiveChannelViewModel : BaseChannelViewModel
    {

        /// <summary>
        /// Holds at most one connection, so this receive channel is linked to at most one transmit
        /// channel at a time; null means no connection.
        /// </summary>
        private ReceiverChannelConnectionInfoViewModel m_channelConnectionInfo;
        /// <summary>
        /// Copied once in Initialize and not refreshed afterwards, so later model changes to
        /// loopback support are not reflected here.
        /// </summary>
        private bool m_supportsLoopback;

        /// <summary>
        /// Gets or sets the channel connection info.
        /// </summary>
        /// <value>
        /// The channel connection info.
        /// </value>
        public ReceiverChannelConnectionInfoViewModel ChannelConnectionInfo
        {
            get { return m_channelConnectionInfo; }
            set { m_channelConnectionInfo = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the channel supports loopback.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the channel supports loopback; otherwise, <c>false</c>.
        /// </value>
        public bool SupportsLoopback
        {
            get { return m_supportsLoopback; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReceiveChannelViewModel"/> class.
        /// </summary>
        public ReceiveChannelViewModel()
        {
        }

        /// <summary>
        /// Initializes this instance with the given Omneo channel domain object.
        /// </summary>
        /// <param name="receiveChannel">The omneo channel domain object.</param>
        public void Initialize(IChannelModel receiveChannel)
        {
            // Any other channel model type is ignored and leaves the instance uninitialized, with
            // empty reference ids.
            if (receiveChannel is ReceiveAudioChannelModel)
            {
                ReceiveAudioChannelModel channel = (ReceiveAudioChannelModel)receiveChannel;
                m_dataContext = channel;
                DeviceReferenceId = channel.DeviceReferenceId;
                ChannelReferenceId = channel.ReferenceId;
                // Connection state is built before subscribing to model changes, so the handler
                // never sees a half-initialized view model.
                UpdateConnectionInformation(channel);
                // listen to changes in the model
                channel.PropertyChanged += OnAudioChannelPropertyChanged;
                Label = channel.Label;
                SampleRate = channel.SampleRate;
                m_supportsLoopback = channel.SupportsLoopback;
            }
        }

        /// <summary>
        /// Setups a new connection to a given transmit channel.
        /// </summary>
        /// <param name="secure">if set to <c>true</c> the channel is connected with encryption.</param>
        /// <param name="txChannel">The omneo transmit channel.</param>
        /// <param name="newConnectionType">The new connection type.</param>
        /// <returns>
        /// True if the connection has been setup, otherwise false.
        /// </returns>
        /// <exception cref="ArgumentNullException">txChannel</exception>
        public bool SetupConnection(bool secure, TransmitChannelViewModel txChannel, ConnectionSetupEnum newConnectionType)
        {
            if (txChannel == null)
            {
                throw new ArgumentNullException("txChannel");
            }

            bool result = false;

            // The arguments are built before the state checks, so a null txChannel has already
            // thrown and both ids are captured before connection info can change.
            RoutingSetupEventArgs args = new RoutingSetupEventArgs(DeviceReferenceId, txChannel.DeviceReferenceId, ChannelReferenceId, txChannel.ChannelReferenceId, secure, newConnectionType);

            // With no connection info yet, a setup is always started, whatever the transmit
            // channel.
            if (ChannelConnectionInfo == null)
            {
                // create a new connection info object
                ChannelConnectionInfo = new ReceiverChannelConnectionInfoViewModel(txChannel.ChannelReferenceId, true);
                // A setup already in progress, or an existing route to the same transmitter, makes
                // the call return false without starting another route.
                result = true;
            }
            else if (!ChannelConnectionInfo.SettingUpConnection && !IsReceiving(txChannel))
            {
                // change the connection info for the existing channel
                ChannelConnectionInfo.StartConnectionSetup(txChannel.ChannelReferenceId, true);
                result = true;
            }

            // The handler is subscribed before the route starts so a synchronously raised
            // ProcessingFinished is not missed.
            if (result)
            {
                // register for processing end event
                FlowConnectionService.Instance.ProcessingFinished += FlowConnectionService_ProcessingFinished;
                // start setup a new audio route
                FlowConnectionService.Instance.SetupNewAudioRoute(args);
            }

            return result;
        }

        /// <summary>
        /// Handles the ProcessingFinished event of the FlowConnectionService control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ProcessingFinishedEventArgs"/> instance containing the event data.</param>
        private void FlowConnectionService_ProcessingFinished(object sender, ProcessingFinishedEventArgs e)
        {
            // remove the failed route (if any) from the channel info
            if (e.ReceiveChannelReferenceId.Equals(ChannelReferenceId) && !e.Success)
            {
                // Only failures for this receive channel clear the state; a successful result
                // leaves the connection info for model updates to confirm.
                RemoveFailedConnection();
            }

            // unregister
            if (e.ReceiveChannelReferenceId.Equals(ChannelReferenceId))
            {
                FlowConnectionService.Instance.ProcessingFinished -= FlowConnectionService_ProcessingFinished;
            }
        }

        /// <summary>
        /// Removes the connection from this channel to the given transmit channel.
        /// </summary>
        /// <param name="txChannel">The tx channel.</param>
        /// <exception cref="ArgumentNullException">txChannel</exception>
        public void RemoveConnection(TransmitChannelViewModel txChannel)
        {
            if (txChannel == null)
            {
                throw new ArgumentNullException("txChannel");
            }

            RoutingSetupEventArgs args = new RoutingSetupEventArgs(DeviceReferenceId, txChannel.DeviceReferenceId, ChannelReferenceId, txChannel.ChannelReferenceId);
            // No local state is changed here; the connection info is cleared only when the model
            // later reports no connection.
            FlowConnectionService.Instance.RemoveAudioRoute(args);
        }

        /// <summary>
        /// Checks whether the new connection optimization should be applied for the given transmit channel.
        /// </summary>
        /// <param name="txChannel">The transmit channel.</param>
        /// <returns><c>true</c> if the optimization should be applied.</returns>
        /// <exception cref="ArgumentNullException">txChannel</exception>
        public bool CheckNewConnectionOptimization(TransmitChannelViewModel txChannel)
        {
            if (txChannel == null)
            {
                throw new ArgumentNullException("txChannel");
            }

            bool result = false;
            ConnectionState currentState = GetRoutingState(txChannel);

            // Any state other than NoConnection already means a route to this transmitter exists
            // or is pending, so the changeover check is skipped.
            if (currentState != ConnectionState.NoConnection || currentState == ConnectionState.SettingUpConnection || currentState == ConnectionState.ErrorState)
            {
                // connection to the channel exists, traffic limits do not matter
                result = false;
            }
            else if (SettingsRepository.Instance.ToolAutomaticLinkLimitHandling)
            {
                // automatic link limit handling is set
                result = false;
            }
            else if (FlowManager.Instance.HasUnicastConnectionToDevice(DeviceReferenceId, txChannel.ChannelReferenceId))
            {
                // there already exists a unicast connection to the device  
                result = false;
            }
            else
            {
                // Counts existing unicast links from this transmit channel, before the new one is
                // added.
                int linksToThisTxChannel = FlowManager.Instance.GetUnicastFlowCount(txChannel.ChannelReferenceId);

                // The planned link is included in the count. Example: with a changeover amount of
                // 3 and 2 existing unicast links, 2 + 1 >= 3, so multicast is suggested. An amount
                // of 1 or less suggests multicast for every first link.
                if (linksToThisTxChannel + 1 >= SettingsRepository.Instance.UnicastToMulticastChangeoverAmount)
                {
                    // we should use a multicast connection
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Determines whether the channel is receiving audio from some transmit channel.
        /// </summary>
        /// <returns>
        /// Returns true if the channel receives audio.
        /// </returns>
        public bool IsReceiving()
        {
            // Without a transmitter argument this only looks at the stored state and ignores
            // SettingUpConnection, so a channel still being set up counts by whatever that state
            // is.
            bool result = (ChannelConnectionInfo != null && ChannelConnectionInfo.ConnectionState != ConnectionState.NoConnection);
            return result;
        }


        /// <summary>
        /// Determines whether the channel is receiving audio from the given transmit channel.
        /// </summary>
        /// <param name="txChannel">The tx channel.</param>
        /// <returns>
        /// Returns true if the channel receives from the given transmit channel.
        /// </returns>
        public bool IsReceiving(TransmitChannelViewModel txChannel)
        {
            // SettingUpConnection counts as receiving, so a pending setup blocks a second setup to
            // the same transmitter.
            bool result = true;
            ConnectionState currentRoutingState = GetRoutingState(txChannel);

            if (currentRoutingState == ConnectionState.NoConnection || currentRoutingState == ConnectionState.ErrorState)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Gets the connection state of the channel.
        /// </summary>
        /// <returns>
        /// The connection state.
        /// </returns>
        public override ConnectionState GetRoutingState()
        {
            if (ChannelConnectionInfo == null)
            {
                return ConnectionState.NoConnection;
            }

            // Setup in progress takes priority over the stored connection state.
            if (ChannelConnectionInfo.SettingUpConnection)
            {
                return ConnectionState.SettingUpConnection;
            }

            return ChannelConnectionInfo.ConnectionState;
        }

        /// <summary>
        /// Gets the state of the connection to the given transmit channel.
        /// </summary>
        /// <param name="txChannel">The transmit channel.</param>
        /// <returns>
        /// Returns the current connection state from this channel to the give transmit channel.
        /// </returns>
        /// <exception cref="ArgumentNullException">txChannel</exception>
        public ConnectionState GetRoutingState(TransmitChannelViewModel txChannel)
        {
            if (txChannel == null)
            {
                throw new ArgumentNullException("txChannel");
            }

            ConnectionState result = ConnectionState.NoConnection;

            if (ChannelConnectionInfo == null)
            {
                result = ConnectionState.NoConnection;
            }
            else
            {
                // State is reported only for the transmitter this channel is linked to; every
                // other transmitter reads NoConnection.
                if (ChannelConnectionInfo.TransmitterConnectionReferenceId != txChannel.ChannelReferenceId)
                {
                    result = ConnectionState.NoConnection;
                }
                else
                {
                    if (ChannelConnectionInfo.SettingUpConnection)
                    {
                        result = ConnectionState.SettingUpConnection;
                    }
                    else
                    {
                        result = ChannelConnectionInfo.ConnectionState;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Checks whether channels are compatible, using some arbitrary rules.
        /// </summary>
        /// <param name="txChannel">The transmit channel.</param>
        /// <returns><c>true</c> when channels are compatible.</returns>
        public bool CheckIfChannelsAreCompatible(TransmitChannelViewModel txChannel)
        {
            if (txChannel == null)
            {
                throw new ArgumentNullException("txChannel");
            }

            bool result = true;

            // Sample rates must match exactly; a mismatch is rejected before the loopback rule is
            // checked.
            if (txChannel.SampleRate != SampleRate)
            {
                // sample rate not support, therefore this link is disabled
                result = false;
            }
            else if (txChannel.DeviceReferenceId.Equals(DeviceReferenceId) && !SupportsLoopback)
            {
                // channel loop back is not supported, therefore disable audio link
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Updates the connection information.
        /// </summary>
        /// <param name="channelModel">The channel model.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Should be valid.")]
        internal override void UpdateConnectionInformation(IChannelModel channelModel)
        {
            // Models of any other type leave the current connection info unchanged.
            if (channelModel is ReceiveAudioChannelModel == false)
            {
                return;
            }

            var channel = (ReceiveAudioChannelModel)channelModel;
            ReceiveChannelConnectionInfoModel channelModelConnectionInfo =
                channel.ChannelConnectionInformation;

            if (channelModelConnectionInfo == null)
            {
                // no connection available
                ChannelConnectionInfo = null;
            }
            else
            {
                // An existing state object is updated in place, so a setup started by
                // SetupConnection moves on to its outcome.
                if (ChannelConnectionInfo != null)
                {
                    // update the existing machine state
                    ConnectionState state = ConvertToConnectionState(channelModelConnectionInfo);
                    this.ChannelConnectionInfo.ConnectionChanged(channelModelConnectionInfo.TransmitterConnectionReferenceId, state); 
                }
                else if (channelModelConnectionInfo.ConnectionType != Domain.Enums.ConnectionType.NoConnection && channelModelConnectionInfo.RoutingState != Domain.Enums.RoutingStates.NoConnection)
                {
                    // create and set the machine state
                    ChannelConnectionInfo = new ReceiverChannelConnectionInfoViewModel(true);
                    // An empty transmitter id skips the setup step, and the state is then only set
                    // through ConnectionChanged.
                    if (Guid.Empty != channelModelConnectionInfo.TransmitterConnectionReferenceId)
                    {
                        ChannelConnectionInfo.StartConnectionSetup(channelModelConnectionInfo.TransmitterConnectionReferenceId, true);
                    }

                    ChannelConnectionInfo.ConnectionChanged(channelModelConnectionInfo.TransmitterConnectionReferenceId,
                        ConvertToConnectionState(channelModelConnectionInfo));
                }
            }
        }

        /// <summary>
        /// Removes the failed connection.
        /// </summary>
        private void RemoveFailedConnection()
        {
            // Dropping the whole object lets the next SetupConnection start fresh with any
            // transmitter.
            ChannelConnectionInfo = null;
        }

    }
}
