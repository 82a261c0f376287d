/*
 * Sends the MCU2 image-update commands over the OCP firmware-manager class: begin, add a data
 * chunk, verify with a CRC, end, and a state query. Each method builds a small payload with
 * NetworkBinaryWriter, pairs it with a method ID under the base class's class ID, and sends it
 * through the inherited SendCommandWithResponse or SendCommand. The proxy keeps no state between
 * calls, so any order of begin, add, verify and end is left to the caller and the device.
 */
#region Used Modules

using Ixdalin.CAP.OCP.Data;
using Ixdalin.CAP.OCP.Proxies;
using Ixdalin.Omneo.Helpers;
#endregion

namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.MCU2
{
    internal sealed class MCU2FirmwareManagerProxy : OcpFirmwareManagerProxy
    {
        private static readonly OcpClassID MCU2FIRMWAREMANAGER_CLASSID = OcpFirmwareManagerProxy.ClassID;

        private const byte MCU2FIRMWAREMANAGER_BEGINMCU2IMAGEUPDATE_METHODID = 60;
        private const byte MCU2FIRMWAREMANAGER_ADDMCU2IMAGEDATA_METHODID = 61;
        private const byte MCU2FIRMWAREMANAGER_VERIFYMCU2IMAGE_METHODID = 62;
        private const byte MCU2FIRMWAREMANAGER_ENDMCU2IMAGEUPDATE_METHODID = 63;
        
        private const byte GET_STATE = 64;

        /// <summary>
        /// Values start at 0x40. GetState casts the returned byte straight to this type, so a byte
        /// outside this range still yields an enum value that has no named member.
        /// </summary>
        public enum OcpMCU2FirmwareManagerState
        {
            STATUS_UPDATING = 0x40,             //  64
            STATUS_ERROR = 0x41,                //  65
            STATUS_RESET = 0x42,                //  66
            STATUS_READY = 0x43,                //  67
            STATUS_RECEIVED = 0x44,             //  68
            STATUS_OPERATIONAL = 0x45           //  69
        };

        public MCU2FirmwareManagerProxy(SessionID sessionID) : base(sessionID, false, false) { }

         public OcpStatus BeginMCU2ImageUpdate()
        {
            var data = new byte[1];
            OcpMethodID method = new OcpMethodID(MCU2FIRMWAREMANAGER_CLASSID, MCU2FIRMWAREMANAGER_BEGINMCU2IMAGEUPDATE_METHODID);
            byte[] responsedData;
            OcpStatus response = SendCommandWithResponse(method, data, out responsedData);
            return response;
        }

        public bool AddMCU2ImageData(uint id, byte[] data)
         {
             // Seven header bytes (1 count, 4 id, 2 length) plus the chunk. For example, a
             // 256-byte chunk gives a 263-byte buffer, which the writes fill exactly.
             var writeData = new byte[2 + 1 + 2 + 2 + data.Length];
             byte[] responseData = null;

             NetworkBinaryWriter writer = new NetworkBinaryWriter(writeData);
             // The leading byte of each payload matches the count of values written after it: 3
             // here, 1 in VerifyMCU2Image, and 0 in the other commands.
             writer.Write((byte)3);
             writer.Write(id);
             writer.Write((ushort)data.Length);
            writer.Write(data, 0, data.Length);
             OcpMethodID method = new OcpMethodID(MCU2FIRMWAREMANAGER_CLASSID, MCU2FIRMWAREMANAGER_ADDMCU2IMAGEDATA_METHODID);
             OcpStatus response = SendCommandWithResponse(method, writeData, out responseData);
             // Any status other than OK maps to false, and the response bytes are ignored.
             if (response != OcpStatus.OCP_STATUS_OK)
                 return false;
             
             return true;
         }

        public OcpStatus VerifyMCU2Image(uint crc)
        {
            var data = new byte[2 + 1 + 2];
            NetworkBinaryWriter writer = new NetworkBinaryWriter(data);
            writer.Write((byte)1);
            writer.Write(crc);
            OcpMethodID method = new OcpMethodID(MCU2FIRMWAREMANAGER_CLASSID, MCU2FIRMWAREMANAGER_VERIFYMCU2IMAGE_METHODID);
            byte[] responsedData;
            OcpStatus response = SendCommandWithResponse(method, data, out responsedData);
            return response;
        }

         public bool EndMCU2ImageData()
         {
             OcpMethodID method = new OcpMethodID(MCU2FIRMWAREMANAGER_CLASSID, MCU2FIRMWAREMANAGER_ENDMCU2IMAGEUPDATE_METHODID);
             var data = new byte[1];
             
             NetworkBinaryWriter writer = new NetworkBinaryWriter(data);
             writer.Write((byte)0);

             // Sent without waiting for response data, so only the bool from SendCommand reports
             // the outcome.
             return SendCommand(method, data);
        }

        public OcpMCU2FirmwareManagerState GetState()
        {
            var state = OcpMCU2FirmwareManagerState.STATUS_ERROR;
            OcpMethodID method = new OcpMethodID(MCU2FIRMWAREMANAGER_CLASSID, GET_STATE);

            var data = new byte[1];
            NetworkBinaryWriter wrtier = new NetworkBinaryWriter(data);
            wrtier.Write((byte)0);

            byte[] responsedData;
            OcpStatus response = SendCommandWithResponse(method, data, out responsedData);

            if (response == OcpStatus.OCP_STATUS_OK)
            {
                // Takes the second response byte and skips byte 0. Any non-OK status leaves the
                // STATUS_ERROR default.
                state = (OcpMCU2FirmwareManagerState)responsedData[1];
            }

            return state;
        }
    }
}
