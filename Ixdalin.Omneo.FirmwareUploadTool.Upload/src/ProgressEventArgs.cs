/*
 * Carries one progress report for one component on one device; the values are fixed at
 * construction.
 */
using System;
using Ixdalin.CAP.OCP.Data;

namespace Ixdalin.Omneo.FirmwareUploadTool.Upload
{
    /// <summary>
    /// Progress (0 - 100) of the upload of one component to one device
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        /// <summary>
        /// The progress value is stored as given and is not clamped to the 0 to 100 range.
        /// </summary>
        public ProgressEventArgs(OcpComponent component, string hostOrIpAddress, int port, double progress)
        {
            Component = component;
            HostOrIpAddress = hostOrIpAddress;
            Port = port;
            Progress = progress;
        }

        public OcpComponent Component { get; private set; }

        public string HostOrIpAddress { get; private set; }

        public int Port { get; private set; }

        public double Progress { get; private set; }
    }
}
