namespace Ixdalin.Praesensa.NetworkConfigurator.Library
{
    /// <summary>
    /// Network mode modes of operation
    /// </summary>
    public enum NetworkMode
    {
        /// <summary>
        /// Unknown parameter
        /// </summary>
        Unknown,

        /// <summary>
        /// IP settings are automatically assigned from the link-local range
        /// </summary>
        LinkLocal,

        /// <summary>
        /// Use DHCP (we don't care what the IP settings are)
        /// </summary>
        Dhcp,

        /// <summary>
        /// Use static IP settings
        /// </summary>
        Static
    }
}
