namespace Oca.Occ.DataTypes.Network.Media
{
    public sealed unsafe partial class OcaNetworkMediaEndPoint
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaNetworkMediaEndPoint(global::OcaNative.OcaNetworkMediaEndPoint* value)
        {
            this.m_native = value;
        }
    }
}
