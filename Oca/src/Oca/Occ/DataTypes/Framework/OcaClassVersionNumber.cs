/*
 * Holds a 16-bit OCA class version as a value type. Text, ordering, equality and hashing all
 * delegate to the ushort, and explicit casts move between the two.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Oca.Occ.DataTypes.Framework
{
    /// <summary>
    /// Version number of an OCA class.
    /// </summary>
    [DebuggerDisplay("{m_value}")]
    [Serializable]
    public struct OcaClassVersionNumber : IFormattable, IComparable<OcaClassVersionNumber>, IEquatable<OcaClassVersionNumber>
    {

        public OcaClassVersionNumber(ushort value)
        {
            m_value = value;
        }

        /// <summary>
        /// Explicit, so a plain ushort never becomes a version without a cast.
        /// </summary>
        public static explicit operator OcaClassVersionNumber(ushort value)
        {
            return new OcaClassVersionNumber(value);
        }

        public static explicit operator ushort(OcaClassVersionNumber value)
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

        public int CompareTo(OcaClassVersionNumber other)
        {
            // Numeric order, so version 9 precedes version 10, whereas comparing their strings
            // would put 10 first.
            return m_value.CompareTo(other.m_value);
        }

        public bool Equals(OcaClassVersionNumber other)
        {
            return m_value == other.m_value;
        }

        public override bool Equals(object obj)
        {
            bool rvalue = false;

            // Only a boxed OcaClassVersionNumber can match; null, a boxed ushort or any other type
            // yields false.
            if (obj is OcaClassVersionNumber)
            {
                rvalue = Equals((OcaClassVersionNumber)obj);
            }

            return rvalue;
        }

        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        public static bool operator ==(OcaClassVersionNumber lhs, OcaClassVersionNumber rhs)
        {
            return lhs.m_value == rhs.m_value;
        }

        public static bool operator !=(OcaClassVersionNumber lhs, OcaClassVersionNumber rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        private ushort m_value;
    }
}
