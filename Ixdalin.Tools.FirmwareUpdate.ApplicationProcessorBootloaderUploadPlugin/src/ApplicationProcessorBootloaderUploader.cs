using System;
using Ixdalin.CAP.OCP.Data;
using Ixdalin.Omneo.FirmwareUploadTool.Upload;
using System.Net;
using Ixdalin.Omneo.Helpers;
using Ixdalin.Omneo.DataTypes;
using Ixdalin.Omneo.HostInterface.Interfaces;
using Oca.Ocf;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Management;
using Oca.Occ.Proxies.Managers;
using Oca.HostInterface.Interfaces;
using Oca.Ocp1;

namespace Ixdalin.Tools.FirmwareUpdate.ApplicationProcessorBootloaderUploadPlugin
{
    /// <summary>
    /// This class uploads firmware to devices.
    /// </summary>
    public class ApplicationProcessorBootloaderUploader : BaseClass, IFirmwareImageUploader, IFirmwareUploadManagerUser
    {
        #region Private Constants and Enumerators

        /// <summary>
        /// Name of the object that can be disposed
        /// </summary>
        private const String OBJECT_NAME = "ApplicationProcessorBootloaderUploader";

        /// <summary>
        /// The timeout in milliseconds how long to try to initially connect.
        /// </summary>
        private const int INITIAL_CONNECT_TIME_OUT = 180000;

        /// <summary>
        /// The maximum number of bytes to send to the device in one packet
        /// </summary>
        private const uint MAX_NUMBER_OF_BYTES_PER_PACKET = 1024;

        /// <summary>
        /// The percentage of progress that this class contributes to the firmware
        /// upload including connecting, sending data, verifying data and ending upload
        /// </summary>
        private const double DATA_TRANSPORT_PROGRESS_PART = 80;

        /// <summary>
        /// State of the upload process state machine
        /// </summary>
        private enum UploadState
        {
            /// <summary>
            /// Initial state
            /// </summary>
            Idle,
            
            /// <summary>
            /// Check the parameters given for the upload
            /// </summary>
            CheckParameters,
            
            /// <summary>
            /// Connection to the target device
            /// </summary>
            Connecting,
            
            /// <summary>
            /// Start of the upload to the target device
            /// </summary>
            Starting,
            
            /// <summary>
            /// Sending the firmware binary data to the device
            /// </summary>
            SendingData,
            
            /// <summary>
            /// Verification of the firmware binary data sent to the device
            /// </summary>
            VerifyingData,
            
            /// <summary>
            /// End of the upload to the target device
            /// </summary>
            Ending,
            
            /// <summary>
            /// Upload to the target device finished
            /// </summary>
            Finished
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Whether to use IP v6 or not
        /// </summary>
        private bool m_useIpV6;
        
        /// <summary>
        /// Host name or IP address of the device to be uploaded to
        /// </summary>
        private string m_hostOrIpAddress;
        
        /// <summary>
        /// Port number the upload should be sent to
        /// </summary>
        private int m_port;

        /// <summary>
        /// The local IP address used for contacting multicast addresses.
        /// </summary>
        private IPAddress m_localIPAddress;
        
        /// <summary>
        /// Is the upload network secured?
        /// </summary>
        private bool m_secure;
        
        /// <summary>
        /// Firmware binary data to be sent to the device
        /// </summary>
        private byte[] m_data;

        /// <summary>
        /// The CRC for the firmware binary
        /// </summary>
        private uint m_crc;

        /// <summary>
        /// The timestamp stored when connecting to an uploadable device is started the first time
        /// so we can determine when we time out.
        /// </summary>
        private DateTime m_startInitialConnectTime = System.DateTime.MinValue;

        /// <summary>
        /// Current state the upload process is in
        /// </summary>
        private UploadState m_uploadState;
        
        /// <summary>
        /// Session ID of the connected device for communication
        /// </summary>
        private OcaSessionID m_ocaSessionID;
        
        /// <summary>
        /// Firmware manager proxy used for communicating the upload to the device
        /// </summary>
        private OcaFirmwareManagerProxy m_ocaFirmwareManagerProxy;
        
        /// <summary>
        /// Current packet number to be sent to the device
        /// </summary>
        private uint m_packetNumber;
        
        /// <summary>
        /// Number of bytes to be sent to the device in the current data packet
        /// </summary>
        private uint m_bytesToSend;
        
        /// <summary>
        /// Number of bytes already sent to the device
        /// </summary>
        private int m_bytesSent;

        /// <summary>
        /// The firmware upload manager used for service discovery etc.
        /// </summary>
        IFirmwareUploadManager m_firmwareUploadManager;

        /// <summary>
        /// Indicates whether the upload failed
        /// </summary>
        private bool m_bFailed;

        #endregion

        #region Public Events

        /// <summary>
        /// Event notification for upload status
        /// </summary>
        public event EventHandler<UploadEventArgs> UploadStatus;

        /// <summary>
        /// Event notification for upload progress
        /// </summary>
        public event EventHandler<ProgressEventArgs> UploadProgress;

        #endregion

        #region Public Properties

        /// <summary>
        /// Type of the firmware image uploaded by this class
        /// </summary>
        public OcpComponent ComponentType
        {
            get
            {
                if (!Disposed)
                {
                    return OcpComponent.ApplicationProcessorBootloader;
                }

                throw new ObjectDisposedException(OBJECT_NAME);
            }
        }

        /// <summary>
        /// The maximum number of uploads that can run concurrently
        /// </summary>
        public int MaximumConcurrentUploads
        {
            get
            {
                if (!Disposed)
                {
                    //
                    // We can upload as many as we want to
                    //
                    return int.MaxValue;
                }

                throw new ObjectDisposedException(OBJECT_NAME);
            }
        }

        /// <summary>
        /// Whether to use IPv6 or not.
        /// This is important in order to know when to use compound names.
        /// </summary>
        public bool UseIpV6
        {
            get
            {
                if (!Disposed)
                {
                    return m_useIpV6;
                }

                throw new ObjectDisposedException(OBJECT_NAME);
            }

            set
            {
                if (!Disposed)
                {
                    m_useIpV6 = value;
                }
                else
                {
                    throw new ObjectDisposedException(OBJECT_NAME);
                }
            }
        }

        /// <summary>
        /// Host name or IP address the upload should be sent to
        /// </summary>
        public string HostOrIpAddress
        {
            get
            {
                if (!Disposed)
                {
                    return m_hostOrIpAddress;
                }

                throw new ObjectDisposedException(OBJECT_NAME);
            }

            set
            {
                if (!Disposed)
                {
                    m_hostOrIpAddress = value;
                }
                else
                {
                    throw new ObjectDisposedException(OBJECT_NAME);
                }
            }
        }

        /// <summary>
        /// Port number the upload should be sent to
        /// </summary>
        public int Port
        {
            get
            {
                if (!Disposed)
                {
                    return m_port;
                }

                throw new ObjectDisposedException(OBJECT_NAME);
            }

            set
            {
                if (!Disposed)
                {
                    m_port = value;
                }
                else
                {
                    throw new ObjectDisposedException(OBJECT_NAME);
                }
            }
        }

        /// <summary>
        /// Is the upload network secured?
        /// </summary>
        public bool Secure
        {
            get
            {
                if (!Disposed)
                {
                    return m_secure;
                }

                throw new ObjectDisposedException(OBJECT_NAME);
            }

            set
            {
                if (!Disposed)
                {
                    m_secure = value;
                }
                else
                {
                    throw new ObjectDisposedException(OBJECT_NAME);
                }
            }
        }

        /// <summary>
        /// The local IP address used for contacting multicast addresses.
        /// </summary>
        public IPAddress LocalIPAddress
        {
            get
            {
                if (!Disposed)
                {
                    return m_localIPAddress;
                }

                throw new ObjectDisposedException(OBJECT_NAME);
            }

            set
            {
                if (!Disposed)
                {
                    m_localIPAddress = value;
                }
                else
                {
                    throw new ObjectDisposedException(OBJECT_NAME);
                }
            }
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Set the data (firmware binary) and the corresponding CRC to be uploaded
        /// </summary>
        /// <param name="data">The firmware binary</param>
        /// <param name="crc">The corresponding CRC for the firmware binary</param>
        public void SetData(byte[] data, int crc)
        {
            if (!Disposed)
            {
                m_data = data;
                m_crc = (uint)crc;
            }
            else
            {
                throw new ObjectDisposedException(OBJECT_NAME);
            }
        }

        /// <summary>
        /// Execute one step of the upload process. This function must be called periodically
        /// in order to transfer the data to the device. This function returns whether uploading
        /// is still ongoing or whether it has finished.
        /// </summary>
        /// <returns>True => uploading still ongoing; false => uploading has finished</returns>
        public bool ExecuteUploadStep()
        {
            if (!Disposed)
            {
                bool uploadStillOngoing = true;
                
                switch (m_uploadState)
                {
                    // The first step subscribes to connection-lost and device-discovered events;
                    // the Finished step removes both, so each upload must run through to Finished
                    // to avoid leaving handlers attached to the shared controller.
                    case UploadState.Idle:
                        OcaCommandHandlerController.Instance.ConnectionLost += OnOcaConnectionLost;
                        if (m_firmwareUploadManager != null)
                        {
                            m_firmwareUploadManager.DeviceDiscovered += OnDeviceDiscovered;
                        }
                        m_uploadState = UploadState.CheckParameters;
                        break;
                
                    case UploadState.CheckParameters:
                        CheckParameters();
                        break;
                    
                    case UploadState.Connecting:
                        Connect();
                        break;
                
                    case UploadState.Starting:
                        Start();
                        break;
                
                    case UploadState.SendingData:
                        SendData();
                        break;
                
                    case UploadState.VerifyingData:
                        VerifyData();
                        break;
                
                    case UploadState.Ending:
                        End();
                        break;
                
                    // Finished is the only state that returns false, and it unsubscribes before
                    // reporting the final status.
                    case UploadState.Finished:
                        OcaCommandHandlerController.Instance.ConnectionLost -= OnOcaConnectionLost;
                        if (m_firmwareUploadManager != null)
                        {
                            m_firmwareUploadManager.DeviceDiscovered -= OnDeviceDiscovered;
                        }
                        Finish();

                        uploadStillOngoing = false;
                        break;
                }
                
                return uploadStillOngoing;
            }
            else
            {
                throw new ObjectDisposedException(OBJECT_NAME);
            }
        }

        /// <summary>
        /// Set the firmware manager for registration / port change notification
        /// </summary>
        /// <param name="firmwareUploadManager">The firmware manager to set</param>
        public void SetFirmwareUploadManager(IFirmwareUploadManager firmwareUploadManager)
        {
            m_firmwareUploadManager = firmwareUploadManager;
        }

        #endregion

        #region Protected Functions

        /// <summary>
        /// Dispose all objects owned
        /// </summary>
        /// <param name="disposing">Whether called explicitly or from finalizer</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (!Disposed)
                {
                    if (disposing)
                    {
                        // The proxy is also released in End, so here it is only disposed if the
                        // upload did not reach that step.
                        if (m_ocaFirmwareManagerProxy != null)
                        {
                            m_ocaFirmwareManagerProxy.Dispose();
                            m_ocaFirmwareManagerProxy = null;
                        }
                    }
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Check input parameters set
        /// </summary>
        private void CheckParameters()
        {
            bool parametersAreValid = true;

            // A null or empty image fails the upload before any connection is made, going straight
            // to Finished with the failure flag set.
            if (m_data == null || m_data.Length == 0)
            {
                OcfHostInterface.LogWarning("No data to be sent to {0}:{1} for component {2}", HostOrIpAddress, Port, (OmneoComponent)ComponentType);
                parametersAreValid = false;
            }

            // The upload manager is required later for the service browser, the PSK identity and
            // port-change events, so its absence fails the upload here.
            if (m_firmwareUploadManager == null)
            {
                OcfHostInterface.LogWarning("No firmware upload manager available.");
                parametersAreValid = false;
            }
            

            if (parametersAreValid)
            {
                // InProgress is only reported once the parameters are valid; invalid parameters
                // lead straight to a FinishedWithError status.
                NotifyUploadStatus(FirmwareUploadStatus.InProgress);
                m_uploadState = UploadState.Connecting;
            }
            else
            {
                m_bFailed = true;
                m_uploadState = UploadState.Finished;
            }
        }

        /// <summary>
        /// Connect to the target device
        /// </summary>
        private void Connect()
        {
            // MinValue marks "not yet started"; the first call stamps the start time so later
            // calls can measure elapsed time against the connect timeout.
            if (System.DateTime.MinValue == m_startInitialConnectTime)
            {
                m_startInitialConnectTime = System.DateTime.Now;
            }

            // The 180000 ms budget is measured from the first Connect call and is never reset, so
            // retries across steps share one three-minute window; once it is exceeded the upload
            // fails without another attempt.
            if ((System.DateTime.Now - m_startInitialConnectTime).TotalMilliseconds <= INITIAL_CONNECT_TIME_OUT)
            {
                // The service browser comes from the upload manager's registration type and domain
                // for this host; CheckParameters has already ensured the manager is not null.
                OmneoServiceBrowser serviceBrowser = m_firmwareUploadManager.GetServiceBrowser(m_firmwareUploadManager.GetDeviceRegistrationType(HostOrIpAddress), m_firmwareUploadManager.GetDeviceDomainName(HostOrIpAddress)) as OmneoServiceBrowser;

                OcfHostInterface.LogInfo("Trying to make a{0} connection to {1}:{2}", Secure ? " secure" : "n insecure", HostOrIpAddress, Port);
                // Port is narrowed to ushort, so a value outside 0..65535 wraps instead of failing
                // here.
                OcaConnectParameters connParams = new Ocp1ConnectParameters(new OcaString(HostOrIpAddress),
                                                                          (OcaUint16)(ushort)Port,
                                                                          SocketNetworkProtocolType.Tcp,
                                                                          serviceBrowser as Ocp1ServiceBrowser,
                                                                          new OcaString(HostOrIpAddress),
                                                                          Secure, 
                                                                          new OcaString(this.m_firmwareUploadManager.PskIdentity));
                m_ocaSessionID = OcaCommandHandlerController.Instance.Connect(FirmwareUploadManagerHelpers.FWUT_OCA_NETWORK_ONO, connParams);
                // wait a while, otherwise the device might not be ready for communication
                System.Threading.Thread.Sleep(1000);
                // An invalid session leaves the state at Connecting, so the next step retries the
                // connection until the timeout elapses.
                if (OcaSessionID.Invalid != m_ocaSessionID)
                {
                    OcfHostInterface.LogInfo("Connected to {0}:{1} (session = {2})", HostOrIpAddress, Port, m_ocaSessionID);
                    m_uploadState = UploadState.Starting;
                }
            }
            else
            {
                m_bFailed = true;
                m_uploadState = UploadState.Finished;
                OcfHostInterface.LogError("Could not connect to upload {0} on {1}:{2}", (OmneoComponent)ComponentType, HostOrIpAddress, Port);
            }
        }

        /// <summary>
        /// Start the upload process at the target device
        /// </summary>
        private void Start()
        {
            // The session can become invalid between Connect and Start if OnOcaConnectionLost
            // fires, so it is checked again before the proxy is created.
            if (OcaSessionID.Invalid != m_ocaSessionID)
            {
                m_ocaFirmwareManagerProxy = new OcaFirmwareManagerProxy(m_ocaSessionID);

                OcfHostInterface.LogInfo("Starting {0} upload to {1}:{2}", (OmneoComponent)ComponentType, HostOrIpAddress, Port);
                // The component type passes through OmneoComponent to become an OcaComponent, so
                // this uploader always starts an update of the application processor bootloader
                // image.
                OcaStatus ocaStatus = m_ocaFirmwareManagerProxy.BeginActiveImageUpdate((OcaComponent)((OmneoComponent)ComponentType));
                if (ocaStatus == OcaStatus.Ok)
                {
                    m_uploadState = UploadState.SendingData;
                }
                else
                {
                    OcfHostInterface.LogError("Starting upload {0} on {1}:{2} failed (rc = {3})", (OmneoComponent)ComponentType, HostOrIpAddress, Port, ocaStatus);
                    
                    m_bFailed = true;
                    m_uploadState = UploadState.Finished;
                }
            }
            else
            {
                OcfHostInterface.LogError("Starting upload {0} on {1}:{2} failed (No connection available)", (OmneoComponent)ComponentType, HostOrIpAddress, Port);
                
                m_bFailed = true;
                m_uploadState = UploadState.Finished;
            }
        }

        /// <summary>
        /// Send data to the target device until everything is done
        /// </summary>
        private void SendData()
        {
            // The remaining byte count is capped at the packet size below; for example, a
            // 2500-byte image goes out as packets of 1024, 1024 and 452 bytes, numbered 1, 2 and
            // 3.
            m_bytesToSend = (uint)(m_data.Length - m_bytesSent);

            if (MAX_NUMBER_OF_BYTES_PER_PACKET < m_bytesToSend)
            {
                m_bytesToSend = MAX_NUMBER_OF_BYTES_PER_PACKET;
            }

            byte[] dataToSend = new byte[m_bytesToSend];
            
            // copy data to be sent into separate array
            Array.Copy(m_data, (long)m_bytesSent, dataToSend, 0, (long)m_bytesToSend);

            // Packet numbers start at 1 because the counter is incremented before the first send.
            // It is incremented even when the send fails, so the logged number is the one that
            // failed.
            m_packetNumber++;

            OcaStatus result = m_ocaFirmwareManagerProxy.AddImageData(m_packetNumber, new OcaBlob(dataToSend));
            if (result == OcaStatus.Ok)
            {
                // The byte offset only advances after the device accepts the packet; a failed
                // packet is not resent, and the upload moves to Ending instead.
                m_bytesSent += (int)m_bytesToSend;

                // Progress covers 0 to 80 percent while sending; for example, 1024 of 2048 bytes
                // sent reports about 40. The remaining part is only reported as 100 in Finish on
                // success.
                NotifyUploadProgress(ProgressCalculator.CalculateProgress(0.0, DATA_TRANSPORT_PROGRESS_PART, m_bytesSent, m_data.Length));

                // The transfer is complete when the sent count equals the image length exactly,
                // which holds because each packet is clamped to the remaining bytes.
                if (m_bytesSent == m_data.Length)
                {
                    m_uploadState = UploadState.VerifyingData;
                }
            }
            else
            {
                m_bFailed = true;
                // A failed send still goes through Ending so the device is told to end the update
                // and the session is closed before finishing.
                m_uploadState = UploadState.Ending;

                OcfHostInterface.LogError("Could not send packet {0} for {1} to {2}:{3}. Result = {4}",
                                          m_packetNumber,
                                          (OmneoComponent)ComponentType,
                                          HostOrIpAddress,
                                          Port,
                                          result);
            }
        }

        /// <summary>
        /// Verification of the data sent
        /// </summary>
        private void VerifyData()
        {
            OcfHostInterface.LogInfo("Verifying {0} image on {1}:{2}", (OmneoComponent)ComponentType, HostOrIpAddress, Port);

            // The device checks the image against the CRC given to SetData; the int CRC was cast
            // to uint there, so negative values keep their bit pattern.
            OcaStatus result = m_ocaFirmwareManagerProxy.VerifyImage(new OmneoCrc(m_crc));
            if (result != OcaStatus.Ok)
            {
                m_bFailed = true;

                OcfHostInterface.LogError("Verification of {0} on {1}:{2} failed. Result = {3}",
                           (OmneoComponent)ComponentType,
                           HostOrIpAddress,
                           Port,
                           result);

            }

            // Ending runs whether or not verification passed, so the update is always closed and
            // the connection released.
            m_uploadState = UploadState.Ending;
        }

        /// <summary>
        /// End the upload to the target device
        /// </summary>
        private void End()
        {
            // EndActiveImageUpdate is called even after a failed send or verify; the failure flag
            // set earlier stays set, and a failure here is added to it.
            OcaStatus result = m_ocaFirmwareManagerProxy.EndActiveImageUpdate();

            if (result != OcaStatus.Ok)
            {
                m_bFailed = true;

                OcfHostInterface.LogError("Ending upload of {0} to {1}:{2} failed. Result = {3}",
                           (OmneoComponent)ComponentType,
                           HostOrIpAddress,
                           Port,
                           result);

            }

            // The proxy and the session are released even when ending the update failed, so no
            // connection is left open after this step.
            if (m_ocaFirmwareManagerProxy != null)
            {
                m_ocaFirmwareManagerProxy.Dispose();
                m_ocaFirmwareManagerProxy = null;
            }

            if (OcaSessionID.Invalid != m_ocaSessionID)
            {
                OcaCommandHandlerController.Instance.Disconnect(m_ocaSessionID);

                OcfHostInterface.LogInfo("Disconnected from {0}:{1} (session = {2})", HostOrIpAddress, Port, m_ocaSessionID);

                // Resetting the session to Invalid keeps OnOcaConnectionLost from matching this
                // session later and disconnecting it a second time.
                m_ocaSessionID = OcaSessionID.Invalid;
            }
            
            m_uploadState = UploadState.Finished;
        }

        /// <summary>
        /// Notify upload status and progress
        /// </summary>
        private void Finish()
        {
            // Progress 100 is only reported on success; a failed upload keeps the last partial
            // progress value.
            if (m_bFailed)
            {
                NotifyUploadStatus(FirmwareUploadStatus.FinishedWithError);
            }
            else
            {
                NotifyUploadStatus(FirmwareUploadStatus.Finished);

                NotifyUploadProgress(100.0);
            }
        }

        /// <summary>
        /// Notify upload status
        /// </summary>
        /// <param name="status">Upload status</param>
        private void NotifyUploadStatus(FirmwareUploadStatus status)
        {
            if (UploadStatus != null)
            {
                UploadStatus(this, new UploadEventArgs((OcpComponent)ComponentType, HostOrIpAddress, Port, status));
            }
        }

        /// <summary>
        /// Notify upload progress
        /// </summary>
        /// <param name="progress">Upload progress</param>
        private void NotifyUploadProgress(double progress)
        {
            if (UploadProgress != null)
            {
                UploadProgress(this, new ProgressEventArgs((OcpComponent)ComponentType, HostOrIpAddress, Port, progress));
            }
        }

        /// <summary>
        /// Inform class that a device has been discovered.
        /// </summary>
        /// <param name="sender">Pointer to caller.</param>
        /// <param name="discoveredDeviceEventArgs">Detected device details</param>
        private void OnDeviceDiscovered(object sender, DiscoveredDeviceEventArgs discoveredDeviceEventArgs)
        {
            // Only events whose host name exactly matches this upload's host are considered; the
            // new port takes effect on the next connection attempt.
            if (discoveredDeviceEventArgs.HostName == HostOrIpAddress)
            {
                ushort port = discoveredDeviceEventArgs.Port;

                if (port != Port)
                {
                    OcfHostInterface.LogInfo("Device {0} detected a port change from port {1} to port {2}.", HostOrIpAddress, Port, port);
                    Port = port;
                }
            }
        }

        /// <summary>
        /// Notification that an OCA connection has been lost
        /// </summary>
        /// <param name="sender">Pointer to sender</param>
        /// <param name="e">Connection lost arguments</param>
        private void OnOcaConnectionLost(object sender, ConnectionLostEventArgs e)
        {
            // Events for other sessions are ignored, because the controller is shared by all
            // concurrent uploads.
            if (m_ocaSessionID == e.SessionID)
            {
                OcfHostInterface.LogInfo("OCA connection lost for {0}:{1} (session = {2})", HostOrIpAddress, Port, m_ocaSessionID);
                OcaCommandHandlerController.Instance.Disconnect(m_ocaSessionID);

                // With the session invalid, Start fails if it has not run yet; once sending has
                // begun, later steps keep using the proxy they already have.
                m_ocaSessionID = OcaSessionID.Invalid;
            }
        }

        #endregion
    }
}
