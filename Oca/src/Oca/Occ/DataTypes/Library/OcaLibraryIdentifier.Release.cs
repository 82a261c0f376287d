/*
 * Deletes the native identifier only when this wrapper owns it; a borrowed pointer is left to its
 * native owner.
 */
namespace Oca.Occ.DataTypes.Library
{
    public sealed partial class OcaLibraryIdentifier
    {
        private unsafe void FreeNative()
        {
            if (null != this.m_native && !this.m_borrowed)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
