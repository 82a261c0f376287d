/*
 * Pushes user changes to one networked audio device and reads its current settings back, through a
 * set of protocol proxies bound to the device's session. SetDeviceProxies must succeed first,
 * because every other method here needs one of the proxies it creates. Each Change* method checks
 * its proxy, queues a matching Execute* method on the shared EventDispatcher and returns at once.
 * The Execute* method then does the remote call and only logs a failure. The Get* readers call the
 * proxies directly and report failure through their bool result, and GetNetworkInterfaces also
 * refreshes the interface cache that ChangeDeviceIpSettings relies on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Oca.HostInterface.Interfaces;
using Oca.Occ.ControlClasses.Agents;
using Oca.Occ.ControlClasses.Managers;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network;
using Oca.Occ.DataTypes.Sampling;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.Proxies;
using Oca.Occ.Proxies.Agents;
using Oca.Occ.Proxies.Managers;
using Oca.Ocp1;
using Ixdalin.Omneo.DataTypes;
using static Ixdalin.Omneo.Helpers.ManagedThreadPool;
using Ixdalin.Omneo.MelriRia.Business.Helpers;
using Ixdalin.Omneo.MelriRia.Business.Helpers.Converters;
using Ixdalin.Omneo.MelriRia.Business.Services;
using Ixdalin.Omneo.MelriRia.Domain;
using Ixdalin.Omneo.MelriRia.Domain.Enums;
using Ixdalin.Omneo.MelriRia.Domain.EventArgs;
using Ixdalin.Omneo.MelriRia.Domain.Models;

namespace Ixdalin.Omneo.MelriRia.Business.Data
{
    /// <summary>
    /// Proxy to a device
    /// </summary>
    public partial class DeviceProxy : IDisposable
    {
        #region Private Methods

        /// <summary>
        /// Binds the six proxies to the session and object numbers in the event args. It returns
        /// true only when all five object numbers are valid. The session id and the remote object
        /// number are stored before that check, so a false result still leaves them updated. A
        /// proxy is rebuilt only when it is missing or the session id has changed. For example, a
        /// repeat event for the same session with all proxies present rebuilds nothing but still
        /// returns true, while a new session id rebuilds all six.
        /// </summary>
        private bool SetDeviceProxies(OmneoDeviceInfoEventArgs deviceInfoEventArgs)
        {
            var result = false;
            // Compared before the field is overwritten on the next line, so later checks can tell
            // whether the existing proxies belong to an older session.
            var isNewSessionId = !m_sessionID.Equals(deviceInfoEventArgs.SessionID);
            m_sessionID = deviceInfoEventArgs.SessionID;
            m_remoteNetworkDanteONo = deviceInfoEventArgs.RemoteNetworkDanteONo;

            if (deviceInfoEventArgs != null &&
                deviceInfoEventArgs.RemoteNetworkDanteONo != OcaONo.Invalid &&
                deviceInfoEventArgs.OcaMediaClockONo != OcaONo.Invalid &&
                deviceInfoEventArgs.OcaNetworkDanteONo != OcaONo.Invalid &&
                deviceInfoEventArgs.OmneoOcp1NetworkONo != OcaONo.Invalid &&
                deviceInfoEventArgs.OcaNetworkONo != OcaONo.Invalid)
            {
                if (m_omneoNetworkDanteProxy == null || isNewSessionId)
                {
                    // The OMNEO Dante proxy is built from the remote Dante object number stored
                    // above, while the OCA Dante proxy further down uses the separate
                    // OcaNetworkDanteONo.
                    m_omneoNetworkDanteProxy = new OmneoNetworkDanteProxy(SessionID, m_remoteNetworkDanteONo);
                }
                if (m_ocaMediaProxy == null || isNewSessionId)
                {
                    m_ocaMediaProxy = new OcaMediaClockProxy(SessionID, deviceInfoEventArgs.OcaMediaClockONo);
                }

                if (m_ocaDeviceManagerProxy == null || isNewSessionId)
                {
                    // The device manager proxy takes only the session and no object number, so the
                    // validity checks above do not gate what it needs.
                    m_ocaDeviceManagerProxy = new OcaDeviceManagerProxy(SessionID);
                }
                if (m_ocaNetworkDanteProxy == null || isNewSessionId)
                {
                    m_ocaNetworkDanteProxy = new OcaNetworkDanteProxy(SessionID, deviceInfoEventArgs.OcaNetworkDanteONo);
                }
                if (m_omneoOcp1NetworkProxy == null || isNewSessionId)
                {
                    m_omneoOcp1NetworkProxy = new OmneoOcp1NetworkProxy(SessionID, deviceInfoEventArgs.OmneoOcp1NetworkONo);
                }
                if (m_ocaNetworkProxy == null || isNewSessionId)
                {
                    m_ocaNetworkProxy = new OcaNetworkProxy(SessionID, deviceInfoEventArgs.OcaNetworkONo);
                }
                result = true;
            }
            return result;
        }

        private bool AddReceiveChannelSubscription(OcaSessionID sessionId, ReceiveAudioChannelModel receiveChannel)
        {
            return m_omneoEventHandler.AddReceiveChannelSubscription(sessionId, receiveChannel);
        }

        /// <summary>
        /// Removes the event subscription of each channel in the list. It does nothing when there
        /// is no event handler or the list is null or empty.
        /// </summary>
        private void RemoveReceiveChannelsSubscription(List<ReceiveAudioChannelModel> receiveChannels)
        {
            if (m_omneoEventHandler != null && receiveChannels != null && receiveChannels.Count != 0)
            {
                foreach (ReceiveAudioChannelModel receiveChannel in receiveChannels)
                {
                    m_omneoEventHandler.RemoveReceiveChannelSubscription(receiveChannel);
                }
            }
        }

        private bool AddOmneoNetworkDanteSubscription()
        {
            return m_omneoEventHandler.AddOmneoNetworkDanteSubscription();
        }

        private void RemoveOmneoNetworkDanteSubscription()
        {
            if (m_omneoEventHandler != null)
            {
                m_omneoEventHandler.RemoveOmneoNetworkDanteSubscription();
            }
        }

        /// <summary>
        /// Returns true as soon as the rename is queued, not when the device accepts it. A rejected
        /// or empty name shows up only as a logged error from ExecuteChangeDeviceName.
        /// </summary>
        internal bool ChangeDeviceName(string name)
        {
            bool result = false;
            if (m_ocaDeviceManagerProxy != null)
            {
                EventDispatcher.Instance.DispatchEvent(new MethodToInvoke(ExecuteChangeDeviceName), new object[] { name });
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Runs from the dispatcher with the name as the single argument. It checks the device and
        /// proxy again at execution time, and it sends no empty name.
        /// </summary>
        void ExecuteChangeDeviceName(params object[] args)
        {
            var name = args[0] as String;
            if (!String.IsNullOrEmpty(name) && m_audioDevice != null && m_ocaDeviceManagerProxy != null)
            {
                OcaStatus ocaStatus = m_ocaDeviceManagerProxy.SetDeviceName(new OcaString(name));

                if (ocaStatus != OcaStatus.OK)
                {
                    OcfHostInterface.LogError("Could not change name of device {0} to {1}", m_audioDevice.Name, name);
                }
            }
            else
            {
                OcfHostInterface.LogError("Could not change name of device");
            }
        }

        /// <summary>
        /// Queues the rate change once the media clock proxy exists. The string is not checked
        /// here, so an unsupported value still returns true.
        /// </summary>
        internal bool ChangeDeviceSampleRate(string newSampleRate)
        {
            bool result = false;
            if (m_ocaMediaProxy != null)
            {
                EventDispatcher.Instance.DispatchEvent(new MethodToInvoke(ExecuteChangeDeviceSampleRate), new object[] { newSampleRate });
                result = true;
            }

            return result;
        }

        void ExecuteChangeDeviceSampleRate(params object[] args)
        {
            var newSampleRate = args[0] as String;
            if (!String.IsNullOrEmpty(newSampleRate) && m_audioDevice != null && m_ocaMediaProxy != null)
            {
                // Maps the text to a clock rate through the device's sample rate information. A
                // null result means the text matched no known rate, and that case is logged under
                // the "invalid value" message.
                OcaMediaClockRate ocaMediaClockRate = AudioDevice.SampleRateInformation.GetOcaSampleRate(newSampleRate);
                if (ocaMediaClockRate != null)
                {
                    OcaStatus ocaStatus = m_ocaMediaProxy.SetRate(ocaMediaClockRate);

                    if (ocaStatus != OcaStatus.OK)
                    {
                        OcfHostInterface.LogError("Could not change sample rate of device {0} to {1}", m_audioDevice.Name, newSampleRate);
                    }
                }
                else
                {
                    OcfHostInterface.LogError("Could not change sample rate of device {0} to invalid value {1}", m_audioDevice.Name, newSampleRate);
                }
            }
            else
            {
                OcfHostInterface.LogError("Could not change sample rate of device");
            }
        }

        /// <summary>
        /// Converts the domain mode to the OMNEO device type before dispatch, so the queued
        /// argument is already an OmneoDeviceType.
        /// </summary>
        internal bool ChangeDeviceNetworkMode(DeviceNetworkModeEnum mode)
        {
            bool result = false;
            var omneoDeviceType = DomainConverter.ToOmneoEnum(mode);
            if (m_omneoOcp1NetworkProxy != null)
            {
                EventDispatcher.Instance.DispatchEvent(new MethodToInvoke(ExecuteChangeDeviceNetworkMode), new object[] { omneoDeviceType });
                result = true;
            }
            return result;
        }

        void ExecuteChangeDeviceNetworkMode(params object[] args)
        {
            // Unboxes the value that ChangeDeviceNetworkMode queued. Any other argument type would
            // throw here.
            var newMode = (OmneoDeviceType)args[0];
            if (m_audioDevice != null && m_omneoOcp1NetworkProxy != null)
            {
                OcaStatus ocaStatus = m_omneoOcp1NetworkProxy.SetCurrentDeviceType(newMode);

                if (ocaStatus != OcaStatus.OK)
                {
                    OcfHostInterface.LogError("Could not change network mode of device {0} to {1}", m_audioDevice.Name, newMode.ToString());
                }
            }
            else
            {
                OcfHostInterface.LogError("Could not change network mode");
            }
        }

        /// <summary>
        /// Queues a receive latency change. The float is passed boxed and converted only when the
        /// queued method runs.
        /// </summary>
        internal bool ChangeDeviceLatency(float latency)
        {
            bool result = false;
            if (m_ocaNetworkDanteProxy != null)
            {
                EventDispatcher.Instance.DispatchEvent(new MethodToInvoke(ExecuteChangeDeviceLatency), new object[] { latency });
                result = true;
            }
            return result;
        }

        void ExecuteChangeDeviceLatency(params object[] args)
        {
            var latency = (float)args[0];

            OcaTimeInterval ocaNewLatency;

            // Formats the float and parses it back with the current culture, so the decimal
            // separator written and the one read match. Parsing failure skips the remote call and
            // logs the raw value.
            if (OcaTimeInterval.TryParse(latency.ToString(), System.Globalization.CultureInfo.CurrentCulture, out ocaNewLatency))
            {
                if (m_audioDevice != null && m_ocaNetworkDanteProxy != null)
                {
                    OcaStatus ocaStatus = m_ocaNetworkDanteProxy.SetRxLatency(ocaNewLatency);

                    if (ocaStatus != OcaStatus.OK)
                    {
                        OcfHostInterface.LogError("Could not change latency of device {0} to {1}", m_audioDevice.Name, ocaNewLatency.ToString());
                    }
                }
                else
                {
                    OcfHostInterface.LogError("Could not change latency of device");
                }
            }
            else
            {
                OcfHostInterface.LogError("Could not change latency of device {0}, invalid latency value {1}", m_audioDevice.Name, latency.ToString());
            }
        }

        /// <summary>
        /// Converts each non-null model into a protocol interface ID, using the interface cache
        /// that GetNetworkInterfaces fills, so that read is expected to have run first. Null
        /// entries are skipped and only the list that remains is sent.
        /// </summary>
        internal bool ChangeDeviceIpSettings(List<DeviceNetworkInterfaceModel> networkSettings)
        {
            bool result = false;
            if (m_ocaNetworkProxy != null)
            {
                var networkSystemInterfaces = new List<OcaNetworkSystemInterfaceID>();
                foreach (DeviceNetworkInterfaceModel networkSetting in networkSettings)
                {
                    if (networkSetting != null)
                    {
                        networkSystemInterfaces.Add(DtoNetworkInterface.ConvertToOcpNetworkSystemInterfaceID(networkSetting, m_ocp1NetworkSysteminterfaces));
                    }
                }

                EventDispatcher.Instance.DispatchEvent(new MethodToInvoke(ExecuteChangeDeviceIpSettings), new object[] { networkSystemInterfaces });
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Sends the whole interface list in one SetSystemInterfaces call. The device gets either
        /// all the new settings or the failure is logged.
        /// </summary>
        void ExecuteChangeDeviceIpSettings(params object[] args)
        {
            var networkSystemInterfaces = args[0] as List<OcaNetworkSystemInterfaceID>;
            if (networkSystemInterfaces != null && m_audioDevice != null && m_ocaNetworkProxy!= null)
            {
                OcaStatus ocaStatus = m_ocaNetworkProxy.SetSystemInterfaces(networkSystemInterfaces);

                if (ocaStatus != OcaStatus.OK)
                {
                    OcfHostInterface.LogError("Could not change IP settings of device {0}", m_audioDevice.Name);
                }
            }
            else
            {
                OcfHostInterface.LogError("Could not change IP settings");
            }
        }

        /// <summary>
        /// Queues a device reset with no arguments and returns true whenever the device manager
        /// proxy exists.
        /// </summary>
        internal bool ResetDevice()
        {
            bool result = false;
            if (m_ocaDeviceManagerProxy != null)
            {
                EventDispatcher.Instance.DispatchEvent(new MethodToInvoke(ExecuteResetDevice), null);
                result = true;
            }

            return result;
        }

        /// <summary>
        /// First stores a fresh reset key on the device together with the reset port, then sends
        /// the reset message carrying that key. A reset is only sent when the device reports OK for
        /// the key.
        /// </summary>
        private void ExecuteResetDevice(params object[] args)
        {
            if (m_audioDevice != null && m_ocaDeviceManagerProxy != null)
            {
                // A fresh key per reset, so no key known in advance can reset the device.
                var resetKey = new byte[MelriRiaConstants.RESETKEY.Length];
                using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create())
                {
                    rng.GetBytes(resetKey);
                }
                var ocaResetKey = new OcaBlobFixedLen(OcaDeviceManager.ResetKeyLength, resetKey);
                var anyIp = new Ocp1NetworkAddress(new OcaString("0.0.0.0"), MelriRiaConstants.RESETPORT);
                OcaStatus ocaStatusAddress = m_ocaDeviceManagerProxy.SetResetKey(ocaResetKey, anyIp);

                if (ocaStatusAddress == OcaStatus.OK)
                {
                    // The reset message is sent three times in a row, with no status checked
                    // between sends.
                    for (var i = 0; i < 3; i++)
                    {
                        ((Ixdalin.Omneo.OmneoOcp1Network)DeviceManager.Instance.Network).SendResetMessageToDevice(SessionID, MelriRiaConstants.RESETPORT, ocaResetKey);
                    }
                }
                else
                {
                    OcfHostInterface.LogError("Could not set the reset key of device {0}", m_audioDevice.Name);
                }
            }
            else
            {
                OcfHostInterface.LogError("Could not reset device");
            }
        }

        /// <summary>
        /// On success the caller's list is replaced with a new list of modes mapped to the domain
        /// enum. On failure the list is cleared in place, so the caller must pass a non-null list.
        /// </summary>
        private bool GetAvailableNetworkModes(ref List<DeviceNetworkModeEnum> networkModes)
        {
            var result = true;

            ReadOnlyCollection<OmneoDeviceType> availableDeviceTypes;
            OcaStatus ocaStatus = m_omneoOcp1NetworkProxy.GetAvailableDeviceTypes(out availableDeviceTypes);

            if (ocaStatus == OcaStatus.OK)
            {
                networkModes = new List<DeviceNetworkModeEnum>(availableDeviceTypes.Select(x => DomainConverter.ToDomainEnum(x)));
            }
            else
            {
                OcfHostInterface.LogError("Could not retrieve network modes of device {0}", m_audioDevice.Name);
                networkModes.Clear();
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Falls back to DeviceNetworkModeEnum.Auto when the read fails, so a false result still
        /// leaves a defined value.
        /// </summary>
        private bool GetCurrentDeviceNetworkMode(out DeviceNetworkModeEnum networkMode)
        {
            var result = true;

             OmneoDeviceType currentDeviceType;
            OcaStatus ocaStatus = m_omneoOcp1NetworkProxy.GetCurrentDeviceType(out currentDeviceType);

            if (ocaStatus == OcaStatus.OK)
            {
                networkMode = DomainConverter.ToDomainEnum(currentDeviceType);
            }
            else
            {
                OcfHostInterface.LogError("Could not retrieve current device network mode");
                networkMode = DeviceNetworkModeEnum.Auto;
                result = false;
            }

            return result;
        }

        /// <summary>
        /// On failure the rate is whatever the proxy wrote to the out parameter. Callers should
        /// rely on the bool rather than the value.
        /// </summary>
        private bool GetCurrentSampleRate(out OcaMediaClockRate sampleRate)
        {
            var result = true;

            OcaStatus ocaStatus = m_ocaMediaProxy.GetRate(out sampleRate);

            if (ocaStatus != OcaStatus.OK)
            {
                OcfHostInterface.LogError("Could not retrieve current sample rates");
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Same pattern as GetAvailableNetworkModes: a fresh list on success, the caller's list
        /// cleared on failure.
        /// </summary>
        private bool GetSupportedClockRates(ref List<OcaMediaClockRate> supportedClockRates)
        {
            var result = true;

            ReadOnlyCollection<OcaMediaClockRate> supportedRates;
            OcaStatus ocaStatus = m_ocaMediaProxy.GetSupportedRates(out supportedRates);

            if (ocaStatus == OcaStatus.OK)
            {
                supportedClockRates = supportedRates.ToList();
            }
            else
            {
                OcfHostInterface.LogError("Could not retrieve supported sample rates");
                supportedClockRates.Clear();
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Reads the system interfaces and, under a lock on the cache, rebuilds both the private
        /// cache and the caller's domain list from the same items. Their entries therefore stay
        /// paired in the same order.
        /// </summary>
        private bool GetNetworkInterfaces(ref List<DeviceNetworkInterfaceModel> networkInterfaces)
        {
            var result = true;

            ReadOnlyCollection<OcaNetworkSystemInterfaceID> systemInterfaces;
            OcaStatus ocaStatus = m_ocaNetworkProxy.GetSystemInterfaces(out systemInterfaces);

            // The remote call is made before the lock is taken, so the lock is held only while the
            // two lists are rewritten.
            lock (m_ocp1NetworkSysteminterfaces)
            {
                if (ocaStatus == OcaStatus.OK)
                {

                    m_ocp1NetworkSysteminterfaces.Clear();
                    networkInterfaces.Clear();
                    foreach (var item in systemInterfaces)
                    {
                        // The cache stores the protocol form of each interface, and
                        // ChangeDeviceIpSettings converts models back against these entries.
                        Ocp1NetworkSystemInterfaceID ocp1NetworkSystemInterfaceID = Ocp1NetworkSystemInterfaceID.CreateFromBase(item);
                        m_ocp1NetworkSysteminterfaces.Add(ocp1NetworkSystemInterfaceID);
                        networkInterfaces.Add(DtoNetworkInterface.ConvertToDomain(ocp1NetworkSystemInterfaceID));
                    }
                }
                else
                {
                    OcfHostInterface.LogError("Could not retrieve network interfaces");
                    // Clearing the cache on failure means a later IP change has no entries to
                    // convert against until a read succeeds.
                    m_ocp1NetworkSysteminterfaces.Clear();
                    networkInterfaces.Clear();
                    result = false;
                }
            }
            return result;
        }

        #endregion

    }
}
