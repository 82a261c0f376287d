/*
 * Sends the MCU2 image-update commands through the OCA firmware manager: begin for a component,
 * add an image chunk, verify with a CRC blob, end, and read the state. Each method forms a method
 * ID from this class ID's field count and a fixed index. It serializes its arguments with the
 * session's OcaWriter into a buffer sized up front by GetSize, then passes that buffer with a
 * parameter count to the inherited SendCommandWithResponse. Nothing is kept between calls, so
 * sequencing is up to the caller and the device.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Management;
using Oca.Occ.Proxies.Managers;
using Oca.Ocf;

namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.MCU2
{
    internal sealed class Mcu2OCAFirmwareManagerProxy : OcaFirmwareManagerProxy
    {
        /// <summary>
        /// Indices 3 to 6 and 9 pair with the class ID's field count to form each OcaMethodID.
        /// </summary>
        private static OcaUint16 BEGIN_MCU2_IMAGE_UPDATE = (OcaUint16)3;
        private static OcaUint16 ADD_MCU2_IMAGE_DATA = (OcaUint16)4;
        private static OcaUint16 VERIFY_MCU2_IMAGE_DATA = (OcaUint16)5;
        private static OcaUint16 END_MCU2_IMAGE_UPDATE = (OcaUint16)6;
        private static OcaUint16 GET_MCU2_STATE = (OcaUint16) 9;

        /// <summary>
        /// Four-level class ID. Its FieldCount (4) is the level given to every method ID in this
        /// proxy.
        /// </summary>
        public static OcaClassID Mcu2OCAFirmwareManagerClassID = new OcaClassID(
            new OcaUint16[]
            {
                (OcaUint16) 1,
                (OcaUint16) 3,
                (OcaUint16) 3,
                (OcaUint16) 0xa004
            }
        );

        public Mcu2OCAFirmwareManagerProxy(OcaSessionID sessionID) : base(sessionID)
        {
        }

        public OcaStatus BeginMCU2ImageUpdate(OcaComponent componentType)
        {
            OcaStatus status = OcaStatus.STATUS_UNDEFINED_ERROR;

            OcaMethodID methodId = new OcaMethodID(Mcu2OCAFirmwareManagerClassID.FieldCount, BEGIN_MCU2_IMAGE_UPDATE);
            OcaWriter writer = OcaCommandHandlerController.Instance.GetWriter(SessionID);
            int index = 0;
            // Without a writer for the session, nothing is sent and STATUS_UNDEFINED_ERROR is
            // returned.
            if (writer != null)
            {
                // The component enum goes on the wire as a 16-bit value, so the buffer is exactly
                // that value's size.
                OcaUint8[] data = new OcaUint8[writer.GetSize((OcaUint16)(ushort)componentType)];
                writer.Write((OcaUint16)(ushort)componentType, data, ref index);

                OcaUint8 responseStatus;
                OcaUint8[] response;

                // Count 1 covers the single component argument.
                status = SendCommandWithResponse(methodId, (OcaUint8)1, data, out responseStatus, out response);
            }

            return status;
        }

        public OcaStatus AddMCU2ImageData(OcaUint32 id, OcaBlob imageData)
        {
            OcaStatus status = OcaStatus.STATUS_UNDEFINED_ERROR;

            OcaMethodID methodId = new OcaMethodID(Mcu2OCAFirmwareManagerClassID.FieldCount, ADD_MCU2_IMAGE_DATA);
            OcaWriter writer = OcaCommandHandlerController.Instance.GetWriter(SessionID);
            int index = 0;
            if (writer != null)
            {
                // The buffer is the sum of the three encodings in write order: id, blob length,
                // blob bytes. The index advances through it on each Write.
                OcaUint8[] data = new OcaUint8[writer.GetSize(id) + writer.GetSize(imageData.DataSize) + writer.GetSize(imageData.GetData())];
                writer.Write(id, data, ref index);
                writer.Write(imageData.DataSize, data, ref index);
                writer.Write(imageData.GetData(), data, ref index);
                OcaUint8 responseStatus;
                OcaUint8[] response;

                // Count 2 covers the id and the blob, which is written as its length and then its
                // bytes.
                status = SendCommandWithResponse(methodId, (OcaUint8)2, data, out responseStatus, out response);
            }

            return status;
        }

        public OcaStatus VerifyMCU2Image(OcaBlob crc)
        {
            OcaStatus status = OcaStatus.STATUS_UNDEFINED_ERROR;

            OcaMethodID methodId = new OcaMethodID(Mcu2OCAFirmwareManagerClassID.FieldCount, VERIFY_MCU2_IMAGE_DATA);
            OcaWriter writer = OcaCommandHandlerController.Instance.GetWriter(SessionID);
            int index = 0;
            if (writer != null)
            {
                // The CRC is sent as a blob, written as its length and then its bytes.
                OcaUint8[] data = new OcaUint8[writer.GetSize(crc.DataSize) + writer.GetSize(crc.GetData())];
                
                writer.Write(crc.DataSize, data, ref index);
                writer.Write(crc.GetData(), data, ref index);

                OcaUint8 responseStatus;
                OcaUint8[] response;

                status = SendCommandWithResponse(methodId, (OcaUint8)1, data, out responseStatus, out response);
            }

            return status;
        }

        public OcaStatus EndMCU2ImageData()
        {
            OcaMethodID methodId = new OcaMethodID(Mcu2OCAFirmwareManagerClassID.FieldCount, END_MCU2_IMAGE_UPDATE);

            OcaUint8 responseStatus;
            OcaUint8[] response;
            // No arguments are sent, so the count is 0 and the buffer is empty.
            OcaStatus status = SendCommandWithResponse(methodId, (OcaUint8)0, new OcaUint8[] { }, out responseStatus, out response);

            return status;
        }

        public OcpMCU2FirmwareManagerState GetState()
        {
            // Error is returned unless the status is STATUS_OK, the response status byte is 1, a
            // reader exists and the read succeeds.
            OcpMCU2FirmwareManagerState state = OcpMCU2FirmwareManagerState.Error;

            OcaMethodID methodId = new OcaMethodID(Mcu2OCAFirmwareManagerClassID.FieldCount, GET_MCU2_STATE);

            OcaUint8 responseStatus;
            OcaUint8[] responseData = null;
            OcaStatus response = SendCommandWithResponse(methodId, (OcaUint8)0, new OcaUint8[] { }, out responseStatus, out responseData);

            if (response == OcaStatus.STATUS_OK && (byte)responseStatus == 1)
            {
                OcaUint8 reportedState;
                int index = 0;
                OcaReader reader = OcaCommandHandlerController.Instance.GetReader(SessionID);
                if (reader != null)
                {
                    // Reads one OcaUint8 from the start of the response. The byte is cast
                    // unchecked, so an unknown value still becomes a state.
                    bool isRead = reader.Read(responseData, ref index, out reportedState);
                    if (isRead)
                        state = (OcpMCU2FirmwareManagerState) (byte) reportedState;
                }
            }

            return state;
        }
    }
}
