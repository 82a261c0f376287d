using System;

namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.OAP
{
    /// <summary>
    /// Proxy class for FirmwareManager class
    /// </summary>
    internal sealed class OAPFirmwareManagerProxy : Ixdalin.CAP.OCP.Proxies.OcpFirmwareManagerProxy
    {
        #region enums

        /// <summary>
        /// Device update states as returned by GetState; the numbering starts at 64, so a raw byte
        /// outside 64..69 casts to an unnamed value rather than failing.
        /// </summary>
        public enum OcpOAPFirmwareManagerState : int
        {
            STATUS_UPDATING = 64,
            STATUS_ERROR = 65,
            STATUS_RESET = 66,
            STATUS_READY = 67,
            STATUS_RECEIVED = 68,
            STATUS_OPERATIONAL = 69,
        }

        #endregion // enums

        #region members

        /// <summary>
        /// Firmware manager class ID extended by sub-class 2; all method IDs below are resolved
        /// against this sub-class, not the base firmware manager.
        /// </summary>
        private static readonly Ixdalin.CAP.OCP.Data.OcpClassID OAPFIRMWAREMANAGER_CLASSID =
                         Ixdalin.CAP.OCP.Proxies.OcpFirmwareManagerProxy.ClassID.GetSubClassID((byte)2);

        private const byte OAPFIRMWAREMANAGER_BEGINOAPCOMPONENTUPDATE_METHODID = 0x01;
        private const byte OAPFIRMWAREMANAGER_ADDOAPIMAGEDATA_METHODID = 0x02;
        private const byte OAPFIRMWAREMANAGER_VERIFYOAPIMAGE_METHODID = 0x03;
        private const byte OAPFIRMWAREMANAGER_ENDOAPIMAGEUPDATE_METHODID = 0x04;
        /// <summary>
        /// Used both as the method ID and as the initial byte of the GetState command buffer.
        /// </summary>
        private const byte GET_STATE = 5;

        #endregion // members

        #region constructors and destructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sessionID">Session to execute commands on.</param>
        public OAPFirmwareManagerProxy(Ixdalin.CAP.OCP.Data.SessionID sessionID)
            : base(sessionID, false, false)
        { }

        #endregion // constructors and destructors
        /// <summary>
        /// This method starts the update of a component.
        /// NOTE: You shall use the OCP application proxy for this (SessionID)
        /// </summary>
        /// <param name="Component">The component to update</param>
        /// <param name="size">The image; its length is sent as the number of bytes</param>
        /// <returns>OcpStatus indicating success or failure</returns>
        public Ixdalin.CAP.OCP.Data.OcpStatus BeginOAPComponentUpdate(
            Ixdalin.CAP.OCP.Data.OcpComponent Component,
            byte[] size)
        {

            Ixdalin.Omneo.Helpers.NetworkBinaryWriter nbwDocFile = null;
            Ixdalin.CAP.OCP.Data.OcpMethodID methodID = new Ixdalin.CAP.OCP.Data.OcpMethodID(
                OAPFIRMWAREMANAGER_CLASSID, OAPFIRMWAREMANAGER_BEGINOAPCOMPONENTUPDATE_METHODID);
            byte[] readResponse;
            // Layout: one leading byte, a 16-bit component and a 32-bit image length, 7 bytes in
            // all; the writer fills exactly this buffer.
            byte[] cmdBuffer = new byte[sizeof(byte) + sizeof(UInt16) + sizeof(UInt32)];

            try
            {
                nbwDocFile = new Ixdalin.Omneo.Helpers.NetworkBinaryWriter(cmdBuffer);
                // The leading byte written first in every command here differs per method (2, 3,
                // 1, 0); keep each value with its method.
                nbwDocFile.Write((byte)2);
                nbwDocFile.Write((UInt16)Component);
                // Only the length of the image is sent here; the bytes themselves follow through
                // AddOAPImageData.
                nbwDocFile.Write((UInt32)size.Length);

                // The response payload is ignored; only the status reaches the caller.
                return this.SendCommandWithResponse(methodID, cmdBuffer, out readResponse);
            }
            finally
            {
                // Always close!
                if (nbwDocFile != null)
                {
                    nbwDocFile.Close();
                }
            }
        }
        /// <summary>
        /// This method sends a block of image data to the device.
        /// NOTE: You shall use the OCP application proxy for this (SessionID)
        /// </summary>
        /// <param name="id">Id of the data block</param>
        /// <param name="data">The update data</param>
        /// <returns>true on success, false otherwise</returns>
        public bool AddOAPImageData(uint id, byte[] data)
        {

            Ixdalin.Omneo.Helpers.NetworkBinaryWriter nbwDocFile = null;
            Ixdalin.CAP.OCP.Data.OcpMethodID methodID = new Ixdalin.CAP.OCP.Data.OcpMethodID(
                OAPFIRMWAREMANAGER_CLASSID, OAPFIRMWAREMANAGER_ADDOAPIMAGEDATA_METHODID);
            // Header of 7 bytes (byte, 32-bit id, 16-bit length) plus the chunk, so a 1024-byte
            // chunk gives 1031 bytes.
            byte[] cmdBuffer = new byte[sizeof(byte) + sizeof(UInt32) + sizeof(UInt16) +
                                                    data.Length];

            byte[] readResponse;
            Ixdalin.CAP.OCP.Data.OcpStatus status;

            try
            {
                nbwDocFile = new Ixdalin.Omneo.Helpers.NetworkBinaryWriter(cmdBuffer);
                nbwDocFile.Write((byte)3);
                nbwDocFile.Write((UInt32)id);
                // The length is cut to 16 bits, so a chunk of 65536 bytes or more is announced
                // with a wrong length while its full data is still written.
                nbwDocFile.Write((UInt16)data.Length);
                nbwDocFile.Write(data, 0, data.Length);

                status = this.SendCommandWithResponse(methodID, cmdBuffer, out readResponse);
            }
            finally
            {
                // Always close!
                if (nbwDocFile != null)
                {
                    nbwDocFile.Close();
                }
            }

            // Any status other than STATUS_OK, including a non-error one, is reported as false.
            if (status == Ixdalin.CAP.OCP.Data.OcpStatus.STATUS_OK)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This method lets the device verify the received image.
        /// NOTE: You shall use the OCP application proxy for this (SessionID)
        /// </summary>
        /// <param name="crc">CRC of the image data.</param>
        /// <returns>OcpStatus indicating success or failure</returns>
        public Ixdalin.CAP.OCP.Data.OcpStatus VerifyOAPImage(uint crc)
        {
            Ixdalin.Omneo.Helpers.NetworkBinaryWriter nbwDocFile = null;
            Ixdalin.CAP.OCP.Data.OcpMethodID methodID = new Ixdalin.CAP.OCP.Data.OcpMethodID(
                OAPFIRMWAREMANAGER_CLASSID, OAPFIRMWAREMANAGER_VERIFYOAPIMAGE_METHODID);
            // One leading byte plus the 32-bit CRC, 5 bytes.
            byte[] cmdBuffer = new byte[sizeof(byte) + sizeof(UInt32)];
            byte[] readResponse;
            Ixdalin.CAP.OCP.Data.OcpStatus status;

            try
            {
                nbwDocFile = new Ixdalin.Omneo.Helpers.NetworkBinaryWriter(cmdBuffer);
                nbwDocFile.Write((byte)1);
                nbwDocFile.Write(crc);

                status = this.SendCommandWithResponse(methodID, cmdBuffer, out readResponse);
            }
            finally
            {
                // Always close!
                if (nbwDocFile != null)
                {
                    nbwDocFile.Close();
                }
            }

            return status;
        }

        /// <summary>
        /// This method ends the image update.
        /// NOTE: You shall use the OCP application proxy for this (SessionID)
        /// </summary>
        /// <returns>true on success, false otherwise</returns>
        public bool EndOAPImageData()
        {
            Ixdalin.CAP.OCP.Data.OcpMethodID methodID = new Ixdalin.CAP.OCP.Data.OcpMethodID(
                OAPFIRMWAREMANAGER_CLASSID, OAPFIRMWAREMANAGER_ENDOAPIMAGEUPDATE_METHODID);

            byte[] cmdBuffer = new byte[sizeof(byte)];
            Ixdalin.Omneo.Helpers.NetworkBinaryWriter nbwDocFile = null;

            try
            {
                nbwDocFile = new Ixdalin.Omneo.Helpers.NetworkBinaryWriter(cmdBuffer);
                // The buffer is filled and the writer closed before sending; the command goes out
                // with SendCommand, which expects no response data.
                nbwDocFile.Write((byte)0);
            }
            finally
            {
                // Always close!
                if (nbwDocFile != null)
                {
                    nbwDocFile.Close();
                }
            }

            return this.SendCommand(methodID, cmdBuffer);
        }
        /// <summary>
        /// Reads the device update state; returns STATUS_ERROR when the command fails.
        /// </summary>
        public OcpOAPFirmwareManagerState GetState()
        {
            // The preset GET_STATE byte is overwritten with 0 by the writer below, so the device
            // receives a single zero byte.
            byte[] cmd = new byte[] { GET_STATE };
            byte[] result;
            OcpOAPFirmwareManagerState state = OcpOAPFirmwareManagerState.STATUS_ERROR;

            Ixdalin.CAP.OCP.Data.OcpMethodID methodId = new Ixdalin.CAP.OCP.Data.OcpMethodID(OAPFIRMWAREMANAGER_CLASSID, GET_STATE);

            Ixdalin.Omneo.Helpers.NetworkBinaryWriter nbwDocFile = null;

            try
            {
                nbwDocFile = new Ixdalin.Omneo.Helpers.NetworkBinaryWriter(cmd);
                nbwDocFile.Write((byte)0);
                Ixdalin.CAP.OCP.Data.OcpStatus status = this.SendCommandWithResponse(methodId, cmd, out result);
                if (status == Ixdalin.CAP.OCP.Data.OcpStatus.STATUS_OK)
                {
                    // The state is taken from the second response byte; a response shorter than 2
                    // bytes throws here.
                    state = (OcpOAPFirmwareManagerState)(result[1]);
                }
            }
            finally
            {
                // Always close!
                if (nbwDocFile != null)
                {
                    nbwDocFile.Close();
                }
            }
            return state;
        }
    }
}
