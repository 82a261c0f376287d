/*
 * Editable description of one network interface on a device: its index, addressing mode and IP
 * settings. Each property setter stores the value and then raises PropertyChanged with the
 * property's name. This happens on every assignment, even when the value has not changed. The copy
 * constructor builds a separate instance whose later edits neither touch the source's fields nor
 * raise events on it.
 */
namespace Ixdalin.Praesensa.NetworkConfigurator.Library
{
    public class NetworkInterface : System.ComponentModel.INotifyPropertyChanged
    {
        public NetworkInterface()
        {

        }

        /// <summary>
        /// Copies field by field through the public setters, so each assignment raises
        /// PropertyChanged on the new instance; no handler can be attached during construction, so
        /// these raises reach nobody.
        /// </summary>
        public NetworkInterface(NetworkInterface networkInterface)
        {
            InterfaceIndex = networkInterface.InterfaceIndex;
            Mode = networkInterface.Mode;
            IpAddress = networkInterface.IpAddress;
            SubnetSize = networkInterface.SubnetSize;
            DnsServer = networkInterface.DnsServer;
            Gateway = networkInterface.Gateway;
            Domain = networkInterface.Domain;
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so setters call this with no
        /// argument; the null-conditional Invoke turns raising with no subscribers into a no-op.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        public uint InterfaceIndex
        {
            get { return _interfaceIndex; }
            set
            {
                _interfaceIndex = value;
                OnPropertyChanged();
            }
        }

        public NetworkMode Mode
        {
            get { return _mode; }
            set
            {
                _mode = value;
                OnPropertyChanged();
            }
        }

        public string IpAddress
        {
            get { return _ipAddress; }
            set
            {
                _ipAddress = value;
                OnPropertyChanged();
            }
        }

        public int SubnetSize
        {
            get { return _subnetSize; }
            set
            {
                _subnetSize = value;
                OnPropertyChanged();
            }
        }

        public string DnsServer
        {
            get { return _dnsServer; }
            set
            {
                _dnsServer = value;
                OnPropertyChanged();
            }
        }

        public string Gateway
        {
            get { return _gateway; }
            set
            {
                _gateway = value;
                OnPropertyChanged();
            }
        }

        public string Domain
        {
            get { return _domain; }
            set
            {
                _domain = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The parameterless constructor leaves these at their defaults: zero for the numbers and
        /// the enum, null for the strings.
        /// </summary>
        private uint _interfaceIndex;
        private NetworkMode _mode;
        private string _ipAddress;
        private int _subnetSize;
        private string _dnsServer;
        private string _gateway;
        private string _domain;
    }
}
