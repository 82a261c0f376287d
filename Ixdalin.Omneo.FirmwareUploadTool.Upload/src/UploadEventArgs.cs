/*
 * Carries one status report for one component on one device; the values are fixed at construction.
 */
using System;
using Ixdalin.CAP.OCP.Data;

namespace Ixdalin.Omneo.FirmwareUploadTool.Upload
{
    /// <summary>
    /// Status of the upload of one component to one device
    /// </summary>
    public class UploadEventArgs : EventArgs
    {
        public UploadEventArgs(OcpComponent component, string hostOrIpAddress, int port, FirmwareUploadStatus status)
        {
            Component = component;
            HostOrIpAddress = hostOrIpAddress;
            Port = port;
            Status = status;
        }

        public OcpComponent Component { get; private set; }

        public string HostOrIpAddress { get; private set; }

        public int Port { get; private set; }

        /// <summary>
        /// The aliases share their values, so a status of Finished also equals Uploaded or
        /// FWUS_COMPLETE.
        /// </summary>
        public FirmwareUploadStatus Status { get; private set; }
    }
}
