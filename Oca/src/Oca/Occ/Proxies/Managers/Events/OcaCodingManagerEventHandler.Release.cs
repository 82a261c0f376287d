/*
 * Frees the native event handler object if present, then nulls the field so a later call skips the
 * delete.
 */
namespace Oca.Occ.Proxies.Managers.Events
{
    public partial class OcaCodingManagerEventHandler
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
