/*
 * Value-type port identity built from a mode and an index, with equality over both fields and a
 * hash that lifts the mode above bit 16. Native calls get a native port ID made fresh from
 * op_Implicit each time it is called.
 */
using System;
using System.Diagnostics;
using Oca.Occ.DataTypes;

namespace Oca.Occ.DataTypes.BlockMatrix
{
    /// <summary>
    /// Identifies one port of a worker: its mode (input or output) and its index within that mode.
    /// </summary>
    [DebuggerDisplay("{m_mode} {m_index}")]
    [Serializable]
    public struct OcaPortID : IEquatable<OcaPortID>
    {
        public OcaPortID(OcaPortMode mode, OcaUint16 index)
        {
            m_mode = mode;
            m_index = index;
        }

        public OcaPortMode Mode
        {
            get
            {
                return m_mode;
            }
        }

        public OcaUint16 Index
        {
            get
            {
                return m_index;
            }
        }

        /// <summary>
        /// The port ID as the native calls take it.
        /// </summary>
        public unsafe void* op_Implicit()
        {
            // Calls the native create helper on every call, passing the mode narrowed to a byte
            // and the index as ushort; nothing here keeps or frees the returned pointer.
            return global::OcaNative.ManagedAdditionsNative.OcaPortID_Create((byte)m_mode, (ushort)m_index);
        }

        public bool Equals(OcaPortID other)
        {
            return m_mode == other.m_mode && m_index == other.m_index;
        }

        public override bool Equals(object obj)
        {
            bool rvalue = false;

            // Any object that is not a boxed OcaPortID, null included, compares unequal.
            if (obj is OcaPortID)
            {
                rvalue = Equals((OcaPortID)obj);
            }

            return rvalue;
        }

        public override int GetHashCode()
        {
            // Mode 1 becomes 0x10000 before the XOR, so an input and an output port with the same
            // index usually land on different hashes.
            return ((int)m_mode << 16) ^ m_index.GetHashCode();
        }

        public static bool operator ==(OcaPortID lhs, OcaPortID rhs)
        {
            return lhs.Equals(rhs);
        }

        public static bool operator !=(OcaPortID lhs, OcaPortID rhs)
        {
            return !lhs.Equals(rhs);
        }

        private OcaPortMode m_mode;

        private OcaUint16 m_index;
    }
}
