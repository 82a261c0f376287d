using Ixdalin.CAP.OCP.Data;
using Ixdalin.CAP.OCP.Proxies;
using Ixdalin.Omneo.Helpers;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Management;
using Oca.Occ.Proxies.Managers;
using Oca.Ocf;

namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.Okp
{
    /// <summary>
    /// This class is a proxy for the OKP firmware manager on a device over OCP
    /// </summary>
    internal sealed class OKPFirmwareManagerProxy : OcpFirmwareManagerProxy
    {
        #region Constants

        /// <summary>
        /// OKPFIRMWAREMANAGER_CLASSID
        /// </summary>
        private static readonly OcpClassID OKPFIRMWAREMANAGER_CLASSID = ClassID;

        /// <summary>
        /// OKPFIRMWAREMANAGER_STARTOKPIMAGEUPDATE_METHODID
        /// </summary>
        private const byte OKPFIRMWAREMANAGER_STARTOKPIMAGEUPDATE_METHODID = 70;

        /// <summary>
        /// OKPFIRMWAREMANAGER_BEGINOKPCOMPONENTUPDATE_METHODID
        /// </summary>
        private const byte OKPFIRMWAREMANAGER_BEGINOKPCOMPONENTUPDATE_METHODID = 71;

        /// <summary>
        /// OKPFIRMWAREMANAGER_ADDOKPIMAGEDATA_METHODID
        /// </summary>
        private const byte OKPFIRMWAREMANAGER_ADDOKPIMAGEDATA_METHODID = 72;

        /// <summary>
        /// OKPFIRMWAREMANAGER_VERIFYOKPIMAGE_METHODID
        /// </summary>
        private const byte OKPFIRMWAREMANAGER_VERIFYOKPIMAGE_METHODID = 73;

        /// <summary>
        /// OKPFIRMWAREMANAGER_ENDOKPIMAGEUPDATE_METHODID
        /// </summary>
        private const byte OKPFIRMWAREMANAGER_ENDOKPIMAGEUPDATE_METHODID = 74;

        /// <summary>
        /// GET_STATE
        /// </summary>
        private const byte GET_STATE = 75;
        #endregion

        /// <summary>
        /// OKP Device mode
        /// </summary>
        public enum OKP_DEVICE_MODE
        {
            /// <summary />
            OKP_BOOTLOADER_MODE,
            /// <summary />
            OKP_APPLICATION_MODE,
            /// <summary />
            OKP_ERROR_MODE
        }

        /// <summary>
        /// OCA OKP Firmware Manager module
        /// </summary>
        public enum OcpOKPFirmwareManagerState
        {
            /// <summary />
            STATUS_UPDATING = 64,
            /// <summary />
            STATUS_ERROR,
            /// <summary />
            STATUS_RESET,
            /// <summary />
            STATUS_READY,
            /// <summary />
            STATUS_RECEIVED,
            /// <summary />
            STATUS_OPERATIONAL,
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sessionID">The OCP SessionID</param>
        public OKPFirmwareManagerProxy(SessionID sessionID)
            : base(sessionID, false, false)
        {
        }

        /// <summary>
        /// This is called prior to BeginOKPComponentUpdate to set the desired boot mode.
        /// </summary>
        /// <returns>The boot mode: OKP_BOOTLOADER_MODE, OKP_APPLICATION_MODE or OKP_ERROR_MODE.</returns>
        public OKP_DEVICE_MODE StartOKPImageUpdate()
        {
            // Holds only the parameter-count byte, since this method takes no parameters.
            var commandData = new byte[1];
            byte[] returnData = null;

            // Stays OKP_ERROR_MODE unless the device answers with STATUS_OK, so a failed call
            // reads as an error mode rather than a valid one.
            var okpDeviceMode = OKP_DEVICE_MODE.OKP_ERROR_MODE;
            NetworkBinaryWriter w = null;

            try
            {
                w = new NetworkBinaryWriter(commandData);
                // Number of parameters
                w.Write((byte)0);

                var methodID = new OcpMethodID(OKPFIRMWAREMANAGER_CLASSID, OKPFIRMWAREMANAGER_STARTOKPIMAGEUPDATE_METHODID);
                // Blocks for the reply; the status decides whether returnData is read at all.
                var status = SendCommandWithResponse(methodID, commandData, out returnData);

                if (status == OcpStatus.STATUS_OK)
                {
                    // Reads byte 1 of the reply as the mode. Byte 0 is taken to be a count, the
                    // same way every command here starts with a parameter-count byte. The value is
                    // cast without a range check, so an unknown byte gives an undefined enum
                    // value.
                    okpDeviceMode = (OKP_DEVICE_MODE)returnData[1];
                }
            }
            finally
            {
                // Closed in finally so the writer is released even when sending throws.
                if (w != null)
                {
                    w.Close();
                }
            }
            return okpDeviceMode;
        }

        /// <summary>
        /// This is called to be begin an update to the passed component.
        /// </summary>
        /// <param name="Component">Component to update</param>
        /// <returns>OK (0) if started</returns>
        public OcpStatus BeginOKPComponentUpdate(OcpComponent Component)
        {
            // One count byte plus a two-byte component value, so 3 bytes in all.
            var commandData = new byte[3];
            byte[] returnData = null;
            OcpStatus status;
            NetworkBinaryWriter w = null;

            try
            {
                w = new NetworkBinaryWriter(commandData);
                // Number of parameters
                w.Write((byte)1);
                // parameter
                w.Write((ushort)Component);

                var methodID = new OcpMethodID(OKPFIRMWAREMANAGER_CLASSID, OKPFIRMWAREMANAGER_BEGINOKPCOMPONENTUPDATE_METHODID);
                status = SendCommandWithResponse(methodID, commandData, out returnData);
            }
            finally
            {
                if (w != null)
                {
                    w.Close();
                }
            }
            return status;
        }

        /// <summary>
        /// This is called to send a block of data.
        /// </summary>
        /// <param name="id">Address of the block (offset)</param>
        /// <param name="data">Data to send</param>
        /// <returns>True if added</returns>
        public bool AddOKPImageData(uint id, byte[] data)
        {
            // Seven header bytes come before the payload: one count byte, a four-byte id and a
            // two-byte length. A 512-byte block therefore needs 519 bytes.
            var commandData = new byte[7 + data.Length];
            byte[] returnData = null;
            OcpStatus status;
            NetworkBinaryWriter w = null;

            try
            {
                w = new NetworkBinaryWriter(commandData);
                // Number of parameters
                w.Write((byte)3);
                // Block ID (offset)
                w.Write(id);
                // Length
                w.Write((ushort)data.Length);
                // Data
                w.Write(data, 0, data.Length);

                var methodID = new OcpMethodID(OKPFIRMWAREMANAGER_CLASSID, OKPFIRMWAREMANAGER_ADDOKPIMAGEDATA_METHODID);
                status = SendCommandWithResponse(methodID, commandData, out returnData);

            }
            finally
            {
                if (w != null)
                {
                    w.Close();
                }
            }
            // Any status other than STATUS_OK, including transport failures, comes back as false
            // with no further detail.
            return status == OcpStatus.STATUS_OK ? true : false;
        }

        /// <summary>
        /// This is called at the end of an upate to verify the crc of the passed data.
        /// </summary>
        /// <param name="crc">CRC of the data sent</param>
        /// <returns>OK (0) if verified</returns>
        public OcpStatus VerifyOKPImage(uint crc)
        {
            // One count byte plus a four-byte CRC, so 5 bytes in all.
            var commandData = new byte[5];
            OcpStatus status;
            byte[] returnData;
            NetworkBinaryWriter w = null;

            try
            {
                w = new NetworkBinaryWriter(commandData);

                // Number of parameters
                w.Write((byte)1);
                // CRC of data uploaded
                w.Write(crc);

                var methodID = new OcpMethodID(OKPFIRMWAREMANAGER_CLASSID, OKPFIRMWAREMANAGER_VERIFYOKPIMAGE_METHODID);
                // Returns the raw status so callers can tell a CRC mismatch apart from other
                // failures.
                status = SendCommandWithResponse(methodID, commandData, out returnData);
            }
            finally
            {
                if (w != null)
                {
                    w.Close();
                }
            }
            return status;
        }

        /// <summary>
        /// This is called to conclude the update.
        /// </summary>
        /// <returns>true if successful</returns>
        public bool EndOKPImageData()
        {
            var methodID = new OcpMethodID(OKPFIRMWAREMANAGER_CLASSID, OKPFIRMWAREMANAGER_ENDOKPIMAGEUPDATE_METHODID);
            var commandData = new byte[1];
            NetworkBinaryWriter w = null;

            try
            {
                w = new NetworkBinaryWriter(commandData);
                // Number of parameters
                w.Write((byte)0);
            }
            finally
            {
                if (w != null)
                {
                    w.Close();
                }
            }
            // Sent only after the writer is closed. Unlike the other commands this one does not
            // wait for a response payload; only SendCommand's bool is returned.
            return SendCommand(methodID, commandData);
        }

        /// <summary>
        /// This can be used to check the state of the OKP manager
        /// </summary>
        /// <returns>The state of the component.</returns>
        public OcpOKPFirmwareManagerState GetState()
        {
            var commandData = new byte[1];
            byte[] returnData;

            // The default is STATUS_ERROR, so an unanswered or failed query reports an error
            // state.
            var state = OcpOKPFirmwareManagerState.STATUS_ERROR;
            var methodID = new OcpMethodID(OKPFIRMWAREMANAGER_CLASSID, GET_STATE);
            NetworkBinaryWriter w = null;

            try
            {
                w = new NetworkBinaryWriter(commandData);
                w.Write((byte)0);
            }
            finally
            {
                if (w != null)
                {
                    w.Close();
                }
            }

            // The command is sent outside the try block, so a send failure is not masked by the
            // writer cleanup.
            var status = SendCommandWithResponse(methodID, commandData, out returnData);

            if (status == OcpStatus.STATUS_OK)
            {
                // Byte 1 of the reply holds the state. The enum starts at 64, so the device is
                // expected to reply with values from 64 to 69.
                state = (OcpOKPFirmwareManagerState)returnData[1];
            }

            return state;
        }
    }
}
