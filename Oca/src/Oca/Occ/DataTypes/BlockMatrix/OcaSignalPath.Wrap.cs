namespace Oca.Occ.DataTypes.BlockMatrix
{
    public sealed unsafe partial class OcaSignalPath
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaSignalPath(global::OcaNative.OcaSignalPath* value)
        {
            this.m_native = value;
        }
    }
}
