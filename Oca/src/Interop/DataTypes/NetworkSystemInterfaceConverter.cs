using System.Collections.ObjectModel;
using System.Collections.Generic;
using Oca.Occ.DataTypes.Network;


namespace Oca.Occ.DataTypes
{
    /// <summary>
    /// Converts native network system interface lists to managed collections.
    /// </summary>
    internal static class NetworkSystemInterfaceConverter
    {
        /// <summary>
        /// Converts a native network system interface list.
        /// </summary>
        /// <param name="native">Native.</param>
        /// <returns>Read-only collection of managed network system interface IDs</returns>
        public static unsafe ReadOnlyCollection<Network.OcaNetworkSystemInterfaceID> ConvertNativeToManaged(
			global::OcaNative.NativeNetworkSystemInterfaceList* native)
        {
            var n_o_c_c_s_ns_iL = new List<Network.OcaNetworkSystemInterfaceID>();
            // The element count is the distance from pBase to pCurrentElement divided by the
            // element size. For example, 24 apart with 8-byte elements gives 3, and equal pointers
            // give an empty collection. The ushort cast keeps only the low 16 bits of the count.
            for (ushort n_o_c_c_s_ns_j = 0;
				 n_o_c_c_s_ns_j < (ushort)((native->pCurrentElement - native->pBase) / sizeof(global::OcaNative.OcaNetworkSystemInterfaceID));
				 n_o_c_c_s_ns_j++)
            {
                // The offset is the index times the element size, counted from pBase.
                var n_o_c_c_s_ns_oo = native->pBase + n_o_c_c_s_ns_j * sizeof(global::OcaNative.OcaNetworkSystemInterfaceID);
                var n_o_c_c_s_ns_tmp_id = (global::OcaNative.OcaNetworkSystemInterfaceID*)n_o_c_c_s_ns_oo;

                // The explicit conversion from the native pointer produces the managed identifier.
                n_o_c_c_s_ns_iL.Add((Network.OcaNetworkSystemInterfaceID)n_o_c_c_s_ns_tmp_id);
            }

            return new ReadOnlyCollection<Network.OcaNetworkSystemInterfaceID>(n_o_c_c_s_ns_iL);
        }
    }
}
