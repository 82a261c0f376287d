namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.FpgaNIOS
{
    /// <summary>
    /// The states for the NIOS Firmware OCA.
    /// </summary>
    public enum OcpNiosFirmwareManagerState : byte
    {
        /// <summary>
        /// Apart from Operational and Maximum, every value is a single bit.
        /// </summary>
        Operational = 0x00,
        Disabled = 0x01,
        Offline = 0x02,
        Error = 0x04,
        Initializing = 0x08,
        Updating = 0x10,
        Received = 0x20,
        DataReceived = Received,
        Allocated = 0x40,
        /// <summary>
        /// GetState casts the device byte directly, so other values can also appear.
        /// </summary>
        Maximum = 0xff
    }
}
