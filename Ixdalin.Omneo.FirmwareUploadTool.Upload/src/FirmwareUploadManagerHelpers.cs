using Oca.Occ.DataTypes.Framework;

namespace Ixdalin.Omneo.FirmwareUploadTool.Upload
{
    /// <summary>
    /// Names and numbers shared by the upload manager and the uploaders.
    /// </summary>
    public static class FirmwareUploadManagerHelpers
    {
        /// <summary>
        /// Registration type of an OCA device
        /// </summary>
        public const string REG_TYPE_OCA = "_oca._tcp.";

        /// <summary>
        /// Registration type of a secure OCA device
        /// </summary>
        public const string REG_TYPE_OCA_SEC = "_ocasec._tcp.";

        /// <summary>
        /// Registration type of an OCP device
        /// </summary>
        public const string REG_TYPE_OCP = "_ocp._tcp.";

        /// <summary>
        /// Registration type of an OCP device running its bootloader (fail-safe mode)
        /// </summary>
        public const string REG_TYPE_OCP_UPDATE = "_ocp-updt._tcp.";

        /// <summary>
        /// Object number of the tool's OCA network object, through which the uploads connect
        /// </summary>
        public static readonly OcaONo FWUT_OCA_NETWORK_ONO = new OcaONo(9600u);
    }
}
