namespace Ixdalin.Omneo
{
    /// <summary>
    /// The native half of the ST 2110 network: the native object it was created with.
    /// </summary>
    public unsafe partial class OmneoMediaTransportNetworkSt2110
    {
        private global::OcaNative.OmneoMediaTransportNetworkSt2110* m_native;

        private OmneoMediaTransportNetworkSt2110(global::OcaNative.OmneoMediaTransportNetworkSt2110* native)
        {
            m_native = native;
        }

        protected override global::OcaNative.OcaRoot* Native => (global::OcaNative.OcaRoot*)m_native;
    }
}
