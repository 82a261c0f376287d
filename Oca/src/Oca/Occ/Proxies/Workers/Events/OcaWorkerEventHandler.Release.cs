/*
 * Releases the native event-handler object through Module1.delete when present and sets the
 * pointer to null, so repeated calls do nothing further.
 */
namespace Oca.Occ.Proxies.Workers.Events
{
    public partial class OcaWorkerEventHandler
    {
        private unsafe void DisposeUnmanagedResources()
        {
            if (null != this.m_native)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
