namespace Oca.Occ.DataTypes.Network
{
    public unsafe partial class OcaNetworkSystemInterfaceID
    {
        private bool m_borrowed;

        /// <summary>
        /// Wraps a native value the native side owns (often a field of a larger native object), so
        /// this wrapper must not free it.
        /// </summary>
        private OcaNetworkSystemInterfaceID(global::OcaNative.OcaNetworkSystemInterfaceID* value)
        {
            this.m_borrowed = true;
            this.m_native = value;
        }
    }
}
