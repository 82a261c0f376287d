using System;

namespace Ixdalin.Omneo.MelriRia.Domain.Enums
{
    /// <summary>
    /// Enumerates the various device types.
    /// </summary>
    [Flags]
    public enum DeviceTypes
    {
        /// <summary>
        /// Invalid device type.
        /// </summary>
        Invalid,
        /// <summary>
        /// Represents the Omneo device mode.
        /// </summary>
        Omneo,
        /// <summary>
        /// Represents the Dante device Mode.
        /// </summary>
        Dante
        ,
        // Spellings used by the business layer.
        None = Invalid,
        NONE = Invalid,
        OMNEO = Omneo,
        REAL = Omneo,
        OmneoAudioDevice = Omneo,
        DANTE_ONLY = Dante,
        VIRTUAL = Dante,
        MelriRialer = Dante
    }
}
