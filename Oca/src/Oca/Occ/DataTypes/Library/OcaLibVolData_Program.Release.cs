/*
 * Frees the native records owned by a program volume and by a PTP time. Each method deletes once
 * and clears the pointer, so a repeat call does nothing.
 */
namespace Oca.Occ.DataTypes.Library
{
    public sealed partial class OcaLibVolData_Program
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
namespace Oca.Occ.DataTypes.Clocking
{
    public sealed partial class OcaTimePTP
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
