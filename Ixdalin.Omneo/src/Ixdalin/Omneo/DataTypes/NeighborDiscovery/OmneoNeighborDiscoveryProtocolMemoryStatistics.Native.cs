namespace Ixdalin.Omneo.DataTypes.NeighborDiscovery
{
    /// <summary>
    /// The native half of the memory statistics: wrapping and freeing the native block.
    /// </summary>
    public sealed unsafe partial class OmneoNeighborDiscoveryProtocolMemoryStatistics
    {
        private OmneoNeighborDiscoveryProtocolMemoryStatistics(global::OcaNative.OmneoNeighborDiscoveryProtocolMemoryStatistics* native)
        {
            m_native = native;
        }

        private void ReleaseNative()
        {
            if (null != m_native)
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(new System.IntPtr(m_native));
                m_native = null;
            }
        }
    }
}
