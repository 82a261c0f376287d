/*
 * Drives a firmware image upload to one networked device as a polled state machine, with one step
 * per call to ExecuteUploadStep. The step order is Idle, CheckParameters, Connecting and Starting,
 * then usually WaitingForDisconnect and WaitingForReconnect, then SendingData, VerifyingData,
 * Resetting, WaitingForResetFinished and Finished. The image goes out over an OCP session in
 * packets of at most 1024 bytes, and each packet is acknowledged through the controller's
 * ResponseReceived event. The start command may go over an OCP or an OCA session, chosen by the
 * device's registration type. Event handlers for lost connections and device discovery change the
 * session IDs, port and registration type that later steps read. Failures set a flag that Finish
 * reports as an error.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Threading;
using Ixdalin.CAP.OCP;
using Ixdalin.CAP.OCP.Data;
using Ixdalin.CAP.OCP.IBonjourServices;
using Ixdalin.CAP.OCP.Proxies;

namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.OdinProcessor
{
    /// <summary>
    /// Uploader for OcpComponent.OCP_COMPONENT_ODIN_PROCESSOR. The owner calls SetData and
    /// SetFirmwareUploadManager, then calls ExecuteUploadStep until it returns false. Every timed
    /// state stamps its start time on its first call and checks elapsed time on later calls, so the
    /// wall-clock time between calls sets how fine the polling is.
    /// </summary>
    public class OdinProcessorUploader : Ixdalin.Omneo.Helpers.BaseClass, IFirmwareImageUploader, IFirmwareUploadManagerUser
    {
        #region Private constants

        private const string OBJECT_NAME = "OdinProcessorUploader";

        private const int    INITIAL_CONNECT_TIME_OUT  = 120000;  // 2 minutes, in milliseconds
        private const int    DISCONNECT_TIME_OUT       =  30000;  // 30 seconds, in milliseconds
        private const int    RECONNECT_TIME_OUT        = 240000;  // 4 minutes, in milliseconds
        private const int    RESET_TIME_OUT            =1200000;  // 20 minutes, in milliseconds
        private const int    RESET_TIME_OUT_ARNI        =300000;  //  5 minutes, in milliseconds
        private const int    ADD_DATA_TIME_OUT         =  30000;  // 30 seconds, in milliseconds
        /// <summary>
        /// Upper bound for one BeginAddHostProcessorImageData payload. A 2500-byte image goes out
        /// as packets of 1024, 1024 and 452 bytes.
        /// </summary>
        private const uint   MAX_NUMBER_OF_BYTES_PER_PACKET = 1024;
        /// <summary>
        /// Progress boundary. The data transfer reports progress with bounds 0 and 80, and the
        /// reset wait continues from 80 with a span of 100 - 80 = 20.
        /// </summary>
        private const double DATA_TRANSPORT_PROGRESS_PART   = 80;

        #endregion

        #region Private members

        /// <summary>
        /// Stored and exposed through UseIpV6 only; no step of the upload reads it.
        /// </summary>
        private bool             m_useIpV6;
        private string           m_hostOrIpAddress;
        private int              m_port;
        private IPAddress        m_localIPAddress;
        private bool             m_secure;

        /// <summary>
        /// Image bytes set by SetData. The reference is stored, not copied, so changes the caller
        /// makes to the array during an upload are what gets sent.
        /// </summary>
        private byte[]           m_data;
        /// <summary>
        /// Checksum passed to BeginVerifyHostProcessorImage once every byte has been acknowledged.
        /// </summary>
        private uint             m_crc;

        #endregion

        #region Public properties

        /// <summary>
        /// Every property getter and setter throws ObjectDisposedException once the base class
        /// reports Disposed, just as the public methods do.
        /// </summary>
        public    OcpComponent ComponentType  { get { if (!Disposed) return OcpComponent.OCP_COMPONENT_ODIN_PROCESSOR; else throw new ObjectDisposedException(OBJECT_NAME); } }
        /// <summary>
        /// int.MaxValue tells the upload manager this uploader puts no cap on parallel uploads.
        /// </summary>
        public    int          MaximumConcurrentUploads { get { if (!Disposed) return int.MaxValue;  else throw new ObjectDisposedException(OBJECT_NAME); } }  // No limit
        public  bool            UseIpV6           { get { if (!Disposed) return m_useIpV6;          else throw new ObjectDisposedException(OBJECT_NAME); } set { if (!Disposed) m_useIpV6 = value;          else throw new ObjectDisposedException(OBJECT_NAME); } }
        public string           HostOrIpAddress   { get { if (!Disposed) return m_hostOrIpAddress;  else throw new ObjectDisposedException(OBJECT_NAME); } set { if (!Disposed) m_hostOrIpAddress = value;  else throw new ObjectDisposedException(OBJECT_NAME); } }
        public        int        Port             { get { if (!Disposed) return m_port;             else throw new ObjectDisposedException(OBJECT_NAME); } set { if (!Disposed) m_port = value;             else throw new ObjectDisposedException(OBJECT_NAME); } }
        public    IPAddress       LocalIPAddress    { get { if (!Disposed) return m_localIPAddress;   else throw new ObjectDisposedException(OBJECT_NAME); } set { if (!Disposed) m_localIPAddress = value;   else throw new ObjectDisposedException(OBJECT_NAME); } }
        public     bool       Secure            { get { if (!Disposed) return m_secure;           else throw new ObjectDisposedException(OBJECT_NAME); } set { if (!Disposed) m_secure = value;           else throw new ObjectDisposedException(OBJECT_NAME); } }

        #endregion

        #region Public events

        public event EventHandler<UploadEventArgs>    UploadStatus;
        public event EventHandler<ProgressEventArgs>  UploadProgress;

        #endregion

        #region Public methods

        /// <summary>
        /// Keeps the image and its checksum for the later send and verify steps. In the default
        /// unchecked context the int-to-uint cast keeps the bit pattern, so a crc of -1 becomes
        /// 0xFFFFFFFF.
        /// </summary>
        public void SetData(byte[] data, int crc)
        {
            if (!Disposed)
            {
                m_data = data;
                m_crc  = (uint)crc;
            }
            else throw new ObjectDisposedException(OBJECT_NAME);
        }

        /// <summary>
        /// States are handled in ExecuteUploadStep, and each handler sets the next state. A handler
        /// that leaves the state unchanged is polled again on the next call.
        /// </summary>
        private enum UploadState : int { Idle, CheckParameters, Connecting, Starting, WaitingForDisconnect, WaitingForReconnect, SendingData, VerifyingData, Resetting, WaitingForResetFinished, Finished };
         
        private UploadState m_uploadState = UploadState.Idle;

        /// <summary>
        /// DateTime.MinValue means the timer has not started. Each wait method stamps DateTime.Now
        /// on its first call and measures elapsed time from that stamp.
        /// </summary>
        private DateTime m_startInitialConnectTime = DateTime.MinValue;
        private DateTime m_startDisconnectTime     = DateTime.MinValue;
        private DateTime m_startReconnectTime      = DateTime.MinValue;
        private DateTime m_startResetTime          = DateTime.MinValue;
        /// <summary>
        /// Doubles as the in-flight marker for a SendData or VerifyData command. MinValue means no
        /// command is outstanding, so the next step issues one; any other value means the step
        /// polls for its response.
        /// </summary>
        private DateTime m_startCommandTime        = DateTime.MinValue;

        /// <summary>
        /// Set to SessionID.INVALID when there is no OCP connection. OnOcpConnectionLost may also
        /// clear it, which SendData and WaitForDisconnect detect.
        /// </summary>
        private SessionID      m_ocpSessionID;
        private Oca.Occ.DataTypes.Framework.OcaSessionID m_ocaSessionID;
        private OcpDeviceManagerProxy   m_ocpDeviceManagerProxy   = null;
        private OcpFirmwareManagerProxy m_ocpFirmwareManagerProxy = null;
        private Oca.Occ.Proxies.Managers.OcaDeviceManagerProxy   m_ocaDeviceManagerProxy   = null;
        private Oca.Occ.Proxies.Managers.OcaFirmwareManagerProxy m_ocaFirmwareManagerProxy = null;
        private uint                    m_packetNumber            = 0;
        private uint                    m_bytesToSend             = 0;
        private int                     m_bytesSent               = 0;
        private uint                    m_commandHandle           = 0;
        /// <summary>
        /// Command handles delivered by OnResponseReceived. It is shared with the polling code and
        /// guarded by its own monitor.
        /// </summary>
        private List<uint>              m_receivedResponses       = new List<uint>();
        /// <summary>
        /// Sticky failure flag. Once it is set, later steps still run through the reset states, but
        /// Finish reports FWUS_ERROR.
        /// </summary>
        private bool                    m_bFailed                 = false;
        /// <summary>
        /// Set in Start when the device's model GUID matches either Arni model. It selects
        /// RESET_TIME_OUT_ARNI instead of RESET_TIME_OUT in WaitForResetFinished.
        /// </summary>
        private bool                    m_bArniDetected           = false;
        /// <summary>
        /// Loaded from the upload manager in the Idle step and replaced by OnDeviceDiscovered.
        /// Every state method branches on it, comparing case-insensitively.
        /// </summary>
        private string                  m_registrationType        = null;
        private string                  m_domainName              = null;
        /// <summary>
        /// Counts ReconfirmService requests in WaitForResetFinished. It is reset in the Idle step.
        /// </summary>
        private int                     m_waitForReconfirmSent    = 0;

        private IFirmwareUploadManager m_firmwareUploadManager = null;

        /// <summary>
        /// Disposes only the four manager proxies, and only when disposing is true. The proxy
        /// fields are nulled in either case, and the base class is flagged in the finally block
        /// even if a proxy's Dispose throws.
        /// </summary>
        protected override void Dispose(bool disposing) 
        {
            try
            {
                if (!Disposed)
                {
                    if (disposing)
                    {
                        if (m_ocpDeviceManagerProxy   != null) m_ocpDeviceManagerProxy.Dispose();
                        if (m_ocpFirmwareManagerProxy != null) m_ocpFirmwareManagerProxy.Dispose();
                        if (m_ocaDeviceManagerProxy   != null) m_ocaDeviceManagerProxy.Dispose();
                        if (m_ocaFirmwareManagerProxy != null) m_ocaFirmwareManagerProxy.Dispose();
                    }

                    // Reset reference pointers
                    m_ocpDeviceManagerProxy   = null;
                    m_ocpFirmwareManagerProxy = null;
                    m_ocaDeviceManagerProxy   = null;
                    m_ocaFirmwareManagerProxy = null;
                }
            }
            finally
            {
                // Call the base dispose to flag that resources are disposed
                base.Dispose(disposing);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Only rejects a null or empty image. On success it raises FWUS_TRANSFERRING before any
        /// network traffic. On failure it goes straight to Finished without connecting.
        /// </summary>
        private void CheckParameters()
        {
            bool bParamsOk = true;

            if (m_data == null || m_data.Length == 0)
            {
                Oca.HostInterface.Interfaces.OcfHostInterface.LogWarning("No data to be sent to {0}:{1} for component {2}", HostOrIpAddress, Port, (Ixdalin.Omneo.DataTypes.OmneoComponent)ComponentType);
                bParamsOk = false;
            }

            if (bParamsOk)
            {
                NotifyUploadStatus(FirmwareUploadStatus.FWUS_TRANSFERRING);
                m_uploadState = UploadState.Connecting;
            }
            else
            {
                m_bFailed = true;
                m_uploadState = UploadState.Finished;
            }
        }

        /// <summary>
        /// Makes at most one connection attempt per call. If the attempt fails, the state stays
        /// Connecting, so the next ExecuteUploadStep retries until INITIAL_CONNECT_TIME_OUT has
        /// passed since the first attempt. For example, an attempt at 119 s is still made, but at
        /// 121 s the upload fails.
        /// </summary>
        private void Connect()
        {
            // The stamp is never cleared afterwards, so the two-minute window covers every retry,
            // not each one.
            if (DateTime.MinValue == m_startInitialConnectTime) m_startInitialConnectTime = DateTime.Now;

            DateTime dtNow = DateTime.Now;

            if ((dtNow - m_startInitialConnectTime).TotalMilliseconds <= INITIAL_CONNECT_TIME_OUT)
            {
                Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Trying to make a{0} connection to {1}:{2}", Secure ? " secure" : "n insecure", HostOrIpAddress, Port);

                // Registration type picks the protocol: OCP and OCP-update types use
                // OcpCommandHandlerController, and OCA and secure OCA types use
                // OcaCommandHandlerController. A null registration type, as when no upload manager
                // was set, matches neither and fails the upload in the last branch.
                if (FirmwareUploadManagerHelpers.REG_TYPE_OCP.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase) ||
                    FirmwareUploadManagerHelpers.REG_TYPE_OCP_UPDATE.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
                {
                    IServiceBrowser serviceBrowser = null;
                    if (m_firmwareUploadManager != null) serviceBrowser = m_firmwareUploadManager.GetServiceBrowser(m_registrationType, m_domainName) as IServiceBrowser;

                    // A session left from an earlier attempt is closed before connecting again, so
                    // a retry does not hold two sessions to the same device.
                    if (SessionID.INVALID != m_ocpSessionID)
                    {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Connection still active to {0}:{1} disconnecting now (session = {2})", HostOrIpAddress, Port, m_ocpSessionID);
                        OcpCommandHandlerController.Instance.Disconnect(m_ocpSessionID);
                        m_ocpSessionID = SessionID.INVALID;
                    }

                    m_ocpSessionID = OcpCommandHandlerController.Instance.Connect(HostOrIpAddress, (UInt16)Port, Secure, false, serviceBrowser);
                    if (SessionID.INVALID != m_ocpSessionID)
                    {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Connected to {0}:{1} secure {2} (session = {3})", HostOrIpAddress, Port, Secure, m_ocpSessionID);
                        m_uploadState = UploadState.Starting;
                    }
                }
                else if (FirmwareUploadManagerHelpers.REG_TYPE_OCA    .Equals(m_registrationType, StringComparison.OrdinalIgnoreCase) ||
                         FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase)
                        )
                {
                    // Reset before the attempt so that a failed connect leaves the field Invalid,
                    // as WaitForDisconnect and the connection-lost handler expect.
                    m_ocaSessionID = Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid;
                    Ixdalin.Omneo.HostInterface.Interfaces.OmneoServiceBrowser serviceBrowser = null;
                    // Default PSK identity, replaced by the upload manager's identity when a
                    // manager is set.
                    string sPskIdentity = Ixdalin.Omneo.HostInterface.Interfaces.OmneoHostInterface.DefaultPskIdentity;
                    if (m_firmwareUploadManager != null)
                    {
                        serviceBrowser = m_firmwareUploadManager.GetServiceBrowser(m_registrationType, m_domainName) as Ixdalin.Omneo.HostInterface.Interfaces.OmneoServiceBrowser;

                        sPskIdentity = m_firmwareUploadManager.PskIdentity;
                    }
                    else Oca.HostInterface.Interfaces.OcfHostInterface.LogWarning("Firmware manager == NULL");

                    Oca.Ocf.OcaConnectParameters connectParameters = new Oca.Ocp1.Ocp1ConnectParameters(new Oca.Occ.DataTypes.OcaString(HostOrIpAddress),
                                                                                                        new Oca.Occ.DataTypes.OcaUint16((UInt16)Port),
                                                                                                        Oca.HostInterface.Interfaces.SocketNetworkProtocolType.Tcp,
                                                                                                        serviceBrowser,
                                                                                                        new Oca.Occ.DataTypes.OcaString(HostOrIpAddress),
                                                                                                        new Oca.Occ.DataTypes.OcaBoolean(Secure),
                                                                                                        new Oca.Occ.DataTypes.OcaString(sPskIdentity)
                                                                                                        );

                    m_ocaSessionID = Oca.Ocf.OcaCommandHandlerController.Instance.Connect(FirmwareUploadManagerHelpers.FWUT_OCA_NETWORK_ONO, connectParameters);

                    if (Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid != m_ocaSessionID)
                    {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Connected to {0}:{1} secure {2} (session = {3})", HostOrIpAddress, Port, Secure, m_ocaSessionID);
                        m_uploadState = UploadState.Starting;
                    }
                    else if (m_firmwareUploadManager != null)
                    {
                        // After a failed OCA connect, the manager is asked for the device's
                        // current port, so the next retry uses a port that may have changed.
                        UInt16 newDevicePort = m_firmwareUploadManager.GetDevicePort(m_hostOrIpAddress);
                        if (newDevicePort != Port)
                        {
                            Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Device {0} detected a port change from port {1} to port {2}", HostOrIpAddress, Port, newDevicePort);
                            Port = newDevicePort;
                        }
                    }
                }
                else
                {
                    m_bFailed = true;
                    m_uploadState = UploadState.Finished;
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Unknown registration type {0} during Connect on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
                }
            }
            else
            {
                m_bFailed = true;
                m_uploadState = UploadState.Finished;
                Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Could not connect to upload {0} on {1}:{2}", (Ixdalin.Omneo.DataTypes.OmneoComponent)ComponentType, HostOrIpAddress, Port);
            }
        }

        /// <summary>
        /// Sends the begin-update command. An accepted command leads to WaitingForDisconnect, where
        /// the device is expected to drop the link. A refused command can still continue when the
        /// device already reports it is ready for a firmware update. Otherwise the upload is marked
        /// failed and moves to Resetting.
        /// </summary>
        private void Start()
        {
            if (FirmwareUploadManagerHelpers.REG_TYPE_OCP.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase) ||
                FirmwareUploadManagerHelpers.REG_TYPE_OCP_UPDATE.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
            {
                // These asserts hold because Start runs once after Connect, and the retry paths in
                // SendData return to WaitingForReconnect, not to Starting.
                Debug.Assert(null == m_ocpDeviceManagerProxy);
                Debug.Assert(null == m_ocpFirmwareManagerProxy);
                Debug.Assert(0   == m_packetNumber);
                Debug.Assert(0   == m_bytesSent);

                SessionID sessionID = m_ocpSessionID;

                if (SessionID.INVALID != sessionID)
                {
                    m_ocpDeviceManagerProxy = new OcpDeviceManagerProxy(sessionID, false);
                    m_ocpFirmwareManagerProxy = new OcpFirmwareManagerProxy(sessionID, false);

                    Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Starting {0} upload to {1}:{2}, secure {3}", (Ixdalin.Omneo.DataTypes.OmneoComponent)ComponentType, HostOrIpAddress, Port, Secure);

                    OcpStatus opcStatus = m_ocpFirmwareManagerProxy.BeginHostProcessorImageUpdate();
                    // OK, WAIT_HANDLE and BAD_STATE all count as an accepted start. NO_CONNECTION
                    // is accepted only when the controller already considers the session invalid,
                    // meaning the device dropped the link in reply to the command.
                    if ((OcpStatus.OCP_STATUS_OK              == opcStatus) || 
                        (OcpStatus.OCP_STATUS_WAIT_HANDLE     == opcStatus) || 
                        (OcpStatus.OCP_STATUS_BAD_STATE       == opcStatus) || 
                        ((OcpStatus.OCP_STATUS_NO_CONNECTION  == opcStatus) && !OcpCommandHandlerController.Instance.IsSessionIDValid(m_ocpSessionID)))
                    {
                        // Proxies are released because the session is about to go away.
                        // WaitForReconnect builds a new firmware proxy on the next session; the
                        // device manager proxy stays null after that.
                        m_ocpDeviceManagerProxy.Dispose();
                        m_ocpDeviceManagerProxy = null;
                        m_ocpFirmwareManagerProxy.Dispose();
                        m_ocpFirmwareManagerProxy = null;
                        m_uploadState = UploadState.WaitingForDisconnect;
                    }
                    else
                    {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Getting device state of {0}:{1} because BeginOdinProcessorImageUpdate returned {2}", HostOrIpAddress, Port, opcStatus);
                        OcpDeviceState deviceState;
                        opcStatus = m_ocpDeviceManagerProxy.GetState(out deviceState);
                        // A device already ready for a firmware update and free of the error flag
                        // skips the disconnect and reconnect cycle. Data then goes over the
                        // current session with the proxies just created.
                        if ((opcStatus == OcpStatus.OCP_STATUS_OK) && deviceState.HasFlag(OcpDeviceState.OCP_DEVICE_STATE_READY_FOR_FIRMWARE_UPDATE) && !deviceState.HasFlag(OcpDeviceState.OCP_DEVICE_STATE_ERROR)) m_uploadState = UploadState.SendingData;
                        else
                        {
                            m_bFailed = true;
                            m_uploadState = UploadState.Resetting;
                            Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Uploading could not be started for {0} on {1}:{2}. Start request return code {3} and state {4}", (Ixdalin.Omneo.DataTypes.OmneoComponent)ComponentType, HostOrIpAddress, Port, opcStatus, deviceState);
                        }
                    }
                }
                else
                {
                    m_bFailed = true;
                    m_uploadState = UploadState.Resetting;
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Uploading could not be started for {0} on {1}:{2}. No connection available", (Ixdalin.Omneo.DataTypes.OmneoComponent)ComponentType, HostOrIpAddress, Port);
                }
            }
            else if (FirmwareUploadManagerHelpers.REG_TYPE_OCA    .Equals(m_registrationType, StringComparison.OrdinalIgnoreCase) ||
                     FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase)
                    )
            {
                Debug.Assert(null == m_ocaDeviceManagerProxy);
                Debug.Assert(null == m_ocaFirmwareManagerProxy);
                Debug.Assert(0   == m_packetNumber);
                Debug.Assert(0   == m_bytesSent);

                Oca.Occ.DataTypes.Framework.OcaSessionID sessionID = m_ocaSessionID;

                if (Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid != sessionID)
                {
                    m_ocaDeviceManagerProxy = new Oca.Occ.Proxies.Managers.OcaDeviceManagerProxy(sessionID);
                    m_ocaFirmwareManagerProxy = new Oca.Occ.Proxies.Managers.OcaFirmwareManagerProxy(sessionID);

                    Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Starting {0} upload to {1}:{2}", (Ixdalin.Omneo.DataTypes.OmneoComponent)ComponentType, HostOrIpAddress, Port);

                    Oca.Occ.DataTypes.Management.OcaModelGUID modelGuid;
                    // If the GUID query fails, m_bArniDetected keeps its previous value, which is
                    // false for a new instance, so the 20-minute reset timeout applies.
                    if (Oca.Occ.DataTypes.Framework.OcaStatus.OCA_STATUS_OK == m_ocaDeviceManagerProxy.GetModelGUID(out modelGuid))
                    {
                        m_bArniDetected = modelGuid.Equals(Ixdalin.Omneo.DataTypes.OmneoModel.CreateIxdalinModelGUID(Ixdalin.Omneo.DataTypes.OmneoModel.ArniDeviceCentosG2ModelId))
                            || modelGuid.Equals(Ixdalin.Omneo.DataTypes.OmneoModel.CreateIxdalinModelGUID(Ixdalin.Omneo.DataTypes.OmneoModel.ArniDeviceCentosG1ModelId));
                    }

                    // The component enum is cast straight to the OCA component type, so the same
                    // numeric value selects the component on both protocols.
                    Oca.Occ.DataTypes.Framework.OcaStatus ocaStatus = m_ocaFirmwareManagerProxy.BeginActiveImageUpdate((Oca.Occ.DataTypes.Management.OcaComponent)ComponentType);
                    if ((Oca.Occ.DataTypes.Framework.OcaStatus.OCA_STATUS_OK == ocaStatus) || 
                        (Oca.Occ.DataTypes.Framework.OcaStatus.OCA_STATUS_WAIT_HANDLE == ocaStatus)
                        ||
                        (Oca.Occ.DataTypes.Framework.OcaStatus.OCA_STATUS_BAD_STATE == ocaStatus)
                        )
                    {
                        // Same hand-off as the OCP branch. The OCA proxies are dropped before the
                        // device disconnects.
                        m_ocaDeviceManagerProxy.Dispose();
                        m_ocaDeviceManagerProxy = null;
                        m_ocaFirmwareManagerProxy.Dispose();
                        m_ocaFirmwareManagerProxy = null;
                        m_uploadState = UploadState.WaitingForDisconnect;
                    }
                    else
                    {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Getting device state of {0}:{1}. Start request return code {3}", (Ixdalin.Omneo.DataTypes.OmneoComponent)ComponentType, HostOrIpAddress, Port, ocaStatus);
                        Oca.Occ.DataTypes.Management.OcaDeviceState deviceState;
                        ocaStatus = m_ocaDeviceManagerProxy.GetState(out deviceState);
                        if ((ocaStatus == Oca.Occ.DataTypes.Framework.OcaStatus.OCA_STATUS_OK) && deviceState.HasFlag(Oca.Occ.DataTypes.Management.OcaDeviceState.OCA_DEVICE_STATE_READY_FOR_FIRMWARE_UPDATE) && !deviceState.HasFlag(Oca.Occ.DataTypes.Management.OcaDeviceState.OCA_DEVICE_STATE_ERROR)) m_uploadState = UploadState.SendingData;
                        else
                        {
                            m_bFailed = true;
                            m_uploadState = UploadState.Resetting;
                            Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Uploading could not be started for {0} on {1}:{2}. Start request return code {3} and state {4}", (Ixdalin.Omneo.DataTypes.OmneoComponent)ComponentType, HostOrIpAddress, Port, ocaStatus, deviceState);
                        }
                    }
                }
                else
                {
                    // A failed start moves to Resetting, and Reset only completes normally for OCP
                    // registration types, so an OCA device ends up in Finished from there.
                    m_bFailed = true;
                    m_uploadState = UploadState.Resetting;
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Uploading could not be started for {0} on {1}:{2}. No connection available", (Ixdalin.Omneo.DataTypes.OmneoComponent)ComponentType, HostOrIpAddress, Port);
                }
            }
            else
            {
                m_bFailed = true;
                m_uploadState = UploadState.Finished;
                Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Unknown registration type {0} during Start on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
            }
        }

        /// <summary>
        /// Waits up to DISCONNECT_TIME_OUT for the device to drop both sessions, which the
        /// connection-lost handlers detect by setting the IDs invalid. If the handlers cleared both
        /// IDs, the state advances on the first call. Otherwise, after 30 s, the remaining sessions
        /// are closed from this side.
        /// </summary>
        private void WaitForDisconnect()
        {
            if (DateTime.MinValue == m_startDisconnectTime) m_startDisconnectTime = DateTime.Now;

            DateTime dtNow = DateTime.Now;

            if (((dtNow - m_startDisconnectTime).TotalMilliseconds > DISCONNECT_TIME_OUT) || ((SessionID.INVALID == m_ocpSessionID && (Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid == m_ocaSessionID))))
            {
                m_uploadState = UploadState.WaitingForReconnect;

                // Reached only on the timeout path, because the early path requires both IDs to be
                // invalid already.
                if (SessionID.INVALID != m_ocpSessionID || (Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid != m_ocaSessionID))
                {
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Device on {0}:{1} not disconnected after {2} seconds.", HostOrIpAddress, Port, DISCONNECT_TIME_OUT/1000);
                    if (SessionID.INVALID != m_ocpSessionID)
                    {
                        OcpCommandHandlerController.Instance.Disconnect(m_ocpSessionID);
                        m_ocpSessionID = SessionID.INVALID;
                    }
                    if (Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid != m_ocaSessionID)
                    {
                        Oca.Ocf.OcaCommandHandlerController.Instance.Disconnect(m_ocaSessionID);
                        m_ocaSessionID = Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid;
                    }
                }
            }
        }

        /// <summary>
        /// Within RECONNECT_TIME_OUT, an OCP registration type means a new session is opened and
        /// data sending starts. An OCA type means the device has not yet re-announced itself with
        /// an OCP type, so the step only waits. Timing out marks the upload failed and sends it to
        /// Resetting.
        /// </summary>
        private void WaitForReconnect()
        {
            // SendData retries clear this stamp, which gives each retry a new four-minute window.
            if (DateTime.MinValue == m_startReconnectTime) m_startReconnectTime = DateTime.Now;

            DateTime dtNow = DateTime.Now;

            if ((dtNow - m_startReconnectTime).TotalMilliseconds <= RECONNECT_TIME_OUT)
            {
                if (FirmwareUploadManagerHelpers.REG_TYPE_OCP_UPDATE.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase) ||
                    FirmwareUploadManagerHelpers.REG_TYPE_OCP       .Equals(m_registrationType, StringComparison.OrdinalIgnoreCase)
                    )
                {
                    IServiceBrowser serviceBrowser = null;
                    if (m_firmwareUploadManager != null) serviceBrowser = m_firmwareUploadManager.GetServiceBrowser(m_registrationType, m_domainName) as IServiceBrowser;

                    if (SessionID.INVALID != m_ocpSessionID)
                    {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Connection still active to {0}:{1} disconnecting now (session = {2})", HostOrIpAddress, Port, m_ocpSessionID);
                        OcpCommandHandlerController.Instance.Disconnect(m_ocpSessionID);
                        m_ocpSessionID = SessionID.INVALID;
                    }

                    // A failed connect leaves the state unchanged, so the next call tries again
                    // within the same window.
                    m_ocpSessionID = OcpCommandHandlerController.Instance.Connect(HostOrIpAddress, (UInt16)Port, Secure, false, serviceBrowser);
                    SessionID sessionID = m_ocpSessionID;
                    if (SessionID.INVALID != sessionID)
                    {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Reconnected to {0}:{1} (session = {2})", HostOrIpAddress, Port, sessionID);
                        // Only the firmware manager proxy is needed for sending and verifying, so
                        // no device manager proxy is created here.
                        m_ocpFirmwareManagerProxy = new OcpFirmwareManagerProxy(sessionID, false);                           
                        m_uploadState = UploadState.SendingData;
                    }
                    else 
                    {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Reconnect failed for {0}:{1}", HostOrIpAddress, Port);
                    }
                }
                else if (FirmwareUploadManagerHelpers.REG_TYPE_OCA    .Equals(m_registrationType, StringComparison.OrdinalIgnoreCase) ||
                         FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase)
                        )
                {
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Wait for the registration type to change to bootloader (current {0}) during WaitForReconnect on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
                    // Blocks the calling thread for one second to throttle polling while
                    // OnDeviceDiscovered is expected to change m_registrationType to an OCP type.
                    System.Threading.Thread.Sleep(1000);
                }
                else
                {
                    m_bFailed = true;
                    m_uploadState = UploadState.Finished;
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Unexpected registration type {0} during WaitForReconnect on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
                }          
            }
            else
            {
                m_bFailed = true;
                m_uploadState = UploadState.Resetting;
                Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Could not reconnect to upload {0} on {1}:{2}", (Ixdalin.Omneo.DataTypes.OmneoComponent)ComponentType, HostOrIpAddress, Port);
            }
        }

        /// <summary>
        /// Counts restarts of the whole image transfer. Each restart resets the packet number and
        /// bytes sent to zero and reconnects.
        /// </summary>
        private int m_bootloaderRetryCount = 0;
        /// <summary>
        /// Allows five restarts: the counter goes from 0 to 5, and the sixth failure marks the
        /// upload failed.
        /// </summary>
        private const int MAX_BOOTLOADER_RETRY = 5;
        /// <summary>
        /// Used in WaitForResetFinished with &lt;=, so up to four ReconfirmService requests are
        /// made there (counts 0 to 3).
        /// </summary>
        private const int MAX_WAIT_FOR_RECONNECT_RETRY = 3;

        /// <summary>
        /// Sends one packet per round trip. The first call for a packet subscribes to
        /// ResponseReceived and issues BeginAddHostProcessorImageData. Later calls poll
        /// m_receivedResponses for its handle and finish it with EndAddHostProcessorImageData. Only
        /// OCP registration types are handled; any other type fails and goes straight to Finished.
        /// </summary>
        private void SendData()
        {
            if (FirmwareUploadManagerHelpers.REG_TYPE_OCP_UPDATE.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase) ||
                FirmwareUploadManagerHelpers.REG_TYPE_OCP       .Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
            {
                Debug.Assert(null != m_ocpFirmwareManagerProxy);
                
                // Check the connection still exists during upload
                if (SessionID.INVALID == m_ocpSessionID)
                {
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Connection lost during SendData packet {0} for {1} to {2}:{3}", m_packetNumber, (Ixdalin.Omneo.DataTypes.OmneoComponent)ComponentType, HostOrIpAddress, Port);
                    // Unsubscribing and clearing the in-flight stamp here means the restarted
                    // transfer starts with a fresh command.
                    OcpCommandHandlerController.Instance.ResponseReceived -= OnResponseReceived;
                    m_startCommandTime = DateTime.MinValue;
                    if (m_bootloaderRetryCount < MAX_BOOTLOADER_RETRY)
                    {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogWarning("SendData: Bootloader wait for reconnect for {0}:{1}, retry count {2}", HostOrIpAddress, Port, m_bootloaderRetryCount);
                        m_bootloaderRetryCount++;
                        m_packetNumber    = 0;
                        m_bytesSent       = 0;
                        m_startReconnectTime = DateTime.MinValue;
                        m_uploadState = UploadState.WaitingForReconnect;
                    }
                    else
                    {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Retry count exceeded, send data failed for {0} to {1}:{2}", (Ixdalin.Omneo.DataTypes.OmneoComponent)ComponentType, HostOrIpAddress, Port);
                        m_bFailed = true;
                        m_uploadState = UploadState.Resetting;
                    }
                }
                else if (!m_bFailed)
                {
                    // The stamp is MinValue only when no packet is outstanding, so a packet is
                    // sent once and then polled on later calls.
                    if (DateTime.MinValue == m_startCommandTime)
                    {
                        OcpCommandHandlerController.Instance.ResponseReceived += OnResponseReceived;
                        m_startCommandTime = DateTime.Now;

                        // Send packet
                        m_bytesToSend = (uint)m_data.Length - (uint)m_bytesSent;
                        if (MAX_NUMBER_OF_BYTES_PER_PACKET < m_bytesToSend) m_bytesToSend = MAX_NUMBER_OF_BYTES_PER_PACKET;

                        byte[] packet = new byte[m_bytesToSend];
                        Array.Copy(m_data, m_bytesSent, packet, 0, m_bytesToSend);

                        // Incremented before the call, so packets are numbered from 1, and a
                        // restart that sets the counter to 0 begins again at 1.
                        m_packetNumber++;
                        bool bStatus = m_ocpFirmwareManagerProxy.BeginAddHostProcessorImageData(m_packetNumber, packet, out m_commandHandle, IntPtr.Zero);
                        // A rejected begin call is handled like a lost connection: the session is
                        // closed and the whole image is resent after reconnecting.
                        if (!bStatus)
                        {
                             OcpCommandHandlerController.Instance.ResponseReceived -= OnResponseReceived;
                             m_startCommandTime = DateTime.MinValue;

                             if (m_bootloaderRetryCount < MAX_BOOTLOADER_RETRY)
                             {
                                 Oca.HostInterface.Interfaces.OcfHostInterface.LogWarning("SendData: Sending packet {0} to {1}:{2} failed, retry count {3}", m_packetNumber, HostOrIpAddress, Port, m_bootloaderRetryCount);
                                 OcpCommandHandlerController.Instance.Disconnect(m_ocpSessionID);
                                 m_ocpSessionID = SessionID.INVALID;
                                 m_bootloaderRetryCount++;
                                 m_packetNumber    = 0;
                                 m_bytesSent       = 0;
                                 m_startReconnectTime = DateTime.MinValue;
                                 m_uploadState = UploadState.WaitingForReconnect;
                             }
                             else
                             {
                                 Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Retry count exceeded, send data failed for {0} to {1}:{2}", (Ixdalin.Omneo.DataTypes.OmneoComponent)ComponentType, HostOrIpAddress, Port);
                                 m_bFailed = true;
                                 m_uploadState = UploadState.Resetting;
                             }
                        }
                    }
                }

                // Also runs in the same call that just sent the packet, so a response that has
                // already arrived is handled at once. It is skipped when the code above changed
                // the state or set the failure flag.
                if (!m_bFailed && UploadState.SendingData == m_uploadState)
                {              
                    Debug.Assert(DateTime.MinValue != m_startCommandTime);
                    DateTime dtNow = DateTime.Now;

                    // ADD_DATA_TIME_OUT is measured from when this packet was sent, not from the
                    // start of the transfer.
                    if (OcpCommandHandlerController.Instance.IsSessionIDValid(m_ocpSessionID) && ((dtNow - m_startCommandTime).TotalMilliseconds <= ADD_DATA_TIME_OUT))
                    {
                        // Monitor.Enter is used instead of lock so the monitor can be released
                        // before the blocking End call. Each branch below calls Monitor.Exit
                        // exactly once.
                        Monitor.Enter(m_receivedResponses);
                        if (m_receivedResponses.Contains(m_commandHandle))
                        {
                            // Clearing drops handles from other commands too, leaving the list
                            // empty for the next packet.
                            m_receivedResponses.Clear();
                            Monitor.Exit(m_receivedResponses);

                            OcpStatus opcStatus = m_ocpFirmwareManagerProxy.EndAddHostProcessorImageData(m_commandHandle);
                            if (OcpStatus.OCP_STATUS_OK == opcStatus)
                            {
                                // Bytes count as sent only once the device acknowledges them. When
                                // the count reaches the image length, the state becomes
                                // VerifyingData.
                                m_bytesSent += (int)m_bytesToSend;
                                NotifyUploadProgress(Ixdalin.Omneo.Helpers.ProgressCalculator.CalculateProgress(0, DATA_TRANSPORT_PROGRESS_PART, m_bytesSent, m_data.Length));
                                if (m_bytesSent == m_data.Length) m_uploadState = UploadState.VerifyingData;
                            }
                            else
                            {
                                m_bFailed = true;
                                m_uploadState = UploadState.Resetting;
                                Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Could not send packet {0} for {1} to {2}:{3}. Result = {4}", m_packetNumber, (Ixdalin.Omneo.DataTypes.OmneoComponent)ComponentType, HostOrIpAddress, Port, opcStatus);
                            }

                            // Clearing the stamp makes the next step send the next packet.
                            OcpCommandHandlerController.Instance.ResponseReceived -= OnResponseReceived;
                            m_startCommandTime = DateTime.MinValue;
                        }
                        else Monitor.Exit(m_receivedResponses);
                    }
                    else
                    {
                        // Covers both an invalid session and a response timeout. Both lead to the
                        // same disconnect and full restart, and differ only in the log message.
                        if (!OcpCommandHandlerController.Instance.IsSessionIDValid(m_ocpSessionID))
                        {
                            Oca.HostInterface.Interfaces.OcfHostInterface.LogWarning("Failed to send packet {0} for {1} to {2}:{3}, session invalid", m_packetNumber, (Ixdalin.Omneo.DataTypes.OmneoComponent)ComponentType, HostOrIpAddress, Port);
                        }
                        else
                        {
                            Oca.HostInterface.Interfaces.OcfHostInterface.LogWarning("Timed out sending packet {0} for {1} to {2}:{3}, session invalid", m_packetNumber, (Ixdalin.Omneo.DataTypes.OmneoComponent)ComponentType, HostOrIpAddress, Port);
                        }
                        OcpCommandHandlerController.Instance.ResponseReceived -= OnResponseReceived;
                        // Disconnect returns false when the session could not be closed. The ID is
                        // cleared regardless.
                        if (!OcpCommandHandlerController.Instance.Disconnect(m_ocpSessionID)) 
                        {
                            Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Unable to disconnect from {0}:{1} (session = {2})", HostOrIpAddress, Port, m_ocpSessionID);
                        }
                        m_ocpSessionID = SessionID.INVALID;
                        m_startCommandTime = DateTime.MinValue;
                        if (m_bootloaderRetryCount < MAX_BOOTLOADER_RETRY)
                        {
                            Oca.HostInterface.Interfaces.OcfHostInterface.LogWarning("SendData: Bootloader wait for reconnect for device {0}:{1}, retry count {2}", HostOrIpAddress, Port, m_bootloaderRetryCount);
                            m_bootloaderRetryCount++;
                            m_packetNumber    = 0;
                            m_bytesSent       = 0;
                            m_startReconnectTime = DateTime.MinValue;
                            m_uploadState = UploadState.WaitingForReconnect;
                        }
                        else
                        {
                            Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Retry count exceeded, send data failed for {0} to {1}:{2}", (Ixdalin.Omneo.DataTypes.OmneoComponent)ComponentType, HostOrIpAddress, Port);
                            m_bFailed = true;
                            m_uploadState = UploadState.Resetting;
                        }
                    }
                }
            }
            else
            {
                m_bFailed = true;
                m_uploadState = UploadState.Finished;
                Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Unexpected registration type {0} during SendData on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
            }
        }

        /// <summary>
        /// Two-phase verify, like SendData: issue BeginVerifyHostProcessorImage with m_crc, then
        /// poll for the response within ADD_DATA_TIME_OUT. Every outcome moves to Resetting, and a
        /// bad result or a timeout also marks the upload failed.
        /// </summary>
        private void VerifyData()
        {
            if (FirmwareUploadManagerHelpers.REG_TYPE_OCP_UPDATE.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase) ||
                FirmwareUploadManagerHelpers.REG_TYPE_OCP       .Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
            {
                Debug.Assert(null != m_ocpFirmwareManagerProxy);
                Debug.Assert(SessionID.INVALID != m_ocpSessionID);
                Debug.Assert(m_bytesSent == m_data.Length);

                // Only the first call in this state issues the verify command. Later calls skip to
                // the polling block.
                if (DateTime.MinValue == m_startCommandTime)
                {
                    OcpCommandHandlerController.Instance.ResponseReceived += OnResponseReceived;
                    m_startCommandTime = DateTime.Now;

                    Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Verifying {0} image on {1}:{2}", (Ixdalin.Omneo.DataTypes.OmneoComponent)ComponentType, HostOrIpAddress, Port);
                    bool bStatus = m_ocpFirmwareManagerProxy.BeginVerifyHostProcessorImage(m_crc, out m_commandHandle, IntPtr.Zero);
                    if (!bStatus)
                    {
                        m_bFailed = true;
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Begin verification of {0} on {1}:{2} failed.", (Ixdalin.Omneo.DataTypes.OmneoComponent)ComponentType, HostOrIpAddress, Port);

                        OcpCommandHandlerController.Instance.ResponseReceived -= OnResponseReceived;
                        m_startCommandTime = DateTime.MinValue;
                        m_uploadState = UploadState.Resetting;
                    }
                }

                if (!m_bFailed)
                {
                    Debug.Assert(DateTime.MinValue != m_startCommandTime);
                    DateTime dtNow = DateTime.Now;

                    // The same 30-second limit as for a data packet applies to the whole
                    // verification.
                    if (OcpCommandHandlerController.Instance.IsSessionIDValid(m_ocpSessionID) && ((dtNow - m_startCommandTime).TotalMilliseconds <= ADD_DATA_TIME_OUT))
                    {
                        Monitor.Enter(m_receivedResponses);
                        if (m_receivedResponses.Contains(m_commandHandle))
                        {
                            m_receivedResponses.Clear();
                            Monitor.Exit(m_receivedResponses);

                            // Verify with checksum
                            OcpStatus opcStatus = m_ocpFirmwareManagerProxy.EndVerifyHostProcessorImage(m_commandHandle);
                            if (OcpStatus.OCP_STATUS_OK != opcStatus)
                            {
                                Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Verification of {0} on {1}:{2} failed. Result = {3}", (Ixdalin.Omneo.DataTypes.OmneoComponent)ComponentType, HostOrIpAddress, Port, opcStatus);
                                m_bFailed = true;
                            }
                            else { Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Verified {0} on {1}:{2}.", (Ixdalin.Omneo.DataTypes.OmneoComponent)ComponentType, HostOrIpAddress, Port);}

                            // Make sure the device resets regardless of the checksum result
                            m_uploadState = UploadState.Resetting;

                            OcpCommandHandlerController.Instance.ResponseReceived -= OnResponseReceived;
                            m_startCommandTime = DateTime.MinValue;
                        }
                        else Monitor.Exit(m_receivedResponses);
                    }
                    else
                    {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Timeout verification of {0} on {1}:{2} failed.", (Ixdalin.Omneo.DataTypes.OmneoComponent)ComponentType, HostOrIpAddress, Port);

                        m_uploadState = UploadState.Resetting;

                        OcpCommandHandlerController.Instance.ResponseReceived -= OnResponseReceived;
                        m_startCommandTime = DateTime.MinValue;

                        m_bFailed = true;
                    }
                }
            }
            else
            {
                if (DateTime.MinValue == m_startCommandTime) 
                {
                    m_bFailed = true;
                    m_uploadState = UploadState.Resetting;
                }
                else m_uploadState = UploadState.WaitingForResetFinished;

                m_startCommandTime = DateTime.MinValue;
                Oca.HostInterface.Interfaces.OcfHostInterface.LogWarning("Unexpected registration type {0} during VerifyData on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
            }
        }

        /// <summary>
        /// Closes the OCP side of the transfer. Ending the image update through the firmware proxy
        /// comes first, then both OCP proxies are disposed and the session is closed. OCP
        /// registration types then wait for the device to come back; any other type finishes as
        /// failed.
        /// </summary>
        private void Reset()
        {
            // The firmware proxy may be null here, as when Start failed before creating it, so no
            // end command is sent in that case.
            if (m_ocpFirmwareManagerProxy != null)
            {
                Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Resetting device on {0}:{1}", HostOrIpAddress, Port);
                m_ocpFirmwareManagerProxy.EndHostProcessorImageUpdate();
            }

            if (m_ocpFirmwareManagerProxy != null)
            {
                m_ocpFirmwareManagerProxy.Dispose();
                m_ocpFirmwareManagerProxy = null;
            }
            
            if (m_ocpDeviceManagerProxy   != null)
            {
                m_ocpDeviceManagerProxy.Dispose();
                m_ocpDeviceManagerProxy = null;
            }

            if (SessionID.INVALID != m_ocpSessionID)
            {
                OcpCommandHandlerController.Instance.Disconnect(m_ocpSessionID);
                Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Disonnected from device on {0}:{1} (session = {2})", HostOrIpAddress, Port, m_ocpSessionID);
                m_ocpSessionID = SessionID.INVALID;
            }             

            // Reached with m_bFailed already set on the error paths. The wait still runs, but the
            // final status stays an error.
            if (FirmwareUploadManagerHelpers.REG_TYPE_OCP_UPDATE.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase) ||
                FirmwareUploadManagerHelpers.REG_TYPE_OCP       .Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
            {
                m_uploadState = UploadState.WaitingForResetFinished;

                if (m_firmwareUploadManager != null) 
                {
                   // For the OCP-update type, the upload manager is asked to confirm the service
                   // registration again.
                   if (FirmwareUploadManagerHelpers.REG_TYPE_OCP_UPDATE == m_registrationType) m_firmwareUploadManager.ReconfirmService(HostOrIpAddress, FirmwareUploadManagerHelpers.REG_TYPE_OCP_UPDATE, m_domainName);
                }
            }
            else
            {
                m_bFailed = true;
                m_uploadState = UploadState.Finished;
                Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Unknown registration type {0} during Reset on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
            }
        }

        /// <summary>
        /// Polls until the device comes back after the reset, or until the timeout (5 min when
        /// m_bArniDetected is set, otherwise 20 min) since the first call. Each call probes once,
        /// according to the current registration type. A new session whose device state is
        /// acceptable ends the upload.
        /// </summary>
        private void WaitForResetFinished()
        {
            if (DateTime.MinValue == m_startResetTime) m_startResetTime = DateTime.Now;

            DateTime dtNow = DateTime.Now;
            var elapsedTime = (dtNow - m_startResetTime).TotalMilliseconds;

            if (m_bArniDetected ? elapsedTime <= RESET_TIME_OUT_ARNI : elapsedTime <= RESET_TIME_OUT)
            {
                // Progress rises from 80 toward 100 over the timeout window using
                // CalculateAsymptoticProgress. The final 100 is only reported by Finish.
                NotifyUploadProgress(Ixdalin.Omneo.Helpers.ProgressCalculator.CalculateAsymptoticProgress(DATA_TRANSPORT_PROGRESS_PART, 100-DATA_TRANSPORT_PROGRESS_PART, elapsedTime, m_bArniDetected? RESET_TIME_OUT_ARNI : RESET_TIME_OUT));

                // Only the plain OCP type reconnects here. The OCP-update type is handled in a
                // branch further down.
                if (FirmwareUploadManagerHelpers.REG_TYPE_OCP.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
                {
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Trying to make a new {0} connection to {1}:{2}", Secure ? "secure" : "insecure", HostOrIpAddress, Port);

                    IServiceBrowser serviceBrowser = null;
                    if (m_firmwareUploadManager != null) serviceBrowser = m_firmwareUploadManager.GetServiceBrowser(m_registrationType, m_domainName) as IServiceBrowser;

                    if (SessionID.INVALID != m_ocpSessionID)
                    {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Connection still active to {0}:{1} disconnecting now (session = {2})", HostOrIpAddress, Port, m_ocpSessionID);
                        OcpCommandHandlerController.Instance.Disconnect(m_ocpSessionID);
                        m_ocpSessionID = SessionID.INVALID;
                    }

                    m_ocpSessionID = OcpCommandHandlerController.Instance.Connect(HostOrIpAddress, (UInt16)Port, Secure, false, serviceBrowser);
                    SessionID sessionID = m_ocpSessionID;
                    if (SessionID.INVALID != sessionID)
                    {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Connected to {0}:{1} after reset (session = {2})", HostOrIpAddress, Port, sessionID);
                        m_ocpDeviceManagerProxy   = new OcpDeviceManagerProxy(sessionID, false);

                        // Check the states

                        OcpDeviceState deviceState;
                        OcpStatus opcStatus  = m_ocpDeviceManagerProxy.GetState(out deviceState);

                        // Valid or normal operation means success. BAD_STATE leaves the state
                        // unchanged so a later call probes again, and any other result fails the
                        // upload.
                        if ((opcStatus == OcpStatus.OCP_STATUS_OK) && (deviceState.HasFlag(OcpDeviceState.OCP_DEVICE_STATE_VALID) || deviceState.HasFlag(OcpDeviceState.OCP_DEVICE_STATE_NORMAL_OPERATION))) 
                        {                                                                         
                            m_uploadState = UploadState.Finished;
                            Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Device on {0}:{1} restarted correctly", HostOrIpAddress, Port);
                        }                                                                          
                        else if (OcpStatus.OCP_STATUS_BAD_STATE != opcStatus)
                        {
                            m_bFailed = true;
                            m_uploadState = UploadState.Finished;
                            Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Device on {0}:{1} did not start correctly. State request return code {2} and state {3}", HostOrIpAddress, Port, opcStatus, deviceState);
                        }

                        // Each probe closes its proxy and session, so every later probe starts
                        // from a clean connection.
                        m_ocpDeviceManagerProxy.Dispose();
                        m_ocpDeviceManagerProxy = null;

                        OcpCommandHandlerController.Instance.Disconnect(m_ocpSessionID);
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Disonnected from device on {0}:{1} (session = {2})", HostOrIpAddress, Port, m_ocpSessionID);
                        m_ocpSessionID = SessionID.INVALID;
                    }
                }
                else if (FirmwareUploadManagerHelpers.REG_TYPE_OCA    .Equals(m_registrationType, StringComparison.OrdinalIgnoreCase) ||
                         FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase)
                        )
                {
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Trying to make a new {0} connection to {1}:{2}", Secure ? "secure" : "insecure", HostOrIpAddress, Port);

                    Ixdalin.Omneo.HostInterface.Interfaces.OmneoServiceBrowser serviceBrowser = null;
                    string sPskIdentity = Ixdalin.Omneo.HostInterface.Interfaces.OmneoHostInterface.DefaultPskIdentity;
                    if (m_firmwareUploadManager != null)
                    {
                        serviceBrowser = m_firmwareUploadManager.GetServiceBrowser(m_registrationType, m_domainName) as Ixdalin.Omneo.HostInterface.Interfaces.OmneoServiceBrowser;

                        sPskIdentity = m_firmwareUploadManager.PskIdentity;
                    }
                    else Oca.HostInterface.Interfaces.OcfHostInterface.LogWarning("Firmware manager == NULL");

                    Oca.Ocf.OcaConnectParameters connectParameters = new Oca.Ocp1.Ocp1ConnectParameters(new Oca.Occ.DataTypes.OcaString(HostOrIpAddress),
                                                                                                        new Oca.Occ.DataTypes.OcaUint16((UInt16)Port),
                                                                                                        Oca.HostInterface.Interfaces.SocketNetworkProtocolType.Tcp,
                                                                                                        serviceBrowser,
                                                                                                        new Oca.Occ.DataTypes.OcaString(HostOrIpAddress),
                                                                                                        new Oca.Occ.DataTypes.OcaBoolean(m_secure),
                                                                                                        new Oca.Occ.DataTypes.OcaString(sPskIdentity)
                                                                                                        );
                                                                            
                    m_ocaSessionID = Oca.Ocf.OcaCommandHandlerController.Instance.Connect(FirmwareUploadManagerHelpers.FWUT_OCA_NETWORK_ONO, connectParameters);

                    Oca.Occ.DataTypes.Framework.OcaSessionID sessionID = m_ocaSessionID;
                    if (Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid != sessionID)
                    {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Connected to {0}:{1} after reset (session = {2})", HostOrIpAddress, Port, sessionID);
                        m_ocaDeviceManagerProxy = new Oca.Occ.Proxies.Managers.OcaDeviceManagerProxy(sessionID);

                        // Check the states

                        Oca.Occ.DataTypes.Management.OcaDeviceState deviceState;
                        Oca.Occ.DataTypes.Framework.OcaStatus ocaStatus  = m_ocaDeviceManagerProxy.GetState(out deviceState);

                        // For OCA, a device that reports cold start also counts as restarted.
                        if ((ocaStatus == Oca.Occ.DataTypes.Framework.OcaStatus.OCA_STATUS_OK) && (deviceState.HasFlag(Oca.Occ.DataTypes.Management.OcaDeviceState.OCA_DEVICE_STATE_VALID) || deviceState.HasFlag(Oca.Occ.DataTypes.Management.OcaDeviceState.OCA_DEVICE_STATE_NORMAL_OPERATION) || deviceState.HasFlag(Oca.Occ.DataTypes.Management.OcaDeviceState.OCA_DEVICE_STATE_COLD_START)))
                        {
                            m_uploadState = UploadState.Finished;
                            Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Device on {0}:{1} restarted correctly", HostOrIpAddress, Port);
                        }
                        else if (Oca.Occ.DataTypes.Framework.OcaStatus.OCA_STATUS_BAD_STATE != ocaStatus)
                        {
                            m_bFailed = true;
                            m_uploadState = UploadState.Finished;
                            Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Device on {0}:{1} did not start correctly. State request return code {2} and state {3}", HostOrIpAddress, Port, ocaStatus, deviceState);
                        }

                        m_ocaDeviceManagerProxy.Dispose();
                        m_ocaDeviceManagerProxy = null;

                        Oca.Ocf.OcaCommandHandlerController.Instance.Disconnect(m_ocaSessionID);
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Disonnected from device on {0}:{1} (session = {2})", HostOrIpAddress, Port, m_ocaSessionID);
                        m_ocaSessionID = Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid;
                    }
                    else if (m_firmwareUploadManager != null)
                    {
                        UInt16 newDevicePort = m_firmwareUploadManager.GetDevicePort(m_hostOrIpAddress);
                        if (newDevicePort != Port)
                        {
                            Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Device {0} detected a port change from port {1} to port {2}", HostOrIpAddress, Port, newDevicePort);
                            Port = newDevicePort;
                        }
                    }
                }
                else if (FirmwareUploadManagerHelpers.REG_TYPE_OCP_UPDATE.Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
                {
                    // A 2-second grace period after the wait starts, before any reconfirm request
                    // is made.
                    if ((dtNow - m_startResetTime).TotalMilliseconds > 2000)
                    {
                        if (m_waitForReconfirmSent <= MAX_WAIT_FOR_RECONNECT_RETRY)
                        {
                            Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Reconfirm {0} {1} during WaitForResetFinished", HostOrIpAddress, FirmwareUploadManagerHelpers.REG_TYPE_OCP_UPDATE);
                            // Clearing the registration type makes later calls do nothing except
                            // report progress, until OnDeviceDiscovered supplies a new type. If
                            // the device comes back with the update type again, another reconfirm
                            // is made, up to four in total.
                            m_registrationType = string.Empty;
                            m_waitForReconfirmSent++;
                            if (m_firmwareUploadManager != null) m_firmwareUploadManager.ReconfirmService(HostOrIpAddress, FirmwareUploadManagerHelpers.REG_TYPE_OCP_UPDATE, m_domainName);
                        }
                        else
                        {
                            m_bFailed = true;
                            m_uploadState = UploadState.Finished;
                            Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Device on {0}:{1} did not start correctly.", HostOrIpAddress, Port);
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(m_registrationType))
                {
                    // This one registration type is treated as a failed restart, not as an unknown
                    // type; the two differ only in the log message.
                    if ("_dante-safe._udp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
                    {
                        m_bFailed = true;
                        m_uploadState = UploadState.Finished;
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Device on {0}:{1} did not start correctly.", HostOrIpAddress, Port);
                    }
                    else
                    {
                        m_bFailed = true;
                        m_uploadState = UploadState.Finished;
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Unknown registration type {0} during WaitForResetFinished on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
                    }
                }          
            }
            else
            {
                m_bFailed = true;
                m_uploadState = UploadState.Finished;
                Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Could not reconnect after upload {0} during WaitForResetFinished on {1}:{2}", (Ixdalin.Omneo.DataTypes.OmneoComponent)ComponentType, HostOrIpAddress, Port);
            }
        }

          /// <summary>
          /// Raises the final status. Because m_bFailed is sticky, a device that restarts correctly
          /// after a failed verify still reports FWUS_ERROR.
          /// </summary>
          private void Finish()
        {
            if (m_bFailed) NotifyUploadStatus(FirmwareUploadStatus.FWUS_ERROR);
            else
            {
                NotifyUploadStatus(FirmwareUploadStatus.FWUS_COMPLETE);
                NotifyUploadProgress(100);
            }
        }

        /// <summary>
        /// Handlers run synchronously on the thread that calls ExecuteUploadStep. A handler that
        /// throws stops the current step.
        /// </summary>
        private void NotifyUploadStatus(FirmwareUploadStatus status)
        {
            if (UploadStatus != null) UploadStatus(this, new UploadEventArgs(ComponentType, HostOrIpAddress, Port, status));
        }

        private void NotifyUploadProgress(double progress)
        {
            if (UploadProgress != null) UploadProgress(this, new ProgressEventArgs(ComponentType, HostOrIpAddress, Port, progress));
        }

        /// <summary>
        /// Runs exactly one state handler per call and returns true while more steps remain. It
        /// returns false only after the Finished step has unsubscribed every handler and raised the
        /// final status, which tells the caller to stop calling.
        /// </summary>
        public bool ExecuteUploadStep()
        {
            if (!Disposed)
            {
                bool bDeque = true;
                switch (m_uploadState)
                {
                    case UploadState.Idle: 
                        // Subscriptions made here are removed in the Finished case. Every path,
                        // including the early failure in CheckParameters, reaches Finished, so
                        // they are paired.
                        OcpCommandHandlerController.Instance.ConnectionLost += OnOcpConnectionLost;
                        Oca.Ocf.OcaCommandHandlerController.Instance.ConnectionLost += OnOcaConnectionLost;
                        m_waitForReconfirmSent = 0;

                        if (m_firmwareUploadManager!= null)
                        {
                             // Without an upload manager, the registration type and domain stay
                             // null, and the Connecting step fails with an unknown registration
                             // type.
                             m_registrationType = m_firmwareUploadManager.GetDeviceRegistrationType(HostOrIpAddress);
                             m_domainName       = m_firmwareUploadManager.GetDeviceDomainName(HostOrIpAddress);
                             m_firmwareUploadManager.DeviceDiscovered += OnDeviceDiscovered;
                        }

                        // Resetting the counter here gives each upload run the full retry budget.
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
                        OcpCommandHandlerController.Instance.ConnectionLost -= OnOcpConnectionLost;
                        Oca.Ocf.OcaCommandHandlerController.Instance.ConnectionLost -= OnOcaConnectionLost;
                        if (m_firmwareUploadManager != null) m_firmwareUploadManager.DeviceDiscovered -= OnDeviceDiscovered;                       
                        Finish();
                        bDeque = false;
                        break;
                };

                return bDeque;
            }
            else throw new ObjectDisposedException(OBJECT_NAME);
        }

        /// <summary>
        /// Must be called before the first ExecuteUploadStep, because the Idle step reads the
        /// registration type and domain and subscribes to DeviceDiscovered through this manager. It
        /// has no disposed check, unlike the other public members.
        /// </summary>
        public void SetFirmwareUploadManager(IFirmwareUploadManager firmwareUploadManager)
        {
            m_firmwareUploadManager = firmwareUploadManager;
        }

        /// <summary>
        /// Collects every response handle the OCP controller reports, including those for other
        /// sessions. The polling code only looks for m_commandHandle, and the lock uses the same
        /// monitor that SendData and VerifyData enter.
        /// </summary>
        private void OnResponseReceived(object sender, ResponseReceivedEventArgs e)
        {
            lock (m_receivedResponses)
            {
                m_receivedResponses.Add(e.Handle);
            }
        }

        private void OnDeviceDiscovered(object sender, DiscoveredDeviceEventArgs e)
        {
            // Only additions for this uploader's host name are used, compared case-insensitively.
            // These updates are what let WaitForReconnect and WaitForResetFinished see the device
            // after it changes its registration.
            if (!Disposed && e.Added && e.HostName.Equals(HostOrIpAddress, StringComparison.OrdinalIgnoreCase))
            {
                UInt16 newDevicePort = e.Port;
                // When the device announces port 9470 and Secure is set, 9471 is used instead.
                if ((9470 == newDevicePort) && m_secure) newDevicePort = 9471; 

                if (newDevicePort != Port)
                {
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Port changed for {0} ({1}) from {2} to {3}", e.HostIpAddress, HostOrIpAddress, Port, newDevicePort);
                    Port = newDevicePort;
                }
                // The new registration type takes effect on the next step, which can move
                // WaitForReconnect from its wait branch to its reconnect branch.
                if (m_registrationType != e.RegistrationType)
                {
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Registration type changed from {0} to {1} for {2} ({3}) {4}:{5}", m_registrationType, e.RegistrationType, e.HostIpAddress, HostOrIpAddress, e.HostName, e.Port);
                    m_registrationType = e.RegistrationType;
                }
            }
        }

        /// <summary>
        /// Reacts only to this uploader's own OCA session. Any other session reported by the shared
        /// controller is ignored.
        /// </summary>
        private void OnOcaConnectionLost(object sender, Oca.Ocf.ConnectionLostEventArgs e)
        {
            if (m_ocaSessionID == e.SessionID)
            {
                // Reset the session id so that the uploading state can be reported correct
                Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("OCA connection lost for {0}:{1} (session = {2})", HostOrIpAddress, Port, m_ocaSessionID);
                // The lost session is also disconnected at the controller before its ID is
                // cleared.
                Oca.Ocf.OcaCommandHandlerController.Instance.Disconnect(m_ocaSessionID);
                m_ocaSessionID = Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid;
            }
        }
    
        /// <summary>
        /// Reacts only to this uploader's own OCP session. Clearing the ID is what SendData checks
        /// at the start of each step and what WaitForDisconnect waits for.
        /// </summary>
        private void OnOcpConnectionLost(object sender, ConnectionLostEventArgs e)
        {
            if (m_ocpSessionID == e.SessionID)
            {
                // Reset the session id so we ensure uploading state can be reported correct
                Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("OCP connection lost for {0}:{1} (session = {2})", HostOrIpAddress, Port, m_ocpSessionID);
                OcpCommandHandlerController.Instance.Disconnect(m_ocpSessionID);
                m_ocpSessionID = SessionID.INVALID;
            }
        }

        #endregion
    }
}
