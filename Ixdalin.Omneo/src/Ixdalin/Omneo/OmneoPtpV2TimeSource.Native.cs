namespace Ixdalin.Omneo
{
    /// <summary>
    /// The native half of the PTPv2 time source: the native object it was created with.
    /// </summary>
    public unsafe partial class OmneoPtpV2TimeSource
    {
        private global::OcaNative.OmneoPtpV2TimeSource* m_native;

        private OmneoPtpV2TimeSource(global::OcaNative.OmneoPtpV2TimeSource* native)
        {
            m_native = native;
        }

        protected override global::OcaNative.OcaRoot* Native => (global::OcaNative.OcaRoot*)m_native;
    }
}
