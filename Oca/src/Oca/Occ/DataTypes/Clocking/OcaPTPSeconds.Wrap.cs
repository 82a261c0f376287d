namespace Oca.Occ.DataTypes.Clocking
{
    public sealed unsafe partial class OcaPTPSeconds
    {
        private bool m_borrowed;

        /// <summary>
        /// Wraps a native value the native side owns (often a field of a larger native object), so
        /// this wrapper must not free it.
        /// </summary>
        private OcaPTPSeconds(global::OcaNative.OcaPTPSeconds* value)
        {
            this.m_borrowed = true;
            this.m_native = value;
        }
    }
}
