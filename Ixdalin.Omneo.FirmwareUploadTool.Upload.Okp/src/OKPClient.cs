using System;
using Ixdalin.CAP.OCP.Data;
using Ixdalin.Omneo.Helpers;

namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.Okp
{
    /// <summary>
    /// Uploder for update the OKP client
    /// </summary>
    public class OKPClient : OKPUploader, IFirmwareImageUploader, IDisposable, IFirmwareUploadManagerUser
    {
        #region INVARIANTS

        /// <summary>
        /// Object name
        /// </summary>
        private const String OBJECT_NAME = "OKPClientUploader";

        #endregion

        /// <summary>
        /// Components type
        /// </summary>
        public override OcpComponent ComponentType
        {
            get
            {
                if (!Disposed)
                {
                    // The target depends on the mode found at startup. A device found in the
                    // bootloader gets a bootloader image; otherwise the application image is
                    // targeted.
                    return StartedUpInBootloader ? OcpComponent.COMPONENT_OKPBOOTLOADER : OcpComponent.COMPONENT_OKPAPPLICATION;
                }
                else
                {
                    throw new ObjectDisposedException(OBJECT_NAME);
                }
            }

            // Writes are ignored; StartedUpInBootloader alone decides the value.
            set
            {
                // This field is read-only. The component type is determined on initialisation by querying the firmware manager and checking what mode the device is in
            }
        }

        /// <summary>
        /// Constructur
        /// </summary>
        public OKPClient()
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
