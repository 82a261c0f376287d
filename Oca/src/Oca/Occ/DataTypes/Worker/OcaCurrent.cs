/*
 * Wraps an OcaFloat32 as a type of its own, so a bare float becomes a current only through an
 * explicit cast, while a current drops back to float implicitly. Parsing, formatting, ordering,
 * equality and hashing are all forwarded to the wrapped OcaFloat32, so how NaN or signed zero
 * behave is decided there. Both parse methods require a format provider chosen by the caller; no
 * overload defaults to a culture.
 */
using System;
using System.Diagnostics;
using Oca.Occ.DataTypes;

namespace Oca.Occ.DataTypes.Worker
{
    /// <summary>
    /// Strongly typed OCA current in amperes over a 32-bit float.
    /// </summary>
    [DebuggerDisplay("{m_value.m_value}")]
    [Serializable]
    public struct OcaCurrent : IFormattable, IComparable<OcaCurrent>,
        IEquatable<OcaCurrent>
    {
        private OcaCurrent(OcaFloat32 value)
        {
            m_value = value;
        }

        private OcaCurrent(float value)
        {
            // Goes through OcaFloat32's implicit conversion from float. The explicit operator
            // below is the only public way to build a current from a float.
            OcaFloat32 value1 = value;
            m_value = value1;
        }

        /// <summary>
        /// Explicit so that a plain float never turns into a current unnoticed; write
        /// (OcaCurrent)1.5f.
        /// </summary>
        public static explicit operator OcaCurrent(float value)
        {
            return new OcaCurrent(value);
        }

        public static implicit operator float(OcaCurrent value)
        {
            // Returning the OcaFloat32 field as float compiles only through OcaFloat32's own
            // implicit conversion to float.
            return value.m_value;
        }

        public static OcaCurrent Parse(string s, IFormatProvider formatProvider)
        {
            OcaCurrent rvalue;

            // Any exception OcaFloat32.Parse throws reaches the caller unchanged, because nothing
            // is caught here.
            OcaFloat32 parseReturn = OcaFloat32.Parse(s, formatProvider);
            rvalue.m_value = parseReturn;

            return rvalue;
        }

        public static bool TryParse(string s, IFormatProvider formatProvider,
            out OcaCurrent result)
        {
            OcaFloat32 parsedValue;
            bool rvalue;

            OcaFloat32 parsedValueLocal;
            // result is written whatever the outcome, so on failure it holds whatever
            // OcaFloat32.TryParse left in its out value. Check the return value before using
            // result.
            rvalue = OcaFloat32.TryParse(s, formatProvider, out parsedValueLocal);
            parsedValue = parsedValueLocal;

            OcaCurrent lastParameter;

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

        public int CompareTo(OcaCurrent other)
        {
            return m_value.CompareTo(other.m_value);
        }

        public bool Equals(OcaCurrent other)
        {
            return m_value.Equals(other.m_value);
        }

        public override int GetHashCode()
        {
            // Hashes the same field that Equals and the operators below compare.
            return m_value.GetHashCode();
        }

        public static bool operator ==(OcaCurrent lhs, OcaCurrent rhs)
        {
            return lhs.m_value == rhs.m_value;
        }

        public static bool operator !=(OcaCurrent lhs, OcaCurrent rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        public static bool operator <(OcaCurrent lhs, OcaCurrent rhs)
        {
            return lhs.m_value < rhs.m_value;
        }

        public static bool operator <=(OcaCurrent lhs, OcaCurrent rhs)
        {
            return lhs.m_value <= rhs.m_value;
        }

        public static bool operator >(OcaCurrent lhs, OcaCurrent rhs)
        {
            return lhs.m_value > rhs.m_value;
        }

        public static bool operator >=(OcaCurrent lhs, OcaCurrent rhs)
        {
            return lhs.m_value >= rhs.m_value;
        }

        private OcaFloat32 m_value;
    }
}
