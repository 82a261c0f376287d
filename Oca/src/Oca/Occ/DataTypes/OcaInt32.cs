/*
 * Wraps an int in a struct that converts implicitly both ways, and adds culture-aware parsing and
 * formatting, ordering and equality, all on the wrapped value. Parse throws on bad input while
 * TryParse reports it, and both accept the same NumberStyles.Integer text. Arithmetic runs on int
 * through the conversions and the result converts back implicitly, so in an unchecked context
 * 2147483647 + 1 gives -2147483648.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Oca.Occ.DataTypes
{
    /// <summary>
    /// OCA 32-bit signed integer. Converts to and from int implicitly, so it can be used wherever the
    /// plain value is expected.
    /// </summary>
    [DebuggerDisplay("{m_value}")]
    [Serializable]
    public struct OcaInt32 : IFormattable, IComparable, IComparable<OcaInt32>, IEquatable<OcaInt32>
    {
        public OcaInt32(int value)
        {
            m_value = value;
        }

        public static implicit operator OcaInt32(int value)
        {
            return new OcaInt32(value);
        }

        public static implicit operator int(OcaInt32 value)
        {
            return value.m_value;
        }

        public static OcaInt32 Parse(string s)
        {
            // Assigning the struct's only field makes rvalue definitely assigned, so no
            // constructor call is needed.
            OcaInt32 rvalue;

            // Throws ArgumentNullException for null, FormatException for "1.5", and
            // OverflowException for "3000000000", which is beyond 2147483647.
            rvalue.m_value = Int32.Parse(s, CultureInfo.CurrentCulture);
            return rvalue;
        }

        public static OcaInt32 Parse(string s, IFormatProvider formatProvider)
        {
            OcaInt32 rvalue;

            rvalue.m_value = Int32.Parse(s, formatProvider);
            return rvalue;
        }

        public static bool TryParse(string s, out OcaInt32 result)
        {
            return OcaInt32.TryParse(s, CultureInfo.CurrentCulture, out result);
        }

        /// <summary>
        /// On failure, result holds the value Int32.TryParse left (zero).
        /// </summary>
        public static bool TryParse(string s, IFormatProvider formatProvider, out OcaInt32 result)
        {
            bool rvalue;

            int parsedValue;
            // Int32.Parse defaults to NumberStyles.Integer, so naming it here keeps both parse
            // paths accepting the same text; null or "3000000000" returns false.
            rvalue = Int32.TryParse(s, NumberStyles.Integer, formatProvider, out parsedValue);
            result.m_value = parsedValue;

            return rvalue;
        }

        public override string ToString()
        {
            // Formats with the current culture, as int.ToString() does.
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

        public int CompareTo(OcaInt32 other)
        {
            return m_value.CompareTo(other.m_value);
        }

        /// <summary>
        /// A boxed OcaInt32 compares by value; anything else goes to int.CompareTo(object), which
        /// returns 1 for null and throws ArgumentException for other types, even a boxed long.
        /// </summary>
        public int CompareTo(object obj)
        {
            int rvalue;

            if (obj is OcaInt32)
            {
                rvalue = CompareTo((OcaInt32)obj);
            }
            else
            {
                rvalue = m_value.CompareTo(obj);
            }

            return rvalue;
        }

        public bool Equals(OcaInt32 other)
        {
            return m_value.Equals(other.m_value);
        }

        /// <summary>
        /// Unlike CompareTo(object), this does not match a boxed int and returns false for one.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool rvalue = false;

            if (obj is OcaInt32)
            {
                rvalue = Equals((OcaInt32)obj);
            }

            return rvalue;
        }

        /// <summary>
        /// Hashes as int does, so equal values give equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        public static bool operator ==(OcaInt32 lhs, OcaInt32 rhs)
        {
            return lhs.m_value == rhs.m_value;
        }

        public static bool operator !=(OcaInt32 lhs, OcaInt32 rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        public static bool operator <(OcaInt32 lhs, OcaInt32 rhs)
        {
            return lhs.m_value < rhs.m_value;
        }

        public static bool operator <=(OcaInt32 lhs, OcaInt32 rhs)
        {
            return lhs.m_value <= rhs.m_value;
        }

        public static bool operator >(OcaInt32 lhs, OcaInt32 rhs)
        {
            return lhs.m_value > rhs.m_value;
        }

        public static bool operator >=(OcaInt32 lhs, OcaInt32 rhs)
        {
            return lhs.m_value >= rhs.m_value;
        }

        private int m_value;
    }
}
