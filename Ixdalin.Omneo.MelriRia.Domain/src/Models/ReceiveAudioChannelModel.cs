using System;
using System.Collections.ObjectModel;
using Ixdalin.Omneo.HostInterface.Interfaces;
using Ixdalin.Omneo.MelriRia.Domain.EventArgs;
using Ixdalin.Omneo.MelriRia.Domain.Helpers;
using Ixdalin.Omneo.MelriRia.Domain.Interfaces;
using Oca.Occ.DataTypes.Framework;
using Oca.HostInterface.Interfaces;

namespace Ixdalin.Omneo.MelriRia.Domain.Models
{
    /// <summary>
    /// This class represents the receive AudioChannel model.
    /// </summary>
    public class ReceiveAudioChannelModel : BaseDomainModel, IChannelModel
    {
        /// <summary>
        /// Gets the device reference Id.
        /// </summary>
        /// <value>
        /// The object reference id.
        /// </value>
        public Guid DeviceReferenceId
        {
            // This stays Guid.Empty until the owning device calls SetDeviceReferenceId.
            get { return m_deviceReferenceId; }
        }

        /// <summary>
        /// Gets the reference id.
        /// </summary>
        /// <value>
        /// The object reference id.
        /// </value>
        public Guid ReferenceId
        {
            get
            {
                return m_referenceId;
            }
        }

        /// <summary>
        /// Gets the device name.
        /// </summary>
        public string DeviceName
        {
            get
            {
                return m_deviceName;
            }
        }

        /// <summary>
        /// Gets the device info event args.
        /// </summary>
        public object DeviceInfoEventArgs
        {
            get { return m_deviceInfoEventArgs; }
            set { m_deviceInfoEventArgs = value; }
        }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>
        /// The label.
        /// </value>
        public string Label
        {
            get { return m_label; }
            set { m_label = value; }
        }

        /// <summary>
        /// Gets the state of the receive.
        /// </summary>
        /// <value>
        /// The state of the receive.
        /// </value>
        public int ReceiveState
        {
            get { return m_receiveState; }
            set { m_receiveState = value; }
        }

        /// <summary>
        /// Gets or sets the object number.
        /// </summary>
        /// <value>
        /// The object number.
        /// </value>
        public OcaONo ONo
        {
            get { return m_oNo; }
            set { m_oNo = value; }
        }

        /// <summary>
        /// Gets or sets the event handler.
        /// </summary>
        /// <value>
        /// The event handler.
        /// </value>
        public object EventHandler
        {
            get { return m_eventHandler; }
            set { m_eventHandler = value; }
        }

        /// <summary>
        /// Gets the encodings.
        /// </summary>
        public ReadOnlyCollection<DanteEncoding> Encodings
        {
            get { return m_encodings; }
        }

        /// <summary>
        /// Gets the sample rate.
        /// </summary>
        public float SampleRate
        {
            get { return m_sampleRate; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether loopback is supported.
        /// </summary>
        /// <value>
        /// <c>true</c> if loopback is supported.; otherwise, <c>false</c>.
        /// </value>
        public bool SupportsLoopback
        {
            get { return m_supportsLoopback; }
            set { m_supportsLoopback = value; }
        }

        /// <summary>
        /// Gets if this object is Omneo compatible.
        /// </summary>
        /// <value>
        /// <c>true</c> if is belongs to an Omneo device.; otherwise, <c>false</c>.
        /// </value>
        public bool IsOmneoCompatible
        {
            get
            {
                // A channel counts as Omneo compatible whenever its device info is not a
                // DanteDeviceInfoEventArgs, and this includes the case where that info is null.
                var ai = m_deviceInfoEventArgs as DanteDeviceInfoEventArgs;
                return ai == null ? true : false;
            }
        }

        /// <summary>
        /// Gets the connection information.
        /// </summary>
        public ReceiveChannelConnectionInfoModel ChannelConnectionInformation
        {
            get
            {
                return m_channelConnectionInformation;
            }
            private set
            {
                // The casts to object force a reference comparison, so an equal but separate
                // instance still counts as a change and raises the event.
                if ((object)value != (object)m_channelConnectionInformation)
                {
                    m_channelConnectionInformation = value;
                    OnPropertyChanged("ChannelConnectionInformation");
                }
            }
        }

        /// <summary>
        /// Gets the channel position.
        /// </summary>
        /// <value>
        /// The channel position.
        /// </value>
        public ushort ChannelPosition
        {
            get { return m_channelPosition; }
        }

        #region Private variables

        /// <summary>
        /// Device reference id.
        /// </summary>
        private Guid m_deviceReferenceId;

        /// <summary>
        /// Object reference id.
        /// </summary>
        private Guid m_referenceId;

        /// <summary>
        /// Device name.
        /// </summary>
        private string m_deviceName;

        /// <summary>
        /// Device info event args.
        /// </summary>
        private object m_deviceInfoEventArgs;

        /// <summary>
        /// Label.
        /// </summary>
        private string m_label;

        /// <summary>
        /// State of the receive.
        /// </summary>
        private int m_receiveState;

        /// <summary>
        /// Object 'no.' on the device.
        /// </summary>
        private OcaONo m_oNo;

        /// <summary>
        /// Event handler.
        /// </summary>
        private object m_eventHandler;

        /// <summary>
        /// Information about the receive connection.
        /// </summary>
        private ReceiveChannelConnectionInfoModel m_channelConnectionInformation = new ReceiveChannelConnectionInfoModel();

        /// <summary>
        /// Encodings supported by the Rx.
        /// </summary>
        private ReadOnlyCollection<DanteEncoding> m_encodings;

        /// <summary>
        /// Sample rate.
        /// </summary>
        private float m_sampleRate;

        /// <summary>
        /// Channel position in device.
        /// </summary>
        private ushort m_channelPosition;

        /// <summary>
        /// Supports loopback.
        /// </summary>
        private bool m_supportsLoopback;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ReceiveAudioChannelModel"/> class.
        /// </summary>
        /// <param name="deviceInfoArgs">The device info event args.</param>
        /// <param name="name">The name.</param>
        /// <param name="sampleRate">The sample rate.</param>
        /// <param name="encodings">The encodings.</param>
        /// <param name="channelPosition">The channel position.</param>
        /// <exception cref="System.ArgumentNullException">deviceInfoArgs</exception>
        public ReceiveAudioChannelModel(DeviceInfoEventArgs deviceInfoArgs, string name, float sampleRate, ReadOnlyCollection<DanteEncoding> encodings, ushort channelPosition)
        {
            if (deviceInfoArgs == null)
            {
                throw new ArgumentNullException("deviceInfoArgs");
            }

            // Each construction creates a new id, so two channels built from the same data never
            // share a ReferenceId. Clone is the only way to copy an id.
            m_referenceId = Guid.NewGuid();
            m_deviceInfoEventArgs = deviceInfoArgs;
            // deviceInfoArgs.Service is read without a check, so a null Service throws here.
            m_deviceName = deviceInfoArgs.Service.Name;
            m_label = name;
            m_sampleRate = sampleRate;
            m_encodings = encodings;
            m_channelPosition = channelPosition;
            // The connection-info change event is re-raised on this channel as a
            // ChannelConnectionInformation change, so listeners need only watch the channel.
            m_channelConnectionInformation.PropertyChanged += OnConnectionChanged;
            // This constructor always reports loopback support; the overload that takes a port
            // object number lets the caller choose.
            m_supportsLoopback = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReceiveAudioChannelModel"/> class.
        /// </summary>
        /// <param name="deviceInfoArgs">The device info event args.</param>
        /// <param name="name">The name.</param>
        /// <param name="sampleRate">The sample rate.</param>
        /// <param name="encodings">The encodings.</param>
        /// <param name="portONo">The PortDescriptor oNo.</param>
        /// <param name="supportsLoopback">The boolean value specifying whether loopback is supported.</param>
        /// <exception cref="System.ArgumentNullException">deviceInfoArgs</exception>
        public ReceiveAudioChannelModel(DeviceInfoEventArgs deviceInfoArgs, string name, float sampleRate, ReadOnlyCollection<DanteEncoding> encodings, OcaONo portONo, bool supportsLoopback)
        {
            if (deviceInfoArgs == null)
            {
                throw new ArgumentNullException("deviceInfoArgs");
            }
            m_referenceId = Guid.NewGuid();
            m_deviceInfoEventArgs = deviceInfoArgs;
            m_deviceName = deviceInfoArgs.Service.Name;
            m_label = name;
            m_sampleRate = sampleRate;
            m_encodings = encodings;
            m_oNo = portONo;
            m_supportsLoopback = supportsLoopback;
            // This overload leaves ChannelPosition at 0.
            m_channelConnectionInformation.PropertyChanged += OnConnectionChanged;
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="ReceiveAudioChannelModel"/> class from being created.
        /// </summary>
        private ReceiveAudioChannelModel()
        {
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        public ReceiveAudioChannelModel Clone()
        {
            // The private constructor skips the event wiring, so the clone's connection info is a
            // fresh, empty model that is hooked to OnConnectionChanged here.
            var channelModel = new ReceiveAudioChannelModel();
            channelModel.m_channelConnectionInformation.PropertyChanged += channelModel.OnConnectionChanged;
            // The clone keeps the same ReferenceId and device id as this channel. Event handler
            // and receive state are not copied.
            channelModel.m_deviceReferenceId = m_deviceReferenceId;
            channelModel.m_deviceInfoEventArgs = m_deviceInfoEventArgs;
            channelModel.m_supportsLoopback = m_supportsLoopback;
            channelModel.m_referenceId = m_referenceId;
            channelModel.m_deviceName = m_deviceName;
            channelModel.m_label = m_label;
            channelModel.m_sampleRate = m_sampleRate;
            var encodingList = new System.Collections.Generic.List<DanteEncoding>();
            // m_encodings must be non-null here, otherwise the loop throws.
            foreach (DanteEncoding encoding in m_encodings)
            {
                encodingList.Add(encoding);
            }
            // The encodings are copied into a new list, so the clone does not share the source
            // collection.
            channelModel.m_encodings = new ReadOnlyCollection<DanteEncoding>(encodingList);
            channelModel.m_oNo = m_oNo;
            channelModel.m_channelPosition = m_channelPosition;

            return channelModel;
        }

        /// <summary>
        /// Sets the device reference id.
        /// </summary>
        /// <param name="deviceReference">The device reference.</param>
        public void SetDeviceReferenceId(Guid deviceReference)
        {
            // The id can be set only once; later calls do nothing, and this keeps the device id
            // stable after the channel is attached.
            if (Guid.Empty.Equals(m_deviceReferenceId))
            {
                m_deviceReferenceId = deviceReference;
            }
        }

        /// <summary>
        /// Removes the connection.
        /// </summary>
        public void RemoveConnection()
        {
            m_channelConnectionInformation.RemoveConnection();
        }

        /// <summary>
        /// Determines whether channel is receiving.
        /// </summary>
        /// <returns></returns>
        public bool IsChannelReceiving()
        {
            return m_channelConnectionInformation.IsChannelReceiving();
        }

        /// <summary>
        /// Called when [connection changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnConnectionChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The property name must match exactly the name raised by the connection-info model.
            if (e.PropertyName == "ChannelConnectionChanged")
            {
                OnPropertyChanged("ChannelConnectionInformation");
            }
        }

        public void CreateFakeChangeConnectionInfo()
        {
            // A new instance always differs by reference, so this always raises
            // ChannelConnectionInformation. Its changes are re-raised on this channel like the
            // old instance's were.
            m_channelConnectionInformation.PropertyChanged -= OnConnectionChanged;
            this.ChannelConnectionInformation = new ReceiveChannelConnectionInfoModel();
            m_channelConnectionInformation.PropertyChanged += OnConnectionChanged;
        }
    }
}
