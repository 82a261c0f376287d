/*
 * Wraps a long in a struct that converts implicitly both ways, and adds culture-aware parsing and
 * formatting, ordering and equality, all on the wrapped value. Parse throws on bad input while
 * TryParse reports it, and both accept the same NumberStyles.Integer text. Arithmetic runs on long
 * through the conversions and converts back implicitly, so in an unchecked context long.MaxValue +
 * 1 gives long.MinValue.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Oca.Occ.DataTypes
{
    /// <summary>
    /// OCA 64-bit signed integer. Converts to and from long implicitly, so it can be used wherever the
    /// plain value is expected.
    /// </summary>
    [DebuggerDisplay("{m_value}")]
    [Serializable]
    public struct OcaInt64 : IFormattable, IComparable, IComparable<OcaInt64>, IEquatable<OcaInt64>
    {
        public OcaInt64(long value)
        {
            m_value = value;
        }

        public static implicit operator OcaInt64(long value)
        {
            return new OcaInt64(value);
        }

        public static implicit operator long(OcaInt64 value)
        {
            return value.m_value;
        }

        public static OcaInt64 Parse(string s)
        {
            // Assigning the struct's only field makes rvalue definitely assigned, so no
            // constructor call is needed.
            OcaInt64 rvalue;

            // Throws ArgumentNullException for null, FormatException for "1.5", and
            // OverflowException for "9223372036854775808", one past the largest long.
            rvalue.m_value = Int64.Parse(s, CultureInfo.CurrentCulture);
            return rvalue;
        }

        public static OcaInt64 Parse(string s, IFormatProvider formatProvider)
        {
            OcaInt64 rvalue;

            rvalue.m_value = Int64.Parse(s, formatProvider);
            return rvalue;
        }

        public static bool TryParse(string s, out OcaInt64 result)
        {
            return OcaInt64.TryParse(s, CultureInfo.CurrentCulture, out result);
        }

        /// <summary>
        /// On failure, result holds the value Int64.TryParse left (zero).
        /// </summary>
        public static bool TryParse(string s, IFormatProvider formatProvider, out OcaInt64 result)
        {
            bool rvalue;

            long parsedValue;
            // Int64.Parse defaults to NumberStyles.Integer, so naming it here keeps both parse
            // paths accepting the same text; null or an out-of-range number returns false.
            rvalue = Int64.TryParse(s, NumberStyles.Integer, formatProvider, out parsedValue);
            result.m_value = parsedValue;

            return rvalue;
        }

        public override string ToString()
        {
            // Formats with the current culture, as long.ToString() does.
            return m_value.ToString();
        }

        public string ToString(IFormatProvider formatProvider)
        {
            return m_value.ToString(formatProvider);
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            return m_value.ToString(format, formatProvider);
        }

        public int CompareTo(OcaInt64 other)
        {
            return m_value.CompareTo(other.m_value);
        }

        /// <summary>
        /// A boxed OcaInt64 compares by value; anything else goes to long.CompareTo(object), which
        /// returns 1 for null and throws ArgumentException for other types, even a boxed int.
        /// </summary>
        public int CompareTo(object obj)
        {
            int rvalue;

            if (obj is OcaInt64)
            {
                rvalue = CompareTo((OcaInt64)obj);
            }
            else
            {
                rvalue = m_value.CompareTo(obj);
            }

            return rvalue;
        }

        public bool Equals(OcaInt64 other)
        {
            return m_value.Equals(other.m_value);
        }

        /// <summary>
        /// Unlike CompareTo(object), this does not match a boxed long and returns false for one.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool rvalue = false;

            if (obj is OcaInt64)
            {
                rvalue = Equals((OcaInt64)obj);
            }

            return rvalue;
        }

        public override int GetHashCode()
        {
            // Hashes as long does, so equal values give equal hashes.
            return m_value.GetHashCode();
        }

        public static bool operator ==(OcaInt64 lhs, OcaInt64 rhs)
        {
            return lhs.m_value == rhs.m_value;
        }

        public static bool operator !=(OcaInt64 lhs, OcaInt64 rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        public static bool operator <(OcaInt64 lhs, OcaInt64 rhs)
        {
            return lhs.m_value < rhs.m_value;
        }

        public static bool operator <=(OcaInt64 lhs, OcaInt64 rhs)
        {
            return lhs.m_value <= rhs.m_value;
        }

        public static bool operator >(OcaInt64 lhs, OcaInt64 rhs)
        {
            return lhs.m_value > rhs.m_value;
        }

        public static bool operator >=(OcaInt64 lhs, OcaInt64 rhs)
        {
            return lhs.m_value >= rhs.m_value;
        }

        private long m_value;
    }
}
