#region Namespaces

using System.Diagnostics.CodeAnalysis;
using Ixdalin.Omneo.MelriRia.Domain.Enums;
using Ixdalin.Omneo.MelriRia.Domain.Interfaces;
using Ixdalin.Omneo.MelriRia.Domain.Models;
using Ixdalin.Omneo.MelriRia.ViewModel.Enums;

#endregion Namespaces

namespace Ixdalin.Omneo.MelriRia.ViewModel.ViewModels
{
    /// <summary>
    /// View model for transmit channels.
    /// </summary>
    public class TransmitChannelViewModel : BaseChannelViewModel
    {

        /// <summary>
        /// Null means no connection; IsTransmitting and GetRoutingState both read that as
        /// NoConnection.
        /// </summary>
        private TransmitChannelConnectionInfoViewModel m_channelConnectionInfo;

        /// <summary>
        /// Gets or sets the channel connection info.
        /// </summary>
        /// <value>
        /// The channel connection info.
        /// </value>
        public TransmitChannelConnectionInfoViewModel ChannelConnectionInfo
        {
            get { return m_channelConnectionInfo; }
            set { m_channelConnectionInfo = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TransmitChannelViewModel"/> class.
        /// </summary>
        public TransmitChannelViewModel()
        {
        }

        /// <summary>
        /// Initializes this instance with the given omneo channel domain object.
        /// </summary>
        /// <param name="transmitChannel">The omneo channel domain object.</param>
        public void Initialize(IChannelModel transmitChannel)
        {
            // Any other channel model type is ignored and leaves the instance uninitialized.
            if (transmitChannel is TransmitAudioChannelModel)
            {
                TransmitAudioChannelModel channel = (TransmitAudioChannelModel)transmitChannel;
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
            }
        }

        /// <summary>
        /// Determines whether the channel is transmitting audio.
        /// </summary>
        /// <returns>
        /// Returns true if the channel transmits audio to some receive channel.
        /// </returns>
        public bool IsTransmitting()
        {
            // A transmit channel may feed several receivers, but only one aggregate state from the
            // model is kept here, with no transmitter id.
            return ChannelConnectionInfo != null && ChannelConnectionInfo.ConnectionState != ConnectionState.NoConnection;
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

            return ChannelConnectionInfo.ConnectionState;
        }

        /// <summary>
        /// Updates the connection information.
        /// </summary>
        /// <param name="channelModel">The channel model.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Should be valid.")]
        internal override void UpdateConnectionInformation(IChannelModel channelModel)
        {
            // Models of any other type leave the current connection info unchanged.
            if (channelModel is TransmitAudioChannelModel == false)
            {
                return;
            }

            TransmitAudioChannelModel channel = (TransmitAudioChannelModel)channelModel;
            TransmitChannelConnectionInfoModel channelModelConnectionInfo =
                channel.ChannelConnectionInformation;

            if (channelModelConnectionInfo == null)
            {
                // no connection available
                ChannelConnectionInfo = null;
            }
            else
            {
                // An existing state object is updated in place with whatever the model reports,
                // including NoConnection.
                if (ChannelConnectionInfo != null)
                {
                    // update the existing machine state
                    ConnectionState state = ConvertToConnectionState(channelModelConnectionInfo);
                    this.ChannelConnectionInfo.ConnectionChanged(state);
                }
                else if (channelModelConnectionInfo.ConnectionType != Domain.Enums.ConnectionType.NoConnection && channelModelConnectionInfo.RoutingState != Domain.Enums.RoutingStates.NoConnection)
                {
                    // create and set the machine state
                    ChannelConnectionInfo = new TransmitChannelConnectionInfoViewModel();
                    ChannelConnectionInfo.ConnectionChanged(ConvertToConnectionState(channelModelConnectionInfo));
                }
            }
        }
    }
}
