namespace Oca.Occ.DataTypes.Network
{
    public unsafe partial class OcaApplicationNetworkServiceID
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaApplicationNetworkServiceID(global::OcaNative.OcaApplicationNetworkServiceID* value)
        {
            this.m_native = value;
        }
    }
}
