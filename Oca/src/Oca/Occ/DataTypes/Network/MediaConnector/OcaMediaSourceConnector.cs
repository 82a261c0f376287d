/*
 * Wraps a native media source connector and makes it binary-serializable. It follows the sink
 * connector's pattern, but each pin maps to one port, not a set, and there is no alignment gain.
 * GetObjectData writes the IDs, connection, coding, pin count, channel-pin map and alignment
 * level. The serialization constructor reads the same keys into the m_ fields and leaves m_native
 * null. The map is stored as a list of ChannelMapElement, one per pin-to-port pair. Equality uses
 * a native comparison, hashing XORs the property hashes, and Dispose releases the native object
 * only on the non-disposing path.
 */
namespace Oca.Occ.DataTypes.Network.MediaConnector
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Oca.Occ.DataTypes.BlockMatrix;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Network.MediaCoding;
    using Oca.Occ.DataTypes.Network.MediaConnection;
    using Oca.Occ.DataTypes.Worker;

    [System.Serializable]
    public sealed partial class OcaMediaSourceConnector : System.Runtime.Serialization.ISerializable, System.Runtime.Serialization.IDeserializationCallback
    {
        // members
        private unsafe global::OcaNative.OcaMediaSourceConnector* m_native; // OCA native instance


        // attributes
        private OcaMediaConnectorID m_idInternal;
        /// <summary>
        /// Filled from the stored keys by the serialization constructor; GetObjectData reads the
        /// public properties instead of these fields.
        /// </summary>
        private OcaString m_idExternal;
        private OcaMediaConnection m_connection;
        private OcaMediaCoding m_coding;
        private OcaUint16 m_pinCount;
        /// <summary>
        /// List form of the channel-pin map, matching what GetObjectData writes under
        /// "ChannelPinMap".
        /// </summary>
        private System.Collections.Generic.IList<ChannelMapElement> m_channelPinMap;
        private OcaDBfs m_alignmentLevel;
        /// <summary>
        /// One map entry in serializable form: a pin and the single port ID mapped to it.
        /// </summary>
        [System.Serializable]
        private sealed class ChannelMapElement : System.Runtime.Serialization.ISerializable
        {
            // attributes
            protected OcaUint16 m_pin;
            protected OcaPortID m_port;
            /// <summary>
            /// Reads "Pin" and "Port". A single port needs no deserialization callback, unlike the
            /// sink's port set.
            /// </summary>
            protected ChannelMapElement(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            {
                this.m_pin = (OcaUint16)(ushort)0;
                this.m_port = default(OcaPortID);
                this.m_pin = (OcaUint16)info.GetValue("Pin", typeof(OcaUint16));
                this.m_port = (OcaPortID)info.GetValue("Port", typeof(OcaPortID));
                return;
            }

            /// <summary>
            /// Copies the entry's key as the pin and its value as the port.
            /// </summary>
            public ChannelMapElement(System.Collections.Generic.KeyValuePair<OcaUint16, OcaPortID> kvp)
            {
                OcaUint16 key = kvp.Key;
                this.m_pin = key;
                this.m_port = kvp.Value;
                return;
            }

            public OcaUint16 Pin
            {
                get { return m_pin; }
            }

            public OcaPortID Port
            {
                get { return m_port; }
            }
            /// <summary>
            /// Writes "Pin" and "Port", the keys read back by the serialization constructor.
            /// </summary>
            public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            {
                OcaUint16 pin = this.m_pin;
                info.AddValue("Pin", (object)pin);
                info.AddValue("Port", (object)this.m_port);
                return;
            }

        }
        /// <summary>
        /// Rebuilds only the managed values; m_native stays null.
        /// </summary>
        protected unsafe OcaMediaSourceConnector(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            this.m_native = null;
            this.m_idInternal = (OcaMediaConnectorID)(ushort)0;
            this.m_idExternal = null;
            this.m_connection = null;
            this.m_coding = null;
            this.m_pinCount = (OcaUint16)(ushort)0;
            this.m_channelPinMap = null;
            this.m_alignmentLevel = (OcaDBfs)0.0f;
            // Each key matches one written by GetObjectData; there is no "AlignmentGain" key for
            // this connector.
            this.m_idInternal = (OcaMediaConnectorID)info.GetValue("IdInternal", typeof(OcaMediaConnectorID));
            this.m_idExternal = (OcaString)info.GetValue("IdExternal", typeof(OcaString));
            this.m_connection = (OcaMediaConnection)info.GetValue("Connection", typeof(OcaMediaConnection));
            this.m_coding = (OcaMediaCoding)info.GetValue("Coding", typeof(OcaMediaCoding));
            this.m_pinCount = (OcaUint16)info.GetValue("PinCount", typeof(OcaUint16));
            // Reads the map back as a list of elements.
            this.m_channelPinMap = (System.Collections.Generic.IList<ChannelMapElement>)info.GetValue("ChannelPinMap", typeof(System.Collections.Generic.IList<ChannelMapElement>));
            this.m_alignmentLevel = (OcaDBfs)info.GetValue("AlignmentLevel", typeof(OcaDBfs));
            return;
        }

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        public sealed override bool Equals(object obj)
        {
            // A null obj or an object of another type gives false through the overloaded !=.
            bool bIsEqual = obj as OcaMediaSourceConnector != default(OcaMediaSourceConnector);

            if (bIsEqual == true)
            {
                bIsEqual = (this == (OcaMediaSourceConnector)obj);
            }
            return (bool)bIsEqual;
        }

        public sealed override int GetHashCode()
        {
            // XOR over the properties. The map adds only its Count, so connectors that differ only
            // in which port a pin maps to hash the same.
            int hashCode = this.IDInternal.GetHashCode();
            int pinCountHash = ((OcaUint16)this.PinCount).GetHashCode();
            int alignmentLevelHash = this.AlignmentLevel.GetHashCode();
            int idExternalAndConnectionHash = (this.IDExternal.GetHashCode() ^ this.Connection.GetHashCode());
            int hashWithCoding = (this.Coding.GetHashCode() ^ idExternalAndConnectionHash);
            int hashWithChannelPinMap = (this.ChannelPinMap.Count ^ hashWithCoding);
            int hashWithAlignmentLevel = (alignmentLevelHash ^ hashWithChannelPinMap);
            int hashWithPinCount = (pinCountHash ^ hashWithAlignmentLevel);
            return (hashCode ^ hashWithPinCount);
        }

        /// <summary>
        /// Values are read through the properties and stored under the keys the serialization
        /// constructor expects.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            OcaMediaConnectorID idInternal = this.IDInternal;
            info.AddValue("IdInternal", (object)idInternal);
            info.AddValue("IdExternal", (object)this.IDExternal);
            info.AddValue("Connection", (object)this.Connection);
            info.AddValue("Coding", (object)this.Coding);
            OcaUint16 pinCount = this.PinCount;
            info.AddValue("PinCount", (object)pinCount);
            // Each (pin, port) pair becomes one element and ToList builds the list eagerly; a map
            // {1:p, 2:q} is stored as two elements.
            info.AddValue("ChannelPinMap", (object)Enumerable.ToList((IEnumerable<ChannelMapElement>)Enumerable.Select((IEnumerable<KeyValuePair<OcaUint16, OcaPortID>>)this.ChannelPinMap, (Func<KeyValuePair<OcaUint16, OcaPortID>, ChannelMapElement>)ConvertToChannelMapElement)));
            OcaDBfs alignmentLevel = this.AlignmentLevel;
            info.AddValue("AlignmentLevel", (object)alignmentLevel);
            return;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public unsafe global::OcaNative.OcaMediaSourceConnector* op_Implicit()
        {
            // Returns the wrapped pointer, which this object still owns.
            return this.m_native;
        }

        public static unsafe explicit operator OcaMediaSourceConnector(global::OcaNative.OcaMediaSourceConnector* value)
        {
            // Wraps the given native pointer in a new managed instance.
            return new OcaMediaSourceConnector(value);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static unsafe bool operator ==(OcaMediaSourceConnector lhs, OcaMediaSourceConnector rhs)
        {
            // Both non-null: native comparison. Left null: equal only if right is also null. Left
            // non-null and right null: false.
            bool bEqual = false;

            if (null != (object)lhs)
            {
                if (null != (object)rhs)
                {
                    bEqual = global::OcaNative.JniNative.OcaMediaSourceConnectorop_Equality(lhs.m_native, rhs.m_native);
                }
            }
            else
            {
                bool bNull = (null == (object)rhs);

                bEqual = bNull;
            }
            // Keeps both wrappers alive until the native call has finished with their pointers.
            System.GC.KeepAlive((object)lhs);
            System.GC.KeepAlive((object)rhs);
            return bEqual;
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool operator !=(OcaMediaSourceConnector lhs, OcaMediaSourceConnector rhs)
        {
            // Defined as the negation of ==.
            bool bEqual = (lhs == rhs);
            return (bool)(!bEqual);
        }

        // methods
        private static ChannelMapElement ConvertToChannelMapElement(KeyValuePair<OcaUint16, OcaPortID> kvp)
        {
            // Used as the Select projection in GetObjectData.
            return new ChannelMapElement(kvp);
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // Releases the native object only when disposing is false.
            if (!disposing)
            {
                this.ReleaseNative();
            }
            return;
        }

    }
}
