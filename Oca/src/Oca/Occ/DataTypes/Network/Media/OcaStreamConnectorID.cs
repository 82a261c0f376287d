/*
 * Wraps a pointer to a native stream connector ID and returns it through op_Implicit; no member
 * here copies or releases the native value.
 */
using System;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.Network.Media
{
    /// <summary>
    /// Identifies one stream connector on the network.
    /// </summary>
    [Serializable]
    public sealed partial class OcaStreamConnectorID
    {
        private unsafe global::OcaNative.OcaStreamConnectorID* m_native;

        private unsafe OcaStreamConnectorID(global::OcaNative.OcaStreamConnectorID* value)
        {
            m_native = value;
        }

        public unsafe global::OcaNative.OcaStreamConnectorID* op_Implicit()
        {
            return m_native;
        }

        public static unsafe explicit operator OcaStreamConnectorID(global::OcaNative.OcaStreamConnectorID* value)
        {
            OcaStreamConnectorID rvalue = null;
            // A null pointer gives null, so this conversion never produces a wrapper that holds a
            // null pointer.
            if (null != value)
            {
                rvalue = new OcaStreamConnectorID(value);
            }

            return rvalue;
        }
    }
}
