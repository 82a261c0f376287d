using System;
using System.Xml.Serialization;
using Ixdalin.Omneo.DataTypes;
using Ixdalin.Omneo.Helpers;

namespace Ixdalin.Omneo.Arni.Interfaces
{
    /// <summary>
    /// Settings for one router, or for the primary of a redundant pair. Setters for address fields
    /// store string.Empty when Ip4Address.IsEmpty reports the value empty, so comparisons treat the
    /// empty forms as one value.
    /// </summary>
    [Serializable]
    // ReSharper disable once InconsistentNaming
    public class ArniConfiguration
    {
        #region constants

        /// <summary>
        /// The parent DNS domain name
        /// </summary>
        public const string DNS_PARENT_DOMAIN = ".ixdalin.dalrenex";

        /// <summary>
        /// The dns domain of a single arni which should always be fixed.
        /// </summary>
        public const string SINGLE_ARNI_DNS_DOMAIN = "parent";

        /// <summary>
        /// Describes the default settings for the ARNI
        /// </summary>
        public static class DefaultSettings
        {
            /// <summary>
            /// The default hostname
            /// </summary>
            public const string HOSTNAME = "Ixdalin-arni";

            /// <summary>
            /// The default hostname for the secondary device.
            /// </summary>
            public const string HOSTNAMESECONDARY = "Ixdalin-arni-secondary";

            /// <summary>
            /// The default IP address
            /// </summary>
            public const string IPADDRESS = "192.168.0.1";

            /// <summary>
            /// The default subnet mask
            /// </summary>
            public const string SUBNETMASK = "255.255.252.0";

            /// <summary>
            /// The default gateway
            /// </summary>
            public const string DEFAULTGATEWAY = "192.168.3.254";

            /// <summary>
            /// The default dhcp enabled
            /// </summary>
            public const bool DHCPENABLED = true;

            /// <summary>
            /// The default dhcp start address
            /// </summary>
            public const string DHCPSTARTADDRESS = "192.168.0.10";

            /// <summary>
            /// The default dhcp end address
            /// </summary>
            public const string DHCPENDADDRESS = "192.168.3.253";

            /// <summary>
            /// The default DNS ip subnet
            /// </summary>
            public const string DNSIPSUBNET = "192.168.0.0";

            /// <summary>
            /// The default dns subnet mask
            /// </summary>
            public const string DNSSUBNETMASK = "255.255.0.0";

            /// <summary>
            /// The default redundancy enabled
            /// </summary>
            public const bool REDUNDANCYENABLED = false;

            /// <summary>
            /// The default redundant shared ip: non-redundant version.
            /// </summary>
            public const string NONREDUNDANTSHAREDIP = "0.0.0.0";

            /// <summary>
            /// The default non-redundant peer ip.
            /// </summary>
            public const string NONREDUNDANTPEERIP = "0.0.0.0";

            /// <summary>
            /// The default redundant peer ip.
            /// </summary>
            public const string REDUNDANTPEERIP = "192.168.0.2";

            /// <summary>
            /// The default redundant shared ip
            /// </summary>
            public const string REDUNDANTSHAREDIP = "192.168.0.3";

            /// <summary>
            /// The default IGMP querier enabled.
            /// </summary>
            public const bool IGMPQUERIERENABLED = false;

            /// <summary>
            /// The default igmp querier version.
            /// </summary>
            public const byte IGMPQUERIERVERSION = 3;

            /// <summary>
            /// The default igmp query repetition rate.
            /// </summary>
            public const ushort IGMPQUERIERREPETITIONRATE = 120;

            /// <summary>
            /// Whether the web interface is enabled or disabled. Default is disabled.
            /// </summary>
            public const bool WEBINTERFACEENABLED = false;

            /// <summary>
            /// The admin username for the web interface.
            /// </summary>
            public const string WEBINTERFACEUSERNAME = "";

            /// <summary>
            /// The admin password hash for the web interface.
            /// </summary>
            public const string WEBINTERFACEPASSWORDHASH = "";
        }
        #endregion

        #region private fields

        /// <summary>
        /// Zero is kept as the "no ID yet" value; a pair whose ID is still zero asks the device to
        /// allocate one and so cannot be matched against another configuration.
        /// </summary>
        private const ushort INVALID_VIRTUAL_HOST_ID = 0;
        
        // ReSharper disable InconsistentNaming
        private string m_hostName = string.Empty;
        /// <summary>
        /// Host name the partner unit takes when SecondaryDevice builds its settings.
        /// </summary>
        private string m_hostNameRedundant = string.Empty;
        private string m_ipAddress = string.Empty;
        private string m_subnetMask = string.Empty;
        private string m_defaultGateway = string.Empty;

        /// <summary>
        /// LoadDefaultSettings reads this rather than DefaultSettings.IPADDRESS; both hold the same
        /// address today, so changing one alone makes them differ.
        /// </summary>
        private const string DEFAULTARNIIPADDRESS = @"192.168.0.1";
        /// <summary>
        /// Default subdomain written by LoadDefaultSettings. DnsSubDomain hides it behind
        /// SINGLE_ARNI_DNS_DOMAIN for Standard and Enterprise types.
        /// </summary>
        private const string DNSARNISDEFAULTDOMAIN = @"subnet1";

        private OmneoArniDeviceType m_deviceType;
        private string m_dnsSubDomain = string.Empty;
        private bool m_bDHCPEnabled;
        private string m_dhcpStartAddress = string.Empty;
        private string m_dhcpEndAddress = string.Empty;

        private string m_dnsIPSubnet = string.Empty;
        private string m_dnsSubnetMask = string.Empty;
        /// <summary>
        /// Only set from outside; LoadDefaultSettings leaves it untouched.
        /// </summary>
        private string m_dnsParentIP = string.Empty;

        private bool m_bRedundancyEnabled;
        private string m_redundancySharedIP = string.Empty;
        /// <summary>
        /// Holds the partner's address on a primary; on a configuration from SecondaryDevice it
        /// holds the primary's address.
        /// </summary>
        private string m_redundancyPeerIP = string.Empty;
        // ReSharper restore InconsistentNaming

        private ushort m_virtualHostId;
        private bool m_bIGMPQuerierEnabled;
        private ushort m_igmpQuerierVersion;
        private ushort m_igmpQuerierRate;
        private bool m_bWebInterfaceEnabled;
        /// <summary>
        /// Can be null after deserialisation, since no initialiser is given; the getters turn null
        /// into string.Empty.
        /// </summary>
        private string m_webInterfaceUserName;
        private string m_webInterfacePasswordHash;
        #endregion

        #region properties
        /// <summary>
        /// Creates a new ArniConfiguration that is a none redundant version of a redundant pair.
        /// If this ArniConfiguration is configured for none redundancy a null will be returned.
        /// </summary>
        [XmlIgnore()]
        public ArniConfiguration SecondaryDevice
        {
            // Returns null when redundancy is off, so callers must check before use.
            get
            {
                ArniConfiguration secondary = null;
                if (RedundancyEnabled)
                {
                    // Setup the Configuration for the redundant ARNI
                    secondary = this.Clone();
                    //Configuration for the Redundant Device
                    secondary.HostName = HostNameRedundant;
                    secondary.IPAddress = RedundancyPeerIP;
                    // This must read IPAddress from this instance, not from secondary, whose
                    // IPAddress was already overwritten on the line above.
                    secondary.RedundancyPeerIP = IPAddress;
                }

                return secondary;
            }
        }

        /// <summary>
        /// Sets or Gets the deviceType
        /// </summary>
        public OmneoArniDeviceType DeviceType
        {
            get { return m_deviceType; }
            set { m_deviceType = value; }
        }

        /// <summary>
        /// Sets or Gets the hostName
        /// </summary>
        public string HostName
        {
            get { return m_hostName; }
            set { m_hostName = value; }
        }

        /// <summary>
        /// Sets or Gets the hostName for the redundant Device
        /// </summary>
        public string HostNameRedundant
        {
            get { return m_hostNameRedundant; }
            set { m_hostNameRedundant = value; }
        }

        /// <summary>
        /// Sets or gets the value of the IPAddress.
        /// </summary>
        public string IPAddress
        {
            get { return m_ipAddress; }
            set 
            {
                if (Ip4Address.IsEmpty(value)) m_ipAddress = string.Empty; 
                else m_ipAddress = value;
            }
        }

        /// <summary>
        /// Sets or gets the value of the Subnet mask.
        /// </summary>
        public string SubnetMask
        {
            get { return m_subnetMask; }
            set
            {
                if (Ip4Address.IsEmpty(value)) m_subnetMask = string.Empty;
                else m_subnetMask = value;
            }
        }

        /// <summary>
        /// Sets or gets the value of the Default Gateway.
        /// </summary>
        public string DefaultGateway
        {
            get { return m_defaultGateway; }
            set
            {
                if (Ip4Address.IsEmpty(value)) m_defaultGateway = string.Empty;
                else m_defaultGateway = value;
            }
        }

        /// <summary>
        /// Sets or gets the value of the dnsDomain. This is ignored when reading the configuration from the device
        /// as the value should always be .ixdalin.dalrenex:
        /// </summary>
        [XmlIgnore()]
        public string DnsDomain
        {
            // Rebuilds the full name from the stored subdomain. It uses the raw field, not
            // DnsSubDomain, so Standard and Enterprise devices are not forced to "parent" here.
            // For example, "subnet1" gives "subnet1.ixdalin.dalrenex".
            get { return m_dnsSubDomain + DNS_PARENT_DOMAIN; }
            set 
            {
                // If the value is null, empty or doesn't end with the parent domain name then ignore
                if (!string.IsNullOrEmpty(value) && value.EndsWith(DNS_PARENT_DOMAIN, StringComparison.Ordinal))
                {
                    // Strips the parent suffix to keep just the subdomain. For example,
                    // "subnet1.ixdalin.dalrenex" stores "subnet1", and ".ixdalin.dalrenex" alone
                    // stores an empty subdomain.
                    m_dnsSubDomain = value.Remove(value.Length - DNS_PARENT_DOMAIN.Length);
                }
            }
        }
        
        /// <summary>
        /// Sets or Gets the dns subdomain. Only used to set the domain of the DNS Server if it is a member of an Arni
        /// system. If the Server is Standard or Enterprise the value is fixed and is ignored.
        /// </summary>
        public string DnsSubDomain
        {
            get
            {
                // Single (non-paired) device types always report the fixed domain, whatever was
                // stored. The setter still writes the field, so DnsDomain can differ from this
                // value.
                if (m_deviceType == OmneoArniDeviceType.Enterprise ||
                    m_deviceType == OmneoArniDeviceType.Standard)
                {
                    return SINGLE_ARNI_DNS_DOMAIN;
                }
                else
                {
                    return m_dnsSubDomain;
                }
            }
            set { m_dnsSubDomain = value; }
        }

        /// <summary>
        /// Sets or gets whether the DHCP server of the ARNI is enabled.
        /// </summary>
        public bool DhcpEnabled
        {
            get { return m_bDHCPEnabled; }
            set { m_bDHCPEnabled = value; }
        }

        /// <summary>
        /// Sets or gets the value of the DHCP received start Address.
        /// </summary>
        public string DhcpStartAddress
        {
            get { return m_dhcpStartAddress; }
            set
            {
                if (Ip4Address.IsEmpty(value)) m_dhcpStartAddress = string.Empty;
                else m_dhcpStartAddress = value;
            }
        }

        /// <summary>
        /// Sets or gets the value of the DHCP received end address
        /// </summary>
        public string DhcpEndAddress
        {
            get
            {
                return m_dhcpEndAddress;
            }
            set
            {
                if (Ip4Address.IsEmpty(value)) m_dhcpEndAddress = string.Empty;
                else m_dhcpEndAddress = value;
            }
        }

        #region DNS Properties

        /// <summary>
        /// Gets or Sets the Sub Network IP which DNS Server and DHCP Client acquires.
        /// </summary>
        public string DnsIpSubnet
        {
            get { return m_dnsIPSubnet; }
            set
            {
                if (Ip4Address.IsEmpty(value)) m_dnsIPSubnet = string.Empty;
                else m_dnsIPSubnet = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the IPSubnet Subnetmask used by DNS Server and DHCP Client.
        /// </summary>
        public string DnsSubnetMask
        {
            get { return m_dnsSubnetMask; }
            set
            {
                if (Ip4Address.IsEmpty(value)) m_dnsSubnetMask = string.Empty;
                else m_dnsSubnetMask = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the Parent IP address for the Arni DNS server.
        /// </summary>
        public string DnsParentIpAddress
        {
            get { return m_dnsParentIP; }
            set
            {
                if (Ip4Address.IsEmpty(value)) m_dnsParentIP = string.Empty;
                else m_dnsParentIP = value;
            }
        }

        /// <summary>
        /// Gets or sets whether redundancy is enabled.
        /// </summary>
        public bool RedundancyEnabled
        {
            get { return m_bRedundancyEnabled; }
            set { m_bRedundancyEnabled = value; }
        }

        /// <summary>
        /// Gets or sets the redundancy shared IP used when the pair or ARNI Primary/Secondary
        /// When redundancy is disabled the value will be returned as String.Empty.
        /// </summary>
        public string RedundancySharedIP
        {
            get 
            {
                // The stored address survives while redundancy is off and reappears when it is
                // turned back on. It is only masked on read.
                if (m_bRedundancyEnabled)
                    return m_redundancySharedIP;
                else
                    return String.Empty; 
            }
            set
            {
                if (Ip4Address.IsEmpty(value)) m_redundancySharedIP = string.Empty;
                else m_redundancySharedIP = value;
            }
        }

        /// <summary>
        /// Sets or gets the peer
        /// When redundancy is disabled the value will be returned as String.Empty.
        /// </summary>
        public string RedundancyPeerIP
        {
            get 
            {
                // Same masking as the shared address. Because of it, SecondaryDevice only ever
                // runs with the real peer value.
                if (m_bRedundancyEnabled)
                    return m_redundancyPeerIP;
                else
                    return String.Empty;
            }
            set
            {
                if (Ip4Address.IsEmpty(value)) m_redundancyPeerIP = string.Empty;
                else m_redundancyPeerIP = value;
            }
        }

        /// <summary>
        /// Sets or gets the virtual host ID. 
        /// When redundancy is disabled this value should be set to 0.
        /// When redundancy is enabled setting it to 0 requests the device is allocated an ID.
        /// In this case the device cannot be validated against another configuration.
        /// </summary>
        public ushort VirtualHostId
        {
            get { return m_virtualHostId; }
            set { m_virtualHostId = value; }
        }

        /// <summary>
        /// True if IGMP querying is enabled.
        /// </summary>
        public bool IGMPQuerierEnabled
        {
            get { return m_bIGMPQuerierEnabled; }
            set { m_bIGMPQuerierEnabled = value; }
        }

        /// <summary>
        /// Sets or gets the IGMP Querier version. This can normally be either V2 or V3.
        /// </summary>
        public ushort IGMPQuerierVersion
        {
            get { return m_igmpQuerierVersion; }
            set { m_igmpQuerierVersion = value; }
        }

        /// <summary>
        /// Sets or gets the IGMP query repetition rate.
        /// </summary>
        public ushort IGMPQuerierRepetitionRate
        {
            get { return m_igmpQuerierRate; }
            set { m_igmpQuerierRate = value; }
        }

        /// <summary>
        /// Boolean variable represents whether the web interface functionality is enabled or not.
        /// </summary>
        public bool WebInterfaceEnabled
        {
            get { return m_bWebInterfaceEnabled; }
            set { m_bWebInterfaceEnabled = value; }
        }

        /// <summary>
        /// Sets or gets the username for the web interface.
        /// </summary>
        public string WebInterfaceUserName
        {
            get
            {
                // Lazily replaces null with empty, so readers never see null even after
                // deserialisation left the field unset.
                if (m_webInterfaceUserName == null)
                    m_webInterfaceUserName = string.Empty;
                return m_webInterfaceUserName;
            }
            set { m_webInterfaceUserName = value; }
        }

        /// <summary>
        /// Sets or gets the password hash for the web interface.
        /// </summary>
        public string WebInterfacePasswordHash
        {
            get
            {
                if (m_webInterfacePasswordHash == null)
                    m_webInterfacePasswordHash = string.Empty;
                return m_webInterfacePasswordHash;
            }
            set { m_webInterfacePasswordHash = value; }
        }
        #endregion

        #endregion

        #region constructors
        /// <summary>
        /// Parameterless constructor for serialization
        /// </summary>
        public ArniConfiguration()
        {
            // empty constructor for serialisation
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Loads a set of default settings for this ARNI configuration.
        /// </summary>
        public void LoadDefaultSettings()
        {
            // Setters are used rather than fields, so the empty-address handling and any property
            // rules apply to the defaults too.
            HostName = DefaultSettings.HOSTNAME;
            HostNameRedundant = DefaultSettings.HOSTNAMESECONDARY;
            // VirtualHostId and DnsParentIpAddress are not reset here and keep their earlier
            // values.
            IPAddress = DEFAULTARNIIPADDRESS;
            SubnetMask = DefaultSettings.SUBNETMASK;
            DefaultGateway = DefaultSettings.DEFAULTGATEWAY;
            DnsSubDomain = DNSARNISDEFAULTDOMAIN;
            DhcpEnabled = DefaultSettings.DHCPENABLED;
            DhcpStartAddress = DefaultSettings.DHCPSTARTADDRESS;
            DhcpEndAddress = DefaultSettings.DHCPENDADDRESS;
            DnsIpSubnet = DefaultSettings.DNSIPSUBNET;
            DnsSubnetMask = DefaultSettings.DNSSUBNETMASK;
            RedundancyEnabled = DefaultSettings.REDUNDANCYENABLED;
            // The all-zero placeholders may be stored as string.Empty through Ip4Address.IsEmpty;
            // the getters return empty anyway while redundancy is off.
            RedundancySharedIP = DefaultSettings.NONREDUNDANTSHAREDIP;
            RedundancyPeerIP = DefaultSettings.NONREDUNDANTPEERIP;
            IGMPQuerierEnabled = DefaultSettings.IGMPQUERIERENABLED;
            // The byte default widens to ushort implicitly.
            IGMPQuerierVersion = DefaultSettings.IGMPQUERIERVERSION;
            IGMPQuerierRepetitionRate = DefaultSettings.IGMPQUERIERREPETITIONRATE;
            WebInterfaceEnabled = DefaultSettings.WEBINTERFACEENABLED;
            WebInterfaceUserName = DefaultSettings.WEBINTERFACEUSERNAME;
            WebInterfacePasswordHash = DefaultSettings.WEBINTERFACEPASSWORDHASH;
        }
        
        /// <summary>
        /// Clone a deep copy of this ArniConfiguration
        /// </summary>
        public ArniConfiguration Clone()
        {
            // All fields are value types or immutable strings, so a member-wise copy is a full copy
            return (ArniConfiguration)this.MemberwiseClone();
        }

        /// <summary>
        /// Compares the deviceID and all other relevant primary device settings including generated virtualHostId.
        /// </summary>
        /// <param name="primDevice">The primary Device to Compare with.</param>
        /// <returns>True if all of these settings match</returns>
        public bool EqualsPrimary(ArniConfiguration primDevice)
        {
            // Unlike Equals, a null argument throws instead of returning false.
            if (primDevice == null)
            {
                throw new ArgumentNullException("primDevice");
            }

            // Compares everything a primary must match, including VirtualHostId; a redundant pair
            // still at ID zero matches nothing. It leaves out HostNameRedundant,
            // RedundancyPeerIP and the web interface settings.
            return this.DeviceType == primDevice.DeviceType &&
                    this.HostName == primDevice.HostName &&
                    this.IPAddress == primDevice.IPAddress &&
                    this.SubnetMask == primDevice.SubnetMask &&
                    this.DefaultGateway == primDevice.DefaultGateway &&
                    this.DnsDomain == primDevice.DnsDomain &&
                    this.DnsParentIpAddress == primDevice.DnsParentIpAddress &&
                    this.DhcpEnabled == primDevice.DhcpEnabled &&
                    this.DhcpStartAddress == primDevice.DhcpStartAddress &&
                    this.DhcpEndAddress == primDevice.DhcpEndAddress &&
                    this.DnsIpSubnet == primDevice.DnsIpSubnet &&
                    this.DnsSubnetMask == primDevice.DnsSubnetMask &&
                    this.RedundancyEnabled == primDevice.RedundancyEnabled &&
                    this.RedundancySharedIP == primDevice.RedundancySharedIP &&
                    this.VirtualHostId == primDevice.VirtualHostId &&
                    (!this.RedundancyEnabled || this.VirtualHostId != INVALID_VIRTUAL_HOST_ID) &&
                    this.IGMPQuerierEnabled == primDevice.IGMPQuerierEnabled &&
                    this.IGMPQuerierRepetitionRate == primDevice.IGMPQuerierRepetitionRate &&
                    this.IGMPQuerierVersion == primDevice.IGMPQuerierVersion;

        }

        /// <summary>
        /// Compares the current configuration with a secondary device. 
        /// </summary>
        /// <param name="secDevice">The Device with the relevant settings.</param>
        /// <returns>True if all of these settings match</returns>
        public bool EqualsSecondary(ArniConfiguration secDevice)
        {
            // A null argument throws; callers must pass a real configuration.
            if (secDevice == null)
            {
                throw new ArgumentNullException("secDevice");
            }

            // False whenever redundancy is off on this side or the ID is still zero. Our redundant
            // host name and peer address are checked against the secondary's own host name and
            // address, mirroring how SecondaryDevice builds it.
            return this.RedundancyEnabled &&
                    this.DeviceType == secDevice.DeviceType &&
                    this.HostNameRedundant == secDevice.HostName &&
                    this.RedundancyPeerIP == secDevice.IPAddress &&
                    this.SubnetMask == secDevice.SubnetMask &&
                    this.DefaultGateway == secDevice.DefaultGateway &&
                    // We need to compare the full Dns Domain of this confuration with the secondary subDomain + parent string.
                    this.DnsDomain == secDevice.DnsDomain &&
                    this.DnsParentIpAddress == secDevice.DnsParentIpAddress &&
                    this.DhcpEnabled == secDevice.DhcpEnabled &&
                    this.DhcpStartAddress == secDevice.DhcpStartAddress &&
                    this.DhcpEndAddress == secDevice.DhcpEndAddress &&
                    this.DnsIpSubnet == secDevice.DnsIpSubnet &&
                    this.DnsSubnetMask == secDevice.DnsSubnetMask &&
                    this.RedundancyEnabled == secDevice.RedundancyEnabled &&
                    this.RedundancySharedIP == secDevice.RedundancySharedIP &&
                    this.VirtualHostId == secDevice.VirtualHostId &&
                    this.VirtualHostId != INVALID_VIRTUAL_HOST_ID &&
                    this.IGMPQuerierEnabled == secDevice.IGMPQuerierEnabled &&
                    this.IGMPQuerierRepetitionRate == secDevice.IGMPQuerierRepetitionRate &&
                    this.IGMPQuerierVersion == secDevice.IGMPQuerierVersion;
        }


        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to this instance.
        /// We will compare all the properties of an Arni Configuration to be extra
        /// safe - this was the original way to compare these settings.
        /// </summary>
        /// <param name="obj">The object to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Stays false for null or for any other type.
            bool bEqual = false;

            ArniConfiguration other = obj as ArniConfiguration;
            if (other != null)
            {
                // Covers every setting except the web user name and password hash. Only the web
                // enabled flag takes part.
                bEqual = this.DeviceType == other.DeviceType &&
                    this.HostName == other.HostName &&
                    this.HostNameRedundant == other.HostNameRedundant &&
                    this.IPAddress == other.IPAddress &&
                    this.SubnetMask == other.SubnetMask &&
                    this.DefaultGateway == other.DefaultGateway &&
                    this.DnsDomain == other.DnsDomain &&
                    this.DnsParentIpAddress == other.DnsParentIpAddress &&
                    this.DhcpEnabled == other.DhcpEnabled &&
                    this.DhcpStartAddress == other.DhcpStartAddress &&
                    this.DhcpEndAddress == other.DhcpEndAddress &&
                    this.DnsIpSubnet == other.DnsIpSubnet &&
                    this.DnsSubnetMask == other.DnsSubnetMask &&
                    this.RedundancyEnabled == other.RedundancyEnabled &&
                    this.RedundancySharedIP == other.RedundancySharedIP &&
                    this.RedundancyPeerIP == other.RedundancyPeerIP &&
                    this.VirtualHostId == other.VirtualHostId &&
                    this.IGMPQuerierEnabled == other.IGMPQuerierEnabled &&
                    this.IGMPQuerierRepetitionRate == other.IGMPQuerierRepetitionRate &&
                    this.IGMPQuerierVersion == other.IGMPQuerierVersion &&
                    this.WebInterfaceEnabled == other.WebInterfaceEnabled;
            }

            return bEqual;
        }


        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // Hashes only the raw address field; objects that are Equals always share it, because
            // the address is part of the comparison. It relies on m_ipAddress never being null,
            // which holds while only the setter and initialiser write it.
            return m_ipAddress.GetHashCode();
        }
        #endregion
    }
}
