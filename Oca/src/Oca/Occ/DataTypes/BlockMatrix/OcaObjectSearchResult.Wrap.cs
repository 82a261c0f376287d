namespace Oca.Occ.DataTypes.BlockMatrix
{
    public sealed unsafe partial class OcaObjectSearchResult
    {
        private bool m_borrowed;

        /// <summary>
        /// Wraps a native value the native side owns (often a field of a larger native object), so
        /// this wrapper must not free it.
        /// </summary>
        private OcaObjectSearchResult(global::OcaNative.OcaObjectSearchResult* value)
        {
            this.m_borrowed = true;
            this.m_native = value;
        }
    }
}
