/*
 * Gives four NIOS components fixed numeric values, 17 through 20, in order.
 */
namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.FpgaNIOS
{
    internal enum ExtendedOcpComponent
    {
        NiosFPGA = 17,

        NiosBootLoader = 18,

        NiosOSImage = 19,

        NiosFileSystemOrApplication = 20,
    }
}
