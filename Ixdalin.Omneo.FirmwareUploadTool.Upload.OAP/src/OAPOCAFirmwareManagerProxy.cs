/*
 * Turns calls on an OCA firmware-manager subclass into typed methods over one session. Each method
 * builds a method ID from the shared class ID and its own index. It encodes its arguments with the
 * session's writer into a buffer that the writer sizes exactly, then sends it with
 * SendCommandWithResponse. Two queries decode one reply byte into an enum. No state is kept
 * between calls, so the order of start, begin, add, verify and end is left to the caller and the
 * device.
 */
using System.IO.Ports;

using Oca.Occ;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Management;
using Oca.Occ.DataTypes;
using Oca.Occ.Proxies;
using Oca.Ocf;
using Oca.Occ.Proxies.Managers;


namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.OAP
{
    internal sealed class OAPOCAFirmwareManagerProxy : OcaFirmwareManagerProxy
    {

        #region members
        /// <summary>
        /// Four 16-bit fields identify the class, and its FieldCount supplies the first part of
        /// every method ID built below.
        /// </summary>
        public static OcaClassID OAPOCAFirmwareManagerClassID = new OcaClassID(new OcaUint16((byte)1),  new OcaUint16((byte)3), new OcaUint16((byte)3), new OcaUint16((ushort)0xA044));

        /// <summary>
        /// Method indices within that class, each paired with the class ID's FieldCount when a call
        /// is made.
        /// </summary>
        private static OcaUint16 START_OAP_IMAGE_UPDATE     = new OcaUint16(0);
        private static OcaUint16 BEGIN_OAP_ACTIVE_IMAGE_UPDATE       = new OcaUint16(1);
        private static OcaUint16 ADD_OAP_IMAGE_DATA         = new OcaUint16(2);
        private static OcaUint16 VERIFY_OAP_IMAGE_DATA      = new OcaUint16(3);
        private static OcaUint16 END_OAP_IMAGE_UPDATE       = new OcaUint16(4);
        private static OcaUint16 GET_OAP_STATE              = new OcaUint16(5);
        #endregion // members

        public OAPOCAFirmwareManagerProxy( Oca.Occ.DataTypes.Framework.OcaSessionID sessionID )
            : base( sessionID )
        {
        }

        public OAPDeviceMode StartOAPImageUpdate()
        {
            // Stays OAP_ERROR_MODE unless a reply byte is read, so a failed send, a missing reader
            // or an unreadable reply all report error mode.
            OAPDeviceMode result = OAPDeviceMode.OAP_ERROR_MODE;
            OcaMethodID methodID = new OcaMethodID(OAPOCAFirmwareManagerClassID.FieldCount, START_OAP_IMAGE_UPDATE);
            OcaUint8 retVal;
            OcaUint8[] response;

            // The second argument is the number of encoded parameters: zero here, with an empty
            // buffer, and 2 or 1 in the calls that pack values.
            OcaStatus status = SendCommandWithResponse(methodID, (OcaUint8) 0, new OcaUint8[0], out retVal, out response);

            // A reply value is decoded only when the status is OK and retVal equals 1, and then
            // the first response byte becomes the mode.
            if (status == OcaStatus.OCA_STATUS_OK && (byte) retVal == 0x01)
            {
                OcaUint8 resultVal;
                int offset = 0;

                OcaReader reader = OcaCommandHandlerController.Instance.GetReader(SessionID);
                if (reader != null && reader.Read(response, ref offset, out resultVal))
                {
                    result = (OAPDeviceMode)((byte)resultVal);
                }
            }
            return result;
        }

        public OcaStatus BeginOAPImageUpdate(OcaComponent componentType, OcaUint32 length)
        {
            // Stays NOT_OK and nothing is sent if the session has no writer.
            OcaStatus result = OcaStatus.OCA_STATUS_NOT_OK;
            OcaMethodID methodID = new OcaMethodID(OAPOCAFirmwareManagerClassID.FieldCount, BEGIN_OAP_ACTIVE_IMAGE_UPDATE);
            // The component goes out as a 16-bit value, followed by the 32-bit total length.
            OcaUint16 signalNumber = (OcaUint16)((ushort)componentType);
            int offset = 0;

            OcaWriter writer = OcaCommandHandlerController.Instance.GetWriter(SessionID);
            if (writer != null)
            {
                // The GetSize results add up to the exact buffer length, and each Write advances
                // offset by ref, so the order of the writes is the order on the wire.
                OcaUint8[] param = new OcaUint8[writer.GetSize(signalNumber) + writer.GetSize(length)];

                writer.Write(signalNumber, param, ref offset);
                writer.Write(length, param, ref offset);

                OcaUint8[] response;
                OcaUint8 retVal;
                result = SendCommandWithResponse(methodID, (OcaUint8)0x2, param, out retVal, out response);
            }

            return result;
        }
        public OcaStatus AddOAPImageData(OcaUint32 id, OcaBlob imageData)
        {
            OcaStatus result = OcaStatus.OCA_STATUS_NOT_OK;
            OcaMethodID methodID = new OcaMethodID(OAPOCAFirmwareManagerClassID.FieldCount, ADD_OAP_IMAGE_DATA);
            int offset = 0;

            OcaWriter writer = OcaCommandHandlerController.Instance.GetWriter(SessionID);
            if (writer != null)
            {
                // The block id is followed by the blob's DataSize and then its bytes, yet the blob
                // counts as one parameter in the 0x2 passed below.
                OcaUint8[] param = new OcaUint8[writer.GetSize(id) + writer.GetSize(imageData.DataSize) + writer.GetSize(imageData.GetData())];

                writer.Write(id, param, ref offset);
                writer.Write(imageData.DataSize, param, ref offset);
                writer.Write(imageData.GetData(), param, ref offset);

                OcaUint8[] response;
                OcaUint8 retVal;
                result = SendCommandWithResponse(methodID, (OcaUint8)0x2, param, out retVal, out response);
            }

            return result;
        }

        public OcaStatus VerifyOAPImage(OcaBlob crc)
        {
            OcaStatus result = OcaStatus.OCA_STATUS_NOT_OK;

            OcaMethodID methodID = new OcaMethodID(OAPOCAFirmwareManagerClassID.FieldCount, VERIFY_OAP_IMAGE_DATA);
            int offset = 0;

            OcaWriter writer = OcaCommandHandlerController.Instance.GetWriter(SessionID);
            if (writer != null)
            {
                // Only the CRC blob is sent, again as its size followed by its bytes, so the
                // parameter count is 1.
                OcaUint8[] param = new OcaUint8[writer.GetSize(crc.DataSize) + writer.GetSize(crc.GetData())];
                
                writer.Write(crc.DataSize, param, ref offset);
                writer.Write(crc.GetData(), param, ref offset);

                OcaUint8 retVal;
                OcaUint8[] response;

                result = SendCommandWithResponse(methodID, (OcaUint8)0x1, param, out retVal, out response);
            }

            return result;
        }

        public OcaStatus EndOAPImageData()
        {
            OcaMethodID methodID = new OcaMethodID(OAPOCAFirmwareManagerClassID.FieldCount, END_OAP_IMAGE_UPDATE);
            OcaUint8 retVal;
            OcaUint8[] response;

            // Takes no parameters and returns the raw status without reading any reply value.
            OcaStatus status = SendCommandWithResponse(methodID, (OcaUint8)0, new OcaUint8[0], out retVal, out response);
            return status;
        }

        public OAPOCAFirmwareManagerState GetState()
        {
            OAPOCAFirmwareManagerState result = OAPOCAFirmwareManagerState.Error;
            OcaMethodID methodID = new OcaMethodID(OAPOCAFirmwareManagerClassID.FieldCount, GET_OAP_STATE);
            OcaUint8 retVal;
            OcaUint8[] response;

            OcaStatus status = SendCommandWithResponse(methodID, (OcaUint8)0, new OcaUint8[0], out retVal, out response);

            // Same rule as StartOAPImageUpdate: otherwise Error is returned.
            if (status == OcaStatus.OCA_STATUS_OK && (byte)retVal == 0x01)
            {
                OcaUint8 resultVal;
                int offset = 0;

                OcaReader reader = OcaCommandHandlerController.Instance.GetReader(SessionID);
                if (reader != null && reader.Read(response, ref offset, out resultVal))
                {
                    // The reply byte is cast straight to the state enum, so a value with no named
                    // member still passes through.
                    result = (OAPOCAFirmwareManagerState)((byte)resultVal);
                }
            }
            return result;
        }
    }
}
