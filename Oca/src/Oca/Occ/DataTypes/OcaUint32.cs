/*
 * Wraps a uint in a value type that converts implicitly both ways, so it can stand in for the
 * plain number while carrying its own type name. Every parse, format, compare, equality and hash
 * call is forwarded to the single field m_value. That field is also all that serialization stores.
 * The overloads without a provider use the current culture, and both TryParse overloads end in the
 * provider overload.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Oca.Occ.DataTypes
{
    /// <summary>
    /// OCA 32-bit unsigned integer. Converts to and from uint implicitly, so it can be used wherever the
    /// plain value is expected.
    /// </summary>
    [DebuggerDisplay("{m_value}")]
    [Serializable]
    public struct OcaUint32 : IFormattable, IComparable, IComparable<OcaUint32>, IEquatable<OcaUint32>
    {
        public OcaUint32(uint value)
        {
            m_value = value;
        }

        public static implicit operator OcaUint32(uint value)
        {
            return new OcaUint32(value);
        }

        public static implicit operator uint(OcaUint32 value)
        {
            return value.m_value;
        }

        public static OcaUint32 Parse(string s)
        {
            OcaUint32 rvalue;

            // UInt32.Parse throws on null, on text that is not an integer and on values past
            // 4294967295: "4294967296" overflows, while " 42 " parses to 42 because white space
            // around the digits is accepted.
            rvalue.m_value = UInt32.Parse(s, CultureInfo.CurrentCulture);
            return rvalue;
        }

        public static OcaUint32 Parse(string s, IFormatProvider formatProvider)
        {
            OcaUint32 rvalue;

            rvalue.m_value = UInt32.Parse(s, formatProvider);
            return rvalue;
        }

        public static bool TryParse(string s, out OcaUint32 result)
        {
            // Passing the current culture makes this overload behave exactly like the provider
            // overload called with that culture.
            return OcaUint32.TryParse(s, CultureInfo.CurrentCulture, out result);
        }

        /// <summary>
        /// On failure, result holds the value UInt32.TryParse left (zero).
        /// </summary>
        public static bool TryParse(string s, IFormatProvider formatProvider, out OcaUint32 result)
        {
            bool rvalue;

            uint parsedValue;
            // NumberStyles.Integer is the style Parse uses by default, so both methods accept the
            // same text, for example "+7" and " 7 " both give 7.
            rvalue = UInt32.TryParse(s, NumberStyles.Integer, formatProvider, out parsedValue);
            // Assigned on every path, as an out parameter must be, whether or not parsing
            // succeeded.
            result.m_value = parsedValue;

            return rvalue;
        }

        public override string ToString()
        {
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

        public int CompareTo(OcaUint32 other)
        {
            return m_value.CompareTo(other.m_value);
        }

        public int CompareTo(object obj)
        {
            int rvalue;

            if (obj is OcaUint32)
            {
                rvalue = CompareTo((OcaUint32)obj);
            }
            else
            {
                // A boxed uint is compared by value, and null sorts first (the result is 1). Any
                // other type makes UInt32.CompareTo throw ArgumentException.
                rvalue = m_value.CompareTo(obj);
            }

            return rvalue;
        }

        public bool Equals(OcaUint32 other)
        {
            return m_value.Equals(other.m_value);
        }

        public override bool Equals(object obj)
        {
            bool rvalue = false;

            // Only a boxed OcaUint32 can be equal here: a boxed plain uint gives false, even
            // though CompareTo accepts one.
            if (obj is OcaUint32)
            {
                rvalue = Equals((OcaUint32)obj);
            }

            return rvalue;
        }

        public override int GetHashCode()
        {
            // Hashes the same field that Equals compares, so equal values always produce equal
            // hashes.
            return m_value.GetHashCode();
        }

        public static bool operator ==(OcaUint32 lhs, OcaUint32 rhs)
        {
            return lhs.m_value == rhs.m_value;
        }

        public static bool operator !=(OcaUint32 lhs, OcaUint32 rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        public static bool operator <(OcaUint32 lhs, OcaUint32 rhs)
        {
            return lhs.m_value < rhs.m_value;
        }

        public static bool operator <=(OcaUint32 lhs, OcaUint32 rhs)
        {
            return lhs.m_value <= rhs.m_value;
        }

        public static bool operator >(OcaUint32 lhs, OcaUint32 rhs)
        {
            return lhs.m_value > rhs.m_value;
        }

        public static bool operator >=(OcaUint32 lhs, OcaUint32 rhs)
        {
            return lhs.m_value >= rhs.m_value;
        }

        private uint m_value;
    }
}
