namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.FpgaNIOS
{
    /// <summary>
    /// This enumeration has list of component to upload NIOS
    /// </summary>
    internal enum ExtendedOcaComponent
    {
        /// <summary>
        /// Numbering starts at 17, and each later value is one higher: 18, 19 and 20.
        /// </summary>
        NiosFPGA = 17,

        NiosBootLoader,

        NiosOSImage,

        NiosFileSystemOrApplication
    }
}
