/*
 * Wraps a byte in a value type that converts implicitly to and from byte, so it can stand where
 * the plain number is expected. Each parse, format, comparison, equality check and hash is
 * forwarded to the single field m_value. Serialization stores only that field. Overloads without a
 * provider parse with the current culture, and both TryParse overloads end in the provider
 * overload.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Oca.Occ.DataTypes
{
    /// <summary>
    /// OCA 8-bit unsigned integer. Converts to and from byte implicitly, so it can be used wherever the
    /// plain value is expected.
    /// </summary>
    [DebuggerDisplay("{m_value}")]
    [Serializable]
    public struct OcaUint8 : IFormattable, IComparable, IComparable<OcaUint8>, IEquatable<OcaUint8>
    {
        public OcaUint8(byte value)
        {
            m_value = value;
        }

        public static implicit operator OcaUint8(byte value)
        {
            return new OcaUint8(value);
        }

        public static implicit operator byte(OcaUint8 value)
        {
            return value.m_value;
        }

        public static OcaUint8 Parse(string s)
        {
            OcaUint8 rvalue;

            // Byte.Parse throws on null, on text that is not an integer and on values outside 0 to
            // 255: "256" overflows and "-1" fails, while " 42 " gives 42.
            rvalue.m_value = Byte.Parse(s, CultureInfo.CurrentCulture);
            return rvalue;
        }

        public static OcaUint8 Parse(string s, IFormatProvider formatProvider)
        {
            OcaUint8 rvalue;

            rvalue.m_value = Byte.Parse(s, formatProvider);
            return rvalue;
        }

        public static bool TryParse(string s, out OcaUint8 result)
        {
            // Supplies the current culture, so this overload gives the same result as the provider
            // overload called with that culture.
            return OcaUint8.TryParse(s, CultureInfo.CurrentCulture, out result);
        }

        /// <summary>
        /// On failure, result holds the value Byte.TryParse left (zero).
        /// </summary>
        public static bool TryParse(string s, IFormatProvider formatProvider, out OcaUint8 result)
        {
            bool rvalue;

            byte parsedValue;
            // NumberStyles.Integer is the same style Parse uses, so both accept surrounding white
            // space and a sign, for example "+7" gives 7.
            rvalue = Byte.TryParse(s, NumberStyles.Integer, formatProvider, out parsedValue);
            // Assigned unconditionally, as an out parameter must be on every path.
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

        public int CompareTo(OcaUint8 other)
        {
            return m_value.CompareTo(other.m_value);
        }

        public int CompareTo(object obj)
        {
            int rvalue;

            if (obj is OcaUint8)
            {
                rvalue = CompareTo((OcaUint8)obj);
            }
            else
            {
                // A boxed byte compares by value, and null sorts first (the result is 1). An
                // object of any other type, even a boxed int, makes Byte.CompareTo throw
                // ArgumentException.
                rvalue = m_value.CompareTo(obj);
            }

            return rvalue;
        }

        public bool Equals(OcaUint8 other)
        {
            return m_value.Equals(other.m_value);
        }

        public override bool Equals(object obj)
        {
            bool rvalue = false;

            // Only another boxed OcaUint8 can be equal: a boxed plain byte returns false, although
            // CompareTo accepts one.
            if (obj is OcaUint8)
            {
                rvalue = Equals((OcaUint8)obj);
            }

            return rvalue;
        }

        public override int GetHashCode()
        {
            // Hashes the field Equals compares, so equal values hash the same.
            return m_value.GetHashCode();
        }

        public static bool operator ==(OcaUint8 lhs, OcaUint8 rhs)
        {
            return lhs.m_value == rhs.m_value;
        }

        public static bool operator !=(OcaUint8 lhs, OcaUint8 rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        public static bool operator <(OcaUint8 lhs, OcaUint8 rhs)
        {
            return lhs.m_value < rhs.m_value;
        }

        public static bool operator <=(OcaUint8 lhs, OcaUint8 rhs)
        {
            return lhs.m_value <= rhs.m_value;
        }

        public static bool operator >(OcaUint8 lhs, OcaUint8 rhs)
        {
            return lhs.m_value > rhs.m_value;
        }

        public static bool operator >=(OcaUint8 lhs, OcaUint8 rhs)
        {
            return lhs.m_value >= rhs.m_value;
        }

        private byte m_value;
    }
}
