/*
 * Deletes the owned native manager descriptor and clears the pointer, so calling it again does
 * nothing.
 */
namespace Oca.Occ.DataTypes.Management
{
    public sealed partial class OcaManagerDescriptor
    {
        private unsafe void _Destruct_()
        {
            if (null != this.m_native)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
