/*
 * Value type wrapping the raw unsigned 64-bit time value, converted explicitly both ways with
 * ulong. Equality, hashing, CompareTo and formatting all act on that raw number. The type defines
 * == and != but no ordering operators, so ordering goes through CompareTo.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Oca.Occ.DataTypes.Worker
{
    /// <summary>
    /// An absolute time of day, as the 64-bit value OCP.1 carries.
    /// </summary>
    [DebuggerDisplay("{m_value}")]
    [Serializable]
    public struct OcaTimeOfDay : IFormattable, IComparable<OcaTimeOfDay>, IEquatable<OcaTimeOfDay>
    {

        /// <summary>
        /// Public, unlike the float-backed types beside it, so callers can build one directly from
        /// a ulong.
        /// </summary>
        public OcaTimeOfDay(ulong value)
        {
            m_value = value;
        }

        public static explicit operator OcaTimeOfDay(ulong value)
        {
            return new OcaTimeOfDay(value);
        }

        public static explicit operator ulong(OcaTimeOfDay value)
        {
            return value.m_value;
        }

        public override string ToString()
        {
            return m_value.ToString();
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            // Formats the raw count with the standard ulong format strings; no clock-style
            // rendering is done.
            return m_value.ToString(format, formatProvider);
        }

        public int CompareTo(OcaTimeOfDay other)
        {
            return m_value.CompareTo(other.m_value);
        }

        public bool Equals(OcaTimeOfDay other)
        {
            return m_value == other.m_value;
        }

        public override bool Equals(object obj)
        {
            bool rvalue = false;

            // Null, or any boxed type other than OcaTimeOfDay, gives false. A boxed OcaTimeOfDay
            // is unboxed and compared by value.
            if (obj is OcaTimeOfDay)
            {
                rvalue = Equals((OcaTimeOfDay)obj);
            }

            return rvalue;
        }

        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        public static bool operator ==(OcaTimeOfDay lhs, OcaTimeOfDay rhs)
        {
            return lhs.m_value == rhs.m_value;
        }

        public static bool operator !=(OcaTimeOfDay lhs, OcaTimeOfDay rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        private ulong m_value;
    }
}
