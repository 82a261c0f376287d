namespace Oca.Occ.DataTypes.Network
{
    public unsafe partial class OcaNetworkSystemInterfaceID
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaNetworkSystemInterfaceID(global::OcaNative.OcaNetworkSystemInterfaceID* value)
        {
            this.m_native = value;
        }
    }
}
