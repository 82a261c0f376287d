/*
 * Wraps the native Dante network calls for one network object, given by session and object number,
 * as OCA-typed methods. Scalar limits and latencies are read by property name through
 * DeviceNetwork.Read in GetUInt16 and GetTimeInterval. Encoding, media ports and flows use
 * dedicated native functions. Flow create, delete and modify follow a Begin/End pattern. Begin
 * turns managed lists into native arrays (null lists become empty), passes AsyncDelegate and the
 * caller's context, and writes a handle. End hands that handle to one shared native End function,
 * which also reports a flow id that only the create operations keep. Source, sink and local
 * creates share one native function, chosen by a nullable flag.
 */
namespace Ixdalin.Omneo
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Network.Media;
    using Oca.Occ.DataTypes.Worker;
    using Ixdalin.Omneo.DataTypes;
    using Ixdalin.Omneo.DataTypes.Network;

    /// <summary>
    /// Proxy for the OMNEO network (Dante) object of a device: its flow limits, latencies, receive ports, media
    /// ports and flows. Each Begin method sends one flow command and returns whether it was sent; the response
    /// arrives through ResponseReceived with the handle, and the matching End method collects its status (and the
    /// id of a created flow).
    /// </summary>
    public class OmneoNetworkDanteProxy : Oca.Occ.Proxies.Agents.OcaAgentProxy
    {
        /// <summary>
        /// Unlike the ARNI agent proxy, the caller supplies the object number of the network
        /// object.
        /// </summary>
        public OmneoNetworkDanteProxy(OcaSessionID sessionID, OcaONo targetONo) :
                base(sessionID, targetONo)
        {
        }

        public OcaStatus GetEncoding(out OcaEncoding encoding)
        {
            byte value;
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.MelriRiaNative.OmneoNetworkDante_GetEncoding((ushort)this.SessionID, (uint)this.TargetONo, out value);
            // The native byte is cast to OcaEncoding by value, with no range check.
            encoding = (OcaEncoding)value;
            return Status(returnvalue);
        }

        public OcaStatus GetMaxRxFlows(out OcaUint16 maxRxFlows)
        {
            // The property name is passed unchanged to DeviceNetwork.Read and selects which value
            // is read; every UInt16 getter follows this pattern.
            return GetUInt16("MaxRxFlows", out maxRxFlows);
        }

        public OcaStatus GetMaxTxFlows(out OcaUint16 maxTxFlows)
        {
            return GetUInt16("MaxTxFlows", out maxTxFlows);
        }

        public OcaStatus GetMaxRxFlowSlots(out OcaUint16 maxRxFlowSlots)
        {
            return GetUInt16("MaxRxFlowSlots", out maxRxFlowSlots);
        }

        public OcaStatus GetMaxTxFlowSlots(out OcaUint16 maxTxFlowSlots)
        {
            return GetUInt16("MaxTxFlowSlots", out maxTxFlowSlots);
        }

        public OcaStatus GetMaxMediaPortsPerRxSlot(out OcaUint16 maxMediaPortsPerRxSlot)
        {
            return GetUInt16("MaxMediaPortsPerRxSlot", out maxMediaPortsPerRxSlot);
        }

        /// <summary>
        /// Together with GetMaxRxPort this gives the receive port range the device reports.
        /// </summary>
        public OcaStatus GetMinRxPort(out OcaUint16 minRxPort)
        {
            return GetUInt16("MinRxPort", out minRxPort);
        }

        public OcaStatus GetMaxRxPort(out OcaUint16 maxRxPort)
        {
            return GetUInt16("MaxRxPort", out maxRxPort);
        }

        public OcaStatus GetMaxRxLatency(out OcaTimeInterval maxRxLatency)
        {
            // Reads a float through GetTimeInterval and converts it to OcaTimeInterval.
            return GetTimeInterval("MaxRxLatency", out maxRxLatency);
        }

        public OcaStatus GetRxLatency(out OcaTimeInterval rxLatency)
        {
            return GetTimeInterval("RxLatency", out rxLatency);
        }

        public OcaStatus GetMinTxLatency(out OcaTimeInterval minTxLatency)
        {
            return GetTimeInterval("MinTxLatency", out minTxLatency);
        }

        /// <summary>
        /// The object numbers of the device's media ports (transmit and receive).
        /// </summary>
        public OcaStatus GetMediaPorts(out ReadOnlyCollection<OcaONo> mediaPorts)
        {
            uint[] ports;
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.MelriRiaNative.OmneoNetworkDante_GetMediaPorts((ushort)this.SessionID, (uint)this.TargetONo, out ports);
            // A null native array gives an empty collection instead of an exception; each entry is
            // cast to OcaONo in order.
            mediaPorts = Array.AsReadOnly(Array.ConvertAll(ports ?? new uint[0], ono => (OcaONo)ono));
            return Status(returnvalue);
        }

        /// <summary>
        /// The direct (network) flows of the device, source and sink, by flow id.
        /// </summary>
        public unsafe OcaStatus GetFlows(out IDictionary<OcaUint16, OmneoNetworkDanteFlow> flows)
        {
            ushort[] keys;
            IntPtr[] natives;
            // false asks the shared native function for direct flows; GetLocalFlows passes true.
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.MelriRiaNative.OmneoNetworkDante_GetFlows((ushort)this.SessionID, (uint)this.TargetONo, false, out keys, out natives);
            Dictionary<OcaUint16, OmneoNetworkDanteFlow> result = new Dictionary<OcaUint16, OmneoNetworkDanteFlow>();
            // A null keys array ends the loop at once and returns an empty dictionary. Otherwise
            // natives is read at the same index as keys.
            for (int i = 0; null != keys && i < keys.Length; i++)
            {
                // Each IntPtr is cast to a native flow pointer and turned into an
                // OmneoNetworkDanteFlow by that type's explicit conversion. The indexer means a
                // repeated id keeps the last flow.
                result[keys[i]] = (OmneoNetworkDanteFlow)(global::OcaNative.OmneoNetworkDanteFlow*)natives[i];
            }
            flows = result;
            return Status(returnvalue);
        }

        /// <summary>
        /// The local flows (between media ports of the device itself), by flow id.
        /// </summary>
        public unsafe OcaStatus GetLocalFlows(out IDictionary<OcaUint16, OmneoNetworkDanteLocalFlow> localFlows)
        {
            ushort[] keys;
            IntPtr[] natives;
            // true selects local flows; the loop then converts each entry through
            // OmneoNetworkDanteLocalFlow's explicit conversion instead.
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.MelriRiaNative.OmneoNetworkDante_GetFlows((ushort)this.SessionID, (uint)this.TargetONo, true, out keys, out natives);
            Dictionary<OcaUint16, OmneoNetworkDanteLocalFlow> result = new Dictionary<OcaUint16, OmneoNetworkDanteLocalFlow>();
            for (int i = 0; null != keys && i < keys.Length; i++)
            {
                result[keys[i]] = (OmneoNetworkDanteLocalFlow)(global::OcaNative.OmneoNetworkDanteLocalFlow*)natives[i];
            }
            localFlows = result;
            return Status(returnvalue);
        }

        /// <summary>
        /// Creates a transmitting flow, with no channels-per-slot list, from these input ports to
        /// the given network addresses.
        /// </summary>
        public unsafe bool BeginCreateSourceFlow(OmneoEncoding encoding, ushort numberOfChannels, List<OcaONo> portsInput, OcaFrequency sampleRate,
            OcaTimeInterval latency, List<OmneoNetworkAddress> outputs, out OcaUint32 handle, IntPtr context)
        {
            uint nativeHandle;
            // false marks a source. Counts are null, portsInput goes in the first port array and
            // null in the second, and the outputs are split into parallel host and port arrays.
            // Sample rate and latency go out as floats.
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.MelriRiaNative.OmneoNetworkDante_BeginCreateFlow((ushort)this.SessionID, (uint)this.TargetONo, false,
                (byte)encoding, numberOfChannels, null, Ports(portsInput), null, (float)sampleRate, (float)latency, Hosts(outputs), Ports(outputs),
                this.AsyncDelegate, (void*)context, out nativeHandle);
            handle = nativeHandle;
            System.GC.KeepAlive(this);
            return global::OcaNative.OcaStatus.OK == returnvalue;
        }

        /// <summary>
        /// Collects the status of a source create and the id the device gave the new flow.
        /// </summary>
        public OcaStatus EndCreateSourceFlow(OcaUint32 handle, out OcaUint16 flowId)
        {
            return EndCreate(handle, out flowId);
        }

        /// <summary>
        /// Creates a receiving flow: the channels per slot and local ports, fed from the given
        /// source addresses.
        /// </summary>
        public unsafe bool BeginCreateSinkFlow(OmneoEncoding encoding, ushort numberOfChannels, List<OcaUint16> channelsPerSlot, List<OcaONo> ports, OcaFrequency sampleRate,
            OcaTimeInterval latency, List<OmneoNetworkAddress> sources, out OcaUint32 handle, IntPtr context)
        {
            uint nativeHandle;
            // true marks a sink; channelsPerSlot fills the counts array and ports the first port
            // array.
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.MelriRiaNative.OmneoNetworkDante_BeginCreateFlow((ushort)this.SessionID, (uint)this.TargetONo, true,
                (byte)encoding, numberOfChannels, Counts(channelsPerSlot), Ports(ports), null, (float)sampleRate, (float)latency, Hosts(sources), Ports(sources),
                this.AsyncDelegate, (void*)context, out nativeHandle);
            handle = nativeHandle;
            System.GC.KeepAlive(this);
            return global::OcaNative.OcaStatus.OK == returnvalue;
        }

        public OcaStatus EndCreateSinkFlow(OcaUint32 handle, out OcaUint16 flowId)
        {
            return EndCreate(handle, out flowId);
        }

        /// <summary>
        /// Creates a flow between the device's own media ports, with no network addresses and no
        /// latency.
        /// </summary>
        public unsafe bool BeginCreateLocalFlow(OmneoEncoding encoding, ushort numberOfChannels, List<OcaUint16> channelsPerSlot, List<OcaONo> portsInput,
            List<OcaONo> portsOutput, OcaFrequency sampleRate, out OcaUint32 handle, IntPtr context)
        {
            uint nativeHandle;
            // The null flag marks a local flow. Output ports fill the first port array and input
            // ports the second, the reverse of BeginCreateSourceFlow. Latency is 0, and the host
            // and port arrays are empty.
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.MelriRiaNative.OmneoNetworkDante_BeginCreateFlow((ushort)this.SessionID, (uint)this.TargetONo, null,
                (byte)encoding, numberOfChannels, Counts(channelsPerSlot), Ports(portsOutput), Ports(portsInput), (float)sampleRate, 0f, new string[0], new ushort[0],
                this.AsyncDelegate, (void*)context, out nativeHandle);
            handle = nativeHandle;
            System.GC.KeepAlive(this);
            return global::OcaNative.OcaStatus.OK == returnvalue;
        }

        public OcaStatus EndCreateLocalFlow(OcaUint32 handle, out OcaUint16 flowId)
        {
            return EndCreate(handle, out flowId);
        }

        /// <summary>
        /// Deletes a direct flow by the id used as the key in GetFlows.
        /// </summary>
        public unsafe bool BeginDeleteDirectFlow(ushort flowId, out OcaUint32 handle, IntPtr context)
        {
            uint nativeHandle;
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.MelriRiaNative.OmneoNetworkDante_BeginDeleteFlow((ushort)this.SessionID, (uint)this.TargetONo, flowId,
                this.AsyncDelegate, (void*)context, out nativeHandle);
            handle = nativeHandle;
            System.GC.KeepAlive(this);
            return global::OcaNative.OcaStatus.OK == returnvalue;
        }

        /// <summary>
        /// The shared End also writes a flow id, which is dropped here because a delete has none to
        /// return.
        /// </summary>
        public OcaStatus EndDeleteDirectFlow(OcaUint32 handle)
        {
            ushort flowId;
            return Status(global::OcaNative.MelriRiaNative.OmneoNetworkDante_End((uint)handle, out flowId));
        }

        public unsafe bool BeginModifySourceFlow(ushort flowId, List<OcaONo> portsInput, out OcaUint32 handle, IntPtr context)
        {
            uint nativeHandle;
            // null counts leave the slot layout alone in the call, while the new input ports fill
            // the port array.
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.MelriRiaNative.OmneoNetworkDante_BeginModifyFlow((ushort)this.SessionID, (uint)this.TargetONo, flowId,
                null, Ports(portsInput), this.AsyncDelegate, (void*)context, out nativeHandle);
            handle = nativeHandle;
            System.GC.KeepAlive(this);
            return global::OcaNative.OcaStatus.OK == returnvalue;
        }

        public OcaStatus EndModifySourceFlow(OcaUint32 handle)
        {
            ushort flowId;
            return Status(global::OcaNative.MelriRiaNative.OmneoNetworkDante_End((uint)handle, out flowId));
        }

        public unsafe bool BeginModifySinkFlow(ushort flowId, List<OcaUint16> channelsPerSlot, List<OcaONo> ports, out OcaUint32 handle, IntPtr context)
        {
            uint nativeHandle;
            // Sends both the new slot counts and the new ports for the sink flow.
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.MelriRiaNative.OmneoNetworkDante_BeginModifyFlow((ushort)this.SessionID, (uint)this.TargetONo, flowId,
                Counts(channelsPerSlot), Ports(ports), this.AsyncDelegate, (void*)context, out nativeHandle);
            handle = nativeHandle;
            System.GC.KeepAlive(this);
            return global::OcaNative.OcaStatus.OK == returnvalue;
        }

        public OcaStatus EndModifySinkFlow(OcaUint32 handle)
        {
            ushort flowId;
            return Status(global::OcaNative.MelriRiaNative.OmneoNetworkDante_End((uint)handle, out flowId));
        }

        /// <summary>
        /// Shared by the three create End methods. flowId is written whatever the status, so it is
        /// meaningful only when the status is OK.
        /// </summary>
        private OcaStatus EndCreate(OcaUint32 handle, out OcaUint16 flowId)
        {
            ushort id;
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.MelriRiaNative.OmneoNetworkDante_End((uint)handle, out id);
            flowId = id;
            return Status(returnvalue);
        }

        private OcaStatus GetUInt16(string property, out OcaUint16 value)
        {
            ushort nativeValue;
            // The ushort overload of DeviceNetwork.Read is chosen by the out argument's type;
            // GetTimeInterval reads a float the same way.
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.DeviceNetwork.Read((ushort)this.SessionID, (uint)this.TargetONo, property, out nativeValue);
            value = nativeValue;
            return Status(returnvalue);
        }

        /// <summary>
        /// Latencies are kept in seconds.
        /// </summary>
        private OcaStatus GetTimeInterval(string property, out OcaTimeInterval value)
        {
            float seconds;
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.DeviceNetwork.Read((ushort)this.SessionID, (uint)this.TargetONo, property, out seconds);
            value = (OcaTimeInterval)seconds;
            return Status(returnvalue);
        }

        private static OcaStatus Status(global::OcaNative.OcaStatus status)
        {
            // The cast goes through byte, so the framework status takes the native status's
            // numeric value.
            return (OcaStatus)(byte)status;
        }

        private static uint[] Ports(List<OcaONo> ports)
        {
            // Null gives an empty array, so callers may pass null for "no ports"; otherwise each
            // OcaONo is cast to uint in list order.
            return (null == ports) ? new uint[0] : ports.ConvertAll(ono => (uint)ono).ToArray();
        }

        private static ushort[] Counts(List<OcaUint16> counts)
        {
            return (null == counts) ? new ushort[0] : counts.ConvertAll(count => (ushort)count).ToArray();
        }

        private static string[] Hosts(List<OmneoNetworkAddress> addresses)
        {
            // Host and port of each address keep the same index in Hosts and the port overload
            // below. For example, two addresses give two host strings and two ports, and entry 0
            // of each describes the first address.
            return (null == addresses) ? new string[0] : addresses.ConvertAll(address => address.Host.ToString()).ToArray();
        }

        private static ushort[] Ports(List<OmneoNetworkAddress> addresses)
        {
            // Each port is cast to ushort, to match the native port array.
            return (null == addresses) ? new ushort[0] : addresses.ConvertAll(address => (ushort)address.Port).ToArray();
        }
    }
}
