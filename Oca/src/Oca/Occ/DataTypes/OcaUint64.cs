/*
 * Wraps a ulong in a value type that converts implicitly both ways, so it can be used wherever the
 * plain number is expected. Parsing, formatting, ordering, equality and hashing are all forwarded
 * to the single field m_value. Serialization stores only that field. The overloads without a
 * format provider use the current culture, and both TryParse overloads end in the provider
 * overload.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Oca.Occ.DataTypes
{
    /// <summary>
    /// OCA 64-bit unsigned integer. Converts to and from ulong implicitly, so it can be used wherever the
    /// plain value is expected.
    /// </summary>
    [DebuggerDisplay("{m_value}")]
    [Serializable]
    public struct OcaUint64 : IFormattable, IComparable, IComparable<OcaUint64>, IEquatable<OcaUint64>
    {
        public OcaUint64(ulong value)
        {
            m_value = value;
        }

        public static implicit operator OcaUint64(ulong value)
        {
            return new OcaUint64(value);
        }

        public static implicit operator ulong(OcaUint64 value)
        {
            return value.m_value;
        }

        public static OcaUint64 Parse(string s)
        {
            OcaUint64 rvalue;

            // UInt64.Parse throws on null, on text that is not an integer and on anything above
            // 18446744073709551615: "18446744073709551616" overflows, while " 42 " gives 42
            // because surrounding white space is allowed.
            rvalue.m_value = UInt64.Parse(s, CultureInfo.CurrentCulture);
            return rvalue;
        }

        public static OcaUint64 Parse(string s, IFormatProvider formatProvider)
        {
            OcaUint64 rvalue;

            rvalue.m_value = UInt64.Parse(s, formatProvider);
            return rvalue;
        }

        public static bool TryParse(string s, out OcaUint64 result)
        {
            // Uses the current culture, so the result matches the provider overload called with
            // CultureInfo.CurrentCulture.
            return OcaUint64.TryParse(s, CultureInfo.CurrentCulture, out result);
        }

        /// <summary>
        /// On failure, result holds the value UInt64.TryParse left (zero).
        /// </summary>
        public static bool TryParse(string s, IFormatProvider formatProvider, out OcaUint64 result)
        {
            bool rvalue;

            ulong parsedValue;
            // NumberStyles.Integer matches the default style of Parse, so "+7" or " 7 " succeed
            // here just as they do there, and both give 7.
            rvalue = UInt64.TryParse(s, NumberStyles.Integer, formatProvider, out parsedValue);
            // Written on success and on failure alike, because an out parameter must be assigned
            // before the method returns.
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

        public int CompareTo(OcaUint64 other)
        {
            return m_value.CompareTo(other.m_value);
        }

        public int CompareTo(object obj)
        {
            int rvalue;

            if (obj is OcaUint64)
            {
                rvalue = CompareTo((OcaUint64)obj);
            }
            else
            {
                // A boxed ulong compares by value, and null makes the result 1. An argument of any
                // other type makes UInt64.CompareTo throw ArgumentException.
                rvalue = m_value.CompareTo(obj);
            }

            return rvalue;
        }

        public bool Equals(OcaUint64 other)
        {
            return m_value.Equals(other.m_value);
        }

        public override bool Equals(object obj)
        {
            bool rvalue = false;

            // Equality needs a boxed OcaUint64: a boxed plain ulong returns false here, although
            // CompareTo would accept it.
            if (obj is OcaUint64)
            {
                rvalue = Equals((OcaUint64)obj);
            }

            return rvalue;
        }

        public override int GetHashCode()
        {
            // Uses the field that Equals compares, so values that are equal always share a hash
            // code.
            return m_value.GetHashCode();
        }

        public static bool operator ==(OcaUint64 lhs, OcaUint64 rhs)
        {
            return lhs.m_value == rhs.m_value;
        }

        public static bool operator !=(OcaUint64 lhs, OcaUint64 rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        public static bool operator <(OcaUint64 lhs, OcaUint64 rhs)
        {
            return lhs.m_value < rhs.m_value;
        }

        public static bool operator <=(OcaUint64 lhs, OcaUint64 rhs)
        {
            return lhs.m_value <= rhs.m_value;
        }

        public static bool operator >(OcaUint64 lhs, OcaUint64 rhs)
        {
            return lhs.m_value > rhs.m_value;
        }

        public static bool operator >=(OcaUint64 lhs, OcaUint64 rhs)
        {
            return lhs.m_value >= rhs.m_value;
        }

        private ulong m_value;
    }
}
