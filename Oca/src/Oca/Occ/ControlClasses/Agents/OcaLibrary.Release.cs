/*
 * Deletes the library's native object if one is held and clears m_native, making a repeated call a
 * no-op.
 */
namespace Oca.Occ.ControlClasses.Agents
{
    public partial class OcaLibrary<TLibVolClass>
    {
        private unsafe void DisposeOcaLibrary()
        {
            if (null != this.m_native)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
