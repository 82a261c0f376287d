/*
 * Builds and refreshes this proxy's AudioDeviceModel from device discovery events, reading either
 * the OMNEO network proxy (OCA) or a Dante node. SetOmneoData and SetDanteData create the model.
 * UpdateOmneoData runs when OMNEO information arrives for a device that may already have a model,
 * and turns a device not yet typed OMNEO into an OMNEO device. Each method chains its reads with
 * short-circuit "success &&", so the first failed read skips every later one. The model is written
 * under m_deviceLocker only when all reads succeeded. On failure the OMNEO paths unhook the
 * response handler, dispose the proxy and remove subscriptions, while the Dante path disposes the
 * node and may ask the service browser to reconfirm the service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Oca.HostInterface.Interfaces;
using Ixdalin.Omneo.HostInterface.Interfaces;
using Ixdalin.Omneo.MelriRia.Domain.Models;
using Ixdalin.Omneo.MelriRia.Domain.Enums;
using Ixdalin.Omneo.MelriRia.Domain.Helpers.Converters;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network.Media;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.Sampling;
using Oca.Occ.Proxies;
using Ixdalin.Omneo.MelriRia.Domain.EventArgs;

using Ixdalin.Omneo.DataTypes.Network;
using Ixdalin.Omneo.MelriRia.Business.Helpers.Converters;
using Ixdalin.Omneo.MelriRia.Business.Services;

namespace Ixdalin.Omneo.MelriRia.Business.Data
{
    /// <summary>
    /// Class that manages the linking between the OMNEO-OCA and the MelriRia model for the OMNEO devices
    /// </summary>
    public partial class DeviceProxy : IDisposable
    {
        /// <summary>
        /// Updates the omneo data.
        /// </summary>
        private bool UpdateOmneoData(OmneoDeviceInfoEventArgs deviceInfoEventArgs)
        {
            // Starts false, so null event args return false without any read or cleanup.
            bool success = false;
            // Declared outside the branch so the failure cleanup can pass it to
            // RemoveReceiveChannelsSubscription; it is still null there when SetDeviceProxies
            // failed.
            List<ReceiveAudioChannelModel> existingReceiveAudioChannels = null;

            if (deviceInfoEventArgs != null)
            {
                // Session ID and remote ONo are stored before SetDeviceProxies runs, and they are
                // kept even if that call then fails.
                m_sessionID = deviceInfoEventArgs.SessionID;
                m_remoteNetworkDanteONo = deviceInfoEventArgs.RemoteNetworkDanteONo;

                // Same as done in SetOmneoData
                success = this.SetDeviceProxies(deviceInfoEventArgs);
            }

            if (success)
            {
                // A device not yet typed OMNEO gets the full property read. A device already typed
                // OMNEO only has its name refreshed in the else branch, and no proxy reads are
                // repeated.
                if (!ContainsType(DeviceTypes.OMNEO))
                {
                    List<TransmitAudioChannelModel> transmitAudioChannels =
                        new List<TransmitAudioChannelModel>();
                    existingReceiveAudioChannels =
                        new List<ReceiveAudioChannelModel>();
                    List<LabelBasedConnectionModel> labelBasedConnections =
                        new List<LabelBasedConnectionModel>();
                    List<LocalFlowModel> localFlows = new List<LocalFlowModel>();

                    bool acceptsFactorySettings = true;

                    // acceptsFactorySettings stays true when there is no model or no flow
                    // information. Otherwise it is false only for exactly 2 Rx and 2 Tx flows:
                    // MaxRx=2, MaxTx=2 gives false, and MaxRx=2, MaxTx=4 gives true.
                    if (m_audioDevice != null && m_audioDevice.FlowInformation != null)
                    {
                        acceptsFactorySettings = !(m_audioDevice.FlowInformation.MaxRxFlows == 2 &&
                                                 m_audioDevice.FlowInformation.MaxTxFlows == 2);
                    }

                    // This assignment replaces the result of SetDeviceProxies. From here on, each
                    // step runs only while every earlier step has succeeded. The four lists start
                    // empty and are filled through ref.
                    success = GetOmneoAudioChannels(deviceInfoEventArgs, acceptsFactorySettings,
                                                    ref transmitAudioChannels,
                                                                    ref existingReceiveAudioChannels,
                                                                    ref labelBasedConnections,
                                                                   ref localFlows);

                    // Local flows are fetched outside the lock and applied inside it by
                    // UpdateRestoredOmneoLocalFlows.
                    IDictionary<OcaUint16, OmneoNetworkDanteLocalFlow> OmneoLocalFlows = null;
                    success = success &&
                              m_omneoNetworkDanteProxy.GetLocalFlows(out OmneoLocalFlows).Succeeded();

                    // Clock Rate Information
                    List<OcaMediaClockRate> supportedClockRates = new List<OcaMediaClockRate>();
                    success = success && GetSupportedClockRates(ref supportedClockRates);

                    // Zero-valued placeholder, replaced by the out value when GetCurrentSampleRate
                    // runs.
                    OcaMediaClockRate currentClockRate =
                        new OcaMediaClockRate(new OcaFrequency(), new OcaFrequency(), new OcaFloat32(), new OcaFloat32());
                    success = success && GetCurrentSampleRate(out currentClockRate);

                    // Network Mode Information
                    List<DeviceNetworkModeEnum> supportedNetworkModes = new List<DeviceNetworkModeEnum>();
                    success = success && GetAvailableNetworkModes(ref supportedNetworkModes);

                    DeviceNetworkModeEnum currentNetworkMode = new DeviceNetworkModeEnum();
                    success = success && GetCurrentDeviceNetworkMode(out currentNetworkMode);

                    // Network Interfaces
                    List<DeviceNetworkInterfaceModel> networkInterfaces = new List<DeviceNetworkInterfaceModel>();
                    success = success && GetNetworkInterfaces(ref networkInterfaces);

                    // The handler is attached unconditionally. If success is false when the method
                    // ends, the cleanup block detaches it again.
                    m_omneoNetworkDanteProxy.ResponseReceived += OnOmneoProxyResponseReceived;
                    success = success && AddOmneoNetworkDanteSubscription();

                    if (success)
                    {
                        // The model is checked and written under m_deviceLocker. If it has become
                        // null since the reads, the data is dropped and only logged, and success
                        // stays true.
                        lock (m_deviceLocker)
                        {
                            if (m_audioDevice != null)
                            {
                                AudioDevice.Name = deviceInfoEventArgs.Service.Name;
                                AudioDevice.HostIpAddress = deviceInfoEventArgs.Service.HostIpAddress;
                                // Channels are merged with the fetched transmit and receive lists.
                                // labelBasedConnections and localFlows are gathered but are not
                                // applied on this path.
                                UpdateOmneoChannels(transmitAudioChannels, existingReceiveAudioChannels);
                                UpdateRestoredOmneoLocalFlows(OmneoLocalFlows);

                                AudioDevice.SampleRateInformation =
                                    new SampleRateInformationModel(currentClockRate, supportedClockRates);

                                AudioDevice.DeviceNetworkModeInformation =
                                    new DeviceNetworkInformationModel(currentNetworkMode, supportedNetworkModes);

                                AudioDevice.DeviceNetworkInterfaces = networkInterfaces;

                                // Rx latency becomes settable once the OMNEO data has been
                                // applied.
                                m_audioDevice.CanSetRxLatency = true;

                                // Order matters here: the OMNEO type is appended, the Dante node
                                // is detached, and then DANTE_ONLY is removed. The device
                                // therefore stops being handled as Dante-only.
                                AppendDeviceType(DeviceTypes.OMNEO);

                                DetachDanteNode();

                                RemoveDeviceType(DeviceTypes.DANTE_ONLY);

                                OcfHostInterface.LogInfo("Successfully updated Omneo data for device: {0}", deviceInfoEventArgs.Service.Name);
                            }
                            else
                            {
                                OcfHostInterface.LogInfo("Could not update Omneo data for device: {0}, device seems to be removed", deviceInfoEventArgs.Service.Name);
                            }
                        }
                    }
                }
                else
                {
                    lock (m_deviceLocker)
                    {
                        if (m_audioDevice != null)
                        {
                            // Renames only when the service name differs from the model name;
                            // success remains the result of SetDeviceProxies.
                            if (!m_audioDevice.Name.Equals(deviceInfoEventArgs.Service.Name))
                            {
                                AudioDevice.Name = deviceInfoEventArgs.Service.Name;
                            }
                        }
                    }
                }
            }

            // The cleanup runs whenever the update fails with deviceInfoEventArgs set, including
            // when SetDeviceProxies fails. Note that it reads deviceInfoEventArgs.Service.Name
            // and uses m_omneoNetworkDanteProxy without a null check.
            if (!success && deviceInfoEventArgs != null)
            {
                OcfHostInterface.LogError("Failed to update OMNEO device: {0} data", deviceInfoEventArgs.Service.Name);
                // The handler is removed, then the proxy is disposed and the field cleared.
                // Receive-channel and network subscriptions are dropped afterwards.
                // existingReceiveAudioChannels is null here when SetDeviceProxies failed.
                m_omneoNetworkDanteProxy.ResponseReceived -= OnOmneoProxyResponseReceived;
                m_omneoNetworkDanteProxy.Dispose();
                m_omneoNetworkDanteProxy = null;
                RemoveReceiveChannelsSubscription(existingReceiveAudioChannels);
                RemoveOmneoNetworkDanteSubscription();
            }

            // True means the model was refreshed, renamed, or found missing under the lock.
            return success;
        }

        /// <summary>
        /// Updates the dante data.
        /// </summary>
        private void UpdateDanteData(DanteDeviceInfoEventArgs deviceInfoEventArgs)
        {
            // No Dante properties are reread. Only the name of the existing model is logged.
            OcfHostInterface.LogInfo("Updated dante data successfully (no action) for device: {0}", m_audioDevice.Name);
        }

        /// <summary>
        /// Sets the omneo data.
        /// </summary>
        private bool SetOmneoData(OmneoDeviceInfoEventArgs deviceInfoEventArgs)
        {
            // Starts false, so null event args log "Failed to initialize OMNEO device" and return
            // false.
            bool success = false;

            if (deviceInfoEventArgs != null)
            {
                // SetDeviceProxies must succeed before m_omneoNetworkDanteProxy is used by any
                // read below.
                success = SetDeviceProxies(deviceInfoEventArgs);
            }

            if (success)
            {
                #region Read Properties

                // Encoding
                OcaEncoding encoding = new OcaEncoding();
                // The encoding is read first but converted to a Dante encoding only when the model
                // is built.
                success = m_omneoNetworkDanteProxy.GetEncoding(out encoding).Succeeded();

                // Flow Information

                OcaUint16 maxTxFlows = default(OcaUint16);
                OcaUint16 maxRxFlows = default(OcaUint16);

                // Max Rx and Tx flows feed both acceptsFactorySettings and FlowInformationModel.
                success = success && m_omneoNetworkDanteProxy.GetMaxRxFlows(out maxRxFlows).Succeeded();
                success = success && m_omneoNetworkDanteProxy.GetMaxTxFlows(out maxTxFlows).Succeeded();

                List<TransmitAudioChannelModel> transmitAudioChannels =
                    new List<TransmitAudioChannelModel>();
                List<ReceiveAudioChannelModel> receiveAudioChannels =
                    new List<ReceiveAudioChannelModel>();
                List<LabelBasedConnectionModel> labelBasedConnections =
                    new List<LabelBasedConnectionModel>();
                List<LocalFlowModel> localFlows = new List<LocalFlowModel>();

                // Same rule as in UpdateOmneoData, but based on freshly read values: 2 Rx and 2 Tx
                // flows give false, and any other pair gives true.
                bool acceptsFactorySettings = !(maxRxFlows == 2 && maxTxFlows == 2);

                // The lists start empty and are filled through ref. labelBasedConnections and
                // localFlows are later applied by
                // UpdateRestoredLabelBasedConnectionsAndLocalFlows.
                success = success && GetOmneoAudioChannels(deviceInfoEventArgs, acceptsFactorySettings,
                                                                   ref transmitAudioChannels,
                                                                   ref receiveAudioChannels,
                                                                   ref labelBasedConnections,
                                                                   ref localFlows);

                OcaUint16 maxTxFlowSlots = default(OcaUint16);
                OcaUint16 maxRxFlowSlots = default(OcaUint16);

                // Rx and Tx flow slot counts go only into FlowInformationModel.
                success = success && m_omneoNetworkDanteProxy.GetMaxRxFlowSlots(out maxRxFlowSlots).Succeeded();
                success = success && m_omneoNetworkDanteProxy.GetMaxTxFlowSlots(out maxTxFlowSlots).Succeeded();

                // This value is passed to AudioDeviceModel in the argument position where the
                // Dante path passes maxRxFlowSlots.
                OcaUint16 maxMediaPortsPerRxFlowSlot = default(OcaUint16);
                success = success &&
                          m_omneoNetworkDanteProxy.GetMaxMediaPortsPerRxSlot(out maxMediaPortsPerRxFlowSlot).
                              Succeeded();

                // Latency Information
                OcaTimeInterval maximumRxLatency = default(OcaTimeInterval);
                OcaTimeInterval rxLatency = default(OcaTimeInterval);
                OcaTimeInterval minimumTxLatency = default(OcaTimeInterval);

                // The three OCA time intervals are converted to microseconds when
                // LatencyInformationModel is built. They are passed in the order min Tx, max Rx,
                // Rx.
                success = success && m_omneoNetworkDanteProxy.GetMaxRxLatency(out maximumRxLatency).Succeeded();
                success = success && m_omneoNetworkDanteProxy.GetRxLatency(out rxLatency).Succeeded();
                success = success && m_omneoNetworkDanteProxy.GetMinTxLatency(out minimumTxLatency).Succeeded();

                // Port Information
                OcaUint16 minRxPort = default(OcaUint16);
                OcaUint16 maxRxPort = default(OcaUint16);

                // The Rx port range becomes the port bounds of the new AudioDeviceModel.
                success = success && m_omneoNetworkDanteProxy.GetMinRxPort(out minRxPort).Succeeded();
                success = success && m_omneoNetworkDanteProxy.GetMaxRxPort(out maxRxPort).Succeeded();

                // Restore Manual Flows

                IDictionary<OcaUint16, OmneoNetworkDanteFlow> omneoTxFlows = null;
                // Flows already on the device are reapplied to the model by
                // UpdateRestoredOmneoDirectFlows.
                success = success && m_omneoNetworkDanteProxy.GetFlows(out omneoTxFlows).Succeeded();

                IDictionary<OcaUint16, OmneoNetworkDanteLocalFlow> omneoLocalFlows = null;
                success = success && m_omneoNetworkDanteProxy.GetLocalFlows(out omneoLocalFlows).Succeeded();

                // Clock Rate Information
                List<OcaMediaClockRate> supportedClockRates = new List<OcaMediaClockRate>();
                success = success && GetSupportedClockRates(ref supportedClockRates);

                OcaMediaClockRate currentClockRate =
                    new OcaMediaClockRate(new OcaFrequency(), new OcaFrequency(), new OcaFloat32(), new OcaFloat32());
                success = success && GetCurrentSampleRate(out currentClockRate);

                // Network Mode Information
                List<DeviceNetworkModeEnum> supportedNetworkModes = new List<DeviceNetworkModeEnum>();
                success = success && GetAvailableNetworkModes(ref supportedNetworkModes);

                DeviceNetworkModeEnum currentNetworkMode = new DeviceNetworkModeEnum();
                success = success && GetCurrentDeviceNetworkMode(out currentNetworkMode);

                // Network Interfaces
                List<DeviceNetworkInterfaceModel> networkInterfaces = new List<DeviceNetworkInterfaceModel>();
                success = success && GetNetworkInterfaces(ref networkInterfaces);

                // The handler is attached unconditionally. The else branch under the lock detaches
                // it when the model is not created.
                m_omneoNetworkDanteProxy.ResponseReceived += OnOmneoProxyResponseReceived;
                success = success && AddOmneoNetworkDanteSubscription();
                #endregion

                lock (m_deviceLocker)
                {
                    // A model is created only when every read succeeded and no model exists yet.
                    // Otherwise the else branch tears down the proxy. With success true and an
                    // existing model, the proxy is disposed, no error is logged, and true is
                    // returned.
                    if (success && m_audioDevice == null)
                    {
                        // The final constructor argument is true here and false in the Dante path.
                        m_audioDevice = new AudioDeviceModel(deviceInfoEventArgs.DeviceReferenceId,
                                                             deviceInfoEventArgs.Service.Name,
                                                             deviceInfoEventArgs.Service.HostIpAddress,
                                                             transmitAudioChannels,
                                                             receiveAudioChannels,
                                                             minRxPort,
                                                             maxRxPort,
                                                             maxMediaPortsPerRxFlowSlot,
                                                             true);

                        // Sample rate, network mode, flow, latency and interface data are set
                        // before any restore step runs.
                        m_audioDevice.SampleRateInformation =
                            new SampleRateInformationModel(currentClockRate, supportedClockRates);

                        m_audioDevice.DeviceNetworkModeInformation =
                            new DeviceNetworkInformationModel(currentNetworkMode, supportedNetworkModes);

                        m_audioDevice.FlowInformation = new FlowInformationModel(
                            maxTxFlows,
                            maxRxFlows,
                            maxTxFlowSlots,
                            maxRxFlowSlots);

                        m_audioDevice.LatencyInformation = new LatencyInformationModel(
                            minimumTxLatency.OcaTimeIntervalToMicroseconds(),
                            maximumRxLatency.OcaTimeIntervalToMicroseconds(),
                            rxLatency.OcaTimeIntervalToMicroseconds());

                        m_audioDevice.DeviceNetworkInterfaces = networkInterfaces;

                        // Direct flows are restored first, then label-based connections and local
                        // flows, then OMNEO local flows. UpdateDevicePorts runs last, after the
                        // model is fully populated.
                        UpdateRestoredOmneoDirectFlows(omneoTxFlows);

                        // This sets locally automatic and mix source
                        UpdateRestoredLabelBasedConnectionsAndLocalFlows(labelBasedConnections, localFlows);

                        // Update Local Flows
                        UpdateRestoredOmneoLocalFlows(omneoLocalFlows);

                        // Set shared device reference
                        UpdateDevicePorts();

                        // m_danteEncoding holds the converted OMNEO encoding, so both paths store
                        // the same encoding type.
                        m_danteEncoding = encoding.ConvertToDanteEncoding();

                        //This marks OCP.1 device as a OMNEO device
                        AppendDeviceType(DeviceTypes.OMNEO);

                        OcfHostInterface.LogInfo("Successfully set Omneo data for device: {0}", m_audioDevice.Name);
                    }
                    else
                    {
                        // Same teardown order as in UpdateOmneoData, but run inside the lock.
                        m_omneoNetworkDanteProxy.ResponseReceived -= OnOmneoProxyResponseReceived;
                        m_omneoNetworkDanteProxy.Dispose();
                        m_omneoNetworkDanteProxy = null;
                        RemoveReceiveChannelsSubscription(receiveAudioChannels);
                        RemoveOmneoNetworkDanteSubscription();
                    }

                    // Logged for any failed read, after the teardown above.
                    if (!success)
                    {
                        OcfHostInterface.LogError("Failed to retrieve device properties for OMNEO device : {0}", deviceInfoEventArgs.Service.Name);
                    }
                }
            }
            else
            {
                // Reached when the event args are null or SetDeviceProxies failed. No proxy
                // teardown happens here.
                OcfHostInterface.LogError("Failed to initialize OMNEO device");
            }

            return success;
        }

        /// <summary>
        /// Handles the ResponseReceived event of the OMNEO device proxies wrapped with this class
        /// and passes it on to the subscribers of this proxy.
        /// </summary>      
        private void OnOmneoProxyResponseReceived(object sender, ResponseReceivedEventArgs e)
        {
            // Delegator to all consumers
            var ag = CommandResponseReceived;
            // The event is copied to a local before the null check, so a subscriber removed in
            // between cannot cause a null invoke. Subscribers receive this proxy as sender, not
            // the inner OMNEO proxy.
            if (ag != null)
            {
                // Call all subscribers with the event so they can handle it.
                ag(this, e);
            }
        }

        /// <summary>
        /// Sets the dante data.
        /// </summary>
        private bool SetDanteData(DanteDeviceInfoEventArgs deviceInfoEventArgs)
        {
            // Starts true, unlike the OMNEO paths. It is set false when the node is missing, a
            // read fails, or the args are null.
            bool success = true;
            if (deviceInfoEventArgs != null)
            {
                #region Read Dante Properties
                // The Dante node is looked up by service name through the host interface
                // singleton. A null result skips all reads.
                OmneoDanteNode danteNode = OmneoHostInterface.Instance.RetrieveDanteNode(
                    deviceInfoEventArgs.Service.Name);
                if (danteNode != null)
                {
                    List<TransmitAudioChannelModel> transmitAudioChannels = null;
                    List<ReceiveAudioChannelModel> receiveAudioChannels = null;
                    List<LabelBasedConnectionModel> labelBasedConnections = null;
                    List<LocalFlowModel> localFlows = null;
                    // Channels come back through out parameters and may be null. The sample-rate
                    // step below checks for that.
                    success = GetDanteAudioChannels(deviceInfoEventArgs, danteNode, out transmitAudioChannels,
                                                                                  out receiveAudioChannels, out labelBasedConnections,
                                                                                  out localFlows);

                    DanteEncoding encoding = default(DanteEncoding);
                    success = success && danteNode.GetEncoding(out encoding);

                    // Flow Information
                    ushort maxTx = 0;
                    ushort maxRx = 0;
                    // maxTx and maxRx also limit RestoreManualFlows.
                    success = success && danteNode.GetMaximumFlows(out maxTx, out maxRx);

                    ushort totalMaxFlowSlots = 0;
                    ushort maxTxFlowSlots = 0;
                    ushort maxRxFlowSlots = 0;
                    // maxRxFlowSlots is used twice: in FlowInformationModel and as the last port
                    // argument of AudioDeviceModel.
                    success = success &&
                              danteNode.GetMaximumFlowSlots(out totalMaxFlowSlots,
                                                                    out maxTxFlowSlots, out maxRxFlowSlots);

                    // Latency Information
                    uint maximumRxLatency = 0;
                    uint rxLatency = 0;
                    uint minimumTxLatency = 0;
                    success = success && danteNode.GetLatency(out maximumRxLatency, out rxLatency, out minimumTxLatency);

                    uint txMinLatency = 0;
                    uint txLatency = 0;
                    // LatencyInformationModel receives txMinLatency from this call, plus the max
                    // Rx and Rx latencies from GetLatency. The values are passed as read, with no
                    // conversion.
                    success = success && danteNode.GetTxLatency(out txMinLatency, out txLatency);

                    // Port Information
                    ushort minRxPorts = 0;
                    ushort maxRxPorts = 0;
                    success = success && danteNode.GetRxPorts(out minRxPorts, out maxRxPorts);

                    // SamplingRateInformation
                    float currentSampleRate = 0;
                    // The current rate comes from the first Rx channel, else the first Tx channel,
                    // else stays 0. For example, no Rx channels and a first Tx channel at 48000
                    // give 48000.
                    if (receiveAudioChannels != null && receiveAudioChannels.Count != 0)
                    {
                        currentSampleRate = receiveAudioChannels.FirstOrDefault().SampleRate;
                    }
                    else if (transmitAudioChannels != null && transmitAudioChannels.Count != 0)
                    {
                        currentSampleRate = transmitAudioChannels.FirstOrDefault().SampleRate;
                    }

                    // Restore Manual Flows
                    IList<TransmitFlowModel> manualTxFlows = null, failedTxFlows = null;
                    IList<ReceiveFlowModel> manualRxFlows = null, failedRxFlows = null;
                    // Manual flows and flows that failed to restore are returned separately. They
                    // are applied to the model under the lock by UpdateRestoredManualFlows.
                    success = success && RestoreManualFlows(deviceInfoEventArgs, danteNode, transmitAudioChannels,
                        receiveAudioChannels,maxTx,maxRx, out manualTxFlows, out failedTxFlows, out manualRxFlows, out failedRxFlows);

                    // The error is logged before the lock. The node itself is disposed in the
                    // lock's else branch.
                    if (!success)
                    {
                        OcfHostInterface.LogError("Failed to retrieve device properties for dante node: {0}", deviceInfoEventArgs.Service.Name);
                    }
                    #endregion

                    lock (m_deviceLocker)
                    {
                        // Same guard as the OMNEO path. If a model already exists, the node is
                        // disposed even when every read succeeded.
                        if (success && m_audioDevice == null)
                        {
                            m_audioDevice = new AudioDeviceModel(deviceInfoEventArgs.DeviceReferenceId,
                                                                 deviceInfoEventArgs.Service.Name,
                                                                 deviceInfoEventArgs.Service.HostIpAddress,
                                                                 transmitAudioChannels,
                                                                 receiveAudioChannels,
                                                                 minRxPorts,
                                                                 maxRxPorts,
                                                                 maxRxFlowSlots, false);

                            // Only the current rate is known here; no list of supported rates is
                            // set.
                            m_audioDevice.SampleRateInformation = new SampleRateInformationModel(currentSampleRate);
                            m_audioDevice.FlowInformation = new FlowInformationModel(
                                maxTx,
                                maxRx,
                                maxTxFlowSlots,
                                maxRxFlowSlots);

                            m_audioDevice.LatencyInformation = new LatencyInformationModel(txMinLatency,
                                                                                           maximumRxLatency,
                                                                                           rxLatency);

                            // The node is attached before restoring connections and flows.
                            // InitializeOmneoDanteNodeEventHandler runs before
                            // StartReceivingRemoteEvents, so handlers are in place before the node
                            // begins delivering remote events.
                            AttachDanteNode(danteNode);

                            // Update Dante Flows as Label Based Connections and set channel labels
                            UpdateRestoredLabelBasedConnectionsAndLocalFlows(labelBasedConnections, localFlows);

                            // Restore manual flows
                            UpdateRestoredManualFlows(manualTxFlows, failedTxFlows, manualRxFlows, failedRxFlows);

                            this.m_danteEncoding = encoding;

                            // The service browser is kept only for Dante-only devices.
                            m_danteOnlyDeviceServiceBrowserReference = deviceInfoEventArgs.ServiceBrowser;

                            AppendDeviceType(DeviceTypes.DANTE_ONLY);
                            InitializeOmneoDanteNodeEventHandler();

                            danteNode.StartReceivingRemoteEvents();
                            OcfHostInterface.LogInfo("Successfully set Dante data for device: {0}", m_audioDevice.Name);
                        }
                        else
                        {
                            // Disposes the node on failure or when a model already exists;
                            // clearing the local has no effect outside this block.
                            danteNode.Dispose();
                            danteNode = null;
                        }
                    }
                }
                else
                {
                    OcfHostInterface.LogError("Failed to retrieve dante node for device: {0}", deviceInfoEventArgs.Service.Name);

                    // Dante node is used to control the device. If unable to retrieve node then
                    // device should not be displayed.
                    success = false;
                }

                // Reconfirmation is requested only when no device proxy with this reference ID is
                // registered and a service browser was supplied.
                if (!success)
                {
                    // Audio device is not saved in device manager because of fail. 
                    if (DeviceManager.Instance.FindDeviceProxyById(deviceInfoEventArgs.DeviceReferenceId) == null)
                    {
                        if (deviceInfoEventArgs.ServiceBrowser != null)
                        {
                            OcfHostInterface.LogInfo("ReconfirmService for dante node: {0}", deviceInfoEventArgs.Service.Name);
                            deviceInfoEventArgs.ServiceBrowser.ReconfirmService(deviceInfoEventArgs.Service.Name);
                        }
                    }
                }
            }
            else
            {
                // Null event args always return false.
                OcfHostInterface.LogError("Failed to initialize Dante device");
                success = false;
            }

            // False means no model was created from this Dante data, except when a model already
            // existed and every read succeeded, which returns true.
            return success;
        }
    }
}
