/*
 * A 16-bit prototype port ID held as a value type. Explicit casts convert it to and from ushort,
 * and text, ordering, equality and hashing all defer to that ushort. The pointer cast makes a
 * native ID from the value for native calls.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Oca.Occ.DataTypes.BlockMatrix
{
    /// <summary>
    /// Identifies one port of a block prototype.
    /// </summary>
    [DebuggerDisplay("{m_value}")]
    [Serializable]
    public struct OcaProtoPortID : IFormattable, IComparable<OcaProtoPortID>, IEquatable<OcaProtoPortID>
    {

        public OcaProtoPortID(ushort value)
        {
            m_value = value;
        }

        public static explicit operator OcaProtoPortID(ushort value)
        {
            return new OcaProtoPortID(value);
        }

        public static explicit operator ushort(OcaProtoPortID value)
        {
            return value.m_value;
        }

        /// <summary>
        /// The ID as the native calls take it.
        /// </summary>
        public static unsafe explicit operator global::OcaNative.OcaProtoPortIDStruct*(OcaProtoPortID value)
        {
            // Calls the native create helper on every cast and reinterprets its untyped result as
            // the struct pointer.
            return (global::OcaNative.OcaProtoPortIDStruct*)global::OcaNative.ManagedAdditionsNative.OcaProtoPortID_Create(value.m_value);
        }

        public override string ToString()
        {
            return m_value.ToString();
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            return m_value.ToString(format, formatProvider);
        }

        public int CompareTo(OcaProtoPortID other)
        {
            // Ordering is numeric, so ID 2 sorts before ID 10, whereas their ToString results
            // would sort the other way.
            return m_value.CompareTo(other.m_value);
        }

        public bool Equals(OcaProtoPortID other)
        {
            return m_value == other.m_value;
        }

        public override bool Equals(object obj)
        {
            bool rvalue = false;

            // A boxed OcaProtoPortID is unboxed and compared by value; null, a boxed ushort or any
            // other type gives false.
            if (obj is OcaProtoPortID)
            {
                rvalue = Equals((OcaProtoPortID)obj);
            }

            return rvalue;
        }

        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        public static bool operator ==(OcaProtoPortID lhs, OcaProtoPortID rhs)
        {
            return lhs.m_value == rhs.m_value;
        }

        public static bool operator !=(OcaProtoPortID lhs, OcaProtoPortID rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        private ushort m_value;
    }
}
