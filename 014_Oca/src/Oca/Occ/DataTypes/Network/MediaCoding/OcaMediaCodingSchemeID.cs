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
            OcaMediaCodingSchemeID value1 = new OcaMediaCodingSchemeID(value);
            return value1;
        }

        public static explicit operator ushort(OcaMediaCodingSchemeID value)
        {
            ushort value1 = value.m_value;
            return value1;
        }

        public override string ToString()
        {
            string rvalue;

            rvalue = m_value.ToString();
            return rvalue;
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            string rvalue;

            rvalue = m_value.ToString(format, formatProvider);
            return rvalue;
        }

        public int CompareTo(OcaMediaCodingSchemeID other)
        {
            int rvalue;

            rvalue = m_value.CompareTo(other.m_value);
            return rvalue;
        }

        public bool Equals(OcaMediaCodingSchemeID other)
        {
            bool rvalue;

            rvalue = m_value == other.m_value;
            return rvalue;
        }

        public override bool Equals(object obj)
        {
            bool rvalue = false;

            if (obj is OcaMediaCodingSchemeID)
            {
                rvalue = Equals((OcaMediaCodingSchemeID)obj);
            }

            return rvalue;
        }

        public override int GetHashCode()
        {
            int rvalue;

            rvalue = m_value.GetHashCode();
            return rvalue;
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
