namespace Oca.Occ.DataTypes.Network
{
    public unsafe partial class OcaNetworkHostID
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaNetworkHostID(global::OcaNative.OcaNetworkHostID* value)
        {
            this.m_native = value;
        }
    }
}
