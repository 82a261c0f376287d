namespace Ixdalin.Omneo.DataTypes
{
    using Oca.Occ.DataTypes;

    /// <summary>
    /// The native half of the service counter: the values read from the native counter.
    /// </summary>
    public sealed unsafe partial class OmneoServiceCounter
    {
        private OmneoServiceCounter(global::OcaNative.OmneoServiceCounter* native)
        {
            m_native = native;
        }

        public OcaString Name => (OcaString)global::OcaNative.NativeMethods.GetName(m_native);

        public OcaUint32 Value => global::OcaNative.NativeMethods.GetValue(m_native);

        private void ReleaseNative()
        {
            if (null != m_native)
            {
                global::OcaNative.NativeMethods.Delete((void*)m_native, 64UL);
                m_native = null;
            }
        }
    }
}
