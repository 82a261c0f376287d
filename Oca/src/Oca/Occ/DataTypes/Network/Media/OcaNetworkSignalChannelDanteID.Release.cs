/*
 * Releases the Dante channel ID's native value once: Module1.delete gets the pointer, which is
 * then cleared so repeat calls skip it.
 */
namespace Oca.Occ.DataTypes.Network.Media
{
    public sealed partial class OcaNetworkSignalChannelDanteID
    {
        private unsafe void ReleaseNative()
        {
            if (null != this.m_native)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
