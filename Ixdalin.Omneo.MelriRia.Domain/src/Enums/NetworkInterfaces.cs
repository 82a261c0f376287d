namespace Ixdalin.Omneo.MelriRia.Domain.Enums
{
    /// <summary>
    /// Network interface enum
    /// </summary>
    public enum NetworkInterfaces
    {
        /// <summary>
        /// Names which network interface of a device is meant.
        /// </summary>
        Primary,
        Secondary
    }
}
