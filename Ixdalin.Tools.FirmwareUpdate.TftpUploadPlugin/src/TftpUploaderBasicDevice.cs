/*
 * Handles the phase after the TFTP transfer for devices that keep their OCA session while they
 * update. Once all data is sent, the state moves to WaitingForStateOperational, and
 * WaitForStateOperational is polled until the device leaves DEVICE_UPDATING. The firmware manager
 * is then unlocked with BeginUnlock and EndUnlock, and ImageUploadState becomes Finished. The
 * rebooting and reconnect handlers are empty, so a lost session fails the upload instead of
 * reconnecting. StartCommandTime set to DateTime.MinValue means no unlock command is outstanding.
 */
using Ixdalin.Omneo.FirmwareUploadTool.Upload;
using Ixdalin.Omneo.Helpers;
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
    /// <summary>
    /// Handles devices that update in place, with no reboot or reconnect step.
    /// </summary>
    public class TftpUploaderBasicDevice : TftpUploaderBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="imageFileName">Path to local image file name.</param>
        public TftpUploaderBasicDevice(string imageFileName, Ixdalin.Omneo.DataTypes.OmneoComponent component) : base(imageFileName, component)
        {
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
        /// Runs one polling step and may block: 500 ms while the device is still updating, and 90 s
        /// in the lock-retry path. When nothing decisive happens, ImageUploadState is left
        /// unchanged, so the same step runs again on the next call.
        /// </summary>
        protected override void WaitForStateOperational()
        {
            DateTime now = DateTime.Now;

            // Progress is asymptotic to 100% because we don't know how long it will take for the update to complete.
            // Waiting until now + 5 minutes is longer than we ever saw is for updating to be complete.
            double elapsedMSecs = (now - StartWaitUpdatingTime).TotalMilliseconds;
            // Progress is only reported inside this window. At 150000 ms elapsed a progress value
            // is sent; at 300001 ms none is sent, though the state checks below still run.
            double allotedMSecs = 300000.0;
            if (elapsedMSecs <= allotedMSecs)
            {
                // Only the elapsed time varies between calls; the 30.0 and 70.0 arguments are
                // fixed.
                NotifyUploadProgress(ProgressCalculator.CalculateAsymptoticProgress(30.0, 70.0, elapsedMSecs, allotedMSecs));
            }

            // Failsafe is checked before every other condition. IsFailsafe is cleared after it is
            // reported, so the flag does not carry into later calls.
            if (IsFailsafe)
            {
                HasFailed = true;
                ImageUploadState = UploadState.Finished;
                OcfHostInterface.LogError("Device {0}:{1} has fallen into failsafe mode during upload of {2}", HostOrIpAddress, Port, OmneoComponentType);
                IsFailsafe = false;
            }
            else if (OcaDeviceState.HasFlag(OcaDeviceState.DEVICE_ERROR))
            {
                // DEVICE_ERROR is tested as one flag, so it fails the upload even when other bits
                // such as DEVICE_UPDATING are also set.
                OcfHostInterface.LogError("Device {0}:{1} failed to upgrade component {2}", HostOrIpAddress, Port, OmneoComponentType);
                HasFailed = true;
                ImageUploadState = UploadState.Finished;
            }
            else if (FirmwareUploadManagerHelpers.REG_TYPE_OCA.Equals(RegistrationType, StringComparison.OrdinalIgnoreCase) ||
                     FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(RegistrationType, StringComparison.OrdinalIgnoreCase))
            {
                // In this branch the code waits for the device to stop updating and sends
                // BeginUnlock. The else branch collects the response to that command.
                if (DateTime.MinValue == StartCommandTime)
                {
                    // Waiting until now + 5 minutes is longer than we ever saw is for updating to be complete.
                    if ((now - StartWaitUpdatingTime).TotalMilliseconds <= 300000.0)
                    {
                        // lockRequired becomes true once the device is seen to have left
                        // DEVICE_UPDATING, either from the cached state or from a fresh GetState.
                        Boolean lockRequired = false;
                        // The cached OcaDeviceState is used only after an active GetState has
                        // succeeded once, because that success is what sets CanTrustEvents.
                        if (CanTrustEvents && !OcaDeviceState.HasFlag(OcaDeviceState.DEVICE_UPDATING))
                        {
                            OcfHostInterface.LogInfo("EVENT: OcaDevice state on {0}:{1} now {2}", HostOrIpAddress, Port, OcaDeviceState);
                            lockRequired = true;
                        }

                        if (!lockRequired)
                        {
                            // A session that is Invalid or no longer valid ends the upload as
                            // failed, because this class has no reconnect step.
                            if ((OcaSessionId != OcaSessionID.Invalid) &&
                                OcaCommandHandlerController.Instance.IsSessionIDValid(OcaSessionId))
                            {
                                OcaDeviceState newState;
                                OcaStatus status = OcaDeviceManagerProxy.GetState(out newState);
                                if (status == OcaStatus.OCA_STATUS_OK)
                                {
                                    // The queried state replaces the cached one and enables the
                                    // cached-state shortcut on later calls.
                                    OcaDeviceState = newState;
                                    CanTrustEvents = true;
                                    if (!OcaDeviceState.HasFlag(OcaDeviceState.DEVICE_UPDATING))
                                    {
                                        OcfHostInterface.LogInfo("ACTIVE: OcaDevice state on {0}:{1} now {2}", HostOrIpAddress, Port, OcaDeviceState);
                                        lockRequired = true;
                                    }
                                }

                                if (!lockRequired)
                                {
                                    // Waits between queries while the device is still updating.
                                    // The method then returns, and the next call queries again.
                                    System.Threading.Thread.Sleep(500);
                                }
                            }
                            else
                            {
                                HasFailed = true;
                                ImageUploadState = UploadState.Finished;
                                OcfHostInterface.LogError("Device disconnected during upgrade {0} on {1}:{2}", OmneoComponentType, HostOrIpAddress, Port);
                            }
                        }

                        // The handler is subscribed before BeginUnlock so the response to the
                        // returned handle can be recorded. StartCommandTime is set before the
                        // call, so the next call enters the response branch.
                        if (lockRequired)
                        {
                            ((OcaFirmwareManagerProxy)OcaFirmwareManagerProxy).ResponseReceived += OnOcaResponseReceived;
                            StartCommandTime = DateTime.Now;
                            if (((OcaFirmwareManagerProxy)OcaFirmwareManagerProxy).BeginUnlock(out OcaUint32 ocaCommandHandle) != OcaStatus.OK)
                            {
                                // If BeginUnlock is refused, the next call goes back to the
                                // waiting branch. CanTrustEvents is cleared so that the retry
                                // queries the device state instead of trusting the cached value.
                                StartCommandTime = DateTime.MinValue;
                                CanTrustEvents = false;
                                OcfHostInterface.LogWarning("ACTIVE: Unable to unlock OcaFirmwareManager with session {0} on {1}:{2} device state now {3}", OcaSessionId, HostOrIpAddress, Port, OcaDeviceState);
                            }
                            OcaCommandHandle = ocaCommandHandle;
                        }
                    }
                    else
                    {
                        // If five minutes pass without an unlock having been sent, the upload
                        // fails.
                        HasFailed = true;
                        ImageUploadState = UploadState.Finished;
                        OcfHostInterface.LogError("Device not in operational state in time after upload {0} on {1}:{2}", OmneoComponentType, HostOrIpAddress, Port);
                    }
                }
                else
                {
                    // Waits up to 90000 ms (90 s) after BeginUnlock for its response, as long as
                    // the session stays valid.
                    if (OcaCommandHandlerController.Instance.IsSessionIDValid(OcaSessionId))
                    {
                        if ((now - StartCommandTime).TotalMilliseconds <= 90000)
                        {
                            // ReceivedOcaResponses is shared with the response handler, so it is
                            // locked for the check. The lock is released on both branches, which
                            // keeps EndUnlock and the long sleeps outside it.
                            System.Threading.Monitor.Enter(ReceivedOcaResponses);
                            if (ReceivedOcaResponses.Contains(OcaCommandHandle))
                            {
                                ReceivedOcaResponses.Clear();
                                System.Threading.Monitor.Exit(ReceivedOcaResponses);
                                // EndUnlock is called only once the handle is known to have a
                                // response.
                                OcaStatus status = ((OcaFirmwareManagerProxy)OcaFirmwareManagerProxy).EndUnlock(OcaCommandHandle);
                                OcfHostInterface.LogInfo("End unlock response {0} for {1} on {2}:{3}", status, OmneoComponentType, HostOrIpAddress, Port);
                                if (status != OcaStatus.OCA_STATUS_OK)
                                {
                                    // OCA_STATUS_LOCKED is handled by waiting 90 s, then taking
                                    // the lock and releasing it explicitly. Only a failed release
                                    // marks the upload as failed; a failed Lock is only logged.
                                    if (OcaStatus.OCA_STATUS_LOCKED == status)
                                    {
                                        // we already had the lock so drop it and re-aquire it
                                        System.Threading.Thread.Sleep(90000);
                                        status = ((OcaFirmwareManagerProxy)OcaFirmwareManagerProxy).Lock();
                                        OcfHostInterface.LogWarning("Re-aquire lock response {0} for {1} on {2}:{3}", status, OmneoComponentType, HostOrIpAddress, Port);
                                        if (status == OcaStatus.OCA_STATUS_OK)
                                        {
                                            status = ((OcaFirmwareManagerProxy)OcaFirmwareManagerProxy).Unlock();
                                            OcfHostInterface.LogWarning("Drop lock response {0} for {1} on {2}:{3}", status, OmneoComponentType, HostOrIpAddress, Port);
                                            if (status != OcaStatus.OCA_STATUS_OK)
                                            {
                                                HasFailed = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Any other non-OK status from EndUnlock marks the upload
                                        // as failed, and it still reaches Finished below.
                                        HasFailed = true;
                                    }
                                }

                                ((OcaFirmwareManagerProxy)OcaFirmwareManagerProxy).ResponseReceived -= OnOcaResponseReceived;
                                // The handler is removed and StartCommandTime is reset, so no
                                // command stays outstanding. Finished is set whether or not
                                // HasFailed was raised.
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
                            // After 90 s without a response the command is abandoned. The next
                            // call returns to the waiting branch and may send a new BeginUnlock
                            // while the five-minute window lasts.
                            OcfHostInterface.LogError("Timeout on waiting for unlock response {0} for {1}:{2}", OmneoComponentType, HostOrIpAddress, Port);
                            StartCommandTime = DateTime.MinValue;
                        }
                    }
                    else
                    {
                        // An invalid session takes the same reset path instead of failing here.
                        // The waiting branch then fails the upload when it checks the session.
                        OcfHostInterface.LogError("Timeout on waiting for unlock response {0} for {1}:{2}", OmneoComponentType, HostOrIpAddress, Port);
                        StartCommandTime = DateTime.MinValue;
                    }
                }
            }
            else
            {
                // Only the two OCA registration types are handled; any other type ends the upload
                // as failed.
                OcfHostInterface.LogError("Unknown registration type {0} on {1}:{2}", RegistrationType, HostOrIpAddress, Port);
                HasFailed = true;
                ImageUploadState = UploadState.Finished;
            }
        }

        protected override void WaitForAllDataSent()
        {
            // Presets the state that follows the data transfer, so this class goes to
            // WaitingForStateOperational. The OCA-device class chooses WaitingForStateRebooting
            // instead.
            NextUploadState = UploadState.WaitingForStateOperational;
            base.WaitForAllDataSent();
        }

        /// <summary>
        /// This class routes past the rebooting state, so the handler has nothing to do.
        /// </summary>
        protected override void WaitForStateRebooting()
        {
            // do nothing
        }

        /// <summary>
        /// No reconnect is attempted; a lost session fails the upload in WaitForStateOperational
        /// instead.
        /// </summary>
        protected override void ConnectAfterUpgrade()
        {
            // do nothing
        }
    }


}
