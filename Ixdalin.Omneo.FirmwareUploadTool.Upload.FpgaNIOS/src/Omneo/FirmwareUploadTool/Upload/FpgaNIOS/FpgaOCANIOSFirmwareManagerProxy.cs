/*
 * Sends vendor-specific firmware-manager commands over an OCA session to stage, describe, verify
 * and finish a NIOS image update and to read the device's update state. Each method builds a
 * method ID from the class ID's field count and its own method index, then serializes its
 * arguments with the writer registered for this session. Finally it calls SendCommandWithResponse.
 * When no writer is available, the methods that need one skip sending and return ProcessingFailed.
 * Only the returned status is kept; the response bytes are decoded only by GetState.
 */
namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.FpgaNIOS
{
    using Oca.Ocf;
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Management;
    using Oca.Occ.Proxies.Managers;
    using Oca.Ocp1;

    /// <summary>
    /// This class represents a Proxy to the NIOS Firmware Manager OCA. 
    /// </summary>
    internal sealed class FpgaOCANIOSFirmwareManagerProxy : OcaFirmwareManagerProxy
    {
        #region CONSTRUCTORS

        /// <summary>
        /// The session ID passed to the base is what every command uses to look up its writer or
        /// reader in OcaCommandHandlerController.
        /// </summary>
        public FpgaOCANIOSFirmwareManagerProxy(OcaSessionID sessionID)
            : base(sessionID)
        {
        }
        #endregion

        #region Defines
        /// <summary>
        /// Method indices within this class; each is paired with the class level taken from
        /// NIOSOCAFirmwareManagerClassID.FieldCount to form the OcaMethodID sent on the wire.
        /// </summary>
        private static readonly OcaUint16 BEGIN_NIOS_IMAGE_UPDATE = 3;
        private static readonly OcaUint16 ADD_NIOS_IMAGE_DATA = 4;
        private static readonly OcaUint16 VERIFY_NIOS_IMAGE_DATA = 5;
        private static readonly OcaUint16 END_NIOS_IMAGE_UPDATE = 6;
        private static readonly OcaUint16 GET_NIOS_STATE = 9;
        #endregion
        
        /// <summary>
        /// The class id for this OCA class.
        /// </summary>
        public static readonly OcaClassID NIOSOCAFirmwareManagerClassID =
                                                       new OcaClassID(new OcaUint16[] { new OcaUint16(1), 
                                                                                        new OcaUint16(3), 
                                                                                        new OcaUint16(3), 
                                                                                        new OcaUint16(0xA025)});

        /// <summary>
        /// Method to add the NIOS image data.
        /// </summary>
        /// <param name="componentType">Reflects the component type of FPGA/ArmMain/Arm OS.</param>
        /// <param name="Ipaddress">Holds the host address and port of the transfer server.</param>
        /// <param name="String">Additional string sent with the address</param>
        /// <returns>Returns the operation result</returns>
        public OcaStatus AddNiosImageData(OcaComponent componentType, Ocp1NetworkAddress Ipaddress, OcaString String)
        {
            OcaStatus status = OcaStatus.ProcessingFailed;
            // The class ID has four fields, so its field count serves as the level half of the
            // method ID.
            var methodId = new OcaMethodID(NIOSOCAFirmwareManagerClassID.FieldCount, ADD_NIOS_IMAGE_DATA);
            var index = 0;
            var dataparser = OcaCommandHandlerController.Instance.GetWriter(this.SessionID);
            if (dataparser != null)
            {
                // The network address is serialized first into its own buffer, host then port, so
                // it can be embedded in the outer payload as a length-prefixed block of bytes.
                var payLoad = new OcaUint8[dataparser.GetSize(Ipaddress.DestinationHostOrIPAddress) + dataparser.GetSize(Ipaddress.Port)];
                dataparser.Write(Ipaddress.DestinationHostOrIPAddress, payLoad, ref index);
                dataparser.Write(Ipaddress.Port, payLoad, ref index);
                // The same index is reused for the second buffer, so it must restart at zero or
                // the writes would land past the start of payLoad1.
                index = 0;
                // Outer layout: component as a 16-bit value, the inner buffer's byte count as a
                // 16-bit value, the inner bytes, then the string; its size is the sum of those
                // encoded parts.
                var payLoad1 = new OcaUint8[dataparser.GetSize((OcaUint16)(ushort)componentType) +
                                            dataparser.GetSize((OcaUint16)payLoad.Length) + dataparser.GetSize(payLoad) + dataparser.GetSize(String)];
                dataparser.Write((OcaUint16)(ushort)componentType, payLoad1, ref index);
                // The prefix is the byte count of the inner buffer, which lets the device split
                // the address block from the string that follows.
                dataparser.Write((OcaUint16)payLoad.Length, payLoad1, ref index);
                dataparser.Write(payLoad, payLoad1, ref index);
                dataparser.Write(String, payLoad1, ref index);
                OcaUint8 result;
                OcaUint8[] returnValue;
                // Three parameters are declared: component, address block and string; the response
                // value is discarded.
                status = this.SendCommandWithResponse(methodId, 3, payLoad1, out result, out returnValue);
            }
            return status;
        }

        /// <summary>
        /// This method is used to begin Nios image update
        /// </summary>
        /// <param name="componentType">Holds the component type(FPGA/Arm/ArmOS)</param>
        /// <param name="length">Holds the image length</param>
        /// <returns>Returns the operation result</returns>
        public OcaStatus BeginNiosImageUpdate(OcaComponent componentType, OcaUint64 length)
        {
            OcaStatus status = OcaStatus.ProcessingFailed;
            var methodId = new OcaMethodID(NIOSOCAFirmwareManagerClassID.FieldCount, BEGIN_NIOS_IMAGE_UPDATE);
            var index = 0;
            var dataparser = OcaCommandHandlerController.Instance.GetWriter(this.SessionID);
            if (dataparser != null)
            {
                // The component is narrowed to 16 bits and the length widened to 64 bits; with
                // OCP.1's fixed-width integers the buffer is 2 + 8 = 10 bytes.
                var payLoad = new OcaUint8[dataparser.GetSize((OcaUint16)(ushort)componentType) + dataparser.GetSize((OcaUint64)(ulong)length)];
                dataparser.Write((OcaUint16)(ushort)componentType, payLoad, ref index);

                dataparser.Write((OcaUint64)(ulong)length, payLoad, ref index);
                OcaUint8 result;
                OcaUint8[] returnValue;
                // Two parameters: component and image length.
                status = this.SendCommandWithResponse(methodId, 2, payLoad, out result, out returnValue);
            }
            return status;
        }

        /// <summary>
        /// This method is used to end the Nios image update
        /// </summary>
        /// <returns>Returns the operation result</returns>
        public OcaStatus EndNiosImageData()
        {
            var methodId = new OcaMethodID(NIOSOCAFirmwareManagerClassID.FieldCount, END_NIOS_IMAGE_UPDATE);
            OcaUint8 result;
            OcaUint8[] returnValue;
            // No parameters and an empty payload, so no writer is needed and this method never
            // returns ProcessingFailed early.
            var status = this.SendCommandWithResponse(methodId, 0, new OcaUint8[0], out result, out returnValue);            
            return status;
        }

        /// <summary>
        /// This method is used to verify the crc
        /// </summary>
        /// <param name="crc">Holds the crc</param>
        /// <returns>Returns the operation result</returns>
        public OcaStatus VerifyNiosImage(OcaBlob crc)
        {
            OcaStatus status = OcaStatus.ProcessingFailed;
            var methodId = new OcaMethodID(NIOSOCAFirmwareManagerClassID.FieldCount, VERIFY_NIOS_IMAGE_DATA);
            var index = 0;
            var dataparser = OcaCommandHandlerController.Instance.GetWriter(this.SessionID);
            if (dataparser != null)
            {
                // The blob is encoded as its size followed by its data bytes, and both sizes are
                // summed to allocate the buffer.
                var payLoad = new OcaUint8[dataparser.GetSize(crc.DataSize) + dataparser.GetSize(crc.GetData())];
                dataparser.Write(crc.DataSize, payLoad, ref index);
                dataparser.Write(crc.GetData(), payLoad, ref index);
                OcaUint8 result;
                OcaUint8[] returnValue;
                status = this.SendCommandWithResponse(methodId, 1, payLoad, out result, out returnValue);
            }
            return status;
        }

        /// <summary>
        /// This method is used to Get the current state of the NIOS.
        /// </summary>
        public OcpNiosFirmwareManagerState GetState()
        {
            // Error is the fallback whenever the send fails, the result is not 1, or the reader is
            // missing or cannot decode a byte.
            OcpNiosFirmwareManagerState value = OcpNiosFirmwareManagerState.Error;
            var methodId = new OcaMethodID(NIOSOCAFirmwareManagerClassID.FieldCount, GET_NIOS_STATE);

            OcaUint8 result;
            OcaUint8[] returnValue;

            OcaStatus status = this.SendCommandWithResponse(methodId, 0, new OcaUint8[0], out result, out returnValue);

            // The first byte of the returned data is decoded only when the call succeeded and
            // result equals 1.
            if (status == OcaStatus.Ok && result == 1)
            {
                OcaUint8 ValueState;
                var index = 0;
                var dataparser = OcaCommandHandlerController.Instance.GetReader(this.SessionID);
                if (dataparser != null && dataparser.Read(returnValue, ref index, out ValueState))
                {
                    // The raw byte is cast straight to the enum, so a byte with no named member,
                    // such as 0x30, is returned as an unnamed value rather than as Error.
                    value = (OcpNiosFirmwareManagerState)(byte)ValueState;
                }
            }

            return value;
        }
    }
}
