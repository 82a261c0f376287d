using Ixdalin.Omneo.Arni.Interfaces.Properties;

namespace Ixdalin.Omneo.Arni.Interfaces
{
    using System.Globalization;

    /// <summary>
    /// Class describing the state of the Arni Device. 
    /// </summary>
    public class ArniDeviceState
    {
        /// <summary>
        /// Defaults to the first enum member, Standard, until set.
        /// </summary>
        private DeviceType m_type;
        /// <summary>
        /// Stays null rather than empty when the constructor receives null; ToString checks for
        /// both.
        /// </summary>
        private string m_hostname; //empty if no hostname has been set

        private string m_primaryIP;
        /// <summary>
        /// Left null for non-paired types, because the constructor ignores the secondary and shared
        /// arguments for them.
        /// </summary>
        private string m_secondaryIP;
        private string m_sharedIP;
        private ConnectionState m_connectionState;

        /// <summary>
        /// Enum holding the device type
        /// </summary>
        public enum DeviceType
        {
            Standard,           // standard arni
            StandardPrimary,    // primary device of an arni pair
            StandardSecondary,  // secondary device of an arni pair
            Enterprise,         // enterprise arni
            EnterprisePrimary,  // primary device of an arni pair      
            EnterpriseSecondary, // secondary device of an arni pair
            ConfigurationReservedSecondary = Enterprise,
            ConfigurationMaster = EnterprisePrimary,
            ConfigurationMasterSecondary = EnterpriseSecondary,
            ConfigurationNode = Standard,
            ConfigurationSecondaryMaster = StandardPrimary,
            ConfigurationSecondary = StandardSecondary,
            Profi = EnterprisePrimary,
            IntelArni = EnterpriseSecondary
        }

        /// <summary>
        /// Enum describing the different connection states of the arni device
        /// </summary>
        public enum ConnectionState
        {
            /// <summary>
            /// The app is not connected to the device.
            /// </summary>
            NotConnected,

            /// <summary>
            /// The app is connected to the devices.
            /// </summary>
            Connected,

            /// <summary>
            /// The app is locked to this device
            /// </summary>
            Locked,

            /// <summary>
            /// The device and app are out of sync. The app has detected that the device repeatedly does not reply to
            /// received messages
            /// </summary>
            OutOfSync,

            /// <summary>
            /// The app is using an incompatible protocol. 
            /// </summary>
            IncompatibleProtocol,

            /// <summary>
            /// The app is using an incompatible version 
            /// </summary>
            IncompatibleVersion,

            /// <summary>
            /// This should only be raised when a fairly severe error state occurs and manual intervention is required.
            /// </summary>
            Error,
            Failed = Error,
            IncorrectProtocol = IncompatibleProtocol,
            IncorrectSoftwareVersion = IncompatibleVersion
        }


        #region Properties

        public string HostName
        {
            get { return m_hostname; }
            set { m_hostname = value; }
        }

        public DeviceType ArniType
        {
            get { return m_type; }
            set { m_type = value; }
        }

        /// <summary>
        /// Read-only: fixed at construction, unlike the other properties.
        /// </summary>
        public string IPAddress
        {
            get { return m_primaryIP; }
        }

        public ConnectionState State
        {
            get { return m_connectionState; }
            set { m_connectionState = value; }
        }

        public string SecondaryIP
        {
            get { return m_secondaryIP; }
            set { m_secondaryIP = value; }
        }

        /// <summary>
        /// This will be an empty string if the device is not a redundant device
        /// </summary>
        public string SharedIP
        {
            get { return m_sharedIP; }
            set { m_sharedIP = value; }
        }

        /// <summary>
        /// FOR RedundantDevices Only!! Are we talking to the primary device?
        /// </summary>
        public bool Primary
        {
            get
            {
                // Returns true for single devices as well, since only the two secondary types give
                // false.
                return ( m_type != DeviceType.EnterpriseSecondary && m_type != DeviceType.StandardSecondary);
            }
        }

        #endregion

        #region Constructors
        public ArniDeviceState(DeviceType type, string ipAddress, string hostName, string secondary, string shared)
        {
            m_type = type;
            m_primaryIP = ipAddress;
            m_hostname = hostName;

            // Only paired types keep the secondary and shared addresses; for others both stay null
            // even if values were passed.
            if (m_type == DeviceType.StandardPrimary || m_type == DeviceType.StandardSecondary || 
                m_type == DeviceType.EnterprisePrimary || m_type == DeviceType.EnterpriseSecondary )
            {
                m_secondaryIP = secondary;
                m_sharedIP = shared;
            }
        }
        #endregion

        public override string ToString()
        {
            // Text is built in a fixed order: IP, start marker, optional host name and separator,
            // type (with shared IP for paired types), separator, state, end marker.
            string status = string.Format(CultureInfo.InvariantCulture, "{0} {1}", m_primaryIP, Resources.DeviceStateStart);

            if(!string.IsNullOrEmpty(m_hostname)){
                status += string.Format(CultureInfo.InvariantCulture, "{0}{1}", m_hostname, Resources.DeviceStateSeparator);
            }

            switch (m_type)
            {
                case DeviceType.Enterprise:
                    status += Resources.DeviceEnterpriseSmall;
                    break;
                case DeviceType.EnterprisePrimary:
                    // For paired types the shared IP follows the label. For a single type
                    // m_sharedIP is null and nothing is appended.
                    status += string.Format(CultureInfo.InvariantCulture, "{0} {1}", Resources.DeviceEnterprisePrimarySmall, m_sharedIP);
                    break;
                case DeviceType.EnterpriseSecondary:
                    status += string.Format(CultureInfo.InvariantCulture, "{0} {1}", Resources.DeviceEnterpriseSecondarySmall, m_sharedIP);
                    break;
                case DeviceType.Standard:
                    status += Resources.DeviceStandardSmall;
                    break;
                case DeviceType.StandardPrimary:
                    status += string.Format(CultureInfo.InvariantCulture, "{0} {1}", Resources.DeviceStandardPrimarySmall, m_sharedIP);
                    break;
                case DeviceType.StandardSecondary:
                    status += string.Format(CultureInfo.InvariantCulture, "{0} {1}", Resources.DeviceStandardSecondarySmall, m_sharedIP);
                    // An enum value not listed here adds no type text, but the separator below is
                    // still written.
                    break;
            }

            status += Resources.DeviceStateSeparator;
            switch (m_connectionState)
            {
                case ConnectionState.NotConnected:
                    status += Resources.StateNotConnected;
                    break;
                case ConnectionState.Connected:
                    status += Resources.StateConnected;
                    break;
                case ConnectionState.OutOfSync:
                    status += Resources.StateOutOfSync;
                    break;
                case ConnectionState.Locked:
                    status += Resources.StateLocked;
                    break;
                case ConnectionState.IncompatibleProtocol:
                    // Both incompatible states show the same resource text.
                    status += Resources.StateIncompatibleVersion;
                    break;
                case ConnectionState.IncompatibleVersion:
                    status += Resources.StateIncompatibleVersion;
                    break;
                case ConnectionState.Error:
                    status += Resources.StateError;
                    break;
            }

            // Always appended, even when the type or state switch matched nothing.
            status += Resources.DeviceStateEnd;

            return status;
        }
    }
}
