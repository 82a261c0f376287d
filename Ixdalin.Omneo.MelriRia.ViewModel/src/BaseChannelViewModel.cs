/*
 * Holds an audio channel's label, device and channel ids and sample rate, and turns the domain
 * model's routing information into one ConnectionState value. Subclasses set the protected
 * properties and implement UpdateConnectionInformation and GetRoutingState.
 * OnAudioChannelPropertyChanged has the signature of a PropertyChangedEventHandler. When
 * ChannelConnectionInformation changes, it hands the stored data context to the subclass and then
 * raises this class's own PropertyChanged. ConvertToConnectionState calls ConvertConnectionType
 * only when the routing state is Connection.
 */
using System;
using Ixdalin.Omneo.MelriRia.Domain.Enums;
using Ixdalin.Omneo.MelriRia.Domain.Interfaces;
using Ixdalin.Omneo.MelriRia.ViewModel.Enums;
using Ixdalin.Omneo.MelriRia.ViewModel.Interfaces;

namespace Ixdalin.Omneo.MelriRia.ViewModel
{
    public abstract class BaseChannelViewModel : BaseViewModel, IChannelViewModel
    {
        /// <summary>
        /// Plain EventHandler raised with empty EventArgs and no property name, so listeners cannot
        /// tell what changed and must re-read the whole channel.
        /// </summary>
        public event EventHandler PropertyChanged;

        private string m_label;
        public string Label
        {
            get { return m_label; }
            protected set { m_label = value; }
        }

        private Guid m_deviceReferenceId;
        public Guid DeviceReferenceId
        {
            get { return m_deviceReferenceId; }
            protected set { m_deviceReferenceId = value; }
        }

        private Guid m_channelReferenceId;
        public Guid ChannelReferenceId
        {
            get { return m_channelReferenceId; }
            protected set { m_channelReferenceId = value; }
        }

        private float m_sampleRate;
        public float SampleRate
        {
            get { return m_sampleRate; }
            protected set { m_sampleRate = value; }
        }

        public abstract ConnectionState GetRoutingState();
        internal abstract void UpdateConnectionInformation(IChannelModel channelModel);

        /// <summary>
        /// Only the Connection routing state looks at the connection type; the other three known
        /// states map straight across, and any other value throws.
        /// </summary>
        internal static ConnectionState ConvertToConnectionState(IChannelConnectionInfoModel channelConnectionInfo)
        {
            var connectionState = ConnectionState.NoConnection;
            switch (channelConnectionInfo.RoutingState)
            {
                case RoutingStates.NoConnection:
                    {
                        connectionState = ConnectionState.NoConnection;
                        break;
                    }
                case RoutingStates.SettingUpConnection:
                    {
                        connectionState = ConnectionState.SettingUpConnection;
                        break;
                    }
                case RoutingStates.ErrorState:
                    {
                        connectionState = ConnectionState.ErrorState;
                        break;
                    }
                case RoutingStates.Connection:
                    {
                        // For example, routing state Connection with MulticastSubscription and
                        // SecureConnection true gives MulticastSubscriptionSecured.
                        connectionState = ConvertConnectionType(channelConnectionInfo.ConnectionType, channelConnectionInfo.SecureConnection);
                        break;
                    }
                default:
                    {
                        throw new ArgumentOutOfRangeException(string.Format("The Routing State: '{0}' is not converted", channelConnectionInfo.RoutingState.ToString()));
                    }
            }

            return connectionState;
        }

        /// <summary>
        /// The secure flag only splits the two subscription types into secured and unsecured
        /// states; it is ignored for LocalLoopBack and LabelBased.
        /// </summary>
        internal static ConnectionState ConvertConnectionType(ConnectionType connectionType, bool secureConnection)
        {
            var connectionState = ConnectionState.NoConnection;
            switch (connectionType)
            {
                case ConnectionType.LocalLoopBack:
                    {
                        connectionState = ConnectionState.LocalLoopBack;
                        break;
                    }
                case ConnectionType.LabelBased:
                    {
                        connectionState = ConnectionState.LabelBased;
                        break;
                    }
                case ConnectionType.MulticastSubscription:
                    {
                        connectionState = secureConnection ? ConnectionState.MulticastSubscriptionSecured : ConnectionState.MulticastSubscription;
                        break;
                    }
                case ConnectionType.ManualSubscription:
                    {
                        connectionState = secureConnection ? ConnectionState.ManualSubscriptionSecured : ConnectionState.ManualSubscription;
                        break;
                    }
                // A NoConnection connection type yields NoConnection even when the routing state
                // reported Connection.
                case ConnectionType.NoConnection:
                    {
                        connectionState = ConnectionState.NoConnection;
                        break;
                    }
                default:
                    {
                        throw new ArgumentOutOfRangeException(string.Format("The connectionState: '{0}' is not converted", connectionType.ToString()));
                    }
            }

            return connectionState;
        }

        internal void OnAudioChannelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The as cast gives null when the data context is not an IChannelModel, and that null
            // is what UpdateConnectionInformation then receives.
            var dataContext = m_dataContext as IChannelModel;
            // Ordinal, case-sensitive name match; notifications for every other property are
            // ignored.
            if (e.PropertyName == "ChannelConnectionInformation")
            {
                UpdateConnectionInformation(dataContext);

                // The null check skips raising when nothing has subscribed.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.EventArgs()); // Fire property changed event
                }
            }
        }
    }
}
