/*
 * Frees the native spec once: after delete the pointer is set to null, so later calls do nothing.
 */
namespace Oca.Occ.DataTypes.Worker
{
    public sealed partial class OcaPilotToneDetectorSpec
    {
        private unsafe void UnsafeDispose()
        {
            if (null != this.m_native)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
