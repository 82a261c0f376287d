/*
 * Deletes the native summing point if one is held, then nulls the pointer so that repeated calls
 * do nothing.
 */
namespace Oca.Occ.ControlClasses.Workers.Actuators
{
    public partial class OcaSummingPoint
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
