/*
 * Wraps an sbyte in a struct that converts implicitly both ways, and adds culture-aware parsing
 * and formatting, ordering and equality, all on the wrapped value. Parse throws on bad input while
 * TryParse reports it, and both accept the same NumberStyles.Integer text. Arithmetic goes through
 * the conversions: a + b yields an int, so storing the sum back needs a cast to sbyte.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Oca.Occ.DataTypes
{
    /// <summary>
    /// OCA 8-bit signed integer. Converts to and from sbyte implicitly, so it can be used wherever the
    /// plain value is expected.
    /// </summary>
    [DebuggerDisplay("{m_value}")]
    [Serializable]
    public struct OcaInt8 : IFormattable, IComparable, IComparable<OcaInt8>, IEquatable<OcaInt8>
    {
        public OcaInt8(sbyte value)
        {
            m_value = value;
        }

        public static implicit operator OcaInt8(sbyte value)
        {
            return new OcaInt8(value);
        }

        public static implicit operator sbyte(OcaInt8 value)
        {
            return value.m_value;
        }

        public static OcaInt8 Parse(string s)
        {
            // Assigning the struct's only field makes rvalue definitely assigned, so no
            // constructor call is needed.
            OcaInt8 rvalue;

            // Throws ArgumentNullException for null, FormatException for "1.5", and
            // OverflowException for "200", since the range is -128 to 127.
            rvalue.m_value = SByte.Parse(s, CultureInfo.CurrentCulture);
            return rvalue;
        }

        public static OcaInt8 Parse(string s, IFormatProvider formatProvider)
        {
            OcaInt8 rvalue;

            rvalue.m_value = SByte.Parse(s, formatProvider);
            return rvalue;
        }

        public static bool TryParse(string s, out OcaInt8 result)
        {
            return OcaInt8.TryParse(s, CultureInfo.CurrentCulture, out result);
        }

        /// <summary>
        /// On failure, result holds the value SByte.TryParse left (zero).
        /// </summary>
        public static bool TryParse(string s, IFormatProvider formatProvider, out OcaInt8 result)
        {
            bool rvalue;

            sbyte parsedValue;
            // SByte.Parse defaults to NumberStyles.Integer, so naming it here keeps both parse
            // paths accepting the same text; null or "200" returns false.
            rvalue = SByte.TryParse(s, NumberStyles.Integer, formatProvider, out parsedValue);
            result.m_value = parsedValue;

            return rvalue;
        }

        public override string ToString()
        {
            // Formats with the current culture, as sbyte.ToString() does.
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

        public int CompareTo(OcaInt8 other)
        {
            return m_value.CompareTo(other.m_value);
        }

        /// <summary>
        /// A boxed OcaInt8 compares by value; anything else goes to sbyte.CompareTo(object), which
        /// returns 1 for null and throws ArgumentException for other types, even a boxed int.
        /// </summary>
        public int CompareTo(object obj)
        {
            int rvalue;

            if (obj is OcaInt8)
            {
                rvalue = CompareTo((OcaInt8)obj);
            }
            else
            {
                rvalue = m_value.CompareTo(obj);
            }

            return rvalue;
        }

        public bool Equals(OcaInt8 other)
        {
            return m_value.Equals(other.m_value);
        }

        /// <summary>
        /// Unlike CompareTo(object), this does not match a boxed sbyte and returns false for one.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool rvalue = false;

            if (obj is OcaInt8)
            {
                rvalue = Equals((OcaInt8)obj);
            }

            return rvalue;
        }

        public override int GetHashCode()
        {
            // Hashes as sbyte does, so equal values give equal hashes.
            return m_value.GetHashCode();
        }

        public static bool operator ==(OcaInt8 lhs, OcaInt8 rhs)
        {
            return lhs.m_value == rhs.m_value;
        }

        public static bool operator !=(OcaInt8 lhs, OcaInt8 rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        public static bool operator <(OcaInt8 lhs, OcaInt8 rhs)
        {
            return lhs.m_value < rhs.m_value;
        }

        public static bool operator <=(OcaInt8 lhs, OcaInt8 rhs)
        {
            return lhs.m_value <= rhs.m_value;
        }

        public static bool operator >(OcaInt8 lhs, OcaInt8 rhs)
        {
            return lhs.m_value > rhs.m_value;
        }

        public static bool operator >=(OcaInt8 lhs, OcaInt8 rhs)
        {
            return lhs.m_value >= rhs.m_value;
        }

        private sbyte m_value;
    }
}
