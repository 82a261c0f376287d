namespace Oca.Occ.DataTypes.Network
{
    public unsafe partial class OcaNetworkAddress
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaNetworkAddress(global::OcaNative.OcaNetworkAddress* value)
        {
            this.m_native = value;
        }
    }
}
