/*
 * Deletes the owned native model GUID, then nulls the pointer so any further call finds nothing to
 * free.
 */
namespace Oca.Occ.DataTypes.Management
{
    public sealed partial class OcaModelGUID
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
