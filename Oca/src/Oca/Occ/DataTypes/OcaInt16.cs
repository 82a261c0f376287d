/*
 * Wraps a short in a struct that converts implicitly both ways, and adds culture-aware parsing and
 * formatting, ordering and equality, all on the wrapped value. Parse throws on bad input while
 * TryParse reports it, and both accept the same NumberStyles.Integer text. Arithmetic goes through
 * the conversions: a + b yields an int, so storing the sum back needs a cast to short.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Oca.Occ.DataTypes
{
    /// <summary>
    /// OCA 16-bit signed integer. Converts to and from short implicitly, so it can be used wherever the
    /// plain value is expected.
    /// </summary>
    [DebuggerDisplay("{m_value}")]
    [Serializable]
    public struct OcaInt16 : IFormattable, IComparable, IComparable<OcaInt16>, IEquatable<OcaInt16>
    {
        public OcaInt16(short value)
        {
            m_value = value;
        }

        public static implicit operator OcaInt16(short value)
        {
            return new OcaInt16(value);
        }

        public static implicit operator short(OcaInt16 value)
        {
            return value.m_value;
        }

        public static OcaInt16 Parse(string s)
        {
            // Assigning the struct's only field makes rvalue definitely assigned, so no
            // constructor call is needed.
            OcaInt16 rvalue;

            // Throws ArgumentNullException for null, FormatException for text such as "1.5", and
            // OverflowException for "40000", which exceeds 32767.
            rvalue.m_value = Int16.Parse(s, CultureInfo.CurrentCulture);
            return rvalue;
        }

        public static OcaInt16 Parse(string s, IFormatProvider formatProvider)
        {
            OcaInt16 rvalue;

            rvalue.m_value = Int16.Parse(s, formatProvider);
            return rvalue;
        }

        public static bool TryParse(string s, out OcaInt16 result)
        {
            return OcaInt16.TryParse(s, CultureInfo.CurrentCulture, out result);
        }

        /// <summary>
        /// On failure, result holds the value Int16.TryParse left (zero).
        /// </summary>
        public static bool TryParse(string s, IFormatProvider formatProvider, out OcaInt16 result)
        {
            bool rvalue;

            short parsedValue;
            // Int16.Parse uses NumberStyles.Integer by default, so passing it here keeps both
            // parse paths accepting the same text; "40000" or null returns false.
            rvalue = Int16.TryParse(s, NumberStyles.Integer, formatProvider, out parsedValue);
            result.m_value = parsedValue;

            return rvalue;
        }

        public override string ToString()
        {
            // Formats with the current culture, as short.ToString() does.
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

        public int CompareTo(OcaInt16 other)
        {
            return m_value.CompareTo(other.m_value);
        }

        /// <summary>
        /// A boxed OcaInt16 compares by value; anything else goes to short.CompareTo(object), which
        /// returns 1 for null and throws ArgumentException for other types, even a boxed int.
        /// </summary>
        public int CompareTo(object obj)
        {
            int rvalue;

            if (obj is OcaInt16)
            {
                rvalue = CompareTo((OcaInt16)obj);
            }
            else
            {
                rvalue = m_value.CompareTo(obj);
            }

            return rvalue;
        }

        public bool Equals(OcaInt16 other)
        {
            return m_value.Equals(other.m_value);
        }

        /// <summary>
        /// Unlike CompareTo(object), this does not accept a boxed short and returns false for one.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool rvalue = false;

            if (obj is OcaInt16)
            {
                rvalue = Equals((OcaInt16)obj);
            }

            return rvalue;
        }

        /// <summary>
        /// Hashes as short does, so equal values give equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        public static bool operator ==(OcaInt16 lhs, OcaInt16 rhs)
        {
            return lhs.m_value == rhs.m_value;
        }

        public static bool operator !=(OcaInt16 lhs, OcaInt16 rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        public static bool operator <(OcaInt16 lhs, OcaInt16 rhs)
        {
            return lhs.m_value < rhs.m_value;
        }

        public static bool operator <=(OcaInt16 lhs, OcaInt16 rhs)
        {
            return lhs.m_value <= rhs.m_value;
        }

        public static bool operator >(OcaInt16 lhs, OcaInt16 rhs)
        {
            return lhs.m_value > rhs.m_value;
        }

        public static bool operator >=(OcaInt16 lhs, OcaInt16 rhs)
        {
            return lhs.m_value >= rhs.m_value;
        }

        private short m_value;
    }
}
