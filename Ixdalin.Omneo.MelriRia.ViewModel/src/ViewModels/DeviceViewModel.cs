using Ixdalin.Omneo.MelriRia.Business.EventArgs;
using Ixdalin.Omneo.MelriRia.Domain.Enums;
using Ixdalin.Omneo.MelriRia.Domain.Helpers;
using Ixdalin.Omneo.MelriRia.Domain.Interfaces;
using Ixdalin.Omneo.MelriRia.Domain.Models;
using Ixdalin.Omneo.MelriRia.ViewModel.Enums;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Ixdalin.Omneo.MelriRia.ViewModel.ViewModels
{
    /// <summary>
    /// ViewModel class for a Device
    /// </summary>
    public class DeviceViewModel : BaseViewModel, IComparable<DeviceViewModel>
    {
        #region Public Events

        /// <summary>
        /// A property of one of the device channels has changed
        /// </summary>
        public event EventHandler<System.EventArgs> ChannelPropertyChanged;
        #endregion 

        #region Private Fields
        /// <summary>
        /// Built from the device's Rx channels at construction and rebuilt whenever the domain
        /// model raises "Channels"; each entry is subscribed to OnChannelViewModelPropertyChanged
        /// until Cleanup or the next rebuild unsubscribes it.
        /// </summary>
        private List<ReceiveChannelViewModel> m_rxChannelViewModels;
        private List<TransmitChannelViewModel> m_txChannelViewModels;
        /// <summary>
        /// Both channel groups start collapsed and visible; nothing in this class changes these
        /// flags after construction, so the UI owns them.
        /// </summary>
        private bool m_rxCollapsed = true;
        private bool m_txCollapsed = true;
        private bool m_rxVisible = true;
        private bool m_txVisible = true;
        private Rectangle m_txRectangle;
        private Rectangle m_rxRectangle;
        private string m_name;
        private Guid m_deviceReference;
        /// <summary>
        /// Stays null when the device reports no sample rate information; the SupportedSampleRates
        /// getter then creates an empty list on first read.
        /// </summary>
        private List<string> m_supportedSampleRates;
        private string m_sampleRate;
        private DeviceNetworkModeEnum m_currentNetworkMode;
        private List<DeviceNetworkModeEnum> m_supportedDeviceNetworkModes;
        private int m_RxLatency;
        private int m_maxRxLatency;
        private int m_minLatency;
        private bool m_canSetLatency;
        private int m_maxRxFlows;
        private int m_maxTxFlows;
        /// <summary>
        /// Stays null when the device reports no network interfaces, and unlike the sample rate and
        /// network mode lists it has no lazy fallback, so callers must check for null.
        /// </summary>
        private List<NetworkInterfaceViewModel> m_networkInterfaces;
        #endregion Private Fields


        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether the receive channels are collapsed
        /// </summary>
        public bool RxCollapsed
        {
            get { return m_rxCollapsed; }
            set { m_rxCollapsed = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the transmit channels are collapsed
        /// </summary>
        public bool TxCollapsed
        {
            get { return m_txCollapsed; }
            set { m_txCollapsed = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating if the receive channels should be visible
        /// </summary>
        public bool RxVisible
        {
            get { return m_rxVisible; }
            set { m_rxVisible = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating if the transmit channels are visible
        /// </summary>
        public bool TxVisible
        {
            get { return m_txVisible; }
            set { m_txVisible = value; }
        }

        /// <summary>
        /// Gets or sets the parent rectangle of the Tx 
        /// </summary>
        public Rectangle TxPosition
        {
            get { return m_txRectangle; }
            set { m_txRectangle = value; }
        }

        /// <summary>
        /// Gets or sets the parent rectangle of the Rx
        /// </summary>
        public Rectangle RxPosition
        {
            get { return m_rxRectangle; }
            set { m_rxRectangle = value; }
        }
        /// <summary>
        /// Gets or sets the name of the device
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Gets the Device Model Reference
        /// </summary>
        public Guid DeviceReference
        {
            get { return m_deviceReference; }
        }

        /// <summary>
        /// Gets the device sample rate
        /// </summary>
        public string SampleRate
        {
            get { return m_sampleRate; }
        }

        /// <summary>
        /// Gets all the supported sample rates
        /// </summary>
        public List<string> SupportedSampleRates
        {
            get
            {
                // Lazily creating the list means callers never see null here, even when the device
                // sent no sample rate information.
                if (m_supportedSampleRates == null)
                {
                    m_supportedSampleRates = new List<string>();
                }

                return m_supportedSampleRates;
            }
        }

        /// <summary>
        /// Gets the current device network mode
        /// </summary>
        public DeviceNetworkModeEnum CurrentNetworkMode
        {
            get { return m_currentNetworkMode; }
        }

        /// <summary>
        /// Gets the supported device network modes
        /// </summary>
        public List<DeviceNetworkModeEnum> SupportedDeviceNetworkModes
        {
            get
            {
                // Same lazy creation as SupportedSampleRates, so callers can enumerate without a
                // null check.
                if (m_supportedDeviceNetworkModes == null)
                {
                    m_supportedDeviceNetworkModes = new List<DeviceNetworkModeEnum>();
                }

                return m_supportedDeviceNetworkModes;
            }
        }

        /// <summary>
        /// Gets the Rx Latency
        /// </summary>
        public int RxLatency
        {
            get { return m_RxLatency; }
        }

        /// <summary>
        /// Gets Max Rx Latency
        /// </summary>
        public int MaxRxLatency
        {
            get { return m_maxRxLatency; }
        }

        /// <summary>
        /// Gets Min Latency
        /// </summary>
        public int MinLatency
        {
            get { return m_minLatency; }
        }

        /// <summary>
        /// Gets a value indicating whether device supports setting Rx Latency
        /// </summary>
        public bool CanSetLatency
        {
            get { return m_canSetLatency; }
        }

        /// <summary>
        /// Gets the maximum number of Rx flows
        /// </summary>
        public int MaxRxFlows
        {
            get { return m_maxRxFlows; }
        }

        /// <summary>
        /// Gets the maximum number of Tx flows
        /// </summary>
        public int MaxTxFlows
        {
            get { return m_maxTxFlows; }
        }
        /// <summary>
        /// Gets the Rx Channel ViewModels
        /// </summary>
        public List<ReceiveChannelViewModel> RxChannelViewModels
        {
            get { return m_rxChannelViewModels; }
            set { m_rxChannelViewModels = value; }
        }

        /// <summary>
        /// Gets the Tx Channel ViewModels
        /// </summary>
        public List<TransmitChannelViewModel> TxChannelViewModels
        {
            get { return m_txChannelViewModels; }
            set { m_txChannelViewModels = value; }
        }

        /// <summary>
        /// Gets the network interfaces 
        /// </summary>
        public List<NetworkInterfaceViewModel> NetworkInterfaces
        {
            get { return m_networkInterfaces; }
        }

        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// Copies the domain device's current values, then subscribes to its PropertyChanged so
        /// later changes flow into this view model. A null Device or AudioDevice inside e is not
        /// checked and fails with NullReferenceException.
        /// </summary>
        public DeviceViewModel(AudioDeviceEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            TxPosition = new Rectangle();
            RxPosition = new Rectangle();


            // Name is set first because Equals, GetHashCode and CompareTo all depend on it.
            Name = e.Device.AudioDevice.Name;
            m_deviceReference = e.Device.AudioDevice.ReferenceId;
            // Channel lists are never null after construction, which GetCombinedRxChannelState and
            // GetCombinedTxChannelState rely on; a null TxChannels or RxChannels collection would
            // throw inside the foreach.
            m_txChannelViewModels = CreateTransmitViewModelChannels(e.Device.AudioDevice.TxChannels);
            m_rxChannelViewModels = CreateReceiveViewModelChannels(e.Device.AudioDevice.RxChannels);

            // Each information block is optional; when one is missing its fields keep their
            // defaults (null string, zero, false, the first enum value).
            if (e.Device.AudioDevice.SampleRateInformation != null)
            {
                m_sampleRate = e.Device.AudioDevice.SampleRateInformation.DeviceSampleRate;
                m_supportedSampleRates = e.Device.AudioDevice.SampleRateInformation.GetSupportedSampleRates();
            }

            if (e.Device.AudioDevice.LatencyInformation != null)
            {
                m_RxLatency = Convert.ToInt32(e.Device.AudioDevice.LatencyInformation.CurRxLatency);
                m_maxRxLatency = Convert.ToInt32(e.Device.AudioDevice.LatencyInformation.MaxRxLatency);
                // MinLatency is read from the transmit-side minimum even though the other two
                // values are receive-side.
                m_minLatency = Convert.ToInt32(e.Device.AudioDevice.LatencyInformation.MinTxLatency);
                m_canSetLatency = e.Device.AudioDevice.CanSetRxLatency;
            }

            if (e.Device.AudioDevice.DeviceNetworkModeInformation != null)
            {
                m_currentNetworkMode = e.Device.AudioDevice.DeviceNetworkModeInformation.DeviceNetworkMode;
                m_supportedDeviceNetworkModes = e.Device.AudioDevice.DeviceNetworkModeInformation.SupportedNetworkModes;
            }

            if (e.Device.AudioDevice.FlowInformation != null)
            {
                m_maxRxFlows = e.Device.AudioDevice.FlowInformation.MaxRxFlows;
                m_maxTxFlows = e.Device.AudioDevice.FlowInformation.MaxTxFlows;
            }

            if (e.Device.AudioDevice.DeviceNetworkInterfaces != null)
            {
                m_networkInterfaces = new List<NetworkInterfaceViewModel>();
                foreach (DeviceNetworkInterfaceModel deviceNetworkInterfaceModel in e.Device.AudioDevice.DeviceNetworkInterfaces)
                {
                    NetworkInterfaceViewModel networkInterfaceViewModel = new NetworkInterfaceViewModel(deviceNetworkInterfaceModel.IpAddress,
                                                                                                        deviceNetworkInterfaceModel.SubnetMask,
                                                                                                        deviceNetworkInterfaceModel.DefaultGateway,
                                                                                                        deviceNetworkInterfaceModel.DnsServer,
                                                                                                        deviceNetworkInterfaceModel.DnsDomainName,
                                                                                                        deviceNetworkInterfaceModel.NetworkSetting,
                                                                                                        deviceNetworkInterfaceModel.InterfaceIndex);
                    m_networkInterfaces.Add(networkInterfaceViewModel);
                }
            }

            // The subscription is made last so no change event reaches
            // OnAudioDevicePropertyChanged before every field is set. Cleanup removes this
            // handler again.
            e.Device.AudioDevice.PropertyChanged += OnAudioDevicePropertyChanged;
            // OnAudioDevicePropertyChanged reads its new values back through this reference.
            m_dataContext = e.Device.AudioDevice;
        }
        #endregion Constructors

        #region Public Methods
        /// <summary>
        /// Clean up the view model
        /// Remove the event and the collections
        /// </summary>
        public void Cleanup()
        {
            AudioDeviceModel audioDevice = m_dataContext as AudioDeviceModel;
            if (audioDevice != null)
            {
                audioDevice.PropertyChanged -= OnAudioDevicePropertyChanged;
            }

            // Handlers are removed before the lists are dropped so channel view models that live
            // on do not keep calling into this device. After Cleanup both lists are null, and the
            // combined state methods then throw ArgumentNullException.
            if (m_txChannelViewModels != null)
            {
                foreach (TransmitChannelViewModel txChannelViewmodel in m_txChannelViewModels)
                {
                    txChannelViewmodel.PropertyChanged -= OnChannelViewModelPropertyChanged;
                }
                m_txChannelViewModels.Clear();
                m_txChannelViewModels = null;
            }
            if (m_rxChannelViewModels != null)
            {
                foreach (ReceiveChannelViewModel rxChannelViewmodel in m_rxChannelViewModels)
                {
                    rxChannelViewmodel.PropertyChanged -= OnChannelViewModelPropertyChanged;
                }
                m_rxChannelViewModels.Clear();
                m_rxChannelViewModels = null;
            }
        }

        /// <summary>
        /// Gets the combined rx channel state.
        /// </summary>
        public DeviceConnectionState GetCombinedRxChannelState()
        {
            // Error takes priority over Connected. Example: channels in LabelBased, ErrorState and
            // NoConnection give ConnectionError; LabelBased and NoConnection give Connected; an
            // empty list or all null connection info gives NoConnection.
            DeviceConnectionState deviceState = DeviceConnectionState.NoConnection;
            //See if any of the channels has a connection state of ConnectionError - if it does set the device to ConnectionError
            if (m_rxChannelViewModels.Any(x => x.ChannelConnectionInfo != null && x.ChannelConnectionInfo.ConnectionState == MelriRia.ViewModel.Enums.ConnectionState.ErrorState))
            {
                deviceState = DeviceConnectionState.ConnectionError;
            }
            //If any of the other channels has a connection set deviceState to be Connected - it will have no connection if we did not have an error
            else if (m_rxChannelViewModels.Any(x => x.ChannelConnectionInfo != null && x.ChannelConnectionInfo.ConnectionState != MelriRia.ViewModel.Enums.ConnectionState.NoConnection))
            {
                deviceState = DeviceConnectionState.Connected;
            }
            return deviceState;
        }

        /// <summary>
        /// Gets the combined tx channel state.
        /// </summary>
        public DeviceConnectionState GetCombinedTxChannelState()
        {
            // Same rule as the Rx version: one ErrorState channel makes the whole device
            // ConnectionError, otherwise any non-NoConnection channel makes it Connected.
            DeviceConnectionState deviceState = DeviceConnectionState.NoConnection;
            //See if any of the channels has a connection state of ConnectionError - if it does set the device to ConnectionError
            if (m_txChannelViewModels.Any(x => x.ChannelConnectionInfo != null && x.ChannelConnectionInfo.ConnectionState == MelriRia.ViewModel.Enums.ConnectionState.ErrorState))
            {
                deviceState = DeviceConnectionState.ConnectionError;
            }
            //If any of the other channels has a connection set deviceState to be Connected - it will have no connection if we did not have an error
            else if (m_txChannelViewModels.Any(x => x.ChannelConnectionInfo != null && x.ChannelConnectionInfo.ConnectionState != MelriRia.ViewModel.Enums.ConnectionState.NoConnection))
            {
                deviceState = DeviceConnectionState.Connected;
            }
            return deviceState;
        }

		/// <summary>
		/// Compare the classes by their name
		/// </summary>
        public int CompareTo(DeviceViewModel other)
		{
			// Alphabetic sorting
            int retVal = 1;
			if (other != null)
			{
                // Ordinal comparison is case-sensitive and culture-independent, so "b" sorts after
                // "Z". A null other sorts before this instance.
                retVal = String.CompareOrdinal(Name, other.Name);
			}
			
			return retVal;
		}

		/// <summary>
		/// Checks if the name of the device is equal
		/// </summary>
		public override bool Equals(Object obj)
		{
            bool retVal = false;
			DeviceViewModel optModel = obj as DeviceViewModel;
			if (optModel != null)
			{
                // Equality uses the name only, so two devices with different DeviceReference
                // values but the same name count as equal.
                retVal = Name == optModel.Name;
			}
			return retVal;
		}
        #endregion Public Methods
		#region GetHashCode
		/// <summary>
        /// Gets the hashcode based on the name.
		/// </summary>
		public override int GetHashCode()
		{
			// Kept consistent with Equals by hashing the name alone; a null Name throws here.
			// Renaming a device changes its hash, so an instance held in a hash-based collection
			// is not found again after a "Name" change.
			return Name.GetHashCode();
		}
		#endregion GetHashCode

        #region Private Methods

        /// <summary>
        /// Create the view model channels that are going to be used in the UI side
        /// </summary>
        /// <typeparam name="T">channel tyoe</typeparam>
        /// <param name="audioChannels">domain audio channels</param>
        /// <returns>view model channels</returns>
        private List<ReceiveChannelViewModel> CreateReceiveViewModelChannels<T>(IList<T> audioChannels) where T : IChannelModel
        {
            // Every created channel view model is subscribed to OnChannelViewModelPropertyChanged;
            // whoever replaces the returned list must unsubscribe them first, as Cleanup and the
            // "Channels" branch do.
            List<ReceiveChannelViewModel> viewchannels = new List<ReceiveChannelViewModel>();
            if (viewchannels != null)
            {
                foreach (var channel in audioChannels)
                {
                    ReceiveChannelViewModel viewmodelchannel = new ReceiveChannelViewModel();
                    if (viewmodelchannel != null)
                    {
                        viewmodelchannel.Initialize(channel);
                        viewchannels.Add(viewmodelchannel);
                        viewmodelchannel.PropertyChanged += OnChannelViewModelPropertyChanged;
                    }
                }
            }

            return viewchannels;
        }

        /// <summary>
        /// Create the view model channels that are going to be used in the UI side
        /// </summary>
        /// <typeparam name="T">channel tyoe</typeparam>
        /// <param name="audioChannels">domain audio channels</param>
        /// <returns>view model channels</returns>
        private List<TransmitChannelViewModel> CreateTransmitViewModelChannels<T>(IList<T> audioChannels) where T : IChannelModel
        {
            List<TransmitChannelViewModel> viewchannels = new List<TransmitChannelViewModel>();
            if (viewchannels != null)
            {
                foreach (var channel in audioChannels)
                {
                    TransmitChannelViewModel viewmodelchannel = new TransmitChannelViewModel();
                    if (viewmodelchannel != null)
                    {
                        viewmodelchannel.Initialize(channel);
                        viewchannels.Add(viewmodelchannel);
                        viewmodelchannel.PropertyChanged += OnChannelViewModelPropertyChanged;
                    }
                }
            }

            return viewchannels;
        }

        /// <summary>
        /// Audio device domain model has received new values
        /// </summary>
        private void OnAudioDevicePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Every branch assumes m_dataContext is an AudioDeviceModel; any other type leaves
            // model null and the branch throws.
            AudioDeviceModel model = m_dataContext as AudioDeviceModel;
            if (e.PropertyName.Equals("Name"))
            {
                // Update name
                Name = model.Name;
                // The filters are refreshed after the name changes because the filters can depend
                // on the name.
                DeviceFilters.UpdateDeviceFilters(this);
            }
            else if (e.PropertyName.Equals("Channels"))
            {
                // Recreate both the tx and the rx channels
                if (m_txChannelViewModels != null)
                {

                    foreach (TransmitChannelViewModel txChannelViewmodel in m_txChannelViewModels)
                    {
                        txChannelViewmodel.PropertyChanged -= OnChannelViewModelPropertyChanged;
                    }
                    m_txChannelViewModels.Clear();
                    m_txChannelViewModels = null;
                }

                m_txChannelViewModels = CreateTransmitViewModelChannels(model.TxChannels);
                if (m_rxChannelViewModels != null)
                {
                    foreach (ReceiveChannelViewModel rxChannelViewmodel in m_rxChannelViewModels)
                    {
                        rxChannelViewmodel.PropertyChanged -= OnChannelViewModelPropertyChanged;
                    }
                    m_rxChannelViewModels.Clear();
                    m_rxChannelViewModels = null;
                }
                m_rxChannelViewModels = CreateReceiveViewModelChannels(model.RxChannels);
            }
            else if (e.PropertyName.Equals("RxLatency"))
            {
                // Unlike the constructor, these branches do not check the information block for
                // null and throw if the model has cleared it.
                m_RxLatency = Convert.ToInt32(model.LatencyInformation.CurRxLatency);
            }
            else if (e.PropertyName.Equals("CanSetRxLatency"))
            {
                m_canSetLatency = model.CanSetRxLatency;
            }
            else if (e.PropertyName.Equals("SampleRateInformation"))
            {
                m_sampleRate = model.SampleRateInformation.DeviceSampleRate;
                m_supportedSampleRates = model.SampleRateInformation.GetSupportedSampleRates();
            }
            else if (e.PropertyName.Equals("DeviceNetworkModeInformation"))
            {
                m_currentNetworkMode = model.DeviceNetworkModeInformation.DeviceNetworkMode;
                // Uses GetSupportedNetworkModes here where the constructor reads
                // SupportedNetworkModes, so the two paths may not return the same list.
                m_supportedDeviceNetworkModes = model.DeviceNetworkModeInformation.GetSupportedNetworkModes();
            }
            else if (e.PropertyName.Equals("DeviceNetworkInterfaces"))
            {
                // The interface list is replaced rather than edited, so a caller holding the old
                // NetworkInterfaces list keeps the previous values.
                m_networkInterfaces = new List<NetworkInterfaceViewModel>();
                foreach (DeviceNetworkInterfaceModel deviceNetworkInterfaceModel in model.DeviceNetworkInterfaces)
                {
                    NetworkInterfaceViewModel networkInterfaceViewModel = new NetworkInterfaceViewModel(deviceNetworkInterfaceModel.IpAddress,
                                                                                                             deviceNetworkInterfaceModel.SubnetMask,
                                                                                                             deviceNetworkInterfaceModel.DefaultGateway,
                                                                                                             deviceNetworkInterfaceModel.DnsServer,
                                                                                                             deviceNetworkInterfaceModel.DnsDomainName,
                                                                                                             deviceNetworkInterfaceModel.NetworkSetting,
                                                                                                             deviceNetworkInterfaceModel.InterfaceIndex);
                    m_networkInterfaces.Add(networkInterfaceViewModel);
                }
            }
        }

        /// <summary>
        /// One of the channels have changed one of their properties
        /// </summary>
        private void OnChannelViewModelPropertyChanged(object sender, System.EventArgs e)
        {
            // With no subscribers the device filter is not refreshed either; the filter update
            // only runs together with the notification.
            if (ChannelPropertyChanged != null)
            {
                DeviceFilters.UpdateDeviceFilter(this, false);
                // The device is passed as sender instead of the channel, so listeners cannot tell
                // which channel changed.
                ChannelPropertyChanged(this, e);
            }
        }
        #endregion Private Methods
    }
}
