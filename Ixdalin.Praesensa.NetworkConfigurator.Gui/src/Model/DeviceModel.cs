using Ixdalin.Praesensa.NetworkConfigurator.Gui.Common;
using Ixdalin.Praesensa.NetworkConfigurator.Gui.ViewModel;
using Ixdalin.Praesensa.NetworkConfigurator.Library;
using System.Collections.Generic;

namespace Ixdalin.Praesensa.NetworkConfigurator.Gui.Model
{
    /// <summary>
    /// This class represents a praesensa device.
    /// </summary>
    public class DeviceModel : ViewModelBase
    {
        /// <summary>
        /// Contains all informations concerning the network.
        /// </summary>
        public ConnectInfo ConnectionInfo;

        /// <summary>
        /// Sets and returns the network interfaces
        /// </summary>
        public SortedDictionary<uint, NetworkInterfaceModel> NetworkInterfaces
        {
            // Setting a new dictionary raises a change notice, but adding to the current one does
            // not.
            get => _networkInterfaces;
            set
            {
                _networkInterfaces = value;
                OnPropertyChanged(nameof(NetworkInterfaces));
            }
        }
        /// <summary>
        /// The constructor always sets this, so it is never null unless a caller assigns null.
        /// </summary>
        private SortedDictionary<uint, NetworkInterfaceModel> _networkInterfaces;

        /// <summary>
        /// Returns the hostname
        /// </summary>
        public string Hostname => ConnectionInfo.Hostname;

        /// <summary>
        /// Returns the device type
        /// </summary>
        public DeviceTypes DeviceType { get; }

        /// <summary>
        /// Returns, if the device can be connected or not
        /// </summary>
        public bool IsAvailable
        {
            get => _isAvailable;
            set
            {
                _isAvailable = value;
                OnPropertyChanged(nameof(IsAvailable));
            }
        }
        private bool _isAvailable;

        /// <summary>
        /// Creates a new praesensa device model instance.
        /// </summary>
        /// <param name="deviceType"></param>
        /// <param name="connectionInfo"></param>
        public DeviceModel(DeviceTypes deviceType, ConnectInfo connectionInfo)
        {
            DeviceType = deviceType;
            NetworkInterfaces = new SortedDictionary<uint, NetworkInterfaceModel>();
            ConnectionInfo = connectionInfo;
            // A new device counts as not available until something sets the flag.
            IsAvailable = false;
        }
    }
}
