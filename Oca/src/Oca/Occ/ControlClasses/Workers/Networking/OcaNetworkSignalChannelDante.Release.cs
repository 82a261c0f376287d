/*
 * Deletes the native Dante signal channel if one is held, then nulls the pointer so that repeated
 * calls do nothing.
 */
namespace Oca.Occ.ControlClasses.Workers.Networking
{
    public partial class OcaNetworkSignalChannelDante
    {
        private unsafe void ReleaseNative()
        {
            if (null != this.m_native)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
