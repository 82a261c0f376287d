/*
 * Deletes the native event-handler object with Module1.delete if the pointer is non-null, then
 * nulls it so a second call skips the delete.
 */
namespace Oca.Occ.Proxies.Workers.BlockMatrix.Events
{
    public partial class OcaMatrixEventHandler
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
