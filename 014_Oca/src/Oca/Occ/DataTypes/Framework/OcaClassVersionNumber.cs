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

        public static explicit operator OcaClassVersionNumber(ushort value)
        {
            OcaClassVersionNumber value1 = new OcaClassVersionNumber(value);
            return value1;
        }

        public static explicit operator ushort(OcaClassVersionNumber value)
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

        public int CompareTo(OcaClassVersionNumber other)
        {
            int rvalue;

            rvalue = m_value.CompareTo(other.m_value);
            return rvalue;
        }

        public bool Equals(OcaClassVersionNumber other)
        {
            bool rvalue;

            rvalue = m_value == other.m_value;
            return rvalue;
        }

        public override bool Equals(object obj)
        {
            bool rvalue = false;

            if (obj is OcaClassVersionNumber)
            {
                rvalue = Equals((OcaClassVersionNumber)obj);
            }

            return rvalue;
        }

        public override int GetHashCode()
        {
            int rvalue;

            rvalue = m_value.GetHashCode();
            return rvalue;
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
