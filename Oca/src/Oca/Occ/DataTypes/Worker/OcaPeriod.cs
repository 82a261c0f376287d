/*
 * Wraps a 32-bit unsigned number as a period, giving it its own type with ordering. Conversion in
 * is explicit and conversion out to uint is implicit. Parsing, formatting, comparison, equality
 * and hashing all forward to the inner OcaUint32, so periods sort and compare exactly as their
 * underlying numbers do.
 */
using System;
using System.Diagnostics;
using Oca.Occ.DataTypes;

namespace Oca.Occ.DataTypes.Worker
{
    [DebuggerDisplay("{m_value.m_value}")]
    [Serializable]
    public struct OcaPeriod : IFormattable, IComparable<OcaPeriod>, IEquatable<OcaPeriod>
    {
        private OcaPeriod(OcaUint32 value)
        {
            m_value = value;
        }

        private OcaPeriod(uint value)
        {
            OcaUint32 value1 = value;
            m_value = value1;
        }

        /// <summary>
        /// Explicit on the way in, so a bare uint cannot silently become a period; (OcaPeriod)500u
        /// converts back to 500 without a cast.
        /// </summary>
        public static explicit operator OcaPeriod(uint value)
        {
            return new OcaPeriod(value);
        }

        public static implicit operator uint(OcaPeriod value)
        {
            return value.m_value;
        }

        public static OcaPeriod Parse(string s, IFormatProvider formatProvider)
        {
            OcaPeriod rvalue;

            // Parse errors and overflow are left to OcaUint32.Parse.
            OcaUint32 parseReturn = OcaUint32.Parse(s, formatProvider);
            rvalue.m_value = parseReturn;

            return rvalue;
        }

        /// <summary>
        /// The out value is set in every case; the returned bool tells whether it holds a parsed
        /// number.
        /// </summary>
        public static bool TryParse(string s, IFormatProvider formatProvider, out OcaPeriod result)
        {
            OcaUint32 parsedValue;
            bool rvalue;

            OcaUint32 parsedValueLocal = default(OcaUint32);
            rvalue = OcaUint32.TryParse(s, formatProvider, out parsedValueLocal);
            parsedValue = parsedValueLocal;

            OcaPeriod lastParameter;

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

        /// <summary>
        /// Ordering follows the inner unsigned number, so a period of 10 sorts before one of 200.
        /// </summary>
        public int CompareTo(OcaPeriod other)
        {
            return m_value.CompareTo(other.m_value);
        }

        public bool Equals(OcaPeriod other)
        {
            return m_value.Equals(other.m_value);
        }

        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        public static bool operator ==(OcaPeriod lhs, OcaPeriod rhs)
        {
            return lhs.m_value == rhs.m_value;
        }

        public static bool operator !=(OcaPeriod lhs, OcaPeriod rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        /// <summary>
        /// The relational operators compare the inner values directly and agree with CompareTo.
        /// </summary>
        public static bool operator <(OcaPeriod lhs, OcaPeriod rhs)
        {
            return lhs.m_value < rhs.m_value;
        }

        public static bool operator <=(OcaPeriod lhs, OcaPeriod rhs)
        {
            return lhs.m_value <= rhs.m_value;
        }

        public static bool operator >(OcaPeriod lhs, OcaPeriod rhs)
        {
            return lhs.m_value > rhs.m_value;
        }

        public static bool operator >=(OcaPeriod lhs, OcaPeriod rhs)
        {
            return lhs.m_value >= rhs.m_value;
        }

        private OcaUint32 m_value;
    }
}
