/*
 * Wraps an OcaFloat32 in a type of its own, so a float becomes an OcaDB only through an explicit
 * cast, while an OcaDB converts back to float implicitly. Parsing, formatting, comparison,
 * equality and hashing all forward to the wrapped OcaFloat32, which therefore decides how NaN or
 * signed zero compare. Parsing always takes a caller-supplied format provider and never falls back
 * to a culture.
 */
using System;
using System.Diagnostics;
using Oca.Occ.DataTypes;

namespace Oca.Occ.DataTypes.Worker
{
    /// <summary>
    /// Strongly typed OCA level in decibels over a 32-bit float.
    /// </summary>
    [DebuggerDisplay("{m_value.m_value}")]
    [Serializable]
    public struct OcaDB : IFormattable, IComparable<OcaDB>,
        IEquatable<OcaDB>
    {
        private OcaDB(OcaFloat32 value)
        {
            m_value = value;
        }

        private OcaDB(float value)
        {
            // Uses OcaFloat32's implicit conversion from float. The explicit operator below is the
            // only public route from a float.
            OcaFloat32 value1 = value;
            m_value = value1;
        }

        /// <summary>
        /// Explicit so that a plain float cannot become a level by accident; write (OcaDB)-6f.
        /// </summary>
        public static explicit operator OcaDB(float value)
        {
            return new OcaDB(value);
        }

        public static implicit operator float(OcaDB value)
        {
            // The field is an OcaFloat32, so this return relies on that type's implicit conversion
            // to float.
            return value.m_value;
        }

        public static OcaDB Parse(string s, IFormatProvider formatProvider)
        {
            OcaDB rvalue;

            // Exceptions from OcaFloat32.Parse are not caught and reach the caller.
            OcaFloat32 parseReturn = OcaFloat32.Parse(s, formatProvider);
            rvalue.m_value = parseReturn;

            return rvalue;
        }

        public static bool TryParse(string s, IFormatProvider formatProvider,
            out OcaDB result)
        {
            OcaFloat32 parsedValue;
            bool rvalue;

            OcaFloat32 parsedValueLocal;
            // result is assigned even when parsing fails, carrying whatever OcaFloat32.TryParse
            // left. Use it only when the method returns true.
            rvalue = OcaFloat32.TryParse(s, formatProvider, out parsedValueLocal);
            parsedValue = parsedValueLocal;

            OcaDB lastParameter;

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

        public int CompareTo(OcaDB other)
        {
            return m_value.CompareTo(other.m_value);
        }

        public bool Equals(OcaDB other)
        {
            return m_value.Equals(other.m_value);
        }

        public override int GetHashCode()
        {
            // Uses the same field as Equals and the comparison operators below.
            return m_value.GetHashCode();
        }

        public static bool operator ==(OcaDB lhs, OcaDB rhs)
        {
            return lhs.m_value == rhs.m_value;
        }

        public static bool operator !=(OcaDB lhs, OcaDB rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        public static bool operator <(OcaDB lhs, OcaDB rhs)
        {
            return lhs.m_value < rhs.m_value;
        }

        public static bool operator <=(OcaDB lhs, OcaDB rhs)
        {
            return lhs.m_value <= rhs.m_value;
        }

        public static bool operator >(OcaDB lhs, OcaDB rhs)
        {
            return lhs.m_value > rhs.m_value;
        }

        public static bool operator >=(OcaDB lhs, OcaDB rhs)
        {
            return lhs.m_value >= rhs.m_value;
        }

        private OcaFloat32 m_value;
    }
}
