/*
 * Ties the A8_1 component to the OAP upload base class. The only behaviour added here is a
 * ComponentType that reports that fixed value, while disposal and uploading stay with OAPUploader.
 */
using System;

using Ixdalin.Omneo.FirmwareUploadTool;
using Ixdalin.CAP.OCP.Data;


namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.OAP
{
    /// <summary>
    /// A8 module uploader class
    /// </summary>
    public class OAPA8Module : OAPUploader, IFirmwareImageUploader
    {
        #region members

        // Name of the Class
        private const String OBJECT_NAME = "OAPA8ModuleUploader";

        #endregion // members

        #region constructors and destructors

        public OAPA8Module()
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

                return OcpComponent.A8_1;
            }

            // Assigned values are dropped, so the component always reads as A8_1.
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
