/*
 * Drives one firmware image upload to an OCA-registered device as a step-by-step state machine. A
 * caller invokes ExecuteUploadStep repeatedly, and each call runs the handler for the current
 * UploadState, which then sets the next state, until the Finished step returns false. The steps
 * shown here connect an OCA session and subscribe to device-manager state changes. They then
 * register the image with the shared TFTP server helper, ask the device's firmware manager to
 * fetch it, poll until the device reports the updating state, and wait for the TFTP transfer to
 * complete. TFTP, discovery and OCA callbacks write shared state (OcaDeviceState, OcaSessionId,
 * DataTransferFinishedState, Port, IsFailsafe) that the polling steps read to decide between
 * success and early failure. Finish, or Dispose if the upload stops earlier, releases the TFTP
 * file, server use, proxies, event handler object and session. Status and progress are reported
 * through UploadStatus and UploadProgress.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using Oca.HostInterface.Interfaces;
using Oca.Ocf;
using Oca.Occ.ControlClasses;
using Oca.Occ.ControlClasses.Agents;
using Oca.Occ.ControlClasses.Workers.BlockMatrix;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Management;
using Oca.Occ.DataTypes.Network;
using Oca.Occ.Proxies;
using Oca.Occ.Proxies.Events;
using Oca.Occ.Proxies.Managers;
using Oca.Occ.Proxies.Managers.Events;
using Oca.Ocp1;

using Ixdalin.CAP.OCP.Data;

using Ixdalin.Omneo.DataTypes;
using Ixdalin.Omneo.FirmwareImageHandling;
using Ixdalin.Omneo.FirmwareUploadTool.Upload;
using Ixdalin.Omneo.Helpers;
using Ixdalin.Omneo.Helpers.Tftp;
using Ixdalin.Omneo.HostInterface.Interfaces;

using OcaDesign=Oca.Occ.DataTypes;
using OcaControl=Oca.Occ.ControlClasses;

namespace Ixdalin.Tools.FirmwareUpdate.TftpUploadPlugin
{
    public abstract partial class TftpUploaderBase : BaseClass, IFirmwareUploadManagerUser, IFirmwareUploadFirmwareInformation
    {
   #region Constants
        /// <summary>
        /// Passed to TftpServerHelper.StartUsingServer in Start, together with the local address
        /// and _maxConcurrentUploads.
        /// </summary>
        protected const byte PROGRESS_INTERVAL_PERCENTAGE        = 5;
        /// <summary>
        /// Returned as-is by MaximumConcurrentUploads. Start passes the separate
        /// _maxConcurrentUploads constant, which has the same value of 10, to the TFTP server.
        /// </summary>
        protected const int  MAXIMUM_NUMBER_HANDLERS             = 10;
        /// <summary>
        /// All time-outs are in milliseconds and are measured from the first call of the matching
        /// step: Connect uses StartInitialConnectTime, WaitForStateUpdating uses
        /// StartWaitUpdatingTime, and WaitForAllDataSent measures StartTransferTime against
        /// WAIT_OPERATIONAL_TIME_OUT.
        /// </summary>
        protected const int  INITIAL_CONNECT_TIME_OUT            = 120000; //  2 minutes
        protected const int  WAIT_OPERATIONAL_TIME_OUT           = 300000; //  5 minutes
        protected const int  WAIT_UPDATING_TIME_OUT              =  30000; // 30 seconds
        /// <summary>
        /// Appended to _imageFileName to name the object in ObjectDisposedException. Until Start
        /// builds the file name, _imageFileName is null, and null + "Uploader" gives just
        /// "Uploader".
        /// </summary>
        protected const String EXCEPTION_POSTFIX                 = "Uploader";
        private   const String IMAGE_FILE_NAME_EXTENSION         = "bin";

        /// <summary>
        /// The data transport takes x% of the progress.
        /// The rest is reboot/final initialisation/health check.
        /// </summary>
        protected const double DATA_TRANSPORT_PROGRESS_PART = 30;
        #endregion

   #region Private variables
        private String  _hostOrIpAddress;
        /// <summary>
        /// Starts as the raw host string and is replaced by the first DNS result in the
        /// HostOrIpAddress setter, so a failed lookup leaves the given text in place.
        /// </summary>
        private string _ipAddress = string.Empty;
        /// <summary>
        /// The name under which the image is registered with the TFTP server, built in Start.
        /// OnSessionProgress and OnSessionFinished compare against it to pick this upload's events
        /// out of the shared server, and Finish and Dispose remove the file by this name.
        /// </summary>
        private string _imageFileName;
        private int     _port;
        private bool    _useIpV6;
        /// <summary>
        /// True only between a successful StartUsingServer in Start and the matching
        /// StopUsingServer in Finish or Dispose. This keeps the server use and its two event
        /// handlers from being released twice.
        /// </summary>
        private bool    _isTftpServerInUse;
        private bool    _isSecure;
        private IPAddress _localIpAddress;
        /// <summary>
        /// The image bytes from SetData. Connect does not begin connecting while this is null or
        /// empty, and Start hands it to TftpServerHelper.AddData.
        /// </summary>
        private byte[]  _data;
        private const int _maxConcurrentUploads = 10;
        #endregion

   #region Public Properties

   public event EventHandler<ProgressEventArgs> UploadProgress;

        public event EventHandler<UploadEventArgs> UploadStatus;

        public OcpComponent ComponentType
        {
            // Numeric cast between the two component enums. Start compares this value, as a
            // ushort, with each reported component version.
            get { return (OcpComponent) OmneoComponentType; }
        }

   /// <summary>
   /// The getter returns the string exactly as it was set, and Connect, OnDeviceDiscovered and the
   /// TFTP file name all use that string. The setter also resolves the name through DNS
   /// synchronously, so it blocks for the lookup. The resolved address and MAC feed only the log
   /// lines here.
   /// </summary>
   public String HostOrIpAddress
        {
            get
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException(_imageFileName + EXCEPTION_POSTFIX);
                }
                return _hostOrIpAddress;
            }
            set
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException(_imageFileName + EXCEPTION_POSTFIX);
                }
                _hostOrIpAddress = value;
                _ipAddress = _hostOrIpAddress;

                try
                {
                    // Only the first address is kept. For example, a name resolving to two
                    // addresses logs the multiple-address message and keeps whichever one DNS
                    // lists first.
                    IPAddress[] available = Dns.GetHostAddresses(_hostOrIpAddress);
                    if (available.Length > 0)
                    {
                        _ipAddress = available[0].ToString();
                        if (available.Length > 1)
                        {
                            Logger.Log("Detected multiple IP-Addresses for device {0}, using the first one {1}.", new object[]
                                {
                                    _hostOrIpAddress,
                                    _ipAddress
                                });
                        }

                    // The MAC lookup only produces a log line. A null or empty result is logged
                    // and is not treated as an error.
                    string mac = GetMacAddressForIpAddress(_ipAddress);
                    if (String.IsNullOrEmpty(mac))
                    {
                        Logger.Log("Unable to find MAC addresses for device {0} with IP address {1}.",
                                    new object[]
                                        {_hostOrIpAddress, _ipAddress});
                    }
                    else
                    {
                        Logger.Log("MAC addresses for device {0} with IP address {1} is {2}.",
                                    new object[]
                                        {_hostOrIpAddress, _ipAddress, mac});
                    }
                }
                else
                {
                    Logger.Log("Unable to find an IP-Address for device {0}, now using {0}.", new object[]
                        {
                            _hostOrIpAddress
                        });
                }
            }
            catch (Exception ex)
            {
                // Any failure during resolution or the MAC lookup is swallowed here, so an
                // unresolvable name does not make the setter throw. Only the message is logged,
                // and _ipAddress keeps the raw string.
                Logger.Log("Unable to determine IP-Address of device {0} : {1}.", new object[] {_hostOrIpAddress, ex.Message});
            }
        }
        }

        /// <summary>
        /// Handed to TftpServerHelper.StartUsingServer when Start begins using the server.
        /// </summary>
        public IPAddress LocalIPAddress
        {
            get
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException(_imageFileName + EXCEPTION_POSTFIX);
                }
                return _localIpAddress;
            }
            set
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException(_imageFileName + EXCEPTION_POSTFIX);
                }
                _localIpAddress = value;
            }
        }

        public int MaximumConcurrentUploads
        {
            get
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException(_imageFileName + EXCEPTION_POSTFIX);
                }
                return MAXIMUM_NUMBER_HANDLERS;
            }
        }

        /// <summary>
        /// OnDeviceDiscovered updates this when the device reappears on another port. Connect casts
        /// it to ushort for the connection parameters, so later connection attempts pick up the new
        /// port.
        /// </summary>
        public int Port
        {
            get
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException(_imageFileName + EXCEPTION_POSTFIX);
                }
                return _port;
            }
            set
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException(_imageFileName + EXCEPTION_POSTFIX);
                }
                _port = value;
            }
        }

        /// <summary>
        /// Passed into Ocp1ConnectParameters by Connect, and it also chooses the wording of the
        /// connect log line.
        /// </summary>
        public bool Secure
        {
            get
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException(_imageFileName + EXCEPTION_POSTFIX);
                }
                return _isSecure;
            }
            set
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException(_imageFileName + EXCEPTION_POSTFIX);
                }
                _isSecure = value;
            }
        }

        public bool UseIpV6
        {
            get
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException(_imageFileName + EXCEPTION_POSTFIX);
                }
                return _useIpV6;
            }

            set
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException(_imageFileName + EXCEPTION_POSTFIX);
                }
                _useIpV6 = value;
            }
        }
        #endregion

   #region Public Methods

        /// <summary>
        /// Stores a reference to the caller's array rather than a copy, so whatever the array holds
        /// when Start calls AddData is what gets registered with the TFTP server.
        /// </summary>
        public void SetData( Byte[] data, Int32 checksum )
        {
            if ( Disposed )
            {
                throw new ObjectDisposedException( _imageFileName + EXCEPTION_POSTFIX );
            }
            _data = data;
        }

        /// <summary>
        /// Runs one step of the upload per call and returns false only after the Finished step has
        /// cleaned up, so the caller loops until false. Each state handler moves ImageUploadState
        /// forward or to Finished. Several steps block: Connect sleeps 1 s, WaitForStateUpdating
        /// sleeps 500 ms between polls, and WaitForAllDataSent waits up to 10 s, so a single call
        /// can take seconds.
        /// </summary>
        public bool ExecuteUploadStep()
        {
            if (Disposed)
            {
                throw new ObjectDisposedException(_imageFileName + EXCEPTION_POSTFIX);
            }
            bool continuePerforming = true;

            // A successful run passes through Idle, then Connecting (repeated until a session is
            // made), then Starting. It continues with WaitingForStateUpdating (repeated until the
            // device reports updating), then WaitingForAllDataSent, then whatever NextUploadState
            // holds.
            switch (ImageUploadState)
            {
                case UploadState.Idle:
                    // The handlers attached here are detached again in the Finished step, or in
                    // Dispose when the upload stops before it.
                    OcaCommandHandlerController.Instance.ConnectionLost += OnOcaConnectionLost;
                    // Registration type and domain name are fetched once, here. Without a manager
                    // both stay null, and Connect, Start and WaitForStateUpdating then take their
                    // unknown-registration-type branches.
                    if (FirmwareUploadManager != null)
                    {
                        RegistrationType = FirmwareUploadManager.GetDeviceRegistrationType(HostOrIpAddress);
                        DomainName = FirmwareUploadManager.GetDeviceDomainName(HostOrIpAddress);
                        FirmwareUploadManager.DeviceDiscovered += OnDeviceDiscovered;
                        FirmwareUploadManager.FailsafeDeviceDiscovered += OnFailsafeDeviceDiscovered;
                    }
                    // Uploading is reported here and reported again once Connect has a working
                    // session.
                    NotifyUploadStatus(FirmwareUploadStatus.Uploading);
                    ImageUploadState = UploadState.Connecting;
                    break;
                case UploadState.Connecting:
                    Connect();
                    break;
                case UploadState.ConnectingAfterUpgrade:
                    ConnectAfterUpgrade();
                    break;
                case UploadState.Starting:
                    Start();
                    break;
                case UploadState.WaitingForStateUpdating:
                    WaitForStateUpdating();
                    break;
                case UploadState.WaitingForAllDataSent:
                    WaitForAllDataSent();
                    break;
                case UploadState.WaitingForStateRebooting:
                    WaitForStateRebooting();
                    break;
                case UploadState.WaitingForStateOperational:
                    WaitForStateOperational();
                    break;
                // Connection-lost and discovery handlers are detached before Finish, so those
                // callbacks stop touching Port, IsFailsafe and OcaSessionId while the session is
                // being torn down.
                case UploadState.Finished:
                    OcaCommandHandlerController.Instance.ConnectionLost -= OnOcaConnectionLost;
                    if (FirmwareUploadManager != null)
                    {
                        FirmwareUploadManager.DeviceDiscovered -= OnDeviceDiscovered;
                        FirmwareUploadManager.FailsafeDeviceDiscovered -= OnFailsafeDeviceDiscovered;
                    }
                    Finish();
                    // This is the only place that returns false, so the caller's loop ends only
                    // after Finish has reported the final status.
                    continuePerforming = false;
                    break;
            }

      return continuePerforming;
        }

        public void SetFirmwareUploadManager(IFirmwareUploadManager firmwareUploadManager)
        {
        FirmwareUploadManager = firmwareUploadManager;
        }

        public void SetFirmwareUploadFirmwareInformation(IFirmwareImageFileHeader header, IFirmwareImageHeader componentHeader,
                                                         ReadOnlyDictionary<UInt32, ReadOnlyCollection<OcaVersion>>
                                                         currentVersion)
        {
            FirmwareImageHeader = componentHeader;
        }

   #endregion

   #region Internal Types

        /// <summary>
        /// Idle is the entry state and Finished is the exit. Every failure path in the steps shown
        /// jumps straight to Finished with HasFailed set.
        /// </summary>
        [SuppressMessage("ReSharper", "UnusedMemberInSuper.Global")]
        protected enum UploadState
        {
            Idle,
            Connecting,
            ConnectingAfterUpgrade,
            Starting,
            WaitingForStateUpdating,
            WaitingForAllDataSent,
            WaitingForStateRebooting,
            WaitingForStateOperational,
            Finished
        };
        #endregion

   #region Protected properties

        /// <summary>
        /// Prefix of the TFTP file name that Start builds.
        /// </summary>
        protected String     BaseImageFileName { get; set; }
        /// <summary>
        /// Must equal REG_TYPE_OCA or REG_TYPE_OCA_SEC, compared case-insensitively, for Connect,
        /// Start and WaitForStateUpdating to proceed.
        /// </summary>
        protected String     RegistrationType { get; set; }
        protected String     DomainName { get; set; }
        /// <summary>
        /// Set by OnFailsafeDeviceDiscovered. In this code it is only ever set to true, never
        /// cleared.
        /// </summary>
        protected Boolean    IsFailsafe { get; set; }
        /// <summary>
        /// Decides in Finish whether UploadFailed is reported, or UploadSuccesful followed by
        /// progress 100.
        /// </summary>
        protected Boolean    HasFailed { get; set; }
        protected Boolean    CanTrustEvents { get; set; }
        /// <summary>
        /// DateTime.MinValue means the matching phase has not started. Each waiting step stamps
        /// DateTime.Now on its first call and measures its time-out from that moment.
        /// </summary>
        protected DateTime   StartInitialConnectTime { get; set; }
        protected DateTime   StartWaitUpdatingTime { get; set; }
        protected DateTime   StartTransferTime { get; set; }
        protected DateTime   StartCommandTime { get; set; }

        /// <summary>
        /// OcaSessionID.Invalid means there is no live session. Failed connects and
        /// OnOcaConnectionLost reset it to Invalid, and the waiting steps treat that as a failure.
        /// </summary>
        protected OcaSessionID                OcaSessionId                { get; set; }
        /// <summary>
        /// Start creates this and Method as a subscription pair. The same pair is passed to
        /// RemoveSubscription in Finish and Dispose.
        /// </summary>
        protected OcaEvent                    OcaEvent                    { get; set; }
        protected OcaMethod                   Method                      { get; set; }
        protected OcaUint32                   OcaCommandHandle            { get; set; }
        /// <summary>
        /// The last known device state flags, written by Start, WaitForStateUpdating and
        /// OnOcaDeviceManagerStateChanged, and read by the early-failure check in
        /// WaitForAllDataSent.
        /// </summary>
        protected OcaDeviceState              OcaDeviceState              { get; set; }
        protected OcaDeviceManagerProxy       OcaDeviceManagerProxy       { get; set; }
        protected OcaFirmwareManagerProxy     OcaFirmwareManagerProxy     { get; set; }
        protected OcaSubscriptionManagerProxy OcaSubscriptionManagerProxy { get; set; }
        protected OcaDeviceManagerEventHandler OcaDeviceManagerEventHandler { get; set; }

        /// <summary>
        /// An auto-reset event: one Set from OnSessionFinished releases a single WaitOne in
        /// WaitForAllDataSent and then resets, so each completion is consumed once.
        /// </summary>
        protected AutoResetEvent           DataTransferFinished { get; set; }
        /// <summary>
        /// OnSessionFinished writes this before signalling DataTransferFinished, so the waiter
        /// reads the final state after it wakes.
        /// </summary>
        protected TftpFinishedEventArgs.TftpFinishedState DataTransferFinishedState { get; set; }

        protected IFirmwareUploadManager   FirmwareUploadManager { get; set; }
        /// <summary>
        /// Handles are added by OnOcaResponseReceived while it locks the collection itself. Any
        /// reader has to take the same lock to see a consistent list.
        /// </summary>
        protected Collection<OcaUint32>    ReceivedOcaResponses { get; private set; }
        protected UploadState              ImageUploadState { get; set; }
        /// <summary>
        /// The state to take after a successful TFTP transfer. The constructor sets it to Idle, and
        /// WaitForAllDataSent copies it into ImageUploadState.
        /// </summary>
        protected UploadState              NextUploadState { get; set; }

        protected OmneoComponent           OmneoComponentType  { get; set; }

        protected IFirmwareImageHeader     FirmwareImageHeader { get; set; }

    #endregion

   #region Constructor

        /// <summary>
        /// Stores the file name prefix and component, and marks all four timers as not started
        /// using DateTime.MinValue. It also creates the transfer-finished event unsignalled, so
        /// WaitForAllDataSent blocks until OnSessionFinished fires, and starts both state fields at
        /// Idle.
        /// </summary>
        protected TftpUploaderBase(String imageFileName, OmneoComponent component)
        {
            // Initialise fields to valid defaults
            BaseImageFileName = imageFileName;

            OmneoComponentType = component;

            StartInitialConnectTime = DateTime.MinValue;
            StartWaitUpdatingTime = DateTime.MinValue;
            StartTransferTime = DateTime.MinValue;
            StartCommandTime = DateTime.MinValue;
            OcaEvent = null;
            Method = null;
            OcaDeviceManagerEventHandler = null;

            DataTransferFinished = new AutoResetEvent( false );
            ReceivedOcaResponses = new Collection<OcaUint32>();
            ImageUploadState = UploadState.Idle;
            NextUploadState  = UploadState.Idle;
        }

        #endregion

   #region IDisposable Members

        /// <summary>
        /// Releases whatever is still held when the upload stops before its Finished step. The
        /// order matches Finish: TFTP server use, then subscription, proxies and handler object,
        /// with the session disconnect last. base.Dispose sits in finally so base cleanup runs even
        /// if one of these releases throws.
        /// </summary>
        protected override void Dispose( Boolean disposing )
        {
            try
            {
                if ( !Disposed )
                {
                    if ( disposing )
                            {
                        // Removing a delegate that is not attached does nothing, so repeating what
                        // the Finished step already did is harmless.
                        OcaCommandHandlerController.Instance.ConnectionLost -= OnOcaConnectionLost;
                        if (FirmwareUploadManager != null)
                        {
                            FirmwareUploadManager.DeviceDiscovered -= OnDeviceDiscovered;
                            FirmwareUploadManager.FailsafeDeviceDiscovered -= OnFailsafeDeviceDiscovered;
                        }
                        if ( _isTftpServerInUse )
                        {
                            if ( _imageFileName != null )
                            {
                                TftpServerHelper.RemoveData( _imageFileName );
                            }
                            TftpServerHelper.SessionFinished -= OnSessionFinished;
                            TftpServerHelper.SessionProgress -= OnSessionProgress;
                            TftpServerHelper.StopUsingServer();
                            _isTftpServerInUse = false;
                        }
                        if (OcaSubscriptionManagerProxy != null)
                        {
                            // Subscription removal travels over the session, so it is attempted
                            // only while the session is valid and before the disconnect below.
                            if (OcaSessionId != OcaSessionID.Invalid)
                                OcaSubscriptionManagerProxy.RemoveSubscription(OcaEvent, Method);
                            OcaSubscriptionManagerProxy.Dispose();
                            OcaSubscriptionManagerProxy = null;
                        }
                            if ( OcaDeviceManagerProxy != null )
                            {
                                OcaDeviceManagerProxy.Dispose();
                                OcaDeviceManagerProxy = null;
                            }

                            if ( OcaFirmwareManagerProxy != null )
                            {
                                OcaFirmwareManagerProxy.Dispose();
                                OcaFirmwareManagerProxy = null;
                            }

                            if ( OcaDeviceManagerEventHandler != null )
                            {
                                OcaDeviceManagerEventHandler.StateChanged -= OnOcaDeviceManagerStateChanged;
                                OcaDeviceManagerEventHandler.Dispose();
                                OcaDeviceManagerEventHandler = null;
                            }

                            // Finish and OnOcaConnectionLost leave OcaSessionId Invalid after
                            // disconnecting, which makes this block run at most once per session.
                            if (OcaSessionId != OcaSessionID.Invalid)
                            {
                                OcaCommandHandlerController.Instance.Disconnect( OcaSessionId );
                                OcfHostInterface.LogInfo("Disconnected from {0}:{1} (session = {2}).", HostOrIpAddress, Port, OcaSessionId);
                                OcaSessionId = OcaSessionID.Invalid;
                            }

                            // The TFTP handlers are detached above or in Finish whenever they were
                            // attached, so OnSessionFinished no longer calls Set on this closed
                            // handle.
                            DataTransferFinished.Close();
                        }
                    }
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        #endregion

   #region Internal Methods

    /// <summary>
    /// The TFTP percentage is halved before it goes to ProgressCalculator with bounds 0 and
    /// DATA_TRANSPORT_PROGRESS_PART and a maximum of 100. For example, a reported 60 is passed on
    /// as 30. Events for other files on the shared server are ignored by the name check.
    /// </summary>
    internal void OnSessionProgress( object sender, TftpProgressEventArgs e )
        {
            if ( e.FileName.Equals( _imageFileName ) )
            {
                NotifyUploadProgress(ProgressCalculator.CalculateProgress(0, DATA_TRANSPORT_PROGRESS_PART, e.Progress/2d, 100));
            }
        }

    /// <summary>
    /// Records the outcome before signalling, so WaitForAllDataSent reads the state that belongs to
    /// this wake-up. Only events for this upload's file are accepted.
    /// </summary>
    internal void OnSessionFinished( object sender, TftpFinishedEventArgs e )
        {
            if ( e.FileName.Equals( _imageFileName ) )
            {
                DataTransferFinishedState = e.State;
                // Set returns false when signalling fails. That is only logged, so
                // WaitForAllDataSent then runs on until its overall time-out.
                if ( !DataTransferFinished.Set() )
                {
                    OcfHostInterface.LogInfo("The data transfer finished event could not be signalled.");
                }
            }
        }

        /// <summary>
        /// The device is matched on the exact HostOrIpAddress string, so a discovery reported under
        /// a different spelling of the same host is ignored.
        /// </summary>
        internal void OnDeviceDiscovered(object sender, DiscoveredDeviceEventArgs discoveredDeviceEventArgs)
        {
            if (discoveredDeviceEventArgs.HostName == HostOrIpAddress)
            {
                var discoveredPort = discoveredDeviceEventArgs.Port;
                if (discoveredPort != Port)
                {
                    OcfHostInterface.LogInfo("Device {0} detected a port change from port {1} to port {2}.", HostOrIpAddress, Port, discoveredPort);
                    Port = discoveredPort;
                }
            }
        }

        internal void OnFailsafeDeviceDiscovered(object sender, DiscoveredDeviceEventArgs discoveredDeviceEventArgs)
        {
            // Only additions count. A removal event for the host leaves IsFailsafe unchanged.
            if (discoveredDeviceEventArgs.Added && (discoveredDeviceEventArgs.HostName == HostOrIpAddress))
            {
                IsFailsafe = true;
            }
        }

        internal void OnOcaConnectionLost( object sender, ConnectionLostEventArgs connectionLostEventArgs )
        {
            // Callbacks for other sessions on the shared controller are ignored. For this session,
            // the Invalid id left behind makes WaitForStateUpdating and the early check in
            // WaitForAllDataSent end the upload as failed.
            if ( OcaSessionId == connectionLostEventArgs.SessionID )
            {
                OcfHostInterface.LogInfo("OCA connection lost for {0}:{1} (session = {2}).", HostOrIpAddress, Port, OcaSessionId );
                OcaCommandHandlerController.Instance.Disconnect( OcaSessionId );
                OcaSessionId = OcaSessionID.Invalid;
            }
        }

        internal void OnOcaResponseReceived( object sender, ResponseReceivedEventArgs e)
        {
            // Locking on the collection serialises adds with any other code that locks the same
            // instance.
            lock ( ReceivedOcaResponses )
            {
                ReceivedOcaResponses.Add( e.Handle );
            }
        }

        /// <summary>
        /// OCA DeviceManager device state change event handler.
        /// </summary>
        /// <param name="sender">Who sent the event.</param>
        /// <param name="e">Event arguments for this event.</param>
        internal void OnOcaDeviceManagerStateChanged(object sender, OcaDeviceManagerStateChangedEventArgs e)
        {
            OcfHostInterface.LogInfo("OCA State change event received from {0} for session {1} state {2} currentSession {3}.", HostOrIpAddress, e.SessionID, e.DeviceState, OcaSessionId);
            // State changes are accepted only for the current session. After a session loss
            // OcaSessionId is Invalid, so late events from the old session are dropped without a
            // warning.
            if (OcaSessionId.Equals(e.SessionID))
            {
                OcaDeviceState = e.DeviceState;
            }
            else if (OcaSessionID.Invalid != OcaSessionId)
            {
                OcfHostInterface.LogWarning("OCA State change received from {0} for session {1} where {2} expected.", HostOrIpAddress, e.SessionID, OcaSessionId);
            }
        }

        #endregion

   #region Protected methods

        /// <summary>
        /// Waits in slices for the TFTP completion signal. Each call blocks for at most 10 s, while
        /// the whole phase is bounded by WAIT_OPERATIONAL_TIME_OUT from the first call. On a clean
        /// finish it moves to NextUploadState; a TFTP error, a reported failure or the time-out
        /// moves it to Finished with HasFailed set.
        /// </summary>
        protected virtual void WaitForAllDataSent()
        {
            if ( DateTime.MinValue == StartTransferTime )
            {
                StartTransferTime = DateTime.Now;
            }

            // Example: with the 300000 ms limit and 10000 ms waits, about 30 calls fit before the
            // else branch fails the upload. A call at 295 s still waits, and the next call past
            // 300 s fails.
            var elapsedMillisecondsSinceStartTransfer = ( DateTime.Now - StartTransferTime ).TotalMilliseconds;
            if ( elapsedMillisecondsSinceStartTransfer <= WAIT_OPERATIONAL_TIME_OUT )
            {
                if ( DataTransferFinished.WaitOne( 10000 ) )
                {
                    if ( DataTransferFinishedState == TftpFinishedEventArgs.TftpFinishedState.NoError )
                    {
                        ImageUploadState = NextUploadState;
                        OcfHostInterface.LogInfo("Sending data to upload {0} finished on {1}:{2}.", OmneoComponentType, HostOrIpAddress, Port);
                    }
                    else
                    {
                        HasFailed = true;
                        ImageUploadState = UploadState.Finished;
                        OcfHostInterface.LogError("Sending data to upload {0} finished on {1}:{2} with error code {3}.", OmneoComponentType, HostOrIpAddress, Port, DataTransferFinishedState);
                    }
                }
                else
                {
                    // When a wait slice times out, an OCA-registered device that has reported the
                    // failed flag or lost its session ends the upload now, instead of waiting out
                    // the remaining minutes. Other registration types simply try again on the next
                    // call.
                    if (((FirmwareUploadManagerHelpers.REG_TYPE_OCA.Equals(RegistrationType,
                                                                          StringComparison.OrdinalIgnoreCase))
                         ||
                         (FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(RegistrationType,
                                                                              StringComparison.OrdinalIgnoreCase)))
                        &&
                        (OcaDeviceState.HasFlag(OcaDeviceState.OcaStateFailed)
                         ||
                         (OcaSessionID.Invalid == OcaSessionId)))
                    {
                        HasFailed = true;
                        ImageUploadState = UploadState.Finished;
                        OcfHostInterface.LogInfo("TFTP upload failed, device state on {0}:{1} now {2} session {3}.", HostOrIpAddress, Port, OcaDeviceState, OcaSessionId);
                    }
                }
            }
            else
            {
                // A late signal arriving after this point is never examined, because the state has
                // already moved to Finished.
                HasFailed = true;
                ImageUploadState = UploadState.Finished;
                OcfHostInterface.LogError("Data not sent in time to upload {0} on {1}:{2}.", OmneoComponentType, HostOrIpAddress, Port);
            }
        }

        #endregion

   #region Private Methods

        /// <summary>
        /// Raises UploadStatus synchronously on the calling thread with component, host and port.
        /// With no subscribers it does nothing.
        /// </summary>
        internal void NotifyUploadStatus(FirmwareUploadStatus status)
        {
            if ( UploadStatus != null )
            {
                UploadStatus.Invoke( this, new UploadEventArgs( ComponentType, HostOrIpAddress, Port, status ) );
            }
        }

        /// <summary>
        /// Progress values are in percent; Finish sends 100 only on success.
        /// </summary>
        internal void NotifyUploadProgress(double progress)
        {
            if ( UploadProgress != null )
            {
                UploadProgress.Invoke(this, new ProgressEventArgs( ComponentType, HostOrIpAddress, Port, progress ) );
            }
        }

        /// <summary>
        /// Tears down in dependency order: the TFTP file and server use first, then the proxies and
        /// event handler object, then the subscription while the session is still valid. The
        /// session disconnect comes last, and only after that is the outcome reported. Afterwards
        /// every proxy reference is null and the session is Invalid, so a later Dispose skips those
        /// parts.
        /// </summary>
        private void Finish()
        {
            if ( _imageFileName != null )
            {
                TftpServerHelper.RemoveData( _imageFileName );
                OcfHostInterface.LogInfo("Removed file '{0}' from TFTP server.", _imageFileName );
            }

            if ( _isTftpServerInUse )
            {
                TftpServerHelper.SessionFinished -= OnSessionFinished;
                TftpServerHelper.SessionProgress -= OnSessionProgress;
                TftpServerHelper.StopUsingServer();
                _isTftpServerInUse = false;
            }

            if ( OcaDeviceManagerProxy != null )
            {
                OcaDeviceManagerProxy.Dispose();
                OcaDeviceManagerProxy = null;
            }

            if ( OcaFirmwareManagerProxy != null )
            {
                OcaFirmwareManagerProxy.Dispose();
                OcaFirmwareManagerProxy = null;
            }

            // The handler object is removed from the root block that Start added it to, before it
            // is disposed.
            if ( OcaDeviceManagerEventHandler != null )
            {
                // Logically, we should also remove us from the block that we created via the manager.
                OcaBlock.RootBlock.RemoveObject(OcaDeviceManagerEventHandler.ObjectNumber);
                OcaDeviceManagerEventHandler.StateChanged -= OnOcaDeviceManagerStateChanged;
                OcaDeviceManagerEventHandler.Dispose();
                OcaDeviceManagerEventHandler = null;
            }

        if (OcaSubscriptionManagerProxy != null)
        {
            // RemoveSubscription needs the live session, which is why this runs before the
            // disconnect below.
            if (OcaSessionID.Invalid != OcaSessionId)
                OcaSubscriptionManagerProxy.RemoveSubscription(OcaEvent, Method);
            OcaSubscriptionManagerProxy.Dispose();
            OcaSubscriptionManagerProxy = null;
        }

            // Do session specific destruction last.
            if ( OcaSessionId != OcaSessionID.Invalid )
            {
                OcaCommandHandlerController.Instance.Disconnect(OcaSessionId);
                OcfHostInterface.LogInfo("Disconnected from {0}:{1} (session = {2}).", HostOrIpAddress, Port, OcaSessionId);
                OcaSessionId = OcaSessionID.Invalid;
            }

            // Subscribers receive the final status only after all resources have been released.
            if ( HasFailed )
            {
                NotifyUploadStatus(FirmwareUploadStatus.UploadFailed);
            }
            else
            {
                NotifyUploadStatus(FirmwareUploadStatus.UploadSuccesful);
                NotifyUploadProgress(100);
            }
        }

        /// <summary>
        /// Polls the device state through the device-manager proxy until it reports updating
        /// without the failed flag. It sleeps 500 ms between polls and fails after
        /// WAIT_UPDATING_TIME_OUT, or at once if the session is no longer valid.
        /// </summary>
        private void WaitForStateUpdating()
        {
            if ((FirmwareUploadManagerHelpers.REG_TYPE_OCA.Equals(RegistrationType, StringComparison.OrdinalIgnoreCase))
                ||
                (FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(RegistrationType,
                                                                   StringComparison.OrdinalIgnoreCase)))
            {

                if (DateTime.MinValue == StartWaitUpdatingTime)
                {
                StartWaitUpdatingTime = DateTime.Now;
                }

                var time = DateTime.Now;

                var elapsedMillisecondsSinceStartWaitUpdating = (time - StartWaitUpdatingTime).TotalMilliseconds;

                // The session can be invalidated at any time by OnOcaConnectionLost. Checking
                // first keeps GetState from running on a dead session.
                if (OcaCommandHandlerController.Instance.IsSessionIDValid(OcaSessionId))
            {
                    if (elapsedMillisecondsSinceStartWaitUpdating <= WAIT_UPDATING_TIME_OUT)
                    {
                        OcaDeviceState deviceState;
                        var rc = OcaDeviceManagerProxy.GetState(out deviceState);
                        if (rc == OcaStatus.OK)
                        {
                            OcaDeviceState = deviceState;
                            // Bitwise test: the updating bit must be set and the failed bit clear.
                            // A state carrying both updating and failed keeps polling until the
                            // time-out.
                            if ((OcaDeviceState.OcaStateUpdating == (OcaDeviceState & OcaDeviceState.OcaStateUpdating))
                                && (OcaDeviceState.OcaStateFailed != (OcaDeviceState & OcaDeviceState.OcaStateFailed)))
                            {
                                OcfHostInterface.LogInfo("Device state on {0}:{1} now {2}.", HostOrIpAddress, Port, OcaDeviceState);
                                ImageUploadState = UploadState.WaitingForAllDataSent;
                            }
                        }
                        else
                        {
                            OcfHostInterface.LogWarning("Getting device state on {0} failed with {1}.", HostOrIpAddress, rc);
                        }
                        // The sleep is skipped on the transition, so the transfer wait starts at
                        // once. Example: with 500 ms pauses and a 30000 ms limit, roughly 60 polls
                        // happen before failure, fewer if GetState itself is slow.
                        if (ImageUploadState != UploadState.WaitingForAllDataSent)
                        {
                            Thread.Sleep(500);
                        }
                    }
                    else
                    {
                        HasFailed = true;
                        ImageUploadState = UploadState.Finished;
                        OcfHostInterface.LogError("Device not in updating state to upload {0} on {1}:{2}.", OmneoComponentType, HostOrIpAddress, Port);
                }
                }
                else
                {
                    // The same message is used for session loss as for the time-out, so the log
                    // alone does not tell the two apart.
                    HasFailed = true;
                    ImageUploadState = UploadState.Finished;
                    OcfHostInterface.LogError("Device not in updating state to upload {0} on {1}:{2}.", OmneoComponentType, HostOrIpAddress, Port);
                }
        }
        else
        {
                OcfHostInterface.LogError("Unknown registration type {0} on {1}:{2}.", RegistrationType,
                    HostOrIpAddress, Port);
                HasFailed = true;
                ImageUploadState = UploadState.Finished;
            }
        }

        /// <summary>
        /// Prepares and launches the device-side update. It registers an OCA event handler object
        /// and subscribes it to device-manager property changes. Next it checks that the device
        /// reports the target component, starts using the TFTP server and registers the image.
        /// Finally it locks the firmware manager and asks it to begin a passive update from the
        /// host's TFTP endpoint. Success leads to WaitingForStateUpdating and any failure leads to
        /// Finished.
        /// </summary>
        private void Start()
        {
            if ((FirmwareUploadManagerHelpers.REG_TYPE_OCA.Equals(RegistrationType, StringComparison.OrdinalIgnoreCase))
                ||
                (FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(RegistrationType,
                                                                   StringComparison.OrdinalIgnoreCase)))
            {
                // Resets the flags so a stale state from an earlier attempt is not mistaken for
                // the current one.
                OcaDeviceState = OcaDeviceState.OcaStateUndefined;

                // The handler object must be in the root block before the subscription below names
                // its object number as the event target.
                OcaDeviceManagerEventHandler = new OcaDeviceManagerEventHandler( OcaBlock.GetNewObjectNumber(), false, new OcaString("DeviceManagerEventHandler") );
                OcaBlock.RootBlock.AddObject(OcaDeviceManagerEventHandler);
                OcaDeviceManagerEventHandler.StateChanged += OnOcaDeviceManagerStateChanged;

                OcaSubscriptionManagerProxy = new OcaSubscriptionManagerProxy(OcaSessionId);
                Method = new OcaMethod(OcaDeviceManagerEventHandler.ObjectNumber, OcaEventHandler.OnEventMethodID);
                OcaEvent = new OcaEvent(OcaDeviceManagerProxy.TargetONo, OcaRootEventHandler.PropertyChangedEventID);
                // Subscribes with an empty context blob, reliable delivery and an empty network
                // address. A failure here is only a warning, because the later steps also poll the
                // state directly.
                var rc = OcaSubscriptionManagerProxy.AddSubscription(OcaEvent, Method, new OcaBlob(new OcaUint8[0]), OcaNotificationDeliveryMode.Reliable, new Ocp1NetworkAddress(new OcaString(""), (ushort)0));
                if (rc != OcaStatus.OK)
                {
                    OcfHostInterface.LogWarning("Failed to add subscription for {0} on {1}:{2}. Trying to continue with the upgrade...", OmneoComponentType, HostOrIpAddress, Port);
                }

                OcaFirmwareManagerProxy = new OcaFirmwareManagerProxy(OcaSessionId);
                ReadOnlyCollection<OcaVersion> componentVersions;
                // A failed version query leaves canUpdate false. The component search is then
                // skipped, and the else branch further down reports the failure.
                rc = OcaFirmwareManagerProxy.GetComponentVersions(out componentVersions);
                var canUpdate = (rc == OcaStatus.OK);
                var applicationProcessorFound = false;
                if (canUpdate)
                {
                    foreach (OcaVersion componentVersion in componentVersions)
                    {
                        // The component ids are compared numerically: the reported component as
                        // uint against ComponentType as ushort.
                        if ((uint)componentVersion.Component == (ushort)ComponentType)
                        {
                            applicationProcessorFound = true;
                            break;
                        }
                    }
                }

                if (applicationProcessorFound)
                {
                    OcfHostInterface.LogInfo("Available to upgrade for {0} on {1}:{2}.", OmneoComponentType, HostOrIpAddress, Port);

                    // From here on canUpdate tracks whether each stage succeeded, and every later
                    // stage is skipped once it is false.
                    canUpdate = TftpServerHelper.StartUsingServer( _localIpAddress, PROGRESS_INTERVAL_PERCENTAGE, _maxConcurrentUploads );
                    if (canUpdate)
                    {
                        TftpServerHelper.SessionProgress += OnSessionProgress;
                        TftpServerHelper.SessionFinished += OnSessionFinished;
                        _isTftpServerInUse = true;
                    }
                    else
                    {
                        OcfHostInterface.LogError("Uploading could not be started for {0} on {1}:{2}. TFTP server not available.", OmneoComponentType, HostOrIpAddress, Port);
                    }

                    if (canUpdate)
                    {
                        OcaDeviceState deviceState;
                        // A reported failed state does not stop the upload, since the update
                        // itself may recover the device.
                        rc = OcaDeviceManagerProxy.GetState(out deviceState);
                        if (rc == OcaStatus.OK)
                        {
                            OcaDeviceState = deviceState;
                            if (OcaDeviceState.HasFlag(OcaDeviceState.OcaStateFailed))
                            {
                                // Device in Failed state but upload will attempt to recover this.
                                OcfHostInterface.LogWarning("Device {0}:{1} state is {2}. Attempting device recovery.", HostOrIpAddress, Port, OcaDeviceState);
                            }
                        }
                        else
                        {
                            OcfHostInterface.LogWarning("OcaDeviceManagerProxy.GetState failed. Trying to continue with the upgrade...");
                            // After a failed query, the check falls back to OcaDeviceState as it
                            // stands. That is the value set at the top of Start, or one delivered
                            // by the state-change event since subscribing. The upload continues
                            // only if that value has the rebooting, operational, disabled or
                            // updating bit set.
                            if ((OcaDeviceState.OcaStateRebooting != (OcaDeviceState & OcaDeviceState.OcaStateRebooting))
                                && (OcaDeviceState.OcaStateOperational != (OcaDeviceState & OcaDeviceState.OcaStateOperational))
                                && (OcaDeviceState.OcaStateDisabled != (OcaDeviceState & OcaDeviceState.OcaStateDisabled))
                                && (OcaDeviceState.OcaStateUpdating != (OcaDeviceState & OcaDeviceState.OcaStateUpdating)))
                            {
                                canUpdate = false;
                                OcfHostInterface.LogError("Uploading could not be started for {0} on {1}:{2}. Device state request return code {3} and state {4}.", OmneoComponentType, HostOrIpAddress, Port, rc, OcaDeviceState);
                            }
                        }
                    }

                    if (canUpdate)
                    {
                        // The domain is stripped so the name differs per device. For example,
                        // prefix "img", host "dev1.local." and domain "local." give "img_dev1."
                        // followed by "bin", that is "img_dev1.bin".
                        _imageFileName = BaseImageFileName + "_" + HostOrIpAddress.Replace(DomainName, "") + IMAGE_FILE_NAME_EXTENSION;
                        canUpdate = TftpServerHelper.AddData(_imageFileName, _data, false);
                        OcfHostInterface.LogInfo("Registered file '{0}' in TFTP server.", _imageFileName);
                    }

                    if (canUpdate)
                    {
                        OcfHostInterface.LogInfo("Starting {0} upload to {1}:{2}.", OmneoComponentType, HostOrIpAddress, Port);

                        // The device is given the TFTP server's own endpoint address and port, not
                        // LocalIPAddress directly, so it fetches from wherever the server is
                        // bound.
                        var destinationPort = (OcaUint16)(ushort)TftpServerHelper.ServerEndPoint.Port;
                        var networkAddress = new Ocp1NetworkAddress(new OcaString(TftpServerHelper.ServerEndPoint.Address.ToString()), destinationPort);
                        var filename = new OcaString(_imageFileName);
                        // The firmware manager is locked before the update begins. A lock failure
                        // leaves rc not OK, so the check below also fails the step.
                        rc = OcaFirmwareManagerProxy.Lock();
                        if (rc == OcaStatus.OK)
                        {
                            rc = OcaFirmwareManagerProxy.BeginPassiveComponentUpdate((OcaComponent)(ushort)ComponentType,
                                                                                    networkAddress, filename );
        }
                        else
                        {
                            canUpdate = false;
                            OcfHostInterface.LogError("Uploading could not be started for {0} on {1}:{2}. FirmwareManager locked by other controller.", OmneoComponentType, HostOrIpAddress, Port, rc);
                        }
                        if (rc != OcaStatus.OK)
                        {
                            canUpdate = false;
                            OcfHostInterface.LogError("Uploading could not be started for {0} on {1}:{2}. Start request return code {3}.", OmneoComponentType, HostOrIpAddress, Port, rc);
                        }
                    }

                    if (canUpdate)
                    {
                        ImageUploadState = UploadState.WaitingForStateUpdating;
                    }
                    else
                    {
                        HasFailed = true;
                        ImageUploadState = UploadState.Finished;
                    }
                }
                else
                {
                    // An OK version list without the component means there is nothing to upgrade,
                    // which counts as success. A failed query counts as failure.
                    if ( canUpdate )
                    {
                        OcfHostInterface.LogInfo("No application processor to upgrade.");
                    }
                    else
                    {
                        OcfHostInterface.LogInfo("Failed to detect application processor.");
                        HasFailed = true;
                    }
                    ImageUploadState = UploadState.Finished;
                }
            }
            else
            {
                OcfHostInterface.LogError("Unknown registration type {0} on {1}:{2}.", RegistrationType, HostOrIpAddress, Port);
                HasFailed = true;
                ImageUploadState = UploadState.Finished;
            }
        }

        /// <summary>
        /// Tries to open an OCA session once per call and retries on later calls until
        /// INITIAL_CONNECT_TIME_OUT has passed since the first attempt. A session is kept only if a
        /// device-state query over it succeeds. Success moves to Starting; the time-out moves to
        /// Finished with HasFailed set.
        /// </summary>
        private void Connect()
        {
            // With no data the state stays Connecting and the timer is never started, so each
            // later call only repeats this warning.
            if ( ( _data == null ) || (_data.Length == 0) )
            {
                OcfHostInterface.LogWarning("No data to be sent to {0}:{1} for component {2}.", HostOrIpAddress, Port, OmneoComponentType);
            }
            else
            {
                if ( DateTime.MinValue == StartInitialConnectTime )
                {
                    StartInitialConnectTime = DateTime.Now;
                }

                // Example: the first attempt at 0 s stamps the start time. An attempt at 90 s
                // gives 90000 ms, which is still within 120000, so it tries again. A call at 130 s
                // fails the upload.
                var elapsedMillisecondsSinceStartInitialConnect = ( DateTime.Now - StartInitialConnectTime ).TotalMilliseconds;
                if ( elapsedMillisecondsSinceStartInitialConnect <= INITIAL_CONNECT_TIME_OUT )
                {
                    OcfHostInterface.LogInfo("Trying to make a{0} connection to {1}:{2}.", Secure ? " secure" : "n insecure", HostOrIpAddress, Port);
                    if ((FirmwareUploadManagerHelpers.REG_TYPE_OCA.Equals(RegistrationType, StringComparison.OrdinalIgnoreCase)) 
                        || (FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(RegistrationType, StringComparison.OrdinalIgnoreCase)))
                    {
                        OcaSessionId = OcaSessionID.Invalid;
                        OmneoServiceBrowser serviceBrowser = null;

                        // Uses the host's default PSK identity unless a manager supplies one. The
                        // manager's service browser is passed to the connect parameters as well.
                        var pskId = OmneoHostInterface.DefaultPskIdentity;
                        if (FirmwareUploadManager != null)
                        {
                            serviceBrowser = FirmwareUploadManager.GetServiceBrowser(RegistrationType, DomainName) as OmneoServiceBrowser;
                            pskId = FirmwareUploadManager.PskIdentity;
                        }
                        else
                        {
                            OcfHostInterface.LogWarning("FirmwareUploadManager is not specified.");
                        }

                        var ipAddress = new OcaString(HostOrIpAddress);
                        var pskIdentity = new OcaString(pskId);
                        var connectionParameters = new Ocp1ConnectParameters(ipAddress, (ushort) Port,
                                                                             SocketNetworkProtocolType.Tcp, serviceBrowser,
                                                                             ipAddress, Secure, pskIdentity);

                        OcaSessionId = OcaCommandHandlerController.Instance.Connect(FirmwareUploadManagerHelpers.FWUT_OCA_NETWORK_ONO, connectionParameters);
                        Thread.Sleep(1000);
                        if (OcaSessionId != OcaSessionID.Invalid)
                        {
                            OcaDeviceManagerProxy = new OcaDeviceManagerProxy(OcaSessionId);
                            OcaDeviceState deviceState;
                            var rc = OcaDeviceManagerProxy.GetState(out deviceState);
                            // A session counts as usable only once GetState over it succeeds;
                            // connecting alone is not enough.
                            if (rc == OcaStatus.OK)
                            {
                                OcfHostInterface.LogInfo("Connected to {0}:{1} (session = {2}), device state:{3}.", HostOrIpAddress, Port, OcaSessionId, deviceState);
                                ImageUploadState = UploadState.Starting;
                                NotifyUploadStatus(FirmwareUploadStatus.Uploading);
                            }
                            else
                            {
                                OcfHostInterface.LogWarning("Failed to obtain device state after connect from {0}:{1} (session = {2}).", HostOrIpAddress, Port, OcaSessionId);
                                // The half-made session is torn down completely, so the next
                                // Connecting call starts fresh with a new session.
                                OcaDeviceManagerProxy.Dispose();
                                OcaDeviceManagerProxy = null;
                                OcaCommandHandlerController.Instance.Disconnect(OcaSessionId);
                                OcfHostInterface.LogInfo("Disconnected from {0}:{1} (session = {2}).", HostOrIpAddress, Port, OcaSessionId);
                                OcaSessionId = OcaSessionID.Invalid;
                            }
                        }
                    }
                    else
                    {
                        // The state stays Connecting, so this error repeats on every call until
                        // the time-out branch fails the upload.
                        OcfHostInterface.LogError("Unknown registration type {0} on {1}:{2}.", RegistrationType, HostOrIpAddress, Port);
                    }
                }
                else
                {
                    HasFailed = true;
            ImageUploadState = UploadState.Finished;
                    OcfHostInterface.LogError("Could not connect to upload {0} on {1}:{2}.", OmneoComponentType, HostOrIpAddress, Port);
                }
            }
        }

        /// <summary>
        /// Scans the table returned by NativeMethods.GetIpNetTable for a row whose address, in
        /// string form, matches ipAddress case-insensitively. It returns the first matching row's
        /// physical address, and null when no usable row exists.
        /// </summary>
        private string GetMacAddressForIpAddress(string ipAddress)
        {
            NativeMethods.IpNetRow[] ipNetRow = NativeMethods.GetIpNetTable();

            foreach (NativeMethods.IpNetRow ipRow in ipNetRow)
            {
                if (!ipRow.ipAddress.ToString().Equals(ipAddress, StringComparison.OrdinalIgnoreCase)) continue;
                // Rows of any other type are skipped, even when the address matches.
                if ((ipRow.type == NativeMethods.IpNetRowTypeEnum.Static) ||
            (ipRow.type == NativeMethods.IpNetRowTypeEnum.Dynamic))
                {
                    return ipRow.physAddress;
                }
            }
            return null;
        }
        #endregion
    }
}
