namespace Oca.Occ.DataTypes.Network
{
    public unsafe partial class OcaNetworkSystemInterfaceDescriptor
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaNetworkSystemInterfaceDescriptor(global::OcaNative.OcaNetworkSystemInterfaceDescriptor* value)
        {
            this.m_native = value;
        }
    }
}
