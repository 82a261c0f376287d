/*
 * Wraps a bool in a struct that converts implicitly both ways, so it can be tested, compared and
 * passed wherever a bool is taken; default(OcaBoolean) holds false and so equals False.
 */
using System;
using System.Diagnostics;

namespace Oca.Occ.DataTypes
{
    /// <summary>
    /// OCA boolean. Converts to and from bool implicitly, so it passes straight to native calls.
    /// </summary>
    [DebuggerDisplay("{m_value}")]
    [Serializable]
    public struct OcaBoolean : IComparable<OcaBoolean>, IEquatable<OcaBoolean>
    {
        public static readonly OcaBoolean False = new OcaBoolean(false);

        public static readonly OcaBoolean True = new OcaBoolean(true);

        public OcaBoolean(bool value)
        {
            m_value = value;
        }

        public static implicit operator OcaBoolean(bool value)
        {
            return new OcaBoolean(value);
        }

        public static implicit operator bool(OcaBoolean value)
        {
            return value.m_value;
        }

        public static explicit operator byte(OcaBoolean value)
        {
            // Maps true to 1 and false to 0, so (byte)OcaBoolean.True is 1.
            return (byte)(value.m_value ? 1 : 0);
        }

        /// <summary>
        /// Together with operator false, this lets an OcaBoolean stand directly in an if or while
        /// condition.
        /// </summary>
        public static bool operator true(OcaBoolean value)
        {
            return value.m_value;
        }

        public static bool operator false(OcaBoolean value)
        {
            return !value.m_value;
        }

        public static OcaBoolean operator !(OcaBoolean value)
        {
            return new OcaBoolean(!value.m_value);
        }

        public override string ToString()
        {
            return m_value.ToString();
        }

        /// <summary>
        /// Orders false before true, as bool does: False.CompareTo(True) is negative.
        /// </summary>
        public int CompareTo(OcaBoolean other)
        {
            return m_value.CompareTo(other.m_value);
        }

        public bool Equals(OcaBoolean other)
        {
            return m_value == other.m_value;
        }

        /// <summary>
        /// Only a boxed OcaBoolean can match; null or a boxed bool gives false even when the bool
        /// holds the same value.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool rvalue = false;

            if (obj is OcaBoolean)
            {
                rvalue = Equals((OcaBoolean)obj);
            }

            return rvalue;
        }

        public override int GetHashCode()
        {
            // Hashes as the bool does, so equal values give equal hashes.
            return m_value.GetHashCode();
        }

        public static bool operator ==(OcaBoolean lhs, OcaBoolean rhs)
        {
            return lhs.m_value == rhs.m_value;
        }

        public static bool operator !=(OcaBoolean lhs, OcaBoolean rhs)
        {
            return lhs.m_value != rhs.m_value;
        }

        private bool m_value;
    }
}
