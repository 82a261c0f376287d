/*
 * Handles the phase after the TFTP transfer for devices that may drop their OCA session while
 * installing. After all data is sent the state moves to WaitingForStateRebooting, whose handler
 * polls until the device leaves DEVICE_UPDATING and then unlocks the firmware manager with
 * BeginUnlock and EndUnlock. If the session is lost during that wait, control passes to
 * ConnectingAfterUpgrade. ConnectAfterUpgrade reconnects within ReconnectTimeout and compares the
 * version in the image header with the version the device reports before setting Finished.
 * StartCommandTime and StartInitialConnectTime hold DateTime.MinValue when no unlock command or
 * reconnect window is active.
 */
using Ixdalin.Omneo.FirmwareUploadTool.Upload;
using Ixdalin.Omneo.Helpers;
using Ixdalin.Omneo.HostInterface.Interfaces;
using Oca;
using Oca.HostInterface.Interfaces;
using Oca.Ocf;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Management;
using Oca.Occ.Proxies.Managers;
using System;

namespace Ixdalin.Tools.FirmwareUpdate.TftpUploadPlugin
{
    public class TftpUploaderOcaDevice : TftpUploaderBase
    {
        /// <summary>
        /// Sets the reconnect window to 120000 ms, which is two minutes.
        /// </summary>
        private const Double DEFAULT_RECONNECT_TIMEOUT = 120000;
        /// <summary>
        /// Measured from StartInitialConnectTime in ConnectAfterUpgrade; subclasses may replace the
        /// default, as the Zynq uploader does with 300000.
        /// </summary>
        protected Double ReconnectTimeout { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="imageFileName">Path to local image file name.</param>
        public TftpUploaderOcaDevice(string imageFileName, Ixdalin.Omneo.DataTypes.OmneoComponent component) : base(imageFileName, component)
        {
            ReconnectTimeout = DEFAULT_RECONNECT_TIMEOUT;
        }

        /// <summary>
        /// Disposes managed and unmanaged resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(Boolean disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs one polling step and is called again while ImageUploadState stays
        /// WaitingForStateRebooting. Unlike the basic-device wait, a lost session hands over to
        /// ConnectingAfterUpgrade instead of failing the upload.
        /// </summary>
        protected override void WaitForStateRebooting()
        {
            DateTime now = DateTime.Now;

            // Progress is asymptotic to 100% because we don't know how long it will take for the update to complete.
            // Waiting until now + 5 minutes is longer than we ever saw is for updating to be complete.
            double elapsedMSecs = (now - StartWaitUpdatingTime).TotalMilliseconds;
            // At 60000 ms elapsed progress is reported; after 300000 ms it no longer is, though
            // the state checks below still run.
            double allotedMSecs = 300000.0;
            if (elapsedMSecs <= allotedMSecs)
            {
                NotifyUploadProgress(ProgressCalculator.CalculateAsymptoticProgress(30.0, 70.0, elapsedMSecs, allotedMSecs));
            }

            // Failsafe is checked before every other condition, and IsFailsafe is cleared after it
            // is reported.
            if (IsFailsafe)
            {
                HasFailed = true;
                ImageUploadState = UploadState.Finished;
                OcfHostInterface.LogError("Device {0}:{1} has fallen into failsafe mode during upload of {2}.", HostOrIpAddress, Port, OmneoComponentType);
                IsFailsafe = false;
            }
            else if (OcaDeviceState.HasFlag(OcaDeviceState.DEVICE_ERROR))
            {
                // DEVICE_ERROR fails the upload even when other state flags are set at the same
                // time.
                OcfHostInterface.LogError("Device {0}:{1} failed to upgrade component {2}.", HostOrIpAddress, Port, OmneoComponentType);
                HasFailed = true;
                ImageUploadState = UploadState.Finished;
            }
            else if (FirmwareUploadManagerHelpers.REG_TYPE_OCA.Equals(this.RegistrationType, StringComparison.OrdinalIgnoreCase) ||
                     FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(this.RegistrationType, StringComparison.OrdinalIgnoreCase))
            {
                // In this branch the code waits for the device to stop updating and sends
                // BeginUnlock. The else branch collects the response to that command.
                if (DateTime.MinValue == StartCommandTime)
                {
                    if ((now - StartWaitUpdatingTime).TotalMilliseconds <= 300000.0)
                    {
                        Boolean lockRequired = false;
                        // The cached state is used only after an active GetState has succeeded and
                        // set CanTrustEvents.
                        if (CanTrustEvents && !OcaDeviceState.HasFlag(OcaDeviceState.DEVICE_UPDATING))
                        {
                            OcfHostInterface.LogInfo("EVENT: OcaDevice state on {0}:{1} now {2}.", HostOrIpAddress, Port, OcaDeviceState);
                            lockRequired = true;
                        }
                        if (!lockRequired)
                        {
                            if (this.OcaSessionId != OcaSessionID.Invalid &&
                                OcaCommandHandlerController.Instance.IsSessionIDValid(this.OcaSessionId))
                            {
                                // A successful query replaces the cached state and lets later
                                // calls use it directly.
                                if (this.OcaDeviceManagerProxy.GetState(out OcaDeviceState eventState) == OcaStatus.OCA_STATUS_OK)
                                {
                                    this.OcaDeviceState = eventState;
                                    CanTrustEvents = true;
                                    if (!this.OcaDeviceState.HasFlag(OcaDeviceState.DEVICE_UPDATING))
                                    {
                                        OcfHostInterface.LogInfo("ACTIVE: OcaDevice state on {0}:{1} now {2}.", HostOrIpAddress, Port, OcaDeviceState);
                                        lockRequired = true;
                                    }
                                }
                                if (!lockRequired)
                                {
                                    // Waits between queries while the device is still updating;
                                    // the next call queries again.
                                    System.Threading.Thread.Sleep(500);
                                }
                            }
                            else
                            {
                                // A lost session leads to a reconnect instead of failure.
                                // Resetting StartInitialConnectTime makes ConnectAfterUpgrade
                                // start a fresh ReconnectTimeout window on its first call, and no
                                // unlock is sent on this path.
                                StartInitialConnectTime = System.DateTime.MinValue;
                                ImageUploadState = UploadState.ConnectingAfterUpgrade;
                            }
                        }
                        if (lockRequired)
                        {
                            ((OcaFirmwareManagerProxy)OcaFirmwareManagerProxy).ResponseReceived += OnOcaResponseReceived;
                            // Setting StartCommandTime before BeginUnlock makes the next call look
                            // for the response to the returned handle.
                            StartCommandTime = System.DateTime.Now;
                            if (((OcaFirmwareManagerProxy)OcaFirmwareManagerProxy).BeginUnlock(out OcaUint32 ocaCommandHandle) != OcaStatus.OK)
                            {
                                // After a refused BeginUnlock the next call goes back to the
                                // waiting branch and queries the device state again.
                                StartCommandTime = System.DateTime.MinValue;
                                OcfHostInterface.LogWarning("ACTIVE: Unable to unlock OcaFirmwareManager with session {0} on {1}:{2} device state now {3}.", OcaSessionId, HostOrIpAddress, Port, OcaDeviceState);
                                CanTrustEvents = false;
                            }
                            OcaCommandHandle = ocaCommandHandle;
                        }
                    }
                    else
                    {
                        // If five minutes pass without an unlock having been sent or the session
                        // being lost, the upload fails.
                        HasFailed = true;
                        ImageUploadState = UploadState.Finished;
                        OcfHostInterface.LogError("Device not rebooting in time after upgrade {0} on {1}:{2}.", OmneoComponentType, HostOrIpAddress, Port);
                    }
                }
                else
                {
                    // Waits up to 90000 ms (90 s) after BeginUnlock for its response.
                    if (OcaCommandHandlerController.Instance.IsSessionIDValid(OcaSessionId))
                    {
                        if ((now - StartCommandTime).TotalMilliseconds <= 90000)
                        {
                            // The response set is shared with OnOcaResponseReceived, so it is
                            // locked for the check and released on both branches before any
                            // blocking call.
                            System.Threading.Monitor.Enter(ReceivedOcaResponses);
                            if (ReceivedOcaResponses.Contains(OcaCommandHandle))
                            {
                                ReceivedOcaResponses.Clear();
                                System.Threading.Monitor.Exit(ReceivedOcaResponses);
                                OcaStatus result = ((OcaFirmwareManagerProxy)OcaFirmwareManagerProxy).EndUnlock(OcaCommandHandle);
                                OcfHostInterface.LogInfo("End unlock response {0} for {1} on {2}:{3}.", result, OmneoComponentType, HostOrIpAddress, Port);
                                if (result != OcaStatus.OCA_STATUS_OK)
                                {
                                    // OCA_STATUS_LOCKED is handled by waiting 90 s, then taking
                                    // the lock and releasing it. Only a failed release marks
                                    // failure.
                                    if (OcaStatus.OCA_STATUS_LOCKED == result)
                                    {
                                        // we already had the lock so drop it and re-aquire it
                                        System.Threading.Thread.Sleep(90000);
                                        result = ((OcaFirmwareManagerProxy)OcaFirmwareManagerProxy).Lock();
                                        OcfHostInterface.LogWarning("Re-aquire lock response {0} for {1} on {2}:{3}.", result, OmneoComponentType, HostOrIpAddress, Port);
                                        if (result == OcaStatus.OCA_STATUS_OK)
                                        {
                                            result = ((OcaFirmwareManagerProxy)OcaFirmwareManagerProxy).Unlock();
                                            OcfHostInterface.LogWarning("Drop lock response {0} for {1} on {2}:{3}.", result, OmneoComponentType, HostOrIpAddress, Port);
                                            if (result != OcaStatus.OCA_STATUS_OK)
                                            {
                                                HasFailed = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Any other non-OK status marks the upload as failed, and
                                        // it still reaches Finished below.
                                        HasFailed = true;
                                    }
                                }
                                ((OcaFirmwareManagerProxy)OcaFirmwareManagerProxy).ResponseReceived -= OnOcaResponseReceived;
                                // StartCommandTime is reset and the state set to Finished whether
                                // or not HasFailed was raised.
                                StartCommandTime = DateTime.MinValue;
                                ImageUploadState = UploadState.Finished;
                            }
                            else
                            {
                                System.Threading.Monitor.Exit(ReceivedOcaResponses);
                            }
                        }
                        else
                        {
                            // After 90 s without a response the command is abandoned; the next
                            // call may send BeginUnlock again within the five-minute window.
                            OcfHostInterface.LogError("Timeout on waiting for unlock response {0} for {1}:{2}.", OmneoComponentType, HostOrIpAddress, Port);
                            StartCommandTime = System.DateTime.MinValue;
                        }
                    }
                    else
                    {
                        // An invalid session also resets the command. The waiting branch then
                        // finds the session invalid and moves to ConnectingAfterUpgrade.
                        OcfHostInterface.LogError("Timeout on waiting for unlock response {0} for {1}:{2}.", OmneoComponentType, HostOrIpAddress, Port);
                        StartCommandTime = System.DateTime.MinValue;
                    }
                }
            }
            else
            {
                // Only the two OCA registration types are handled; any other type ends the upload
                // as failed.
                OcfHostInterface.LogError("Unknown registration type {0} on {1}:{2}.", this.RegistrationType, HostOrIpAddress, Port);
                HasFailed = true;
                ImageUploadState = UploadState.Finished;
            }
        }

        protected override void WaitForAllDataSent()
        {
            // Presets the state that follows the data transfer, so this class goes to
            // WaitingForStateRebooting instead of WaitingForStateOperational.
            NextUploadState = UploadState.WaitingForStateRebooting;
            base.WaitForAllDataSent();
        }

        /// <summary>
        /// This class routes through the rebooting state, so the operational handler has nothing to
        /// do.
        /// </summary>
        protected override void WaitForStateOperational()
        {
            // do nothing
        }

        /// <summary>
        /// Makes one connect attempt per call and blocks about one second each time. A failed
        /// attempt leaves ImageUploadState unchanged, so the next call retries until
        /// ReconnectTimeout has elapsed.
        /// </summary>
        protected override void ConnectAfterUpgrade()
        {
            DateTime now = DateTime.Now;

            // Progress is asymptotic to 100% because we don't know how long it will take for the update to complete.
            // Waiting until now + 5 minutes is longer than we ever saw is for updating to be complete.
            double elapsedMSecs = (now - StartWaitUpdatingTime).TotalMilliseconds;
            // The progress window is still measured from StartWaitUpdatingTime, not from the start
            // of the reconnect.
            double allotedMSecs = 300000.0;
            if (elapsedMSecs <= allotedMSecs)
            {
                NotifyUploadProgress(ProgressCalculator.CalculateAsymptoticProgress(30.0, 70.0, elapsedMSecs, allotedMSecs));
            }

            // The first call after a reset starts the reconnect clock. With ReconnectTimeout at
            // 120000, a call made 130000 ms later falls into the failure branch.
            if (StartInitialConnectTime == System.DateTime.MinValue)
            {
                StartInitialConnectTime = DateTime.Now;
            }
            if ((now - StartInitialConnectTime).TotalMilliseconds <= this.ReconnectTimeout)
            {
                OcfHostInterface.LogInfo("Trying to make a{0} connection to {1}:{2}.", this.Secure ? " secure" : "n insecure", HostOrIpAddress, Port);
                if (FirmwareUploadManagerHelpers.REG_TYPE_OCA.Equals(this.RegistrationType, StringComparison.OrdinalIgnoreCase) ||
                    FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(this.RegistrationType, StringComparison.OrdinalIgnoreCase))
                {
                    // OcaSessionId is cleared and then takes whatever Connect returns; Invalid
                    // means this attempt failed.
                    OcaSessionId = OcaSessionID.Invalid;
                    OmneoServiceBrowser serviceBrowser = null;
                    // Without a FirmwareUploadManager, the connection uses no service browser and
                    // the host interface's default PSK identity.
                    String pskIdentity = OmneoHostInterface.DefaultPskIdentity;
                    if (FirmwareUploadManager != null)
                    {
                        serviceBrowser = FirmwareUploadManager.GetServiceBrowser(RegistrationType, DomainName) as OmneoServiceBrowser;
                        pskIdentity = FirmwareUploadManager.PskIdentity;
                    }
                    else
                    {
                        OcfHostInterface.LogWarning("FirmwareUploadManager is not specified.");
                    }
                    OcaString address = new OcaString(HostOrIpAddress);
                    OcaString pskIdentityOca = new OcaString(pskIdentity);
                    // Connects over TCP to the same host and port as before the upgrade, using the
                    // Secure setting and the PSK identity chosen above.
                    OcaConnectParameters connectParameters = new Oca.Ocp1.Ocp1ConnectParameters(address, (OcaUint16)Port,
                        SocketNetworkProtocolType.PROTOCOL_TCP, serviceBrowser, address, Secure, pskIdentityOca);
                    OcaSessionId = OcaCommandHandlerController.Instance.Connect(FirmwareUploadManagerHelpers.FWUT_OCA_NETWORK_ONO, connectParameters);
                    // Every attempt, whether or not it succeeded, waits one second before the
                    // session id is checked.
                    System.Threading.Thread.Sleep(1000);
                    if (OcaSessionId != OcaSessionID.Invalid)
                    {
                        OcfHostInterface.LogInfo("Connected to {0}:{1} (session = {2}).", HostOrIpAddress, Port, OcaSessionId);
                        // No unlock command is outstanding on the new session.
                        StartCommandTime = System.DateTime.MinValue;
                        // If the header version cannot be parsed, the version check is skipped and
                        // the upload finishes without failing.
                        Version expectedVersion = GetExpectedVersion();
                        if (expectedVersion != null)
                        {
                            if (GetActualVersion(out OcaVersion actualVersion))
                            {
                                if ((int)(uint)actualVersion.Major != expectedVersion.Major ||
                                    (int)(uint)actualVersion.Minor != expectedVersion.Minor ||
                                    (int)(uint)actualVersion.Build != expectedVersion.Build)
                                {
                                    OcfHostInterface.LogError("Incorrect version after upgrade of {0} on {1}:{2}.", OmneoComponentType, HostOrIpAddress, Port);
                                    HasFailed = true;
                                }
                            }
                            else
                            {
                                // GetActualVersion has already logged the reason, so only the
                                // failure flag is set here.
                                HasFailed = true;
                            }
                        }
                        // Finished is set after every successful connection, whether or not the
                        // version check passed.
                        ImageUploadState = UploadState.Finished;
                    }
                }
                else
                {
                    // An unknown registration type is only logged here. The state stays unchanged,
                    // so calls repeat until ReconnectTimeout elapses and the else branch fails the
                    // upload.
                    OcfHostInterface.LogError("Unknown registration type {0} on {1}:{2}.", this.RegistrationType, HostOrIpAddress, Port);
                }
            }
            else
            {
                // After the reconnect window has passed without a session, the upload fails.
                HasFailed = true;
                ImageUploadState = UploadState.Finished;
                OcfHostInterface.LogError("Could not connect again after upgrade {0} on {1}:{2}.", OmneoComponentType, HostOrIpAddress, Port);
            }
        }

        /// <summary>
        /// Parses FirmwareImageHeader.Version with Version.TryParse, which accepts two to four
        /// numeric parts, and returns null when that fails.
        /// </summary>
        private Version GetExpectedVersion()
        {
            Version expectedVersion = new Version();
            if (!Version.TryParse(FirmwareImageHeader.Version, out expectedVersion))
            {
                OcfHostInterface.LogWarning("Unable to split version into components: {0} (session = {1}).", FirmwareImageHeader.Version, OcaSessionId);
                return null;
            }
            return expectedVersion;
        }

        /// <summary>
        /// Replaces OcaFirmwareManagerProxy with a proxy bound to the reconnected session, so later
        /// calls use the new session too. It returns the first reported version whose component
        /// equals ComponentType, comparing both as ushort. It returns false with a null version
        /// when the query fails or no entry matches.
        /// </summary>
        private Boolean GetActualVersion(out OcaVersion actualVersion)
        {
            OcaFirmwareManagerProxy = new OcaFirmwareManagerProxy(OcaSessionId);
            if (OcaFirmwareManagerProxy.GetComponentVersions(out System.Collections.ObjectModel.ReadOnlyCollection<OcaVersion> componentVersions) == OcaStatus.OCA_STATUS_OK)
            {
                foreach (OcaVersion version in componentVersions)
                {
                    if ((ushort)version.Component == (ushort)ComponentType)
                    {
                        actualVersion = version;
                        return true;
                    }
                }
                OcfHostInterface.LogError("Missing component type {3} on {0}:{1} (session = {2}).", HostOrIpAddress, this.Port, OcaSessionId, ComponentType);
            }
            else
            {
                OcfHostInterface.LogError("Unable to get version from {0}:{1} (session = {2}).", HostOrIpAddress, this.Port, OcaSessionId);
            }
            actualVersion = null;
            return false;
        }
    }


}
