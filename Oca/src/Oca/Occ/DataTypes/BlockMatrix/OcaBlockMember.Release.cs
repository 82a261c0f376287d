/*
 * Deletes the owned native block member if one is held, then clears the pointer so later calls do
 * nothing.
 */
namespace Oca.Occ.DataTypes.BlockMatrix
{
    public sealed partial class OcaBlockMember
    {
        private unsafe void ReleaseComObject()
        {
            if (null != this.m_native)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
