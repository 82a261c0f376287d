/*
 * Turns flow data read back from a Dante node, or from OCA flow objects, into the receive,
 * transmit and local flow models that the proxy keeps, and tracks which kinds of device (real,
 * virtual) the proxy stands for. The two Restore methods walk the node's flow numbers in order,
 * query each flow's state, channels and addresses, and pass them to the static converters, which
 * sort each result into a multicast or unicast list. The instance converters resolve media ports
 * or channel positions against the proxy's own audio device, and every converter returns null when
 * a channel cannot be found. Device-type flags live in m_consolidatedDeviceTypes and
 * m_preferredDeviceType, which AppendDeviceType, RemoveDevice and ResetOmneoInfoToDefault update
 * together. The attach, detach and handler methods set up and tear down the node and its event
 * handlers in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Oca;
using Oca.HostInterface.Interfaces;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network;
using Ixdalin.Omneo.MelriRia.Business.Data.EventHandler;
using Ixdalin.Omneo.HostInterface.Interfaces;
using Ixdalin.Omneo.DataTypes.Network;
using Ixdalin.Omneo.MelriRia.Domain.Enums;
using Ixdalin.Omneo.MelriRia.Domain.EventArgs;
using Ixdalin.Omneo.MelriRia.Domain.Models;
using Ixdalin.Omneo.MelriRia.Domain.Helpers.Converters;
using System.Linq;
using Ixdalin.Omneo.MelriRia.Business.Services;
namespace Ixdalin.Omneo.MelriRia.Business.Data
{
    public partial class DeviceProxy : IDisposable
    {
        #region Private methods
        /// <summary>
        /// This method restores the active receive flows of the dante node
        /// </summary>
        /// <returns>true if successful</returns>
        private static bool RestoreReceiveFlows(DanteDeviceInfoEventArgs message, OmneoDanteNode danteNode, IList<ReceiveAudioChannelModel> sinkChannels, UInt16 maxRxFlows, out IList<ReceiveFlowModel> multicastReceiveFlows, out IList<ReceiveFlowModel> unicastReceiveFlows)
        {
            // The out lists are created before any node call, so callers always get lists, even
            // when the first query fails; flows found before a failure stay in them.
            multicastReceiveFlows = new List<ReceiveFlowModel>();
            unicastReceiveFlows = new List<ReceiveFlowModel>();

            UInt16 numRxFlows;
            bool success = danteNode.GetUsedRxFlowsCount(out numRxFlows);

            bool isFlowActive = false;
            bool isUnicast = false;

            ReadOnlyCollection<UInt16> flowChannelList = null;
            ReadOnlyCollection<string> ipStringList = null;
            ReadOnlyCollection<UInt16> ports = null;

            // Flow numbers start at 1, and the loop ends on the first failed node query, so the
            // return value is false as soon as any GetRxFlow or GetIpAddresses call fails.
            for (UInt16 flowCount = 1; (flowCount <= maxRxFlows) && (success != false); flowCount++)
            {
                // Receive flows are numbered after the transmit flows on the device, so index 1
                // with 32 transmit flows becomes sink flow 33.
                UInt16 sinkFlowId = ConvertSinkFlowID(danteNode, flowCount, false);
                success = danteNode.GetRxFlow(sinkFlowId, out isFlowActive, out flowChannelList);

                if (success)
                {
                    if (isFlowActive)
                    {
                        // The false argument asks for the receive side's addresses; the transmit
                        // restore passes true.
                        success = danteNode.GetIpAddresses(sinkFlowId, false, out isUnicast, out ipStringList, out ports);
                        if (success)
                        {
                            // Only flows that report unicast and have at least one address are
                            // converted; ports must then hold at least one entry too, because
                            // ports[0] is read with ipStringList[0].
                            if (isUnicast && ipStringList.Count > 0)
                            {
                                ReceiveFlowModel receiveFlow = ConvertToReceiveFlowModel(sinkFlowId, message.DeviceReferenceId, sinkChannels, flowChannelList,
                                                            message.Service.HostIpAddress, ipStringList[0], ports[0]);
                                // A null result means a channel position in the flow had no
                                // matching sink channel; that flow is skipped but success stays
                                // true, so the loop goes on.
                                if (receiveFlow != null)
                                {
                                    // The first address decides which list gets the flow, using
                                    // the same multicast test the converter uses for the flow's
                                    // connection type.
                                    if (ipStringList[0].IsMulticastIP())
                                    {
                                        multicastReceiveFlows.Add(receiveFlow);
                                    }
                                    else
                                    {
                                        unicastReceiveFlows.Add(receiveFlow);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Builds a receive flow model from an OCA flow object, taking the destination from the
        /// first entry of DestinationAddresses, which must therefore not be empty.
        /// </summary>
        private ReceiveFlowModel ConvertToReceiveFlowModel(OmneoNetworkDanteFlow flow, ConnectionType receiveType)
        {
            ReceiveFlowModel model = null;
            UInt16 flowID = (UInt16)((OcaNetworkDanteFlow)flow).FlowId;
            bool isSecure = (bool)flow.Secure;
            UInt16 destPort = (UInt16)flow.DestinationAddresses[0].Port;
            string destAddress = flow.DestinationAddresses[0].Host.ToString();
            string hostIpAddress = m_audioDevice.HostIpAddress;
            IList<ReceiveFlowSlotModel> slots = new List<ReceiveFlowSlotModel>();

            // NrMediaPortsPerSlot gives the number of media ports in each slot, while MediaPorts
            // is one flat list read in order across all slots; flowChanCount is the running index
            // into that flat list.
            Int32 slotCount = flow.NrMediaPortsPerSlot.Count;
            int flowChanCount = 0;
            bool success = true;

            for (int slotSeq = 0; slotSeq < slotCount; slotSeq++)
            {
                ReceiveFlowSlotModel slot = new ReceiveFlowSlotModel();
                UInt16 numMpPerSlot = (UInt16)flow.NrMediaPortsPerSlot[slotSeq];
                for (int channelCount = 0; channelCount < numMpPerSlot; channelCount++)
                {
                    // A media port number of 0 marks an empty position: it adds no channel but
                    // still uses up one index. For example, per-slot counts [2,1] with ports
                    // [5,0,7] give slot 0 the channel for port 5 and slot 1 the channel for port
                    // 7.
                    if ((UInt32)((OcaNetworkDanteFlow)flow).MediaPorts[flowChanCount] != 0)
                    {
                        ReceiveAudioChannelModel channel = FindReceiveChannelByMediaPortNo(((OcaNetworkDanteFlow)flow).MediaPorts[flowChanCount]);
                        if (channel != null)
                        {
                            slot.ReceiveChannels.Add(channel);
                        }
                        else
                        {
                            OcfHostInterface.LogError("Failed to find the media port no: {0} from device proxy representing device {1}", ((OcaNetworkDanteFlow)flow).MediaPorts[flowChanCount], m_audioDevice.Name);
                            // The inner loop keeps going through the rest of this slot after a
                            // miss; the check below then stops the slot loop, and the method
                            // returns null.
                            success = false;
                        }
                    }
                    flowChanCount++;
                }
                if (!success)
                {
                    break;
                }
                slots.Add(slot);
            }
            if (success)
            {
                model = new ReceiveFlowModel(flowID, slots, isSecure, m_audioDevice.ReferenceId, destPort, hostIpAddress, destAddress, receiveType);
            }
            return model;
        }

        /// <summary>
        /// Parses a packed channel list from the node, where each slot is either 65535 (empty) or a
        /// count followed by that many channel positions. For example, [2,3,4,65535,1,9] gives slot
        /// 0 positions 3 and 4, an empty slot 1, and slot 2 position 9. A count must not exceed the
        /// entries that follow it, or indexing runs past the list.
        /// </summary>
        private static ReceiveFlowModel ConvertToReceiveFlowModel(UInt16 flowId, Guid deviceReferenceId, IList<ReceiveAudioChannelModel> receiveChannels, ReadOnlyCollection<UInt16> channels, string hostIpAddress, string destinationIpAddress, UInt16 destPort)
        {
            ReceiveFlowModel model = null;
            bool isSecure = false;
            UInt16 destinationPort = destPort;
            // Secure is always false for flows restored this way; only the connection type comes
            // from the destination address.
            ConnectionType flowType = destinationIpAddress.IsMulticastIP()
                ? ConnectionType.Multicast
                : ConnectionType.Unicast;
            IList<ReceiveFlowSlotModel> slots = new List<ReceiveFlowSlotModel>();
            bool success = true;

            int channelListSize = channels.Count;
            int channelListIndex = 0;
            // channelListIndex always points at the next slot header when this loop tests it; the
            // inner loop leaves it just past the slot's last position.
            while (channelListIndex < channelListSize && success != false)
            {
                ReceiveFlowSlotModel receiveFlowSlot = new ReceiveFlowSlotModel();

                // Value set to 65535 if this is an unpopulated slot
                if (channels[channelListIndex] != 65535)
                {
                    UInt16 nRxChannels = channels[channelListIndex];
                    // The count entry itself is consumed here, so the first lookup below reads the
                    // first position after it. A count of 0 gives an empty slot.
                    channelListIndex++;
                    while (nRxChannels != 0 && success != false)
                    {
                        // The lambda reads channelListIndex when FirstOrDefault runs, so the
                        // increment on the next line must stay after the lookup. The first receive
                        // channel whose ChannelPosition matches is used.
                        ReceiveAudioChannelModel receiveChannel = receiveChannels.FirstOrDefault(rxChan => rxChan.ChannelPosition == channels[channelListIndex]);
                        channelListIndex++;
                        success = (null != receiveChannel);
                        if (success)
                        {
                            receiveFlowSlot.ReceiveChannels.Add(receiveChannel);
                        }
                        nRxChannels--;
                    }
                }
                else
                {
                    channelListIndex++;
                }
                // The slot is added even when a lookup failed partway, but success is then false
                // and the method returns null.
                slots.Add(receiveFlowSlot);

            }

            if (success)
            {
                model = new ReceiveFlowModel(flowId, slots, isSecure, deviceReferenceId, destinationPort, hostIpAddress, destinationIpAddress, flowType);
            }
            return model;
        }

        /// <summary>
        /// Like the packed parser above, but the per-slot counts come in their own list and
        /// channels holds only positions, read in order across slots by the running index
        /// channelCount. A position of 65535 leaves its place empty but still uses an index. For
        /// example, counts [2,1] with channels [3,65535,9] give slot 0 position 3 and slot 1
        /// position 9. channels must hold at least the sum of the counts.
        /// </summary>
        private ReceiveFlowModel ConvertToReceiveFlowModel(UInt16 flowId, ReadOnlyCollection<UInt16> nrChannelsPerSlot, ReadOnlyCollection<UInt16> channels, string ipAddress, UInt16 destPort)
        {
            ReceiveFlowModel model = null;
            bool isSecure = false;
            UInt16 destinationPort = destPort;
            string destinationAddress = ipAddress;
            string hostIpAddress = m_audioDevice.HostIpAddress;
            ConnectionType flowType = ipAddress.IsMulticastIP()
                ? ConnectionType.Multicast
                : ConnectionType.Unicast;
            IList<ReceiveFlowSlotModel> slots = new List<ReceiveFlowSlotModel>();

            int slotCount = nrChannelsPerSlot.Count;
            bool success = true;
            UInt16 channelCount = 0;
            // Iterate over each slot in the flow
            for (int slotCounter = 0; slotCounter < slotCount && success != false; slotCounter++)
            {
                ReceiveFlowSlotModel receiveFlowSlot = new ReceiveFlowSlotModel();
                // Iterate over each channel in the current slot
                for (UInt16 channelIndex = 0; channelIndex < nrChannelsPerSlot[slotCounter] && success != false; channelIndex++)
                {
                    // Value set to 65535 if this is an unpopulated slot
                    if (channels[channelCount] != 65535)
                    {
                        // Positions are resolved against the proxy's own receive channels rather
                        // than a list passed in, and the first miss ends both loops.
                        ReceiveAudioChannelModel receiveChannel = FindReceiveChannelByPosition(channels[channelCount]);
                        success = (null != receiveChannel);
                        if (success)
                        {
                            receiveFlowSlot.ReceiveChannels.Add(receiveChannel);
                        }
                    }
                    channelCount++;
                }
                slots.Add(receiveFlowSlot);
            }

            if (success)
            {
                model = new ReceiveFlowModel(flowId, slots, isSecure, m_audioDevice.ReferenceId, destinationPort, hostIpAddress, destinationAddress, flowType);
            }
            return model;
        }

        /// <summary>
        /// Transmit counterpart of RestoreReceiveFlows; flow numbers are used as they are, with no
        /// sink conversion, and GetIpAddresses is asked for the transmit side.
        /// </summary>
        private static bool RestoreTransmitFlows(DanteDeviceInfoEventArgs message, OmneoDanteNode danteNode, IList<TransmitAudioChannelModel> transmitChannels, UInt16 maxTxFlows,  out IList<TransmitFlowModel> multicastTransmitFlows, out IList<TransmitFlowModel> unicastTransmitFlows)
        {
            multicastTransmitFlows = new List<TransmitFlowModel>();
            unicastTransmitFlows = new List<TransmitFlowModel>();

            UInt16 numTxFlows;
            bool success = danteNode.GetUsedTxFlowsCount(out numTxFlows);

            bool isFlowActive = false;
            bool isUnicast = false;

            ReadOnlyCollection<UInt16> flowChannelList = null;
            ReadOnlyCollection<string> ipStringList = null;
            ReadOnlyCollection<UInt16> ports = null;

            // numTxFlows counts down once per active flow, so the loop stops after the last active
            // flow instead of reaching maxTxFlows. For example, with 2 used flows active at
            // numbers 1 and 5, only numbers 1 to 5 are queried.
            for (UInt16 flowCount = 1; flowCount <= maxTxFlows && numTxFlows > 0; flowCount++)
            {
                // After a failure, the && skips further GetTxFlow calls; the loop keeps running
                // but does nothing, and false is returned.
                success = success && danteNode.GetTxFlow(flowCount, out isFlowActive, out flowChannelList);

                if (success)
                {
                    if (isFlowActive)
                    {
                        //decrement the ctr and check if done so we don't retrieve extra flows
                        numTxFlows--;

                        success = danteNode.GetIpAddresses(flowCount, true, out isUnicast, out ipStringList, out ports);
                        if (success)
                        {
                            if (isUnicast && ipStringList.Count > 0)
                            {
                                // A null result means a channel position had no transmit channel;
                                // the flow is left out of both lists without changing success.
                                TransmitFlowModel transmitFlow = ConvertToTransmitFlowModel(message, flowCount, flowChannelList, transmitChannels, ipStringList[0], ports[0]);
                                if (transmitFlow != null)
                                {
                                    if (ipStringList[0].IsMulticastIP())
                                    {
                                        multicastTransmitFlows.Add(transmitFlow);
                                    }
                                    else
                                    {
                                        unicastTransmitFlows.Add(transmitFlow);
                                    }
                                }
                            }
                        }
                        isFlowActive = false;
                        flowChannelList = null;
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Builds a transmit flow model from an OCA flow object; each slot carries one media port,
        /// so MediaPorts[i] belongs to slot i, for NrSlots slots. Port 0 gives an empty slot. The
        /// destination comes from the first DestinationAddresses entry.
        /// </summary>
        private TransmitFlowModel ConvertToTransmitFlowModel(OmneoNetworkDanteFlow flow, ConnectionType transmitType)
        {
            TransmitFlowModel model = null;
            UInt16 flowID = (UInt16)((OcaNetworkDanteFlow)flow).FlowId;
            bool isSecure = (bool)flow.Secure;
            UInt16 destPort = (UInt16)flow.DestinationAddresses[0].Port;
            string hostIpAddress = m_audioDevice.HostIpAddress;
            string destAddress = flow.DestinationAddresses[0].Host.ToString();
            IList<TransmitFlowSlotModel> slots = new List<TransmitFlowSlotModel>();

            int slotCount = (UInt16)flow.NrSlots;
            int flowChanCount = 0;
            bool success = true;
            for (int slotSeq = 0; slotSeq < slotCount; slotSeq++)
            {
                TransmitFlowSlotModel slot = new TransmitFlowSlotModel();
                if ((UInt32)((OcaNetworkDanteFlow)flow).MediaPorts[flowChanCount] != 0)
                {
                    TransmitAudioChannelModel channel = FindTransmitChannelByMediaPortNo(((OcaNetworkDanteFlow)flow).MediaPorts[flowChanCount]);
                    slot.TransmitChannel = channel;
                    if (channel != null)
                    {
                        slot.TransmitChannel = channel;
                    }
                    else
                    {
                        OcfHostInterface.LogError("Failed to find the media port no: {0} from device proxy representing device {1}", ((OcaNetworkDanteFlow)flow).MediaPorts[flowChanCount], m_audioDevice.Name);
                        success = false;
                        // The break comes before the slot is added, and a failed lookup makes the
                        // method return null.
                        break;
                    }
                }
                flowChanCount++;
                slots.Add(slot);
            }
            if (success)
            {
                model = new TransmitFlowModel(flowID, slots, isSecure, m_audioDevice.ReferenceId, destPort, hostIpAddress, destAddress, transmitType);
            }
            return model;
        }

        /// <summary>
        /// channels holds one channel position per slot, with 65535 marking an empty slot. For
        /// example, [4,65535,6] gives slot 0 position 4, an empty slot 1 and slot 2 position 6.
        /// Host address and device reference come from the discovery message rather than from the
        /// proxy.
        /// </summary>
        private static TransmitFlowModel ConvertToTransmitFlowModel(DanteDeviceInfoEventArgs message, UInt16 flowId, ReadOnlyCollection<UInt16> channels, IList<TransmitAudioChannelModel> transmitChannels, string destIpAddress, UInt16 destPort)
        {
            TransmitFlowModel model = null;
            UInt16 flowID = flowId;
            bool isSecure = false;
            UInt16 destPortNumber = destPort;
            string hostIpAddress = message.Service.HostIpAddress;
            string destinationIpAddress = destIpAddress;
            IList<TransmitFlowSlotModel> slots = new List<TransmitFlowSlotModel>();
            ConnectionType flowType = ConnectionType.Unicast;

            flowType = destIpAddress.IsMulticastIP()
                ? ConnectionType.Multicast
                : ConnectionType.Unicast;

            int slotCount = channels.Count;
            bool success = true;
            for (int slotIndex = 0; slotIndex < slotCount; slotIndex++)
            {
                TransmitFlowSlotModel slot = new TransmitFlowSlotModel();
                // Value set to 65535 if this is an unpopulated slot
                if (channels[slotIndex] != 65535)
                {
                    // The first transmit channel with a matching ChannelPosition is used; a miss
                    // logs the slot index, stops the loop and makes the method return null.
                    TransmitAudioChannelModel channel = transmitChannels.FirstOrDefault(chan => chan.ChannelPosition == channels[slotIndex]);
                    if (channel != null)
                    {
                        slot.TransmitChannel = channel;
                    }
                    else
                    {
                        OcfHostInterface.LogError("Failed to find the channel position: {0} for device {1}", slotIndex, message.Service.Name);
                        success = false;
                        break;
                    }
                }
                slots.Add(slot);
            }
            if (success)
            {
                model = new TransmitFlowModel(flowID, slots, isSecure, message.DeviceReferenceId, destPortNumber, hostIpAddress, destinationIpAddress, flowType);
            }
            return model;
        }

        /// <summary>
        /// Same slot layout as the static overload, but positions are resolved against the proxy's
        /// own transmit channels, and the host address is left empty.
        /// </summary>
        private TransmitFlowModel ConvertToTransmitFlowModel(UInt16 flowId, ReadOnlyCollection<UInt16> channels, string destIpAddress, UInt16 destPort)
        {
            TransmitFlowModel model = null;
            UInt16 flowID = flowId;
            bool isSecure = false;
            UInt16 destPortNumber = destPort;
            string hostIpAddress = String.Empty;
            string destinationIpAddress = destIpAddress;
            IList<TransmitFlowSlotModel> slots = new List<TransmitFlowSlotModel>();
            ConnectionType flowType = ConnectionType.Unicast;

            flowType = destIpAddress.IsMulticastIP()
                ? ConnectionType.Multicast
                : ConnectionType.Unicast;

            int slotCount = channels.Count;
            bool success = true;
            for (int slotIndex = 0; slotIndex < slotCount; slotIndex++)
            {
                TransmitFlowSlotModel slot = new TransmitFlowSlotModel();
                // Value set to 65535 if this is an unpopulated slot
                if (channels[slotIndex] != 65535)
                {
                    TransmitAudioChannelModel channel = FindTransmitChannelByPosition(channels[slotIndex]);
                    if (channel != null)
                    {
                        slot.TransmitChannel = channel;
                    }
                    else
                    {
                        OcfHostInterface.LogError("Failed to find the channel position: {0} from device proxy representing device {1}", slotIndex, m_audioDevice.Name);
                        success = false;
                        break;
                    }
                }
                slots.Add(slot);
            }
            if (success)
            {
                model = new TransmitFlowModel(flowID, slots, isSecure, m_audioDevice.ReferenceId, destPortNumber, hostIpAddress, destinationIpAddress, flowType);
            }
            return model;
        }

        /// <summary>
        /// Resolves every source media port to a transmit channel and then every sink media port to
        /// a receive channel; the first miss logs and returns null, and sink ports are not looked
        /// at if a source port failed.
        /// </summary>
        private LocalFlowModel ConvertToLocalFlowModel( OmneoNetworkDanteLocalFlow flow )
        {
            LocalFlowModel model = null;
            bool success = true;
            ushort flowID = (ushort)((OcaNetworkDanteFlow)flow).FlowId;
            IList<TransmitAudioChannelModel> txChannels = new List<TransmitAudioChannelModel>();
            IList<ReceiveAudioChannelModel> rxChannels = new List<ReceiveAudioChannelModel>();

            int txMPCount = flow.SourceMediaPorts.Count;
            for (int txMP = 0; txMP < txMPCount; txMP++)
            {
                TransmitAudioChannelModel channel = FindTransmitChannelByMediaPortNo(flow.SourceMediaPorts[txMP]);
                if (channel != null)
                {
                    txChannels.Add(channel);
                }
                else
                {
                    OcfHostInterface.LogError("Failed to find the source media port no: {0} from device proxy representing device: {1}", flow.SourceMediaPorts[txMP], m_audioDevice.Name);
                    success = false;
                    break;
                }
            }

            if (success)
            {
                int rxMPCount = flow.SinkMediaPorts.Count;
                for (int rxMP = 0; rxMP < rxMPCount; rxMP++)
                {
                    ReceiveAudioChannelModel channel = FindReceiveChannelByMediaPortNo(flow.SinkMediaPorts[rxMP]);
                    if (channel != null)
                    {
                        rxChannels.Add(channel);
                    }
                    else
                    {
                        OcfHostInterface.LogError("Failed to find the sink media port no: {0} from device proxy representing device: {1}", flow.SinkMediaPorts[rxMP], m_audioDevice.Name);
                        success = false;
                        break;
                    }
                }
            }

            if (success)
            {
                // The per-slot counts are copied into a UInt16 list because
                // LocalFlowModel.Initialize takes them in that form together with the two channel
                // lists.
                IList<UInt16> nrMpPerSlot = new List<UInt16>();
                int nrSlotsCount = flow.NrMediaPortsPerSlot.Count;
                for (int slot = 0; slot < nrSlotsCount; slot++)
                {
                    nrMpPerSlot.Add((UInt16)flow.NrMediaPortsPerSlot[slot]);
                }
                LocalFlowModel localFlow = new LocalFlowModel();

                // The model is returned only when Initialize reports success; otherwise the
                // failure is logged and null is returned.
                if (localFlow.Initialize(txChannels, rxChannels, nrMpPerSlot, flowID))
                {
                    model = localFlow;
                }
                else
                {
                    OcfHostInterface.LogError("Failed to create local flow model for device: {0}", m_audioDevice.Name);
                }
            }
            return model;
        }

        /// <summary>
        /// The device numbers receive flows after the transmit flows. With 32 transmit flows, false
        /// maps index 1 to device flow 33, and true maps device flow 33 back to 1. With true,
        /// flowId must be larger than the transmit count, or the UInt16 subtraction wraps around.
        /// </summary>
        private static UInt16 ConvertSinkFlowID(OmneoDanteNode danteNode, UInt16 flowId, bool bFromHigherLayer)
        {
            UInt16 deviceFlowId = 0;
            UInt16 numTxFlows = 0;
            UInt16 numRxFlows = 0;
            danteNode.GetMaximumFlows(out numTxFlows, out numRxFlows);
            if (bFromHigherLayer)
            {
                deviceFlowId = (UInt16)(flowId - numTxFlows);
            }
            else
            {
                deviceFlowId = (UInt16)(numTxFlows + flowId);
            }
            return deviceFlowId;
        }

        /// <summary>
        /// The flag is always added to the consolidated set, but the preferred type changes only
        /// when it is currently NONE or VIRTUAL. For example, preferred VIRTUAL plus REAL becomes
        /// REAL, while preferred REAL stays REAL whatever is appended. Any other stored value,
        /// including combined flags, also stays.
        /// </summary>
        private void AppendDeviceType(DeviceTypes devType)
        {
            AddDeviceType(devType);
            switch (m_preferredDeviceType)
            {
                case DeviceTypes.NONE:
                    {
                        break;
                    }
                case DeviceTypes.REAL:
                    {
                        return;
                    }
                case DeviceTypes.VIRTUAL:
                    {
                        break;
                    }
                default:
                    {
                        return;
                    }
            }
            m_preferredDeviceType = devType;
        }

        private void AddDeviceType(DeviceTypes devType)
        {
            m_consolidatedDeviceTypes |= devType;
        }

        /// <summary>
        /// Removing REAL while VIRTUAL is also present resets all OCA state, which makes VIRTUAL
        /// the preferred type; removing REAL alone sets the preferred type to NONE. Removing any
        /// other type only clears its flag.
        /// </summary>
        private void RemoveDevice(DeviceTypes devType)
        {
            if (DeviceTypes.REAL == devType)
            {
                if (ContainsType(DeviceTypes.REAL | DeviceTypes.VIRTUAL))
                {
                    ResetOmneoInfoToDefault();
                }
                else if (ContainsType(DeviceTypes.REAL))
                {
                    m_preferredDeviceType = DeviceTypes.NONE;
                }
            }

            RemoveDeviceType(devType);
        }

        private void RemoveDeviceType(DeviceTypes devType)
        {
            m_consolidatedDeviceTypes &= ~devType;
        }

        /// <summary>
        /// True only when every bit of devType is set, so REAL | VIRTUAL needs both flags present.
        /// </summary>
        private Boolean ContainsType(DeviceTypes devType)
        {
            return (devType == (m_consolidatedDeviceTypes & devType));
        }

        /// <summary>
        /// The event handler is terminated and remote events are stopped before the node is
        /// disposed. The field is then cleared, so a second call does nothing.
        /// </summary>
        private void DetachDanteNode()
        {
            if (null != m_danteNode)
            {
                TerminateOmneoDanteNodeEventHandler();
                m_danteNode.StopReceivingRemoteEvents();
                m_danteNode.Dispose();
                m_danteNode = null;
            }
        }

        /// <summary>
        /// The proxy owns the node it holds: any earlier node is detached and disposed before the
        /// new one is stored.
        /// </summary>
        private void AttachDanteNode(OmneoDanteNode danteNode)
        {
            DetachDanteNode();
            m_danteNode = danteNode;
        }

        /// <summary>
        /// Each channel list is cleared under its own lock, one after the other, so the two locks
        /// are never held together. Object numbers, session ID and remote object number all go back
        /// to Invalid, and the preferred type falls back to VIRTUAL.
        /// </summary>
        private void ResetOmneoInfoToDefault()
        {
            lock (m_receiveChannelsLocker)
            {
                foreach (var chan in m_audioDevice.RxChannels)
                {
                    chan.ONo = OcaONo.Invalid;
                    chan.EventHandler = null;
                }
            }

            lock (m_transmitChannelsLocker)
            {
                foreach (var chan in m_audioDevice.TxChannels)
                {
                    chan.ONo = OcaONo.Invalid;
                    chan.EventHandler = null;
                }
            }
            m_sessionID = OcaSessionID.Invalid;
            m_remoteNetworkDanteONo = OcaONo.Invalid;
            m_preferredDeviceType = DeviceTypes.VIRTUAL;
        }

        /// <summary>
        /// Builds a local flow with one slot holding one channel, linking a single transmit channel
        /// to a single receive channel. The result of Initialize is not checked, so the model is
        /// returned in either case.
        /// </summary>
        private static LocalFlowModel CreateSingleSlotLocalFlow(TransmitAudioChannelModel txChan, ReceiveAudioChannelModel rxChan, ushort flowID)
        {
            LocalFlowModel localFlow = new LocalFlowModel();
            if (localFlow != null)
            {
                IList<TransmitAudioChannelModel> txChannel = new List<TransmitAudioChannelModel>();
                txChannel.Add(txChan);

                IList<ReceiveAudioChannelModel> rxChannel = new List<ReceiveAudioChannelModel>();
                rxChannel.Add(rxChan);

                IList<UInt16> channelsPerSlot = new List<UInt16>();
                channelsPerSlot.Add(1);

                localFlow.Initialize(txChannel, rxChannel, channelsPerSlot, flowID);
            }
            return localFlow;
        }

        /// <summary>
        /// Returns false when no OCA event handler exists; otherwise returns what the handler's
        /// Initialize reports.
        /// </summary>
        private Boolean InitializeOcaEventHandler(String deviceName)
        {
            Boolean success = false;
            if (m_omneoEventHandler != null)
            {
                success = m_omneoEventHandler.Initialize(deviceName);
            }
            return success;
        }

        /// <summary>
        /// Does nothing when no OCA event handler exists.
        /// </summary>
        private void TerminateOcaEventHandler()
        {
            if (m_omneoEventHandler != null)
            {
                m_omneoEventHandler.Terminate();
            }
        }

        /// <summary>
        /// Returns false when no node event handler exists, so callers cannot tell a missing
        /// handler from a failed Initialize.
        /// </summary>
        private Boolean InitializeOmneoDanteNodeEventHandler()
        {
            Boolean success = false;
            if (m_omneoDanteNodeEventHandler != null)
            {
                success = m_omneoDanteNodeEventHandler.Initialize();
            }
            return success;
        }

        /// <summary>
        /// Does nothing when no node event handler exists; DetachDanteNode calls this before the
        /// node stops its remote events.
        /// </summary>
        private void TerminateOmneoDanteNodeEventHandler()
        {
            if (m_omneoDanteNodeEventHandler != null)
            {
                m_omneoDanteNodeEventHandler.Terminate();
            }
        }

        #endregion Private methods
    }
}
