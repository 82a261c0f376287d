namespace Oca.Occ.DataTypes.Framework
{
    public sealed unsafe partial class OcaMethodID
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaMethodID(global::OcaNative.OcaMethodID* value)
        {
            this.m_native = value;
        }
    }
}
