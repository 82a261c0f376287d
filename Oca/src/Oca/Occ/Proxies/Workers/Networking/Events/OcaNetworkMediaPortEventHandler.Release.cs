/*
 * Frees the native event-handler object with Module1.delete only when the pointer is set, then
 * nulls it so later calls do nothing.
 */
namespace Oca.Occ.Proxies.Workers.Networking.Events
{
    public partial class OcaNetworkMediaPortEventHandler
    {
        private unsafe void DeleteNative()
        {
            if (null != this.m_native)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
