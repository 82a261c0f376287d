/*
 * Deletes the owned native object identification and nulls the pointer, so a second call does
 * nothing.
 */
namespace Oca.Occ.DataTypes.Framework
{
    public sealed partial class OcaObjectIdentification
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
