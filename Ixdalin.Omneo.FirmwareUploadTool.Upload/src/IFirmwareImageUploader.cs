using System;
using System.Net;
using Ixdalin.CAP.OCP.Data;

namespace Ixdalin.Omneo.FirmwareUploadTool.Upload
{
    /// <summary>
    /// An uploader for one component image to one device. The upload manager sets the properties
    /// and the data, then calls ExecuteUploadStep until it returns false.
    /// </summary>
    public interface IFirmwareImageUploader : IDisposable
    {
        /// <summary>
        /// Event notification for upload status
        /// </summary>
        event EventHandler<UploadEventArgs> UploadStatus;

        /// <summary>
        /// Event notification for upload progress
        /// </summary>
        event EventHandler<ProgressEventArgs> UploadProgress;

        /// <summary>
        /// Type of the firmware image uploaded by this uploader
        /// </summary>
        OcpComponent ComponentType { get; }

        /// <summary>
        /// The maximum number of uploads of this kind that can run concurrently
        /// </summary>
        int MaximumConcurrentUploads { get; }

        /// <summary>
        /// Whether to use IPv6 or not
        /// </summary>
        bool UseIpV6 { get; set; }

        /// <summary>
        /// Host name or IP address the upload is sent to
        /// </summary>
        string HostOrIpAddress { get; set; }

        /// <summary>
        /// Port number the upload is sent to
        /// </summary>
        int Port { get; set; }

        /// <summary>
        /// Is the upload network secured?
        /// </summary>
        bool Secure { get; set; }

        /// <summary>
        /// The local IP address of the chosen network interface
        /// </summary>
        IPAddress LocalIPAddress { get; set; }

        /// <summary>
        /// Set the firmware binary and its CRC
        /// </summary>
        void SetData(byte[] data, int crc);

        /// <summary>
        /// Execute one step of the upload
        /// </summary>
        /// <returns>True => uploading still ongoing; false => uploading has finished</returns>
        bool ExecuteUploadStep();
    }
}
