namespace Oca.Occ.DataTypes.Network.Media
{
    public sealed unsafe partial class OcaNetworkSignalChannelDanteID
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaNetworkSignalChannelDanteID(global::OcaNative.OcaNetworkSignalChannelDanteID* value)
        {
            this.m_native = value;
        }
    }
}
