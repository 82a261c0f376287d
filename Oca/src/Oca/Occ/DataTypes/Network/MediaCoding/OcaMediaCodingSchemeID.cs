/*
 * Value type holding a media coding scheme number as a ushort. Conversions to and from ushort are
 * explicit. Formatting, ordering, equality and hashing all defer to that number, so two IDs with
 * the same number are equal, hash alike and sort by number. The default value holds 0.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Oca.Occ.DataTypes.Network.MediaCoding
{
    /// <summary>
    /// Identifies one media coding scheme of a coding manager.
    /// </summary>
    [DebuggerDisplay("{m_value}")]
    [Serializable]
    public struct OcaMediaCodingSchemeID : IFormattable, IComparable<OcaMediaCodingSchemeID>, IEquatable<OcaMediaCodingSchemeID>
    {

        public OcaMediaCodingSchemeID(ushort value)
        {
            m_value = value;
        }

        public static explicit operator OcaMediaCodingSchemeID(ushort value)
        {
            return new OcaMediaCodingSchemeID(value);
        }

        public static explicit operator ushort(OcaMediaCodingSchemeID value)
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

        public int CompareTo(OcaMediaCodingSchemeID other)
        {
            // Follows the numeric order of the two numbers: comparing 3 with 7 gives a negative
            // result, and 7 with 7 gives zero.
            return m_value.CompareTo(other.m_value);
        }

        public bool Equals(OcaMediaCodingSchemeID other)
        {
            return m_value == other.m_value;
        }

        public override bool Equals(object obj)
        {
            bool rvalue = false;

            // Null, or a boxed value of any other type (even a plain ushort 3), fails the type
            // test, so the result stays false.
            if (obj is OcaMediaCodingSchemeID)
            {
                rvalue = Equals((OcaMediaCodingSchemeID)obj);
            }

            return rvalue;
        }

        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        public static bool operator ==(OcaMediaCodingSchemeID lhs, OcaMediaCodingSchemeID rhs)
        {
            return lhs.m_value == rhs.m_value;
        }

        public static bool operator !=(OcaMediaCodingSchemeID lhs, OcaMediaCodingSchemeID rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        private ushort m_value;
    }
}
