/*
 * Defines the values that ImageUploadState and NextUploadState take, with Idle as 0 and the rest
 * numbered in declaration order. After WaitingForAllDataSent, the device classes go either to
 * WaitingForStateOperational or to WaitingForStateRebooting, the latter possibly through
 * ConnectingAfterUpgrade, before Finished.
 */
using Ixdalin.Omneo.DataTypes;
using Ixdalin.Omneo.FirmwareUploadTool.Engineering;
using Ixdalin.Omneo.FirmwareUploadTool.Upload;
using Ixdalin.Omneo.HostInterface.Interfaces;
using Oca;
using Oca.Ocf;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Management;
using Oca.Occ.Proxies.Framework;
using Oca.Occ.Proxies.Managers;
using Oca.Occ.Proxies.Security;
using PRN.Solar.Tftp;
using System.Net.Sockets;

namespace Ixdalin.Tools.FirmwareUpdate.TftpUploadPlugin
{
    /// <summary>
    /// States of uploading internal state machine.
    /// </summary>
    public enum UploadState
    {
        Idle = 0,
        Connecting,
        ConnectingAfterUpgrade,
        Starting,
        WaitingForStateUpdating,
        WaitingForAllDataSent,
        WaitingForStateRebooting,
        WaitingForStateOperational,
        Finished
    }

}
