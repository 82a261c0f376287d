/*
 * Wraps an OCA firmware manager proxy with commands for updating an image on a device: start,
 * begin for one component, end, and a state query. Each method builds a method ID from the class
 * ID's field count and a fixed method index, then sends it on the session with
 * SendCommandWithResponse. Where a value comes back, the session's reader decodes one byte from it
 * into an enum.
 */
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Managers;
using Oca.Ocf;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Management;

namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.Okp
{
    internal sealed class OKPOCAFirmwareManagerProxy : OcaFirmwareManagerProxy
    {
        /// <summary>
        /// Class ID whose field count, four here, is the first part of every method ID built below.
        /// </summary>
        public static OcaClassID OKPOCAFirmwareManagerClassID = new OcaClassID(new OcaUint16[] {
                1,
                3,
                3,
                41008,
            }
        );

        /// <summary>
        /// Method indices, paired with the class ID's field count in each command.
        /// </summary>
        private static OcaUint16 START_OKP_IMAGE_UPDATE = 70;
        private static OcaUint16 BEGIN_OKP_ACTIVE_IMAGE_UPDATE = 71;
        private static OcaUint16 ADD_OKP_IMAGE_DATA = 72;
        private static OcaUint16 VERIFY_OKP_IMAGE_DATA = 73;
        private static OcaUint16 END_OKP_IMAGE_UPDATE = 74;
        private static OcaUint16 GET_OKP_STATE = 75;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sessionID">The OCA SessionID</param>
        public OKPOCAFirmwareManagerProxy(OcaSessionID sessionID)
            : base(sessionID)
        {
        }

        //// Uploader Start/Stop/Update Methods
        public OkpDeviceMode StartOKPImageUpdate()
        {
            // Error mode is the default result if the call fails, the return code is not 1, no
            // reader exists for the session, or the read fails.
            var okpDeviceMode = OkpDeviceMode.OKP_ERROR_MODE;
            var id = new OcaMethodID(OKPOCAFirmwareManagerClassID.FieldCount, START_OKP_IMAGE_UPDATE);
            OcaStatus status = SendCommandWithResponse(id, (byte)0, new OcaUint8[0], out var returnCode, out var value);
            // The reply is decoded only when the status is OK and the return code is exactly 1.
            if (status == OcaStatus.OCA_STATUS_OK && (byte)returnCode == 1)
            {
                int index = 0;
                OcaReader reader = OcaCommandHandlerController.Instance.GetReader(SessionID);
                if (reader != null && reader.Read(value, ref index, out OcaUint8 uint8))
                {
                    // The single byte read from the reply is cast straight to the mode enum.
                    okpDeviceMode = (OkpDeviceMode)(byte)uint8;
                }
            }
            return okpDeviceMode;
        }

        public OcaStatus BeginOKPImageUpdate(OcaComponent componentType)
        {
            // Stays unhandled when the session has no writer, so no command is sent.
            var status = OcaStatus.OCA_STATUS_UNHANDLED;
            var id = new OcaMethodID(OKPOCAFirmwareManagerClassID.FieldCount, BEGIN_OKP_ACTIVE_IMAGE_UPDATE);
            var indezx = 0;
            var writer = OcaCommandHandlerController.Instance.GetWriter(SessionID);
            if (writer != null)
            {
                // The writer sizes the buffer for one 16-bit value, and the component is sent as
                // the only parameter, hence the count of 1.
                var memoryStream = new OcaUint8[(uint)writer.GetSize((OcaUint16)(ushort)componentType)];
                writer.Write((OcaUint16)(ushort)componentType, memoryStream, ref indezx);
                status = SendCommandWithResponse(id, (byte)1, memoryStream, out var returnCode, out var value);
            }
            return status;
        }

        public OcaStatus EndOKPImageData()
        {
            var id = new OcaMethodID(OKPOCAFirmwareManagerClassID.FieldCount, END_OKP_IMAGE_UPDATE);
            // Takes no parameters and returns the reply status unchanged.
            return SendCommandWithResponse(id, (byte)0, new OcaUint8[0], out var returnCode, out var value);
        }

        /// <summary>
        /// This can be used to check the state of the OKP manager
        /// </summary>
        /// <returns>The state of the component.</returns>
        public OKPOCAFirmwareManagerState GetState()
        {
            // Error is the default result; the fallbacks are the same as in StartOKPImageUpdate.
            var state = OKPOCAFirmwareManagerState.Error;
            var id = new OcaMethodID(OKPOCAFirmwareManagerClassID.FieldCount, GET_OKP_STATE);
            var status = SendCommandWithResponse(id, (byte)0, new OcaUint8[0], out var returnCode, out var value);
            if (status == OcaStatus.OCA_STATUS_OK && (byte)returnCode == 1)
            {
                int index = 0;
                OcaReader reader = OcaCommandHandlerController.Instance.GetReader(SessionID);
                if (reader != null && reader.Read(value, ref index, out OcaUint8 uint8))
                {
                    state = (OKPOCAFirmwareManagerState)(byte)uint8;
                }
            }
            return state;
        }
    }
}
