using System;
using Ixdalin.CAP.OCP.Data;
using Ixdalin.Omneo.Helpers;

namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.Okp
{
    /// <summary>
    /// OKP uploader for update FPGA
    /// </summary>
    public class OKPFPGA : OKPUploader, IFirmwareImageUploader, IDisposable, IFirmwareUploadManagerUser
    {
        #region INVARIANTS

        /// <summary>
        /// Object name
        /// </summary>
        private const String OBJECT_NAME = "OKPFPGAUploader";

        #endregion

        /// <summary>
        /// Component type of the uploaded
        /// </summary>
        public override OcpComponent ComponentType
        {
            get
            {
                // Once disposed, reading the component type throws.
                if (!Disposed)
                {
                    return OcpComponent.COMPONENT_OKPFPGA;
                }
                else
                {
                    throw new ObjectDisposedException(OBJECT_NAME);
                }
            }

            // Assignments are ignored; the component is always COMPONENT_OKPFPGA.
            set
            {
                // This field is read-only. It is set when the creation parameters are passed as this uploader will only support upload of FPGA images
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public OKPFPGA()
        {
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">true for dispose the image</param>
        protected override void Dispose(bool disposing)
        {
            // All cleanup is done by the base class.
            base.Dispose(disposing);
        }
    }
}
