/*
 * Deletes the native search result only when this wrapper owns it, so borrowed values stay with
 * their native owner; the pointer is then cleared, so a second call does nothing.
 */
namespace Oca.Occ.DataTypes.BlockMatrix
{
    public sealed partial class OcaObjectSearchResult
    {
        private unsafe void native_Dispose()
        {
            if (null != this.m_native && !this.m_borrowed)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
