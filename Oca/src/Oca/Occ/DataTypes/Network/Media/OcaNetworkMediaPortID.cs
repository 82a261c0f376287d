/*
 * Wraps a pointer to a native network media port ID and hands it back through op_Implicit; no
 * member here copies or releases the native value.
 */
using System;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.Network.Media
{
    /// <summary>
    /// Identifies one port of a network media endpoint.
    /// </summary>
    [Serializable]
    public sealed partial class OcaNetworkMediaPortID
    {
        private unsafe global::OcaNative.OcaNetworkMediaPortID* m_native;

        private unsafe OcaNetworkMediaPortID(global::OcaNative.OcaNetworkMediaPortID* value)
        {
            m_native = value;
        }

        public unsafe global::OcaNative.OcaNetworkMediaPortID* op_Implicit()
        {
            return m_native;
        }

        public static unsafe explicit operator OcaNetworkMediaPortID(global::OcaNative.OcaNetworkMediaPortID* value)
        {
            OcaNetworkMediaPortID rvalue = null;
            // A null pointer gives a null reference rather than a wrapper holding null, so callers
            // must test the result for null.
            if (null != value)
            {
                rvalue = new OcaNetworkMediaPortID(value);
            }

            return rvalue;
        }
    }
}
