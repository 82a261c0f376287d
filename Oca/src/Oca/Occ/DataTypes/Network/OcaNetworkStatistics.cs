/*
 * Wraps a pointer to native network error counters. The explicit cast from a pointer builds the
 * wrapper around that same pointer, and op_Implicit hands the pointer back for native calls.
 */
using System;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.Network
{
    /// <summary>
    /// Error counters of a network.
    /// </summary>
    [Serializable]
    public sealed partial class OcaNetworkStatistics
    {
        private unsafe global::OcaNative.OcaNetworkStatistics* m_native;

        private unsafe OcaNetworkStatistics(global::OcaNative.OcaNetworkStatistics* value)
        {
            m_native = value;
        }

        public unsafe global::OcaNative.OcaNetworkStatistics* op_Implicit()
        {
            return m_native;
        }

        public static unsafe explicit operator OcaNetworkStatistics(global::OcaNative.OcaNetworkStatistics* value)
        {
            OcaNetworkStatistics rvalue = null;
            // A null pointer yields a null reference, so this cast builds no wrapper over null.
            if (null != value)
            {
                rvalue = new OcaNetworkStatistics(value);
            }

            return rvalue;
        }
    }
}
