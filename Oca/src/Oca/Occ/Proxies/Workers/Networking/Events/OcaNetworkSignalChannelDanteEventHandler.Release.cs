/*
 * Deletes the native event-handler object through Module1.delete if one is held, then sets the
 * pointer to null so a second call skips it.
 */
namespace Oca.Occ.Proxies.Workers.Networking.Events
{
    public partial class OcaNetworkSignalChannelDanteEventHandler
    {
        private unsafe void DisposeNative()
        {
            if (null != this.m_native)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
