/*
 * Wraps an OcaFloat32 as its own level type. A float or a native level pointer becomes an OcaDBr
 * only through an explicit cast, while conversion back to float is implicit. Parsing, formatting,
 * ordering, equality and hashing all forward to the wrapped OcaFloat32, so that type decides how
 * NaN or signed zero compare. Parse and TryParse need a caller-chosen format provider.
 */
using System;
using System.Diagnostics;
using Oca.Occ.DataTypes;

namespace Oca.Occ.DataTypes.Worker
{
    /// <summary>
    /// Strongly typed OCA level ratio in decibels over a 32-bit float.
    /// </summary>
    [DebuggerDisplay("{m_value.m_value}")]
    [Serializable]
    public struct OcaDBr : IFormattable, IComparable<OcaDBr>,
        IEquatable<OcaDBr>
    {
        private OcaDBr(OcaFloat32 value)
        {
            m_value = value;
        }

        private OcaDBr(float value)
        {
            // Goes through OcaFloat32's implicit conversion from float. This constructor is
            // reached from both explicit operators below.
            OcaFloat32 value1 = value;
            m_value = value1;
        }

        /// <summary>
        /// Explicit so that a plain float cannot silently become a ratio; write (OcaDBr)3f.
        /// </summary>
        public static explicit operator OcaDBr(float value)
        {
            return new OcaDBr(value);
        }

        /// <summary>
        /// A level the native side hands over by pointer.
        /// </summary>
        public static unsafe explicit operator OcaDBr(global::OcaNative.OcaDBr* value)
        {
            // Reads the float stored at the pointer and copies it into the new value, so the
            // result does not depend on the native memory afterwards. The pointer must be non-null
            // and point at a readable native level.
            return new OcaDBr(*(float*)value);
        }

        public static implicit operator float(OcaDBr value)
        {
            // Relies on OcaFloat32's implicit conversion to float to return the field as a float.
            return value.m_value;
        }

        public static OcaDBr Parse(string s, IFormatProvider formatProvider)
        {
            OcaDBr rvalue;

            // Exceptions from OcaFloat32.Parse are not caught here and reach the caller.
            OcaFloat32 parseReturn = OcaFloat32.Parse(s, formatProvider);
            rvalue.m_value = parseReturn;

            return rvalue;
        }

        public static bool TryParse(string s, IFormatProvider formatProvider,
            out OcaDBr result)
        {
            OcaFloat32 parsedValue;
            bool rvalue;

            OcaFloat32 parsedValueLocal;
            // result is set even when parsing fails, holding whatever OcaFloat32.TryParse left, so
            // read it only after a true return.
            rvalue = OcaFloat32.TryParse(s, formatProvider, out parsedValueLocal);
            parsedValue = parsedValueLocal;

            OcaDBr lastParameter;

            lastParameter.m_value = parsedValue;
            result = lastParameter;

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

        public int CompareTo(OcaDBr other)
        {
            return m_value.CompareTo(other.m_value);
        }

        public bool Equals(OcaDBr other)
        {
            return m_value.Equals(other.m_value);
        }

        public override int GetHashCode()
        {
            // Hashes the field that Equals and the operators compare.
            return m_value.GetHashCode();
        }

        public static bool operator ==(OcaDBr lhs, OcaDBr rhs)
        {
            return lhs.m_value == rhs.m_value;
        }

        public static bool operator !=(OcaDBr lhs, OcaDBr rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        public static bool operator <(OcaDBr lhs, OcaDBr rhs)
        {
            return lhs.m_value < rhs.m_value;
        }

        public static bool operator <=(OcaDBr lhs, OcaDBr rhs)
        {
            return lhs.m_value <= rhs.m_value;
        }

        public static bool operator >(OcaDBr lhs, OcaDBr rhs)
        {
            return lhs.m_value > rhs.m_value;
        }

        public static bool operator >=(OcaDBr lhs, OcaDBr rhs)
        {
            return lhs.m_value >= rhs.m_value;
        }

        private OcaFloat32 m_value;
    }
}
