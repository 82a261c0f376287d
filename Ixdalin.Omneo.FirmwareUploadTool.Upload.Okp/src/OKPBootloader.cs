using System;
using Ixdalin.CAP.OCP.Data;
using Ixdalin.Omneo.Helpers;

namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.Okp
{
    /// <summary>
    /// OKP Uploaded for Boot loader
    /// </summary>
    public class OKPBootloader : OKPUploader, IFirmwareImageUploader, IDisposable, IFirmwareUploadManagerUser
    {
        #region INVARIANTS

        /// <summary>
        /// Object name
        /// </summary>
        private const String OBJECT_NAME = "OKPBootloaderUploader";

        #endregion

        /// <summary>
        /// ComponentType of the uploader
        /// </summary>
        public override OcpComponent ComponentType
        {
            get
            {
                // Once disposed, reading the component type throws rather than returning a value.
                if (!Disposed)
                {
                    return OcpComponent.COMPONENT_OKPBOOTLOADER;
                }
                else
                {
                    throw new ObjectDisposedException(OBJECT_NAME);
                }
            }

            // Writes are ignored on purpose; this uploader always reports the bootloader
            // component.
            set
            {
                // This field is read-only. It is set when the creation parameters are passed as this uploader will only support upload of Bootloader images
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public OKPBootloader()
        {
        }

        /// <summary>
        /// override
        /// </summary>
        /// <param name="disposing">true for dispose</param>
        protected override void Dispose(bool disposing)
        {
            // All cleanup is done by OKPUploader.
            base.Dispose(disposing);
        }
    }
}
