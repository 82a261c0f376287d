namespace Oca.Occ.DataTypes.Network
{
    public partial class OcaNetworkStatistics
    {
        /// <summary>
        /// Copies a native value handed over by value into memory this wrapper owns.
        /// </summary>
        public static unsafe implicit operator OcaNetworkStatistics(global::OcaNative.OcaNetworkStatistics value)
        {
            global::OcaNative.OcaNetworkStatistics* copy = (global::OcaNative.OcaNetworkStatistics*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::OcaNative.OcaNetworkStatistics));
            *copy = value;
            return (OcaNetworkStatistics)copy;
        }
    }
}
