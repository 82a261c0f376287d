namespace Oca.Occ.DataTypes.BlockMatrix
{
    public sealed unsafe partial class OcaBlockMember
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaBlockMember(global::OcaNative.OcaBlockMember* value)
        {
            this.m_native = value;
        }
    }
}
