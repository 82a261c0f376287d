/*
 * Deletes the owned native method and nulls the pointer, so a second call does nothing.
 */
namespace Oca.Occ.DataTypes.EventSubscription
{
    public sealed partial class OcaMethod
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
