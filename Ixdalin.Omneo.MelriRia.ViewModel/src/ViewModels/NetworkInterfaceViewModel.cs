/*
 * Read-only snapshot of one network interface's addressing settings. The constructor stores all
 * seven values as given, and the properties only read them back.
 */
using Ixdalin.Omneo.MelriRia.Domain.Enums;

namespace Ixdalin.Omneo.MelriRia.ViewModel.ViewModels
{
    public class NetworkInterfaceViewModel
    {
        /// <summary>
        /// The addresses, mask, gateway and DNS entries stay as text and are not parsed, so
        /// malformed or null strings pass through unchanged to whoever displays them.
        /// </summary>
        private string m_ipAddress;
        private string m_subnetMask;
        private string m_defaultGateway;
        private string m_dnsServer;
        private string m_dnsDomainName;
        /// <summary>
        /// Kept as the NetworkInterfaces enum value passed in, which tells snapshots of different
        /// interfaces apart.
        /// </summary>
        private NetworkInterfaces m_interfaceIndex;
        private NetworkSetting m_networkSetting;

        public NetworkInterfaces InterfaceIndex
        {
            get { return m_interfaceIndex; }
        }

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

        public NetworkSetting NetworkSetting
        {
            get { return m_networkSetting; }
        }

        /// <summary>
        /// There is no validation or defaulting here. Arguments are taken in the same order as the
        /// public properties, except that networkSetting comes before interfaceIndex.
        /// </summary>
        public NetworkInterfaceViewModel(string ipAddress, string subnetMask, string defaultGateway, string dnsServer, string dnsDomainName, NetworkSetting networkSetting, NetworkInterfaces interfaceIndex)
        {
            m_ipAddress = ipAddress;
            m_subnetMask = subnetMask;
            m_defaultGateway = defaultGateway;
            m_dnsServer = dnsServer;
            m_dnsDomainName = dnsDomainName;
            m_networkSetting = networkSetting;
            m_interfaceIndex = interfaceIndex;
        }
    }
}
