/*
 * Frees the owned native position descriptor once; the pointer is then cleared so a repeat call
 * does nothing.
 */
namespace Oca.Occ.DataTypes.Framework
{
    public sealed partial class OcaPositionDescriptor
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
