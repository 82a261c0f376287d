/*
 * Wraps a 32-bit float as a temperature, with its own type, ordering and equality. Conversion in
 * is explicit and conversion out to float is implicit. Parsing, formatting, comparison, equality
 * and hashing all forward to the inner OcaFloat32, so the float rules of that type apply
 * unchanged.
 */
using System;
using System.Diagnostics;
using Oca.Occ.DataTypes;

namespace Oca.Occ.DataTypes.Worker
{
    [DebuggerDisplay("{m_value.m_value}")]
    [Serializable]
    public struct OcaTemperature : IFormattable, IComparable<OcaTemperature>,
        IEquatable<OcaTemperature>
    {
        private OcaTemperature(OcaFloat32 value)
        {
            m_value = value;
        }

        private OcaTemperature(float value)
        {
            OcaFloat32 value1 = value;
            m_value = value1;
        }

        /// <summary>
        /// An explicit cast is needed to make a temperature, for example (OcaTemperature)21.5f;
        /// converting back to float is implicit.
        /// </summary>
        public static explicit operator OcaTemperature(float value)
        {
            return new OcaTemperature(value);
        }

        public static implicit operator float(OcaTemperature value)
        {
            return value.m_value;
        }

        public static OcaTemperature Parse(string s, IFormatProvider formatProvider)
        {
            OcaTemperature rvalue;

            // Parse failures surface as exceptions from OcaFloat32.Parse.
            OcaFloat32 parseReturn = OcaFloat32.Parse(s, formatProvider);
            rvalue.m_value = parseReturn;

            return rvalue;
        }

        public static bool TryParse(string s, IFormatProvider formatProvider,
            out OcaTemperature result)
        {
            OcaFloat32 parsedValue;
            bool rvalue;

            // Left unassigned here because TryParse assigns it through its out parameter.
            OcaFloat32 parsedValueLocal;
            rvalue = OcaFloat32.TryParse(s, formatProvider, out parsedValueLocal);
            parsedValue = parsedValueLocal;

            OcaTemperature lastParameter;

            // result is assigned even when parsing fails; the returned bool tells whether to use
            // it.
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
        /// Ordering follows OcaFloat32.CompareTo on the inner value.
        /// </summary>
        public int CompareTo(OcaTemperature other)
        {
            return m_value.CompareTo(other.m_value);
        }

        public bool Equals(OcaTemperature other)
        {
            return m_value.Equals(other.m_value);
        }

        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        /// <summary>
        /// Equality and the relational operators below apply the inner OcaFloat32 operators to the
        /// wrapped values.
        /// </summary>
        public static bool operator ==(OcaTemperature lhs, OcaTemperature rhs)
        {
            return lhs.m_value == rhs.m_value;
        }

        public static bool operator !=(OcaTemperature lhs, OcaTemperature rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        public static bool operator <(OcaTemperature lhs, OcaTemperature rhs)
        {
            return lhs.m_value < rhs.m_value;
        }

        public static bool operator <=(OcaTemperature lhs, OcaTemperature rhs)
        {
            return lhs.m_value <= rhs.m_value;
        }

        public static bool operator >(OcaTemperature lhs, OcaTemperature rhs)
        {
            return lhs.m_value > rhs.m_value;
        }

        public static bool operator >=(OcaTemperature lhs, OcaTemperature rhs)
        {
            return lhs.m_value >= rhs.m_value;
        }

        private OcaFloat32 m_value;
    }
}
