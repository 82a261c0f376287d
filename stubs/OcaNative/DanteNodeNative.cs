// Stand-in for the native audio-over-IP (Dante) node API of the OMNEO host interface, as
// Ixdalin.Omneo's OmneoDanteNode calls it. The simulated network holds no Dante-only devices: RetrieveDanteNode finds no node, and a
// node's functions answer as a node that is not there.
using System;

namespace OcaNative
{
    public static unsafe partial class HostInterfaceNative
    {
        public enum DanteNodeEvent
        {
            ManualTxFlowCreated,
            ManualRxFlowCreated,
            ManualFlowDeleted,
            SubscriptionAdded,
            SubscriptionDeleted,
            RxLatencyChanged,
            ConnectionLost
        }

        public delegate void DanteNodeEventCallback(DanteNodeEvent kind, ushort id, ushort[] channels, ushort[] channelsPerSlot, string[] addresses, ushort[] ports, string label, uint latency);

        public static IntPtr OmneoHostInterface_RetrieveDanteNode(IntPtr hostInterface, string serviceName)
        {
            return IntPtr.Zero;
        }

        public static void DanteNode_StartReceivingRemoteEvents(IntPtr node, DanteNodeEventCallback callback)
        {
        }

        public static void DanteNode_StopReceivingRemoteEvents(IntPtr node)
        {
        }

        public static void DanteNode_Destroy(IntPtr node)
        {
            NativeHandles.Free(node);
        }

        public static bool DanteNode_GetEncoding(IntPtr node, out byte encoding)
        {
            encoding = default(byte);
            // The simulated network has no audio-over-IP-only nodes; a node that is not there answers nothing.
            return false;
        }

        public static bool DanteNode_GetMaximumFlows(IntPtr node, out ushort maxTxFlows, out ushort maxRxFlows)
        {
            maxTxFlows = default(ushort);
            maxRxFlows = default(ushort);
            // The simulated network has no audio-over-IP-only nodes; a node that is not there answers nothing.
            return false;
        }

        public static bool DanteNode_GetMaximumFlowSlots(IntPtr node, out ushort totalMaxFlowSlots, out ushort maxTxFlowSlots, out ushort maxRxFlowSlots)
        {
            totalMaxFlowSlots = default(ushort);
            maxTxFlowSlots = default(ushort);
            maxRxFlowSlots = default(ushort);
            // The simulated network has no audio-over-IP-only nodes; a node that is not there answers nothing.
            return false;
        }

        public static bool DanteNode_GetLatency(IntPtr node, out uint maximumRxLatency, out uint rxLatency, out uint minimumTxLatency)
        {
            maximumRxLatency = default(uint);
            rxLatency = default(uint);
            minimumTxLatency = default(uint);
            // The simulated network has no audio-over-IP-only nodes; a node that is not there answers nothing.
            return false;
        }

        public static bool DanteNode_GetTxLatency(IntPtr node, out uint minimumTxLatency, out uint txLatency)
        {
            minimumTxLatency = default(uint);
            txLatency = default(uint);
            // The simulated network has no audio-over-IP-only nodes; a node that is not there answers nothing.
            return false;
        }

        public static bool DanteNode_GetRxPorts(IntPtr node, out ushort minimumRxPort, out ushort maximumRxPort)
        {
            minimumRxPort = default(ushort);
            maximumRxPort = default(ushort);
            // The simulated network has no audio-over-IP-only nodes; a node that is not there answers nothing.
            return false;
        }

        public static bool DanteNode_GetNumberOfChannels(IntPtr node, out ushort txChannels, out ushort rxChannels)
        {
            txChannels = default(ushort);
            rxChannels = default(ushort);
            // The simulated network has no audio-over-IP-only nodes; a node that is not there answers nothing.
            return false;
        }

        public static bool DanteNode_GetLabels(IntPtr node, ushort channel, bool transmit, out string[] labels)
        {
            labels = default(string[]);
            // The simulated network has no audio-over-IP-only nodes; a node that is not there answers nothing.
            return false;
        }

        public static bool DanteNode_GetAdvertisedName(IntPtr node, ushort channel, bool transmit, out string name)
        {
            name = default(string);
            // The simulated network has no audio-over-IP-only nodes; a node that is not there answers nothing.
            return false;
        }

        public static bool DanteNode_GetSampleRate(IntPtr node, ushort channel, bool transmit, out float sampleRate)
        {
            sampleRate = default(float);
            // The simulated network has no audio-over-IP-only nodes; a node that is not there answers nothing.
            return false;
        }

        public static bool DanteNode_GetSupportedEncodings(IntPtr node, ushort channel, bool transmit, out byte[] encodings)
        {
            encodings = default(byte[]);
            // The simulated network has no audio-over-IP-only nodes; a node that is not there answers nothing.
            return false;
        }

        public static bool DanteNode_GetSubscription(IntPtr node, ushort rxChannel, out string subscriptionLabel, out byte status)
        {
            subscriptionLabel = default(string);
            status = default(byte);
            // The simulated network has no audio-over-IP-only nodes; a node that is not there answers nothing.
            return false;
        }

        public static bool DanteNode_GetUsedRxFlowsCount(IntPtr node, out ushort count)
        {
            count = default(ushort);
            // The simulated network has no audio-over-IP-only nodes; a node that is not there answers nothing.
            return false;
        }

        public static bool DanteNode_GetUsedTxFlowsCount(IntPtr node, out ushort count)
        {
            count = default(ushort);
            // The simulated network has no audio-over-IP-only nodes; a node that is not there answers nothing.
            return false;
        }

        public static bool DanteNode_GetRxFlow(IntPtr node, ushort flowId, out bool active, out ushort[] channels)
        {
            active = default(bool);
            channels = default(ushort[]);
            // The simulated network has no audio-over-IP-only nodes; a node that is not there answers nothing.
            return false;
        }

        public static bool DanteNode_GetTxFlow(IntPtr node, ushort flowId, out bool active, out ushort[] channels)
        {
            active = default(bool);
            channels = default(ushort[]);
            // The simulated network has no audio-over-IP-only nodes; a node that is not there answers nothing.
            return false;
        }

        public static bool DanteNode_GetIpAddresses(IntPtr node, ushort flowId, bool transmit, out bool isUnicast, out string[] ipAddresses, out ushort[] ports)
        {
            isUnicast = default(bool);
            ipAddresses = default(string[]);
            ports = default(ushort[]);
            // The simulated network has no audio-over-IP-only nodes; a node that is not there answers nothing.
            return false;
        }

        public static bool DanteNode_StartReceiving(IntPtr node, ushort rxChannel, string subscription)
        {
            // The simulated network has no audio-over-IP-only nodes; a node that is not there answers nothing.
            return false;
        }

        public static bool DanteNode_StopReceiving(IntPtr node, ushort rxChannel)
        {
            // The simulated network has no audio-over-IP-only nodes; a node that is not there answers nothing.
            return false;
        }

        public static bool DanteNode_CreateSourceFlow(IntPtr node, byte encoding, float sampleRate, uint pullAheadInMicroseconds, ushort numberOfChannels, ushort[] sourceChannels, string[] destinations, ushort[] destinationPorts, out ushort flowIdentifier, out ushort numberOfPerChannelErrors)
        {
            flowIdentifier = default(ushort);
            numberOfPerChannelErrors = default(ushort);
            // The simulated network has no audio-over-IP-only nodes; a node that is not there answers nothing.
            return false;
        }

        public static bool DanteNode_CreateSinkFlow(IntPtr node, byte encoding, float sampleRate, uint pullAheadInMicroseconds, ushort numberOfChannels, ushort[] destinationChannels, string[] sources, ushort[] sourcePorts, out ushort numberOfPerChannelErrors)
        {
            numberOfPerChannelErrors = default(ushort);
            // The simulated network has no audio-over-IP-only nodes; a node that is not there answers nothing.
            return false;
        }

        public static bool DanteNode_DeleteSinkSourceFlow(IntPtr node, ushort flowId, bool transmit)
        {
            // The simulated network has no audio-over-IP-only nodes; a node that is not there answers nothing.
            return false;
        }

        public static bool DanteNode_ModifySourceFlow(IntPtr node, ushort flowId, ushort[] sourceChannels)
        {
            // The simulated network has no audio-over-IP-only nodes; a node that is not there answers nothing.
            return false;
        }

        public static bool DanteNode_ModifySinkFlow(IntPtr node, ushort flowId, ushort[] destinationChannels)
        {
            // The simulated network has no audio-over-IP-only nodes; a node that is not there answers nothing.
            return false;
        }
    }
}
