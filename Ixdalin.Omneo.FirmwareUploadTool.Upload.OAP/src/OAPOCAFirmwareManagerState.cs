namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.OAP
{
    /// <summary>
    /// Extended OAP firmware manager state
    /// </summary>
    public enum OAPOCAFirmwareManagerState : byte
    {
        Updating = 64,
        /// <summary>
        /// Unassigned members count up from Updating, so Error is 65 and Operational is 69;
        /// inserting a member shifts the rest.
        /// </summary>
        Error,
        Reset,
        Ready,
        Received,
        Operational,
        Maximum = 255
    }
}
