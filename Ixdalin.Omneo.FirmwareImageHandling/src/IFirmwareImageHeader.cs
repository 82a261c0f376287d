using System;

namespace Ixdalin.Omneo.FirmwareImageHandling
{
    /// <summary>
    /// Header in front of one component image in a firmware file.
    /// </summary>
    public interface IFirmwareImageHeader
    {
        /// <summary>
        /// Component number the image is for (the OcpComponent/OcaComponent value).
        /// </summary>
        UInt16 Component { get; }

        /// <summary>
        /// Version of the image, as "major.minor.build" (read with Version.TryParse).
        /// </summary>
        String Version { get; }

        /// <summary>
        /// Number of image bytes that follow the header.
        /// </summary>
        UInt32 ImageLength { get; }

        /// <summary>
        /// CRC-32 of the image bytes, handed to the uploader with the image.
        /// </summary>
        UInt32 Crc { get; }
    }
}
