/*
 * Wraps an unsigned 64-bit clock offset as a value type whose formatting, ordering, equality and
 * hashing all come straight from the ulong. Conversions to and from ulong are explicit, so a raw
 * number must be cast on purpose.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Oca.Occ.DataTypes.Clocking
{
    /// <summary>
    /// Offset of a media clock from its time reference, as the 64-bit value OCP.1 carries.
    /// </summary>
    [DebuggerDisplay("{m_value}")]
    [Serializable]
    public struct OcaTimeOffset : IFormattable, IComparable<OcaTimeOffset>, IEquatable<OcaTimeOffset>
    {

        public OcaTimeOffset(ulong value)
        {
            m_value = value;
        }

        public static explicit operator OcaTimeOffset(ulong value)
        {
            return new OcaTimeOffset(value);
        }

        public static explicit operator ulong(OcaTimeOffset value)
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

        public int CompareTo(OcaTimeOffset other)
        {
            // The comparison is unsigned, so a value with the top bit set, such as
            // 0x8000000000000000, sorts above 1 rather than below it.
            return m_value.CompareTo(other.m_value);
        }

        public bool Equals(OcaTimeOffset other)
        {
            return m_value == other.m_value;
        }

        public override bool Equals(object obj)
        {
            bool rvalue = false;

            // Boxed OcaTimeOffset values compare by value; null and other types, a boxed ulong
            // included, give false.
            if (obj is OcaTimeOffset)
            {
                rvalue = Equals((OcaTimeOffset)obj);
            }

            return rvalue;
        }

        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        public static bool operator ==(OcaTimeOffset lhs, OcaTimeOffset rhs)
        {
            return lhs.m_value == rhs.m_value;
        }

        public static bool operator !=(OcaTimeOffset lhs, OcaTimeOffset rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        private ulong m_value;
    }
}
