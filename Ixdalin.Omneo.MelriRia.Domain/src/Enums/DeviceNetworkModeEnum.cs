namespace Ixdalin.Omneo.MelriRia.Domain.Enums
{
    /// <summary>
    ///  Device network mode enum
    /// </summary>
    public enum DeviceNetworkModeEnum
    {
        /// <summary>
        /// Represents none.
        /// </summary>
        None,

        /// <summary>
        /// Represents transparent.
        /// </summary>
        Transparent,

        /// <summary>
        /// Represents RSTP.
        /// </summary>
        RapidSpanningTree,
        /// <summary>
        /// Represents Glitch free audio.
        /// </summary>
        GlitchFreeAudio = 4
        ,
        // Spelling used by the business layer.
        Auto = None
    }
}
