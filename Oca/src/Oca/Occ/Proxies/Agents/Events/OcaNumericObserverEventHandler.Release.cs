/*
 * Deletes the native handler when the pointer is set and then nulls it, so later calls skip the
 * delete.
 */
namespace Oca.Occ.Proxies.Agents.Events
{
    public partial class OcaNumericObserverEventHandler
    {
        private unsafe void DisposeUnmanaged()
        {
            if (null != this.m_native)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
