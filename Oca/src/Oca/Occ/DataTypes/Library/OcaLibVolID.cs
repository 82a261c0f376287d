/*
 * A value type around a 32-bit volume number. Conversion to and from uint must be written out, and
 * ordering, equality and hashing use only that number.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Oca.Occ.DataTypes.Library
{
    /// <summary>
    /// Identifies one volume within a library.
    /// </summary>
    [DebuggerDisplay("{m_value}")]
    [Serializable]
    public struct OcaLibVolID : IFormattable, IComparable<OcaLibVolID>, IEquatable<OcaLibVolID>
    {

        public OcaLibVolID(uint value)
        {
            m_value = value;
        }

        /// <summary>
        /// Explicit in both directions, so a uint becomes a volume ID only through a written cast.
        /// </summary>
        public static explicit operator OcaLibVolID(uint value)
        {
            return new OcaLibVolID(value);
        }

        public static explicit operator uint(OcaLibVolID value)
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

        public int CompareTo(OcaLibVolID other)
        {
            // Unsigned order, so 0xFFFFFFFF sorts last rather than acting as -1.
            return m_value.CompareTo(other.m_value);
        }

        public bool Equals(OcaLibVolID other)
        {
            return m_value == other.m_value;
        }

        public override bool Equals(object obj)
        {
            bool rvalue = false;

            // Null or a boxed uint gives false; only a boxed OcaLibVolID can match.
            if (obj is OcaLibVolID)
            {
                rvalue = Equals((OcaLibVolID)obj);
            }

            return rvalue;
        }

        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        public static bool operator ==(OcaLibVolID lhs, OcaLibVolID rhs)
        {
            return lhs.m_value == rhs.m_value;
        }

        public static bool operator !=(OcaLibVolID lhs, OcaLibVolID rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        /// <summary>
        /// The only state, so default(OcaLibVolID) holds volume 0.
        /// </summary>
        private uint m_value;
    }
}
