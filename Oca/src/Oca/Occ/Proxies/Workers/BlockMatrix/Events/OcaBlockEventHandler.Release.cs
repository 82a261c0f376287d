/*
 * Deletes the native event-handler object through Module1.delete only when the pointer is set,
 * then nulls it so the delete runs at most once.
 */
namespace Oca.Occ.Proxies.Workers.BlockMatrix.Events
{
    public partial class OcaBlockEventHandler
    {
        private unsafe void ReleaseComObject()
        {
            if (null != this.m_native)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
