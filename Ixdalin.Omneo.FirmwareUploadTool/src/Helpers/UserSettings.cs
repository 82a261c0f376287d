namespace Ixdalin.Omneo.FirmwareUploadTool.Helpers
{
    /// <summary>
    /// Fixed settings of the Firmware Upload Tool.
    /// </summary>
    public static class UserSettings
    {
        /// <summary>
        /// PSK identity used for secure connections when none is given on the command line: the
        /// identity of the devices' factory default key.
        /// </summary>
        public const string DEFAULT_PSK_ID_EXTERNAL = "OCA-PSK";

        /// <summary>
        /// PSK identity used in advanced mode when none is given on the command line.
        /// </summary>
        public const string DEFAULT_PSK_ID_INTERNAL = "FirmwareUploadToolInternal";

        /// <summary>
        /// Name of the file in the user data folder that holds the last GUI settings.
        /// </summary>
        public const string GUI_SETTINGS_FILE_NAME = "FirmwareUploadToolGui.xml";

        /// <summary>
        /// Name of the file in the user data folder that holds the host interface configuration.
        /// </summary>
        public const string CONFIG_FILE_NAME = "FirmwareUploadTool.ini";

        /// <summary>
        /// Domain in which the devices are browsed.
        /// </summary>
        public const string BROWSE_DOMAIN = "local.";
    }
}
