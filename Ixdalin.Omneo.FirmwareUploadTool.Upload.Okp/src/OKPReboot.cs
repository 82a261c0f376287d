using System;
using Ixdalin.CAP.OCP.Data;
using Ixdalin.Omneo.Helpers;

namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.Okp
{
    /// <summary>
    /// OKP Uploaded for Reboot
    /// This is only used to trigger a reboot
    /// </summary>
    public class OKPReboot : OKPUploader, IFirmwareImageUploader, IDisposable, IFirmwareUploadManagerUser
    {
        #region INVARIANTS

        /// <summary>
        /// Object name
        /// </summary>
        private const String OBJECT_NAME = "OKPRebootUploader";

        #endregion

        /// <summary>
        /// ComponentType of the uploader
        /// </summary>
        public override OcpComponent ComponentType
        {
            get
            {
                if (!Disposed)
                {
                    // A reboot component, so no image data is sent through this uploader.
                    return OcpComponent.COMPONENT_OKPREBOOT;
                }
                else
                {
                    throw new ObjectDisposedException(OBJECT_NAME);
                }
            }

            // Writes are ignored; the component is always COMPONENT_OKPREBOOT.
            set
            {
                // This field is read-only. This uploader is only used to trigger a reboot
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public OKPReboot()
        {
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">if disposing and no error -> true</param>
        protected override void Dispose(bool disposing)
        {
            // All cleanup is done by the base class.
            base.Dispose(disposing);
        }
    }
}
