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

        public static explicit operator OcaLibVolID(uint value)
        {
            OcaLibVolID value1 = new OcaLibVolID(value);
            return value1;
        }

        public static explicit operator uint(OcaLibVolID value)
        {
            uint value1 = value.m_value;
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

        public int CompareTo(OcaLibVolID other)
        {
            int rvalue;

            rvalue = m_value.CompareTo(other.m_value);
            return rvalue;
        }

        public bool Equals(OcaLibVolID other)
        {
            bool rvalue;

            rvalue = m_value == other.m_value;
            return rvalue;
        }

        public override bool Equals(object obj)
        {
            bool rvalue = false;

            if (obj is OcaLibVolID)
            {
                rvalue = Equals((OcaLibVolID)obj);
            }

            return rvalue;
        }

        public override int GetHashCode()
        {
            int rvalue;

            rvalue = m_value.GetHashCode();
            return rvalue;
        }

        public static bool operator ==(OcaLibVolID lhs, OcaLibVolID rhs)
        {
            return lhs.m_value == rhs.m_value;
        }

        public static bool operator !=(OcaLibVolID lhs, OcaLibVolID rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        private uint m_value;
    }
}
