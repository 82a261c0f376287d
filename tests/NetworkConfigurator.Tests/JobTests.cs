/*
 * Drives the configurator app end to end against simulated devices. Each test starts an App with
 * command-line arguments, waits for devices to show up in the main window's list, acts through
 * menu clicks, view-model commands and dialog callbacks, then checks the models and any message
 * boxes. Dialogs are handled by assigning a callback to Window.ShowingDialog before the action
 * that opens them, so the callback can act as the user. Most tests end with Exit, and the
 * placement tests look for the placement file under Ui.AppData only after that call.
 */
using System.IO;
using System.Linq;
using System.Windows;
using Ixdalin.Praesensa.NetworkConfigurator.Gui;
using Ixdalin.Praesensa.NetworkConfigurator.Gui.Common;
using Ixdalin.Praesensa.NetworkConfigurator.Gui.Model;
using Ixdalin.Praesensa.NetworkConfigurator.Gui.View;
using Ixdalin.Praesensa.NetworkConfigurator.Gui.ViewModel;
using Ixdalin.Praesensa.NetworkConfigurator.Library;
using Xunit;

namespace NetworkConfigurator.Tests
{
    /// <summary>
    /// The program's jobs, from App.Application_Startup and the main window's menu through its view models and the
    /// library, against the simulated devices of devices.xml.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Key of the first IPv4 interface, as text. Tests pass it after -ni, and the network
        /// settings test parses it back to compare it with the view model's adapter.
        /// </summary>
        private static string Adapter => NetworkInterfaces.GetNetworkIP4Interfaces().Keys.First().ToString();

        /// <summary>
        /// Arguments reach app.Start as they would from a command line. For example, Start("-ni",
        /// Adapter) gives the two strings "-ni" and the adapter key.
        /// </summary>
        private static App Start(params string[] args)
        {
            App app = Ui.NewApp();
            app.Start(args);
            return app;
        }

        /// <summary>
        /// Clicks Exit in the window before calling app.Exit, so the window's own exit path runs
        /// first.
        /// </summary>
        private static void Exit(App app)
        {
            app.Window.ClickExit();
            app.Exit();
        }

        private static DeviceModel Device(App app, string hostname)
        {
            DeviceModel device = null;
            // Only an available device with that hostname counts, and the assignment inside the
            // lambda keeps the match so it can be returned. A false result fails the test with the
            // hostname in its message.
            Assert.True(Ui.WaitFor(() => (device = app.Window.ViewModel.Devices.FirstOrDefault(d => d.Hostname == hostname && d.IsAvailable)) != null), hostname + " not found");
            return device;
        }

        /// <summary>Opens the device's settings; the user changes them in the dialog and presses a button.</summary>
        private static DeviceSettingsViewModel OpenSettings(App app, DeviceModel device, System.Action<DeviceSettingsViewModel, Window> user)
        {
            DeviceSettingsViewModel settings = null;
            // The hook must be set before the command runs, because the command opens the dialog.
            // The view model is taken from the dialog's DataContext so the caller can inspect it
            // once the command returns.
            Window.ShowingDialog = dialog =>
            {
                Assert.IsType<DeviceSettingsView>(dialog);
                settings = (DeviceSettingsViewModel)dialog.DataContext;
                user(settings, dialog);
            };
            // The device goes in as the command parameter, which picks whose settings the dialog
            // shows.
            app.Window.ViewModel.ShowDeviceSettingsCommand.Execute(device);
            return settings;
        }

        [Fact]
        public void StartOnAnAdapterFindsTheDevices()
        {
            // With an adapter given, the app scans at once and without security, as the next
            // checks show.
            App app = Start("-ni", Adapter);
            Assert.True(app.Window.IsVisible);
            Assert.Equal(SecurityOptions.Unsecure, app.Window.NetworkSettings.NetworkSettings.SecurityOption);

            DeviceModel controller = Device(app, "PRASCL-1");
            Device(app, "PRACSLD-1");
            Device(app, "PRAMPS3-1");
            Assert.Equal(DeviceTypes.PRASCx, controller.DeviceType);
            // The controller reports three interfaces, and their descriptions are compared in the
            // order the dictionary yields them.
            Assert.Equal(new[] { "Network processor", "Glitch free", "Host processor" }, controller.NetworkInterfaces.Values.Select(i => i.Description));
            // Interface 1 shows "-" rather than an address for its gateway.
            Assert.Equal("-", controller.NetworkInterfaces[1].NetworkInterface.Gateway);
            Exit(app);
        }

        [Fact]
        public void StartWithIdentityAndPassphraseScansSecurely()
        {
            // An identity plus a passphrase switches the app to secure scanning. The passphrase
            // goes in wrapped in quotes as a single argument.
            App app = Start("-u", "site-operator", "-p", "\"open sesame\"", "-ni", Adapter);
            NetworkSettingsModel settings = app.Window.NetworkSettings.NetworkSettings;
            Assert.Equal(SecurityOptions.Secure, settings.SecurityOption);
            Assert.Equal("site-operator", settings.PskIdentity);
            Device(app, "PRACSLW-1");
            Exit(app);
        }

        [Fact]
        public void BadOptionShowsTheUsageAndStops()
        {
            // An unknown option stops the app before any window exists. ShutdownCalled is set, and
            // exactly one message shows the usage text, including the option list and the first
            // adapter's description.
            App app = Start("-q");
            Assert.Null(app.Window);
            Assert.True(app.ShutdownCalled);
            string usage = MessageBox.Shown.Single();
            Assert.StartsWith("Incorrect parameters given: -q: Usage:\t[-s] [-u identity]", usage);
            Assert.Contains("-ni\tIPv4 index of the network adapter to scan on.", usage);
            Assert.Contains(NetworkInterfaces.GetNetworkIP4Interfaces().Values.First().Description, usage);
        }

        [Fact]
        public void StartWithoutOptionsIsUnsecureAndScansOnRescan()
        {
            // Without -ni nothing is scanned at start, so the device list stays empty until Rescan
            // is clicked.
            App app = Start();
            Assert.Equal(SecurityOptions.Unsecure, app.Window.NetworkSettings.NetworkSettings.SecurityOption);
            Assert.Empty(app.Window.ViewModel.Devices);

            app.Window.ClickRescan();
            Device(app, "PRAMPS3-1");
            Exit(app);
        }

        [Fact]
        public void DeviceSettingsShowTheDevicesInterfaces()
        {
            App app = Start("-ni", Adapter);
            DeviceModel callStation = Device(app, "PRACSLD-1");

            // Cancel closes the dialog without changes, so the assertions below read what the
            // dialog loaded from the device.
            DeviceSettingsViewModel settings = OpenSettings(app, callStation, (vm, dialog) => vm.CancelClickedCommand.Execute(dialog));

            Assert.Equal("Network settings of PRACSLD-1", settings.WindowTitle);
            // The dialog's main address comes from interface 1, and its second address comes from
            // interface 0.
            Assert.Equal(callStation.NetworkInterfaces[1].NetworkInterface.IpAddress, settings.IpSettings.NetworkInterface.IpAddress);
            Assert.Equal(callStation.NetworkInterfaces[0].NetworkInterface.IpAddress, settings.SecondIpAddress);
            Assert.Equal(NetworkMode.Dhcp, settings.Mode);
            Assert.False(settings.Changed);
            // After Cancel the device stays available, unlike after a save with restart.
            Assert.True(callStation.IsAvailable);
            Exit(app);
        }

        [Fact]
        public void StaticAddressIsSavedTheDeviceResetsAndRescanShowsIt()
        {
            App app = Start("-u", "site-operator", "-p", "\"open sesame\"", "-ni", Adapter);
            DeviceModel callStation = Device(app, "PRACSLW-1");

            OpenSettings(app, callStation, (vm, dialog) =>
            {
                vm.Mode = NetworkMode.Static;
                vm.IpSettings.NetworkInterface.IpAddress = "192.168.1.60";
                vm.SecondIpAddress = "192.168.1.61";
                vm.IpSettings.NetworkInterface.SubnetSize = 24;
                vm.IpSettings.NetworkInterface.Gateway = "192.168.1.1";
                vm.IpSettings.NetworkInterface.DnsServer = "192.168.1.2";
                vm.IpSettings.NetworkInterface.Domain = "local";
                // A valid static set saved this way closes the dialog with DialogResult true.
                vm.SaveAndRestartClickedCommand.Execute(dialog);
                Assert.True(dialog.DialogResult);
            });
            // No message is shown, and the device is marked unavailable until a rescan finds it
            // again.
            Assert.Empty(MessageBox.Shown);
            Assert.False(callStation.IsAvailable);

            app.Window.ClickRescan();
            // Waits for an entry that carries the new address. Device below then takes the first
            // available entry with that hostname.
            Assert.True(Ui.WaitFor(() => app.Window.ViewModel.Devices.Any(d => d.Hostname == "PRACSLW-1" && d.NetworkInterfaces[1].NetworkInterface.IpAddress == "192.168.1.60")));
            DeviceModel again = Device(app, "PRACSLW-1");
            NetworkInterface result = again.NetworkInterfaces[1].NetworkInterface;
            Assert.Equal(NetworkMode.Static, result.Mode);
            Assert.Equal(24, result.SubnetSize);
            Assert.Equal("192.168.1.1", result.Gateway);
            // SecondIpAddress is stored on interface 0, the same interface the dialog read it
            // from.
            Assert.Equal("192.168.1.61", again.NetworkInterfaces[0].NetworkInterface.IpAddress);
            Exit(app);
        }

        [Fact]
        public void DhcpIsSavedTheDeviceResetsAndRescanShowsItsNewAddress()
        {
            App app = Start("-ni", Adapter);
            DeviceModel controller = Device(app, "PRASCL-1");

            OpenSettings(app, controller, (vm, dialog) =>
            {
                // The controller starts out static and has glitch-free settings. A single Mode
                // change to Dhcp ends with all of its interfaces in DHCP, as the checks after the
                // rescan show.
                Assert.Equal(NetworkMode.Static, vm.Mode);
                Assert.True(vm.HasGlitchFreeSettings);
                vm.Mode = NetworkMode.Dhcp;
                vm.SaveAndRestartClickedCommand.Execute(dialog);
            });
            Assert.Empty(MessageBox.Shown);

            app.Window.ClickRescan();
            // Waits until interface 2 reports DHCP before reading the entry.
            Assert.True(Ui.WaitFor(() => app.Window.ViewModel.Devices.Any(d => d.Hostname == "PRASCL-1" && d.NetworkInterfaces[2].NetworkInterface.Mode == NetworkMode.Dhcp)));
            DeviceModel again = Device(app, "PRASCL-1");
            Assert.All(again.NetworkInterfaces.Values, i => Assert.Equal(NetworkMode.Dhcp, i.NetworkInterface.Mode));
            // Under DHCP the simulated setup gives interface 2 the address 172.16.0.21.
            Assert.Equal("172.16.0.21", again.NetworkInterfaces[2].NetworkInterface.IpAddress);
            Exit(app);
        }

        [Fact]
        public void RejectedAddressKeepsTheDialogOpenAndTheDeviceAsItWas()
        {
            App app = Start("-ni", Adapter);
            DeviceModel callStation = Device(app, "PRACSLD-1");
            string before = callStation.NetworkInterfaces[1].NetworkInterface.IpAddress;

            DeviceSettingsViewModel settings = OpenSettings(app, callStation, (vm, dialog) =>
            {
                vm.Mode = NetworkMode.Static;
                // 300 is outside the 0–255 octet range, so the save is refused. DialogResult stays
                // null and the dialog stays open, so Cancel is needed to close it.
                vm.IpSettings.NetworkInterface.IpAddress = "300.1.2.3";
                vm.IpSettings.NetworkInterface.SubnetSize = 8;
                vm.IpSettings.NetworkInterface.Domain = "local";
                vm.SaveAndRestartClickedCommand.Execute(dialog);
                Assert.Null(dialog.DialogResult);
                vm.CancelClickedCommand.Execute(dialog);
            });

            // The refusal shows exactly one message, which names the device and what to check.
            Assert.Equal("Updating PRACSLD-1 failed: The settings are not valid. Check the IP address, the subnet prefix length and the domain.", MessageBox.Shown.Single());
            Assert.True(callStation.IsAvailable);
            // The rejected save leaves the device available and its address as it was.
            Assert.Equal(before, callStation.NetworkInterfaces[1].NetworkInterface.IpAddress);
            Exit(app);
        }

        [Fact]
        public void NetworkSettingsWithIdentityRescanSecurely()
        {
            App app = Start();
            Window.ShowingDialog = dialog =>
            {
                var view = (NetworkSettingsView)dialog;
                var vm = (NetworkSettingsViewModel)view.DataContext;
                // With no -ni given, the dialog's adapter equals the first IPv4 interface's key.
                Assert.Equal(uint.Parse(Adapter), vm.NetworkAdapter);
                vm.SecurityOption = SecurityOptions.Secure;
                vm.PskIdentity = "site-operator";
                // The passphrase is typed through the view rather than set on the view model. The
                // saved model then holds it as typed.
                view.TypePassphrase("open sesame");
                vm.ChangeClickedCommand.Execute(dialog);
            };
            app.Window.ClickNetworkSettings();

            NetworkSettingsModel settings = app.Window.NetworkSettings.NetworkSettings;
            Assert.Equal(SecurityOptions.Secure, settings.SecurityOption);
            Assert.Equal("open sesame", settings.Passphrase);
            // Applying the settings starts a secure scan, so the call station appears without a
            // Rescan click.
            Device(app, "PRACSLW-1");
            Exit(app);
        }

        [Fact]
        public void AboutShowsTheProgramAndItsVersion()
        {
            App app = Start();
            AboutViewModel about = null;
            // The callback only captures the view model, so its text can be checked after the
            // click.
            Window.ShowingDialog = dialog => about = (AboutViewModel)((AboutView)dialog).DataContext;
            app.Window.ClickAbout();

            // The name is followed by a space and the App assembly's version.
            Assert.Equal("PRAESENSA Network Configurator " + typeof(App).Assembly.GetName().Version, about.ApplicationName);
            Exit(app);
        }

        [Fact]
        public void WindowPlacementIsSavedOnExitAndRestoredOnStart()
        {
            App app = Start();
            app.Window.Top = 120;
            app.Window.Left = 80;
            app.Window.Width = 640;
            app.Window.Height = 300;
            app.Window.WindowState = WindowState.Maximized;
            Exit(app);
            // Exit writes exactly one placement file somewhere under Ui.AppData.
            Assert.Single(Directory.GetFiles(Ui.AppData, "NetworkConfigurator.json", SearchOption.AllDirectories));

            App again = Start();
            // A restored placement sets the start location to Manual and brings back Top, Left,
            // Width, Height and the Maximized state as they were set.
            Assert.Equal(WindowStartupLocation.Manual, again.Window.WindowStartupLocation);
            Assert.Equal(new[] { 120.0, 80, 640, 300 }, new[] { again.Window.Top, again.Window.Left, again.Window.Width, again.Window.Height });
            Assert.Equal(WindowState.Maximized, again.Window.WindowState);
            Exit(again);
        }

        [Fact]
        public void UnreadablePlacementFileIsDeleted()
        {
            // Reuses an existing placement file, or creates one by starting and exiting once.
            string file = Directory.GetFiles(Ui.AppData, "NetworkConfigurator.json", SearchOption.AllDirectories).FirstOrDefault();
            if (file == null)
            {
                Exit(Start());
                file = Directory.GetFiles(Ui.AppData, "NetworkConfigurator.json", SearchOption.AllDirectories).Single();
            }
            // Writes content that cannot be parsed. The next Start deletes the file and the app
            // still runs through to Exit.
            File.WriteAllText(file, "{ not json");

            App app = Start();
            Assert.False(File.Exists(file));
            Exit(app);
        }
    }
}
