/*
 * Ties the REBOOT component to the OAP upload base class. The only behaviour added here is a
 * ComponentType that reports that fixed value, while disposal and uploading stay with OAPUploader.
 */
using System;

using Ixdalin.CAP.OCP.Data;


namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.OAP
{
    /// <summary>
    /// Reboot uploader class
    /// </summary>
    public class OAPReboot : OAPUploader, IFirmwareImageUploader
    {
        #region members

        // Name of the Class
        private const String OBJECT_NAME = "OAPRebootUploader";

        #endregion // members

        #region constructors and destructors

        public OAPReboot()
        {
        }

        public override OcpComponent ComponentType
        {
            get
            {
                // Reading the component after disposal throws, naming this uploader through
                // OBJECT_NAME.
                if (Disposed)
                    throw new ObjectDisposedException(OBJECT_NAME);

                return OcpComponent.REBOOT;
            }

            // Assigned values are dropped, so the component always reads as REBOOT.
            set
            {
            }
        }

        protected override void Dispose(Boolean disposing)
        {
            base.Dispose(disposing);
        }
        #endregion // methods
    }
}
