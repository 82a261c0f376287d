using System;

namespace Ixdalin.Omneo.FirmwareImageHandling
{
    /// <summary>
    /// Header at the start of a firmware file; it is followed by ComponentCount component images.
    /// </summary>
    public interface IFirmwareImageFileHeader
    {
        /// <summary>
        /// Version of the file layout.
        /// </summary>
        UInt16 FormatVersion { get; }

        /// <summary>
        /// Version of the whole firmware package, as "major.minor.build".
        /// </summary>
        String Version { get; }

        /// <summary>
        /// Number of component images in the file.
        /// </summary>
        UInt16 ComponentCount { get; }
    }
}
