namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.MCU2
{
    /// <summary>
    /// Current state of the firmware manager
    /// </summary>
    enum OcpMCU2FirmwareManagerState : byte
    {
       /// <summary>Update load</summary>
       Updating     =64,
       /// <summary>Error</summary>
       Error        =65,
       /// <summary>Reset</summary>
       Reset        =66,
       /// <summary>Ready</summary>
       Ready        =67,
       /// <summary>Download accepted</summary>
       Received     =68,
       /// <summary>Operational</summary>
       Operational  =69,
       /// <summary>Maximum value</summary>
       Maximum      =255
    }
}
