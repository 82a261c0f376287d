/*
 * Uses the basic-device upload flow for the VIDEO_IO component, with "VideoImage" as the image
 * name. A video processor update therefore ends after waiting for the operational state and
 * unlocking, and never reconnects.
 */
using System;
using Ixdalin.Omneo.DataTypes;
using Ixdalin.Omneo.FirmwareUploadTool.Upload;

namespace Ixdalin.Tools.FirmwareUpdate.TftpUploadPlugin
{
    public class VideoProcessorUploader : TftpUploaderBasicDevice, IFirmwareImageUploader
    {
        public VideoProcessorUploader() : base("VideoImage", OmneoComponent.VIDEO_IO)
        { }

        /// <summary>
        /// Disposes managed and unmanaged resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(Boolean disposing)
        {
            base.Dispose(disposing);
        }
    }

}
