namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.FpgaNIOS
{
    using System;
    using System.Net;
    using Ixdalin.CAP.OCP.Data;
    using Ixdalin.CAP.OCP.Proxies;
    using Ixdalin.Omneo.Helpers;
    using Oca.HostInterface.Interfaces;

    /// <summary>
    /// FPGA NIOS FirmwareManager proxy
    /// </summary>
    internal sealed class FpgaNIOSFirmwareManagerProxy : OcpFirmwareManagerProxy
    {
        #region Constants

        /// <summary>
        /// Every command is addressed to the class ID taken from the base proxy.
        /// </summary>
        private static readonly OcpClassID FPGANIOSFIRMWAREMANAGER_CLASSID = ClassID;
        #endregion

        #region Enums

        /// <summary>
        /// Used for GetState
        /// </summary>
        public enum OcpNiosFirmwareManagerState
        {
            /// <summary>
            /// Operational is zero, and every other state is a single distinct bit. The enum has no
            /// Flags attribute, so a combined value will not match any single member.
            /// </summary>
            Disabled = 0x01,
            Offline = 0x02,
            Error = 0x04,
            Operational = 0x00,
            Initializing = 0x08,
            Updating = 0x10,
            Received = 0x20,
            DataReceived = Received,
            Allocated = 0x40
        }
        #endregion

        #region Private Constants

        /// <summary>
        /// These method IDs and GET_STATE select operations on the device's firmware manager class.
        /// They have to match the numbering the device uses.
        /// </summary>
        private const byte FPGANIOSFIRMWAREMANAGER_BEGINNIOSIMAGEUPDATE_METHODID = 50;
        private const byte FPGANIOSFIRMWAREMANAGER_ADDNIOSIMAGEDATA_METHODID = 51;
        private const byte FPGANIOSFIRMWAREMANAGER_VERIFYNIOSIMAGE_METHODID = 52;
        private const byte FPGANIOSFIRMWAREMANAGER_ENDNIOSIMAGEUPDATE_METHODID = 53;
        private const byte GET_STATE = 54;
        #endregion

        #region Constructors

        public FpgaNIOSFirmwareManagerProxy(SessionID sessionID) : base(sessionID, false, false)
        { }
        #endregion

        #region Public Methods

        /// <summary>
        /// Sent by a host to start the NIOS image update process
        /// </summary>
        /// <param name="Component">component to be updated (FPGA, Boot Loader, OS, or Application)</param>
        /// <param name="length">image size in bytes)</param>
        /// <returns></returns>
        public OcpStatus BeginNIOSImageUpdate(OcpComponent Component, ulong length)
        {
            // Eleven bytes hold a one-byte parameter count, the two-byte component and the
            // eight-byte image length. Changing the type of either argument means changing this
            // size.
            byte[] parameters = new byte[11];
            try
            {
                NetworkBinaryWriter writer = new NetworkBinaryWriter(parameters);

                writer.Write((byte) 0x02); // Number of parameters
                writer.Write((ushort) Component);
                writer.Write(length);
            }
            catch
            {
                OcfHostInterface.LogError("Failed to send command in BeginNIOSImageUpdate");
            }

            OcpMethodID methodToBeInvoked = new OcpMethodID(FPGANIOSFIRMWAREMANAGER_CLASSID, FPGANIOSFIRMWAREMANAGER_BEGINNIOSIMAGEUPDATE_METHODID);

            byte[] returnParameters = null;

            // Send the command.
            return SendCommandWithResponse(
                methodToBeInvoked,
                parameters,
                out returnParameters);
        }

        /// <summary>
        /// Sent by the host to send image data to the device.
        /// </summary>
        /// <param name="ipEndPoint">TFTP server ip address</param>
        /// <param name="upgradeFileName">Name of the image file to upgrade.</param>
        /// <returns></returns>
        public OcpStatus AddNIOSImageData(IPEndPoint ipEndPoint, string upgradeFileName)
        {
            // An IPv4 address gives 4 bytes and an IPv6 address gives 16. The byte count is sent
            // ahead of the address so the device knows how many bytes to read.
            byte[] ipBytes = ipEndPoint.Address.GetAddressBytes();

            // Only the address comes from ipEndPoint. The port always comes from
            // TftpServerHelper.ServerEndPoint, so the port in ipEndPoint is ignored.
            OcpStatus status = AddNIOSImageData((byte) ipBytes.Length, ipBytes, (ushort) TftpServerHelper.ServerEndPoint.Port, upgradeFileName);

            return status;
        }

        /// <summary>
        /// Sent by the host to send image data to the device.
        /// </summary>
        /// <param name="tftpIpAddressLength">Length of TFTP passed address</param>
        /// <param name="tftpIpAddress">TFTP IP Address bytes packed in network order</param>
        /// <param name="tftpPort">TFTP port</param>
        /// <param name="upgradeFileName">Name of the image file to upgrade.</param>
        /// <returns>Result. Return 0x00 for success. Return 0x01 for rejecting incorrect size.</returns>
        public OcpStatus AddNIOSImageData(byte tftpIpAddressLength, byte[] tftpIpAddress, ushort tftpPort, string upgradeFileName)
        {
            // The buffer holds a count byte, a length byte, the address bytes, a two-byte port and
            // two bytes plus one per character of the file name. It is sized from the string's
            // Length. For an IPv4 address and a 10-character name: 2 + 4 + 2 + 2 + 10 = 20 bytes.
            byte[] parameters = new byte[2 + tftpIpAddressLength + 2 + 2 + upgradeFileName.Length];
            
            try
            {
                NetworkBinaryWriter writer = new NetworkBinaryWriter(parameters);

                writer.Write((byte) 0x04); // Number of parameters
                writer.Write((byte) tftpIpAddressLength);
                writer.Write(tftpIpAddress, 0, tftpIpAddress.Length);
                writer.Write((ushort) tftpPort);
                writer.Write(upgradeFileName);
            }
            catch
            {
                OcfHostInterface.LogError("Failed to send command in AddNIOSImageData");
            }

            OcpMethodID methodToBeInvoked = new OcpMethodID(FPGANIOSFIRMWAREMANAGER_CLASSID, FPGANIOSFIRMWAREMANAGER_ADDNIOSIMAGEDATA_METHODID);

            byte[] returnParameters = null;

            // Send the command.
            return SendCommandWithResponse(
                methodToBeInvoked,
                parameters,
                out returnParameters);
        }

        /// <summary>
        /// Sends the image CRC so the device can check the image it fetched over TFTP.
        /// </summary>
        public OcpStatus VerifyNIOSImage(UInt32 crc)
        {
            // Five bytes hold the parameter count byte followed by the four-byte CRC.
            byte[] parameters = new byte[5];
            try
            {
                NetworkBinaryWriter writer = new NetworkBinaryWriter(parameters);

                writer.Write((byte) 0x01); // Number of parameters
                writer.Write(crc);
            }
            catch
            {
                OcfHostInterface.LogError("Failed to send command in VerifyNIOSImage");
            }

            OcpMethodID methodToBeInvoked = new OcpMethodID(FPGANIOSFIRMWAREMANAGER_CLASSID, FPGANIOSFIRMWAREMANAGER_VERIFYNIOSIMAGE_METHODID);

            byte[] returnParameters = null;

            // Send the command.
            return SendCommandWithResponse(
                methodToBeInvoked,
                parameters,
                out returnParameters);
        }

        /// <summary>
        /// Sent by the host to notify that sending image data is finished.
        /// </summary>
        /// <returns>Result. Return 0x00 for success.</returns>
        public Boolean EndNIOSImageData()
        {
            OcpMethodID methodToBeInvoked = new OcpMethodID(FPGANIOSFIRMWAREMANAGER_CLASSID, FPGANIOSFIRMWAREMANAGER_ENDNIOSIMAGEUPDATE_METHODID);

            // A single byte carries a parameter count of zero. The device still expects that count
            // byte even when there are no parameters.
            byte[] parameters = new byte[1];
            try
            {
                NetworkBinaryWriter writer = new NetworkBinaryWriter(parameters);

                writer.Write((byte) 0x00); // Number of parameters (yes, it is zero)
            }
            catch
            {
                OcfHostInterface.LogError("Failed to send command in EndNIOSImageData");
            }

            // Unlike the other commands, this one goes through SendCommand, and no return
            // parameters are read.
            return SendCommand(methodToBeInvoked, parameters);
        }

        /// <summary>
        /// Get current state from FW manager
        /// </summary>
        /// <returns>Updated state</returns>
        public OcpNiosFirmwareManagerState GetState()
        {
            // As in EndNIOSImageData, the only byte sent is a zero parameter count.
            byte[] parameters = new byte[1];
            byte[] returnParameters = null;
            
            // If the status is anything other than StatusOK, the method returns Error without
            // looking at the reply.
            OcpNiosFirmwareManagerState state = OcpNiosFirmwareManagerState.Error;

            OcpMethodID methodToBeInvoked = new OcpMethodID(FPGANIOSFIRMWAREMANAGER_CLASSID, GET_STATE);

            try
            {
                NetworkBinaryWriter writer = new NetworkBinaryWriter(parameters);

                writer.Write((byte) 0x00); // Empty parameters
            }
            catch
            {
                OcfHostInterface.LogError("Failed to send command in GetState");
            }

            // Send the command.
            OcpStatus status = SendCommandWithResponse(
                methodToBeInvoked,
                parameters,
                out returnParameters);

            // Status obtained
            if (status == OcpStatus.StatusOK)
            {
                // Only the byte at index 1 of the reply is used as the state. A value that matches
                // no member is still cast and returned unchanged.
                state = (OcpNiosFirmwareManagerState)returnParameters[1];
            }

            return state;
        }
        #endregion
    }

    /// <summary>
    /// Uploads the FPGA image. The base file name is passed to NiosUploader, and ComponentType
    /// reports which component BeginNIOSImageUpdate should target.
    /// </summary>
    public class NiosFPGA : NiosUploader, IFirmwareImageUploader
    {
        private const String OBJECT_NAME = "NiosFPGAUploader";
        private const String BASE_IMAGE_FILE_NAME = "NiosFPGA";

        #region Properties

        /// <summary>
        /// Gets OcpComponent on which the image upgrade is to be performed.
        /// </summary>
        public override OcpComponent ComponentType
        {
            get
            {
                // After disposal, reading the component throws instead of returning it. This keeps
                // a disposed uploader from starting an update.
                if (!Disposed)
                {
                    return OcpComponent.OcpComponentDalrenexFpgaNios;
                }
                else
                {
                    throw new ObjectDisposedException(OBJECT_NAME);
                }
            }
        }
        #endregion

        #region Constructors

        public NiosFPGA():base(BASE_IMAGE_FILE_NAME)
        {}
        #endregion

        #region Methods

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        #endregion
    }

    /// <summary>
    /// Uploads the boot loader image. It has the same dispose rule as NiosFPGA.
    /// </summary>
    public class NiosBootLoader : NiosUploader, IFirmwareImageUploader
    {
        private const String OBJECT_NAME = "NiosBootLoaderUploader";
        private const String BASE_IMAGE_FILE_NAME = "NiosBootLoader";

        #region Properties

        /// <summary>
        /// Gets OcpComponent on which the image upgrade is to be performed.
        /// </summary>
        public override OcpComponent ComponentType
        {
            get
            {
                if (!Disposed)
                {
                    return OcpComponent.OcpComponentDalrenexBootLoader;
                }
                else
                {
                    throw new ObjectDisposedException(OBJECT_NAME);
                }
            }
        }
        #endregion

        #region Constructors

        public NiosBootLoader() : base(BASE_IMAGE_FILE_NAME)
        { }
        #endregion

        #region Methods
        protected override void Dispose(Boolean disposing)
        {
            base.Dispose(disposing);
        }
        #endregion
    }

    /// <summary>
    /// Uploads the OS image. It has the same dispose rule as NiosFPGA.
    /// </summary>
    public class NiosOSImage : NiosUploader, IFirmwareImageUploader
    {
        private const String OBJECT_NAME = "NiosOSImageUploader";
        private const String BASE_IMAGE_FILE_NAME = "NiosOSImage";

        #region Properties

        /// <summary>
        /// Gets OcpComponent on which the image upgrade is to be performed.
        /// </summary>
        public override OcpComponent ComponentType
        {
            get
            {
                if (!Disposed)
                {
                    return OcpComponent.OcpComponentDalrenexOsImage;
                }
                else
                {
                    throw new ObjectDisposedException(OBJECT_NAME);
                }
            }
        }
        #endregion

        #region Constructors

        public NiosOSImage() : base(BASE_IMAGE_FILE_NAME)
        { }
        #endregion

        #region Methods

        protected override void Dispose(Boolean disposing)
        {
            base.Dispose(disposing);
        }
        #endregion
    }

    /// <summary>
    /// Uploads the file system or application image. It has the same dispose rule as NiosFPGA.
    /// </summary>
    public class NiosFileSystemOrApplication : NiosUploader, IFirmwareImageUploader
    {
        private const String OBJECT_NAME = "NiosFileSystemOrApplicationUploader";
        private const String BASE_IMAGE_FILE_NAME = "NiosFileSystemOrApplication";

        #region Properties

        /// <summary>
        /// Gets OcpComponent on which the image upgrade is to be performed.
        /// </summary>
        public override OcpComponent ComponentType
        {
            get
            {
                if (!Disposed)
                {
                    return OcpComponent.OcpComponentDalrenexFileSystemOrApplication;
                }
                else
                {
                    throw new ObjectDisposedException(OBJECT_NAME);
                }
            }
        }
        #endregion

        #region Constructors

        public NiosFileSystemOrApplication() : base(BASE_IMAGE_FILE_NAME)
        { }
        #endregion

        #region Methods

        protected override void Dispose(Boolean disposing)
        {
            base.Dispose(disposing);
        }
        #endregion
    }
}
