/*
 * Sets up the basic-device TFTP uploader with the name "GuiImage" and the target
 * OmneoComponent.GuiProcessor1; all upload and disposal behaviour comes from the base class.
 */
using Ixdalin.Omneo.DataTypes;
using Ixdalin.Omneo.FirmwareUploadTool.Upload;

namespace Ixdalin.Tools.FirmwareUpdate.TftpUploadPlugin
{
    public class GuiProcessorUploader : TftpUploaderBasicDevice, IFirmwareImageUploader
    {
        public GuiProcessorUploader()
            : base("GuiImage", OmneoComponent.GuiProcessor1)
        {
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
