/*
 * Deletes the native parameters only if they are set and not borrowed; values wrapped by the
 * borrowing constructor are left to their native owner.
 */
namespace Oca.Occ.DataTypes.Network.MediaStream
{
    public partial class OcaMediaStreamParameters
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
