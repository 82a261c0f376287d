namespace Oca.Occ.DataTypes.BlockMatrix
{
    public sealed unsafe partial class OcaObjectSearchResult
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaObjectSearchResult(global::OcaNative.OcaObjectSearchResult* value)
        {
            this.m_native = value;
        }
    }
}
