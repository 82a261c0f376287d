/*
 * Ties the DECT component to the OAP upload base class. The only behaviour added here is a
 * ComponentType that reports that fixed value, while disposal and uploading stay with OAPUploader.
 */
using System;

using Ixdalin.CAP.OCP.Data;


namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.OAP
{
    /// <summary>
    /// DECTModuleUploader class
    /// </summary>
    public class OAPDECTModule : OAPUploader, IFirmwareImageUploader
    {
        #region members

        // Name of the Class
        private const String OBJECT_NAME = "OAPDectModuleUploader";

        #endregion // members

        #region constructors and destructors

        public OAPDECTModule()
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

                return OcpComponent.DECT;
            }

            // Assigned values are dropped, so the component always reads as DECT.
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
