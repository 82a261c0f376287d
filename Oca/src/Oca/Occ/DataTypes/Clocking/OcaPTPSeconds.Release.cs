/*
 * Deletes the native value only when this wrapper owns it; borrowed values are left to their
 * owner, and the pointer is cleared.
 */
namespace Oca.Occ.DataTypes.Clocking
{
    public sealed partial class OcaPTPSeconds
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
