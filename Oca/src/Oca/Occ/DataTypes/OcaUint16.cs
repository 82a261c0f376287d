/*
 * Wraps a ushort in a struct that converts implicitly both ways, and adds culture-aware parsing
 * and formatting, ordering and equality, all on the wrapped value. Parse throws on bad input while
 * TryParse reports it, and both accept the same NumberStyles.Integer text. Arithmetic goes through
 * the conversions: a + b yields an int, so storing the sum back needs a cast to ushort.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Oca.Occ.DataTypes
{
    /// <summary>
    /// OCA 16-bit unsigned integer. Converts to and from ushort implicitly, so it can be used wherever the
    /// plain value is expected.
    /// </summary>
    [DebuggerDisplay("{m_value}")]
    [Serializable]
    public struct OcaUint16 : IFormattable, IComparable, IComparable<OcaUint16>, IEquatable<OcaUint16>
    {
        public OcaUint16(ushort value)
        {
            m_value = value;
        }

        public static implicit operator OcaUint16(ushort value)
        {
            return new OcaUint16(value);
        }

        public static implicit operator ushort(OcaUint16 value)
        {
            return value.m_value;
        }

        public static OcaUint16 Parse(string s)
        {
            // Assigning the struct's only field makes rvalue definitely assigned, so no
            // constructor call is needed.
            OcaUint16 rvalue;

            // Throws ArgumentNullException for null, FormatException for "1.5", and
            // OverflowException for "-1" or "70000", since the range is 0 to 65535.
            rvalue.m_value = UInt16.Parse(s, CultureInfo.CurrentCulture);
            return rvalue;
        }

        public static OcaUint16 Parse(string s, IFormatProvider formatProvider)
        {
            OcaUint16 rvalue;

            rvalue.m_value = UInt16.Parse(s, formatProvider);
            return rvalue;
        }

        public static bool TryParse(string s, out OcaUint16 result)
        {
            return OcaUint16.TryParse(s, CultureInfo.CurrentCulture, out result);
        }

        /// <summary>
        /// On failure, result holds the value UInt16.TryParse left (zero).
        /// </summary>
        public static bool TryParse(string s, IFormatProvider formatProvider, out OcaUint16 result)
        {
            bool rvalue;

            ushort parsedValue;
            // UInt16.Parse defaults to NumberStyles.Integer, so naming it here keeps both parse
            // paths accepting the same text; null, "-1" or "70000" returns false.
            rvalue = UInt16.TryParse(s, NumberStyles.Integer, formatProvider, out parsedValue);
            result.m_value = parsedValue;

            return rvalue;
        }

        public override string ToString()
        {
            // Formats with the current culture, as ushort.ToString() does.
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

        public int CompareTo(OcaUint16 other)
        {
            return m_value.CompareTo(other.m_value);
        }

        /// <summary>
        /// A boxed OcaUint16 compares by value; anything else goes to ushort.CompareTo(object),
        /// which returns 1 for null and throws ArgumentException for other types, even a boxed int.
        /// </summary>
        public int CompareTo(object obj)
        {
            int rvalue;

            if (obj is OcaUint16)
            {
                rvalue = CompareTo((OcaUint16)obj);
            }
            else
            {
                rvalue = m_value.CompareTo(obj);
            }

            return rvalue;
        }

        public bool Equals(OcaUint16 other)
        {
            return m_value.Equals(other.m_value);
        }

        /// <summary>
        /// Unlike CompareTo(object), this does not match a boxed ushort and returns false for one.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool rvalue = false;

            if (obj is OcaUint16)
            {
                rvalue = Equals((OcaUint16)obj);
            }

            return rvalue;
        }

        public override int GetHashCode()
        {
            // Hashes as ushort does, so equal values give equal hashes.
            return m_value.GetHashCode();
        }

        public static bool operator ==(OcaUint16 lhs, OcaUint16 rhs)
        {
            return lhs.m_value == rhs.m_value;
        }

        public static bool operator !=(OcaUint16 lhs, OcaUint16 rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        public static bool operator <(OcaUint16 lhs, OcaUint16 rhs)
        {
            return lhs.m_value < rhs.m_value;
        }

        public static bool operator <=(OcaUint16 lhs, OcaUint16 rhs)
        {
            return lhs.m_value <= rhs.m_value;
        }

        public static bool operator >(OcaUint16 lhs, OcaUint16 rhs)
        {
            return lhs.m_value > rhs.m_value;
        }

        public static bool operator >=(OcaUint16 lhs, OcaUint16 rhs)
        {
            return lhs.m_value >= rhs.m_value;
        }

        private ushort m_value;
    }
}
