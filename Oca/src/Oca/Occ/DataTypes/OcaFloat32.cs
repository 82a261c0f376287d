/*
 * Wraps a single float so it can serve as the OCA 32-bit floating point type while behaving like
 * the plain value. The implicit conversions carry the value across unchanged in both directions.
 * Parsing and formatting go to Single, and equality, ordering and hashing all forward to the
 * wrapped float. The struct holds nothing but that one value, so default(OcaFloat32) is 0.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Oca.Occ.DataTypes
{
    /// <summary>
    /// OCA 32-bit floating point number. Converts to and from float implicitly, so it can be used wherever the
    /// plain value is expected.
    /// </summary>
    [DebuggerDisplay("{m_value}")]
    [Serializable]
    public struct OcaFloat32 : IFormattable, IComparable, IComparable<OcaFloat32>, IEquatable<OcaFloat32>
    {
        public OcaFloat32(float value)
        {
            m_value = value;
        }

        public static implicit operator OcaFloat32(float value)
        {
            return new OcaFloat32(value);
        }

        public static implicit operator float(OcaFloat32 value)
        {
            return value.m_value;
        }

        public static OcaFloat32 Parse(string s)
        {
            OcaFloat32 rvalue;

            // Assigning the only field makes rvalue definitely assigned, so no constructor call is
            // needed. Single.Parse throws on null or unparsable text; it never returns a fallback
            // value.
            rvalue.m_value = Single.Parse(s, CultureInfo.CurrentCulture);
            return rvalue;
        }

        public static OcaFloat32 Parse(string s, IFormatProvider formatProvider)
        {
            OcaFloat32 rvalue;

            rvalue.m_value = Single.Parse(s, formatProvider);
            return rvalue;
        }

        public static bool TryParse(string s, out OcaFloat32 result)
        {
            // Uses the current culture, as Parse(string) does, so both provider-less entry points
            // read the same decimal and group separators.
            return OcaFloat32.TryParse(s, CultureInfo.CurrentCulture, out result);
        }

        /// <summary>
        /// On failure, result holds the value Single.TryParse left (zero).
        /// </summary>
        public static bool TryParse(string s, IFormatProvider formatProvider, out OcaFloat32 result)
        {
            bool rvalue;

            float parsedValue;
            // Float plus AllowThousands accepts whitespace, a sign, a decimal point, an exponent
            // and group separators. Under an en-US provider, for example, "1,234.5e1" gives 12345.
            rvalue = Single.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, formatProvider, out parsedValue);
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

        public int CompareTo(OcaFloat32 other)
        {
            // Single.CompareTo places NaN before every other value, negative infinity included, so
            // sorting stays consistent even where operator < returns false.
            return m_value.CompareTo(other.m_value);
        }

        public int CompareTo(object obj)
        {
            int rvalue;

            if (obj is OcaFloat32)
            {
                rvalue = CompareTo((OcaFloat32)obj);
            }
            else
            {
                // Any other argument goes to Single.CompareTo(object). Null ranks below every
                // value and yields 1, a boxed float is compared by value, and any other type, such
                // as a boxed double, throws ArgumentException.
                rvalue = m_value.CompareTo(obj);
            }

            return rvalue;
        }

        public bool Equals(OcaFloat32 other)
        {
            // Single.Equals counts two NaN values as equal, while operator == returns false for
            // them; dictionaries and sets keyed on this struct follow the Equals rule.
            return m_value.Equals(other.m_value);
        }

        public override bool Equals(object obj)
        {
            bool rvalue = false;

            // Only a boxed OcaFloat32 can match, so a boxed float with the same value gives false,
            // even though CompareTo(object) accepts one.
            if (obj is OcaFloat32)
            {
                rvalue = Equals((OcaFloat32)obj);
            }

            return rvalue;
        }

        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        public static bool operator ==(OcaFloat32 lhs, OcaFloat32 rhs)
        {
            return lhs.m_value == rhs.m_value;
        }

        public static bool operator !=(OcaFloat32 lhs, OcaFloat32 rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        public static bool operator <(OcaFloat32 lhs, OcaFloat32 rhs)
        {
            return lhs.m_value < rhs.m_value;
        }

        public static bool operator <=(OcaFloat32 lhs, OcaFloat32 rhs)
        {
            return lhs.m_value <= rhs.m_value;
        }

        public static bool operator >(OcaFloat32 lhs, OcaFloat32 rhs)
        {
            return lhs.m_value > rhs.m_value;
        }

        public static bool operator >=(OcaFloat32 lhs, OcaFloat32 rhs)
        {
            return lhs.m_value >= rhs.m_value;
        }

        /// <summary>
        /// This field is named in the DebuggerDisplay string and, through [Serializable], in the
        /// serialized form, so renaming it affects both.
        /// </summary>
        private float m_value;
    }
}
