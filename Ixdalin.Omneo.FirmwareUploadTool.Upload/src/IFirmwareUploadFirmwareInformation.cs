using System;
using System.Collections.ObjectModel;
using Ixdalin.Omneo.FirmwareImageHandling;
using Oca.Occ.DataTypes.Framework;

namespace Ixdalin.Omneo.FirmwareUploadTool.Upload
{
    /// <summary>
    /// An uploader that wants the headers of the firmware file and the device's current versions.
    /// </summary>
    public interface IFirmwareUploadFirmwareInformation
    {
        /// <summary>
        /// Set the file header, the header of the image to upload and the current component versions
        /// of the device (key: the device's model ID).
        /// </summary>
        void SetFirmwareUploadFirmwareInformation(IFirmwareImageFileHeader header, IFirmwareImageHeader componentHeader,
                                                  ReadOnlyDictionary<UInt32, ReadOnlyCollection<OcaVersion>> currentVersion);
    }
}
