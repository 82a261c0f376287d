/*
 * Frees the native handler from the constructor and nulls the pointer, so the null check turns
 * later calls into no-ops.
 */
namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    public partial class OcaSwitchEventHandler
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
