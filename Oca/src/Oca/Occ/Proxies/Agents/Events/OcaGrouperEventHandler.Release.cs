/*
 * Releases the native handler once: the null check and reset make any further call a no-op.
 */
namespace Oca.Occ.Proxies.Agents.Events
{
    public partial class OcaGrouperEventHandler
    {
        private unsafe void OnDispose()
        {
            if (null != this.m_native)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
