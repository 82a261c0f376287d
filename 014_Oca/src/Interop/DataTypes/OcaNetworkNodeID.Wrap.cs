namespace Oca.Occ.DataTypes.Network
{
    public unsafe partial class OcaNetworkNodeID
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaNetworkNodeID(global::OcaNative.OcaNetworkNodeID* value)
        {
            this.m_native = value;
        }
    }
}
