namespace Ixdalin.Omneo.FirmwareUploadTool.Upload
{
    /// <summary>
    /// An uploader that uses the upload manager for discovery, connecting and service
    /// re-confirmation. The manager is set before the first upload step.
    /// </summary>
    public interface IFirmwareUploadManagerUser
    {
        /// <summary>
        /// Set the firmware upload manager
        /// </summary>
        void SetFirmwareUploadManager(IFirmwareUploadManager firmwareUploadManager);
    }
}
