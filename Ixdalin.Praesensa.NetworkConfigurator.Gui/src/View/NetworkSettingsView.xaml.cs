/*
 * Network settings window whose view model comes from the caller. PasswordBox.Password is not a
 * dependency property and cannot be bound, so the passphrase is copied in by hand once and copied
 * back on every change.
 */
using Ixdalin.Praesensa.NetworkConfigurator.Gui.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace Ixdalin.Praesensa.NetworkConfigurator.Gui.View
{
    /// <summary>
    /// Interaction logic for NetworkSettingsView.xaml
    /// </summary>
    public partial class NetworkSettingsView : Window
    {
        public NetworkSettingsView(NetworkSettingsViewModel vm)
        {
            InitializeComponent();

            DataContext = vm;
            PasswordBoxPassphrase.Password = vm.Passphrase;
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (DataContext != null)
            {
                ((NetworkSettingsViewModel)DataContext).Passphrase = ((PasswordBox)sender).Password;
            }
        }
    }
}
