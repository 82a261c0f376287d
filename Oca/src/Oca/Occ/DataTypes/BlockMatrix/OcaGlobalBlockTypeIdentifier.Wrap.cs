namespace Oca.Occ.DataTypes.BlockMatrix
{
    public sealed unsafe partial class OcaGlobalBlockTypeIdentifier
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaGlobalBlockTypeIdentifier(global::OcaNative.OcaGlobalBlockTypeIdentifier* value)
        {
            this.m_native = value;
        }
    }
}
