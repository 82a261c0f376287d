/*
 * Holds one network interface's address settings as plain strings, together with its interface
 * index and network setting. Every value comes from the constructor and is only read afterwards.
 * Nothing parses or validates the strings, so null or malformed text is stored and returned
 * exactly as given.
 */
using Ixdalin.Omneo.MelriRia.Domain.Enums;

namespace Ixdalin.Omneo.MelriRia.Domain.Models
{
    /// <summary>
    /// Device information that is specific to the network interface
    /// </summary>
    public class DeviceNetworkInterfaceModel
    {
        private string m_ipAddress;
        private string m_subnetMask;
        private string m_defaultGateway;
        private string m_dnsServer;
        private string m_dnsDomainName;
        private NetworkInterfaces m_interfaceIndex;
        private NetworkSetting m_networkSetting;

        #region Properties

        public string IpAddress
        {
            get { return m_ipAddress; }
        }

        public string SubnetMask
        {
            get { return m_subnetMask; }
        }

        public string DefaultGateway
        {
            get { return m_defaultGateway; }
        }

        public string DnsServer
        {
            get { return m_dnsServer; }
        }

        public string DnsDomainName
        {
            get { return m_dnsDomainName; }
        }

        public NetworkInterfaces InterfaceIndex
        {
            get { return m_interfaceIndex; }
        }

        public NetworkSetting NetworkSetting
        {
            get { return m_networkSetting; }
        }

        #endregion Properties
        #region Constructors
        /// <summary>
        /// The last two parameters come in the order networkSetting then interfaceIndex, the
        /// reverse of the field declarations, so callers passing arguments by position must keep
        /// that order.
        /// </summary>
        public DeviceNetworkInterfaceModel(string ipAddress, string subnetMask, string defaultGateway,
                                           string dnsServer, string dnsDomainName,
                                           NetworkSetting networkSetting, NetworkInterfaces interfaceIndex)
        {
            m_ipAddress = ipAddress;
            m_subnetMask = subnetMask;
            m_defaultGateway = defaultGateway;
            m_dnsServer = dnsServer;
            m_dnsDomainName = dnsDomainName;
            m_networkSetting = networkSetting;
            m_interfaceIndex = interfaceIndex;
        }
        #endregion Constructors
    }
}
