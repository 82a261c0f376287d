/*
 * Frees the native status unless it is borrowed, and nulls the pointer so repeated calls do
 * nothing.
 */
namespace Oca.Occ.DataTypes.Task
{
    public sealed partial class OcaTaskStatus
    {
        private unsafe void FinalizeNative()
        {
            if (null != this.m_native && !this.m_borrowed)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
