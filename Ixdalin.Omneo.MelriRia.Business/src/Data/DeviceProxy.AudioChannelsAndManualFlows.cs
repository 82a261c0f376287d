/*
 * Enumerates the audio channels of an OMNEO device (through media port proxies) or a Dante node
 * into transmit and receive channel models, and rebuilds each receive channel's label-based
 * connection or local flow from its current subscription. Both enumerators collect every transmit
 * channel before resolving receive channels, because a subscription to the device's own label ("."
 * as device name) is turned into a local flow by looking up a transmit channel by label. The
 * Update methods then merge the results into m_audioDevice: direct, manual and local flows,
 * label-based connections, and per-channel state. When m_audioDevice already holds local flows,
 * the merge runs in a legacy mode that keeps stored flows ahead of channel-only ones. Channel
 * updates are guarded by m_receiveChannelsLocker and m_transmitChannelsLocker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Xml.Serialization;
using Ixdalin.Omneo.DataTypes.Network;
using Ixdalin.Omneo.HostInterface.Interfaces;
using Ixdalin.Omneo.MelriRia.Business.Helpers.Converters;
using Ixdalin.Omneo.MelriRia.Business.Services;
using Ixdalin.Omneo.MelriRia.Domain.Enums;
using Ixdalin.Omneo.MelriRia.Domain.EventArgs;
using Ixdalin.Omneo.MelriRia.Domain.Helpers;
using Ixdalin.Omneo.MelriRia.Domain.Helpers.Converters;
using Ixdalin.Omneo.MelriRia.Domain.Models;
using Oca.HostInterface.Interfaces;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network.Media;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.Proxies;
using Oca.Occ.Proxies.Workers.Networking;
using Oca.Occ.Proxies.Agents;
using System.Resources;
using Oca.Occ.DataTypes.Network;

namespace Ixdalin.Omneo.MelriRia.Business.Data
{
    public partial class DeviceProxy : IDisposable
    {
        /// <summary>
        /// Builds channel models for an OMNEO device in two passes: first every media port becomes
        /// a source or sink model, then each sink's connections are read to restore label-based
        /// connections or local flows. Results are appended to the caller's lists. Returns false on
        /// the first failure, leaving whatever was already appended; an empty port list counts as
        /// success.
        /// </summary>
        private bool GetOmneoAudioChannels(OmneoDeviceInfoEventArgs deviceInfoEventArgs,
                                               bool supportsLoopback,
                                               ref List<TransmitAudioChannelModel> sourceChannels,
                                               ref List<ReceiveAudioChannelModel> sinkChannels,
                                               ref List<LabelBasedConnectionModel> labelBasedConnections,
                                               ref List<LocalFlowModel> localFlows)
        {
            // Stays false only when GetMediaPorts fails; otherwise each port step overwrites it,
            // and the loop ends on the first false.
            bool success = false;

            // Find all the media ports in the device
            ReadOnlyCollection<OcaONo> mediaPortList;
            // The returned ONo list drives everything below; each ONo is opened as its own media
            // port proxy.
            success = m_omneoNetworkDanteProxy.GetMediaPorts(out mediaPortList).Succeeded();
            if (!success)
            {
                OcfHostInterface.LogError("Failed to retrieve media ports for OMNEO device : {0}", deviceInfoEventArgs.Service.Name);
            }
            else
            {
                foreach (OcaONo no in mediaPortList)
                {
                    // The proxy is disposed at the end of each port, before the failure check
                    // below, so a break never leaks it.
                    using (var mediaPortProxy = new OcaNetworkMediaPortDanteProxy(deviceInfoEventArgs.SessionID, no))
                    {
                        OcaNetworkMediaSourceOrSink sourceOrSink = 0;
                        // The direction decides which model is built; a port whose direction can't
                        // be read ends enumeration.
                        success = success && (mediaPortProxy.GetSourceOrSink(out sourceOrSink)).Succeeded();
                        if (success)
                        {
                            OcaNetworkMediaPortID mediaPortID;
                            // The advertised port ID supplies the sink's name and the source's
                            // fallback name below.
                            success = (mediaPortProxy.GetIDAdvertised(out mediaPortID)).Succeeded();
                            if (success)
                            {

                                // Sample rate and encodings are read for both directions; for
                                // sinks their combined success gates channel creation.
                                OcaFrequency sampleRate = (OcaFrequency)0.0f;
                                success = (mediaPortProxy.GetSampleRate(out sampleRate)).Succeeded();
                                ReadOnlyCollection<Oca.Occ.DataTypes.Network.Media.OcaEncoding> supportedEncodings = null;
                                success = success && (mediaPortProxy.GetEncodings(out supportedEncodings)).Succeeded();

                                // The port identifier will either be based on the port id or the label if one defined
                                string portID = OcaNetworkDanteMediaPortID.CreateFromBase(mediaPortID).PortID.Value;

                                // Sinks are named by the advertised port ID, never by a label.
                                if (OcaNetworkMediaSourceOrSink.Sink == sourceOrSink)
                                {
                                    if (success)
                                    {
                                        // Create sink channel
                                        var sinkChannel = new ReceiveAudioChannelModel(deviceInfoEventArgs, portID, (float)sampleRate, supportedEncodings.ConvertToDanteEncodings(), no, supportsLoopback);
                                        // The channel is added before its event subscription is
                                        // attempted, so a subscription failure still leaves it in
                                        // sinkChannels while stopping the loop.
                                        sinkChannels.Add(sinkChannel);

                                        // add an event handler
                                        success = AddReceiveChannelSubscription(deviceInfoEventArgs.SessionID, sinkChannel);
                                    }
                                    else
                                    {
                                        // Reached when sample rate or encodings could not be read
                                        // for a sink port.
                                        OcfHostInterface.LogError("Failed to create Rx channel ONo: {0} for dante node: {1}", no, deviceInfoEventArgs.Service.Name);
                                    }
                                }
                                else if (OcaNetworkMediaSourceOrSink.Source == sourceOrSink)
                                {
                                    ReadOnlyCollection<OcaString> labels = null;
                                    success = (mediaPortProxy.GetLabels(out labels)).Succeeded();
                                    // Uses the first label when one exists, else the port ID; e.g.
                                    // labels ["Mic L"] give "Mic L", an empty list gives the port
                                    // ID.
                                    string portLabel = ((success && labels != null && labels.Count > 0) ? labels[0].Value : portID);
                                    if (success)
                                    {
                                        // Sources are named by label so that the "."
                                        // self-subscription lookup in
                                        // RestoreLabelBasedConnectionOrLocalFlow can find them by
                                        // label.
                                        var sourceChannel = new TransmitAudioChannelModel(deviceInfoEventArgs, portLabel, (float)sampleRate, supportedEncodings.ConvertToDanteEncodings(), no);
                                        sourceChannels.Add(sourceChannel);
                                    }
                                    else
                                    {
                                        OcfHostInterface.LogError("Failed to create Tx channel no: {0} for dante node: {1}", no, deviceInfoEventArgs.Service.Name);
                                    }
                                }
                                else
                                {
                                    // A direction that is neither Sink nor Source is treated as a
                                    // failure and stops enumeration.
                                    success = false;
                                    OcfHostInterface.LogError("Unknown media port ONo: {0}", no);
                                }
                            }
                        }
                    }
                    
                    // Stops at the first failing port; channels already added remain in the lists.
                    if (!success)
                    {
                        break;
                    }
                }
            }

            //finally create labels or local flow models for sinks
            if (success)
            {
                // Runs only after all sources are known, since local flows match a sink's
                // subscribed label against sourceChannels.
                foreach (var sinkChannel in sinkChannels)
                {
                    using (var sinkChannelProxy = new OcaNetworkMediaPortDanteProxy(deviceInfoEventArgs.SessionID, sinkChannel.ONo))
                    {
                        // A fresh proxy is opened on the sink's ONo because the first-pass proxies
                        // are already disposed.
                        success = RestoreLabelBasedConnectionOrLocalFlow(sinkChannelProxy, sinkChannel, sourceChannels, ref labelBasedConnections, ref localFlows);
                    }

                    if (!success)
                    {
                        OcfHostInterface.LogError("Failed to restore label based connection or local flow for Rx channel ONo: {0} for dante node: {1}", sinkChannel.ONo, deviceInfoEventArgs.Service.Name);
                        break;
                    }
                }
            }

            // True only if both passes finished without failure.
            return success;
        }

        /// <summary>
        /// Reads channel data for a Dante node by index rather than ONo, transmit channels first,
        /// then receive channels with their subscriptions. Unlike the OMNEO path, the lists are
        /// created here and returned through out parameters. Each loop stops at the first failing
        /// channel, and a Tx failure also prevents the Rx loop from starting.
        /// </summary>
        private static bool GetDanteAudioChannels(DanteDeviceInfoEventArgs deviceInfoEventArgs,
                                                  OmneoDanteNode danteNode,
                                                  out List<TransmitAudioChannelModel> sourceChannels,
                                                  out List<ReceiveAudioChannelModel> sinkChannels,
                                                  out List<LabelBasedConnectionModel> labelBasedConnections,
                                                  out List<LocalFlowModel> localFlows)
        {
            // Lists are always assigned, so callers get empty (not null) lists even when the
            // channel count query fails.
            sourceChannels = new List<TransmitAudioChannelModel>();
            sinkChannels = new List<ReceiveAudioChannelModel>();
            labelBasedConnections = new List<LabelBasedConnectionModel>();
            localFlows = new List<LocalFlowModel>();

            bool success = true;
            ushort maxTxChannels;
            ushort maxRxChannels;
            // The two counts bound the index loops; zero for either simply skips that loop.
            if (danteNode.GetNumberOfChannels(out maxTxChannels, out maxRxChannels))
            {
                // source channels
                string name = string.Empty;
                float sampleRate = 0;
                ReadOnlyCollection<DanteEncoding> supportedEncodings = null;
                // The loop condition stops iteration as soon as any channel query fails.
                for (ushort i = 0; i < maxTxChannels && success != false; i++)
                {
                    name = string.Empty; // reset name
                    
                    // try labels first
                    ReadOnlyCollection<string> labels = null;
                    // The advertised name is queried only when GetLabels succeeds but returns no
                    // label; if GetLabels itself fails, success is false and the channel fails.
                    success = danteNode.GetLabels(i, true, out labels);
                    if (success && labels != null && labels.Count > 0)
                    {
                        name = labels[0];
                    }
                    else
                    {
                        // if labels fail, try the advertised name
                        success = success && danteNode.GetAdvertisedName(i, true, out name);
                    }
                    
                    // Each step is chained with &&, so later queries are skipped once one fails.
                    success = success && danteNode.GetSampleRate(i, true, out sampleRate);
                    success = success && danteNode.GetSupportedEncodings(i, true, out supportedEncodings);
                    if (success)
                    {
                        var sourceChannel = new TransmitAudioChannelModel(deviceInfoEventArgs, name, sampleRate, supportedEncodings, i);
                        sourceChannels.Add(sourceChannel);
                    }
                    else
                    {
                        OcfHostInterface.LogError("Failed to create Tx channel no: {0} for dante node: {1}", i, deviceInfoEventArgs.Service.Name);
                    }
                }
                
                // sink channels
                name = string.Empty;
                sampleRate = 0;
                supportedEncodings = null;
                string subscriptionLabel = string.Empty;
                // Not entered when the Tx loop ended in failure, because success is still false.
                for (ushort i = 0; i < maxRxChannels && success != false; i++)
                {
                    //sink channels will only support advertised names
                    success = danteNode.GetAdvertisedName(i, false, out name);
                    // The boolean argument false selects the receive side for the same index-based
                    // queries used for transmit with true.
                    success = success && danteNode.GetSampleRate(i, false, out sampleRate);
                    success = success && danteNode.GetSupportedEncodings(i, false, out supportedEncodings);

                    // check whether the receiver port is subscribed to a transmitter
                    ReceiverStatus status;
                    // The subscription label has the form "port@device" and is parsed by the
                    // string overload of RestoreLabelBasedConnectionOrLocalFlow.
                    success = success && danteNode.GetSubscription(i, out subscriptionLabel, out status);

                    if (success)
                    {
                        // The channel is identified by its index i, the same value used in the
                        // queries above.
                        var sinkChannel = new ReceiveAudioChannelModel(deviceInfoEventArgs, name, sampleRate, supportedEncodings, i);
                        
                        // sourceChannels is already complete here, so a "port@." subscription can
                        // be matched to a local transmit channel; this overload returns nothing,
                        // so a subscription that yields no model doesn't fail the channel.
                        RestoreLabelBasedConnectionOrLocalFlow(subscriptionLabel, sinkChannel, sourceChannels, ref labelBasedConnections, ref localFlows);

                        sinkChannels.Add(sinkChannel);
                    }
                    else
                    {
                        OcfHostInterface.LogError("Failed to create Rx channel no: {0} for dante node: {1}", i, deviceInfoEventArgs.Service.Name);
                    }
                }
            }
            else
            {
                // Only this branch fails without having tried any channel.
                OcfHostInterface.LogError("Failed to retrieve tx/rx channels for dante node: {0}", deviceInfoEventArgs.Service.Name);
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Restores transmit flows then receive flows for a Dante node, stopping after the transmit
        /// step if it fails.
        /// </summary>
        private static bool RestoreManualFlows(DanteDeviceInfoEventArgs deviceInfoEventArgs, OmneoDanteNode danteNode,
                                                IList<TransmitAudioChannelModel> sourceChannels, IList<ReceiveAudioChannelModel> sinkChannels, 
                                                ushort maxTxFlows, ushort maxRxFlows,
                                                out IList<TransmitFlowModel> multicastTransmitFlows, out IList<TransmitFlowModel> unicastTransmitFlows,
                                                out IList<ReceiveFlowModel> multicastReceiveFlows, out IList<ReceiveFlowModel> unicastReceiveFlows)
        {
            // The outs are pre-set because && skips RestoreReceiveFlows when transmit restore
            // fails, leaving the receive outs null in that case.
            multicastTransmitFlows = null;
            unicastTransmitFlows = null;
            multicastReceiveFlows = null;
            unicastReceiveFlows = null;
            bool success = RestoreTransmitFlows(deviceInfoEventArgs, danteNode, sourceChannels, maxTxFlows, out multicastTransmitFlows, out unicastTransmitFlows);
            success = success && RestoreReceiveFlows(deviceInfoEventArgs, danteNode, sinkChannels, maxRxFlows, out multicastReceiveFlows, out unicastReceiveFlows);
            return success;
        }

        /// <summary>
        /// Appends all four restored flow lists to the audio device's matching collections. Every
        /// list must be non-null, since foreach over null throws; RestoreManualFlows leaves the
        /// receive lists null when its transmit step fails.
        /// </summary>
        private void UpdateRestoredManualFlows(IList<TransmitFlowModel> multicastTransmitFlows, IList<TransmitFlowModel> unicastTransmitFlows, 
                                               IList<ReceiveFlowModel> multicastReceiveFlows, IList<ReceiveFlowModel> unicastReceiveFlows)
        {
            foreach (TransmitFlowModel model in multicastTransmitFlows)
            {
                m_audioDevice.MulticastTransmitFlows.Add(model);
            }

            foreach (TransmitFlowModel model in unicastTransmitFlows)
            {
                m_audioDevice.UnicastTransmitFlows.Add(model);
            }

            foreach (ReceiveFlowModel model in multicastReceiveFlows)
            {
                m_audioDevice.MulticastReceiveFlows.Add(model);
            }

            foreach (ReceiveFlowModel model in unicastReceiveFlows)
            {
                m_audioDevice.UnicastReceiveFlows.Add(model);
            }
        }

        /// <summary>
        /// Sorts OMNEO direct flows into the device's four flow collections by direction (Sink is
        /// receive, Source is transmit) and by whether the first destination address is multicast.
        /// Flows without destination addresses, with another direction, or whose conversion returns
        /// null are skipped.
        /// </summary>
        private void UpdateRestoredOmneoDirectFlows(IDictionary<OcaUint16, OmneoNetworkDanteFlow> flows)
        {
            // populate tx/rx flows
            var unicastReceiveFlows = m_audioDevice.UnicastReceiveFlows;
            var unicastTransmitFlows = m_audioDevice.UnicastTransmitFlows;

            var multicastReceiveFlows = m_audioDevice.MulticastReceiveFlows;
            var multicastTransmitFlows = m_audioDevice.MulticastTransmitFlows;

            // An empty dictionary leaves all four collections untouched.
            if (flows.Count > 0)
            {
                // create flows
                TransmitFlowModel transmitFlow = null;
                ReceiveFlowModel receiveFlow = null;
                foreach (OmneoNetworkDanteFlow flow in flows.Values)
                {
                    // Only the first destination address is inspected; it decides multicast versus
                    // unicast for the whole flow.
                    if (flow.DestinationAddresses.Count > 0)
                    {
                        if (OcaNetworkMediaSourceOrSink.Sink == flow.SourceOrSink)
                        {

                            if (flow.DestinationAddresses[0].IsMulticastIP())
                            {
                                // create ixdalin multicast rx flow
                                receiveFlow = ConvertToReceiveFlowModel(flow, ConnectionType.IxdalinMulticast);
                                if (null != receiveFlow)
                                {
                                    multicastReceiveFlows.Add(receiveFlow);
                                }
                            }
                            else
                            {
                                // create ixdalin unicast rx flow
                                receiveFlow = ConvertToReceiveFlowModel(flow, ConnectionType.IxdalinUnicast);
                                if (null != receiveFlow)
                                {
                                    unicastReceiveFlows.Add(receiveFlow);
                                }
                            }
                        }
                        else if (OcaNetworkMediaSourceOrSink.Source == flow.SourceOrSink)
                        {
                            if (flow.DestinationAddresses[0].IsMulticastIP())
                            {
                                // create ixdalin multicast tx flow
                                transmitFlow = ConvertToTransmitFlowModel(flow, ConnectionType.IxdalinMulticast);
                                if (null != transmitFlow)
                                {
                                    multicastTransmitFlows.Add(transmitFlow);
                                }            
                            }
                            else
                            {
                                // create ixdalin unicast tx flow
                                transmitFlow = ConvertToTransmitFlowModel(flow, ConnectionType.IxdalinUnicast);
                                if (null != transmitFlow)
                                {
                                    unicastTransmitFlows.Add(transmitFlow);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts OMNEO local flows into models and adds them to m_audioDevice.LocalFlows. In
        /// legacy mode each incoming flow first displaces any channel-only flow (FlowID 0) on its
        /// sink channels, removing it from both the device and FlowManager, so a receive channel is
        /// not covered twice.
        /// </summary>
        private void UpdateRestoredOmneoLocalFlows(IDictionary<OcaUint16, OmneoNetworkDanteLocalFlow> localFlows)
        {
            // Decided once before the loop, so flows added inside the loop don't switch the mode
            // mid-way.
            bool omneoLegacyFlowMode = m_audioDevice.LocalFlows.Count > 0;
            foreach (OmneoNetworkDanteLocalFlow flow in localFlows.Values)
            {
                if (omneoLegacyFlowMode)
                {
                    // remove channel only mode local flows since they will never appear in the list of stored local flows
                    for (int i = 0; i < flow.SinkMediaPorts.Count; i++)
                    {
                        Func<LocalFlowModel, bool> predicate = null;
                        // Media ports that don't resolve to a known receive channel are skipped
                        // without removing anything.
                        ReceiveAudioChannelModel recvChan = FindReceiveChannelByMediaPortNo(flow.SinkMediaPorts[i]);
                        if (recvChan != null)
                        {
                            // looking for the local flow containing this receive channel and having a flow ID of zero (channel only mode)
                            if (predicate == null)
                            {
                                // The lambda captures recvChan for this iteration; it matches
                                // flows that contain the channel and have FlowID 0.
                                predicate = (LocalFlowModel x) => ((x.ReceiveChannels.Contains(recvChan) && (x.FlowID == 0)));
                            }
                            LocalFlowModel channelOnlyFlow = m_audioDevice.LocalFlows.FirstOrDefault<LocalFlowModel>(predicate);
                            if (channelOnlyFlow != null)
                            {
                                // The flow is removed from both the device list and FlowManager so
                                // the two stay in step.
                                m_audioDevice.LocalFlows.Remove(channelOnlyFlow);
                                FlowManager.Instance.RemoveLocalFlow(channelOnlyFlow);
                            }

                        }
                    }
                    // The incoming flow is added even when no channel-only flow was found to
                    // replace.
                    LocalFlowModel flowModel = ConvertToLocalFlowModel(flow);
                    if (null != flowModel)
                    {
                        m_audioDevice.LocalFlows.Add(flowModel);
                    }
                }
                else
                {
                    LocalFlowModel flowModel = ConvertToLocalFlowModel(flow);
                    if (null != flowModel)
                    {
                        m_audioDevice.LocalFlows.Add(flowModel);
                    }
                }
            }
        }

        /// <summary>
        /// Merges label-based connections and local flows found during channel enumeration into the
        /// audio device. A non-empty connection list replaces the device's list outright; an empty
        /// one keeps the existing list.
        /// </summary>
        private void UpdateRestoredLabelBasedConnectionsAndLocalFlows(IList<LabelBasedConnectionModel> labelBasedConnections, IList<LocalFlowModel> localFlows)
        {
            if (labelBasedConnections.Count != 0)
            {
                m_audioDevice.LabelBasedConnections = labelBasedConnections;
            }

            if (localFlows.Count != 0)
            {
                // Legacy mode means the device already held local flows before this merge; the
                // flag is fixed before the loop.
                bool omneoLegacyFlowMode = m_audioDevice.LocalFlows.Count > 0;
                foreach (LocalFlowModel model in localFlows)
                {
                    if (omneoLegacyFlowMode)
                    {
                        // Only the first receive channel of each model is checked against stored
                        // flows.
                        ReceiveAudioChannelModel receiveChannel = model.ReceiveChannels[0];
                        // A stored flow with a nonzero FlowID on the same receive channel wins,
                        // and the enumerated model is dropped; stored flows with FlowID 0 don't
                        // block it.
                        LocalFlowModel channelOnlyFlow = m_audioDevice.LocalFlows.FirstOrDefault(x => x.ReceiveChannels.Contains(receiveChannel) && (0 != x.FlowID));
                        if (null == channelOnlyFlow)
                        {
                            // add dante local flows if the receive channel is not already used by a stored local flow
                            m_audioDevice.LocalFlows.Add(model);
                        }
                    }
                    else
                    {
                        m_audioDevice.LocalFlows.Add(model);
                    }
                }
            }
        }

        /// <summary>
        /// Takes the receive port of each unicast receive flow out of the device's ReceivePorts; it
        /// does nothing when the device or its unicast flow collection is null.
        /// </summary>
        private void UpdateDevicePorts()
        {
            if (null != m_audioDevice && null != m_audioDevice.UnicastReceiveFlows)
            {
                foreach (ReceiveFlowModel flow in m_audioDevice.UnicastReceiveFlows)
                {
                    // Called after the flows are in place, so every port already taken by a
                    // restored unicast receive flow is removed.
                    m_audioDevice.ReceivePorts.Remove(flow.ReceivePort);
                }
            }
        }

        /// <summary>
        /// Copies ONo, event handler, device info and label (plus loopback support for receive
        /// channels) from freshly enumerated channels onto the device's existing channel objects,
        /// matched by index. Both lists must be at least as long as the device's channel lists and
        /// in the same order, otherwise indexing throws or the wrong channels are updated.
        /// </summary>
        private void UpdateOmneoChannels(List<TransmitAudioChannelModel> sourceChannels, 
                                         List<ReceiveAudioChannelModel> sinkChannels)
        {
            //update the labels; only when this function is called will sinkChannels and sourceChannels be populated correctly with labels
            //must lock this section since transmit/receive channels will be added to without holding this lock
            lock (m_receiveChannelsLocker)
            {
                // The count comes from the device, so extra entries in sinkChannels are ignored.
                var numRxChannels = m_audioDevice.RxChannels.Count;
                for (int i = 0; i < numRxChannels; i++)
                {
                    // Fields are set on the existing objects rather than replacing them, so any
                    // other reference to these channel objects sees the new values.
                    m_audioDevice.RxChannels[i].ONo = sinkChannels[i].ONo;
                    m_audioDevice.RxChannels[i].EventHandler = sinkChannels[i].EventHandler;
                    m_audioDevice.RxChannels[i].DeviceInfoEventArgs = sinkChannels[i].DeviceInfoEventArgs;
                    m_audioDevice.RxChannels[i].Label = sinkChannels[i].Label;
                    m_audioDevice.RxChannels[i].SupportsLoopback = sinkChannels[i].SupportsLoopback;
                }
            }

            lock (m_transmitChannelsLocker)
            {
                var numTxChannels = m_audioDevice.TxChannels.Count;
                for (int i = 0; i < numTxChannels; i++)
                {
                    // Transmit channels have no SupportsLoopback field to copy, unlike receive
                    // channels.
                    m_audioDevice.TxChannels[i].ONo = sourceChannels[i].ONo;
                    m_audioDevice.TxChannels[i].EventHandler = sourceChannels[i].EventHandler;
                    m_audioDevice.TxChannels[i].DeviceInfoEventArgs = sourceChannels[i].DeviceInfoEventArgs;
                    m_audioDevice.TxChannels[i].Label = sourceChannels[i].Label;
                }
            }

            // A single change notification follows both updates, raised outside either lock.
            AudioDevice.OnPropertyChanged("Channels");

        }

        /// <summary>
        /// Parses a Dante subscription label "port@device". With exactly two parts, a non-blank
        /// port and a non-null receiveChannel, it adds a label-based connection when the device is
        /// a name, or a local flow from the matching transmit channel when the device is ".". E.g.
        /// "Ch1@Mixer" gives a connection to port Ch1 on Mixer; "Ch1@." pairs the receive channel
        /// with the local Tx channel labelled Ch1. Anything else, such as "", "Ch1" or "a@b@c",
        /// adds nothing.
        /// </summary>
        private static void RestoreLabelBasedConnectionOrLocalFlow(string subscriptionLabel, ReceiveAudioChannelModel receiveChannel, List<TransmitAudioChannelModel> txChannels, ref List<LabelBasedConnectionModel> labelBasedConnections, ref List<LocalFlowModel> localFlows)
        {
            // A null or blank label yields no parts, so nothing is restored.
            var labelParts = !string.IsNullOrWhiteSpace(subscriptionLabel) ? subscriptionLabel.Split(new char[] { '@' }) : null;
            // Exactly two parts are required; "a@b@c" splits into three and is ignored.
            if ((labelParts != null) && (2 == labelParts.Length))
            {
                string deviceName;
                string portID = labelParts[0];
                deviceName = labelParts[1];
                if ((receiveChannel != null) && !string.IsNullOrWhiteSpace(portID))
                {
                    //subscribed to a label
                    if (!labelParts[1].Equals("."))
                    {
                        // A blank device name, e.g. "Ch1@ ", adds nothing.
                        if (!string.IsNullOrWhiteSpace(deviceName))
                        {
                            var connection = new LabelBasedConnectionModel(receiveChannel, portID, deviceName);
                            labelBasedConnections.Add(connection);
                        }
                    }
                    else
                    {
                        // find the transmit channel with the label
                        var txChan = txChannels.Find(x => x.Label.Equals(portID));
                        // No local flow is made when no transmit channel carries that exact label;
                        // Find returns the first match.
                        if (null != txChan)
                        {
                            // The single-slot flow is created with 0 as its last argument.
                            var localFlow = CreateSingleSlotLocalFlow(txChan, receiveChannel, 0);
                            if (null != localFlow)
                            {
                                localFlows.Add(localFlow);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The OMNEO counterpart of the string overload: reads the sink port's connections and uses
        /// only the first connection's external end point. Its port and node IDs play the roles of
        /// port and device in "port@device". It returns false only when the connections can't be
        /// read; an empty connection list or an unmatched label still returns true without adding
        /// anything.
        /// </summary>
        private static bool RestoreLabelBasedConnectionOrLocalFlow(OcaNetworkMediaPortDanteProxy sinkChannelProxy, ReceiveAudioChannelModel receiveChannel, List<TransmitAudioChannelModel> transmitChannels, ref List<LabelBasedConnectionModel> labelBasedConnections, ref List<LocalFlowModel> localFlows)
        {
            //check the connections against receiver's ONo
            ReadOnlyCollection<OcaNetworkMediaConnection> connections = null;
            // Failure is logged below and returned, which stops the caller's sink loop.
            bool success = sinkChannelProxy.GetConnections(out connections).Succeeded();
            if (success)
            {
                // get label based connections for Rx channel
                if (connections.Count > 0)
                {
                    // The generic end point IDs are converted to their Dante forms to reach the
                    // port and node strings.
                    var externalEndPoint = OcaNetworkDanteMediaPortID.CreateFromBase(connections[0].ExternalEndPoint.PortID);
                    var nodeID = OcaNetworkDanteNodeID.CreateFromBase(connections[0].ExternalEndPoint.NodeID);

                    // A missing conversion or value falls back to an empty string, which the next
                    // check rejects.
                    string portID = ((null != externalEndPoint) && (null != externalEndPoint.PortID.Value)) ? externalEndPoint.PortID.Value : string.Empty;
                    string deviceName = ((null != nodeID) && (null != nodeID.NodeID.Value)) ? nodeID.NodeID.Value : string.Empty;

                    // Both parts must be non-blank, matching the string overload's checks.
                    if (!string.IsNullOrWhiteSpace(portID) && !string.IsNullOrWhiteSpace(deviceName))
                    {
                        //subscribed to a label
                        if (!deviceName.Equals("."))
                        {
                            if (!string.IsNullOrWhiteSpace(deviceName))
                            {
                                // create a lbc
                                var labelBasedConnection = new LabelBasedConnectionModel(receiveChannel, portID, deviceName);
                                labelBasedConnections.Add(labelBasedConnection);

                            }
                        }
                        else
                        {
                            // find the transmit channel with the label
                            var txChan = transmitChannels.Find(x => x.Label.Equals(portID));
                            // Logged before the lookup, so it also appears when no transmit
                            // channel carries the label.
                            OcfHostInterface.LogInfo("Found a local flow for Rx chan {0}, Tx chan label {1}", receiveChannel.Label, portID);
                            if (null != txChan)
                            {
                                var localFlow = CreateSingleSlotLocalFlow(txChan, receiveChannel, 0);
                                if (null != localFlow)
                                {
                                    localFlows.Add(localFlow);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                OcfHostInterface.LogError("Failed to retrieve label based connections for device: {0} and receive channel ONo: {1}", receiveChannel.DeviceName, receiveChannel.ONo);
            }

            // Reflects only the GetConnections call, not whether a connection or flow was created.
            return success;
        }
    }
}
