using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Permissions;
using System.Runtime.InteropServices;





namespace Oca.Occ.DataTypes
{
namespace Network
{
namespace Media
{
        /// <summary>
    /// Defines Stream Index
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{m_value.m_value}")]
    public struct OcaStreamIndex : IFormattable, IEquatable<OcaStreamIndex>
    {
        /// <summary>
        /// Converts a primitive derived type to OcaStreamIndex
        /// </summary>
        public static explicit operator OcaStreamIndex(ushort value)
        {
            // Every ushort is accepted; it is wrapped as an OcaUint16 without a range check here.
            var result = new OcaStreamIndex(value);
            return result;
        }

        /// <summary>
        /// Converts a OcaStreamIndex to its primitive type
        /// </summary>
        public static implicit operator ushort(OcaStreamIndex value)
        {
            // Implicit, so a stream index can be passed wherever a ushort is expected.
            return (ushort) value.m_value;
        }

        /// <summary>
        /// Parses a string to convert it to a OcaStreamIndex value.
        /// </summary>
        public static OcaStreamIndex Parse(String s, IFormatProvider formatProvider)
        {
            // Format and overflow errors come from OcaUint16.Parse and propagate unchanged.
            var value = OcaUint16.Parse(s, formatProvider);
            var result = new OcaStreamIndex(value);
            return result;
        }

        /// <summary>
        /// Tries to convert a string value to its OcaStreamIndex equivalent
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool TryParse(String s, IFormatProvider formatProvider, out OcaStreamIndex result)
        {
            OcaUint16 intermediateResult;
            var status = OcaUint16.TryParse(s, formatProvider, out intermediateResult);
            // result is assigned even when status is false, so callers must check the return value
            // before using it.
            result = new OcaStreamIndex(intermediateResult);
            return status;
        }

        /// <summary>
        /// Converts the numeric value of this object to its equivalent string representation.
        /// </summary>
        public override String ToString()
        {
            return m_value.ToString();
        }

        /// <summary>
        /// Converts the numeric value of this object to its equivalent string representation using the specified format provider.
        /// </summary>
        public String ToString(IFormatProvider formatProvider)
        {
            return m_value.ToString(formatProvider);
        }

        /// <summary>
        /// Converts the numeric value of this object to its equivalent string representation using the specified format and format provider.
        /// </summary>
        public String ToString(String format, IFormatProvider formatProvider)
        {
            return m_value.ToString(format, formatProvider);
        }

        /// <summary>
        /// Determine if two OcaStreamIndex objects are equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(OcaStreamIndex other)
        {
            // Equality, hashing and both operators delegate to the wrapped OcaUint16, so two
            // indexes are equal exactly when their numbers are.
            return m_value.Equals(other.m_value);
        }

        /// <summary>
        /// Returns the hash code for this object.
        /// </summary>
        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        /// <summary>
        /// Determines whether the two OcaStreamIndex are equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator == (OcaStreamIndex lhs, OcaStreamIndex rhs)
        {
            return lhs.m_value == rhs.m_value;
        }

        /// <summary>
        /// Determines whether the two OcaStreamIndex are not equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator != (OcaStreamIndex lhs, OcaStreamIndex rhs)
        {
            return lhs.m_value != rhs.m_value;
        }


        private OcaStreamIndex(OcaUint16 value)
        {
            m_value = value;
        }

        private OcaStreamIndex(ushort value)
        {
            var OcaUint16_value = (OcaUint16) value;
            m_value = OcaUint16_value;
        }

        /// <summary>
        /// The only field, so default(OcaStreamIndex) holds default(OcaUint16). DebuggerDisplay
        /// reads m_value.m_value, so renaming this field breaks the debugger view.
        /// </summary>
        private OcaUint16 m_value;
    }
} // namespace Media
} // namespace Network
} // namespace Oca.Occ.DataTypes
