/*
 * Releases the native values of three network wrappers, but only those a wrapper owns: a borrowed
 * pointer belongs to the native side and must not be deleted here. Setting the pointer to null
 * after deleting makes repeat calls harmless.
 */
namespace Oca.Occ.DataTypes.Network
{
    public partial class OcaNetworkNodeID
    {
        private unsafe void Finalize_Ns()
        {
            // A borrowed wrapper keeps its pointer set, because only the native owner may free it.
            if (null != this.m_native && !this.m_borrowed)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
namespace Oca.Occ.DataTypes.Network
{
    public partial class OcaNetworkAddress
    {
        private unsafe void Finalize_Na()
        {
            if (null != this.m_native && !this.m_borrowed)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
namespace Oca.Occ.DataTypes.Network
{
    public partial class OcaNetworkSystemInterfaceID
    {
        private unsafe void Finalize_Nm()
        {
            if (null != this.m_native && !this.m_borrowed)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
