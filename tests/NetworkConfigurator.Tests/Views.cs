// The XAML half of the network configurator's windows, stood in for the tests (what InitializeComponent would hook
// up and name), plus entry points for the test to act as the user.
using System.Windows;
using System.Windows.Controls;

namespace Ixdalin.Praesensa.NetworkConfigurator.Gui
{
    public partial class App
    {
        internal void Start(params string[] args) { Application_Startup(this, new StartupEventArgs(args)); }

        internal void Exit() { Application_Exit(this, new ExitEventArgs()); }

        internal MainWindow Window => _mainWindow;
    }

    public partial class MainWindow
    {
        private void InitializeComponent() { Closing += OnWindowClosing; }

        internal MainViewModel ViewModel => _mainViewModel;

        internal ViewModel.NetworkSettingsViewModel NetworkSettings => _networkSettingsViewModel;

        internal void ClickRescan() { MenuItemRescan_Click(this, new RoutedEventArgs()); }

        internal void ClickNetworkSettings() { MenuItemNetworkSettings_Click(this, new RoutedEventArgs()); }

        internal void ClickAbout() { MenuItemAbout_Click(this, new RoutedEventArgs()); }

        internal void ClickExit() { MenuItemExit_Click(this, new RoutedEventArgs()); }
    }
}

namespace Ixdalin.Praesensa.NetworkConfigurator.Gui.View
{
    public partial class AboutView : Window
    {
        private void InitializeComponent() { }
    }

    public partial class NetworkSettingsView : Window
    {
        internal PasswordBox PasswordBoxPassphrase = new PasswordBox();

        private void InitializeComponent() { }

        /// <summary>Types a passphrase into the password box.</summary>
        internal void TypePassphrase(string passphrase)
        {
            PasswordBoxPassphrase.Password = passphrase;
            PasswordBox_PasswordChanged(PasswordBoxPassphrase, new RoutedEventArgs());
        }
    }

    /// <summary>DeviceSettingsView.xaml.cs only sizes the IP fields of its XAML; the dialog itself is the view model's.</summary>
    public class DeviceSettingsView : Window { }
}
