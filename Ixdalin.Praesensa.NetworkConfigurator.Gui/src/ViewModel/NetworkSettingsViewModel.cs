using Ixdalin.Praesensa.NetworkConfigurator.Gui.Common;
using Ixdalin.Praesensa.NetworkConfigurator.Gui.Model;
using Ixdalin.Praesensa.NetworkConfigurator.Library;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Ixdalin.Praesensa.NetworkConfigurator.Gui.ViewModel
{
    /// <summary>
    /// Implementation of the network settings view model.
    /// </summary>
    public class NetworkSettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// Returns a value which shows if the changed button got pressed.
        /// </summary>
        public bool Changed { get; private set; }
        /// <summary>
        /// Returns an enumeration of all possible network adapters that can connect with a praesensa device.
        /// </summary>
        public Dictionary<uint, String> NetworkAdapters
        {
            // Builds a new dictionary on every read, so each binding refresh queries the adapters
            // again.
            get
            {
                Dictionary<uint, string> networkAdaptersString = new Dictionary<uint, string>();
                
                foreach (var adapter in NetworkInterfaces.GetNetworkIP4Interfaces())
                {
                    // Dictionary.Add throws on a repeated key, so adapter keys must be unique.
                    networkAdaptersString.Add(adapter.Key, adapter.Value.Description);
                }
                return networkAdaptersString;
            }
        }

        /// <summary>
        /// Returns the current communication interface model
        /// </summary>
        public NetworkSettingsModel NetworkSettings { get; private set; }

        /// <summary>
        /// Command that gets invoked when cancel got pressed.
        /// </summary>
        public ICommand CancelClickedCommand { get; set; }

        /// <summary>
        /// Command that gets invoked when changed got pressed.
        /// </summary>
        public ICommand ChangeClickedCommand { get; set; }

        /// <summary>
        /// Sets or returns the selected network adapter.
        /// </summary>
        public uint? NetworkAdapter { get; set; }

        /// <summary>
        /// Sets or returns how the communication is secured.
        /// </summary>
        public SecurityOptions SecurityOption { get; set; }

        /// <summary>
        /// Sets or returns the PSK identity.
        /// </summary>
        public string PskIdentity { get; set; }

        /// <summary>
        /// Sets or returns the passphrase.
        /// </summary>
        public string Passphrase { get; set; }

        /// <summary>
        /// Creates a new network settings view model instance.
        /// </summary>
        /// <param name="securityOption"></param>
        /// <param name="networkAdapter"></param>
        /// <param name="pskIdentity"></param>
        /// <param name="passphrase"></param>
        public NetworkSettingsViewModel(SecurityOptions securityOption, uint? networkAdapter,
            string pskIdentity, string passphrase)
        {
            // The model keeps the values passed in; the editable properties stay unset until
            // LoadSettings copies them over.
            NetworkSettings = new NetworkSettingsModel(securityOption, networkAdapter, pskIdentity, passphrase);
            // Both commands take the dialog window as their parameter so it can be closed from
            // here.
            CancelClickedCommand = new RelayCommand<Window>(OnCancelClicked, null);
            ChangeClickedCommand = new RelayCommand<Window>(OnChangeClicked, null);
        }

        /// <summary>
        /// Loads the values from the network settings model.
        /// If no network adapter is set, the first available one is used.
        /// </summary>
        public void LoadSettings()
        {
            // First() throws when no adapter is found, so with no stored adapter at least one must
            // exist.
            NetworkAdapter = NetworkSettings.NetworkAdapter ?? NetworkAdapters.First().Key;
            // These copies let the user edit without touching the model until Change is pressed.
            SecurityOption = NetworkSettings.SecurityOption;
            PskIdentity = NetworkSettings.PskIdentity;
            Passphrase = NetworkSettings.Passphrase;
        }

        /// <summary>
        /// sets <see cref="Ixdalin.Praesensa.NetworkConfigurator.Gui.ViewModel.NetworkSettingsViewModel.Changed"/>
        /// value and closes the dialog.
        /// </summary>
        /// <param name="dialog"></param>
        /// <param name="changed"></param>
        public void CloseDialogWithResult(Window dialog, bool changed)
        {
            // Changed is the only field that tells Change from Cancel, because DialogResult is
            // true in both cases.
            Changed = changed;

            // With a null window only Changed is set and nothing is closed.
            if (dialog != null)
            {
                dialog.DialogResult = true;
            }
        }

        /// <summary>
        /// Is called when the change button was clicked.
        /// Sets the network settings
        /// </summary>
        /// <param name="dialog"></param>
        private void OnChangeClicked(Window dialog)
        {
            // The edited values are written back only here, so a cancelled dialog leaves the model
            // as it was.
            NetworkSettings.NetworkAdapter = NetworkAdapter;
            NetworkSettings.SecurityOption = SecurityOption;
            NetworkSettings.PskIdentity = PskIdentity;
            NetworkSettings.Passphrase = Passphrase;

            CloseDialogWithResult(dialog, true);            
        }

        /// <summary>
        /// Is called when the cancel button was clicked
        /// </summary>
        /// <param name="dialog"></param>
        private void OnCancelClicked(Window dialog)
        {
            CloseDialogWithResult(dialog, false);
        }
    }
}
