/*
 * Wraps a single double so it can serve as the OCA 64-bit floating point type while behaving like
 * the plain value. The implicit conversions carry the value across unchanged either way. Parsing
 * and formatting go to Double, and equality, ordering and hashing forward to the wrapped double.
 * The struct has no state beyond that value, so default(OcaFloat64) is 0.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Oca.Occ.DataTypes
{
    /// <summary>
    /// OCA 64-bit floating point number. Converts to and from double implicitly, so it can be used wherever the
    /// plain value is expected.
    /// </summary>
    [DebuggerDisplay("{m_value}")]
    [Serializable]
    public struct OcaFloat64 : IFormattable, IComparable, IComparable<OcaFloat64>, IEquatable<OcaFloat64>
    {
        public OcaFloat64(double value)
        {
            m_value = value;
        }

        public static implicit operator OcaFloat64(double value)
        {
            return new OcaFloat64(value);
        }

        public static implicit operator double(OcaFloat64 value)
        {
            return value.m_value;
        }

        public static OcaFloat64 Parse(string s)
        {
            OcaFloat64 rvalue;

            // Setting the single field fully assigns the local struct, so no constructor is
            // needed. Double.Parse throws on null or text it cannot read.
            rvalue.m_value = Double.Parse(s, CultureInfo.CurrentCulture);
            return rvalue;
        }

        public static OcaFloat64 Parse(string s, IFormatProvider formatProvider)
        {
            OcaFloat64 rvalue;

            rvalue.m_value = Double.Parse(s, formatProvider);
            return rvalue;
        }

        public static bool TryParse(string s, out OcaFloat64 result)
        {
            // Defaults to the current culture, matching Parse(string), so both calls without a
            // provider agree on separators.
            return OcaFloat64.TryParse(s, CultureInfo.CurrentCulture, out result);
        }

        /// <summary>
        /// On failure, result holds the value Double.TryParse left (zero).
        /// </summary>
        public static bool TryParse(string s, IFormatProvider formatProvider, out OcaFloat64 result)
        {
            bool rvalue;

            double parsedValue;
            // The styles allow whitespace, a sign, a decimal point, an exponent and group
            // separators. With an en-US provider, for example, "2,500.25" gives 2500.25.
            rvalue = Double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, formatProvider, out parsedValue);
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

        public int CompareTo(OcaFloat64 other)
        {
            // Double.CompareTo sorts NaN below negative infinity, giving a total order where the <
            // operator would not.
            return m_value.CompareTo(other.m_value);
        }

        public int CompareTo(object obj)
        {
            int rvalue;

            if (obj is OcaFloat64)
            {
                rvalue = CompareTo((OcaFloat64)obj);
            }
            else
            {
                // Anything else goes to Double.CompareTo(object). Null yields 1, a boxed double is
                // compared by value, and other types, including a boxed float, throw
                // ArgumentException.
                rvalue = m_value.CompareTo(obj);
            }

            return rvalue;
        }

        public bool Equals(OcaFloat64 other)
        {
            // Double.Equals treats NaN as equal to NaN, unlike operator ==, so hashed collections
            // can still find a NaN key.
            return m_value.Equals(other.m_value);
        }

        public override bool Equals(object obj)
        {
            bool rvalue = false;

            // A boxed double never matches here, even with the same value, though
            // CompareTo(object) does accept one.
            if (obj is OcaFloat64)
            {
                rvalue = Equals((OcaFloat64)obj);
            }

            return rvalue;
        }

        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        public static bool operator ==(OcaFloat64 lhs, OcaFloat64 rhs)
        {
            return lhs.m_value == rhs.m_value;
        }

        public static bool operator !=(OcaFloat64 lhs, OcaFloat64 rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        public static bool operator <(OcaFloat64 lhs, OcaFloat64 rhs)
        {
            return lhs.m_value < rhs.m_value;
        }

        public static bool operator <=(OcaFloat64 lhs, OcaFloat64 rhs)
        {
            return lhs.m_value <= rhs.m_value;
        }

        public static bool operator >(OcaFloat64 lhs, OcaFloat64 rhs)
        {
            return lhs.m_value > rhs.m_value;
        }

        public static bool operator >=(OcaFloat64 lhs, OcaFloat64 rhs)
        {
            return lhs.m_value >= rhs.m_value;
        }

        /// <summary>
        /// This field is referenced by name in DebuggerDisplay and in the serialized form under
        /// [Serializable], so a rename affects both.
        /// </summary>
        private double m_value;
    }
}
