/*
 * Uses the reboot-and-reconnect upload flow for the ZYNQ component, with "ZynqImage" as the image
 * name. ReconnectTimeout is raised from the 120000 ms default to 300000 ms, which gives five
 * minutes to reconnect after the upgrade.
 */
using Ixdalin.Omneo.DataTypes;
using Ixdalin.Omneo.FirmwareUploadTool.Upload;
using System;

namespace Ixdalin.Tools.FirmwareUpdate.TftpUploadPlugin
{
    public class ZynqUploader : TftpUploaderOcaDevice, IFirmwareImageUploader
    {
        public ZynqUploader() : base("ZynqImage", OmneoComponent.ZYNQ)
        {
            ReconnectTimeout = 300000;
        }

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
