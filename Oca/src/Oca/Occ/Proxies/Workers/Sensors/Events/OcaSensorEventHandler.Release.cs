/*
 * Deletes the native object this handler holds, if any, then nulls the pointer so repeats do
 * nothing.
 */
namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    public partial class OcaSensorEventHandler
    {
        private unsafe void _Finalize()
        {
            if (null != this.m_native)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
