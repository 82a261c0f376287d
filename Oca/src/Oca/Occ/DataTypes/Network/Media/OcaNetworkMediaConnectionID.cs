/*
 * Wraps a 16-bit unsigned number as a distinct connection ID type, so it is not mixed with other
 * 16-bit values. Parsing, formatting, equality and hashing all delegate to the inner OcaUint16,
 * and the debugger shows its raw number.
 */
using System;
using System.Diagnostics;
using Oca.Occ.DataTypes;

namespace Oca.Occ.DataTypes.Network.Media
{
    [DebuggerDisplay("{m_value.m_value}")]
    [Serializable]
    public struct OcaNetworkMediaConnectionID: IFormattable, IEquatable<OcaNetworkMediaConnectionID>
    {
        private OcaNetworkMediaConnectionID(OcaUint16 value)
        {
            m_value = value;
        }

        private OcaNetworkMediaConnectionID(ushort value)
        {
            OcaUint16 value1 = value;
            m_value = value1;
        }

        /// <summary>
        /// Entering the type needs an explicit cast, while the implicit conversion back to ushort
        /// lets IDs be used wherever a plain number is expected.
        /// </summary>
        public static explicit operator OcaNetworkMediaConnectionID(ushort value)
        {
            return new OcaNetworkMediaConnectionID(value);
        }

        public static implicit operator ushort(OcaNetworkMediaConnectionID value)
        {
            return value.m_value;
        }

        public static OcaNetworkMediaConnectionID Parse(string s, IFormatProvider formatProvider)
        {
            OcaNetworkMediaConnectionID rvalue;

            // Exceptions thrown by OcaUint16.Parse pass straight to the caller.
            OcaUint16 parseReturn = OcaUint16.Parse(s, formatProvider);
            rvalue.m_value = parseReturn;

            return rvalue;
        }

        /// <summary>
        /// The out value is always assigned; only the return value says whether it holds a parsed
        /// number.
        /// </summary>
        public static bool TryParse(string s, IFormatProvider formatProvider, out OcaNetworkMediaConnectionID result)
        {
            OcaUint16 parsedValue;
            bool rvalue;

            OcaUint16 parsedValueLocal = default(OcaUint16);
            rvalue = OcaUint16.TryParse(s, formatProvider, out parsedValueLocal);
            parsedValue = parsedValueLocal;

            OcaNetworkMediaConnectionID lastParameter;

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
        /// Two IDs are equal exactly when their inner numbers are; GetHashCode and the operators
        /// below follow the same rule.
        /// </summary>
        public bool Equals(OcaNetworkMediaConnectionID other)
        {
            return m_value.Equals(other.m_value);
        }
        
        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }
        
        public static bool operator ==(OcaNetworkMediaConnectionID lhs, OcaNetworkMediaConnectionID rhs)
        {
            return lhs.m_value == rhs.m_value;
        }
        
        public static bool operator !=(OcaNetworkMediaConnectionID lhs, OcaNetworkMediaConnectionID rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        
        private OcaUint16 m_value;
    }
}
