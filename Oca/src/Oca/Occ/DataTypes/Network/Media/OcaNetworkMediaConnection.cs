/*
 * Wraps a pointer to a native network media connection without copying the native data, and hands
 * the pointer back through op_Implicit. The pointer conversion gives null for a null pointer and a
 * new wrapper otherwise. The IntPtr conversion reads the address as a typed pointer and goes
 * through that same path.
 */
using System;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.Network.Media
{
    /// <summary>
    /// One connection of a network media port.
    /// </summary>
    [Serializable]
    public sealed partial class OcaNetworkMediaConnection
    {
        private unsafe global::OcaNative.OcaNetworkMediaConnection* m_native;

        private unsafe OcaNetworkMediaConnection(global::OcaNative.OcaNetworkMediaConnection* value)
        {
            m_native = value;
        }

        public unsafe global::OcaNative.OcaNetworkMediaConnection* op_Implicit()
        {
            return m_native;
        }

        /// <summary>
        /// A connection record at an address inside a native connection array.
        /// </summary>
        public static unsafe explicit operator OcaNetworkMediaConnection(IntPtr value)
        {
            // An IntPtr of zero becomes a null pointer, so the result is null.
            return (OcaNetworkMediaConnection)(global::OcaNative.OcaNetworkMediaConnection*)value;
        }

        public static unsafe explicit operator OcaNetworkMediaConnection(global::OcaNative.OcaNetworkMediaConnection* value)
        {
            OcaNetworkMediaConnection rvalue = null;
            if (null != value)
            {
                rvalue = new OcaNetworkMediaConnection(value);
            }

            return rvalue;
        }
    }
}
