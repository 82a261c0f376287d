/*
 * Main window code-behind that connects the device controller to the view model and drives
 * scanning. The constructor loads network settings, binds the MainViewModel, captures the UI
 * synchronization context and subscribes to device reports. Reports arrive on another thread and
 * are posted to that context before they touch the view model. RestartScanning stops any scan,
 * queues a list clear and starts a new scan in the mode held in the network settings. It runs from
 * the constructor when an adapter is given, from Rescan, and after the settings dialog reports a
 * change.
 */
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Ixdalin.Praesensa.NetworkConfigurator.Gui.Common;
using Ixdalin.Praesensa.NetworkConfigurator.Gui.Model;
using Ixdalin.Praesensa.NetworkConfigurator.Gui.View;
using Ixdalin.Praesensa.NetworkConfigurator.Gui.ViewModel;
using Ixdalin.Praesensa.NetworkConfigurator.Library;


namespace Ixdalin.Praesensa.NetworkConfigurator.Gui
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Private Fields
        private readonly SynchronizationContext _viewContext;
        private MainViewModel _mainViewModel;
        /// <summary>
        /// Built by the field initializer before the constructor body runs; the constructor calls
        /// Initialize before any scan starts.
        /// </summary>
        private OmneoDeviceController _deviceController = new OmneoDeviceController(true);
        private NetworkSettingsViewModel _networkSettingsViewModel;
        #endregion

        public MainWindow()
            : this(SecurityOptions.Unsecure, null, null, null)
        { }

        public MainWindow(SecurityOptions securityOption, uint? networkAdapter, string pskIdentity, string passphrase)
        {
            _networkSettingsViewModel = new NetworkSettingsViewModel(securityOption, networkAdapter, pskIdentity, passphrase);
            // Settings are loaded first because RestartScanning, possibly called at the end of
            // this constructor, reads them.
            _networkSettingsViewModel.LoadSettings();

            _mainViewModel = new MainViewModel(new WindowService(), _deviceController);

            InitializeComponent();

            DataContext = _mainViewModel;
            // Captured on the thread that builds the window, which is the UI thread when the
            // window is created during App startup. Every Post in this class goes through it.
            _viewContext = SynchronizationContext.Current;

            _deviceController.Initialize();
            // Subscribed after Initialize, so any report raised during Initialize has no handler.
            _deviceController.DeviceInfoReceived += OnDeviceInfoReceived;

            // The parameterless constructor passes null, so in that case no scan starts until
            // Rescan or a settings change.
            if (networkAdapter.HasValue)
            {
                RestartScanning();
            }
        }

        #region Event Handlers
        // This method is called from other thread, but send it to Main thread.
        private void OnDeviceInfoReceived(object sender, DeviceInfoReceivedEventArgs deviceInfoReceivedEventArgs)
        {
            // Post is asynchronous, so the controller's thread never waits for the UI, and the
            // view model is touched only on the UI thread.
            _viewContext.Post(delegate(object x)
            {
                _mainViewModel.UpdateDeviceInfo(deviceInfoReceivedEventArgs);
            }, null);
        }

        #endregion

        #region On things

        private void OnWindowClosing(object sender, CancelEventArgs e)
        {
            // Unsubscribing first stops new reports from being posted while the controller shuts
            // down.
            _deviceController.DeviceInfoReceived -= OnDeviceInfoReceived;
            _deviceController.Shutdown();
        }

        #endregion


        #region Private Methods
        private void MenuItemAbout_Click(object sender, RoutedEventArgs e)
        {
            AboutView aboutView = new AboutView();
            aboutView.Owner = this;
            aboutView.ShowDialog();
        }

        private void MenuItemRescan_Click(object sender, RoutedEventArgs e)
        {
            RestartScanning();
        }

        private void MenuItemNetworkSettings_Click(object sender, RoutedEventArgs e)
        {
                var networkSettingsView = new NetworkSettingsView(_networkSettingsViewModel);
                networkSettingsView.Owner = this;
                // ShowDialog blocks until the dialog closes, so Changed is read after the user has
                // finished.
                networkSettingsView.ShowDialog();

                if (_networkSettingsViewModel.Changed)
                {
                    RestartScanning();
                }
        }

        private void RestartScanning()
        {
            // Once the scan is stopped, the old scan raises no new reports after this point.
            _deviceController.StopScan();

            // Posted rather than called directly, so reports from the old scan already queued on
            // the UI thread are applied first and then wiped by this clear.
            _viewContext.Post(delegate (object x)
            {
                _mainViewModel.Clear();
            }, null);

            // Any other option value starts no scan.
            switch (_networkSettingsViewModel.NetworkSettings.SecurityOption)
            {
                case SecurityOptions.Unsecure:
                    // The DNS suffix is looked up for the chosen local adapter and passed along
                    // with its index.
                    _deviceController.StartScanUnsecure(_networkSettingsViewModel.NetworkSettings.NetworkAdapter,
                                    NetworkInterfaces.GetDnsSuffix(_networkSettingsViewModel.NetworkSettings.NetworkAdapter));

                    break;

                case SecurityOptions.SecureDefault:
                    _deviceController.StartScanSecureDefault(_networkSettingsViewModel.NetworkSettings.NetworkAdapter,
                                    NetworkInterfaces.GetDnsSuffix(_networkSettingsViewModel.NetworkSettings.NetworkAdapter));
                    break;

                case SecurityOptions.Secure:
                    // A null identity or passphrase, for example from settings without PSK values,
                    // is passed as an empty string.
                    _deviceController.StartScanSecure(_networkSettingsViewModel.NetworkSettings.NetworkAdapter,
                                    NetworkInterfaces.GetDnsSuffix(_networkSettingsViewModel.NetworkSettings.NetworkAdapter),
                                    _networkSettingsViewModel.NetworkSettings.PskIdentity == null ? string.Empty : _networkSettingsViewModel.NetworkSettings.PskIdentity,
                                    _networkSettingsViewModel.NetworkSettings.Passphrase == null ? string.Empty : _networkSettingsViewModel.NetworkSettings.Passphrase
                                    );
                    break;
            }
        }

        private void MenuItemExit_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #endregion
    }
}
