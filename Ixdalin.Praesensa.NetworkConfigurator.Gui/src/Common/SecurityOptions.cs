namespace Ixdalin.Praesensa.NetworkConfigurator.Gui.Common
{
    /// <summary>
    /// All options how the communication with the praesensa device could be secured.
    /// </summary>
    public enum SecurityOptions
    {
        /// <summary>
        /// Member order sets the underlying values 0, 1 and 2, so reordering changes any stored
        /// numbers.
        /// </summary>
        Unsecure,
        SecureDefault,
        Secure
    }
}
