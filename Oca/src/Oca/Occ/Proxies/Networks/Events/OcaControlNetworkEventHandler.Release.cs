namespace Oca.Occ.Proxies.Networks.Events
{
    public partial class OcaControlNetworkEventHandler
    {
        private unsafe void Destructor2()
        {
            if (null != this.m_native)
            {
                global::OcaNative.Module1.delete(this.m_native);
                // Setting null makes a second call skip the delete instead of freeing twice.
                this.m_native = null;
            }
        }
    }
}
