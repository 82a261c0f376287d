/*
 * Wraps a native media sink connector and makes it binary-serializable. GetObjectData writes the
 * internal and external IDs, connection, coding, pin count, channel-pin map, alignment level and
 * alignment gain. The serialization constructor reads the same keys back into the m_ fields and
 * leaves m_native null. The channel-pin map is enumerated as pin-to-port-set pairs; each pair is
 * turned into a ChannelMapElement and the elements are stored as a list. Equality uses a native
 * comparison, and the hash XORs the property hashes. Disposal releases the native object only on
 * the non-disposing path.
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
    public sealed partial class OcaMediaSinkConnector : System.Runtime.Serialization.ISerializable, System.Runtime.Serialization.IDeserializationCallback
    {
        // members
        private unsafe global::OcaNative.OcaMediaSinkConnector* m_native; // OCA native instance


        // attributes
        private OcaMediaConnectorID m_idInternal;
        /// <summary>
        /// The serialization constructor fills these fields from the stored keys; GetObjectData
        /// reads the public properties instead of these fields.
        /// </summary>
        private OcaString m_idExternal;
        private OcaMediaConnection m_connection;
        private OcaMediaCoding m_coding;
        private OcaUint16 m_pinCount;
        /// <summary>
        /// Holds the map in the list-of-elements form that GetObjectData writes under
        /// "ChannelPinMap".
        /// </summary>
        private System.Collections.Generic.IList<ChannelMapElement> m_channelPinMap;
        private OcaDBfs m_alignmentLevel;
        private OcaDB m_alignmentGain;

        /// <summary>
        /// One map entry in serializable form: a single pin together with the set of port IDs it
        /// maps to.
        /// </summary>
        [System.Serializable]
        private sealed class ChannelMapElement : System.Runtime.Serialization.ISerializable
        {
            // attributes
            protected OcaUint16 m_pin;
            protected System.Collections.Generic.HashSet<OcaPortID> m_ports;
            /// <summary>
            /// Reads "Pin" and "Ports"; the default values assigned first are overwritten right
            /// away.
            /// </summary>
            protected ChannelMapElement(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            {
                this.m_pin = (OcaUint16)(ushort)0;
                this.m_ports = null;
                this.m_pin = (OcaUint16)info.GetValue("Pin", typeof(OcaUint16));
                object obj = info.GetValue("Ports", typeof(System.Collections.Generic.HashSet<OcaPortID>));
                this.m_ports = (System.Collections.Generic.HashSet<OcaPortID>)obj;
                ((System.Collections.Generic.HashSet<OcaPortID>)obj).OnDeserialization((object)this);
                return;
            }

            /// <summary>
            /// Takes the entry's set by reference, so the element and the map entry share one
            /// HashSet.
            /// </summary>
            public ChannelMapElement(System.Collections.Generic.KeyValuePair<OcaUint16, System.Collections.Generic.HashSet<OcaPortID>> kvp)
            {
                OcaUint16 key = kvp.Key;
                this.m_pin = key;
                this.m_ports = kvp.Value;
                return;
            }

            public OcaUint16 Pin
            {
                get { return m_pin; }
            }

            public System.Collections.Generic.HashSet<OcaPortID> Ports
            {
                get { return m_ports; }
            }

            /// <summary>
            /// Writes "Pin" and "Ports", the keys the serialization constructor reads.
            /// </summary>
            public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            {
                OcaUint16 pin = this.m_pin;
                info.AddValue("Pin", (object)pin);
                info.AddValue("Ports", (object)this.m_ports);
                return;
            }
        }
        /// <summary>
        /// Rebuilds only the managed values; m_native stays null, so this instance has no native
        /// object behind it.
        /// </summary>
        protected unsafe OcaMediaSinkConnector(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            this.m_native = null;
            this.m_idInternal = (OcaMediaConnectorID)(ushort)0;
            this.m_idExternal = null;
            this.m_connection = null;
            this.m_coding = null;
            this.m_pinCount = (OcaUint16)(ushort)0;
            this.m_channelPinMap = null;
            this.m_alignmentLevel = (OcaDBfs)0.0f;
            this.m_alignmentGain = (OcaDB)0.0f;
            // Each key matches a key written by GetObjectData, with the same type passed to
            // GetValue.
            this.m_idInternal = (OcaMediaConnectorID)info.GetValue("IdInternal", typeof(OcaMediaConnectorID));
            this.m_idExternal = (OcaString)info.GetValue("IdExternal", typeof(OcaString));
            this.m_connection = (OcaMediaConnection)info.GetValue("Connection", typeof(OcaMediaConnection));
            this.m_coding = (OcaMediaCoding)info.GetValue("Coding", typeof(OcaMediaCoding));
            this.m_pinCount = (OcaUint16)info.GetValue("PinCount", typeof(OcaUint16));
            // Reads the map back as a list of elements, not in the pair form that GetObjectData
            // enumerated.
            this.m_channelPinMap = (System.Collections.Generic.IList<ChannelMapElement>)info.GetValue("ChannelPinMap", typeof(System.Collections.Generic.IList<ChannelMapElement>));
            this.m_alignmentLevel = (OcaDBfs)info.GetValue("AlignmentLevel", typeof(OcaDBfs));
            this.m_alignmentGain = (OcaDB)info.GetValue("AlignmentGain", typeof(OcaDB));
            return;
        }

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        public sealed override bool Equals(object obj)
        {
            // A null obj or an object of another type gives false through the overloaded !=.
            bool bIsEqual = obj as OcaMediaSinkConnector != default(OcaMediaSinkConnector);

            if (bIsEqual == true)
            {
                bIsEqual = (this == (OcaMediaSinkConnector)obj);
            }
            return (bool)bIsEqual;
        }

        public sealed override int GetHashCode()
        {
            // XOR chain over all properties. The channel-pin map adds only its Count, so two
            // connectors that differ only in which ports a pin maps to get the same hash.
            int hashCode = (int)this.IDInternal.GetHashCode();
            int pinCountHash = ((OcaUint16)this.PinCount).GetHashCode();
            int alignmentLevelHash = this.AlignmentLevel.GetHashCode();
            int alignmentGainHash = this.AlignmentGain.GetHashCode();
            int idExternalAndConnectionHash = (this.IDExternal.GetHashCode() ^ this.Connection.GetHashCode());
            int hashWithCoding = (this.Coding.GetHashCode() ^ idExternalAndConnectionHash);
            int hashWithChannelPinMap = (this.ChannelPinMap.Count ^ hashWithCoding);
            int hashWithAlignmentGain = (alignmentGainHash ^ hashWithChannelPinMap);
            int hashWithAlignmentLevel = (alignmentLevelHash ^ hashWithAlignmentGain);
            int hashWithPinCount = (pinCountHash ^ hashWithAlignmentLevel);
            return (hashCode ^ hashWithPinCount);
        }

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Each value is read once through its property and stored under the key the
            // serialization constructor expects.
            OcaMediaConnectorID idInternal = this.IDInternal;
            info.AddValue("IdInternal", (object)idInternal);
            info.AddValue("IdExternal", (object)this.IDExternal);
            info.AddValue("Connection", (object)this.Connection);
            info.AddValue("Coding", (object)this.Coding);
            OcaUint16 pinCount = this.PinCount;
            info.AddValue("PinCount", (object)pinCount);
            // Each (pin, port set) pair goes through ConvertToChannelMapElement, and ToList builds
            // the list eagerly; a map {1:{a,b}, 2:{c}} is stored as two elements.
            info.AddValue("ChannelPinMap", (object)Enumerable.ToList((IEnumerable<ChannelMapElement>)Enumerable.Select((IEnumerable<KeyValuePair<OcaUint16, HashSet<OcaPortID>>>)this.ChannelPinMap, (Func<KeyValuePair<OcaUint16, HashSet<OcaPortID>>, ChannelMapElement>)ConvertToChannelMapElement)));
            OcaDBfs alignmentLevel = this.AlignmentLevel;
            info.AddValue("AlignmentLevel", (object)alignmentLevel);
            OcaDB alignmentGain = this.AlignmentGain;
            info.AddValue("AlignmentGain", (object)alignmentGain);
            return;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public unsafe global::OcaNative.OcaMediaSinkConnector* op_Implicit()
        {
            // Returns the wrapped pointer, which this object still owns.
            return this.m_native;
        }

        public static unsafe explicit operator OcaMediaSinkConnector(global::OcaNative.OcaMediaSinkConnector* value)
        {
            // Wraps the given native pointer in a new managed instance.
            return new OcaMediaSinkConnector(value);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static unsafe bool operator ==(OcaMediaSinkConnector lhs, OcaMediaSinkConnector rhs)
        {
            // Both non-null: native comparison. Left null: equal only if right is also null. Left
            // non-null and right null: false.
            bool bEqual = false;

            if (null != (object)lhs)
            {
                if (null != (object)rhs)
                {
                    bEqual = global::OcaNative.JniNative.OcaMediaSinkConnectorop_Equality(lhs.m_native, rhs.m_native);
                }
            }
            else
            {
                bool bNull = (null == (object)rhs);

                bEqual = bNull;
            }
            // Keeps both wrappers alive until the native comparison returns, so their pointers
            // stay valid during the call.
            System.GC.KeepAlive((object)lhs);
            System.GC.KeepAlive((object)rhs);
            return bEqual;
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool operator !=(OcaMediaSinkConnector lhs, OcaMediaSinkConnector rhs)
        {
            // Defined as the negation of ==.
            bool bEqual = (lhs == rhs);
            return (bool)(!bEqual);
        }

        // methods
        private static ChannelMapElement ConvertToChannelMapElement(KeyValuePair<OcaUint16, HashSet<OcaPortID>> kvp)
        {
            // Used as the Select projection in GetObjectData, turning one map pair into one
            // element.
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
