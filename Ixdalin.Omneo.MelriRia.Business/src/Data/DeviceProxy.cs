/*
 * Wraps one networked audio device, reached either through OMNEO/OCA proxies or through a
 * Dante-only node, and sends setup, channel lookup and flow creation to whichever transport is
 * present. Initialize or UpdateDeviceData takes a discovery event-args object, picks the OMNEO or
 * Dante branch by its runtime type, and fills in the device state. Terminate tears that state back
 * down. Channel lookups search the RxChannels and TxChannels lists of the current AudioDeviceModel
 * and return null while no model is loaded. Flow creation on the OMNEO proxy is a Begin/End pair,
 * while the Dante node path does all its work in the Begin call.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Ixdalin.Omneo.DataTypes;
using Ixdalin.Omneo.DataTypes.Network;
using Ixdalin.Omneo.HostInterface.Interfaces;
using Ixdalin.Omneo.MelriRia.Domain.EventArgs;
using Ixdalin.Omneo.MelriRia.Domain.Models;
using Ixdalin.Omneo.MelriRia.Domain.Enums;
using Ixdalin.Omneo.MelriRia.Business.Helpers.Converters;

using Oca;
using Oca.HostInterface.Interfaces;
using Oca.Ocp1;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies;
using Oca.Occ.Proxies.Agents;
using Oca.Occ.Proxies.Managers;
using Oca.Occ.DataTypes;
using Ixdalin.Omneo.MelriRia.Business.Data.EventHandler;

namespace Ixdalin.Omneo.MelriRia.Business.Data
{
    public partial class DeviceProxy : IDisposable
    {
        #region Constants
        private const int WAIT_TIMEOUT = 3000;
        #endregion

        #region Variables
        private OcaSessionID m_sessionID = OcaSessionID.Invalid;
        private OcaONo m_remoteNetworkDanteONo = OcaONo.Invalid;
        private AudioDeviceModel m_audioDevice;
        /// <summary>
        /// Guards lifecycle state (Terminate, IsInitialized, RemoveSubDeviceType). Lock and Unlock
        /// expose it to callers, so outside code can hold it across several calls.
        /// </summary>
        private object m_deviceLocker = new Object();
        private DeviceTypes m_preferredDeviceType;
        /// <summary>
        /// Which transports the device currently has. DeviceTypes.None means nothing is attached:
        /// IsInitialized returns false and HasDeviceCompletelyRemoved returns true.
        /// </summary>
        private DeviceTypes m_consolidatedDeviceTypes;
        /// <summary>
        /// Starts as Dante32. The flow methods below do not read it; they pass a fixed Dante24
        /// encoding.
        /// </summary>
        private DanteEncoding m_danteEncoding = DanteEncoding.Dante32;
        private OmneoDanteNode m_danteNode;
        private OmneoNetworkDanteProxy m_omneoNetworkDanteProxy;
        private OcaMediaClockProxy m_ocaMediaProxy;
        private OcaDeviceManagerProxy m_ocaDeviceManagerProxy;
        private OcaNetworkDanteProxy m_ocaNetworkDanteProxy;
        private OmneoOcp1NetworkProxy m_omneoOcp1NetworkProxy;
        private OcaNetworkProxy m_ocaNetworkProxy;
        /// <summary>
        /// Created once with the instance and returned as the same list object by
        /// Ocp1NetworkSysteminterfaces, so callers see and can change its live contents.
        /// </summary>
        private List<Ocp1NetworkSystemInterfaceID> m_ocp1NetworkSysteminterfaces = new List<Ocp1NetworkSystemInterfaceID>();
        private OmneoAudioDeviceEventHandler m_omneoEventHandler;
        private OmneoDanteNodeEventHandler m_omneoDanteNodeEventHandler;
        private string m_hostName;
        /// <summary>
        /// Cleared to null by Terminate together with the other per-session references.
        /// </summary>
        private Ocp1ServiceBrowser m_danteOnlyDeviceServiceBrowserReference;
        #endregion

        #region Internal Properties
        /// <summary>
        /// Gets the Dante Node in charge of driving the device
        /// </summary>
        internal OmneoDanteNode DanteNode
        {
            get
            {
                return m_danteNode;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the session ID of the device
        /// </summary>
        public OcaSessionID SessionID
        {
            get
            {
                return m_sessionID;
            }
        }

        /// <summary>
        /// Publicly settable. Terminate resets it to OcaONo.Invalid, so callers must set it again
        /// after a re-initialization.
        /// </summary>
        public OcaONo RemoteNetworkDanteONo
        {
            get
            {
                return m_remoteNetworkDanteONo;
            }
            set
            {
                m_remoteNetworkDanteONo = value;
            }
        }

        public DeviceTypes PreferredDeviceType
        {
            get
            {
                return m_preferredDeviceType;
            }
        }

        public DanteEncoding DanteEncoding
        {
            get
            {
                return m_danteEncoding;
            }
        }

        public AudioDeviceModel AudioDevice
        {
            get
            {
                return m_audioDevice;
            }
        }

        public string HostName
        {
            get
            {
                return m_hostName;
            }
        }

        /// <summary>
        /// Returns the field itself rather than a copy, so changes made through it affect this
        /// proxy's list.
        /// </summary>
        public List<Ocp1NetworkSystemInterfaceID> Ocp1NetworkSysteminterfaces
        {
            get
            {
                return m_ocp1NetworkSysteminterfaces;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Create a new instance of <see cref="DeviceProxy"/>
        /// </summary>
        public DeviceProxy()
            : base()
        {
            // Both event handlers are built once here with a back-reference to this proxy.
            // Terminate only calls TerminateOcaEventHandler and never replaces them, so the same
            // handler objects are reused across Initialize/Terminate cycles.
            m_omneoEventHandler = new OmneoAudioDeviceEventHandler(this);
            m_omneoDanteNodeEventHandler = new OmneoDanteNodeEventHandler(this);
        }
        #endregion

        #region Event
        /// <summary>
        /// Event raised when an OMNEO response was received for the new OMNEO IP based network Proxy
        /// </summary>
        public event EventHandler<ResponseReceivedEventArgs> CommandResponseReceived;
        #endregion

        #region Methods
        /// <summary>
        /// Returns true only when the branch chosen by the runtime type of deviceInfo succeeded. An
        /// args object that is neither OMNEO nor Dante yields false, and any exception is logged
        /// and turned into false rather than passed to the caller. A null argument is the one case
        /// that throws.
        /// </summary>
        public bool Initialize(DeviceInfoEventArgs deviceInfo)
        {
            if (null == deviceInfo)
            {
                throw new ArgumentNullException("deviceInfo");
            }
            bool isInitialized = true;
            // Both casts are tried. If deviceInfo is of both derived types, the OMNEO branch wins
            // for setup, but the second pass below can still apply the Dante update.
            DanteDeviceInfoEventArgs danteDeviceInfo = deviceInfo as DanteDeviceInfoEventArgs;
            OmneoDeviceInfoEventArgs omneoDeviceInfo = deviceInfo as OmneoDeviceInfoEventArgs;
            try
            {
                if (omneoDeviceInfo != null)
                {
                    // The OCA event handler is started before SetOmneoData is called; if
                    // SetOmneoData fails, the handler is stopped again so that no half-set-up
                    // OMNEO session stays active.
                    isInitialized = InitializeOcaEventHandler(deviceInfo.Service.Name);
                    if (isInitialized)
                    {
                        if (!SetOmneoData(omneoDeviceInfo))
                        {
                            TerminateOcaEventHandler();
                            isInitialized = false;
                        }
                        else
                        {
                            m_hostName = deviceInfo.Service.HostName;
                        }
                    }
                    else
                    {
                        // No cleanup runs here because the handler never started; the host name
                        // stays unchanged and false is returned.
                        OcfHostInterface.LogError("Unable to initialize the OCA event handler for device {0}", new object[] { deviceInfo.Service.Name });
                    }
                }
                else if (danteDeviceInfo != null)
                {
                    if (!SetDanteData(danteDeviceInfo))
                    {
                        isInitialized = false;
                    }
                    else
                    {
                        m_hostName = deviceInfo.Service.HostName;
                    }
                }
                else
                {
                    isInitialized = false;
                }

                // A second pass runs only after setup succeeded. For each transport that
                // ContainsType reports and whose args were given, the matching Update method
                // applies the rest of the discovery data.
                if (isInitialized)
                {
                    if ((null != omneoDeviceInfo) && (ContainsType(DeviceTypes.Omneo)))
                    {
                        UpdateOmneoData(omneoDeviceInfo);
                        // Set again after UpdateOmneoData, so the OMNEO host name is the final
                        // value whenever this branch runs.
                        m_hostName = deviceInfo.Service.HostName;
                    }
                    if ((null != danteDeviceInfo) && (ContainsType(DeviceTypes.Dante)))
                    {
                        UpdateDanteData(danteDeviceInfo);
                    }
                }
            }
            catch (Exception)
            {
                // deviceInfo.Service.Name is read again here, so this line itself can throw if the
                // exception came from a missing Service.
                OcfHostInterface.LogError("Device {0} lost while initializing", new object[] { deviceInfo.Service.Name });
                isInitialized = false;
            }
            return isInitialized;
        }

        /// <summary>
        /// Reads m_consolidatedDeviceTypes under m_deviceLocker. Any value other than None counts
        /// as initialized, whichever transport it is.
        /// </summary>
        public bool IsInitialized()
        {
            bool isInitialized = false;

            lock (m_deviceLocker)
            {
                isInitialized = DeviceTypes.None != m_consolidatedDeviceTypes;
            }
            return isInitialized;
        }

        /// <summary>
        /// Cleanup order inside the lock: stop the OCA event handler, detach the OMNEO network
        /// proxy, detach the Dante node, then reset the session fields to their invalid/null
        /// defaults.
        /// </summary>
        public void Terminate()
        {
            lock (m_deviceLocker)
            {
                TerminateOcaEventHandler();

                if (null != m_omneoNetworkDanteProxy)
                {
                    // Unsubscribing before Dispose means OnOmneoProxyResponseReceived is no longer
                    // attached to this proxy instance once it is disposed.
                    m_omneoNetworkDanteProxy.ResponseReceived -= OnOmneoProxyResponseReceived;
                    m_omneoNetworkDanteProxy.Dispose();
                    m_omneoNetworkDanteProxy = null;
                }

                DetachDanteNode();

                m_sessionID = OcaSessionID.Invalid;
                m_remoteNetworkDanteONo = OcaONo.Invalid;
                // After this, every Find* channel lookup returns null, because each one checks
                // m_audioDevice first.
                m_audioDevice = null;
                m_danteOnlyDeviceServiceBrowserReference = null;
            }
        }

        /// <summary>
        /// Monitor.Enter is re-entrant, so a thread holding this lock can still call Terminate,
        /// IsInitialized or RemoveSubDeviceType. Each Lock must be matched by an Unlock on the same
        /// thread, or Monitor.Exit throws SynchronizationLockException.
        /// </summary>
        public void Lock()
        {
            Monitor.Enter(m_deviceLocker);
        }

        public void Unlock()
        {
            Monitor.Exit(m_deviceLocker);
        }
        #endregion

        #region Channels Management
        private object m_receiveChannelsLocker = new Object();

        /// <summary>
        /// Linear scan comparing Guid ReferenceId values. Returns the first match, or null when
        /// there is no audio device or no channel matches.
        /// </summary>
        public ReceiveAudioChannelModel FindReceiveChannelById(Guid channelReferenceId)
        {
            ReceiveAudioChannelModel foundChannel = null;
            lock (m_receiveChannelsLocker)
            {
                if (null != m_audioDevice)
                {
                    foreach (ReceiveAudioChannelModel channel in m_audioDevice.RxChannels)
                    {
                        if (channel.ReferenceId.Equals(channelReferenceId))
                        {
                            foundChannel = channel;
                            break;
                        }
                    }
                }
            }
            return foundChannel;
        }

        public ReceiveAudioChannelModel FindReceiveChannelByMediaPortNo(OcaONo mediaPortONo)
        {
            ReceiveAudioChannelModel foundChannel = null;
            lock (m_receiveChannelsLocker)
            {
                if (null != m_audioDevice)
                {
                    // List.Find returns the first channel whose ONo equals mediaPortONo, or null
                    // when none does.
                    foundChannel = m_audioDevice.RxChannels.Find(x => x.ONo == mediaPortONo);
                }
            }
            return foundChannel;
        }

        public ReceiveAudioChannelModel FindReceiveChannelByPosition(ushort channelPosition)
        {
            ReceiveAudioChannelModel foundChannel = null;
            lock (m_transmitChannelsLocker)
            {
                if (null != m_audioDevice)
                {
                    // Matches the first receive channel with the given ChannelPosition; returns
                    // null when no model is loaded or no channel matches.
                    foundChannel = m_audioDevice.RxChannels.Find(x => x.ChannelPosition == channelPosition);
                }
            }
            return foundChannel;
        }

        private object m_transmitChannelsLocker = new Object();

        public TransmitAudioChannelModel FindTransmitChannelById(Guid channelReferenceId)
        {
            TransmitAudioChannelModel foundChannel = null;
            lock (m_transmitChannelsLocker)
            {
                if (null != m_audioDevice)
                {
                    foreach (TransmitAudioChannelModel channel in m_audioDevice.TxChannels)
                    {
                        if (channel.ReferenceId.Equals(channelReferenceId))
                        {
                            foundChannel = channel;
                            break;
                        }
                    }
                }
            }
            return foundChannel;
        }

        public TransmitAudioChannelModel FindTransmitChannelByMediaPortNo(OcaONo mediaPortONo)
        {
            TransmitAudioChannelModel foundChannel = null;
            lock (m_transmitChannelsLocker)
            {
                if (null != m_audioDevice)
                {
                    foundChannel = m_audioDevice.TxChannels.Find(x => x.ONo == mediaPortONo);
                }
            }
            return foundChannel;
        }

        public TransmitAudioChannelModel FindTransmitChannelByPosition(ushort channelPosition)
        {
            TransmitAudioChannelModel foundChannel = null;
            lock (m_transmitChannelsLocker)
            {
                if (null != m_audioDevice)
                {
                    foundChannel = m_audioDevice.TxChannels.Find(x => x.ChannelPosition == channelPosition);
                }
            }
            return foundChannel;
        }

        /// <summary>
        /// Compares with Label.Equals, so the match is case- and culture-exact, and every transmit
        /// channel must have a non-null Label for the search to finish.
        /// </summary>
        public TransmitAudioChannelModel FindTransmitChannelByLabel(string label)
        {
            TransmitAudioChannelModel foundChannel = null;
            lock (m_transmitChannelsLocker)
            {
                if (null != m_audioDevice)
                {
                    foundChannel = m_audioDevice.TxChannels.Find(x => x.Label.Equals(label));
                }
            }
            return foundChannel;
        }
        #endregion

        #region Update Device Data
        /// <summary>
        /// Refreshes an already known device from new discovery data. Unlike Initialize, it does
        /// not check ContainsType, returns nothing, and logs and swallows every exception. An
        /// update failure on the OMNEO side also stops the event handler.
        /// </summary>
        public void UpdateDeviceData(DeviceInfoEventArgs deviceInfo)
        {
            if (null == deviceInfo)
            {
                throw new ArgumentNullException("deviceInfo");
            }
            DanteDeviceInfoEventArgs danteDeviceInfo = deviceInfo as DanteDeviceInfoEventArgs;
            OmneoDeviceInfoEventArgs omneoDeviceInfo = deviceInfo as OmneoDeviceInfoEventArgs;
            try
            {
                if (null != omneoDeviceInfo)
                {
                    // Called on each OMNEO update, so the OCA event handler can be started for a
                    // device whose earlier setup failed or was torn down.
                    if (InitializeOcaEventHandler(deviceInfo.Service.Name))
                    {
                        if (!UpdateOmneoData(omneoDeviceInfo))
                        {
                            OcfHostInterface.LogError("UpdateDeviceData: unable to update the OMNEO data for device {0}", new object[] { deviceInfo.Service.Name });
                            TerminateOcaEventHandler();
                        }
                        else
                        {
                            m_hostName = deviceInfo.Service.HostName;
                        }
                    }
                    else
                    {
                        OcfHostInterface.LogError("UpdateDeviceData: unable to initialize the OCA event handler for device {0}", new object[] { deviceInfo.Service.Name });
                    }
                }
                else if (null != danteDeviceInfo)
                {
                    // The result of UpdateDanteData is not checked, and the host name is not
                    // refreshed on this path.
                    UpdateDanteData(danteDeviceInfo);
                }
            }
            catch (Exception)
            {
                OcfHostInterface.LogError("Device {0} lost while updating", new object[] { deviceInfo.Service.Name });
            }
        }
        #endregion

        #region Remove Sub Device
        /// <summary>
        /// For a Dante removal, network and receive-channel subscriptions are dropped before
        /// RemoveDevice changes the device state. That branch reads AudioDevice.RxChannels, so it
        /// needs a loaded audio model.
        /// </summary>
        public void RemoveSubDeviceType(DeviceTypes deviceType)
        {
            lock (m_deviceLocker)
            {
                if (DeviceTypes.Dante == deviceType)
                {
                    RemoveOmneoNetworkDanteSubscription();
                    RemoveReceiveChannelsSubscription(AudioDevice.RxChannels);
                }
                RemoveDevice(deviceType);
            }
        }
        #endregion

        #region HasDeviceCompletelyRemoved
        /// <summary>
        /// The same test as IsInitialized, negated; true once no transport type remains.
        /// </summary>
        public bool HasDeviceCompletelyRemoved()
        {
            return (DeviceTypes.None == m_consolidatedDeviceTypes);
        }
        #endregion

        #region IsSampleRateCompatible
        public bool IsSampleRateCompatible(DeviceProxy otherDevice)
        {
            if (null == otherDevice)
            {
                throw new ArgumentNullException("otherDevice");
            }
            if (null == otherDevice.AudioDevice)
            {
                throw new ArgumentNullException("otherDevice.AudioDevice");
            }
            // Rates count as equal when they differ by less than 0.01. For example, 48000 against
            // 48000.005 gives a difference of 0.005, so the result is true; 44100 against 48000
            // gives 3900, so it is false. The current device's AudioDevice must also be set.
            return (Math.Abs(AudioDevice.SampleRateInformation.GetSampleRate() - otherDevice.AudioDevice.SampleRateInformation.GetSampleRate()) < 0.01f);
        }
        #endregion

        #region Connection Methods
        /// <summary>
        /// Builds a flow whose transmit and receive sides are both on this device. The OMNEO proxy
        /// is preferred when present; otherwise the Dante node is used. Both channel sets must
        /// match the chosen transport, or the method logs the mismatch and returns false with
        /// handle 0.
        /// </summary>
        public bool BeginCreateLocalFlow(RxChannelsModel rxChannels, TxChannelsModel txChannels, out OcaUint32 handle)
        {
            if (null == rxChannels)
            {
                throw new ArgumentNullException("rxChannels");
            }
            if (null == txChannels)
            {
                throw new ArgumentNullException("txChannels");
            }
            bool success = false;
            handle = 0;
            if (null != m_omneoNetworkDanteProxy)
            {
                if ((txChannels.IsOmneo) && (rxChannels.IsOmneo))
                {

                    // The OMNEO request is asynchronous. Pass the handle returned here to
                    // EndCreateLocalFlow to get the flow ID. The channel count comes from the
                    // transmit port list, and the sample rate from this device's current rate.
                    success = m_omneoNetworkDanteProxy.BeginCreateLocalFlow(OmneoEncoding.Dante24,                  // Encoding
                                                                            (ushort)txChannels.OmneoObjects.Count,  // NumberOfChannels
                                                                            rxChannels.ChannelsPerSlot,             // ChannelsPerSlot
                                                                            txChannels.OmneoObjects,                // PortsInput
                                                                            rxChannels.OmneoObjects,                // PortsOutput
                                                                            AudioDevice.SampleRateInformation.GetOcaNominalRate(),  // SampleRate
                                                                            out handle,
                                                                            IntPtr.Zero);
                }
                else
                {
                    OcfHostInterface.LogError("DeviceProxy says OMNEO but TxChannels and/or RxChannels says DANTE");
                }
            }
            else if (null != m_danteNode)
            {
                if ((!txChannels.IsOmneo) && (!rxChannels.IsOmneo))
                {
                    // Only the first channel of each list is used here. Both lists must be
                    // non-empty, or indexing element 0 throws, and the catch-all is not present in
                    // this method.
                    List<ushort> txDanteChannels = txChannels.DanteChannels;
                    List<ushort> rxDanteChannels = rxChannels.DanteChannels;

                    // The source is named by the zero-based transmit channel index plus one,
                    // padded to two digits. Index 0 gives "01@.", and index 11 gives "12@.".
                    String destination = String.Format("{0:D2}@.", txDanteChannels[0] + 1);
                    // On the Dante path the result is final and handle stays 0, so there is no End
                    // call to make.
                    success = m_danteNode.StartReceiving(rxDanteChannels[0], destination);
                }
                else
                {
                    OcfHostInterface.LogError("DeviceProxy says DANTE but TxChannels and/or RxChannels says OMNEO");
                }
            }
            else
            {
                OcfHostInterface.LogError("(null == m_omneoNetworkDanteProxy) && (null == m_danteNode)");
            }
            return success;
        }

        /// <summary>
        /// Only completes requests made through the OMNEO proxy. When only a Dante node is
        /// attached, it returns false with flowId 0.
        /// </summary>
        public bool EndCreateLocalFlow(OcaUint32 handle, out OcaUint16 flowId)
        {
            bool success = false;
            flowId = 0;
            if (null != m_omneoNetworkDanteProxy)
            {
                OcaStatus status = m_omneoNetworkDanteProxy.EndCreateLocalFlow(handle, out flowId);
                if (OcaStatus.OK != status)
                {
                    OcfHostInterface.LogError("EndCreateSourceFlow returns {0}", new object[] { status });
                }
                else
                {
                    success = true;
                }
            }
            return success;
        }

        /// <summary>
        /// Creates a transmit flow from txChannels to one remote destination and port. The latency
        /// is in microseconds: it is converted to an OCA time interval for OMNEO and passed as-is
        /// as the Dante pull-ahead.
        /// </summary>
        public bool BeginCreateSourceFlow(String destination, UInt16 port, TxChannelsModel txChannels, UInt32 latency, out OcaUint32 handle)
        {
            if (null == txChannels)
            {
                throw new ArgumentNullException("txChannels");
            }
            bool success = false;
            handle = 0;
            if (null != m_omneoNetworkDanteProxy)
            {
                if (txChannels.IsOmneo)
                {
                    var portsInput = txChannels.OmneoObjects;
                    List<OmneoNetworkAddress> outputs = new List<OmneoNetworkAddress>();
                    OcaString destinationString = new OcaString(destination);
                    OmneoNetworkAddress address = new OmneoNetworkAddress(destinationString, port);
                    // Exactly one output address is sent, built from the destination string and
                    // port.
                    outputs.Add(address);

                    // The request is asynchronous; finish it with EndCreateSourceFlow using the
                    // returned handle.
                    success = m_omneoNetworkDanteProxy.BeginCreateSourceFlow(OmneoEncoding.Dante24,         // Encoding
                                                                             (ushort)portsInput.Count,      // NumberOfChannels
                                                                             portsInput,                    // PortsInput
                                                                             AudioDevice.SampleRateInformation.GetOcaNominalRate(),     // SampleRate
                                                                             ConversionHelper.MicrosecondsToOcaTimeInterval(latency),   // Latency
                                                                             outputs,                       // Outputs
                                                                             out handle,
                                                                             IntPtr.Zero);
                }
                else
                {
                    OcfHostInterface.LogError("DeviceProxy says OMNEO but TxChannels says DANTE");
                }
            }
            else if (null != m_danteNode)
            {
                if (!txChannels.IsOmneo)
                {
                    var channels = txChannels.DanteChannels;
                    var destinations = new List<string>() { destination };
                    var ports = new List<ushort>() { port };
                    // The Dante node reports a flow ID and a per-channel error count, but only its
                    // boolean result is returned to the caller; both out values are dropped.
                    ushort flowId;
                    ushort numErrors;

                    // The sample rate is read in the Dante format from the same
                    // SampleRateInformation used on the OMNEO path, so both paths follow the
                    // device's current rate.
                    success = m_danteNode.CreateSourceFlow(DanteEncoding.Dante24,   // encoding
                                                            AudioDevice.SampleRateInformation.GetDanteSampleRate(),  // sampleRate
                                                            latency,        // pullAheadInMicroseconds
                                                            (ushort)channels.Count, // numberOfChannels
                                                            new System.Collections.ObjectModel.ReadOnlyCollection<ushort>(channels),    // sourceChannels
                                                            new System.Collections.ObjectModel.ReadOnlyCollection<String>(destinations),    // destinations
                                                            new System.Collections.ObjectModel.ReadOnlyCollection<ushort>(ports),    // destinationPorts
                                                            out flowId,     // flowIdentifier
                                                            out numErrors       // numberOfPerChannelErrors
                                                      );
                }
                else
                {
                    OcfHostInterface.LogError("DeviceProxy says DANTE but TxChannels says OMNEO");
                }
            }
            else
            {
                OcfHostInterface.LogError("(null == m_omneoNetworkDanteProxy) && (null == m_danteNode)");
            }
            return success;
        }

        /// <summary>
        /// Completes a BeginCreateSourceFlow request on the OMNEO proxy. Any status other than OK
        /// is logged, and the method returns false with flowId 0.
        /// </summary>
        public bool EndCreateSourceFlow(OcaUint32 handle, out OcaUint16 flowId)
        {
            bool success = false;
            flowId = 0;
            if (null != m_omneoNetworkDanteProxy)
            {
                OcaStatus status = m_omneoNetworkDanteProxy.EndCreateSourceFlow(handle, out flowId);
                if (OcaStatus.OK != status)
                {
                    OcfHostInterface.LogError("EndCreateSourceFlow returns {0}", new object[] { status });
                }
                else
                {
                    success = true;
                }
            }
            return success;
        }

        /// <summary>
        /// Creates a receive flow on rxChannels fed from one remote source address and port; the
        /// latency is handled as in BeginCreateSourceFlow. The channel count is taken from
        /// ChannelsPerSlot.Count, not from the size of the port list.
        /// </summary>
        public bool BeginCreateSinkFlow(String destination, UInt16 port, RxChannelsModel rxChannels, UInt32 latency, out OcaUint32 handle)
        {
            if (null == rxChannels)
            {
                throw new ArgumentNullException("rxChannels");
            }
            bool success = false;
            handle = 0;
            if (null != m_omneoNetworkDanteProxy)
            {
                if (rxChannels.IsOmneo)
                {
                    // A single source address, from the destination and port arguments, is the
                    // only entry in the sources list.
                    List<OmneoNetworkAddress> sources = new List<OmneoNetworkAddress>();

                    OcaString destinationString = new OcaString(destination);
                    OmneoNetworkAddress address = new OmneoNetworkAddress(destinationString, port);
                    sources.Add(address);

                    // The request is asynchronous. This file has no matching End method for sink
                    // flows, so completing it with the handle is left to other code.
                    success = m_omneoNetworkDanteProxy.BeginCreateSinkFlow(OmneoEncoding.Dante24,      // Encoding
                                                                            (ushort)rxChannels.ChannelsPerSlot.Count,   // NumberOfChannels
                                                                            rxChannels.ChannelsPerSlot,     // ChannelsPerSlot
                                                                            rxChannels.OmneoObjects,        // Ports
                                                                            AudioDevice.SampleRateInformation.GetOcaNominalRate(),  // SampleRate
                                                                            ConversionHelper.MicrosecondsToOcaTimeInterval(latency),    // Latency,
                                                                            sources,            // Sources
                                                                            out handle,
                                                                            IntPtr.Zero);
                }
                else
                {
                    OcfHostInterface.LogError("DeviceProxy says OMNEO but TxChannels says DANTE");
                }
            }
            else if (null != m_danteNode)
            {
                if (!rxChannels.IsOmneo)
                {
                    // The same count rule as the OMNEO branch: the number of channels is the
                    // ChannelsPerSlot count, while the channel list itself comes from
                    // DanteChannels.
                    var numberOfChannels = (ushort)rxChannels.ChannelsPerSlot.Count;
                    var channels = rxChannels.DanteChannels;
                    var destinations = new List<String>() { destination };
                    var ports = new List<ushort>() { port };
                    ushort errors;

                    // This Dante call gives no flow ID, and its per-channel error count is
                    // discarded, so success is the only result reported.
                    success = m_danteNode.CreateSinkFlow(DanteEncoding.Dante24,     // encoding
                                                         AudioDevice.SampleRateInformation.GetDanteSampleRate(),    // sampleRate
                                                         latency,                   // pullAheadInMicroseconds
                                                         numberOfChannels,          // numberOfChannels
                                                         new System.Collections.ObjectModel.ReadOnlyCollection<ushort>(channels),   // destinationChannels
                                                         new System.Collections.ObjectModel.ReadOnlyCollection<String>(destinations),    // sources
                                                         new System.Collections.ObjectModel.ReadOnlyCollection<ushort>(ports),    // sourcePorts
                                                         out errors     // numberOfPerChannelErrors
                                                        );
                }
                else
                {
                    OcfHostInterface.LogError("DeviceProxy says DANTE but TxChannels says OMNEO");
                }
            }
            else
            {
                OcfHostInterface.LogError("(null == m_omneoNetworkDanteProxy) && (null == m_danteNode)");
            }
            return success;
        }
        #endregion
    }
}
