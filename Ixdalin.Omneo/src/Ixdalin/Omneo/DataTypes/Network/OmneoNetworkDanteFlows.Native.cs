/*
 * Managed wrappers over native Dante flow objects: each wrapper holds a pointer to its native
 * flow, and every property goes back to the native object through
 * HostInterfaceNative.DanteFlow_Get on each read and converts the result into OCA data types.
 * OmneoNetworkDanteFlow describes a flow with network destination addresses, and
 * OmneoNetworkDanteLocalFlow describes one between media ports of a single device. Both hand the
 * same pointer to their base class through FlowNative, compare equal by their native flows, and
 * free the native object once in ReleaseNative, after which the pointer is null.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Network;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network.Media;
using HostInterfaceNative = OcaNative.HostInterfaceNative;

namespace Ixdalin.Omneo.DataTypes
{
    /// <summary>
    /// The audio encodings of OMNEO Dante flows.
    /// </summary>
    public enum OmneoEncoding : byte
    {
        /// <summary>
        /// Zero is the only named value, so the Encoding properties turn any other native byte into
        /// an unnamed OmneoEncoding value without throwing.
        /// </summary>
        Dante24 = 0
    }
}

namespace Ixdalin.Omneo.DataTypes.Network
{
    /// <summary>
    /// A flow destination or source: host (IP address) and port.
    /// </summary>
    [Serializable]
    public sealed class OmneoNetworkAddress
    {
        /// <summary>
        /// Host must not be null, so every address has a host; the port is stored as given.
        /// </summary>
        public OmneoNetworkAddress(OcaString host, OcaUint16 port)
        {
            if (null == host)
            {
                throw new ArgumentNullException("host");
            }
            Host = host;
            Port = port;
        }

        public OcaString Host { get; }

        public OcaUint16 Port { get; }
    }

    /// <summary>
    /// The native half of OmneoNetworkDanteFlow: the native flow and the values read from it.
    /// </summary>
    public sealed partial class OmneoNetworkDanteFlow
    {
        /// <summary>
        /// Native flow owned by this wrapper; it is null after ReleaseNative and in instances built
        /// by the serialization constructor, which never sets it.
        /// </summary>
        private unsafe global::OcaNative.OmneoNetworkDanteFlow* m_native;

        /// <summary>
        /// Wraps an existing native flow without copying it; ReleaseNative later frees that same
        /// pointer.
        /// </summary>
        private unsafe OmneoNetworkDanteFlow(global::OcaNative.OmneoNetworkDanteFlow* native)
        {
            m_native = native;
        }

        /// <summary>
        /// Restores only the base state; m_native keeps its default null, so a deserialized flow
        /// has no native object behind the getters.
        /// </summary>
        private OmneoNetworkDanteFlow(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Gives the base class the same native object, cast to the common native flow type, so
        /// base members and these getters read one flow.
        /// </summary>
        protected override unsafe global::OcaNative.OcaNetworkDanteFlow* FlowNative => (global::OcaNative.OcaNetworkDanteFlow*)m_native;

        /// <summary>
        /// Every getter calls DanteFlow_Get again, so each read reflects the native flow at that
        /// moment and nothing is cached.
        /// </summary>
        public unsafe OcaUint16 FramesPerPacket => HostInterfaceNative.DanteFlow_Get(m_native).FramesPerPacket;

        public unsafe OmneoEncoding Encoding => (OmneoEncoding)HostInterfaceNative.DanteFlow_Get(m_native).Encoding;

        public unsafe OcaFrequency SampleRate => (OcaFrequency)HostInterfaceNative.DanteFlow_Get(m_native).SampleRate;

        public unsafe ReadOnlyCollection<OmneoNetworkAddress> DestinationAddresses => new ReadOnlyCollection<OmneoNetworkAddress>(HostInterfaceNative.DanteFlow_Get(m_native).Addresses.Select(a => new OmneoNetworkAddress(new OcaString(a.Key), a.Value)).ToList());

        public unsafe OcaTimeInterval Latency => (OcaTimeInterval)HostInterfaceNative.DanteFlow_Get(m_native).Latency;

        /// <summary>
        /// Casts each native per-slot count to OcaUint16, keeping the native order, into a new
        /// read-only list each time.
        /// </summary>
        public unsafe ReadOnlyCollection<OcaUint16> NrMediaPortsPerSlot => new ReadOnlyCollection<OcaUint16>(HostInterfaceNative.DanteFlow_Get(m_native).MediaPortsPerSlot.Select(n => (OcaUint16)n).ToList());

        public unsafe OcaBoolean Secure => HostInterfaceNative.DanteFlow_Get(m_native).Secure;

        public unsafe OcaBlob SecurityParameters => new OcaBlob(HostInterfaceNative.DanteFlow_Get(m_native).SecurityParameters);

        public unsafe OcaUint16 NrSlots => HostInterfaceNative.DanteFlow_Get(m_native).NrSlots;

        public unsafe OcaNetworkMediaSourceOrSink SourceOrSink => (OcaNetworkMediaSourceOrSink)HostInterfaceNative.DanteFlow_Get(m_native).SourceOrSink;

        /// <summary>
        /// Two null operands are equal and one null operand is unequal; otherwise DanteFlow_Equals
        /// compares the native flows, not the wrapper references.
        /// </summary>
        public static unsafe bool operator ==(OmneoNetworkDanteFlow lhs, OmneoNetworkDanteFlow rhs)
        {
            // The casts to object keep these null checks from calling this operator again.
            if (null == (object)lhs || null == (object)rhs)
            {
                return null == (object)lhs && null == (object)rhs;
            }
            return HostInterfaceNative.DanteFlow_Equals(lhs.m_native, rhs.m_native);
        }

        /// <summary>
        /// Frees the native block at most once: the null check makes a repeated call do nothing,
        /// and clearing the field stops a second free.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            if (null != m_native)
            {
                global::OcaNative.NativeMethods.delete((void*)m_native, 208UL);
                m_native = null;
            }
        }
    }

    /// <summary>
    /// The native half of OmneoNetworkDanteLocalFlow: a flow between media ports of one device.
    /// </summary>
    public sealed partial class OmneoNetworkDanteLocalFlow
    {
        /// <summary>
        /// Native local flow owned by this wrapper; null after ReleaseNative and after
        /// deserialization.
        /// </summary>
        private unsafe global::OcaNative.OmneoNetworkDanteLocalFlow* m_native;

        private unsafe OmneoNetworkDanteLocalFlow(global::OcaNative.OmneoNetworkDanteLocalFlow* native)
        {
            m_native = native;
        }

        /// <summary>
        /// Restores only the base state, leaving m_native null.
        /// </summary>
        private OmneoNetworkDanteLocalFlow(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Exposes the same native object to the base class as the common native flow type.
        /// </summary>
        protected override unsafe global::OcaNative.OcaNetworkDanteFlow* FlowNative => (global::OcaNative.OcaNetworkDanteFlow*)m_native;

        public unsafe OmneoEncoding Encoding => (OmneoEncoding)HostInterfaceNative.DanteFlow_Get(m_native).Encoding;

        /// <summary>
        /// Each native source object number becomes an OcaONo, in native order, in a new list per
        /// read.
        /// </summary>
        public unsafe ReadOnlyCollection<OcaONo> SourceMediaPorts => new ReadOnlyCollection<OcaONo>(HostInterfaceNative.DanteFlow_Get(m_native).SourceMediaPorts.Select(o => (OcaONo)o).ToList());

        public unsafe OcaFrequency SampleRate => (OcaFrequency)HostInterfaceNative.DanteFlow_Get(m_native).SampleRate;

        public unsafe ReadOnlyCollection<OcaUint16> NrMediaPortsPerSlot => new ReadOnlyCollection<OcaUint16>(HostInterfaceNative.DanteFlow_Get(m_native).MediaPortsPerSlot.Select(n => (OcaUint16)n).ToList());

        public unsafe OcaBoolean Secure => HostInterfaceNative.DanteFlow_Get(m_native).Secure;

        public unsafe OcaBlob SecurityParameters => new OcaBlob(HostInterfaceNative.DanteFlow_Get(m_native).SecurityParameters);

        public unsafe OcaUint16 NrSlots => HostInterfaceNative.DanteFlow_Get(m_native).NrSlots;

        /// <summary>
        /// Same null rules as the OmneoNetworkDanteFlow operator; non-null flows are compared by
        /// DanteFlow_Equals on their native objects.
        /// </summary>
        public static unsafe bool operator ==(OmneoNetworkDanteLocalFlow lhs, OmneoNetworkDanteLocalFlow rhs)
        {
            if (null == (object)lhs || null == (object)rhs)
            {
                return null == (object)lhs && null == (object)rhs;
            }
            return HostInterfaceNative.DanteFlow_Equals(lhs.m_native, rhs.m_native);
        }

        /// <summary>
        /// Same free-once pattern as OmneoNetworkDanteFlow.ReleaseNative, with this type's own
        /// argument to delete.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            if (null != m_native)
            {
                global::OcaNative.NativeMethods.delete((void*)m_native, 192UL);
                m_native = null;
            }
        }
    }
}
