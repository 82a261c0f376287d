/*
 * Opens windows and message boxes for view models, so view models do not create WPF windows
 * themselves.
 */
using Ixdalin.Praesensa.NetworkConfigurator.Gui.Common;
using Ixdalin.Praesensa.NetworkConfigurator.Gui.ViewModel;
using System.Windows;

namespace Ixdalin.Praesensa.NetworkConfigurator.Gui.View
{
    public class WindowService : IWindowService
    {
        // #############################################################################################################
        //
        // public Methods
        //
        // #############################################################################################################
        #region Methods

        /// <inheritdoc />
        public void OpenDeviceSettingsDialog(ViewModelBase viewModel)
        {
            var deviceSettingsView = new DeviceSettingsView();
            deviceSettingsView.DataContext = viewModel;
            // Setting the main window as owner keeps the dialog in front of it and centred on it.
            deviceSettingsView.Owner = Application.Current.MainWindow;
            // ShowDialog blocks until the dialog closes, so the caller reads the view model's
            // results only after the user has finished.
            deviceSettingsView.ShowDialog();
        }

        /// <inheritdoc />
        public void ShowMessageBox(string message, string caption)
        {
            MessageBox.Show(message, caption);
        }
        #endregion
    }
}
