/*
 * A value type around a 16-bit session number that converts implicitly to and from ushort, and
 * compares, equates and hashes by that number alone.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Oca.Occ.DataTypes.Framework
{
    /// <summary>
    /// Identifies one connection (session) to a remote device, as handed out when the connection is made.
    /// </summary>
    [DebuggerDisplay("{m_value}")]
    [Serializable]
    public struct OcaSessionID : IFormattable, IComparable<OcaSessionID>, IEquatable<OcaSessionID>
    {
        /// <summary>
        /// No session; the default value of this type.
        /// </summary>
        public static readonly OcaSessionID Invalid = new OcaSessionID((ushort)0);

        /// <summary>
        /// Stands for this device itself rather than a remote one.
        /// </summary>
        public static readonly OcaSessionID Local = new OcaSessionID((ushort)0xFFFF);

        public OcaSessionID(ushort value)
        {
            m_value = value;
        }

        /// <summary>
        /// Implicit in both directions, so any ushort, including 0 (Invalid) and 0xFFFF (Local),
        /// passes as a session ID without a check.
        /// </summary>
        public static implicit operator OcaSessionID(ushort value)
        {
            return new OcaSessionID(value);
        }

        public static implicit operator ushort(OcaSessionID value)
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

        /// <summary>
        /// Unsigned order, so Local (65535) sorts after every other ID and Invalid (0) sorts first.
        /// </summary>
        public int CompareTo(OcaSessionID other)
        {
            return m_value.CompareTo(other.m_value);
        }

        public bool Equals(OcaSessionID other)
        {
            return m_value == other.m_value;
        }

        public override bool Equals(object obj)
        {
            bool rvalue = false;

            // Null or any other type, even a boxed ushort holding the same number, gives false.
            if (obj is OcaSessionID)
            {
                rvalue = Equals((OcaSessionID)obj);
            }

            return rvalue;
        }

        public override int GetHashCode()
        {
            // Hashes the number itself, which matches Equals, so equal IDs get equal hashes.
            return m_value.GetHashCode();
        }

        public static bool operator ==(OcaSessionID lhs, OcaSessionID rhs)
        {
            return lhs.m_value == rhs.m_value;
        }

        public static bool operator !=(OcaSessionID lhs, OcaSessionID rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        /// <summary>
        /// The only state, so the default struct holds 0, which equals Invalid.
        /// </summary>
        private ushort m_value;
    }
}
