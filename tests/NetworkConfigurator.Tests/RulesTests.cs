/*
 * Checks command-line parsing and the static-address check of the device settings dialog without
 * real devices. Each test first creates a fresh App through Ui.NewApp. Parsing results are read
 * from the returned options and from the static OptionsOk flag. The address theory builds a device
 * that starts on DHCP, switches it to static with the given address, prefix and domain, and runs
 * the save command. A recording controller then shows whether anything was sent, and the view
 * model shows whether it reports a change.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Ixdalin.Praesensa.NetworkConfigurator.Gui;
using Ixdalin.Praesensa.NetworkConfigurator.Gui.Common;
using Ixdalin.Praesensa.NetworkConfigurator.Gui.Model;
using Ixdalin.Praesensa.NetworkConfigurator.Gui.ViewModel;
using Ixdalin.Praesensa.NetworkConfigurator.Library;
using Xunit;

namespace NetworkConfigurator.Tests
{
    /// <summary>The rules the jobs rest on: command-line options and the address check before a device is changed.</summary>
    public class RulesTests
    {
        /// <summary>
        /// Takes the key of the first IPv4 interface and throws if there is none. The tests expect
        /// parsing to choose this adapter when none is given.
        /// </summary>
        private static uint FirstAdapter => NetworkInterfaces.GetNetworkIP4Interfaces().Keys.First();

        [Fact]
        public void IdentityAndPassphraseMeanSecureOnTheFirstAdapter()
        {
            Ui.NewApp();
            // The passphrase is passed inside literal double quotes, and the expected value has
            // none, so the parser must strip them.
            CommandLineOptions options = CommandLineOptions.Parse(new[] { "-u", "operator", "-p", "\"open sesame\"" });
            Assert.True(CommandLineOptions.OptionsOk);
            Assert.Equal(SecurityOptions.Secure, options.SecurityOption);
            Assert.Equal("open sesame", options.Passphrase);
            // No -ni switch is given, so the adapter must default to the first one.
            Assert.Equal(FirstAdapter, options.NetworkAdapter);
        }

        [Fact]
        public void SecureSwitchAloneMeansDefaultKey()
        {
            Ui.NewApp();
            // The adapter is passed as the decimal text of its key.
            CommandLineOptions options = CommandLineOptions.Parse(new[] { "-s", "-ni", FirstAdapter.ToString() });
            Assert.True(CommandLineOptions.OptionsOk);
            Assert.Equal(SecurityOptions.SecureDefault, options.SecurityOption);
        }

        [Theory]
        [InlineData("-u", "operator")]   // identity without passphrase
        [InlineData("-p")]               // switch without its value
        [InlineData("-ni", "99999")]     // adapter that does not exist
        [InlineData("-x")]               // unknown switch
        public void BadOptionsAreRejected(params string[] args)
        {
            Ui.NewApp();
            // OptionsOk is a static flag read after parsing, so it reflects the most recent Parse
            // call.
            CommandLineOptions.Parse(args);
            Assert.False(CommandLineOptions.OptionsOk);
        }

        [Theory]
        [InlineData("192.168.1.60", 24, "local", true)]
        [InlineData("192.168.1.60", 24, "site1.ixdalin.omneo", true)]
        [InlineData("127.0.0.1", 8, "local", false)]       // loopback
        [InlineData("224.0.0.5", 24, "local", false)]      // multicast and above
        [InlineData("0.1.2.3", 24, "local", false)]        // first octet 0
        [InlineData("192.168.1.60", 0, "local", false)]    // no prefix
        [InlineData("192.168.1.60", 24, ".ixdalin.omneo", false)]
        [InlineData("192.168.1.60", 24, "example.com", false)]
        [InlineData("192.168.1.600", 24, "local", false)]  // not an address
        public void StaticAddressIsCheckedBeforeItIsSent(string ip, int prefix, string domain, bool sent)
        {
            Ui.NewApp();
            var controller = new RecordingController();
            var device = new DeviceModel(DeviceTypes.PRAMPS3, new ConnectInfo("PRAMPS3-9", DeviceSupport.PRAMPS3_MODELGUID)) { IsAvailable = true };
            device.NetworkInterfaces[0] = new NetworkInterfaceModel(new NetworkInterface { Mode = NetworkMode.Dhcp, IpAddress = "10.0.0.9", SubnetSize = 8, Domain = "local" });
            var vm = new DeviceSettingsViewModel(device, controller, new WindowServiceStub());
            vm.Mode = NetworkMode.Static;
            vm.IpSettings.NetworkInterface.IpAddress = ip;
            vm.IpSettings.NetworkInterface.SubnetSize = prefix;
            vm.IpSettings.NetworkInterface.Domain = domain;

            vm.SaveAndRestartClickedCommand.Execute(null);

            Assert.Equal(sent, controller.Sent != null);
            Assert.Equal(sent, vm.Changed);
        }

        /// <summary>
        /// The dialog and message calls do nothing, so a refused save opens no window in the test.
        /// </summary>
        private sealed class WindowServiceStub : IWindowService
        {
            public void OpenDeviceSettingsDialog(ViewModelBase viewModel) { }
            public void ShowMessageBox(string message, string caption) { }
        }

        /// <summary>A device controller that records what would be sent.</summary>
        private sealed class RecordingController : IOmneoDeviceController
        {
            /// <summary>
            /// Stays null until SetDeviceParameters is called, which is how the test tells a send
            /// from a refusal.
            /// </summary>
            public List<NetworkInterface> Sent;
            /// <summary>
            /// This event is never raised here.
            /// </summary>
            public event System.EventHandler<DeviceInfoReceivedEventArgs> DeviceInfoReceived;
            public void Initialize() { }
            public void Shutdown() { }
            public void StartScanUnsecure(uint? networkInterfaceToUse, string dnsSuffix) { }
            public void StartScanSecureDefault(uint? networkInterfaceToUse, string dnsSuffix) { }
            public void StartScanSecure(uint? networkInterfaceToUse, string dnsSuffix, string secureIdentity, string passPhrase) { }
            public void StopScan() { }
            public DeviceUpdateEnum SetDeviceParameters(ConnectInfo connectInfo, List<NetworkInterface> networkInterfaces)
            {
                // Keeps the list as passed and reports Ok, so the view model sees every send
                // succeed.
                Sent = networkInterfaces;
                return DeviceUpdateEnum.Ok;
            }
        }
    }
}
