/*
 * Uploads a firmware image to a device's host processor as a polled state machine: each
 * ExecuteUploadStep call runs one step for the current state, and the caller keeps calling until
 * it returns false. The normal path checks the data, connects, asks the device to begin an update,
 * waits for it to drop and re-accept the connection, sends the image in packets, verifies it by
 * CRC, ends the update and polls until the device answers again. Sessions, proxies, registration
 * type and port are fields shared between the steps and the connection-lost and device-discovered
 * handlers. Any failure sets a flag that Finish turns into a Failed status.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Threading;
using Ixdalin.CAP.OCP;
using Ixdalin.CAP.OCP.Data;
using Ixdalin.CAP.OCP.IBonjourServices;
using Ixdalin.CAP.OCP.Proxies;
using Ixdalin.Omneo.DataTypes;
using Ixdalin.Omneo.Helpers;
using Oca.HostInterface.Interfaces;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Management;
using Oca.Occ.Proxies.Managers;
using Oca.Ocf;
using Ixdalin.Omneo.HostInterface.Interfaces;
using OcaSessionID = Oca.Occ.DataTypes.Framework.OcaSessionID;
using OcpComponent = Ixdalin.CAP.OCP.Data.OcpComponent;

namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.HostProcessor
{
    /// <summary>
    /// Each instance carries the state of one upload to one device. The ConnectionLost
    /// subscriptions on both command handler controllers and the DeviceDiscovered subscription on
    /// the upload manager are added in the Idle step and removed only in the Finished step, so an
    /// upload has to be stepped through to Finished for them to be unhooked.
    /// </summary>
    public class HostProcessorUploader : BaseClass, IFirmwareImageUploader, IFirmwareUploadManagerUser
    {
        /// <summary>
        /// Raised synchronously on the thread that calls ExecuteUploadStep: once with
        /// OpenConnection after the data check passes, and once with Failed or UploadDone at the
        /// end.
        /// </summary>
        public event EventHandler<UploadEventArgs> UploadStatus;
        /// <summary>
        /// Progress goes from 0 to DATA_TRANSPORT_PROGRESS_PART while packets are acknowledged,
        /// then creeps toward 100 while waiting for the reset, and Finish reports exactly 100 on
        /// success.
        /// </summary>
        public event EventHandler<ProgressEventArgs> UploadProgress;

        /// <summary>
        /// Name passed to every ObjectDisposedException thrown by the public members.
        /// </summary>
        private const string OBJECT_NAME = "HostProcessorUploader";

        /// <summary>
        /// The listed order follows the usual path, but states can be skipped: Start may jump
        /// straight to SendingData, most failures jump to Resetting, and unrecoverable ones jump to
        /// Finished.
        /// </summary>
        private enum UploadState
        {
            Idle,
            CheckParameters,
            Connecting,
            Starting,
            WaitingForDisconnect,
            WaitingForReconnect,
            SendingData,
            VerifyingData,
            Resetting,
            WaitingForResetFinished,
            Finished
        }

        /// <summary>
        /// Timeouts in milliseconds, all measured against m_timer: 120 s to get the first
        /// connection, 30 s for the device to drop it, 60 s to reconnect, 120 s for the device to
        /// come back after the reset.
        /// </summary>
        private const int INITIAL_CONNECT_TIME_OUT = 120000;
        private const int DISCONNECT_TIME_OUT = 30000;
        private const int RECONNECT_TIME_OUT = 60000;
        private const int RESET_TIME_OUT = 120000;
        /// <summary>
        /// Used in place of RESET_TIME_OUT, giving 300 s, when Start found one of the Arni model
        /// GUIDs.
        /// </summary>
        private const int RESET_TIME_OUT_ARNI = 300000;
        private const int RESET_RECONFIRM_DELAY = 2000;
		/// <summary>
		/// Per-command limit of 30 s, applied both to each image packet and to the verify command.
		/// </summary>
		private const int ADD_DATA_TIME_OUT = 30000;
		/// <summary>
		/// Largest packet payload. A 2500-byte image goes out as packets 1, 2 and 3 carrying 1024,
		/// 1024 and 452 bytes.
		/// </summary>
		private const uint MAX_NUMBER_OF_BYTES_PER_PACKET = 1024;
        /// <summary>
        /// Share of the progress range given to data transfer; WaitForResetFinished passes the
        /// remaining 20 as the span for its progress.
        /// </summary>
        private const double DATA_TRANSPORT_PROGRESS_PART = 80;

		/// <summary>
		/// Connection settings set by the caller through the properties below before the first
		/// step.
		/// </summary>
		private bool m_useIpV6;
		private string m_hostOrIpAddress;
        private int m_port;
		private IPAddress m_localIPAddress;
		private bool m_secure;
		/// <summary>
		/// Image bytes and checksum from SetData; the checksum is only sent with the verify
		/// command.
		/// </summary>
		private byte[] m_data;
        private uint m_crc;

		/// <summary>
		/// Selects which step ExecuteUploadStep runs; every step method moves it on by assigning a
		/// new value.
		/// </summary>
		private UploadState m_uploadState = UploadState.Idle;
		/// <summary>
		/// An invalid value means no open session. Besides the steps, the connection-lost handlers
		/// reset these to invalid, which is how WaitForDisconnect and SendData notice a dropped
		/// connection.
		/// </summary>
		private SessionID m_ocpSessionID = SessionID.INVALID;
        private OcaSessionID m_ocaSessionID = OcaSessionID.Invalid;
		/// <summary>
		/// Proxies bound to the current session. They are disposed and nulled before waiting for
		/// the device to disconnect and again in Reset, so code that uses them must run only in
		/// states that recreate them.
		/// </summary>
		private OcpDeviceManagerProxy m_ocpDeviceManagerProxy;
		private OcpFirmwareManagerProxy m_ocpFirmwareManagerProxy;
        private OcaDeviceManagerProxy m_ocaDeviceManagerProxy;
        private OcaFirmwareManagerProxy m_ocaFirmwareManagerProxy;
        /// <summary>
        /// Start times in milliseconds from m_timer for the phases with a timeout; 0 means the
        /// phase has not started, so the phase method records the current time on its first call.
        /// </summary>
        private long m_startInitialConnectTime = 0;
        private long m_startDisconnectTime = 0;
		private long m_startReconnectTime = 0;
		/// <summary>
		/// Number of the last packet sent; it is raised before each send so the first packet is 1,
		/// and set back to 0 whenever the transfer restarts.
		/// </summary>
		private uint m_packetNumber = 0;
		/// <summary>
		/// m_bytesToSend is the size of the packet in flight; m_bytesSent counts only acknowledged
		/// bytes and is the offset of the next packet.
		/// </summary>
		private uint m_bytesToSend = 0;
		private int m_bytesSent = 0;
		private long m_startResetTime = 0;
		private long m_startCommandTime = 0;
		/// <summary>
		/// Handle returned by the last Begin call; a step treats the command as answered once this
		/// handle shows up in m_receivedResponses.
		/// </summary>
		private uint m_commandHandle = 0;
		/// <summary>
		/// Filled by OnResponseReceived, which may run on another thread than the polling steps, so
		/// every access holds the list's lock.
		/// </summary>
		private List<uint> m_receivedResponses = new List<uint>();
        /// <summary>
        /// Once set, SendData and VerifyData stop issuing commands and Finish reports Failed;
        /// nothing clears it.
        /// </summary>
        private bool m_bFailed = false;
        /// <summary>
        /// The registration type picks the OCP or OCA branch in every step and may be replaced by
        /// OnDeviceDiscovered or cleared in WaitForResetFinished; the domain name is passed along
        /// with it for service lookups.
        /// </summary>
        private string m_registrationType;
        private string m_domainName;
        /// <summary>
        /// Optional. Without it there is no service browser, no discovery updates and no
        /// registration type, and an OCA connect is impossible.
        /// </summary>
        private IFirmwareUploadManager m_firmwareUploadManager = null;
        /// <summary>
        /// Counts transfer restarts after a lost or failed session. With a limit of 5, restarts
        /// happen while the count is 0 through 4; the next failure after that sends the upload to
        /// Resetting.
        /// </summary>
        private int m_bootloaderRetryCount;
        private const int MAX_BOOTLOADER_RETRY = 5;
        /// <summary>
        /// Set in Start from the device's model GUID; only chooses the longer reset timeout.
        /// </summary>
        private bool m_bArniDetected = false;
        /// <summary>
        /// Created and started in the Idle step and stopped in Finished, so all phase times are
        /// relative to the start of this upload.
        /// </summary>
        private Stopwatch m_timer;

        /// <summary>
        /// Always HOST_PROCESSOR. It is also cast to OmneoComponent for log messages and to
        /// OcaComponent for the OCA begin-update request.
        /// </summary>
        public OcpComponent ComponentType
		{
			get
			{
				if (Disposed)
				{
					throw new ObjectDisposedException(OBJECT_NAME);
				}
				return OcpComponent.HOST_PROCESSOR;
			}
		}

		/// <summary>
		/// Reports no limit of its own on how many uploads of this kind run at once.
		/// </summary>
		public int MaximumConcurrentUploads
		{
			get
			{
				if (Disposed)
				{
					throw new ObjectDisposedException(OBJECT_NAME);
				}
				return int.MaxValue;
			}
		}

		/// <summary>
		/// This and the following properties only store or return a value, but throw
		/// ObjectDisposedException once the object is disposed.
		/// </summary>
		public bool UseIpV6
		{
			get
			{
				if (Disposed)
				{
					throw new ObjectDisposedException(OBJECT_NAME);
				}
				return m_useIpV6;
			}
			set
			{
				if (Disposed)
				{
					throw new ObjectDisposedException(OBJECT_NAME);
				}
				m_useIpV6 = value;
			}
		}

		/// <summary>
		/// The host name or address is the key for every upload manager lookup and is compared
		/// case-insensitively with discovered host names in OnDeviceDiscovered.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string", Justification = "The type is appropriate in the context of the parameter.")]
		public string HostOrIpAddress
		{
			get
			{
				if (Disposed)
				{
					throw new ObjectDisposedException(OBJECT_NAME);
				}
				return m_hostOrIpAddress;
			}
			set
			{
				if (Disposed)
				{
					throw new ObjectDisposedException(OBJECT_NAME);
				}
				m_hostOrIpAddress = value;
			}
		}

        /// <summary>
        /// Can change during an upload: OnDeviceDiscovered, Connect and WaitForResetFinished
        /// overwrite it when the device is found on another port. OCP connects cast it to ushort.
        /// </summary>
        public int Port
		{
			get
			{
				if (Disposed)
				{
					throw new ObjectDisposedException(OBJECT_NAME);
				}
				return m_port;
			}
			set
			{
				if (Disposed)
				{
					throw new ObjectDisposedException(OBJECT_NAME);
				}
				m_port = value;
			}
		}

		public IPAddress LocalIPAddress
		{
			get
			{
				if (Disposed)
				{
					throw new ObjectDisposedException(OBJECT_NAME);
				}
				return m_localIPAddress;
			}
			set
			{
                if (Disposed)
				{
					throw new ObjectDisposedException(OBJECT_NAME);
				}
				m_localIPAddress = value;
			}
		}

		/// <summary>
		/// Passed to every connect and also makes OnDeviceDiscovered replace a discovered port of
		/// 9470 with 9471.
		/// </summary>
		public bool Secure
		{
			get
			{
				if (Disposed)
				{
					throw new ObjectDisposedException(OBJECT_NAME);
				}
				return m_secure;
			}
			set
			{
				if (Disposed)
				{
					throw new ObjectDisposedException(OBJECT_NAME);
				}
				m_secure = value;
			}
		}

		/// <summary>
		/// Must be called before the first step, or CheckParameters fails the upload. The array is
		/// stored as given, not copied.
		/// </summary>
		public void SetData(byte[] data, int crc)
		{
			if (Disposed)
			{
				throw new ObjectDisposedException(OBJECT_NAME);
			}
			m_data = data;
            // Reinterprets the bits in the default unchecked context, so a crc of -1 becomes
            // 4294967295.
            m_crc = (uint)crc;
		}

		/// <summary>
		/// Runs one step of the state machine and returns false only after the Finished step has
		/// run, so the caller should keep calling until then. Steps that wait for a timeout or
		/// response return at once, and the caller's call rate sets the polling rate.
		/// </summary>
		public bool ExecuteUploadStep()
		{
			if (Disposed)
			{
				throw new ObjectDisposedException(OBJECT_NAME);
			}
			bool stillUploading = true;
			switch (m_uploadState)
			{
				case UploadState.Idle:
                    // A fresh stopwatch per run; the phase start fields compare against its
                    // elapsed milliseconds.
                    m_timer = new Stopwatch();
			        m_timer.Start();
			        // Subscribing here, before any session is opened, means a drop of any session
			        // opened later resets the matching session field.
			        OcpCommandHandlerController.Instance.ConnectionLost += OnOcpConnectionLost;
                    OcaCommandHandlerController.Instance.ConnectionLost += OnOcaConnectionLost;
                    // The registration type and domain come from the manager's knowledge of the
                    // device at start; OnDeviceDiscovered keeps them current afterwards.
                    if (m_firmwareUploadManager != null)
                    {
                        m_registrationType = m_firmwareUploadManager.GetDeviceRegistrationType(HostOrIpAddress);
                        m_domainName = m_firmwareUploadManager.GetDeviceDomainName(HostOrIpAddress);
                        m_firmwareUploadManager.DeviceDiscovered += OnDeviceDiscovered;
                    }
				    // The retry budget covers the whole upload, including all reconnects in
				    // SendData.
				    m_bootloaderRetryCount = 0;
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
                case UploadState.WaitingForDisconnect:
			        WaitForDisconnect();
			        break;
                case UploadState.WaitingForReconnect:
			        WaitForReconnect();
			        break;
				case UploadState.SendingData:
					SendData();
					break;
				case UploadState.VerifyingData:
					VerifyData();
					break;
				case UploadState.Resetting:
					Reset();
					break;
				case UploadState.WaitingForResetFinished:
					WaitForResetFinished();
					break;
				case UploadState.Finished:
                    // The only place where the subscriptions made in the Idle step are removed.
                    OcpCommandHandlerController.Instance.ConnectionLost -= OnOcpConnectionLost;
                    OcaCommandHandlerController.Instance.ConnectionLost -= OnOcaConnectionLost;
                    if (m_firmwareUploadManager != null)
                    {
                        m_firmwareUploadManager.DeviceDiscovered -= OnDeviceDiscovered;
                    }
                    // Raises the final status before the timer stops and false is returned.
                    Finish();
					stillUploading = false;
				    m_timer.Stop();
					break;
			}
			return stillUploading;
		}

		/// <summary>
		/// Should be called before the first step, because the Idle step reads the registration
		/// type through the manager; without it m_registrationType stays null and Connect ends the
		/// upload as failed with an unknown registration type.
		/// </summary>
		public void SetFirmwareUploadManager(IFirmwareUploadManager firmwareUploadManager)
		{
			if (firmwareUploadManager == null)
			{
				throw new ArgumentNullException("firmwareUploadManager");
			}

		    m_firmwareUploadManager = firmwareUploadManager;
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "It is a best-efforst core and is removed in the next release. Exception management is not important.")]
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (!Disposed)
				{
					if (disposing)
					{
						if (m_ocpDeviceManagerProxy != null)
						{
							m_ocpDeviceManagerProxy.Dispose();
						}
						if (m_ocpFirmwareManagerProxy != null)
						{
							m_ocpFirmwareManagerProxy.Dispose();
						}
                        if (m_ocaDeviceManagerProxy != null)
                        {
                            m_ocaDeviceManagerProxy.Dispose();
                        }
                        if (m_ocaFirmwareManagerProxy != null)
                        {
                            m_ocaFirmwareManagerProxy.Dispose();
                        }
					}
					m_ocpDeviceManagerProxy = null;
					m_ocpFirmwareManagerProxy = null;
                    m_ocaDeviceManagerProxy = null;
                    m_ocaFirmwareManagerProxy = null;
				}
			}
			finally
			{
                // In a finally so the base class is marked disposed even if a proxy's Dispose
                // throws; that exception still propagates.
                base.Dispose(disposing);
			}
		}

		/// <summary>
		/// The only check is that some image data exists. A null or empty array ends the upload at
		/// Finished without opening any connection, and Finish then raises Failed.
		/// </summary>
		private void CheckParameters()
		{
			bool valid = true;
			if (m_data == null || m_data.Length == 0)
			{
				OcfHostInterface.LogWarning("No data to be sent to {0}:{1} for component {2}", HostOrIpAddress, Port, (OmneoComponent)ComponentType);
				valid = false;
			}

		    if (valid)
		    {
		        // OpenConnection is raised only here, once per upload.
		        NotifyUploadStatus(FirmwareUploadStatus.OpenConnection);
		        m_uploadState = UploadState.Connecting;
		    }
		    else
		    {
		        m_bFailed = true;
		        m_uploadState = UploadState.Finished;
		    }
		}
        
		/// <summary>
		/// Tries one connection per step. A failed attempt leaves the state at Connecting, so the
		/// next step tries again, until INITIAL_CONNECT_TIME_OUT has passed since the first
		/// attempt.
		/// </summary>
		private void Connect()
		{
			// 0 marks the first call, which records the start of the connect window.
			if (m_startInitialConnectTime == 0)
			{
                m_startInitialConnectTime = m_timer.ElapsedMilliseconds;
			}
            if (m_timer.ElapsedMilliseconds - m_startInitialConnectTime <= INITIAL_CONNECT_TIME_OUT)
			{
				OcfHostInterface.LogInfo("Trying to make a{0} connection to {1}:{2}", Secure ? " secure" : "n insecure", HostOrIpAddress, Port);
                // OCP devices, in normal or update registration, are connected directly through
                // the OCP command handler controller.
                if ("_ocp._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase) || "_ocp-updt._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
                {
                    IServiceBrowser serviceBrowser = null;
                    if (m_firmwareUploadManager != null)
                    {
                        serviceBrowser = m_firmwareUploadManager.GetServiceBrowser(m_registrationType, m_domainName) as IServiceBrowser;
                    }
                    // Drops a session left from an earlier attempt before opening a new one, so at
                    // most one OCP session is held.
                    if (SessionID.INVALID != m_ocpSessionID)
                    {
                        OcfHostInterface.LogInfo("Connection still active to {0}:{1} disconnecting now (session = {2})", HostOrIpAddress, Port, m_ocpSessionID);
                        OcpCommandHandlerController.Instance.Disconnect(m_ocpSessionID);
                        m_ocpSessionID = SessionID.INVALID;
                    }
                    // An invalid session leaves the state unchanged so the next step retries.
                    m_ocpSessionID = OcpCommandHandlerController.Instance.Connect(HostOrIpAddress, (ushort)Port, Secure, false, serviceBrowser);
                    if (SessionID.INVALID != m_ocpSessionID)
                    {
                        OcfHostInterface.LogInfo("Connected to {0}:{1} secure {2} (session = {3})", HostOrIpAddress, Port, Secure, m_ocpSessionID);
                        m_uploadState = UploadState.Starting;
                    }
                }
                else if (FirmwareUploadManagerHelpers.REG_TYPE_OCA.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase) ||
                         FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
                {
                    // OCA devices are connected through the upload manager, which also supplies
                    // the PSK identity used for a secure session.
                    m_ocaSessionID = OcaSessionID.Invalid;
                    OmneoServiceBrowser serviceBrowser = null;
                    string pskIdentity = OmneoHostInterface.DefaultPskIdentity;
                    if (m_firmwareUploadManager != null)
                    {
                        serviceBrowser = m_firmwareUploadManager.GetServiceBrowser(m_registrationType, m_domainName) as OmneoServiceBrowser;
                        pskIdentity = m_firmwareUploadManager.PskIdentity;
                        m_ocaSessionID = m_firmwareUploadManager.Connect(HostOrIpAddress, Port, SocketNetworkProtocolType.Tcp, serviceBrowser, HostOrIpAddress, Secure, pskIdentity);
                        if (OcaSessionID.Invalid != m_ocaSessionID)
                        {
                            OcfHostInterface.LogInfo("Connected to {0}:{1} secure {2} (session = {3})", HostOrIpAddress, Port, Secure, m_ocaSessionID);
                            m_uploadState = UploadState.Starting;
                        }
                        else
                        {
                            // After a failed OCA connect the manager's current port for the device
                            // is adopted, so the next attempt uses the port the device now
                            // reports.
                            ushort newPort = m_firmwareUploadManager.GetDevicePort(m_hostOrIpAddress);
                            if (newPort != Port)
                            {
                                OcfHostInterface.LogInfo("Device {0} detected a port change from port {1} to port {2}", HostOrIpAddress, Port, newPort);
                                Port = newPort;
                            }
                        }
                    }
                    else
                    {
                        // The state stays at Connecting here, so without a manager an OCA upload
                        // only ends when the connect window runs out.
                        OcfHostInterface.LogError("No upload manager available");
                    }
                }
                else
                {
                    // Any other registration type, including null when no manager was set, fails
                    // the upload at once.
                    m_bFailed = true;
                    m_uploadState = UploadState.Finished;
                    OcfHostInterface.LogError("Unknown registration type {0} during Connect on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
                }
            }
            else
			{
				// Reached only after the 120 s window; the failure goes straight to Finished
				// because no update was started.
				m_bFailed = true;
                m_uploadState = UploadState.Finished;
				OcfHostInterface.LogError("Could not connect to upload {0} on {1}:{2}", (OmneoComponent)ComponentType, HostOrIpAddress, Port);
			}
		}

		/// <summary>
		/// Asks the device to enter its update mode. Accepted replies lead to waiting for the
		/// device to drop the session; otherwise the device state decides whether data can be sent
		/// on the current session or the upload fails to Resetting.
		/// </summary>
		private void Start()
		{
            // Copy of the OCP session for this step; the handler can invalidate the field at any
            // time.
            SessionID sessionID = m_ocpSessionID;
            if ("_ocp._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase) || "_ocp-updt._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
            {
                if (SessionID.INVALID != sessionID)
                {
                    m_ocpDeviceManagerProxy = new OcpDeviceManagerProxy(sessionID, false);
                    m_ocpFirmwareManagerProxy = new OcpFirmwareManagerProxy(sessionID, false);

                    OcfHostInterface.LogInfo("Starting {0} upload to {1}:{2}, secure {3}", (OmneoComponent)ComponentType, HostOrIpAddress, Port, Secure);
                    // Begin the OCP host processor image update; the device is expected to drop
                    // the connection after this.
                    var requestResult = m_ocpFirmwareManagerProxy.BeginHostProcessorImageUpdate();
                    // Besides success, DeviceSpecific and RequestInProgress are accepted, and
                    // BadParameter too when the session has already become invalid, since the
                    // device may drop the connection while answering.
                    if (requestResult == OcpStatus.StatusOk ||
                        OcpStatus.DeviceSpecific == requestResult ||
                        OcpStatus.RequestInProgress == requestResult ||
                        OcpStatus.BadParameter == requestResult && !OcpCommandHandlerController.Instance.IsSessionIDValid(m_ocpSessionID))
                    {
                        // Dispose of the proxies here. Apparently there are some devices that don't respond to our request anymore after we
                        // did a reset. In that case the waiting for the operation to finish would stall and the threads we're using would stall.
                        // Better to dispose of the proxies here and wait for the devices to connect again and then start-up a new series of
                        // request commands.
                        m_ocpDeviceManagerProxy.Dispose();
                        m_ocpDeviceManagerProxy = null;
                        m_ocpFirmwareManagerProxy.Dispose();
                        m_ocpFirmwareManagerProxy = null;
                        // From here the step waits for the device to drop the connection before
                        // reconnecting to send data.
                        m_uploadState = UploadState.WaitingForDisconnect;
                    }
                    else
                    {
                        // Default just continue and hope for the best
                        OcfHostInterface.LogInfo("Getting device state of {0}:{1} because BeginHostProcessorImageUpdate returned {2}", HostOrIpAddress, Port, requestResult);
                        // Fallback for any other reply: if the device is already ready for an
                        // image and no active update is in progress, data is sent on the current
                        // session and proxies.
                        OcpDeviceState state;
                        requestResult = m_ocpDeviceManagerProxy.GetState(out state);
                        if (requestResult == OcpStatus.StatusOk && state.HasFlag(OcpDeviceState.IsReadyForImageUpdate) && !state.HasFlag(OcpDeviceState.IsActiveImageUpdateInProgress))
                        {
                            m_uploadState = UploadState.SendingData;
                        }
                        else
                        {
                            // Failure goes to Resetting rather than Finished, so the device is
                            // still told to end the update and is polled until it comes back.
                            m_bFailed = true;
                            m_uploadState = UploadState.Resetting;
                            OcfHostInterface.LogError("Uploading could not be started for {0} on {1}:{2}. Start request return code {3} and state {4}", (OmneoComponent)ComponentType,
                                                      HostOrIpAddress, Port, requestResult, state);
                        }
                    }
                }
                else
                {
                    // Reached when the OCP session dropped between Connect and this step.
                    m_bFailed = true;
                    m_uploadState = UploadState.Resetting;
                    OcfHostInterface.LogError("Uploading could not be started for {0} on {1}:{2}. No connection available", (OmneoComponent)ComponentType, HostOrIpAddress, Port);
                }
            }
            else if (FirmwareUploadManagerHelpers.REG_TYPE_OCA.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase) ||
                     FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
            {
                // Same flow for OCA devices, using the OCA proxies and status codes.
                OcaSessionID ocaSessionID = m_ocaSessionID;
                if (OcaSessionID.Invalid != ocaSessionID)
                {
                    m_ocaDeviceManagerProxy = new OcaDeviceManagerProxy(ocaSessionID);
                    m_ocaFirmwareManagerProxy = new OcaFirmwareManagerProxy(ocaSessionID);

                    OcfHostInterface.LogInfo("Starting {0} upload to {1}:{2}", (OmneoComponent)ComponentType, HostOrIpAddress, Port);
                    OcaModelGUID modelGuid;
                    // The model GUID only picks the reset timeout; if it cannot be read, the
                    // default 120 s timeout is used.
                    if (m_ocaDeviceManagerProxy.GetModelGUID(out modelGuid) == OcaStatus.Ok)
                    {
                        m_bArniDetected = modelGuid.Equals(OmneoModel.CreateIxdalinModelGUID(OmneoModel.ArniDeviceCentosG2ModelId)) ||
                                          modelGuid.Equals(OmneoModel.CreateIxdalinModelGUID(OmneoModel.ArniDeviceCentosG1ModelId));
                    }

                    // The component value is carried over as its numeric value into the OCA
                    // component type.
                    var requestResult = m_ocaFirmwareManagerProxy.BeginActiveImageUpdate((OcaComponent)(ushort)ComponentType);
                    // Timeout and ProcessingFailed are accepted with Ok, since the device may
                    // restart before answering cleanly.
                    if (requestResult == OcaStatus.Ok ||
                        requestResult == OcaStatus.Timeout ||
                        requestResult == OcaStatus.ProcessingFailed)
                    {
                        // Dispose of the proxies here. Apparently there are some devices that don't respond to our request anymore after we
                        // did a reset. In that case the waiting for the operation to finish would stall and the threads we're using would stall.
                        // Better to dispose of the proxies here and wait for the devices to connect again and then start-up a new series of
                        // request commands.
                        m_ocaDeviceManagerProxy.Dispose();
                        m_ocaDeviceManagerProxy = null;
                        m_ocaFirmwareManagerProxy.Dispose();
                        m_ocaFirmwareManagerProxy = null;
                        m_uploadState = UploadState.WaitingForDisconnect;
                    }
                    else
                    {
                        // Default just continue and hope for the best
                        OcfHostInterface.LogInfo("Getting device state of {0}:{1}. Start request return code {3}", (OmneoComponent)ComponentType, HostOrIpAddress, Port, requestResult);
                        OcaDeviceState state;
                        requestResult = m_ocaDeviceManagerProxy.GetState(out state);
                        // As on the OCP side, a device already ready for an image goes straight to
                        // SendingData on the current session.
                        if (requestResult == OcaStatus.Ok && state.HasFlag(OcaDeviceState.IsReadyForImageUpdate) && !state.HasFlag(OcaDeviceState.IsActiveImageUpdateInProgress))
                        {
                            m_uploadState = UploadState.SendingData;
                        }
                        else
                        {
                            m_bFailed = true;
                            m_uploadState = UploadState.Resetting;
                            OcfHostInterface.LogError("Uploading could not be started for {0} on {1}:{2}. Start request return code {3} and state {4}", (OmneoComponent)ComponentType,
                                                      HostOrIpAddress, Port, requestResult, state);
                        }
                    }
                }
                else
                {
                    m_bFailed = true;
                    m_uploadState = UploadState.Resetting;
                    OcfHostInterface.LogError("Uploading could not be started for {0} on {1}:{2}. No connection available", (OmneoComponent)ComponentType, HostOrIpAddress, Port);
                }
            }
            else
            {
                // An unknown registration type cannot be reset either, so the upload ends without
                // going through Resetting.
                m_bFailed = true;
                m_uploadState = UploadState.Finished;
                OcfHostInterface.LogError("Unknown registration type {0} during Start on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
            }
        }

        /// <summary>
        /// Waits until both sessions are invalid, which happens when the connection-lost handlers
        /// run, or until 30 s have passed. In both cases the next state is WaitingForReconnect; on
        /// timeout any remaining session is closed from this side first.
        /// </summary>
        private void WaitForDisconnect()
        {
            if (m_startDisconnectTime == 0)
            {
                m_startDisconnectTime = m_timer.ElapsedMilliseconds;
            }
            // Either condition ends the wait; the check below tells them apart.
            if (m_timer.ElapsedMilliseconds - m_startDisconnectTime > DISCONNECT_TIME_OUT || (SessionID.INVALID == m_ocpSessionID && OcaSessionID.Invalid == m_ocaSessionID))
            {
                m_uploadState = UploadState.WaitingForReconnect;
                // Only on the timeout path: a session that is still open is disconnected so
                // WaitingForReconnect starts with none.
                if (SessionID.INVALID != m_ocpSessionID || OcaSessionID.Invalid != m_ocaSessionID)
                {
                    OcfHostInterface.LogInfo("Device on {0}:{1} not disconnected after {2} seconds.", HostOrIpAddress, Port, DISCONNECT_TIME_OUT / 1000);
                    if (SessionID.INVALID != m_ocpSessionID)
                    {
                        OcpCommandHandlerController.Instance.Disconnect(m_ocpSessionID);
                        m_ocpSessionID = SessionID.INVALID;
                    }
                    if (OcaSessionID.Invalid != m_ocaSessionID)
                    {
                        OcaCommandHandlerController.Instance.Disconnect(m_ocaSessionID);
                        m_ocaSessionID = OcaSessionID.Invalid;
                    }
                }
            }
        }

        /// <summary>
        /// Tries to reconnect on each step until RECONNECT_TIME_OUT has passed since the first try.
        /// An OCP success moves to SendingData; an OCA registration only waits, because sending
        /// needs an OCP session.
        /// </summary>
        private void WaitForReconnect()
        {
            if (m_startReconnectTime == 0)
            {
                m_startReconnectTime = m_timer.ElapsedMilliseconds;
            }
            if (m_timer.ElapsedMilliseconds - m_startReconnectTime <= RECONNECT_TIME_OUT)
            {
                // Normally reached once the device has re-registered as an OCP service, possibly
                // under the update registration type reported through OnDeviceDiscovered.
                if ("_ocp-updt._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase) || "_ocp._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
                {
                    IServiceBrowser serviceBrowser = null;
                    if (m_firmwareUploadManager != null)
                    {
                        serviceBrowser = m_firmwareUploadManager.GetServiceBrowser(m_registrationType, m_domainName) as IServiceBrowser;
                    }
                    if (SessionID.INVALID != m_ocpSessionID)
                    {
                        OcfHostInterface.LogInfo("Connection still active to {0}:{1} disconnecting now (session = {2})", HostOrIpAddress, Port, m_ocpSessionID);
                        OcpCommandHandlerController.Instance.Disconnect(m_ocpSessionID);
                        m_ocpSessionID = SessionID.INVALID;
                    }
                    // Port and registration type may have been updated by OnDeviceDiscovered while
                    // waiting.
                    m_ocpSessionID = OcpCommandHandlerController.Instance.Connect(HostOrIpAddress, (ushort)Port, Secure, false, serviceBrowser);
                    SessionID sessionID = m_ocpSessionID;
                    if (SessionID.INVALID != sessionID)
                    {
                        OcfHostInterface.LogInfo("Reconnected to {0}:{1} (session = {2})", HostOrIpAddress, Port, sessionID);
                        // Only the firmware manager proxy is needed for sending and verifying; the
                        // device manager proxy stays null until Reset.
                        m_ocpFirmwareManagerProxy = new OcpFirmwareManagerProxy(sessionID, false);
                        m_uploadState = UploadState.SendingData;
                    }
                    else
                    {
                        // The state stays WaitingForReconnect, so the next step tries again.
                        OcfHostInterface.LogInfo("Reconnect failed for {0}:{1}", HostOrIpAddress, Port);
                    }
                }
                else if (FirmwareUploadManagerHelpers.REG_TYPE_OCA.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase) ||
                         FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
                {
                    // Nothing here changes the registration type; the step repeats until
                    // OnDeviceDiscovered reports an OCP type or the 60 s window runs out.
                    OcfHostInterface.LogInfo("Wait for the registration type to change to bootloader (current {0}) during WaitForReconnect on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
                    // Blocks the caller of ExecuteUploadStep for half a second per step while
                    // waiting.
                    Thread.Sleep(500);
                }
                else
                {
                    m_bFailed = true;
                    m_uploadState = UploadState.Finished;
                    OcfHostInterface.LogError("Unexpected registration type {0} during WaitForReconnect on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
                }
            }
            else
            {
                // The device may already be in update mode, so a reconnect timeout goes through
                // Resetting to end the update.
                m_bFailed = true;
                m_uploadState = UploadState.Resetting;
                OcfHostInterface.LogError("Could not reconnect to upload {0} on {1}:{2}", (OmneoComponent)ComponentType, HostOrIpAddress, Port);
            }
        }

        /// <summary>
        /// Sends the image one packet at a time. A new packet is started only when no command is
        /// outstanding, and its response is polled on later steps. A lost session, failed send or
        /// 30 s timeout restarts the whole transfer from packet 1 after a reconnect, up to the
        /// retry limit.
        /// </summary>
        private void SendData()
		{
            if ("_ocp-updt._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase) || "_ocp._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
            {
                // The session was dropped, usually seen through OnOcpConnectionLost.
                if (SessionID.INVALID == m_ocpSessionID)
                {
                    OcfHostInterface.LogError("Connection lost during SendData packet {0} for {1} to {2}:{3}", m_packetNumber, (OmneoComponent)ComponentType, HostOrIpAddress, Port);
                    if (m_bootloaderRetryCount < MAX_BOOTLOADER_RETRY)
                    {
                        OcfHostInterface.LogWarning("SendData: Bootloader wait for reconnect for {0}:{1}, retry count {2}", HostOrIpAddress, Port, m_bootloaderRetryCount);
                        m_bootloaderRetryCount++;
                        // Restarting from packet 1 with no bytes acknowledged; the transfer is
                        // never resumed part way.
                        m_packetNumber = 0;
                        m_bytesSent = 0;
                        // 0 makes WaitForReconnect start a fresh 60 s window on its first call.
                        m_startReconnectTime = 0;
                        m_uploadState = UploadState.WaitingForReconnect;
                    }
                    else
                    {
                        OcfHostInterface.LogError("Retry count exceeded, send data failed for {0} to {1}:{2}", (OmneoComponent)ComponentType, HostOrIpAddress, Port);
                        m_bFailed = true;
                        m_uploadState = UploadState.Resetting;
                    }
                }
                else
                {
                    if (!m_bFailed)
                    {
                        // A start time of 0 means no packet is outstanding, so this step sends the
                        // next one.
                        if (0 == m_startCommandTime)
                        {
                            // Subscribed before the Begin call so a response that arrives at once
                            // is not missed.
                            OcpCommandHandlerController.Instance.ResponseReceived += OnResponseReceived;
                            m_startCommandTime = m_timer.ElapsedMilliseconds;
                            // The rest of the image, capped at 1024 bytes. With a 2500-byte image
                            // and 2048 bytes acknowledged, this gives 452.
                            m_bytesToSend = (uint)m_data.Length - (uint)m_bytesSent;
                            if (MAX_NUMBER_OF_BYTES_PER_PACKET < m_bytesToSend)
                            {
                                m_bytesToSend = MAX_NUMBER_OF_BYTES_PER_PACKET;
                            }
                            var data = new byte[m_bytesToSend];
                            Array.Copy(m_data, m_bytesSent, data, 0, m_bytesToSend);
                            m_packetNumber++;
                            // A false return means the packet was not sent; no response is
                            // awaited.
                            if (!m_ocpFirmwareManagerProxy.BeginAddHostProcessorImageData(m_packetNumber, data, out m_commandHandle, IntPtr.Zero))
                            {
                                OcpCommandHandlerController.Instance.ResponseReceived -= OnResponseReceived;
                                m_startCommandTime = 0;
                                if (m_bootloaderRetryCount < MAX_BOOTLOADER_RETRY)
                                {
                                    OcfHostInterface.LogWarning("SendData: Sending packet {0} ({1} byte) to {2}:{3} failed, retry count {4}", m_packetNumber, m_bytesToSend, HostOrIpAddress, Port, m_bootloaderRetryCount);
                                    OcpCommandHandlerController.Instance.Disconnect(m_ocpSessionID);
                                    m_ocpSessionID = SessionID.INVALID;
                                    m_bootloaderRetryCount++;
                                    m_packetNumber = 0;
                                    m_bytesSent = 0;
                                    // Starts the reconnect window now, after dropping the session
                                    // from this side.
                                    m_startReconnectTime = m_timer.ElapsedMilliseconds;
                                    m_uploadState = UploadState.WaitingForReconnect;
                                }
                                else
                                {
                                    OcfHostInterface.LogError("Retry count exceeded, send data failed for {0} to {1}:{2}", (OmneoComponent)ComponentType, HostOrIpAddress, Port);
                                    m_bFailed = true;
                                    m_uploadState = UploadState.Resetting;
                                }
                            }
                        }
                    }
                }
                // Checks whether the outstanding packet has been answered, within 30 s of sending
                // it and while the session is still valid.
                if (!m_bFailed)
                {
                    long timeElapsed = m_timer.ElapsedMilliseconds;
                    if (OcpCommandHandlerController.Instance.IsSessionIDValid(m_ocpSessionID) && timeElapsed - m_startCommandTime <= ADD_DATA_TIME_OUT)
                    {
                        // Same lock object as OnResponseReceived; it is released on both branches
                        // below.
                        Monitor.Enter(m_receivedResponses);
                        if (m_receivedResponses.Contains(m_commandHandle))
                        {
                            // Clearing drops every collected handle, including those from other
                            // sessions, so only responses collected after this packet's send can
                            // match the next one.
                            m_receivedResponses.Clear();
                            Monitor.Exit(m_receivedResponses);
                            var sendingResult = m_ocpFirmwareManagerProxy.EndAddHostProcessorImageData(m_commandHandle);
                            if (sendingResult == OcpStatus.StatusOk)
                            {
                                // Only an acknowledged packet advances the offset; the progress
                                // value is computed from acknowledged bytes against the image
                                // length.
                                m_bytesSent += (int)m_bytesToSend;
                                var progress = ProgressCalculator.CalculateProgress(0, DATA_TRANSPORT_PROGRESS_PART, m_bytesSent, m_data.Length);
                                NotifyUploadProgress(progress);
                                // Exact equality works because each packet is capped at the
                                // remaining byte count, so the sum never passes the length.
                                if (m_bytesSent == m_data.Length)
                                {
                                    m_uploadState = UploadState.VerifyingData;
                                }
                            }
                            else
                            {
                                m_bFailed = true;
                                m_uploadState = UploadState.Resetting;
                                OcfHostInterface.LogError("Could not send packet {0} for {1} to {2}:{3}. Result = {4}", m_packetNumber, (OmneoComponent)ComponentType, HostOrIpAddress, Port, sendingResult);
                            }
                            // Unsubscribing and zeroing the start time makes the next step send
                            // the following packet.
                            OcpCommandHandlerController.Instance.ResponseReceived -= OnResponseReceived;
                            m_startCommandTime = 0;
                        }
                        else
                        {
                            Monitor.Exit(m_receivedResponses);
                        }
                    }
                    else
                    {
                        // Either the session dropped or the 30 s limit passed without a response;
                        // both close the session and restart the transfer if retries remain.
                        if (!OcpCommandHandlerController.Instance.IsSessionIDValid(m_ocpSessionID))
                        {
                            OcfHostInterface.LogWarning("Failed to send packet {0} for {1} to {2}:{3}, session invalid", m_packetNumber, (OmneoComponent)ComponentType, HostOrIpAddress, Port);
                        }
                        else
                        {
                            OcfHostInterface.LogWarning("Timed out sending packet {0} for {1} to {2}:{3}, session invalid", m_packetNumber, (OmneoComponent)ComponentType, HostOrIpAddress, Port);
                        }
                        OcpCommandHandlerController.Instance.ResponseReceived -= OnResponseReceived;
                        if (!OcpCommandHandlerController.Instance.Disconnect(m_ocpSessionID))
                        {
                            OcfHostInterface.LogInfo("Unable to disconnect from {0}:{1} (session = {2})", HostOrIpAddress, Port, m_ocpSessionID);
                        }
                        m_ocpSessionID = SessionID.INVALID;
                        m_startCommandTime = 0;
                        if (m_bootloaderRetryCount < MAX_BOOTLOADER_RETRY)
                        {
                            OcfHostInterface.LogWarning("SendData: Bootloader wait for reconnect for device {0}:{1}, retry count {2}", HostOrIpAddress, Port, m_bootloaderRetryCount);
                            m_bootloaderRetryCount++;
                            m_packetNumber = 0;
                            m_bytesSent = 0;
                            // The retry path is the same as for a dropped session above.
                            m_startReconnectTime = 0;
                            m_uploadState = UploadState.WaitingForReconnect;
                        }
                        else
                        {
                            OcfHostInterface.LogError("Retry count exceeded, send data failed for {0} to {1}:{2}", (OmneoComponent)ComponentType, HostOrIpAddress, Port);
                            m_bFailed = true;
                            m_uploadState = UploadState.Resetting;
                        }
                    }
                }
            }
            else
            {
                // Sending is implemented only for OCP sessions.
                m_bFailed = true;
                m_uploadState = UploadState.Finished;
                OcfHostInterface.LogError("Unexpected registration type {0} during SendData on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
            }
        }

		/// <summary>
		/// Sends the CRC from SetData for the device to check against the received image and waits
		/// up to 30 s for its answer. Success and failure both move on to Resetting; failure also
		/// sets m_bFailed.
		/// </summary>
		private void VerifyData()
		{
            if ("_ocp-updt._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase) || "_ocp._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
            {
                // 0 means the verify command has not been sent yet.
                if (0 == m_startCommandTime)
                {
                    // Subscribed before the Begin call, as in SendData, so an immediate response
                    // is recorded.
                    OcpCommandHandlerController.Instance.ResponseReceived += OnResponseReceived;
                    m_startCommandTime = m_timer.ElapsedMilliseconds;
                    OcfHostInterface.LogInfo("Verifying {0} image on {1}:{2}", (OmneoComponent)ComponentType, HostOrIpAddress, Port);
                    if (!m_ocpFirmwareManagerProxy.BeginVerifyHostProcessorImage(m_crc, out m_commandHandle, IntPtr.Zero))
                    {
                        m_bFailed = true;
                        OcfHostInterface.LogError("Begin verification of {0} on {1}:{2} failed.", (OmneoComponent)ComponentType, HostOrIpAddress, Port);
                        OcpCommandHandlerController.Instance.ResponseReceived -= OnResponseReceived;
                        m_startCommandTime = 0;
                        m_uploadState = UploadState.Resetting;
                    }
                }
                if (!m_bFailed)
                {
                    long timeElapsed = m_timer.ElapsedMilliseconds;
                    if (OcpCommandHandlerController.Instance.IsSessionIDValid(m_ocpSessionID) && timeElapsed - m_startCommandTime <= ADD_DATA_TIME_OUT)
                    {
                        Monitor.Enter(m_receivedResponses);
                        // Clearing drops every collected handle, as in SendData.
                        if (m_receivedResponses.Contains(m_commandHandle))
                        {
                            m_receivedResponses.Clear();
                            Monitor.Exit(m_receivedResponses);
                            var verifyResult = m_ocpFirmwareManagerProxy.EndVerifyHostProcessorImage(m_commandHandle);
                            if (verifyResult != OcpStatus.StatusOk)
                            {
                                OcfHostInterface.LogError("Verification of {0} on {1}:{2} failed. Result = {3}", (OmneoComponent)ComponentType, HostOrIpAddress, Port, verifyResult);
                                m_bFailed = true;
                            }
                            else
                            {
                                OcfHostInterface.LogInfo("Verified {0} on {1}:{2}.", (OmneoComponent)ComponentType, HostOrIpAddress, Port);
                            }
                            // Reset runs after a failed verify as well, so the device is still
                            // told to end the update.
                            m_uploadState = UploadState.Resetting;
                            OcpCommandHandlerController.Instance.ResponseReceived -= OnResponseReceived;
                            m_startCommandTime = 0;
                        }
                        else
                        {
                            Monitor.Exit(m_receivedResponses);
                        }
                    }
                    else
                    {
                        // The same branch handles a dropped session and a 30 s timeout.
                        OcfHostInterface.LogError("Timeout verification of {0} on {1}:{2} failed.", (OmneoComponent)ComponentType, HostOrIpAddress, Port);
                        m_uploadState = UploadState.Resetting;
                        OcpCommandHandlerController.Instance.ResponseReceived -= OnResponseReceived;
                        m_startCommandTime = 0;
                        m_bFailed = true;
                    }
                }
            }
            else
            {
                if (m_startCommandTime == 0)
                {
                    m_bFailed = true;
                    m_uploadState = UploadState.Resetting;
                }
                else
                {
                    m_uploadState = UploadState.WaitingForResetFinished;
                }
                m_startCommandTime = 0;

                OcfHostInterface.LogWarning("Unexpected registration type {0} during VerifyData on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
            }
        }

        /// <summary>
        /// Ends the update and closes everything on this side. OCP registrations then wait for the
        /// device to come back; other types end the upload as failed.
        /// </summary>
        private void Reset()
        {
            // The end command is sent only when a firmware manager proxy exists; after a reconnect
            // failure that proxy is already null and no end command is sent.
            if (m_ocpFirmwareManagerProxy != null)
            {
                OcfHostInterface.LogInfo("Resetting device on {0}:{1}", HostOrIpAddress, Port);
                m_ocpFirmwareManagerProxy.EndHostProcessorImageUpdate();
            }
            // Both proxies are disposed so WaitForResetFinished starts from a clean state and
            // creates its own proxies.
            if (m_ocpFirmwareManagerProxy != null)
            {
                m_ocpFirmwareManagerProxy.Dispose();
                m_ocpFirmwareManagerProxy = null;
            }
            if (m_ocpDeviceManagerProxy != null)
            {
                m_ocpDeviceManagerProxy.Dispose();
                m_ocpDeviceManagerProxy = null;
            }
            // Closing the session here means WaitForResetFinished always opens a new connection to
            // probe the device.
            if (SessionID.INVALID != m_ocpSessionID)
            {
                OcpCommandHandlerController.Instance.Disconnect(m_ocpSessionID);
                OcfHostInterface.LogInfo("Disonnected from device on {0}:{1} (session = {2})", HostOrIpAddress, Port, m_ocpSessionID);
                m_ocpSessionID = SessionID.INVALID;
            }
            if ("_ocp-updt._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase) || "_ocp._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
            {
                m_uploadState = UploadState.WaitingForResetFinished;
                // The registration type is compared with ordinal, case-sensitive equality, so only
                // that exact spelling triggers the reconfirm request.
                if (m_firmwareUploadManager != null && null != m_registrationType && "_ocp-updt._tcp." == m_registrationType)
                {
                    m_firmwareUploadManager.ReconfirmService(HostOrIpAddress, "_ocp-updt._tcp.", m_domainName);
                }
            }
            else
            {
                m_bFailed = true;
                m_uploadState = UploadState.Finished;
                OcfHostInterface.LogError("Unknown registration type {0} during Reset on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
            }
        }

        /// <summary>
        /// Polls the device once per step after the reset until it reports a good state or the
        /// reset timeout runs out. Each probe opens a fresh session, reads the device state and
        /// closes the session again.
        /// </summary>
        private void WaitForResetFinished()
		{
			// Recorded once; later steps measure from the first poll after the reset.
			if (m_startResetTime == 0)
			{
                m_startResetTime = m_timer.ElapsedMilliseconds;
            }
			// All timeout checks and progress below are based on this elapsed time since the first
			// poll.
			long resetElapsedTime = m_timer.ElapsedMilliseconds - m_startResetTime;
		    // Since && binds tighter than ||, this reads as (Arni and within 300 s) or (not Arni
		    // and within 120 s). After 150 s, for example, only an Arni device is still polled.
		    if (m_bArniDetected && resetElapsedTime <= RESET_TIME_OUT_ARNI ||
		        !m_bArniDetected && resetElapsedTime <= RESET_TIME_OUT)
			{
				// Progress starts at 80 and the span of 20 is scaled against the chosen reset
				// timeout.
				NotifyUploadProgress(ProgressCalculator.CalculateAsymptoticProgress(DATA_TRANSPORT_PROGRESS_PART, 20, resetElapsedTime, m_bArniDetected ? RESET_TIME_OUT_ARNI : RESET_TIME_OUT));

                // Only the normal OCP registration is probed directly; the update registration is
                // handled further down.
                if ("_ocp._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
                {
                    OcfHostInterface.LogInfo("Trying to make a new {0} connection to {1}:{2}", Secure ? "secure" : "insecure", HostOrIpAddress, Port);
                    IServiceBrowser serviceBrowser = null;
                    if (m_firmwareUploadManager != null)
                    {
                        serviceBrowser = m_firmwareUploadManager.GetServiceBrowser(m_registrationType, m_domainName) as IServiceBrowser;
                    }
                    if (SessionID.INVALID != m_ocpSessionID)
                    {
                        OcfHostInterface.LogInfo("Connection still active to {0}:{1} disconnecting now (session = {2})", HostOrIpAddress, Port, m_ocpSessionID);
                        OcpCommandHandlerController.Instance.Disconnect(m_ocpSessionID);
                        m_ocpSessionID = SessionID.INVALID;
                    }
                    // A failed connect leaves the state unchanged, so the next step tries again.
                    m_ocpSessionID = OcpCommandHandlerController.Instance.Connect(HostOrIpAddress, (ushort)Port, Secure, false, serviceBrowser);
                    SessionID sessionID = m_ocpSessionID;
                    if (SessionID.INVALID != sessionID)
                    {
                        OcfHostInterface.LogInfo("Connected to {0}:{1} after reset (session = {2})", HostOrIpAddress, Port, sessionID);
                        m_ocpDeviceManagerProxy = new OcpDeviceManagerProxy(sessionID, false);
                        OcpDeviceState state;
                        OcpStatus requestResult = m_ocpDeviceManagerProxy.GetState(out state);
                        // Either flag counts as a successful restart.
                        if (requestResult == OcpStatus.StatusOk && (state.HasFlag(OcpDeviceState.IsFullyOperational) || state.HasFlag(OcpDeviceState.PassedConnectivityController)))
                        {
                            m_uploadState = UploadState.Finished;
                            OcfHostInterface.LogInfo("Device on {0}:{1} restarted correctly", HostOrIpAddress, Port);
                        }
                        else if (OcpStatus.RequestInProgress != requestResult)
                        {
                            m_bFailed = true;
                            m_uploadState = UploadState.Finished;
                            OcfHostInterface.LogError("Device on {0}:{1} did not start correctly. State request return code {2} and state {3}", HostOrIpAddress, Port, requestResult, state);
                        }
                        // Runs for every outcome, so no proxy or session is kept between polls.
                        m_ocpDeviceManagerProxy.Dispose();
                        m_ocpDeviceManagerProxy = null;
                        OcpCommandHandlerController.Instance.Disconnect(m_ocpSessionID);
                        OcfHostInterface.LogInfo("Disonnected from device on {0}:{1} (session = {2})", HostOrIpAddress, Port, m_ocpSessionID);
                        m_ocpSessionID = SessionID.INVALID;
                    }
                }
                else if (FirmwareUploadManagerHelpers.REG_TYPE_OCA.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase) ||
                         FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
                {
                    OcfHostInterface.LogInfo("Trying to make a new {0} connection to {1}:{2}", Secure ? "secure" : "insecure", HostOrIpAddress, Port);
                    OmneoServiceBrowser serviceBrowser = null;
                    string pskIdentity = OmneoHostInterface.DefaultPskIdentity;
                    if (m_firmwareUploadManager != null)
                    {
                        serviceBrowser = m_firmwareUploadManager.GetServiceBrowser(m_registrationType, m_domainName) as OmneoServiceBrowser;
                        pskIdentity = m_firmwareUploadManager.PskIdentity;
                        m_ocaSessionID = m_firmwareUploadManager.Connect(HostOrIpAddress, Port, SocketNetworkProtocolType.Tcp, serviceBrowser, HostOrIpAddress, m_secure, pskIdentity);
                        OcaSessionID ocaSessionID = m_ocaSessionID;
                        if (OcaSessionID.Invalid != ocaSessionID)
                        {
                            OcfHostInterface.LogInfo("Connected to {0}:{1} after reset (session = {2})", HostOrIpAddress, Port, ocaSessionID);
                            m_ocaDeviceManagerProxy = new OcaDeviceManagerProxy(ocaSessionID);
                            OcaDeviceState state;
                            OcaStatus requestResult = m_ocaDeviceManagerProxy.GetState(out state);
                            // Any one of the three flags is taken as a successful restart.
                            if (requestResult == OcaStatus.Ok && (state.HasFlag(OcaDeviceState.IsOperational) || state.HasFlag(OcaDeviceState.IsNotReadyForImageUpdate) || state.HasFlag(OcaDeviceState.IsActiveImageUpdatePending))) 
                            {
                                m_uploadState = UploadState.Finished;
                                OcfHostInterface.LogInfo("Device on {0}:{1} restarted correctly", HostOrIpAddress, Port);
                            }
                            else if (OcaStatus.ProcessingFailed != requestResult)
                            {
                                m_bFailed = true;
                                m_uploadState = UploadState.Finished;
                                OcfHostInterface.LogError("Device on {0}:{1} did not start correctly. State request return code {2} and state {3}", HostOrIpAddress, Port, requestResult, state);
                            }
                            m_ocaDeviceManagerProxy.Dispose();
                            m_ocaDeviceManagerProxy = null;
                            OcaCommandHandlerController.Instance.Disconnect(m_ocaSessionID);
                            OcfHostInterface.LogInfo("Disonnected from device on {0}:{1} (session = {2})", HostOrIpAddress, Port, m_ocaSessionID);
                            m_ocaSessionID = OcaSessionID.Invalid;
                        }
                        else
                        {
                            // After a failed OCA connect, the manager's current port for the
                            // device is adopted for the next attempt.
                            ushort newPort = m_firmwareUploadManager.GetDevicePort(m_hostOrIpAddress);
                            if (newPort != Port)
                            {
                                OcfHostInterface.LogInfo("Device {0} detected a port change from port {1} to port {2}", HostOrIpAddress, Port, newPort);
                                Port = newPort;
                            }
                        }
                    }
                    else
                    {
                        OcfHostInterface.LogError("No upload manager available");
                    }
                }
                else if ("_ocp-updt._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
                {
                    if (resetElapsedTime > 2000)
                    {
                        OcfHostInterface.LogInfo("Reconfirm {0} {1} during WaitForResetFinished", HostOrIpAddress, "_ocp-updt._tcp.");
                        // With an empty type no branch below matches, so later steps only report
                        // progress until OnDeviceDiscovered sets a new type or the reset timeout
                        // runs out.
                        m_registrationType = string.Empty;
                        if (m_firmwareUploadManager != null)
                        {
                            m_firmwareUploadManager.ReconfirmService(HostOrIpAddress, "_ocp-updt._tcp.", m_domainName);
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(m_registrationType))
                {
                    // A device coming back under this registration type ends the upload as failed.
                    if ("_dante-safe._udp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
                    {
                        m_bFailed = true;
                        m_uploadState = UploadState.Finished;
                        OcfHostInterface.LogError("Device on {0}:{1} did not start correctly.", HostOrIpAddress, Port);
                    }
                    else
                    {
                        m_bFailed = true;
                        m_uploadState = UploadState.Finished;
                        OcfHostInterface.LogError("Unknown registration type {0} during WaitForResetFinished on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
                    }
                }
            }
			else
			{
				// Reached after 120 s, or 300 s for an Arni device, without a good state.
				m_bFailed = true;
				m_uploadState = UploadState.Finished;
				OcfHostInterface.LogError("Could not reconnect after upload {0} during WaitForResetFinished on {1}:{2}", (OmneoComponent)ComponentType, HostOrIpAddress, Port);
			}
		}

		/// <summary>
		/// Reports the final outcome from the failure flag; only success raises progress to 100.
		/// </summary>
		private void Finish()
		{
		    if (m_bFailed)
		    {
		        NotifyUploadStatus(FirmwareUploadStatus.Failed);
		    }
		    else
		    {
		        NotifyUploadStatus(FirmwareUploadStatus.UploadDone);
		        NotifyUploadProgress(100);
		    }
		}

		/// <summary>
		/// Every event carries the component, host and port, so one handler can serve several
		/// uploaders.
		/// </summary>
		private void NotifyUploadStatus(FirmwareUploadStatus status)
		{
			if (UploadStatus != null)
			{
				UploadStatus.Invoke(this, new UploadEventArgs(ComponentType, HostOrIpAddress, Port, status));
			}
		}

		private void NotifyUploadProgress(double progress)
		{
			if (UploadProgress != null)
			{
				UploadProgress.Invoke(this, new ProgressEventArgs(ComponentType, HostOrIpAddress, Port, progress));
			}
		}

	    /// <summary>
	    /// Collects the handle of every response raised by the OCP command handler controller, for
	    /// any session; the polling steps match against m_commandHandle.
	    /// </summary>
	    private void OnResponseReceived(object sender, Ixdalin.CAP.OCP.ResponseReceivedEventArgs e)
	    {
	        lock (m_receivedResponses)
	        {
	            m_receivedResponses.Add(e.Handle);
	        }
	    }

        /// <summary>
        /// Keeps port and registration type current while the device restarts in another mode. Only
        /// added entries whose host name matches HostOrIpAddress, ignoring case, are used.
        /// </summary>
        private void OnDeviceDiscovered(object sender, DiscoveredDeviceEventArgs e)
        {
            if (!Disposed)
            {
                if (e.Added && e.HostName.Equals(HostOrIpAddress, StringComparison.OrdinalIgnoreCase))
                {
                    ushort newPort = e.Port;
                    // With a secure upload, a discovered port of 9470 is replaced by 9471 before
                    // comparing.
                    if (9470 == newPort && Secure)
                    {
                        newPort = 9471;
                    }
                    if (newPort != Port)
                    {
                        OcfHostInterface.LogInfo("Port changed for {0} ({1}) from {2} to {3}", e.HostIpAddress, HostOrIpAddress, Port, newPort);
                        Port = newPort;
                    }
                    // A new registration type changes the branch the next step takes; this is how
                    // an OCA upload waiting in WaitForReconnect moves on to the OCP branch.
                    if (m_registrationType != e.RegistrationType)
                    {
                        OcfHostInterface.LogInfo("Registration type changed from {0} to {1} for {2} ({3}) {4}:{5}", m_registrationType, e.RegistrationType, e.HostIpAddress, HostOrIpAddress, e.HostName, e.Port);
                        m_registrationType = e.RegistrationType;
                    }
                }
            }
        }

        /// <summary>
        /// Reacts only to the session this uploader holds. Closing it and setting the field to
        /// invalid is what WaitForDisconnect waits for.
        /// </summary>
        private void OnOcaConnectionLost(object sender, Oca.Ocf.ConnectionLostEventArgs e)
        {
            if (m_ocaSessionID == e.SessionID)
            {
                OcfHostInterface.LogInfo("OCA connection lost for {0}:{1} (session = {2})", HostOrIpAddress, Port, m_ocaSessionID);
                OcaCommandHandlerController.Instance.Disconnect(m_ocaSessionID);
                m_ocaSessionID = OcaSessionID.Invalid;
            }
        }

        /// <summary>
        /// Same as the OCA handler for the OCP session; SendData and WaitForDisconnect notice the
        /// drop through the invalid session.
        /// </summary>
        private void OnOcpConnectionLost(object sender, Ixdalin.CAP.OCP.ConnectionLostEventArgs e)
        {
            if (m_ocpSessionID == e.SessionID)
            {
                OcfHostInterface.LogInfo("OCP connection lost for {0}:{1} (session = {2})", HostOrIpAddress, Port, m_ocpSessionID);
                OcpCommandHandlerController.Instance.Disconnect(m_ocpSessionID);
                m_ocpSessionID = SessionID.INVALID;
            }
        }
    }
}
