/*
 * Gives five wrapper types the same release step. When m_native is set, it is handed to
 * Module1.delete and then cleared, so a repeat call does nothing and later reads see a null
 * pointer. None of these checks a borrowed flag, so each treats its native value as its own.
 */
namespace Oca.Occ.DataTypes.Network
{
    public partial class OcaApplicationNetworkServiceID
    {
        private unsafe void DestroyNative()
        {
            if (null != this.m_native)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
namespace Oca.Occ.DataTypes.Network
{
    public partial class OcaNetworkSystemInterfaceDescriptor
    {
        private unsafe void DestroyNative()
        {
            if (null != this.m_native)
            {
                // Same pattern for the interface descriptor: a null pointer means the value is
                // already released or was never set, and nothing happens.
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
namespace Oca.Occ.DataTypes.Network.MediaCoding
{
    public sealed partial class OcaMediaCoding
    {
        private unsafe void DestroyNative()
        {
            if (null != this.m_native)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
namespace Oca.Occ.DataTypes.Network.MediaConnection
{
    public sealed partial class OcaMediaConnection
    {
        private unsafe void DestroyNative()
        {
            if (null != this.m_native)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
namespace Oca.Occ.DataTypes.Network.MediaConnector
{
    public sealed partial class OcaMediaConnectorStatus
    {
        private unsafe void DestroyNative()
        {
            if (null != this.m_native)
            {
                // Status values are deleted outright, with no ownership check.
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
