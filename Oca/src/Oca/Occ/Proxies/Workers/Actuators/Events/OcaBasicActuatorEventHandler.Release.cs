/*
 * Frees this handler's native object if one is held, then clears the pointer so further calls do
 * nothing at all.
 */
namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    public partial class OcaBasicActuatorEventHandler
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
