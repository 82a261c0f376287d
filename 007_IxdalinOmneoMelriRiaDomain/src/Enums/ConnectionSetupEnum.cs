namespace Ixdalin.Omneo.MelriRia.Domain.Enums
{
    /// <summary>
    /// Network setup enum
    /// </summary>
    public enum ConnectionSetupEnum
    {
        /// <summary>
        /// Selects how flows are set up; UseGlobalSettings defers the choice.
        /// </summary>
        Unicast,
        Multicast,
        UseGlobalSettings,
        None
    }
}
