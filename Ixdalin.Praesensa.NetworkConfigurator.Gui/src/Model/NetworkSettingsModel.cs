using Ixdalin.Praesensa.NetworkConfigurator.Gui.Common;

namespace Ixdalin.Praesensa.NetworkConfigurator.Gui.Model
{
    /// <summary>
    /// This model contains all settings made in the network settings dialog.
    /// </summary>
    public class NetworkSettingsModel
    {
        /// <summary>
        /// Sets or returns how the communication is secured.
        /// </summary>
        public SecurityOptions SecurityOption { get; set; }

        /// <summary>
        /// Sets or returns the selected network adapter.
        /// </summary>
        public uint? NetworkAdapter { get; set; }

        /// <summary>
        /// Sets or returns the PSK identity.
        /// </summary>
        public string PskIdentity { get; set; }

        /// <summary>
        /// Sets or returns the passphrase.
        /// </summary>
        public string Passphrase { get; set; }

        /// <summary>
        /// Creates a new network settings model instance.
        /// </summary>
        /// <param name="securityOption"></param>
        /// <param name="networkAdapter"></param>
        /// <param name="pskIdentity"></param>
        /// <param name="passphrase"></param>
        public NetworkSettingsModel(SecurityOptions securityOption, uint? networkAdapter,
            string pskIdentity, string passphrase)
        {
            // Holds the values only; it does not check them, so null identity or passphrase is
            // kept as given.
            SecurityOption = securityOption;
            NetworkAdapter = networkAdapter;
            PskIdentity = pskIdentity;
            Passphrase = passphrase;
        }
    }
}
