/*
 * A 32-bit object number held as a value type, with zero reserved as Invalid. Unlike
 * OcaProtoPortID and OcaClassVersionNumber, its casts to and from uint are implicit, so object
 * numbers mix freely with plain numbers. Text, ordering, equality and hashing all come from the
 * uint.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Oca.Occ.DataTypes.Framework
{
    /// <summary>
    /// Object number: addresses one object within a device. Zero is never assigned to an object.
    /// </summary>
    [DebuggerDisplay("{m_value}")]
    [Serializable]
    public struct OcaONo : IFormattable, IComparable<OcaONo>, IEquatable<OcaONo>
    {
        /// <summary>
        /// The object number that addresses no object.
        /// </summary>
        public static readonly OcaONo Invalid = new OcaONo(0u);

        public OcaONo(uint value)
        {
            m_value = value;
        }

        /// <summary>
        /// Any uint converts without a cast, including 0, so assigning 0 quietly gives a value
        /// equal to Invalid.
        /// </summary>
        public static implicit operator OcaONo(uint value)
        {
            return new OcaONo(value);
        }

        /// <summary>
        /// Implicit too, so an object number passes wherever a uint is expected without an explicit
        /// cast.
        /// </summary>
        public static implicit operator uint(OcaONo value)
        {
            return value.m_value;
        }

        public override string ToString()
        {
            return m_value.ToString();
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            return m_value.ToString(format, formatProvider);
        }

        public int CompareTo(OcaONo other)
        {
            // Orders by the unsigned number, so Invalid (0) sorts before every assigned object
            // number.
            return m_value.CompareTo(other.m_value);
        }

        public bool Equals(OcaONo other)
        {
            return m_value == other.m_value;
        }

        public override bool Equals(object obj)
        {
            bool rvalue = false;

            // A boxed uint never matches here despite the implicit conversion; only a boxed OcaONo
            // compares by value.
            if (obj is OcaONo)
            {
                rvalue = Equals((OcaONo)obj);
            }

            return rvalue;
        }

        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        public static bool operator ==(OcaONo lhs, OcaONo rhs)
        {
            return lhs.m_value == rhs.m_value;
        }

        public static bool operator !=(OcaONo lhs, OcaONo rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        private uint m_value;
    }
}
