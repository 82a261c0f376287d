using Ixdalin.Praesensa.NetworkConfigurator.Gui.ViewModel;

namespace Ixdalin.Praesensa.NetworkConfigurator.Gui.Common
{
    /// <summary>
    /// Defins the interface of the window service. This service shows all windows other than the main window.
    /// </summary>
    public interface IWindowService
    {
        /// <summary>
        /// Opens a settings dialog
        /// </summary>
        /// <param name="viewModel"></param>
        void OpenDeviceSettingsDialog(ViewModelBase viewModel);

        /// <summary>
        /// Creates a message box that shows a message.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="caption"></param>
        void ShowMessageBox(string message, string caption);
    }
}
