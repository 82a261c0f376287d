/*
 * Backs the managed source connector with a native object in the same way as the sink connector,
 * but with one port per pin and no alignment gain. Getters call ManagedAdditionsNative accessors
 * on m_native and then GC.KeepAlive(this), which keeps the wrapper reachable through the native
 * call. OnDeserialization creates the native object from deserialized fields; ReleaseNative
 * destroys it and clears the pointer.
 */
namespace Oca.Occ.DataTypes.Network.MediaConnector
{
    using System;
    using System.Collections.Generic;
    using Oca.Occ.DataTypes.BlockMatrix;
    using Oca.Occ.DataTypes.Network.MediaCoding;
    using Oca.Occ.DataTypes.Network.MediaConnection;
    using Oca.Occ.DataTypes.Worker;

    public sealed partial class OcaMediaSourceConnector
    {
        private unsafe OcaMediaSourceConnector(global::OcaNative.OcaMediaSourceConnector* value)
        {
            this.m_native = value;
        }

        public unsafe OcaMediaConnectorID IDInternal
        {
            get { OcaMediaConnectorID value = (OcaMediaConnectorID)global::OcaNative.ManagedAdditionsNative.OcaMediaSourceConnector_GetIDInternal(this.m_native); GC.KeepAlive(this); return value; }
        }

        public unsafe OcaString IDExternal
        {
            get { OcaString value = (OcaString)global::OcaNative.ManagedAdditionsNative.OcaMediaSourceConnector_GetIDExternal(this.m_native); GC.KeepAlive(this); return value; }
        }

        public unsafe OcaMediaConnection Connection
        {
            get { OcaMediaConnection value = (OcaMediaConnection)global::OcaNative.ManagedAdditionsNative.OcaMediaSourceConnector_GetConnection(this.m_native); GC.KeepAlive(this); return value; }
        }

        public unsafe OcaMediaCoding Coding
        {
            get { OcaMediaCoding value = (OcaMediaCoding)global::OcaNative.ManagedAdditionsNative.OcaMediaSourceConnector_GetCoding(this.m_native); GC.KeepAlive(this); return value; }
        }

        public unsafe OcaUint16 PinCount
        {
            get { OcaUint16 value = global::OcaNative.ManagedAdditionsNative.OcaMediaSourceConnector_GetPinCount(this.m_native); GC.KeepAlive(this); return value; }
        }

        /// <summary>
        /// Pin to port map, read from the native connector.
        /// </summary>
        public unsafe IDictionary<OcaUint16, OcaPortID> ChannelPinMap
        {
            get
            {
                IDictionary<OcaUint16, OcaPortID> value = new Dictionary<OcaUint16, OcaPortID>();
                ushort[] pins;
                byte[] modes;
                ushort[] indexes;
                // The native side returns parallel arrays with one entry per pin, read position by
                // position, so modes and indexes must be at least as long as pins.
                global::OcaNative.ManagedAdditionsNative.OcaMediaSourceConnector_GetChannelPinMap(this.m_native, out pins, out modes, out indexes);
                for (int i = 0; i < pins.Length; i++)
                {
                    OcaPortID port = new OcaPortID((OcaPortMode)modes[i], indexes[i]);
                    // Dictionary.Add throws ArgumentException on a repeated pin, so each pin may
                    // map to only one port; pins {1, 1} fail on the second entry.
                    value.Add(pins[i], port);
                }
                GC.KeepAlive(this);
                return value;
            }
        }

        public unsafe OcaDBfs AlignmentLevel
        {
            get { OcaDBfs value = (OcaDBfs)global::OcaNative.ManagedAdditionsNative.OcaMediaSourceConnector_GetAlignmentLevel(this.m_native); GC.KeepAlive(this); return value; }
        }

        /// <summary>
        /// Builds the native connector from the fields the deserialization constructor read.
        /// </summary>
        public unsafe void OnDeserialization(object sender)
        {
            List<ushort> pins = new List<ushort>();
            List<byte> modes = new List<byte>();
            List<ushort> indexes = new List<ushort>();
            // Adds one entry per map element, so a map with pins 0 and 3 yields arrays of length
            // two in that order.
            foreach (ChannelMapElement element in this.m_channelPinMap)
            {
                pins.Add(element.Pin);
                modes.Add((byte)element.Port.Mode);
                indexes.Add(element.Port.Index);
            }
            // Null managed fields pass null native pointers, and the object casts force reference
            // comparisons. Unlike the sink, only the alignment level is passed, as a float.
            this.m_native = global::OcaNative.ManagedAdditionsNative.OcaMediaSourceConnector_Create((ushort)this.m_idInternal, null == (object)this.m_idExternal ? null : this.m_idExternal.op_Implicit(),
                null == (object)this.m_connection ? null : this.m_connection.op_Implicit(), null == (object)this.m_coding ? null : this.m_coding.op_Implicit(),
                this.m_pinCount, pins.ToArray(), modes.ToArray(), indexes.ToArray(), (float)this.m_alignmentLevel);
            // Keeps the wrapper reachable until the create call has returned.
            GC.KeepAlive(this);
        }

        private unsafe void ReleaseNative()
        {
            if (null != this.m_native)
            {
                global::OcaNative.ManagedAdditionsNative.OcaMediaSourceConnector_Destroy(this.m_native);
                // Cleared so that a repeat call does not destroy the object twice.
                this.m_native = null;
            }
        }
    }
}
