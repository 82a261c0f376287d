using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;


using Ixdalin.Omneo.MelriRia.Domain.Helpers;
using Ixdalin.Omneo.MelriRia.Domain.Interfaces;
using Ixdalin.Omneo.MelriRia.Domain.EventArgs;
using Ixdalin.Omneo.HostInterface.Interfaces;

using Oca.Occ.DataTypes.Framework;
using Ixdalin.Omneo.MelriRia.Domain.Enums;
using Oca.Occ.DataTypes;

namespace Ixdalin.Omneo.MelriRia.Domain.Models
{
    /// <summary>
    /// This class represents a single Dante audio transmit channel. An object of this class holds
    /// all the info about a single transmit channel on a single device.
    /// </summary>
    public class TransmitAudioChannelModel : BaseDomainModel, IChannelModel
    {
        #region Data Member(s)

        private Guid m_deviceReferenceId;
        private Guid m_referenceId;
        private string m_deviceName;
        private object m_deviceInfoEventArgs;
        private string m_label;
        private OcaONo m_oNo;
        private object m_eventHandler;
        private ReadOnlyCollection<DanteEncoding> m_encodings;
        private float m_sampleRate;
        private ushort m_channelPosition;
        private TransmitChannelConnectionInfoModel m_channelConnectionInformation = new TransmitChannelConnectionInfoModel();

        #endregion

        #region P'fr M'ths

        public string DeviceName
        {
            get { return m_deviceName; }
        }

        public object DeviceInfoEventArgs
        {
            get { return m_deviceInfoEventArgs; }
            set { m_deviceInfoEventArgs = value; }
        }

        public object EventHandler
        {
            get { return m_eventHandler; }
            set { m_eventHandler = value; }
        }

        public OcaONo ONo
        {
            get { return m_oNo; }
            set { m_oNo = value; }
        }

        public ReadOnlyCollection<DanteEncoding> Encodings
        {
            get { return m_encodings; }
        }

        public float SampleRate
        {
            get { return m_sampleRate; }
        }

        public bool IsOmneoCompatible
        {
            get
            {
                // A channel counts as compatible unless its device info is of the Dante type; a
                // null value or any other type returns true.
                if ((m_deviceInfoEventArgs as DanteDeviceInfoEventArgs) != null)
                {
                    return false;
                }

                return true;
            }
        }

        public TransmitChannelConnectionInfoModel ChannelConnectionInformation
        {
            get 
            { 
                return m_channelConnectionInformation; 
            }
            
            private set
            {
                if (value != m_channelConnectionInformation)
                {
                    m_channelConnectionInformation = value;
                    OnPropertyChanged("ChannelConnectionInformation");
                }
            }
        }
         

        #endregion

        #region C'tr M'ths


        /// <summary>
        /// This method constructs a TransmitAudioChannelModel object that holds all information
        /// about a single transmit channel.
        /// </summary>
        /// <param name="deviceInfo">The device info object obtained from the framework</param>
        /// <param name="name">The audio channel's name</param>
        /// <param name="sampleRate">The audio channel's sample rate in Hz</param>
        /// <param name="encoding">The audio channel's encoding in bytes</param>
        /// <exception cref="System.ArgumentNullException">Thrown if the device info object is null</exception>
        public TransmitAudioChannelModel(DeviceInfoEventArgs deviceInfoArgs, string name, float sampleRate, ReadOnlyCollection<DanteEncoding> encodings, ushort channelPosition)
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

            m_channelPosition = channelPosition; 

            // Connection changes are forwarded as a ChannelConnectionInformation property change.
            m_channelConnectionInformation.PropertyChanged += new PropertyChangedEventHandler(OnConnectionChanged);
        }

        /// <summary>
        /// This method constructs a TransmitAudioChannelModel object that holds all information
        /// about a single transmit channel.
        /// </summary>
        /// <param name="deviceInfoArgs">The device info object obtained from the framework</param>
        /// <param name="name">The audio channel's name</param>
        /// <param name="sampleRate">The audio channel's sample rate in Hz</param>
        /// <param name="encoding">The audio channel's encoding in bytes</param>
        /// <param name="portONo"></param>
        /// <exception cref="System.ArgumentNullException">Thrown if the device info object is null</exception>
        public TransmitAudioChannelModel(DeviceInfoEventArgs deviceInfoArgs, string name, float sampleRate, ReadOnlyCollection<DanteEncoding> encodings, OcaONo portONo)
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

            m_channelConnectionInformation.PropertyChanged += new PropertyChangedEventHandler(OnConnectionChanged);
        }

        /// <summary>
        /// Private c'tor to create clone of existing Clone in the Clone() method.
        /// </summary>
        private TransmitAudioChannelModel()
        {}

        /// <summary>
        /// Method to create clone of the existing TransmitAudioChannelModel.
        /// </summary>
        /// <returns></returns>
        public TransmitAudioChannelModel Clone()
        {
            // The private constructor does not subscribe OnConnectionChanged, so the clone's
            // connection info is hooked to it below.
            TransmitAudioChannelModel txChannelClone = new TransmitAudioChannelModel();

            txChannelClone.m_deviceReferenceId = this.m_deviceReferenceId;
            // The clone keeps the same ReferenceId, so receive channels that point to this
            // transmit channel also match the clone.
            txChannelClone.m_referenceId = this.m_referenceId;
            txChannelClone.m_deviceName = this.m_deviceName;
            txChannelClone.m_label = this.m_label;
            txChannelClone.m_oNo = this.m_oNo;
            txChannelClone.m_sampleRate = this.m_sampleRate;
            txChannelClone.m_channelPosition = this.m_channelPosition;

            // This throws ArgumentNullException if the source encodings are null.
            // EventHandler is not copied.
            txChannelClone.m_encodings = new ReadOnlyCollection<DanteEncoding>(this.m_encodings);
            txChannelClone.m_deviceInfoEventArgs = this.m_deviceInfoEventArgs;

            txChannelClone.m_channelConnectionInformation = m_channelConnectionInformation.Clone();
            txChannelClone.m_channelConnectionInformation.PropertyChanged += new PropertyChangedEventHandler(txChannelClone.OnConnectionChanged);

            return txChannelClone;
        }

        #endregion

        public void SetDeviceReferenceId(Guid deviceReference)
        {
            // The device reference can only be set once; later calls are ignored after a non-empty
            // value is stored.
            if (m_deviceReferenceId == Guid.Empty)
            {
                m_deviceReferenceId = deviceReference;
            }
        }

        public bool IsChannelTransmitting()
        {
            return m_channelConnectionInformation.IsChannelTransmitting();
        }

        private void OnConnectionChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ChannelConnectionChanged")
            {
                // Say that the ChannelConnectionInformation has changed
                // because it has.
                OnPropertyChanged("ChannelConnectionInformation");
            }
        }


        #region IChannelModel Members

        public string Label
        {
            get { return m_label; }
            set 
            {
                m_label = value;
            }
        }

        public Guid ReferenceId
        {
            get { return m_referenceId; }
        }

        public Guid DeviceReferenceId
        {
            get { return m_deviceReferenceId; }
        }

        public ushort ChannelPosition
        {
            get { return m_channelPosition; }
        }

        #endregion
    }
}
