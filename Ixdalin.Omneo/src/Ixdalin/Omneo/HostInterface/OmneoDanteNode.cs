/*
 * Exposes an audio-over-IP node of the host interface as a managed object. RetrieveDanteNode asks
 * the native host for a node by service name and wraps the returned handle in an OmneoDanteNode,
 * which owns it until Dispose destroys it. The query and control methods each forward to one
 * native function with that handle. They convert native arrays to read-only collections and byte
 * codes to enums, and they return the native success flag unchanged. StartReceivingRemoteEvents
 * registers a callback whose calls OnNodeEvent dispatches by kind to seven events, each with its
 * own immutable argument class; StopReceivingRemoteEvents unregisters it.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security;
using Ixdalin.Omneo.HostInterface.Events;
using HostInterfaceNative = OcaNative.HostInterfaceNative;

namespace Ixdalin.Omneo.HostInterface.Interfaces
{
    /// <summary>
    /// The audio encodings of an audio-over-IP (Dante) node.
    /// </summary>
    public enum DanteEncoding : byte
    {
        /// <summary>
        /// These numeric values cross the native boundary as bytes in GetEncoding,
        /// GetSupportedEncodings and both flow-creation calls, so renumbering a member changes what
        /// is sent and read.
        /// </summary>
        byteEncoding = 0,
        L16Encoding = 1,
        L24Encoding = 2,
        L32Encoding = 3,
        AES67Encoding = 4,
        Dante24 = 5,
        Dante32 = 6
    }

    /// <summary>
    /// The state of a receive channel's subscription.
    /// </summary>
    public enum ReceiverStatus : byte
    {
    }

    public sealed partial class OmneoHostInterface
    {
        /// <summary>
        /// The audio-over-IP node of the device with the service name, or null when there is none.
        /// </summary>
        public OmneoDanteNode RetrieveDanteNode(string serviceName)
        {
            // A null name is rejected before any native call is made.
            if (null == serviceName)
            {
                throw new ArgumentNullException("serviceName");
            }
            // The native host returns a zero handle when it has no node for the name, and the next
            // line maps that to null.
            IntPtr node = HostInterfaceNative.OmneoHostInterface_RetrieveDanteNode(m_native, serviceName);
            // Keeps the host interface reachable until the native call that uses its handle has
            // returned.
            GC.KeepAlive(this);
            // The new node takes ownership of the handle, so the caller is expected to dispose it.
            return (IntPtr.Zero == node) ? null : new OmneoDanteNode(node);
        }
    }

    /// <summary>
    /// A device reached as an audio-over-IP (Dante) node rather than over OCP.1: its channels, flows,
    /// subscriptions and latencies, and the events it raises while remote events are received.
    /// </summary>
    public sealed class OmneoDanteNode : IDisposable
    {
        /// <summary>
        /// Set by Dispose; it stops a second Dispose from destroying the native node again.
        /// </summary>
        private bool m_bDisposed;

        /// <summary>
        /// Native node handle, owned by this object and cleared to zero in Dispose.
        /// </summary>
        [SecurityCritical]
        private IntPtr m_native;

        /// <summary>
        /// Synchronized accessors lock the instance while handlers are added or removed, so
        /// subscriptions from several threads do not overwrite one another.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler<OmneoDanteNodeManualTxFlowCreatedEventArgs> ManualTxFlowCreated;

        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler<OmneoDanteNodeManualRxFlowCreatedEventArgs> ManualRxFlowCreated;

        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler<OmneoDanteNodeManualFlowDeletedEventArgs> ManualFlowDeleted;

        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler<OmneoDanteNodeSubscriptionAddedEventArgs> SubscriptionAdded;

        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler<OmneoDanteNodeSubscriptionDeletedEventArgs> SubscriptionDeleted;

        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler<OmneoDanteNodeRxLatencyChangedEventArgs> RxLatencyChanged;

        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler<OmneoDanteNodeConnectionLostEventArgs> ConnectionLost;

        /// <summary>
        /// Held here so the native side's callback stays reachable while remote events are received.
        /// </summary>
        private HostInterfaceNative.DanteNodeEventCallback m_eventCallback;

        /// <summary>
        /// Internal so that nodes are created only from handles returned by RetrieveDanteNode.
        /// </summary>
        internal OmneoDanteNode(IntPtr native)
        {
            m_bDisposed = false;
            m_native = native;
        }

        public bool GetEncoding(out DanteEncoding encoding)
        {
            // The native side reports the encoding as a raw byte.
            byte nativeEncoding;
            bool result = HostInterfaceNative.DanteNode_GetEncoding(m_native, out nativeEncoding);
            // The cast is unchecked: a byte outside 0 to 6 becomes an unnamed DanteEncoding value.
            // The out value is assigned even when the call reports failure.
            encoding = (DanteEncoding)nativeEncoding;
            // Every native call in this class is followed by KeepAlive(this), so the node cannot
            // be collected while the native call still uses m_native.
            GC.KeepAlive(this);
            return result;
        }

        public bool GetMaximumFlows(out ushort maxTxFlows, out ushort maxRxFlows)
        {
            // Like every getter here, this returns the native success flag unchanged and lets the
            // native call fill the out values.
            bool result = HostInterfaceNative.DanteNode_GetMaximumFlows(m_native, out maxTxFlows, out maxRxFlows);
            GC.KeepAlive(this);
            return result;
        }

        public bool GetMaximumFlowSlots(out ushort totalMaxFlowSlots, out ushort maxTxFlowSlots, out ushort maxRxFlowSlots)
        {
            bool result = HostInterfaceNative.DanteNode_GetMaximumFlowSlots(m_native, out totalMaxFlowSlots, out maxTxFlowSlots, out maxRxFlowSlots);
            GC.KeepAlive(this);
            return result;
        }

        public bool GetLatency(out uint maximumRxLatency, out uint rxLatency, out uint minimumTxLatency)
        {
            bool result = HostInterfaceNative.DanteNode_GetLatency(m_native, out maximumRxLatency, out rxLatency, out minimumTxLatency);
            GC.KeepAlive(this);
            return result;
        }

        public bool GetTxLatency(out uint minimumTxLatency, out uint txLatency)
        {
            bool result = HostInterfaceNative.DanteNode_GetTxLatency(m_native, out minimumTxLatency, out txLatency);
            GC.KeepAlive(this);
            return result;
        }

        public bool GetRxPorts(out ushort minimumRxPort, out ushort maximumRxPort)
        {
            bool result = HostInterfaceNative.DanteNode_GetRxPorts(m_native, out minimumRxPort, out maximumRxPort);
            GC.KeepAlive(this);
            return result;
        }

        public bool GetNumberOfChannels(out ushort txChannels, out ushort rxChannels)
        {
            bool result = HostInterfaceNative.DanteNode_GetNumberOfChannels(m_native, out txChannels, out rxChannels);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// The channel number and the transmit flag together select one transmit or receive
        /// channel; the same pair is used by GetAdvertisedName, GetSampleRate and
        /// GetSupportedEncodings.
        /// </summary>
        public bool GetLabels(ushort channel, bool transmit, out ReadOnlyCollection<string> labels)
        {
            string[] nativeLabels;
            bool result = HostInterfaceNative.DanteNode_GetLabels(m_native, channel, transmit, out nativeLabels);
            // A null native array becomes an empty collection, so labels is never null; for
            // example, a null result gives labels.Count == 0 whatever the return value is.
            labels = new ReadOnlyCollection<string>(nativeLabels ?? new string[0]);
            GC.KeepAlive(this);
            return result;
        }

        public bool GetAdvertisedName(ushort channel, bool transmit, out string name)
        {
            bool result = HostInterfaceNative.DanteNode_GetAdvertisedName(m_native, channel, transmit, out name);
            GC.KeepAlive(this);
            return result;
        }

        public bool GetSampleRate(ushort channel, bool transmit, out float sampleRate)
        {
            bool result = HostInterfaceNative.DanteNode_GetSampleRate(m_native, channel, transmit, out sampleRate);
            GC.KeepAlive(this);
            return result;
        }

        public bool GetSupportedEncodings(ushort channel, bool transmit, out ReadOnlyCollection<DanteEncoding> encodings)
        {
            byte[] nativeEncodings;
            bool result = HostInterfaceNative.DanteNode_GetSupportedEncodings(m_native, channel, transmit, out nativeEncodings);
            // Each byte is cast to DanteEncoding and copied into a list; for example, native bytes
            // {2, 4} give L24Encoding and AES67Encoding, and a null array gives an empty
            // collection.
            encodings = new ReadOnlyCollection<DanteEncoding>((nativeEncodings ?? new byte[0]).Select(e => (DanteEncoding)e).ToList());
            GC.KeepAlive(this);
            return result;
        }

        public bool GetSubscription(ushort rxChannel, out string subscriptionLabel, out ReceiverStatus status)
        {
            byte nativeStatus;
            bool result = HostInterfaceNative.DanteNode_GetSubscription(m_native, rxChannel, out subscriptionLabel, out nativeStatus);
            // The status byte is cast without checking; ReceiverStatus declares no named members,
            // so status carries the raw native value.
            status = (ReceiverStatus)nativeStatus;
            GC.KeepAlive(this);
            return result;
        }

        public bool GetUsedRxFlowsCount(out ushort count)
        {
            bool result = HostInterfaceNative.DanteNode_GetUsedRxFlowsCount(m_native, out count);
            GC.KeepAlive(this);
            return result;
        }

        public bool GetUsedTxFlowsCount(out ushort count)
        {
            bool result = HostInterfaceNative.DanteNode_GetUsedTxFlowsCount(m_native, out count);
            GC.KeepAlive(this);
            return result;
        }

        public bool GetRxFlow(ushort flowId, out bool active, out ReadOnlyCollection<ushort> channels)
        {
            ushort[] nativeChannels;
            bool result = HostInterfaceNative.DanteNode_GetRxFlow(m_native, flowId, out active, out nativeChannels);
            // Channels of the flow, or an empty collection when the native array is null.
            channels = new ReadOnlyCollection<ushort>(nativeChannels ?? new ushort[0]);
            GC.KeepAlive(this);
            return result;
        }

        public bool GetTxFlow(ushort flowId, out bool active, out ReadOnlyCollection<ushort> channels)
        {
            ushort[] nativeChannels;
            bool result = HostInterfaceNative.DanteNode_GetTxFlow(m_native, flowId, out active, out nativeChannels);
            channels = new ReadOnlyCollection<ushort>(nativeChannels ?? new ushort[0]);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Addresses and ports come back as separate arrays and are wrapped separately. Each null
        /// array becomes an empty collection on its own, so the two counts are whatever the native
        /// side returned.
        /// </summary>
        public bool GetIpAddresses(ushort flowId, bool transmit, out bool isUnicast, out ReadOnlyCollection<string> ipAddresses, out ReadOnlyCollection<ushort> ports)
        {
            string[] nativeIpAddresses;
            ushort[] nativePorts;
            bool result = HostInterfaceNative.DanteNode_GetIpAddresses(m_native, flowId, transmit, out isUnicast, out nativeIpAddresses, out nativePorts);
            ipAddresses = new ReadOnlyCollection<string>(nativeIpAddresses ?? new string[0]);
            ports = new ReadOnlyCollection<ushort>(nativePorts ?? new ushort[0]);
            GC.KeepAlive(this);
            return result;
        }

        public bool StartReceiving(ushort rxChannel, string subscription)
        {
            // The subscription string is passed to the native call as given, with no null check
            // here.
            bool result = HostInterfaceNative.DanteNode_StartReceiving(m_native, rxChannel, subscription);
            GC.KeepAlive(this);
            return result;
        }

        public bool StopReceiving(ushort rxChannel)
        {
            bool result = HostInterfaceNative.DanteNode_StopReceiving(m_native, rxChannel);
            GC.KeepAlive(this);
            return result;
        }

        public bool CreateSourceFlow(DanteEncoding encoding, float sampleRate, uint pullAheadInMicroseconds, ushort numberOfChannels, ReadOnlyCollection<ushort> sourceChannels, ReadOnlyCollection<string> destinations, ReadOnlyCollection<ushort> destinationPorts, out ushort flowIdentifier, out ushort numberOfPerChannelErrors)
        {
            // Input collections are copied into arrays, but a null collection is passed on as null
            // rather than as an empty array. The encoding travels as its byte value.
            bool result = HostInterfaceNative.DanteNode_CreateSourceFlow(m_native, (byte)encoding, sampleRate, pullAheadInMicroseconds, numberOfChannels, (null == sourceChannels) ? null : sourceChannels.ToArray(), (null == destinations) ? null : destinations.ToArray(), (null == destinationPorts) ? null : destinationPorts.ToArray(), out flowIdentifier, out numberOfPerChannelErrors);
            GC.KeepAlive(this);
            return result;
        }

        public bool CreateSinkFlow(DanteEncoding encoding, float sampleRate, uint pullAheadInMicroseconds, ushort numberOfChannels, ReadOnlyCollection<ushort> destinationChannels, ReadOnlyCollection<string> sources, ReadOnlyCollection<ushort> sourcePorts, out ushort numberOfPerChannelErrors)
        {
            // Unlike CreateSourceFlow, this reports no flow identifier, only the count of
            // per-channel errors.
            bool result = HostInterfaceNative.DanteNode_CreateSinkFlow(m_native, (byte)encoding, sampleRate, pullAheadInMicroseconds, numberOfChannels, (null == destinationChannels) ? null : destinationChannels.ToArray(), (null == sources) ? null : sources.ToArray(), (null == sourcePorts) ? null : sourcePorts.ToArray(), out numberOfPerChannelErrors);
            GC.KeepAlive(this);
            return result;
        }

        public bool DeleteSinkSourceFlow(ushort flowId, bool transmit)
        {
            // The flow id and transmit flag are passed to the native call as given.
            bool result = HostInterfaceNative.DanteNode_DeleteSinkSourceFlow(m_native, flowId, transmit);
            GC.KeepAlive(this);
            return result;
        }

        public bool ModifySourceFlow(ushort flowId, ReadOnlyCollection<ushort> sourceChannels)
        {
            // Null channels are passed on as null, as in the create calls.
            bool result = HostInterfaceNative.DanteNode_ModifySourceFlow(m_native, flowId, (null == sourceChannels) ? null : sourceChannels.ToArray());
            GC.KeepAlive(this);
            return result;
        }

        public bool ModifySinkFlow(ushort flowId, ReadOnlyCollection<ushort> destinationChannels)
        {
            bool result = HostInterfaceNative.DanteNode_ModifySinkFlow(m_native, flowId, (null == destinationChannels) ? null : destinationChannels.ToArray());
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Starts delivering the node's events to this object's events.
        /// </summary>
        public void StartReceivingRemoteEvents()
        {
            // The delegate is stored in the field before registration, so the native side always
            // receives a delegate that this object still references.
            m_eventCallback = new HostInterfaceNative.DanteNodeEventCallback(OnNodeEvent);
            HostInterfaceNative.DanteNode_StartReceivingRemoteEvents(m_native, m_eventCallback);
            GC.KeepAlive(this);
        }

        public void StopReceivingRemoteEvents()
        {
            // Native delivery is stopped before the field is cleared, so the delegate stays
            // referenced for as long as the native side may call it.
            HostInterfaceNative.DanteNode_StopReceivingRemoteEvents(m_native);
            m_eventCallback = null;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// One event of the node: its kind, the flow or channel it concerns and its values.
        /// </summary>
        private void OnNodeEvent(HostInterfaceNative.DanteNodeEvent kind, ushort id, ushort[] channels, ushort[] channelsPerSlot, string[] addresses, ushort[] ports, string label, uint latency)
        {
            // The kind selects the event and which arguments are used; the rest are ignored. An
            // unknown kind raises nothing, and an event with no subscribers is skipped by the
            // null-conditional call.
            switch (kind)
            {
                case HostInterfaceNative.DanteNodeEvent.ManualTxFlowCreated:
                    // A transmit flow uses the id, channels, addresses and ports; channelsPerSlot
                    // and label are ignored.
                    ManualTxFlowCreated?.Invoke(this, new OmneoDanteNodeManualTxFlowCreatedEventArgs(id, new ReadOnlyCollection<ushort>(channels), new ReadOnlyCollection<string>(addresses), new ReadOnlyCollection<ushort>(ports)));
                    break;
                case HostInterfaceNative.DanteNodeEvent.ManualRxFlowCreated:
                    // A receive flow also carries channelsPerSlot, which goes into
                    // NrChannelsPerSlot ahead of channels. ReadOnlyCollection wraps the arrays it
                    // is given rather than copying them.
                    ManualRxFlowCreated?.Invoke(this, new OmneoDanteNodeManualRxFlowCreatedEventArgs(id, new ReadOnlyCollection<ushort>(channelsPerSlot), new ReadOnlyCollection<ushort>(channels), new ReadOnlyCollection<string>(addresses), new ReadOnlyCollection<ushort>(ports)));
                    break;
                case HostInterfaceNative.DanteNodeEvent.ManualFlowDeleted:
                    ManualFlowDeleted?.Invoke(this, new OmneoDanteNodeManualFlowDeletedEventArgs(id));
                    break;
                case HostInterfaceNative.DanteNodeEvent.SubscriptionAdded:
                    // For subscription events the id is the receive channel position, and only
                    // SubscriptionAdded also passes the label.
                    SubscriptionAdded?.Invoke(this, new OmneoDanteNodeSubscriptionAddedEventArgs(id, label));
                    break;
                case HostInterfaceNative.DanteNodeEvent.SubscriptionDeleted:
                    SubscriptionDeleted?.Invoke(this, new OmneoDanteNodeSubscriptionDeletedEventArgs(id));
                    break;
                case HostInterfaceNative.DanteNodeEvent.RxLatencyChanged:
                    // Only the latency argument is used here, passed on unchanged.
                    RxLatencyChanged?.Invoke(this, new OmneoDanteNodeRxLatencyChangedEventArgs(latency));
                    break;
                case HostInterfaceNative.DanteNodeEvent.ConnectionLost:
                    // This event carries no data; the event itself is the information.
                    ConnectionLost?.Invoke(this, new OmneoDanteNodeConnectionLostEventArgs());
                    break;
            }
        }

        /// <summary>
        /// The first call destroys the native node and clears the handle. The flag is then set, so
        /// later calls do nothing.
        /// </summary>
        public void Dispose()
        {
            if (!m_bDisposed)
            {
                HostInterfaceNative.DanteNode_Destroy(m_native);
                m_native = IntPtr.Zero;
            }
            m_bDisposed = true;
        }
    }
}

namespace Ixdalin.Omneo.HostInterface.Events
{
    /// <summary>
    /// Argument classes in this namespace are immutable: get-only properties are set once by
    /// internal constructors, so only this assembly creates them.
    /// </summary>
    public class OmneoDanteNodeManualTxFlowCreatedEventArgs : EventArgs
    {
        public ushort FlowId { get; }

        public ReadOnlyCollection<ushort> Channels { get; }

        public ReadOnlyCollection<string> DestinationIpAddresses { get; }

        public ReadOnlyCollection<ushort> DestinationPorts { get; }

        internal OmneoDanteNodeManualTxFlowCreatedEventArgs(ushort flowId, ReadOnlyCollection<ushort> channels, ReadOnlyCollection<string> destinationIpAddresses, ReadOnlyCollection<ushort> destinationPorts)
        {
            FlowId = flowId;
            Channels = channels;
            DestinationIpAddresses = destinationIpAddresses;
            DestinationPorts = destinationPorts;
        }
    }

    public class OmneoDanteNodeManualRxFlowCreatedEventArgs : EventArgs
    {
        public ushort FlowId { get; }

        /// <summary>
        /// Filled from the channelsPerSlot array of the native event.
        /// </summary>
        public ReadOnlyCollection<ushort> NrChannelsPerSlot { get; }

        public ReadOnlyCollection<ushort> Channels { get; }

        public ReadOnlyCollection<string> DestinationIpAddresses { get; }

        public ReadOnlyCollection<ushort> DestinationPorts { get; }

        internal OmneoDanteNodeManualRxFlowCreatedEventArgs(ushort flowId, ReadOnlyCollection<ushort> nrChannelsPerSlot, ReadOnlyCollection<ushort> channels, ReadOnlyCollection<string> destinationIpAddresses, ReadOnlyCollection<ushort> destinationPorts)
        {
            FlowId = flowId;
            NrChannelsPerSlot = nrChannelsPerSlot;
            Channels = channels;
            DestinationIpAddresses = destinationIpAddresses;
            DestinationPorts = destinationPorts;
        }
    }

    public class OmneoDanteNodeManualFlowDeletedEventArgs : EventArgs
    {
        public ushort FlowId { get; }

        internal OmneoDanteNodeManualFlowDeletedEventArgs(ushort flowId)
        {
            FlowId = flowId;
        }
    }

    public class OmneoDanteNodeSubscriptionAddedEventArgs : EventArgs
    {
        /// <summary>
        /// Filled from the id argument of the native event.
        /// </summary>
        public ushort ReceiveChannelPosition { get; }

        public string SubscriptionLabel { get; }

        internal OmneoDanteNodeSubscriptionAddedEventArgs(ushort receiveChannelPosition, string subscriptionLabel)
        {
            ReceiveChannelPosition = receiveChannelPosition;
            SubscriptionLabel = subscriptionLabel;
        }
    }

    public class OmneoDanteNodeSubscriptionDeletedEventArgs : EventArgs
    {
        public ushort ReceiveChannelPosition { get; }

        internal OmneoDanteNodeSubscriptionDeletedEventArgs(ushort receiveChannelPosition)
        {
            ReceiveChannelPosition = receiveChannelPosition;
        }
    }

    public class OmneoDanteNodeRxLatencyChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The latency value from the native event, passed on unchanged.
        /// </summary>
        public uint RxLatency { get; }

        internal OmneoDanteNodeRxLatencyChangedEventArgs(uint rxLatency)
        {
            RxLatency = rxLatency;
        }
    }

    public class OmneoDanteNodeConnectionLostEventArgs : EventArgs
    {
        internal OmneoDanteNodeConnectionLostEventArgs()
        {
        }
    }
}
