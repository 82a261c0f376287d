namespace Oca.Occ.DataTypes.Network
{
    public unsafe partial class OcaNetworkAddress
    {
        private bool m_borrowed;

        /// <summary>
        /// Wraps a native value the native side owns (often a field of a larger native object), so
        /// this wrapper must not free it.
        /// </summary>
        private OcaNetworkAddress(global::OcaNative.OcaNetworkAddress* value)
        {
            this.m_borrowed = true;
            this.m_native = value;
        }
    }
}
