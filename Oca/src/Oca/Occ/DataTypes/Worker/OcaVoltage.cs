/*
 * Value type that tags a 32-bit OCA float as a voltage in volts. Creation from float is explicit
 * and conversion back to float is implicit, so voltages flow into float math freely while a bare
 * float must be cast deliberately. Text parsing and formatting, hashing, equality and the
 * comparison operators all defer to the wrapped OcaFloat32, so their rules, including how they
 * treat unusual values, are that type's rules.
 */
using System;
using System.Diagnostics;
using Oca.Occ.DataTypes;

namespace Oca.Occ.DataTypes.Worker
{
    /// <summary>
    /// Strongly typed OCA voltage in volts over a 32-bit float.
    /// </summary>
    [DebuggerDisplay("{m_value.m_value}")]
    [Serializable]
    public struct OcaVoltage : IFormattable, IComparable<OcaVoltage>,
        IEquatable<OcaVoltage>
    {
        /// <summary>
        /// The constructors are private, so outside code creates a voltage only through the
        /// explicit float cast or parsing.
        /// </summary>
        private OcaVoltage(OcaFloat32 value)
        {
            m_value = value;
        }

        private OcaVoltage(float value)
        {
            // Implicit float-to-OcaFloat32 conversion.
            OcaFloat32 value1 = value;
            m_value = value1;
        }

        public static explicit operator OcaVoltage(float value)
        {
            return new OcaVoltage(value);
        }

        public static implicit operator float(OcaVoltage value)
        {
            return value.m_value;
        }

        public static OcaVoltage Parse(string s, IFormatProvider formatProvider)
        {
            OcaVoltage rvalue;

            // Exceptions from OcaFloat32.Parse are not caught here.
            OcaFloat32 parseReturn = OcaFloat32.Parse(s, formatProvider);
            rvalue.m_value = parseReturn;

            return rvalue;
        }

        public static bool TryParse(string s, IFormatProvider formatProvider,
            out OcaVoltage result)
        {
            OcaFloat32 parsedValue;
            bool rvalue;

            OcaFloat32 parsedValueLocal;
            rvalue = OcaFloat32.TryParse(s, formatProvider, out parsedValueLocal);
            parsedValue = parsedValueLocal;

            OcaVoltage lastParameter;

            // result is always assigned, so the out rule is met even on failure. Check the
            // returned flag before trusting it.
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

        public int CompareTo(OcaVoltage other)
        {
            return m_value.CompareTo(other.m_value);
        }

        public bool Equals(OcaVoltage other)
        {
            // Equals defers to OcaFloat32.Equals, whereas == and != use OcaFloat32's operators.
            return m_value.Equals(other.m_value);
        }

        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        public static bool operator ==(OcaVoltage lhs, OcaVoltage rhs)
        {
            return lhs.m_value == rhs.m_value;
        }

        public static bool operator !=(OcaVoltage lhs, OcaVoltage rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        public static bool operator <(OcaVoltage lhs, OcaVoltage rhs)
        {
            return lhs.m_value < rhs.m_value;
        }

        public static bool operator <=(OcaVoltage lhs, OcaVoltage rhs)
        {
            return lhs.m_value <= rhs.m_value;
        }

        public static bool operator >(OcaVoltage lhs, OcaVoltage rhs)
        {
            return lhs.m_value > rhs.m_value;
        }

        public static bool operator >=(OcaVoltage lhs, OcaVoltage rhs)
        {
            return lhs.m_value >= rhs.m_value;
        }

        /// <summary>
        /// The only state, copied whole with each struct copy.
        /// </summary>
        private OcaFloat32 m_value;
    }
}
