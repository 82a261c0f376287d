namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.Okp
{
    /// <summary>
    /// The states of the OKP firmware manager over OCA (values as OcpOKPFirmwareManagerState over OCP).
    /// </summary>
    public enum OKPOCAFirmwareManagerState : byte
    {
        Updating = 64,
        Error,
        Reset,
        Ready,
        Received,
        Operational,
        Maximum = 255
    }
}
