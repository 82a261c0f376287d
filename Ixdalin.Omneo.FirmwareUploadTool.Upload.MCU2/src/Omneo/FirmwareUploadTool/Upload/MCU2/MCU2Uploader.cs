/*
 * Uploads a firmware image to the device component given by OcaComponent_MCU2, over either an OCP
 * session or an OCA session. The firmware upload manager reports the device's registration type,
 * and that type decides which session is used. A caller sets the connection properties, calls
 * SetData and SetFirmwareUploadManager, then calls ExecuteUploadStep repeatedly. Each call
 * performs one step of a state machine: check parameters, connect, begin the update, poll the
 * device state, send the image in numbered packets of up to 512 bytes with each packet
 * acknowledged before the next, verify the CRC, wait for the device to become operational, then
 * end and disconnect. The handlers from Connect onward branch on m_registrationType, and device
 * calls go through protected virtual hooks so a subclass can target another component's firmware
 * manager, while progress and final status reach listeners through the UploadProgress and
 * UploadStatus events.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using Ixdalin.CAP.OCP;
using Ixdalin.CAP.OCP.Data;
using Ixdalin.CAP.OCP.IBonjourServices;
using Ixdalin.CAP.OCP.Proxies;
using Ixdalin.Omneo.DataTypes;
using Ixdalin.Omneo.Helpers;
using Oca.HostInterface.Interfaces;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Management;
using Oca.Occ.Proxies.Managers;
using Oca.Ocf;
using Oca.Ocp1;

namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.MCU2
{
    /// <summary>
    /// One instance tracks one upload to one host and port, holding the session, proxies, timers
    /// and transfer counters between calls to ExecuteUploadStep.
    /// </summary>
    public class MCU2Uploader : BaseClass, IFirmwareImageUploader, IFirmwareUploadManagerUser
    {
        /// <summary>
        /// Passed to every ObjectDisposedException this class throws, so the exception names the
        /// class.
        /// </summary>
        private const string OBJECT_NAME = nameof(MCU2Uploader);
        /// <summary>
        /// Upper bound for one packet; the last packet carries the remainder, so a 1200-byte image
        /// goes out as 512, 512 and 176 bytes.
        /// </summary>
        private const uint MAX_NUMBER_OF_BYTES_PER_PACKET = 512;
        /// <summary>
        /// Passed with 0.0 to ProgressCalculator as each packet is acknowledged; no progress is
        /// reported after the last packet until Finish reports 100.0 on success.
        /// </summary>
        private const double DATA_TRANSPORT_PROGRESS_PART = 80.0;
        /// <summary>
        /// Overall limit for WaitForStateUpdating, counted from its first poll because
        /// m_startWaitUpdatingTime is set once and never cleared.
        /// </summary>
        private const int WAIT_UPDATING_TIME_OUT = 120 * 1000; // milliseconds
        /// <summary>
        /// Limit per packet in WaitForStatusReceived; the timer is cleared each time the flow
        /// returns to SendingData for the next packet.
        /// </summary>
        private const int WAIT_RECEIVED_TIME_OUT = 20 * 1000;  // milliseconds
        private const int UPLOAD_END_TIME_OUT = 20 * 1000; // millisecond
        private const int ADD_DATA_TIME_OUT = 10 * 60 * 1000; // millisecond
        /// <summary>
        /// Limit for WaitforOperational, counted from its first poll; the 3 s sleeps between polls
        /// count against it.
        /// </summary>
        private const int WAIT_OPERATIONAL_TIME_OUT = 60 * 1000; // millisecond

        private bool m_useIpV6 = false;
        private string m_hostOrIpAddress;
        private int m_port = 0;
        private IPAddress m_localIPAddress;
        private bool m_secure;
        /// <summary>
        /// Image bytes from SetData; the caller's array is stored by reference, not copied.
        /// </summary>
        private byte[] m_data;
        /// <summary>
        /// CRC from SetData, sent to the device only in VerifyData after every byte has been
        /// acknowledged.
        /// </summary>
        private UInt32 m_crc;
        /// <summary>
        /// Current step of the state machine; the handlers advance it, and Finished is final
        /// because no step moves away from it.
        /// </summary>
        private UploadState m_uploadState = UploadState.Idle;
        /// <summary>
        /// Only one of the two sessions is used per upload: the OCP one for "_ocp._tcp.", the OCA
        /// one for the two OCA registration types.
        /// </summary>
        private OcaSessionID m_ocaSessionID;
        private SessionID m_ocpSessionID;
        private OcaDeviceManagerProxy m_ocaDeviceManagerProxy = null;
        /// <summary>
        /// Created in Start, replaced on each WaitforOperational poll, and ended and released in
        /// End through the EndOcaImageData and EndOcpImageData hooks.
        /// </summary>
        private Mcu2OCAFirmwareManagerProxy m_mcu2FirmwareManagerProxy;
        private MCU2FirmwareManagerProxy m_ocpFirmwareManagerProxy;
        /// <summary>
        /// Fetched from the firmware upload manager in the Idle step; it selects the protocol
        /// branch in every later handler, and a null or unrecognised value ends the upload as
        /// failed.
        /// </summary>
        private string m_registrationType;

        /// <summary>
        /// Incremented before each send, so the first packet carries number 1; a failed send leaves
        /// the incremented number for the error log.
        /// </summary>
        private UInt32 m_packetNumber = 0;
        /// <summary>
        /// Size of the packet last queued; WaitForStatusReceived adds it to m_bytesSent only once
        /// the device reports the packet received.
        /// </summary>
        private UInt32 m_bytesToSend = 0;
        /// <summary>
        /// Bytes acknowledged so far, and also the offset at which SendData cuts the next packet.
        /// </summary>
        private int m_bytesSent = 0;

        /// <summary>
        /// DateTime.MinValue marks a timer that has not started; each wait handler sets its own
        /// timer on its first poll.
        /// </summary>
        private DateTime m_startWaitUpdatingTime = DateTime.MinValue;
        private DateTime m_startWaitReceivedTime = DateTime.MinValue;
        private DateTime m_startAddImageDataCommandTime = DateTime.MinValue;
        private DateTime m_startOperationalTime = DateTime.MinValue;
        private List<UInt32> m_receivedResponses = new List<UInt32>();
        /// <summary>
        /// Set by any failing step, and read by Finish to pick the final status. Failures from
        /// WaitForStateUpdating onward go through Ending, which ends the image data and
        /// disconnects, while earlier failures jump straight to Finished.
        /// </summary>
        private bool m_bFailed = false;
        private IFirmwareUploadManager m_firmwareUploadManager = null;

        /// <summary>
        /// Evaluates to 23; ComponentType casts it to OcpComponent, and BeginOcaImageUpdate
        /// converts the same value to OcaComponent.
        /// </summary>
        private byte OcaComponent_MCU2 = (byte)11 + 12;

        #region Public Events

        /// <summary>
        /// Both events are raised synchronously on the thread that calls ExecuteUploadStep, from
        /// CheckParameters, WaitForStatusReceived and Finish.
        /// </summary>
        public event EventHandler<UploadEventArgs> UploadStatus = null;
        public event EventHandler<ProgressEventArgs> UploadProgress = null;

        #endregion Public Events

        #region Public Properties

        /// <summary>
        /// Casts OcaComponent_MCU2 to OcpComponent; the result labels log lines and event arguments
        /// and selects the component in BeginOcaImageUpdate.
        /// </summary>
        public virtual OcpComponent ComponentType
        {
            get
            {
                if (!Disposed)
                    return (OcpComponent)OcaComponent_MCU2;

                throw new ObjectDisposedException(OBJECT_NAME);
            }

            // Fixed to MCU2; assignments are ignored.
            set
            {
            }
        }

        /// <summary>
        /// Reports no limit on how many uploads of this kind may run at once.
        /// </summary>
        public int MaximumConcurrentUploads
        {
            get
            {
                if (!Disposed)
                    return Int32.MaxValue;

                throw new ObjectDisposedException(OBJECT_NAME);
            }
        }

        public bool UseIpV6
        {
            get
            {
                if (!Disposed)
                    return m_useIpV6;

                throw new ObjectDisposedException(OBJECT_NAME);
            }
            set
            {
                if (!Disposed)
                    m_useIpV6 = value;
                else
                    throw new ObjectDisposedException(OBJECT_NAME);
            }
        }

        /// <summary>
        /// Used both to connect and as the key for the manager's registration type, domain name and
        /// service browser lookups.
        /// </summary>
        public string HostOrIpAddress
        {
            get
            {
                if (!Disposed)
                    return m_hostOrIpAddress;

                throw new ObjectDisposedException(OBJECT_NAME);
            }
            set
            {
                if (!Disposed)
                    m_hostOrIpAddress = value;
                else
                    throw new ObjectDisposedException(OBJECT_NAME);
            }
        }

        /// <summary>
        /// Cast to ushort when connecting, so values outside 0 to 65535 wrap instead of failing.
        /// </summary>
        public int Port
        {
            get
            {
                if (!Disposed)
                    return m_port;

                throw new ObjectDisposedException(OBJECT_NAME);
            }
            set
            {
                if (!Disposed)
                    m_port = value;
                else
                    throw new ObjectDisposedException(OBJECT_NAME);
            }
        }

        /// <summary>
        /// Passed as the secure flag to the OCP connect and as useTLS in the OCA connect
        /// parameters, and shown in the connect log.
        /// </summary>
        public bool Secure
        {
            get
            {
                if (!Disposed)
                    return m_secure;

                throw new ObjectDisposedException(OBJECT_NAME);
            }
            set
            {
                if (!Disposed)
                    m_secure = value;
                else
                    throw new ObjectDisposedException(OBJECT_NAME);
            }
        }

        public IPAddress LocalIPAddress
        {
            get
            {
                if (!Disposed)
                    return m_localIPAddress;

                throw new ObjectDisposedException(OBJECT_NAME);
            }
            set
            {
                if (!Disposed)
                    m_localIPAddress = value;
                else
                    throw new ObjectDisposedException(OBJECT_NAME);
            }
        }

        #endregion Public Properties

        #region Public Methods

        public MCU2Uploader()
        {
        }

        public void SetData(byte[] data, int crc)
        {
            if (!Disposed)
            {
                // Must be set before the step that reaches CheckParameters, which fails the upload
                // when the array is null or empty.
                m_data = data;
                // The int is cast without a range check, so in the default unchecked context -1
                // becomes 0xFFFFFFFF; the bit pattern is kept.
                this.m_crc = (UInt32)crc;
            }
            else
                throw new ObjectDisposedException(OBJECT_NAME);
        }

        /// <summary>
        /// ExecuteUploadStep - The Upload state machine
        /// </summary>
        /// <returns>True if further upload steps are required, false if upload is completed</returns>
        public bool ExecuteUploadStep()
        {
            // Each call runs the step for the current state and returns; the value is false only
            // on the call that runs Finish. Waiting states return true without changing state
            // while they poll, and some of them block the calling thread for 2 or 3 seconds first.
            if (!Disposed)
            {
                bool bRet = true;

                switch (m_uploadState)
                {
                    // The registration type is read before CheckParameters runs; without a manager
                    // it stays null, and CheckParameters then fails the upload.
                    case UploadState.Idle:
                        if (m_firmwareUploadManager != null)
                        {
                            m_registrationType = m_firmwareUploadManager.GetDeviceRegistrationType(HostOrIpAddress);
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
                    case UploadState.WaitingForStateUpdating:
                        WaitForStateUpdating();
                        break;
                    case UploadState.SendingData:
                        SendData();
                        break;
                    case UploadState.VerifyingData:
                        VerifyData();
                        break;
                    case UploadState.WaitForStateOperational:
                        WaitforOperational();
                        break;
                    case UploadState.WaitForStatusReceived:
                        WaitForStatusReceived();
                        break;
                    case UploadState.Ending:
                        End();
                        break;
                    // Finish raises the final events; the state stays Finished.
                    case UploadState.Finished:
                        Finish();
                        bRet = false;
                        break;
                }
                return bRet;
            }
            else
                throw new ObjectDisposedException(OBJECT_NAME);
        }

        /// <summary>
        /// No disposed check here; the manager must be set before the Idle step, since Idle and
        /// CheckParameters read it.
        /// </summary>
        public void SetFirmwareUploadManager(IFirmwareUploadManager firmwareUploadManager)
        {
            m_firmwareUploadManager = firmwareUploadManager;
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Releases the three proxies only when disposing is true, but clears the fields in both
        /// cases. base.Dispose runs in finally, so it still runs if a proxy's Dispose throws.
        /// Sessions are not touched here; End is where they are closed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (!Disposed)
                {
                    if (disposing)
                    {
                        if (m_ocaDeviceManagerProxy != null)
                            m_ocaDeviceManagerProxy.Dispose();
                        if (m_mcu2FirmwareManagerProxy != null)
                            m_mcu2FirmwareManagerProxy.Dispose();
                        if (m_ocpFirmwareManagerProxy != null)
                            m_ocpFirmwareManagerProxy.Dispose();
                    }
                    m_ocaDeviceManagerProxy = null;
                    m_mcu2FirmwareManagerProxy = null;
                    m_ocpFirmwareManagerProxy = null;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // The firmware manager calls of an update, as the MCU2 firmware managers answer them. Uploaders of
        // components whose firmware managers take the same steps override them.

        protected virtual void CreateOcpFirmwareManagerProxy(SessionID sessionID)
        {
            // Assigns a new proxy to the field each time it is called; Start calls it once and
            // WaitforOperational calls it on every poll.
            m_ocpFirmwareManagerProxy = new MCU2FirmwareManagerProxy(sessionID);
        }

        protected virtual OcpStatus BeginOcpImageUpdate(byte[] data)
        {
            // Only asks the device to begin the update; the image reaches it later, packet by
            // packet, through AddOcpImageData.
            return m_ocpFirmwareManagerProxy.BeginMCU2ImageUpdate();
        }

        /// <summary>
        /// The state of the firmware manager: 64 updating, 65 error, 66 reset, 67 ready, 68 received, 69 operational
        /// </summary>
        protected virtual int GetOcpFirmwareManagerState()
        {
            // Returns the proxy state as an int so callers can cast it to the nested
            // MCU2FirmwareManagerProxy.OcpMCU2FirmwareManagerState enum.
            return (int)m_ocpFirmwareManagerProxy.GetState();
        }

        protected virtual bool AddOcpImageData(uint id, byte[] data)
        {
            // SendData treats false as a failed send and ends the upload.
            return m_ocpFirmwareManagerProxy.AddMCU2ImageData(id, data);
        }

        protected virtual OcpStatus VerifyOcpImage(uint crc)
        {
            // Called once after the last packet is acknowledged; any status other than OCP_SUCCESS
            // marks the upload failed.
            return m_ocpFirmwareManagerProxy.VerifyMCU2Image(crc);
        }

        protected virtual void EndOcpImageData()
        {
            // Clearing the field after disposing keeps the class's Dispose from releasing this
            // proxy a second time, and the null check makes a repeated call do nothing.
            if (m_ocpFirmwareManagerProxy != null)
            {
                m_ocpFirmwareManagerProxy.EndMCU2ImageData();
                m_ocpFirmwareManagerProxy.Dispose();
                m_ocpFirmwareManagerProxy = null;
            }
        }

        protected virtual void CreateOcaFirmwareManagerProxy(OcaSessionID sessionID)
        {
            m_mcu2FirmwareManagerProxy = new Mcu2OCAFirmwareManagerProxy(sessionID);
        }

        protected virtual OcaStatus BeginOcaImageUpdate(byte[] data)
        {
            // Converts the component type through int and ushort to OcaComponent, the form the OCA
            // proxy takes; the image bytes are not sent here.
            return m_mcu2FirmwareManagerProxy.BeginMCU2ImageUpdate((OcaComponent)(ushort)(int)ComponentType);
        }

        /// <summary>
        /// The state of the firmware manager, as GetOcpFirmwareManagerState
        /// </summary>
        protected virtual byte GetOcaFirmwareManagerState()
        {
            // Narrowed to byte; callers cast it to the OcpMCU2FirmwareManagerState enum to compare
            // it with Updating, Received, Reset or Operational.
            return (byte)m_mcu2FirmwareManagerProxy.GetState();
        }

        protected virtual OcaStatus AddOcaImageData(OcaUint32 id, OcaBlob data)
        {
            // Unlike the OCP hook this returns a status code, and SendData fails the upload on
            // anything but OCA_STATUS_OK.
            return m_mcu2FirmwareManagerProxy.AddMCU2ImageData(id, data);
        }

        protected virtual OcaStatus VerifyOcaImage(OcaBlob crc)
        {
            return m_mcu2FirmwareManagerProxy.VerifyMCU2Image(crc);
        }

        protected virtual void EndOcaImageData()
        {
            // Ends the OCA image data and releases the proxy, in the same way EndOcpImageData does
            // for OCP.
            if (m_mcu2FirmwareManagerProxy != null)
            {
                m_mcu2FirmwareManagerProxy.EndMCU2ImageData();
                m_mcu2FirmwareManagerProxy.Dispose();
                m_mcu2FirmwareManagerProxy = null;
            }
        }

        #endregion Protected Methods

        #region Private Methods
        private void CheckParameters()
        {
            // Both checks run before the decision, so each missing input gets its own warning.
            bool checkSuccess = true;

            if (m_data == null || m_data.Length == 0)
            {
                OcfHostInterface.LogWarning("No data to be sent to {0}:{1} for component {2}", HostOrIpAddress, Port, ComponentType);
                checkSuccess = false;
            }
            if (m_firmwareUploadManager == null)
            {
                OcfHostInterface.LogWarning("No firmware upload manager available.");
                checkSuccess = false;
            }

            if (checkSuccess)
            {
                // FirmwareNotify, the first status event, is raised only when both inputs are
                // present.
                NotifyUploadStatus(FirmwareUploadStatus.FirmwareNotify);
                m_uploadState = UploadState.Connecting;
            }
            else
            {
                // No session exists yet, so the upload skips Ending and goes straight to Finished.
                m_bFailed = true;
                m_uploadState = UploadState.Finished;
            }
        }
        void Connect()
        {

            // The OCP registration type is matched against this literal, ignoring case, here and
            // in every later handler.
            if ("_ocp._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
            {
                OcfHostInterface.LogInfo("Trying to make a{0} connection to {1}:{2}", (Secure ? " secure" : "n insecure"), HostOrIpAddress, Port);

                // Connects directly to the host and port with no service browser;
                // SessionID.INVALID means the connect failed.
                m_ocpSessionID = OcpCommandHandlerController.Instance.Connect(HostOrIpAddress, (ushort)Port, Secure, false, (IServiceBrowser)null);

                if (SessionID.INVALID != m_ocpSessionID)
                {
                    OcfHostInterface.LogInfo("Connected to {0}:{1} (session = {2})", HostOrIpAddress, Port, m_ocpSessionID);

                    m_uploadState = UploadState.Starting;
                }
                else
                {
                    // A failed connect ends as Finished with the error flag set, never reaching
                    // Ending.
                    m_bFailed = true;
                    m_uploadState = UploadState.Finished;
                }
            }
            else if (FirmwareUploadManagerHelpers.REG_TYPE_OCA.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase) || 
                        FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
            {
                OcfHostInterface.LogInfo("Trying to make a{0} connection to {1}:{2}", (Secure ? " secure" : "n insecure"), HostOrIpAddress, Port);

                // The service browser comes from the manager, keyed by registration type and the
                // device's domain name; the as cast yields null if the manager returns a different
                // browser type. The manager's PSK identity is the last argument.
                OcaConnectParameters parameter = new Ocp1ConnectParameters(
                    new OcaString(HostOrIpAddress),     // sString -> ipAddress (HostOrIpAddress is used)
                    (OcaUint16)(ushort)Port,            // usLow   -> port (Port)
                    0,                                  // ulType  -> network protocol type
                    m_firmwareUploadManager.GetServiceBrowser(m_registrationType, m_firmwareUploadManager.GetDeviceDomainName(HostOrIpAddress)) as Ocp1ServiceBrowser,  // pvData  -> serviceBrowser
                    new OcaString(HostOrIpAddress),     // hostname
                    (OcaBoolean)Secure,                 // useTLS
                    new OcaString(m_firmwareUploadManager.PskIdentity));



                // Connects on the FWUT_OCA_NETWORK_ONO network; OcaSessionID.Invalid means the
                // connect failed.
                m_ocaSessionID = OcaCommandHandlerController.Instance.Connect(
                    FirmwareUploadManagerHelpers.FWUT_OCA_NETWORK_ONO,
                    parameter);

                if (OcaSessionID.Invalid != m_ocaSessionID)
                {
                    OcfHostInterface.LogInfo("Connected to {0}:{1} (session = {2})", HostOrIpAddress, Port, m_ocaSessionID);

                    m_uploadState = UploadState.Starting;
                }
                else
                {
                    m_bFailed = true;
                    m_uploadState = UploadState.Finished;
                }
            }
            else
            {
                // An unrecognised registration type fails the upload without any connect attempt.
                OcfHostInterface.LogError("Unknown registration type {0} on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
                m_bFailed = true;
                m_uploadState = UploadState.Finished;
            }
        }

        /// <summary>
        /// Start - Start to Upload the image (OCA or OCP)
        /// </summary>
        private void Start()
        {
            // Creates the firmware manager proxy on the session from Connect and asks the device
            // to begin the update. Success moves on to polling for the updating state, and failure
            // goes to Finished.
            if ("_ocp._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
            {
                // OCP uploading

                // Create necessary proxies
                CreateOcpFirmwareManagerProxy(m_ocpSessionID);

                OcfHostInterface.LogInfo("Starting {0} upload to {1}:{2}", ComponentType, HostOrIpAddress, Port);

                // Place DSP in updating state
                OcpStatus status = BeginOcpImageUpdate(m_data);

                if (status == OcpStatus.OCP_SUCCESS)
                {
                    m_uploadState = UploadState.WaitingForStateUpdating;
                }
                else
                {
                    m_bFailed = true;
                    m_uploadState = UploadState.Finished;
                    OcfHostInterface.LogError("Starting upload {0} on {1}:{2} failed", ComponentType, HostOrIpAddress, Port);
                }
            }
            else if (FirmwareUploadManagerHelpers.REG_TYPE_OCA.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase) || 
                     FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
            {
                // OCA uploading

                // Create necessary proxies
                CreateOcaFirmwareManagerProxy(m_ocaSessionID);
                // A device manager proxy is also opened on the OCA session; Dispose releases it.
                m_ocaDeviceManagerProxy = new OcaDeviceManagerProxy(m_ocaSessionID);

                OcfHostInterface.LogInfo("Starting {0} upload to {1}:{2}", ComponentType, HostOrIpAddress, Port);

                // Place DSP in updating state
                OcaStatus status = BeginOcaImageUpdate(m_data);

                if (status == OcaStatus.OCA_STATUS_OK)
                {
                    m_uploadState = UploadState.WaitingForStateUpdating;
                }
                else
                {
                    m_bFailed = true;
                    m_uploadState = UploadState.Finished;
                    OcfHostInterface.LogError("Starting upload {0} on {1}:{2} failed (rc = {3})", ComponentType, HostOrIpAddress, Port, status);
                }
            }
            else
            {
                OcfHostInterface.LogError("Unknown registration type {0} on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
                m_bFailed = true;
                m_uploadState = UploadState.Finished;
            }
        }

        /// <summary>
        /// WaitForStateUpdating - Check the current state of the device to see if it is in updating state - so ready to receive the data.
        /// </summary>
        private void WaitForStateUpdating()
        {
            // The timer starts on the first poll and is never reset, so WAIT_UPDATING_TIME_OUT
            // bounds all polls together, including the 2 s sleeps.
            if (DateTime.MinValue == m_startWaitUpdatingTime)
            {
                m_startWaitUpdatingTime = DateTime.Now;
            }
            DateTime tCur = DateTime.Now;

            if ("_ocp._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
            {
                // An invalid session or an expired timer fails the upload through Ending.
                if (OcpCommandHandlerController.Instance.IsSessionIDValid(m_ocpSessionID) && (tCur - m_startWaitUpdatingTime).TotalMilliseconds <= WAIT_UPDATING_TIME_OUT)
                {
                    // Check the current state of the DSP
                    MCU2FirmwareManagerProxy.OcpMCU2FirmwareManagerState currentState = (MCU2FirmwareManagerProxy.OcpMCU2FirmwareManagerState)GetOcpFirmwareManagerState();

                    // Only the updating state means the device is ready for packets.
                    if (currentState == MCU2FirmwareManagerProxy.OcpMCU2FirmwareManagerState.STATUS_UPDATING
                        && currentState != MCU2FirmwareManagerProxy.OcpMCU2FirmwareManagerState.STATUS_ERROR)
                    {
                        OcfHostInterface.LogInfo("Device state on {0}:{1} now {2}", HostOrIpAddress, Port, currentState);
                        // Start sending the data
                        m_uploadState = UploadState.SendingData;
                    }
                    else if (currentState == MCU2FirmwareManagerProxy.OcpMCU2FirmwareManagerState.STATUS_RESET
                        && currentState != MCU2FirmwareManagerProxy.OcpMCU2FirmwareManagerState.STATUS_ERROR)
                    {
                        // In the reset state the thread sleeps 2 s before returning; any other
                        // state returns at once and is polled again on the next call.
                        Thread.Sleep(2000);
                    }
                }
                else
                {
                    // Ending ends the image data and disconnects before Finished reports the
                    // error.
                    m_bFailed = true;
                    m_uploadState = UploadState.Ending;
                    OcfHostInterface.LogError("Device not in updating state to upload {0} on {1}:{2}", ComponentType, HostOrIpAddress, Port);
                }
            }
            else if (FirmwareUploadManagerHelpers.REG_TYPE_OCA.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase) || 
                     FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
            {
                if ((bool)OcaCommandHandlerController.Instance.IsSessionIDValid(m_ocaSessionID) && (tCur - m_startWaitUpdatingTime).TotalMilliseconds <= WAIT_UPDATING_TIME_OUT)
                {
                    // Check the current state of the DSP
                    var currentState = (OcpMCU2FirmwareManagerState)GetOcaFirmwareManagerState();

                    // The OCA branch reads the state through the unqualified
                    // OcpMCU2FirmwareManagerState enum, not the one nested in
                    // MCU2FirmwareManagerProxy.
                    if (currentState == OcpMCU2FirmwareManagerState.Updating)
                    {
                        OcfHostInterface.LogInfo("Device state on {0}:{1} now {2}", HostOrIpAddress, Port, currentState);
                        // Start sending the data
                        m_uploadState = UploadState.SendingData;
                    }
                    else if (currentState == OcpMCU2FirmwareManagerState.Reset)
                    {
                        Thread.Sleep(2000);
                    }
                }
                else
                {
                    m_bFailed = true;
                    m_uploadState = UploadState.Ending;
                    OcfHostInterface.LogError("Device not in updating state to upload {0} on {1}:{2}", ComponentType, HostOrIpAddress, Port);
                }
            }
            else
            {
                // An unrecognised registration type skips Ending, because no session was opened
                // for it.
                OcfHostInterface.LogError("Unknown registration type {0} on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
                m_bFailed = true;
                m_uploadState = UploadState.Finished;
            }
        }

        private void SendData()
        {
            // Each call cuts and queues one packet starting at offset m_bytesSent, then hands over
            // to WaitForStatusReceived; the offset advances only there, after the device
            // acknowledges the packet.
            if ("_ocp._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
            {
                DateTime tCur = DateTime.Now;

                // The OCP path checks the session before sending; the OCA path below sends without
                // that check.
                if (OcpCommandHandlerController.Instance.IsSessionIDValid(m_ocpSessionID))
                {
                    // OCP
                    // Send out the data in packets
                    m_bytesToSend = (UInt32)(m_data.Length - m_bytesSent);

                    // Make sure if there are too much of data, we break the data to packets
                    if (MAX_NUMBER_OF_BYTES_PER_PACKET < m_bytesToSend)
                        m_bytesToSend = MAX_NUMBER_OF_BYTES_PER_PACKET;

                    byte[] dataPacket = new byte[m_bytesToSend];
                    // Copies the slice into its own array so the proxy gets exactly m_bytesToSend
                    // bytes.
                    Array.Copy(m_data, m_bytesSent, dataPacket, 0, m_bytesToSend);

                    // Send the data
                    m_packetNumber++;

                    bool bAdded = AddOcpImageData(m_packetNumber, dataPacket);
                    if (!bAdded)
                    {
                        m_bFailed = true;
                        m_uploadState = UploadState.Ending;
                        OcfHostInterface.LogError("Could not asynchrously send out packet {0} for {1} to {2}:{3}", m_packetNumber, ComponentType, HostOrIpAddress, Port);
                        m_startAddImageDataCommandTime = DateTime.MinValue;

                    }
                    else
                    {
                        // Sending only queues the packet; the device's received state is checked
                        // in the next step.
                        m_uploadState = UploadState.WaitForStatusReceived;
                    }
                }
                else
                {
                    m_bFailed = true;
                    m_uploadState = UploadState.Ending;
                    OcfHostInterface.LogError("Time out sending packet {0} for {1} to {2}:{3}", m_packetNumber, ComponentType, HostOrIpAddress, Port);
                    m_startAddImageDataCommandTime = DateTime.MinValue;
                }
            }
            else if (FirmwareUploadManagerHelpers.REG_TYPE_OCA.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase) || 
                     FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
            {
                m_bytesToSend = (UInt32)(m_data.Length - m_bytesSent);

                // Make sure if there are too much of data, we break the data to packets
                if (MAX_NUMBER_OF_BYTES_PER_PACKET < m_bytesToSend)
                    m_bytesToSend = MAX_NUMBER_OF_BYTES_PER_PACKET;

                byte[] dataPacket = new byte[m_bytesToSend];
                Array.Copy(m_data, m_bytesSent, dataPacket, 0, m_bytesToSend);

                // Send the data
                m_packetNumber++;

                // Wraps the slice in an OcaBlob and sends it with the packet number as OcaUint32.
                OcaStatus ret = AddOcaImageData((OcaUint32)m_packetNumber, new OcaBlob(dataPacket));
                if (ret != OcaStatus.OCA_STATUS_OK)
                {
                    m_bFailed = true;
                    m_uploadState = UploadState.Ending;
                    OcfHostInterface.LogError("Could not asynchronously send out packet {0} for {1} to {2}:{3} status {4}", m_packetNumber, ComponentType, HostOrIpAddress, Port, ret);
                    m_startAddImageDataCommandTime = DateTime.MinValue;
                }
                else
                {
                    m_uploadState = UploadState.WaitForStatusReceived;
                }
            }
            else
            {
                OcfHostInterface.LogError("Unknown registration type {0} on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
                m_bFailed = true;
                m_uploadState = UploadState.Finished;
            }
        }

        private void WaitForStatusReceived()
        {
            // Polls until the device reports the packet received; any other state returns without
            // sleeping and is polled again on the next call, until the 20 s per-packet limit runs
            // out.
            if ("_ocp._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
            {
                if (DateTime.MinValue == m_startWaitReceivedTime)
                {
                    m_startWaitReceivedTime = DateTime.Now;
                }

                DateTime tCur = DateTime.Now;
                if (OcpCommandHandlerController.Instance.IsSessionIDValid(m_ocpSessionID) && (tCur - m_startWaitReceivedTime).TotalMilliseconds <= WAIT_RECEIVED_TIME_OUT)
                {
                    // Check the current state of the DSP
                    MCU2FirmwareManagerProxy.OcpMCU2FirmwareManagerState currentState = (MCU2FirmwareManagerProxy.OcpMCU2FirmwareManagerState)GetOcpFirmwareManagerState();

                    if (currentState == MCU2FirmwareManagerProxy.OcpMCU2FirmwareManagerState.STATUS_RECEIVED)
                    {
                        // Only here does the offset advance, by the size of the packet just
                        // acknowledged.
                        m_bytesSent += (int)m_bytesToSend;
                        // Reports progress for acknowledged bytes only, scaled against the full
                        // image length.
                        NotifyUploadProgress(ProgressCalculator.CalculateProgress(0.0, DATA_TRANSPORT_PROGRESS_PART, m_bytesSent, m_data.Length));

                        // Equality ends the transfer: for a 1200-byte image, 512 + 512 + 176 =
                        // 1200.
                        if (m_bytesSent == m_data.Length)
                        {
                            // No more data to send
                            m_uploadState = UploadState.VerifyingData;
                        }
                        else
                        {
                            m_uploadState = UploadState.SendingData;
                            // Clearing the timer gives the next packet its own 20 s window; after
                            // the last packet the timer is left as it is.
                            m_startWaitReceivedTime = DateTime.MinValue;
                        }
                    }
                }
                else
                {
                    // An expired timer or lost session fails the upload through Ending, so the
                    // session is still closed.
                    m_bFailed = true;
                    m_uploadState = UploadState.Ending;
                    OcfHostInterface.LogError("Failed to receive ack for packet {0} ", m_packetNumber);
                }
            }
            else if (FirmwareUploadManagerHelpers.REG_TYPE_OCA.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase) || 
                     FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
            {
                if (DateTime.MinValue == m_startWaitReceivedTime)
                {
                    m_startWaitReceivedTime = DateTime.Now;
                }

                DateTime tCur = DateTime.Now;
                if ((bool)OcaCommandHandlerController.Instance.IsSessionIDValid(m_ocaSessionID) && (tCur - m_startWaitReceivedTime).TotalMilliseconds <= WAIT_RECEIVED_TIME_OUT)
                {
                    // Check the current state of the DSP
                    var currentState = (OcpMCU2FirmwareManagerState)GetOcaFirmwareManagerState();

                    if (currentState == OcpMCU2FirmwareManagerState.Received)
                    {
                        m_bytesSent += (int)m_bytesToSend;

                        NotifyUploadProgress(ProgressCalculator.CalculateProgress(0.0, DATA_TRANSPORT_PROGRESS_PART, m_bytesSent, m_data.Length));

                        if (m_bytesSent == m_data.Length)
                        {
                            // No more data to send
                            m_uploadState = UploadState.VerifyingData;
                        }
                        else
                        {
                            m_uploadState = UploadState.SendingData;
                            m_startWaitReceivedTime = DateTime.MinValue;
                        }
                    }
                }
                else
                {
                    m_bFailed = true;
                    m_uploadState = UploadState.Ending;
                    OcfHostInterface.LogError("Failed to receive ack for packet {0} ", m_packetNumber);
                }
            }
        }

        private void VerifyData()
        {
            // Sends the CRC once; a failed check sets the error flag, but the flow still waits for
            // the device to become operational before Ending.
            if ("_ocp._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
            {
                // OCP

                OcfHostInterface.LogInfo("Verifying {0} image on {1}:{2}", ComponentType, HostOrIpAddress, Port);

                OcpStatus status = VerifyOcpImage(m_crc);

                if (status != OcpStatus.OCP_SUCCESS)
                {
                    m_bFailed = true;
                    OcfHostInterface.LogError("Verification of {0} for {1} to {2}:{3} failed. Result = {4}", ComponentType, ComponentType, HostOrIpAddress, Port, status);
                }

                // Verification moves on to WaitForStateOperational whatever its result.
                m_uploadState = UploadState.WaitForStateOperational;
            }
            else if (FirmwareUploadManagerHelpers.REG_TYPE_OCA.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase) || 
                     FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
            {
                // OCA

                OcfHostInterface.LogInfo("Verifying {0} image on {1}:{2}", ComponentType, HostOrIpAddress, Port);

                // In the OCA path the checksum is wrapped in OmneoCrc. In the OCP path the raw
                // UInt32 is passed.
                OmneoCrc crc = new OmneoCrc((OcaUint32)m_crc);
                OcaStatus status = VerifyOcaImage(crc);

                if (status != OcaStatus.OCA_STATUS_OK)
                {
                    m_bFailed = true;
                    OcfHostInterface.LogError("Verification of {0} for {1} to {2}:{3} failed. Result = {4}", ComponentType, ComponentType, HostOrIpAddress, Port, status);
                }

                m_uploadState = UploadState.WaitForStateOperational;
            }
            else
            {
                OcfHostInterface.LogError("Unknown registration type {0} on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
                m_bFailed = true;
                m_uploadState = UploadState.Finished;
            }
        }

        private void WaitforOperational()
        {
            // tCur is read before the timer may be set on the first poll, so the first check sees
            // zero or negative elapsed time and passes.
            DateTime tCur = DateTime.Now;
            if (DateTime.MinValue == m_startOperationalTime)
            {
                m_startOperationalTime = DateTime.Now;
            }


            if ("_ocp._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
            {

                if ((tCur - m_startOperationalTime).TotalMilliseconds <= WAIT_OPERATIONAL_TIME_OUT)
                {
                    if (SessionID.INVALID != m_ocpSessionID)
                    {
                        // A fresh proxy is created and assigned to the field on every poll before
                        // the state is read.
                        CreateOcpFirmwareManagerProxy(m_ocpSessionID);
                        MCU2FirmwareManagerProxy.OcpMCU2FirmwareManagerState currentState = (MCU2FirmwareManagerProxy.OcpMCU2FirmwareManagerState)GetOcpFirmwareManagerState();
                        // Only the operational state moves on to Ending; every other state sleeps
                        // 3 s and is polled again on the next call.
                        if (currentState == MCU2FirmwareManagerProxy.OcpMCU2FirmwareManagerState.STATUS_OPERATIONAL)
                        {
                            m_uploadState = UploadState.Ending;
                        }
                        else
                        {
                            Thread.Sleep(3000);
                            // The device stays in RESET State for more than 3s, so the checking of the operatoinal status happens too frequently.
                            // Do not need to check too fast
                        }
                    }
                }
                else
                {
                    // Timing out sets the error flag but still goes through Ending, so the image
                    // data is ended and the session closed.
                    m_bFailed = true;
                    m_uploadState = UploadState.Ending;
                    OcfHostInterface.LogError("Device did not start properly {0} on {1}:{2}", ComponentType, HostOrIpAddress, Port);
                }
            }
            else if (FirmwareUploadManagerHelpers.REG_TYPE_OCA.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase) || 
                     FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
            {
                if ((tCur - m_startOperationalTime).TotalMilliseconds <= WAIT_OPERATIONAL_TIME_OUT)
                {
                    if (OcaSessionID.Invalid != m_ocaSessionID)
                    {
                        CreateOcaFirmwareManagerProxy(m_ocaSessionID);
                        var currentState = (OcpMCU2FirmwareManagerState)GetOcaFirmwareManagerState();
                        if (currentState == OcpMCU2FirmwareManagerState.Operational)
                        {
                            m_uploadState = UploadState.Ending;
                        }
                        else
                        {
                            Thread.Sleep(3000);
                            // The device stays in RESET State for more than 3s, so the checking of the operatoinal status happens too frequently.
                            // Do not need to check too fast
                        }
                    }
                }
                else
                {
                    m_bFailed = true;
                    m_uploadState = UploadState.Ending;
                    OcfHostInterface.LogError("Device did not start properly {0} on {1}:{2}", ComponentType, HostOrIpAddress, Port);
                }
            }
        }

        /// <summary>
        /// End() function steps
        /// </summary>
        private void End()
        {
            // Ends the image data before disconnecting, because the end call uses the proxy built
            // on that session. The session field is then set invalid so a repeated End does not
            // disconnect again.
            if ("_ocp._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
            {
                EndOcpImageData();

                if (SessionID.INVALID != m_ocpSessionID)
                {
                    OcpCommandHandlerController.Instance.Disconnect(m_ocpSessionID);
                    m_ocpSessionID = SessionID.INVALID;
                }

                // End always moves to Finished, whatever came before; m_bFailed decides the
                // outcome.
                m_uploadState = UploadState.Finished;
            }
            else if (FirmwareUploadManagerHelpers.REG_TYPE_OCA.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase) || 
                     FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
            {
                EndOcaImageData();

                if (OcaSessionID.Invalid != m_ocaSessionID)
                {
                    OcaCommandHandlerController.Instance.Disconnect(m_ocaSessionID);
                    m_ocaSessionID = OcaSessionID.Invalid;
                }

                m_uploadState = UploadState.Finished;
            }
            else
            {
                OcfHostInterface.LogError("Unknown registration type {0} on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
                m_bFailed = true;
                m_uploadState = UploadState.Finished;
            }
        }

        private void Finish()
        {
            // Reports the error status, or on success the end status followed by 100% progress.
            // The state is not changed, so calling ExecuteUploadStep again repeats these events.
            if (m_bFailed)
            {
                NotifyUploadStatus(FirmwareUploadStatus.FirmwareUploadError);
            }
            else
            {
                NotifyUploadStatus(FirmwareUploadStatus.FirmwareUploadEnd);
                NotifyUploadProgress(100.0);
            }
        }

        private void NotifyUploadStatus(FirmwareUploadStatus status)
        {
            // Nothing is raised when there are no subscribers; the arguments carry component,
            // host, port and status.
            if (UploadStatus != null)
                UploadStatus(this, new UploadEventArgs(ComponentType, HostOrIpAddress, Port, status));
        }

        private void NotifyUploadProgress(double progress)
        {
            // Same pattern as NotifyUploadStatus, carrying a progress value instead of a status.
            if (UploadProgress != null)
                UploadProgress(this, new ProgressEventArgs(ComponentType, HostOrIpAddress, Port, progress));
        }
        #endregion Private Methods
        /// <summary>
        /// Normal order: Idle, CheckParameters, Connecting, Starting, WaitingForStateUpdating, then
        /// SendingData and WaitForStatusReceived alternating per packet, VerifyingData,
        /// WaitForStateOperational, Ending, Finished.
        /// </summary>
        enum UploadState
        {
            Idle, CheckParameters, Connecting, CheckingVersion, Starting, WaitingForStateUpdating, SendingData, WaitForStatusReceived, VerifyingData, WaitForStateOperational,
            Ending, Finished
        };

        enum ComponentPackageType
        {
            Unknown = 0,
            Rpm = 1,
        };

    }
}
