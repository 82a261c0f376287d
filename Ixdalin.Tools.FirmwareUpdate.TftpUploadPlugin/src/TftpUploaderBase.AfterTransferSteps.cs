namespace Ixdalin.Tools.FirmwareUpdate.TftpUploadPlugin
{
    /// <summary>
    /// The steps after the transfer, which the basic device and the OCA device end differently.
    /// </summary>
    public abstract partial class TftpUploaderBase
    {
        /// <summary>
        /// Wait until the device has started rebooting into the new image.
        /// </summary>
        protected abstract void WaitForStateRebooting();

        /// <summary>
        /// Wait until the device is operational again.
        /// </summary>
        protected abstract void WaitForStateOperational();

        /// <summary>
        /// Connect again after the device has restarted with the new image.
        /// </summary>
        protected abstract void ConnectAfterUpgrade();
    }
}
