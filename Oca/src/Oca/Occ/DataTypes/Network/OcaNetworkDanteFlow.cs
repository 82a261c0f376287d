/*
 * Base for Dante flows that keeps no state of its own: the flow ID and media ports are read
 * through the derived class's FlowNative pointer. Equality and hash code use the flow ID alone, so
 * two flows with the same ID are equal even when their ports or their derived types differ. The
 * public Dispose and the finalizer both route into the virtual Dispose(bool), which does nothing
 * here; Dispose also suppresses finalization.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.DataTypes.Network
{
    /// <summary>
    /// Base of the Dante flow types: the flow ID and the media ports (one ONo per channel, 0 for an
    /// unused channel) that every flow has. The derived class owns the native flow and hands out
    /// its common part through FlowNative.
    /// </summary>
    [Serializable]
    public abstract class OcaNetworkDanteFlow : ISerializable, IDisposable
    {
        protected OcaNetworkDanteFlow()
        {
        }

        /// <summary>
        /// Copies no state; it only rejects a null source with ArgumentNullException.
        /// </summary>
        protected OcaNetworkDanteFlow(OcaNetworkDanteFlow source)
        {
            if (null == (object)source)
            {
                throw new ArgumentNullException("source");
            }
        }

        /// <summary>
        /// Reads nothing from info, so the FlowId and MediaPorts that GetObjectData writes are not
        /// restored here.
        /// </summary>
        protected OcaNetworkDanteFlow(SerializationInfo info, StreamingContext context)
        {
        }

        ~OcaNetworkDanteFlow()
        {
            Dispose(false);
        }

        protected abstract unsafe global::OcaNative.OcaNetworkDanteFlow* FlowNative
        {
            get;
        }

        public unsafe OcaUint16 FlowId
        {
            get
            {
                OcaUint16 value = global::OcaNative.ManagedAdditionsNative.OcaNetworkDanteFlow_GetFlowId(FlowNative);
                GC.KeepAlive(this);
                return value;
            }
        }

        public unsafe ReadOnlyCollection<OcaONo> MediaPorts
        {
            get
            {
                // A fresh array is fetched on each read: native ports {12, 0, 15} become a
                // read-only list of three OcaONo values, where the 0 marks an unused channel.
                uint[] mediaPorts = global::OcaNative.ManagedAdditionsNative.OcaNetworkDanteFlow_GetMediaPorts(FlowNative);
                GC.KeepAlive(this);
                return Array.AsReadOnly(Array.ConvertAll(mediaPorts, mediaPort => (OcaONo)mediaPort));
            }
        }

        public override bool Equals(object obj)
        {
            OcaNetworkDanteFlow other = obj as OcaNetworkDanteFlow;
            // The object cast forces a reference null test; both sides then read FlowId from
            // native memory.
            return null != (object)other && FlowId == other.FlowId;
        }

        public override int GetHashCode()
        {
            return FlowId.GetHashCode();
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // A null info is ignored instead of causing an exception.
            if (null != info)
            {
                OcaUint16 flowId = FlowId;
                // Casting to object selects AddValue(string, object), so the OcaUint16 itself is
                // stored.
                info.AddValue("FlowId", (object)flowId);
                info.AddValue("MediaPorts", (object)MediaPorts);
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
