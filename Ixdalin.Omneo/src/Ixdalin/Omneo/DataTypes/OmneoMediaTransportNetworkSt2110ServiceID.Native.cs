namespace Ixdalin.Omneo.DataTypes
{
    using Oca.Occ.DataTypes;

    /// <summary>
    /// The native half of the ST 2110 service ID: the native ID and the service name read from it.
    /// </summary>
    public sealed unsafe partial class OmneoMediaTransportNetworkSt2110ServiceID
    {
        private global::OcaNative.OmneoMediaTransportNetworkSt2110ServiceID* m_native;

        private OmneoMediaTransportNetworkSt2110ServiceID(global::OcaNative.OmneoMediaTransportNetworkSt2110ServiceID* native)
        {
            m_native = native;
        }

        public OcaString ServiceName => (OcaString)global::OcaNative.NativeMethods.OmneoMediaTransportNetworkSt2110ServiceID_GetServiceName(m_native);
    }
}
