namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.Okp
{
    /// <summary>
    /// Mode the OKP device reports on StartOKPImageUpdate over OCA (values as OKP_DEVICE_MODE over OCP).
    /// </summary>
    enum OkpDeviceMode : byte
    {
        OKP_BOOTLOADER_MODE = 0,
        OKP_APPLICATION_MODE = 1,
        OKP_ERROR_MODE = 2
    }
}
