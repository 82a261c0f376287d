using System;
using System.Collections.Generic;
using Ixdalin.Omneo.MelriRia.Domain.Enums;
using Ixdalin.Omneo.MelriRia.Domain.Helpers;
using Ixdalin.Omneo.MelriRia.Domain.Interfaces;

namespace Ixdalin.Omneo.MelriRia.Domain.Models
{
    /// <summary>
    /// This class represents the Omneo device model.
    /// </summary>
    public class AudioDeviceModel : BaseDomainModel, IDeviceModel
    {
        /// <summary>
        /// Gets the reference id.
        /// </summary>
        /// <value>
        /// The reference id.
        /// </value>
        public Guid ReferenceId
        {
            // The id is fixed at construction and is stamped onto every transmit and receive
            // channel, so it has no setter; changing it later would leave the channels pointing at
            // the old id.
            get { return m_referenceId; }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name
        {
            get { return m_name; }
            set
            {
                // The value is stored even when it equals the current one, so listeners get a
                // change notification on every assignment.
                m_name = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Gets the transmit AudioChannels.
        /// </summary>
        /// <value>
        /// The transmit AudioChannels.
        /// </value>
        public List<TransmitAudioChannelModel> TxChannels
        {
            // The same list instance that was passed to the constructor is returned, so any caller
            // who adds to it changes the device's channels directly.
            get { return m_txChannels; }
        }

        /// <summary>
        /// Gets the receive AudioChannels.
        /// </summary>
        /// <value>
        /// The receive AudioChannels.
        /// </value>
        public List<ReceiveAudioChannelModel> RxChannels
        {
            get { return m_rxChannels; }
        }

        /// <summary>
        /// Gets or sets the latency information.
        /// </summary>
        /// <value>
        /// The latency information.
        /// </value>
        public LatencyInformationModel LatencyInformation
        {
            // Unlike most setters here, this one raises no property change, so bound views will
            // not see a new latency object until something else refreshes them.
            get { return m_latencyInformation; }
            set { m_latencyInformation = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can set rx latency.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance can set rx latency; otherwise, <c>false</c>.
        /// </value>
        public bool CanSetRxLatency
        {
            get { return m_canSetRxLatency; }
            set
            {
                m_canSetRxLatency = value;
                OnPropertyChanged("CanSetRxLatency");
            }
        }

        /// <summary>
        /// Gets or sets the sample rate information.
        /// </summary>
        /// <value>
        /// The sample rate information.
        /// </value>
        public SampleRateInformationModel SampleRateInformation
        {
            get { return m_sampleRateInformation; }
            set
            {
                m_sampleRateInformation = value;
                OnPropertyChanged("SampleRateInformation");
            }
        }

        /// <summary>
        /// Gets or sets the device network mode information.
        /// </summary>
        /// <value>
        /// The device network mode information.
        /// </value>
        public DeviceNetworkInformationModel DeviceNetworkModeInformation
        {
            get { return m_deviceNetworkInformation; }
            set
            {
                m_deviceNetworkInformation = value;
                OnPropertyChanged("DeviceNetworkModeInformation");
            }
        }

        /// <summary>
        /// Gets or sets the device network interfaces.
        /// </summary>
        /// <value>
        /// The device network interfaces.
        /// </value>
        public List<DeviceNetworkInterfaceModel> DeviceNetworkInterfaces
        {
            get { return m_deviceNetworkInterfaces; }
            set
            {
                m_deviceNetworkInterfaces = value;
                OnPropertyChanged("DeviceNetworkInterfaces");
            }
        }

        /// <summary>
        /// Gets or sets the host ip address.
        /// </summary>
        /// <value>
        /// The host ip address.
        /// </value>
        public string HostIpAddress
        {
            // No change notification is raised for the host address.
            get { return m_hostIpAddress; }
            set { m_hostIpAddress = value; }
        }

        /// <summary>
        /// Gets the minimum receive port.
        /// </summary>
        /// <value>
        /// The minimum receive port.
        /// </value>
        public ushort MinRxPort
        {
            get { return m_minRxPort; }
        }

        /// <summary>
        /// Gets the maximum receive port.
        /// </summary>
        /// <value>
        /// The maximum receive port.
        /// </value>
        public ushort MaxRxPort
        {
            get { return m_maxRxPort; }
        }

        /// <summary>
        /// Gets the receive ports that are available.
        /// </summary>
        /// <value>
        /// The receive ports.
        /// </value>
        public List<ushort> ReceivePorts
        {
            get
            {
                var ports = new List<ushort>();
                // The loop counter is an int rather than a ushort, so when MaxRxPort is 65535 the
                // test port <= 65535 still ends; a ushort counter would wrap to 0 and never stop.
                // If MinRxPort is greater than MaxRxPort, the list is empty.
                for (int port = m_minRxPort; port <= m_maxRxPort; ++port)
                {
                    // For example, MinRxPort 5000 and MaxRxPort 5003 give ports 5000, 5001, 5002
                    // and 5003 before the used ones are removed.
                    ports.Add((ushort)port);
                }

                // Only unicast receive flows take a port out of the list; multicast and local
                // flows are not checked here.
                foreach (ReceiveFlowModel receiveFlow in UnicastReceiveFlows)
                {
                    // List.Remove drops only the first match and returns false when the port is
                    // not there, so a flow whose port is outside the range has no effect.
                    ports.Remove(receiveFlow.ReceivePort);
                }

                // A new list is built on every read, so callers may change it freely without
                // affecting the device.
                return ports;
            }
        }

        /// <summary>
        /// Gets the maximum receive media ports per slot.
        /// </summary>
        /// <value>
        /// The maximum receive media ports per slot.
        /// </value>
        public ushort MaxRxMediaPortsPerSlot
        {
            get { return m_maxRxMediaPortsPerSlot; }
        }

        /// <summary>
        /// Gets or sets the flow information.
        /// </summary>
        /// <value>
        /// The flow information.
        /// </value>
        public FlowInformationModel FlowInformation
        {
            // No change notification is raised for the flow information.
            get { return m_flowInformation; }
            set { m_flowInformation = value; }
        }

        /// <summary>
        /// Gets the unicast receive flows.
        /// </summary>
        /// <value>
        /// The unicast receive flows.
        /// </value>
        public IList<ReceiveFlowModel> UnicastReceiveFlows
        {
            get { return m_unicastReceiveFlows; }
        }

        /// <summary>
        /// Gets the unicast transmit flows.
        /// </summary>
        /// <value>
        /// The unicast transmit flows.
        /// </value>
        public IList<TransmitFlowModel> UnicastTransmitFlows
        {
            get { return m_unicastTransmitFlows; }
        }

        /// <summary>
        /// Gets the multicast receive flows.
        /// </summary>
        /// <value>
        /// The multicast receive flows.
        /// </value>
        public IList<ReceiveFlowModel> MulticastReceiveFlows
        {
            get { return m_multicastReceiveFlows; }
        }

        /// <summary>
        /// Gets the multicast transmit flows.
        /// </summary>
        /// <value>
        /// The multicast transmit flows.
        /// </value>
        public IList<TransmitFlowModel> MulticastTransmitFlows
        {
            get { return m_multicastTransmitFlows; }
        }

        /// <summary>
        /// Gets the local flows.
        /// </summary>
        /// <value>
        /// The local flows.
        /// </value>
        public IList<LocalFlowModel> LocalFlows
        {
            get { return m_localFlows; }
        }

        /// <summary>
        /// Gets the label based connections.
        /// </summary>
        /// <value>
        /// The label based connections.
        /// </value>
        public IList<LabelBasedConnectionModel> LabelBasedConnections
        {
            // This list is not created in the constructor, so it stays null until something
            // assigns it.
            get { return m_labelBasedConnections; }
            set { m_labelBasedConnections = value; }
        }

        #region Private variables

        /// <summary>
        /// Object reference id.
        /// </summary>
        private Guid m_referenceId;

        /// <summary>
        /// Name of the object
        /// </summary>
        private string m_name;

        /// <summary>
        /// Transmit AudioChannel list.
        /// </summary>
        private List<TransmitAudioChannelModel> m_txChannels;

        /// <summary>
        /// Receive AudioChannel list.
        /// </summary>
        private List<ReceiveAudioChannelModel> m_rxChannels;

        /// <summary>
        /// Latency config information.
        /// </summary>
        private LatencyInformationModel m_latencyInformation;

        /// <summary>
        /// Is rx latency settable?
        /// </summary>
        private bool m_canSetRxLatency;

        /// <summary>
        /// Flow information.
        /// </summary>
        private FlowInformationModel m_flowInformation;

        /// <summary>
        /// Sample rate information.
        /// </summary>
        private SampleRateInformationModel m_sampleRateInformation;

        /// <summary>
        /// Device network information.
        /// </summary>
        private DeviceNetworkInformationModel m_deviceNetworkInformation;

        /// <summary>
        /// Unicast receive flows.
        /// </summary>
        private IList<ReceiveFlowModel> m_unicastReceiveFlows;

        /// <summary>
        /// Unicast transmit flows.
        /// </summary>
        private IList<TransmitFlowModel> m_unicastTransmitFlows;

        /// <summary>
        /// Multicast receive flows.
        /// </summary>
        private IList<ReceiveFlowModel> m_multicastReceiveFlows;

        /// <summary>
        /// Multicast transmit flows.
        /// </summary>
        private IList<TransmitFlowModel> m_multicastTransmitFlows;

        /// <summary>
        /// Local flows.
        /// </summary>
        private IList<LocalFlowModel> m_localFlows;

        /// <summary>
        /// Label based flows.
        /// </summary>
        private IList<LabelBasedConnectionModel> m_labelBasedConnections;

        /// <summary>
        /// Host ip address.
        /// </summary>
        private string m_hostIpAddress;

        /// <summary>
        /// Min receive port in device.
        /// </summary>
        private ushort m_minRxPort = UInt16.MaxValue;

        /// <summary>
        /// Max receive port in device.
        /// </summary>
        private ushort m_maxRxPort;

        /// <summary>
        /// Max media ports per slot on the receive side of the device.
        /// </summary>
        private ushort m_maxRxMediaPortsPerSlot;

        /// <summary>
        /// The device network interfaces.
        /// </summary>
        private List<DeviceNetworkInterfaceModel> m_deviceNetworkInterfaces;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="AudioDeviceModel"/> class.
        /// </summary>
        /// <param name="deviceReferenceId">The device reference id.</param>
        /// <param name="name">The name.</param>
        /// <param name="hostIpAddress">The host ip address.</param>
        /// <param name="txChannels">The transmit AudioChannels.</param>
        /// <param name="rxChannels">The receive AudioChannels.</param>
        /// <param name="minRxPort">The minimum receive port.</param>
        /// <param name="maxRxPort">The maximum receive port.</param>
        /// <param name="maxRxMediaPortsPerSlot">The maximum receive media ports per slot.</param>
        /// <param name="canSetRxLatency">if set to <c>true</c> [can set rx latency].</param>
        /// <exception cref="System.ArgumentNullException">
        /// txChannels
        /// or
        /// rxChannels
        /// </exception>
        public AudioDeviceModel(Guid deviceReferenceId, string name, string hostIpAddress,
            List<TransmitAudioChannelModel> txChannels,
            List<ReceiveAudioChannelModel> rxChannels,
            ushort minRxPort, ushort maxRxPort,
            ushort maxRxMediaPortsPerSlot,
            bool canSetRxLatency)
        {
            // Both channel lists are required because the constructor stamps each channel with the
            // device id straight away.
            if (txChannels == null)
            {
                throw new ArgumentNullException("txChannels");
            }

            if (rxChannels == null)
            {
                throw new ArgumentNullException("rxChannels");
            }

            m_referenceId = deviceReferenceId;
            m_name = name;
            m_hostIpAddress = hostIpAddress;
            m_txChannels = txChannels;
            foreach (TransmitAudioChannelModel txChannel in m_txChannels)
            {
                // SetDeviceReferenceId only takes effect while the channel's id is still empty, so
                // a channel that already belongs to another device keeps its first owner.
                txChannel.SetDeviceReferenceId(m_referenceId);
            }
            m_rxChannels = rxChannels;
            foreach (ReceiveAudioChannelModel rxChannel in m_rxChannels)
            {
                rxChannel.SetDeviceReferenceId(m_referenceId);
            }
            // These values replace the field initialiser, which sets MinRxPort to UInt16.MaxValue.
            m_minRxPort = minRxPort;
            m_maxRxPort = maxRxPort;
            m_maxRxMediaPortsPerSlot = maxRxMediaPortsPerSlot;
            m_canSetRxLatency = canSetRxLatency;

            // All flow lists start empty, so ReceivePorts can be enumerated right after
            // construction.
            m_unicastReceiveFlows = new List<ReceiveFlowModel>();
            m_unicastTransmitFlows = new List<TransmitFlowModel>();
            m_multicastReceiveFlows = new List<ReceiveFlowModel>();
            m_multicastTransmitFlows = new List<TransmitFlowModel>();
            m_localFlows = new List<LocalFlowModel>();
        }
    }
}
