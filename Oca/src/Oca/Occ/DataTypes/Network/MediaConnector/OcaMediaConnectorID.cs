/*
 * Value type for a media connector ID stored as a ushort. Both conversions with ushort are
 * explicit. String formatting, comparison, equality and hashing are those of the underlying
 * number, so IDs order and match exactly as their numbers do. An uninitialized ID holds 0.
 */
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
            return new OcaMediaConnectorID(value);
        }

        public static explicit operator ushort(OcaMediaConnectorID value)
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

        public int CompareTo(OcaMediaConnectorID other)
        {
            // The sign of the result follows the numbers, so ID 10 compared with ID 2 gives a
            // positive result.
            return m_value.CompareTo(other.m_value);
        }

        public bool Equals(OcaMediaConnectorID other)
        {
            return m_value == other.m_value;
        }

        public override bool Equals(object obj)
        {
            bool rvalue = false;

            // Only a boxed OcaMediaConnectorID can match; a boxed ushort with the same number, or
            // null, returns false.
            if (obj is OcaMediaConnectorID)
            {
                rvalue = Equals((OcaMediaConnectorID)obj);
            }

            return rvalue;
        }

        public override int GetHashCode()
        {
            // Equal IDs share a number and so share this hash, which keeps dictionary and set use
            // consistent with Equals.
            return m_value.GetHashCode();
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
