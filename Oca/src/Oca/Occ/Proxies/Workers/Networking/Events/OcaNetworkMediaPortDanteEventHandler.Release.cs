/*
 * Deletes the native event-handler object through Module1.delete when set, then clears the pointer
 * so the delete cannot run a second time.
 */
namespace Oca.Occ.Proxies.Workers.Networking.Events
{
    public partial class OcaNetworkMediaPortDanteEventHandler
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
