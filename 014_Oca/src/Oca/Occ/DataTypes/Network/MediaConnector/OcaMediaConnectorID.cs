using System;
using System.Diagnostics;
using System.Globalization;

namespace Oca.Occ.DataTypes.Network.MediaConnector
{
    /// <summary>
    /// Identifies one connector of a media transport network.
    /// </summary>
    [DebuggerDisplay("{m_value}")]
    [Serializable]
    public struct OcaMediaConnectorID : IFormattable, IComparable<OcaMediaConnectorID>, IEquatable<OcaMediaConnectorID>
    {

        public OcaMediaConnectorID(ushort value)
        {
            m_value = value;
        }

        public static explicit operator OcaMediaConnectorID(ushort value)
        {
            OcaMediaConnectorID value1 = new OcaMediaConnectorID(value);
            return value1;
        }

        public static explicit operator ushort(OcaMediaConnectorID value)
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

        public int CompareTo(OcaMediaConnectorID other)
        {
            int rvalue;

            rvalue = m_value.CompareTo(other.m_value);
            return rvalue;
        }

        public bool Equals(OcaMediaConnectorID other)
        {
            bool rvalue;

            rvalue = m_value == other.m_value;
            return rvalue;
        }

        public override bool Equals(object obj)
        {
            bool rvalue = false;

            if (obj is OcaMediaConnectorID)
            {
                rvalue = Equals((OcaMediaConnectorID)obj);
            }

            return rvalue;
        }

        public override int GetHashCode()
        {
            int rvalue;

            rvalue = m_value.GetHashCode();
            return rvalue;
        }

        public static bool operator ==(OcaMediaConnectorID lhs, OcaMediaConnectorID rhs)
        {
            return lhs.m_value == rhs.m_value;
        }

        public static bool operator !=(OcaMediaConnectorID lhs, OcaMediaConnectorID rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        private ushort m_value;
    }
}
