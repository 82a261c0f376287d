/*
 * Edits the network settings of one device in a modal dialog. The constructor picks a single
 * network mode and chooses, by device type, which of the device's interfaces the dialog shows: a
 * main interface, a second address for call stations and system controllers, and a glitch-free
 * interface for system controllers. On save, the edits are built into a list of interfaces,
 * checked, and sent through the device controller. Failures are shown through the window service.
 * On success, the sent interfaces are written back into the device model. The dialog then closes,
 * and the Changed flag tells the caller whether a save went through.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows;
using System.Windows.Input;
using Ixdalin.Praesensa.NetworkConfigurator.Gui.Common;
using Ixdalin.Praesensa.NetworkConfigurator.Gui.Model;
using Ixdalin.Praesensa.NetworkConfigurator.Library;

namespace Ixdalin.Praesensa.NetworkConfigurator.Gui.ViewModel
{
    public class DeviceSettingsViewModel : ViewModelBase
    {
        // #############################################################################################################
        //
        // Private Fields
        //
        // #############################################################################################################
        #region Private fields
        private readonly IOmneoDeviceController _deviceController;
        /// <summary>
        /// Used here only to show error message boxes after a failed update.
        /// </summary>
        private readonly IWindowService _windowService;
        #endregion

        // #############################################################################################################
        //
        // Properties
        //
        // #############################################################################################################
        #region Properties
        public bool Changed { get; set; } = false;
        
        public DeviceModel DeviceModel { get; private set; } 

        public string WindowTitle
        {
            get
            {
                string windowTitle = (string)Application.Current.FindResource("devicesettingsview_window_title");
                // The title resource is a format string that takes the device's host name.
                return String.Format(windowTitle, DeviceModel.Hostname);
            }
        }

        public ICommand CancelClickedCommand { get; set; }

        public ICommand SaveAndRestartClickedCommand { get; set; }

        public NetworkMode Mode { get; set; }

        public NetworkInterfaceModel IpSettings { get; set; }

        public string SecondIpAddress { get; set; }

        /// <summary>
        /// Call stations label the main interface as the GUI processor and system controllers as
        /// the host processor; all other types use the plain address label.
        /// </summary>
        public string IpAddressTitle
        {
            get
            {
                switch (DeviceModel.DeviceType)
                {
                    case DeviceTypes.PRACSxx:
                        string ipAddressCustomTitle = (string)Application.Current.FindResource("devicesettingsview_ip_address_custom");
                        return String.Format(ipAddressCustomTitle, (string)Application.Current.FindResource("devicesettingsview_ip_address_gui_processor"));
                    case DeviceTypes.PRASCx:
                        string ipAddressCustomTitle2 = (string)Application.Current.FindResource("devicesettingsview_ip_address_custom");
                        return String.Format(ipAddressCustomTitle2, (string)Application.Current.FindResource("devicesettingsview_ip_address_host_processor"));
                    default:
                        return (string)Application.Current.FindResource("devicesettingsview_ip_address");
                }
            }
        }

        /// <summary>
        /// Empty for device types where HasSecondIpAddress is false, so the second field is unused
        /// there.
        /// </summary>
        public string SecondIpAddressTitle
        {
            get
            {
                switch (DeviceModel.DeviceType)
                {
                    case DeviceTypes.PRACSxx:
                    case DeviceTypes.PRASCx:
                        string ipAddressCustomTitle = (string)Application.Current.FindResource("devicesettingsview_ip_address_custom");
                        return String.Format(ipAddressCustomTitle, (string)Application.Current.FindResource("devicesettingsview_ip_address_network_processor"));
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// Stays null unless the device is a system controller that has a glitch-free interface.
        /// </summary>
        public NetworkInterfaceModel GlitchFreeSettings { get; set; }

        public bool HasSecondIpAddress
        {
            get => DeviceModel.DeviceType == DeviceTypes.PRACSxx || DeviceModel.DeviceType == DeviceTypes.PRASCx;
        }

        /// <summary>
        /// Both checks are needed, because a system controller without a glitch-free interface
        /// leaves this property null.
        /// </summary>
        public bool HasGlitchFreeSettings
        {
            get => DeviceModel.DeviceType == DeviceTypes.PRASCx && GlitchFreeSettings != null;
        }

        public bool CanConfigureDnsServer
        {
            get => DeviceModel.DeviceType != DeviceTypes.PRAANS && DeviceModel.DeviceType != DeviceTypes.PRAIM16C8 && DeviceModel.DeviceType != DeviceTypes.PRAWCP;
        }
        #endregion

        // #############################################################################################################
        //
        // Public Constructors
        //
        // #############################################################################################################
        #region ViewModels
        public DeviceSettingsViewModel(DeviceModel model, IOmneoDeviceController deviceController, IWindowService windowService)
        {
            DeviceModel = model;
            _deviceController = deviceController;
            _windowService = windowService;

            // One mode serves all interfaces. On save it is written to the main interface and the
            // glitch-free interface, and the second interface takes it by copying the main one.
            Mode = GetNetworkMode(model);
            switch (model.DeviceType)
            {
                case DeviceTypes.PRACSxx:
                    RetrieveCallStationNetworkSettings(model);
                    break;
                case DeviceTypes.PRASCx:
                    RetrieveSystemControllerNetworkSettings(model);
                    break;
                default:
                    RetrieveDeviceNetworkSettings(model);
                    break;
            }

            // The command parameter is the dialog window itself, so the command handlers can close
            // it.
            CancelClickedCommand = new RelayCommand<Window>(OnCancelClicked);
            SaveAndRestartClickedCommand = new RelayCommand<Window>(OnSaveAndRestartClicked);
        }
        #endregion

        // #############################################################################################################
        //
        // Private Methods
        //
        // #############################################################################################################
        #region Private methods
        private void RetrieveCallStationNetworkSettings(DeviceModel model)
        {
            // The enum values serve as keys into NetworkInterfaces, and both keys are expected to
            // be present for a call station.
            uint interfaceIndexTransmit = (uint)DeviceSupport.NetworkIndexCallStation.GuiProcessor;
            uint interfaceIndexControl = (uint)DeviceSupport.NetworkIndexCallStation.NetworkProcessor;

            var networkInterfaces = model.NetworkInterfaces;

            IpSettings = new NetworkInterfaceModel(networkInterfaces[interfaceIndexTransmit]);
            // Only the address of the second interface is kept. On save, its other fields come
            // from the main interface.
            SecondIpAddress = networkInterfaces[interfaceIndexControl].NetworkInterface.IpAddress;
            GlitchFreeSettings = null;
        }

        private void RetrieveSystemControllerNetworkSettings(DeviceModel model)
        {
            uint interfaceIndexTransmit = (uint)DeviceSupport.NetworkIndexSystemController.HostProcessor;
            uint interfaceIndexControl = (uint)DeviceSupport.NetworkIndexSystemController.NetworkProcessor;
            uint interfaceIndexGlitchFree = (uint)DeviceSupport.NetworkIndexSystemController.GlitchFree;

            var networkInterfaces = model.NetworkInterfaces;

            IpSettings = new NetworkInterfaceModel(networkInterfaces[interfaceIndexTransmit]);
            SecondIpAddress = networkInterfaces[interfaceIndexControl].NetworkInterface.IpAddress;
            // The glitch-free interface is optional. When it is missing, GlitchFreeSettings keeps
            // its default of null and HasGlitchFreeSettings is false.
            if (networkInterfaces.TryGetValue(interfaceIndexGlitchFree, out NetworkInterfaceModel glitchFreeSetting))
            {
                GlitchFreeSettings = new NetworkInterfaceModel(glitchFreeSetting);
            }
            
        }

        private void RetrieveDeviceNetworkSettings(DeviceModel model)
        {
            // All other device types are edited through the interface stored under key 0 only.
            uint interfaceIndexTransmit = 0;

            var networkInterfaces = model.NetworkInterfaces;

            IpSettings = new NetworkInterfaceModel(networkInterfaces[interfaceIndexTransmit]);
            SecondIpAddress = "";
            GlitchFreeSettings = null;
        }

        /// <summary>
        /// Returns Dhcp as soon as any interface is not Static. For example, one Static and one
        /// Dhcp interface give Dhcp. An empty collection gives Static.
        /// </summary>
        private NetworkMode GetNetworkMode(DeviceModel model)
        {
            var mode = NetworkMode.Static;
            foreach (var networkInterface in model.NetworkInterfaces.Values)
            {
                if (networkInterface.NetworkInterface.Mode != NetworkMode.Static)
                {
                    mode = NetworkMode.Dhcp;
                    break;
                }
            }
            return mode;
        }

        /// <summary>
        /// DialogResult is set to true even on cancel, which closes a window shown with ShowDialog.
        /// The Changed flag carries the real outcome. With a null dialog, only the flag is set.
        /// </summary>
        public void CloseDialogWithResult(Window dialog, bool changed)
        {
            Changed = changed;

            if (dialog != null)
            {
                dialog.DialogResult = true;
            }
        }

        private void OnSaveAndRestartClicked(Window dialog)
        {
            // The user's edits and the shared mode are applied to the main interface before it is
            // put in the list that is sent.
            IpSettings.NetworkInterface.Mode = Mode;
            if (!CanConfigureDnsServer)
            {
                IpSettings.NetworkInterface.DnsServer = "0.0.0.0";
            }
            var changedInterfaceList = new List<NetworkInterface>() { IpSettings.NetworkInterface };

            if (HasSecondIpAddress)
            {
                // HasSecondIpAddress is true only for the two types in the switch, so the index is
                // always set; the zero start value is never sent.
                uint interfaceIndex = 0;

                switch (DeviceModel.DeviceType)
                {
                    case DeviceTypes.PRACSxx:
                        interfaceIndex = (uint)DeviceSupport.NetworkIndexCallStation.NetworkProcessor;
                        break;
                    case DeviceTypes.PRASCx:
                        interfaceIndex = (uint)DeviceSupport.NetworkIndexSystemController.NetworkProcessor;
                        break;
                }

                var temp = new NetworkInterface(IpSettings.NetworkInterface) // Attributes which are not available need to be copied from first interface
                {
                    IpAddress = SecondIpAddress, // Address from second interface
                    InterfaceIndex = interfaceIndex // Index of second interface
                };

                changedInterfaceList.Add(temp);
            }

            if (HasGlitchFreeSettings)
            {
                // The glitch-free interface always gets these fixed domain, DNS and gateway
                // values, so only its address and subnet come from the dialog.
                GlitchFreeSettings.NetworkInterface.Mode = Mode; // Same mode as first interface
                GlitchFreeSettings.NetworkInterface.Domain = "local";
                GlitchFreeSettings.NetworkInterface.DnsServer = "0.0.0.0";
                GlitchFreeSettings.NetworkInterface.Gateway = "0.0.0.0";
                changedInterfaceList.Add(GlitchFreeSettings.NetworkInterface);
            }

            // Starting from INVALID_INPUT means the device controller is called only when every
            // interface passes validation.
            var result = DeviceUpdateEnum.INVALID_INPUT;
            if (IsValidInput(changedInterfaceList))
            {
                result = _deviceController.SetDeviceParameters(DeviceModel.ConnectionInfo, changedInterfaceList);
            }
            // Failures are reported before the code decides whether to close, so the user sees the
            // message while the dialog is still open.
            HandleDeviceUpdateResult(result, DeviceModel.Hostname);

            // Update the network model
            if (result != DeviceUpdateEnum.INVALID_INPUT)
            {
                // On invalid input the dialog stays open for correction. Any other non-success
                // result leaves the model unchanged but still closes the dialog with Changed set
                // to true.
                if (result == DeviceUpdateEnum.SUCCESS)
                {
                    foreach (var networkInterface in changedInterfaceList)
                    {
                        // Each interface replaces the model entry under its InterfaceIndex. The
                        // second interface's index was set when it was built, so it lands on the
                        // network processor entry.
                        DeviceModel.NetworkInterfaces[networkInterface.InterfaceIndex].NetworkInterface = networkInterface;
                    }
                }
                CloseDialogWithResult(dialog, true);
            }
        }

        /// <summary>
        /// Does nothing on SUCCESS. INVALID_INPUT gets the parameter error text, and every other
        /// result gets the connection error text, both under a caption that includes the host name.
        /// </summary>
        public void HandleDeviceUpdateResult(DeviceUpdateEnum result, string hostName)
        {
            if (result != DeviceUpdateEnum.SUCCESS)
            {
                string deviceUpdateCaption = String.Format(ResourceHelper.FindResource("devicesettingsview_update_error_caption"), hostName);
                string deviceUpdateDescription;
                if (result == DeviceUpdateEnum.INVALID_INPUT)
                {
                    deviceUpdateDescription = ResourceHelper.FindResource("devicesettingsview_update_parameter_error_description");
                }
                else
                {
                    deviceUpdateDescription = ResourceHelper.FindResource("devicesettingsview_update_connection_error_description");
                }
                _windowService.ShowMessageBox(deviceUpdateDescription, deviceUpdateCaption);
            }
        }

        /// <summary>
        /// Stops and returns false at the first interface that fails. An empty list returns true.
        /// </summary>
        private bool IsValidInput(List<NetworkInterface> networkInterfaces)
        {
            foreach(var networkInterface in networkInterfaces)
            {
                // DHCP interfaces skip the check entirely. A static address that cannot be parsed
                // is rejected; parsable ones are tested against the address and domain rules.
                if (networkInterface.Mode != NetworkMode.Dhcp && IPAddress.TryParse(networkInterface.IpAddress, out var parsedAddress))
                {
                    string domain = networkInterface.Domain;
                    // The domain must be "local" or end in ".ixdalin.omneo" with a non-empty
                    // label before it, so "site.ixdalin.omneo" passes and ".ixdalin.omneo" alone
                    // fails. A null domain throws here.
                    bool isValidLocalDomain = domain.Equals("local", StringComparison.OrdinalIgnoreCase);
                    bool isValidIxdalinDomain = domain.EndsWith(".ixdalin.omneo", StringComparison.OrdinalIgnoreCase) && !domain.Equals(".ixdalin.omneo", StringComparison.OrdinalIgnoreCase);
                    byte[] ipBytes = parsedAddress.GetAddressBytes();
                    bool addressIsInvalid = ipBytes[0] == (byte)0x00 || ipBytes[0] >= (byte)0xE0 || networkInterface.SubnetSize == (uint)0 ||
                        GetIpAddressAsNumber(parsedAddress) == GetIpAddressAsNumber(IPAddress.Broadcast) || GetIpAddressAsNumber(parsedAddress) == GetIpAddressAsNumber(IPAddress.Loopback);
                    bool domainIsInvalid = !isValidLocalDomain && !isValidIxdalinDomain;

                    if (addressIsInvalid || domainIsInvalid)
                    {
                        return false;
                    }
                }
                else if (networkInterface.Mode != NetworkMode.Dhcp)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// BitConverter reads the bytes in machine byte order, so the result is not the usual
        /// numeric form of the address. Callers only test two results for equality, so the byte
        /// order does not matter.
        /// </summary>
        private uint GetIpAddressAsNumber(IPAddress ipAddress)
        {
            return BitConverter.ToUInt32(ipAddress.GetAddressBytes(), 0);
        }

        private void OnCancelClicked(Window dialog)
        {
            // Closes with Changed false, so nothing was saved and the caller can ignore the
            // dialog.
            CloseDialogWithResult(dialog, false);
        }
        #endregion
    }
}
