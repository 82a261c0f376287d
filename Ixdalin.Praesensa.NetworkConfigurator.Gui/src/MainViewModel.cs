/*
 * Holds the device list the main window binds to and merges each device-info report into it.
 * UpdateDeviceInfo matches reports to entries by hostname. On first sight it creates an entry with
 * a device type derived from the model GUID. It then refreshes each interface's addressing and
 * localized description, replacing fields that do not apply to some device types with a dash.
 * ShowDeviceSettings opens the settings dialog for an entry and marks it unavailable when
 * something changed, until the next report for that device marks it available again.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.NetworkInformation;
using Ixdalin.Praesensa.NetworkConfigurator.Gui.Common;
using Ixdalin.Praesensa.NetworkConfigurator.Gui.Model;
using Ixdalin.Praesensa.NetworkConfigurator.Gui.View;
using Ixdalin.Praesensa.NetworkConfigurator.Gui.ViewModel;
using Ixdalin.Praesensa.NetworkConfigurator.Library;

namespace Ixdalin.Praesensa.NetworkConfigurator.Gui
{
    public class MainViewModel : ViewModelBase
    {
        /// <summary>
        /// Bound from the view; the command parameter is the device row, which is passed on to
        /// ShowDeviceSettings.
        /// </summary>
        public System.Windows.Input.ICommand ShowDeviceSettingsCommand { get; private set; }

        public MainViewModel(IWindowService windowService, IOmneoDeviceController deviceController)
        {
            Devices = new ObservableCollection<DeviceModel>();
            _windowService = windowService;
            ShowDeviceSettingsCommand = new RelayCommand<DeviceModel>(ShowDeviceSettings);
            _deviceController = deviceController;
        }

        private void ShowDeviceSettings(DeviceModel model)
        {
            // An entry marked unavailable, for example after a change, cannot be opened again
            // until a new report for it arrives.
            if (model == null || !model.IsAvailable)
                return;

            var deviceSettingsVM = new DeviceSettingsViewModel(model, _deviceController, _windowService);
            _windowService.OpenDeviceSettingsDialog(deviceSettingsVM);

            // Read once the dialog call returns. A changed device stays unavailable until
            // UpdateDeviceInfo sees it again.
            model.IsAvailable = !deviceSettingsVM.Changed; 
        }

        private readonly IWindowService _windowService;
        private IOmneoDeviceController _deviceController;
        private ObservableCollection<DeviceModel> _devices;

        /// <summary>
        /// The setter raises a change so that a replaced collection is rebound. In-place edits rely
        /// on the collection's own notifications and on the explicit raise in UpdateDeviceInfo.
        /// </summary>
        public ObservableCollection<DeviceModel> Devices
        {
            get { return _devices; }
            set
            {
                _devices = value;
                OnPropertyChanged("Devices");
            }
        }

        public void Clear()
        {
            Devices.Clear();
            OnPropertyChanged("Devices");
        }

        /// <summary>
        /// Uses an exact, case-sensitive string match. Any GUID not listed, including null, yields
        /// Unknown, and several GUIDs can map to one type.
        /// </summary>
        private DeviceTypes ConvertModelGuidToDeviceType(string modelGuid)
        {
            DeviceTypes deviceType = DeviceTypes.Unknown;

            switch (modelGuid)
            {
                // System controller
                case "001C4400001001":
                case "001C440000100A":
                    deviceType = DeviceTypes.PRASCx;
                    break;

                // Call station
                case "001C4400001002":
                case "001C4400001007":
                case "001C440000100D":
                    deviceType = DeviceTypes.PRACSxx;
                    break;


                // zone controller (2.5)
                case "001C4400001008":
                // zone controller (2.9)
                case "001C4400001003": 
                    deviceType = DeviceTypes.PRAAD60x;
                    break;

                // DMP
                case "001C4400001004":
                    deviceType = DeviceTypes.PRAMPS3;
                    break;

                // Network switch
                case "001C440000100C":
                    deviceType = DeviceTypes.PRAANS;
                    break;

                // Input module
                case "001C440000100F":
                    deviceType = DeviceTypes.PRAIM16C8;
                    break;

                // Input module
                case "001C4400001010":
                    deviceType = DeviceTypes.PRAIM2A2;
                    break;

                // Wall control panel
                case "001C4400001011":
                    deviceType = DeviceTypes.PRAWCP;
                    break;
            }

            return deviceType;
        }

        // This method is called only from Main thread.
        public void UpdateDeviceInfo(DeviceInfoReceivedEventArgs deviceInfoReceivedEventArgs)
        {
            if (DeviceSupport.IsDeviceSupported(deviceInfoReceivedEventArgs))
            {
                ConnectInfo connectInfo = deviceInfoReceivedEventArgs.ConnectionInfo;
                // Hostname is the identity key. A report from a known hostname updates that entry,
                // and its device type stays the one chosen when it was first added.
                DeviceModel deviceModel = Devices.FirstOrDefault(x => x.Hostname == connectInfo.Hostname);

                // device is new one
                if (deviceModel == null)
                {
                    DeviceTypes deviceType = ConvertModelGuidToDeviceType(connectInfo.ModelGUID);

                    deviceModel = new DeviceModel(deviceType, connectInfo);
                    // _devices and Devices are the same collection, so adding here raises
                    // CollectionChanged for the bound list.
                    _devices.Add(deviceModel);
                }

                // Set on every report, so it also re-enables a device that ShowDeviceSettings
                // marked unavailable.
                deviceModel.IsAvailable = true;


                foreach (var netInterface in deviceInfoReceivedEventArgs.NetworkInterfaces)
                {
                    uint index = netInterface.InterfaceIndex;

                    // translate network index to translated description.
                    string interfaceDescription = GetNetworkDescription(index, deviceModel.DeviceType);

                    NetworkInterfaceModel networkInterface;
                    // Existing interface models are reused so bound rows keep the same object. A
                    // new one is built from the report and then gets the same field copies below.
                    if (!deviceModel.NetworkInterfaces.TryGetValue(index, out networkInterface))
                    {
                        networkInterface = new NetworkInterfaceModel(netInterface);
                    }
                    networkInterface.Description = interfaceDescription;
                    networkInterface.NetworkInterface.Mode = netInterface.Mode;
                    networkInterface.NetworkInterface.IpAddress = netInterface.IpAddress;
                    networkInterface.NetworkInterface.SubnetSize = netInterface.SubnetSize;
                    networkInterface.NetworkInterface.DnsServer = netInterface.DnsServer;
                    networkInterface.NetworkInterface.Gateway = netInterface.Gateway;
                    networkInterface.NetworkInterface.Domain = netInterface.Domain;

                    if (deviceModel.DeviceType == DeviceTypes.PRASCx)
                    {
                        // Index 1 is the interface GetSystemControllerNetworkDescription labels as
                        // glitch free.
                        if (index == 1)
                        {
                            // Glitch Free — no DNS settings, Domain name & Gateway shall also not be shown.
                            networkInterface.NetworkInterface.Domain = "-";
                            networkInterface.NetworkInterface.DnsServer = "-";
                            networkInterface.NetworkInterface.Gateway = "-";
                        }
                    }

                    // For these three types only the DNS server is blanked; domain and gateway
                    // stay as reported.
                    if (deviceModel.DeviceType == DeviceTypes.PRAANS ||
                        deviceModel.DeviceType == DeviceTypes.PRAIM16C8 ||
                        deviceModel.DeviceType == DeviceTypes.PRAWCP)
                    {
                        networkInterface.NetworkInterface.DnsServer = "-";
                    }

                    // The indexer adds a new interface or stores the same object back under an
                    // existing index.
                    deviceModel.NetworkInterfaces[index] = networkInterface;
                }


                // Interface edits inside a DeviceModel do not change the collection, so this raise
                // makes the view read it again.
                OnPropertyChanged("Devices");
            }
            else
            {
                if (deviceInfoReceivedEventArgs.ConnectionInfo != null)
                {
                    Console.WriteLine("Skipping received device info, hostname: {0} modelGUID: {1}", deviceInfoReceivedEventArgs.ConnectionInfo.Hostname,
                                                                                                     deviceInfoReceivedEventArgs.ConnectionInfo.ModelGUID);
                }
                else
                {
                    Console.WriteLine("Skipping received device info, unknown hostname and modelGUID");
                }
            }
        }

        /// <summary>
        /// Call stations and system controllers have per-index labels. Every other type, including
        /// Unknown, shows the network processor label for all indexes.
        /// </summary>
        private string GetNetworkDescription(uint networkIndex, DeviceTypes deviceType)
        {
            string result;
            switch (deviceType)
            {
                case DeviceTypes.PRACSxx:
                    result = GetCallStationNetworkDescription(networkIndex);
                    break;
                case DeviceTypes.PRASCx:
                    result = GetSystemControllerNetworkDescription(networkIndex);
                    break;
                default:
                    result = ResourceHelper.FindResource("devicesview_networkprocessor");
                    break;
            }
            return result;
        }

        private string GetCallStationNetworkDescription(uint networkIndex)
        {
            // An index other than 0 or 1 keeps the empty string, so that row shows no description.
            string result = "";
            switch(networkIndex)
            {
                case 0:
                    result = ResourceHelper.FindResource("devicesview_networkprocessor");
                    break;

                case 1:
                    result = ResourceHelper.FindResource("devicesview_guiprocessor");
                    break;
            }
            return result;
        }

        private string GetSystemControllerNetworkDescription(uint networkIndex)
        {
            string result = "";

            // Example: index 2 yields the host processor label, and index 3 or above yields an
            // empty string.
            switch (networkIndex)
            {
                case 0:
                    result = ResourceHelper.FindResource("devicesview_networkprocessor");
                    break;

                case 1:
                    result = ResourceHelper.FindResource("devicesview_glitchfree");
                    break;

                case 2:
                    result = ResourceHelper.FindResource("devicesview_hostprocessor");
                    break;
            }
            return result;
        }
    }
}
