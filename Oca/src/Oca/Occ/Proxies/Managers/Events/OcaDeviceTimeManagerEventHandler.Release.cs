/*
 * Deletes the native handler object when one is held and nulls the pointer, so calling this twice
 * does nothing more.
 */
namespace Oca.Occ.Proxies.Managers.Events
{
    public partial class OcaDeviceTimeManagerEventHandler
    {
        private unsafe void _Finalize_()
        {
            if (null != this.m_native)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
