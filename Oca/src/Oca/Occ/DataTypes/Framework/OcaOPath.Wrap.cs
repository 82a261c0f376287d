namespace Oca.Occ.DataTypes.Framework
{
    public sealed unsafe partial class OcaOPath
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaOPath(global::OcaNative.OcaOPath* value)
        {
            this.m_native = value;
        }
    }
}
