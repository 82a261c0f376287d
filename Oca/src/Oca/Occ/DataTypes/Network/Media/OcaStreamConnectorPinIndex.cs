/*
 * Wraps a 16-bit unsigned number as a stream connector pin index, kept apart from other 16-bit
 * types. Every operation forwards to the inner OcaUint16, so formatting, parsing, hashing and
 * equality behave as for that number, and the debugger shows the raw value.
 */
using System;
using System.Diagnostics;
using Oca.Occ.DataTypes;

namespace Oca.Occ.DataTypes.Network.Media
{
    [DebuggerDisplay("{m_value.m_value}")]
    [Serializable]
    public struct OcaStreamConnectorPinIndex: IFormattable, IEquatable<OcaStreamConnectorPinIndex>
    {
        private OcaStreamConnectorPinIndex(OcaUint16 value)
        {
            m_value = value;
        }

        private OcaStreamConnectorPinIndex(ushort value)
        {
            OcaUint16 value1 = value;
            m_value = value1;
        }

        /// <summary>
        /// Creating an index from a ushort needs an explicit cast; reading it back as ushort is
        /// implicit, for example (OcaStreamConnectorPinIndex)3 converts back to 3.
        /// </summary>
        public static explicit operator OcaStreamConnectorPinIndex(ushort value)
        {
            return new OcaStreamConnectorPinIndex(value);
        }

        public static implicit operator ushort(OcaStreamConnectorPinIndex value)
        {
            return value.m_value;
        }

        public static OcaStreamConnectorPinIndex Parse(string s, IFormatProvider formatProvider)
        {
            OcaStreamConnectorPinIndex rvalue;

            // Failures of OcaUint16.Parse surface as its exceptions; no range check is added here.
            OcaUint16 parseReturn = OcaUint16.Parse(s, formatProvider);
            rvalue.m_value = parseReturn;

            return rvalue;
        }

        /// <summary>
        /// result is filled whatever the outcome; callers should check the returned bool before
        /// trusting it.
        /// </summary>
        public static bool TryParse(string s, IFormatProvider formatProvider, out OcaStreamConnectorPinIndex result)
        {
            OcaUint16 parsedValue;
            bool rvalue;

            OcaUint16 parsedValueLocal = default(OcaUint16);
            rvalue = OcaUint16.TryParse(s, formatProvider, out parsedValueLocal);
            parsedValue = parsedValueLocal;

            OcaStreamConnectorPinIndex lastParameter;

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
        /// No Equals(object) override exists here, so only this typed overload and the operators
        /// compare by inner value.
        /// </summary>
        public bool Equals(OcaStreamConnectorPinIndex other)
        {
            return m_value.Equals(other.m_value);
        }
        
        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }
        
        public static bool operator ==(OcaStreamConnectorPinIndex lhs, OcaStreamConnectorPinIndex rhs)
        {
            return lhs.m_value == rhs.m_value;
        }
        
        public static bool operator !=(OcaStreamConnectorPinIndex lhs, OcaStreamConnectorPinIndex rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        private OcaUint16 m_value;
    }
}
