/*
 * Defines numeric OAP component identifiers and a byte-sized code for the device's current mode.
 */
namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.OAP
{
    enum ExtendedOcpComponent
    {
        OAPDECTModule = 30,
        /// <summary>
        /// Derived as 30 + 1 = 31, so it follows any change to OAPDECTModule.
        /// </summary>
        OAPA8Module = OAPDECTModule + 1,
        OAPReboot = 67
    }

    enum OAPDeviceMode : byte
    {
        OAP_BOOTLOADER_MODE = 0,
        OAP_APPLICATION_MODE = 1,
        OAP_ERROR_MODE = 2
    }
}
