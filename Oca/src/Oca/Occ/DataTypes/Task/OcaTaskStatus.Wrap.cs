namespace Oca.Occ.DataTypes.Task
{
    public unsafe sealed partial class OcaTaskStatus
    {
        private bool m_borrowed;

        /// <summary>
        /// Wraps a native value the native side owns (often a field of a larger native object), so
        /// this wrapper must not free it.
        /// </summary>
        private OcaTaskStatus(global::OcaNative.OcaTaskStatus* value)
        {
            this.m_borrowed = true;
            this.m_native = value;
        }
    }
}
