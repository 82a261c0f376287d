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
        ,
        // Spellings used by the GUI.
        Cancel = None,
        cancel = None,
        unicast = Unicast,
        UnDefined = UseGlobalSettings
    }
}
