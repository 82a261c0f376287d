namespace Oca.Occ.DataTypes
{
    public sealed unsafe partial class OcaBitstring
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaBitstring(global::OcaNative.OcaBitstring* value)
        {
            this.m_native = value;
        }
    }
}
